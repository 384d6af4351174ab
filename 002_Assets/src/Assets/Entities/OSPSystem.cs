/*
 * Keeps the off-screen indicator groups under one parent object created beneath the UI root. A new
 * position goes to the first group that accepts it, otherwise into a new 5 by 5 group, and removal
 * drops groups left empty. Update refreshes each group's arrow only while normal mode is active.
 */
using System.Collections.Generic;
using Assets.Common;
using UnityEngine;
using Vector3 = Assets.Common.Vector3;

namespace Assets.Entities
{
	public class OSPSystem
	{
		private const int _maxGroupsCount = 0;

		public List<IndicatingGroup> GroupsToIndicate { get; private set; }

		public GameObject OSPParent { get; private set; }

		private Vector3 _groupSize = new Vector3(5.0, 5.0, 0.0);

		public OSPSystem()
		{
			GroupsToIndicate = new List<IndicatingGroup>();
			OSPParent = new GameObject("OSPParent");
			OSPParent.transform.parent = MonoSingleton<Toolbox>.Instance.UIRoot.transform;
			OSPParent.transform.localScale = UnityEngine.Vector3.one;
		}

		public void AddPosition(Vector3 pos)
		{
			bool added = false;
			for (int i = 0; i < GroupsToIndicate.Count && !added; i++)
			{
				added |= GroupsToIndicate[i].TryAddPosition(pos);
			}
			if (!added)
			{
				IndicatingGroup indicatingGroup = new IndicatingGroup(_groupSize);
				// A fresh group has no members, so TryAddPosition always accepts here.
				indicatingGroup.TryAddPosition(pos);
				GroupsToIndicate.Add(indicatingGroup);
			}
		}

		public void RemovePosition(Vector3 pos)
		{
			bool removed = false;
			List<int> emptyGroupIndices = new List<int>();
			for (int i = 0; i < GroupsToIndicate.Count && !removed; i++)
			{
				removed |= GroupsToIndicate[i].TryRemovePosition(pos);
				if (GroupsToIndicate[i].Positions.isEmpty())
				{
					emptyGroupIndices.Add(i);
				}
			}
			for (int j = 0; j < emptyGroupIndices.Count; j++)
			{
				// Each earlier removal shifts later groups left by one, so subtracting j maps the
				// ascending collected indices to current positions.
				GroupsToIndicate.RemoveAt(emptyGroupIndices[j] - j);
			}
		}

		public void Update()
		{
			if (MonoSingleton<Toolbox>.Instance.isNormalModeActive)
			{
				for (int i = 0; i < GroupsToIndicate.Count; i++)
				{
					GroupsToIndicate[i].UpdatePointer();
				}
			}
		}

		public void Clear()
		{
			if (GroupsToIndicate != null)
			{
				while (GroupsToIndicate.Count > 0)
				{
					GroupsToIndicate[0].Destroy();
					GroupsToIndicate.RemoveAt(0);
				}
			}
		}
	}
}
