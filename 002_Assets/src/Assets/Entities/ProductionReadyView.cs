/*
 * Widgets for one ready-product slot: a shared button, an available view with its icon, and a buy
 * view with currency icon, count and has-cost or no-cost objects.
 */
using UnityEngine;

namespace Assets.Entities {
    public class ProductionReadyView : MonoBehaviour {
        public UIButton Button;

        [Header("Available")]
        public UIWidget AvailableView;
        public UISprite AvaialbleIcon;

        [Header("Buying")]
        public UIWidget BuyView;
        public UISprite BuyCurrencyIcon;
        public UILabel BuyCount;
        public UIWidget HasCostObject;
        public UIWidget HasNoCostObject;
    }
}
