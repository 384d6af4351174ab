/*
 * Shows the popup for unlocking a map zone, built from the UnlockZone prefab and driven by the
 * ZoneItem it was created for. The caller must set the mode before Instantiate, because LinkEvents
 * and FillPanel both branch on it. In Closed mode the popup only offers a jump to a linked zone.
 * In AvailableToBuy mode it shows the cost and level checks, with buttons to open the zone or buy
 * whatever is missing. Two cached flags, filled by RefreshRequiremenets, decide which check marks
 * and buy buttons are visible. The zone item's Block, BlockBuyLevelButton and Update events keep
 * the panel current until UnLinkEvents detaches them.
 */
using System;
using Assets.Arch.Mvc;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
    public class OpenZonePanel : PopupPanelController
    {
        /// <summary>
        /// Component on the instantiated prefab. It stays null until InstantiateController runs, so
        /// handlers that can fire earlier check it first.
        /// </summary>
        private UnblockZonePopupPanel _view;
        private OpenZonePanelMode _mode;
        /// <summary>
        /// Tutorial hand pointer, created only in AvailableToBuy mode during a tutorial stage and
        /// released by DestroyHandles.
        /// </summary>
        private TouchingHandleStatic _staticHandle;

        public OpenZonePanel(ZoneItem item, Controller parent) : base(item, parent)
        {
            Prefab = Resources.Load<GameObject>("UnlockZone");
        }

        public override void InstantiateController()
        {
            base.InstantiateController();
            _view = GameObject.GetComponent<UnblockZonePopupPanel>();
        }

        /// <summary>
        /// After the base call succeeds, the handlers are wired and the item's current block states
        /// are applied once, so the buttons start correct without waiting for an event.
        /// </summary>
        public override bool Instantiate()
        {
            var result = base.Instantiate();
            if (result)
            {
                LinkEvents();
                ZoneItem zoneItem = Item as ZoneItem;
                BlockZone(zoneItem.IsBlocked);
                BlockLevelButton(zoneItem.IsBuyLevelButtonBlocked);
            }
            return result;
        }

        /// <summary>
        /// Cached result of the toll check, read by UpdateMainPart and UpdateRequirementsPart. It
        /// is stale until RefreshRequiremenets runs.
        /// </summary>
        private bool _haveRequirements;

        private bool _haveLevel;

        /// <summary>
        /// Must run before the Update*Part methods, since they only read the two cached flags and
        /// never query the item themselves.
        /// </summary>
        public void RefreshRequiremenets()
        {
            ZoneItem zoneItem = Item as ZoneItem;
            _haveRequirements=Toolbox.Instance.RequirementsManager.Has(zoneItem.ZoneType.TollForOpen);
            _haveLevel = zoneItem.IsAvailbale;
        }

        public void SetPanelMode(OpenZonePanelMode mode)
        {
            _mode = mode;
        }

        /// <summary>
        /// Subscribes to the item's events in both modes. Click handlers are attached only to the
        /// buttons of the current mode, so _mode has to be set before this runs.
        /// </summary>
        public override void LinkEvents()
        {
            ZoneItem zoneItem = Item as ZoneItem;
            zoneItem.Block += BlockZone;
            zoneItem.BlockBuyLevelButton += BlockLevelButton;
            zoneItem.Update += Update;

            if (_mode == OpenZonePanelMode.Closed)
            {
                // Moves the camera to a linked zone that can be opened and selects it there.
                // Nothing happens if no such zone exists, if it is this same zone, or if it has no
                // live ZoneController.
                _view.GoToBlockingZoneButton.onClick.Add(new EventDelegate(() =>
                {
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                    ZoneItem otherZoneItem = zoneItem.FindLinkedAvailableZone();
                    if (otherZoneItem != null &&otherZoneItem.Id!=zoneItem.Id)
                    {
                        ZoneController otherController = Item.FindExistingController(otherZoneItem,typeof(ZoneController)) as ZoneController;
                        if (otherController != null)
                        {
                            // Selection is deferred to the camera callback. Selecting the zone
                            // raises its Select event, which the target ZoneController answers by
                            // opening its own popup.
                            Assets.Common.CameraUtils.MoveToObject(otherController.MainParent, Vector3.zero,
                                () => { otherZoneItem.MakeSelect(true); }, null, 1f, -1f);
                        }

                    }
                }));
            }
            else
            {
                _view.OpenZoneButton.onClick.Add(new EventDelegate(() =>
                {
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                    zoneItem.OpenZone();
                    if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                    {
                        // During a tutorial, opening the zone counts as the tutorial goal for this
                        // panel.
                        Assets.Arch.Events.GlobalEventDispatcher.Instance.DispatchEvent(
                            new Assets.Arch.Events.GoalAccomplishedEvent(this));
                    }
                    Toolbox.Instance.UserInterfacesManager.ClosePopupPanel();
                }));
                // Two-tap purchase: the first click only arms the button's confirmation state, and
                // the second click buys the missing resources, refreshes the cached flags and the
                // affected parts, then disarms it.
                _view.BuyRequiredCostButton.onClick.Add(new EventDelegate(() =>
                {
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                    if (!_view.BuyRequiredCostButton.IsConfirmationActive)
                    {
                        _view.BuyRequiredCostButton.IsConfirmationActive =true;
                    }
                    else
                    {
                        zoneItem.BuyNotEnoughResources();
                        RefreshRequiremenets();
                        UpdateRequirementsPart();
                        UpdateMainPart();
                        _view.BuyRequiredCostButton.IsConfirmationActive = false;
                    }

                }));
                // Same two-tap confirmation as the cost button, applied to the level permission.
                _view.BuyRequiredLevelButton.onClick.Add(new EventDelegate(() =>
                {
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                    if (!_view.BuyRequiredLevelButton.IsConfirmationActive)
                    {
                        _view.BuyRequiredLevelButton.IsConfirmationActive = true;
                    }
                    else
                    {
                        zoneItem.BuyLevelPermission();
                        RefreshRequiremenets();
                        UpdateLevelPart();
                        UpdateMainPart();
                        _view.BuyRequiredLevelButton.IsConfirmationActive = false;
                    }

                }));
            }

            base.LinkEvents();
      }

        /// <summary>
        /// Toggles the widgets that match the mode. The title depends only on neighbour blocking.
        /// In AvailableToBuy mode Update fills the detailed fields.
        /// </summary>
        protected override void FillPanel()
        {
            var zoneItem = Item as ZoneItem;
            _view.ClosedWidget.SetActive(_mode== OpenZonePanelMode.Closed);
            _view.ReadyWidget.SetActive(_mode == OpenZonePanelMode.AvailableToBuy);

            _view.TitleLabel.SetKey(zoneItem.IsNotBlockedByNeighbourZones
                ? "Text_zone_new_territory"
                : "Text_zone_locked_territory");

            if (_mode == OpenZonePanelMode.Closed)
            {
                _view.NeighbourLabel.SetKey("Text_zone_not_awaliable_neighbors");
            }
            else
            {
                Update();
                if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                {
                    // The hand pointer is parented to the open button and reset to its local
                    // origin, so it points at the button wherever the button sits.
                    _staticHandle = new TouchingHandleStatic(minimalTime: 0.2f, orientation: TouchingHandleStatic.HandOrientation.RightTop);
                    _staticHandle.Instantiate();
                    _staticHandle.GameObject.transform.parent = _view.OpenZoneButton.transform;
                    _staticHandle.GameObject.transform.localPosition = Vector3.zero;
                }
            }

        }

        /// <summary>
        /// Redraws all cost and level fields. It reads TollForOpen[0], so the zone type needs at
        /// least one toll entry. The buy buttons get a crystal price only for the checks the player
        /// fails.
        /// </summary>
        public override void Update()
        {
            base.Update();
            ZoneItem zoneItem = Item as ZoneItem;

            Requirement requrement = zoneItem.ZoneType.TollForOpen[0];

            RefreshRequiremenets();
            UpdateMainPart();

            _view.Cost.text = requrement.Count.ToString();
            UpdateRequirementsPart();
            if (!_haveRequirements)
            {
                _view.BuyRequiredCostButton.Cost = zoneItem.ZoneType.NotEnoughOfRequrementCost.Count;
                _view.BuyRequiredCostButton.Fill("Buttons_buy", Toolbox.Instance.AdminData.ResourceTypes.CrystallsType.PrefabForUIName);
            }

            _view.Level.text = zoneItem.ZoneType.LevelForAvailable.ToString();
            UpdateLevelPart();
            if (!_haveLevel)
            {
                _view.BuyRequiredLevelButton.Cost = zoneItem.ZoneType.NotEnoughtOfLevelCost.Count;
                _view.BuyRequiredLevelButton.Fill("Buttons_buy", Toolbox.Instance.AdminData.ResourceTypes.CrystallsType.PrefabForUIName);
            }
        }

        private void UpdateMainPart()
        {
            // The open button appears only when both checks pass, for example when the resources
            // are owned but the level is not, the button is hidden.
            _view.OpenZoneButton.gameObject.SetActive(_haveLevel && _haveRequirements);
        }

        private void UpdateRequirementsPart()
        {
            _view.IsCostCompleted.gameObject.SetActive(_haveRequirements);
            _view.BuyRequiredCostButton.gameObject.SetActive(!_haveRequirements);
            // Any half-finished confirmation is cancelled whenever this part is redrawn, so a
            // later single click cannot complete a stale purchase.
            _view.BuyRequiredCostButton.IsConfirmationActive = false;
        }

        private void UpdateLevelPart()
        {
            _view.IsLevelCompleted.gameObject.SetActive(_haveLevel);
            _view.BuyRequiredLevelButton.gameObject.SetActive(!_haveLevel);
            _view.BuyRequiredLevelButton.IsConfirmationActive = false;
        }

        /// <summary>
        /// Disables the open button while the item reports itself blocked, without hiding it.
        /// </summary>
        public void BlockZone(bool shouldBeBlocked)
        {
            if (_view != null)
            {
                _view.OpenZoneButton.EnableButton(!shouldBeBlocked);
            }
        }

        /// <summary>
        /// On unblock, the level flag is re-read, because the level check may have changed while
        /// the button was disabled.
        /// </summary>
        public void BlockLevelButton(bool shouldBeBlocked)
        {
            if (_view != null)
            {
                _view.BuyRequiredLevelButton.EnableButton(!shouldBeBlocked);
                if (!shouldBeBlocked)
                {
                    RefreshRequiremenets();
                    UpdateLevelPart();
                }
            }
        }

        /// <summary>
        /// Clears all four click lists, including those of the mode that were never filled, so
        /// handlers cannot pile up if events are linked again.
        /// </summary>
        public override void UnLinkEvents()
        {
            ZoneItem zoneItem = Item as ZoneItem;
            zoneItem.Block -= BlockZone;
            zoneItem.BlockBuyLevelButton -= BlockLevelButton;
            zoneItem.Update -= Update;
            _view.GoToBlockingZoneButton.onClick.Clear();
            _view.OpenZoneButton.onClick.Clear();
            _view.BuyRequiredCostButton.onClick.Clear();
            _view.BuyRequiredLevelButton.onClick.Clear();
            base.UnLinkEvents();
        }

        private void DestroyHandles()
        {
            if (_staticHandle != null)
            {
                _staticHandle.Destroy();
                _staticHandle = null;
            }
        }

        /// <summary>
        /// Events are detached before the base hides the panel, so item events cannot touch a view
        /// that is being torn down.
        /// </summary>
        public override void HideAndDestroy(Action callback = null)
        {
            UnLinkEvents();
            base.HideAndDestroy(callback);
        }

        /// <summary>
        /// Deselecting the zone raises its Select(false) event, which lets the zone's controller
        /// drop its highlight when the popup goes away.
        /// </summary>
        public override void Destroy(Item item = null)
        {
            ZoneItem zoneItem = Item as ZoneItem;
            if (zoneItem != null)
            {
                zoneItem.MakeSelect(false);
            }
            DestroyHandles();
            base.Destroy(item);
        }

        /// <summary>
        /// Closed means neighbouring zones still block this one, and AvailableToBuy means it can be
        /// paid for and opened.
        /// </summary>
        public enum OpenZonePanelMode
        {
            Closed,
            AvailableToBuy
        }
    }
}
