/*
 * Holds the label on which a resource count is shown.
 */
using UnityEngine;

public class MainPanelResourceKeeperLabel : MonoBehaviour
{
	public UILabel LabelToShowCount;
}
