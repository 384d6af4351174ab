/*
 * A floating timer shown while a location point is being restored. It fills a progress bar from
 * the remaining restore time and re-arms a one-second TimerDispatcher listener on each tick. It
 * removes itself once the time runs out. Its clock button opens the point's main dialog.
 */
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class LocationPointRestoreTimerNVT : NotVanishingToolbarController
{
	private NVTOldTimerView _timerWidgets;
	private WindowToControllerPivotPoint _windowPivotScript;
	private TimerListener _progressBarTimer;

	public LocationPointRestoreTimerNVT(LocationPointItem item, Controller parent)
		: base(item, parent)
	{
		Prefab = Resources.Load<GameObject>(PrefabForTimerName);
	}

	public override Vector3 GetPivotPosition()
	{
		if (_windowPivotScript == null)
			return GameObject.transform.position;
		else
			return _windowPivotScript.PivotPoint.position;
	}

	public override void LinkEvents()
	{
		var parent = this.Parent as LocationPointController;
		if (_timerWidgets.ClockButton != null)
			_timerWidgets.ClockButton.onClick.Add(new EventDelegate(() =>
			{
				MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
				parent.OpenMainDialog(); 
			}));

		var locationPointItem = (LocationPointItem) Item;
		// The point controller's Block forwards only to the other two toolbars, so this one
		// subscribes to the item directly.
		locationPointItem.OnLocationBlocked += Block;
		base.LinkEvents();
	}

	public override void InstantiateController()
	{
		base.InstantiateController();

		GameObject = NGUITools.AddChild(MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.ParentForNVT, Prefab);
		_timerWidgets = GameObject.GetComponent<NVTOldTimerView>();
		_windowPivotScript = Parent.GameObject.GetComponent<WindowToControllerPivotPoint>();

		RecalculateNVTPosition();
	}

	public override bool Instantiate()
	{
		bool res = base.Instantiate();
		if (res)
		{
			LinkEvents();
			UpdateProgressTimer();
		}
		return res;
	}

	private void UpdateProgressTimer()
	{
		if (GameObject != null)
		{
			var item = Item as LocationPointItem;

			if (_progressBarTimer != null)
				MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_progressBarTimer);

			if (item.RestoreTimeLeft > 0)
			{
				// Progress is the elapsed share of the total restore time. Example: 30 left of 120
				// gives 1 - 0.25 = 0.75.
				_timerWidgets.TimeProgress.value = 1 - (float) item.RestoreTimeLeft/item.LocationPointType.TimeForRestore;
				_progressBarTimer = MonoSingleton<TimerDispatcher>.Instance.AddListner(1f, UpdateProgressTimer);
			}
			else
			{
				Destroy();
			}
		}
	}

	/// <summary>
	/// Destroy requests are ignored while restore time remains. The base teardown runs only once
	/// RestoreTimeLeft is zero or less, so the controller's earlier destroy calls leave this
	/// toolbar in place.
	/// </summary>
	public override void Destroy(Item item = null)
	{
		var pointItem = Item as LocationPointItem;
		if(pointItem.RestoreTimeLeft <= 0)
			base.Destroy(item);
	}
}
