/*
 * Drives a light temple placed in the scene, switching it between an unrestored look with a status
 * overlay and a restored look with a totem. Instantiate sets up the view, links events, occupies
 * the place and runs a first Update in that order. It then spawns the totem if the item is already
 * restored. After that, the item's events drive changes: OnUpdate refreshes the overlay,
 * TempleRestored swaps the visuals, drops rewards and builds the totem, and OpenMainDialogEv goes
 * through Interact just like a tap.
 */
using Assets;
using Assets.Arch.Events;
using Assets.Entities;
using Assets.Common;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using Vector3 = Assets.Common.Vector3;

namespace Assets.Entities
{
  public class LightTempleController : PlaceableController
  {

    Arch.Events.InputListener _inputListener;
    TempleView _templeView;
    Sequence _totemAnimation;
    LightTempleNVT _NVT;
    GameObject _upgradeEffectPrefab;
    GameObject _upgradeEffect;
    TotemController _totem;
    /// <summary>
    /// Subtracted from the pivot point when placing the upgrade effect; a pivot at (10, 0, 0) puts
    /// the effect at (12, -5, 0).
    /// </summary>
    UnityEngine.Vector3 _delta = new UnityEngine.Vector3(-2, 5);
    float _timeForBlink = 0.75f;

    public LightTempleController(LightTempleItem item)
      : base(item, MonoSingleton<Toolbox>.Instance.SceneController)
    {
      // The scene prefab is chosen by the item's type, and base.Instantiate uses it.
      Prefab = Resources.Load<GameObject>(item.LightTempleType.PrefabForSceneName);
      _upgradeEffectPrefab = Resources.Load<GameObject>("BarnStockUpgradeEffect");
    }

    public override bool Instantiate()
    {
      bool isInstantiated = base.Instantiate();
      if (isInstantiated)
      {
        InstantiateController();
        LinkEvents();
        OccupyPlace();
        // For an unrestored temple, this first Update creates the overlay.
        Update();
        LightTempleItem temleItem = Item as LightTempleItem;
        if (temleItem.IsRestored)
        {
          // A temple that is already restored gets its totem back with the start time stored on
          // the totem item.
          InstantiateTotem(temleItem.TotemItem.StartProducingTime);
        }
      }

      return isInstantiated;
    }

    public override void InstantiateController()
    {
      base.InstantiateController();
      LightTempleItem temleItem = Item as LightTempleItem;
      _templeView = GameObject.GetComponent<TempleView>();
      if (_templeView == null)
      {
        // Later code reads _templeView without null checks, so a prefab without TempleView fails
        // here.
        throw new Exception("Temple view not found!");
      }

      if (!temleItem.IsRestored)
      {
        // Passing true includes inactive children. The root's own transform is in the array too,
        // so it is skipped to keep the temple itself active.
        Transform[] transforms = GameObject.GetComponentsInChildren<Transform>(true);

        for (int i = 0; i < transforms.Length; i++)
        {
          GameObject child = transforms[i].gameObject;
          if (child != GameObject)
          {
            child.SetActive(false);
          }
        }
        // Every descendant was just turned off, so only the Gost object is switched back on.
        _templeView.Gost.SetActive(true);
      }
    }

    public override void LinkEvents()
    {
      base.LinkEvents();
      _inputListener = GameObject.GetComponentInChildren<Arch.Events.InputListener>();
      if (_inputListener != null)
      {
        _inputListener.AddListener<PushEvent>(Interact);
      }
      LightTempleItem temple = Item as LightTempleItem;
      temple.OnUpdate += Update;
      temple.OpenMainDialogEv += OpenMainDialogOrCollectTotem;
      temple.TempleRestored += TempleRestored;
    }

    /// <summary>
    /// Removes the overlay if there is one. It is safe to call repeatedly because the field is
    /// cleared afterwards.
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
      LightTempleItem temple = Item as LightTempleItem;
      // Removes any earlier effect so that repeated restore events do not stack effects.
      if (_upgradeEffect != null)
      {
        UnityEngine.Object.DestroyImmediate(_upgradeEffect);
      }
      // Undoes the hiding done in InstantiateController by reactivating every descendant, then
      // turns the ghost off.
      Transform[] transforms = GameObject.GetComponentsInChildren<Transform>(true);
      for (int i = 0; i < transforms.Length; i++)
      {
        GameObject child = transforms[i].gameObject;
        if (child != GameObject)
        {
          child.SetActive(true);
        }
      }
      _templeView.Gost.SetActive(false);

