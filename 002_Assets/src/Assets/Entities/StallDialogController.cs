/*
 * Drives the stall dialog. It binds one StallItem to a StallDialogView, fills the view from that
 * item, and turns the view's button events into calls on the item, checking resources first
 * wherever a slot costs a toll. Item events for blocking, refreshing and closing flow back into
 * Block, Update and Close. CreateDialog keeps a single open instance by reusing an open dialog and
 * rebinding it to a new item. A character model rendered to a texture is created when the view
 * asks for it, and is torn down in Hide and ClearDialog.
 */
using Assets.NGUIUtils;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Entities
{
    public class StallDialogController : DialogController
    {
        /// <summary>
        /// Private, so callers go through CreateDialog. The prefab name comes from the stall's
        /// type, so different stall types can load different dialog layouts.
        /// </summary>
        private StallDialogController(StallItem item, Arch.Mvc.Controller parent)
            : base(new StallDialogItem(item), parent)
        {
            Prefab = Resources.Load<GameObject>(item.StallType.PrefabForUIName);
        }

        /// <summary>
        /// Null whenever the base view is not a StallDialogView, which is why Block checks it
        /// before use.
        /// </summary>
        private StallDialogView _view { get { return _uniView as StallDialogView; } }

        /// <summary>
        /// The character shown in the view's texture. At most one is kept, because the previous one
        /// is destroyed before a new one is made.
        /// </summary>
        private CharacterBaseController _characterController;
        /// <summary>
        /// The texture last filled with the character, remembered so that Hide can switch it off.
        /// </summary>
        private UITexture _otterCachedTexture;

        /// <summary>
        /// Returns the stall dialog that is already open, if there is one. If that dialog shows a
        /// different stall, its Item is replaced with a new StallDialogItem wrapping the given
        /// item. The parent argument is used only when a new dialog is built.
        /// </summary>
        public static StallDialogController CreateDialog(StallItem item, Arch.Mvc.Controller parent)
        {
            StallDialogController result = null;
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(StallDialogController)))
            {
                result = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(StallDialogController)) as StallDialogController;
                if ((result.Item as StallDialogItem).StallItem != item)
                {
                    result.Item = new StallDialogItem(item);
                }
            }
            else
            {
                result = new StallDialogController(item, parent);
            }

            return result;
        }

        public override bool Instantiate()
        {
            bool result = base.Instantiate();

            if (result)
            {
                // The character hook is subscribed here rather than in LinkEvents, but
                // UnLinkEvents still removes it.
                _view.OnSetCharacter += HandleSetCharacterToTexture;
                // Update fills the view and applies the current blocked state before the events
                // are wired.
                Update();
                LinkEvents();
            }

            return result;
        }

        /// <summary>
        /// Wires the item's block, refresh and close notifications to this dialog, and each view
        /// button to its handler. UnLinkEvents removes the same subscriptions.
        /// </summary>
        public override void LinkEvents()
        {
            base.LinkEvents();

            var stallItem = (Item as StallDialogItem).StallItem;
            stallItem.BlockDialogController += Block;
            stallItem.Update += Update;
            stallItem.CloseMainDialog += Close;

            _view.OnIncreaseDepartureTimeButtonClicked += HandleOnIncreaseDepartureTimeButtonClicked;
            _view.OnSendConfirmedButtonClicked += HandleOnSendConfirmedButtonClicked;
            _view.OnSlotHelpButtonClicked += HandleOnSlotHelpButtonClicked;
            _view.OnSlotLoadButtonClicked += HandleOnSlotLoadButtonClicked;
            _view.OnProvideHelpButtonClicked += HandleOnProvideHelpButtonClicked;
            _view.OnSendThanksLetter += HandleOnSendThanksLetter;
            _view.OnSpeedUpButtonClicked += HandleOnSpeedUpButtonClicked;
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();

            var stallItem = (Item as StallDialogItem).StallItem;
            stallItem.BlockDialogController -= Block;
            stallItem.Update -= Update;
            stallItem.CloseMainDialog -= Close;

            _view.OnIncreaseDepartureTimeButtonClicked -= HandleOnIncreaseDepartureTimeButtonClicked;
            _view.OnSendConfirmedButtonClicked -= HandleOnSendConfirmedButtonClicked;
            _view.OnSlotHelpButtonClicked -= HandleOnSlotHelpButtonClicked;
            _view.OnSlotLoadButtonClicked -= HandleOnSlotLoadButtonClicked;
            _view.OnSetCharacter -= HandleSetCharacterToTexture;
            _view.OnProvideHelpButtonClicked -= HandleOnProvideHelpButtonClicked;
            _view.OnSendThanksLetter -= HandleOnSendThanksLetter;
            _view.OnSpeedUpButtonClicked -= HandleOnSpeedUpButtonClicked;
        }

        public override void Fill(DialogView.Settings settings)
        {
            base.Fill(settings);

            var stallItem = (Item as StallDialogItem).StallItem;

            // The stall type's name is passed to SetKey as a key, not as ready-made text.
            _view.TitleView.Title.SetKey(stallItem.StallType.Name);

            FillDialog();
        }

        private void FillDialog()
        {
            var stallItem = (Item as StallDialogItem).StallItem;
            _view.SetView(stallItem);
        }

        /// <summary>
        /// Refreshes everything on each item update: it refills the title and view, then reapplies
        /// the item's IsBlocked flag.
        /// </summary>
        public override void Update()
        {
            base.Update();

            Fill(new DialogView.Settings(true, false));
            var stallItem = (Item as StallDialogItem).StallItem;
            Block(stallItem.IsBlocked);
        }

        public override void Hide(Arch.Mvc.Item item = null)
        {
            base.Hide(item);

            // Turns off the character texture set by HandleSetCharacterToTexture and forgets it,
            // so a later Hide does nothing here.
            if (_otterCachedTexture != null)
            {
                _otterCachedTexture.gameObject.SetActive(false);
                _otterCachedTexture = null;
            }
        }

        /// <summary>
        /// Destroys the character controller so that its model does not outlive the dialog.
        /// </summary>
        protected override void ClearDialog()
        {
            base.ClearDialog();

            if (_characterController != null)
            {
                _characterController.Destroy();
                _characterController = null;
            }
        }

        /// <summary>
        /// Checks for null because item events can arrive when no StallDialogView is present.
        /// </summary>
        private void Block(bool willBeBlocked)
        {
            if (_view != null)
            {
                _view.Block(willBeBlocked);
            }
        }

        #region Events

        private void HandleOnInfoButtonClicked()
        {
        }

        private void HandleOnIncreaseDepartureTimeButtonClicked()
        {
            var stallItem = (Item as StallDialogItem).StallItem;
            stallItem.StallIncreaseDepartureTime();
        }

        private void HandleOnSendConfirmedButtonClicked()
        {
            var stallItem = (Item as StallDialogItem).StallItem;
            stallItem.StallSendMerchantAway();
        }

        private void HandleOnSlotHelpButtonClicked(StallSlot slot)
        {
            var stallItem = (Item as StallDialogItem).StallItem;
            stallItem.StallCallHelpForSlot(slot);
        }

        /// <summary>
        /// Loading is allowed only for a slot with no helper. If the player lacks the slot's toll,
        /// the missing resources are shown in the not-enough-resources dialog, and the load runs
        /// from that dialog's callback instead of immediately. A toll the player fully covers loads
        /// at once.
        /// </summary>
        private void HandleOnSlotLoadButtonClicked(StallSlot slot)
        {
            var stallItem = (Item as StallDialogItem).StallItem;

            RequirementsManager requirementsManager = Toolbox.Instance.RequirementsManager;

            if (string.IsNullOrEmpty(slot.Helper))
            {
                if (!requirementsManager.Has(slot.Toll))
                {
                    List<Requirement> missingResources = requirementsManager.GetMissingResources(slot.Toll, true);
                    requirementsManager.ShowDialogNotEnoughResources(missingResources, () =>
                    {
                        stallItem.StallLoadSlot(slot);
                    }, NotEnoughResourcesDialogItem.NERDialogMode.Classic);
                }
                else
                {
                    stallItem.StallLoadSlot(slot);
                }
            }
            else
            {
                // A slot that already has a helper is not loaded; only a debug message is emitted.
                SystemInformationController.Debug("Trying to load on helped slot");
            }
        }

        /// <summary>
        /// Uses the same resource check as loading but has no helper test, so help can be provided
        /// for any slot.
        /// </summary>
        private void HandleOnProvideHelpButtonClicked(StallSlot slot)
        {
            var stallItem = (Item as StallDialogItem).StallItem;
            RequirementsManager requirementsManager = Toolbox.Instance.RequirementsManager;
            bool has = requirementsManager.Has(slot.Toll);

            if (!has)
            {
                List<Requirement> missingResources = requirementsManager.GetMissingResources(slot.Toll, true);
                requirementsManager.ShowDialogNotEnoughResources(missingResources, () =>
                {
                    stallItem.StallProvideHelpForSlot(slot);
                }, NotEnoughResourcesDialogItem.NERDialogMode.Classic);
            }
            else
            {
                stallItem.StallProvideHelpForSlot(slot);
            }
        }

        private void HandleOnSendThanksLetter(StallSlot slot)
        {
            var stallItem = (Item as StallDialogItem).StallItem;
            stallItem.StallSendThanksLetter(slot);
        }

        private void HandleOnSpeedUpButtonClicked()
        {
            var stallItem = (Item as StallDialogItem).StallItem;
            stallItem.StallSummonMerchantNow();
        }

        #endregion

        /// <summary>
        /// Rebuilds the character each time the view asks for it, destroying the previous
        /// controller first.
        /// </summary>
        private void HandleSetCharacterToTexture(UITexture texture)
        {
            if (_characterController != null)
            {
                _characterController.Destroy();
                _characterController = null;
            }

            // The character is always the type named by the static StallItem.OtterTypeId, not one
            // taken from this dialog's item.
            CharacterItem item = Toolbox.Instance.DynamicData.CharacterItems.FindCharacter(StallItem.OtterTypeId);
            if (item == null)
            {
                // With no matching character, the texture is left as it was and not cached.
                SystemInformationController.Debug("No characterType with Id: " + StallItem.OtterTypeId);
                return;
            }

            var characterController = item.CreateDialogController(this, false, CharacterRenderToTexture.PivotType.Legs);
            _characterController = characterController;
            // Instantiated before its texture is read and assigned to the view.
            characterController.Instantiate();
            texture.mainTexture = characterController.AsTexture();
            texture.gameObject.SetActive(true);
            // Cached so that Hide can deactivate this texture.
            _otterCachedTexture = texture;
        }
    }
}
