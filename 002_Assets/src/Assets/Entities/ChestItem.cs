/*
 * Model of one field chest and its reward list. Open checks storage room, blocks the chest through
 * BlockChest and sends CHEST_OPEN. OpenServerAnswer then removes the chest from dynamic data,
 * unblocks it and raises FinishOpeningChest for the controller. It also raises the static detailed
 * event, counts the achievement and reports an economy analytics event. The item holds no view;
 * ChestController subscribes to its instance events.
 */
using Message;
using Assets.Arch.Mvc;
using Assets.Common;
using System.Collections.Generic;
using System;
using System.Linq;
using Assets.Entities;

namespace Assets.Entities
{
    public class ChestItem : Item
    {
        public event System.Action FinishOpeningChest;
        /// <summary>
        /// Static, so listeners receive every chest's completion with its reward list without
        /// subscribing to each instance.
        /// </summary>
        public static event System.Action<ChestItem, List<Requirement>> OnFinishOpeningChestDetailed;
        public event System.Action<bool> BlockChest;

        public List<Requirement> RewardResources { get; set; }
        public Vector3 Position { get; set; }
        public int ZoneAvaliable { get; set; }
        public int Id { get; set; }
        public ChestType Type { get; private set; }
        public bool ChestBlocked { get; private set; }

        public ChestItem(ChestItem_Proto chestItem)
        {
            // A null proto is replaced by an empty one so the fields below read defaults; the type
            // lookup still throws if that type id is not in ChestTypes.
            if (chestItem == null) {
                chestItem = new ChestItem_Proto();        
            }
            Id = chestItem.Id;
            Position = new Vector3(chestItem.Position);
            Type = Toolbox.Instance.AdminData.ChestTypes.Rows[chestItem.Type];
            ZoneAvaliable = chestItem.Zone;
            RewardResources = new List<Requirement>();
            for (int i = 0; i < chestItem.RewardForOpen.Count; i++)
            {
                RewardResources.Add(new Requirement(chestItem.RewardForOpen[i]));
            }
        }

        /// <summary>
        /// Builds a locally created chest whose type is the first table entry with the given
        /// subtype, or null if none matches. Id and zone keep their defaults, and
        /// ChestItems.AddChest sets Id afterwards.
        /// </summary>
        public ChestItem(List<Requirement> rewardResorces, Vector3 position, ChestSubtype chestSubtupe)
        {
            Type = Toolbox.Instance.AdminData.ChestTypes.Rows.FirstOrDefault(e => e.Value.Subtype == chestSubtupe).Value;
            Position = position;
            // The caller's list is stored by reference, so later changes to it show up here.
            RewardResources = rewardResorces;
        }

        public void CalculateDynamicData()
        {

        }

        public ChestController GetController()
        {
            return new ChestController(this);
        }

        public void Open()
        {
            // Nothing happens when the rewards would not fit in storage; otherwise the chest is
            // blocked before the request so pushes are ignored while it is pending.
            if (Toolbox.Instance.RequirementsManager.CheckIsRequirementFitsInStorage(RewardResources))
            {
                MakeControllerBlocked(true);
                OpenChestServerQuery();
            }
        }

        public void OpenServerAnswer()
        {
            // The chest is removed from the table by Id before any notification, so listeners see
            // the table without it.
            Toolbox.Instance.DynamicData.ChestItems.Remove(this);
            MakeControllerBlocked(false);
            // Unblocking runs before the finish event, so the white colour is restored before the
            // open visuals play.
            MakeFinishOpeneingChest();
            if (OnFinishOpeningChestDetailed != null)
            {
                OnFinishOpeningChestDetailed(this, RewardResources);
            }
            Toolbox.Instance.AchievementManager.ChangeAchievementProgress(
               Toolbox.Instance.AchievementManager.AchievementId_OpenFieldChest, 1);
            string subtype = null;
            string contextOfOffer = null;
            // Subtype and offer context stay null for any subtype other than the three handled
            // here.
            switch (Type.Subtype)
            {
                case ChestSubtype.DAILY_CHEST:
                    subtype = AnalyticEventSubtype.Open_FieldChest_Type_Daily.ToString();
                    contextOfOffer = "Player’s site";
                    break;
                case ChestSubtype.FRIEND_CHEST:
                    subtype = AnalyticEventSubtype.Open_FieldChest_Type_Friend.ToString();
                    contextOfOffer = "Friend’s site";
                    break;
                case ChestSubtype.ZONE_CHEST:
                    subtype = AnalyticEventSubtype.Open_FieldChest_Type_Zone.ToString();
                    contextOfOffer = "Zone";
                    break;
            }
            int deltaHardCurrency = 0;
            int deltaSoftCurrency = 0;
            List<KeyValuePair<string, int>> resources = new List<KeyValuePair<string, int>>();
            for (int i = 0; i < RewardResources.Count; i++)
            {
                Requirement requirement = RewardResources[i];
                resources.Add(new KeyValuePair<string, int>(requirement.GetName(), requirement.Count));
            }

            // Rewards go in as name and count pairs; the call returns them as parameters and
            // outputs the hard and soft currency parts separately.
            string[] resourceParams = AnalyticManager.GetDeltaResources(resources, out deltaHardCurrency, out deltaSoftCurrency);

            // Reported as an economy transaction with no item id and zero time left.
            AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions, new KeyValuePair<string, object>[]
            {
                        new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(), AnalyticEventType.FieldChestOpened.ToString()),
                        new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(), subtype),
                        new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(), null),
                        new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(), 0),
                        new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), deltaHardCurrency),
                        new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), deltaSoftCurrency),
                        new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), resourceParams),
                        new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(), contextOfOffer)
            });

        }

        private void OpenChestServerQuery()
        {
            var dataMessage = new ChestMessage_Proto();
            dataMessage.Function = ChestFunction.CHEST_OPEN;
            // The server identifies the chest only by this Id.
            dataMessage.Id = Id;

            UnityEngine.Debug.Log("Start send message CHEST OPEN");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.CHEST, dataMessage);
        }

        private void MakeControllerBlocked(bool willBeBlocked) {
            if (BlockChest != null) {
                BlockChest(willBeBlocked);
            }
            // ChestBlocked is set after listeners run, so during BlockChest it still holds the
            // previous value.
            ChestBlocked = willBeBlocked;
        }


        private void MakeFinishOpeneingChest()
        {
            if (FinishOpeningChest != null)
            {
                FinishOpeningChest();
            }
        }
    }
}
