/*
 * Inspector references to the tooltip's five blocks. ActivateModule toggles each block GameObject,
 * and the tooltip controllers write into the labels, grid, timer and sprite inside them.
 */
using UnityEngine;

/// <summary>
/// Holds tooltip modules
/// </summary>
public class TooltipView : MonoBehaviour
{
	[Header("TitleBlock")]
	public GameObject TitleBlockObject;
	public UILocalize TitleLabel;

	[Header("TextBlock")]
	public GameObject TextBlockObject;
	public UILocalize TextLabel;

	[Header("RecipeBlock")]
	public GameObject RecipeBlockObject;
	public UIGrid ComponentsGrid;

	[Header("TimerBlock")]
	public GameObject TimerBlockObject;
	public UILabel ProducingTime;

	[Header("ImageBlock")]
	public GameObject ImageBlockObject;
	public UISprite Image;
}
