/*
 * Fills one row of the crew member list and runs its buttons. SetMember must be called to fill the
 * row: it rebuilds the avatar, stores MemberItem, and sets the position number, stripe color,
 * online or last-session text, rank, and whether the three-dots menu is offered. Tapping the row
 * background toggles a visit popup, and the static PopUppedMember lets only one row at a time keep
 * its toolbars open by closing the previous row's ones. The three-dots button opens a context
 * holding the expel button, which passes MemberItem to the confirmation window found in the parent
 * CommunityDetailView; the visit button raises OnVisitButtonClicked.
 */
using UnityEngine;

using System;
using Assets.Common;
using Assets.NGUIUtils;
using Assets.Entities;

public class CommunityMemberView : MonoBehaviour
{
    public Action<FriendableItem> OnExpellButtonClicked;

	[SerializeField]
	private GameObject _darkenBG;

    [SerializeField]
    private UILabel _numberInQueue;

    [SerializeField]
    private UILocalize _rank;

    [SerializeField]
    private GameObject _inEvent;
    [SerializeField]
    private GameObject _notInEvent;

    [SerializeField]
    private UILabel _helpedCount;

    [SerializeField]
    private UILabel _online;
    [SerializeField]
    private UILabel _notOnline;
    

    [SerializeField]
    private UIButton _triDotsButton;

    [SerializeField]
    private GameObject _visitHolder;
    [SerializeField]
    private UIButton _visitButton;

    [SerializeField]
    private UIWidget _avatarWidget;

    [SerializeField]
    private GameObject _contextParent;
    [SerializeField]
    private UIButton _expellButton;
    /// <summary>
    /// Cache for the expel confirmation window, filled on first use by _ExpellConfirmWind.
    /// </summary>
    private CommunityExpellConformationView _expellConfirmWindow;

    [Space]
    [SerializeField]
    private Color _darkenColor;
	[SerializeField]
	private Color _lightColor;

	/// <summary>
	/// Both flags mirror the active state of _visitHolder and _contextParent; every change to them
	/// is followed by the matching SetActive.
	/// </summary>
	private bool _visitPopUpEnabled;
    private bool _contextEnabled;

	public FriendableItem MemberItem { get; private set; }
	public event System.Action<CommunityMemberView> OnVisitButtonClicked;

    /// <summary>
    /// Shared by every row: the last row whose background was tapped for another player. A tap on a
    /// different row uses it to close that row's toolbars first.
    /// </summary>
    public static CommunityMemberView PopUppedMember;
    
    #region CommunityExpellConformationView
    /// <summary>
    /// Looks up the window on the parent CommunityDetailView the first time it is needed and caches
    /// it. A null result is logged and returned, and because the cache is still null the lookup
    /// runs again on the next access.
    /// </summary>
    private CommunityExpellConformationView _ExpellConfirmWind
    {
        get
        {
            if (_expellConfirmWindow == null)
            {
                _expellConfirmWindow = this.GetComponentInParent<CommunityDetailView>().ExpellConformationView;
                if (_expellConfirmWindow == null)
                {
                    SystemInformationController.Debug("Cannot find CommunityExpellConformationView in parent");
                }
            }

                return _expellConfirmWindow;
        }
    }
    #endregion CommunityExpellConformationView

    private FriendAvatarController _avatarController;

