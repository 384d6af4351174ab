/*
 * Shows the local player's repeated sticker message in the compact layout, with a delivery tick.
 * SetData shows the sticker looked up by its id, then sets the tick from the action's delivery
 * state.
 */
using UnityEngine;
using UnityEngine.UI;
using ELVONO.Models;
using ELVONO.Actions;
using ELVONO.UI.Core;

namespace ELVONO.UI.Components
{
    public class UIRightRepeatStickerCellView : UIChatCellView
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
            Initialize();
        }

        #endregion

        #region public methods

        public override void SetData(IFIZZAction model, bool appTranslationEnabled, bool autoTranslationEnabled)
        {
            base.SetData(model, appTranslationEnabled, autoTranslationEnabled);
            // The model must be a sticker action; any other action makes the cast null, and
            // reading StickerId throws.
            IFIZZStickerAction stickerMsg = model as IFIZZStickerAction;
            IFIZZSticker sticker = FIZZSDKWrapper.GetSticker(stickerMsg.StickerId);
            stickerView.SetData(sticker, true, false);

            // The tick shows only for Sent or Published. The else branch matters because SetData
            // can run again on the same cell, and a tick left from an earlier message would
            // otherwise stay.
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
