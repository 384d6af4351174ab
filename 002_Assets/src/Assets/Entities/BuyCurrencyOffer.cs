/*
 * Represents a time-limited currency offer, built from a server proto or cloned from another
 * offer. Comparer orders offers by subtype rank and then by Priority. StartExpireTimer schedules
 * MakeExpired through the shared TimerDispatcher after the remaining time. MakeExpired cancels any
 * pending timer and raises Expire so that listeners can react. The proto constructor also
 * registers the offer's name localizations in the global Localization dictionary under a key built
 * from the id.
 */
using Assets.Common;
using Assets.Arch.Interop.Timers;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Entities
{
	public class BuyCurrencyOffer : BuyCurrencyBase
	{
		/// <summary>
		/// Holds the handle of the pending expiry listener. It is null whenever no timer is
		/// registered.
		/// </summary>
		private TimerListener _expireTimer;

		public static Comparer ComparerInstance = new Comparer();
		public class Comparer : IComparer<BuyCurrencyOffer>
		{
			/// <summary>
			/// Ranks novice as 1, special offer as 2 and plain offer as 3; any other subtype ranks
			/// 0 and sorts first. Ties on rank fall back to ascending Priority. For example, a
			/// novice offer against a plain offer gives 1 - 3 = -2, so the novice offer comes
			/// first.
			/// </summary>
			public int Compare(BuyCurrencyOffer x, BuyCurrencyOffer y)
			{
				int xSubtypePriorityValue = 0;
				switch (x.Subtype)
				{
					case BuyCurrencyOfferSubtype.CURRENCY_OFFER_SUBTYPE_NOVICE:
						xSubtypePriorityValue = 1;
						break;
					case BuyCurrencyOfferSubtype.CURRENCY_OFFER_SUBTYPE_SPECIAL_OFFER:
						xSubtypePriorityValue = 2;
						break;
					case BuyCurrencyOfferSubtype.CURRENCY_OFFER_SUBTYPE_OFFER:
						xSubtypePriorityValue = 3;
						break;
				}

				int ySubtypePriorityValue = 0;
				switch (y.Subtype)
				{
					case BuyCurrencyOfferSubtype.CURRENCY_OFFER_SUBTYPE_NOVICE:
						ySubtypePriorityValue = 1;
						break;
					case BuyCurrencyOfferSubtype.CURRENCY_OFFER_SUBTYPE_SPECIAL_OFFER:
						ySubtypePriorityValue = 2;
						break;
					case BuyCurrencyOfferSubtype.CURRENCY_OFFER_SUBTYPE_OFFER:
						ySubtypePriorityValue = 3;
						break;
				}

				if (xSubtypePriorityValue != ySubtypePriorityValue)
				{
					return xSubtypePriorityValue - ySubtypePriorityValue;
				}

				return x.Priority - y.Priority;
			}
		}

		public event Action<BuyCurrencyOffer> Expire;

		public BuyCurrencyOfferSubtype Subtype { get; private set; }
		public int StartTimeStamp { get; private set; }
		public int ExpireTime { get; private set; }
		public double Percent { get; private set; }
		public int Priority { get; private set; }
		public bool IsShowTimer { get; private set; }
		public bool IsShowOnHUD { get; private set; }
		public string SpecialMarkLocalizationKey { get; private set; }
		public Color BackgroundColor { get; private set; }
		public string HUDIcon { get; private set; }
		public CharacterType CharacterType { get; private set; }
		public PackId_Proto OldCost { get; private set; }
		public PackId_Proto NewCost { get { return CostPackId; } }
		/// <summary>
		/// Recomputed from StartTimeStamp and ExpireTime on each read rather than stored.
		/// </summary>
		public int TimeBeforeExpire
		{
			get
			{
				return TimeUtils.CalculateTimeToFinish(StartTimeStamp, ExpireTime);
			}
		}

		/// <summary>
		/// Name becomes "Offer_unique_key_" plus the id and serves as a localization key. Its
		/// translations are added only if that key is absent, so a second offer with the same id
		/// keeps the first one's texts.
		/// </summary>
		public BuyCurrencyOffer(BuyCurrencyOffer_Proto proto)
		: base(proto.Id, "Offer_unique_key_" + proto.Id, proto.NewCost, proto.Background, proto.Reward)
		{
			if (!Localization.dictionary.ContainsKey(Name))
			{
				Localization.dictionary.Add(Name, proto.NameLocalizations.ToArray());
			}
			Id = proto.Id;
			Subtype = proto.Subtype;
			OldCost = proto.OldCost;
			StartTimeStamp = proto.StartTimeStamp;
			ExpireTime = proto.ExpireTime;
			Percent = proto.Percent;
			Priority = proto.Priority;
			SpecialMarkLocalizationKey = proto.SpecialMarkLocalizationKey;
			// Parses the proto's hex colour string.
			BackgroundColor = default(Color).FromHex(proto.BackgroundColor);
			// Looks up the character by the proto's CharacterTypeId in the admin data rows.
			CharacterType = MonoSingleton<Toolbox>.Instance.AdminData.CharacterTypes.Rows[proto.CharacterTypeId];
			IsShowOnHUD = proto.IsShowOnHUD;
			IsShowTimer = proto.IsShowTimer;
			HUDIcon = proto.HUDIcon;
		}

		/// <summary>
		/// Copies the data fields only, with the rewards rebuilt through the base constructor.
		/// Expire subscribers and any running expiry timer are not carried over, and localization
		/// is left untouched because the name key already exists.
		/// </summary>
		public BuyCurrencyOffer(BuyCurrencyOffer cloning)
		: base(cloning.Id, cloning.Name, cloning.CostPackId, cloning.BackgroundImage, cloning.Rewards)
		{
			Subtype = cloning.Subtype;
			OldCost = cloning.OldCost;
			StartTimeStamp = cloning.StartTimeStamp;
			ExpireTime = cloning.ExpireTime;
			Percent = cloning.Percent;
			Priority = cloning.Priority;
			SpecialMarkLocalizationKey = cloning.SpecialMarkLocalizationKey;
			BackgroundColor = cloning.BackgroundColor;
			CharacterType = cloning.CharacterType;
			IsShowOnHUD = cloning.IsShowOnHUD;
			IsShowTimer = cloning.IsShowTimer;
			HUDIcon = cloning.HUDIcon;
		}

		/// <summary>
		/// Stops any existing timer first so that only one listener per offer is registered, then
		/// schedules MakeExpired after TimeBeforeExpire.
		/// </summary>
		public void StartExpireTimer()
		{
			StopExpireTimer();
			_expireTimer = MonoSingleton<TimerDispatcher>.Instance.AddListner(TimeBeforeExpire, MakeExpired);
		}

		public void StopExpireTimer()
		{
			if (_expireTimer != null)
			{
				MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_expireTimer);
				_expireTimer = null;
			}
		}
		
		/// <summary>
		/// Cancels the pending timer first so that a direct call does not fire again later, then
		/// notifies subscribers, if any, with this offer.
		/// </summary>
		public void MakeExpired()
		{
			StopExpireTimer();
			if(Expire != null)
			{
				Expire(this);
			}
		}
	}
}
