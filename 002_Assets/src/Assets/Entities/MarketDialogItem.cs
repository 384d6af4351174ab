/*
 * Holds the data for the market dialog: the MarketItem it shows and the prefab names for the
 * dialog and for each cell.
 */
using Assets.Arch.Mvc;
using Assets.GUIUtils;
using DG.Tweening;
using UnityEngine;

namespace Assets.Entities
{
    public class MarketDialogItem : DialogItem
    {
        public MarketDialogItem() : base(true, Background.GeneralBlack)
        {
        }
         
        public MarketItem MarketItem;

        public const string PrefabForUIName = "MarketDialog";
        public const string PrefabForCell = "RoadsideShopCell";
    }

}
