/*
 * Inspector-wired widgets of the production dialog, grouped by Header into common pivots, the
 * recipe scroller, the contains-of panel, current production, the queue, ready slots and a
 * buy-cell subpanel. Fill runs the base fill, then sets layout options on the four grids in code.
 * These options therefore replace whatever the prefab set for them on each fill.
 */
using Assets.Entities;
using UnityEngine;

namespace Assets.Entities {
    public class ProductionDialogView : DialogView {
        [Header("Common")]
        public Transform EntouragePivot;
        public Transform DeskPivot;

        [Header("Recipes")]
        public UIScrollView RecipesScrollBar;
        public UICenterOnChild RecipesCenterOnChild;
        public UIGrid RecipesGrid;

        [Header("ContainsOf")]
        public GameObject ContainsOfObject;
        public GameObject ContainsOfAvailableView;
        public GameObject ContainsOfBlockedView;
        [Space(10)]
        public UILocalize ContainsOfTitle;
        public UIGrid ContainsOfGrid;
        public UILabel ContainsOfTimer;
        public UILabel ContainsOfBlockedLabel;

        [Header("Current")]
        public GameObject CurrentEmptyObject;
        public GameObject CurrentInProcessObject;
        [Space(10)]
        public ParticleSystem CurrentBackgroundSteamParticles;
        public ParticleSystem CurrentForegroundSteamParticles;
        public UISprite CurrentProducingIcon;
        public UILabel CurrentTimer;
        public UISlider CurrentTimerProgressBar;
        public ButtonWithConfirmationAndCost CurrentBoostButton;
        public UISprite CurrentProgressBarColorSprite;
        public UISprite CurrentColorSubstrace;

        [Header("Queue")]
        public UIGrid QueueGrid;

        [Header("Ready")]
        public UIGrid ReadyGrid;

        [Header("BuyCellSubpanel")]
        public GameObject BuyCellSubpanelObject;
        public UILocalize BuyCellSubpanelTitle;
        public UILocalize BuyCellSubpanelDescription;
        public UIWidget BuyCellSubpanelCellPivot;
        public ButtonWithCostWithLocalization BuyCellSubpanelConfirmButton;
        public UIButton BuyCellSubpannelCloseButton;
        
        public override void Fill(Settings settings) {
            base.Fill(settings);

            // All grids sort children by name, so cell order depends on their GameObject names.
            ContainsOfGrid.sorting = UIGrid.Sorting.Alphabetic;
            // hideInactive leaves inactive children out of the layout, so hidden cells leave no
            // gap.
            ContainsOfGrid.hideInactive = true;
            ContainsOfGrid.pivot = UIWidget.Pivot.Center;

            QueueGrid.sorting = UIGrid.Sorting.Alphabetic;
            QueueGrid.hideInactive = true;
            // The queue and ready grids use a right pivot, while contains-of is centred.
            QueueGrid.pivot = UIWidget.Pivot.Right;

            ReadyGrid.sorting = UIGrid.Sorting.Alphabetic;
            ReadyGrid.hideInactive = true;
            ReadyGrid.pivot = UIWidget.Pivot.Right;

            RecipesGrid.sorting = UIGrid.Sorting.Alphabetic;
            // Recipes keep inactive children in the layout, so a hidden recipe still takes its
            // slot.
            RecipesGrid.hideInactive = false;
            RecipesGrid.pivot = UIWidget.Pivot.Left;
        }
    }
}
