/*
 * An inbox row that shows how long ago a message arrived and hands the rest to one of two
 * sub-views chosen by MessageType. Info types go to CommunityMessageInfoStateView and the four
 * invitation or request types go to CommunityMessageRequestStateView; the other sub-view is
 * hidden, and a type in neither list hides both. Accept and refuse clicks from the request
 * sub-view are passed on unchanged through this view's own events.
 */
using Assets.Entities;
using Assets.Common;
using System;
using UnityEngine;

public class CommunityMessageView : MonoBehaviour
{
    [SerializeField]
    private UILabel _dateAgo;
    [SerializeField]
    private CommunityMessageInfoStateView _infoState;
    [SerializeField]
    private CommunityMessageRequestStateView _requestState;
    [SerializeField]
    private CommunityMessageMessageStateView _messageState;

    public event Action<CommunityMessageItem> OnAcceptClicked;
    public event Action<CommunityMessageItem> OnRefuseClicked;

    public void SetView(CommunityMessageItem message)
    {
        var now = TimeUtils.CalculateNowTime();
        // The elapsed time since the message date is formatted with TimeUtils.Division.Day, the
        // same formatting the member list uses for last sessions.
        _dateAgo.text = TimeUtils.FormatTime(now - message.Date, TimeUtils.Division.Day, true);

        // Some types in this list, such as RequestCanceled and the three PvP results, have no case
        // in CommunityMessageInfoStateView.SetView, so for them only the header and date are
        // updated.
        bool isInfo = message.MessageType == CommunityMessageType.PLAYER_HAS_LEAVED_US
                                    || message.MessageType == CommunityMessageType.PLAYER_HAS_BEEN_EXPELLED
                                    || message.MessageType == CommunityMessageType.WE_HAVE_BEEN_EXPELLED
                                    || message.MessageType == CommunityMessageType.PLAYER_HAS_BEEN_JOINED
                                    || message.MessageType == CommunityMessageType.WE_HAS_BEEN_LEAVED
                                    || message.MessageType == CommunityMessageType.WE_HAS_BEEN_JOINED
                                    || message.MessageType == CommunityMessageType.WE_REFUSE_INVITE
                                    || message.MessageType == CommunityMessageType.WE_JOIN_REQUEST
                                    || message.MessageType == CommunityMessageType.COMMUNITY_CHANGE_DESCRIPTION
                                    || message.MessageType == CommunityMessageType.COMMUNITY_CHANGE_ICON
                                    || message.MessageType == CommunityMessageType.COMMUNITY_CHANGE_MIN_LEVEL
                                    || message.MessageType == CommunityMessageType.COMMUNITY_CHANGE_TITLE
                                    || message.MessageType == CommunityMessageType.COMMUNITY_CHANGE_TYPE
                                    ||message.MessageType == CommunityMessageType.REQUEST_CANCELED
                                    || message.MessageType == CommunityMessageType.PVP_FIGHT_LOST
                                    || message.MessageType == CommunityMessageType.PVP_FIGHT_WON
                                    ||message.MessageType == CommunityMessageType.PVP_FIGHT_DEFENDED
                                    ||message.MessageType == CommunityMessageType.NEW_MASTER
                                    || message.MessageType == CommunityMessageType.WE_MASTER || 
                                    message.MessageType == CommunityMessageType.JOIN_REQUEST_REFUSED;
        
        // The two type lists share no member, so isRequest is true only for the four invitation
        // and request types.
        bool isRequest = !isInfo && 
                     (message.MessageType == CommunityMessageType.WE_INVITED_PLAYER
                             || message.MessageType == CommunityMessageType.PLAYER_JOIN_REQUEST 
                             || message.MessageType == CommunityMessageType.WE_HAVE_BEEN_INVITED
                             || message.MessageType == CommunityMessageType.PLAYER_REFUSE_INVITE);
        

        // Each sub-view is activated only for its own kind, so the two are never shown together.
        _infoState.gameObject.SetActive(isInfo);

        _requestState.gameObject.SetActive(isRequest);
        

        if (isInfo)
        {
            _infoState.SetView(message);
        }
        else if (isRequest)
        {
            _requestState.SetView(message);
            
            // Removing the handler before adding it keeps exactly one subscription when SetView is
            // called again on the same row; without it, one click would raise OnAcceptClicked once
            // per earlier call.
            _requestState.OnAcceptClicked -= HandleOnAcceptClicked;
            _requestState.OnAcceptClicked += HandleOnAcceptClicked;

            _requestState.OnRefuseClicked -= HandleOnRefuseClicked;
            _requestState.OnRefuseClicked += HandleOnRefuseClicked;
        }
    }

    private void HandleOnAcceptClicked(CommunityMessageItem message) 
    {
        if (OnAcceptClicked != null) 
        {
            OnAcceptClicked.Invoke(message);
        }
    }

    private void HandleOnRefuseClicked(CommunityMessageItem message) 
    {
        if (OnRefuseClicked != null) 
        {
            OnRefuseClicked.Invoke(message);
        }
    }

    /// <summary>
    /// Only the request sub-view has buttons, so it is the only part that blocking reaches.
    /// </summary>
    public void Block(bool shouldBeBlocked)
    {
        _requestState.Block(shouldBeBlocked);
    }
}
