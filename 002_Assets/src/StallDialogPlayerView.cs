/*
 * Shows the player's own stall order while a merchant is present: three shelves, three reward
 * tiers, a departure countdown and a button that extends the merchant's stay. Awake wires the NGUI
 * buttons and child popups to private handlers. Most of those handlers only re-raise the click as
 * this view's own event, for a parent to act on. SetView must run before any click, because the
 * send handler reads the stored order. The countdown timer is stopped before a new one is made and
 * again in OnDisable, so only one timer writes the label.
 */
using System;
using Assets.Common;
using Assets.Entities;
using RPTest;
using UnityEngine;

public class StallDialogPlayerView : MonoBehaviour
{
	[SerializeField]
	private UIButton _sendNowButton;
	[SerializeField]
	private StallDialogLoadCallHelpView _loadView;
	[SerializeField]
	private StallDialogConfirmWindowView _confirmView;
	[SerializeField]
	private UILabel _merchTimeLeftLabel;
	[SerializeField]
	private ButtonWithConfirmationAndCost _increaseDepartureTimeButton;
	[SerializeField]
	private UILabel _plusHours;
	[SerializeField]
	private StallDialogShelfView[] _shelves;
	[SerializeField]
	private StallRewardElementView _reward1;
	[SerializeField]
	private StallRewardElementView _reward2;
	[SerializeField]
	private StallRewardElementView _reward3;
	[SerializeField]
	private UITexture _otterTex;
	private TimerMonoRoutine _timer;
	private StallOrder _order;

	public event Action OnConfirmSendButtonClicked;
	public event Action OnIncreaseDepartureTimeButtonClicked;
	public event Action<StallSlot> OnSlotLoadButtonClicked;
	public event Action<StallSlot> OnSlotHelpButtonClicked;
	public event Action<StallSlot> OnSendThanksLetter;
	public event Action<UITexture> OnSetCharacter;

	private void Awake()
	{
		// Clearing first drops any delegates already in the click list, so only this handler runs
		// on a click.
		_sendNowButton.onClick.Clear();
		_sendNowButton.onClick.Add(new EventDelegate(HandleOnSendNowButtonClicked));
		_increaseDepartureTimeButton.onClick.Clear();
		_increaseDepartureTimeButton.onClick.Add(new EventDelegate(HandleOnIncreaseDepartureTimeButtonClicked));
		// Removing before adding keeps the handler from being attached twice if this runs again.
		_loadView.OnHelpButtonClicked -= HandleOnHelpButtonClicked;
		_loadView.OnHelpButtonClicked += HandleOnHelpButtonClicked;
		_loadView.OnLoadButtonClicked -= HandleOnLoadButtonClicked;
		_loadView.OnLoadButtonClicked += HandleOnLoadButtonClicked;
		_confirmView.OnSendConfirmedButtonClicked -= HandleOnSendConfirmedButtonClicked;
		_confirmView.OnSendConfirmedButtonClicked += HandleOnSendConfirmedButtonClicked;
	}

	private void OnDisable()
	{
		if (_timer != null)
		{
			_timer.Stop();
			_timer = null;
		}
	}

