/*
 * Holds the loaded garbage piles keyed by Id and handles adding and removing them. Items come from
 * protos at construction, from a zone that opens (AddGarbagesToOpenZone), or from server
 * generation, which GetGarbagesGeneratedByTimeServerQuery requests and AddGeneratedGarbage
 * receives. Each added item gets its controller instantiated at once. Both adders write into
 * Toolbox's DynamicData.GarbageItems, not into this instance's Rows.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Arch;
using Assets.Arch.Interop;

namespace Assets.Entities
{
	public class GarbageItems : IItemsCalculate 
	{
		public event Action<int> OnRemoveGarbage;
		
		public Dictionary<int, GarbageItem> Rows { get; private set; }
		
		/// <summary>
		/// A null list gives an empty table; duplicate Ids throw from Dictionary.Add.
		/// </summary>
		public GarbageItems(List<GarbageItem_Proto> GarbageItems)
		{
			Rows = new Dictionary<int, GarbageItem>();
			
			if(GarbageItems != null)
				for(int i = 0; i < GarbageItems.Count; i++){
					Rows.Add(GarbageItems[i].Id, new GarbageItem(GarbageItems[i]));
				}
		}
		
		public void CalculateItemsData()
		{
			foreach (KeyValuePair<int, GarbageItem> garbage in Rows)
			{
				garbage.Value.CalculateDynamicData();
			}
		}
		
		/// <summary>
		/// Does nothing in friend mode. Only garbage whose Position is among the zone type's Cells
		/// is added and shown; the rest is ignored.
		/// </summary>
		public void AddGarbagesToOpenZone(int zoneTypeId, List<GarbageItem> garbages)
		{
			if(Toolbox.Instance.isFriendModeActive == false){
				if(garbages != null){
					for(int garbageInd = 0; garbageInd < garbages.Count; garbageInd++){
						var garbage = garbages[garbageInd];
						if(Toolbox.Instance.AdminData.ZoneTypes.Rows[zoneTypeId].Cells.Contains(garbage.Position)){
							Toolbox.Instance.DynamicData.GarbageItems.Rows.Add(garbage.Id, garbage);
							garbage.GetController().Instantiate();
						}
					}
				}
			}
		}
		
		/// <summary>
		/// True if any item is in state 1; items not yet lit or already burnt do not count.
		/// </summary>
		public bool HaveBurningGarbage()
		{
			for(int i = 0; i < Rows.Count; i++)
			{
				var garbage = Rows.ElementAt(i).Value;
				
				if(garbage.CurrentState == 1)
					return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Listeners are told before the removal, so they can still find the item in Rows by the Id
		/// they receive.
		/// </summary>
		public void Remove(GarbageItem garbageItem)
		{
			if(OnRemoveGarbage != null)
				OnRemoveGarbage(garbageItem.Id);
			
			Rows.Remove(garbageItem.Id);
		}
		
		public void GetGarbagesGeneratedByTimeServerQuery() 
		{
			GarbageMessage_Proto message = new GarbageMessage_Proto();
			message.Function = GarbageFunction.GARBAGE_GENERATE_AFTER_TIME;
			
			Debug.Log("Start send message ASK FOR GENERATED GARBAGE");
			
			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.GARBAGE, message);
		}
		/// <summary>
		/// Null is ignored. After adding, the generation timer is recalculated with true, whereas
		/// GatherAshServerAnswer passes false.
		/// </summary>
		public void AddGeneratedGarbage(GarbageItem garbageItem)
		{
			if(garbageItem != null){
				Toolbox.Instance.DynamicData.GarbageItems.Rows.Add(garbageItem.Id, garbageItem);
				garbageItem.GetController().Instantiate();
				
				Toolbox.Instance.PlayerObserverData.PlayerData.CalculateGarbageGenerationTimer(true);
			}
		}
	}
}
