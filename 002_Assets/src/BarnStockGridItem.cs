/*
 * Grid cell view for the storage dialog; the requirement view on the same GameObject is fetched on
 * first access and cached.
 */
using Assets.Common;
using UnityEngine;

public class BarnStockGridItem : MonoBehaviour
{
	private RequirementHaveOrHaveNotView _textHaveOrHaveNot;

	public UISprite View;
	public GameObject StorageState;
	public UILabel Count;
	public GameObject UpgradeState;

	public RequirementHaveOrHaveNotView TextHaveOrHaveNot
	{
		get
		{
			if (_textHaveOrHaveNot == null)
			{
				_textHaveOrHaveNot = GetComponent<RequirementHaveOrHaveNotView>();
			}
			return _textHaveOrHaveNot;
		}
	}
}
