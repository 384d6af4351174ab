/*
 * Controls the character customization dialog opened from a light temple. CreateDialog reuses an
 * open instance or builds one with the temple type's UI prefab. Instantiate fetches the view,
 * subscribes to its events and to the customize manager's BlockDialog, and fills the view with a
 * character. View events are forwarded to the customize manager or to the character itself.
 * Selecting a character creates a render-to-texture preview controller, which ClearDialog
 * destroys.
 */
using Assets.Arch.Mvc;
using Assets.Common;
using UnityEngine;

namespace Assets.Entities
{
    public class CustomizeDialogController : DialogController
    {
        /// <summary>
        /// Assigned in Instantiate; LinkEvents and UnLinkEvents use it, so they need a successful
        /// Instantiate first.
        /// </summary>
        private CustomizeDialogView _view;
        /// <summary>
        /// Preview controller for the selected character; at most one exists at a time, replaced on
        /// each selection and destroyed in ClearDialog.
        /// </summary>
        private CharacterBaseController _characterController;

        private CustomizeDialogController(LightTempleItem item, Controller parent) : base(item.AsDialogItem, parent)
        {
           Prefab = Resources.Load<GameObject>(item.LightTempleType.PrefabForUIName);
        }

        public static CustomizeDialogController CreateDialog(LightTempleItem item, Controller parent)
        {
            CustomizeDialogController dialogController = null;
            // When a customize dialog is already open it is returned unchanged, so the item and
            // parent passed here are ignored.
            if (((Toolbox) Toolbox.Instance).UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof (CustomizeDialogController)))
            {
                dialogController =
                    ((Toolbox) Toolbox.Instance).UserInterfacesManager.FindAlreadyOpenDialog(typeof (CustomizeDialogController))
                        as CustomizeDialogController;
            }
            else
            {
                dialogController = new CustomizeDialogController(item, parent);
            }
            return dialogController;
        }

        public override bool Instantiate()
        {
            bool instantiated = base.Instantiate();

            if (instantiated)
            {
                // The view must be fetched before LinkEvents, which subscribes to its events.
                _view = GameObject.GetComponent<CustomizeDialogView>();

                LinkEvents();
                FillDialog();
            }
            return instantiated;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();
            var customizeManager = ((Toolbox)Toolbox.Instance).PlayerObserverData.CustomizeManagerItem;
            customizeManager.BlockDialog += Block;
            _view.OnCloseButtonClicked += HandleOnCloseButtonClicked;
            _view.OnSaveOutfitButtonClicked += HandleOnSaveOutfitButtonClicked;
            _view.OnCharacterSelected += HandleOnCharacterSelected;
            _view.OnEquipCharacterWithElement += HandleOnEquipCharacterWithElement;
            _view.OnBuyButtonClicked += HandleOnBuyButtonClicked;
            _view.OnUnlockButtonClicked += HandleOnUnlockButtonClicked;
            _view.OnStyleSelected += HandleOnStyleSelected;
        }

        public override void UnLinkEvents()
        {
            // Removes exactly the handlers LinkEvents added; base.UnLinkEvents runs last, the
            // reverse of the order in LinkEvents.
            var customizeManager = ((Toolbox)Toolbox.Instance).PlayerObserverData.CustomizeManagerItem;
            customizeManager.BlockDialog -= Block;
            _view.OnCloseButtonClicked -= HandleOnCloseButtonClicked;
            _view.OnSaveOutfitButtonClicked -= HandleOnSaveOutfitButtonClicked;
            _view.OnCharacterSelected -= HandleOnCharacterSelected;
            _view.OnEquipCharacterWithElement -= HandleOnEquipCharacterWithElement;
            _view.OnBuyButtonClicked -= HandleOnBuyButtonClicked;
            _view.OnUnlockButtonClicked -= HandleOnUnlockButtonClicked;
            _view.OnStyleSelected -= HandleOnStyleSelected;

            base.UnLinkEvents();
        }

