/*
 * Widgets for one production queue slot, with Header groups for the empty, filled and buy states.
 * The glow sprite is shared, and the buy group has a button plus views for having a cost or no
 * cost.
 */
using UnityEngine;

namespace Assets.Entities {
    public class ProductionQueueView : MonoBehaviour {
        [Header("Common")]
        public UISprite GlowEffect;

        [Header("Empty")]
        public UIWidget EmptyView;
        public UISprite EmptyBoxSprite;

        [Header("Filled")]
        public UIWidget FilledView;
        public UISprite FilledBoxSprite;
        public UIWidget FilledBusyIndicatorObject;

        public UISprite FilledIcon;

        [Header("Buy")]
        public UIWidget BuyView;
        public UIButton Button;
        public GameObject BuyHasCostView;
        public GameObject BuyHasNoCostView;
        public UISprite BuyCurrencyIcon;
        public UILabel BuyCount;
    }
}
