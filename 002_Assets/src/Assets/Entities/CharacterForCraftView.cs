/*
 * Holds inspector-assigned NGUI widget references for showing a character with a craft, including
 * locked and closed states and ribbon sprites.
 */
using UnityEngine;
using Assets.Common;

namespace Assets.Entities
{
	public class CharacterForCraftView : MonoBehaviour
	{
		public UITexture Character;
		public GameObject ClosedCharacter;
		public UISprite Craft;
		public GameObject LockedPanel;

		public UILocalize Description;

		public UISprite RightRibbon;
		public UISprite LeftRibbon;
		public UISprite BackgroundRibbon;

		public UISprite LockedIcon;
	}
}
