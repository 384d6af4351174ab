/*
 * Adds NGUI localization to the cost button: after the base writes the plain text to the labels,
 * Fill also passes that same text as the localization key to both UILocalize components.
 */
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
	public class ButtonWithCostWithLocalization : ButtonWithCost
	{
		[Header("WithLocalization")]

		[Header("ForFreeState")]
		[SerializeField] protected UILocalize _normalLocalizeForFree;

		[Space(-10)]
		[Header("WithCostState")]
		[SerializeField] protected UILocalize _normalLocalizeWithCost;

		public override void Fill( string text, string currencySpriteName )
		{
			base.Fill(text, currencySpriteName);

			if( _normalLocalizeForFree != null )
				_normalLocalizeForFree.SetKey(text);
			if( _normalLocalizeWithCost != null )
				_normalLocalizeWithCost.SetKey(text);			
		}
	}
}
