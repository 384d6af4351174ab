/*
 * Definition of a gatherable source, built from a proto: the resources it yields, its growth time
 * and its fruit count. Both prefab names come from its main resource, which is the
 * ProducingResources entry whose resource GenesisType is MAIN_RESOURCE.
 */
using Assets.Arch.Mvc;
using System.Collections.Generic;
using System;
using UnityEngine;
using Assets.NGUIUtils;

namespace Assets.Entities
{	
	public class GatherableType : Arch.Mvc.Type 
	{
		public int Id { get; set; }
		public int ProducingTime { get; set; }
		public List<Requirement> ProducingResources { get; set; }
		
		public int FruitsCount { get; set; }
		
		/// <summary>
		/// Logs and returns null when no main resource is found, so callers must handle null;
		/// PrefabForSceneName does the same.
		/// </summary>
		public string PrefabForUIName {
			get {
				Requirement mainResource = FindMainResource();
				if (mainResource != null) {
					return mainResource.ResourceType.PrefabForUIName;
				} else {
					SystemInformationController.Debug("There is no gatherable resource!", false);
					return null;
				}
			}
		}

		public string PrefabForSceneName {
			get { 
				Requirement mainResource = FindMainResource();
				if (mainResource != null) {
					return mainResource.ResourceType.PrefabForSceneName;
				} else {
					SystemInformationController.Debug ("There is no gatherable resource!", false);
					return null;
				}
			}
		}
		
		public GatherableType(Gatherable_Proto gatherableType)
		{
			// A null proto is replaced by an empty one, so the type is still built from that empty
			// proto's values.
			if(gatherableType == null)
				gatherableType = new Gatherable_Proto();
			
			ProducingResources = new List<Requirement>();
			for(int i = 0; i < gatherableType.Collection.Count; i++)
				ProducingResources.Add(new Requirement(gatherableType.Collection[i]));
			
			FruitsCount = gatherableType.CountOfFruits;
			
			Id = gatherableType.Id;
			
			Name = gatherableType.Name;
			
			ProducingTime = gatherableType.TimeForGrowth;
		}

		/// <summary>
		/// Scans the whole list without stopping, so if several entries are main resources, the
		/// last one wins.
		/// </summary>
		private Requirement FindMainResource()
		{
			Requirement result = null;
			foreach (var item in ProducingResources) 
			{
				if (item.ResourceType.GenesisType == ResourceSubtypes.MAIN_RESOURCE) 
				{
					result = item;
				}
			}
			return result;
		}
	}
}
