/*
 * Shows a screen marker for the player's community that, when tapped, forwards to the hub
 * building's controller so the hub opens. The marker follows the hub building's Block event: while
 * blocked, its colliders are turned off so it cannot be tapped. The community emblem is drawn by a
 * child icon view that is looked up lazily, so SetIcon works even before InstantiateController has
 * found it.
 */
using System;
using UnityEngine;

using Assets.Entities;
using Assets.Arch.Mvc;
using Assets.Arch.Events;
using Assets.NGUIUtils;

public class CommunityNVT : NotVanishingToolbarController
{
    private WindowToControllerPivotPoint _windowPivotScript;
    public bool IsCollectTeaChip = false;
    private CommunityIconView _icon;
    private UIButton _nvtButton;

    public CommunityNVT(CommunityItem item, Controller parent) : base(item, parent)
    {
        Prefab = Resources.Load<GameObject>("CommunityNVT");
    }

    public override Vector3 GetPivotPosition()
    {
        if (_windowPivotScript == null)
        {
            return GameObject.transform.position;
        }
        else
        {
            return _windowPivotScript.PivotPoint.transform.position;
        }
    }

    public override void LinkEvents()
    {
        var airTemple = Toolbox.Instance.DynamicData.AirTempleItem;
        // The hub controller is looked up once, at link time. If none exists yet, later clicks
        // only play the sound.
        var airTempleController = (AirTempleController)Item.FindExistingController(airTemple, typeof(AirTempleController));
        airTemple.Block += Block;
        UIButton _buttonComponent = GameObject.GetComponent<UIButton>();
        if (_buttonComponent != null)
        {
            // Clearing first means calling LinkEvents again replaces the click handler instead of
            // adding a second one.
            _buttonComponent.onClick.Clear();
            _buttonComponent.onClick.Add(new EventDelegate(delegate() {
                                                           Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                                                           if (airTempleController != null)
                                                           {
                                                               airTempleController.Interact(null);
                                                           }
                                                           }));
        }
        base.LinkEvents();
    }

    public override void InstantiateController()
    {
        GameObject = NGUITools.AddChild(Toolbox.Instance.UserInterfacesManagerController.ParentForNVT, Prefab);

        _windowPivotScript = Parent.GameObject.GetComponent<WindowToControllerPivotPoint>();

        if (_windowPivotScript == null)
        {
            throw new Exception("Pivot script lost!");
        }
        GetIcon();
        _nvtButton = GameObject.GetComponent<UIButton>();
        RecalculateNVTPosition();
    }

    public override void UnLinkEvents()
    {
        base.UnLinkEvents();
        var airTemple = Toolbox.Instance.DynamicData.AirTempleItem;
        // This removes the Block subscription added in LinkEvents. Otherwise the hub item would
        // keep calling Block on a marker that is gone.
        airTemple.Block -= Block;
    }

    public override void Block(bool shouldBeBlocked)
    {
        IsBlocked = shouldBeBlocked;
        // Colliders are switched off while blocked, so NGUI receives no taps on the marker.
        TurnCollidersOn(!shouldBeBlocked);
    }

    private void GetIcon()
    {
        if (GameObject != null)
        {
            // The true argument includes inactive children, so the icon is found even if it is
            // currently hidden.
            _icon = GameObject.GetComponentInChildren<CommunityIconView>(true);
        }
    }

    public void SetIcon(CommunityIconItem icon)
    {
        if (_icon == null)
        {
            // If SetIcon is called before InstantiateController, the icon is looked up here
            // instead. When the marker object does not exist yet, the icon is left unset.
            GetIcon();
        }
        if(_icon != null)
        {
            _icon.SetIconView(icon);
        }

    }
}
