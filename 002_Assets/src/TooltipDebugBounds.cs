/*
 * Debug helper on the tooltip object. Each frame it draws in the Scene view the rectangle each
 * candidate pivot would occupy, using the same offset math as
 * TooltipController.IsTooltipFitsIntoScreen.
 */
using UnityEngine;
using Assets.Entities;

public class TooltipDebugBounds : MonoBehaviour
{

	private TooltipPivorPointsContainer _pivotsContainer;
	private UIPanel _panel;
	private WindowToControllerPivotPoint _parentPivot;
	private Color[] _colors;

	void Start()
	{
		_pivotsContainer = gameObject.GetComponent<TooltipPivorPointsContainer>();
		if (_pivotsContainer == null)
		{
			// Throws at startup when a required component is missing, whereas the tooltip
			// controller only logs.
			throw new System.Exception("Pivot collection not found!");
		}

		_panel = gameObject.GetComponent<UIPanel>();
		if (_panel == null)
		{
			throw new System.Exception("Panel not found!");
		}
		// Colors follow OrderedPivots order (RB, LT, RT, LB), so RB is red and LB is yellow, one
		// color for each of the four pivots.
		_colors = new[] { Color.red, Color.green, Color.blue, Color.yellow };
	}

	void Update()
	{
		if (_parentPivot == null)
		{
			// Looked up on the parent transform every frame until it is found, so nothing is drawn
			// before the tooltip has such a parent.
			_parentPivot = transform.parent.GetComponent<WindowToControllerPivotPoint>();
		}
		if (_parentPivot != null)
		{
			for (var i = 0; i < _pivotsContainer.OrderedPivots.Length; ++i)
			{
				TooltipAssignedToPivotFits(_pivotsContainer.OrderedPivots[i], _colors[i]);
			}
		}
	}

	private void TooltipAssignedToPivotFits(Transform pivot, Color color)
	{

		int xMultiplier = pivot == _pivotsContainer.LTPivot || pivot == _pivotsContainer.LBPivot ? 1 : -1;
		int yMultiplier = pivot == _pivotsContainer.LBPivot || pivot == _pivotsContainer.RBPivot ? 1 : -1;
		float tooltipWidth = _panel.width * MonoSingleton<Toolbox>.Instance.UIRoot.transform.localScale.x;
		float tooltipHeight = _panel.height * MonoSingleton<Toolbox>.Instance.UIRoot.transform.localScale.y;

		Camera uiCamera = MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.UICamera;
		Camera camera = MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.MainCamera;

		// Unlike in the controller, the parent pivot's z is kept here.
		Vector3 pivotDependentScreenPoint = _parentPivot.PivotPoint.position + new Vector3(tooltipWidth * xMultiplier, tooltipHeight * yMultiplier, 0);
		Vector3 screenPoint = uiCamera.WorldToScreenPoint(pivotDependentScreenPoint);

		// The four lines trace an axis-aligned box between the tooltip's pivot and the computed
		// far corner, drawn at z = 0 for one frame.
		Debug.DrawLine(new Vector3(pivot.position.x, pivot.position.y), new Vector3(pivotDependentScreenPoint.x, pivot.position.y, 0), color);
		Debug.DrawLine(new Vector3(pivotDependentScreenPoint.x, pivot.position.y, 0), new Vector3(pivotDependentScreenPoint.x, pivotDependentScreenPoint.y, 0), color);
		Debug.DrawLine(new Vector3(pivotDependentScreenPoint.x, pivotDependentScreenPoint.y, 0), new Vector3(pivot.position.x, pivotDependentScreenPoint.y, 0), color);
		Debug.DrawLine(new Vector3(pivot.position.x, pivotDependentScreenPoint.y, 0), new Vector3(pivot.position.x, pivot.position.y, 0), color);
	}
}
