/*
 * Drives the community dialog's three tabs (search, create/edit/detail, inbox) and the subviews
 * behind them. Awake binds each tab button to a handler that only raises OnTablClicked with that
 * tab's value, so clicking a tab does not switch anything by itself. SetView is what switches: it
 * relabels the create/edit tab, styles all three tabs through EnableTab, and for each known tab
 * shows one of the four subviews while hiding the rest. EnableTab and Block both drive tab
 * colliders under the same rule that the current tab cannot be clicked, and Block also passes its
 * blocked state on to every subview.
 */
using Assets.NGUIUtils;
using DG.Tweening;
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Entities
{
    public class AirTempleDialogView : DialogView
    {
        /// <summary>
        /// Tab buttons: Awake replaces their click lists, EnableTab restyles them, and both
        /// EnableTab and Block switch their colliders.
        /// </summary>
        [SerializeField]
        private UIButton _communitySearchTab;

        [SerializeField]
        private UIButton _communityCreateEditViewMineTab;

        [SerializeField]
        private UIButton _communityInboxTab;

        [SerializeField]
        private CommunityInfoView _infoView;

        [SerializeField]
        public CommunityDetailView _communityDetailView;

        [SerializeField]
        public CommunityDialogCreateEditView _communityCreateEditView;

        [SerializeField]
        public CommunitySearchView _communitySearchView;

        [SerializeField]
        public CommunityInboxView _communityInboxView;

        /// <summary>
        /// Tint EnableTab gives to tabs that are not current, applied to the sprite, the tween ends
        /// and every button state colour.
        /// </summary>
        [SerializeField]
        private Color _tabDisabledColor;

        [SerializeField]
        private Color _tabEnabledColor;

        //---------------------------------------------------------
        public event Action OnCloseButtonClicked;
        public event Action OnInfoButtonClicked;
        /// <summary>
        /// Raised by the three tab handlers with the clicked tab's value; the view itself only
        /// changes when SetView is called.
        /// </summary>
        public event Action<AirTempleDialogController.TAB> OnTablClicked;
        public event System.Action OnCreateButtonClicked;
        //---------------------------------------------------------

        void Awake()
        {
           // Clearing first removes any delegates already on each list, so a click on each tab
           // runs only the handler added here.
           _communitySearchTab.onClick.Clear();
            _communitySearchTab.onClick.Add(new EventDelegate(HandleOnSearchTabClicked));

            _communityCreateEditViewMineTab.onClick.Clear();
            _communityCreateEditViewMineTab.onClick.Add(new EventDelegate(HandleOnCreateEditDetailTabClicked));

            _communityInboxTab.onClick.Clear();
            _communityInboxTab.onClick.Add(new EventDelegate(HandleOnInboxTabClicked));
        }
        //--------------------------------------
        public void SetView(AirTempleDialogController.TAB tab, CommunityItem community = null, bool editMode = false, List<CommunityItem> searchResult = null, bool leaveSearchViewAsIs = false)
        {
            // The create/edit tab label is chosen before anything else: Create when the player has
            // no community, Edit only when that tab is opened with editMode, otherwise Community.
            // For example, a player who has a community opening CREATE_EDIT_DETAIL with editMode
            // false gets the Community key. The true argument lets the search include inactive
            // children.
            var txt = _communityCreateEditViewMineTab.GetComponentInChildren<UILocalize>(true);
            if (txt != null)
            {
                var playerCommunity = Toolbox.Instance.PlayerObserverData.PlayerData.CurrentCommunity;
                if (playerCommunity == null)
                {
                    txt.SetKey("Air_Temple_Community_Right_Tab_Create");
                }
                else if (tab != AirTempleDialogController.TAB.CREATE_EDIT_DETAIL)
                {
                    txt.SetKey("Air_Temple_Community_Right_Tab_Community");
                }
                else if (editMode)
                {
                    txt.SetKey("Air_Temple_Community_Right_Tab_Edit");
                }
                else 
                {
                    txt.SetKey("Air_Temple_Community_Right_Tab_Community");
                }
            } 

            // Each case marks only the chosen tab as current, then activates one subview; a tab
            // value not listed falls to default and leaves the views as they were, though the
            // label above has already been set.
            switch (tab)
            {
                case AirTempleDialogController.TAB.CREATE_EDIT_DETAIL:
                    EnableTab(_communitySearchTab, false);
                    EnableTab(_communityInboxTab, false);
                    EnableTab(_communityCreateEditViewMineTab, true);
                    _communityInboxView.gameObject.SetActive(false);
                    // Without a community the create/edit form is shown and is handed null along
                    // with editMode.
                    if (community == null)
                    {
                        _communityCreateEditView.gameObject.SetActive(true);
                        _communityDetailView.gameObject.SetActive(false);
                        _communitySearchView.gameObject.SetActive(false);
                        _communityCreateEditView.SetView(community, editMode);
                    }
                    else
                    {
                        // For an existing community, editMode picks the create/edit form;
                        // otherwise the detail view is filled, with false as its second argument,
                        // and shown.
                        if (editMode)
                        {
                            _communityCreateEditView.gameObject.SetActive(true);
                            _communityDetailView.gameObject.SetActive(false);
                            _communitySearchView.gameObject.SetActive(false);
                            _communityCreateEditView.SetView(community, editMode);
                        }
                        else
                        {
                            _communityCreateEditView.gameObject.SetActive(false);
                            _communityDetailView.SetView(community, false);
                            _communityDetailView.gameObject.SetActive(true);
                            _communitySearchView.gameObject.SetActive(false);
                        }
                    }
                    break;
                case AirTempleDialogController.TAB.SEARCH:
                    EnableTab(_communitySearchTab, true);
                    EnableTab(_communityInboxTab, false);
                    EnableTab(_communityCreateEditViewMineTab, false);
                    _communityInboxView.gameObject.SetActive(false);
                    // A community with no search result opens its detail view, here passed true
                    // rather than the false used under CREATE_EDIT_DETAIL; whenever searchResult
                    // is given, the search list is shown even if a community is passed too.
                    if (community != null && searchResult == null)
                    {
                        _communityCreateEditView.gameObject.SetActive(false);
                        _communityDetailView.gameObject.SetActive(true);
                        _communitySearchView.gameObject.SetActive(false);
                        _communityDetailView.SetView(community, true);
                    }
                    else
                    {
                        _communityCreateEditView.gameObject.SetActive(false);
                        _communityDetailView.gameObject.SetActive(false);
                        _communitySearchView.gameObject.SetActive(true);
                        // With leaveSearchViewAsIs the list keeps whatever it showed before;
                        // otherwise it is rebuilt from searchResult, which may be null.
                        if (!leaveSearchViewAsIs)
                        {
                            _communitySearchView.SetView(searchResult);
                        }
                    }
                    break;
                case AirTempleDialogController.TAB.INBOX:
                    EnableTab(_communitySearchTab, false);
                    EnableTab(_communityInboxTab, true);
                    EnableTab(_communityCreateEditViewMineTab, false);
                    _communityInboxView.gameObject.SetActive(true);
                    _communityCreateEditView.gameObject.SetActive(false);
                    _communityDetailView.gameObject.SetActive(false);
                    _communitySearchView.gameObject.SetActive(false);
                    // Inbox content is read from the player's stored CommunityMessages, not from
                    // any parameter of SetView.
                    _communityInboxView.SetView(Toolbox.Instance.PlayerObserverData.PlayerData.CommunityMessages);
                    break;
                default:
                    break;
            }
        }

        //----------------------------------------------------------------
        private void EnableTab(UIButton tab, bool enable)
        {
            // Here enable means current: the tab gets the enabled tint and, at the end, its
            // collider is turned off so it cannot be clicked again.
            Color color = enable ? _tabEnabledColor : _tabDisabledColor;
            tab.GetComponent<UISprite>().color = color;

            TweenColor twCol = tab.GetComponent<TweenColor>();
            if (twCol != null)
            {
                // Both tween ends are set to the same colour, so playing the tween keeps this tint
                // instead of fading to another one.
                twCol.from = twCol.to = color;
            }

            UIButton bt = tab;
            if (bt != null)
            {
                // Every button state colour is set to one tint so hover, press and disabled all
                // look alike; UpdateColor(true) then applies it.
                bt.defaultColor = bt.disabledColor = bt.hover = bt.pressed = color;
            }
            bt.UpdateColor(true);

            tab.GetComponent<Collider2D>().enabled = !enable;
        }
        //-----------------------------------------------------
        public void ShowInfoView(bool open)
        {
            // The info view is toggled independently of the tab subviews and of SetView.
            _infoView.gameObject.SetActive(open);
        }
        //---------------------------------------------------
        void HandleOnCloseButtonClicked()
        {
            // The event is raised only when something is subscribed; every event raised in this
            // class is guarded the same way.
            if (OnCloseButtonClicked != null)
            {
                OnCloseButtonClicked();
            }
        }
        //-------------------------------------------
        void HandleOnInfoButtonClicked()
        {
            if (OnInfoButtonClicked != null)
            {
                OnInfoButtonClicked();
            }
        }

        #region Buttons

        void HandleOnSearchTabClicked()
        {
            if (OnTablClicked != null)
            {
                OnTablClicked(AirTempleDialogController.TAB.SEARCH);
            }
        }

        void HandleOnCreateEditDetailTabClicked()
        {
            if (OnTablClicked != null)
            {
                OnTablClicked(AirTempleDialogController.TAB.CREATE_EDIT_DETAIL);            
            }
        }

        void HandleOnInboxTabClicked()
        {
            if (OnTablClicked != null)
            {
                OnTablClicked(AirTempleDialogController.TAB.INBOX);
            }
        }

        #endregion


        #region Blocking

        /// <summary>
        /// When not blocked, each tab collider is on except the current tab's, matching what
        /// EnableTab set; when blocked, all three are off. For example, Block(false, SEARCH) turns
        /// off the search tab's collider and turns on the other two. The same flag is then passed
        /// to all four subviews, but not to the info view.
        /// </summary>
        public void Block(bool shouldBeBlocked, AirTempleDialogController.TAB currentTab)
        {
            BoxCollider2D collider = _communitySearchTab.GetComponent<BoxCollider2D>();
            collider.enabled = shouldBeBlocked ? false : !(currentTab == AirTempleDialogController.TAB.SEARCH);

            collider = _communityCreateEditViewMineTab.GetComponent<BoxCollider2D>();
            collider.enabled = shouldBeBlocked ? false : !(currentTab == AirTempleDialogController.TAB.CREATE_EDIT_DETAIL);

            collider = _communityInboxTab.GetComponent<BoxCollider2D>();
            collider.enabled = shouldBeBlocked ? false : !(currentTab == AirTempleDialogController.TAB.INBOX);

            _communityDetailView.Block(shouldBeBlocked);
            _communityCreateEditView.Block(shouldBeBlocked);
            _communityInboxView.Block(shouldBeBlocked);
            _communitySearchView.Block(shouldBeBlocked);
        }
        #endregion

    }
}
