/*
 * Holds the house state: its type, position and a map from slot id to chest id, in which ids of
 * zero or below mean an empty slot. Each player action is split in two: a request method sends a
 * TARSI_HOUSE message, and a matching ServerAnswer method applies the result to chests in
 * PlayerObserverData and raises events so open dialogs redraw. Every request except StartBurnChest
 * first blocks the house through MakeBlock(true). Finishing an opening frees the slot, pulls the
 * head of the burning queue into it, and shows and reports the reward.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Mvc;
using Assets.Common;
using Message;

namespace Assets.Entities
{
    public class TarsiHouseItem : Item
    {
        #region Constructors

        /// <summary>
        /// The type comes from admin data, not the proto; each proto pair gives a slot id in First
        /// and a chest id in Second, and a repeated slot id makes Dictionary.Add throw.
        /// </summary>
        public TarsiHouseItem(TarsiHouseItem_Proto tarsiHouseItem)
        {
            Type = MonoSingleton<Toolbox>.Instance.AdminData.TarsiHouseType;
            Position = new Vector3(tarsiHouseItem.Position);

            Slots = new Dictionary<int, int>();

            for (int i = 0; i < tarsiHouseItem.Slots.Count; i++)
            {
                var pair = tarsiHouseItem.Slots[i];
                Slots.Add(pair.First, pair.Second);
            }
        }

        #endregion Constructors


        #region Properties

        /// <summary>
        /// Update, Block and ChestQueueChanged drive the dialog controller; the others are raised
        /// for other listeners.
        /// </summary>
        public event System.Action Update;
        public event System.Action<bool> Block;
        public event System.Action ChestQueueChanged;
        public event System.Action<int> OnChestOpened;
        public event System.Action OpenMainDialog; 

        public TarsiHouseType Type { get; private set; }
        public Vector3 Position { get; private set; }
        /// <summary>
        /// Key is slot id, value is chest id; FinishOpenChestServerAnswer writes -1 to empty a
        /// slot.
        /// </summary>
        public Dictionary<int, int> Slots { get; private set;  }

        /// <summary>
        /// Changed only through MakeBlock; true between a blocking request and its answer.
        /// </summary>
        public bool IsBlocked { get; private set; }

        #endregion Properties


        #region Public Methods

        /// <summary>
        /// Builds a new controller on every call.
        /// </summary>
        public TarsiHouseController GetController()
        {
            return new TarsiHouseController(this);
        }

        /// <summary>
        /// Walks Slots in enumeration order and returns the key of the first slot holding no chest,
        /// or -1 if none; for {1:5, 2:0, 3:-1} it returns 2. The loop ends only once res is
        /// positive, so a matching key of 0 lets the search go on.
        /// </summary>
        public int FindFirstEmptySlot()
        {
            var res = -1;
            for (int i = 0; i < Slots.Count && res <= 0; i++)
            {
                var slot = Slots.ElementAt(i);
                if (slot.Value <= 0)
                    res = slot.Key;
            }

            return res;
        }

        #endregion Public Methods


        #region BurnChstQueue

        /// <summary>
        /// Sends without blocking, unlike the other requests.
        /// </summary>
        public void StartBurnChest(int chestId)
        {
            StartBurnChestServerQuery(chestId);
        }

        public void StartBurnChestServerAnswer(int chestId, int startBurnTime)
        {
            TarsiChestItem chest = null;
            // An unknown chest id changes nothing and raises no update.
            if (MonoSingleton<Toolbox>.Instance.PlayerObserverData.TarsiChestItems.Rows.TryGetValue(chestId, out chest))
            {
                chest.StartBurnTime = startBurnTime;
                chest.CalculateData();
                MakeUpdate();
            }
        }

        public void FinishBurnChest(int chestId)
        {
            // Stays blocked until FinishBurnChestServerAnswer unblocks.
            MakeBlock(true);
            FinishBurnChestServerQuery(chestId);
        }

        public void FinishBurnChestServerAnswer(int chestId)
        {
            MonoSingleton<Toolbox>.Instance.PlayerObserverData.TarsiChestItems.Destroy(chestId);
            MakeBlock(false);
            // The queue event comes before Update so the dialog rebuilds its grid before
            // refreshing cell timers.
            MakeChestQueueChanged();
            MakeUpdate();
        } 

        #endregion BurnChstQueue


        #region House Logic

        public void TakeFromQueueChest(int chestId, int slotId)
        {
            MakeBlock(true);
            TakeFromQueueChestServerQuery(chestId, slotId);
        }

        /// <summary>
        /// The chest goes into the slot only if the slot exists; in both cases its burn timer is
        /// stopped and StartBurnTime reset to -1. The house is unblocked even when the chest is
        /// unknown.
        /// </summary>
        public void TakeFromQueueChestServerAnswer(int chestId, int slotId)
        {
            TarsiChestItem chest = null;
            if (MonoSingleton<Toolbox>.Instance.PlayerObserverData.TarsiChestItems.Rows.TryGetValue(chestId, out chest))
            {
                if (Slots.ContainsKey(slotId))
                {
                    chest.StopBurnTimer();
                    Slots[slotId] = chestId;
                }
                chest.StopBurnTimer();
                chest.StartBurnTime = -1;
            }
            MakeBlock(false);
            MakeChestQueueChanged();
            MakeUpdate();
        }

        public void StartOpenChest(int slotId)
        {
            // Missing or empty slots are ignored and no block is set.
            if (Slots.ContainsKey(slotId) && Slots[slotId] > 0)
            {
                MakeBlock(true);
                StartOpenChestServerQuery(Slots[slotId]);
            }
        }

        public void StartOpenChestServerAnswer(int chestId, int startOpenTime)
        {
            // Unblocks first, even when the chest id is unknown.
            MakeBlock(false);
            TarsiChestItem chest = null;
            if (MonoSingleton<Toolbox>.Instance.PlayerObserverData.TarsiChestItems.Rows.TryGetValue(chestId, out chest))
            {
                chest.StartOpeningTime = startOpenTime;
                chest.CalculateData();
                MakeUpdate();
            }
        }

        public void BoostOpenChest(int slotId)
        {
            if (Slots.ContainsKey(slotId) && Slots[slotId] > 0)
            {
                TarsiChestItem chest = null;
                if (MonoSingleton<Toolbox>.Instance.PlayerObserverData.TarsiChestItems.Rows.TryGetValue(Slots[slotId], out chest))
                {
                    // Cost is priced from the time left at click time, the same formula the slot
                    // view shows on its boost button.
                    var cost = MonoSingleton<Toolbox>.Instance.AdminData.GameConstant.CalculateBoostCost(chest.OpeningTimeLeft);

                    MonoSingleton<Toolbox>.Instance.RequirementsManager.Spend(
                        new Requirement(MonoSingleton<Toolbox>.Instance.AdminData.ResourceTypes.CrystallsType, cost), null,
                        () =>
                        {
                            MakeBlock(true);
                            BoostOpenChestServerQuery(Slots[slotId]);
                        });
                }
            }
        }

        public void BoostOpenChestServerAnswer(int chestId, int newStartOpenTime)
        {
            MakeBlock(false);
            TarsiChestItem chest = null;
            if (MonoSingleton<Toolbox>.Instance.PlayerObserverData.TarsiChestItems.Rows.TryGetValue(chestId, out chest))
            {
                // Time skipped by the boost: an opening start moved from 1000 to 700 gives 300 for
                // the analytics call.
                var timeDelta = chest.StartOpeningTime - newStartOpenTime;
                
                chest.StartOpeningTime = newStartOpenTime;
                chest.CalculateData();
                MakeUpdate();

                AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_OpenTarsiChest, timeDelta,
                    "House of Tarsy");
            }
        }

        public void FinishOpenChest(int slotId)
        {
            if (Slots.ContainsKey(slotId) && Slots[slotId] > 0)
            {
                MakeBlock(true);
                FinishOpenChestServerQuery(Slots[slotId], slotId);
            }
        }

        public void FinishOpenChestServerAnswer(int chestId, int slotId, List<Requirement_Proto> reward)
        {
            // Raised while the chest still exists in PlayerObserverData.
            if (OnChestOpened != null)
                OnChestOpened(chestId);

            TarsiChestItem chest = null;
            TarsiChestType chestType = null;
            if (MonoSingleton<Toolbox>.Instance.PlayerObserverData.TarsiChestItems.Rows.TryGetValue(chestId, out chest))
            {
                // The type is kept before Destroy so the reward window and analytics can still use
                // it.
                chestType = chest.Type;
            }

            MonoSingleton<Toolbox>.Instance.PlayerObserverData.TarsiChestItems.Destroy(chestId);
            if (Slots.ContainsKey(slotId))
            {
                Slots[slotId] = -1;
            }
            MakeBlock(false);
            MakeUpdate();

            var chests = MonoSingleton<Toolbox>.Instance.PlayerObserverData.TarsiChestItems.SelectChestsInBurningQueue();
            if (chests != null && chests.Count > 0)
            {
                // Refills the freed slot from the head of the burning queue, which blocks the
                // house again until that answer arrives.
                TakeFromQueueChest(chests.First().Id, slotId);
            }

            var resources = new List<Requirement>();
            for (int i = 0; i < reward.Count; i++)
            {
                resources.Add(new Requirement(reward[i]));
            }

            var rewardsData = new RequirementRewardWindowDialogItem.RewardsData {TarsiChestType = chestType};
            MonoSingleton<Toolbox>.Instance.RequirementsManager.ShowDialogRewardWindow(resources, rewardsData, null);

            // Both deltas are filled by GetDeltaResources through its out parameters.
            var deltaSC = 0;
            var deltaHC = 0;
            var rewardsList = new List<System.Collections.Generic.KeyValuePair<string, int>>();
            for (int i = 0; i < resources.Count; i++)
            {
                Requirement req = resources[i];
                rewardsList.Add(new System.Collections.Generic.KeyValuePair<string, int>(req.GetName(), req.Count));
            }
            string[] resourcesSummary = AnalyticManager.GetDeltaResources(rewardsList, out deltaHC, out deltaSC);

            AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions, 
                new System.Collections.Generic.KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(),
                    AnalyticEventType.TarsiChestOpened.ToString()),
                new System.Collections.Generic.KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(),
                    null),
                new System.Collections.Generic.KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(),
                    chestType != null ? (object)chestType.Id : null),
                new System.Collections.Generic.KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(), 0),
                new System.Collections.Generic.KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(),
                    deltaHC),
                new System.Collections.Generic.KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(),
                    deltaSC),
                new System.Collections.Generic.KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(),
                    resourcesSummary),
                new System.Collections.Generic.KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(),
                    "House of Tarsy"));
        }

        #endregion House Logic


        #region Query sending

        /// <summary>
        /// Each query method only builds a message with its function code and ids, logs and sends
        /// it; local state changes wait for the matching ServerAnswer.
        /// </summary>
        private void StartBurnChestServerQuery(int chestId)
        {
            var protoMessage = new TarsiHouseMessage_Proto();
            protoMessage.Function = TarsiHouseFunction.TARSI_HOUSE_START_BURN_CHEST;
            protoMessage.ChestId = chestId;
            UnityEngine.Debug.Log("Start send message START BURNING CHEST");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.TARSI_HOUSE, protoMessage);
        }

        private void FinishBurnChestServerQuery(int chestId)
        {
            var protoMessage = new TarsiHouseMessage_Proto();
            protoMessage.Function = TarsiHouseFunction.TARSI_HOUSE_FINISH_BURN_CHEST;
            protoMessage.ChestId = chestId;
            UnityEngine.Debug.Log("Start send message FINISH BURN CHEST");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.TARSI_HOUSE, protoMessage);
        }

        private void TakeFromQueueChestServerQuery(int chestId, int slotId)
        {
            var protoMessage = new TarsiHouseMessage_Proto();
            protoMessage.Function = TarsiHouseFunction.TARSI_HOUSE_TAKE_FROM_QUEUE_CHEST;
            protoMessage.ChestId = chestId;
            protoMessage.SlotId = slotId;
            UnityEngine.Debug.Log("Start send message TAKE CHEST FROM QUEUE");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.TARSI_HOUSE, protoMessage);
        }

        private void StartOpenChestServerQuery(int chestId)
        {
            var protoMessage = new TarsiHouseMessage_Proto();
            protoMessage.Function = TarsiHouseFunction.TARSI_HOUSE_START_OPEN_CHEST;
            protoMessage.ChestId = chestId;
            UnityEngine.Debug.Log("Start send message START OPEN CHEST");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.TARSI_HOUSE, protoMessage);
        }

        private void BoostOpenChestServerQuery(int chestId)
        {
            var protoMessage = new TarsiHouseMessage_Proto();
            protoMessage.Function = TarsiHouseFunction.TARSI_HOUSE_BOOST_OPEN_CHEST;
            protoMessage.ChestId = chestId;
            UnityEngine.Debug.Log("Start send message BOOST OPEN CHEST");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.TARSI_HOUSE, protoMessage);
        }

        private void FinishOpenChestServerQuery(int chestId, int slotId)
        {
            var protoMessage = new TarsiHouseMessage_Proto();
            protoMessage.Function = TarsiHouseFunction.TARSI_HOUSE_FINISH_OPEN_CHEST;
            protoMessage.ChestId = chestId;
            protoMessage.SlotId = slotId;
            UnityEngine.Debug.Log("Start send message FINISH OPEN CHEST");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.TARSI_HOUSE, protoMessage);
        }

        #endregion Query sending

        public void MakeBlock(bool willBeBlocked)
        {
            // IsBlocked is set before the event fires so handlers reading it see the new value.
            IsBlocked = willBeBlocked;
            if (Block != null)
            {
                Block(willBeBlocked);
            }
        }

        public void MakeUpdate()
        {
            if (Update != null)
                Update();
        }

        public void MakeChestQueueChanged()
        {
            if (ChestQueueChanged != null)
                ChestQueueChanged();
        }

        public void MakeOpenMainDialog()
        {
            if (OpenMainDialog != null)
                OpenMainDialog();
        }
    }
}
