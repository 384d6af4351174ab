/*
 * Shows another player's sticker message in the compact repeat layout, with no avatar or nickname.
 * SetData lets the base cell store the action, then looks the sticker up by its id through
 * FIZZSDKWrapper and passes it to the sticker view.
 */
using UnityEngine;
using UnityEngine.UI;
using ELVONO.Models;
using ELVONO.Actions;
using ELVONO.UI.Core;

namespace ELVONO.UI.Components
{
    public class UILeftRepeatStickerCellView : UIChatCellView
    {
        #region members

        [SerializeField]
        private UISticker stickerView;

        #endregion

        #region mono

        // Use this for initialization
        protected override void Awake()
        {
            base.Awake();
            Initialize();
        }

        void OnEnable()
        {
            
        }

        void OnDisable()
        {

        }

        #endregion

        #region public methods

        public override void SetData(IFIZZAction model, bool appTranslationEnabled, bool autoTranslationEnabled)
        {
            base.SetData(model, appTranslationEnabled, autoTranslationEnabled);
            // The model must be a sticker action; for any other action the cast gives null and
            // reading StickerId throws.
            IFIZZStickerAction stickerMsg = model as IFIZZStickerAction;
            IFIZZSticker sticker = FIZZSDKWrapper.GetSticker(stickerMsg.StickerId);
            stickerView.SetData(sticker, true, false);
        }

        #endregion

        #region private methods

        private void Initialize()
        {
        }

        #endregion
    }
}
