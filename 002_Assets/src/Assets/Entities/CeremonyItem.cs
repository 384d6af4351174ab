/*
 * Models a ceremony structure on the map: its position, restore state and the list of tables with
 * their toll slots, loaded from a proto and kept in step with the server. Most player actions work
 * in two steps. A public action method checks or spends requirements locally, calls
 * MakeBlock(true) to lock the placeable and dialog controllers, and sends a CeremonyMessage_Proto
 * through RPCDispatcher. The matching ServerAnswer method then writes the returned tables, slots
 * or times into this object, raises Update, reports analytics and usually calls MakeBlock(false).
 * Restoring adds a TimerDispatcher listener that raises Update when the countdown ends, and
 * InsertNewTable keeps table entries keyed by table type id within CeremonyType.MaxTablesCount.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Common;
using UnityEngine;
using Type = Assets.Arch.Mvc.Type;
using Vector3 = Assets.Common.Vector3;

namespace Assets.Entities
{
    /// <summary>
    /// Client-side model of one ceremony structure; views subscribe to its events to redraw, and to
    /// lock or unlock themselves while a server request is pending.
    /// </summary>
    public class CeremonyItem : Item
    {
        #region Fields
        /// <summary>
        /// Listener set by CalculateRestoringTimer. It is removed before a new restore timer is
        /// added, and again on the boost and restore-complete answers.
        /// </summary>
        private TimerListener _currentBuildingTimer;
        private TimerListener _nextHelpTimer;

        /// <summary>
        /// True from the moment a request is sent until its answer calls MakeBlock(false); only
        /// MakeBlock writes it.
        /// </summary>
        public bool IsBlocked { get; private set; }

        #endregion

        /// <summary>
        /// Raised through MakeUpdate after any change that subscribers should redraw.
        /// </summary>
        public event Action Update;
        /// <summary>
        /// Raised by MakeBlock with the same flag that is stored in IsBlocked.
        /// </summary>
        public event Action<bool> BlockPlaceableController;
        public event Action<bool> BlockDialogController;
        /// <summary>
        /// Raised through MakeCloseMainDialog just before the reward window is shown on collecting
        /// a table.
        /// </summary>
        public event Action CloseMainDialog;
        public event Action OnBuildingStateChanged;

        public long Id { get; private set; }
        public Vector3 Position { get; private set; }
        public CeremonyType CeremonyType { get; private set; }
        public List<CeremonyTableItem> Tables { get; private set; }
        public StructureState State { get; private set; }
        /// <summary>
        /// Start of the restore countdown; TimeToFinishRestore combines it with
        /// CeremonyType.RestoreTime, and the boost answer overwrites it with the server's new start
        /// time.
        /// </summary>
        public int StartTimeForRestore { get; private set; }

        /// <summary>
        /// Copies id, position, restore state, start time and last help time from the proto.
        /// CeremonyType is taken from AdminData rather than from the proto, so every instance reads
        /// the same configured type. A null proto.Tables yields an empty list instead of null.
        /// </summary>
        public CeremonyItem(CeremonyItem_Proto proto)
        {
            Id = proto.Id;
            Position = new Vector3(proto.Position);
            CeremonyType = Toolbox.Instance.AdminData.CeremonyType;

            Tables = new List<CeremonyTableItem>();
            if (proto.Tables != null)
            {
                foreach (var tableProto in proto.Tables)
                {
                    Tables.Add(new CeremonyTableItem(tableProto));
                }
            }

            StartTimeForRestore = proto.StartTimeForRestore;
            State = proto.State;
            LastTimeHelpWasAked = proto.LastTimeHelpWasAsked;
        }

        /// <summary>
        /// Overwrites, in place, every slot in every table whose Id equals newSlot.Id. A slot with
        /// no match is dropped without notice, and null Tables or Slots lists are skipped.
        /// </summary>
        public void ReplaceSlot(CeremonyTableTollSlot newSlot)
        {
            if (Tables != null)
            {
                foreach (var table in Tables)
                {
                    if (table.Slots != null)
                    {
                        for (var i = 0; i < table.Slots.Count; ++i)
                        {
                            if (table.Slots[i].Id == newSlot.Id)
                            {
                                table.Slots[i] = newSlot;
                            }
                        }
                    }
                }
            }
        }

        public bool IsAvaliableOnThisLevel
        {
            // Compares the configured unlock level with the player's current level; reaching the
            // level exactly counts as available.
            get { return CeremonyType.LevelForAvailable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level; }
        }

        public int TimeToFinishRestore
        {
            get
            {
                // Compares enum values as integers: any state ordered after RESTORING returns -1,
                // which CalculateRestoringTimer reads as "no timer". States up to and including
                // RESTORING get the remaining time from TimeUtils.
                if ((int)State > (int)StructureState.RESTORING)
                {
                    return -1;
                }
                return TimeUtils.CalculateTimeToFinish(StartTimeForRestore, CeremonyType.RestoreTime);
            }
        }

        /// <summary>
        /// Server time of the latest help request; set from the proto and from
        /// CeremonyCallHelpForSlotServerAnswer.
        /// </summary>
        public int LastTimeHelpWasAked { get; private set; }

        /// <summary>
        /// Returns the first requirement in the change-guests toll whose resource type equals the
        /// crystals type. If no entry matches, it logs an error and returns null.
        /// </summary>
        public Requirement CrystalsToChangeGuests()
        {
            var tm = Toolbox.Instance;

            foreach (var toll in CeremonyType.TollForChangeGuestsOnTable)
            {
                var asResource = toll.ResourceType;
                if (asResource != null && asResource.Equals(tm.AdminData.ResourceTypes.CrystallsType))
                {
                    return toll;
                }
            }

            SystemInformationController.Error(Message.MessageModule.CEREMONY,
                "No crystals in toll for change guests");
            return null;
        }

        /// <summary>
        /// Walks the tables in list order and returns the first slot that has requested help but
        /// has no helper yet. The outer check stops the scan as soon as the inner loop finds a
        /// slot; the result is null when nothing qualifies.
        /// </summary>
        public CeremonyTableTollSlot GetFirstSlotToHelp()
        {
            CeremonyTableTollSlot slotToProvide = null;
            foreach (var table in Tables)
            {
                if (slotToProvide != null)
                {
                    break;
                }

                foreach (var slot in table.Slots)
                {
                    if (slot.Helper == null && slot.HelpRequested)
                    {
                        slotToProvide = slot;
                        break;
                    }
                }
            }

            return slotToProvide;
        }

        /// <summary>
        /// True exactly when GetFirstSlotToHelp finds a slot.
        /// </summary>
        public bool HasSlotsWithHelpRequested()
        {
            return GetFirstSlotToHelp() != null;
        }

        public override Vector3 TryGetPosition()
        {
            return Position;
        }

        public override Type TryGetType()
        {
            return CeremonyType;
        }

        /// <summary>
        /// Builds a new controller on every call; nothing is cached here.
        /// </summary>
        public CeremonyController GetController()
        {
            return new CeremonyController(this);
        }

        /// <summary>
        /// Opens a table of the given configured type. An unknown type id only logs an error.
        /// Otherwise the open toll is spent and the server is asked either at once or through the
        /// not-enough-resources dialog.
        /// </summary>
        public void CeremonyOpenTable(int tableTypeId)
        {
            // find table with needed type id and find toll
            CeremonyTableType tableType = CeremonyType.CeremonyTableTypes.Find(t => t.Id == tableTypeId);

            if (tableType == null)
            {
                SystemInformationController.Error(Message.MessageModule.CEREMONY, "No table type with id: " + tableTypeId);
            }
            else
            {
                var rm = Toolbox.Instance.RequirementsManager;

                // The toll is spent locally before the server is asked. The same delegate is
                // handed to the resource dialog as its follow-up action, so both paths spend,
                // block and send in the same order.
                Action spendAndStartBuilding = delegate
                {
                    rm.Spend(tableType.TollForOpen);
                    MakeBlock(true);
                    CeremonyOpenTableServerQuery(tableTypeId);
                };

                if (rm.Has(tableType.TollForOpen))
                {
                    spendAndStartBuilding();
                }
                else
                {
                    rm.ShowDialogNotEnoughResources(
                        rm.GetMissingResources(tableType.TollForOpen), spendAndStartBuilding);
                }
            }
        }

        /// <summary>
        /// Blocks, spends the configured change-guests toll and then asks the server to seat new
        /// guests at the table of that type.
        /// </summary>
        public void CeremonyChangeGuestsOnTable(int tableTypeId)
        {
            MakeBlock(true);
            Toolbox.Instance.RequirementsManager.Spend(CeremonyType.TollForChangeGuestsOnTable);

            CeremonyChangeGuestsOnTableServerQuery(tableTypeId);
        }

        /// <summary>
        /// Only blocks and sends the request; slot tolls are spent when
        /// CeremonyServeTableServerAnswer runs.
        /// </summary>
        public void CeremonyServeTable(int tableTypeId)
        {
            MakeBlock(true);
            CeremonyServeTableServerQuery(tableTypeId);
        }

        /// <summary>
        /// Looks the table up by type id and checks that its reward fits into storage. If it does
        /// not fit, the storage-full dialog names the resource type of the first reward entry and
        /// no request is sent.
        /// </summary>
        public void CeremonyCollectRewardFromTable(int tableTypeId)
        {
            var table = Tables.Find(t => t.CeremonyTableType.Id == tableTypeId);

            if (table != null)
            {
                var rm = Toolbox.Instance.RequirementsManager;
                var isFits = rm.CheckIsRequirementFitsInStorage(table.Reward, false);
                if (!isFits)
                {
                    rm.ShowDialogResourceStorageIsFull(table.Reward[0].ResourceType);
                }
                else
                {
                    MakeBlock(true);
                    CeremonyCollectRewardFromTableServerQuery(tableTypeId);
                }
            }
            else
            {
                SystemInformationController.Error(Message.MessageModule.CEREMONY,
                    "Cannot find table with typeId: " + tableTypeId);
            }
        }

        /// <summary>
        /// Sends a help request only while the slot's table has no pending or granted request.
        /// Otherwise the call does nothing and nothing is blocked.
        /// </summary>
        public void CeremonyCallHelpForSlot(CeremonyTableTollSlot slot)
        {
            if (!slot.GetTable().HaveAskingOrAskedHelp())
            {
                MakeBlock(true);
                CeremonyCallHelpForSlotServerQuery(slot.Id);
            }
        }

        /// <summary>
        /// Blocks and sends the slot id; the toll is spent in the answer, and only when this player
        /// turns out to be the helper.
        /// </summary>
        public void CeremonyProvideHelp(CeremonyTableTollSlot slot)
        {
            MakeBlock(true);
            CeremonyProvideHelpForSlotServerQuery(slot.Id);
        }

        public void CeremonySendThankLetterForHelp(CeremonyTableTollSlot slot)
        {
            MakeBlock(true);
            CeremonySendThankLetterForHelpServerQuery(slot.Id);
        }

        /// <summary>
        /// The boost cost in crystals comes from CalculateBoostCost applied to the table's
        /// remaining consumption time. Blocking and the request run only as the success action of
        /// Spend.
        /// </summary>
        public void CeremonyAccelerateConsumption(CeremonyTableItem table)
        {
            Action onBoost = delegate
            {
                MakeBlock(true);
                CeremonyAccelerateConsumptionServerQuery(table.CeremonyTableType.Id);
            };

            var rm = Toolbox.Instance.RequirementsManager;
            var resourceType = Toolbox.Instance.AdminData.ResourceTypes.CrystallsType;
            rm.Spend(new Requirement(resourceType, Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(table.ConsumptionTimeLeft)), actionIfSuccess: onBoost);
        }

        /// <summary>
        /// Sends the new position; FinishMovingServerAnswer only unblocks.
        /// </summary>
        public void CeremonyConfirmMove(Vector3 newPosition)
        {
            MakeBlock(true);
            FinishMovingQueryToServer(newPosition);
        }

        /// <summary>
        /// A table whose item Id is already in the list only logs a debug message and is not
        /// inserted again. MakeBlock(false) and MakeUpdate run in both branches.
        /// </summary>
        public void CeremonyOpenTableServerAnswer(CeremonyTableItem openedTable)
        {
            var previousTable = Tables.Find(ti => ti.Id == openedTable.Id);
            if (previousTable != null)
            {
                SystemInformationController.Debug("Opened table already exists in opened tables list");
            }
            else
            {
                openedTable.GuestsAreOnTable = true;
                InsertNewTable(openedTable);

                int hardCurrencyChange;
                int softCurrencyChange;

                // Each entry of the open toll is recorded with a negative count. GetDeltaResources
                // turns the list into a resource summary and fills the hard- and soft-currency
                // change through its out parameters.
                var tollSummary = new List<KeyValuePair<string, int>>();
                for (var i = 0; i < openedTable.CeremonyTableType.TollForOpen.Count; i++)
                {
                    var req = openedTable.CeremonyTableType.TollForOpen[i];
                    tollSummary.Add(new KeyValuePair<string, int>(req.GetName(), -req.Count));
                }

                string[] resourcesSummary = AnalyticManager.GetDeltaResources(tollSummary, out hardCurrencyChange,
                    out softCurrencyChange);

                AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions,
                    new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(),
                        AnalyticEventType.SecondOrderBoardAction.ToString()),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(),
                        AnalyticEventSubtype.SecondOrderBoard_NewTable),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(),
                        openedTable.CeremonyTableType.Id),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(),
                        0),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(),
                        hardCurrencyChange),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(),
                        softCurrencyChange),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(),
                        resourcesSummary),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(),
                        "Second Order Board"));
            }

            MakeBlock(false);
            MakeUpdate();
        }

        /// <summary>
        /// Matches the existing table by type id. A missing table, or one in CLOSED state, only
        /// logs; the replacing branch is the only one that calls MakeBlock(false) and MakeUpdate.
        /// </summary>
        public void CeremonyChangeGuestsOnTableServerAswer(CeremonyTableItem newTable)
        {
            var previousTable = Tables.Find(ti => ti.CeremonyTableType.Id == newTable.CeremonyTableType.Id);
            if (previousTable == null)
            {
                SystemInformationController.Debug("No such a table");
    	    }
            else
            {
                if (previousTable.State == CeremonyTableState.CLOSED)
                {
                    SystemInformationController.Debug("The table is in CLOSED state");
                }
                else
                {
                    InsertNewTable(newTable);
                    newTable.GuestsAreOnTable = true;

                    MakeBlock(false);
                    MakeUpdate();
                    
                    int hardCurrencyChange;
                    int softCurrencyChange;

                    var tollSummary = new List<KeyValuePair<string, int>>();
                    // The change-guests toll is recorded as a negative delta for each of its
                    // entries.
                    for (var i = 0; i < CeremonyType.TollForChangeGuestsOnTable.Count; i++)
                    {
                        var req = CeremonyType.TollForChangeGuestsOnTable[i];
                        tollSummary.Add(new KeyValuePair<string, int>(req.GetName(), -req.Count));
                    }

                    string[] resourcesSummary = AnalyticManager.GetDeltaResources(tollSummary, out hardCurrencyChange,
                        out softCurrencyChange);

                    AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions,
                        new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(),
                            AnalyticEventType.SecondOrderBoardAction.ToString()),
                        new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(),
                            AnalyticEventSubtype.SecondOrderBoard_Delete),
                        new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(),
                            null),
                        new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(),
                            0),
                        new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(),
                            hardCurrencyChange),
                        new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(),
                            softCurrencyChange),
                        new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(),
                            resourcesSummary),
                        new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(),
                            "Second Order Board"));
                }
            }
        }

        /// <summary>
        /// Applies a served table. Slots that already have a helper are skipped in both the check
        /// and the spend. Example: three slots, one with a helper and one whose toll the player
        /// lacks gives false, so nothing is spent and the state stays unchanged.
        /// </summary>
        public void CeremonyServeTableServerAnswer(int consumptionStartTime, int servedTableTypeId)
        {
            var servedTable = Tables.Find(ti => ti.CeremonyTableType.Id == servedTableTypeId);
            if (servedTable == null)
            {
                SystemInformationController.Debug("No such a table");
            }
            else
            {
                var rm = Toolbox.Instance.RequirementsManager;

                var hasRequirementsForSpend = true;
                foreach (var slot in servedTable.Slots)
                {
			    	if (!rm.Has(slot.Toll) && slot.Helper == null)
                    {
                        hasRequirementsForSpend = false;
                        break;
                    }
                }

                // Only when every helper-less slot is affordable are their tolls spent, the
                // server's consumption start time stored and the table moved to CONSUMING.
                if (hasRequirementsForSpend)
                {
                    foreach (var slot in servedTable.Slots)
                    {
                        if (slot.Helper == null)
                        {
                            rm.Spend(slot.Toll);
                        }
                    }

                    servedTable.ConsumptionStartTime = consumptionStartTime;
                    servedTable.State = CeremonyTableState.CONSUMING;
                }
                // The serving reward is dropped and collected whether or not the slot tolls were
                // spent.
                rm.DropAndCollect(servedTable.RewardForServing, UnityEngine.Vector3.zero, true);

				int hardCurrencyChange;
				int softCurrencyChange;

				// The analytics summary lists each helper-less slot toll as negative and the
				// serving reward as positive, independent of the outcome of the spend check.
				var tollSummary = new List<KeyValuePair<string, int>>();
				for (var i = 0; i < servedTable.Slots.Count; i++)
				{
					var slot = servedTable.Slots[i];
					if (slot.Helper == null)
					{
						tollSummary.Add(new KeyValuePair<string, int>(slot.Toll.GetName(), -slot.Toll.Count));
					}
				}
				tollSummary.Add(new KeyValuePair<string, int>(servedTable.RewardForServing.GetName(), servedTable.RewardForServing.Count));

				string[] resourcesSummary = AnalyticManager.GetDeltaResources(tollSummary, out hardCurrencyChange, out softCurrencyChange);

				AnalyticManager.SendEvent(AnalyticEventTable.task_completes,
					new KeyValuePair<string, object>(AnalyticEventParamNames.task_type.ToString(),
						AnalyticEventType.SecondOrderBoardServe.ToString()),
					new KeyValuePair<string, object>(AnalyticEventParamNames.task_description.ToString(),
						null),
					new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(),
						resourcesSummary),
					new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(),
						hardCurrencyChange),
					new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(),
						softCurrencyChange));
            }

            MakeBlock(false);
            MakeUpdate();
        }

        /// <summary>
        /// Matches by type id. The replacement table is inserted, and the object unblocked, only
        /// inside onWindowClose, so the object stays blocked until the reward window closes. The
        /// main dialog is closed before that window opens.
        /// </summary>
        public void CeremonyCollectRewardFromTableServerAnswer(CeremonyTableItem newTableItem)
        {
            var tableWithRewardToCollect = Tables.Find(ti => ti.CeremonyTableType.Id == newTableItem.CeremonyTableType.Id);
            if (tableWithRewardToCollect == null)
            {
                SystemInformationController.Debug("No such a table");
            }
            else
            {
                var rm = Toolbox.Instance.RequirementsManager;
                Action onWindowClose = delegate
                {
                    InsertNewTable(newTableItem);
                    newTableItem.GuestsAreOnTable = true;

                    MakeBlock(false);
                    MakeUpdate();
                };
                MakeCloseMainDialog();
                rm.ShowDialogRewardWindow(tableWithRewardToCollect.Reward,
                    new RequirementRewardWindowDialogItem.RewardsData { Table = tableWithRewardToCollect }, onWindowClose);

                // Achievement progress is counted at once, not when the reward window closes.
                Toolbox.Instance.AchievementManager.ChangeAchievementProgress
                    (
                        Toolbox.Instance.AchievementManager.AchievementId_CompleteOrderSecondOrderBoard, 1
                    );

				int hardCurrencyChange;
				int softCurrencyChange;

				// Reward entries are recorded with positive counts.
				var tollSummary = new List<KeyValuePair<string, int>>();
				for (var i = 0; i < tableWithRewardToCollect.Reward.Count; i++)
				{
					var req = tableWithRewardToCollect.Reward[i];
					tollSummary.Add(new KeyValuePair<string, int>(req.GetName(), req.Count));
				}

				string[] resourcesSummary = AnalyticManager.GetDeltaResources(tollSummary, out hardCurrencyChange, out softCurrencyChange);

				AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions,
					new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(),
						AnalyticEventType.SecondOrderBoardAction.ToString()),
					new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(),
						AnalyticEventSubtype.SecondOrderBoardCompleteOrder),
					new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(),
						null),
					new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(),
						0),
					new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(),
						hardCurrencyChange),
					new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(),
						softCurrencyChange),
					new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(),
						resourcesSummary),
					new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(),
						"First Order Board"));
            }
        }

        /// <summary>
        /// Searches every table for the slot id. The inner break ends only the current table's
        /// loop, so the outer loop keeps scanning, and with duplicate ids the last match wins.
        /// </summary>
        public void CeremonyCallHelpForSlotServerAnswer(int timeHelpWasAsked, long slotIdHelpWasRequested)
        {
            CeremonyTableTollSlot ceremonyTableSlot = null;

            foreach (var table in Tables)
            {
                foreach (var slot in table.Slots)
                {
                    if (slot.Id == slotIdHelpWasRequested)
                    {
                        ceremonyTableSlot = slot;
                        break;
                    }
                }
            }

            // An unknown slot id is logged to both logs and the method returns before unblocking
            // or updating.
            if (ceremonyTableSlot == null)
            {
                SystemInformationController.Debug("Cnnot find ceremony slot with Id: " + slotIdHelpWasRequested);
                Debug.LogError("Cnnot find ceremony slot with Id: " + slotIdHelpWasRequested);
                return;
            }

            ceremonyTableSlot.HelpRequested = true;
            LastTimeHelpWasAked = timeHelpWasAsked;
	
            MakeBlock(false);
            MakeUpdate();

			AnalyticManager.SendEvent(AnalyticEventTable.task_completes,
				new KeyValuePair<string, object>(AnalyticEventParamNames.task_type.ToString(),
					AnalyticEventType.CallForHelpWithSecondOrderBoard.ToString()),
				new KeyValuePair<string, object>(AnalyticEventParamNames.task_description.ToString(),
					null),
				new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(),
					null),
				new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(),
					0),
				new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(),
					0));
        }

        /// <summary>
        /// Replaces the slot with the server copy. When the helper equals the current player as a
        /// friendable item, this client is the helper: it spends the slot toll and drops each
        /// helping reward.
        /// </summary>
        public void CeremonyProvideHelpForSlotServerAnswer(CeremonyTableTollSlot slot)
        {
            ReplaceSlot(slot);
            if (slot.Helper.Equals(Toolbox.Instance.PlayerObserverData.PlayerData.AsFriendableItem()))
            {
                var rm = Toolbox.Instance.RequirementsManager;
                rm.Spend(slot.Toll);
                var rewardForHelpFriend = slot.GetRewardForHelpingFriend();
                if (rewardForHelpFriend != null)
                {
                    foreach (var req in rewardForHelpFriend)
                    {
                        rm.DropAndCollect(req, UnityEngine.Vector3.zero, true);    
                    }
                }
            }

            MakeBlock(false);
            MakeUpdate();

            // The achievement and the analytics event are sent whether or not this player is the
            // helper.
            Toolbox.Instance.AchievementManager.ChangeAchievementProgress
                (
                    Toolbox.Instance.AchievementManager.AchievementId_HelpOnFriendField, 1
                );

			AnalyticManager.SendEvent(AnalyticEventTable.task_completes,
				new KeyValuePair<string, object>(AnalyticEventParamNames.task_type.ToString(),
					AnalyticEventType.HelpFriendWithSecondOrderBoard.ToString()),
				new KeyValuePair<string, object>(AnalyticEventParamNames.task_description.ToString(),
					null),
				new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(),
					null),
				new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(),
					0),
				new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(),
					0));
        }

        /// <summary>
        /// The server copy of the slot replaces the local one, then the object unblocks and
        /// updates.
        /// </summary>
        public void CeremonyHelpRecievedServerAnswer(CeremonyTableTollSlot slot)
        {
            ReplaceSlot(slot);
            MakeBlock(false);
            MakeUpdate();
        }

        public void CeremonySendThankLetterForHelpServerAnswer(CeremonyTableTollSlot slot)
        {
            ReplaceSlot(slot);
            MakeBlock(false);
            MakeUpdate();
        }

        public void CeremonyAccelerateConsumptionServerAnswer(CeremonyTableItem newTableItem)
        {
            // The remaining consumption time is read from the old table before InsertNewTable
            // replaces it, so the analytics event gets the time that was skipped.
            var servedTable = Tables.Find(t => t.CeremonyTableType.Id == newTableItem.CeremonyTableType.Id);
            if (servedTable == null)
            {
                SystemInformationController.Debug("No such a table");
            }
            else
            {
                var time = servedTable.ConsumptionTimeLeft;

                AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_SecondOrderBoardEating, time,
                    "Second Order Board");

                var rm = Toolbox.Instance.RequirementsManager;
                InsertNewTable(newTableItem);
                newTableItem.GuestsAreOnTable = true;

                MakeBlock(false);
                MakeUpdate();
            }
        }

        /// <summary>
        /// Only unblocks; no Update event is raised here.
        /// </summary>
        public void FinishMovingServerAnswer()
        {
            MakeBlock(false);
        }

        /// <summary>
        /// Every server query follows this shape: a message with the function code, plus a table
        /// type id, a slot id or a position, is sent to the CEREMONY module.
        /// </summary>
        private void CeremonyOpenTableServerQuery(int tableTypeId)
        {
            var ceremonyMessage = new CeremonyMessage_Proto();
            ceremonyMessage.Function = CeremonyFunction.CEREMONY_OPEN_TABLE;
            ceremonyMessage.Id = tableTypeId;

            Debug.Log("Start send message CEREMONY_OPEN_TABLE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.CEREMONY, ceremonyMessage);
        }

        /// <summary>
        /// Callers pass a table type id here.
        /// </summary>
        private void CeremonyChangeGuestsOnTableServerQuery(int tableItemId)
        {
            var ceremonyMessage = new CeremonyMessage_Proto();
            ceremonyMessage.Function = CeremonyFunction.CEREMONY_CHANGE_GUESTS_ON_TABLE;
            ceremonyMessage.Id = tableItemId;

            Debug.Log("Start send message CEREMONY_CHANGE_GUESTS_ON_TABLE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.CEREMONY, ceremonyMessage);
        }

        private void CeremonyServeTableServerQuery(int tableItemId)
        {
            var ceremonyMessage = new CeremonyMessage_Proto();
            ceremonyMessage.Function = CeremonyFunction.CEREMONY_SERVE_TABLE;
            ceremonyMessage.Id = tableItemId;

            Debug.Log("Start send message CEREMONY_SERVE_TABLE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.CEREMONY, ceremonyMessage);
        }

        private void CeremonyCollectRewardFromTableServerQuery(int tableTypeId)
        {
            var ceremonyMessage = new CeremonyMessage_Proto();
            ceremonyMessage.Function = CeremonyFunction.CEREMONY_COLLECT_REWARD_ON_TABLE;
            ceremonyMessage.Id = tableTypeId;

            Debug.Log("Start send message CEREMONY_COLLECT_REWARD_ON_TABLE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.CEREMONY, ceremonyMessage);
        }

        /// <summary>
        /// The restore queries carry only the function code.
        /// </summary>
        private void CeremonyStartRestoringServerQuery()
        {
            var ceremonyMessage = new CeremonyMessage_Proto();
            ceremonyMessage.Function = CeremonyFunction.CEREMONY_START_RESTORE;

            Debug.Log("Start send message CEREMONY_START_RESTORE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.CEREMONY, ceremonyMessage);
        }

        private void CeremonyBoostRestoringServerQuery()
        {
            var ceremonyMessage = new CeremonyMessage_Proto();
            ceremonyMessage.Function = CeremonyFunction.CEREMONY_ACCELERATE_RESTORE;

            Debug.Log("Start send message CEREMONY_ACCELERATE_RESTORE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.CEREMONY, ceremonyMessage);
        }

        private void CeremonyRestoringCompleteServerQuery()
        {
            var ceremonyMessage = new CeremonyMessage_Proto();
            ceremonyMessage.Function = CeremonyFunction.CEREMONY_COMPLETE_RESTORE;

            Debug.Log("Start send message CEREMONY_COMPLETE_RESTORE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.CEREMONY, ceremonyMessage);
        }

        /// <summary>
        /// Slot-based queries put the slot id into SlotId instead of Id.
        /// </summary>
        private void CeremonyCallHelpForSlotServerQuery(long slotId)
        {
            var ceremonyMessage = new CeremonyMessage_Proto();
            ceremonyMessage.Function = CeremonyFunction.CEREMONY_ASK_FOR_HELP;
            ceremonyMessage.SlotId = slotId;

            Debug.Log("Start send message CEREMONY_ASK_FOR_HELP");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.CEREMONY, ceremonyMessage);
        }

        private void CeremonyProvideHelpForSlotServerQuery(long slotId)
        {
            var ceremonyMessage = new CeremonyMessage_Proto();
            ceremonyMessage.Function = CeremonyFunction.CEREMONY_PROVIDE_HELP;
            ceremonyMessage.SlotId = slotId;

            Debug.Log("Start send message CEREMONY_PROVIDE_HELP");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.CEREMONY, ceremonyMessage);
        }

        private void CeremonySendThankLetterForHelpServerQuery(long slotId)
        {
            var ceremonyMessage = new CeremonyMessage_Proto();
            ceremonyMessage.Function = CeremonyFunction.CEREMONY_THANK_LETTER;
            ceremonyMessage.SlotId = slotId;

            Debug.Log("Start send message CEREMONY_THANK_LETTER");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.CEREMONY, ceremonyMessage);
        }

        private void CeremonyAccelerateConsumptionServerQuery(int tableTypeId)
        {
            var ceremonyMessage = new CeremonyMessage_Proto();
            ceremonyMessage.Function = CeremonyFunction.CEREMONY_ACCELERATE_CONSUMPTION;
            ceremonyMessage.Id = tableTypeId;

            Debug.Log("Start send message CEREMONY_ACCELERATE_CONSUMPTION");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.CEREMONY, ceremonyMessage);
        }

        private void FinishMovingQueryToServer(Vector3 position)
        {
            var ceremonityMessage = new CeremonyMessage_Proto();
            ceremonityMessage.Function = CeremonyFunction.CEREMONY_MOVE;
            // The position is converted with ToProto before it is sent.
            ceremonityMessage.Position = position.ToProto();

            Debug.Log("Start send message CEREMONY MOVED");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.CEREMONY, ceremonityMessage);
        }

        /// <summary>
        /// Spends the restore toll and, on success, blocks and asks the server to start restoring.
        /// After missing resources are bought, the whole method runs again, so the spend is tried
        /// afresh.
        /// </summary>
        public void StartRestoring()
        {
            Toolbox.Instance.RequirementsManager.Spend(CeremonyType.TollForRestore,
                actionIfSuccess: delegate
                {
                    MakeBlock(true);
                    CeremonyStartRestoringServerQuery();
                },
                actionAfterBuyingMissedResources: () => {
                    StartRestoring();
                });
        }

        /// <summary>
        /// State must be RESTORING before CalculateRestoringTimer runs; under a later state
        /// TimeToFinishRestore returns -1 and no timer would be set.
        /// </summary>
        public void CeremonyRestoringStartedServerAnswer(int startTime)
        {
            StartTimeForRestore = startTime;
            State = StructureState.RESTORING;
            MakeUpdate();
            CalculateRestoringTimer();

            MakeBlock(false);
        }

        /// <summary>
        /// Sets a single restore timer. A negative remaining time (-1) adds nothing; otherwise any
        /// earlier listener is removed first, so only one restore callback is pending.
        /// </summary>
        private void CalculateRestoringTimer()
        {
            var timeToFinish = TimeToFinishRestore;

            if (timeToFinish >= 0)
            {
                if (_currentBuildingTimer != null)
                {
                    TimerDispatcher.Instance.RemoveListener(_currentBuildingTimer);
                }

                _currentBuildingTimer = TimerDispatcher.Instance.AddListner(timeToFinish,
                    CompleteBuildingAfterTime);
            }
        }

        /// <summary>
        /// Only raises Update when the countdown ends; completing the restore still needs Restore()
        /// and its server round trip.
        /// </summary>
        private void CompleteBuildingAfterTime()
        {
            MakeUpdate();
        }

        private void HandleOnNewHelpAvailable()
        {
            MakeUpdate();
        }

        /// <summary>
        /// Works only while RESTORING. During a tutorial stage, or when the computed crystal cost
        /// is 0, the request is sent without spending anything. Otherwise the crystals are spent
        /// first and onBoost runs as the success action.
        /// </summary>
        public void BoostRestoring()
        {
            if (State == StructureState.RESTORING)
            {
                Action onBoost = delegate
                {
                    MakeBlock(true);
                    CeremonyBoostRestoringServerQuery();
                };

                var tm = Toolbox.Instance;
                if (tm.TutorialManager.IsTutorialStageNow == false &&
                    tm.AdminData.GameConstant.CalculateBoostCost(TimeToFinishRestore) > 0)
                {
                    tm.RequirementsManager.Spend(
                        new Requirement(tm.AdminData.ResourceTypes.CrystallsType, tm.AdminData.GameConstant.CalculateBoostCost(TimeToFinishRestore)),
                        actionIfSuccess: onBoost);
                }
                else
                {
                    onBoost();
                }
            }
        }

        public void CeremonyBoostRestoringServerAnswer(int newStartTime)
        {
            // Reads the remaining time before the new start time is stored, so analytics records
            // the time that was skipped.
            var time = TimeToFinishRestore;

            AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_SecondOrderBoardRestoring, time,
                "Second Order Board");

            StartTimeForRestore = newStartTime;
            TimerDispatcher.Instance.RemoveListener(_currentBuildingTimer);
            MakeUpdate();
            MakeBlock(false);
        }

        /// <summary>
        /// Blocks and asks the server to complete; base.Restore runs only in
        /// CeremonyRestoringCompleteServerAnswer.
        /// </summary>
        public override void Restore()
        {
            MakeBlock(true);
            CeremonyRestoringCompleteServerQuery();
        }

        /// <summary>
        /// Marks the structure COMPLETE, inserts the table sent by the server, removes the restore
        /// timer, drops each restore reward and reports achievement and analytics. base.Restore is
        /// called last, after unblocking.
        /// </summary>
        public void CeremonyRestoringCompleteServerAnswer(CeremonyTableItem newTable)
        {
            State = StructureState.COMPLETE;
            
            InsertNewTable(newTable);
            newTable.GuestsAreOnTable = true;
            TimerDispatcher.Instance.RemoveListener(_currentBuildingTimer);
            MakeUpdate();
            foreach (var req in CeremonyType.RewardForRestore)
            {
                Toolbox.Instance.RequirementsManager.DropAndCollect(req, UnityEngine.Vector3.zero, true);
            }

            Toolbox.Instance.AchievementManager.ChangeAchievementProgress
                (
                    Toolbox.Instance.AchievementManager.AchievementId_RestoreSecondOrderBoard, 1
                );

            AnalyticManager.SendRestoreAnalytic(AnalyticEventSubtype.Restore_SecondOrderBoard,
                CeremonyType.TollForRestore, CeremonyType.RewardForRestore,
                "Second Order Board");

            MakeBlock(false);
            base.Restore();
        }

        /// <summary>
        /// Tries three steps in order: replace the entry with the same table type id, else fill the
        /// first null entry, else append while below MaxTablesCount. Example with MaxTablesCount 3
        /// and types [1, null, 2]: type 2 replaces index 2 and type 4 fills index 1. With [1, 3,
        /// 2], type 4 is dropped without notice.
        /// </summary>
        private void InsertNewTable(CeremonyTableItem table)
        {
            if (Tables == null)
            {
                Tables = new List<CeremonyTableItem>();
            }

            var isInserted = false;
            for (var i = 0; !isInserted && i < Tables.Count; ++i)
            {
                var tableItem = Tables[i];
                if (tableItem != null && tableItem.CeremonyTableType.Id == table.CeremonyTableType.Id)
                {
                    Tables[i] = table;
                    isInserted = true;
                }
            }

            for (var i = 0; !isInserted && i < Tables.Count; ++i)
            {
                var tableItem = Tables[i];
                if (tableItem == null)
                {
                    Tables[i] = table;
                    isInserted = true;
                }
            }

            if (!isInserted && Tables.Count < CeremonyType.MaxTablesCount)
            {
                Tables.Add(table);
                isInserted = true;
            }
        }

        /// <summary>
        /// Stores the flag first, then notifies each block subscriber that is attached.
        /// </summary>
        public void MakeBlock(bool shouldBeBlocked)
        {
            IsBlocked = shouldBeBlocked;

            if (BlockPlaceableController != null)
            {
                BlockPlaceableController(shouldBeBlocked);
            }

            if (BlockDialogController != null)
            {
                BlockDialogController(shouldBeBlocked);
            }
        }

        /// <summary>
        /// Raises Update only when a subscriber is attached.
        /// </summary>
        public void MakeUpdate()
        {
            if (Update != null)
            {
                Update();
            }
        }

        /// <summary>
        /// Raises CloseMainDialog only when a subscriber is attached.
        /// </summary>
        public void MakeCloseMainDialog()
        {
            if (CloseMainDialog != null)
            {
                CloseMainDialog();
            }
        }
    }
}
