/*
 * Shows the ripening timer and boost button for a growing bed, built on the base boost toolbar.
 * The base gets the total time and remaining time through GetFullTime and GetTimeToFinish. Outside
 * the tutorial, boosting takes two taps: the first arms a confirmation and the second boosts.
 * After boosting, the dialog may move on to another bed waiting for a boost. In the tutorial, a
 * hand handle marks the button, and tapping it reports the goal and closes the toolbar.
 */
using UnityEngine;
using Assets.Entities;
using Assets.NGUIUtils;
using Assets.Arch.Events;
using Assets.Arch.Interop.Timers;

namespace Assets.Entities
{
public class GrowingBedRipeningAndBoostController : BasicBoostToolbarController
{
	private TouchingHandleStatic _tutorialHandle = null;

	private GrowingBedRipeningAndBoostController(BedItem item, Assets.Arch.Mvc.Controller parent) : base(item, parent)
	{
	}

	/// <summary>
	/// Reuses an open instance, pointing it at the new item and parent, or makes a new one. The
	/// caller then calls Instantiate.
	/// </summary>
	public static GrowingBedRipeningAndBoostController CreateToolbar(BedItem item, Assets.Arch.Mvc.Controller parent)
	{
		GrowingBedRipeningAndBoostController newController = null;
		if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(GrowingBedRipeningAndBoostController)))
		{
			newController = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(GrowingBedRipeningAndBoostController)) as GrowingBedRipeningAndBoostController;
			newController.Item = item;
			newController.Parent = parent;
		}
		else
		{
			newController = new GrowingBedRipeningAndBoostController(item, parent);
		}

		return newController;
	}

	public override bool Instantiate()
	{
		bool isNewObjectCreated = base.Instantiate();
		
		if (isNewObjectCreated)
		{
			BedItem bedItem = Item as BedItem;

			Fill(bedItem.BedType.Name);

			Update();

			FillTutorial();
		}

		return isNewObjectCreated;
	}

	public override void LinkEvents()
	{
		base.LinkEvents();

		// The first tap only arms the confirmation; the tutorial skips that step. On boost, the
		// timer listener is removed first so it stops ticking. The callback turns the animation on
		// only if no other bed is waiting, then opens the next boost dialog.
		_view.Button.onClick.Add(new EventDelegate(() =>
		{
			Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");

			bool isTutorial = Toolbox.Instance.TutorialManager.IsTutorialStageNow;
			if (!_view.Button.IsConfirmationActive && !isTutorial)
			{
				_view.Button.IsConfirmationActive = true;
			}
			else
			{
				TimerDispatcher.Instance.RemoveListener(_timerListener);

				BedItem bedItem = Item as BedItem;
				bedItem.BoostProduction(() =>
				{
					PlayAnimation = !Toolbox.Instance.DynamicData.BedItems.HaveAnotherItemToShowBoostDialog(bedItem);
					Toolbox.Instance.DynamicData.BedItems.FindAnotherItemToShowBoostDialog(bedItem, true);
				});

				//close this dialog
				if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
				{
					Assets.Arch.Events.GlobalEventDispatcher.Instance.DispatchEvent(new Assets.Arch.Events.GoalAccomplishedEvent(this));
				}

				Toolbox.Instance.UserInterfacesManager.CloseChildToolbar(Parent);

				_view.Button.IsConfirmationActive = false;
			}
		}));
	}

	/// <summary>
	/// Adds a second click handler, so a tutorial tap also runs the boost handler above.
	/// </summary>
	private void FillTutorial()
	{
		if(Toolbox.Instance.TutorialManager.IsTutorialStageNow)
		{
			_tutorialHandle = new TouchingHandleStatic(
				0.2f,
				TouchingHandleStatic.HandOrientation.RightBottom,
				1f);

			_tutorialHandle.Instantiate();
			_tutorialHandle.GameObject.transform.parent = GameObject.transform;
			_tutorialHandle.SetPosition(_view.Button.transform.position);

			_view.Button.onClick.Add(new EventDelegate(() =>
            {
				GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
				Toolbox.Instance.UserInterfacesManager.CloseToolbar();
				_tutorialHandle.Destroy();
			}));
		}
	}

	#region ABSTRACT_SUPPORTS

    /// <summary>
    /// Needs a current planterable. Its producing time is the total shown by the timer.
    /// </summary>
    protected override int GetFullTime()
    {
        BedItem bedItem = Item as BedItem;
		return bedItem.CurrentPlanterable.PlanterableType.ProducingTime;
    }

    protected override int GetTimeToFinish()
    {
        BedItem bedItem = Item as BedItem;
        return bedItem.TimeToFinish;
    }

	/// <summary>
	/// Returning false keeps the base from checking the confirmation state during updates.
	/// </summary>
	protected override bool GetNeedToCheckConfirmationInUpdate()
	{
		return false;
	}

	/// <summary>
	/// The tutorial hand is destroyed after the base cleanup, if it was created.
	/// </summary>
	protected override void ClearToolbar()
	{
		base.ClearToolbar();

		if(_tutorialHandle != null)
		{
			_tutorialHandle.Destroy();
		}
	}


    #endregion
}
}
