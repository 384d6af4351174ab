/*
 * References for an elements panel: open and close buttons, count label, main sprite and grid.
 */
using Assets.Arch.Mvc;
using UnityEngine;

public class MainPanelElementsView : MonoBehaviour
{
	public UIButton ClosePanel;
	public UIButton OpenPanel;
	public UILabel ElementsCount;
	public UISprite MainElementSprite;
	public UIGrid ElementsGrid;
}
