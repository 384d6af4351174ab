/*
 * Turns an informational inbox message into text. When the message carries a crew, the header
 * shows that crew's icon and title; the main line comes from a localization key chosen by
 * MessageType. Each case fetches the template and fills its placeholders with the player's name,
 * the crew title or both only when the template is non-empty; an empty template is shown
 * unchanged. A type with no case here leaves _mainMessage with whatever text it already had.
 */
using Assets.Entities;
using UnityEngine;

public class CommunityMessageInfoStateView : MonoBehaviour
{
    [SerializeField]
    private CommunityIconView _icon;
    [SerializeField]
    private UILabel _communityTitle;
    [SerializeField]
    private UILabel _mainMessage;

    /// <summary>
    /// Keys for messages about another player; the templates get the player's name as {0}, and the
    /// expelled one also gets the crew title as {1}.
    /// </summary>
    private readonly string _playerLeavedKey = "Community_Inbox_left_crew";
    private readonly string _playerHasBeenExpelledKey = "Community_Inbox_player_was_expelled";
    private readonly string _playerJoinedOurCrewKey = "Community_Join_player_joined_our_crew";

    /// <summary>
    /// Keys for the local player's own membership changes; each template is filled with the crew
    /// title.
    /// </summary>
    private readonly string _weJoinedCrewKey = "Community_Inbox_you_join_crew";
    private readonly string _weLeftCrewKey = "Community_Inbox_you_left_crew";
    private readonly string _weWereExpelledCrewKey = "Community_Inbox_you_were_expelled";
    private readonly string _weDeclinedInvitationToJoinTheirCrewKey = "Community_Inbox_you_declined";
    private readonly string _youAppliedToJoinTheirCrewKey = "Community_Inbox_you_applied";
    private readonly string _yourRequestToJoinTheirCrewDeniedKey = "Community_Inbox_request_denied";


    /// <summary>
    /// Keys for crew setting changes; only the title change is formatted, and the others are shown
    /// as plain text.
    /// </summary>
    private readonly string _communityChangedDescriptionKey = "Community_Inbox_change_description";
    private readonly string _communityChangedIconKey = "Community_Inbox_change_emblem";
    private readonly string _communityChangedMinLevelKey = "Community_Inbox_change_level";
    private readonly string _communityChangedTitleKey = "Community_Inbox_change_name";
    private readonly string _communityChangedTypeKey = "Community_Inbox_change_type";

    /// <summary>
    /// Master change keys: YouNowMaster takes the crew title and NewMaster takes the new master's
    /// name.
    /// </summary>
    private readonly string _communityYouNowMasterKey = "Community_Inbox_you_master";
    private readonly string _communityNewMasterKey = "Community_Inbox_player_master";

