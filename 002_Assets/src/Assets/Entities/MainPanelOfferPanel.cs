/*
 * Inspector references for main-panel offers: each element view holds an icon, background,
 * localized name, timer and button, and the offer view holds a grid plus its element views.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Entities
{
    public class MainPanelOfferElementView : MonoBehaviour
    {
        public UISprite Icon;
        public UISprite Background;
        public UILabel NameLabel;
        public UILocalize NameLocalization;
        public UILabel TimerLabel;
        public UIButton Button;
    }

    public class MainPanelOfferView : MonoBehaviour
    {
        public UIGrid Grid;
        public List<MainPanelOfferElementView> OfferViews;
    }
}
