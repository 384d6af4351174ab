/*
 * Adds accept and reject buttons to a request cell. A click passes the stored requestId to
 * whichever public callback is assigned. The button listeners are wired once in Awake. After the
 * base class fills the room avatar and name, the room-request message text is picked by request
 * type.
 */
using ELVONO.Models;
using ELVONO.UI.Core;
using System;
using UnityEngine;

namespace ELVONO.UI.Components
{
    public class UIRequestReceivedCell : UIRequestCell
    {
        [SerializeField]
        private UnityEngine.UI.Image acceptButtonImage;
        [SerializeField]
        private UnityEngine.UI.Image rejectButtonImage;

        // Callbacks
        public Action<string> OnAcceptRequestAction;
        public Action<string> OnRejectRequestAction;

        /// <summary>
        /// The listeners are added here, once per instance, so reusing the cell with
        /// SetPendingRequest does not stack handlers.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            Initialize();
        }

        private void Initialize()
        {
            acceptButtonImage.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnAcceptButtonPressedEvent);
            rejectButtonImage.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnRejectButtonPressedEvent);
        }

        protected override void LoadRoomRequestUI()
        {
            base.LoadRoomRequestUI();
            // This runs after the base has set the avatar and title. It only replaces the message
            // line, whose text depends on the request type.
            if (requestType == (int)ELVONOEnum.RequestEventType.RequestTypeReceivedRoomRequest)
            {
                messageLabel.text = Registry.localization.GetText("Group_InvitationReceivedGeneral");
            }
            else if (requestType == (int)ELVONOEnum.RequestEventType.RequestTypeSentRoomRequest)
            {
                messageLabel.text = Registry.localization.GetText("Group_JoinRequestReceived");
            }
        }

        private void OnAcceptButtonPressedEvent()
        {
            // With no callback assigned, a click does nothing, so the owner has to set these
            // fields for the buttons to have any effect.
            if (OnAcceptRequestAction != null)
            {
                OnAcceptRequestAction.Invoke(requestId);
            }
        }

        private void OnRejectButtonPressedEvent()
        {
            if (OnRejectRequestAction != null)
            {
                OnRejectRequestAction.Invoke(requestId);
            }
        }
    }
}