    /// <summary>
    /// memberIndex is zero-based. memberAndIInTheSameCommunity is one of the conditions for
    /// offering the three-dots menu.
    /// </summary>
    public void SetMember(int memberIndex, FriendableItem member, bool memberAndIInTheSameCommunity)
    {
        // Releases any avatar built by an earlier call, so the row does not hold two controllers
        // on the same widget when it is filled again.
        DestroyAvararController();

        // The avatar body uses the placeholder widget's depth, so it draws in that widget's place
        // in the panel.
        var avatarhadepth = _avatarWidget.depth;
        var settings = new FriendAvatarController.SettingsData(
            // mainBundle: 
            null,
            // prefabType: 
            FriendAvatarController.PrefabType.SimpleLine,
            // animationFrameRate: 
            8,
                // dynamicWidgetsBasePixelSize: 
            146,
            // bodyDepth: 
            avatarhadepth);
        
        this._avatarController = new FriendAvatarController(member, _avatarWidget.gameObject, settings);
        this._avatarController.Instantiate();
        // The needs-help mark is shown only for members whose NeedsHelp is set; the community icon
        // is always hidden in this list.
        this._avatarController.SetPartsVisibility(new FriendAvatarController.PartsVisibility(true, true, member.NeedsHelp, false));


        MemberItem = member;

        var myId = MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData;
        var isMe = member.Id.IsEqual(myId.AsFriendableItem().Id);

        // The menu needs all four conditions: the row is not the local player, the local player
        // has a crew, holds EntireControl, and shares the crew with this member. For example, an
        // EntireControl player looking at another crew's list gets no dots.
        bool enableTriDots = !isMe && (MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData.CurrentCommunity != null)
            && MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData.CommunityRole == CommunityRole.HEADMASTER && memberAndIInTheSameCommunity;

        // Shown one-based: index 0 displays "1".
        _numberInQueue.text = (memberIndex + 1).ToString();
        // Even indices use the dark color, so rows 0, 2, 4 are dark and rows 1, 3 are light, which
        // alternates stripes.
        SetBGColoring(memberIndex % 2 == 0);

        // Every fill resets the event markers to the not-in-event state.
        _inEvent.SetActive(false);
        _notInEvent.SetActive(true);

        string message = null;

        var now = TimeUtils.CalculateNowTime();
        // A gap below 300 counts as online. For example, now 1000 with LastActivity 800 gives 200
        // and the online label; LastActivity 650 gives 350 and the last-session text.
        bool online = (now - member.LastActivity) < 300;

        if (online) 
        {
            message = Localization.Get("Air_Temple_Community_Online");
        }
        else 
        {
            var beging = Localization.Get("Air_Temple_Community_Last_Session");

            // If the template is empty, message stays null and that null is what the not-online
            // label receives.
            if (string.IsNullOrEmpty(beging)) 
            {
                SystemInformationController.Debug("No localization data of last crew member");
            }
            else 
            {
                // The elapsed time since LastActivity is formatted and placed into the template's
                // placeholder.
                var lastSessionTimeStr = TimeUtils.FormatTime(now - member.LastActivity, TimeUtils.Division.Day, true);
                message = string.Format(beging, lastSessionTimeStr);
            }

            _notOnline.text = message;
        }


        _notOnline.gameObject.SetActive(!online);
        _online.gameObject.SetActive(online);

        _triDotsButton.gameObject.SetActive(enableTriDots);

        SetRank(member.CommunityRole);
    }

    /// <summary>
    /// Gives the button the same color in every state, so the stripe does not change on hover,
    /// press or disable.
    /// </summary>
    private void SetBGColoring(bool darken) {
        var sprite = _darkenBG.GetComponent<UISprite>();
        var btn = _darkenBG.GetComponent<UIButton>();

        var clr = darken ? _darkenColor : _lightColor;
        sprite.color = clr;

        btn.disabledColor = clr;
        btn.defaultColor = clr;
        btn.pressed = clr;
        btn.hover = clr;
    }

    /// <summary>
    /// Roles other than the three listed keep the headmaster key that the variable starts with.
    /// </summary>
    private void SetRank(CommunityRole role) {
        var key = "Air_Temple_Community_Member_Rank_Headmaster_Label";

        if (role == CommunityRole.HEADMASTER) 
        {
            key = "Air_Temple_Community_Member_Rank_Headmaster_Label";
        }
        else if (role == CommunityRole.MASTER) 
        {
            key = "Air_Temple_Community_Member_Rank_Master_Label";
        }
        else if (role == CommunityRole.REGULAR) 
        {
            key = "Air_Temple_Community_Member_Rank_Regular_Label";
        }

        _rank.SetKey(key);
    }
    
