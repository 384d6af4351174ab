/*
 * Shows the local player's sticker message with a delivery tick. SetData looks the sticker up by
 * its id and passes true for both sticker view flags. It then shows or hides the tick based on the
 * delivery state.
 */
using UnityEngine;
using UnityEngine.UI;
using ELVONO.Models;
using ELVONO.Actions;
using ELVONO.UI.Core;

namespace ELVONO.UI.Components
{
    public class UIRightStickerCellView : UIChatCellView
    {
        #region members

        [SerializeField]
        private UISticker stickerView;

        [SerializeField]
        private Image deliveryStatusImage;

        #endregion

        #region mono

        // Use this for initialization
        protected override void Awake()
        {
            base.Awake();
            Initialize();
        }

        #endregion

        #region public methods

        public override void SetData(IFIZZAction model, bool appTranslationEnabled, bool autoTranslationEnabled)
        {
            base.SetData(model, appTranslationEnabled, autoTranslationEnabled);
            // The model must be a sticker action; otherwise the cast gives null and reading
            // StickerId throws.
            IFIZZStickerAction stickerMsg = model as IFIZZStickerAction;
            IFIZZSticker sticker = FIZZSDKWrapper.GetSticker(stickerMsg.StickerId);
            stickerView.SetData(sticker, true, true);

            // Sent and Published both count as delivered. Any other state hides the tick, which
            // also clears a tick left from an earlier SetData call.
            if (_model.DeliveryState == ELVONO.ELVONOEnum.ELVONOActionState.ActionStateSent ||
                _model.DeliveryState == ELVONO.ELVONOEnum.ELVONOActionState.ActionStatePublished)
            {
                deliveryStatusImage.gameObject.SetActive(true);
            }
            else
            {
                deliveryStatusImage.gameObject.SetActive(false);
            }
        }

        #endregion

        #region private methods

        private void Initialize()
        {
        }

        #endregion
    }
}
