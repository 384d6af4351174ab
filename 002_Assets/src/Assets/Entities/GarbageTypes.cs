/*
 * Admin table of garbage definitions keyed by proto Id; a null list gives an empty table, and a
 * repeated Id throws from Dictionary.Add.
 */
using System.Collections.Generic;

namespace Assets.Entities
{
	public class GarbageTypes 
	{
		public Dictionary<int, GarbageType> Rows { get; private set; }
		
		public GarbageTypes(List<GarbageType_Proto> GarbageTypes)
		{
			Rows = new Dictionary<int, GarbageType>();
			
			if(GarbageTypes != null)
				for(int i = 0; i < GarbageTypes.Count; i++){
					Rows.Add(GarbageTypes[i].Id, new GarbageType(GarbageTypes[i]));
				}
		}
	}
}
