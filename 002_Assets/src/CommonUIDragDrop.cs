/*
 * Drag-and-drop item that plays a click sound when dragging starts, then runs registered callbacks
 * on start and on release, each time after the NGUI base handling.
 */
using Assets.Arch.Events;
using Assets.Entities;
using UnityEngine;

/// <summary>
/// Message toolbar drag and drop methods.
/// </summary>
public class CommonUIDragDrop : UIDragDropItem
{
	// Script that handles inputs
	protected InputSource _inputController;

	public System.Collections.Generic.List<System.Action> StartDragActions = new System.Collections.Generic.List<System.Action>();
	public System.Collections.Generic.List<System.Action> FinishDragActions = new System.Collections.Generic.List<System.Action>();

	#region USER

	/// <summary>
	/// Start is called on the frame when a script is enabled just before
	/// any of the Update methods is called the first time.
	/// </summary>
	protected override void Start()
	{
		base.Start();
		_inputController = new TouchInputSource();
	}

	// Drag Start Event handler
	protected override void OnDragDropStart()
	{
		base.OnDragDropStart();
		Toolbox.Instance.MusicManager.AudioController.PlaySound("Click_universal");
		if (StartDragActions != null)
		{
			// The count is read once, so actions appended during the loop wait for the next drag;
			// null entries are skipped.
			for (int j = StartDragActions.Count, i = 0; i < j; i++)
			{
				var action = StartDragActions[i];
				if (action != null)
					action();
			}
		}
	}

	// Drap Release Event handler
	protected override void OnDragDropRelease(GameObject surface)
	{
		base.OnDragDropRelease(surface);
		if (FinishDragActions != null)
		{
			// Release runs FinishDragActions in list order after the base release, whatever
			// surface was hit.
			for (int j = FinishDragActions.Count, i = 0; i < j; i++)
			{
				var action = FinishDragActions[i];
				if (action != null)
					action();
			}
		}
	}
	#endregion
}
