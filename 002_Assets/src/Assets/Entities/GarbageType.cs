/*
 * Garbage definition read from the admin proto: burn duration, drop list, destroy toll, the cells
 * it occupies and its UI and scene asset names. Each proto list is copied into new wrapper
 * objects. Create builds a new, unstarted GarbageItem of this type on the client.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Arch.Mvc;
using System.Linq;
using Assets.Common;

namespace Assets.Entities
{
	public class GarbageType : Arch.Mvc.Type 
	{
		public int Id { get; set; }
		public int TimeForDestroy { get; set; }
		public List<Drop> Drop { get; set; }
		public GarbageSubtype Subtype{ get; set; }
		
		public string SpriteForUI { get; set; }
		
		public List<Requirement> TollForDestroy { get; set; }
		
		public List<Assets.Common.Vector3> Shape { get; set; }
		public string PrefabForScene { get; set; }
		
		public GarbageType(GarbageType_Proto garbageType)
		{
			Id = garbageType.Id;
			
			Name = garbageType.Name;
			PrefabForScene = garbageType.PrefabForScene;
			SpriteForUI = garbageType.SpriteForUI;
			Subtype = garbageType.Subtype;
			TimeForDestroy = garbageType.TimeForDestroy;
			
			Shape = new List<Assets.Common.Vector3>();
			for(int i = 0; i < garbageType.Shape.Count; i++)
				Shape.Add(new Assets.Common.Vector3(garbageType.Shape[i]));
			
			Drop = new List<Drop>();
			for(int i = 0; i < garbageType.Drop.Count; i++)
				Drop.Add(new Drop(garbageType.Drop[i]));
			
			TollForDestroy = new List<Requirement>();
			for(int i = 0; i < garbageType.TollForDestroy.Count; i++)
				TollForDestroy.Add(new Requirement(garbageType.TollForDestroy[i]));
		}
		
		public GarbageItem Create(){
			// The new Id is one more than the largest current garbage Id, or 1 when there is none;
			// e.g. keys {3, 7} give 8.
			var id = Toolbox.Instance.DynamicData.GarbageItems.Rows.Keys.Count == 0 ? 1 : Toolbox.Instance.DynamicData.GarbageItems.Rows.Keys.ToList().Max()+1;
			
			// StartTimeForDestroy -1 leaves the item in CurrentState 0, and the reward is one unit
			// of the experience resource.
			GarbageItem garbageItem = new GarbageItem(new GarbageItem_Proto()
			{
				Id = id,
				RewardForDestroy = new List<Requirement_Proto>(){
					new Requirement_Proto(){
						Count = 1, 
						Element = Toolbox.Instance.AdminData.ResourceTypes.ExpirienceType.Id, 
						Type = RequirementType.RESOURCE
					}
				},
				StartTimeForDestroy = -1,
				Type = Id
			});
			
			return garbageItem;
		}
	}
}
