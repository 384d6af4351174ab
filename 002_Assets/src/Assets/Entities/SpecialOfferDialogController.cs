/*
 * Shows one BuyCurrencyOffer in a dialog with its old and new store prices, discount or special
 * mark, an animated character, a reward breakdown and a live countdown, and lets the player buy
 * it. CreateDialog reuses an open dialog by swapping its offer. Instantiate fills the view, links
 * events and keeps the dialog blocked if a manual purchase is already running. Pressing buy blocks
 * the UI and starts the purchase. The payment manager's completed or canceled events unblock it,
 * and a successful purchase of this offer grants its rewards, removes the offer and closes the
 * dialog. The offer's Expire event also closes the dialog, and ClearDialog tears down the timer,
 * the character and the spawned reward objects.
 */
using System.Collections.Generic;
using Assets.Arch.Interop.Timers;
using Assets.Common;
using Assets.NGUIUtils;
using UnityEngine;
using UnityEngine.Purchasing;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities
{
	public class SpecialOfferDialogController : DialogController
	{
		/// <summary>
		/// Prefab instantiated once per reward that is neither coins nor crystals.
		/// </summary>
		private GameObject _additionalRewardPrefab;
		/// <summary>
		/// Rewards background height captured once from the layout. Fill resets to it before
		/// shrinking, so the reductions don't pile up over refills.
		/// </summary>
		private int _initalRewardsBlockHeight;
		/// <summary>
		/// Created in each Fill and destroyed in ClearDialog.
		/// </summary>
		private CharacterBaseController _character;
		/// <summary>
		/// Handle for the one-second countdown refresh. It is null when no timer is running.
		/// </summary>
		private TimerListener _updateTimer;

		/// <summary>
		/// Protected; CreateDialog builds instances. Both prefabs are loaded from Resources by
		/// name.
		/// </summary>
		protected SpecialOfferDialogController(SpecialOfferDialogItem item)
		: base(item, MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController)
		{
			Prefab = Resources.Load<GameObject>("SpecialOfferDialog");
			_additionalRewardPrefab = Resources.Load<GameObject>("BuyCurrencyOfferProduct");
		}

		private SpecialOfferDialogView _view { get { return _uniView as SpecialOfferDialogView; } }
		private SpecialOfferDialogItem _item { get { return Item as SpecialOfferDialogItem; } }


		/// <summary>
		/// When a dialog of this type is already open, this replaces its item's offer and returns
		/// that dialog; otherwise it creates a new one.
		/// </summary>
		public static SpecialOfferDialogController CreateDialog(BuyCurrencyOffer offer)
		{
			SpecialOfferDialogController result = null;
			
			if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(SpecialOfferDialogController)))
			{
				result = MonoSingleton<Toolbox>.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(SpecialOfferDialogController)) as SpecialOfferDialogController;
				(result.Item as SpecialOfferDialogItem).Offer = offer;
			}
			else
			{
				result = new SpecialOfferDialogController(new SpecialOfferDialogItem(offer));
			}
			return result;
		}

		public override void InstantiateController()
		{
			base.InstantiateController();
			// Reads the height after the base has created the view.
			_initalRewardsBlockHeight = _view.RewardsBackground.height;
		}

		public override bool Instantiate()
		{
			bool instatiated = base.Instantiate();
			if (instatiated)
			{
				Fill(new DialogView.Settings(true, false));
				LinkEvents();
				// Reopening during a pending manual purchase keeps the buy button disabled and the
				// loader shown.
				Block(MonoSingleton<Toolbox>.Instance.PaymentManager.IsManuallyStartedTransactionInProcess);
			}
			return instatiated;
		}

		//===============//
		// Logic methods //
		//===============//

		public override void LinkEvents()
		{
			// Each subscription here has a matching removal in UnLinkEvents.
			base.LinkEvents();
			MonoSingleton<Toolbox>.Instance.PaymentManager.OnBuyingCompleted += SuccessBuyingCallback;
			MonoSingleton<Toolbox>.Instance.PaymentManager.OnBuyingCanceled += CancelBuying;
			if (_item.Offer != null)
			{
				_item.Offer.Expire += Expire;
			}
			// Blocks before calling BuyProduct so the player cannot start a second purchase;
			// SuccessBuyingCallback or CancelBuying lifts the block.
			_view.BuyButton.onClick.Add(new EventDelegate(() =>
			{
				if (_item.Offer != null)
				{
					MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
					Block(true);
					MonoSingleton<Toolbox>.Instance.PaymentManager.BuyProduct(_item.Offer);
				}
				else
				{
					SystemInformationController.Debug("Special offer not found for dialog", false);
				}
			}));
		}

		//==============//
		// View methods //
		//==============//

		public override void Fill(DialogView.Settings settings)
		{
			base.Fill(settings);
			if (_item.Offer != null)
			{
				// Toplines
				_view.TitleView.Title.SetKey(_item.Offer.Name);
				_view.Background.mainTexture = AssetBundleLoader.GetAsset<Texture2D>(_item.Offer.BackgroundImage);
				// Character
				_character = _item.Offer.CharacterType.Create().CreateDialogController(this);
				_character.Instantiate();
				_character.PlayAnimation(CharacterType.AnimationEmotions[CharacterEmotion.Point], null);
				_view.CharacterTexture.mainTexture = _character.AsTexture();
				_view.CharacterTexture.gameObject.SetActive(true);
				// Button
				Product oldProduct = MonoSingleton<Toolbox>.Instance.PaymentManager.FindProductById(_item.Offer.OldCost.GetPlatformDependentId());
				// Shows "-" when no store product matches the platform-dependent id.
				string oldProductPrice = oldProduct == null
					? "-"
					: oldProduct.metadata.localizedPriceString;
				_view.OldCost.text = oldProductPrice;
				Product newProduct = MonoSingleton<Toolbox>.Instance.PaymentManager.FindProductById(_item.Offer.NewCost.GetPlatformDependentId());
				_view.NewCost.text = newProduct == null
					? "-"
					: newProduct.metadata.localizedPriceString;
				bool isSpecialMarkPresent = !string.IsNullOrEmpty(_item.Offer.SpecialMarkLocalizationKey);
				// The badge shows if there is a special mark or a positive Percent. The mark text
				// wins; otherwise, for example, Percent 30 gives "30% " plus the localized
				// "buy_currency_offer" text.
				_view.PercentObject.SetActive(isSpecialMarkPresent || _item.Offer.Percent > 0);

				if (isSpecialMarkPresent)
				{
					_view.PercentLabel.text = Localization.Get(_item.Offer.SpecialMarkLocalizationKey);
				}
				else
				{
					_view.PercentLabel.text = _item.Offer.Percent.ToString() + "% " + Localization.Get("buy_currency_offer");
				}
				// Rewards
				Requirement rewardCrystalls = new Requirement(MonoSingleton<Toolbox>.Instance.AdminData.ResourceTypes.CrystallsType, 0);
				Requirement rewardCoins = new Requirement(MonoSingleton<Toolbox>.Instance.AdminData.ResourceTypes.CoinsType, 0);
				bool needShowAdditional = false;
				for (int i = 0; i < _item.Offer.Rewards.Count; i++)
				{
					Requirement reward = _item.Offer.Rewards[i];
					bool additionalReward = false;
					if (reward.Type == RequirementType.RESOURCE)
					{
						if (reward.Element == rewardCrystalls.Element)
						{
							rewardCrystalls.Count += reward.Count;
						}
						else if (reward.Element == rewardCoins.Element)
						{
							rewardCoins.Count += reward.Count;
						}
						else
						{
							additionalReward = true;
						}
					}
					else
					{
						additionalReward = true;
					}

					if (additionalReward)
					{
						// Each reward of another element or type gets its own prefab child, named
						// by its reward index padded to four digits (index 3 becomes "0003").
						GameObject productObject = _view.RewardsAdditionalGrid.gameObject.AddChild(_additionalRewardPrefab);
						productObject.name = i.ToString("D4");
						BuyCurrencyOfferProductView productView = productObject.GetComponent<BuyCurrencyOfferProductView>();
						productView.ProductIcon.SetSprite(reward.GetPrefabForUIName());
						productView.Count.text = reward.Count.ToString("N0");
					}

					needShowAdditional |= additionalReward;
				}

				bool needShowCoinsReward = rewardCoins.Count > 0;
				bool needShowCrystallsReward = rewardCrystalls.Count > 0;
				_view.RewardsCoinsObject.gameObject.SetActive(needShowCoinsReward);
				_view.RewardsCoinsLabel.text = rewardCoins.Count.ToString("N0");
				_view.RewardsCrystallsObject.gameObject.SetActive(needShowCrystallsReward);
				_view.RewardsCrystallsLabel.text = rewardCrystalls.Count.ToString("N0");

				_view.RewardsAdditionalObject.gameObject.SetActive(needShowAdditional);
				_view.RewardsAdditionalGrid.repositionNow = true;
				// Restarts from the captured height, then subtracts one grid cell per hidden coin
				// or crystal row and the whole extras block when there are no extras. For example,
				// 300 with cellHeight 60, no coins and an extras block of 80 gives 160.
				_view.RewardsBackground.height = _initalRewardsBlockHeight;
				if (!needShowCoinsReward)
				{
					_view.RewardsBackground.height -= (int)_view.RewardsGrid.cellHeight;
				}
				if (!needShowCrystallsReward)
				{
					_view.RewardsBackground.height -= (int)_view.RewardsGrid.cellHeight;
				}
				if (!needShowAdditional)
				{
					_view.RewardsBackground.height -= _view.RewardsAdditionalObject.height;	
				}
				_view.RewardsGrid.repositionNow = true;
				// Starts the countdown once the view is filled.
				UpdateTimer();
			}
			else
			{
				SystemInformationController.Debug("Can't fill special offer dialog with null-offer value", false);
			}
		}

		/// <summary>
		/// Re-registers itself after one second each time, so the label refreshes every second
		/// until StopUpdateTimer runs or the offer is null. Stopping first prevents two chains from
		/// running.
		/// </summary>
		private void UpdateTimer()
		{
			StopUpdateTimer();
			if (_item.Offer != null)
			{
				_view.TimerLabel.text = TimeUtils.FormatTime(_item.Offer.TimeBeforeExpire);
				_updateTimer = MonoSingleton<TimerDispatcher>.Instance.AddListner(1.0, UpdateTimer);
			}
		}

		private void StopUpdateTimer()
		{
			if (_updateTimer != null)
			{
				MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_updateTimer);
				_updateTimer = null;
			}
		}

		//=========================//
		// Event's implementations //
		//=========================//

		private void SuccessBuyingCallback(BuyCurrencyBase currencyProduct)
		{
			// Succeeds only when the paid product is the very offer instance this dialog shows.
			// Its rewards are dropped and collected and the offer is removed from the player's
			// offers; any other product reports an internal error. In both cases the dialog
			// unblocks and closes.
			MonoSingleton<Toolbox>.Instance.PaymentManager.ClearBuyingCompletionListener();

			if (currencyProduct != null && currencyProduct == _item.Offer)
			{
				for (int i = 0; i < currencyProduct.Rewards.Count; i++)
				{
					MonoSingleton<Toolbox>.Instance.RequirementsManager.DropAndCollect(currencyProduct.Rewards[i], Vector3.zero);
				}

				if (_item.Offer != null)
				{
					MonoSingleton<Toolbox>.Instance.PlayerObserverData.BuyCurrencyOffers.RemoveOffer(_item.Offer);
				}
			}
			else
			{
				Debug.Log("[IAP] Payed for some kind of Special Offer, that not found in admin data");
				SystemInformationController.Error(Message.MessageModule.SYSTEM_INTERNAL, SystemInternalError.SYSTEM_IAP_SPECIAL_OFFER_NOT_FOUND);
			}

			Block(false);
			Close();
		}

		/// <summary>
		/// Unblocks without closing, so the player can try again.
		/// </summary>
		private void CancelBuying()
		{
			MonoSingleton<Toolbox>.Instance.PaymentManager.ClearBuyingCompletionListener();
			Block(false);
		}

		/// <summary>
		/// Closes whichever offer expired.
		/// </summary>
		private void Expire(BuyCurrencyOffer expiredOffer)
		{
			Close();
		}

		//=================//
		// Cleanup methods //
		//=================//

		public override void UnLinkEvents()
		{
			base.UnLinkEvents();
			MonoSingleton<Toolbox>.Instance.PaymentManager.OnBuyingCompleted -= SuccessBuyingCallback;
			MonoSingleton<Toolbox>.Instance.PaymentManager.OnBuyingCanceled -= CancelBuying;
			if (_item.Offer != null)
			{
				_item.Offer.Expire -= Expire;
			}
			// Clears every handler on the button, so the next LinkEvents does not stack a
			// duplicate click handler.
			_view.BuyButton.onClick.Clear();
		}

		protected override void ClearDialog()
		{
			base.ClearDialog();
			// Stopping the timer prevents UpdateTimer from writing to the view after the dialog is
			// cleared.
			StopUpdateTimer();
			_view.CharacterTexture.gameObject.SetActive(false);
			_view.CharacterTexture.mainTexture = null;
			if (_character != null)
			{
				_character.Destroy();
			}

			// Destroys the extra reward objects that Fill spawned, so a refill starts with an
			// empty grid.
			List<GameObject> rewards = _view.RewardsAdditionalGrid.gameObject.GetChildren();
			while (rewards.Count > 0)
			{
				NGUITools.Destroy(rewards[0]);
				rewards.RemoveAt(0);
			}
		}

		//===============//
		// Local methods //
		//===============//

		private void Block(bool shouldBeBlocked)
		{
			_view.BuyButton.EnableButton(!shouldBeBlocked, true);
			MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.BlockWithLoader(shouldBeBlocked);
		}
	}
}
