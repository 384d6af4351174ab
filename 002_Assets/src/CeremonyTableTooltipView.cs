/*
 * Shows the state of one ceremony table. While serving, it shows a panel with the tea's teapot and
 * an OK mark when serving is possible; while tea is consumed, it shows a teapot and timer on the
 * table; and it shows a present when a reward waits. Teapot sprites are loaded from Resources into
 * static fields shared by every instance and reused once loaded.
 */
using Assets.Entities;

using UnityEngine;
using UnityEngine.UI;

public class CeremonyTableTooltipView : MonoBehaviour
{
	[SerializeField] private GameObject _toolbarBgGameObject;
	[SerializeField] private GameObject _greenBg;
	[SerializeField] private SpriteRenderer _teapotSprite;
	[SerializeField] private SpriteRenderer _okSprite;
	[SerializeField] private GameObject _timerObject;
	[SerializeField] private SpriteRenderer _teapotOnTable;
	[SerializeField] private GameObject _present;

	private static Sprite _teapotBlack;
	private static Sprite _teapotGreen;
	private static Sprite _teapotYellow;
	private static Sprite _teapotRed;
	private static Sprite _teapotOolung;
	private static Sprite _teapotWhite;
	
	
	public void SetView (CeremonyTableItem table)
	{
		// All flags start false, so a state with no case hides every element.
		bool waitingForCanServeTea = false;
		bool gotPresent = false;
		bool onTable = false;

		bool doesTableHasTea = false;

		switch (table.State)
		{
			case CeremonyTableState.SERVING:
				waitingForCanServeTea = true;

				_teapotSprite.sprite = GetSpriteForTea(table.MainTeaSubtype);

				bool canServe = table.CanServe;
				// The OK sprite and the green background show together, and only when serving is
				// allowed.
				_okSprite.gameObject.SetActive(canServe);
				_greenBg.SetActive(canServe);
			break;
			
			case CeremonyTableState.CONSUMING:
				onTable = true;
				doesTableHasTea = true;

				_teapotOnTable.sprite = GetSpriteForTea(table.MainTeaSubtype);
			break;
			
			case CeremonyTableState.WAITING_TO_COLLECT_REWARD:
				gotPresent = true;
			break;
		}

		// Applied after the switch so every call sets all four objects, hiding those left over
		// from the previous state.
		_toolbarBgGameObject.SetActive(waitingForCanServeTea);
		_timerObject.SetActive(onTable);
		_teapotOnTable.gameObject.SetActive(doesTableHasTea);
		_present.SetActive(gotPresent);	
	}

	/// <summary>
	/// Returns null for a subtype with no case, which leaves the renderer without a sprite.
	/// </summary>
	private Sprite GetSpriteForTea(TeaSubtype subtype)
	{
		LoadSprites();
			
		Sprite sprite = null;
		
		switch (subtype)
		{
			case TeaSubtype.BLACK_TEA:
				sprite = _teapotBlack;
			break;
			
			case TeaSubtype.GREEN_TEA:
				sprite = _teapotGreen;
			break;
			
			case TeaSubtype.OOLONG_TEA:
				sprite = _teapotOolung;
			break;
			
			case TeaSubtype.RED_TEA:
				sprite = _teapotRed;
			break;
				
			case TeaSubtype.WHITE_TEA:
				sprite = _teapotWhite;
			break;
			
			case TeaSubtype.YELLOW_TEA:
				sprite = _teapotYellow;
			break;
		}

		return sprite;
	}

	private void LoadSprites()
	{
		// Each sprite is loaded only while its field is null, so a load that returned null is
		// tried again on the next call.
		if (_teapotRed == null)
		{
			_teapotRed = Resources.Load<Sprite>("Tea_road_red_tea");
		}

		if (_teapotBlack == null)
		{
			_teapotBlack = Resources.Load<Sprite>("Tea_road_black_tea");
		}

		if (_teapotGreen == null)
		{
			_teapotGreen = Resources.Load<Sprite>("Tea_road_yellow_green_tea");
		}
		
		if (_teapotOolung == null)
		{
			_teapotOolung = Resources.Load<Sprite>("Tea_road_yellow_oolong_tea");
		}
		
		if (_teapotYellow == null)
		{
			_teapotYellow = Resources.Load<Sprite>("Tea_road_yellow_tea");
		}
		
		if (_teapotWhite == null)
		{
			_teapotWhite = Resources.Load<Sprite>("Tea_road_white_tea");
		}
	}
}
