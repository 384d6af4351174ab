/*
 * Inbox list of community messages. SetView hides every CommunityMessageView already under the
 * grid, then reuses them in child order and instantiates more from a Resources prefab when the
 * list is longer. For an invitation, accept raises the join event at once when the player has no
 * community, and otherwise opens a confirmation window about changing community. For a join
 * request, accept and refuse raise the approve or reject events. While enabled, a timer built with
 * _updateDelay requests the community message list; it stops on disable and restarts on enable.
 */
using Assets.Entities;
using RPTest;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CommunityInboxView : MonoBehaviour
{
    public event Action<CommunityMessageItem> OnAcceptInvitationToJoinTheirCommunityClicked;
    public event Action<CommunityItem> OnAcceptCommunityChangeToAnotherClicked;
    public event Action<CommunityMessageItem> OnRefuseInvitationToJoinTheirCommunityClicked;

    public event Action<CommunityMessageItem> OnAcceptThatPlayerInMyCommunity;
    public event Action<CommunityMessageItem> OnRefuseThatPlayerToJoinToMyCommunity;

#pragma warning disable 0649
    [SerializeField]
    private GameObject _noMessagesYetStuff;

    [SerializeField]
    private CommunityChangeConfirmWindow _changeCommunityOnApplyingIvitationWindow;

    [SerializeField]
    private UIGrid _grid;
#pragma warning restore 0649

    /// <summary>
    /// Pool of message views, rebuilt from the grid's children on each SetView.
    /// </summary>
    private List<CommunityMessageView> _messages;
    private TimerMonoRoutine _timer;

    private GameObject _messageViewPrefab;
    private readonly string _messageViewPrefabName = "CommunityInboxMessageItem";

    private int _updateDelay = 10;

    public void SetView(List<CommunityMessageItem> messages)
    {
        // A change-community window flagged to stay open survives the refresh; otherwise it is
        // closed.
        if (!_changeCommunityOnApplyingIvitationWindow.WindowIsActiveDontCloseIt)
        {
            _changeCommunityOnApplyingIvitationWindow.gameObject.SetActive(false);
        }

        FindAndHideMessageViews();

        // The empty-state object appears only for a null list; an empty list shows neither it nor
        // any message.
        _noMessagesYetStuff.SetActive(messages == null);

        if (messages != null)
        {
            for (int i = 0; i < messages.Count; i++)
            {
                // Views beyond those already under the grid are created once and added to the
                // pool, so later refreshes find them as children.
                var containsPrefab = i < _messages.Count;
                CommunityMessageView message = null;

                if (containsPrefab)
                {
                    message = _messages[i];
                }
                else
                {
                    if (_messageViewPrefab == null)
                    {
                        _messageViewPrefab = Resources.Load<GameObject>(_messageViewPrefabName);
                    }

                    var goMessage = NGUITools.AddChild(_grid.gameObject, _messageViewPrefab);
                    message = goMessage.GetComponent<CommunityMessageView>();
                    _messages.Add(message);
                }

                message.gameObject.SetActive(true);
                message.SetView(messages[i]);
                // Unsubscribing first keeps one handler per reused view across refreshes.
                message.OnAcceptClicked -= HandleOnAcceptClicked;
                message.OnAcceptClicked += HandleOnAcceptClicked;

                message.OnRefuseClicked -= HandleOnRefuseClicked;
                message.OnRefuseClicked += HandleOnRefuseClicked;
            }
        }

        // Views were shown, hidden or added, so the grid lays them out again.
        _grid.repositionNow = true;
    }

    private void FindAndHideMessageViews()
    {
        if (_messages == null)
        {
            _messages = new List<CommunityMessageView>();
        }
        else
        {
            _messages.Clear();
        }

        // Collects every CommunityMessageView under the grid, inactive ones included.
        _grid.GetComponentsInChildren(true, _messages);

        if (_messages != null && _messages.Count > 0)
        {
            foreach (var message in _messages)
            {
                message.gameObject.SetActive(false);
            }
        }
    }

    private void HandleOnAcceptClicked(CommunityMessageItem message)
    {
        switch (message.MessageType)
        {
            case CommunityMessageType.WE_HAVE_BEEN_INVITED:

                // When the player already has a community, acceptance goes through the change
                // window, shown with the current and the inviting community. Its Yes is relayed as
                // OnAcceptCommunityChangeToAnotherClicked.
                var myCommunity = Toolbox.Instance.PlayerObserverData.PlayerData.CurrentCommunity;
                if (myCommunity != null)
                {
                    _changeCommunityOnApplyingIvitationWindow.Show(myCommunity, message.Community);
                    _changeCommunityOnApplyingIvitationWindow.OnYesClicked -= HandleOnYesClicked;
                    _changeCommunityOnApplyingIvitationWindow.OnYesClicked += HandleOnYesClicked;
                }
                else if (OnAcceptInvitationToJoinTheirCommunityClicked != null)
                {
                    OnAcceptInvitationToJoinTheirCommunityClicked(message);
                }
                break;

            case CommunityMessageType.PLAYER_JOIN_REQUEST:

                var myCommunityInAdminApproveNotif = Toolbox.Instance.PlayerObserverData.PlayerData.CurrentCommunity;
                // Approval is raised only while the player has a current community; otherwise the
                // click does nothing.
                if ((myCommunityInAdminApproveNotif != null) && (OnAcceptThatPlayerInMyCommunity != null))
                {
                    OnAcceptThatPlayerInMyCommunity(message);
                }
                break;
        }
    }

    private void HandleOnYesClicked(CommunityItem moveTo)
    {
        if (OnAcceptCommunityChangeToAnotherClicked != null)
        {
            OnAcceptCommunityChangeToAnotherClicked(moveTo);
        }
    }

    private void HandleOnRefuseClicked(CommunityMessageItem message)
    {
        switch (message.MessageType)
        {
            case CommunityMessageType.WE_HAVE_BEEN_INVITED:

                if (OnRefuseInvitationToJoinTheirCommunityClicked != null)
                {
                    OnRefuseInvitationToJoinTheirCommunityClicked(message);
                }
                break;

            case CommunityMessageType.PLAYER_JOIN_REQUEST:

                if (OnRefuseThatPlayerToJoinToMyCommunity != null)
                {
                    OnRefuseThatPlayerToJoinToMyCommunity(message);
                }
                break;
        }
    }

    /// <summary>
    /// Applies to every pooled view, hidden ones included.
    /// </summary>
    public void Block(bool shouldBeBlocked)
    {
        if (_messages != null)
        {
            foreach (var message in _messages)
            {
                message.Block(shouldBeBlocked);
            }
        }
    }

    private void OnEnable()
    {
        // The timer is made once and reused; enable and disable only start and stop it.
        if (_timer == null)
        {
            Action callAction = () =>
            {
                Toolbox.Instance.DynamicData.AirTempleItem.CommunityListMessages();
            };

            _timer = new TimerMonoRoutine(_updateDelay, callAction, this);
        }
        _timer.Start();
    }

    private void OnDisable()
    {
        if (_timer != null)
        {
            _timer.Stop();
        }
    }
}
