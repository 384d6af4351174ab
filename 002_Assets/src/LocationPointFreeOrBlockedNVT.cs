/*
 * A floating toolbar shown over an idle location point. It is created under the shared NVT parent
 * and positioned from the parent's pivot script. Its sprite shows whether the point can be
 * researched, can be restored or is locked. Tapping it asks the point item to open the main
 * dialog. Update runs right after Instantiate and again whenever the point controller refreshes
 * it.
 */
using Assets.NGUIUtils;
using UnityEngine;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.Entities;
using Vector3 = UnityEngine.Vector3;

public class LocationPointFreeOrBlockedNVT : NotVanishingToolbarController
{
	private WindowToControllerPivotPoint _windowPivotScript;
	private UISprite _nvtSprite;
	private UIButton _nvtButton;

	public LocationPointFreeOrBlockedNVT(LocationPointItem item, Controller parent)
		: base(item, parent)
	{
		Prefab = Resources.Load<GameObject>("LocationPointCommonNVT");
	}

	/// <summary>
	/// Falls back to the toolbar's own position when the parent object has no pivot script.
	/// </summary>
	public override Vector3 GetPivotPosition()
	{
		if (_windowPivotScript == null)
			return GameObject.transform.position;
		else
			return _windowPivotScript.PivotPoint.position;
	}

	public override void LinkEvents()
	{
		var locationPointItem = Item as LocationPointItem;
		var button = GameObject.GetComponent<UIButton>();

		if (button != null)
			button.onClick.Add(new EventDelegate(() =>
			{
				locationPointItem.TriggerOnOpenMainDialogEvent();
				MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
			}));

		base.LinkEvents();
	}

	public override void InstantiateController()
	{
		base.InstantiateController();

		GameObject = NGUITools.AddChild(MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.ParentForNVT, Prefab);
		_windowPivotScript = Parent.GameObject.GetComponent<WindowToControllerPivotPoint>();
		if (_windowPivotScript == null)
			SystemInformationController.Debug("Pivot script lost!", false);

		_nvtSprite = GameObject.GetComponent<UISprite>();
		_nvtButton = GameObject.GetComponent<UIButton>();
		RecalculateNVTPosition();
	}

	public override void Update()
	{
		var pointItem = Item as LocationPointItem;
		// The parent is the point controller, so Parent.Parent holds the location item.
		var locationItem = (Parent.Parent.Item as LocationItem);
		var sprite = "NVTLocked"; // если сюда не зайти, то показывается заблокированное нвт

		var pointToRestore = locationItem.SearchForAvaliableToRestorePoint();

		// A point whose type is not opened, or whose location lies on a closed zone, keeps the
		// locked sprite. Among blocked points only the first one in the location's list gets the
		// restore sprite; for example, the second of two blocked points stays locked.
		if (pointItem.LocationPointType.IsOpened() && MonoSingleton<Toolbox>.Instance.DynamicData.ZoneItems.IsOnOpenedZone(GridUtils.CalculatePositionWithShape(locationItem.LocationType.Shape, locationItem.Position)))
		{
			if (pointItem.State == StructureState.COMPLETE)
				sprite = "NVTLocationCanBeResearched";
			else if (pointItem.State == StructureState.DESTROYED && pointItem.RestoreTimeLeft <= 0)
				sprite = "NVTAllCorrect";
			else if (pointItem.State == StructureState.BLOCKED && pointToRestore == pointItem)
				sprite = "NVTLocationRestore";
		}

		_nvtSprite.spriteName = sprite;
		// The button's normal sprite is set too, so the button shows this image in its normal
		// state.
		_nvtButton.normalSprite = sprite;
	}

	public override bool Instantiate()
	{
		bool res = base.Instantiate();
		if (res)
			Update();
		return res;
	}

	public override void Block(bool shouldBeBlocked)
	{
		base.Block(shouldBeBlocked);
		if (GameObject != null)
		{
			var button = GameObject.GetComponent<UIButton>();

			// Disables or re-enables the button itself, in addition to the base blocking.
			if (button != null)
				button.EnableButton(!shouldBeBlocked, true);
		}
	}
}
