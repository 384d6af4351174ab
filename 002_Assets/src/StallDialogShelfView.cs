/*
 * Shows one line of the order, with one grid element per slot and a done counter, and forwards
 * slot clicks from its elements as its own OnSlotClicked.
 */
using System;
using System.Collections.Generic;
using Assets.Entities;
using UnityEngine;

public class StallDialogShelfView : MonoBehaviour
{
	[SerializeField]
	private GameObject _allDone;
	[SerializeField]
	private GameObject _notAllDone;
	[SerializeField]
	private UILabel _doneCount;
	[SerializeField]
	private UIGrid _grid;
	private List<StallMainGridElementView> _slots;

	public event Action<StallSlot> OnSlotClicked;

	/// <summary>
	/// Collects the grid's element views once, inactive ones included, and reuses that list
	/// afterwards.
	/// </summary>
	private List<StallMainGridElementView> _Slots
	{
		get
		{
			if (_slots == null)
			{
				_slots = new List<StallMainGridElementView>();
				_grid.GetComponentsInChildren(true, _slots);
			}
			return _slots;
		}
	}

	private void Awake()
	{
		foreach (StallMainGridElementView slot in _Slots)
		{
			slot.OnSlotClicked -= HandleOnSlotClicked;
			slot.OnSlotClicked += HandleOnSlotClicked;
		}
	}

	public void SetView(int shelfIndex, StallOrder order)
	{
		// Index 0 selects Line1 and index 1 selects Line2; any other index falls through to Line3.
		List<StallSlot> list = ((shelfIndex == 0) ? order.Line1 : ((shelfIndex == 1) ? order.Line2 : order.Line3));
		int num = 0;
		int count = list.Count;
		// Elements beyond the line's slot count are hidden, and only the active ones get a slot.
		for (int i = 0; i < _Slots.Count; i++)
		{
			bool flag = list.Count > i;
			_Slots[i].gameObject.SetActive(flag);
			if (flag)
			{
				_Slots[i].SetView(list[i]);
				if (list[i].IsLoaded)
				{
					num++;
				}
			}
		}
		// The shelf counts as done once loaded slots reach the line's total, for example 3 of 3.
		// An empty line also counts as done, since 0 >= 0.
		bool flag2 = num >= count;
		_allDone.SetActive(flag2);
		_notAllDone.SetActive(!flag2);
		_doneCount.gameObject.SetActive(!flag2);
		_doneCount.text = num + "/" + count;
	}

	public void Block(bool shouldBeBlocked)
	{
		foreach (StallMainGridElementView slot in _Slots)
		{
			slot.Block(shouldBeBlocked);
		}
	}

	private void HandleOnSlotClicked(StallSlot slot)
	{
		if (this.OnSlotClicked != null)
		{
			this.OnSlotClicked(slot);
		}
	}
}
