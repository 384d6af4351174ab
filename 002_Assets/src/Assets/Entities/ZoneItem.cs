/*
 * Runtime state of one map zone, paired with its static ZoneType from admin data, that decides
 * whether the zone can be opened. Opening and buying a level permission each run in two halves.
 * First, the action method spends the cost through RequirementsManager, and its callback blocks
 * the UI and sends a ZONE message. Then the matching ServerAnswer method applies the result,
 * unblocks, and fires events and analytics. Buying missing resources finishes locally inside the
 * spend callback, with no server query. Views follow the zone through the events, which are raised
 * only by the Make* methods.
 */
namespace Assets.Entities
{
    using Assets.Arch.Mvc;
    using Assets.Common;
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using Vector3 = Assets.Common.Vector3;

    public class ZoneItem : Item
    {
        /// <summary>
        /// The admin zone types must be loaded and hold proto.Type, since the Dictionary indexer
        /// throws KeyNotFoundException otherwise.
        /// </summary>
        public ZoneItem(ZoneItem_Proto proto)
        {
             Id = proto.Id;
             ZoneType = Toolbox.Instance.AdminData.ZoneTypes.Rows[proto.Type];
            _available = proto.Available;
             IsOpened = proto.Opened;
        }

        public event Action<bool> Block;
        public event Action<bool> BlockBuyLevelButton;
        public event Action Update;
        public event Action Unblock;
        public event Action Open;
        public event Action<bool> Select;
 
        /// <summary>
        /// Set from the server or by a bought level permission. IsAvailbale also turns true without
        /// it once the player reaches the zone's level.
        /// </summary>
        private bool _available;

        public int Id { get; private set; }

        public ZoneType ZoneType { get; private set; }

        public bool IsOpened { get; private set; }

        public bool IsBlocked { get; private set; }

        public bool IsBuyLevelButtonBlocked { get; private set; }

        public bool IsAvailbale
        {
            get
            {
                return (_available ||
                        Toolbox.Instance.PlayerObserverData.PlayerData.Level >= ZoneType.LevelForAvailable);
            }
        }

        /// <summary>
        /// A linear scan of the zone's cells. The for header does all the work: it compares cell i,
        /// then increments, and stops at the first match. An empty cell list gives false.
        /// </summary>
        public bool Contains(Vector3 position)
        {
            var isContain = false;

            var tileCoords = ZoneType.Cells;
            for (var i = 0; !isContain && i < tileCoords.Count; isContain = (tileCoords[i] == position), i++) ;

            return isContain;
        }

        public bool IsReadyToOpen
        {
            // The full opening toll must be in stock, and the zone must be available by flag or by
            // level.
            get { return (Toolbox.Instance.RequirementsManager.Has(ZoneType.TollForOpen) && IsAvailbale); }
        }

        public bool IsNotBlockedByNeighbourZones
        {
            get
            {
                // True when no adjacent zone is configured or that zone is already open.
                var adjacencyZone = Toolbox.Instance.DynamicData.ZoneItems.Find(ZoneType.AdjacentZone);
                return (adjacencyZone == null) || adjacencyZone.IsOpened;
            }
        }

        /// <summary>
        /// Walks the AdjacentZone chain to the nearest unopened zone that is not itself blocked.
        /// Example: C borders B, B borders A, A is open and B and C are not, so C returns B.
        /// Returns null when this zone is open or its neighbour is missing or open. The
        /// availability of the zone found is not checked.
        /// </summary>
        public ZoneItem FindLinkedAvailableZone()
        {
            ZoneItem foundZone = null;
            if (IsOpened)
                return null;

            var adjacencyZone = Toolbox.Instance.DynamicData.ZoneItems.Find(ZoneType.AdjacentZone);
            if (adjacencyZone != null && !adjacencyZone.IsOpened)
            {
                if (adjacencyZone.IsNotBlockedByNeighbourZones)
                {
                    foundZone = adjacencyZone;
                }
                else
                {
                    foundZone = adjacencyZone.FindLinkedAvailableZone();
                }
            }
            return foundZone;
        }

        public void OpenZone()
        {
            // The callback given to Spend first blocks the zone (IsBlocked and the Block event),
            // then sends the ZONE_OPEN query. The block is lifted only in OpenZoneServerAnswer.
            Toolbox.Instance.RequirementsManager.Spend(ZoneType.TollForOpen, null,
                () =>
                {
                    MakeBlock(true);
                    OpenZoneServerQuery();
                },
                null);
        }

