/*
 * Runs a stele building in the scene. It loads the prefab named by the stele type and, once
 * instantiation succeeds, occupies the stele's grid place, hooks touch input and turns the 2D
 * collider on. One push on the input listener bumps the building and then runs the interaction
 * check. That check opens the stele dialog only when the player's level meets the type's
 * requirement and the stele's whole footprint lies in an opened zone. Destroy removes every
 * listener from the input component before the base teardown.
 */
using UnityEngine;
using Assets.Entities;

using Assets.Arch.Events;
using Assets.Arch.Mvc;
using Assets.NGUIUtils;

using Assets.Trials;
using Assets.Common;

namespace Assets.Entities
{
	public class SteleController : PlaceableController
	{
		private SteleView _steleView;
		private	InputListener	_inputListener;
	   
	    public SteleController(SteleItem item, Controller parent)
	        : base(item, parent)
	    {
	        // The prefab path comes from the stele type, so every stele of that type shares the
	        // same scene object.
	        Prefab = Resources.Load<GameObject>(item.SteleType.PrefabForScene);
	    }
	
	    public override bool Instantiate()
	    {
	        var result = base.Instantiate();
	        if (result)
	        {
	            InstantiateController();
	    
	            var collider = GameObject.GetComponent<Collider2D>();
	
	            Debug.Log("Collider 1: " + (collider.enabled ? "Enabled" : "Disabled"));

	            // The collider state is logged before and after occupying the place and linking
	            // events, because LinkEvents is what forces it back on.
	            OccupyPlace();
	
	            Debug.Log("Collider 2: " + (collider.enabled ? "Enabled" : "Disabled"));
	
	            LinkEvents();
	
	            Debug.Log("Collider 3: " + (collider.enabled ? "Enabled" : "Disabled"));
	        }
	        return result;
	    }
	
		public override void LinkEvents()
		{
			base.LinkEvents ();

			_inputListener = GameObject.GetComponentInChildren<InputListener>();
			if(_inputListener != null)
			{
				// Both handlers are registered for the same push event, so one tap bumps and then
				// interacts, in registration order.
				_inputListener.AddListener<PushEvent>(Bump);
				_inputListener.AddListener<PushEvent>(Interact);
			}
	        // The collider is enabled even when no InputListener child was found.
	        GameObject.GetComponent<Collider2D>().enabled = true;
		}
	
		public override void UnLinkEvents()
		{
			base.UnLinkEvents();
		}

		public override void Bump (InputEvent e) {
			base.Bump (e);
		}
	
		public override void Interact(InputEvent e)
		{
			base.Interact(e);
            SteleItem type = Item as SteleItem;

			// Level gate: with LevelForAvaliable 5 and player level 4, only the click sound plays
			// and nothing opens.
			if(type.SteleType.LevelForAvaliable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level)
			{
				// The footprint is the type's shape offsets placed at the stele's position, and
				// the zone check tests the whole footprint.
				var shape = GridUtils.CalculatePositionWithShape(type.SteleType.Shape, type.Position);
                if (Toolbox.Instance.DynamicData.ZoneItems.IsOnOpenedZone(shape))
				{
					// CreateDialog may return a dialog that is already open instead of a new one;
					// Instantiate is called on it either way.
					var dialog = SteleDialogController.CreateDialog(type);
					dialog.Instantiate ();
				}
				else
				{
					ComingSoonFabric.InstantiateZoneClosedPopup(shape);
				}
			}
			else
			{
				Toolbox.Instance.MusicManager.AudioController.PlaySound(AudioController.Sounds.Click.ToString());
			}
		}

		public override void Destroy(Item item = null)
		{
			if(_inputListener != null)
			{
				// Clears both the Bump and Interact handlers added in LinkEvents.
				_inputListener.RemoveAllListeners();
			}
			base.Destroy(item);
		}
	}
}
