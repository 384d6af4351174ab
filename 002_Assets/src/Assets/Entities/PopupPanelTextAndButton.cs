/*
 * Base for popup panels with a localized title, a plain description and one button. The
 * constructor loads the PopupPanelTextAndButton prefab and stores the button's localization key
 * and click callback. After a successful Instantiate, LinkEvents attaches the callback, and
 * FillPanel writes the title, description and button key into the view. HideAndDestroy unlinks
 * before handing off to the base teardown. InstantiateController is where the view is looked up,
 * so LinkEvents, FillPanel and UnLinkEvents rely on it having run first.
 */
using System;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities {
    public abstract class PopupPanelTextAndButton : PopupPanelController {
        protected PopupPanelTextAndButtonView _view;

        protected string _titleKey;
        protected string _description;
        private string _buttonLocalization;
        private EventDelegate _buttonCallback;

        public PopupPanelTextAndButton(Assets.Arch.Mvc.Item item, string buttonLocalizationKey, EventDelegate buttonCallback ) : base(item, Toolbox.Instance.UserInterfacesManagerController) {
            Prefab = Resources.Load<GameObject>("PopupPanelTextAndButton");
            _buttonLocalization = buttonLocalizationKey;
            _buttonCallback = buttonCallback;
        }

        public override void InstantiateController() {
            base.InstantiateController();

            _view = GameObject.GetComponentInChildren<PopupPanelTextAndButtonView>();
            if (_view == null) {
                SystemInformationController.Debug("Popup panel simple text script missing on prefab");
            }
        }

        public override bool Instantiate() {
            bool result = base.Instantiate();
            // LinkEvents runs only when the base reports success, so a failed instantiate never
            // adds the callback.
            if (result) {
                LinkEvents();
            }

            return result;
        }

        public override void LinkEvents() {
            base.LinkEvents();
            if (_view.Button != null) {
                _view.Button.onClick.Add(_buttonCallback);
            }
        }

        protected override void FillPanel() {
            if (_view.TitleLocalization != null) {
                _view.TitleLocalization.SetKey(_titleKey);
            }

            if (_view.DescriptionLabel != null) {
                _view.DescriptionLabel.text = _description;
            }

            if (_view.ButtonLocalization != null) {
                _view.ButtonLocalization.SetKey(_buttonLocalization);
            }
        }

        public override void UnLinkEvents() {
            base.UnLinkEvents();
            if (_view.Button != null) {
                // Clear removes every onClick delegate on the button, not only _buttonCallback.
                _view.Button.onClick.Clear();
            }
        }

        public override void HideAndDestroy(Action callback = null) {
            // Unlinking first detaches the button callback before the base hides and destroys the
            // panel.
            UnLinkEvents();
            base.HideAndDestroy(callback);
        }
    }
}
