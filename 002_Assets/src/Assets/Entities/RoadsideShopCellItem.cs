/*
 * Holds one slot of a roadside shop, built from a received proto: its state, the item offered and
 * its price as requirements, when its advert started and, if the proto names a buyer, that buyer's
 * internal id. IsAdvertising and CanAdvertiseRightNow read shared admin and dynamic data through
 * Toolbox. They decide whether the slot's advert is still running and whether a new one may start.
 * MakeBlock stores a blocked flag and raises Block so a listening view can redraw the slot.
 */
using System;
using Assets.Common;

namespace Assets.Entities
{
    /// <summary>
    /// Ячейка придорожной лавки (и лот мирового рынка).
    /// </summary>
    public class RoadsideShopCellItem
    {
        public event Action<bool> Block;

        public RoadsideShopCellItem(RoadsideShopCell_Proto proto)
        {
            Id = proto.Id;
            State = proto.State;
            // Item and price become new Requirement objects only when the proto carries them; a
            // missing one stays null, and the dialog then shows the price as 0.
            Item = proto.Item == null ? null : new Requirement(proto.Item);
            CostOfItem = proto.CostOfItem == null ? null : new Requirement(proto.CostOfItem);
            StartTimeForAdvertise = proto.StartTimeForAdvertise;
            // A null or empty buyer string leaves BuyerId null, so only slots with a named buyer
            // get an id of internal type.
            if (!string.IsNullOrEmpty(proto.Buyer))
            {
                BuyerId = new UserId_Proto
                {
                    Type = UserIdType.USER_INTERNAL_ID,
                    Value = proto.Buyer
                };
            }
        }

        public int Id { get; private set; }
        public RoadsideShopCellState State { get; set; }
        public Requirement Item { get; set; }
        public Requirement CostOfItem { get; set; }
        public int StartTimeForAdvertise { get; set; }
        public UserId_Proto BuyerId { get; set; }
        /// <summary>
        /// Данные покупателя, загруженные для показа его аватара.
        /// </summary>
        public FriendableItem LoadedBuyerData { get; set; }
        public bool IsBlocked { get; private set; }

        public bool IsAdvertising
        {
            get
            {
                // A start time of zero or less means no advert was started; otherwise the advert
                // counts as running while CalculateTimeToFinish, given the start and the admin
                // TimeToAdvertise, is still above zero.
                return StartTimeForAdvertise > 0
                    && TimeUtils.CalculateTimeToFinish(StartTimeForAdvertise, Toolbox.Instance.AdminData.RoadsideShopType.TimeToAdvertise) > 0;
            }
        }

        public bool CanAdvertiseRightNow
        {
            get
            {
                RoadsideShopItem shop = Toolbox.Instance.DynamicData.RoadsideShopItem;
                // A missing shop in dynamic data counts as no cooldown, so a full slot without a
                // running advert may then advertise.
                return State == RoadsideShopCellState.FULL
                    && !IsAdvertising
                    && (shop == null || !shop.MustCooldownToAvertiseSomething);
            }
        }

        public void MakeBlock(bool shouldBeBlocked)
        {
            IsBlocked = shouldBeBlocked;
            if (Block != null)
            {
                Block(shouldBeBlocked);
            }
        }
    }
}
