/*
 * Top-level ceremony view. UpdateView shows at most one of four grade views, chosen by the number
 * of tables, and relays its table clicks through OnTableClicked. In friend mode it also shows a
 * help tooltip that scales with camera zoom. Animators of all children, inactive ones included,
 * are collected once and driven together, and ClearView drops the camera subscription that
 * UpdateView adds.
 */
using System;
using System.Collections.Generic;

using Assets.Arch.Events;
using Assets.Entities;

using UnityEngine;

using Event = Assets.Arch.Events.Event;

public class CeremonyView : MonoBehaviour
{
	public event Action<int> OnTableClicked;
	
	[SerializeField] private CeremonyGradeView _grade1;
	[SerializeField] private CeremonyGradeView _grade2;
	[SerializeField] private CeremonyGradeView _grade3;
	[SerializeField] private CeremonyGradeView _grade4;
	
	[Space]
	[SerializeField] private GameObject _friendTooltip;
	private Vector3 _initialFriendTooltipRatio;

	private List<CeremonyGradeView> _grades;
	
	private List<Animator> _animators;
	
	private List<Animator> Animators
	{
		get
		{
			if (_animators == null)
			{
				_animators = new List<Animator>();
				// Passing true includes inactive children, so grades that are hidden now are still
				// in the cached list.
				GetComponentsInChildren(true, _animators);	
			}

			return _animators;
		}
	}


	public void PlayAnimation (String stateName)
	{
		foreach (Animator animator in Animators)
		{
			// Only animators on active objects are played, while StopAnimations stops all of them.
			if (animator.gameObject.activeInHierarchy)
			{
				animator.Play(stateName);
			}
		}
	}

	public void StopAnimations ()
	{
		foreach (Animator animator in Animators)
		{
			animator.StopPlayback();
		}
	}

	private void Awake ()
	{
		Vector3 gameobjectScale = _friendTooltip.transform.localScale;
		// Stores the scale per unit of orthographic size, with 8 as the reference size: at size 8
		// the tooltip keeps its editor scale, and at size 4 it is half as large.
		_initialFriendTooltipRatio = gameobjectScale / 8;
	}
	
	public void UpdateView (CeremonyItem item)
	{
		bool isFriendModeActive = Toolbox.Instance.isFriendModeActive;
		_friendTooltip.SetActive(isFriendModeActive && Toolbox.Instance.DynamicData.CeremonyItem.HasSlotsWithHelpRequested());
		
		// Removing before adding keeps exactly one subscription across repeated UpdateView calls,
		// and none when friend mode is off.
		Toolbox.Instance.CameraMovementController.OnCameraViewZoneChanged -= HandleOnCameraMovedFriendMode;
		if (isFriendModeActive)
		{
			Toolbox.Instance.CameraMovementController.OnCameraViewZoneChanged += HandleOnCameraMovedFriendMode;
		}
		
		if (_grades == null)
		{
			_grades = new List<CeremonyGradeView> { _grade1, _grade2, _grade3, _grade4 };
		}
		
		int currentOpenedSlots = 0;
		// A structure that is not complete counts as having zero tables, so the first grade is
		// shown.
		if (item.State == Assets.Common.StructureState.COMPLETE)
		{
			currentOpenedSlots = item.Tables.Count;
		}

		for (int i = 0; i < _grades.Count; i++)
		{
			// The grade whose index equals the table count is shown: with 2 tables _grade3 is
			// visible, and with 4 tables no grade is.
			bool isVisible = i == currentOpenedSlots;
			_grades[i].gameObject.SetActive(isVisible);

			if (isVisible)
			{
				// Unsubscribing before subscribing stops a single click from raising
				// OnTableClicked more than once.
				_grades[i].OnTableClicked -= HandleOnTableClicked;
				_grades[i].OnTableClicked += HandleOnTableClicked;
				
				_grades[i].SetView(item);
				_grades[i].SetCorrectSorting();
			}
		}
	}
	
	public void ClearView ()
	{
		Toolbox.Instance.CameraMovementController.OnCameraViewZoneChanged -= HandleOnCameraMovedFriendMode;
	}

	private void HandleOnCameraMovedFriendMode (Event uselessParam)
	{
		float currentOrthographicSize = Toolbox.Instance.CameraMovementController.Camera.orthographicSize;
		Vector3 scale = _initialFriendTooltipRatio * currentOrthographicSize;
		_friendTooltip.transform.localScale = scale;
	}

	private void HandleOnTableClicked (int tableIndex)
	{
		if (OnTableClicked != null)
		{
			OnTableClicked.Invoke(tableIndex);
		}
	}
}
