/*
 * Popup panel built from the PopupPanelFriendLimit prefab with no item. It uses the base popup
 * setup and only looks up an information view in the children, logging a debug message when the
 * prefab lacks one. FillPanel is not overridden, so the prefab is shown as authored.
 */
using Assets.Arch.Mvc;
using UnityEngine;


namespace Assets.Entities
{
    public class PopupPanelFriendsLimit : PopupPanelController
    {
        protected PopupPanelInformationView _view;

        public PopupPanelFriendsLimit( Controller parent)
            : base(null, parent)
        {
            Prefab = Resources.Load<GameObject>("PopupPanelFriendLimit");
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
    }

}
