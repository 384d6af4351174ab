/*
 * The chat's screen: holds every chat panel, the popups and the screen helper, and is what the game
 * opens. LaunchElvono shows the chat with its main tab bar (messages, groups, friends, settings);
 * the close button hides every panel and tells onElvonoClose. Instance is the one in the scene,
 * made from the FIZZUISDK prefab when the scene has none.
 */
using System.Collections.Generic;
using ELVONO.UI.Components;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ELVONO.UI.Core
{
    public class FIZZUISDK : MonoBehaviour
    {
        /// <summary>
        /// Both the Resources path of the prefab and the name given to the object made from it.
        /// </summary>
        private const string PREFAB_PATH = "FIZZUISDK";
        /// <summary>
        /// Tab ids stored in each tab's data and matched in OnMainTabPressed. The other three
        /// constants work the same way.
        /// </summary>
        private const string TAB_MESSAGES = "Messages";
        private const string TAB_GROUPS = "Groups";
        private const string TAB_FRIENDS = "Friends";
        private const string TAB_SETTINGS = "Settings";

        /// <summary>
        /// Set by Awake for the first instance that wakes, or found or made by Instance. OnDestroy
        /// clears it.
        /// </summary>
        private static FIZZUISDK s_instance = null;

        #region Inspector

        // Screen helper and popups first: the panels below use them as soon as they wake.
        [SerializeField] private UICanvasScaler canvasScaler;
        /// <summary>
        /// Every popup and panel field except canvasScaler is also listed in SetChatShown, so each
        /// one starts hidden.
        /// </summary>
        [SerializeField] private UIActionMenu actionMenu;
        [SerializeField] private UIAlertView alertView;
        [SerializeField] private UIToastView toastView;
        [SerializeField] private UIButtonBar mainTabBar;
        [SerializeField] private Button closeButton;
        [SerializeField] private UISearchView searchView;
        [SerializeField] private UIProfile profileView;
        [SerializeField] private UIAvatarSelectionView avatarSelectionView;
        [SerializeField] private UIBlockedUsersView blockedUsersView;
        [SerializeField] private UIGroupChatView groupChatView;
        [SerializeField] private UIGroupCreateView groupCreateView;
        [SerializeField] private UIGroupMembersView groupMembersView;
        [SerializeField] private UIGroupPasswordView groupPasswordView;
        [SerializeField] private UIGroupRequestsView groupRequestsView;
        [SerializeField] private UIGroupSettingsView groupSettingsView;
        [SerializeField] private UIMessageView messageView;
        [SerializeField] private UIGroupsView groupsView;
        [SerializeField] private UIFriendsView friendsView;
        [SerializeField] private UIUserSettingsView userSettingsView;

        #endregion

        /// <summary>
        /// Invoked after the chat has hidden itself from the close button.
        /// </summary>
        public UnityEvent onElvonoClose = new UnityEvent();

        /// <summary>
        /// Set by LaunchElvono so that a Start that runs after an early launch does not hide the
        /// chat again.
        /// </summary>
        private bool isLaunched = false;

        /// <summary>
        /// Looks first at the cached instance, then searches the scene, and only then makes one
        /// from the prefab. It returns null if the scene has none and the prefab cannot be loaded.
        /// </summary>
        public static FIZZUISDK Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = FindObjectOfType<FIZZUISDK>();
                }
                if (s_instance == null)
                {
                    GameObject prefab = Resources.Load<GameObject>(PREFAB_PATH);
                    if (prefab != null)
                    {
                        GameObject go = Instantiate(prefab);
                        go.name = PREFAB_PATH;
                        // The made screen outlives scene loads, unlike one found already placed in
                        // a scene.
                        DontDestroyOnLoad(go);
                        s_instance = go.GetComponent<FIZZUISDK>();
                    }
                }
                return s_instance;
            }
        }

        #region Panels

        /// <summary>
        /// The four tab panels and the tab bar have no accessor here; OnMainTabPressed is what
        /// shows them.
        /// </summary>
        public UIGroupChatView GroupChatView { get { return groupChatView; } }
        public UIGroupCreateView GroupCreateView { get { return groupCreateView; } }
        public UIGroupMembersView GroupMembersView { get { return groupMembersView; } }
        public UIGroupPasswordView GroupPasswordView { get { return groupPasswordView; } }
        public UIGroupRequestsView GroupRequestsView { get { return groupRequestsView; } }
        public UIGroupSettingsView GroupSettingsView { get { return groupSettingsView; } }
        public UIProfile ProfileView { get { return profileView; } }
        public UISearchView SearchView { get { return searchView; } }
        public UIAvatarSelectionView AvatarSelectionView { get { return avatarSelectionView; } }
        public UIBlockedUsersView BlockedUsersView { get { return blockedUsersView; } }
        public UIActionMenu ActionMenu { get { return actionMenu; } }
        public UIAlertView AlertView { get { return alertView; } }
        public UIToastView ToastView { get { return toastView; } }
        public UICanvasScaler CanvasScaler { get { return canvasScaler; } }

        /// <summary>
        /// Supplies the topics view; the game gives none.
        /// </summary>
        public IUITopicsDataSource TopicsDataSource { get; set; }

        #endregion

        void Awake()
        {
            // When two instances exist, the one already registered keeps its place.
            if (s_instance == null)
            {
                s_instance = this;
            }
        }

        /// <summary>
        /// Until the game opens the chat, nothing of it is shown.
        /// </summary>
        void Start()
        {
            if (!isLaunched)
            {
                SetChatShown(false);
            }
        }

        void OnDestroy()
        {
            // Only the registered instance clears the field, so the next Instance call searches or
            // makes a new one.
            if (s_instance == this)
            {
                s_instance = null;
            }
        }

        public void LaunchElvono()
        {
            // Set before SetChatShown so that a Start still to come leaves the chat shown.
            isLaunched = true;
            SetChatShown(true);
            // Each listener is removed before it is added, so launching more than once still runs
            // each handler once per press.
            closeButton.onClick.RemoveListener(CloseElvono);
            closeButton.onClick.AddListener(CloseElvono);
            mainTabBar.onBarItemPressed.RemoveListener(OnMainTabPressed);
            mainTabBar.onBarItemPressed.AddListener(OnMainTabPressed);
            List<UIButtonBarItemModel> tabs = new List<UIButtonBarItemModel>();
            tabs.Add(new UIButtonBarItemModel { text = Registry.localization.GetText("Main_TitleMessages"), data = TAB_MESSAGES });
            tabs.Add(new UIButtonBarItemModel { text = Registry.localization.GetText("Main_TitleGroups"), data = TAB_GROUPS });
            tabs.Add(new UIButtonBarItemModel { text = Registry.localization.GetText("Main_TitleFriends"), data = TAB_FRIENDS });
            tabs.Add(new UIButtonBarItemModel { text = Registry.localization.GetText("Main_TitleSettings"), data = TAB_SETTINGS });
            // Messages is named as the tab to start on. Only the handler wired above decides which
            // panel each tab shows.
            mainTabBar.SetupTabs(tabs, TAB_MESSAGES, false);
        }

        /// <summary>
        /// Shows or hides the tab bar and the close button. Every panel and popup is hidden either
        /// way; the router then shows the panels one by one.
        /// </summary>
        private void SetChatShown(bool isShown)
        {
            // The tab bar and close button are the only parts shown when isShown is true;
            // everything in the array below is turned off in both cases.
            mainTabBar.gameObject.SetActive(isShown);
            closeButton.gameObject.SetActive(isShown);
            Component[] panels = new Component[]
            {
                actionMenu, alertView, toastView, searchView, profileView, avatarSelectionView, blockedUsersView,
                groupChatView, groupCreateView, groupMembersView, groupPasswordView, groupRequestsView,
                groupSettingsView, messageView, groupsView, friendsView, userSettingsView
            };
            foreach (Component panel in panels)
            {
                // Inspector fields left empty are skipped.
                if (panel != null)
                {
                    panel.gameObject.SetActive(false);
                }
            }
        }

        private void CloseElvono()
        {
            // The router hides its panels first so their hide hooks run. SetChatShown then turns
            // off anything the router never showed.
            Registry.router.HideAll();
            isLaunched = false;
            SetChatShown(false);
            // Listeners run once the chat is fully hidden.
            onElvonoClose.Invoke();
        }

        private void OnMainTabPressed(UIButtonBarItemModel tab)
        {
            UITransitableComponent panel = null;
            // Any data other than the three named tabs, including Messages, falls to the message
            // view.
            switch (tab.data)
            {
                case TAB_GROUPS:
                    panel = groupsView;
                    break;
                case TAB_FRIENDS:
                    panel = friendsView;
                    break;
                case TAB_SETTINGS:
                    panel = userSettingsView;
                    break;
                default:
                    panel = messageView;
                    break;
            }
            // With the history emptied first, replaceState finds no top to replace, so the chosen
            // panel is left as the only entry.
            Registry.router.HideAll();
            panel.Show(RouterHistoryMode.replaceState, null);
        }
    }
}
