/*
 * Runs one production building through construction, boosting and finishing, then a timed
 * production line. Goods move from a start queue into a limited set of ready slots, and players
 * collect them from there. Each player action spends resources, sends a Manufacture message and
 * blocks the related UI through an event. The matching ...ServerAnswer method applies the server's
 * id, start time or index, and then unblocks. Timers from TimerDispatcher drive completion. Only
 * the head of ProduciblesQueue runs a timer, and only while a ready slot is free. Start times are
 * re-based onto the server's clock whenever a stalled queue can move again.
 */
using Assets.Arch.Interop;
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Common;
using Message;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Assets.Entities
{
    /// <summary>
    /// Built from a protobuf snapshot and then kept in step by paired calls. A request method sends
    /// a message, and its ...ServerAnswer counterpart applies the result. The answer is what
    /// changes counts, ids and states.
    /// </summary>
    public class ManufactureItem : Item, ICalculate
    {
        public int Id
        {
            get;
            set;
        }

        /// <summary>
        /// Вызывается по любому поводу при покупке, получении с сервера и тд
        /// </summary>
        public static event Action<Item, Requirement> OnItemWasBoughtDetailed;
        /// <summary>
        /// Raised from StartProduceServerAnswer with the producing resources of the item the server
        /// just confirmed, not when the player first queues it.
        /// </summary>
        public static event Action<List<Requirement>> OnBeginProduceItem;
        /// <summary>
        /// Raised with the producing resources of an item leaving the building, either by boost or
        /// by collection from a ready slot.
        /// </summary>
        public static event Action<List<Requirement>> OnItemCollected;

        public event Action OnUpdate;
        public event Action BuildingBuilded;
        public event Action BuildingTentPulledOff;
        /// <summary>
        /// The int is the index in CompletedProducibles of the collected item.
        /// BoostProductionServerAnswer passes -1 because a boosted item is taken straight from the
        /// queue head.
        /// </summary>
        public event Action<ProducibleType, int> OnCollectProducedItem;
        public event Action OnTutorialUpdate;

        /// <summary>
        /// The Block* events mirror the Make* methods near the end of the class. Each passes true
        /// when a request goes out and false when its answer arrives, so the UI cannot send a
        /// duplicate request meanwhile.
        /// </summary>
        public event Action<bool> BlockPlaceableController;
        public event Action<bool> BlockBuyingNewProducingCell;
        public event Action<bool> BlockBuyingNewReadyCell;
        public event Action<bool> BlockBoostButton;
        /// <summary>
        /// Arguments are the cell index and the blocked flag. For producing cells the index is
        /// shifted by one; see MakeBlockProducingCell.
        /// </summary>
        public event Action<int, bool> BlockProducingCell;
        public event Action<int, bool> BlockCompletedCell;

        public Vector3 Position
        {
            get;
            set;
        }

        /// <summary>
        /// Goods waiting or in production. Element 0 is the one whose timer runs, and each later
        /// element starts when the one before it ends.
        /// </summary>
        public List<ManufacturingProducible> ProduciblesQueue
        {
            get;
            set;
        }

        /// <summary>
        /// Finished goods sitting in ready slots. Its size is meant to stay within ReadyCellsCount,
        /// which is checked when loading and when scheduling the timer.
        /// </summary>
        public List<ManufacturingProducible> CompletedProducibles
        {
            get;
            set;
        }

        /// <summary>
        /// Server time at which construction started. It is replaced by the server's value after
        /// buying and after boosting construction.
        /// </summary>
        public int StartTimeForBuild
        {
            get;
            set;
        }

        public int ProducingCellsCount
        {
            get;
            set;
        }

        public int ReadyCellsCount
        {
            get;
            set;
        }

        public bool Rotated
        {
            get;
            set;
        }

        public override Vector3 TryGetPosition()
        {
            return Position;
        }

        private StructureState _state;

        public StructureState State
        {
            get { return _state; }
            // Setting Built raises the static OnManufactureStateCompleted every time, including
            // the assignment in the constructor, so subscribers are also notified for buildings
            // loaded from the server. Other states change nothing else.
            set
            {
                _state = value;
                if (_state != StructureState.COMPLETE || OnManufactureStateCompleted == null) return;
                OnManufactureStateCompleted(this);
            }
        }

        /// <summary>
        /// Static, so one subscriber hears about every manufacture building that becomes Built.
        /// </summary>
        public static event Action<ManufactureItem> OnManufactureStateCompleted;

        public ManufactureType ManufactureType { get; private set; }

        public bool IsBuyingNewProducingCellBlocked
        {
            get;
            private set;
        }

        public bool IsBuyingNewReadyCellBlocked
        {
            get;
            private set;
        }

        public bool IsBoostingBlocked
        {
            get;
            private set;
        }

        /// <summary>
        /// Both Built and Completed count as a finished building. CalculateData uses the same pair
        /// to choose production timing over construction timing.
        /// </summary>
        public bool IsBuilded
        {
            get
            {
                return this.State == StructureState.COMPLETE || this.State == StructureState.COMPLETE;
            }
        }

        public bool IsAlreadyStartedBuild
        {
            get
            {
                return this.State == StructureState.BUILDING;
            }
        }

        /// <summary>
        /// True once the producing cell count differs from the start count, because
        /// BuyAdditionalCellCost is zero exactly at the start count when the per-cell increase is
        /// non-zero.
        /// </summary>
        public bool AlreadyGetFreeCell
        {
            get
            {
                return this.BuyAdditionalCellCost != 0;
            }
        }

        /// <summary>
        /// At most one production timer is live. CalculateProducingTimer and MoveProducingQueue
        /// remove it before a new one is added or the head changes, so a stale callback cannot
        /// complete the wrong item.
        /// </summary>
        private TimerListener _currentProducingTimer;
        private TimerListener _buildingTimer;

        /// <summary>
        /// Gives -1 when the queue is empty. While a ready slot is free, it gives the head's
        /// remaining time. When all ready slots are full, it gives the full ProducingTime instead,
        /// since the head cannot finish until room appears.
        /// </summary>
        public int TimeToFinishProducing
        {
            get
            {
                if (CurrentProducibleItem == null)
                {
                    return -1;
                }

                return HasEmptyReadyCells ? CurrentProducibleItem.ProducibleItem.TimeToFinish : CurrentProducibleItem.ProducibleItem.Producible.ProducingTime;
            }
        }

        /// <summary>
        /// Gives -1 once State is Built. Otherwise it gives the remaining construction time, with
        /// negative values clamped to 0, so an overdue construction reads as 0 rather than as a
        /// negative.
        /// </summary>
        public int TimeToFinishBuild
        {
            get
            {
                if (this.State == StructureState.COMPLETE)
                    return -1;
                else
                {
                    int timeToFinish = TimeUtils.CalculateTimeToFinish(StartTimeForBuild, this.ManufactureType.BuildTime);
                    return timeToFinish < 0 ? 0 : timeToFinish;
                }
            }
        }

        /// <summary>
        /// The price rises with each extra cell already bought. Example: StartCountOfCells 2,
        /// ProducingCellsCount 4 and an increase count of 5 give (4-2)*5 = 10. At the start count
        /// the price is 0.
        /// </summary>
        public int BuyAdditionalCellCost
        {
            get
            {
                return (ProducingCellsCount - this.ManufactureType.StartCountOfCells) * this.ManufactureType.IncreaseCostOfCell.Count;
            }
        }

        /// <summary>
        /// Same rule for ready slots. Example: StartCountOfReadyCells 1, ReadyCellsCount 3 and an
        /// increase count of 4 give (3-1)*4 = 8.
        /// </summary>
        public int BuyAdditionalReadyCellCost
        {
            get
            {
                return (ReadyCellsCount - this.ManufactureType.StartCountOfReadyCells) * this.ManufactureType.IncreaseCostOfReadyCell.Count;
            }
        }

        /// <summary>
        /// The queue head, or null when nothing is queued. Callers such as TimeToFinishProducing
        /// depend on the null case.
        /// </summary>
        public ManufacturingProducible CurrentProducibleItem
        {
            get
            {
                if (ProduciblesQueue.Count <= 0)
                {
                    return null;
                }
                return ProduciblesQueue[0];
            }
        }

        /// <summary>
        /// Compares the queue length with the number of producing cells bought. Example: 3 queued
        /// with 3 cells gives false, which makes StartProducing return early.
        /// </summary>
        public bool HasEmptyProducingCells
        {
            get
            {
                return ProduciblesQueue.Count < ProducingCellsCount;
            }
        }

        /// <summary>
        /// False when the ready slots are full. Production then stalls: no timer is scheduled and
        /// start times are re-based later, once a slot frees up.
        /// </summary>
        public bool HasEmptyReadyCells
        {
            get
            {
                return CompletedProducibles.Count < ReadyCellsCount;
            }
        }

        /// <summary>
        /// A null snapshot is replaced by an empty one, so every field still gets a default.
        /// ManufactureType is looked up by the snapshot's Type in the admin table.
        /// </summary>
        public ManufactureItem(ManufactureItem_Proto manufactureItem)
        {
            if (manufactureItem == null)
            {
                manufactureItem = new ManufactureItem_Proto();
            }
            ManufactureType = MonoSingleton<Toolbox>.Instance.AdminData.ManufactureTypes.Rows[manufactureItem.Type];
            ProducingCellsCount = manufactureItem.CountOfCells;
            // Both cell counts must be set before the loop below, because HasEmptyReadyCells reads
            // ReadyCellsCount to decide where each item goes.
            ReadyCellsCount = manufactureItem.CountOfReadyCells;

            Id = manufactureItem.Id;
            Position = new Vector3(manufactureItem.Position);

            ProduciblesQueue = new List<ManufacturingProducible>();
            CompletedProducibles = new List<ManufacturingProducible>();
            // Sorts the snapshot's own list by StartTime in place, so the queue order matches the
            // order in which items were started.
            manufactureItem.ProducingItems.Sort(delegate(ProducibleItem_Proto x, ProducibleItem_Proto y)
                                                                    {
                                                                        return x.StartTime.CompareTo(y.StartTime);
                                                                    });

            for (int i = 0; i < manufactureItem.ProducingItems.Count; i++)
            {
                ProducibleItem producibleItemFromProto = new ProducibleItem(manufactureItem.ProducingItems[i]);
                ManufacturingProducible activeProducible = new ManufacturingProducible(producibleItemFromProto);
                // Finished items fill ready slots only while room remains, and everything else
                // stays queued. Example: with ReadyCellsCount 2 and three finished items, the
                // first two become completed and the third becomes the queue head, waiting for
                // room.
                if (producibleItemFromProto.TimeToFinish <= 0 && HasEmptyReadyCells)
                {
                    CompletedProducibles.Add(activeProducible);
                }
                else
                {
                    ProduciblesQueue.Add(activeProducible);
                }
            }

            Rotated = manufactureItem.Rotated;
            StartTimeForBuild = manufactureItem.StartTimeForBuild;
            // Assigned through the property, so a Built state raises OnManufactureStateCompleted
            // during construction.
            State = manufactureItem.State;
            IsBoostingBlocked = false;
            IsBuyingNewProducingCellBlocked = false;
            IsBuyingNewReadyCellBlocked = false;
        }

        /// <summary>
        /// Call after construction to start whichever timer the current state needs. For a building
        /// under construction it also raises BuildingBuilded right away, so listeners can refresh
        /// the construction view.
        /// </summary>
        public void CalculateData()
        {
            if (State == StructureState.COMPLETE || State == StructureState.COMPLETE)
            {
                CalculateProducingTimer();
            }
            else if (State == StructureState.BUILDING)
            {
                CalculateBuildingTimer();
                MakeBuildingBuidled();
            }
        }

        public ManufactureController GetController()
        {
            return new ManufactureController(this, MonoSingleton<Toolbox>.Instance.SceneController);
        }

        /// <summary>
        /// Gives consecutive start times from newStartTime to every unblocked queued item. Example:
        /// newStartTime 1000 and producing times 60 and 120 give start times 1000 and 1060. Blocked
        /// items still wait for a server start time; they are skipped and add no time.
        /// </summary>
        private void MoveAllProduciblesToSelectedTime(int newStartTime)
        {
            int currentTime = newStartTime;
            for (int i = 0; i < ProduciblesQueue.Count; i++)
            {
                ManufacturingProducible producible = ProduciblesQueue[i];
                if (!producible.IsBlocked)
                {
                    producible.ProducibleItem.StartTime = currentTime;
                    currentTime += producible.ProducibleItem.Producible.ProducingTime;
                }
            }
        }

        /// <summary>
        /// Checks whether the item's producing resources fit in storage. With collectAfterBoost it
        /// checks the queue head, and otherwise the ready slot at indexToCollect. The chosen list
        /// must hold an element at that index.
        /// </summary>
        public bool CanBeCollected(bool collectAfterBoost, int indexToCollect = 0)
        {
            ManufacturingProducible producibleToCollect = collectAfterBoost ? ProduciblesQueue[0] : CompletedProducibles[indexToCollect];
            return MonoSingleton<Toolbox>.Instance.RequirementsManager.CheckIsRequirementFitsInStorage(producibleToCollect.ProducibleItem.Producible.ProducingResources, false);
        }

        public void BuyAdditionalProducingCell()
        {
            // Refuses when the next cell would exceed the type's maximum. Example: maximum 5 and 5
            // cells already bought returns without spending.
            if (ProducingCellsCount + 1 > ManufactureType.MaxProducingCellsCount) return;

            var shortRequirement = new Requirement(ManufactureType.IncreaseCostOfCell.ResourceType, BuyAdditionalCellCost);
            // The message is sent only from Spend's success callback. ProducingCellsCount itself
            // grows only in BuyAdditionalProducingCellServerAnswer.
            MonoSingleton<Toolbox>.Instance.RequirementsManager.Spend(shortRequirement, null, delegate
                                                                                            {
                                                                                                BuyAdditionalProducingCellServerQuery();
                                                                                                MakeBuyingNewProducingCellBlocked(true);
                                                                                            });
        }

        /// <summary>
        /// The analytics cost is read before the increment below, so it reports the price just paid
        /// rather than the price of the next cell.
        /// </summary>
        public void BuyAdditionalProducingCellServerAnswer(int newStartTime)
        {
            int hardCurrencyDif = 0;
            int softCurrencyDif = 0;
            string[] resourceGet = AnalyticManager.GetDeltaResources(new List<KeyValuePair<string, int>>
                    {
                        new KeyValuePair<string, int>(MonoSingleton<Toolbox>.Instance.AdminData.ResourceTypes.CrystallsType.Name, -BuyAdditionalCellCost)
                    }, out hardCurrencyDif, out softCurrencyDif);
            AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions,
                    new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(), AnalyticEventType.AdditionalCellBought.ToString()),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(), AnalyticEventSubtype.AdditionalCellBought_Manufacture.ToString()),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(), null),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(), 0),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), hardCurrencyDif),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), softCurrencyDif),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), resourceGet),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(), "Manufacture"));
            
            // Raising the count makes HasEmptyProducingCells true again for StartProducing.
            // Unblocking lets the player buy another cell.
            ProducingCellsCount++;
            MakeBuyingNewProducingCellBlocked(false);
            MakeOnUpdate();
        }

        public void BuyingAdditionalReadyCell()
        {
            // Refuses beyond MaxReadyCellsCount, in the same way as producing cells.
            if (ReadyCellsCount + 1 > ManufactureType.MaxReadyCellsCount) return;

            Requirement shortRequirement = new Requirement(ManufactureType.IncreaseCostOfReadyCell.ResourceType, BuyAdditionalReadyCellCost);
            MonoSingleton<Toolbox>.Instance.RequirementsManager.Spend(shortRequirement, null, delegate
                                                                                            {
                                                                                                MakeBuyingNewReadyCellBlocked(true);
                                                                                                BuyingAdditionalReadyCellServerQuery();
                                                                                            });
        }

        /// <summary>
        /// Analytics is sent before ReadyCellsCount changes, so BuyAdditionalReadyCellCost still
        /// gives the price that was paid.
        /// </summary>
        public void BuyingAdditionalReadyCellServerAnswer(int newStartTime)
        {
            int hardCurrencyDif = 0;
            int softCurrencyDif = 0;
            string[] resourceGet = AnalyticManager.GetDeltaResources(new List<KeyValuePair<string, int>>
                    {
                        new KeyValuePair<string, int>(MonoSingleton<Toolbox>.Instance.AdminData.ResourceTypes.CrystallsType.Name, -BuyAdditionalReadyCellCost)
                    }, out hardCurrencyDif, out softCurrencyDif);
            AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions,
                    new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(), AnalyticEventType.AdditionalReadyCellBought.ToString()),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(), AnalyticEventSubtype.AdditionalReadyCellBought_Manufacture.ToString()),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(), null),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(), 0),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), hardCurrencyDif),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), softCurrencyDif),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), resourceGet),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(), "Manufacture")); 
            
            // Records whether all ready slots were full. If they were, the queue had stalled, and
            // its start times must be re-based on the server's newStartTime once the new slot
            // opens.
            bool needCalculateProducingTimer = !HasEmptyReadyCells;
            ReadyCellsCount++;
            if (needCalculateProducingTimer && HasEmptyReadyCells)
            {
                MoveAllProduciblesToSelectedTime(newStartTime);
                CalculateProducingTimer();
            }
            MakeBuyingNewReadyCellBlocked(false);
            MakeOnUpdate();
        }

        public void StartProducing(ProducibleType producibleToPut)
        {
            // Gives up quietly when there is no free producing cell, when no type is given, or
            // when this building type cannot make the type.
            if (!HasEmptyProducingCells || producibleToPut == null) return;
            if (!ManufactureType.ProducibleTypes.Contains(producibleToPut)) return;

            // The success callback sends the request and adds the item with start time -1. The
            // item is blocked until the server supplies the real time. The second callback calls
            // StartProducing again with the same type, which repeats every check above.
            MonoSingleton<Toolbox>.Instance.RequirementsManager.Spend(producibleToPut.RequieringResources, null, delegate
                                                                                                                    {
                                                                                                                        StartManufactureProducibleServerQuery(producibleToPut);
                                                                                                                        ProduciblesQueue.Add(new ManufacturingProducible(new ProducibleItem(producibleToPut, -1)));
                                                                                                                        // Blocks the new last element, and boosting is
                                                                                                                        // disabled until StartProduceServerAnswer.
                                                                                                                        MakeBlockProducingCell(ProduciblesQueue.Count - 1, true);
                                                                                                                        MakeBlockBoostButton(true);
                                                                                                                        MakeOnUpdate();
                                                                                                                    },
                                                                    delegate
                                                                    {
                                                                        StartProducing(producibleToPut);
                                                                    });
        }

        /// <summary>
        /// The server counts completed items first and queued items after them. Example: 2
        /// completed and a server index of 3 give queue index 1. A negative result means no queued
        /// item matches, so only the boost button is unblocked.
        /// </summary>
        public void StartProduceServerAnswer(int indexOfProducible, int startTime)
        {
            int indexInQueue = indexOfProducible - CompletedProducibles.Count;
            if (indexInQueue >= 0)
            {
                ProduciblesQueue[indexInQueue].ProducibleItem.StartTime = startTime;

                if (OnBeginProduceItem != null)
                {
                    OnBeginProduceItem(ProduciblesQueue[indexInQueue].ProducibleItem.Producible.ProducingResources);
                }

                // Only the head needs a timer. Later items start when the ones before them finish.
                if (indexInQueue == 0)
                {
                    CalculateProducingTimer();
                }

                MakeBlockProducingCell(indexInQueue, false);
            }

            MakeBlockBoostButton(false);
            MakeOnUpdate();

            // Runs on every answer, including the case where no queued item matched.
            MonoSingleton<Toolbox>.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_ManufactureStartProduce);
        }

        /// <summary>
        /// Always drops the old listener first. A new timer is added only when there is a queue
        /// head and a free ready slot. Example: a head with 30 seconds left and one free slot
        /// schedules CompleteCurrentProduction in 30 seconds.
        /// </summary>
        void CalculateProducingTimer()
        {
            int timeToFinishProducing = this.TimeToFinishProducing;
            if (_currentProducingTimer != null)
            {
                MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_currentProducingTimer);
            }

            if (timeToFinishProducing >= 0 && HasEmptyReadyCells)
                _currentProducingTimer = MonoSingleton<TimerDispatcher>.Instance.AddListner(timeToFinishProducing, CompleteCurrentProduction);

            MakeOnUpdate();
        }

        /// <summary>
        /// The boosted head goes straight to storage, so it must fit there first. The price comes
        /// from the head's remaining time. A price of 0 skips spending and sends the request
        /// directly.
        /// </summary>
        public void BoostProduction()
        {
            if (!CanBeCollected(true)) return;

            Action boostCallBackAction = delegate
                                            {
                                                // The request is sent only when a head still exists.
                                                // The boost button is blocked either way.
                                                if (CurrentProducibleItem != null)
                                                {
                                                    BoostManufactureProducibleServerQuery();
                                                }
                                                else
                                                {
                                                    SystemInformationController.Debug("Current producible not found!");
                                                }
                                                MakeBlockBoostButton(true);
                                            };

            int boostCost = MonoSingleton<Toolbox>.Instance.AdminData.GameConstant.CalculateBoostCost(TimeToFinishProducing);
            if (boostCost > 0)
            {
                Requirement boostRequirement = new Requirement(MonoSingleton<Toolbox>.Instance.AdminData.ResourceTypes.CrystallsType, boostCost);
                MonoSingleton<Toolbox>.Instance.RequirementsManager.Spend(boostRequirement, null, boostCallBackAction);
            }
            else
            {
                boostCallBackAction();
            }
        }

        /// <summary>
        /// Analytics reports the head's remaining time, its consumed resources as negatives and its
        /// produced resources as positives. All of this is read from ProduciblesQueue[0] before
        /// MoveProducingQueue removes it, so the events below must stay ahead of that call.
        /// </summary>
        public void BoostProductionServerAnswer(int newStartTime)
        {
            MakeBlockBoostButton(false);

            int timeToFinish = ProduciblesQueue[0].ProducibleItem.TimeToFinish;
            AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_ManufactureProducing, timeToFinish, "Manufacture");

            int hardCurrencyDif = 0;
            int softCurrencyDif = 0;
            ProducibleType produced = ProduciblesQueue[0].ProducibleItem.Producible;
            List<KeyValuePair<string, int>> resourceDif = new List<KeyValuePair<string, int>>();
            for (int i = 0; i < produced.RequieringResources.Count; i++)
            {
                Requirement requiringResource = produced.RequieringResources[i];
                resourceDif.Add(new KeyValuePair<string, int>(requiringResource.GetName(), -requiringResource.Count));
            }
            for (int i = 0; i < produced.ProducingResources.Count; i++)
            {
                Requirement producingResource = produced.ProducingResources[i];
                resourceDif.Add(new KeyValuePair<string, int>(producingResource.GetName(), producingResource.Count));
            }
            string[] resourceGet = AnalyticManager.GetDeltaResources(resourceDif, out hardCurrencyDif, out softCurrencyDif);
            AnalyticManager.SendEvent(AnalyticEventTable.task_completes,
                new KeyValuePair<string, object>(AnalyticEventParamNames.task_type.ToString(), AnalyticEventType.ProducedInManufacture.ToString()),
                new KeyValuePair<string, object>(AnalyticEventParamNames.task_description.ToString(), null),
                new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), resourceGet),
                new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), hardCurrencyDif),
                new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), softCurrencyDif));

            // Index -1 tells listeners the item came from the queue and not from a ready slot.
            MakeOnCollectProducedItem(ProduciblesQueue[0].ProducibleItem.Producible, -1);
            if (OnItemCollected != null)
            {
                OnItemCollected(ProduciblesQueue[0].ProducibleItem.Producible.ProducingResources);
            }
            // After the head is removed, the rest of the queue is re-timed from the server's
            // newStartTime and the next timer is started.
            MoveProducingQueue();
            MoveAllProduciblesToSelectedTime(newStartTime);
            CalculateProducingTimer();

            MonoSingleton<Toolbox>.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_ManufactureBoostProduce);
        }

        /// <summary>
        /// Stops if the item would not fit in storage. Otherwise it blocks the ready slot until the
        /// answer arrives. Nothing is removed here.
        /// </summary>
        public void CollectProduced(int indexToCollect)
        {
            if (!CanBeCollected(false, indexToCollect)) return;

            UnityEngine.Debug.LogError(indexToCollect + " " + CompletedProducibles[indexToCollect].ProducibleItem.Producible.Id);

            // The server numbers ready slots from 1, so local index 0 is sent as 1.
            CollectManufactureProducibleServerQuery(indexToCollect + 1);
            MakeBlockCompletedCell(indexToCollect, true);
        }

        /// <summary>
        /// Turns the 1-based index back into a list index. Example: 1 becomes 0. An index past the
        /// end is only logged and ignored.
        /// </summary>
        public void CollectManufactureServerAnswer(int indexToCollect, int newStartTime)
        {
            int indexInCompletedProducibles = indexToCollect - 1;
            if (indexInCompletedProducibles >= CompletedProducibles.Count)
            {
                SystemInformationController.Debug("Completed " + CompletedProducibles.Count + " products, but collecting one with index " + indexInCompletedProducibles);
                return;
            }

            // The type is kept in a local variable because the slot is removed further down, while
            // the events and analytics still need it.
            ProducibleType producibleToCollect = CompletedProducibles[indexInCompletedProducibles].ProducibleItem.Producible;

            int hardCurrencyDif = 0;
            int softCurrencyDif = 0;
            List<KeyValuePair<string, int>> resourceDif = new List<KeyValuePair<string, int>>();
            for (int i = 0; i < producibleToCollect.RequieringResources.Count; i++)
            {
                Requirement requiringResource = producibleToCollect.RequieringResources[i];
                resourceDif.Add(new KeyValuePair<string, int>(requiringResource.GetName(), -requiringResource.Count));
            }
            for (int i = 0; i < producibleToCollect.ProducingResources.Count; i++)
            {
                Requirement producingResource = producibleToCollect.ProducingResources[i];
                resourceDif.Add(new KeyValuePair<string, int>(producingResource.GetName(), producingResource.Count));
            }
            string[] resourceGet = AnalyticManager.GetDeltaResources(resourceDif, out hardCurrencyDif, out softCurrencyDif);
            AnalyticManager.SendEvent(AnalyticEventTable.task_completes,
                new KeyValuePair<string, object>(AnalyticEventParamNames.task_type.ToString(), AnalyticEventType.ProducedInManufacture.ToString()),
                new KeyValuePair<string, object>(AnalyticEventParamNames.task_description.ToString(), null),
                new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), resourceGet),
                new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), hardCurrencyDif),
                new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), softCurrencyDif));

            MakeBlockCompletedCell(indexInCompletedProducibles, false);
            // Read before the removal below, so the code can tell whether this collection reopens
            // a stalled queue.
            bool needCalculateProducingTimer = !HasEmptyReadyCells;
            MakeOnCollectProducedItem(producibleToCollect, indexInCompletedProducibles);
            // The count is checked before RemoveAt, so here it includes the item being collected.
            if (CompletedProducibles.Count > 0 && OnItemCollected != null)
            {
                OnItemCollected(producibleToCollect.ProducingResources);
            }
            CompletedProducibles.RemoveAt(indexInCompletedProducibles);
            // When the last ready item is gone, the building's position leaves the OSPSystem,
            // which CompleteCurrentProduction adds it to. If the slots were full before, the
            // queue is re-timed from newStartTime and its timer restarted.
            if (CompletedProducibles.Count == 0)
            {
                MonoSingleton<Toolbox>.Instance.OSPSystem.RemovePosition(Position);
            }
            if (needCalculateProducingTimer && HasEmptyReadyCells)
            {
                MoveAllProduciblesToSelectedTime(newStartTime);
                CalculateProducingTimer();
            }
            MakeOnUpdate();

            MonoSingleton<Toolbox>.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_ManufactureCollect);
        }

        /// <summary>
        /// Timer callback for the head. It moves the head into a ready slot, drops its listener
        /// through MoveProducingQueue, and starts the next timer only when the new head is not
        /// waiting for a server start time.
        /// </summary>
        void CompleteCurrentProduction()
        {
            if (ProduciblesQueue.Count > 0)
            {
                CompletedProducibles.Add(ProduciblesQueue[0]);
                MoveProducingQueue();
         
                // A blocked head has start time -1 until StartProduceServerAnswer. That answer
                // starts the timer itself when the index is 0.
                if (CurrentProducibleItem != null && !CurrentProducibleItem.IsBlocked)
                
                {                    
                        CalculateProducingTimer();                                    
                }
                                
                // Registers the building's position whenever a finished item appears.
                // CollectManufactureServerAnswer removes it once the ready slots are empty.
                MonoSingleton<Toolbox>.Instance.OSPSystem.AddPosition(Position);
                MonoSingleton<Toolbox>.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_ManufactureBoostProduce);     
            }
        }

        /// <summary>
        /// The queue must hold at least one element. The current listener is removed together with
        /// the head, because that listener belonged to the removed item.
        /// </summary>
        void MoveProducingQueue()
        {
            ProduciblesQueue.RemoveAt(0);
            MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_currentProducingTimer);
            MakeOnUpdate();
        }

        /// <summary>
        /// Blocks placement until BuyNewItemServerAnswer. The current Id is sent as a temporary id.
        /// </summary>
        public void BuyNewItem(Vector3 position, bool rotated)
        {
            MakeBlockPlaceableController(true);
            BuyingServerQuery(position, rotated);
        }

        /// <summary>
        /// Swaps the temporary id for the server's id. The entry in ManufactureItems is re-keyed,
        /// and the BuyingQueue entry under the old id is dropped. This must happen before anything
        /// else looks the building up by Id.
        /// </summary>
        public void BuyNewItemServerAnswer(int newIdFromServer, int startTime)
        {
            var oldId = Id;
            Id = newIdFromServer;
            MonoSingleton<Toolbox>.Instance.DynamicData.ManufactureItems.Rows.Remove(oldId);
            MonoSingleton<Toolbox>.Instance.DynamicData.ManufactureItems.Rows.Add(Id, this);
            MonoSingleton<Toolbox>.Instance.DynamicData.BuyingQueue.Remove(oldId);

            StartTimeForBuild = startTime;
            MakeBlockPlaceableController(false);

            MonoSingleton<Toolbox>.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_ManufactureBuy);

            if (OnItemWasBoughtDetailed != null)
            {
                // Reports the shop price for this type, or null when the type has no shop entry.
                ShopType shopItem = ShopController.GetShopTypeByArchType(ManufactureType);
                OnItemWasBoughtDetailed(this, shopItem != null ? shopItem.Cost : null);
            }
        }

        /// <summary>
        /// The price in crystals comes from the remaining construction time. The request is sent
        /// only after the spend succeeds.
        /// </summary>
        public void BoostBuilding()
        {
            Requirement boostRequirement = new Requirement(MonoSingleton<Toolbox>.Instance.AdminData.ResourceTypes.CrystallsType, MonoSingleton<Toolbox>.Instance.AdminData.GameConstant.CalculateBoostCost(TimeToFinishBuild));
            MonoSingleton<Toolbox>.Instance.RequirementsManager.Spend(boostRequirement, null, delegate
                                                             {
                                                                 BoostedBuildingServerQuery();
                                                                 MakeBlockPlaceableController(true);
                                                             });
        }

        public void BoostBuildingServerAnswer(int newStartTime)
        {
            // Measured from the old StartTimeForBuild before it is overwritten, so the analytics
            // see how much time the boost skipped.
            int allTimeOfConstruction = TimeUtils.CalculateTimeToFinish(StartTimeForBuild, ManufactureType.BuildTime);
            StartTimeForBuild = newStartTime;
            // Only BuildingBuilded is raised here. State stays unchanged until
            // FinishBuildingServerAnswer.
            MakeBuildingBuidled();
            MakeBlockPlaceableController(false);

            AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_ManufactureBuilding, allTimeOfConstruction, "Manufacture");

            MonoSingleton<Toolbox>.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_ManufactureBoostBuilding);
        }

        /// <summary>
        /// Replaces any earlier construction timer. Nothing is scheduled once the state is Built,
        /// because TimeToFinishBuild then gives -1. An overdue construction gets a zero-delay
        /// timer.
        /// </summary>
        public void CalculateBuildingTimer()
        {
            int timeToFinishBuild = TimeToFinishBuild;

            if (timeToFinishBuild >= 0)
            {
                if (_buildingTimer != null)
                {
                    MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_buildingTimer);
                }

                _buildingTimer = MonoSingleton<TimerDispatcher>.Instance.AddListner(timeToFinishBuild, BuildingBuildedAfterTime);
            }
        }

        /// <summary>
        /// Raises BuildingBuilded when the timer fires. The tutorial is told only when no
        /// construction time is left.
        /// </summary>
        void BuildingBuildedAfterTime()
        {
            MakeBuildingBuidled();
            if (TimeToFinishBuild <= 0)
            {
                MonoSingleton<Toolbox>.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_ManufactureBoostBuilding);
            }
        }

        /// <summary>
        /// Finishing is a separate step after construction. Placement stays blocked until the
        /// server confirms it.
        /// </summary>
        public void FinishBuilding()
        {
            MakeBlockPlaceableController(true);
            FinishingBuildingServerQuery();
        }

        /// <summary>
        /// Setting Built through the property raises OnManufactureStateCompleted before
        /// BuildingTentPulledOff and OnUpdate.
        /// </summary>
        public void FinishBuildingServerAnswer()
        {
            MakeBlockPlaceableController(false);
            State = StructureState.COMPLETE;
            if (BuildingTentPulledOff != null)
            {
                BuildingTentPulledOff();
            }
            MakeOnUpdate();

            MonoSingleton<Toolbox>.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_ManufactureCompleteBuilding);
        }

        /// <summary>
        /// Position and rotation are sent to the server, but Position and Rotated on this object
        /// are not changed here.
        /// </summary>
        public void FinishMoving(Vector3 position, bool rotated)
        {
            MakeBlockPlaceableController(true);

            FinishMovingServerQuery(position, rotated);
        }

        public void FinishMovingServerAnswer()
        {
            MakeBlockPlaceableController(false);

            MonoSingleton<Toolbox>.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_ManufactureBuy);
        }

        /// <summary>
        /// Every request below fills a ManufactureMessage_Proto with a ManufactureFunction and this
        /// building's Id, then sends it on the Manufacture module. The answer arrives later in the
        /// matching ...ServerAnswer method.
        /// </summary>
        private void StartManufactureProducibleServerQuery(ProducibleType producible)
        {
            ManufactureMessage_Proto message = new ManufactureMessage_Proto();
            message.Function = ManufactureFunction.MANUFACTURE_START_PRODUCE;
            message.Id = Id;
            message.Producible = producible.Id;
            UnityEngine.Debug.Log("Start send message MANUFACTURE STARTED PRODUCING");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.MANUFACTURE, message);
        }

        private void BoostManufactureProducibleServerQuery()
        {
            ManufactureMessage_Proto message = new ManufactureMessage_Proto();
            message.Function = ManufactureFunction.MANUFACTURE_ACCELERATE_PRODUCE;
            message.Id = Id;
            UnityEngine.Debug.Log("Start send message MANUFACTURE BOOSTED PRODUCING");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.MANUFACTURE, message);
        }

        /// <summary>
        /// indexToCollect is already 1-based here, as CollectProduced converts it.
        /// </summary>
        private void CollectManufactureProducibleServerQuery(int indexToCollect)
        {
            ManufactureMessage_Proto message = new ManufactureMessage_Proto();
            message.Function = ManufactureFunction.MANUFACTURE_COLLECT_PRODUCE;
            message.Id = Id;
            message.IndexToCollect = indexToCollect;
            UnityEngine.Debug.Log("Start send message MANUFACTURE COLLECTED");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.MANUFACTURE, message);
        }

        private void FinishMovingServerQuery(Vector3 position, bool rotated)
        {
            ManufactureMessage_Proto message = new ManufactureMessage_Proto();
            message.Function = ManufactureFunction.MANUFACTURE_MOVE;
            message.Id = Id;
            message.Position = position.ToProto();
            message.Rotated = rotated;
            UnityEngine.Debug.Log("Start send message MANUFACTURE MOVED");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.MANUFACTURE, message);
        }

        /// <summary>
        /// Id and TempId carry the same client-side id. BuyNewItemServerAnswer replaces it with the
        /// server's id.
        /// </summary>
        private void BuyingServerQuery(Vector3 position, bool rotated)
        {
            ManufactureMessage_Proto message = new ManufactureMessage_Proto();
            message.Function = ManufactureFunction.MANUFACTURE_BUY;
            message.Id = Id;
            message.TempId = this.Id;
            message.Type = ManufactureType.Id;
            message.Position = position.ToProto();
            message.Rotated = rotated;
            UnityEngine.Debug.Log("Start send message MANUFACTURE BUYED");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.MANUFACTURE, message);
        }

        private void BoostedBuildingServerQuery()
        {
            ManufactureMessage_Proto message = new ManufactureMessage_Proto();
            message.Function = ManufactureFunction.MANUFACTURE_ACCELERATE_BUILD;
            message.Id = Id;
            UnityEngine.Debug.Log("Start send message MANUFACTURE BOOSTED BUILDING");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.MANUFACTURE, message);
        }

        private void FinishingBuildingServerQuery()
        {
            ManufactureMessage_Proto message = new ManufactureMessage_Proto();
            message.Function = ManufactureFunction.MANUFACTURE_FINISH_BUILD;
            message.Id = Id;
            UnityEngine.Debug.Log("Start send message MANUFACTURE FINISHED BUILD");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.MANUFACTURE, message);
        }

        private void BuyAdditionalProducingCellServerQuery()
        {
            ManufactureMessage_Proto message = new ManufactureMessage_Proto();
            message.Function = ManufactureFunction.MANUFACTURE_BUY_CELL;
            message.Id = Id;
            UnityEngine.Debug.Log("Start send message MANUFACTURE BUYED CELL");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.MANUFACTURE, message);
        }

        private void BuyingAdditionalReadyCellServerQuery()
        {
            ManufactureMessage_Proto message = new ManufactureMessage_Proto();
            message.Function = ManufactureFunction.MANUFACTURE_BUY_READY_CELL;
            message.Id = Id;
            UnityEngine.Debug.Log("Start send message MANUFACTURE BUYED READY CELL");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.MANUFACTURE, message);
        }

        /// <summary>
        /// The Make* helpers raise their events only when subscribers exist, so they are safe to
        /// call with no UI attached.
        /// </summary>
        void MakeBuildingBuidled()
        {
            if (BuildingBuilded != null)
            {
                BuildingBuilded();
            }
        }

        void MakeOnUpdate()
        {
            if (OnUpdate != null)
            {
                OnUpdate();
            }
        }

        void MakeOnCollectProducedItem(ProducibleType collectedProducible, int index)
        {
            if (OnCollectProducedItem != null)
            {
                OnCollectProducedItem(collectedProducible, index);
            }
        }

        public void MakeOnTutorialUpdate()
        {
            if (OnTutorialUpdate != null)
            {
                OnTutorialUpdate();
            }
        }

        public void MakeBlockPlaceableController(bool shouldBeBlocked)
        {
            if (BlockPlaceableController != null)
            {
                BlockPlaceableController(shouldBeBlocked);
            }
        }

        /// <summary>
        /// The matching Is...Blocked property is set before the event is raised, so handlers that
        /// read it see the new value.
        /// </summary>
        public void MakeBuyingNewProducingCellBlocked(bool shouldBeBlocked)
        {
            IsBuyingNewProducingCellBlocked = shouldBeBlocked;
            if (BlockBuyingNewProducingCell != null)
            {
                BlockBuyingNewProducingCell(shouldBeBlocked);
            }
        }

        public void MakeBuyingNewReadyCellBlocked(bool shouldBeBlocked)
        {
            IsBuyingNewReadyCellBlocked = shouldBeBlocked;
            if (BlockBuyingNewReadyCell != null)
            {
                BlockBuyingNewReadyCell(shouldBeBlocked);
            }
        }

        public void MakeBlockBoostButton(bool shouldBeBlocked)
        {
            IsBoostingBlocked = shouldBeBlocked;
            if (BlockBoostButton != null)
            {
                BlockBoostButton(shouldBeBlocked);
            }
        }

        /// <summary>
        /// The flag is set only for an index inside the queue, but the event is always raised.
        /// Controller cells are numbered one lower than queue positions, so queue index 1 is cell 0
        /// and the head is reported as -1.
        /// </summary>
        public void MakeBlockProducingCell(int indexInQueue, bool shouldBeBlocked)
        {
            if (indexInQueue >= 0 && indexInQueue < ProduciblesQueue.Count)
            {
                ProduciblesQueue[indexInQueue].IsBlocked = shouldBeBlocked;
            }
            int indexInController = indexInQueue - 1;
            if (BlockProducingCell != null)
            {
                BlockProducingCell(indexInController, shouldBeBlocked);
            }
        }

        /// <summary>
        /// Uses the same index for the list and the event, with no shift. Out-of-range indices
        /// still raise the event.
        /// </summary>
        public void MakeBlockCompletedCell(int indexToBlock, bool shouldBeBlocked)
        {
            if (indexToBlock >= 0 && indexToBlock < CompletedProducibles.Count)
            {
                CompletedProducibles[indexToBlock].IsBlocked = shouldBeBlocked;
            }
            if (BlockCompletedCell != null)
            {
                BlockCompletedCell(indexToBlock, shouldBeBlocked);
            }
        }

        /// <summary>
        /// Pairs a produced item with IsBlocked. IsBlocked is true while a start or collect request
        /// for that slot is pending. Re-timing and timer restarts skip blocked items.
        /// </summary>
        public class ManufacturingProducible
        {
            public ProducibleItem ProducibleItem;
            public bool IsBlocked;

            public ManufacturingProducible(ProducibleItem producibleItem)
            {
                ProducibleItem = producibleItem;
                IsBlocked = false;
            }
        }
    }
}
