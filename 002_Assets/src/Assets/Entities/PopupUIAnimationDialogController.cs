/*
 * Dialog that plays a tutorial animation rendered into a texture. CreateDialog either reuses an
 * open dialog of this type by swapping in the new item, or builds a new one. Instantiate fetches
 * the view, links events and calls Fill, which creates the render-to-texture for the item's
 * subtype, sets the title key and starts a timer as long as the animation. When the timer fires,
 * SetAllowToSkip shows the tip and makes the background close the dialog on click. ClearDialog
 * undoes this by destroying the skip button, removing the timer and releasing the render texture.
 */
using System;
using Assets.Arch.Interop.Timers;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities {
    /// <summary>
    /// Renders Unity animations to Texture and shows to users in Dialog
    /// </summary>
    public class PopupUIAnimationDialogController : DialogController {
        /// <summary>
        /// Owns the render texture; it is created in Fill and destroyed and nulled in ClearDialog.
        /// </summary>
        private PopupUIAnimationRenderToTexture _renderTexture;
        private PopupUIAnimationView _view;
        /// <summary>
        /// Pending timer handle, removed and nulled in ClearDialog.
        /// </summary>
        private TimerListener _allowToSkipTimer;
        /// <summary>
        /// Click component on the background, reused or added in SetAllowToSkip and destroyed in
        /// ClearDialog.
        /// </summary>
        private UIButton _skipButton;

        /// <summary>
        /// Private, so instances come only from CreateDialog.
        /// </summary>
        private PopupUIAnimationDialogController(PopupUIAnimationDialogItem item) : base(item, Toolbox.Instance.UserInterfacesManagerController) {
            Prefab = Resources.Load<GameObject>("PopupUIAnimationPrefab");
        }

        public static PopupUIAnimationDialogController CreateDialog(PopupUIAnimationDialogItem item) {
            PopupUIAnimationDialogController controller = null;

            // Only one dialog of this type is kept open: an existing one gets the new item instead
            // of a second instance being made.
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(PopupUIAnimationDialogController))) {
                controller = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(PopupUIAnimationDialogController)) as PopupUIAnimationDialogController;
                controller.Item = item;
            } else {
                controller = new PopupUIAnimationDialogController(item);
            }

            return controller;
        }

        public override bool Instantiate() {
            var result = base.Instantiate();
            if (result) {
                // GetComponent looks on the root, not in children, so the view must sit on the
                // prefab's root object.
                _view = GameObject.GetComponent<PopupUIAnimationView>();


                LinkEvents();
                // Fill uses _view, so the lookup above must come first.
                Fill();
            }

            return result;
        }

        private void Fill() {
            var item = Item as PopupUIAnimationDialogItem;
            _renderTexture = new PopupUIAnimationRenderToTexture((Item as PopupUIAnimationDialogItem).Type);
            _view.Texture.mainTexture = _renderTexture.RenderTexture;
            _view.Texture.gameObject.SetActive(true);
            _view.TipLabelObject.SetActive(false);

            // All four subtypes are mapped; key stays null only for a value outside the enum.
            string key = null;
            switch (item.Type) {
                case PopupUIAnimationDialogItem.Subtype.TutorialHarvesing:
                    key = "tutorial_popup_title_harvesting";
                    break;

                case PopupUIAnimationDialogItem.Subtype.TutorialPlanting:
                    key = "tutorial_popup_title_planting";
                    break;

                case PopupUIAnimationDialogItem.Subtype.TutorialProduction:
                    key = "tutorial_popup_title_production";
                    break;

                case PopupUIAnimationDialogItem.Subtype.TutorialMilkCycle:
                    key = "tutorial_popup_title_milk";
                    break;
            }

            _view.TitleLocalization.SetKey(key);

            // The delay is the main state's length from GetAnimationTime, which is -1 when no
            // animator was found.
            _allowToSkipTimer = TimerDispatcher.Instance.AddListner(_renderTexture.GetAnimationTime(), SetAllowToSkip);
        }

        private void SetAllowToSkip() {
            _view.TipLabelObject.SetActive(true);
            // Without a background object, only the tip appears and no click closes the dialog.
            if (_background != null) {
                _skipButton = _background.GetComponent<UIButton>();
                if (_skipButton == null) {
                    // An existing UIButton is reused so a second one is not added.
                    _skipButton = _background.AddComponent<UIButton>();
                }

                _skipButton.onClick.Add(new EventDelegate(Close));
            }
        }

        public override void UnLinkEvents() {
            base.UnLinkEvents();
        }

        protected override void ClearDialog() {
            base.ClearDialog();
            if (_skipButton != null) {
                // Destroy removes only the UIButton component, not the background object.
                UnityEngine.Object.Destroy(_skipButton);
            }

            if (_allowToSkipTimer != null) {
                // Removing the listener stops SetAllowToSkip firing after the dialog is cleared.
                TimerDispatcher.Instance.RemoveListener(_allowToSkipTimer);
                _allowToSkipTimer = null;
            }

            _view.Texture.gameObject.SetActive(false);
            // The texture reference is dropped before the render texture is destroyed.
            _view.Texture.mainTexture = null;
            if (_renderTexture != null) {
                _renderTexture.Destroy();
                _renderTexture = null;
            }
        }
    }
}
