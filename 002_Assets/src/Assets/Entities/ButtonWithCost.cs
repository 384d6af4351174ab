/*
 * Drives an NGUI button that shows either a free look or a price look, chosen by Cost. Setting
 * Cost stores the value and refreshes the view at once. Fill puts the same caption on both looks
 * and, when a name is given, sets the currency sprite. onClick and EnableButton forward to the
 * UIButton. Every serialized reference is null-checked before use, so any of them may be left
 * unassigned.
 */
using System.Collections.Generic;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
	[RequireComponent( typeof(BoxCollider2D) )]
	[RequireComponent( typeof(UIButton) )]
	[RequireComponent( typeof(UIButtonScale) )]
	
	public class ButtonWithCost : MonoBehaviour
	{
		[Header("Common")]
		[SerializeField] protected UIButton _button;
		
		[Header("NormalState")]
		[Space(-10)]
		[Header("ForFreeState")]
		[SerializeField] protected UILabel _normalLabelForFree;

		[Space(-10)]
		[Header("WithCostState")]
		[SerializeField] protected UILabel _normalLabelWithCost;
		[SerializeField] protected UISprite _currencySprite;
		[SerializeField] protected UILabel _costLabel;

		[Header("States")]
		[SerializeField] protected GameObject _freeStateViewObject;
		[SerializeField] protected GameObject _costStateViewObject;

		private int _cost;		
		
		public int Cost
		{
			get
			{
				return _cost;
			}
			set
			{
				_cost = value;
				
				UpdateView();
			}
		}

		/// <summary>
		/// A cost of 0 or less shows the free object, and any positive cost shows the cost object.
		/// N0 formats with group separators and no decimals, so 12500 becomes "12,500" under an
		/// English culture.
		/// </summary>
		public virtual void UpdateView()
		{
			if( _costLabel != null )
				_costLabel.text = _cost.ToString("N0");

			bool isNeedCostView = _cost > 0;

			if( _freeStateViewObject != null )
				_freeStateViewObject.SetActive(!isNeedCostView);
			if( _costStateViewObject != null )
				_costStateViewObject.SetActive(isNeedCostView);			
		}

		public List<EventDelegate> onClick
		{
			get
			{
				return _button != null ? _button.onClick : null;
			}
			set
			{
				if( _button != null )
					_button.onClick = value;
			}
		}

		public void EnableButton(bool isEnabled, bool isColorizing = true)
		{
			if( _button != null )
				_button.EnableButton(isEnabled, isColorizing);
		}

		public virtual void Fill( string text, string currencySpriteName = null )
		{
			if( _normalLabelForFree != null )
				_normalLabelForFree.text = text;
			if( _normalLabelWithCost != null )
				_normalLabelWithCost.text = text;
			
			if( _currencySprite != null && currencySpriteName != null )
				_currencySprite.SetSprite(currencySpriteName);
		}
	}
}
