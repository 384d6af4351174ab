/*
 * Base for tooltips: it loads the "Tooltip" prefab, puts an instance under the UI manager's root,
 * lets a subclass fill it and then places it beside a parent object. Instantiate fixes the order:
 * base instantiation first, then InstantiateController finds the UIPanel, TooltipView and pivot
 * container and hides all modules, then the tooltip registers with the UI manager and FillTooltip
 * runs. SetPositionUsingPivotScripts then tries the corners in OrderedPivots order and keeps the
 * first that stays on screen.
 */
using Assets.Arch.Events;
using Assets.Arch.Interop.Timers;
using Assets.Common;
using Assets.Arch.Mvc;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities
{
	public abstract class TooltipController : UserInterfaceController
	{
		protected GameObject _tooltipGridItem;
		protected UIPanel _panelComponent;
		protected TooltipView _tooltipView;
		protected WindowToControllerPivotPoint _parentPivot;
		private TooltipPivorPointsContainer _tooltipPivots;
		/// <summary>
		/// Optional anchor set by SetParent; when it is null, the parent controller's GameObject is
		/// used.
		/// </summary>
		protected GameObject _parent;

		public TooltipController(Item item, Controller parent) : base(item, parent)
		{
			Prefab = Resources.Load<GameObject>("Tooltip");
			_tooltipGridItem = Resources.Load<GameObject>("TooltipItemView");
		}

		public override void InstantiateController()
		{
			GameObject = NGUITools.AddChild(MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.GameObject, Prefab);
			// Placed at the origin so that the pivot transforms' world positions equal their
			// offsets, which SetPositionUsingPivotScripts relies on.
			GameObject.transform.position = Vector3.zero;
			_panelComponent = GameObject.GetComponent<UIPanel>();
			if (_panelComponent == null)
			{
				SystemInformationController.Debug("There should be panel!");
			}

			_tooltipView = GameObject.GetComponent<TooltipView>();
			if (_tooltipView == null)
			{
				SystemInformationController.Debug("Tooltip view missed");
			}

			_tooltipPivots = GameObject.GetComponent<TooltipPivorPointsContainer>();
			if (_tooltipPivots == null)
			{
				SystemInformationController.Debug("Pivot collection not found!");
			}
			// None hides every block until FillTooltip turns some on.
			ActivateModule(TooltipModule.None);
		}

		public override bool Instantiate()
		{
			var instatiated = base.Instantiate();
			if (instatiated)
			{
				InstantiateController();
				MonoSingleton<Toolbox>.Instance.UserInterfacesManager.RegistrateTooltip(this);
				FillTooltip();
			}
			return instatiated;
		}

		protected virtual void FillTooltip()
		{
		}

		public override void Destroy(Item item = null)
		{
			if (GameObject != null)
			{
				var theOnlyAnimation = GameObject.GetComponentInChildren<FadeInOutDialog>();
				var useAnotherBackgroundForAnimation = GameObject.GetComponentInChildren<DoTweenAlpha>();
				bool destroyTheOnlyAnimationComplete = useAnotherBackgroundForAnimation != null && useAnotherBackgroundForAnimation.gameObject == _blockingBackground;

				// When a DoTweenAlpha sits on any other object, neither branch runs and only
				// base.Destroy is called.
				if (useAnotherBackgroundForAnimation == null || destroyTheOnlyAnimationComplete)
				{
					if (theOnlyAnimation != null && PlayAnimation)
					{
						theOnlyAnimation.CloseWindow();
					}
					else
					{
						NGUITools.Destroy(GameObject);
					}
				}
			}
			base.Destroy(item);
		}

		public Transform FindTooltipOrientation()
		{
			Transform pivotAssigned = null;

			bool fits = false;
			// Stops at the first pivot that fits and returns null when none does, in which case
			// the caller falls back to LTPivot. It needs _parentPivot, which
			// SetPositionUsingPivotScripts sets first.
			for (int i = 0; i < _tooltipPivots.OrderedPivots.Length && !fits; ++i)
			{
				fits = IsTooltipFitsIntoScreen(_tooltipPivots.OrderedPivots[i]);
				if (fits)
				{
					pivotAssigned = _tooltipPivots.OrderedPivots[i];
				}
			}
			return pivotAssigned;
		}

		private bool IsTooltipFitsIntoScreen(Transform pivot)
		{
			UIPanel panel = GameObject.GetComponent<UIPanel>();
			if (panel == null)
			{
				SystemInformationController.Debug("Panel not found!");
			}

			// A left pivot makes the tooltip extend right (+1) and a bottom pivot makes it extend
			// up (+1). For example, LTPivot gives (+1, -1), so the tooltip hangs right and down
			// from the parent's point.
			int xMultiplier = pivot == _tooltipPivots.LTPivot || pivot == _tooltipPivots.LBPivot ? 1 : -1;
			int yMultiplier = pivot == _tooltipPivots.LBPivot || pivot == _tooltipPivots.RBPivot ? 1 : -1;
			// The panel size in pixels times the UIRoot scale gives world units, e.g. 300 x 0.0025
			// = 0.75.
			float tooltipWidth = panel.width * MonoSingleton<Toolbox>.Instance.UIRoot.transform.localScale.x;
			float tooltipHeight = panel.height * MonoSingleton<Toolbox>.Instance.UIRoot.transform.localScale.y;

			Camera uiCamera = MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.UICamera;
			Camera camera = MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.MainCamera;

			Vector3 parentPivot = _parentPivot.PivotPoint.position;
			parentPivot.z = 0;

			Vector3 pivotDependentScreenPoint = parentPivot + new Vector3(tooltipWidth * xMultiplier, tooltipHeight * yMultiplier, 0);

			Vector3 screenPoint = uiCamera.WorldToScreenPoint(pivotDependentScreenPoint);

			// Only the far corner is projected and tested against the screen rectangle, since the
			// near corner is the parent's pivot itself.
			bool isOut = (screenPoint.x < 0 || screenPoint.x > Screen.width) || (screenPoint.y < 0 || screenPoint.y > Screen.height);
			return !isOut;
		}

		public void SetParent(GameObject parent)
		{
			_parent = parent;
		}

		public void SetPositionUsingPivotScripts()
		{
			if (GameObject != null)
			{
				GameObject buttonOrParent = _parent != null ? _parent : Parent.GameObject;

				_parentPivot = buttonOrParent.GetComponent<WindowToControllerPivotPoint>();
				if (_parentPivot != null)
				{
					Transform foundPivot = FindTooltipOrientation();
					if (foundPivot == null)
					{
						foundPivot = _tooltipPivots.LTPivot;
					}
					GameObject.transform.position = _parentPivot.PivotPoint.position - foundPivot.position;
				}
			}
		}

		/// <summary>
		/// A block is active exactly when its bit is set, and nothing happens if TooltipView was
		/// not found.
		/// </summary>
		protected void ActivateModule(TooltipModule moduleToShowMask)
		{
			if (_tooltipView != null)
			{
				_tooltipView.TitleBlockObject.SetActive((moduleToShowMask & TooltipModule.Title) == TooltipModule.Title);
				_tooltipView.TextBlockObject.SetActive((moduleToShowMask & TooltipModule.Text) == TooltipModule.Text);
				_tooltipView.RecipeBlockObject.SetActive((moduleToShowMask & TooltipModule.Recipe) == TooltipModule.Recipe);
				_tooltipView.TimerBlockObject.SetActive((moduleToShowMask & TooltipModule.Timer) == TooltipModule.Timer);
				_tooltipView.ImageBlockObject.SetActive((moduleToShowMask & TooltipModule.Image) == TooltipModule.Image);
			}
		}
	}

	/// <summary>
	/// Tooltip string input: Text is a localization key when NeedToLocalize is true (the default),
	/// otherwise literal text.
	/// </summary>
	public class TooltipInputTextData
	{
		public string Text;
		public bool NeedToLocalize;

		public TooltipInputTextData(string text, bool needToLocalize = true)
		{
			Text = text;
			NeedToLocalize = needToLocalize;
		}
	}
}
