/*
 * References for a static resource panel: fly-to target, buy button and count label.
 */
using UnityEngine;

public class MainPanelStaticPanelView : MonoBehaviour
{
	public Transform FlyObjectInto;
	public UIButton BuyThisResource;
	public UILabel CountLabel;
}
