/*
 * Draws one mailbox letter row and raises events for its buttons. SetEntireView must be called
 * with a letter first. It fills the localized title and description, the new badge, background
 * color and date. It then picks the controls by letter subtype: a friend gift shows the sender
 * avatar and a collect area with one reward, a land request shows a community icon and an OK
 * button, and an info letter shows an info sprite and a more-info button. Button clicks are bound
 * in Awake and forwarded with this view as the argument.
 */
using System;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class MailboxLetterDialogView : MonoBehaviour
{
    public event Action<MailboxLetterDialogView> OnOkButtonClicked;
    public event Action<MailboxLetterDialogView> OnCollectButtonClicked;
    public event Action<MailboxLetterDialogView> OnMoreInfoButtonClicked;
	
    /// <summary>
    /// The three background colors are chosen by the letter's coloration in SetBGColor.
    /// </summary>
    [SerializeField] private Color _posotiveColor;
    [SerializeField] private Color _neutralColor;
    [SerializeField] private Color _negativeColor;
    
    [SerializeField] private CommunityIconView _communityIconView;
    [SerializeField] private UISprite _helpedPlaceIcon;

    [SerializeField] private UIWidget _friendAvatarHolder;

    [SerializeField] private GameObject _infoMessageSprite;
    [SerializeField] private UILabel _date;
    [SerializeField] private UILabel _title;
    [SerializeField] private UILabel _description;
    [SerializeField] private GameObject _newBage;
    [SerializeField] private UISprite _bgSprite;
    
    [SerializeField] private GameObject _collectStuff;
    [SerializeField] private UILabel _collectAmount;
    [SerializeField] private UISprite _collectSprite;
    
    [SerializeField] private UIButton _collectButton;
    [SerializeField] private UIButton _okButton;
    [SerializeField] private UIButton _moreInfoButton;


    private FriendAvatarController _friendAvatarController;
    /// <summary>
    /// Set by SetEntireView. Until then the click handlers raise nothing.
    /// </summary>
    public MailboxLetter Letter { get; private set; }

    public void SetEntireView(MailboxLetter letter)
    {
        Letter = letter;
        SetTitleAndDescription(letter);
        
        _newBage.SetActive(! letter.IsRewiewed);
        SetBGColor(letter);
        SetDateView(letter);

        // Every optional part starts hidden, and only the subtype's case turns its parts on. A
        // Message letter therefore shows none of them.
        bool needOkButton = false;
        bool needCollectButton = false;
        bool needMoreInfoButton = false;
        bool needCommunityIcon = false;
        bool needInfoMessageSprite = false;
        bool needFriendView = false;
        
        switch (letter.Subtype)
        {
            case LetterSubtype.FriendGift:
                needCollectButton = true;
                needFriendView = true;
                SetPlayerAvatarView(Letter.Sender);
                if (letter.Reward != null && letter.Reward.Count > 0)
                {
                    // Only one reward is shown. The first special-item reward wins, otherwise the
                    // first reward. For example, with rewards coins then a special item, the
                    // special item is shown.
                    Requirement chosenReward = null;
                    foreach (var reward in letter.Reward)
                    {
                        if (reward.ResourceType?.GenesisType == ResourceSubtypes.SPECIAL_ITEM_RESOURCE)
                        {
                            chosenReward = reward;
                            break;
                        }
                    }

                    var secondChosenRewardRule = chosenReward == null ? letter.Reward[0] : chosenReward;
                    
                    
                    _collectAmount.text = secondChosenRewardRule.Count.ToString();
                    _collectSprite.SetSprite(secondChosenRewardRule.GetPrefabForUIName());    
                }
                else
                {
                    SystemInformationController.Debug("no reward in letter");
                }
                break;
            case LetterSubtype.LandRequest:
                needCommunityIcon = true;
                needOkButton = true;
                // Assumes a land request letter carries a community icon, since the constructor
                // leaves it null otherwise.
                _communityIconView.SetIconView(letter.CommunityIcon);
                break;
            case LetterSubtype.Info:
                needInfoMessageSprite = true;
                needMoreInfoButton = true;
                break;
             case LetterSubtype.Message:
            break;
        }

        // Visibility is applied after the switch, so a reused row hides parts left on by a
        // previous letter.
        _collectStuff.SetActive(needCollectButton);
        _okButton.gameObject.SetActive(needOkButton);
        _moreInfoButton.gameObject.SetActive(needMoreInfoButton);
        _communityIconView.gameObject.SetActive(needCommunityIcon);
        _helpedPlaceIcon.gameObject.SetActive(needFriendView);
        _friendAvatarHolder.gameObject.SetActive(needFriendView);
        _infoMessageSprite.SetActive(needInfoMessageSprite);
    }

    private void SetTitleAndDescription(MailboxLetter letter)
    {
        // Title and Description are localization keys. Extra data, when present, fills their
        // format placeholders: a text "{0} sent {1}" with data ["A","B"] becomes "A sent B".
        var title = Localization.Get(letter.Title);
        var description = Localization.Get(letter.Description);
        if (letter.AdditionalTitleData.Count > 0)
        {
            title = string.Format(title, letter.AdditionalTitleData.ToArray());
        }
        if (letter.AdditionalDescriptionData.Count > 0)
        {
            description = string.Format(description, letter.AdditionalDescriptionData.ToArray());
        }
        
        _title.text = title;
        _description.text = description;
    }

    private void SetBGColor(MailboxLetter letter)
    {
        Color color;
        switch (letter.Coloration)
        {
            case LetterColoration.Positive:
                color = _posotiveColor;
                break;
            case LetterColoration.Neutral:
                color = _neutralColor;
                break;
            case LetterColoration.Negative:
                color = _negativeColor;
                break;
            // Any unlisted coloration falls back to the neutral color.
            default:
                color = _neutralColor;
                break;
        }

        _bgSprite.color = color;
    }

    private void SetDateView(MailboxLetter letter)
    {
        // Date counts seconds from the Unix epoch. For example, 86400 gives 2 January 1970. The
        // shown text follows the current culture's short date format.
        var ticks = new DateTime(1970, 1, 1, 0, 0, 0, 0).AddSeconds(letter.Date);
        _date.text = ticks.ToShortDateString();
    }

    private void SetPlayerAvatarView(FriendableItem friend)
    {
        // Any avatar controller already held is destroyed before a new one is built.
        if (_friendAvatarController != null)
        {
            _friendAvatarController.Destroy();
            _friendAvatarController = null;
        }

        if (friend == null)
        {
            SystemInformationController.Debug("Trying to set NULL FriendableItem at MailboxLetterDialogView");
            return;
        }
        // The avatar goes under the holder widget, and the holder's depth is used as the minimum
        // sorting so it draws in order with the row.
        var avatarController = new FriendAvatarController(friend, _friendAvatarHolder.gameObject,
            new FriendAvatarController.SettingsData(null, FriendAvatarController.PrefabType.SimpleLine, friend.Name.Length, 
            minimalSorting: _friendAvatarHolder.depth));
        avatarController.Instantiate();
        avatarController.SetPartsVisibility(new FriendAvatarController.PartsVisibility(false, true, false, false));
    }

    private void Awake()
    {
        // The lists are cleared first, so each button calls exactly one handler even if the prefab
        // already had bindings.
        _moreInfoButton.onClick.Clear();
        _moreInfoButton.onClick.Add(new EventDelegate(HandleOnMoreInfoButtonClicked));
        _okButton.onClick.Clear();
        _okButton.onClick.Add(new EventDelegate(HandleOnOkButtonClicked));
        _collectButton.onClick.Clear();
        _collectButton.onClick.Add(new EventDelegate(HandleOnCollectButtonClicked));
    }

    /// <summary>
    /// Clicks before SetEntireView, or with no subscribers, do nothing.
    /// </summary>
    private void HandleOnOkButtonClicked()
    {
        if (Letter != null && OnOkButtonClicked != null)
        {
            OnOkButtonClicked(this);
        }
    }

    private void HandleOnCollectButtonClicked()
    {
        if (Letter != null && OnCollectButtonClicked != null)
        {
            OnCollectButtonClicked(this);
        }
    }

    private void HandleOnMoreInfoButtonClicked()
    {
        if (Letter != null && OnMoreInfoButtonClicked != null)
        {
            OnMoreInfoButtonClicked(this);
        }
    }

    /// <summary>
    /// World position of the collect area, for example as a target for reward effects.
    /// </summary>
    public Vector3 GetDropPosition()
    {
        return _collectStuff.transform.position;
    }
}
