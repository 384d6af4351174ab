/*
 * Runs the community hub dialog. It loads its prefabs, wires the hub item's result events and the
 * sub-views' button events, and keeps track of which of three tabs is shown. User actions become
 * requests on the AirTempleItem, and the item's result events redraw the view through SetView.
 * Default community lists are cached with a timestamp, so reopening the search tab within the
 * delta reuses the last list instead of asking the server again. Instantiate must run Update,
 * LinkEvents and FillDialog in that order, and UnLinkEvents must remove every handler LinkEvents
 * adds.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Common;
using Assets.NGUIUtils;
using Assets.Arch.Mvc;
using Assets.Arch.Events;


namespace Assets.Entities
{
    /// <summary>
    /// Only one instance is expected to be open at a time. CreateDialog returns the already open
    /// dialog instead of building a second one.
    /// </summary>
    public class AirTempleDialogController : DialogController
    {
        // View
        private AirTempleDialogView _view { get { return _uniView as AirTempleDialogView; } }
        // Current tab
        private TAB _currentTab;
        // Current search detail community
        private CommunityItem _currentSearchDetailCommunity;
        // For community default search we need to save query that was sended
        private List<CommunityItem> _lastSendedDefaultCommunities;
        // Time for default search to sended in seconds
        private int _lastTimeDefaultSearchWasCalled;
        // How long we will wait untill perform a new default request against server
        private int _defaultSearchDelta = 30;
        private const string _communitySearchViewPrefabName = "CommunitySearchElementView";
        private const string _communityMemberViewPrefabName = "CommunityMemberView";
        private const string _communityCreateEditTitleInputKey = "Air_Temple_Community_CreateEdit_Input";
        private const string _communityCreateEditDescriptionInputKey = "Air_Temple_Community_CreateEditDescription_Input";
        /// <summary>
        /// Maps each closure degree to the short localisation key used to label a community's type.
        /// It is public and static, so other views can read it without a controller instance.
        /// </summary>
        public static Dictionary<ClosureDegree, string> ClosureDegreeAndKeys = new Dictionary<ClosureDegree, string>(){
            {ClosureDegree.CLOSE, "Air_Temple_Community_Type_By_Request_Short"},
            {ClosureDegree.OPEN, "Air_Temple_Community_Type_Public_Short"},
            {ClosureDegree.PRIVATE, "Air_Temple_Community_Type_Private_Short"}
        };
        public const string CommunityMemberRankHeadmasterLabelKey = "Air_Temple_Community_Member_Rank_Headmaster_Label";
        public const string CommunityMemberRankMasterLabelKey = "Air_Temple_Community_Member_Rank_Master_Label";
        public const string CommunityMemberRankRegularLabelKey = "Air_Temple_Community_Member_Rank_Regular_Label";
        private const string _communityDetailMinLevelToJoinLabelKey = "Air_Temple_Community_Min_Level_To_Join_Label";
        private const string _communityDetailTypePublicKey = "Air_Temple_Community_Type_Public";
        private const string _communityDetailTypePrivateKey = "Air_Temple_Community_Type_Private";
        private const string _communityMembersCountKey = "Air_Temple_Community_Members_Count";
        private const string _communityEditEmblemKey = "Air_Temple_Community_Edit_Emblem";
        private GameObject _communitySearchViewPrefab;
        private GameObject _communityMemberViewPrefab;
    
        #region DialogController inheritance
        private AirTempleDialogController(AirTempleItem item, Controller parent) : base(item.AsDialogItem, parent)  
        { 
            // The dialog prefab depends on the temple type's configured UI prefab name. The
            // element prefabs are loaded once here and reused by the controller.
            Prefab = Resources.Load<GameObject>(item.AirTempleType.PrefabForUIName); 
            _communitySearchViewPrefab = Resources.Load<GameObject>(_communitySearchViewPrefabName);
            _communityMemberViewPrefab = Resources.Load<GameObject>(_communityMemberViewPrefabName);
        }

        public static AirTempleDialogController CreateDialog(AirTempleItem item, Controller parent)
        {
            AirTempleDialogController controller = null;

            // When the dialog is already open, the existing controller is returned unchanged, and
            // the item and parent passed in are not applied to it.
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(AirTempleDialogController)))
            {
                controller = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(AirTempleDialogController)) as AirTempleDialogController;
            }
            else
            {
                controller = new AirTempleDialogController(item, parent);
            }

            return controller;
        }

        public override bool Instantiate()
        {
            // Update runs before LinkEvents and FillDialog. At that point _currentTab still holds
            // its default value TAB.SEARCH (the enum's first member), so the search tab path runs
            // once before FillDialog picks the real starting tab.
            var isCreated = base.Instantiate();
            if (isCreated){
                Update();
                LinkEvents();
                FillDialog();
            }

            return isCreated;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            // The dialog item wraps the temple item. Every handler below reaches the AirTempleItem
            // through this same cast chain.
            var airTempleItem = (Item as TempleDialogItem).TempleItem as AirTempleItem;

            // Main item events
            airTempleItem.OnUpdate += Update;
            airTempleItem.Block += Block;
            airTempleItem.OnCommunityLeaveConfirmed += HandleOnCommunityLeaveConfirmed;
            airTempleItem.OnCommunityCreated += HandleOnCommunityCreated;
            airTempleItem.OnCommunitySearchConfirmed += HandleOnCommunitySearchConfirmed;
            airTempleItem.OnCommunityJoined += HandleOnCommunityJoined;
            airTempleItem.OnCommunityEditConfirmed += HandleOnCommunityEditConfirmed;
            airTempleItem.OnCommunityInfoConfirmed += HandleOnCommunityInfoConfirmed;
            airTempleItem.OnCommunityMessagesUpdated += HandleOnCommunityMessagesUpdated;
            airTempleItem.ShowNowYouWaitDetailViewWindow += HandleShowNowYouWaitDetailViewWindow;

            // Main view events
            _view.OnCloseButtonClicked += Close;
            _view.OnInfoButtonClicked += HandleOnInfoButtonClicked;

            // Create/Edit/Detail view events
            _view._communityCreateEditView.OnCreateButtonClicked += HandleOnCreateButtonClicked;
            _view._communityCreateEditView.OnApplyButtonClicked += HandleOnApplyEditButtonClicked;
            _view._communityCreateEditView.OnRevertEditButtonClicked += HandleOnRevertEditButtonClicked;
            _view._communityDetailView.OnLeaveConfirmedButtonClicked += HandleOnLeaveButtonClicked;
            _view._communityDetailView.OnEditButtonClicked += HandleOnEditButtonClicked;
            _view._communityDetailView.OnSwitchBackToSearchButtonClicked += HandleOnSwitchBackToSearchButtonClicked;
            _view._communityDetailView.OnJoinButtonClicked += HandleOnJoinButtonClicked;
            _view._communityDetailView.OnVisitButtonClicked += HandleOnVisitButtonClicked;
            _view._communityDetailView.OnAcceptCommunityChangeToAnotherClicked += HandleOnAcceptCommunityChangeToAnotherClicked;
            _view._communityDetailView.OnChatOpened += HandleOnChatOpen;
            _view._communityDetailView.ExpellConformationView.OnMemberExpellConfirmed += HandleOnMemberExpellConfirmed;
            _view._communityDetailView.UpdateMe += HandleUpdateMe;

            // Search View events
            _view._communitySearchView.OnSearchClicked += HandleOnSearchButtonClicked;
            _view._communitySearchView.OnCommunityClicked += HandleOnCommunityClicked;

            // Inbox view events
            _view._communityInboxView.OnAcceptInvitationToJoinTheirCommunityClicked += HandleOnAcceptInvitationToJoinTheirCommunityClicked;
            _view._communityInboxView.OnAcceptCommunityChangeToAnotherClicked += HandleOnAcceptCommunityChangeToAnotherClicked;
            _view._communityInboxView.OnRefuseInvitationToJoinTheirCommunityClicked += HandleOnRefuseInvitationToJoinTheirCommunityClicked;
            _view._communityInboxView.OnAcceptThatPlayerInMyCommunity += HandleOnAcceptThatPlayerInMyCommunity;
            _view._communityInboxView.OnRefuseThatPlayerToJoinToMyCommunity += HandleOnRefuseThatPlayerToJoinToMyCommunity;

            // Tab view events
            _view.OnTablClicked += HandleOnTablClicked;
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();

            // Removes exactly the handlers LinkEvents added, in the same grouping, so both lists
            // can be compared line by line.
            var airTempleItem = (Item as TempleDialogItem).TempleItem as AirTempleItem;

            // Main item events
            airTempleItem.OnUpdate -= Update;
            airTempleItem.Block -= Block;
            airTempleItem.OnCommunityLeaveConfirmed -= HandleOnCommunityLeaveConfirmed;
            airTempleItem.OnCommunityCreated -= HandleOnCommunityCreated;
            airTempleItem.OnCommunitySearchConfirmed -= HandleOnCommunitySearchConfirmed;
            airTempleItem.OnCommunityJoined -= HandleOnCommunityJoined;
            airTempleItem.OnCommunityEditConfirmed -= HandleOnCommunityEditConfirmed;
            airTempleItem.OnCommunityInfoConfirmed -= HandleOnCommunityInfoConfirmed;
            airTempleItem.OnCommunityMessagesUpdated -= HandleOnCommunityMessagesUpdated;
            airTempleItem.ShowNowYouWaitDetailViewWindow -= HandleShowNowYouWaitDetailViewWindow;

            // Main view events
            _view.OnCloseButtonClicked -= Close;
            _view.OnInfoButtonClicked -= HandleOnInfoButtonClicked;

            // Create/Edit/Detail view events
            _view._communityCreateEditView.OnCreateButtonClicked -= HandleOnCreateButtonClicked;
            _view._communityCreateEditView.OnApplyButtonClicked -= HandleOnApplyEditButtonClicked;
            _view._communityCreateEditView.OnRevertEditButtonClicked -= HandleOnRevertEditButtonClicked;
            _view._communityDetailView.OnLeaveConfirmedButtonClicked -= HandleOnLeaveButtonClicked;
            _view._communityDetailView.OnEditButtonClicked -= HandleOnEditButtonClicked;
            _view._communityDetailView.OnSwitchBackToSearchButtonClicked -= HandleOnSwitchBackToSearchButtonClicked;
            _view._communityDetailView.OnJoinButtonClicked -= HandleOnJoinButtonClicked;
            _view._communityDetailView.OnVisitButtonClicked -= HandleOnVisitButtonClicked;
            _view._communityDetailView.OnAcceptCommunityChangeToAnotherClicked -= HandleOnAcceptCommunityChangeToAnotherClicked;
            _view._communityDetailView.OnChatOpened -= HandleOnChatOpen;
            _view._communityDetailView.ExpellConformationView.OnMemberExpellConfirmed -= HandleOnMemberExpellConfirmed;
            _view._communityDetailView.UpdateMe -= HandleUpdateMe;

            // Search View events
            _view._communitySearchView.OnSearchClicked -= HandleOnSearchButtonClicked;
            _view._communitySearchView.OnCommunityClicked -= HandleOnCommunityClicked;

            // Inbox view events
            _view._communityInboxView.OnAcceptInvitationToJoinTheirCommunityClicked -= HandleOnAcceptInvitationToJoinTheirCommunityClicked;
            _view._communityInboxView.OnAcceptCommunityChangeToAnotherClicked -= HandleOnAcceptCommunityChangeToAnotherClicked;
            _view._communityInboxView.OnRefuseInvitationToJoinTheirCommunityClicked -= HandleOnRefuseInvitationToJoinTheirCommunityClicked;
            _view._communityInboxView.OnAcceptThatPlayerInMyCommunity -= HandleOnAcceptThatPlayerInMyCommunity;
            _view._communityInboxView.OnRefuseThatPlayerToJoinToMyCommunity -= HandleOnRefuseThatPlayerToJoinToMyCommunity;

            // Tab view events
            _view.OnTablClicked -= HandleOnTablClicked;
        }

        public override void Update()
        {
            base.Update();
            // Every item update redraws the whole dialog. Through Fill, this re-applies the
            // current tab, which on the search tab can send a new default list request once the
            // cache has expired.
            Fill(new DialogView.Settings(true, true));
        }

        public override void Hide(Item item = null)
        {
            (Parent as AirTempleController).DeleteNVT();
            base.Hide(item);
        }

        public override void Fill(DialogView.Settings settings)
        {
            base.Fill(settings);
            _view.TitleView.Title.SetKey("Air_Temple_Communites_Dialog_Title");
            // Re-applying the stored tab keeps the user on the tab they were viewing after a
            // refresh, instead of resetting to a default tab.
            HandleOnTablClicked(_currentTab);
        }
        #endregion

        #region Fill - Community Dialog States
        private void FillDialog()
        {
            // Players without a community start on the search tab, and members start on their
            // community's detail tab.
            var currentCommunity = Toolbox.Instance.PlayerObserverData.PlayerData.CurrentCommunity;
            if (currentCommunity == null)
            {
                HandleOnTablClicked(TAB.SEARCH);
            }
            else
            {
                HandleOnTablClicked(TAB.CREATE_EDIT_DETAIL);
            }
        }
        #endregion

        #region Community Dialog Handlers
        private void HandleOnInfoButtonClicked()
        {
            _view.ShowInfoView(true);
        }

        private void RemoveGridChildren(UIGrid grid)
        {
            // GetComponentsInChildren returns the grid's own transform and every nested
            // descendant. The parent check keeps only direct children, which is enough because
            // destroying a child also destroys its subtree.
            var children = grid.gameObject.GetComponentsInChildren<Transform>();
            var parentTransform = grid.transform;
            foreach (Transform child in children)
            {
                if (child.parent == parentTransform)
                {
                    NGUITools.Destroy(child.gameObject);
                }
            }
        }
        #endregion

        #region Community Create CreateEditView Handlers
        private void HandleOnCreateButtonClicked(CommunityItem createdCommunity)
        {
            var airTempleItem = (Item as TempleDialogItem).TempleItem as AirTempleItem;
            airTempleItem.TryToCreateCommunity(createdCommunity);
        }
        #endregion

        #region Community Create Edit DetailView Handlers
        private void HandleOnApplyEditButtonClicked(CommunityItem editedCommunity)
        {
            var airTempleItem = (Item as TempleDialogItem).TempleItem as AirTempleItem;
            airTempleItem.CommunityEdit(editedCommunity);
        }

        private void HandleOnRevertEditButtonClicked()
        {
            // Cancelling an edit redraws the current community without the edit flag. It uses the
            // player's stored community, so unsaved changes in the form are discarded.
            _currentTab = TAB.CREATE_EDIT_DETAIL;
            var currentCommunity = Toolbox.Instance.PlayerObserverData.PlayerData.CurrentCommunity;
            _view.SetView(_currentTab, currentCommunity);
        }
        #endregion

        #region Community Create CreateEditDetailView Handlers
        private void HandleOnLeaveButtonClicked()
        {
            var airTempleItem = (Item as TempleDialogItem).TempleItem as AirTempleItem;
            airTempleItem.CommunityLeave();
        }

        private void HandleOnEditButtonClicked()
        {
            var currentCommunity = Toolbox.Instance.PlayerObserverData.PlayerData.CurrentCommunity;
            // This keeps the current tab and only adds the third argument true, which the leave
            // handler also passes when it redraws with no community.
            _view.SetView(_currentTab, currentCommunity, true);
        }

        private void HandleOnSwitchBackToSearchButtonClicked()
        {
            // The detail panel is closed back to the list without touching _currentTab, so the
            // dialog still counts as being on the search tab. The fifth argument is only set on
            // this path.
            _view.SetView(TAB.SEARCH, null, false, null, true);
        }
        #endregion

        #region Community Create SearchView Handlers
        private void HandleOnJoinButtonClicked(CommunityItem community)
        {
            var airTempleItem = (Item as TempleDialogItem).TempleItem as AirTempleItem;
            airTempleItem.CommunityJoin(community);
        }
        #endregion

        #region Community Create CommunityDetailElementView Hanlders
        private void HandleOnVisitButtonClicked(FriendableItem friend)
        {
            // Visiting goes through the shared Toolbox visit routine with no follow-up action.
            Toolbox.Instance.VisitFriend(friend, Toolbox.ActionType.None);
        }

        private void HandleOnAcceptCommunityChangeToAnotherClicked(CommunityItem newCommunity)
        {
            var airTempleItem = (Item as TempleDialogItem).TempleItem as AirTempleItem;
            // This single item call covers leaving the current community and joining another one,
            // so the view never sends two separate requests.
            airTempleItem.CommunityLeaveAndJoinNew(newCommunity);
        }

        private void HandleOnChatOpen()
        {
            Toolbox.Instance.ChatManager.Show();     
        }

        private void HandleOnMemberExpellConfirmed(FriendableItem member)
        {
            var airTempleItem = (Item as TempleDialogItem).TempleItem as AirTempleItem;
            airTempleItem.CommunityExpell(member);
        }
        #endregion

        #region Community CommunityDetailView Handlers
        private void HandleUpdateMe(CommunityItem community)
        {
            var airTempleItem = (Item as TempleDialogItem).TempleItem as AirTempleItem;
            // The view asks for a refresh by community, and only the Id is sent. The answer
            // arrives later through HandleOnCommunityInfoConfirmed.
            airTempleItem.CommunityInfo(community.Id);
        }
        #endregion

        #region Community AirTempleItem Handlers
        private void HandleOnCommunityLeaveConfirmed()
        {
            _currentTab = TAB.CREATE_EDIT_DETAIL;
            // After leaving there is no community to show, so the create/edit/detail tab is drawn
            // with null and the third flag set.
            _view.SetView(_currentTab, null, true);
        }

        private void HandleOnCommunityCreated(CommunityItem community)
        {
            _currentTab = TAB.CREATE_EDIT_DETAIL;
            _view.SetView(_currentTab, community);
        }


        private void HandleOnCommunityJoined(CommunityItem community)
        {
            _currentTab = TAB.CREATE_EDIT_DETAIL;
            _view.SetView(_currentTab, community);
        }


        private void HandleOnCommunityEditConfirmed(CommunityItem editedCommunity)
        {
            // The cached default list is patched in place so that a cached list shown within the
            // delta already reflects the edit. Only the first entry with a matching Id is
            // replaced, and nothing is added when the community is not in the cache.
            if(_lastSendedDefaultCommunities != null)
            {
                for (int communityItemIndex=0; communityItemIndex < _lastSendedDefaultCommunities.Count; communityItemIndex++)
                {
                    if (_lastSendedDefaultCommunities[communityItemIndex].Id == editedCommunity.Id)
                    {
                        _lastSendedDefaultCommunities[communityItemIndex] = editedCommunity;
                        break;
                    }
                }
            }

            _currentTab = TAB.CREATE_EDIT_DETAIL;
            _view.SetView(_currentTab, editedCommunity);
        }

        private void HandleOnCommunityInfoConfirmed(CommunityItem community)
        {
            // The info result redraws only while the detail tab is active, so a result that
            // arrives while another tab is shown does not switch the view.
            if (_currentTab == TAB.CREATE_EDIT_DETAIL)
            {
                _view.SetView(_currentTab, community);
            }
        }

        private void HandleOnCommunityMessagesUpdated(List<CommunityMessageItem> messages)
        {
            // Inbox messages are redrawn only while the inbox is visible. On other tabs the update
            // is ignored until the inbox tab is opened, which redraws it then.
            if (_currentTab == TAB.INBOX)
            {
                _view.SetView(_currentTab);
            }
        }

        private void HandleShowNowYouWaitDetailViewWindow()
        {
            _view._communityDetailView.ShowNowYouWaitWindow();
        }
        #endregion

        #region Community Search Handlers
        private void HandleOnSearchButtonClicked(string searchQuery)
        {
            var airTempleItem = (Item as TempleDialogItem).TempleItem as AirTempleItem;
            // An empty or null query means the default list rather than a text search. Only that
            // path later reports back with the default-search flag set.
            if (string.IsNullOrEmpty(searchQuery))
            {
                airTempleItem.CommunityList();
            }
            else
            {
                airTempleItem.CommunitySearch(searchQuery);
            }
        }

        private void HandleOnCommunitySearchConfirmed(List<CommunityItem> communities, bool thatWasDefaultSearch = false)
        {
            // Only default lists refresh the cache and its timestamp. A text search result is
            // displayed but never overwrites the cached default list.
            if (thatWasDefaultSearch)
            {
                _lastTimeDefaultSearchWasCalled = Assets.Common.TimeUtils.CalculateNowTime();
                // The existing list object is cleared and refilled rather than replaced. A null
                // result leaves the cache empty but still marks it as fresh.
                if(_lastSendedDefaultCommunities != null)
                {
                    _lastSendedDefaultCommunities.Clear();
                }
                else
                {
                    _lastSendedDefaultCommunities = new List<CommunityItem>();
                }
                if(communities != null)
                {
                    _lastSendedDefaultCommunities.AddRange(communities);
                }
 
            }

            if (_currentTab == TAB.SEARCH)
            {
                _view.SetView(_currentTab, null, false, communities);
            }
        }

        private void HandleOnCommunityClicked(CommunityItem community)
        {
            var currentCommunity = Toolbox.Instance.PlayerObserverData.PlayerData.CurrentCommunity;
            // Because && binds tighter than ||, this reads as "the player has no community, or the
            // clicked one is a different community". Such a community opens in the search tab's
            // detail panel, and clicking the player's own community jumps to the
            // create/edit/detail tab instead.
            if (currentCommunity != null && currentCommunity.Id != community.Id || currentCommunity == null)
            {
                _currentSearchDetailCommunity = community;
                _view.SetView(TAB.SEARCH, community);
            }
            else
            {
                _currentTab = TAB.CREATE_EDIT_DETAIL;
                _view.SetView(_currentTab, currentCommunity);
            }
        }
        #endregion

        #region Community Inbox Handlers
        private void HandleOnAcceptInvitationToJoinTheirCommunityClicked(CommunityMessageItem message)
        {
            var airTempleItem = (Item as TempleDialogItem).TempleItem as AirTempleItem;
            airTempleItem.CommunityAcceptInvitationToJoinTheirCommunity(message);
        }

        private void HandleOnRefuseInvitationToJoinTheirCommunityClicked(CommunityMessageItem message)
        {
            var airTempleItem = (Item as TempleDialogItem).TempleItem as AirTempleItem;
            airTempleItem.CommunityRefuseInvitationToJoinTheirCommunity(message);
        }

        private void HandleOnAcceptThatPlayerInMyCommunity(CommunityMessageItem message)
        {
            var airTempleItem = (Item as TempleDialogItem).TempleItem as AirTempleItem;
            airTempleItem.CommunityAcceptThatPlayerInMyCommunity(message);
        }

        private void HandleOnRefuseThatPlayerToJoinToMyCommunity(CommunityMessageItem message)
        {
            var airTempleItem = (Item as TempleDialogItem).TempleItem as AirTempleItem;
            airTempleItem.CommunityRefuseThatPlayerToJoinToMyCommunity(message);
        }
        #endregion

        #region Click to tabs
        private void HandleOnTablClicked(TAB tab)
        {
            // The tab is stored before the switch so that Block and the result handlers, which
            // check _currentTab, see the new tab straight away.
            _currentTab = tab;
            switch (tab)
            {
                case TAB.CREATE_EDIT_DETAIL:
                    var currentCommunity = Toolbox.Instance.PlayerObserverData.PlayerData.CurrentCommunity;
                    _view.SetView(_currentTab, currentCommunity);
                    break;
                case TAB.SEARCH:
                    // The search view is drawn first with no list. The list is then filled either
                    // by the server result event or by the cached list below.
                    _view.SetView(_currentTab);
                    var airTempleItem = (Item as TempleDialogItem).TempleItem as AirTempleItem;
                    var now = Assets.Common.TimeUtils.CalculateNowTime();
                    // Example: with a last default fetch at t=200, opening the tab at t=225 gives
                    // 25, which is not above 30, so the cached list is shown.
                    if (now - _lastTimeDefaultSearchWasCalled > _defaultSearchDelta)
                    {
                        airTempleItem.CommunityList();
                    }
                    else
                    {
                        // The cached list is replayed with the default flag left false, so the
                        // timestamp is not refreshed. The cache therefore expires 30 seconds after
                        // the last server fetch, not after the last time it was viewed.
                        HandleOnCommunitySearchConfirmed(_lastSendedDefaultCommunities);
                    }
                    break;
                case TAB.INBOX:
                    _view.SetView(_currentTab);
                    break;
            }
        }
        #endregion

        #region Blocking
        private void Block(bool shouldBeBlocked)
        {
            // The current tab is passed along so the view can decide which controls to lock for
            // the visible tab.
            _view.Block(shouldBeBlocked, _currentTab);
        }
        #endregion

        #region AirTempleType TAB
        /// <summary>
        /// SEARCH is the first member, so it is the value an unset _currentTab holds.
        /// </summary>
        public enum TAB { SEARCH, INBOX, CREATE_EDIT_DETAIL };
        #endregion
    }
}
