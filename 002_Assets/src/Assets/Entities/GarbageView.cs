/*
 * Unity component holding the garbage, fire and ash objects of one pile; SetComponentsActive
 * switches each one on or off on its own and skips any that is unassigned.
 */
using UnityEngine;

namespace Assets.Entities
{
	public class GarbageView : MonoBehaviour 
	{
		public GameObject Garbage;
		[HideInInspector]
		public GameObject Fire;
		[HideInInspector]
		public GameObject Ash;
		
		
		public void SetComponentsActive(bool isGarbageActive, bool isFireActive, bool isAshActive)
		{
			if(Garbage != null)
				Garbage.SetActive(isGarbageActive);
			
			if(Fire != null)
				Fire.SetActive(isFireActive);
			
			if(Ash != null)
				Ash.SetActive(isAshActive);
		}
	}
}