      for (int i = 0; i < temple.LightTempleType.RewardForRestore.Count; i++)
      {
        Requirement requirement = temple.LightTempleType.RewardForRestore[i];
        // Each restore reward is dropped and collected at the temple's position.
        MonoSingleton<Toolbox>.Instance.RequirementsManager.DropAndCollect(requirement, GameObject.transform.position, true);
      }

      InstantiateTotem(totemStartTime);
      _upgradeEffect = UnityEngine.Object.Instantiate(_upgradeEffectPrefab);
      // Requires a WindowToControllerPivotPoint component on the temple object.
      _upgradeEffect.transform.position = GameObject.GetComponent<WindowToControllerPivotPoint>().PivotPoint.position - _delta;
      _upgradeEffect.transform.parent = GameObject.transform;
      // Relies on _totem, which InstantiateTotem set above, so the totem must be created before
      // this line.
      _upgradeEffect.PlaceAbove(_totem.GameObject);
      // Once restored, the overlay is removed; Update will not recreate it.
      if (_NVT != null)
      {
        _NVT.Destroy();
      }
      _NVT = null;
    }

    private void InstantiateTotem(int totemStartTime)
    {
      LightTempleItem temple = Item as LightTempleItem;
      _totem = new TotemController(temple.TotemItem, MonoSingleton<Toolbox>.Instance.SceneController);
      _totem.Instantiate();
      // The start time is assigned after the totem is instantiated, and then CalculateData
      // recomputes the totem's data from it.
      temple.TotemItem.StartProducingTime = totemStartTime;
      temple.TotemItem.CalculateData();
    }

    public void OpenMainDialogOrCollectTotem()
    {
      // Behaves like a tap but passes no input event.
      Interact(null);
    }

    public override void Interact(InputEvent obj)
    {
      base.Interact(obj);
      LightTempleItem temple = Item as LightTempleItem;
      // Outside normal mode, only base.Interact runs.
      if (MonoSingleton<Toolbox>.Instance.isNormalModeActive)
      {
        List<Vector3> positions = GridUtils.CalculatePositionWithShape(temple.LightTempleType.Shape, temple.Position);
        // Level gate: with LevelAvaliable 5 and player level 4, the coming-soon dialog shows with
        // 5 put into the localized text.
        if (temple.LightTempleType.LevelAvaliable <= MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData.Level)
        {
          // All cells covered by the temple's shape are checked against the opened zones.
          if (MonoSingleton<Toolbox>.Instance.DynamicData.ZoneItems.IsOnOpenedZone(positions))
          {

            if (temple.IsRestored)
            {
              CustomizeDialogController dialog = CustomizeDialogController.CreateDialog(temple, this);
              dialog.Instantiate();
            }
            else
            {
              OpenRestoreToolbar();
            }
          }
          else
          {
            ComingSoonFabric.InstantiateZoneClosedPopup(positions);
          }
        }
        else {
          var UserInterfacesManager = MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController;
          ComingSoonDialogController dialog = ComingSoonFabric.CreateDialog(
            temple.LightTempleType.Name,
            "coming_soon_light_temple",
            "tf_tiser_customiz",
            string.Format(Localization.Get("coming_soon_everything"), temple.LightTempleType.LevelAvaliable));

          dialog.Instantiate();
        }
      }
    }
    
    public override void Update()
    {
      LightTempleItem temple = Item as LightTempleItem;
      // Only unrestored temples create or refresh the overlay; it is built on the first call and
      // updated after that.
      if (!temple.IsRestored)
      {
        if (_NVT == null)
        {
          _NVT = new LightTempleNVT(temple, this, false);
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
      LightTempleItem item = Item as LightTempleItem;
      // Any open toolbar is closed first. The restore toolbar is only created after the camera has
      // finished moving to the temple.
      MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar();
      if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(LightTempleRestoreToolbar), this, false))
      {
        MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar();
        CameraUtils.MoveToObject(GameObject, UnityEngine.Vector3.zero, () => {
          LightTempleRestoreToolbar dialog = LightTempleRestoreToolbar.CreateToolbar(item, this);
          dialog.Instantiate();
        });
      }
    }

    public void ShowNVT(bool isVisible)
    {
      if (_NVT != null)
      {
        // Does nothing when there is no overlay, for example after restoration.
        _NVT.GameObject.SetActive(isVisible);
      }
    }
  }
}
