/*
 * The page of one crew: its icon, title, description, language, tag, member count, level to join
 * and the member list, with the buttons that fit the local player. A member of the crew gets leave
 * (after a confirmation) and chat, its head also edit; anyone else gets join, which first checks
 * the level and, when the player already has a crew, asks to confirm the change. A crew opened
 * from the search results also gets a button back to the results. Reopening the page raises
 * UpdateMe so that the crew is fetched again.
 */
using Assets.Common;
using Assets.Entities;
using Assets.NGUIUtils;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// SetView must run before any button is pressed, because the join and leave handlers read fields
/// of _community without checking it for null.
/// </summary>
public class CommunityDetailView : MonoBehaviour
{
    /// <summary>
    /// Passed to Resources.Load, so a prefab of this name has to sit in a Resources folder; it is
    /// loaded at most once, the first time SetMembers needs a new row.
    /// </summary>
    private readonly string _memberPrefabName = "CommunityMember";

    [Header("Crew")]
    [SerializeField] private CommunityIconView _iconView;
    [SerializeField] private UILabel _title;
    [SerializeField] private UILabel _description;
    [SerializeField] private UILabel _tag;
    [SerializeField] private UISprite _languageFlag;
    [SerializeField] private UILabel _membersCount;
    [SerializeField] private UILabel _minLevel;
    [SerializeField] private UIGrid _membersGrid;

    [Header("Buttons")]
    [SerializeField] private UIButton _joinButton;
    [SerializeField] private UIButton _leaveButton;
    [SerializeField] private UIButton _editButton;
    [SerializeField] private UIButton _chatButton;
    [SerializeField] private UIButton _backToSearchButton;

    [Header("Windows")]
    [SerializeField] private CommunityLeaveConformationView _leaveConformationView;
    [SerializeField] private CommunityChangeConfirmWindow _changeConfirmWindow;
    [SerializeField] private CommunityNotEnoughLevelToJoinView _notEnoughLevelToJoinView;
    [SerializeField] private CommunityNowYouWaitView _nowYouWaitView;

    public CommunityExpellConformationView ExpellConformationView;

    public event Action OnLeaveConfirmedButtonClicked;
    public event Action OnEditButtonClicked;
    public event Action OnSwitchBackToSearchButtonClicked;
    public event Action<CommunityItem> OnJoinButtonClicked;
    public event Action<FriendableItem> OnVisitButtonClicked;
    public event Action<CommunityItem> OnAcceptCommunityChangeToAnotherClicked;
    public event Action OnChatOpened;
    /// <summary>
    /// Raised only from OnEnable, and only after SetView has stored a crew; SetView itself never
    /// raises it.
    /// </summary>
    public event Action<CommunityItem> UpdateMe;

    /// <summary>
    /// The crew last passed to SetView; null until then, which OnEnable and ShowNowYouWaitWindow
    /// check for.
    /// </summary>
    private CommunityItem _community;
    private GameObject _memberPrefab;
    /// <summary>
    /// Refilled from the grid's children on every SetMembers call, so it also holds rows hidden by
    /// an earlier call; Block goes over all of them.
    /// </summary>
    private readonly List<CommunityMemberView> _members = new List<CommunityMemberView>();

    #region MonoBehaviour overrides
    private void Awake()
    {
        // Clearing before adding leaves each button with exactly one handler from this view.
        _joinButton.onClick.Clear();
        _joinButton.onClick.Add(new EventDelegate(HandleOnJoinClicked));
        _leaveButton.onClick.Clear();
        _leaveButton.onClick.Add(new EventDelegate(HandleOnLeaveClicked));
        _editButton.onClick.Clear();
        _editButton.onClick.Add(new EventDelegate(HandleOnEditClicked));
        _chatButton.onClick.Clear();
        _chatButton.onClick.Add(new EventDelegate(HandleOnChatClicked));
        _backToSearchButton.onClick.Clear();
        _backToSearchButton.onClick.Add(new EventDelegate(HandleOnBackToSearchClicked));

        // Plain assignment replaces any handler the leave window already had, so only this view
        // reacts to its confirmation.
        _leaveConformationView.OnLeaveConfirmed = HandleOnLeaveConfirmed;
        // Removing before adding keeps a single subscription of this handler on the change window.
        _changeConfirmWindow.OnYesClicked -= HandleOnChangeConfirmed;
        _changeConfirmWindow.OnYesClicked += HandleOnChangeConfirmed;
    }

    private void OnEnable()
    {
        // Unity calls OnEnable each time the object becomes active; before SetView has run,
        // _community is null and nothing is raised.
        if (_community != null && UpdateMe != null)
        {
            UpdateMe(_community);
        }
    }
    #endregion MonoBehaviour overrides

    public void SetView(CommunityItem community, bool openedFromSearch)
    {
        _community = community;

        _iconView.SetIconView(community.Icon);
        _title.text = community.Title;
        _description.text = community.Description;
        _tag.text = community.CommunityTag;
        _languageFlag.spriteName = LanguageCustomSettings.TryToGetLangData(community.Language).FlagIconName;
        // A null member list counts as zero, so 12 members with MaxPlayersCount 30 shows "12/30"
        // and a null list shows "0/30".
        int membersCount = community.Members != null ? community.Members.Count : 0;
        _membersCount.text = string.Format("{0}/{1}", membersCount, community.MaxPlayersCount);
        _minLevel.text = community.MinLevelToJoin.ToString();

        // Join is shown for any crew that is not the player's; leave and chat only for the
        // player's own.
        bool isMine = IsMyCommunity(community);
        var playerData = Toolbox.Instance.PlayerObserverData.PlayerData;

        _joinButton.gameObject.SetActive(!isMine);
        _leaveButton.gameObject.SetActive(isMine);
        _chatButton.gameObject.SetActive(isMine);
        // The role comes from the player's data, not from the crew, so it only applies here
        // because isMine already means this is the player's crew.
        _editButton.gameObject.SetActive(isMine && playerData.CommunityRole == CommunityRole.HEADMASTER);
        _backToSearchButton.gameObject.SetActive(openedFromSearch);

        SetMembers(community, isMine);
    }

