/*
 * Shows the blocked-players list with a title, a back button and an add button. The screen hosts a
 * UIRelationshipView and points it at the blocked list whenever it is shown or refreshed. Button
 * listeners exist only between OnUIEnable and OnUIDisable. Back slides the screen out to the
 * right, and add opens the shared search view in block mode.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using ELVONOEnum = ELVONO.ELVONOEnum;
using ELVONO.UI.Core;
using ELVONO.Models;

namespace ELVONO.UI.Components
{
    public class UIBlockedUsersView : UITransitableComponent 
    {
        [SerializeField]
        private Text title;
        [SerializeField]
        private Image background;
        [SerializeField]
        private Button backButton;
        [SerializeField]
        private Button addButton;

        [SerializeField]
        private UIRelationshipView relationshipView;
        
        protected override void Awake()
        {
            base.Awake();
            Initialize();
            Localize();
        }

        private void Start() 
        {
            // applyConfig comes from the base class; Start runs after every Awake, so
            // configuration sees the initialized screen.
            if (applyConfig)
            {
                UpdateConfiguration();
            }
        }

        public override void OnUIEnable()
        {
            base.OnUIEnable();

            // Added here and removed in OnUIDisable as a pair, so showing the screen repeatedly
            // does not stack handlers.
            backButton.onClick.AddListener(OnBackButtonPressed);
            addButton.onClick.AddListener(OnAddButtonPressed);
        }

        public override void OnUIDisable()
        {
            base.OnUIDisable();

            backButton.onClick.RemoveListener(OnBackButtonPressed);
            addButton.onClick.RemoveListener(OnAddButtonPressed);
        }

        public override void OnUIShow()
        {
            base.OnUIShow();

            // Show and refresh both reassign the list type, so the blocked list is reloaded each
            // time.
            LoadUI();
        }

        public override void OnUIRefresh()
        {
            base.OnUIRefresh();

            LoadUI();
        }

        public void UpdateConfiguration()
        {
        }

        private void Initialize()
        {
            FIZZUISDK.Instance.CanvasScaler.ApplySafeArea(gameObject.GetComponent<RectTransform>());
        }

        private void Localize()
        {
             title.text = Registry.localization.GetText("Title_BlockedUsers");
        }

        private void LoadUI()
        {
              relationshipView.SetRelationshipType(ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeBlocked);
        }

      


        ///////////////////
        /// EVENT SECTION
        ///////////////////
        private void OnBackButtonPressed()
        {
            // Builds a slide-out transition toward the right and hides the screen with it.
            UITransitionSlideOut.Config backTransitionConfig = new UITransitionSlideOut.Config(0.25f,
                                                                                                UITransitionSlide.SlideDirection.right);
            Hide(backTransitionConfig);
        }

        private void OnAddButtonPressed()
        {
                // The search view is optional; without it, the add button does nothing.
                if (FIZZUISDK.Instance.SearchView != null)
                {      
                    // Opens the search with its localized title in the block-user search mode.
                    FIZZUISDK.Instance.SearchView.Show(Registry.localization.GetText("Search_TitleAddToBlockList"), UISearchView.UISearchViewType.UserSearchBlockView, 0, null, false, string.Empty);
                }

        }
    }
}
