/*
 * Scene controller for a laboratory temple. Instantiate builds the object, subscribes to input and
 * item events, occupies the grid place and runs Update once. An unrestored temple shows only its
 * ghost plus a notification view, and a restored one gets a totem. When the item raises
 * TempleRestored, the children come back, restore rewards drop, the totem and an upgrade effect
 * are created, and the notification is removed. Taps lead to the lab dialog, the restore toolbar
 * or a coming-soon popup, depending on level, zone and restored state.
 */
using Assets.Arch.Events;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.Entities;
using DG.Tweening;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class LaboratoryController : PlaceableController
{
    InputListener _inputListener;

    TempleView _templeView;

    Sequence _totemAnimation;

    private LaboratoryNVT _NVT;

    private GameObject _upgradeEffectPrefab;
    private GameObject _upgradeEffect;

    private TotemController _totem;

    /// <summary>
    /// Subtracted from the pivot point to place the upgrade effect 3 units lower.
    /// </summary>
    Vector3 _delta = new Vector3(0, 3);
    float _timeForBlink = 0.75f;

    public LaboratoryController(LaboratoryItem item, Controller parent)
        : base(item, parent)
    {
        Prefab = Resources.Load<GameObject>(item.LaboratoryType.PrefabForSceneName);
        _upgradeEffectPrefab = Resources.Load<GameObject>("BarnStockUpgradeEffect");
    }

    public override bool Instantiate()
    {
        bool isOk = base.Instantiate();
        if (isOk)
        {
            InstantiateController();
            LinkEvents();
            OccupyPlace();
            Update();
            LaboratoryItem item = Item as LaboratoryItem;

            // A temple loaded as already restored gets its totem here with the saved start time;
            // otherwise TempleRestored creates the totem later.
            if (item.IsRestored)
            {
                InstantiateTotem(item.TotemItem.StartProducingTime);
            }            
        }

        return isOk;
    }

    public override void InstantiateController()
    {
        base.InstantiateController();

        LaboratoryItem item = Item as LaboratoryItem;

        _templeView = GameObject.GetComponent<TempleView>();

        if (_templeView == null)
        {
            // The temple view is required because its ghost object is toggled both when hiding and
            // when restoring.
            throw new System.Exception("Temple view not found!");
        }

        if (!item.IsRestored)
        {
            // The array includes the root, which is skipped so the controller's own object stays
            // active; after the loop, only the ghost is turned back on.
            Transform[] AllChild = GameObject.GetComponentsInChildren<Transform>(true);

            for (int i = 0; i < AllChild.Length; i++)
            {
                GameObject child = AllChild[i].gameObject;
                if (child != GameObject)
                {
                    child.SetActive(false);
                }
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
            // Any tap on the building goes through ShowDialog.
            _inputListener.AddListener<PushEvent>(OpenMainDialogOrCollectTotem);
        }
        LaboratoryItem temple = Item as LaboratoryItem;


        temple.Update += Update;

        temple.OpenMainDialogEv += ShowDialogWithoutReturn;

        temple.TempleRestored += TempleRestored;

        temple.Block += OnTempleBlockedHandler;

        // After the first craft of a type is assembled, a notification is added only on a restored
        // temple that has none yet. It is created with true, while Update creates the unrestored
        // one with false.
        Toolbox.Instance.PlayerObserverData.CraftItems.OnAssembleFirstCraftOfType += AddCollectCraftNVT;
    }

    private void AddCollectCraftNVT()
    {
        LaboratoryItem temple = Item as LaboratoryItem;

        if (_NVT == null && temple.IsRestored)
        {
            _NVT = new LaboratoryNVT(temple, this, true);
            _NVT.Instantiate();
        }
    }

    /// <summary>
    /// With no notification present, this only clears the field.
    /// </summary>
    public void DeleteNVT()
    {
        if (_NVT != null)
        {
            _NVT.Destroy();
        }
        _NVT = null;
    }

    private void TempleRestored(int totemStartTime)
    {
        LaboratoryItem item = Item as LaboratoryItem;

        // Any effect from an earlier restore is destroyed before a new one is made.
        if (_upgradeEffect != null)
        {
            GameObject.DestroyImmediate(_upgradeEffect);
        }

        // Reverses the hiding done for unrestored temples in InstantiateController.
        Transform[] AllChild = GameObject.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < AllChild.Length; i++)
        {
            GameObject child = AllChild[i].gameObject;
            if (child != GameObject)
            {
                child.SetActive(true);
            }
        }

        _templeView.Gost.SetActive(false);

        // Each restore reward is dropped and collected at the building's position.
        for (int i = 0; i < item.LaboratoryType.RewardForRestore.Count; i++)
        {
            Requirement req = item.LaboratoryType.RewardForRestore[i];
            Toolbox.Instance.RequirementsManager.DropAndCollect(req, GameObject.transform.position, true);
        }

        // The totem must exist before the effect is placed above it.
        InstantiateTotem(totemStartTime);

        _upgradeEffect = Object.Instantiate(_upgradeEffectPrefab);
        // The effect sits at the pivot point minus _delta, so a pivot at (10, 5, 0) puts it at
        // (10, 2, 0); it is then parented to the building.
        _upgradeEffect.transform.position = GameObject.GetComponent<WindowToControllerPivotPoint>().PivotPoint.position - _delta;
        _upgradeEffect.transform.parent = GameObject.transform;
        _upgradeEffect.PlaceAbove(_totem.GameObject);

        if (_NVT != null)
        {
            _NVT.Destroy();
        }
        _NVT = null;
    }

    void InstantiateTotem(int totemStartTime)
    {
        LaboratoryItem item = Item as LaboratoryItem;
        _totem = new TotemController(item.TotemItem, Toolbox.Instance.SceneController);
        _totem.Instantiate();

        // The start time is assigned after the totem controller is instantiated, and then the
        // totem item's data is recalculated.
        item.TotemItem.StartProducingTime = totemStartTime;
        item.TotemItem.CalculateData();
    }

    void OpenMainDialogOrCollectTotem(InputEvent obj)
    {
        ShowDialog();
    }

    private void ShowDialogWithoutReturn()
    {
        ShowDialog();
    }

    /// <summary>
    /// Returns a dialog only when one is opened for a restored temple; every other path, including
    /// when normal mode is off, returns null.
    /// </summary>
    public LaboratoryDialogController ShowDialog()
    {
        var item = Item as LaboratoryItem;
        LaboratoryDialogController dialog = null;

        if (Toolbox.Instance.isNormalModeActive)
        {
            // Below LevelAvaliable, a coming-soon dialog shows the required level.
            if (item.LaboratoryType.LevelAvaliable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level)
            {
                var cells = GridUtils.CalculatePositionWithShape(item.LaboratoryType.Shape, item.Position);

                // The temple's shape cells are checked against the opened zones; if the check
                // fails, a zone-closed popup is shown for those cells.
                if (Toolbox.Instance.DynamicData.ZoneItems.IsOnOpenedZone(cells))
                {
                    if (item.IsRestored)
                    {
                        dialog = LaboratoryDialogController.CreateDialog(item, this);
                        dialog.Instantiate();
                    }
                    else
                    {
                        OpenRestoreToolbar();
                    }
                }
                else
                {
                    ComingSoonFabric.InstantiateZoneClosedPopup(cells);
                }
            }
            else
            {
                ComingSoonDialogController dialog1 = ComingSoonFabric.CreateDialog(item.LaboratoryType.Name,
                     "coming_soon_fire_temple",
                     "tf_tiser_team",
                     string.Format(Localization.Get("coming_soon_everything"), item.LaboratoryType.LevelAvaliable));

                dialog1.Instantiate();
            }
        }

        return dialog;
    }

    /// <summary>
    /// Runs once from Instantiate and again on each item Update event. While the temple is
    /// unrestored, it creates the notification once and refreshes it afterwards; a restored temple
    /// does nothing here.
    /// </summary>
    public override void Update()
    {
        LaboratoryItem item = Item as LaboratoryItem;

        if (!item.IsRestored)
        {
            if (_NVT == null)
            {
                _NVT = new LaboratoryNVT(item, this, false);
                _NVT.Instantiate();
            }
            else
            {
                _NVT.Update();
            }
        }
    }

    void OpenRestoreToolbar()
    {
        LaboratoryItem item = Item as LaboratoryItem;
        Toolbox.Instance.UserInterfacesManager.CloseToolbar();


        if (Toolbox.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(LaboratoryRestoreToolbar), this, false))
        {
            Toolbox.Instance.UserInterfacesManager.CloseToolbar();
            // The restore toolbar is created only after the camera has moved to the building.
            CameraUtils.MoveToObject(GameObject, Vector3.zero,
                () =>
                {
                    LaboratoryRestoreToolbar toolbar = LaboratoryRestoreToolbar.CreateToolbar(item, this);
                    toolbar.Instantiate();
                });
        }
    }

    /// <summary>
    /// Blocking reaches the notification, if one exists, and the placeable base.
    /// </summary>
    private void OnTempleBlockedHandler(bool shouldBeBlocked)
    {
        if (_NVT != null)
            _NVT.Block(shouldBeBlocked);

        BlockPlaceableController(shouldBeBlocked);
    }

    public void ShowNVT(bool isVisible)
    {
        if (_NVT != null)
        {
            _NVT.GameObject.SetActive(isVisible);
        }
    }
}
