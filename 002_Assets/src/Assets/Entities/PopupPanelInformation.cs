/*
 * Popup that writes a title key, a description key, an icon sprite and value text into an
 * information view found in the prefab. Derived classes set the protected string fields, and the
 * base Instantiate calls FillPanel after InstantiateController, which skips every view element
 * left unassigned. PopupPanelMustDestroyGarbage swaps in another prefab and supplies a fixed
 * description and icon.
 */
using Assets.Arch.Mvc;
using UnityEngine;


namespace Assets.Entities
{
    public class PopupPanelInformationController : PopupPanelController
    {
        protected PopupPanelInformationView _view;
        /// <summary>
        /// Empty defaults, so a field that is never set yields a blank key, sprite name or text.
        /// </summary>
        protected string _iconName = string.Empty;
        protected string _title = string.Empty;
        protected string _description = string.Empty;
        protected string _value = string.Empty;

        public PopupPanelInformationController(Item item, Controller parent)
            : base(item, parent)
        {
            Prefab = Resources.Load<GameObject>("PopupPanelInformation");
        }

        public override void InstantiateController()
        {
            base.InstantiateController();

            _view = GameObject.GetComponentInChildren<PopupPanelInformationView>();

            if (_view == null)
            {
                SystemInformationController.Debug("Popup panel script missing on prefab", false);
            }
        }

        protected override void FillPanel()
        {
            if (_view.Title != null)
            {
                var uiLocalization = _view.Title.GetComponent<UILocalize>();
                uiLocalization.key = _title;
                // Toggling enabled makes UILocalize run its enable handling again, so the new key
                // is applied at once.
                uiLocalization.enabled = false;
                uiLocalization.enabled = true;
            }

            if (_view.Description != null)
            {
                var uiLocalization = _view.Description.GetComponent<UILocalize>();
                uiLocalization.key = _description;
                uiLocalization.enabled = false;
                uiLocalization.enabled = true;
            }

            if (_view.Icon != null)
            {
                // The atlas is found by the same name used as the sprite name, so _iconName must
                // identify both.
                _view.Icon.atlas = MonoSingleton<Toolbox>.Instance.FindNGUIAtlas(_iconName);
                _view.Icon.spriteName = _iconName;
            }

            if (_view.Value != null)
            {
                _view.Value.text = _value;
            }
        }
    }

    public class PopupPanelMustDestroyGarbage : PopupPanelInformationController
    {
        public PopupPanelMustDestroyGarbage(Item item, Controller parent)
            : base(item, parent)
        {
            Prefab = Resources.Load<GameObject>("NotEnoughLevelPopupPanel");
        }

        public override void InstantiateController()
        {
            // Set here so the values are in place when Instantiate calls FillPanel after this
            // method returns.
            _description = "Warning_destroy_garbage_around";
            _iconName = "GarbageIcon";

            base.InstantiateController();
        }
    }
}
