/*
 * Builds runtime location entities from proto records, resolving each location's type and its
 * points through the Toolbox admin and dynamic data tables, and keeps them in a collection keyed
 * by id. A location passes volume and mute requests on to whoever subscribes to its events. It
 * also picks the first blocked point as the next one to restore.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.Entities;

namespace Assets.Entities
{
	public class LocationItem :Item 
	{
		public LocationItem(LocationItem_Proto locationItem)
		{
			LocationTypeId = locationItem.Type;
			// The type and point lookups go through the Toolbox singletons, so admin and dynamic
			// data must already be filled when a location is constructed.
			LocationType = MonoSingleton<Toolbox>.Instance.AdminData.LocationTypes.Rows[locationItem.Type];
			Position = new Vector3(locationItem.Position);
			LocationPoints = new List<LocationPointItem>();
			for (int i = 0; i < locationItem.Points.Count; i++)
			{
				LocationPoints.Add(MonoSingleton<Toolbox>.Instance.DynamicData.LocationPointItems.Rows[locationItem.Points[i]]);
			}
		}

		#region Events
			public delegate void LocationVolumeChangedEvent(float volume);
			public event LocationVolumeChangedEvent VolumeChanged;

			public delegate void LocationSoundMutedEvent(bool willBeMuted);
			public event LocationSoundMutedEvent LocationSoundMuted;
		#endregion Events

		#region Public fields
			public LocationType LocationType { get; private set; }
			public int LocationTypeId { get; private set; }
			public Vector3 Position { get; set; }
			public List<LocationPointItem> LocationPoints { get; private set; }
		#endregion Public fields

		#region Public methods
			public LocationController GetController()
			{
				return new LocationController(this, MonoSingleton<Toolbox>.Instance.SceneController);
			}

			/// <summary>
			/// Returns the first point, in list order, whose state is BLOCKED, or null if there is
			/// none; the loop stops as soon as res is set. Example: states [COMPLETE, BLOCKED,
			/// BLOCKED] return the second point.
			/// </summary>
			public LocationPointItem SearchForAvaliableToRestorePoint()
			{
				LocationPointItem res = null;
				for (int i = 0; i < LocationPoints.Count && res == null; i++)
				{
					var point = LocationPoints[i];
					if (point.State == StructureState.BLOCKED)
					{
						res = point;
					}
				}
				return res;
			}

			public void ChangeVolume(float volume)
			{
				if (VolumeChanged != null)
					VolumeChanged(volume);
			}

			public void Mute(bool willBeMuted)
			{
				if (LocationSoundMuted != null)
					LocationSoundMuted(willBeMuted);
			}
		#endregion Public methods
	}

	public class LocationItems
	{
		public LocationItems(List<LocationItem_Proto> locationItems)
		{
			Rows = new Dictionary<int, LocationItem>();
			if (locationItems != null)
			{
				for (int i = 0; i < locationItems.Count; i++)
				{
					// Dictionary.Add throws on a repeated proto Id, so ids must be unique; a null
					// list leaves Rows empty.
					Rows.Add(locationItems[i].Id, new LocationItem(locationItems[i]));
				}
			}
		}

		public Dictionary<int, LocationItem> Rows { get; private set; }

		public void Mute(bool willBeMuted)
		{
			for (int i = 0; i < Rows.Count; i++)
			{
				var item = Rows.ElementAt(i).Value;
				// Every location's volume is reset to 1 before the mute flag is applied.
				item.ChangeVolume(1f);
				item.Mute(willBeMuted);
			}
		}
	}
}
