/*
 * Top-level stall dialog that picks one of three panels from merchant availability and friend
 * mode. It re-raises every panel's events as its own, so a controller needs to subscribe only
 * here. Awake wires the child panels, SetView shows and fills the chosen panel, and Block passes
 * through to the base dialog and to every panel. The player, friend and no-merchant otter
 * character events all feed the single OnSetCharacter.
 */
using System;
using Assets.Entities;
using UnityEngine;

public class StallDialogView : DialogView
{
	[SerializeField]
	private StallDialogPlayerView _playerView;
	[SerializeField]
	private StallDialogNoMerchantView _noMerchantView;
	[SerializeField]
	private StallDialogFriendView _friendView;

	public event Action OnSendConfirmedButtonClicked;

	public event Action<StallSlot> OnSlotLoadButtonClicked;

	public event Action<StallSlot> OnSlotHelpButtonClicked;

	public event Action OnIncreaseDepartureTimeButtonClicked;

	public event Action<StallSlot> OnProvideHelpButtonClicked;

	public event Action<StallSlot> OnSendThanksLetter;

	public event Action OnSpeedUpButtonClicked;

	public event Action<UITexture> OnSetCharacter;

	/// <summary>
	/// Each child subscription is removed before it is added, so running this again cannot
	/// duplicate handlers.
	/// </summary>
	private void Awake()
	{
		_playerView.OnConfirmSendButtonClicked -= HandleOnConfirmSendButtonClicked;
		_playerView.OnConfirmSendButtonClicked += HandleOnConfirmSendButtonClicked;
		_playerView.OnSlotLoadButtonClicked -= HandleOnSlotLoadButtonClicked;
		_playerView.OnSlotLoadButtonClicked += HandleOnSlotLoadButtonClicked;
		_playerView.OnSlotHelpButtonClicked -= HandleOnSlotHelpButtonClicked;
		_playerView.OnSlotHelpButtonClicked += HandleOnSlotHelpButtonClicked;
		_playerView.OnIncreaseDepartureTimeButtonClicked -= HandleOnIncreaseDepartureTimeButtonClicked;
		_playerView.OnIncreaseDepartureTimeButtonClicked += HandleOnIncreaseDepartureTimeButtonClicked;
		_playerView.OnSendThanksLetter -= HandleOnSendThanksLetter;
		_playerView.OnSendThanksLetter += HandleOnSendThanksLetter;
		_playerView.OnSetCharacter -= HandleOnSetCharacter;
		_playerView.OnSetCharacter += HandleOnSetCharacter;
		_noMerchantView.OnSpeedUpButtonClicked -= HandleOnSpeedUpButtonClicked;
		_noMerchantView.OnSpeedUpButtonClicked += HandleOnSpeedUpButtonClicked;
		_noMerchantView.OnShowOtter -= HandleOnSetCharacter;
		_noMerchantView.OnShowOtter += HandleOnSetCharacter;
		_friendView.OnProvideHelpButtonClicked -= HandleOnProvideHelpButtonClicked;
		_friendView.OnProvideHelpButtonClicked += HandleOnProvideHelpButtonClicked;
		_friendView.OnSetCharacter -= HandleOnSetCharacter;
		_friendView.OnSetCharacter += HandleOnSetCharacter;
	}

	/// <summary>
	/// Merchant present on the player's own stall gives the player panel. No merchant on the own
	/// stall gives the no-merchant panel. Merchant present in friend mode gives the friend panel.
	/// With no merchant in friend mode all three panels are hidden and none is filled.
	/// </summary>
	public void SetView(StallItem item)
	{
		bool merchantIsAvailable = item.Order.MerchantIsAvailable;
		bool isFriendModeActive = Toolbox.Instance.isFriendModeActive;
		bool flag = merchantIsAvailable && !isFriendModeActive;
		bool flag2 = !merchantIsAvailable && !isFriendModeActive;
		bool flag3 = merchantIsAvailable && isFriendModeActive;
		_playerView.gameObject.SetActive(flag);
		_noMerchantView.gameObject.SetActive(flag2);
		_friendView.gameObject.SetActive(flag3);
		if (flag)
		{
			_playerView.SetView(item.Order);
		}
		else if (flag2)
		{
			_noMerchantView.SetView(item.Order);
		}
		else if (flag3)
		{
			_friendView.SetView(item.Order);
		}
	}

	/// <summary>
	/// The flag goes to all three panels whether or not they are currently active.
	/// </summary>
	public override void Block(bool shouldBeBlocked)
	{
		base.Block(shouldBeBlocked);
		_playerView.Block(shouldBeBlocked);
		_noMerchantView.Block(shouldBeBlocked);
		_friendView.Block(shouldBeBlocked);
	}

	private void HandleOnSpeedUpButtonClicked()
	{
		if (this.OnSpeedUpButtonClicked != null)
		{
			this.OnSpeedUpButtonClicked();
		}
	}

	private void HandleOnConfirmSendButtonClicked()
	{
		if (this.OnSendConfirmedButtonClicked != null)
		{
			this.OnSendConfirmedButtonClicked();
		}
	}

	private void HandleOnSlotLoadButtonClicked(StallSlot slot)
	{
		if (this.OnSlotLoadButtonClicked != null)
		{
			this.OnSlotLoadButtonClicked(slot);
		}
	}

	private void HandleOnSlotHelpButtonClicked(StallSlot slot)
	{
		if (this.OnSlotHelpButtonClicked != null)
		{
			this.OnSlotHelpButtonClicked(slot);
		}
	}

	private void HandleOnIncreaseDepartureTimeButtonClicked()
	{
		if (this.OnIncreaseDepartureTimeButtonClicked != null)
		{
			this.OnIncreaseDepartureTimeButtonClicked();
		}
	}

	private void HandleOnSendThanksLetter(StallSlot slot)
	{
		if (this.OnSendThanksLetter != null)
		{
			this.OnSendThanksLetter(slot);
		}
	}

	/// <summary>
	/// Receives the texture from whichever panel raised it and re-raises it unchanged.
	/// </summary>
	private void HandleOnSetCharacter(UITexture tex)
	{
		if (this.OnSetCharacter != null)
		{
			this.OnSetCharacter(tex);
		}
	}

	private void HandleOnProvideHelpButtonClicked(StallSlot slot)
	{
		if (this.OnProvideHelpButtonClicked != null)
		{
			this.OnProvideHelpButtonClicked(slot);
		}
	}
}