        public void OpenZoneServerAnswer(List<ChestItem> chests, List<GarbageItem> garbages)
        {
            // IsOpened is set before items are added and events fire, so listeners and the zone
            // collection already see the zone as open.
            IsOpened = true;
            AddItemsToOpen(chests, garbages);
            MakeBlock(false);
            MakeOpen();
            // The collection-wide update fires before the per-zone opened event and the tutorial
            // confirmation.
            Toolbox.Instance.DynamicData.ZoneItems.MakeOnUpdateZones();
            Toolbox.Instance.DynamicData.ZoneItems.MakeOnOpenedZone(this);
            Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_ZoneOpen);

            // Analytics
            int valueHard = 0, valueSoft = 0;
            // Each toll entry is logged as a negative delta, e.g. a toll of 100 of one resource
            // becomes -100. GetDeltaResources fills the hard and soft currency changes through its
            // out parameters.
            var spentResources = new List<KeyValuePair<string, int>>();
            for (var i = 0; i < ZoneType.TollForOpen.Count; i++)
            {
                var item = ZoneType.TollForOpen[i];
                spentResources.Add(new KeyValuePair<string, int>(item.GetName(), -item.Count));
            }
            string[] resources_summary_param = AnalyticManager.GetDeltaResources(spentResources, out valueHard, out valueSoft);
            AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions, 
                new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(), AnalyticEventType.ZoneAction.ToString()),
                new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(), AnalyticEventSubtype.ZoneOpened.ToString()),
                new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(), ZoneType.Id),
                new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(), 0),
                new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), valueHard),
                new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), valueSoft),
                new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), resources_summary_param),
                new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(), "Zone")
                );

            // Opening also runs the current tutorial stage, but only while that stage is
            // Tutorial_MoreContent.
            if (Toolbox.Instance.PlayerObserverData.PlayerData.TutorialStageData.Id == TutorialStageName.Tutorial_MoreContent)
            {
                Toolbox.Instance.TutorialManager.ExecuteCurrentStage();
            }
            
        }

        void AddItemsToOpen(List<ChestItem> chests, List<GarbageItem> garbages)
        {
            // Characters are added only once content is loaded. Each collection is null-checked,
            // and a missing one is skipped.
            if (Toolbox.Instance.DynamicData.CharacterItems != null && 
                Toolbox.Instance.ContentIsLoaded)
                Toolbox.Instance.DynamicData.CharacterItems.AddCharacterToOpenZone(ZoneType.Id);

            if (Toolbox.Instance.DynamicData.ChestItems != null )
                Toolbox.Instance.DynamicData.ChestItems.AddChestToOpenZone(ZoneType.Id, chests);

            if (Toolbox.Instance.DynamicData.GarbageItems != null)
                Toolbox.Instance.DynamicData.GarbageItems.AddGarbagesToOpenZone(ZoneType.Id, garbages);

            // The new zone's cells become travel places only if the travel place list exists.
            if (Toolbox.Instance.DynamicData.CharacterItems != null &&
                Toolbox.Instance.DynamicData.CharacterItems.AvailablePlacesForTraveling != null)
                Toolbox.Instance.DynamicData.CharacterItems.AddZoneCellsToAvailablePlacesForTraveling(ZoneType.Id);

        }

        public void BuyNotEnoughResources()
        {
            // Only the first opening toll entry is topped up. Example: it asks for 100 and the
            // player owns 70, so 30 are bought. The crystal cost is that shortfall, converted by
            // ZoneType.
            var notEnoughRequirement = new Requirement(ZoneType.TollForOpen[0].ResourceType, ZoneType.NotEnoughRequirementCount);
            var notEnoughCost = ZoneType.NotEnoughOfRequrementCost;
            // Adding the bought amount, MakeUpdate and analytics all happen inside the spend
            // callback; no server query is sent.
            Toolbox.Instance.RequirementsManager.Spend(notEnoughCost, null, () =>
            {
                Toolbox.Instance.PlayerObserverData.ResourceItems.BuyAdditionalResources(new List<Requirement>() { notEnoughRequirement }, notEnoughCost, AnalyticEventSubtype.BoughtAdditionalResources_Zone);
                Toolbox.Instance.RequirementsManager.Add(notEnoughRequirement);
                MakeUpdate();

                //Analytics
                int valueHard = 0, valueSoft = 0;
                var spentResources = new List<KeyValuePair<string, int>>();
                // Crystals spent count as negative in the analytics delta and the bought resource
                // as positive.
                spentResources.Add(new KeyValuePair<string, int>(notEnoughCost.GetName(), -notEnoughCost.Count));
                spentResources.Add(new KeyValuePair<string, int>(notEnoughRequirement.GetName(), notEnoughRequirement.Count));
                string[] resources_summary_param = AnalyticManager.GetDeltaResources(spentResources, out valueHard, out valueSoft);
                AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions,
                    new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(), AnalyticEventType.ZoneAction.ToString()),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(), AnalyticEventSubtype.ZoneBuyCoins.ToString()),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(), ZoneType.Id),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(), 0),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), valueHard),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), valueSoft),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), resources_summary_param),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(), "Zone")
                    );

            }, null);
        }

        public void BuyLevelPermission()
        {
            // The cost scales with the missing levels (see ZoneType.NotEnoughtOfLevelCost). The
            // callback blocks the buy-level button and sends ZONE_BUY_LEVEL_PERMISSION. The button
            // is unblocked in BuyLevelPermissionServerAnswer.
            Toolbox.Instance.RequirementsManager.Spend(ZoneType.NotEnoughtOfLevelCost, null,
             () =>
             {
                 MakeBlockBuyLevel(true);
                 BuyLevelPermissionServerQuery();
             },
                null);
        }

        public void BuyLevelPermissionServerAnswer()
        {
            // This cost is recomputed from the player's level at this moment, not taken from the
            // earlier spend.
            var levelPermissionRequirement = ZoneType.NotEnoughtOfLevelCost;
            // Sets the flag behind IsAvailbale, so from here on the zone is available whatever the
            // level.
            _available = true;
            MakeUpdate();
            MakeBlockBuyLevel(false);

            // Analytics
            int valueHard = 0, valueSoft = 0;
            var spentResources = new List<KeyValuePair<string, int>>();
            spentResources.Add(new KeyValuePair<string, int>(levelPermissionRequirement.GetName(), -levelPermissionRequirement.Count));
            string[] resources_summary_param = AnalyticManager.GetDeltaResources(spentResources, out valueHard, out valueSoft);
            AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions,
                new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(), AnalyticEventType.ZoneAction.ToString()),
                new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(), AnalyticEventSubtype.ZoneBuyLevel.ToString()),
                new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(), ZoneType.Id),
                new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(), 0),
                new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), valueHard),
                new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), valueSoft),
                new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), resources_summary_param),
                new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(), "Zone")
                );
        }

        public void BuyLevelPermissionServerQuery()
        {
            // The message carries only the function and this zone item's Id, not the zone type id.
            var message = new ZoneMessage_Proto();
            message.Function = ZoneFunction.ZONE_BUY_LEVEL_PERMISSION;
            message.Id = Id;
            Debug.Log("Start send message ZONE LEVEL PERMISSION BOUGHT");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.ZONE, message);
        }

        public void OpenZoneServerQuery()
        {
            var message = new ZoneMessage_Proto();
            message.Function = ZoneFunction.ZONE_OPEN;
            message.Id = Id;
            Debug.Log("Start send message ZONE OPENED");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.ZONE, message);
        }

        public void MakeBlock(bool shouldBeBlocked)
        {
            // The property is updated before the event, so handlers that read IsBlocked see the
            // new value.
            IsBlocked = shouldBeBlocked;
            if (Block != null)
                Block(shouldBeBlocked);
        }

        public void MakeBlockBuyLevel(bool shouldBeBlocked)
        {
            IsBuyLevelButtonBlocked = shouldBeBlocked;
            if (BlockBuyLevelButton != null)
                BlockBuyLevelButton(shouldBeBlocked);
        }



        public void MakeUpdate()
        {
            // Each Make* method raises its event only if it has subscribers; Update, Unblock and
            // Open change no state here.
            if (Update != null)
                Update();
        }

        public void MakeUnblock()
        {
            if (Unblock != null)
                Unblock();
        }

        public void MakeOpen()
        {
            if (Open != null)
                Open();
        }

        public void MakeSelect(bool willBeSelected)
        {
            // No selection flag is stored; the value is only passed to listeners.
            if (Select != null)
                Select(willBeSelected);
        }
    }
}
