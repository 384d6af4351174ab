/*
 * Tracks one quest objective. It is built from a QuestTask_Proto, listens to game events that
 * match its TargetType, adds up ProgressDone, and completes itself once CanCollectReward turns
 * true. LinkTarget subscribes the handlers for the target type, and for several types it checks
 * current player data at once. Each handler updates progress and calls UpdateView, which
 * unsubscribes through UnLinkTarget and calls CollectReward as soon as the task is collectible.
 * Collection blocks the host quest's dialog, runs any pending payment action, marks the task
 * completed, raises the static completion and view events, and refreshes the quest panel. Other
 * helpers turn the target type and toll ids into sprite names, localized texts and a location
 * number for the UI, and ToProto writes the state back out.
 */
using Assets.Arch.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Common;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities
{
    /// <summary>
    /// Two instances are equal when both Id and the host quest's Id match. The same task id can
    /// therefore live in different quests without clashing in collections that use Equals and
    /// GetHashCode.
    /// </summary>
    public class QuestTask
    {
        /// <summary>
        /// Pending action that CollectTaskRewardServerAnswer runs once before completion.
        /// LinkTarget sets it for PayResource so the toll is spent at collection time. The spend
        /// callback in DoPayResourceAsTaskType clears it again, so a toll already paid there is not
        /// spent a second time when the reward is collected.
        /// </summary>
        private Action _afterCollectRewardAction;
        /// <summary>
        /// Quest that owns this task. Its dialog is blocked and unblocked around reward collection.
        /// Its Id takes part in Equals and GetHashCode, so those members read it directly and need
        /// it to be set.
        /// </summary>
        private QuestItem _hostQuest;

        /// <summary>
        /// Static, so a subscriber hears the completion of every task instance, and the argument
        /// tells which one finished. It is raised only from CollectTaskRewardServerAnswer, after
        /// IsCompleted has been set.
        /// </summary>
        public static event Action<QuestTask> OnTaskCompleted;

        /// <summary>
        /// Also static and shared by all tasks. UpdateView raises it after each progress change and
        /// CollectTaskRewardServerAnswer raises it on completion, so a task completing through
        /// UpdateView raises it twice in a row.
        /// </summary>
        public static event Action<QuestTask> OnTaskViewMustBeUpdated;

        /// <summary>
        /// Instance event, unlike the two static ones above. MakeGoToButtonBlock forwards its flag
        /// to whoever listens on this particular task.
        /// </summary>
        public event Action<bool> BlockGoToButton;

        /// <summary>
        /// Copies the proto field by field. No event subscription happens here; the task stays
        /// passive until LinkTarget is called. The host quest is passed separately because the
        /// proto does not carry it.
        /// </summary>
        public QuestTask(QuestTask_Proto task, QuestItem hostQuest)
        {
            TargetType = task.Type;
            // Toll becomes a Requirement only when the proto carries one. Target types that work
            // only with TollId1, TollId2 and TollCount can therefore have a null Toll.
            Toll = task.Toll != null ? new Requirement(task.Toll) : null;
            TollId1 = task.TollId1;
            TollId2 = task.TollId2;
            TollCount = task.Count;
            NeedToGenerate = task.NeedToGenerate;
            CanCollectReward = task.CanCollectReward;
            ProgressDone = task.ProgressDone;
            // TalkAfter is set to a list in every case, empty when the proto has none, so readers
            // can iterate it without a null check.
            TalkAfter = new List<TalkItem>();
            if (task.TalkAfter != null)
            {
                for (int i = 0;
                i < task.TalkAfter.Count;
                i++)
                {
                    // Each proto talk entry is wrapped in its own TalkItem, in the proto's order.
                    TalkAfter.Add(new TalkItem(task.TalkAfter[i]));
                }
            }
            Id = task.Id;
            IsCompleted = task.IsCompleted;
            _hostQuest = hostQuest;
            GeneralText = task.GeneralLabelText;
            DetailText = task.DetailLabelText;
        }

        //---------------------------------------------------
        // PROPERTIES
        //---------------------------------------------------
        public QuestTaskTarget TargetType
        {
            get;
            private set;
        }

        /// <summary>
        /// Requirement that resource, decoration, production, gift, sale and reward-matching
        /// targets count against. Handlers compare incoming requirements with IsTypeAndElementEqual
        /// and test ProgressDone against Toll.Count. It is null when the proto had no toll.
        /// </summary>
        public Requirement Toll
        {
            get;
            private set;
        }

        /// <summary>
        /// Id whose meaning depends on TargetType. It can be a character, plant, plantation, tea,
        /// location point, tea house, storage or puzzle type id, a requirement type as an int, or
        /// the item-class selector for ShopBuyItem. For LocationStartResearch, -1 means no location
        /// is required.
        /// </summary>
        public int TollId1
        {
            get;
            private set;
        }

        /// <summary>
        /// Second id: the shop type id for ShopBuyItem, and the character type id for
        /// LocationStartResearch, where -1 means any character will do.
        /// </summary>
        public int TollId2
        {
            get;
            private set;
        }

        /// <summary>
        /// Threshold for the counting handlers: orders, chests, garbage, friend trees, plantation
        /// charges, plant purchases, roadside coins and Tarsi chests. Requirement-based handlers
        /// compare against Toll.Count instead.
        /// </summary>
        public int TollCount
        {
            get;
            private set;
        }

        /// <summary>
        /// Only copied from the proto and written back by ToProto; no logic here reads it.
        /// </summary>
        public bool NeedToGenerate
        {
            get;
            private set;
        }

        /// <summary>
        /// Together with the host quest's Id, it forms the identity used by Equals and GetHashCode.
        /// FeedFetchedData uses it alone to decide whether fetched data belongs to this task.
        /// </summary>
        public int Id
        {
            get;
            private set;
        }

        /// <summary>
        /// Becomes true in CollectTaskRewardServerAnswer or through FeedFetchedData. Once it is
        /// true, CollectReward returns without doing anything, so a task cannot be collected twice
        /// through that path.
        /// </summary>
        public bool IsCompleted
        {
            get;
            private set;
        }

        /// <summary>
        /// Stored and written back by ToProto. GetGeneralAndDetailedFinalStrings builds its texts
        /// from TargetType and does not read this value.
        /// </summary>
        public string GeneralText
        {
            get;
            private set;
        }

        public string DetailText
        {
            get;
            private set;
        }

        public QuestItem HostQuest
        {
            get
            {
                return _hostQuest;
            }
        }

        /// <summary>
        /// Set by the handlers and initial checks when the target is met. As soon as UpdateView
        /// sees it true, the task unsubscribes and collects. The restore checks and the
        /// have-resource check assign a computed result, so they can also set it back to false.
        /// </summary>
        public bool CanCollectReward
        {
            get;
            private set;
        }

        /// <summary>
        /// Running amount, shown as "done/needed". Most handlers add to it, while the have-resource
        /// and have-decor checks overwrite it with the current owned count. It starts from the
        /// proto value, so progress carries over between sessions.
        /// </summary>
        public int ProgressDone
        {
            get;
            private set;
        }

        /// <summary>
        /// Talk entries built from the proto. ToProto does not write them back.
        /// </summary>
        public List<TalkItem> TalkAfter
        {
            get;
            private set;
        }

        //---------------------------------------------------
        // MANIPULATION
        //---------------------------------------------------
        public void FeedFetchedData(QuestTask task)
        {
            // Data for another task id is ignored, so a caller can offer any fetched task without
            // matching ids first. Only progress, collectability and completion are copied; the
            // target and toll stay as constructed, and no view event is raised.
            if (task.Id != Id)
            {
                return;
            }
            ProgressDone = task.ProgressDone;
            CanCollectReward = task.CanCollectReward;
            IsCompleted = task.IsCompleted;
        }

        public void CollectReward(Vector3 pos)
        {
            // Completed tasks and tasks that are not yet collectible are skipped. This keeps
            // repeated UpdateView calls from collecting the same task twice.
            if (IsCompleted
                || !CanCollectReward)
            {
                return;
            }
            // Blocks the host quest's dialog. CollectTaskRewardServerAnswer releases the block at
            // its end, so these two steps must stay paired.
            _hostQuest.MakeDialogBlock(true);
            // The answer handler runs synchronously here, so IsCompleted is already true when
            // CollectReward returns.
            CollectTaskRewardServerAnswer();
        }

        public void DoPayResourceAsTaskType()
        {
            // Only PayResource tasks pay here; any other target type returns without spending.
            if (TargetType != QuestTaskTarget.PayResource)
            {
                return;
            }

            RequirementsManager reqMan = Toolbox.Instance.RequirementsManager;
            // When the player lacks the toll, nothing is spent and the task stays open.
            if (!reqMan.Has(Toll))
            {
                return;
            }

            // When the lambda runs, it first clears _afterCollectRewardAction so the collection
            // step cannot spend the toll again. It then sets CanCollectReward and calls
            // UpdateView, which triggers the automatic collection.
            reqMan.Spend(Toll, null, () =>
            {
                _afterCollectRewardAction = null;
                CanCollectReward = true;
                UpdateView();
            });
        }

        /// <summary>
        /// Public, so it can be called directly. It does not check IsCompleted or CanCollectReward
        /// itself; those guards sit in CollectReward.
        /// </summary>
        public void CollectTaskRewardServerAnswer()
        {
            // Runs the pending action and then drops it, so a second call cannot repeat it. For
            // PayResource this spends Toll, unless DoPayResourceAsTaskType has already cleared the
            // action after paying.
            if (_afterCollectRewardAction != null)
            {
                _afterCollectRewardAction();
                _afterCollectRewardAction = null;
            }
            // Marked completed before any event fires, so subscribers already see IsCompleted as
            // true.
            IsCompleted = true;
            if (OnTaskCompleted != null)
            {
                OnTaskCompleted(this);
            }
            if (OnTaskViewMustBeUpdated != null)
            {
                OnTaskViewMustBeUpdated(this);
            }
            // Releases the dialog block that CollectReward set before calling this method.
            _hostQuest.MakeDialogBlock(false);

            // The quest panel refresh is skipped when either the overlay panel or its quest panel
            // is absent.
            if (Toolbox.Instance.OverlayMainPanel != null
                && Toolbox.Instance.OverlayMainPanel.QuestPanel != null)
            {
                Toolbox.Instance.OverlayMainPanel.QuestPanel.Update();
            }
        }

        /// <summary>
        /// Mirrors LinkTarget case by case, using -= on the same handler methods. Removing a
        /// handler that was never added does nothing for C# events, so this can run for a task
        /// whose type had no subscription. Static events on item classes keep a reference to this
        /// task until it is removed here.
        /// </summary>
        public void UnLinkTarget()
        {
            Toolbox t = Toolbox.Instance;

            switch (TargetType)
            {
                // HaveResource and PayResource share the same two resource events, added and
                // spent.
                case QuestTaskTarget.HaveResource:
                    t.PlayerObserverData.ResourceItems.OnSomeResourceAdded -= HandleOnResourceChanged;
                    t.PlayerObserverData.ResourceItems.OnSomeResourceSpent -= HandleOnResourceChanged;
                    break;
                case QuestTaskTarget.PayResource:
                    t.PlayerObserverData.ResourceItems.OnSomeResourceAdded -= HandleOnResourceChanged;
                    t.PlayerObserverData.ResourceItems.OnSomeResourceSpent -= HandleOnResourceChanged;
                    break;

                // Decoration, character and bed targets each listen to a single event, removed
                // here.
                case QuestTaskTarget.HaveDecor:
                    t.PlayerObserverData.DecorationItems.OnNewItemAdded -= HandleOnDecorationAdded;
                    break;

                case QuestTaskTarget.OpenCharacter:
                    t.DynamicData.CharacterItems.OnCharacterOpened -= HandleOnCharacterOpened;
                    break;

                case QuestTaskTarget.BedPlant:
                    BedItem.OnSomePlanterableWasPlanted -= HandleOnSomePlanterablePlanted;
                    break;

                case QuestTaskTarget.BedCollect:
                    BedItem.OnSomePlanterableWasCollected -= HandleOnSomeResourceCollected;
                    break;

                // Plant purchase and plant collection use two different static events on
                // PlantItem.
                case QuestTaskTarget.PlantBuy:
                    PlantItem.OnItemWasBoughtDetailed -= HandleOnPlantItemPlanted;
                    break;

                case QuestTaskTarget.PlantCollect:
                    PlantItem.OnSomethingWasCollected -= HandleOnSomeResourceCollected;
                    break;

                case QuestTaskTarget.PlantationPlant:
                    PlantationItem.OnPlantationWasCharged -= HandleOnPlantationCharged;
                    break;

                case QuestTaskTarget.PlantationCollect:
                    PlantationItem.OnPlantationCollected -= HandleOnSomeResourceCollected;
                    break;

                // Both production sources, manufactures and tea houses, are removed, matching the
                // two subscriptions LinkTarget makes.
                case QuestTaskTarget.ManufactureStartProduce:
                    ManufactureItem.OnBeginProduceItem -= HandleOnBeginProduceItem;
                    TeaHouseItem.OnBeginProduceItem -= HandleOnBeginProduceItem;
                    break;

                case QuestTaskTarget.ManufactureCollect:
                    TeaHouseItem.OnItemCollected -= HandleOnItemCollected;
                    ManufactureItem.OnItemCollected -= HandleOnItemCollected;
                    break;

                case QuestTaskTarget.TemplesStudyNewTea:
                    Toolbox.Instance.DynamicData.LibraryItem.OnTeaAssebled -= HandleOnTeaAssebled;
                    break;

                // The temple craft, equipment, puzzle and community targets have no subscription
                // to remove.
                case QuestTaskTarget.TemplesCraftItem:
                    break;

                case QuestTaskTarget.TemplesEquipmentCraftItem:
                    break;

                case QuestTaskTarget.TemplesCompletedPuzzle:
                    break;

                case QuestTaskTarget.TemplesJoinToCommunity:
                    break;

                // The altar and Tarsi chest events live on shared data objects reached through
                // Toolbox rather than on static item classes.
                case QuestTaskTarget.AltarOwnerMakesSpecificGift:
                    t.DynamicData.AltarItem.OnOwnerMakesGiftConfirmed -= HandleOnOwnerMakesGiftConfirmed;
                    break;
                
                case QuestTaskTarget.AltarPlayMiniGame:
                    t.DynamicData.AltarItem.StarNewMinigame -= HandleStarNewMinigame;
                    break;

                case QuestTaskTarget.AltarGetChest:
                    Toolbox.Instance.PlayerObserverData.TarsiChestItems.OnChestAdded -= HandleOnTarsiChestAdded;
                    break;

                case QuestTaskTarget.AltarOpenChest:
                    Toolbox.Instance.DynamicData.TarsiHouseItem.OnChestOpened -= HandleOnTarsiChestOpened;
                    break;

                case QuestTaskTarget.FriendRestorePlant:
                    PlantItem.OnFriendTreeWasRestored -= HandleOnFriendTreeWasRestored;
                    break;

                case QuestTaskTarget.GarbageBurn:
                    GarbageItem.OnAshStartBurning -= HandleOnAshBurnt;
                    break;

                case QuestTaskTarget.GarbageGatherAsh:
                    GarbageItem.OnGatherAshCompletedDetailed -= HandleOnAshRewardCollected;
                    break;

                case QuestTaskTarget.ZoneOpen:
                    Toolbox.Instance.DynamicData.ZoneItems.OnOpenedZone -= HandleOnTerritoryExpanded;
                    break;

                case QuestTaskTarget.ChestOpen:
                    ChestItem.OnFinishOpeningChestDetailed -= HandleOnFinishOpeningChestDetailed;
                    break;

                // Each shop item class raises its own static purchase event, so all four
                // subscriptions are removed.
                case QuestTaskTarget.ShopBuyItem:
                    ManufactureItem.OnItemWasBoughtDetailed -= HandleOnBuySpecificItem;
                    DecorationItem.OnItemWasBoughtDetailed -= HandleOnBuySpecificItem;
                    PlantItem.OnItemWasBoughtDetailed -= HandleOnBuySpecificItem;
                    BedItem.OnItemWasBoughtDetailed -= HandleOnBuySpecificItem;
                    break;
                case QuestTaskTarget.ShopBuyItemNotLessSpecifiedPrice:
                    ManufactureItem.OnItemWasBoughtDetailed -= HandleOnBuyItemForSpecificCost;
                    DecorationItem.OnItemWasBoughtDetailed -= HandleOnBuyItemForSpecificCost;
                    PlantItem.OnItemWasBoughtDetailed -= HandleOnBuyItemForSpecificCost;
                    BedItem.OnItemWasBoughtDetailed -= HandleOnBuyItemForSpecificCost;
                    break;
                case QuestTaskTarget.RoadsideShopBuyItem:
                    t.DynamicData.RoadsideShopItem.OnItemBoughtFromFriend -= HandleOnItemBoughtFromFriendInRoadsideShop;
                    break;
                case QuestTaskTarget.RoadsideShopToSell:
                    t.DynamicData.RoadsideShopItem.OnCellSellBegan -= HandleOnRoadsideShopCellSellBegan;
                    break;
                case QuestTaskTarget.RoadsideShopCollectCoinsSomeCount:
                    t.DynamicData.RoadsideShopItem.OnCoinsCollected -= HandleOnRoadsideShopCoinsCollected;
                    break;

                // The two location reward targets use different handlers on the same event, so
                // only the one matching TargetType is removed.
                case QuestTaskTarget.LocationStartResearch:
                    LocationPointItem.OnResearchStartConfirmedDetailed -= HandleOnLocationStartResearch;
                    break;
                case QuestTaskTarget.LocationGetSpecificReward:
                    LocationPointItem.OnResearchRewardCollectedDetailed -= HandleOnLocationResearchRewardCollectedDetailedForSpecificItem;
                    break;
                case QuestTaskTarget.LocationGetSpecificRewardType:
                    LocationPointItem.OnResearchRewardCollectedDetailed -= HandleOnLocationResearchRewardCollectedDetailedForSpecificRequirementType;
                    break;
                case QuestTaskTarget.LocationOpenSpecificLocation:
                    LocationPointItem.OnPointRestored -= HandleOnLocationPointRestored;
                    break;

                // The three order targets share one event with a different handler each.
                case QuestTaskTarget.OrderComplete:
                    OrderCellItem.OnOrderCompletedDetailed -= HandleOnOrderCompleted;
                    break;
                case QuestTaskTarget.OrderGetSomeCoins:
                    OrderCellItem.OnOrderCompletedDetailed -= HandleOnOrderCompletedGetXCoinsTask;
                    break;
                case QuestTaskTarget.OrderCompleteSpecificCharacter:
                    OrderCellItem.OnOrderCompletedDetailed -= HandleOnOrderCompletedBySpecificCharacter;
                    break;

                // Restore targets remove the handler from the event of the matching structure or
                // temple.
                case QuestTaskTarget.PlantationRestore:
                    PlantationItem.OnPlantationRestored -= HandleOnPlantationRestored;
                    break;
                case QuestTaskTarget.TeaHouseRestore:
                    TeaHouseItem.OnTeaHouseRestored -= HandleOnTeaHouseRestored;
                    break;
                case QuestTaskTarget.ResourceStorageRestore:
                    ResourceStorageItem.OnStorageRestored -= HandleOnStorageRestored;
                    break;
                case QuestTaskTarget.LibraryRestore:
                    t.DynamicData.LibraryItem.TempleRestored -= HandleOnSomeTempleRestored;
                    break;
                case QuestTaskTarget.LaboratoryRestore:
                    t.DynamicData.LaboratoryItem.TempleRestored -= HandleOnSomeTempleRestored;
                    break;
                case QuestTaskTarget.LightTempleRestore:
                    t.DynamicData.LightTempleItem.TempleRestored -= HandleOnSomeTempleRestored;
                    break;
                case QuestTaskTarget.AirTempleRestore:
                    t.DynamicData.AirTempleItem.OnTempleRestored -= HandleOnSomeTempleRestored;
                    break;
            }
        }

        /// <summary>
        /// Subscribes this task to the events for its TargetType and, for several types, checks
        /// current data at once, so a goal met before linking still counts. Each call adds the
        /// handlers again, so calls must be balanced with UnLinkTarget; a second call without one
        /// would deliver every event twice and double counted progress.
        /// </summary>
        public void LinkTarget()
        {
            Toolbox t = Toolbox.Instance;

            // A task that is already collectible but not completed, such as one built from a proto
            // with CanCollectReward set, is collected at once through UpdateView instead of being
            // subscribed.
            if (CanCollectReward && !IsCompleted)
            {
                UpdateView();
                return;
            }
            switch (TargetType)
            {
                // Subscribing before the initial check matters. If the check finds the goal met,
                // UpdateView calls UnLinkTarget, which removes the handlers just added. With the
                // check first, the later += would leave a completed task subscribed.
                case QuestTaskTarget.HaveResource:
                    t.PlayerObserverData.ResourceItems.OnSomeResourceAdded += HandleOnResourceChanged;
                    t.PlayerObserverData.ResourceItems.OnSomeResourceSpent += HandleOnResourceChanged;
                    UpdateIfHaveResourceTaskCanBeCollected();
                    break;
                case QuestTaskTarget.PayResource:
                    // The spend is put off until collection. For this type,
                    // UpdateIfHaveResourceTaskCanBeCollected only shows the owned count and never
                    // sets CanCollectReward, so PayResource becomes collectible through
                    // DoPayResourceAsTaskType.
                    _afterCollectRewardAction = () => { Toolbox.Instance.RequirementsManager.Spend(Toll); };
                    t.PlayerObserverData.ResourceItems.OnSomeResourceAdded += HandleOnResourceChanged;
                    t.PlayerObserverData.ResourceItems.OnSomeResourceSpent += HandleOnResourceChanged;
                    UpdateIfHaveResourceTaskCanBeCollected();
                    break;

                // The decoration check runs right after subscribing, so decorations the player
                // already owns count.
                case QuestTaskTarget.HaveDecor:
                    t.PlayerObserverData.DecorationItems.OnNewItemAdded += HandleOnDecorationAdded;
                    UpdateIfHaveDecorTaskCanBeCollected();
                    break;

                // Character, bed, plant, plantation and production targets have no initial check;
                // only events after linking count toward them.
                case QuestTaskTarget.OpenCharacter:
                    t.DynamicData.CharacterItems.OnCharacterOpened += HandleOnCharacterOpened;
                    break;

                case QuestTaskTarget.BedPlant:
                    BedItem.OnSomePlanterableWasPlanted += HandleOnSomePlanterablePlanted;
                    break;

                case QuestTaskTarget.BedCollect:
                    BedItem.OnSomePlanterableWasCollected += HandleOnSomeResourceCollected;
                    break;

                case QuestTaskTarget.PlantBuy:
                    PlantItem.OnItemWasBoughtDetailed += HandleOnPlantItemPlanted;
                    break;

                case QuestTaskTarget.PlantCollect:
                    PlantItem.OnSomethingWasCollected += HandleOnSomeResourceCollected;
                    break;

                case QuestTaskTarget.PlantationPlant:
                    PlantationItem.OnPlantationWasCharged += HandleOnPlantationCharged;
                    break;

                case QuestTaskTarget.PlantationCollect:
                    PlantationItem.OnPlantationCollected += HandleOnSomeResourceCollected;
                    break;

                // Starting production in a manufacture or a tea house reaches the same handler.
                case QuestTaskTarget.ManufactureStartProduce:
                    ManufactureItem.OnBeginProduceItem += HandleOnBeginProduceItem;
                    TeaHouseItem.OnBeginProduceItem += HandleOnBeginProduceItem;
                    break;

                case QuestTaskTarget.ManufactureCollect:
                    ManufactureItem.OnItemCollected += HandleOnItemCollected;
                    TeaHouseItem.OnItemCollected += HandleOnItemCollected;
                    break;

                // The tea check after subscribing completes the task if the tea in TollId1 is
                // already opened.
                case QuestTaskTarget.TemplesStudyNewTea:
                    Toolbox.Instance.DynamicData.LibraryItem.OnTeaAssebled += HandleOnTeaAssebled;
                    UpdateIfTeaWasLearned();
                    break;

                case QuestTaskTarget.TemplesCraftItem:
                    break;

                case QuestTaskTarget.TemplesEquipmentCraftItem:
                    break;

                case QuestTaskTarget.TemplesCompletedPuzzle:
                    break;

                case QuestTaskTarget.TemplesJoinToCommunity:
                    break;

                // Altar, Tarsi chest, friend, garbage, zone and chest targets react only to future
                // events.
                case QuestTaskTarget.AltarOwnerMakesSpecificGift:
                    t.DynamicData.AltarItem.OnOwnerMakesGiftConfirmed += HandleOnOwnerMakesGiftConfirmed;
                    break;

                case QuestTaskTarget.AltarPlayMiniGame:
                    t.DynamicData.AltarItem.StarNewMinigame += HandleStarNewMinigame;
                    break;

                case QuestTaskTarget.AltarGetChest:
                    Toolbox.Instance.PlayerObserverData.TarsiChestItems.OnChestAdded += HandleOnTarsiChestAdded;
                    break;

                case QuestTaskTarget.AltarOpenChest:
                    Toolbox.Instance.DynamicData.TarsiHouseItem.OnChestOpened += HandleOnTarsiChestOpened;
                    break;

                case QuestTaskTarget.FriendRestorePlant:
                    PlantItem.OnFriendTreeWasRestored += HandleOnFriendTreeWasRestored;
                    break;

                case QuestTaskTarget.GarbageBurn:
                    GarbageItem.OnAshStartBurning += HandleOnAshBurnt;
                    break;

                case QuestTaskTarget.GarbageGatherAsh:
                    GarbageItem.OnGatherAshCompletedDetailed += HandleOnAshRewardCollected;
                    break;

                case QuestTaskTarget.ZoneOpen:
                    Toolbox.Instance.DynamicData.ZoneItems.OnOpenedZone += HandleOnTerritoryExpanded;
                    break;

                case QuestTaskTarget.ChestOpen:
                    ChestItem.OnFinishOpeningChestDetailed += HandleOnFinishOpeningChestDetailed;
                    break;

                // Purchases of any of the four item classes reach one handler, which filters by
                // TollId1 and the shop type in TollId2. The initial check only finds manufacture
                // items that already exist.
                case QuestTaskTarget.ShopBuyItem:
                    ManufactureItem.OnItemWasBoughtDetailed += HandleOnBuySpecificItem;
                    DecorationItem.OnItemWasBoughtDetailed += HandleOnBuySpecificItem;
                    PlantItem.OnItemWasBoughtDetailed += HandleOnBuySpecificItem;
                    BedItem.OnItemWasBoughtDetailed += HandleOnBuySpecificItem;
                    UpdateIfItemAlredyBoughtFromShop();
                    break;
                // Purchases priced in Toll's requirement add up toward Toll.Count; there is no
                // initial check.
                case QuestTaskTarget.ShopBuyItemNotLessSpecifiedPrice:
                    ManufactureItem.OnItemWasBoughtDetailed += HandleOnBuyItemForSpecificCost;
                    DecorationItem.OnItemWasBoughtDetailed += HandleOnBuyItemForSpecificCost;
                    PlantItem.OnItemWasBoughtDetailed += HandleOnBuyItemForSpecificCost;
                    BedItem.OnItemWasBoughtDetailed += HandleOnBuyItemForSpecificCost;
                    break;

                case QuestTaskTarget.RoadsideShopBuyItem:
                    t.DynamicData.RoadsideShopItem.OnItemBoughtFromFriend += HandleOnItemBoughtFromFriendInRoadsideShop;
                    break;
                case QuestTaskTarget.RoadsideShopToSell:
                    t.DynamicData.RoadsideShopItem.OnCellSellBegan += HandleOnRoadsideShopCellSellBegan;
                    break;
                case QuestTaskTarget.RoadsideShopCollectCoinsSomeCount:
                    t.DynamicData.RoadsideShopItem.OnCoinsCollected += HandleOnRoadsideShopCoinsCollected;
                    break;

                // Location research targets listen to events on LocationPointItem. Only
                // LocationOpenSpecificLocation also checks whether its point is already restored.
                case QuestTaskTarget.LocationStartResearch:
                    LocationPointItem.OnResearchStartConfirmedDetailed += HandleOnLocationStartResearch;
                    break;
                case QuestTaskTarget.LocationGetSpecificReward:
                    LocationPointItem.OnResearchRewardCollectedDetailed += HandleOnLocationResearchRewardCollectedDetailedForSpecificItem;
                    break;
                case QuestTaskTarget.LocationGetSpecificRewardType:
                    LocationPointItem.OnResearchRewardCollectedDetailed += HandleOnLocationResearchRewardCollectedDetailedForSpecificRequirementType;
                    break;
                case QuestTaskTarget.LocationOpenSpecificLocation:
                    LocationPointItem.OnPointRestored += HandleOnLocationPointRestored;
                    UpdateIfLocationPointAlreadyRestored();
                    break;
                // All three order targets subscribe to the same completion event with a different
                // handler each.
                case QuestTaskTarget.OrderComplete:
                    OrderCellItem.OnOrderCompletedDetailed += HandleOnOrderCompleted;
                    break;

                case QuestTaskTarget.OrderGetSomeCoins:
                    OrderCellItem.OnOrderCompletedDetailed += HandleOnOrderCompletedGetXCoinsTask;
                    break;
                case QuestTaskTarget.OrderCompleteSpecificCharacter:
                    OrderCellItem.OnOrderCompletedDetailed += HandleOnOrderCompletedBySpecificCharacter;
                    break;

                // Restore targets check the current state after subscribing. These checks assign
                // their result, so they can leave CanCollectReward false when the structure is not
                // restored yet.
                case QuestTaskTarget.PlantationRestore:
                    PlantationItem.OnPlantationRestored += HandleOnPlantationRestored;
                    UpdateIfPlantationAlreadyRestored();
                    break;
                case QuestTaskTarget.TeaHouseRestore:
                    TeaHouseItem.OnTeaHouseRestored += HandleOnTeaHouseRestored;
                    UpdateIfTeaHouseAlreadyRestored();
                    break;
                case QuestTaskTarget.ResourceStorageRestore:
                    ResourceStorageItem.OnStorageRestored += HandleOnStorageRestored;
                    UpdateIfStorageAlreadyRestored();
                    break;
                case QuestTaskTarget.LibraryRestore:
                    t.DynamicData.LibraryItem.TempleRestored += HandleOnSomeTempleRestored;
                    UpdateIfLibraryAlreadyRestored();
                    break;
                case QuestTaskTarget.LaboratoryRestore:
                    break;
                case QuestTaskTarget.LightTempleRestore:
                    t.DynamicData.LightTempleItem.TempleRestored += HandleOnSomeTempleRestored;
                    UpdateIfLightTempleAlreadyRestored();
                    break;
                case QuestTaskTarget.AirTempleRestore:
                    t.DynamicData.AirTempleItem.OnTempleRestored += HandleOnSomeTempleRestored;
                    UpdateIfAirTempleAlreadyRestored();
                    break;
            }
        }

        /// <summary>
        /// Recomputes progress from what the player owns instead of adding deltas, so spending
        /// lowers it again. When Toll's ResourceType is null, nothing changes. Toll must be set for
        /// these targets, because it is read without a null check.
        /// </summary>
        private void UpdateIfHaveResourceTaskCanBeCollected()
        {
            var resType = Toll.ResourceType;
            if (null == resType)
            {
                return;
            }

            // Example: Toll.Count is 10 and the player owns 7, so ProgressDone is 7 and the task
            // is not collectible. After 5 more arrive, ProgressDone is 12 and CanCollectReward
            // becomes true.
            ProgressDone = Toolbox.Instance.RequirementsManager.CalculateOwnedCount(Toll, false);
            // PayResource only displays the owned amount here; its collectability comes from
            // DoPayResourceAsTaskType.
            if (TargetType != QuestTaskTarget.PayResource)
            {
                CanCollectReward = ProgressDone >= Toll.Count;
            }

            // UpdateView runs even when the task is not yet collectible, so the displayed count
            // follows every relevant resource change.
            UpdateView();
        }

        /// <summary>
        /// Looks for the tea item whose type id equals TollId1 and stops at the first match. The
        /// task becomes collectible only when that tea is already opened. Otherwise nothing changes
        /// and no view event is raised, and an empty tea table behaves the same way.
        /// </summary>
        private void UpdateIfTeaWasLearned()
        {
            List<TeaItem> teaByType = Toolbox.Instance.DynamicData.TeaItems.Rows.Values.ToList();
            if (teaByType != null && teaByType.Count > 0)
            {
                for (int i = 0; i < teaByType.Count; i++)
                {
                    if (teaByType[i].TeaType.Id == TollId1)
                    {
                        if (teaByType[i].IsOpened)
                        {
                            CanCollectReward = true;
                            UpdateView();
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Same scheme as the resource check, but for Toll's DecorationType and with true passed to
        /// CalculateOwnedCount. Progress is the owned count, so each call overwrites it.
        /// </summary>
        private void UpdateIfHaveDecorTaskCanBeCollected()
        {
            var decorType = Toll.DecorationType;
            if (null == decorType)
            {
                return;
            }

            ProgressDone = Toolbox.Instance.RequirementsManager.CalculateOwnedCount(Toll, true);
            if (TargetType != QuestTaskTarget.PayResource)
            {
                CanCollectReward = ProgressDone >= Toll.Count;
            }

            UpdateView();
        }

        /// <summary>
        /// Called for both added and spent resources. Requirements of another type or element are
        /// ignored; a matching one triggers a full recount.
        /// </summary>
        private void HandleOnResourceChanged(Requirement req)
        {
            if (!Toll.IsTypeAndElementEqual(req))
            {
                return;
            }

            UpdateIfHaveResourceTaskCanBeCollected();
        }

        /// <summary>
        /// The added item itself is not inspected. Any new decoration triggers a recount of owned
        /// decorations of Toll's type.
        /// </summary>
        private void HandleOnDecorationAdded(DecorationItem item)
        {
            var decorType = Toll.DecorationType;
            if (null == decorType)
            {
                return;
            }

            UpdateIfHaveDecorTaskCanBeCollected();
        }

        /// <summary>
        /// Opening a character whose type id equals TollId1 is enough; there is no count.
        /// </summary>
        private void HandleOnCharacterOpened(CharacterItem character)
        {
            if (character.CharacterType.Id == TollId1)
            {
                CanCollectReward = true;
                UpdateView();
            }
        }

        // TaskType 8
        private void HandleOnPlantationCharged(PlantationItem plantation)
        {
            // Only charges of the plantation type in TollId1 count, each adding one. With
            // TollCount 3, the third charge makes the task collectible.
            if (TollId1 != plantation.PlantationType.Id)
            {
                return;
            }
            ProgressDone++;
            if (ProgressDone >= TollCount)
            {
                CanCollectReward = true;
            }
            UpdateView();
        }

        // TaskType 6
        private void HandleOnPlantItemPlanted(Item item, Requirement cost)
        {
            // Purchases of other item kinds fail the cast and are ignored, as are plants of other
            // types.
            PlantItem plant = item as PlantItem;
            if (null == plant
                || TollId1 != plant.PlantType.Id)
            {
                return;
            }
            ProgressDone++;
            if (ProgressDone >= TollCount)
            {
                CanCollectReward = true;
            }
            UpdateView();
        }

        /// <summary>
        /// Progress grows by the count of each required resource of the planted type that matches
        /// Toll. Example: ProgressDone 4, Toll.Count 5, a planting that needs 2 of the toll
        /// resource gives ProgressDone 6, and the task becomes collectible. The threshold is tested
        /// even without a match, but the view refreshes only when something matched.
        /// </summary>
        private void HandleOnSomePlanterablePlanted(PlanterableType planterable)
        {

            // Without a toll there is nothing to match, so the event is ignored.
            if (null == Toll)
            {
                return;
            }

            bool somethingChanged = false;
            for (int i = 0; i < planterable.RequiredResources.Count; i++)
            {
                Requirement req = planterable.RequiredResources[i];
                if (req.IsTypeAndElementEqual(Toll))
                {
                    ProgressDone += req.Count;
                    somethingChanged = true;
                }
            }

            if (ProgressDone >= Toll.Count)
            {
                CanCollectReward = true;
            }
            if (somethingChanged)
            {
                UpdateView();
            }

        }
        /// <summary>
        /// Shared by bed, plant and plantation collections. It adds the counts of collected entries
        /// that match Toll; collecting 3 matching and 2 other items adds 3.
        /// </summary>
        private void HandleOnSomeResourceCollected(List<Requirement> collected)
        {
            if (null == Toll)
            {
                return;
            }

            bool somethingChanged = false;
            for (int i = 0; i < collected.Count; i++)
            {
                Requirement producedStuff = collected[i];
                if (producedStuff.IsTypeAndElementEqual(Toll))
                {
                    ProgressDone += producedStuff.Count;
                    somethingChanged = true;
                }
            }

            if (ProgressDone >= Toll.Count)
            {
                CanCollectReward = true;
            }
            if (somethingChanged)
            {
                UpdateView();
            }
        }

        /// <summary>
        /// Adds the counts of producible entries matching Toll when production starts in a
        /// manufacture or tea house. Unlike the collection handlers, it refreshes the view after
        /// every event, matched or not.
        /// </summary>
        private void HandleOnBeginProduceItem(List<Requirement> producible)
        {
            if (null != Toll)
            {
                for (int i = 0;
                i < producible.Count;
                i++)
                {
                    if (producible[i].IsTypeAndElementEqual(Toll))
                    {
                        ProgressDone += producible[i].Count;
                    }
                }
            }

            if (ProgressDone >= Toll.Count)
            {
                CanCollectReward = true;
            }
            UpdateView();
        }

        /// <summary>
        /// Same sum for output collected from manufactures and tea houses, with a view refresh
        /// after every event.
        /// </summary>
        private void HandleOnItemCollected(List<Requirement> producible)
        {
            if (null != Toll)
            {
                for (int i = 0;
                i < producible.Count;
                i++)
                {
                    Requirement producedStuff = producible[i];
                    if (producedStuff.IsTypeAndElementEqual(Toll))
                    {
                        ProgressDone += producedStuff.Count;
                    }
                }
            }

            if (ProgressDone >= Toll.Count)
            {
                CanCollectReward = true;
            }
            UpdateView();
        }

        // TaskType 35
        private void HandleOnLocationStartResearch(LocationPointItem pointItem, List<int> charItemsIds)
        {
            // -1 in either id means that part is not required, which gives four cases. With
            // neither set, any research start counts. With only the character set, one of the sent
            // characters must have type TollId2. With only the location set, the point's type must
            // be TollId1. With both set, both must hold.
            bool charForLocationSpecified = TollId2 != -1;
            bool locationSpecified = TollId1 != -1;

            Toolbox t = Toolbox.Instance;

            if (!charForLocationSpecified && !locationSpecified)
            {
                CanCollectReward = true;
                UpdateView();
            }
            else if (charForLocationSpecified && !locationSpecified)
            {
                // charItemsIds are item ids, looked up in the character items to read their type,
                // and ids that are not found are skipped. Example: ids 11 and 12 with types 5 and
                // 7 and TollId2 7 match on the second lookup.
                for (int i = 0; i < charItemsIds.Count; i++)
                {
                    CharacterItem charItem = null;
                    bool weFoundCharInList = t.DynamicData.CharacterItems.Rows.TryGetValue(charItemsIds[i], out charItem);
                    if (weFoundCharInList && charItem.CharacterType.Id == TollId2)
                    {
                        CanCollectReward = true;
                        UpdateView();
                        break;
                    }
                }
            }
            else if (!charForLocationSpecified && locationSpecified)
            {
                if (pointItem.LocationPointType.Id == TollId1)
                {
                    CanCollectReward = true;
                    UpdateView();
                }
            }
            else if (charForLocationSpecified && locationSpecified)
            {
                bool charIsRight = false;
                // The loop stops at the first matching character, because charIsRight is part of
                // its condition.
                for (int i = 0; i < charItemsIds.Count && !charIsRight; i++)
                {
                    CharacterItem charItem = null;
                    bool weFoundCharInList = t.DynamicData.CharacterItems.Rows.TryGetValue(charItemsIds[i], out charItem);
                    if (weFoundCharInList && charItem.CharacterType.Id == TollId2)
                    {
                        charIsRight = true;
                    }
                }
                if (charIsRight && pointItem.LocationPointType.Id == TollId1)
                {
                    CanCollectReward = true;
                    UpdateView();
                }
            }
        }

        /// <summary>
        /// Resolves the location point type for TollId1, finds the player's item of that type, and
        /// makes the task collectible when its state is COMPLETE. An unknown type id or a missing
        /// item changes nothing.
        /// </summary>
        private void UpdateIfLocationPointAlreadyRestored()
        {
            LocationPointType pointType = null;
            if (Toolbox.Instance.AdminData.LocationPointTypes.Rows.TryGetValue(TollId1, out pointType))
            {
                LocationPointItem item = Toolbox.Instance.DynamicData.LocationPointItems.FindItemByType(pointType);
                if (item != null)
                {
                    StructureState state = item.State;
                    bool isRestored = state == StructureState.COMPLETE
                        || state == StructureState.COMPLETE
                        || state == StructureState.COMPLETE;
                    if (isRestored)
                    {
                        CanCollectReward = true;
                        UpdateView();
                    }
                }
            }
        }

        // TaskType 38
        private void HandleOnLocationPointRestored(LocationPointItem point)
        {
            // Restoring a point whose type id equals TollId1 completes the task; other points are
            // ignored.
            if (point.LocationPointType.Id == TollId1)
            {
                CanCollectReward = true;
                UpdateView();
            }
        }

        // TaskType 36
        private void HandleOnLocationResearchRewardCollectedDetailedForSpecificItem(LocationPointItem point, List<Requirement> rewards)
        {
            // The first reward that matches Toll by type and element completes the task. The
            // reward count is not compared with Toll.Count.
            for (int i = 0; i < rewards.Count; i++)
            {
                if (rewards[i].IsTypeAndElementEqual(Toll))
                {
                    CanCollectReward = true;
                    UpdateView();
                    return;
                }
            }
        }

        // TaskType 37
        private void HandleOnLocationResearchRewardCollectedDetailedForSpecificRequirementType(LocationPointItem point, List<Requirement> rewards)
        {
            // Here TollId1 holds a requirement type as an int and only the type is compared, so
            // any reward of that type completes the task.
            for (int i = 0; i < rewards.Count; i++)
            {
                if (((int)rewards[i].Type) == TollId1)
                {
                    CanCollectReward = true;
                    UpdateView();
                    return;
                }
            }
        }

        // TaskType 26
        private void HandleOnAshBurnt(GarbageItem garbageItem)
        {
            // Every ash burn counts one, whichever garbage item it came from.
            ProgressDone++;
            if (ProgressDone >= TollCount)
            {
                CanCollectReward = true;
            }
            UpdateView();
        }

        private void HandleOnAshRewardCollected(GarbageItem garbageItem)
        {
            // The first ash gathering completes the task; there is no counter.
            CanCollectReward = true;
            UpdateView();
        }

        // TaskType 29
        private void HandleOnFinishOpeningChestDetailed(ChestItem chest, List<Requirement> rewards)
        {
            // Each opened chest counts one toward TollCount; its rewards are not inspected.
            ProgressDone++;
            if (ProgressDone >= TollCount)
            {
                CanCollectReward = true;
            }
            UpdateView();
        }

        private void HandleOnTerritoryExpanded(ZoneItem zone)
        {
            // Opening any zone completes the task.
            CanCollectReward = true;
            UpdateView();
        }

        // TaskType 13
        private void HandleOnCraftAssembled(CraftItem craft)
        {
            // A crafted item whose type id equals TollId1 makes the task collectible.
            if (craft.CraftType.Id == TollId1)
            {
                CanCollectReward = true;
                UpdateView();
            }
        }

        private void HandleOnCraftWasPutOnCharacter(CraftType craft, CharacterItem character)
        {
            // The craft type is not checked; only the receiving character's type must equal
            // TollId1.
            if (character.CharacterType.Id == TollId1)
            {
                CanCollectReward = true;
                UpdateView();
            }
        }

        // TaskType 39
        private void HandleOnOrderCompleted(OrderItem order)
        {
            // Every completed order counts one toward TollCount, whoever placed it.
            ProgressDone++;
            if (ProgressDone >= TollCount)
            {
                CanCollectReward = true;
            }
            UpdateView();
        }

        // TaskType 41
        private void HandleOnOrderCompletedBySpecificCharacter(OrderItem order)
        {
            // Orders whose owner id differs from TollId1 are ignored.
            if (order.Owner.Id != TollId1)
            {
                return;
            }

            ProgressDone++;
            if (ProgressDone >= TollCount)
            {
                CanCollectReward = true;
            }
            UpdateView();
        }

        // TaskType 40
        private void HandleOnOrderCompletedGetXCoinsTask(OrderItem order)
        {
            // Only rewards whose resource type has the MONEY_RESOURCE genesis type are summed.
            // Example: a reward of 50 of a money resource and 3 of another resource adds 50. With
            // ProgressDone 80 and TollCount 100, the total becomes 130 and the task is
            // collectible.
            int coins = 0;
            for (int i = 0; i < order.RewardForComplete.Count; i++)
            {
                Requirement r = order.RewardForComplete[i];
                ResourceType rType = r.ResourceType;

                bool isCoin = rType != null && rType.GenesisType == ResourceSubtypes.MONEY_RESOURCE;
                if (isCoin)
                {
                    coins += r.Count;
                }
            }

            ProgressDone += coins;
            if (ProgressDone >= TollCount)
            {
                CanCollectReward = true;
            }
            UpdateView();

        }

        // TaskType 34
        private void HandleOnRoadsideShopCoinsCollected(RoadsideShopCellItem cellItem, int coinsCount)
        {
            // Adds the collected coin count toward TollCount; the cell is not inspected.
            ProgressDone += coinsCount;
            if (ProgressDone >= TollCount)
            {
                CanCollectReward = true;
            }
            UpdateView();
        }

        // TaskType 33
        private void HandleOnRoadsideShopCellSellBegan(RoadsideShopCellItem cell)
        {
            // Only sales whose item matches Toll count, adding that cell's item count. Other sales
            // leave the view untouched.
            if (cell.Item.IsTypeAndElementEqual(Toll))
            {
                ProgressDone += cell.Item.Count;
                if (ProgressDone >= Toll.Count)
                {
                    CanCollectReward = true;
                }

                UpdateView();
            }
        }

        // TaskType 32
        private void HandleOnItemBoughtFromFriendInRoadsideShop(RoadsideShopCellItem cell, Requirement itemBought)
        {
            // Adds the bought amount when it matches Toll. Example: Toll.Count 10 and two
            // purchases of 6 give 12, collectible on the second purchase.
            if (itemBought.IsTypeAndElementEqual(Toll))
            {
                ProgressDone += itemBought.Count;
                if (ProgressDone >= Toll.Count)
                {
                    CanCollectReward = true;
                }

                UpdateView();
            }
        }

        // TaskType 30
        private void UpdateIfItemAlredyBoughtFromShop()
        {
            // TollId2 names a shop type. Only the manufacture subtype is checked against existing
            // items: a manufacture whose ManufactureType.Id equals the shop type's Element makes
            // the task collectible. Bed, decoration and plant subtypes have no check here and wait
            // for a purchase event.
            ShopType type = null;
            Toolbox t = Toolbox.Instance;
            if (t.AdminData.ShopTypes.Rows.TryGetValue(TollId2, out type))
            {
                switch (type.Subtype)
                {
                    case ShopElementSubtype.BED_SHOP_ELEMENT:
                        break;
                    case ShopElementSubtype.DECORATION_SHOP_ELEMENT:
                        break;
                    case ShopElementSubtype.MANUFACTURE_SHOP_ELEMENT:
                        if (t.DynamicData.ManufactureItems.Rows.Count > 0)
                        {
                            IEnumerable<ManufactureItem> manufactors = t.DynamicData.ManufactureItems.Rows.Values.Where((mi) =>
                            {
                                return mi.ManufactureType.Id == type.Element;
                            });
                            // Count() runs the filter, and any match is enough to complete.
                            if (manufactors != null && manufactors.Count() > 0)
                            {
                                ManufactureItem theManufact = manufactors.ElementAt(0);
                                CanCollectReward = true;
                                UpdateView();
                            }
                        }
                        break;
                    case ShopElementSubtype.PLANT_SHOP_ELEMENT:
                        break;
                }
            }
        }

        // task 30
        private void HandleOnBuySpecificItem(Item item, Requirement cost)
        {
            // TollId2 selects the shop type whose Element must equal the bought item's type id.
            // TollId1 selects the expected item class: 1 bed, 4 decoration, 3 manufacture, 2
            // plant. An unknown shop type id or any other TollId1 value leaves the purchase
            // ignored.
            ShopType type = null;
            if (Toolbox.Instance.AdminData.ShopTypes.Rows.TryGetValue(TollId2, out type))
            {
                if (TollId1 == 1)
                {
                    BedItem bed = item as BedItem;
                    if (bed != null
                        && type.Element == bed.BedType.Id)
                    {
                        CanCollectReward = true;
                        UpdateView();
                    }
                }
                else if (TollId1 == 4)
                {
                    DecorationItem decor = item as DecorationItem;
                    if (decor != null
                        && type.Element == decor.DecorationType.Id)
                    {
                        CanCollectReward = true;
                        UpdateView();
                    }
                }
                else if (TollId1 == 3)
                {
                    ManufactureItem manuf = item as ManufactureItem;
                    if (manuf != null
                        && type.Element == manuf.ManufactureType.Id)
                    {
                        CanCollectReward = true;
                        UpdateView();
                    }
                }
                else if (TollId1 == 2)
                {
                    PlantItem plant = item as PlantItem;
                    if (plant != null
                        && type.Element == plant.PlantType.Id)
                    {
                        CanCollectReward = true;
                        UpdateView();
                    }
                }
            }
        }

        // task 31
        private void HandleOnBuyItemForSpecificCost(Item item, Requirement cost)
        {
            // Adds the price paid when its requirement matches Toll. Example: a toll of 100 of a
            // currency and two purchases costing 60 and 50 give ProgressDone 110, collectible
            // after the second purchase.
            if (cost.IsTypeAndElementEqual(Toll))
            {
                ProgressDone += cost.Count;
                if (ProgressDone >= Toll.Count)
                {
                    CanCollectReward = true;
                }

                UpdateView();
            }
        }

        // task 12
        private void HandleOnTeaAssebled(TeaItem tea)
        {
            // Only a tea of type TollId1 counts. This is the live counterpart of the check
            // UpdateIfTeaWasLearned makes at link time.
            if (tea.TeaType.Id == TollId1)
            {
                CanCollectReward = true;
                UpdateView();
            }

        }

        // task 24
        private void HandleOnFriendTreeWasRestored(PlantItem plant)
        {
            // Progress below TollCount is stored but raises no view event; the view refreshes only
            // once the threshold is reached.
            ProgressDone++;
            if (ProgressDone >= TollCount)
            {
                CanCollectReward = true;
                UpdateView();
            }
        }

        // task 17
        private void HandleOnOwnerMakesGiftConfirmed(Requirement gift)
        {
            // Adds the gift count when it matches Toll. Like the friend tree handler, it refreshes
            // the view only when Toll.Count is reached.
            if (gift.IsTypeAndElementEqual(Toll))
            {
                ProgressDone += gift.Count;
                if (ProgressDone >= Toll.Count)
                {
                    CanCollectReward = true;
                    UpdateView();
                }
            }
        }

        // task 20 - currently not used
        private void HandleOnFriendMakesGiftConfirmed(Requirement gift)
        {
            // Same accumulation against Toll.Count as the owner gift handler.
            if (gift.IsTypeAndElementEqual(Toll))
            {
                ProgressDone += gift.Count;
                if (ProgressDone >= Toll.Count)
                {
                    CanCollectReward = true;
                    UpdateView();
                }
            }
        }

        // task 20 - currently not used
        private void HandleOnFriendMakesAnyGiftConfirmed(Requirement gift, List<Requirement> rewards)
        {
            // Any gift completes the task, whatever the gift and rewards are.
            CanCollectReward = true;
            UpdateView();
        }

        // task 21
        private void HandleStarNewMinigame()
        {
            // Starting any minigame completes the task.
            CanCollectReward = true;
            UpdateView();
        }
        private void HandleOnTarsiChestOpened(int chestItemId)
        {
            // Each opened chest counts one toward TollCount; the chest id is not checked.
            ProgressDone++;
            if (ProgressDone >= TollCount)
            {
                CanCollectReward = true;
            }
            UpdateView();
        }
        private void HandleOnTarsiChestAdded(TarsiChestItem chest)
        {
            // Each added chest counts one toward TollCount, whatever chest it is.
            ProgressDone++;
            if (ProgressDone >= TollCount)
            {
                CanCollectReward = true;
            }
            UpdateView();
        }

        private void UpdateIfPlantationAlreadyRestored()
        {
            // Finds plantations of type TollId1, and the first one decides: COMPLETE makes the
            // task collectible, any other state sets CanCollectReward to false. With no match,
            // nothing changes and no view event fires.
            IEnumerable<PlantationItem> plantations = Toolbox.Instance.DynamicData.PlantationItems.Rows.Values.Where
            (
                (piterator) =>
                {
                    return piterator.PlantationType.Id == TollId1;
                }
            );

            if (plantations != null && plantations.Count() > 0)
            {
                CanCollectReward = plantations.First().CurrentState == StructureState.COMPLETE
                    || plantations.First().CurrentState == StructureState.COMPLETE
                    || plantations.First().CurrentState == StructureState.COMPLETE;
                UpdateView();
            }
        }

        private void HandleOnPlantationRestored(PlantationItem plantation)
        {
            // The live event completes the task only for the plantation type in TollId1.
            if (plantation.PlantationType.Id == TollId1)
            {
                CanCollectReward = true;
                UpdateView();
            }
        }

        private void UpdateIfTeaHouseAlreadyRestored()
        {
            // Same first-match rule for tea houses of type TollId1, read from the tea house items.
            IEnumerable<TeaHouseItem> plantations = Toolbox.Instance.DynamicData.TeaHouseItems.Rows.Values.Where
            (
                (piterator) =>
                {
                    return piterator.TeaHouseType.Id == TollId1;
                }
            );

            if (plantations != null && plantations.Count() > 0)
            {
                CanCollectReward = plantations.First().CurrentState == StructureState.COMPLETE
                    || plantations.First().CurrentState == StructureState.COMPLETE
                    || plantations.First().CurrentState == StructureState.COMPLETE;
                UpdateView();
            }
        }

        private void HandleOnTeaHouseRestored(TeaHouseItem teaHouseItem)
        {
            // Only a restored tea house of type TollId1 completes the task.
            if (teaHouseItem.TeaHouseType.Id == TollId1)
            {
                CanCollectReward = true;
                UpdateView();
            }
        }

        private void UpdateIfStorageAlreadyRestored()
        {
            // Matches storages by casting StorageType to int and comparing it with TollId1. The
            // first match counts as restored when its Level is above 0, so a Level 0 storage
            // leaves the task not collectible.
            IEnumerable<ResourceStorageItem> plantations = Toolbox.Instance.PlayerObserverData.ResourceStorageItems.Rows.Values.Where
            (
                (piterator) =>
                {
                    return (int)piterator.ResourceStorageType.StorageType == TollId1;
                }
            );

            if (plantations != null && plantations.Count() > 0)
            {
                CanCollectReward = plantations.First().Level > 0;
                UpdateView();
            }
        }

        private void HandleOnStorageRestored(ResourceStorageItem resourceStorageItem)
        {
            // The same int comparison of StorageType with TollId1 filters the live restore event.
            if ((int)resourceStorageItem.ResourceStorageType.StorageType == TollId1)
            {
                CanCollectReward = true;
                UpdateView();
            }
        }

        private void UpdateIfLibraryAlreadyRestored()
        {
            // The library's state is copied straight into CanCollectReward, so an unrestored
            // library sets it to false while still raising the view event.
            LibraryItem library = Toolbox.Instance.DynamicData.LibraryItem;
            CanCollectReward = library.IsRestored;
            UpdateView();
        }

        private void UpdateIfLaboratoryAlreadyRestored()
        {
            // Same direct copy of IsRestored for the laboratory.
            LaboratoryItem library = Toolbox.Instance.DynamicData.LaboratoryItem;
            CanCollectReward = library.IsRestored;
            UpdateView();
        }

        private void UpdateIfLightTempleAlreadyRestored()
        {
            // Same direct copy for the light temple; the air temple check below follows the same
            // pattern.
            LightTempleItem library = Toolbox.Instance.DynamicData.LightTempleItem;
            CanCollectReward = library.IsRestored;
            UpdateView();
        }

        private void UpdateIfAirTempleAlreadyRestored()
        {
            AirTempleItem library = Toolbox.Instance.DynamicData.AirTempleItem;
            CanCollectReward = library.IsRestored;
            UpdateView();
        }

        /// <summary>
        /// The start time is ignored. Each temple target subscribes to exactly one temple's event,
        /// so any call means that temple was restored.
        /// </summary>
        private void HandleOnSomeTempleRestored(int startTime)
        {
            CanCollectReward = true;
            UpdateView();
        }

        /// <summary>
        /// All three outputs start as null and each target type fills only what it needs, so
        /// callers must handle null sprite names and a null label. Count labels read
        /// "progress/needed", for example "3/5", using Toll.Count for requirement-based targets and
        /// TollCount for counting ones.
        /// </summary>
        public void GetTaskPanelIconsData(out string bigSpriteName, out string smallSpriteName, out string countLabelText)
        {
            Toolbox t = Toolbox.Instance;
            bigSpriteName = null;
            smallSpriteName = null;
            countLabelText = null;

            switch (TargetType)
            {
                case QuestTaskTarget.HaveResource:
                case QuestTaskTarget.PayResource:
                    // Toll must be set for these targets; its own UI sprite goes in the small
                    // slot.
                    smallSpriteName = Toll.GetPrefabForUIName();
                    countLabelText = ProgressDone + "/" + Toll.Count;
                    break;
                case QuestTaskTarget.HaveDecor:
                    smallSpriteName = Toll.GetPrefabForUIName();
                    countLabelText = ProgressDone + "/" + Toll.Count;
                    break;

                case QuestTaskTarget.OpenCharacter:
                    CharacterType charType = null;
                    if (t.AdminData.CharacterTypes.Rows.TryGetValue(TollId1, out charType))
                    {
                        bigSpriteName = charType.PrefabForUIName;
                    }
                    break;

                case QuestTaskTarget.BedPlant:
                    // Production and collection targets share one helper that fills the small
                    // sprite and the count from Toll.
                    CommonTollProdutionCollection(ref smallSpriteName, ref bigSpriteName, ref countLabelText);
                    break;

                case QuestTaskTarget.BedCollect:
                    CommonTollProdutionCollection(ref smallSpriteName, ref bigSpriteName, ref countLabelText);
                    break;


                case QuestTaskTarget.PlantBuy:
                    PlantType type = null;
                    // An unknown plant type id leaves the sprite null, but the count label is
                    // still set.
                    if (t.AdminData.PlantTypes.Rows.TryGetValue(TollId1, out type))
                    {
                        bigSpriteName = type.PrefabForUIName;
                    }
                    countLabelText = ProgressDone.ToString() + "/" + TollCount.ToString();
                    break;

                case QuestTaskTarget.PlantCollect:
                    CommonTollProdutionCollection(ref smallSpriteName, ref bigSpriteName, ref countLabelText);
                    break;

                case QuestTaskTarget.PlantationPlant:
                    PlantationType plantationType = null;
                    if (t.AdminData.PlantationTypes.Rows.TryGetValue(TollId1, out plantationType))
                    {
                        smallSpriteName = plantationType.PrefabForUIName;
                    }
                    countLabelText = ProgressDone.ToString() + "/" + TollCount.ToString();
                    break;

                case QuestTaskTarget.PlantationCollect:
                    CommonTollProdutionCollection(ref smallSpriteName, ref bigSpriteName, ref countLabelText);
                    break;

                case QuestTaskTarget.ManufactureStartProduce:
                    CommonTollProdutionCollection(ref smallSpriteName, ref bigSpriteName, ref countLabelText);
                    break;

                case QuestTaskTarget.ManufactureCollect:
                    CommonTollProdutionCollection(ref smallSpriteName, ref bigSpriteName, ref countLabelText);
                    break;

                case QuestTaskTarget.TemplesStudyNewTea:
                    bigSpriteName = t.AdminData.LibraryRoomType.SpriteForWorldMap;
                    break;

                case QuestTaskTarget.TemplesCraftItem:
                    break;

                case QuestTaskTarget.TemplesEquipmentCraftItem:
                    break;

                case QuestTaskTarget.TemplesCompletedPuzzle:
                    LightTemplePuzzleType puzzleType = null;
                    // A known puzzle type gives a small sprite; otherwise the light temple's world
                    // map sprite is used as the big one.
                    if (t.AdminData.LightTemplePuzzleTypes.Rows.TryGetValue(TollId1, out puzzleType) == true)
                    {
                        smallSpriteName = puzzleType.PrefabForUIName;
                    }
                    else
                    {
                        bigSpriteName = t.AdminData.LightTempleType.SpriteForWorldMap;
                    }
                    break;

                case QuestTaskTarget.TemplesJoinToCommunity:
                    bigSpriteName = "tf_shopicon_join_community";
                    break;

                case QuestTaskTarget.AltarOwnerMakesSpecificGift:
                    smallSpriteName = Toll.GetPrefabForUIName();
                    countLabelText = ProgressDone.ToString() + "/" + Toll.Count.ToString();
                    break;

                case QuestTaskTarget.AltarPlayMiniGame:
                    bigSpriteName = "tf_shopicon_minigame";
                    break;

                case QuestTaskTarget.AltarGetChest:
                    smallSpriteName = "tf_shopicon_minigane_chest";
                    break;

                case QuestTaskTarget.AltarOpenChest:
                    smallSpriteName = "tf_shopicon_minigane_chest";
                    break;

                case QuestTaskTarget.FriendRestorePlant:
                    smallSpriteName = "tf_shopicon_tree_help_friend";
                    countLabelText = ProgressDone + "/" + TollCount;
                    break;

                case QuestTaskTarget.GarbageBurn:
                    bigSpriteName = "tf_shopicon_garbage";
                    countLabelText = ProgressDone + "/" + TollCount;
                    break;

                case QuestTaskTarget.GarbageGatherAsh:
                    bigSpriteName = "tf_shopicon_garbage_ash";
                    break;

                case QuestTaskTarget.ZoneOpen:
                    bigSpriteName = "tf_shopicon_open_new_territory";
                    break;

                case QuestTaskTarget.ChestOpen:
                    bigSpriteName = "tf_shopicon_territory_chest";
                    countLabelText = ProgressDone + "/" + TollCount;
                    break;

                case QuestTaskTarget.ShopBuyItem:
                    ShopType type2 = null;
                    // Same shop lookup as the purchase handler: TollId2 picks the shop type, its
                    // Subtype picks the table, and Element picks the row whose sprite is shown.
                    if (t.AdminData.ShopTypes.Rows.TryGetValue(TollId2, out type2))
                    {
                        switch (type2.Subtype)
                        {
                            case ShopElementSubtype.BED_SHOP_ELEMENT:
                                BedType bed = null;
                                if (t.AdminData.BedTypes.Rows.TryGetValue(type2.Element, out bed))
                                {
                                    smallSpriteName = bed.PrefabForUIName;
                                }
                                break;
                            case ShopElementSubtype.DECORATION_SHOP_ELEMENT:
                                DecorationType decor = null;
                                if (t.AdminData.DecorationTypes.Rows.TryGetValue(type2.Element, out decor))
                                {
                                    smallSpriteName = decor.PrefabForUIName;
                                }
                                break;
                            case ShopElementSubtype.MANUFACTURE_SHOP_ELEMENT:
                                ManufactureType manuf = null;
                                if (t.AdminData.ManufactureTypes.Rows.TryGetValue(type2.Element, out manuf))
                                {
                                    smallSpriteName = manuf.PrefabForUIName;
                                }
                                break;
                            case ShopElementSubtype.PLANT_SHOP_ELEMENT:
                                PlantType plant = null;
                                if (t.AdminData.PlantTypes.Rows.TryGetValue(type2.Element, out plant))
                                {
                                    smallSpriteName = plant.PrefabForUIName;
                                }
                                break;
                        }


                    }
                    break;

                case QuestTaskTarget.ShopBuyItemNotLessSpecifiedPrice:
                    bigSpriteName = "tf_shopicon_shop_to_buy";
                    countLabelText = ProgressDone + "/" + Toll.Count;
                    break;

                case QuestTaskTarget.RoadsideShopBuyItem:
                    bigSpriteName = t.AdminData.MarketType.SpriteForWorldMap;
                    countLabelText = ProgressDone + "/" + Toll.Count;
                    break;

                case QuestTaskTarget.RoadsideShopToSell:
                    bigSpriteName = t.AdminData.RoadsideShopType.SpriteForWorldMap;
                    countLabelText = ProgressDone + "/" + Toll.Count;
                    break;

                case QuestTaskTarget.RoadsideShopCollectCoinsSomeCount:
                    bigSpriteName = t.AdminData.RoadsideShopType.SpriteForWorldMap;
                    countLabelText = ProgressDone + "/" + TollCount;
                    break;

                case QuestTaskTarget.LocationStartResearch:
                    bool charForLocationSpecified = TollId2 != -1;
                    bool locationSpecified = TollId1 != -1;
                    // A given location takes precedence. The character sprite is used only when no
                    // location is set, and only if TollId2 resolves to a character type.
                    if (locationSpecified)
                    {
                        LocationType locType = null;
                        if (t.AdminData.LocationTypes.Rows.TryGetValue(TollId1, out locType))
                        {
                            bigSpriteName = locType.SpriteForWorldMap;
                        }
                    }
                    if (!locationSpecified && string.IsNullOrEmpty(bigSpriteName))
                    {
                        CharacterType ct = null;
                        if (t.AdminData.CharacterTypes.Rows.TryGetValue(TollId2, out ct))
                        {
                            smallSpriteName = ct.PrefabForUIName;
                        }
                    }
                    break;
                case QuestTaskTarget.LocationGetSpecificReward:
                    smallSpriteName = Toll.GetPrefabForUIName();
                    break;
                case QuestTaskTarget.LocationGetSpecificRewardType:
                    // TollId1 holds a requirement type number here, and each handled value maps to
                    // a fixed sprite name. Other values leave the outputs null.
                    if (TollId1 == 4)
                    {
                        bigSpriteName = "tf_shop_filter_icon_furnit";
                    }
                    else if (TollId1 == 3)
                    {
                        bigSpriteName = "PartOfRecipe";
                    }
                    else if (TollId1 == 5)
                    {
                        bigSpriteName = "TF_scriptorium_puzzle";
                    }
                    else if (TollId1 == 1)
                    {
                        bigSpriteName = "tf_quest_icon_exploration";
                    }
                    break;
                case QuestTaskTarget.LocationOpenSpecificLocation:
                    LocationPointType pType = null;
                    if (t.AdminData.LocationPointTypes.Rows.TryGetValue(TollId1, out pType) == true)
                    {
                        bigSpriteName = pType.LocationType.SpriteForWorldMap;
                    }
                    break;

                case QuestTaskTarget.OrderComplete:
                    smallSpriteName = "tf_birdeye_order icon";
                    countLabelText = ProgressDone + "/" + TollCount;
                    break;
                case QuestTaskTarget.OrderGetSomeCoins:
                    smallSpriteName = "tf_birdeye_order icon";
                    countLabelText = ProgressDone + "/" + TollCount;
                    break;
                case QuestTaskTarget.OrderCompleteSpecificCharacter:
                    CharacterType orderCharType = null;
                    if (t.AdminData.CharacterTypes.Rows.TryGetValue(TollId1, out orderCharType))
                    {
                        bigSpriteName = orderCharType.PrefabForUIName;
                    }
                    else
                    {
                        // A missing character type is only logged; the sprite stays null.
                        SystemInformationController.Debug("Cannot find character for OrderCompleteSpecificCharacter task");
                    }
                    break;

                case QuestTaskTarget.PlantationRestore:
                    PlantationType restPlantationType = null;
                    if (t.AdminData.PlantationTypes.Rows.TryGetValue(TollId1, out restPlantationType))
                    {
                        bigSpriteName = restPlantationType.PrefabForUIName;
                    }
                    break;
                case QuestTaskTarget.TeaHouseRestore:
                    TeaHouseType teaHouseType = null;
                    if (t.AdminData.TeaHouseTypes.Rows.TryGetValue(TollId1, out teaHouseType))
                    {
                        bigSpriteName = teaHouseType.SpriteForWorldMap;
                    }
                    break;
                case QuestTaskTarget.ResourceStorageRestore:
                    // Requires a storage type whose StorageType cast to int equals TollId1. With
                    // none, First() throws InvalidOperationException before the null check is
                    // reached.
                    ResourceStorageType resourceStorageType = (from x in t.AdminData.ResourceStorageTypes.Rows where ((int)x.Value.StorageType) == TollId1 select x.Value).First();
                    if (resourceStorageType != null)
                    {
                        bigSpriteName = resourceStorageType.SpriteForWorldMap;
                    }
                    break;
                case QuestTaskTarget.LibraryRestore:
                    bigSpriteName = t.AdminData.LibraryRoomType.SpriteForWorldMap;
                    break;
                // This target sets no sprite and no label, so all three outputs stay null.
                case QuestTaskTarget.LaboratoryRestore:
                    break;
                case QuestTaskTarget.LightTempleRestore:
                    bigSpriteName = t.AdminData.LightTempleType.SpriteForWorldMap;
                    break;
                case QuestTaskTarget.AirTempleRestore:
                    bigSpriteName = t.AdminData.AirTempleType.SpriteForWorldMap;
                    break;
            }
        }

        /// <summary>
        /// Maps target types to a fixed location number: 2 for the two resource targets, 1 for
        /// friend plant restore and roadside shop buying, and 0 for every other listed type and,
        /// through the default, any unlisted one.
        /// </summary>
        public int GetRequiredLocation()
        {
            switch (TargetType)
            {
                case QuestTaskTarget.HaveResource:
                case QuestTaskTarget.PayResource:
                    return 2;
                case QuestTaskTarget.HaveDecor:
                case QuestTaskTarget.OpenCharacter:
                case QuestTaskTarget.BedPlant:
                case QuestTaskTarget.BedCollect:
                case QuestTaskTarget.PlantBuy:
                case QuestTaskTarget.PlantCollect:
                case QuestTaskTarget.PlantationPlant:
                case QuestTaskTarget.PlantationCollect:
                case QuestTaskTarget.ManufactureStartProduce:
                case QuestTaskTarget.ManufactureCollect:
                case QuestTaskTarget.TemplesStudyNewTea:
                case QuestTaskTarget.TemplesCraftItem:
                case QuestTaskTarget.TemplesEquipmentCraftItem:
                case QuestTaskTarget.TemplesCompletedPuzzle:
                case QuestTaskTarget.TemplesJoinToCommunity:
                case QuestTaskTarget.AltarOwnerMakesSpecificGift:
                case QuestTaskTarget.AltarPlayMiniGame:
                case QuestTaskTarget.AltarGetChest:
                case QuestTaskTarget.AltarOpenChest:
                case QuestTaskTarget.GarbageBurn:
                case QuestTaskTarget.GarbageGatherAsh:
                case QuestTaskTarget.ZoneOpen:
                case QuestTaskTarget.ChestOpen:
                case QuestTaskTarget.ShopBuyItem:
                case QuestTaskTarget.ShopBuyItemNotLessSpecifiedPrice:
                case QuestTaskTarget.RoadsideShopToSell:
                case QuestTaskTarget.RoadsideShopCollectCoinsSomeCount:
                case QuestTaskTarget.LocationStartResearch:
                case QuestTaskTarget.LocationGetSpecificReward:
                case QuestTaskTarget.LocationGetSpecificRewardType:
                case QuestTaskTarget.LocationOpenSpecificLocation:
                case QuestTaskTarget.OrderComplete:
                case QuestTaskTarget.OrderGetSomeCoins:
                case QuestTaskTarget.OrderCompleteSpecificCharacter:
                case QuestTaskTarget.PlantationRestore:
                case QuestTaskTarget.TeaHouseRestore:
                case QuestTaskTarget.ResourceStorageRestore:
                case QuestTaskTarget.LibraryRestore:
                case QuestTaskTarget.LaboratoryRestore:
                case QuestTaskTarget.LightTempleRestore:
                case QuestTaskTarget.AirTempleRestore:
                    return 0;
                case QuestTaskTarget.FriendRestorePlant:
                case QuestTaskTarget.RoadsideShopBuyItem:
                    return 1;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Picks localization keys for the target type plus an optional object name, then localizes
        /// them. The object name is itself looked up with Localization.Get and inserted only when
        /// the detailed text contains "{0}". Types with no case, such as LaboratoryRestore, return
        /// null for both outputs.
        /// </summary>
        public void GetGeneralAndDetailedFinalStrings(out string general, out string detailed)
        {
            general = null;
            detailed = null;
            string objectName = null;

            switch (TargetType)
            {
                case QuestTaskTarget.HaveResource:
                    general = "TaskText_General_HaveResource";
                    detailed = "TaskText_Detail_HaveResource";
                    objectName = Toll.GetName();
                    break;
                case QuestTaskTarget.PayResource:
                    general = "TaskText_General_PayResource";
                    detailed = "TaskText_Detail_PayResource";
                    objectName = Toll.GetName();
                    break;
                case QuestTaskTarget.HaveDecor:
                    general = "TaskText_General_HaveDecor";
                    detailed = "TaskText_Detail_HaveDecor";
                    break;

                case QuestTaskTarget.OpenCharacter:
                    general = "TaskText_General_OpenCharacter";
                    detailed = "TaskText_Detail_OpenCharacter";
                    CharacterType charType = null;
                    if (Toolbox.Instance.AdminData.CharacterTypes.Rows.TryGetValue(TollId1, out charType))
                    {
                        objectName = charType.Name;
                    }
                    break;

                case QuestTaskTarget.BedPlant:
                    general = "TaskText_General_BedPlant";
                    // TollId1 values 3 and 4 choose alternative detail keys; any other value uses
                    // the plain planting key.
                    if (TollId1 == 3)
                    {
                        detailed = "TaskText_Detail_MilkFeed";
                    }
                    else if (TollId1 == 4)
                    {
                        detailed = "TaskText_Detail_EggFeed";
                    }
                    else
                    {
                        detailed = "TaskText_Detail_BedPlant";
                    }
                    objectName = Toll.GetName();
                    break;

                case QuestTaskTarget.BedCollect:
                    general = "TaskText_General_BedCollect";
                    detailed = "TaskText_Detail_BedCollect";
                    objectName = Toll.GetName();
                    break;

                case QuestTaskTarget.PlantBuy:
                    general = "TaskText_General_PlantBuy";
                    detailed = "TaskText_Detail_PlantBuy";
                    PlantType plantType = null;
                    if (Toolbox.Instance.AdminData.PlantTypes.Rows.TryGetValue(TollId1, out plantType))
                    {
                        objectName = plantType.Name;
                    }
                    break;

                case QuestTaskTarget.PlantCollect:
                    general = "TaskText_General_PlantCollect";
                    detailed = "TaskText_Detail_PlantCollect";
                    // Finds plant types that have a fruit whose producing resources include Toll's
                    // type and element. The first such plant names the task; with none, objectName
                    // stays null.
                    var requiredPlants = from kvp in Toolbox.Instance.AdminData.PlantTypes.Rows
                                         where kvp.Value.GatherableTypesPerFruit != null
                                               && (from rt in kvp.Value.GatherableTypesPerFruit
                                                   from res in rt.ProducingResources
                                                   where res.IsTypeAndElementEqual(Toll)
                                                   select true).Count() > 0
                                         select kvp;
                    if (requiredPlants != null && requiredPlants.Count() > 0)
                    {
                        objectName = requiredPlants.ElementAt(0).Value.Name;
                    }
                    break;

                case QuestTaskTarget.PlantationPlant:
                    general = "TaskText_General_PlantationPlant";
                    detailed = "TaskText_Detail_PlantationPlant";
                    PlantationType plantationType = null;
                    if (Toolbox.Instance.AdminData.PlantationTypes.Rows.TryGetValue(TollId1, out plantationType))
                    {
                        objectName = plantationType.Name;
                    }
                    break;

                case QuestTaskTarget.PlantationCollect:
                    general = "TaskText_General_PlantationCollect";
                    detailed = "TaskText_Detail_PlantationCollect";
                    objectName = Toll.GetName();
                    break;

                case QuestTaskTarget.ManufactureStartProduce:
                    general = "TaskText_General_ManufactureStartProduce";
                    detailed = "TaskText_Detail_ManufactureStartProduce";
                    objectName = Toll.GetName();
                    break;

                case QuestTaskTarget.ManufactureCollect:
                    general = "TaskText_General_ManufactureCollect";
                    detailed = "TaskText_Detail_ManufactureCollect";
                    objectName = Toll.GetName();
                    break;

                case QuestTaskTarget.TemplesStudyNewTea:
                    general = "TaskText_General_TemplesStudyNewTea";
                    detailed = "TaskText_Detail_TemplesStudyNewTea";
                    break;

                case QuestTaskTarget.TemplesCraftItem:
                    general = "TaskText_General_TemplesCraftItem";
                    detailed = "TaskText_Detail_TemplesCraftItem";
                    break;

                case QuestTaskTarget.TemplesEquipmentCraftItem:
                    general = "TaskText_General_TemplesEquipmentCraftItem";
                    detailed = "TaskText_Detail_TemplesEquipmentCraftItem";
                    break;

                case QuestTaskTarget.TemplesCompletedPuzzle:
                    general = "TaskText_General_TemplesCompletedPuzzle";
                    detailed = "TaskText_Detail_TemplesCompletedPuzzle";
                    break;

                case QuestTaskTarget.TemplesJoinToCommunity:
                    general = "TaskText_General_TemplesJoinToCommunity";
                    detailed = "TaskText_Detail_TemplesJoinToCommunity";
                    break;

                case QuestTaskTarget.AltarOwnerMakesSpecificGift:
                    general = "TaskText_General_AltarOwnerMakesSpecificGift";
                    detailed = "TaskText_Detail_AltarOwnerMakesSpecificGift";
                    objectName = Toll.GetName();
                    break;

                case QuestTaskTarget.AltarPlayMiniGame:
                    general = "TaskText_General_AltarPlayMiniGame";
                    detailed = "TaskText_Detail_AltarPlayMiniGame";
                    break;

                case QuestTaskTarget.AltarGetChest:
                    general = "TaskText_General_AltarGetChest";
                    detailed = "TaskText_Detail_AltarGetChest";
                    break;

                case QuestTaskTarget.AltarOpenChest:
                    general = "TaskText_General_AltarOpenChest";
                    detailed = "TaskText_Detail_AltarOpenChest";
                    break;

                case QuestTaskTarget.GarbageBurn:
                    general = "TaskText_General_GarbageBurn";
                    detailed = "TaskText_Detail_GarbageBurn";
                    break;

                case QuestTaskTarget.GarbageGatherAsh:
                    general = "TaskText_General_GarbageGatherAsh";
                    detailed = "TaskText_Detail_GarbageGatherAsh";
                    break;

                case QuestTaskTarget.ZoneOpen:
                    general = "TaskText_General_ZoneOpen";
                    detailed = "TaskText_Detail_ZoneOpen";
                    break;

                case QuestTaskTarget.ChestOpen:
                    general = "TaskText_General_ChestOpen";
                    detailed = "TaskText_Detail_ChestOpen";
                    break;

                case QuestTaskTarget.ShopBuyItem:
                    general = "TaskText_General_ShopBuyItem";
                    detailed = "TaskText_Detail_ShopBuyItem";
                    ShopType type = null;
                    if (Toolbox.Instance.AdminData.ShopTypes.Rows.TryGetValue(TollId2, out type))
                    {
                        switch (type.Subtype)
                        {
                            case ShopElementSubtype.BED_SHOP_ELEMENT:
                                BedType bed = null;
                                if (Toolbox.Instance.AdminData.BedTypes.Rows.TryGetValue(type.Element, out bed))
                                {
                                    objectName = bed.Name;
                                }
                                break;
                            case ShopElementSubtype.DECORATION_SHOP_ELEMENT:
                                DecorationType decor = null;
                                if (Toolbox.Instance.AdminData.DecorationTypes.Rows.TryGetValue(type.Element, out decor))
                                {
                                    objectName = decor.Name;
                                }
                                break;
                            case ShopElementSubtype.MANUFACTURE_SHOP_ELEMENT:
                                ManufactureType manuf = null;
                                if (Toolbox.Instance.AdminData.ManufactureTypes.Rows.TryGetValue(type.Element, out manuf))
                                {
                                    objectName = manuf.Name;
                                }
                                break;
                            case ShopElementSubtype.PLANT_SHOP_ELEMENT:
                                PlantType plant = null;
                                if (Toolbox.Instance.AdminData.PlantTypes.Rows.TryGetValue(type.Element, out plant))
                                {
                                    objectName = plant.Name;
                                }
                                break;
                        }
                    }
                    break;

                case QuestTaskTarget.ShopBuyItemNotLessSpecifiedPrice:
                    general = "TaskText_General_ShopBuyItemNotLessSpecifiedPrice";
                    detailed = "TaskText_Detail_ShopBuyItemNotLessSpecifiedPrice";
                    break;

                case QuestTaskTarget.RoadsideShopToSell:
                    general = "TaskText_General_RoadsideShopToSell";
                    detailed = "TaskText_Detail_RoadsideShopToSell";
                    objectName = Toll.GetName();
                    break;

                case QuestTaskTarget.RoadsideShopCollectCoinsSomeCount:
                    general = "TaskText_General_RoadsideShopCollectCoinsSomeCount";
                    detailed = "TaskText_Detail_RoadsideShopCollectCoinsSomeCount";
                    break;

                case QuestTaskTarget.LocationStartResearch:
                    general = "TaskText_General_LocationStartResearch";
                    detailed = "TaskText_Detail_LocationStartResearch";
                    // A location point name wins over a character name. With both ids at -1, no
                    // name is set.
                    if (TollId1 != -1)
                    {
                        LocationPointType pType = null;
                        if (Toolbox.Instance.AdminData.LocationPointTypes.Rows.TryGetValue(TollId1, out pType))
                        {
                            objectName = pType.Name;
                        }
                    }
                    else if (TollId2 != -1)
                    {
                        CharacterType cType = null;
                        if (Toolbox.Instance.AdminData.CharacterTypes.Rows.TryGetValue(TollId2, out cType))
                        {
                            objectName = cType.Name;
                        }
                    }
                    break;
                case QuestTaskTarget.LocationGetSpecificReward:
                    general = "TaskText_General_LocationGetSpecificReward";
                    detailed = "TaskText_Detail_LocationGetSpecificReward";
                    objectName = Toll.GetName();
                    break;
                case QuestTaskTarget.LocationGetSpecificRewardType:
                    general = "TaskText_General_LocationGetSpecificRewardType";
                    detailed = "TaskText_Detail_LocationGetSpecificRewardType";
                    // TollId1 is a requirement type number, and each handled value maps to a fixed
                    // name key. Other values leave objectName null.
                    if (TollId1 == 4)
                    {
                        objectName = "Decoration_Type_Name";
                    }
                    else if (TollId1 == 3)
                    {
                        objectName = "Tea_Chip_Type_Name";
                    }
                    else if (TollId1 == 5)
                    {
                        objectName = "Puzzle_Piece_Type_Name";
                    }
                    else if (TollId1 == 1)
                    {
                        objectName = "Resource_Type_Name";
                    }
                    break;
                case QuestTaskTarget.LocationOpenSpecificLocation:
                    general = "TaskText_General_LocationOpenSpecificLocation";
                    detailed = "TaskText_Detail_LocationOpenSpecificLocation";
                    LocationPointType pType2 = null;
                    if (Toolbox.Instance.AdminData.LocationPointTypes.Rows.TryGetValue(TollId1, out pType2) == true)
                    {
                        objectName = pType2.Name;
                    }
                    break;

                case QuestTaskTarget.OrderComplete:
                    general = "TaskText_General_OrderComplete";
                    detailed = "TaskText_Detail_OrderComplete";
                    // Here the object name is a fixed key and is localized in the formatting step
                    // like any other.
                    objectName = "Title_tree_orders";
                    break;
                case QuestTaskTarget.OrderGetSomeCoins:
                    general = "TaskText_General_OrderGetSomeCoins";
                    detailed = "TaskText_Detail_OrderGetSomeCoins";
                    break;
                case QuestTaskTarget.OrderCompleteSpecificCharacter:
                    general = "TaskText_General_OrderCompleteSpecificCharacter";
                    detailed = "TaskText_Detail_OrderCompleteSpecificCharacter";
                    CharacterType charType2 = null;
                    if (Toolbox.Instance.AdminData.CharacterTypes.Rows.TryGetValue(TollId1, out charType2))
                    {
                        objectName = charType2.Name;
                    }
                    break;
                case QuestTaskTarget.PlantationRestore:
                    // Restore targets use a shared button key as the general text and the
                    // structure's Name as the detailed key, which is then localized. objectName
                    // stays null, so no formatting happens.
                    general = "Buttons_restore";
                    PlantationType restPlantationType = null;
                    if (Toolbox.Instance.AdminData.PlantationTypes.Rows.TryGetValue(TollId1, out restPlantationType))
                    {
                        detailed = restPlantationType.Name;
                    }
                    break;
                case QuestTaskTarget.TeaHouseRestore:
                    general = "Buttons_restore";
                    TeaHouseType teaHouseType = null;
                    if (Toolbox.Instance.AdminData.TeaHouseTypes.Rows.TryGetValue(TollId1, out teaHouseType))
                    {
                        detailed = teaHouseType.Name;
                    }
                    break;
                case QuestTaskTarget.ResourceStorageRestore:
                    general = "Buttons_restore";
                    // The first storage type whose StorageType cast to int equals TollId1 supplies
                    // the name; with none, detailed stays null.
                    var resourceStorageTypeQuery = from x in Toolbox.Instance.AdminData.ResourceStorageTypes.Rows where ((int)x.Value.StorageType) == TollId1 select x;
                    if (resourceStorageTypeQuery != null
                        && resourceStorageTypeQuery.Count() > 0)
                    {
                        detailed = resourceStorageTypeQuery.ElementAt(0).Value.Name;
                    }
                    break;
                case QuestTaskTarget.LibraryRestore:
                    general = "Buttons_restore";
                    detailed = Toolbox.Instance.AdminData.LibraryRoomType.Name;
                    break;
                case QuestTaskTarget.LaboratoryRestore:
                    break;
                case QuestTaskTarget.LightTempleRestore:
                    general = "Buttons_restore";
                    detailed = Toolbox.Instance.AdminData.LightTempleType.Name;
                    break;
                case QuestTaskTarget.AirTempleRestore:
                    general = "Buttons_restore";
                    detailed = Toolbox.Instance.AdminData.AirTempleType.Name;
                    break;


                case QuestTaskTarget.FriendRestorePlant:
                    general = "TaskText_General_FriendRestorePlant";
                    detailed = "TaskText_Detail_FriendRestorePlant";
                    break;

                case QuestTaskTarget.RoadsideShopBuyItem:
                    general = "TaskText_General_RoadsideShopBuyItem";
                    detailed = "TaskText_Detail_RoadsideShopBuyItem";
                    objectName = Toll.GetName();
                    break;
            }
            // Null or empty keys are passed on unchanged rather than localized.
            if (!string.IsNullOrEmpty(general))
            {
                general = Localization.Get(general);
            }

            if (!string.IsNullOrEmpty(detailed))
            {
                detailed = Localization.Get(detailed);
                // Example: a detailed text "Grow {0}" with an object name key that resolves to
                // "Apples" gives "Grow Apples". Without "{0}" in the text, the object name is
                // dropped.
                if (!string.IsNullOrEmpty(objectName)
                    && detailed.Contains("{0}"))
                {
                    string finalString = Localization.Get(objectName);
                    detailed = string.Format(detailed, finalString);
                }
            }
        }

        /// <summary>
        /// bigSpriteName is left as the caller set it. Only the small sprite and the
        /// "progress/Toll.Count" label are written, which needs Toll to be set.
        /// </summary>
        private void CommonTollProdutionCollection(ref string smallSpriteName, ref string bigSpriteName, ref string countLabelText)
        {
            smallSpriteName = Toll.GetPrefabForUIName();
            countLabelText = ProgressDone + "/" + Toll.Count;
        }

        //---------------------------------------------------
        // VIEW PART
        //---------------------------------------------------
        private void UpdateView()
        {
            // Every handler ends here. A collectible task first unsubscribes, so no later event
            // changes it, and then collects with a zero position. The view event afterwards fires
            // on every call, including right after a completing collection, which has already
            // raised it once.
            if (CanCollectReward)
            {
                UnLinkTarget();
                CollectReward(Vector3.zero);
            }
            if (OnTaskViewMustBeUpdated != null)
            {
                OnTaskViewMustBeUpdated(this);
            }
        }

        /// <summary>
        /// Nothing happens when no one listens on this task's event.
        /// </summary>
        public void MakeGoToButtonBlock(bool shouldBeBlocked)
        {
            if (BlockGoToButton != null)
            {
                BlockGoToButton(shouldBeBlocked);
            }
        }

        public QuestTask_Proto ToProto()
        {
            // Writes back every field the constructor reads except TalkAfter, so the proto built
            // here carries no talk items. A null Toll stays null.
            QuestTask_Proto proto = new QuestTask_Proto
            {
                Id = Id,
                Type = TargetType,
                CanCollectReward = CanCollectReward,
                IsCompleted = IsCompleted,
                Count = TollCount,
                DetailLabelText = DetailText,
                GeneralLabelText = GeneralText,
                NeedToGenerate = NeedToGenerate,
                ProgressDone = ProgressDone,
                Toll = Toll == null ? null : Toll.ToProto(),
                TollId1 = TollId1,
                TollId2 = TollId2,
            };
            return proto;
        }

        public override bool Equals(object obj)
        {
            // Null and objects of other types are never equal. For tasks, both the task Id and the
            // host quest's Id must match.
            if (obj == null)
            {
                return false;
            }

            QuestTask casted = obj as QuestTask;
            if (casted == null)
            {
                return false;
            }
            return Id == casted.Id && _hostQuest.Id == casted._hostQuest.Id;
        }

        public override int GetHashCode()
        {
            // XOR of the task id with the hash of the host quest's id. It uses the same two ids as
            // Equals, so equal tasks hash alike; for example, Id 3 and a host id hash of 5 give 6.
            return Id ^ _hostQuest.Id.GetHashCode();
        }
    }
}
