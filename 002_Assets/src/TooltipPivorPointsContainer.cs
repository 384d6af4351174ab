/*
 * Four tooltip corner pivots; Awake fixes the try order RB, LT, RT, LB used for placement.
 */
using UnityEngine;

public class TooltipPivorPointsContainer : MonoBehaviour
{
	public Transform LTPivot;
	public Transform RTPivot;
	public Transform RBPivot;
	public Transform LBPivot;

	[HideInInspector]
	public Transform[] OrderedPivots;

	private void Awake()
	{
		OrderedPivots = new[] { RBPivot, LTPivot, RTPivot, LBPivot };
	}
}
