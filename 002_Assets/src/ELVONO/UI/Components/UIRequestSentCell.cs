/*
 * Adds a cancel button to a request cell and reports clicks by passing the stored requestId to
 * OnCancelRequestAction. The listener is wired once in Awake. The room-request message text is
 * picked by request type after the base class has filled the avatar and name.
 */
using ELVONO.Models;
using ELVONO.UI.Core;
using System;
using UnityEngine;

namespace ELVONO.UI.Components
{
    public class UIRequestSentCell : UIRequestCell
    {
        [SerializeField] private UnityEngine.UI.Image cancelButtonImage;

        // Callbacks
        public Action<string> OnCancelRequestAction;

        protected override void Awake()
        {
            base.Awake();
            Initialize();
        }

        private void Initialize()
        {
            cancelButtonImage.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(OnCancelButtonPressedEvent);
        }

        protected override void LoadRoomRequestUI()
        {
            base.LoadRoomRequestUI();
            if (requestType == (int)ELVONOEnum.RequestEventType.RequestTypeReceivedRoomRequest)
            {
                messageLabel.text = Registry.localization.GetText("Group_RequestedToJoin");
            }
            else if (requestType == (int)ELVONOEnum.RequestEventType.RequestTypeSentRoomRequest)
            {
                messageLabel.text = Registry.localization.GetText("Group_InvitationSent");
            }
        }

        /// <summary>
        /// With no callback assigned, the click is ignored. The cell itself sends no request; the
        /// owner decides what cancelling does.
        /// </summary>
        private void OnCancelButtonPressedEvent()
        {
            if (OnCancelRequestAction != null)
            {
                OnCancelRequestAction.Invoke(requestId);
            }
        }
    }
}
