/*
 * Cycles a filter sprite through ValueSpriteNames with left and right buttons and reports the new
 * index through ValueChanged. LinkEvents must be called to wire the buttons, and it also shows the
 * sprite for the current index.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class ShopFilterView : MonoBehaviour
{

	#region Public implementation

	public event Action<int> ValueChanged;

	public int CurrentIndex
	{
		get;
		private set;
	}
	public UIButton LeftFilterButton;
	public UIButton RightFilterButton;
	public UISprite FilterViewSprite;
	public List<string> ValueSpriteNames;

	/// <summary>
	/// Привязка событий на кноки.
	/// Для того чтоб переключать отображаемые значения.
	/// </summary>
	public void LinkEvents()
	{
		if (LeftFilterButton != null)
		{
			LeftFilterButton.onClick.Clear();
			LeftFilterButton.onClick.Add(new EventDelegate(() =>
			{
				// Wraps from the first name to the last, so with 4 names 0 becomes 3; with no
				// names the index becomes -1 and the sprite is left unchanged.
				CurrentIndex = CurrentIndex <= 0 ? ValueSpriteNames.Count - 1 : CurrentIndex - 1;
				if (ValueSpriteNames.Count > 0)
				{
					FilterViewSprite.spriteName = ValueSpriteNames[CurrentIndex];
				}
				if (ValueChanged != null)
				{
					ValueChanged(CurrentIndex);
				}
			}));
		}
		
		if (RightFilterButton != null)
		{
			RightFilterButton.onClick.Clear();
			RightFilterButton.onClick.Add(new EventDelegate(() =>
			{
				// Wraps from the last name back to the first, so with 4 names 3 becomes 0.
				CurrentIndex = CurrentIndex >= ValueSpriteNames.Count - 1 ? CurrentIndex = 0 : CurrentIndex + 1;
				if (ValueSpriteNames.Count > 0)
				{
					FilterViewSprite.spriteName = ValueSpriteNames[CurrentIndex];
				}
				if (ValueChanged != null)
				{
					ValueChanged(CurrentIndex);
				}
			}));
		}

		// Shows the starting sprite without raising ValueChanged.
		if (ValueSpriteNames.Count > 0)
		{
			FilterViewSprite.spriteName = ValueSpriteNames[CurrentIndex];
		}
	}
	#endregion
}
