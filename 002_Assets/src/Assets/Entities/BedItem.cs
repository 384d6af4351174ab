/*
 * Models one growing bed on the client. It holds the bed's type, position, the planted item and
 * the start time given by the server, and works out a growth stage from the time still left.
 * Planting, boosting, collecting, buying and moving each happen in two halves. First a method
 * spends resources or raises UI events and sends a BedMessage_Proto through RPCDispatcher. Later
 * the matching ...ServerAnswer method applies the reply. Between the two halves the bed raises
 * BlockPlanterable or BlockPlaceableController with true, and clears it when the answer arrives. A
 * TimerDispatcher listener wakes the bed at the midpoint and at the end of growth so views can
 * redraw through the Update event.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
using Assets.Common;
using Assets.Arch.Mvc;
using Vector3 = Assets.Common.Vector3;

namespace Assets.Entities
{
    public class BedItem : Item, Assets.Arch.Interop.ICalculate
    {
        #region Event
        /// <summary>
        /// Raised by StateUpdateAction and BedAccelerateServerAnswer whenever the visible growth
        /// stage may have changed.
        /// </summary>
        public event Action Update;

        // активируется каждый раз когда начинается новый цикл производства
        public event Action Planted;

        /// <summary>
        /// Raised from CollectServerAnswer after the bed has already been emptied.
        /// </summary>
        public event Action Collected;

        // сообщить Bed, что осуществляется посадка
        public event Action<bool, Action<Collider2D>> PrepareForPlantingEvent;

        // сообщить Bed, что осуществляется сбор
        public event Action<bool, Action<Collider2D>> PrepareForCollectingEvent;

        /// <summary>
        /// Raised by CallBoostDialog, always with false.
        /// </summary>
        public event Action<bool> ShowBoostDialog;

        /// <summary>
        /// Carries true while a boost or collect request waits for the server, and false once the
        /// answer is applied; the same value is kept in IsPlanterableBlocked.
        /// </summary>
        public event Action<bool> BlockPlanterable;

        /// <summary>
        /// Carries true from the moment a plant request is sent; false is sent from
        /// PlantServerAnswer, BuyNewItemServerAnswer and FinishMovingServerAnswer.
        /// </summary>
        public event Action<bool> BlockPlaceableController;

       

        /// <summary>
        /// Static, so one subscription covers every bed; the second argument is the shop cost, or
        /// null when no shop type matches the bed type.
        /// </summary>
        public static event Action<Item, Requirement> OnItemWasBoughtDetailed;

        /// <summary>
        /// Static; raised from PlantServerAnswer with the type that was planted.
        /// </summary>
        public static event Action<PlanterableType> OnSomePlanterableWasPlanted;

        /// <summary>
        /// Static; raised from CollectServerAnswer with the resources the harvested item produces.
        /// </summary>
        public static event Action<List<Requirement>> OnSomePlanterableWasCollected;

        #endregion

        public int Id { get; set; }

        public BedType BedType { get; private set; }

        public Vector3 Position { get; set; }

        /// <summary>
        /// Growth start as given by the server and passed to TimeUtils.CalculateTimeToFinish;
        /// BedType.Create uses -1 for a fresh bed.
        /// </summary>
        public int StartTime { get; set; }

        /// <summary>
        /// Id looked up in BedType.PlanterableTypes by CalculateData; -1 marks an empty bed after
        /// collecting.
        /// </summary>
        public int CurrentPlanterableId { get; set; }

        /// <summary>
        /// The one pending wake-up listener, replaced each time CalculateProducingTimer schedules a
        /// new one.
        /// </summary>
        public Arch.Interop.Timers.TimerListener CurrentTimer { get; private set; }

        public bool Rotated { get; set; }

        public PlanterableItem CurrentPlanterable { get; set; }

        /// <summary>
        /// Written only by MakeBlockPlanterable; while true, PrepareToCollecting does nothing and
        /// BedItems skips this bed when picking one for a boost dialog.
        /// </summary>
        public bool IsPlanterableBlocked { get; private set; }


        /// <summary>
        /// 0 while more than half of ProducingTime remains, 1 in the second half, 2 when
        /// TimeToFinish is 0; an empty bed (TimeToFinish -1) also reports 0. Example with
        /// ProducingTime 600: 400 left gives 0, 300 left gives 1 (300 &gt; 300 is false), 0 left
        /// gives 2.
        /// </summary>
        public int CurrentState
        {
            get
            {
                var state = 0;
                var timeToFinish = TimeToFinish;
                if (timeToFinish >= 0)
                {
                    state = (timeToFinish > CurrentPlanterable.PlanterableType.ProducingTime / 2) ? 0 : 1; 
                    if (timeToFinish == 0)
                    {
                        state = 2;
                    }
                }

                return state;
            }
        }

        /// <summary>
        /// Returns -1 when nothing is planted or the planterable has no type, so callers can tell
        /// an empty bed from a growing one.
        /// </summary>
        public int TimeToFinish
        {
            get
            {
                if (CurrentPlanterable == null || CurrentPlanterable.PlanterableType == null) return -1;

                return TimeUtils.CalculateTimeToFinish(StartTime, CurrentPlanterable.PlanterableType.ProducingTime);
            }
        }


        public bool IsEmpty
        {
            get
            {
                return CurrentPlanterable == null;
            }
        }

        /// <summary>
        /// True only at stage 2, that is, when TimeToFinish is exactly 0.
        /// </summary>
        public bool IsReadyForCollecting
        {
            get
            {
                // 2 - значит выросло
                return CurrentState == 2;
            }
        }

        /// <summary>
        /// A null proto is replaced by a default one. BedType is looked up in AdminData by the
        /// proto's Type key. CurrentPlanterable is left null until CalculateData turns
        /// CurrentPlanterableId into an instance.
        /// </summary>
        public BedItem(BedItem_Proto growingBedItem)
        {
            if (growingBedItem == null) growingBedItem = new BedItem_Proto();

            Id = growingBedItem.Id;
            CurrentPlanterableId = growingBedItem.Planterable;
            Position = new Vector3(growingBedItem.Position);
            Rotated = growingBedItem.Rotated;
            StartTime = growingBedItem.StartTimeForGrowth;
            BedType = Toolbox.Instance.AdminData.BedTypes.Rows[growingBedItem.Type];
            IsPlanterableBlocked = false;
        }

        /// <summary>
        /// create MVC controller
        /// </summary>
        public GrowingBedController GetController()
        {
            return new GrowingBedController(this, Toolbox.Instance.SceneController);
        }

        #region Visual changing

        /// <summary>
        /// Scans the bed type's allowed planterables for the stored id and creates a fresh
        /// instance. If several match, the last one wins; if none matches, CurrentPlanterable keeps
        /// its earlier value. It then arms the growth timer.
        /// </summary>
        public void CalculateData()
        {
            for (int i = 0; i < BedType.PlanterableTypes.Count; i++)
            {
                if (BedType.PlanterableTypes.ElementAt(i).Id == CurrentPlanterableId)
                {
                    CurrentPlanterable = BedType.PlanterableTypes.ElementAt(i).Create();
                }
            }

            CalculateProducingTimer();
        }

        /// <summary>
        /// Schedules the next wake-up: in stage 0 it waits until the midpoint, in stage 1 until the
        /// end, and stage 2 registers Position with OSPSystem and schedules nothing. Example with
        /// ProducingTime 600 and 450 left: stage 0, timer 450 - 600/2 = 150. An empty bed (time -1)
        /// skips everything.
        /// </summary>
        public void CalculateProducingTimer()
        {
            var time = TimeToFinish;
            int timer = -1;

            if (time >= 0)
            {
                switch (CurrentState)
                {
                    case 0:
                        timer = time - CurrentPlanterable.PlanterableType.ProducingTime / 2;
                        break;
                    case 1:
                        timer = time;
                        break;
                    case 2:
                        timer = 0;
                        Toolbox.Instance.OSPSystem.AddPosition(Position);
                        break;
                }

                if (CurrentTimer != null)
                {
                    // Drops the earlier listener, so repeated calls from StateUpdateAction,
                    // PlantServerAnswer and CalculateData do not stack callbacks.
                    Arch.Interop.Timers.TimerDispatcher.Instance.RemoveListener(CurrentTimer);
                }
                // Only a positive delay is scheduled; a finished bed needs no further wake-up.
                if (timer > 0)
                {
                    CurrentTimer = Arch.Interop.Timers.TimerDispatcher.Instance.AddListner(timer, ChangeVisualState);
                }
            }
        }

        /// <summary>
        /// Timer callback: redraws and reschedules, then confirms the boost tutorial stage once
        /// growth has finished.
        /// </summary>
        void ChangeVisualState()
        {
            StateUpdateAction();

            if (TimeToFinish <= 0)
            {
                Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_BedBoostGrowing);
            }
        }

        #endregion

        /// <summary>
        /// Update goes first so views read the new stage, and the next midpoint or end timer is
        /// armed right after.
        /// </summary>
        public void StateUpdateAction()
        {
            Update();
            CalculateProducingTimer();
        }

        #region Plant thing logic

        /// <summary>
        /// Метод вызывается из BedController'а во время режима посадки
        /// В том случае если нажатая кнопка - кнопка посадки
        /// </summary>
        public void Plant(Collider2D currentCollider)
        {
            // Reads the recipe the UI holds while a planting button is dragged; nothing happens if
            // no recipe is chosen or the bed is already occupied.
            PlanterableType currentType = Toolbox.Instance.UserInterfacesManagerController.CurrentRecipe;

            if (currentType != null && CurrentPlanterable == null)
            {
                PlantRecipe(currentType);
            }
        }

        /// <summary>
        /// Hands Plant to the bed's listeners as the callback to run when the dragged button lands
        /// on this bed; false turns planting mode off for this bed.
        /// </summary>
        public void PrepareForPlanting(bool canBePlanted)
        {
            if (PrepareForPlantingEvent != null)
            {
                PrepareForPlantingEvent(canBePlanted, Plant);
            }
        }

        /// <summary>
        /// Accepts only recipes that this bed type lists.
        /// </summary>
        private void PlantRecipe(PlanterableType currentType)
        {
            bool recipeInCommonList = BedType.PlanterableTypes.Contains(currentType);

            // Runs once payment is settled: leaves planting mode, blocks placement, sets the
            // planterable locally before the server replies, then sends the plant request.
            Action needsToPlantAction = () =>
            {
                PrepareForPlanting(false);
                MakeBlockPlaceableController(true);
                CurrentPlanterable = currentType.Create();
                CurrentPlanterableId = currentType.Id;
                
                PlantServerQuery(currentType);
            };

            if (CurrentPlanterable == null && recipeInCommonList)
            {
                // Only the first required resource is checked for the free-planting case, so
                // RequiredResources must not be empty.
                var firstRequirementForPlanterable = currentType.RequiredResources[0];
                ResourceItem storageResource = Toolbox.Instance.PlayerObserverData.ResourceItems.Find(firstRequirementForPlanterable.ResourceType);
                int currentCountOfRequiredResources = Toolbox.Instance.RequirementsManager.CalculateOwnedCount(firstRequirementForPlanterable, true);

                // With none of that resource owned, the bed is planted for free when
                // BedItems.CanPlantUsingZeroSeedCondition allows it.
                if (currentCountOfRequiredResources == 0 && Toolbox.Instance.DynamicData.BedItems.CanPlantUsingZeroSeedCondition(storageResource, BedType))
                {
                    needsToPlantAction.Invoke();
                }
                else
                {
                    // Otherwise Spend receives the plant action and a lambda that reruns
                    // PlantRecipe for the same type.
                    Toolbox.Instance.RequirementsManager.Spend(currentType.RequiredResources,
                        null,
                        needsToPlantAction,
                        () => PlantRecipe(currentType));
                }
            }


        }

        // старт посадки, заполнения горшка
        public void PlantServerAnswer(PlanterableType currentType, int startTime)
        {
            // The server's start time replaces the local one, and the timer is re-armed before the
            // events fire, so listeners see a running bed.
            StartTime = startTime;
            CalculateProducingTimer();

            if (Planted != null)
            {
                Planted();
            }


            if (OnSomePlanterableWasPlanted != null)
            {
                OnSomePlanterableWasPlanted(currentType);
            }

            
            // Lifts the placement block set in the plant action of PlantRecipe.
            MakeBlockPlaceableController(false);

            Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_BedPlant_1);
            Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_BedPlant_2);
        }

        /// <summary>
        /// Cost comes from CalculateBoostCost of the time left and is paid in crystals. During a
        /// tutorial stage, or when the cost is 0, the request goes out with no payment. The local
        /// action sends the query, blocks the bed, then calls the callback.
        /// </summary>
        public void BoostProduction(Action callbackIfSuccess = null)
        {
            Action localAction = () =>
            {
                BoostServerQuery();
                MakeBlockPlanterable(true);

                if (callbackIfSuccess != null)
                {
                    callbackIfSuccess();
                }
            };

            if (!Toolbox.Instance.TutorialManager.IsTutorialStageNow && Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(TimeToFinish) > 0)
            {
                Toolbox.Instance.RequirementsManager.Spend(new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(TimeToFinish)), null, localAction, null);
            }
            else
            {
                localAction.Invoke();
            }
        }

        /// <summary>
        /// Removes the pending timer and adopts the server's start time. If time still remains,
        /// StartTime is moved earlier by that remainder. Then it redraws, unblocks, sends analytics
        /// and registers Position with OSPSystem, as stage 2 of CalculateProducingTimer does.
        /// </summary>
        public void BedAccelerateServerAnswer(int newStartTime)
        {
            if (CurrentPlanterable != null)
            {
                Arch.Interop.Timers.TimerDispatcher.Instance.RemoveListener(CurrentTimer);

                // Read before StartTime changes, so analytics report how much time the boost
                // skipped.
                int timeBeforeAccelerate = TimeToFinish;

                StartTime = newStartTime;
                //в случае ускорения во время фазы полита
                if (TimeToFinish > 0)
                {
                    StartTime -= TimeToFinish;
                }

                Update();
                MakeBlockPlanterable(false);

                AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_Bed, timeBeforeAccelerate, "Bed");

                Toolbox.Instance.OSPSystem.AddPosition(Position);

                Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_BedBoostGrowing);
            }
            else
            {
                SystemInformationController.Debug("Current planterable not found. Can't accelerate producing cycle!");
            }
        }

       
        
        

        /// <summary>
        /// Called by BedItems.FindAnotherItemToShowBoostDialog on the bed it picks.
        /// </summary>
        public void CallBoostDialog()
        {
            ShowBoostDialog(false);
        }



        #endregion

        /// <summary>
        /// Ignored while the bed is blocked; otherwise hands Collect to listeners as the callback
        /// for collect mode.
        /// </summary>
        public void PrepareToCollecting(bool canBeCollected)
        {
            if(!IsPlanterableBlocked && PrepareForCollectingEvent != null)
            PrepareForCollectingEvent(canBeCollected, Collect);
        }

        #region Collect plant logic

        /// <summary>
        /// Goes ahead only if the produced resources fit in storage. Order: leave collect mode,
        /// send the request, then block the bed until CollectServerAnswer.
        /// </summary>
        public void Collect(Collider2D currentCollider)
        {
            if (CurrentPlanterable != null && 
                Toolbox.Instance.RequirementsManager.CheckIsRequirementFitsInStorage(CurrentPlanterable.PlanterableType.ProducingResources, false))
            {
                PrepareToCollecting(false);
                CollectServerQuery();
                MakeBlockPlanterable(true);
            }
        }

        /// <summary>
        /// Overload for callers that have no collider.
        /// </summary>
        public void Collect()
        {
            Collect(null);
        }

        // с сервера пришел ответ на сбор растения. Предпологается, что сбор прошел успешно
        public void CollectServerAnswer()
        {
            // Captured before CurrentPlanterable is cleared below, because analytics, achievements
            // and events all need its ProducingResources.
            PlanterableType currentRecipe = CurrentPlanterable.PlanterableType;


            int analyticsItemWithChange = 0;
            int analyticsSpentMoney = 0;
            string[] stringOfResources = AnalyticManager.GetDeltaResources(currentRecipe.ProducingResources, out analyticsItemWithChange, out analyticsSpentMoney);

            AnalyticManager.SendEvent(AnalyticEventTable.task_completes,
                new KeyValuePair<string, object>(AnalyticEventParamNames.task_type.ToString(), AnalyticEventType.ProducedInBed.ToString()),
                new KeyValuePair<string, object>(AnalyticEventParamNames.task_description.ToString(), null),
                new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), stringOfResources),
                new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), analyticsItemWithChange),
                new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), analyticsSpentMoney));

            // Empties the bed; -1 is the same empty marker that BedType.Create uses.
            CurrentPlanterableId = -1;
            CurrentPlanterable = null;
            Toolbox.Instance.OSPSystem.RemovePosition(Position);

            Toolbox.Instance.AchievementManager.CollectFromBed(BedType.Subtype, currentRecipe.ProducingResources);

            if (Collected != null)
            {
                Collected();
            }

            if(OnSomePlanterableWasCollected != null)
            {
                OnSomePlanterableWasCollected(currentRecipe.ProducingResources);
            }

            Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_BedCollectHarvest_1);
        
            Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_BedCollectHarvest_2);

            // The block set in Collect is lifted last, after every event and tutorial
            // confirmation.
            MakeBlockPlanterable(false);
        }

        #endregion

        #region Buy item logic

        /// <summary>
        /// The bed was stored under the id that BuyingQueryToServer also sent as TempId. The
        /// server's id replaces it and the dictionary entry is re-keyed. Remove runs before Add so
        /// the case where the new id equals the old one does not collide.
        /// </summary>
        public void BuyNewItemServerAnswer(int newIdFromServer)
        {
            int prevId = Id;
            Id = newIdFromServer;

            Toolbox.Instance.DynamicData.BedItems.Rows.Remove(prevId);
            Toolbox.Instance.DynamicData.BedItems.Rows.Add(Id, this);


            // после всех изменений перестаем застривлять нажатие на кнопку
            Toolbox.Instance.DynamicData.BuyingQueue.Remove(prevId);
            MakeBlockPlaceableController(false);
            if (OnItemWasBoughtDetailed != null)
            {
                var shopType = ShopController.GetShopTypeByArchType(BedType);
                OnItemWasBoughtDetailed(this, shopType != null ? shopType.Cost : null);
            }
        }

        public void FinishMovingServerAnswer()
        {
            MakeBlockPlaceableController(false);
        }

        #endregion

        #region Query functions

        /// <summary>
        /// Each query builds a BedMessage_Proto with a function code and this bed's id and sends it
        /// on the BED module; the reply is applied by the matching ...ServerAnswer method.
        /// </summary>
        public void PlantServerQuery(PlanterableType planterable)
        {
            BedMessage_Proto messageToSend = new BedMessage_Proto();
            messageToSend.Function = BedFunction.BED_PLANT;
            messageToSend.Id = Id;
            messageToSend.Planterable = planterable.Id;

            Debug.Log("Start send message BED PLANTED");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.BED, messageToSend);
        }

        public void BoostServerQuery()
        {
            BedMessage_Proto messageToSend = new BedMessage_Proto();
            messageToSend.Function = BedFunction.BED_ACCELERATE;
            messageToSend.Id = Id;

            Debug.Log("Start send message BED BOOSTED");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.BED, messageToSend);
        }

        public void CollectServerQuery()
        {
            BedMessage_Proto messageToSend = new BedMessage_Proto();
            messageToSend.Function = BedFunction.BED_COLLECT;
            messageToSend.Id = Id;

            Debug.Log("Start send message BED COLLECTED");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.BED, messageToSend);
        }

        /// <summary>
        /// Sends the new position and rotation only; the local Position and Rotated are not changed
        /// here.
        /// </summary>
        public void FinishMovingQueryToServer(Vector3 position, bool rotated)
        {
            BedMessage_Proto messageToSend = new BedMessage_Proto();
            messageToSend.Function = BedFunction.BED_MOVE;
            messageToSend.Id = Id;
            messageToSend.Position = position.ToProto();
            messageToSend.Rotated = rotated;

            Debug.Log("Start send message BED MOVED");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.BED, messageToSend);
        }

        /// <summary>
        /// Sends Id both as Id and TempId, together with the type, position and rotation;
        /// BuyNewItemServerAnswer later receives the permanent id.
        /// </summary>
        public void BuyingQueryToServer(Vector3 position, bool rotated)
        {
            BedMessage_Proto messageToSend = new BedMessage_Proto();
            messageToSend.Function = BedFunction.BED_BUY;
            messageToSend.Id = Id;
            messageToSend.TempId = Id;
            messageToSend.Type = BedType.Id;
            messageToSend.Position = position.ToProto();
            messageToSend.Rotated = rotated;


            Debug.Log("Start send message BED BUYED");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.BED, messageToSend);
        }


        #endregion



        /// <summary>
        /// The event is raised before the flag is stored, so handlers still read the old
        /// IsPlanterableBlocked value.
        /// </summary>
        private void MakeBlockPlanterable(bool willBeBlocked)
        {
            if (BlockPlanterable != null)
                BlockPlanterable(willBeBlocked);

            IsPlanterableBlocked = willBeBlocked;
        }

        /// <summary>
        /// Only forwards to listeners; unlike MakeBlockPlanterable it keeps no state.
        /// </summary>
        private void MakeBlockPlaceableController(bool shouldBeBlocked)
        {
            if (BlockPlaceableController != null)
                BlockPlaceableController(shouldBeBlocked);
        }
    }
}
