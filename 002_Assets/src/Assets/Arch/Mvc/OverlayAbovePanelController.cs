/*
 * Runs a panel shown above the main overlay that closes itself after a delay. Opening starts a
 * TimerDispatcher timer whose callback calls ClosePanel. ClosePanel closes through the base class
 * only while no objects are flying to this panel; otherwise it restarts the timer and tries again
 * later. When the base close completes, the panel is deactivated, moved to a hidden pivot and
 * OnPanelWasHidden is raised. For CanNotBeClosedRegularWay panels, opening starts no timer and
 * closing does not hide them.
 */
using Assets.Arch.Interop.Timers;
using Assets.Entities;
using Assets.GUIUtils;
using UnityEngine;

namespace Assets.Arch.Mvc
{
	public abstract class OverlayAbovePanelController : OverlayPanelsController
	{
		/// <summary>
		/// Handle of the pending auto-close timer, kept so it can be removed when the panel closes
		/// or the timer restarts.
		/// </summary>
		private TimerListener _closingTimerAfterResourceFlying;

		public DoTweenTranslate AbovePanelTweener { get; protected set; }

		public int TimeBeforeClosing { get; protected set; }

		public bool PanelCanBeMovedInStack
		{
			get
			{
				// True only when the main overlay reports nothing flying to this panel; ClosePanel
				// waits while this is false.
				return !MonoSingleton<Toolbox>.Instance.OverlayMainPanel.HaveSomeObjectsFlyingToPanel(this);
			}
		}

		public OverlayAbovePanelController(Item item, Controller parent)
			: base(item, parent)
		{
			TimeBeforeClosing = 3;
			IsAlwaysOpens = true;
		}

		public event System.Action<OverlayAbovePanelController> OnPanelWasHidden;

		public override void InstantiateController()
		{
			base.InstantiateController();
			AbovePanelTweener = GameObject.GetComponent<DoTweenTranslate>();
			FlyObjectsToScript = GameObject.GetComponent<MainPanelFlyObjectsTo>();
		}

		public void MakeInvisible()
		{
			if (GameObject != null)
			{
				GameObject.SetActive(false);
				GameObject.transform.position = MonoSingleton<Toolbox>.Instance.OverlayMainPanel.View.HiddenPivotForAbovePanels.position;
				if (this.OnPanelWasHidden != null)
				{
					this.OnPanelWasHidden(this);
				}
			}
		}

		public void MoveToPoint(Vector3 newPosition)
		{
			if (AbovePanelTweener != null && OverlayTogglingPanelsLinkerScript != null)
			{
				foreach (DoTweenTranslate item in OverlayTogglingPanelsLinkerScript.TogglingItems)
				{
					AbovePanelTweener.MoveTo(newPosition);
				}
			}
		}

		public override void OpenPanel(System.Action onCompleteAction = null)
		{
			if (!GameObject.activeSelf)
			{
				GameObject.SetActive(true);
			}
			IsInOpeningProcess = false;
			System.Action onCompleteAction2 = delegate
			{
				if (onCompleteAction != null)
				{
					onCompleteAction();
				}
			};
			if (!CanNotBeClosedRegularWay)
			{
				// Restarts the countdown on every open, so reopening a visible panel pushes its
				// auto-close back.
				UpdateClosingTimer();
			}
			Update();
			base.OpenPanel(onCompleteAction2);
		}

		public override void ClosePanel(System.Action onCompleteAction = null)
		{
			System.Action onCompleteAction2 = delegate
			{
				if (!CanNotBeClosedRegularWay)
				{
					MakeInvisible();
				}
				if (onCompleteAction != null)
				{
					onCompleteAction();
				}
			};
			IsInOpeningProcess = false;
			// While resources are still flying in, the close is postponed: the timer restarts and
			// its callback calls ClosePanel again, repeating until nothing is flying.
			if (PanelCanBeMovedInStack)
			{
				if (_closingTimerAfterResourceFlying != null)
				{
					MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_closingTimerAfterResourceFlying);
				}
				base.ClosePanel(onCompleteAction2);
			}
			else
			{
				UpdateClosingTimer();
			}
		}

		public override void Update()
		{
			if (CanNotBeClosedRegularWay)
			{
				StopClosingTimer();
			}
		}

		public void UpdateClosingTimer()
		{
			StopClosingTimer();
			_closingTimerAfterResourceFlying = MonoSingleton<TimerDispatcher>.Instance.AddListner(TimeBeforeClosing, delegate
			{
				ClosePanel();
			});
		}

		public void StopClosingTimer()
		{
			if (_closingTimerAfterResourceFlying != null)
			{
				MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_closingTimerAfterResourceFlying);
			}
		}
	}
}
