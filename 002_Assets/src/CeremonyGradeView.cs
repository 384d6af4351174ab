/*
 * Visual for one grade of the ceremony area, holding table tooltips and the tables' input
 * listeners. Awake wires push events on the listeners to OnTableClicked with the table index.
 * SetView fills each tooltip from the matching table of the item, and SetCorrectSorting gives each
 * child object a sorting layer based on its grid cell.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;


public class CeremonyGradeView : MonoBehaviour
{
	public event Action<int> OnTableClicked;
	
	[SerializeField] private List<CeremonyTableTooltipView> _tableTooltips;
	[SerializeField] private List<Assets.Arch.Events.InputListener> _tableInputListeners;

	
	private List<GameObject> _objectsThatHaveToBeSorted;

	
	private void Awake ()
	{
		if (_tableInputListeners != null)
		{
			for (int i = 0; i < _tableInputListeners.Count; i++)
			{
				// Each case captures a constant index; listeners past index 2 get no handler.
				switch (i)
				{
					case 0:
						_tableInputListeners[i].AddListener<Assets.Arch.Events.PushEvent>(e => HandleOnTableClicked(0));
						break;
					case 1:
						_tableInputListeners[i].AddListener<Assets.Arch.Events.PushEvent>(e => HandleOnTableClicked(1));
						break;
					case 2:
						_tableInputListeners[i].AddListener<Assets.Arch.Events.PushEvent>(e => HandleOnTableClicked(2));
						break;
				}
			}
		}
	}


	public void SetCorrectSorting()
	{
		if (_objectsThatHaveToBeSorted == null)
		{
			// Children are cached on the first call, so objects added later are not re-sorted.
			_objectsThatHaveToBeSorted =  gameObject.GetChildren();
		}

		if (_objectsThatHaveToBeSorted != null)
		{
			Assets.Entities.SceneController sceneController = Assets.Entities.MonoSingleton<Assets.Entities.Toolbox>.Instance.SceneController;
			Assets.Common.Vector3 ceremonyItemPosition = Assets.Entities.MonoSingleton<Assets.Entities.Toolbox>.Instance.DynamicData.CeremonyItem.TryGetPosition();	
			foreach (GameObject obj in _objectsThatHaveToBeSorted)
			{
				// The world position is converted to grid indexes, which the scene controller uses
				// to pick the layer.
				Assets.Common.Vector3 position = Assets.Common.GridUtils.Calculate2DIndexes(obj.transform.position);
				sceneController.SetSortingLayerAtPosition(obj, position);
			}
		}
	}

	public void SetView (Assets.Entities.CeremonyItem item)
	{
		if (_tableTooltips != null)
		{
			for (int i = 0; i < _tableTooltips.Count; i++)
			{
				CeremonyTableTooltipView tooltip = _tableTooltips[i];
				// Tooltips beyond the item's table count are left unchanged; with 2 tables, only
				// tooltips 0 and 1 are updated.
				bool activeTable = item.Tables.Count > i;

				if (activeTable)
				{
					tooltip.SetView(item.Tables[i]);
				}
			}
		}
	}

	private void HandleOnTableClicked(int tableIndex)
	{
		if (OnTableClicked != null)
		{
			OnTableClicked.Invoke(tableIndex);
		}
	}
}
