/*
 * Shows the friends screen as three tabs (all friends, favourites and pending requests) over two
 * child views and an add-friend button. Each show rebuilds the tab bar and preselects the last
 * chosen tab by its data key. A tab press records its model and switches which child view is
 * active; refresh replays the recorded tab. Listeners for the bar, the button and orientation
 * changes are attached in OnUIEnable and removed in OnUIDisable. Adding friends requires
 * FIZZSDKWrapper.IsPrivilegedUser, and an alert is shown otherwise.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using ELVONOEnum = ELVONO.ELVONOEnum;
using ELVONO.UI.Core;

namespace ELVONO.UI.Components
{
    public class UIFriendsView : UITransitableComponent 
    {
        
        [SerializeField]
        private UIButtonBar buttonBar;
        [SerializeField]
        private UIRelationshipView relationshipView;
        [SerializeField]
        private UIRequestsView requestsView;
        [SerializeField]
        private Button addFriendButton;

        /// <summary>
        /// The last pressed tab, kept across shows; it stays null until a tab is pressed.
        /// </summary>
        private UIButtonBarItemModel selectedItemModel;

        /// <summary>
        /// Tab keys stored in each item's data field and matched in OnButtonBarPressed's switch.
        /// </summary>
        private const string KEY_BUTTON_ALL = "ALL";
        private const string KEY_BUTTON_FAVORITES = "FAVORITES";
        private const string KEY_BUTTON_REQUESTS = "REQUESTS";

        protected override void Awake()
        {
            // Places the add button for the orientation at startup, before the orientation
            // listener is attached.
            UpdateViewOrientation(FIZZUISDK.Instance.CanvasScaler.Orientation);
        }

        public override void OnUIEnable()
        {
            base.OnUIEnable();

            buttonBar.onBarItemPressed.AddListener(OnButtonBarPressed);
            addFriendButton.onClick.AddListener(OnAddFriendButtonPressed);
            FIZZUISDK.Instance.CanvasScaler.OnDeviceOrientationChanged.AddListener(UpdateViewOrientation);
        }

        public override void OnUIDisable()
        {
            base.OnUIDisable();

            buttonBar.onBarItemPressed.RemoveListener(OnButtonBarPressed);
            addFriendButton.onClick.RemoveListener(OnAddFriendButtonPressed);
            FIZZUISDK.Instance.CanvasScaler.OnDeviceOrientationChanged.RemoveListener(UpdateViewOrientation);
        }


        public override void OnUIShow()
        {
            base.OnUIShow();

           Initialize();
        }

        public override void OnUIRefresh()
        {
            base.OnUIRefresh();

            // If no tab has been pressed yet, selectedItemModel is null and the call returns at
            // the guard.
            OnButtonBarPressed(selectedItemModel); // Re-hook on current selected tab
        }

        private void Initialize()
        {
            List<UIButtonBarItemModel> models = new List<UIButtonBarItemModel>();
            models.Add(new UIButtonBarItemModel
            {
                text = Registry.localization.GetText("Friends_TitleAll"),
                data = KEY_BUTTON_ALL,
            });
            models.Add(new UIButtonBarItemModel
            {
                text = Registry.localization.GetText("Friends_TitleFavourites"),
                data = KEY_BUTTON_FAVORITES,
            });
            models.Add(new UIButtonBarItemModel
            {
                text = Registry.localization.GetText("Friends_TitleFriendRequests"),
                data = KEY_BUTTON_REQUESTS
            });

            // The stored tab's key is passed for preselection, or an empty string on the first
            // show.
            buttonBar.SetupTabs(models, selectedItemModel != null ? selectedItemModel.data : string.Empty, true);
        }

        private void OnButtonBarPressed(UIButtonBarItemModel selected)
        {
            // Items without a key are ignored and do not replace the stored selection.
            if (selected == null || string.IsNullOrEmpty(selected.data))
                return;

            // The model is stored before the switch, so an unknown key is still remembered even
            // though it changes no views.
            selectedItemModel = selected;

            switch (selected.data)
            {
                // The "all" tab shows the friends list and is the only tab that shows the
                // add-friend button.
                case KEY_BUTTON_ALL:
                    relationshipView.gameObject.SetActive(true);
                    relationshipView.SetRelationshipType(ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeFriends);
                    requestsView.gameObject.SetActive(false);
                    addFriendButton.gameObject.SetActive(true);
                    break;
                case KEY_BUTTON_FAVORITES:
                    relationshipView.gameObject.SetActive(true);
                    relationshipView.SetRelationshipType(ELVONOEnum.ELVONORelationshipListType.RelationshipListTypeFavFriends);
                    requestsView.gameObject.SetActive(false);
                    addFriendButton.gameObject.SetActive(false);
                    break;
                // The "requests" tab swaps in the requests view with all request types and hides
                // the relationship list.
                case KEY_BUTTON_REQUESTS:
                    requestsView.gameObject.SetActive(true);
                    requestsView.SetRequestsType(ELVONOEnum.ELVONOFriendRequestsType.ELVONOFriendRequestsTypeAll);
                    relationshipView.gameObject.SetActive(false);
                    addFriendButton.gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Both portrait and landscape put the button at (-15, 15) from its anchor; face-up,
        /// face-down and unknown orientations leave it where it was.
        /// </summary>
        private void UpdateViewOrientation(DeviceOrientation orientation)
        {
            if (orientation == DeviceOrientation.Portrait ||
                 orientation == DeviceOrientation.PortraitUpsideDown)
            {
                addFriendButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-15, 15);
            }
            else if (orientation == DeviceOrientation.LandscapeLeft ||
                        orientation == DeviceOrientation.LandscapeRight)
            {
                addFriendButton.GetComponent<RectTransform>().anchoredPosition = new Vector2(-15, 15);
            }

           
        }

        
        private void OnAddFriendButtonPressed()
        {
            // Users who are not privileged get a popup instead of the search; without an alert
            // view, nothing happens.
            if (!FIZZSDKWrapper.IsPrivilegedUser())
            {
                if (FIZZUISDK.Instance.AlertView != null)
                {
                    FIZZUISDK.Instance.AlertView.ShowPrivilegedUserPopup();
                }
            }
            else
            {
                if (FIZZUISDK.Instance.SearchView != null)
                {      
                    // Opens the search with its localized title in friend-search mode.
                    FIZZUISDK.Instance.SearchView.Show(Registry.localization.GetText("Friends_TitleAddFriends"), UISearchView.UISearchViewType.UserSearchFriendsView, 0, null, false, string.Empty);
                }
            }
        }
    }
}