    #region on expell button clicked
    private void HandleExpellMemberButtonOnClicked()
    {
        // Closes the popup and context before the confirmation window opens over the list.
        HideAllToolbars();

        _ExpellConfirmWind.Show(MemberItem);
    }
    #endregion on expell button clicked

    #region MonoBehaviour overrides

    private void Awake()
    {
		// If the background has no UIButton, tapping the row does nothing.
		var button = _darkenBG.GetComponent<UIButton>();
		if (button != null)
		{
			// Clear drops any handlers set on the button in the scene, so a tap calls only this
			// row's handler.
			button.onClick.Clear();
			button.onClick.Add(new EventDelegate(HandleOnCommonButtonClicked));
		}

        _visitButton.onClick.Clear();
        _visitButton.onClick.Add(new EventDelegate(HandleOnVisitButtonClicked));

        _triDotsButton.onClick.Clear();
        _triDotsButton.onClick.Add(new EventDelegate(HandleOnTriDotsClicked));

        _expellButton.onClick.Clear();
        _expellButton.onClick.Add(new EventDelegate(HandleExpellMemberButtonOnClicked));
    }

    /// <summary>
    /// The avatar is torn down whenever the row is disabled; SetMember must run again to rebuild
    /// it.
    /// </summary>
    private void OnDisable()
    {
        DestroyAvararController();
    }
    #endregion MonoBehaviour overrides

    private void DestroyAvararController()
    {
        if (_avatarController != null)
        {
            _avatarController.Destroy();
        }
    }

    private void HandleOnCommonButtonClicked()
    {
        bool thereIsActive = PopUppedMember != null;
        bool thereIsOtherActiveView = thereIsActive && PopUppedMember != this;

        if (thereIsOtherActiveView) {
            PopUppedMember.HideAllToolbars();
        }

        var myId = MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData;
        // Compares Id.Value with the player data's Id; on a match the row only closes its toolbars
        // and clears PopUppedMember.
        bool isMe = MemberItem.Id.Value.Equals(myId.Id);

        if (isMe)
        {
            HideAllToolbars();
            PopUppedMember = null;
        }
        else
        {
            // A second tap on the same row closes the popup, but PopUppedMember still points to
            // this row.
            _visitPopUpEnabled = !_visitPopUpEnabled;
            _visitHolder.SetActive(_visitPopUpEnabled);

            PopUppedMember = this;
        }
    }

    private void HandleOnVisitButtonClicked()
    {
        HideAllToolbars();

        if (OnVisitButtonClicked != null)
        {
            OnVisitButtonClicked(this);
        }
    }

    private void HandleOnTriDotsClicked()
    {
        // Opening the context always closes the visit popup, so the two never show together on
        // this row.
        HidePopUp();

        _contextEnabled = !_contextEnabled;
        _contextParent.SetActive(_contextEnabled);
    }

    public void HideAllToolbars()
    {
        HidePopUp();
        HideContext();
    }

    private void HidePopUp()
    {
        _visitPopUpEnabled = false;
        _visitHolder.SetActive(_visitPopUpEnabled);
    }

    private void HideContext()
    {
        _contextEnabled = false;
        _contextParent.SetActive(_contextEnabled);
    }

    /// <summary>
    /// Turns off the background collider and the visit and three-dots buttons; the expel button is
    /// left as it is.
    /// </summary>
    public void Block(bool shouldBeBlocked)
    {
        var collider = _darkenBG.GetComponent<Collider2D>();
        if (collider != null)
        {
            collider.enabled = !shouldBeBlocked;
        }

        _visitButton.EnableButton(!shouldBeBlocked);
        _triDotsButton.EnableButton(!shouldBeBlocked);
    }
}
