/*
 * Runs a slide-in search screen where the user picks users or rooms, then reports the chosen ids
 * through onSearchCompleted, or calls onSearchCanceled when closed with the back button. Show
 * stores the search mode and options, then opens the view. OnUIEnable subscribes to the SDK events
 * for that mode. OnUIShow resets state and picks the cell prefab for the mode. Submitting text
 * starts a paged search through FIZZSDKWrapper, and the ELVONOEvents handlers rebuild
 * searchedRooms or searchedUsers, which the CustomScrollRect reads through GetItemCount,
 * GetItemType and GetListItem. Tapping cells fills selectedResults, and OnUIHide fires the
 * matching callback before clearing that state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ELVONO.UI.Core;
using ELVONO.UI.Components.Extentions;

using System.Linq;
using ELVONO;
using ELVONO.Models;
using ELVONO.ELVONOEnum;
using ELVONO.Requests;
using ELVONO.Actions;
using ELVONO.Events;

namespace ELVONO.UI.Components
{
    /// <summary>
    /// Serves as its own scroll data source: scrollrect.Initialize(this) in Initialize makes the
    /// scroll view call back into GetItemCount, GetItemType and GetListItem whenever content is
    /// rebuilt or refreshed.
    /// </summary>
    public class UISearchView : UITransitableComponent, ICustomScrollRectDataSource
    {
		#region Public Variables
		//--------------------------------------
		// Public Variables
		//--------------------------------------

		public UISearchView.SelectedSearchResultEvent onSearchCompleted;

		/// <summary>
		/// Invoked from OnUIHide instead of onSearchCompleted when the view was closed through
		/// OnBackButtonPressed.
		/// </summary>
		public UISearchView.SearchCancelEvent onSearchCanceled;

        /// <summary>
        /// While true, OnBackButtonPressed returns at once, so the view cannot be closed by going
        /// back.
        /// </summary>
        [HideInInspector]
        public bool isChildActionInProcess = false;
		#endregion

		#region Reference Variables
		//--------------------------------------
		// Reference Variables
		//--------------------------------------
		[SerializeField] protected Image backgroundImage;
        [SerializeField] protected Image topBarBackground;
		[SerializeField] protected Text titleLabel;
		[SerializeField] protected Button backButton;
		[SerializeField] protected Button doneButton;
		/// <summary>
		/// Its onEndEdit event drives OnSearchSubmit; LoadUI focuses it and OnUIHide clears its
		/// text.
		/// </summary>
		[SerializeField] protected InputFieldWithEmoji inputField;

		/// <summary>
		/// Pulling down past the end triggers OnScrollPullToRefresh, which is how later search
		/// pages are requested.
		/// </summary>
		[SerializeField] protected CustomScrollRect scrollrect;
		[SerializeField] protected Text noResultsText;
        /// <summary>
        /// Shown only while FetchNextSearchPage waits for its callback; ResetUI also hides it.
        /// </summary>
        [SerializeField] protected UISpinner spinner;

        /// <summary>
        /// These five hold prefab instances loaded once in LoadPrefabs; LoadUI picks one as
        /// _currentCellView, and GetListItem clones it for each new cell.
        /// </summary>
        private UISearchUserCellView searchUserCellView;
        private UISearchBlockCellView searchBlockCellView;
        private UISearchGroupCellView searchGroupCellView;
        private UISearchFriendCellView searchFriendCellView;
        private UISearchGroupInviteCellView searchGroupInviteCellView;
		#endregion

		#region Variables
		//--------------------------------------
		// Variables
		//--------------------------------------

		// Variables for search result lists.
		private List<ELVONOSearchedRoom> searchedRooms;
		/// <summary>
		/// Holds users for every mode except GroupSearchView; the entries may be subclasses such as
		/// SearchedFriendModel, SearchedGroupInviteModel or SearchedBlockModel, and GetListItem
		/// casts them back by item type.
		/// </summary>
		private List<SearchedUserModel> searchedUsers;
        /// <summary>
        /// Maps each selected id to itself, so key and value are the same user or room id;
        /// OnUserCellSelected uses the keys to toggle a selection, and InvokeSelectedResultsAction
        /// reports the values.
        /// </summary>
        private Dictionary<string, string> selectedResults;

		// Restricted users list
		private List<string> excludeList;
		// This defines whether or not to exclude non-signed in 'Anonymous' users from 'NotFriend' list.
		private bool excludeAnonymousUsers;

		// Group related variables.
		// If room id is defined, additionaly fetch and display Invite / Accept or Cancel States on List.
		private string searchRelatedRoomId;

		/// <summary>
		/// Set when the view is closed by going back, so the cancel callback is invoked instead of the completed one.
		/// </summary>
		private bool isCanceled = false;

		/// <summary>
		/// Set only by Show, before the view is enabled. OnUIEnable and OnUIDisable branch on it to
		/// add and remove the same listeners, so it must not change while the view is enabled.
		/// </summary>
		private UISearchViewType searchViewType;

		/// <summary>
		/// Zero means a single pick that closes the view immediately. A positive value is the
		/// largest selection count for which the done button stays interactable, for example 3
		/// allows up to three ids.
		/// </summary>
		private int allowMultiSelection = 0;  

		/// <summary>
		/// Filled by the out parameter of FIZZSDKWrapper.SearchRequest and overwritten by every
		/// search result event. It carries IsNextPageAvailable and is passed back to SearchNextPage
		/// for paging; ResetUI sets it to null.
		/// </summary>
		private IFIZZSearchRequest searchRequest;
		#endregion

		#region Request Properties
		//--------------------------------------
		// Getter/Setters Variables
		//--------------------------------------

		private bool _isSearchInProgress = false;

        /// <summary>
        /// The prefab that GetListItem clones when the scroll view offers no reusable object; set
        /// by LoadUI according to searchViewType.
        /// </summary>
        private UIComponent _currentCellView = null;
        #endregion

        // While fewer user results than this are loaded, the next page is fetched in advance.
        private const int USER_SEARCH_NEXTPAGE_THRESHOLD = 10;

        /// Searched room members / pendingjoin requests
        private List<ELVONOUserInRoom> searchRoomMembersList;
		/// <summary>
		/// Cached per searchRelatedRoomId. Both lists are read when building
		/// SearchedGroupInviteModel entries and in GetProcessedModel, and room event handlers
		/// replace them while the invite view is open.
		/// </summary>
		private List<ELVONOPendingJoinRoomRequestInfo> searchRoomPendingJoinRequests;

		#region Public Interface
		//--------------------------------------
		// Public Interface
		//--------------------------------------
		public void Show(string title, UISearchViewType searchType, int multiSelection = 0, List<string> exclude = null, bool excludeAnonymous = false, string roomId = "")
		{
			// Hidden up front so a previous "no results" state never shows before the first search
			// of this session.
			noResultsText.gameObject.SetActive(false);

            titleLabel.text = title;

			// Stored Parameters.
			this.searchViewType = searchType;
			// Allow selecting multiple results before closing up the searchview?
			this.allowMultiSelection = multiSelection;  // 0 For only one, > 0 for multiple
			// A null exclude list turns off id filtering in ProcessSearchedUsersResult; an empty
			// roomId turns off every room member and pending request lookup, because those are
			// guarded by string.IsNullOrEmpty.
			this.excludeList = exclude;
			this.excludeAnonymousUsers = excludeAnonymous;
            this.searchRelatedRoomId = roomId;

             // Slides in from the right over 0.25 seconds and pushes a router history entry;
             // CloseUI uses the matching slide-out.
             UITransitionSlideIn.Config transitionConfg = new UITransitionSlideIn.Config(0.25f, UITransitionSlide.SlideDirection.right);
             this.Show(RouterHistoryMode.pushState, transitionConfg);
		}

		#endregion

		#region Initialization
		//--------------------------------------
		// Initialization
		//--------------------------------------

		/// <summary>
		/// Initialize this instance.
		/// </summary>
		private void Initialize()
		{
            // The safe area is applied to this view's own RectTransform once, at Awake time.
            RectTransform rt = this.gameObject.GetComponent<RectTransform>();
            FIZZUISDK.Instance.CanvasScaler.ApplySafeArea(rt);

			// These collections are created once here and afterwards only cleared, so ResetUI and
			// the result handlers can call Clear without null checks.
			searchedRooms = new List<ELVONOSearchedRoom>();
			searchedUsers = new List<SearchedUserModel>();
            selectedResults = new Dictionary<string, string>();

			// Scrollrect properties
			scrollrect.Initialize(this);
			// A downward pull is what OnScrollPullToRefresh listens for to load the next search
			// page.
			scrollrect.pullDirection = CustomScrollRect.PullDirection.Down;

			// Strings
			noResultsText.text = Registry.localization.GetText("Search_NoResultsFound");

            // Prefabs must be loaded here, before LoadUI runs from OnUIShow, because LoadUI
            // assigns one of them to _currentCellView.
            LoadPrefabs();
		}

        private void LoadPrefabs()
        {
            // Each call loads a cell prefab from the given resource path into its own field;
            // GetListItem later instantiates copies of it.
            searchUserCellView = Utils.LoadPrefabs<UISearchUserCellView>("Widgets/Search/UserSearchCell");
            searchGroupCellView = Utils.LoadPrefabs<UISearchGroupCellView>("Widgets/Search/GroupSearchCell");
            searchBlockCellView = Utils.LoadPrefabs<UISearchBlockCellView>("Widgets/Search/BlockSearchCell");
            searchFriendCellView = Utils.LoadPrefabs<UISearchFriendCellView>("Widgets/Search/FriendSearchCell");
            searchGroupInviteCellView = Utils.LoadPrefabs<UISearchGroupInviteCellView>("Widgets/Search/GroupInviteSearchCell");
        }

		/// <summary>
		/// Loads the user interface.
		/// </summary>
		private void LoadUI()
        {
            this.LoadPlaceHolderText();

            // Only these five modes are matched; if none applies, _currentCellView keeps whatever
            // prefab was chosen before.
            if (this.searchViewType == UISearchViewType.UserSearchView)
            {
                this._currentCellView = this.searchUserCellView;
            }
            else if (this.searchViewType == UISearchViewType.GroupSearchView)
            {
                this._currentCellView = this.searchGroupCellView;
            }
            else if (this.searchViewType == UISearchViewType.UserSearchFriendsView)
            {
                this._currentCellView = this.searchFriendCellView;
            }
            else if (this.searchViewType == UISearchViewType.UserSearchGroupInviteView)
            {
                this._currentCellView = this.searchGroupInviteCellView;
            }
            else if (this.searchViewType == UISearchViewType.UserSearchBlockView)
            {
                this._currentCellView = this.searchBlockCellView;
            }

            this.isCanceled = false;
            // The done button exists only in multi-selection mode, and it starts out enabled only
            // when the SDK reports a connection.
            this.doneButton.gameObject.SetActive(this.allowMultiSelection != 0);
            this.doneButton.interactable = FIZZSDKWrapper.IsConnected();

            // Rebuild / refresh scrollview
            this.scrollrect.RebuildContent();

            // Fetch Friends list.
            if (this.searchViewType == UISearchViewType.UserSearchView)
            {
                // In plain user search mode the friends list fills the view before the user has
                // typed anything.
                this.LoadFriendsAsResult();
            }

            // AutoFocus on InputField.
            inputField.ActivateInputField();
        }

        private void LoadFriendsAsResult()
        {
            // Friends arrive only as ids, so each model gets a UserId with a null UserProfile;
            // GetListItem and OnUserCellSelected fall back to UserId whenever the profile is null.
            this.searchedUsers.Clear();

            ELVONORelationshipList newList = FIZZSDKWrapper.GetRelationshipList(ELVONORelationshipListType.RelationshipListTypeFriends);
            foreach (string friendUserId in newList.Users)
            {
                this.searchedUsers.Add(new SearchedUserModel()
                {
                    UserProfile = null,
                    UserId = friendUserId
                });
            }
            this.scrollrect.RefreshContent();
        }

		/// <summary>
		/// Shows the loaded search results in the list, or the no results text when there are none.
		/// </summary>
		private void LoadSearchedResults()
		{
			if (this.searchViewType == UISearchViewType.GroupSearchView)
			{
				// The no-results text appears only when the list is empty and the request has no
				// further page. For example, an empty first page with IsNextPageAvailable true
				// keeps the text hidden. searchRequest must be set before this runs, which both
				// result handlers do first.
				this.noResultsText.gameObject.SetActive(this.searchedRooms.Count == 0 && !this.searchRequest.IsNextPageAvailable);
			}
			else
			{
				this.noResultsText.gameObject.SetActive(this.searchedUsers.Count == 0 && !this.searchRequest.IsNextPageAvailable);
			}
			// Load the results in scrollrect here.
			this.scrollrect.RefreshContent();
		}

		/// <summary>
		/// Loads the place hold text.
		/// </summary>
		private void LoadPlaceHolderText()
		{
			// The placeholder is optional on the input field, and it may not carry a Text
			// component, so both are checked before setting the localized string.
			if (this.inputField.placeholder != null)
			{
				Text placeholderText = this.inputField.placeholder.GetComponent<Text>();

				if (placeholderText != null)
				{
					placeholderText.text = Registry.localization.GetText("General_SearchPlaceholder");
				}
			}
		}
        #endregion

        #region Request Methods
        //--------------------------------------
        // Request Methods
        //--------------------------------------

        /// <summary>
        /// Fetchs the next search page.
        /// Automatically updates the list with new fetched entries.
        /// </summary>
        private void FetchNextSearchPage()
        {
            // The in-progress flag blocks OnScrollPullToRefresh from starting a second page
            // request. On success it is cleared by the search result event handler, and on error
            // it is cleared in the callback below.
            this._isSearchInProgress = true;
            this.spinner.ShowSpinner();

            // Results for the next page arrive through OnSearchUserResult or OnSearchRoomResult,
            // not through this callback, which only handles error and spinner state.
            FIZZSDKWrapper.SearchNextPage(this.searchRequest, (ELVONO.Requests.IFIZZSearchRequest request, ELVONOError error) =>
            {
                if (error != null)
                {
                    this._isSearchInProgress = false;
                }
                this.spinner.HideSpinner();
            });
        }
        #endregion

        #region Unity callbacks
        //--------------------------------------
        // Unity callbacks
        //--------------------------------------

		protected override void Awake()
		{
			base.Awake();

			// Do Initialization here.
			Initialize();
		}

		/// <summary>
		/// Which listeners are added depends on searchViewType, so Show must set the type before
		/// the view is enabled. The room action events are used only in invite mode, where they
		/// keep the member and pending request caches current.
		/// </summary>
		public override void OnUIEnable()
		{
			base.OnUIEnable();

			// Add listeners.
			if (this.searchViewType == UISearchViewType.GroupSearchView)
			{
				ELVONOEvents.OnSearchRoomResult += this.OnSearchRoomResult;
			}
			else
			{
				ELVONOEvents.OnSearchUserResult += this.OnSearchUserResult;
			}

			if (this.searchViewType == UISearchViewType.UserSearchGroupInviteView)
			{
                ELVONOEvents.OnJoinRoomAction += this.OnJoinRoomAction;
				ELVONOEvents.OnLeaveRoomAction += this.OnLeaveRoomAction;
				ELVONOEvents.OnRoomInviteAction += this.OnRoomInviteAction;
				ELVONOEvents.OnCancelRoomInviteAction += this.OnCancelRoomInviteAction;
				ELVONOEvents.OnUserRejectedInviteAction += this.OnUserRejectedInviteAction;
				ELVONOEvents.OnAdminRejectedRequestAction += this.OnAdminRejectedRequestAction;
				ELVONOEvents.OnPendingJoinRoomRequestsUpdated += this.OnPendingJoinRoomRequestsUpdated;
			}

			// Search runs when editing ends, not on every keystroke.
			this.inputField.onEndEdit.AddListener(this.OnSearchSubmit);
			this.backButton.onClick.AddListener(this.OnBackButtonPressed);
			this.doneButton.onClick.AddListener(this.OnDoneButtonPressed);

            ELVONOEvents.OnElvonoConnected += this.OnElvonoConnected;
            ELVONOEvents.OnElvonoDisconnected += this.OnElvonoDisconnected;
		}

		/// <summary>
		/// Removes exactly the listeners OnUIEnable added, using the same branches on
		/// searchViewType.
		/// </summary>
		public override void OnUIDisable()
		{
			base.OnUIDisable();

			// Remove Listeners.
			if (this.searchViewType == UISearchViewType.GroupSearchView)
			{
				ELVONOEvents.OnSearchRoomResult -= this.OnSearchRoomResult;
			}
			else
			{
				ELVONOEvents.OnSearchUserResult -= this.OnSearchUserResult;
			}

			if (this.searchViewType == UISearchViewType.UserSearchGroupInviteView)
			{
                ELVONOEvents.OnJoinRoomAction -= this.OnJoinRoomAction;
                ELVONOEvents.OnLeaveRoomAction -= this.OnLeaveRoomAction;
                ELVONOEvents.OnRoomInviteAction -= this.OnRoomInviteAction;
                ELVONOEvents.OnCancelRoomInviteAction -= this.OnCancelRoomInviteAction;
                ELVONOEvents.OnUserRejectedInviteAction -= this.OnUserRejectedInviteAction;
                ELVONOEvents.OnAdminRejectedRequestAction -= this.OnAdminRejectedRequestAction;
                ELVONOEvents.OnPendingJoinRoomRequestsUpdated -= this.OnPendingJoinRoomRequestsUpdated;
            }

            this.inputField.onEndEdit.RemoveListener(this.OnSearchSubmit);
			this.backButton.onClick.RemoveListener(this.OnBackButtonPressed);
			this.doneButton.onClick.RemoveListener(this.OnDoneButtonPressed);

           ELVONOEvents.OnElvonoConnected -= this.OnElvonoConnected;
           ELVONOEvents.OnElvonoDisconnected -= this.OnElvonoDisconnected;
		}

		public override void OnUIShow()
		{
			base.OnUIShow();

			// Add Scroll Pull Listeners.
			this.scrollrect.onPullToRefresh.AddListener(this.OnScrollPullToRefresh);

			// Reset the UI to fresh start.
			this.ResetUI();

			// Load the UI for the current search type.
			this.LoadUI();
		}

		public override void OnUIHide()
		{
			base.OnUIHide();

			this.scrollrect.onPullToRefresh.RemoveListener(this.OnScrollPullToRefresh);

			// The callback fires before ResetUI below, because ResetUI clears selectedResults that
			// InvokeSelectedResultsAction reads.
			if (!this.isCanceled)
			{
				this.InvokeSelectedResultsAction();
			}
			else
			{
				this.InvokeSearchCanceledAction();
			}

			// Reset the UI to fresh start after the animation.
			this.ResetUI();
			this.inputField.ResetText();
		}

        public override void OnUITransitionComplete()
        {
            base.OnUITransitionComplete();
        }
        #endregion

        #region UI Methods
        //--------------------------------------
        // UI Methods
        //--------------------------------------

        /// <summary>
        /// Resets the user interface local storage.
        /// </summary>
        private void ResetUI()
        {
            // Dropping the request means OnScrollPullToRefresh cannot page until a new search
            // assigns one. The member cache is cleared here, but the pending request list is kept
            // until the next search or update event replaces it.
            this.searchRequest = null;
            this.searchedRooms.Clear();
            this.searchedUsers.Clear();
            this.selectedResults.Clear();
            this.searchRoomMembersList = null;
            this.scrollrect.RebuildContent();

            this.noResultsText.gameObject.SetActive(false);

            this.spinner.HideSpinner();
        }

        /// <summary>
        /// Closes the user interface.
        /// </summary>
        private void CloseUI()
        {
            UITransitionSlideOut.Config transitionConfg = new UITransitionSlideOut.Config(0.25f, UITransitionSlide.SlideDirection.right);
            this.Hide(transitionConfg);
        }

        /// <summary>
        /// For each excluded id, only the first matching profile is removed, and the list passed in
        /// is changed in place.
        /// </summary>
        private void FilterUserSearchResults(ref List<ELVONOUserProfile> searchedUserList)
        {
            if (this.excludeList != null)
            {
                int excludeCount = this.excludeList.Count;
                for (int i = 0; i < excludeCount; i++)
                {
                    string excludeUserId = this.excludeList[i];
                    int index = searchedUserList.FindIndex(delegate (ELVONOUserProfile user)
                    {
                        return user.UserId.Equals(excludeUserId);
                    });

                    if (index >= 0)
                    {
                        searchedUserList.RemoveAt(index);
                    }
                }
            }
        }
        #endregion

        #region Button Handling
        //--------------------------------------
        // Button Methods
        //--------------------------------------

        /// <summary>
        /// Raises the search submit event.
        /// </summary>
        /// <param name="searchText">Search text.</param>
        private void OnSearchSubmit(string searchText)
        {
            // Trim the string before searching.
            searchText = searchText.Trim();
            // Whitespace-only input counts as empty, so the current results stay as they are.
            if (string.IsNullOrEmpty(searchText))
            {
                return;
            }

            // Reset the UI state + results arrays
            this.ResetUI();
            // Every mode except GroupSearchView searches users; the mode decides how results are
            // filtered and wrapped later in ProcessSearchedUsersResult.
            ELVONO.ELVONOEnum.ELVONOSearchType elvonoSearchType = ELVONOEnum.ELVONOSearchType.SearchTypeUser;
            if (this.searchViewType == UISearchViewType.GroupSearchView)
            {
                elvonoSearchType = ELVONOEnum.ELVONOSearchType.SearchTypeRoom;
            }

            this._isSearchInProgress = true;
            // The out parameter stores the new request at once, so pagination state exists even
            // before results arrive through the ELVONOEvents handlers.
            FIZZSDKWrapper.SearchRequest(searchText, elvonoSearchType, out this.searchRequest, (ELVONO.Requests.IFIZZSearchRequest request, ELVONOError error) =>
            {
                if (error != null)
                {
                    this._isSearchInProgress = false;
                }
            });
        }

        /// <summary>
        /// Raises the search list pull event.
        /// </summary>
        private void OnScrollPullToRefresh()
        {
            // Paging needs an existing request that reports another page and no request already in
            // flight, which keeps repeated pulls from stacking page fetches.
            if (this.searchRequest != null && this.searchRequest.IsNextPageAvailable && !this._isSearchInProgress)
            {
                this.FetchNextSearchPage();
            }
        }

        /// <summary>
        /// Raises the back button pressed event.
        /// </summary>
        private void OnBackButtonPressed()
        {
            // Don't allow going back to original state if child action is in process.
            if (this.isChildActionInProcess)
                return;
            // Set as close.
            this.isCanceled = true;

            // Reset List and some Variables.
            this.ResetUI();
         
            // Close view.
            this.CloseUI();
        }

        /// <summary>
        /// Raises the done button pressed event.
        /// </summary>
        private void OnDoneButtonPressed()
        {
            // When offline, an alert is shown if one is available and the view stays open.
            if (!FIZZSDKWrapper.IsConnected())
            {
                if (FIZZUISDK.Instance.AlertView != null)
                {
                    FIZZUISDK.Instance.AlertView.ShowNetworkUnavailablityPopup();
                }
                return;
            }

			// Just in case, if it does not exist, initialize it.
			if (this.selectedResults == null)
			{
				this.selectedResults = new Dictionary<string, string>();
			}
			// In single-selection mode the done button is hidden, so this only closes the view for
			// multi-selection; OnUIHide then reports the collected ids.
			if (allowMultiSelection != 0)
            {
                this.CloseUI();
            }
		}

		//Helper to invoke search action callback.
		private void OnUserCellSelected(int row)
		{
			// Rows outside searchedUsers are ignored, which covers a cell firing after the list
			// was cleared.
			if (row > -1 && row < this.searchedUsers.Count)
            {
                SearchedUserModel searchedUser = this.searchedUsers[row];
                // Search results carry a profile, while friend-list entries only carry UserId, so
                // the id is taken from whichever is present.
                string userId = searchedUser.UserProfile != null ? searchedUser.UserProfile.UserId : searchedUser.UserId;

                this.selectedResults = this.selectedResults ?? new Dictionary<string, string>();

                // Tapping a selected row again removes it, so each tap toggles the selection.
                if (this.selectedResults.ContainsKey(userId))
                {
                    this.selectedResults.Remove(userId);
                }
                else
                {
                    this.selectedResults.Add(userId, userId);
                }

                // allowed multi selection is decided from outside.
                if (allowMultiSelection != 0)
                {
                    // The limit is checked after the toggle. For example, with allowMultiSelection
                    // 2, a third selection disables the button, and deselecting one enables it
                    // again when connected.
                    this.doneButton.interactable = (this.selectedResults.Count <= allowMultiSelection) && FIZZSDKWrapper.IsConnected();
                }

                // If multi selection is 1 / 0 (false) we need callback instantly, close the view.
                if (allowMultiSelection == 0)
                {
                    // With single selection the view closes at once, and OnUIHide reports the one
                    // selected id.
                    this.CloseUI();
                }
            } 
		}

		//Helper to invoke search action callback.
		private void OnGroupCellSelected(int row)
		{
            if (row > -1 && row < this.searchedRooms.Count)
            {
                ELVONOSearchedRoom result = this.searchedRooms[row];

                this.selectedResults = this.selectedResults ?? new Dictionary<string, string>();

                // Selecting a room stores its id and closes the view right away, with no toggle or
                // multi-selection.
                this.selectedResults.Add(result.RoomId, result.RoomId);

                this.CloseUI();
            } 
		}
        #endregion

        #region Action Events
        //--------------------------------------
        // Action Events
        //--------------------------------------

        /// <summary>
        /// Raises the selected results action event.
        /// </summary>
        private void InvokeSelectedResultsAction()
		{
			if (this.onSearchCompleted != null)
			{
                // The list is built from the dictionary values, which are the selected ids
                // themselves.
                List<string> searchResults = this.selectedResults.Values.ToList<string>();
				this.onSearchCompleted.Invoke(searchResults);
			}
		}

		/// <summary>
		/// Raises the search canceled action event.
		/// </summary>
		private void InvokeSearchCanceledAction()
		{
			if (this.onSearchCanceled != null)
			{
				this.onSearchCanceled.Invoke();
			}
		}

		public void GetProcessedModel(int index, ref SearchedGroupInviteModel model)
		{
        
			// The index only gates the update; the user id comes from the model passed in, and the
			// status is worked out with the same member and pending request rules as
			// ProcessSearchedUsersResult.
			if (index >= 0 && index < this.searchedUsers.Count && this.searchViewType == UISearchViewType.UserSearchGroupInviteView)
			{
				if (this.searchRoomMembersList == null)
				{
					model.UserStatus = ELVONORoomUserStatus.RoomUserStatusNotFound;
				}
				else
				{
					string userId = model.UserProfile.UserId;
					int memberIndex = this.searchRoomMembersList.FindIndex(delegate (ELVONOUserInRoom user) {
						return user.ProfileId.Equals(userId);
					});

					// A pending join request is looked up only for users found in the member list;
					// any other user gets RoomUserStatusNotFound and keeps its previous
					// PendingRequest.
					if (memberIndex > -1)
					{
						model.UserStatus = this.searchRoomMembersList[memberIndex].UserStatus;
						model.PendingRequest = null;

						if (this.searchRoomPendingJoinRequests != null)
						{
							int requestIndex = this.searchRoomPendingJoinRequests.FindIndex(delegate (ELVONOPendingJoinRoomRequestInfo request) {
								return request.UserId.Equals(userId);
							});

							if (requestIndex > -1)
							{
								model.PendingRequest = this.searchRoomPendingJoinRequests[requestIndex];
							}
						}
					}
					else
					{
						model.UserStatus = ELVONORoomUserStatus.RoomUserStatusNotFound;
					}
				}
			}
		}
        #endregion

        #region Event Handler
        //--------------------------------------
        // Event Handler
        //--------------------------------------

        private void OnSearchRoomResult(ELVONO.Models.ELVONORoomSearchResult searchResult, IFIZZSearchRequest request)
		{
            // The request is stored even if the result is null, so paging follows the latest
            // request state.
            this.searchRequest = request;

            if (searchResult != null)
            {
                // The room list from the result is used directly as searchedRooms rather than
                // appended, so the view shows exactly this result's rooms.
                this.searchedRooms = searchResult.RoomSearchList;
                this.LoadSearchedResults();
                this._isSearchInProgress = false;
            }
		}

        private void ProcessSearchedUsersResult(ELVONOUserSearchResult searchResult)
        {
            // The list is rebuilt from this result alone, so a later page replaces what the view
            // showed rather than adding to it, unless the result itself accumulates entries.
            this.searchedUsers.Clear();

            if (searchResult != null)
            {
                // With a related room, the member list and pending join requests are refreshed
                // once per result before any invite models are built.
                if (!string.IsNullOrEmpty(this.searchRelatedRoomId))
                {
                    ELVONORoom newRoom = FIZZSDKWrapper.GetRoom(this.searchRelatedRoomId);
                    this.searchRoomMembersList = newRoom.MembersList;
                    this.searchRoomPendingJoinRequests = FIZZSDKWrapper.GetPendingJoinRoomRequestInfoList(this.searchRelatedRoomId);
                }

                int searchCount = searchResult.UserSearchList.Count;
                for (int i = 0; i < searchCount; i++)
                {
                    ELVONOUserProfile profile = searchResult.UserSearchList[i];
                    if (this.searchViewType == UISearchViewType.UserSearchView)
                    {
                        bool result = true;
                        // Only plain user search filters: non-privileged profiles are dropped when
                        // excludeAnonymousUsers is set, and ids in excludeList are dropped; the
                        // other modes keep every profile.
                        if (this.excludeAnonymousUsers && !profile.IsPrivileged)
                        {
                            result = false;
                        }
                        else if (this.excludeList != null && this.excludeList.Contains(profile.UserId))
                        {
                            result = false;
                        }

                        if (result)
                        {
                            // UserId is left null because the profile supplies the id.
                            this.searchedUsers.Add(new SearchedUserModel()
                            {
                                UserProfile = profile,
                                UserId = null
                            });
                        }
                    }
                    else if (this.searchViewType == UISearchViewType.UserSearchFriendsView)
                    {
                        SearchedFriendModel friendModel = new SearchedFriendModel();
                        friendModel.UserProfile = profile;

                        this.searchedUsers.Add(friendModel);
                    }
                    else if (this.searchViewType == UISearchViewType.UserSearchGroupInviteView)
                    {
                        SearchedGroupInviteModel groupModel = new SearchedGroupInviteModel();
                        groupModel.UserProfile = profile;
                        groupModel.RoomId = this.searchRelatedRoomId;

                        // We need search both lists.
                        if (this.searchRoomMembersList == null)
                        {
                            groupModel.UserStatus = ELVONORoomUserStatus.RoomUserStatusNotFound;
                        }
                        else
                        {
                            int memberIndex = this.searchRoomMembersList.FindIndex(delegate (ELVONOUserInRoom user) {
                                return user.ProfileId.Equals(profile.UserId);
                            });

                            if (memberIndex > -1)
                            {
                                groupModel.UserStatus = this.searchRoomMembersList[memberIndex].UserStatus;
                                groupModel.PendingRequest = null;

                                if (this.searchRoomPendingJoinRequests != null)
                                {
                                    int requestIndex = this.searchRoomPendingJoinRequests.FindIndex(delegate (ELVONOPendingJoinRoomRequestInfo request) {
                                        return request.UserId.Equals(profile.UserId);
                                    });

                                    if (requestIndex > -1)
                                    {
                                        groupModel.PendingRequest = this.searchRoomPendingJoinRequests[requestIndex];
                                    }
                                }
                            }
                            else
                            {
                                groupModel.UserStatus = ELVONORoomUserStatus.RoomUserStatusNotFound;
                            }
                        }
                        this.searchedUsers.Add(groupModel);
                    }
                    else if (this.searchViewType == UISearchViewType.UserSearchBlockView)
                    {
                        SearchedBlockModel blockModel = new SearchedBlockModel();
                        blockModel.UserProfile = profile;

                        searchedUsers.Add(blockModel);
                    }
                }
            }
        }

        private void OnSearchUserResult(ELVONOUserSearchResult searchResult, IFIZZSearchRequest request)
        {
            this.searchRequest = request;

            if (searchResult != null)
            {
                this.ProcessSearchedUsersResult(searchResult);

                this.LoadSearchedResults();
                this._isSearchInProgress = false;

                // Fetch next page in advance.
                if (searchRequest.IsNextPageAvailable && this.searchedUsers.Count < USER_SEARCH_NEXTPAGE_THRESHOLD)
                {
                    this.FetchNextSearchPage();
                }
            }
        }

        /// Callback for list refresh.
        public GameObject GetListItem(int index, int itemType, GameObject obj)
        {

            // The scroll view passes a recycled object when it has one; otherwise a new cell is
            // cloned from the prefab chosen for the current mode.
            if (obj == null)
            {
                obj = GameObject.Instantiate(this._currentCellView.gameObject) as GameObject;
            }

            // The item type is the searchViewType value from GetItemType, so 0 is user search, 2
            // friends, 3 group invite, 4 block, and the else branch handles 1, group search.
            if (itemType == 0)
            {
                // Only plain user cells show a selected state; the id is read from the profile, or
                // from UserId for friend-list entries with no profile.
                bool isSelectedResult = this.selectedResults == null ? false :
                    (this.searchedUsers[index].UserProfile == null ?
                    this.selectedResults.ContainsKey(this.searchedUsers[index].UserId) :
                    this.selectedResults.ContainsKey(this.searchedUsers[index].UserProfile.UserId));

                UISearchUserCellView cellview = obj.GetComponent<UISearchUserCellView>();
                cellview.SetData(this.searchedUsers[index], isSelectedResult);
                // The row number is what OnUserCellSelected uses to find the entry in
                // searchedUsers when the cell reports a tap.
                cellview.onSelected = this.OnUserCellSelected;
                cellview.rowNumber = index;

            }
            else if (itemType == 2)
            {
                SearchedFriendModel friendModel = this.searchedUsers[index] as SearchedFriendModel;
                UISearchFriendCellView cellview = obj.GetComponent<UISearchFriendCellView>();
                cellview.SetData(friendModel);
                cellview.rowNumber = index;
                cellview.parent = this;
            }
            else if (itemType == 3)
            {
                SearchedGroupInviteModel model = this.searchedUsers[index] as SearchedGroupInviteModel;
                UISearchGroupInviteCellView cellview = obj.GetComponent<UISearchGroupInviteCellView>();
                cellview.parent = this;
                cellview.rowNumber = index;
                cellview.SetData(model);
            }
            else if (itemType == 4)
            {
                SearchedBlockModel blockModel = this.searchedUsers[index] as SearchedBlockModel;
                UISearchBlockCellView cellview = obj.GetComponent<UISearchBlockCellView>();
                cellview.SetData(blockModel);
                cellview.rowNumber = index;
                cellview.parent = this;
            }
            else
            {
                UISearchGroupCellView cellview = obj.GetComponent<UISearchGroupCellView>();
                cellview.SetData(searchedRooms[index]);
                cellview.parent = this;
                cellview.rowNumber = index;
            }

            return obj;
        }

        /// <summary>
        /// Must match the list GetListItem indexes: rooms for group search, users for every other
        /// mode.
        /// </summary>
        public int GetItemCount()
        {
            int itemCount = 0;
            if (this.searchViewType == UISearchView.UISearchViewType.GroupSearchView)
            {
                itemCount = this.searchedRooms.Count;
            }
            else
            {
                itemCount = this.searchedUsers.Count;
            }

            return itemCount;
        }

        public int GetItemType(int index)
        {
            // Every row in a session shares one type, the integer value of the current mode, so
            // the enum order defines the item types GetListItem expects.
            return (int)this.searchViewType;
        }

		private void OnElvonoConnected()
		{
           // On reconnect the done button is re-enabled only if the current selection is within
           // the limit; in single-selection mode the button is hidden and left alone.
           if (allowMultiSelection != 0)
            {
                this.selectedResults = this.selectedResults ?? new Dictionary<string, string>();
                doneButton.interactable = (this.selectedResults.Count <= allowMultiSelection) && FIZZSDKWrapper.IsConnected();
            }
        }

		private void OnElvonoDisconnected()
		{
            // Disconnecting disables the button in every mode, even when it is hidden.
            doneButton.interactable = false;
        }

        /// <summary>
        /// Fired when user is left in room.
        /// </summary>
        /// <param name="action"></param>
        /// <param name="room"></param>
		private void OnLeaveRoomAction(IFIZZLeaveRoomAction action, ELVONORoom room)
		{
			Debug.Log("OnLeaveRoomAction");
			// Only events for the invite view's own room replace the member cache. These room
			// handlers update the cached list only, and nothing here refreshes the scroll view.
			if (this.searchViewType == UISearchViewType.UserSearchGroupInviteView && !string.IsNullOrEmpty(this.searchRelatedRoomId) && action.RoomId.Equals(this.searchRelatedRoomId))
			{
				this.searchRoomMembersList = room.MembersList;

				Debug.Log("OnLeaveRoomAction List: " + this.searchRoomMembersList.Count);
			}
		}

		/// <summary>
		/// Called when join room action is returned.
		/// </summary>
		/// <param name="action"></param>
		/// <param name="room"></param>
		private void OnJoinRoomAction(IFIZZJoinRoomAction action, ELVONORoom room)
		{
			// Same room filter as OnLeaveRoomAction: the action's room must be the invite view's
			// related room.
			if (this.searchViewType == UISearchViewType.UserSearchGroupInviteView && !string.IsNullOrEmpty(this.searchRelatedRoomId) && action.RoomId.Equals(this.searchRelatedRoomId))
			{
				this.searchRoomMembersList = room.MembersList;
			}
		}

		/// <summary>
		/// Fired when admin added users to room.
		/// </summary>
		/// <param name="action"></param>
		/// <param name="room"></param>
		private void OnRoomInviteAction(IFIZZRoomInviteAction action, ELVONORoom room)
		{
			// Replaces the cached members with the room's list after the invite, for the related
			// room only.
			if (this.searchViewType == UISearchViewType.UserSearchGroupInviteView && !string.IsNullOrEmpty(this.searchRelatedRoomId) && action.RoomId.Equals(this.searchRelatedRoomId))
			{
				this.searchRoomMembersList = room.MembersList;
			}
		}

		/// <summary>
		/// Fired when user is successfully canceled/kicked/rejected by their friend / admin respectively.
		/// </summary>
		/// <param name="action"></param>
		/// <param name="room"></param>
		private void OnCancelRoomInviteAction(IFIZZCancelRoomInviteAction action, ELVONORoom room)
		{
			// Replaces the cached members after a cancel, for the related room only.
			if (this.searchViewType == UISearchViewType.UserSearchGroupInviteView && !string.IsNullOrEmpty(this.searchRelatedRoomId) && action.RoomId.Equals(this.searchRelatedRoomId))
			{
				this.searchRoomMembersList = room.MembersList;
			}
		}

		/// <summary>
		/// Fired when invitation is rejected by user.
		/// </summary>
		/// <param name="action"></param>
		/// <param name="room"></param>
		private void OnUserRejectedInviteAction(IFIZZUserRejectedInviteAction action, ELVONORoom room)
		{
			// Replaces the cached members after a rejection, for the related room only.
			if (this.searchViewType == UISearchViewType.UserSearchGroupInviteView && !string.IsNullOrEmpty(this.searchRelatedRoomId) && action.RoomId.Equals(this.searchRelatedRoomId))
			{
				this.searchRoomMembersList = room.MembersList;
			}
		}

		/// <summary>
		/// Fired when join request is denied by admin.
		/// </summary>
		/// <param name="action"></param>
		/// <param name="room"></param>
		private void OnAdminRejectedRequestAction(IFIZZAdminRejectedRequestAction action, ELVONORoom room)
		{
			// Replaces the cached members after an admin rejection, for the related room only.
			if (this.searchViewType == UISearchViewType.UserSearchGroupInviteView && !string.IsNullOrEmpty(this.searchRelatedRoomId) && action.RoomId.Equals(this.searchRelatedRoomId))
			{
				this.searchRoomMembersList = room.MembersList;
			}
		}


		/// <summary>
		/// Fired when pending request event is called.
		/// </summary>
		/// <param name="list"></param>
		private void OnPendingJoinRoomRequestsUpdated(List<ELVONOPendingJoinRoomRequestInfo> list)
		{
			// Only in users selection page.
			if (this.searchViewType == UISearchViewType.UserSearchGroupInviteView && !string.IsNullOrEmpty(this.searchRelatedRoomId)
				&& list.Count > 0 && list[0].RoomId.Equals(this.searchRelatedRoomId))
			{
				// The room match is checked only against the first entry, and an empty list is
				// ignored; on a match both the member list and the pending requests are fetched
				// again from the SDK.
				ELVONORoom newRoom = FIZZSDKWrapper.GetRoom(this.searchRelatedRoomId);
				this.searchRoomMembersList = newRoom.MembersList;

				this.searchRoomPendingJoinRequests = FIZZSDKWrapper.GetPendingJoinRoomRequestInfoList(this.searchRelatedRoomId);
			}		
		}
        #endregion

        #region Definitions
        //--------------------------------------
        // Definitions
        //--------------------------------------
        [Serializable]
		public class SelectedSearchResultEvent : UnityEvent<List<string>> { }

		/// <summary>
		/// A parameterless UnityEvent, serializable so it can be wired in the inspector like
		/// SelectedSearchResultEvent.
		/// </summary>
		[Serializable]
		public class SearchCancelEvent : UnityEvent { }

		/// <summary>
		/// Type of search view (for user or group)
		/// </summary>
		public enum UISearchViewType
		{
			/// <summary>
			/// The order of these members matters: GetItemType casts the mode to int, and
			/// GetListItem maps 0, 2, 3 and 4 to user, friend, invite and block cells, with
			/// anything else treated as group cells.
			/// </summary>
			UserSearchView,
			GroupSearchView,
			UserSearchFriendsView,
			UserSearchGroupInviteView,
            UserSearchBlockView
		}
        #endregion
    }

    /// <summary>
    /// A row in searchedUsers: search results set UserProfile and leave UserId null, while
    /// friend-list entries set only UserId; readers use the profile's id when present.
    /// </summary>
    public class SearchedUserModel
    {
        public string UserId;
        public ELVONOUserProfile UserProfile;
    }
}
