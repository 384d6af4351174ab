/*
 * Shows a clickable marker over the achievement room that opens the achievement dialog. The
 * constructor loads the prefab. InstantiateController places a copy under the interface manager's
 * marker parent and caches its sprite and button, and Instantiate then runs Update to set the
 * sprite. A click calls MakeOpenDialog on the room item, which raises its OpenDialog event;
 * AchievementRoomController subscribes to that event and opens the dialog.
 */
using System;
using Assets.Entities;
using Assets.Arch.Mvc;
using UnityEngine;
using Assets.Common;

public class AchievementRoomCompleteNVT : NotVanishingToolbarController
{
    private WindowToControllerPivotPoint _windowPivotScript;
    private UISprite _nvtSprite;
    private UIButton _nvtButton;

    public AchievementRoomCompleteNVT(AchievementRoomItem item, Assets.Arch.Mvc.Controller parent)
        : base(item, parent)
    {
        Prefab = Resources.Load<GameObject>("LocationPointCommonNVT");
    }

    public override UnityEngine.Vector3 GetPivotPosition()
    {
        // Falls back to the marker's own position when no pivot script is cached, for example
        // before InstantiateController has run.
        return _windowPivotScript == null ? GameObject.transform.position : _windowPivotScript.PivotPoint.position;
    }

    public override void LinkEvents()
    {
        AchievementRoomItem item = (AchievementRoomItem) Item;

        UIButton viewButton = GameObject.GetComponent<UIButton>();
        if (viewButton != null)
        {
            viewButton.onClick.Add(
                new EventDelegate(
                    () => {
                        item.MakeOpenDialog();
                    }));
        }

        base.LinkEvents();
    }

    public override void InstantiateController()
    {
        GameObject = NGUITools.AddChild(Toolbox.Instance.UserInterfacesManagerController.ParentForNVT, Prefab);
        
        // The pivot comes from the parent controller's object, so the parent must already be
        // instantiated; a missing script stops instantiation with an exception.
        _windowPivotScript = Parent.GameObject.GetComponent<WindowToControllerPivotPoint>();
        if (_windowPivotScript == null)
        {
            throw new Exception("Pivot script lost!");
        }

        _nvtSprite = GameObject.GetComponent<UISprite>();
        _nvtButton = GameObject.GetComponent<UIButton>();
        RecalculateNVTPosition(null);
    }

    /// <summary>
    /// Reads the sprite and button cached by InstantiateController, so it must run after that; the
    /// sprite and the button's normal sprite get the same fixed name.
    /// </summary>
    public override void Update()
    {
        AchievementRoomItem item = (AchievementRoomItem) Item;
        string spriteName = "NVTAchievement";

        _nvtSprite.spriteName = spriteName;
        _nvtButton.normalSprite = spriteName;

        
    }


    public override bool Instantiate()
    {
        var instantiated = base.Instantiate();
        if (instantiated)
        {
            Update();
        }
        return instantiated;
    }
    
}
