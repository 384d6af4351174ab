/*
 * Builds the client-side market cell from its proto. A missing proto is replaced by a default one,
 * and the lot is always wrapped in a RoadsideShopCellItem. The seller stays null when the proto
 * carries none.
 */
using Assets.Arch.Mvc;
using UnityEngine;


namespace Assets.Entities
{
    public class MarketCellItem : Item
    {
        public MarketCellItem(MarketCell_Proto marketCellItem)
        {
            if(marketCellItem == null)
            {
                marketCellItem = new MarketCell_Proto();
            }
             
            Lot = new RoadsideShopCellItem(marketCellItem.Lot);
            Id = marketCellItem.Id;

            if(marketCellItem.Seller!=null) Seller = new FriendableItem(marketCellItem.Seller);
        }

        public RoadsideShopCellItem Lot { get; set; }
        public int Id { get; set; }

        public FriendableItem Seller { get; set; }
    }
}