        /// <summary>
        /// Parent must be a LightTempleController: otherwise the as-cast gives null and DeleteNVT
        /// throws NullReferenceException before base.Hide runs.
        /// </summary>
        public override void Hide(Item item = null)
        {
            (Parent as LightTempleController).DeleteNVT();

            base.Hide(item);
        }

        private void FillDialog()
        {
            CharacterItem character = ((Toolbox) Toolbox.Instance).DynamicData.CharacterItems.FindCharacter(1);

            _view.FillView(character);
        }

        protected override void ClearDialog()
        {
            base.ClearDialog();

            // The preview is torn down after base cleanup; the null check lets ClearDialog run
            // more than once.
            if (_characterController != null)
            {
                _characterController.Destroy();

                _characterController = null;
            }
        }

        private void HandleOnCloseButtonClicked()
        {
            ClearDialog();

            Close();
        }

        private void HandleOnSaveOutfitButtonClicked(CharacterItem character)
        {
            var customizeManager = ((Toolbox)Toolbox.Instance).PlayerObserverData.CustomizeManagerItem;
            // Saves the set elements the character is currently previewing as its outfit, keyed by
            // character id.
            customizeManager.SaveOutfit(character.Id, character.GetCurrnetlyViewingSetElements());
        }

        private void HandleOnCharacterSelected(CharacterItem character)
        {
            // The texture is hidden and unbound before the old controller is destroyed, so the
            // view stops showing that controller's texture first.
            if (_characterController != null)
            {
                _view.CharacterTexture.gameObject.SetActive(false);
                _view.CharacterTexture.mainTexture = null;
                _characterController.Destroy();
                _characterController = null;
            }

            // The new preview uses the legs pivot and plays the speaking emotion animation; it is
            // bound to the view's texture only after Instantiate.
            _characterController = character.CreateDialogController(this, false, CharacterRenderToTexture.PivotType.Legs);
            _characterController.Instantiate();
            _characterController.PlayAnimation(CharacterType.AnimationEmotions[CharacterEmotion.Speaking]);
            _view.CharacterTexture.gameObject.SetActive(true);
            _view.CharacterTexture.mainTexture = _characterController.AsTexture();
        }

        private void HandleOnEquipCharacterWithElement(CharacterItem character, SetElementType setElement)
        {
            // Changes only the character; the customize manager is not called here.
            character.EquipSetElement(setElement);
        }

        private void HandleOnBuyButtonClicked(SetElementItem setElement)
        {
            var customizeManager = ((Toolbox)Toolbox.Instance).PlayerObserverData.CustomizeManagerItem;
            customizeManager.BuySetElement(setElement);
        }

        private void HandleOnUnlockButtonClicked(SetElementItem setElement)
        {
            var customizeManager = ((Toolbox) Toolbox.Instance).PlayerObserverData.CustomizeManagerItem;
            customizeManager.UnlockSetElement(setElement);
        }

        private void HandleOnStyleSelected(CustomizeStyle style, CharacterItem character)
        {
            // A null style does nothing. Otherwise each set element available for the character's
            // type is equipped when its set's style Id matches, so one style can equip several
            // elements; elements with no set are skipped.
            if (style != null)
            {
                var elementsForCharacter = ((Toolbox) Toolbox.Instance).AdminData.CustomizeManagerType.GetSetElementsForCharacter(character.CharacterType.Id);
                CustomizeManagerType typeManager = ((Toolbox) Toolbox.Instance).AdminData.CustomizeManagerType;
                for (int i = 0; elementsForCharacter != null && i < elementsForCharacter.Count; i++)
                {
                    CustomizeSetType set = typeManager.FindSetBySetElementId(elementsForCharacter[i].Id);
                    if (set != null && set.CustomizeStyle.Id == style.Id)
                    {
                        character.EquipSetElement(elementsForCharacter[i]);
                    }
                }
            }
        }

        private void Block(bool willBeBlocked)
        {
            // Forwards the customize manager's BlockDialog flag to the view.
            _view.Block(willBeBlocked);
        }
    }
}
