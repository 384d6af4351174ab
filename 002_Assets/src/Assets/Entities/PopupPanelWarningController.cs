/*
 * Warning-style popup panel that loads the PopupPanelWarning prefab and finds a
 * PopupPanelInformationView on it. FillPanel fills the title, description, icon and button from
 * the protected fields, which callers or subclasses set beforehand. Unlike the simple-text panels,
 * it throws if the view script is missing rather than logging.
 */
using System;
using UnityEngine;

namespace Assets.Entities {
    public class PopupPanelWarningController : PopupPanelController {
        protected PopupPanelInformationView _toolbarPartsScript;
        protected string _iconName = string.Empty;
        protected string _description = string.Empty;
        protected string _buttonText = string.Empty;
        /// <summary>
        /// A localization key, resolved through Localization.Get in FillPanel, not shown as raw
        /// text.
        /// </summary>
        protected string _title = "Title_txt_full";
        protected Action _buttonAction;

        public PopupPanelWarningController(Assets.Arch.Mvc.Item item, Assets.Arch.Mvc.Controller parent) : base(item, parent) {
            Prefab = Resources.Load<GameObject>("PopupPanelWarning");
        }

        public override void InstantiateController() {
            base.InstantiateController();

            _toolbarPartsScript = GameObject.GetComponentInChildren<PopupPanelInformationView>();
            if (_toolbarPartsScript == null) {
                throw new Exception("Popup panel script missing on prefab");
            }

        }

        protected override void FillPanel() {
            if (_toolbarPartsScript.Title != null) {
                _toolbarPartsScript.Title.text = Localization.Get(_title); 
            }

            // Toggling the UILocalize off and on makes it run its enable handling again, so the
            // new key is applied at once.
            var localize = _toolbarPartsScript.Description.GetComponent<UILocalize>();
            localize.key = _description;
            localize.enabled = false;
            localize.enabled = true;

            // The atlas is looked up by the icon name itself, so the sprite name must also
            // identify its atlas.
            _toolbarPartsScript.Icon.atlas = Toolbox.Instance.FindNGUIAtlas(_iconName);
            _toolbarPartsScript.Icon.spriteName = _iconName;

            localize = _toolbarPartsScript.ButtonText.GetComponent<UILocalize>();
            localize.key = _buttonText;
            localize.enabled = false;
            localize.enabled = true;

            // Each FillPanel call with an action set adds one more onClick delegate, and the
            // lambda reads _buttonAction at click time.
            if (_buttonAction != null) {
                _toolbarPartsScript.DoAction.onClick.Add(new EventDelegate(() => { _buttonAction(); }));
            }
        }
    }
}
