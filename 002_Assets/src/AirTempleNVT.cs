/*
 * Shows a screen marker for the hub building that opens the hub's main dialog when tapped. The
 * marker is created under the shared marker parent and positioned from a pivot component on the
 * parent controller's object. Update switches its sprite between a locked look and a restore look,
 * depending on the player's level and whether the building's footprint lies in an opened zone.
 */
using System;
using UnityEngine;

using Assets.Common;
using Assets.Entities;
using Assets.Arch.Mvc;
using Assets.Arch.Events;
using Assets.NGUIUtils;
using Vector3 = UnityEngine.Vector3;

public class AirTempleNVT : NotVanishingToolbarController
{
    private WindowToControllerPivotPoint _windowPivotScript;

	private UISprite _nvtSprite;

	private UIButton _nvtButton;

    public AirTempleNVT(AirTempleItem item, Controller parent) : base(item, parent)
    {
        Prefab = Resources.Load<GameObject>("LocationPointCommonNVT");
    }

    public override Vector3 GetPivotPosition()
    {
        // Before InstantiateController has found the pivot, the marker falls back to its own
        // position.
        if (_windowPivotScript == null)
        {
            return GameObject.transform.position;
        }
        else
        {
            return _windowPivotScript.PivotPoint.position;
        }
    }

    public override void LinkEvents()
    {
        AirTempleItem _item = Item as AirTempleItem;

        UIButton _buttonComponent = GameObject.GetComponent<UIButton>();
        if (_buttonComponent != null)
        {
            // The click handler captures the item cast above and opens the dialog on every click
            // after playing the click sound. Unlike CommunityNVT, the list is not cleared first.
            _buttonComponent.onClick.Add(new EventDelegate(delegate() {
                                                           Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                                                           _item.OpenMainDialog();
                                                           }));
        }
        base.LinkEvents();
    }

    public override void InstantiateController()
    {
        
        GameObject = NGUITools.AddChild(Toolbox.Instance.UserInterfacesManagerController.ParentForNVT, Prefab);

        // The pivot is read from the parent controller's object, not from the marker.
        // InstantiateController throws if the pivot is missing, so the marker is never placed
        // without it.
        _windowPivotScript = Parent.GameObject.GetComponent<WindowToControllerPivotPoint>();

        if (_windowPivotScript == null)
        {
            throw new Exception("Pivot script lost!");
        }
        _nvtSprite = GameObject.GetComponent<UISprite>();
        _nvtButton = GameObject.GetComponent<UIButton>();
        RecalculateNVTPosition();
    }
    public void Update()
    {
        AirTempleItem _item = Item as AirTempleItem;
        string _sprite = "NVTLocked";
        // Both conditions must hold for the restore sprite. For example, with LevelAvaliable 5 a
        // level 4 player sees "NVTLocked" even inside an opened zone. The zone check uses the
        // cells covered by the type's shape at the item's position.
        if(_item.AirTempleType.LevelAvaliable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level && Toolbox.Instance.DynamicData.ZoneItems.IsOnOpenedZone(GridUtils.CalculatePositionWithShape(_item.AirTempleType.Shape, _item.Position)))
        {
            _sprite = "NVTLocationRestore";
        }
        if (_nvtSprite != null)
        {
            _nvtSprite.spriteName = _sprite;
        }
        if (_nvtButton!= null)
        {
            // The button's normal sprite is changed along with the sprite so that NGUI's button
            // state changes do not swap back to the old image.
            _nvtButton.normalSprite = _sprite;
        }
    }
    public override bool Instantiate()
    {
        var isCreated = base.Instantiate();
        if (isCreated)
        {
            Update();
        }
        return isCreated;
    }
}
