/*
 * Draws the floating marker (NVT) over a light temple, built from the LocationPointCommonNVT
 * prefab. InstantiateController places it under the UI's NVT parent and takes its pivot from a
 * WindowToControllerPivotPoint on the parent controller's GameObject, falling back to its own
 * position. Update picks a locked or restorable sprite from the player's level and whether the
 * temple's footprint lies in an opened zone; it runs once Instantiate succeeds. Clicking the
 * marker opens the temple's main dialog.
 */
using Assets.Entities;
using Assets.Arch.Events;
using UnityEngine;


public class LightTempleNVT : Assets.Arch.Mvc.NotVanishingToolbarController
{
    private WindowToControllerPivotPoint _windowPivotScript;
    private UISprite _nvtSprite;
    private UIButton _nvtButton;
    private bool _isCollectTeaChip;

    public LightTempleNVT(LightTempleItem item, Assets.Arch.Mvc.Controller parent, bool isCollectTeaChip = false) : base(item, parent)
    {
        Prefab = Resources.Load<GameObject>("LocationPointCommonNVT");
        _isCollectTeaChip = isCollectTeaChip;
    }

    /// <summary>
    /// Without the pivot script, the marker's own transform position is used.
    /// </summary>
    public override Vector3 GetPivotPosition()
    {
        if (_windowPivotScript == null)
        {
            return GameObject.transform.position;
        }
        return _windowPivotScript.PivotPoint.position;
    }

    public override void LinkEvents()
    {
        LightTempleItem myItem = Item as LightTempleItem;
        // The click handler is added only if the root has a UIButton; base.LinkEvents runs after
        // it.
        UIButton nvtButton = GameObject.GetComponent<UIButton>();

        if (nvtButton != null)
        {

            nvtButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                myItem.OpenMainDialog();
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
            SystemInformationController.Debug("Pivot script lost!");
        }
        _nvtSprite = GameObject.GetComponent<UISprite>();
        _nvtButton = GameObject.GetComponent<UIButton>();
        RecalculateNVTPosition();
    }

    public void Update()
    {
        LightTempleItem myItem = Item as LightTempleItem;

        string neededSpriteName = "NVTLocked";

        // The restorable sprite needs both the temple type's level and an opened zone under the
        // shape-expanded position; otherwise the locked sprite stays.
        if (myItem.LightTempleType.LevelAvaliable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level &&
            Toolbox.Instance.DynamicData.ZoneItems.IsOnOpenedZone(Assets.Common.GridUtils.CalculatePositionWithShape(myItem.LightTempleType.Shape, myItem.Position)))
            neededSpriteName = "NVTLocationRestore";


        if (_nvtSprite != null)
        {
            _nvtSprite.spriteName = neededSpriteName;
        }

        // Sprite and button are set to the same name, so neither shows the other state.
        if (_nvtButton != null)
        {
            _nvtButton.normalSprite = neededSpriteName;            
        }

    }

    public override bool Instantiate()
    {
        bool result = base.Instantiate();
        if (result)
        {            
            Update();
        }
        return result;
    }

}
