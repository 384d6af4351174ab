/*
 * Controls a library building in the scene: loads its prefab, shows a ghost until it is restored,
 * and routes taps by restoration state. Interact sends RESTORE_NODES to the restore toolbar,
 * finished restoring to item.Restore, ongoing restoring to the boost toolbar, and a restored
 * library to its dialog. Update, called on item events and new tea chips, keeps a plain indicator
 * and a countdown indicator in step with the state. TempleRestored reveals the building, drops the
 * rewards and spawns the totem with an effect. LinkEvents and UnLinkEvents must stay paired, since
 * both the item and the tea chip list hold handlers.
 */
using System;
using Assets.Arch.Events;
using Assets.Common;
using DG.Tweening;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities
{
    public class LibraryController : PlaceableController
    {
        /// <summary>
        /// Subtracted from the pivot point, so the effect sits at pivot + (2, -5, 0).
        /// </summary>
        private Vector3 _delta = new Vector3(-2f, 5f);
        private float _timeForBlink = 0.75f;
        private InputListener _inputListener;
        private TempleView _templeView;
        private Sequence _totemAnimation;
        private LibraryNVT _simpleNVT;
        private LibraryTimerNVTController _timerNVT;
        private GameObject _upgradeEffectPrefab;
        private GameObject _upgradeEffect;
        private TotemController _totem;
        /// <summary>
        /// Set when a tea chip is collected and cleared when the restored dialog opens; while true
        /// the plain indicator stays visible with its tea chip flag on.
        /// </summary>
        private bool _haveNewChips;

        public LibraryController(LibraryItem item)
            : base(item, Toolbox.Instance.SceneController)
        {
            Prefab = Resources.Load<GameObject>(item.LibraryRoomType.PrefabForSceneName);
            _upgradeEffectPrefab = Resources.Load<GameObject>("BarnStockUpgradeEffect");
            _haveNewChips = false;
        }

        public override bool Instantiate()
        {
            bool instantiated = base.Instantiate();
            if (instantiated)
            {
                // The view must exist before LinkEvents looks up the InputListener in it, and
                // Update runs last so the indicators match the state. Only an already restored
                // library gets its totem here; otherwise TempleRestored creates it.
                InstantiateController();
                LinkEvents();
                OccupyPlace();
                Update();

                LibraryItem item = Item as LibraryItem;
                if (item.IsRestored)
                {
                    InstantiateTotem(item.TotemItem.StartProducingTime);
                }
            }

            return instantiated;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();

            var item = Item as LibraryItem;
            _templeView = GameObject.GetComponent<TempleView>();

            if (_templeView == null)
                throw new Exception("Temple view not found!");

            if (!item.IsRestored)
            {
                // Inactive children are included so every descendant is hidden; the root is
                // skipped because disabling it would also hide the ghost enabled just after.
                var allObjects = this.GameObject.GetComponentsInChildren<Transform>(true);
                foreach (var obj in allObjects)
                {
                    var objGameObj = obj.gameObject;
                    if (objGameObj != GameObject)
                        objGameObj.SetActive(false);
                }

                _templeView.Gost.SetActive(true);
            }
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            _inputListener = GameObject.GetComponentInChildren<InputListener>();
            if (_inputListener != null)
            {
                _inputListener.AddListener<PushEvent>(Interact);
            }

            var item = Item as LibraryItem;
            item.Update += Update;
            item.OpenMainDialogEv += Interact;
            item.Block += BlockPlaceableController;
            item.TempleRestored += TempleRestored;

            Toolbox.Instance.PlayerObserverData.TeaChipItems.OnCollectTeaChip += NewChipFound;
        }

        private void TempleRestored(int totemStartTime)
        {
            var item = Item as LibraryItem;

            // Removes an effect left by an earlier call so only one exists.
            if (_upgradeEffect != null)
            {
                GameObject.DestroyImmediate(_upgradeEffect);
            }

            var allObjects = this.GameObject.GetComponentsInChildren<Transform>(true);
            foreach (var obj in allObjects)
            {
                var objGameObj = obj.gameObject;
                if (objGameObj != GameObject)
                    objGameObj.SetActive(true);
            }

            _templeView.Gost.SetActive(false);

            // Each reward is dropped and collected at the building's position.
            for (int i = 0; i < item.LibraryRoomType.RewardForRestore.Count; i++)
            {
                var req = item.LibraryRoomType.RewardForRestore[i];

                Toolbox.Instance.RequirementsManager.DropAndCollect(req, GameObject.transform.position, true, null);
            }

            InstantiateTotem(totemStartTime);

            // Created after InstantiateTotem because PlaceAbove needs the totem's GameObject.
            _upgradeEffect = GameObject.Instantiate(_upgradeEffectPrefab);
            _upgradeEffect.transform.position = GameObject.GetComponent<WindowToControllerPivotPoint>().PivotPoint.position - _delta;
            _upgradeEffect.transform.parent = GameObject.transform;
            _upgradeEffect.PlaceAbove(_totem.GameObject);
        }

        private void InstantiateTotem(int totemStartTime)
        {
            var item = Item as LibraryItem;

            _totem = new TotemController(item.TotemItem, Toolbox.Instance.SceneController);
            _totem.Instantiate();
            // The start time is assigned after the totem controller is instantiated, and
            // CalculateData runs after that assignment.
            item.TotemItem.StartProducingTime = totemStartTime;

            item.TotemItem.CalculateData();
        }

        /// <summary>
        /// Parameterless form used as the OpenMainDialogEv handler.
        /// </summary>
        public void Interact()
        {
            Interact(null);
        }

        public override void Interact(InputEvent e)
        {
            base.Interact(e);

            var item = Item as LibraryItem;

            // Does nothing outside normal mode. A library above the player's level gets a
            // coming-soon dialog instead, and one on a closed zone gets the zone-closed popup.
            if (Toolbox.Instance.isNormalModeActive)
            {
                if (item.LibraryRoomType.LevelAvaliable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level)
                {
                    var positions = GridUtils.CalculatePositionWithShape(item.LibraryRoomType.Shape, item.Position);
                    bool isOnOpenedZone = Toolbox.Instance.DynamicData.ZoneItems.IsOnOpenedZone(positions);

                    if (isOnOpenedZone)
                    {
                        if (item.State == StructureState.RESTORE_NODES)
                        {
                            OpenRestoreToolbar();
                        }
                        else if ((item.State == StructureState.RESTORING) && (item.TimeToFinishRestore <= 0))
                        {
                            item.Restore();
                        }
                        else if (item.State == StructureState.RESTORING)
                        {
                            OpenBoostRestoreToolbar();
                        }
                        else if (item.IsRestored)
                        {
                            // Opening the dialog counts as seeing the new chips, so the flag and
                            // the plain indicator go away.
                            _haveNewChips = false;
                            DestroySimpleNVT();

                            var dialog = LibraryDialogController.CreateDialog(item, this);
                            dialog.Instantiate();
                        }
                    }
                    else
                    {
                        ComingSoonFabric.InstantiateZoneClosedPopup(positions);
                    }
                }
                else
                {
                    var dialog = ComingSoonFabric.CreateDialog(item.LibraryRoomType.Name, "coming_soon_earth_temple", "tf_tiser_library",
                        string.Format(Localization.Get("coming_soon_everything"), item.LibraryRoomType.LevelAvaliable));
                    dialog.Instantiate();
                }
            }
        }

        public override void Update()
        {
            var item = Item as LibraryItem;

            // Parsed as A || ((B && C) || D): the plain indicator shows for RESTORE_NODES, for
            // RESTORING with exactly 0 left, or when new chips exist. Example: RESTORING with 0
            // shows the plain indicator and the block below destroys the timer one.
            if ((item.State == StructureState.RESTORE_NODES)
                || ((item.State == StructureState.RESTORING) && (item.TimeToFinishRestore == 0) || _haveNewChips))
            {
                FillSimpleNVT();
            }
            else
            {
                DestroySimpleNVT();
            }

            // The countdown indicator exists only while restoring time is positive.
            if ((item.State == StructureState.RESTORING) && (item.TimeToFinishRestore > 0))
            {
                FillTimerNVT();
            }
            else
            {
                DestroyTimerNVT();
            }
        }

        private void OpenRestoreToolbar()
        {
            LibraryItem item = Item as LibraryItem;

            Toolbox.Instance.UserInterfacesManager.CloseToolbar(false);

            // Acts only when this toolbar is not already open; the toolbar is built in the
            // callback after the camera has moved to the building.
            if (Toolbox.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(LibraryRestoreToolbar), this, false))
            {
                Toolbox.Instance.UserInterfacesManager.CloseToolbar(false);

                CameraUtils.MoveToObject(this.GameObject, Vector3.zero, () =>
                {
                    LibraryRestoreToolbar toolbar = LibraryRestoreToolbar.CreateToolbar(item, this);
                    toolbar.Instantiate();
                }, null);
            }
        }

        private void OpenBoostRestoreToolbar()
        {
            LibraryItem item = Item as LibraryItem;

            // Same flow as OpenRestoreToolbar, but it opens the boost toolbar.
            if (Toolbox.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(LibraryBoostRestoreController), this, false))
            {
                Toolbox.Instance.UserInterfacesManager.CloseToolbar(false);

                CameraUtils.MoveToObject(this.GameObject, Vector3.zero, () =>
                {
                    LibraryBoostRestoreController toolbar = LibraryBoostRestoreController.CreateToolbar(item, this);
                    toolbar.Instantiate();
                }, null);
            }
        }

        private void FillSimpleNVT()
        {
            LibraryItem item = Item as LibraryItem;
            // Created lazily, otherwise refreshed; the flag is set before Instantiate so the first
            // display already reflects it.
            if (_simpleNVT == null)
            {
                _simpleNVT = new LibraryNVT(item, this);
                _simpleNVT.IsCollectTeaChip = _haveNewChips;
                _simpleNVT.Instantiate();
            }
            else
            {
                _simpleNVT.IsCollectTeaChip = _haveNewChips;
                _simpleNVT.Update();
            }
        }

        private void FillTimerNVT()
        {
            LibraryItem item = Item as LibraryItem;
            if (_timerNVT == null)
            {
                _timerNVT = new LibraryTimerNVTController(item, this);
                _timerNVT.Instantiate();
            }
            else
            {
                _timerNVT.Update();
            }
        }

        /// <summary>
        /// Hides or shows the indicators without destroying them, so Update can still refresh them
        /// later.
        /// </summary>
        public void ShowNVT(bool isVisible)
        {
            if (_simpleNVT != null)
                _simpleNVT.GameObject.SetActive(isVisible);

            if (_timerNVT != null)
                _timerNVT.GameObject.SetActive(isVisible);
        }

        private void DestroySimpleNVT()
        {
            if (_simpleNVT != null)
            {
                // Cleared to null so the next Fill call builds a fresh indicator.
                _simpleNVT.Destroy();
                _simpleNVT = null;
            }
        }

        private void DestroyTimerNVT()
        {
            if (_timerNVT != null)
            {
                _timerNVT.Destroy();
                _timerNVT = null;
            }
        }

        private void NewChipFound()
        {
            // Refreshes at once so the plain indicator appears without waiting for an item event.
            _haveNewChips = true;
            Update();
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();
            if (_inputListener != null)
            {
                // Removes every listener on the input listener, not only Interact.
                _inputListener.RemoveAllListeners();
            }

            var item = Item as LibraryItem;
            item.Update -= Update;
            item.OpenMainDialogEv -= Interact;
            item.Block -= BlockPlaceableController;
            item.TempleRestored -= TempleRestored;

            Toolbox.Instance.PlayerObserverData.TeaChipItems.OnCollectTeaChip -= NewChipFound;
        }
    }
}
