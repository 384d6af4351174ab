/*
 * Runs a placeable air temple in the scene. It shows a ghost view until the item is restored, then
 * switches to the full view with reward drops, a totem and an upgrade effect. Instantiate runs the
 * base step, then sets up the view, subscribes to input, item and player-community events,
 * occupies the place and calls Update. If the temple is already restored it also adds the totem at
 * once. Update keeps a restoration NVT only while the temple is unrestored, and a community NVT
 * while the player has a current community. Taps and the item's dialog request both go through
 * Interact.
 */
using Assets.Arch.Events;
using Assets.Common;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities
{
    public class AirTempleController : PlaceableController
    {
        /// <summary>
        /// Both prefabs are loaded once here. The effect prefab is only instantiated later, in
        /// TempleRestored.
        /// </summary>
        public AirTempleController(AirTempleItem item) : base(item, Toolbox.Instance.SceneController)
        {
            Prefab = Resources.Load<GameObject>(item.AirTempleType.PrefabForSceneName);
            _upgradeEffectPrefab = Resources.Load<GameObject>("BarnStockUpgradeEffect");
        }

        private Assets.Arch.Events.InputListener _inputListener;
        /// <summary>
        /// This offset is subtracted from the pivot point. A pivot of (10, 10, 0) places the
        /// upgrade effect at (12, 5, 0).
        /// </summary>
        private Vector3 _delta = new Vector3(-2, 5);
        private TempleView _templeView;
        private AirTempleNVT _NVT;
        private CommunityNVT _communityNVT;
        private GameObject _upgradeEffectPrefab;
        private GameObject _upgradeEffect;
        private TotemController _totem;

        public override bool Instantiate()
        {
            bool instantiated = base.Instantiate();
            // Nothing else runs unless the base instantiation succeeded.
            if (instantiated)
            {
                // This must run before Update, because CeremonyNVTUpdate reads _templeView, which
                // is set here.
                InstantiateController();
                LinkEvents();
                OccupyPlace();
                Update();
                if ((Item as AirTempleItem).IsRestored)
                {
                    // Passing the stored start time lets production carry on from the saved state
                    // instead of restarting.
                    InstantiateTotem((Item as AirTempleItem).TotemItem.StartProducingTime);
                }
            }
            return instantiated;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();
            var item = Item as AirTempleItem;

            _templeView = GameObject.GetComponent<TempleView>();
  
            // Throwing here means every later use of _templeView can assume it is non-null.
            if (_templeView == null)
                throw new System.Exception("Temple view not found!");

            if (!item.IsRestored)
            {
                // Inactive children are included. The root is skipped so the temple object itself
                // stays active.
                Transform[] allChildren = GameObject.GetComponentsInChildren<Transform>(true);
                foreach (Transform child in allChildren)
                {
                    GameObject childGO = child.gameObject;
                    if (childGO != GameObject)
                        childGO.SetActive(false);
                }
                // The loop runs first, so Gost ends up active even if it is one of the descendants
                // the loop switched off.
                _templeView.Gost.SetActive(true);

                AirTempleExteriorView exteriorView = _templeView.GetComponent<AirTempleExteriorView>();
                if (exteriorView != null)
                    exteriorView.SetView(item.IsRestored, Toolbox.Instance.PlayerObserverData.PlayerData.CurrentCommunity);
            }
        }

        public override void LinkEvents()
        {
            base.LinkEvents();
            // If no listener is found, taps never reach Interact. The item's dialog event still
            // does.
            _inputListener = GameObject.GetComponentInChildren<Assets.Arch.Events.InputListener>();
            if (_inputListener != null)
            {
                _inputListener.AddListener<PushEvent>(Interact);
            }

            var item = Item as AirTempleItem;
            item.OnUpdate += Update;
            item.OpenMainDialogEv += OpenMainDialogOrCollectTotem;
            item.OnTempleRestored += TempleRestored;

            // Any change of community triggers a full Update, which refreshes the exterior view
            // and the community NVT.
            Toolbox.Instance.PlayerObserverData.PlayerData.OnCurrentCommunityWasSet += HandleOnCurrentCommunityWasSet;
        }

        public override void UnLinkEvents()
        {
            // Undoes each subscription from LinkEvents, then calls the base method last, in the
            // reverse of LinkEvents' order.
            Toolbox.Instance.PlayerObserverData.PlayerData.OnCurrentCommunityWasSet -= HandleOnCurrentCommunityWasSet;
            if (_inputListener != null)
            {
                _inputListener.RemoveListener<PushEvent>(Interact);
            }
            var item = Item as AirTempleItem;
            item.OnUpdate -= Update;
            item.OpenMainDialogEv -= OpenMainDialogOrCollectTotem;
            item.OnTempleRestored -= TempleRestored;

            base.UnLinkEvents();
        }

        /// <summary>
        /// Can be called repeatedly. The field is cleared even when no NVT existed.
        /// </summary>
        public void DeleteNVT()
        {
            if (_NVT != null)
            {
                _NVT.Destroy();
            }
            _NVT = null;
        }

        #region Private methods
        private void TempleRestored(int totemStartTime)
        {
            var item = Item as AirTempleItem;
            // Removes an effect left over from an earlier restoration event so effects do not pile
            // up.
            if (_upgradeEffect != null)
            {
                GameObject.DestroyImmediate(_upgradeEffect);           
            }

            // Reverses the hiding done in InstantiateController for an unrestored temple.
            Transform[] allChildren = GameObject.GetComponentsInChildren<Transform>(true);
            foreach (Transform child in allChildren)
            {
                GameObject childGO = child.gameObject;
                if (childGO != GameObject)
                    childGO.SetActive(true);
            }
            _templeView.Gost.SetActive(false);

            AirTempleExteriorView exteriorView = _templeView.GetComponent<AirTempleExteriorView>();
            if (exteriorView != null)
                exteriorView.SetView(item.IsRestored, Toolbox.Instance.PlayerObserverData.PlayerData.CurrentCommunity);

            // Each recovery reward is dropped and collected at the temple's position.
            for (int i = 0; i < item.AirTempleType.RecoveryReward.Count; i++)
            {
                var req = item.AirTempleType.RecoveryReward[i];
                Toolbox.Instance.RequirementsManager.DropAndCollect(req, GameObject.transform.position, true);
            }

            // Must come before the effect is placed, because PlaceAbove uses the new _totem's
            // GameObject.
            InstantiateTotem(totemStartTime);

            _upgradeEffect = GameObject.Instantiate(_upgradeEffectPrefab);
            _upgradeEffect.transform.position = GameObject.GetComponent<WindowToControllerPivotPoint>().PivotPoint.position - _delta;
            _upgradeEffect.transform.parent = GameObject.transform;
            _upgradeEffect.PlaceAbove(_totem.GameObject);
            // Later Update calls recreate this NVT only while the item reports it is not restored.
            DeleteNVT();
        }

        private void InstantiateTotem(int totemStartTime)
        {
            var item = Item as AirTempleItem;
            _totem = new TotemController(item.TotemItem, this);
            _totem.Instantiate();
            // The start time is set after the totem is instantiated, and CalculateData then
            // derives the totem's data from it.
            item.TotemItem.StartProducingTime = totemStartTime;
            item.TotemItem.CalculateData();
        }

        public void OpenMainDialogOrCollectTotem()
        {
            // Passes a null event, so the dialog request follows the same path as a tap.
            Interact(null);
        }
        #endregion

        public override void Interact(Assets.Arch.Events.InputEvent obj)
        {
            base.Interact(obj);

            var item = Item as AirTempleItem;

            // Level gate. For example, with LevelAvaliable 5 and player level 4, the coming-soon
            // dialog opens with 5 formatted into its text.
            if (item.AirTempleType.LevelAvaliable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level)
            {

                //Check for locked zone
                var points = GridUtils.CalculatePositionWithShape(item.AirTempleType.Shape, item.Position);
                // The check covers every cell the temple's shape occupies at its position, not
                // just the origin.
                if (Toolbox.Instance.DynamicData.ZoneItems.IsOnOpenedZone(points))
                {
                    if (item.IsRestored)
                    {
                        // Restored temples open the temple dialog; unrestored ones open the
                        // restore toolbar.
                        AirTempleDialogController dialog = AirTempleDialogController.CreateDialog(item, this);
                        dialog.Instantiate();
                    }
                    else
                    {
                        OpenRestoreToolbar();
                    }
                }
                else
                {
                    ComingSoonFabric.InstantiateZoneClosedPopup(points);
                }
            }
            else
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                var dialog = ComingSoonFabric.CreateDialog(item.AirTempleType.Name, "coming_soon_fire_temple",
                                                            "tf_tiser_team", string.Format(Localization.Get("coming_soon_everything"), 
                                                            item.AirTempleType.LevelAvaliable));
                dialog.Instantiate();
            }
        }

        public override void Update()
        {
            var item = Item as AirTempleItem;
            if (!item.IsRestored)
            {
                // The NVT is created lazily on the first Update and only refreshed on later calls.
                if (_NVT == null)
                {
                    _NVT = new AirTempleNVT(item, this);
                    _NVT.Instantiate();
                }
                else
                {
                    _NVT.Update();
                }
            }
            // Runs whether or not the temple is restored, so the community display is always kept
            // current.
            CeremonyNVTUpdate();
        }

        void CeremonyNVTUpdate()
        {
            var item = Item as AirTempleItem;
            var communityItem = Toolbox.Instance.PlayerObserverData.PlayerData.CurrentCommunity;

            AirTempleExteriorView exteriorView = _templeView.GetComponent<AirTempleExteriorView>();
            if (exteriorView != null)
                exteriorView.SetView(item.IsRestored, communityItem);

            // When the player has no current community, any existing community NVT is destroyed
            // and cleared.
            if ((communityItem == null) && (_communityNVT != null))
            {
                _communityNVT.Destroy();
                _communityNVT = null;
            }

            if (communityItem != null)
            {
                if (_communityNVT == null)
                {
                    _communityNVT = new CommunityNVT(communityItem, this);
                    _communityNVT.Instantiate();
                }
                // The icon is set on every update, so an existing NVT picks up a newly set
                // community's icon.
                _communityNVT.SetIcon(communityItem.Icon);
            }
        }

        private void OpenRestoreToolbar()
        {
            var item = Item as AirTempleItem;
            // Any open toolbar is closed before the check below.
            Toolbox.Instance.UserInterfacesManager.CloseToolbar();
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
            // The toolbar is opened only if it is not already showing for this controller. It is
            // created once the camera has finished moving to the temple.
            if (Toolbox.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(AirTempleRestoreToolbar), this))
            {
                Toolbox.Instance.UserInterfacesManager.CloseToolbar();
                CameraUtils.MoveToObject(GameObject, Vector3.zero, () => 
                {
                    AirTempleRestoreToolbar toolbar = AirTempleRestoreToolbar.CreateToolbar(item, this);
                    toolbar.Instantiate();
                });
            }
        }

        #region Events handlers
        void HandleOnCurrentCommunityWasSet(CommunityItem community)
        {
            // The argument is ignored. Update reads the current community from player data itself.
            Update();
        }
        #endregion
    }
}
