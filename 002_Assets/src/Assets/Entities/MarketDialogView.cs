/*
 * Inspector-wired references for the market dialog: the cell grid, the timer label, a paid boost
 * button, an ads boost button with has-ads and no-ads state objects, and the empty-state group.
 */
using Assets.Arch.Mvc;
using Assets.Entities;
using Assets.GUIUtils;
using Assets.Common;
using Assets.NGUIUtils;
using UnityEngine;
using DG.Tweening;


namespace Assets.Entities
{
    public class MarketDialogView : DialogView
    {
        [Header("General")]
        public UIGrid CellsGrid;
        public UILabel TimerLabel;
        public ButtonWithConfirmationAndCost BoostButton;
        public UIButton BoostByAdsButton;
        public GameObject HasAdsState;
        public GameObject HasNoAdsState;

        [Header("Empty state")]
        public GameObject EmptyStateStuff;
        public UITexture EmptyCharacterTexture;
    }
}