    public void ShowNowYouWaitWindow()
    {
        if (_community != null)
        {
            // Does nothing before SetView has stored a crew.
            _nowYouWaitView.Show(_community);
        }
    }

    public void Block(bool shouldBeBlocked)
    {
        // Only the buttons and the member rows are blocked; the confirmation windows are left
        // alone.
        _joinButton.EnableButton(!shouldBeBlocked);
        _leaveButton.EnableButton(!shouldBeBlocked);
        _editButton.EnableButton(!shouldBeBlocked);
        _chatButton.EnableButton(!shouldBeBlocked);
        _backToSearchButton.EnableButton(!shouldBeBlocked);

        foreach (var member in _members)
        {
            member.Block(shouldBeBlocked);
        }
    }

    private static bool IsMyCommunity(CommunityItem community)
    {
        var currentCommunity = Toolbox.Instance.PlayerObserverData.PlayerData.CurrentCommunity;
        // False when the player has no crew; ids are compared, so a separately fetched copy of the
        // same crew still counts as the player's.
        return currentCommunity != null && currentCommunity.Id == community.Id;
    }

    /// <summary>
    /// Rows are reused in order; missing ones are added from the member prefab and extra ones are
    /// hidden.
    /// </summary>
    private void SetMembers(CommunityItem community, bool isMine)
    {
        _members.Clear();
        // Passing true includes inactive children, so rows hidden earlier are found again and
        // reused in hierarchy order.
        _membersGrid.GetComponentsInChildren<CommunityMemberView>(true, _members);

        // A null member list is treated as empty, which hides every existing row.
        var members = community.Members ?? new List<FriendableItem>();
        for (int i = 0; i < members.Count; i++)
        {
            CommunityMemberView memberView;
            // With 3 existing rows and 5 members, rows 0 to 2 are reused and 2 new ones are added;
            // with 2 members, row 2 is hidden by the loop below.
            if (i < _members.Count)
            {
                memberView = _members[i];
            }
            else
            {
                if (_memberPrefab == null)
                {
                    _memberPrefab = Resources.Load<GameObject>(_memberPrefabName);
                }
                // AddChild instantiates the prefab under the grid so the new row is laid out with
                // the others.
                memberView = NGUITools.AddChild(_membersGrid.gameObject, _memberPrefab).GetComponent<CommunityMemberView>();
                _members.Add(memberView);
            }

            memberView.gameObject.SetActive(true);
            memberView.SetMember(i, members[i], isMine);
            // Removing first keeps one subscription on a reused row that was already wired on an
            // earlier call.
            memberView.OnVisitButtonClicked -= HandleOnMemberVisitClicked;
            memberView.OnVisitButtonClicked += HandleOnMemberVisitClicked;
        }

        for (int i = members.Count; i < _members.Count; i++)
        {
            _members[i].gameObject.SetActive(false);
        }

        // Asks the UIGrid to lay out its children again, since rows were added, shown or hidden.
        _membersGrid.repositionNow = true;
    }

    #region Handlers
    private void HandleOnJoinClicked()
    {
        var playerData = Toolbox.Instance.PlayerObserverData.PlayerData;

        // The level check comes first: a player at level 4 facing MinLevelToJoin 5 sees the level
        // window even if they already have a crew.
        if (playerData.Level < _community.MinLevelToJoin)
        {
            _notEnoughLevelToJoinView.Show(_community);
        }
        else if (playerData.CurrentCommunity != null)
        {
            // Join is hidden on the player's own crew, so a crew here is a different one; the
            // window's yes answer comes back through HandleOnChangeConfirmed.
            _changeConfirmWindow.Show(playerData.CurrentCommunity, _community);
        }
        else if (OnJoinButtonClicked != null)
        {
            OnJoinButtonClicked(_community);
        }
    }

    private void HandleOnChangeConfirmed(CommunityItem newCommunity)
    {
        if (OnAcceptCommunityChangeToAnotherClicked != null)
        {
            // Forwards the crew handed back by the change window rather than reading _community.
            OnAcceptCommunityChangeToAnotherClicked(newCommunity);
        }
    }

    private void HandleOnLeaveClicked()
    {
        // The confirmation returns through OnLeaveConfirmed, which Awake set to
        // HandleOnLeaveConfirmed.
        _leaveConformationView.Show(_community.Icon, _community.Title);
    }

    private void HandleOnLeaveConfirmed()
    {
        if (OnLeaveConfirmedButtonClicked != null)
        {
            OnLeaveConfirmedButtonClicked();
        }
    }

    private void HandleOnEditClicked()
    {
        if (OnEditButtonClicked != null)
        {
            OnEditButtonClicked();
        }
    }

    private void HandleOnChatClicked()
    {
        if (OnChatOpened != null)
        {
            OnChatOpened();
        }
    }

    private void HandleOnBackToSearchClicked()
    {
        if (OnSwitchBackToSearchButtonClicked != null)
        {
            OnSwitchBackToSearchButtonClicked();
        }
    }

    private void HandleOnMemberVisitClicked(CommunityMemberView memberView)
    {
        if (OnVisitButtonClicked != null)
        {
            // Forwards the member item the row holds, not the row itself.
            OnVisitButtonClicked(memberView.MemberItem);
        }
    }
    #endregion
}
