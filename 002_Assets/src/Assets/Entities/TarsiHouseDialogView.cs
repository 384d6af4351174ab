/*
 * Shows the Tarsi character inside a dialog by building a character dialog controller and drawing
 * it into a UI texture. AddTarsi creates and shows it, and RemoveTarsi hides the texture and
 * destroys the controller. The other public fields are inspector references that this class does
 * not use itself.
 */
using Assets.GUIUtils;
using UnityEngine;
using System.Collections.Generic;

namespace Assets.Entities
{
    public class TarsiHouseDialogView : MonoBehaviour
    {
        public UILocalize TitleLabel;

        public DoTweenTranslate TranslateChestPanelScript;
        public UIGrid ChestsQueueGrid;
        public GameObject ChestQueuePanelObject;
        public List<TarsiHouseDialogChestView> Slots;
        public UIButton CloseButton;

        [SerializeField]
        private UITexture _tarsiTexture;
        private const int _tarsiId = 5;
        private CharacterBaseController _tarsiController;

        public void AddTarsi(Arch.Mvc.Controller parent)
        {
            CharacterType type = null;
            // If character type id 5 is absent from the admin table, nothing is created and no
            // controller is stored, so a later RemoveTarsi has nothing to remove.
            if (Toolbox.Instance.AdminData.CharacterTypes.Rows.TryGetValue(_tarsiId, out type))
            {
                CharacterItem item = type.Create();
                _tarsiController = item.CreateDialogController(parent);
                _tarsiController.Instantiate();

                _tarsiController.SetScale(new Vector3(-1f, 0, 0));
                _tarsiTexture.gameObject.SetActive(true);
                _tarsiTexture.mainTexture = _tarsiController.AsTexture();
            }
        }


        public void RemoveTarsi()
        {
            if (_tarsiController != null)
            {
                // The texture is hidden and unlinked before the controller is destroyed, so the
                // widget no longer points at the controller's texture when that happens.
                _tarsiTexture.gameObject.SetActive(false);
                _tarsiTexture.mainTexture = null;

                _tarsiController.Destroy();
            }
        }
    }
}
