/*
 * Shows an inbox message about an invitation or a join request: a title text, the other player's
 * avatar or the crew icon, and accept and refuse buttons for the two types that need an answer.
 * SetView stores the message in MessageItem and sets the widgets by type. Button clicks raise
 * OnAcceptClicked or OnRefuseClicked with that stored message, so SetView must run before the
 * buttons report anything but null. The avatar is rebuilt for each message and torn down when the
 * object is disabled.
 */
using Assets.Entities;
using System;
using UnityEngine;

using Assets.NGUIUtils;

public class CommunityMessageRequestStateView : MonoBehaviour
{
    [SerializeField]
    private UILabel _mainTitle;

    [SerializeField]
    private UIButton _accept;
    [SerializeField]
    private UIButton _refuse;

    [SerializeField]
    private UIWidget _avatarParent;

    [SerializeField]
    private CommunityIconView _icon;

    public event Action<CommunityMessageItem> OnAcceptClicked;
    public event Action<CommunityMessageItem> OnRefuseClicked;

    public CommunityMessageItem MessageItem { get; private set; }

    /// <summary>
    /// The first, second and fourth templates take the player's name as {0}; the were-invited
    /// template takes the crew title.
    /// </summary>
    private readonly string _weInvitedPlayerKey = "Community_Inbox_you_invited";
    private readonly string _playerWantsToJoinKey = "Community_Inbox_player_applied";
    private readonly string _playerYouWasInvitedKey = "Community_Inbox_were_invited";
    private readonly string _playerDeclidenYourInvitationKey = "Community_Inbox_offer_declined"; 

    private FriendAvatarController _avatarController;

    #region MonoBehaviour
    private void Awake()
    {
        _accept.onClick.Clear();
        _accept.onClick.Add(new EventDelegate(HandleOnAcceptClicked));

        _refuse.onClick.Clear();
        _refuse.onClick.Add(new EventDelegate(HandleOnRefuseClicked));
    }
    #endregion MonoBehaviour

    /// <summary>
    /// Only the four types below change the widgets; any other type updates MessageItem and leaves
    /// the widgets as the previous call set them.
    /// </summary>
    public void SetView(CommunityMessageItem message)
    {
        MessageItem = message;

        // An invitation the local crew sent is shown for information only, with the player's
        // avatar and no buttons.
        if (message.MessageType == CommunityMessageType.WE_INVITED_PLAYER)
        {
            _icon.gameObject.SetActive(false);
            _accept.gameObject.SetActive(false);
            _refuse.gameObject.SetActive(false);

            var lozKey = _weInvitedPlayerKey;
            string messageText = Localization.Get(lozKey);
            if (!string.IsNullOrEmpty(messageText))
            {
                messageText = string.Format(messageText, message.Player.Name);
            }
            _mainTitle.text = messageText;
            SetAvatarController(message.Player);
        }
        else if (message.MessageType == CommunityMessageType.PLAYER_REFUSE_INVITE)
        {
            _icon.gameObject.SetActive(false);
            _accept.gameObject.SetActive(false);
            _refuse.gameObject.SetActive(false);

            var lozKey = _playerDeclidenYourInvitationKey;
            string messageText = Localization.Get(lozKey);
            if (!string.IsNullOrEmpty(messageText))
            {
                messageText = string.Format(messageText, message.Player.Name);
            }
            _mainTitle.text = messageText;
            SetAvatarController(message.Player);
        }
        else if (message.MessageType == CommunityMessageType.PLAYER_JOIN_REQUEST)
        {
            _icon.gameObject.SetActive(false);
            _accept.gameObject.SetActive(true);
            _refuse.gameObject.SetActive(true);

            var lozKey = _playerWantsToJoinKey;
            string messageText = Localization.Get(lozKey);
            if (!string.IsNullOrEmpty(messageText))
            {
                messageText = string.Format(messageText, message.Player.Name);
            }
            _mainTitle.text = messageText;
            SetAvatarController(message.Player);
        }
        else if (message.MessageType == CommunityMessageType.WE_HAVE_BEEN_INVITED)
        {
            // An invitation to another crew shows that crew's icon instead of an avatar, and any
            // avatar from an earlier message is destroyed.
            _icon.gameObject.SetActive(true);
            _icon.SetIconView(message.Community.Icon);
            _accept.gameObject.SetActive(true);
            _refuse.gameObject.SetActive(true);

            var lozKey = _playerYouWasInvitedKey;
            string messageText = Localization.Get(lozKey);
            if (!string.IsNullOrEmpty(messageText))
            {
                messageText = string.Format(messageText, message.Community.Title);
            }
            _mainTitle.text = messageText;
            DestroyAvatarController();
        }
    }

    #region MonoBehaviour overrides
    private void OnDisable()
    {
        DestroyAvatarController();
    }
    #endregion MonoBehaviour overrides

    /// <summary>
    /// Builds a smaller avatar than the member list does (frame rate 10 and base size 100, against
    /// 8 and 146) with every part visible, including box and pet.
    /// </summary>
    private void SetAvatarController(FriendableItem player)
    {
        // Releases the previous avatar first, so messages shown one after another do not stack
        // avatars on _avatarParent.
        DestroyAvatarController();

        var avatarhadepth = _avatarParent.depth;
        var settings = new FriendAvatarController.SettingsData(
            // mainBundle: 
            null,
            // prefabType: 
            FriendAvatarController.PrefabType.SimpleLine,
            // animationFrameRate: 
            10,
            // dynamicWidgetsBasePixelSize: 
            100,
            // bodyDepth: 
            avatarhadepth);

        _avatarController = new FriendAvatarController(player, _avatarParent.gameObject, settings);
        _avatarController.Instantiate();
        _avatarController.SetPartsVisibility(new FriendAvatarController.PartsVisibility(true, true, true, true));
    }

    private void DestroyAvatarController()
    {
        if (_avatarController != null)
        {
            _avatarController.Destroy();
        }
    }

    private void HandleOnAcceptClicked()
    {
        // Sends the stored MessageItem, so the listener learns which message was answered without
        // keeping its own reference.
        if (OnAcceptClicked != null)
        {
            OnAcceptClicked(MessageItem);
        }
    }

    private void HandleOnRefuseClicked()
    {
        if (OnRefuseClicked != null)
        {
            OnRefuseClicked(MessageItem);
        }
    }

    /// <summary>
    /// Only the two answer buttons are affected; the icon and avatar have no input.
    /// </summary>
    public void Block(bool shouldBeBlocked)
    {
        _accept.EnableButton(!shouldBeBlocked);
        _refuse.EnableButton(!shouldBeBlocked);
    }
}