    public void SetView(CommunityMessageItem message)
    {
        // Without a crew the icon and title are not touched, so they keep the values from an
        // earlier call.
        if (message.Community != null)
        {
            _icon.SetIconView(message.Community.Icon);
            _communityTitle.text = message.Community.Title;
        }

        switch (message.MessageType)
        {
            case CommunityMessageType.PLAYER_HAS_LEAVED_US:
                {
                    var lozKey = _playerLeavedKey;
                    string messageText = Localization.Get(lozKey);
                    if (!string.IsNullOrEmpty(messageText))
                    {
                        // string.Format fills {0} with the name; for example a template "{0} left"
                        // and the name "PlayerOne" give "PlayerOne left".
                        messageText = string.Format(messageText, message.Player.Name);
                    }
                    _mainMessage.text = messageText;
                }
                break;

            case CommunityMessageType.PLAYER_HAS_BEEN_EXPELLED:
                {
                    var lozKey = _playerHasBeenExpelledKey;
                    string messageText = Localization.Get(lozKey);
                    // Two arguments go in: {0} the player name and {1} the crew title. Without a
                    // crew a debug line is logged and the raw template is shown.
                    if (!string.IsNullOrEmpty(messageText))
                    {
                        if (message.Community != null)
                        {
                            messageText = string.Format(messageText, message.Player.Name, message.Community.Title);
                        }
                        else
                        {
                            SystemInformationController.Debug("No communityItem in message");
                        }
                    }
                    _mainMessage.text = messageText;
                }
                break;

            case CommunityMessageType.PLAYER_HAS_BEEN_JOINED:
                {
                    var lozKey = _playerJoinedOurCrewKey;
                    string messageText = Localization.Get(lozKey);
                    if (!string.IsNullOrEmpty(messageText))
                    {
                        // A missing player is logged as an error and the unformatted template is
                        // shown instead.
                        if (message.Player == null)
                        {
                            SystemInformationController.Error(Message.MessageModule.AIR_TEMPLE, "message.Player is NULL");
                        }
                        else
                            messageText = string.Format(messageText, message.Player.Name);
                    }
                    _mainMessage.text = messageText;
                }
                break;

            case CommunityMessageType.WE_HAS_BEEN_JOINED:
                {
                    var lozKey = _weJoinedCrewKey;
                    string messageText = Localization.Get(lozKey);
                    if (!string.IsNullOrEmpty(messageText))
                    {
                        // Without a crew a debug line is logged and the raw template is shown,
                        // placeholder included.
                        if (message.Community != null)
                        {
                            messageText = string.Format(messageText, message.Community.Title);
                        }
                        else
                        {
                            SystemInformationController.Debug("No communityItem in message");
                        }
                    }
                    _mainMessage.text = messageText;
                }
                break;

            case CommunityMessageType.WE_HAS_BEEN_LEAVED:
                {
                    var lozKey = _weLeftCrewKey;
                    string messageText = Localization.Get(lozKey);
                    if (!string.IsNullOrEmpty(messageText))
                    {
                        // Same fallback as for joining: no crew means a debug line and the raw
                        // template.
                        if (message.Community != null)
                        {
                            messageText = string.Format(messageText, message.Community.Title);
                        }
                        else
                        {
                            SystemInformationController.Debug("No communityItem in message");
                        }
                    }
                    _mainMessage.text = messageText;
                }
                break;

            case CommunityMessageType.WE_HAVE_BEEN_EXPELLED:
                {
                    var lozKey = _weWereExpelledCrewKey;
                    string messageText = Localization.Get(lozKey);
                    if (!string.IsNullOrEmpty(messageText))
                    {
                        // The crew title is read from message.Community directly, with no null
                        // branch in this case.
                        messageText = string.Format(messageText, message.Community.Title);
                    }
                    _mainMessage.text = messageText;
                }
                break;

            case CommunityMessageType.WE_REFUSE_INVITE:
                {
                    var lozKey = _weDeclinedInvitationToJoinTheirCrewKey;
                    string messageText = Localization.Get(lozKey);
                    if (!string.IsNullOrEmpty(messageText))
                    {
                        // The template gets the title of the crew whose invitation was declined as
                        // {0}.
                        messageText = string.Format(messageText, message.Community.Title);
                    }
                    _mainMessage.text = messageText;
                }
                break;

            case CommunityMessageType.WE_JOIN_REQUEST:
                {
                    var lozKey = _youAppliedToJoinTheirCrewKey;
                    string messageText = Localization.Get(lozKey);
                    if (!string.IsNullOrEmpty(messageText))
                    {
                        // The template gets the title of the crew applied to as {0}.
                        messageText = string.Format(messageText, message.Community.Title);
                    }
                    _mainMessage.text = messageText;
                }
                break;

            case CommunityMessageType.JOIN_REQUEST_REFUSED:
                {
                    var lozKey = _yourRequestToJoinTheirCrewDeniedKey;
                    string messageText = Localization.Get(lozKey);
                    if (!string.IsNullOrEmpty(messageText))
                    {
                        // The template gets the title of the crew that denied the request as {0}.
                        messageText = string.Format(messageText, message.Community.Title);
                    }
                    _mainMessage.text = messageText;
                }
                break;

            case CommunityMessageType.COMMUNITY_CHANGE_DESCRIPTION:
            {
                    var lozKey = _communityChangedDescriptionKey;
                    // Shown as the bare template; no crew data is placed into this text.
                    string messageText = Localization.Get(lozKey);
                    _mainMessage.text = messageText;
                }
                break;

            case CommunityMessageType.COMMUNITY_CHANGE_ICON:
                {
                    var lozKey = _communityChangedIconKey;
                    // Shown as the bare template; the new emblem appears only through the header
                    // icon set above.
                    string messageText = Localization.Get(lozKey);
                    _mainMessage.text = messageText;
                }
                break;

            case CommunityMessageType.COMMUNITY_CHANGE_MIN_LEVEL:
                {
                    var lozKey = _communityChangedMinLevelKey;
                    // Shown as the bare template; no level value is placed into the text.
                    string messageText = Localization.Get(lozKey);
                    _mainMessage.text = messageText;
                }
                break;

            case CommunityMessageType.COMMUNITY_CHANGE_TITLE:
                {
                    var lozKey = _communityChangedTitleKey;
                    string messageText = Localization.Get(lozKey);
                    if (!string.IsNullOrEmpty(messageText))
                    {
                        // Uses the title carried by the message's crew, the same value already
                        // placed in the header.
                        messageText = string.Format(messageText, message.Community.Title);
                    }
                    _mainMessage.text = messageText;
                }
                break;

            case CommunityMessageType.COMMUNITY_CHANGE_TYPE:
                {
                    var lozKey = _communityChangedTypeKey;
                    // Shown as the bare template with no arguments.
                    string messageText = Localization.Get(lozKey);
                    _mainMessage.text = messageText;
                }
                break;

            case CommunityMessageType.WE_MASTER:
                {
                    var lozKey = _communityYouNowMasterKey;
                    string messageText = Localization.Get(lozKey);
                    if (!string.IsNullOrEmpty(messageText))
                    {
                        // The template gets the title of the crew the local player now leads.
                        messageText = string.Format(messageText, message.Community.Title);
                    }
                    _mainMessage.text = messageText;
                }
                break;

            case CommunityMessageType.NEW_MASTER:
                {
                    var lozKey = _communityNewMasterKey;
                    string messageText = Localization.Get(lozKey);
                    if (!string.IsNullOrEmpty(messageText))
                    {
                        // The template gets the name of the player who became master as {0}.
                        messageText = string.Format(messageText, message.Player.Name);
                    }
                    _mainMessage.text = messageText;
                }
                break;
        }
    }
}
