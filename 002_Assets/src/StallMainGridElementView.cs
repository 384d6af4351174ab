/*
 * One slot cell on a shelf. It tints green when the slot is loaded or helped, shows owned over
 * required for open slots, and marks help requests and friend helpers. A click raises
 * OnSlotClicked with the slot last given to SetView.
 */
using System;
using Assets.Common;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class StallMainGridElementView : MonoBehaviour
{
	[SerializeField]
	private UISprite _grey;
	private Color _normalTint;
	private Color _greenTint;
	[SerializeField]
	private UISprite _resSprite;
	[SerializeField]
	private RequirementHaveOrHaveNotView _amount;
	[SerializeField]
	private GameObject _helpIcon;
	[SerializeField]
	private GameObject _allDoneIcon;
	[SerializeField]
	private UIWidget _friendAvatarParent;
	private UIButton _button;
	private StallSlot _slot;

	public event Action<StallSlot> OnSlotClicked;

	private void Awake()
	{
		// The tints are set in Awake, so SetView relies on Awake having run to get them.
		_normalTint = UnityColorExt.FromHex(default(Color), "9a8864");
		_greenTint = UnityColorExt.FromHex(default(Color), "64D42FFF");
		_button = GetComponent<UIButton>();
		_button.onClick.Clear();
		_button.onClick.Add(new EventDelegate(HandleOnSlotClicked));
	}

	private void OnDisable()
	{
	}

	public void SetView(StallSlot slot)
	{
		_slot = slot;
		// A slot counts as filled when a helper filled it or it is loaded.
		bool flag = !string.IsNullOrEmpty(slot.Helper) || slot.IsLoaded;
		bool flag2 = !flag;
		_grey.color = ((!flag) ? _normalTint : _greenTint);
		// The done icon is only for slots the player loaded; a helper-filled slot shows the friend
		// avatar parent instead.
		_allDoneIcon.SetActive(flag && string.IsNullOrEmpty(slot.Helper));
		_resSprite.SetSprite(slot.Toll.GetPrefabForUIName());
		_amount.gameObject.SetActive(flag2);
		if (flag2)
		{
			int value = Toolbox.Instance.RequirementsManager.CalculateOwnedCount(slot.Toll, true);
			_amount.SetValue(value, slot.Toll.Count);
		}
		// The help icon shows only when help was asked, no helper has come yet and the slot is
		// still open.
		_helpIcon.SetActive(slot.HelpRequested && string.IsNullOrEmpty(slot.Helper) && !flag);
		_friendAvatarParent.gameObject.SetActive(!string.IsNullOrEmpty(slot.Helper));
	}

	private void HandleOnSlotClicked()
	{
		if (this.OnSlotClicked != null)
		{
			this.OnSlotClicked(_slot);
		}
	}

	/// <summary>
	/// Block can be called before Awake, so the button is looked up here if it is still missing.
	/// </summary>
	public void Block(bool shouldBeBlocked)
	{
		if (_button == null)
		{
			_button = GetComponent<UIButton>();
		}
		_button.EnableButton(!shouldBeBlocked, true);
	}
}
