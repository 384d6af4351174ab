/*
 * Drives the altar's map marker: it loads a shared marker prefab, attaches it under the UI
 * manager's marker parent and places it at the parent controller's pivot point.
 * InstantiateController creates the object and looks up its sprite and button. LinkEvents then
 * wires a click to open the altar dialog and forwards the altar's Block event. When Instantiate
 * succeeds, Update picks the sprite from the player's level, the zone and the altar's upgrade
 * state.
 */
using Assets.Common;
using Assets.Entities;
using UnityEngine;
using Assets.Arch.Mvc;
using Vector3 = UnityEngine.Vector3;

public class AltarNVT : NotVanishingToolbarController
{
    private WindowToControllerPivotPoint _windowPivotScript;
    private UISprite _nvtSprite;
    private UIButton _nvtButton;

    public AltarNVT(AltarItem item, Controller parent) : base(item, parent)
    {
        Prefab = Resources.Load<GameObject>("LocationPointCommonNVT");
    }

    public override Vector3 GetPivotPosition()
    {
        if (_windowPivotScript == null)
        {
            // With no pivot script, the marker falls back to its own transform position.
            return GameObject.transform.position;
        }

        return _windowPivotScript.PivotPoint.position;
    }

    public override void LinkEvents()
    {
        // The click closure captures the item present when events are linked.
        var backupItem = Item as AltarItem;
        
        // The prefab may lack a UIButton, in which case no click is wired.
        if (_nvtButton != null)
        {
            _nvtButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                backupItem.OpenMainDialog();
            }));
        }

        backupItem.Block += Block;

        base.LinkEvents();
    }

    public override void InstantiateController()
    {
        base.InstantiateController();

        GameObject = NGUITools.AddChild(Toolbox.Instance.UserInterfacesManagerController.ParentForNVT, Prefab);
        // A missing pivot script is only logged, and GetPivotPosition then uses the fallback.
        _windowPivotScript = Parent.GameObject.GetComponent<WindowToControllerPivotPoint>();

        if (_windowPivotScript == null)
        {
            SystemInformationController.Debug("Pivot script lost!", false);
        }

        _nvtSprite = GameObject.GetComponent<UISprite>();
        _nvtButton = GameObject.GetComponent<UIButton>();

        RecalculateNVTPosition();
    }

    public void Update()
    {
        var altar = Item as AltarItem;
        var name = "NVTLocked";
        // The altar stays locked unless the player's level reaches the required level and the
        // altar's footprint lies in an opened zone; for example, required level 5 with the player
        // at 4 gives NVTLocked.
        if (altar.Type.LevelForAvaliable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level
            && Toolbox.Instance.DynamicData.ZoneItems.IsOnOpenedZone(GridUtils.CalculatePositionWithShape(altar.Type.Shape, altar.Position)))
        {
            name = "NVTLocationRestore";
            if (altar.State == StructureState.UPGRADED)
            {
                name = "NVTAltar";
            }
        }
        // Setting the button's normal sprite too keeps the same image when the button returns to
        // its normal state.
        _nvtSprite.spriteName = name;
        _nvtButton.normalSprite = name;
    }

    public override void UnLinkEvents()
    {
        base.UnLinkEvents();
        var backupItem = Item as AltarItem;
        // Clear drops every click delegate on the button, not only the one added here.
        _nvtButton.onClick.Clear();
        backupItem.Block -= Block;
    }

    public override bool Instantiate()
    {
        var result = base.Instantiate();

        if (result)
        {
            // The sprite is refreshed only after a successful base instantiation.
            Update();
        }

        return result;
    }
}
