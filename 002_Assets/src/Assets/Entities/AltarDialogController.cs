/*
 * Runs the altar dialog: it builds the view, fills a gift grid from the player's key and ingot
 * resources, shows energy, and switches between the gifts panel, the minigame field and popup
 * subpanels. CreateDialog returns the dialog already open, or a new one. Instantiate then fetches
 * the view, wires events and fills every panel. Button handlers call methods on the AltarItem held
 * in Item (give a gift, fetch minigame data, buy energy, finish the game), and the item answers
 * through events that this controller handles to refresh the view. UnLinkEvents undoes what
 * LinkEvents wired, and ClearDialog destroys the objects and character renderers that the fill
 * methods created.
 */
using Assets.Arch.Events;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.NGUIUtils;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Entities
{
    public class AltarDialogController : DialogController
    {
        /// <summary>
        /// Key looked up in AdminData.CharacterTypes by DataPreload; if no row has this key,
        /// _tarsiItem stays null and no character textures are made.
        /// </summary>
        public const int IdOfTarsiType = 5;

        /// <summary>
        /// Set in Instantiate from the dialog's GameObject; most methods dereference it directly
        /// and so depend on Instantiate having run first.
        /// </summary>
        private AltarDialogView _view;
        /// <summary>
        /// Loaded once in the constructor and instantiated once per resource each time
        /// FillGiftsTabGrid runs.
        /// </summary>
        private GameObject _gridElementPrefab;
        /// <summary>
        /// Destroyed and reset to null in ClearDialog when set.
        /// </summary>
        private FriendAvatarController _currentFriendController;
        /// <summary>
        /// The four black backgrounds added in FillSubpanels, kept so that ClearDialog can destroy
        /// them.
        /// </summary>
        private List<GameObject> _backgroundsOfPanels;
        /// <summary>
        /// Character found by DataPreload; when null, none of the three character controllers below
        /// is created.
        /// </summary>
        private CharacterItem _tarsiItem;
        /// <summary>
        /// Renders the character once into a texture that is shared by the chests-limit window and
        /// the start-game panel.
        /// </summary>
        private CharacterBaseController _staticTarsiController;
        /// <summary>
        /// Separate renderer for the base info window, so it can keep its Stand animation on its
        /// own.
        /// </summary>
        private CharacterBaseController _infoBasicTarsiController;
        /// <summary>
        /// Separate renderer for the end-game panel, which ShowNoEnergyPanel switches to the Sad
        /// animation.
        /// </summary>
        private CharacterBaseController _finishGameCharacterController;
        /// <summary>
        /// Created once under FoundChestPivot and refilled for each chest found.
        /// </summary>
        private TarsiChestDialogView _foundTarsiChestView;

        #region Lifecycle region
        /// <summary>
        /// Private, so instances come from CreateDialog; the view prefab and the grid element
        /// prefab are loaded by name from Resources.
        /// </summary>
        private AltarDialogController(AltarItem item, Controller parent) : base(item.AsDialogItem, parent)
        {
            Prefab = Resources.Load<GameObject>("ViewAltarDialog");
            _gridElementPrefab = Resources.Load<GameObject>("AltarGiftGridItem");
        }
        /// <summary>
        /// Keeps a single altar dialog open: if one is already open it is returned and the item and
        /// parent arguments are ignored; otherwise a new, not yet instantiated controller is built.
        /// </summary>
        public static AltarDialogController CreateDialog(AltarItem item, Controller parent)
        {
            AltarDialogController controller = null;
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(AltarDialogController)))
            {
                controller = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(AltarDialogController)) as AltarDialogController;
            }
            else
            {
                controller = new AltarDialogController(item, parent);
            }
            return controller;
        }

        /// <summary>
        /// Order matters: _view must be set before LinkEvents and FillDialog, which both use it.
        /// The block flags come last so that they override the state the fill methods leave on the
        /// submenu and buttons. If base.Instantiate returns false, nothing is wired or filled.
        /// </summary>
        public override bool Instantiate()
        {
            var toReturn = base.Instantiate();

            if (toReturn)
            {
                _view = GameObject.GetComponent<AltarDialogView>();

                LinkEvents();

                FillDialog();

                // Item wraps the AltarItem inside a TempleDialogItem; the same double cast is
                // repeated in most methods.
                var typedItem = (Item as TempleDialogItem).TempleItem as AltarItem;
                BlockGiftPanel(typedItem.IsGiftsPanelBlocked);
                BlockMinigamePanel(typedItem.IsMinigameBlocked);
            }

            return toReturn;
        }
        #endregion

        #region privates region
        /// <summary>
        /// Each button handler plays a click sound and then acts; every subscription made here has
        /// a matching removal in UnLinkEvents.
        /// </summary>
        public override void LinkEvents()
        {
            base.LinkEvents();

            var item = (Item as TempleDialogItem).TempleItem as AltarItem;

            _view.CloseButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                // The minigame position is confirmed on the item before the dialog closes.
                item.MinigameConfirmPosition();

                Close();
            }));

            // This button and the minigame information button both open the same base info window.
            _view.InformationGiftsPanelButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                ShowBaseInfoWindow(true);
            }));

            _view.InformationMinigameButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                ShowBaseInfoWindow(true);
            }));

            _view.BaseInfoCloseButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                ShowBaseInfoWindow(false);
            }));

            _view.MovingSubmenu.MakeGiftButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                MakeGift();
            }));

            // The count is changed without a bound here, and the start-game part is refreshed
            // after each change.
            _view.MovingSubmenu.PlusButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click_Inside_Interface");
                _view.MovingSubmenu.Count++;
                UpdateStartGamePart();
            }));

            _view.MovingSubmenu.MinusButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click_Inside_Interface");
                _view.MovingSubmenu.Count--;
                UpdateStartGamePart();
            }));

            // Goes through AttemptToStartMinigame, which may show the chests-limit warning instead
            // of starting.
            _view.StartGameButton.onClick.Add(new EventDelegate(AttemptToStartMinigame));

            // Closes this dialog and opens the tarsi house main dialog; unlike the other handlers,
            // it plays no sound.
            _view.ChestsLimitToTarsiButton.onClick.Add(new EventDelegate(() =>
            {
                Close();
                Toolbox.Instance.DynamicData.TarsiHouseItem.MakeOpenMainDialog();
            }));

            // Skips the empty-slot check in AttemptToStartMinigame and asks the item for minigame
            // data straight away.
            _view.ChestsLimitPlayAnywayButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                ConfirmStartingGame();
            }));

            _view.ShowGiftsPanelInMinigameButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                ShowGiftsPanel(true);
            }));

            _view.FoundChestToTarsiButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                Close();
                Toolbox.Instance.DynamicData.TarsiHouseItem.MakeOpenMainDialog();
            }));

            _view.EndGameConfirmFinishGameButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                item.MinigameFinishGame();
            }));

            // Two-click confirmation: the first click only sets IsConfirmationActive; the second
            // clears it and buys energy through the item.
            _view.EndGameBuyEnergyButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");

                if (_view.EndGameBuyEnergyButton.IsConfirmationActive)
                {
                    _view.EndGameBuyEnergyButton.IsConfirmationActive = false;
                    item.MinigameBuyEnergy();
                }
                else
                {
                    _view.EndGameBuyEnergyButton.IsConfirmationActive = true;
                }
            }));

            _view.EndGameWatchAdsButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");

                WatchAD();
            }));

            // The direct call with true sets the ads button from HasReadyADs at once, rather than
            // waiting for the first availability change.
            Toolbox.Instance.ADsManager.OnRewardedVideoAvailabilityChanged += SetAvailabilityAdsButton;
            SetAvailabilityAdsButton(true);

            // Item events drive the view: a new minigame builds the field, finishing shows the
            // gifts panel again, gift data refreshes the grid, and extra energy re-checks the
            // no-energy panel.
            item.StarNewMinigame += BeginMinigame;
            item.BlockMinigame += BlockMinigamePanel;
            item.FinishMinigame += FinishGame;
            item.UpdateAfterGiftData += UpdateGiftDependablePart;
            item.ObstacleRemoved += _view.MinigameField.ObstacleRemovedSuccessfully;
            item.GotAdditionalEnergy += ShowNoEnergyPanel;
            item.BlockGiftPanel += BlockGiftPanel;

            // The minigame field reports energy shortage, found chests and close requests back to
            // this controller.
            _view.MinigameField.ShowNoEnergyPanel += ShowNoEnergyPanel;
            _view.MinigameField.ShowFoundChestPanel += ShowFoundChestPanel;
            _view.MinigameField.ObstacleDialogView.DragItem.OnMovingProcess += _view.MinigameField.OnObstacleRequirementMovingProcess;
            _view.MinigameField.CloseDialog += Close;

            // Global listener for requirements put on an obstacle; removed in UnLinkEvents.
            GlobalEventDispatcher.Instance.AddEventListener<AltarMinigameObstacleRequirementPutEvent>(_view.MinigameField.OnObstaclePutRequirement);
        }

        /// <summary>
        /// DataPreload must run first, because FillStaticTarsi and FillSubpanels need _tarsiItem.
        /// UpdateStartGamePart runs after FillStaticTarsi so that the texture it has just activated
        /// is hidden again when the start button is hidden. ShowNoEnergyPanel uses the finish-game
        /// renderer, so it runs after FillSubpanels.
        /// </summary>
        private void FillDialog()
        {
            DataPreload();

            FillGiftsTabGrid();
            FillStartGamePanel();
            FillStaticTarsi();
            UpdateStartGamePart();
            FillPopupSubpanels();
            SetStartMode();
            FillSubpanels();
            ShowNoEnergyPanel();
            ShowFoundChestPanel(false);
        }

        /// <summary>
        /// Only sets _tarsiItem when the type row exists; otherwise the field keeps its previous
        /// value.
        /// </summary>
        private void DataPreload()
        {
            CharacterType characterType = null;
            if (Toolbox.Instance.AdminData.CharacterTypes.Rows.TryGetValue(IdOfTarsiType, out characterType))
            {
                _tarsiItem = Toolbox.Instance.DynamicData.CharacterItems.FindCharacter(characterType);
            }
        }

        /// <summary>
        /// Opens on the gifts panel, which also refreshes the energy display.
        /// </summary>
        private void SetStartMode()
        {
            if (_view != null)
            {
                ShowGiftsPanel(true);
            }
        }

        /// <summary>
        /// Adds the same black background under four subpanels and records each one for
        /// ClearDialog. It then fills the end-game and found-chest subpanels and creates the info
        /// and finish-game character renderers. Each renderer is instantiated before AsTexture is
        /// read. Finally it hides the info window.
        /// </summary>
        private void FillSubpanels()
        {
            // subpanel backgrounds
            GameObject backgroundPrefab = Toolbox.Instance.UserInterfacesManagerController.UniPrefabs.DialogBackground_Black;
            _backgroundsOfPanels = new List<GameObject>();
            if (_view != null)
            {
                _backgroundsOfPanels.Add(NGUITools.AddChild(_view.BaseInfoWindowObject, backgroundPrefab));
                _backgroundsOfPanels.Add(NGUITools.AddChild(_view.GiftsPanel, backgroundPrefab));
                _backgroundsOfPanels.Add(NGUITools.AddChild(_view.FoundChestSubpanel, backgroundPrefab));
                _backgroundsOfPanels.Add(NGUITools.AddChild(_view.EndGameSubpanel, backgroundPrefab));
            }

            // end of game player's energy
            FillEndOfGameSubpanel();

            // found chest
            FillFoundChestSubpanel();

            if (_tarsiItem != null)
            {
                _infoBasicTarsiController = _tarsiItem.CreateDialogController(this, false, CharacterRenderToTexture.PivotType.Legs, false);
                _infoBasicTarsiController.Instantiate();
                _infoBasicTarsiController.PlayAnimation(CharacterType.AnimationEmotions[CharacterEmotion.Stand], null);

                _finishGameCharacterController = _tarsiItem.CreateDialogController(this, false, CharacterRenderToTexture.PivotType.Legs, false);
                _finishGameCharacterController.Instantiate();

                if (_view != null)
                {
                    _view.BaseInfoTarsiTexture.gameObject.SetActive(true);
                    _view.BaseInfoTarsiTexture.mainTexture = _infoBasicTarsiController.AsTexture();

                    _view.FinishGameCharacterTexture.gameObject.SetActive(true);
                    _view.FinishGameCharacterTexture.mainTexture = _finishGameCharacterController.AsTexture();
                }
            }

            ShowBaseInfoWindow(false);
        }

        /// <summary>
        /// Reward and purchase amounts are fractions shown as whole numbers: floor(x * 100), so
        /// 0.155 becomes 15.5 and then 15. The crystal cost is the Count of the first requirement
        /// that is a resource of the crystal type, or 0 when there is none.
        /// </summary>
        private void FillEndOfGameSubpanel()
        {
            var item = (Item as TempleDialogItem).TempleItem as AltarItem;
            _view.WatchVideoCountLabel.text = ((int)Math.Floor(item.Type.AdvertisimentEnergyReward * 100)).ToString();
            _view.BuyEnergyCountLabel.text = ((int)Math.Floor(item.CurrentBuyEnergyObject.EnergyCount * 100)).ToString();
            var buyRequirementObject = item.CurrentBuyEnergyObject.Cost.Find(x => x.Type == RequirementType.RESOURCE && x.Element == Toolbox.Instance.AdminData.ResourceTypes.CrystallsType.Id);
            _view.EndGameBuyEnergyButton.Cost = (buyRequirementObject != null) ? buyRequirementObject.Count : 0;
        }

        private void FillFoundChestSubpanel()
        {
            // Created only while the field is null.
            if (_foundTarsiChestView == null)
            {
                GameObject tarsiChestPrefab = Resources.Load<GameObject>("TarsiChestView");
                GameObject tarsiChestObject = NGUITools.AddChild(_view.FoundChestPivot, tarsiChestPrefab);

                _foundTarsiChestView = tarsiChestObject.GetComponent<TarsiChestDialogView>();
            }
        }
        #endregion

        #region Public GUI methods region
        private void ShowBaseInfoWindow(bool willBeShown)
        {
            if (_view != null)
            {
                _view.BaseInfoWindowObject.SetActive(willBeShown);
            }
        }

        /// <summary>
        /// The end-game panel is visible exactly when a game has started and the energy cannot open
        /// another cell; in that case the finish-game character also plays Sad. Both the item and
        /// the field raise this check again after energy changes.
        /// </summary>
        private void ShowNoEnergyPanel()
        {
            var item = (Item as TempleDialogItem).TempleItem as AltarItem;

            _view.EndGameSubpanel.SetActive(item.HasStartedGame && (item.IsEnergyEnoughToOpenMinigameCell == false));
            if (item.HasStartedGame && (item.IsEnergyEnoughToOpenMinigameCell == false))
            {
                _finishGameCharacterController.PlayAnimation(CharacterType.AnimationEmotions[CharacterEmotion.Sad], null);
            }
        }

        /// <summary>
        /// chestType defaults to null, so a call with only false just hides the panel; the chest
        /// view is filled and set to ClosedHot only when it is shown with a type.
        /// </summary>
        private void ShowFoundChestPanel(bool willBeVisible, TarsiChestType chestType = null)
        {
            _view.FoundChestSubpanel.SetActive(willBeVisible);

            if (willBeVisible && chestType != null)
            {
                _foundTarsiChestView.Fill(chestType.SpriteBase, chestType.SpriteOpened, chestType.SpriteClosed);
                _foundTarsiChestView.SetState(TarsiChestDialogView.State.ClosedHot, false);
            }
        }
        #endregion

        #region GUI updates of dynamic data halves
        /// <summary>
        /// Energy is refreshed before the visibility change in both directions, so the in-minigame
        /// bar is current when the gifts panel hides.
        /// </summary>
        private void ShowGiftsPanel(bool willBeVisible)
        {
            UpdateInMinigameEnergy();
            _view.GiftsPanel.SetActive(willBeVisible);
        }

        private void ShowChestsLimitWarning(bool willBeVisible)
        {
            if (_view != null)
            {
                _view.ChestsLimitWindowObject.SetActive(willBeVisible);
            }
        }

        /// <summary>
        /// Rebuilds the grid from scratch on each call: it removes the old children, adds one
        /// element per key or ingot resource, preselects the first with a count of 1, slides the
        /// submenu in when there are resources and out when there are none, and asks NGUI to lay
        /// the grid out again.
        /// </summary>
        private void FillGiftsTabGrid()
        {
            var item = (Item as TempleDialogItem).TempleItem as AltarItem;
            UIGrid grid = _view.ProductsGrid;
            UIScrollView scrollView = _view.ProductsScrollView;
            if (grid != null && scrollView != null)
            {
                List<ResourceSubtypes> typesOfResourcesToShow = new List<ResourceSubtypes>()
                {
                    ResourceSubtypes.KEYS_RESOURCE,
                    ResourceSubtypes.INGOT_RESOURCE
                };

                List<ResourceItem> resources = Toolbox.Instance.PlayerObserverData.ResourceItems.GetAllResourcesOfTypes(typesOfResourcesToShow, true, false);
                // Sorts keys before ingots by each subtype's index in the list; OrderBy keeps the
                // original order inside each group. For example, [ingot A, key B, ingot C] gets
                // indices 1, 0, 1 and becomes [B, A, C].
                resources = resources.OrderBy(x => typesOfResourcesToShow.IndexOf(x.ResourceType.GenesisType)).ToList();

                RemoveChildren(grid.gameObject);

                AltarGridElementView firstElementView = null;
                ResourceItem firstElement = null;
                for (int i = 0; i < resources.Count; i++)
                {
                    // Declared inside the loop, so each click closure captures its own resource.
                    var currentResource = resources.ElementAt(i);
                    var gridElement = NGUITools.AddChild(grid.gameObject, _gridElementPrefab);
                    AltarGridElementView gridItemView = gridElement.GetComponent<AltarGridElementView>();
                    if (gridItemView == null)
                    {
                        SystemInformationController.Debug("Grid script not found!", false);
                    }

                    gridItemView.Icon.SetSprite(currentResource.ResourceType.PrefabForUIName);
                    gridItemView.Button.SetButtonSprite(currentResource.ResourceType.PrefabForUIName);
                    // Shows the amount as "x " followed by the count, for example "x 12".
                    gridItemView.Count.text = "x " + currentResource.Count;

                    gridItemView.Button.onClick.Add(new EventDelegate(() =>
                    {
                        // Clicks are ignored while the item reports the gift panel as blocked.
                        if (!item.IsGiftsPanelBlocked)
                        {
                            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");

                            // Selecting an element slides the submenu in, loads that resource with
                            // a count of 1 and highlights the element.
                            _view.MovingSubmenu.TranslateScript.MoveForward(null, Ease.OutBack);
                            _view.MovingSubmenu.Fill(currentResource, 1);
                            UpdateStartGamePart();

                            SelectGiftsGridElement(gridItemView, grid.gameObject);
                        }
                    }));

                    if (i == 0)
                    {
                        firstElementView = gridItemView;
                        firstElement = currentResource;
                    }
                }

                // Preselects without the sliding call; the slide is decided below from the
                // resource count.
                if (firstElementView != null && firstElement != null)
                {
                    _view.MovingSubmenu.Fill(firstElement, 1);
                    SelectGiftsGridElement(firstElementView, grid.gameObject);
                }

                if (resources.Count > 0)
                {
                    _view.MovingSubmenu.TranslateScript.MoveForward(null, Ease.OutBack);
                }
                else
                {
                    _view.MovingSubmenu.TranslateScript.MoveBackward(null, Ease.InBack);
                }

                // Makes the NGUI grid reposition its children now that elements were added.
                grid.repositionNow = true;
            }
        }

        /// <summary>
        /// Resets every AltarGridElementView under the parent to a partly transparent white with
        /// its effect hidden, then gives the chosen element opaque white and shows its effect, so
        /// exactly one element looks selected.
        /// </summary>
        private void SelectGiftsGridElement(AltarGridElementView elementToSelect, GameObject gridParent)
        {
            var gridElementsToDeselect = gridParent.GetComponentsInChildren<AltarGridElementView>();
            var gridStandardHexColor = "FFFFFFCC";
            var gridStandardColor = new Color().FromHex(gridStandardHexColor);

            for (int i = 0; i < gridElementsToDeselect.Length; i++)
            {
                var gridElement = gridElementsToDeselect[i];
                gridElement.Icon.SetSpriteColor(gridStandardColor);
                gridElement.SelectedEffectObject.SetActive(false);
            }

            elementToSelect.Icon.SetSpriteColor(Color.white);
            elementToSelect.SelectedEffectObject.SetActive(true);
        }

        /// <summary>
        /// Builds a requirement from the submenu's selected resource and count and passes it to
        /// RequirementsManager.Spend. The first callback hands that requirement to
        /// item.OwnerMakesGift; the second calls MakeGift again, rebuilding the requirement from
        /// the current submenu state.
        /// </summary>
        private void MakeGift()
        {
            var item = (Item as TempleDialogItem).TempleItem as AltarItem;

            bool oldIsFriendModeState = Toolbox.Instance.isFriendModeActive;

            if (_view != null)
            {
                var giftRequirement = new Requirement(_view.MovingSubmenu.SelectedResource.ResourceType, _view.MovingSubmenu.Count);

                Toolbox.Instance.RequirementsManager.Spend(giftRequirement, null, () =>
                {
                    item.OwnerMakesGift(giftRequirement);
                }, () =>
                {
                    MakeGift();
                });
            }
            else
            {
                SystemInformationController.Debug("Moving submenu for altar not found! Can't make gift.", false);
            }
        }

        /// <summary>
        /// The start-game panel is hidden whenever friend mode is active.
        /// </summary>
        private void FillStartGamePanel()
        {
            var isFriendModeActive = Toolbox.Instance.isFriendModeActive;

            _view.StartGamePanel.gameObject.SetActive(!isFriendModeActive);
        }

        /// <summary>
        /// Adds a black background to the chests-limit window, which starts hidden.
        /// </summary>
        private void FillPopupSubpanels()
        {
            if (_view != null)
            {
                // chests panel
                GameObject backgroundPrefab = Toolbox.Instance.UserInterfacesManagerController.UniPrefabs.DialogBackground_Black;
                NGUITools.AddChild(_view.ChestsLimitWindowObject, backgroundPrefab);
            }

            ShowChestsLimitWarning(false);
        }

        /// <summary>
        /// Destroys any earlier renderer before making a new one, so repeated calls keep a single
        /// static controller; its one texture feeds two UI textures.
        /// </summary>
        private void FillStaticTarsi()
        {
            if (_staticTarsiController != null)
            {
                _staticTarsiController.Destroy();
                _staticTarsiController = null;
            }

            if (_tarsiItem != null)
            {
                _staticTarsiController = _tarsiItem.CreateDialogController(this, false, CharacterRenderToTexture.PivotType.Legs, false);
                _staticTarsiController.Instantiate();

                if (_view != null)
                {
                    _view.ChestsLimitTarsiTexture.gameObject.SetActive(true);
                    _view.ChestsLimitTarsiTexture.mainTexture = _staticTarsiController.AsTexture();

                    _view.StartGameTarsiTexture.gameObject.SetActive(true);
                    _view.StartGameTarsiTexture.mainTexture = _staticTarsiController.AsTexture();
                }
            }
        }

        /// <summary>
        /// The watch button appears only when isVisible is true and an ad is ready for this place;
        /// the no-ads label uses the exact negation, so exactly one of them shows. For example,
        /// isVisible true with no ready ad shows only the label.
        /// </summary>
        private void SetAvailabilityAdsButton(bool isVisible)
        {
            _view.EndGameWatchAdsButton.gameObject.SetActive(isVisible && Toolbox.Instance.ADsManager.HasReadyADs(ADsManager.PlaceType.AltarMinigameRestoreMinigameEnergy));
            _view.EndGameWatchAdsNoAdsLabelObject.SetActive(isVisible == false || Toolbox.Instance.ADsManager.HasReadyADs(ADsManager.PlaceType.AltarMinigameRestoreMinigameEnergy) == false);
        }

        /// <summary>
        /// Only requests the ad; no energy is granted here.
        /// </summary>
        private void WatchAD()
        {
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
            Toolbox.Instance.ADsManager.ShowADs(ADsManager.PlaceType.AltarMinigameRestoreMinigameEnergy);
        }

        // Event reactions

        private void UpdateGiftDependablePart()
        {
            // Runs after the item's UpdateAfterGiftData event: resource counts changed, so the
            // grid is rebuilt, and energy and the start button are refreshed.
            FillGiftsTabGrid();
            UpdateInMinigameEnergy();
            UpdateStartGamePart();
        }

        /// <summary>
        /// OwnProgressCapacityPercents is used as a fraction: as is for both progress bars, and
        /// rounded after multiplying by 100 for the counters. For example, 0.456 gives 45.6, which
        /// is shown as 46.
        /// </summary>
        private void UpdateInMinigameEnergy()
        {
            var item = (Item as TempleDialogItem).TempleItem as AltarItem;

            if (_view != null)
            {
                _view.GiftPanelEnergyProgressBar.value = (float)item.OwnProgressCapacityPercents;
                _view.GiftPanelEnergyCounter.text = Mathf.RoundToInt((float)item.OwnProgressCapacityPercents * 100).ToString();

                _view.InMinigameEnergyProgressBar.value = (float)item.OwnProgressCapacityPercents;
                _view.InMinigameEnergyCounter.text = Mathf.RoundToInt((float)item.OwnProgressCapacityPercents * 100).ToString();
            }
        }

        /// <summary>
        /// The start button, and the character texture beside it, show when a game has already
        /// started or when the energy is enough to open a cell.
        /// </summary>
        private void UpdateStartGamePart()
        {
            var item = (Item as TempleDialogItem).TempleItem as AltarItem;

            if (_view != null)
            {
                var isShowStartButton = item.HasStartedGame || item.IsEnergyEnoughToOpenMinigameCell;
                _view.StartGameButton.gameObject.SetActive(isShowStartButton);
                _view.StartGameTarsiTexture.gameObject.SetActive(isShowStartButton);
            }
        }

        /// <summary>
        /// A negative FindFirstEmptySlot means the tarsi house has no free slot. Only a game that
        /// has not started yet is stopped for this, and the warning then offers the tarsi house or
        /// playing anyway.
        /// </summary>
        private void AttemptToStartMinigame()
        {
            var item = (Item as TempleDialogItem).TempleItem as AltarItem;

            if (!item.HasStartedGame && Toolbox.Instance.DynamicData.TarsiHouseItem.FindFirstEmptySlot() < 0)
            {
                ShowChestsLimitWarning(true);
            }
            else
            {
                ConfirmStartingGame();
            }
        }

        /// <summary>
        /// Only asks the item for data; the field is built later in BeginMinigame, when the item
        /// raises StarNewMinigame.
        /// </summary>
        private void ConfirmStartingGame()
        {
            var item = (Item as TempleDialogItem).TempleItem as AltarItem;
            item.MinigameGetData();
        }

        /// <summary>
        /// Builds the field from the item's current cell, updates energy and hides the gifts panel
        /// to reveal the minigame.
        /// </summary>
        private void BeginMinigame()
        {
            if (_view != null)
            {
                var item = (Item as TempleDialogItem).TempleItem as AltarItem;

                _view.MinigameField.Create(item.MinigameCurrentCell);

                UpdateInMinigameEnergy();
                ShowGiftsPanel(false);
            }
        }

        /// <summary>
        /// Raised by the item when the game ends; returns to the gifts panel.
        /// </summary>
        private void FinishGame()
        {
            var item = (Item as TempleDialogItem).TempleItem as AltarItem;

            ShowGiftsPanel(true);
        }
        #endregion

        #region clearing
        /// <summary>
        /// Mirrors LinkEvents. Clear removes every listener on each button, while the event
        /// removals use the same method groups that were added, which compare equal as delegates.
        /// </summary>
        public override void UnLinkEvents()
        {
            base.UnLinkEvents();

            _view.CloseButton.onClick.Clear();
            _view.InformationGiftsPanelButton.onClick.Clear();
            _view.InformationMinigameButton.onClick.Clear();
            _view.BaseInfoCloseButton.onClick.Clear();
            _view.MovingSubmenu.MakeGiftButton.onClick.Clear();
            _view.MovingSubmenu.MinusButton.onClick.Clear();
            _view.MovingSubmenu.PlusButton.onClick.Clear();
            _view.StartGameButton.onClick.Clear();
            _view.ChestsLimitToTarsiButton.onClick.Clear();
            _view.ChestsLimitPlayAnywayButton.onClick.Clear();
            _view.ShowGiftsPanelInMinigameButton.onClick.Clear();
            _view.EndGameConfirmFinishGameButton.onClick.Clear();
            _view.EndGameWatchAdsButton.onClick.Clear();
            _view.EndGameBuyEnergyButton.onClick.Clear();
            _view.FoundChestToTarsiButton.onClick.Clear();

            Toolbox.Instance.ADsManager.OnRewardedVideoAvailabilityChanged -= SetAvailabilityAdsButton;

            var item = (Item as TempleDialogItem).TempleItem as AltarItem;
            item.UpdateAfterGiftData -= UpdateGiftDependablePart;
            item.StarNewMinigame -= BeginMinigame;
            item.BlockGiftPanel -= BlockGiftPanel;
            item.BlockMinigame -= BlockMinigamePanel;
            item.FinishMinigame -= FinishGame;
            item.ObstacleRemoved -= _view.MinigameField.ObstacleRemovedSuccessfully;
            item.GotAdditionalEnergy -= ShowNoEnergyPanel;

            _view.MinigameField.ShowNoEnergyPanel -= ShowNoEnergyPanel;
            _view.MinigameField.ShowFoundChestPanel -= ShowFoundChestPanel;
            _view.MinigameField.ObstacleDialogView.DragItem.OnMovingProcess -= _view.MinigameField.OnObstacleRequirementMovingProcess;
            _view.MinigameField.CloseDialog -= Close;

            GlobalEventDispatcher.Instance.RemoveEventListener<AltarMinigameObstacleRequirementPutEvent>(_view.MinigameField.OnObstaclePutRequirement);
        }

        /// <summary>
        /// Resets the scroll view, destroys the friend controller and clears the minigame field. It
        /// then detaches each UI texture before destroying the renderer behind it, destroys the
        /// recorded backgrounds and destroys the found-chest view.
        /// </summary>
        protected override void ClearDialog()
        {
            base.ClearDialog();
            _view.ProductsScrollView.ResetPosition();

            if (_currentFriendController != null)
            {
                _currentFriendController.Destroy();
            }
            _currentFriendController = null;

            _view.MinigameField.Clear();

            // cut off textures - rendertotexture will not update if parentts are undisplayed!
            if (_staticTarsiController != null)
            {
                _view.ChestsLimitTarsiTexture.gameObject.SetActive(false);
                _view.ChestsLimitTarsiTexture.mainTexture = null;

                _view.StartGameTarsiTexture.gameObject.SetActive(false);
                _view.StartGameTarsiTexture.mainTexture = null;

                _staticTarsiController.Destroy();
            }

            if (_infoBasicTarsiController != null)
            {
                _view.BaseInfoTarsiTexture.gameObject.SetActive(false);
                _view.BaseInfoTarsiTexture.mainTexture = null;
                _infoBasicTarsiController.Destroy();
            }

            if (_finishGameCharacterController != null)
            {
                _view.FinishGameCharacterTexture.gameObject.SetActive(false);
                _view.FinishGameCharacterTexture.mainTexture = null;
                _finishGameCharacterController.Destroy();
            }

            if (_backgroundsOfPanels != null)
            {
                // Removes the front entry each pass until the list is empty; entries whose object
                // Unity already destroyed are skipped but still removed.
                while (_backgroundsOfPanels.Count > 0)
                {
                    if (_backgroundsOfPanels[0] != null)
                    {
                        GameObject.Destroy(_backgroundsOfPanels[0]);
                    }
                    _backgroundsOfPanels.RemoveAt(0);
                }
            }

            // this found chest
            if (_foundTarsiChestView != null)
            {
                GameObject.Destroy(_foundTarsiChestView.gameObject);
            }
        }
        #endregion

        #region worker methods region
        /// <summary>
        /// Destroy is called on each direct child; FillGiftsTabGrid uses this to empty the grid
        /// before rebuilding it.
        /// </summary>
        private void RemoveChildren(GameObject objectToClearChildren)
        {
            List<GameObject> children = objectToClearChildren.GetChildren();
            for (int i = 0; i < children.Count; i++)
            {
                UnityEngine.Object.Destroy(children[i]);
            }
        }

        /// <summary>
        /// Blocks only the moving submenu; grid clicks check IsGiftsPanelBlocked on the item
        /// themselves.
        /// </summary>
        private void BlockGiftPanel(bool willBeBlocked)
        {
            bool shouldBeDisabled = willBeBlocked == false;
            _view.MovingSubmenu.Block(willBeBlocked);
        }

        /// <summary>
        /// shouldBeDisabled holds true when the panel is not blocked, and it is passed to
        /// EnableButton, so the start and end-game buttons are enabled exactly when willBeBlocked
        /// is false.
        /// </summary>
        private void BlockMinigamePanel(bool willBeBlocked)
        {
            bool shouldBeDisabled = willBeBlocked == false;

            _view.StartGameButton.EnableButton(shouldBeDisabled);
            _view.MinigameField.Block(willBeBlocked);

            _view.EndGameBuyEnergyButton.EnableButton(shouldBeDisabled);
            _view.EndGameConfirmFinishGameButton.EnableButton(shouldBeDisabled);
            _view.EndGameWatchAdsButton.EnableButton(shouldBeDisabled);
        }

        /// <summary>
        /// Applies one block state to the gift and minigame panels together.
        /// </summary>
        private void BlockAll(bool willBeBlocked)
        {
            BlockGiftPanel(willBeBlocked);
            BlockMinigamePanel(willBeBlocked);
        }
        #endregion
    }
}
