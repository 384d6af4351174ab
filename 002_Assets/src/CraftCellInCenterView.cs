/*
 * Holds serialized references to a label, cells, a button and a plus sprite, with no logic.
 */
using UnityEngine;

public class CraftCellInCenterView : MonoBehaviour
{
	public UILabel Title;
	public GameObject[] Cells;
	public UIButton ActionButton;
	public UISprite Plus;
}
