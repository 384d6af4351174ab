/*
 * Base for popup panels that show a localized title and a plain description. The constructor loads
 * the PopupPanelSimpleText prefab, and InstantiateController finds the view component on the
 * created object. FillPanel then pushes _titleKey and _description into that view, reading both
 * fields as they stand, so subclasses set them.
 */
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities {
    public abstract class PopupPanelSimpleTextController : PopupPanelController {
        protected PopupPanelSimpleTextView _view;

        protected string _titleKey;
        protected string _description;

        public PopupPanelSimpleTextController(Assets.Arch.Mvc.Item item) : base(item, Toolbox.Instance.UserInterfacesManagerController) {
            Prefab = Resources.Load<GameObject>("PopupPanelSimpleText");
        }

        public override void InstantiateController() {
            base.InstantiateController();

            // A missing view is only logged, not thrown, so _view can stay null after this call.
            _view = GameObject.GetComponentInChildren<PopupPanelSimpleTextView>();
            if (_view == null) {
                SystemInformationController.Debug("Popup panel simple text script missing on prefab");
            }
        }

        protected override void FillPanel() {
            // Each widget is optional, and a null one is skipped.
            if (_view.TitleLocalization != null) {
                _view.TitleLocalization.SetKey(_titleKey);
            }

            if (_view.DescriptionLabel != null) {
                _view.DescriptionLabel.text = _description;
            }
        }
    }
}
