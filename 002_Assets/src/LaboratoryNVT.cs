/*
 * Shows a map marker for a laboratory whose sprite reflects whether it is unlocked, and opens the
 * laboratory's main dialog when tapped. The prefab is loaded from Resources in the constructor,
 * spawned under the shared NVT parent in InstantiateController, and placed using the parent
 * window's pivot point. Update picks the sprite and runs after each successful Instantiate.
 */
using System;
using Assets.Arch.Mvc;
using Assets.Entities;
using Assets.Common;

public class LaboratoryNVT : NotVanishingToolbarController
{	
	WindowToControllerPivotPoint _windowPivotScript;
	UISprite _nvtSprite;
	UIButton _nvtButton;
	bool _isCollectCraft;

	public LaboratoryNVT(LaboratoryItem item, Controller parent, bool isCollectCraft = false) :
		base(item, parent)
	{
		Prefab = (UnityEngine.GameObject)UnityEngine.Resources.Load("LocationPointCommonNVT");
		_isCollectCraft = isCollectCraft;
	}

	public override UnityEngine.Vector3 GetPivotPosition ()
	{
		// Falls back to the marker's own position when no pivot script is set.
		if (_windowPivotScript == null) {
			return GameObject.transform.position;
		}
		return _windowPivotScript.PivotPoint.position;
	}

	public override void LinkEvents ()
	{
		LaboratoryItem item = Item as LaboratoryItem;

		UIButton button = GameObject.GetComponent<UIButton>();
		if (button != null) {
			button.onClick.Add (
				new EventDelegate (
					delegate {
						MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound ("Click");
						item.OpenMainDialog ();
					}));
		}
		base.LinkEvents ();
	}

	public override void InstantiateController()
	{
		base.InstantiateController();

		GameObject = NGUITools.AddChild(MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.ParentForNVT, Prefab);
		_windowPivotScript = Parent.GameObject.GetComponent<WindowToControllerPivotPoint>();

		// Throws when the parent window has no WindowToControllerPivotPoint.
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
		LaboratoryItem laboratory = Item as LaboratoryItem;

		string normalSprite = "NVTLocked";

		// Unlocked only when the player's level reaches LevelAvaliable and the shape's cells at
		// Position lie in an opened zone. Example: LevelAvaliable 5 with player level 4 keeps
		// NVTLocked; at level 5 on an opened zone the collect flag picks NVTLaboratory or
		// NVTLocationRestore.
		if (laboratory.LaboratoryType.LevelAvaliable <= MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData.Level && MonoSingleton<Toolbox>.Instance.DynamicData.ZoneItems.IsOnOpenedZone(GridUtils.CalculatePositionWithShape(laboratory.LaboratoryType.Shape, laboratory.Position)))
		{
			if (_isCollectCraft == true) 
			{
				normalSprite = "NVTLaboratory";
			}
			else
			{
				normalSprite = "NVTLocationRestore";
			}
		}

		if (_nvtSprite != null)
		{
			_nvtSprite.spriteName = normalSprite;
			_nvtButton.normalSprite = normalSprite;
		}		
	}

	public override bool Instantiate()
	{
		bool success = base.Instantiate();
		if (success == true)
			Update();

		return success;
	}
}
