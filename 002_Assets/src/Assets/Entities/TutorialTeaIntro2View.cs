/*
 * Gives the tutorial screen its child objects and the objects shown at each phrase stage.
 */
using System.Collections.Generic;

using UnityEngine;



namespace Assets.Entities
{
	public class TutorialTeaIntro2View : MonoBehaviour
	{
		[HideInInspector] public List< GameObject > AllObjectsToShow;
		/// <summary>
		/// Entry i holds the objects that are made active while phrase i is current.
		/// </summary>
		public List< Stage > ObjectsToShowOnStages;

		void Awake()
		{
			// Filled from the children at Awake and kept out of the inspector.
			AllObjectsToShow = gameObject.GetChildren();
		}

		[System.Serializable]
		public class Stage
		{
			public List< GameObject > List;
		}
	}
}
