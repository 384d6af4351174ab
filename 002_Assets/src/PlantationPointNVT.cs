/*
 * Shows a single status icon above a plantation point and forwards clicks to the plantation
 * controller. Update picks the sprite from availability, zone and state, checked in this order:
 * unavailable level or closed zone first, then the LOCKED state, then DESTROYED, then RESTORING
 * with no time left. In any other case the icon is hidden. InstantiateController must run before
 * Update, because it fetches the sprite and button components that Update writes to.
 */
using Assets.Arch.Mvc;
using Assets.Common;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

public class PlantationPointNVT : NotVanishingToolbarController
{
    private Assets.Entities.WindowToControllerPivotPoint _windowPivotScript;
    private UISprite _nvtSprite;
    private UIButton _nvtButton;

    public PlantationPointNVT(Assets.Entities.PlantationItem item, Controller parent)
        : base(item, parent)
    {
        Prefab = Resources.Load<GameObject>("LocationPointCommonNVT");
    }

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
        var currentItem = (Assets.Entities.PlantationItem)Item;
        var currentParent = (Assets.Entities.PlantationController)Parent;
        var buttonScript = GameObject.GetComponent<UIButton>();
        // The click handler is added only when a button exists; the Block subscription is made
        // either way.
        if (buttonScript != null)
        {
            buttonScript.onClick.Add(new EventDelegate(() =>
            {
                Assets.Entities.MonoSingleton<Assets.Entities.Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
                currentParent.InteractWithPlantation();
            }));
        }
        currentItem.Block += Block;
        base.LinkEvents();
    }

    public override void InstantiateController()
    {
        base.InstantiateController();
        GameObject = NGUITools.AddChild(Assets.Entities.MonoSingleton<Assets.Entities.Toolbox>.Instance.UserInterfacesManagerController.ParentForNVT, Prefab);
        // The pivot is read from the parent plantation's object; when it is missing a debug
        // message is logged, and GetPivotPosition falls back to this object's own position.
        _windowPivotScript = Parent.GameObject.GetComponent<Assets.Entities.WindowToControllerPivotPoint>();
        if (_windowPivotScript == null)
        {
            Assets.Entities.SystemInformationController.Debug("Pivot script lost!", false);
        }
        _nvtSprite = GameObject.GetComponent<UISprite>();
        _nvtButton = GameObject.GetComponent<UIButton>();

        RecalculateNVTPosition();
    }

    public override void Update()
    {
        var currentItem = (Assets.Entities.PlantationItem)Item;
        var spriteName = string.Empty;
        // Activated first so that only the final branch leaves the icon hidden.
        GameObject.SetActive(true);
        // The locked sprite wins whenever the plantation is unavailable on this level or its shape
        // at its position lies outside the opened zones, whatever its state.
        if (!currentItem.IsAvaliableOnThisLevel || !Assets.Entities.MonoSingleton<Assets.Entities.Toolbox>.Instance.DynamicData.ZoneItems.IsOnOpenedZone(GridUtils.CalculatePositionWithShape(currentItem.PlantationType.Shape, currentItem.Position)))
        {
            spriteName = "NVTLocked";
            // Both the sprite and the button's normal sprite are set, so the button shows the same
            // icon when it returns to its normal state.
            _nvtSprite.spriteName = spriteName;
            _nvtButton.normalSprite = spriteName;
        }
        else if (currentItem.IsAvaliableOnThisLevel && currentItem.CurrentState == StructureState.LOCKED)
        {
            // A locked but available plantation shows the icon named by its type.
            spriteName = currentItem.PlantationType.NVTElementType;
            _nvtSprite.spriteName = spriteName;
            _nvtButton.normalSprite = spriteName;
        }
        else if (currentItem.CurrentState == StructureState.DESTROYED)
        {
            spriteName = "NVTPlantationRestore";
            _nvtSprite.spriteName = spriteName;
            _nvtButton.normalSprite = spriteName;
        }
        else if (currentItem.CurrentState == StructureState.RESTORING && currentItem.TimeToFinishRestoring <= 0)
        {
            spriteName = "NVTAllCorrect";
            _nvtSprite.spriteName = spriteName;
            _nvtButton.normalSprite = spriteName;
        }
        else
        {
            GameObject.SetActive(false);
        }
    }

    public override bool Instantiate()
    {
        var ans = base.Instantiate();
        if (ans)
        {
            Update();
        }
        return ans;
    }
}