	public void SetView(StallOrder order)
	{
		_order = order;
		_loadView.gameObject.SetActive(false);
		_confirmView.gameObject.SetActive(false);
		// The stay can be extended once per order, so the button is hidden after it has been used.
		_increaseDepartureTimeButton.gameObject.SetActive(!order.DepartureTimeIncreased);
		StallType stallType = Toolbox.Instance.AdminData.StallType;
		// The button shows the count of the toll resource set on the admin stall type as its cost.
		_increaseDepartureTimeButton.Cost = stallType.TollForIncreaseMerchantStay.Count;
		// Shelf subscriptions are removed and re-added on every SetView, so calling SetView
		// repeatedly never stacks handlers.
		for (int i = 0; i < _shelves.Length; i++)
		{
			_shelves[i].SetView(i, order);
			_shelves[i].OnSlotClicked -= HandleOnSlotClicked;
			_shelves[i].OnSlotClicked += HandleOnSlotClicked;
		}
		// Reward views use indexes 0 to 2, which map to Reward1 to Reward3; StallRewardElementView
		// hides the main resource for index 2.
		_reward1.SetView(0, order);
		_reward2.SetView(1, order);
		_reward3.SetView(2, order);
		// Stops the previous countdown so two timers never write the same label.
		if (_timer != null)
		{
			_timer.Stop();
			_timer = null;
		}
		// The tick closure reads the order argument rather than _order and refreshes the label
		// once a second; the last lambda checks whether the time left has reached zero or below.
		_timer = new TimerMonoRoutine(1f, delegate
		{
			_merchTimeLeftLabel.text = TimeUtils.FormatTime(order.TimeLeftUntilDeparture, 2, true, " ");
		}, this, () => order.TimeLeftUntilDeparture <= 0);
		_timer.Start();
		// The hint previews the extra time configured as SecondsToDelayMerchantDeparture and is
		// shown only while the extension is still unused.
		_plusHours.gameObject.SetActive(!order.DepartureTimeIncreased);
		if (!order.DepartureTimeIncreased)
		{
			_plusHours.text = TimeUtils.FormatTime(Toolbox.Instance.AdminData.StallType.SecondsToDelayMerchantDeparture, 2, true, " ");
		}
		// Passes the character texture up so a listener can set the character shown on it.
		if (OnSetCharacter != null)
		{
			OnSetCharacter(_otterTex);
		}
	}

	/// <summary>
	/// With fewer than 3 filled lines the player must confirm sending an incomplete order. For
	/// example, 2 filled lines open the confirm popup, while 3 go straight to
	/// OnConfirmSendButtonClicked.
	/// </summary>
	private void HandleOnSendNowButtonClicked()
	{
		int numberOfFilledLines = _order.GetNumberOfFilledLines();
		if (numberOfFilledLines < 3)
		{
			_confirmView.gameObject.SetActive(true);
			_confirmView.SetView(_order);
		}
		else
		{
			HandleOnSendConfirmedButtonClicked();
		}
	}

	private void HandleOnIncreaseDepartureTimeButtonClicked()
	{
		if (this.OnIncreaseDepartureTimeButtonClicked != null)
		{
			this.OnIncreaseDepartureTimeButtonClicked();
		}
	}

	/// <summary>
	/// A slot a helper filled and that is not yet thanked raises OnSendThanksLetter. Otherwise an
	/// unloaded slot opens the load/help popup. A loaded slot, or a helped slot already thanked,
	/// does nothing.
	/// </summary>
	private void HandleOnSlotClicked(StallSlot slot)
	{
		if (!string.IsNullOrEmpty(slot.Helper) && !slot.ThankLetterSended)
		{
			if (this.OnSendThanksLetter != null)
			{
				this.OnSendThanksLetter(slot);
			}
		}
		else if (!slot.IsLoaded)
		{
			_loadView.gameObject.SetActive(true);
			_loadView.SetView(slot);
		}
	}

	private void HandleOnSendConfirmedButtonClicked()
	{
		if (this.OnConfirmSendButtonClicked != null)
		{
			this.OnConfirmSendButtonClicked();
		}
	}

	private void HandleOnHelpButtonClicked(StallSlot slot)
	{
		if (this.OnSlotHelpButtonClicked != null)
		{
			this.OnSlotHelpButtonClicked(slot);
		}
	}

	private void HandleOnLoadButtonClicked(StallSlot slot)
	{
		if (this.OnSlotLoadButtonClicked != null)
		{
			this.OnSlotLoadButtonClicked(slot);
		}
	}

	/// <summary>
	/// Only the two popups are blocked here; the shelves and the send and extend buttons are left
	/// as they are.
	/// </summary>
	public void Block(bool shouldBeBlocked)
	{
		_loadView.Block(shouldBeBlocked);
		_confirmView.Block(shouldBeBlocked);
	}
}
