/*
 * Models one ceremony table, built from its proto record, with its toll slots, rewards, guests and
 * consumption timing; the second class models each toll slot. The table works out its reported
 * State from the stored state, the guests flag and the time left. Setting CONSUMING schedules a
 * dispatcher timer, and when it fires the table asks the shared ceremony item to update. Serving
 * checks and missing-resource lists ask the shared requirements manager about each slot, skipping
 * slots that a friend helper already covers. A slot finds its own table by scanning the ceremony
 * item's tables for a slot with the same Id.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Common;
using UnityEngine;
using Vector3 = Assets.Common.Vector3;

namespace Assets.Entities
{
	public class CeremonyTableItem : Item
	{
		/// <summary>
		/// The pending dispatcher listener for the end of consumption, or null; it is kept so that
		/// a new schedule can remove the old one first.
		/// </summary>
		private TimerListener _consumptionTimer;
		/// <summary>
		/// Stored state as loaded or set; the State getter may report a different, derived value.
		/// </summary>
		private CeremonyTableState _state;

		public CeremonyTableItem(CeremonyTableItem_Proto proto)
		{
			Id = proto.Id;
			TypeId = proto.TypeId;
			// Finds the table type by TypeId in admin data; the result is null if no entry
			// matches.
			CeremonyTableType = MonoSingleton<Toolbox>.Instance.AdminData.CeremonyType.CeremonyTableTypes.Find(ctt => ctt.Id == TypeId);

			Slots = new List<CeremonyTableTollSlot>();
			if (proto.Toll != null)
			{
				foreach (CeremonyTableTollSlot_Proto cttsProto in proto.Toll)
					Slots.Add(new CeremonyTableTollSlot(cttsProto));
			}

			RewardForServing = new Requirement(proto.RewardForServing);
			Reward = new List<Requirement>();
			if (proto.RewardAfterConsuming != null)
			{
				foreach (Requirement_Proto rProto in proto.RewardAfterConsuming)
					Reward.Add(new Requirement(rProto));
			}

			ConsumptionStartTime = proto.ConsumingStartedTime;
			ConsumingDuration = proto.ConsumingDuration;
			// State is assigned after the start time and duration, so that for a CONSUMING table
			// the timer scheduled by the setter uses the loaded timing.
			State = proto.State;

			Guests = new List<CharacterItem>();
			if (proto.Guests != null)
			{
				foreach (CharacterItem_Proto chiProto in proto.Guests)
				{
					CharacterItem guest = new CharacterItem(chiProto);
					guest.IsCeremonyCharacter = true;
					Guests.Add(guest);
				}
			}
			// Loaded tables start with guests seated, so a SERVING table is not reported as FREE.
			GuestsAreOnTable = true;
			ConsumingDuration = proto.ConsumingDuration;
		}


		public long Id { get; private set; }

		public int TypeId { get; private set; }

		public CeremonyTableType CeremonyTableType { get; private set; }

		public List<CeremonyTableTollSlot> Slots { get; private set; }

		public Requirement RewardForServing { get; private set; }

		public List<Requirement> Reward { get; private set; }

		public int ConsumptionStartTime { get; set; }

		public int ConsumingDuration { get; private set; }

		public bool GuestsAreOnTable { get; set; }

		public List<CharacterItem> Guests { get; private set; }

		public int ConsumptionTimeLeft
		{
			get
			{
				int t = TimeUtils.CalculateTimeToFinish(ConsumptionStartTime, ConsumingDuration);
				return t;
			}
		}

		/// <summary>
		/// A SERVING table whose guests have left reads as FREE, and a CONSUMING table with zero or
		/// less time left reads as WAITING_TO_COLLECT_REWARD; otherwise the stored state is
		/// returned.
		/// </summary>
		public CeremonyTableState State
		{
			get
			{
				CeremonyTableState state;
				if (_state == CeremonyTableState.SERVING && !GuestsAreOnTable)
					state = CeremonyTableState.FREE;
				else if (_state == CeremonyTableState.CONSUMING && ConsumptionTimeLeft <= 0)
					state = CeremonyTableState.WAITING_TO_COLLECT_REWARD;
				else
					state = _state;
				return state;
			}
			set
			{
				_state = value;
				if (_state == CeremonyTableState.CONSUMING)
					CalculateConsumtionTimer();
			}
		}

		/// <summary>
		/// Takes the subtype of the first slot whose toll resource maps to a tea type, and falls
		/// back to the first admin tea type row; ElementAt throws if there are no rows.
		/// </summary>
		public TeaSubtype MainTeaSubtype
		{
			get
			{
				TeaType tea = null;
				for (int i = 0; i < Slots.Count && tea == null; i++)
				{
					Requirement r = Slots[i].Toll;
					ResourceType teaResourceType = r.ResourceType;
					if (teaResourceType != null)
					{
						TeaTypes teaTypes = MonoSingleton<Toolbox>.Instance.AdminData.TeaTypes;
						TeaType teaType = teaTypes.FindTeaTypeByResource(teaResourceType);
						if (teaType != null)
							tea = teaType;
					}
				}
				if (tea == null)
					tea = MonoSingleton<Toolbox>.Instance.AdminData.TeaTypes.Rows.ElementAt(0).Value;
				TeaSubtype subtype = tea.TeaSubtype;
				return subtype;
			}
		}

		/// <summary>
		/// Returns null for any subtype not listed below.
		/// </summary>
		public string GetMainTeaDialogSprite()
		{
			string tableSprite = null;
			switch (MainTeaSubtype)
			{
			case TeaSubtype.BLACK_TEA:
				tableSprite = @"tf_ceremony_UI_black_set";
				break;
			case TeaSubtype.GREEN_TEA:
				tableSprite = @"tf_ceremony_UI_green_set";
				break;
			case TeaSubtype.OOLONG_TEA:
				tableSprite = @"tf_ceremony_UI_oolong_set";
				break;
			case TeaSubtype.RED_TEA:
				tableSprite = @"tf_ceremony_UI_red_set";
				break;
			case TeaSubtype.WHITE_TEA:
				tableSprite = @"tf_ceremony_UI_white_set";
				break;
			case TeaSubtype.YELLOW_TEA:
				tableSprite = @"tf_ceremony_UI_yellow_set";
				break;
			}
			return tableSprite;
		}

		/// <summary>
		/// A slot counts as covered when a helper is assigned or the player has its toll; null or
		/// empty Slots give true.
		/// </summary>
		public bool CanServe
		{
			get
			{
				if (Slots != null)
				{
					RequirementsManager reqManager = MonoSingleton<Toolbox>.Instance.RequirementsManager;
					foreach (CeremonyTableTollSlot slot in Slots)
					{
						if (slot.Helper == null && !reqManager.Has(slot.Toll))
							return false;
					}
				}
				return true;
			}
		}

		/// <summary>
		/// Returns null, not an empty list, when nothing is missing. Example: a toll of 5 with 3
		/// owned adds a requirement for 2 of the same type and element.
		/// </summary>
		public List<Requirement> GetMissingResources()
		{
			List<Requirement> result = null;
			if (Slots != null)
			{
				RequirementsManager reqManager = MonoSingleton<Toolbox>.Instance.RequirementsManager;
				foreach (CeremonyTableTollSlot slot in Slots)
				{
					if (slot.Helper == null)
					{
						int count = reqManager.CalculateOwnedCount(slot.Toll, true);
						int missingCount = slot.Toll.Count - count;
						if (missingCount > 0)
						{
							if (result == null)
								result = new List<Requirement>();
							result.Add(new Requirement(slot.Toll.Type, slot.Toll.Element, missingCount));
						}
					}
				}
			}			
			return result;
		}

		/// <summary>
		/// Schedules only when the time left is zero or more, and replaces any earlier listener so
		/// that just one is pending.
		/// </summary>
		private void CalculateConsumtionTimer()
		{
			int ct = ConsumptionTimeLeft;
			if (ct >= 0)
			{
				if (_consumptionTimer != null)
					MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_consumptionTimer);
				_consumptionTimer = MonoSingleton<TimerDispatcher>.Instance.AddListner(ct, HandleConsumptionTimerFinished);
			}
		}

		/// <summary>
		/// Drops the fired listener, then asks the shared ceremony item, if it is loaded, to
		/// update.
		/// </summary>
		private void HandleConsumptionTimerFinished()
		{
			if (_consumptionTimer != null)
			{
				MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_consumptionTimer);
				_consumptionTimer = null;
			}

			DynamicData dynamicData = MonoSingleton<Toolbox>.Instance.DynamicData;
			if (dynamicData != null)
			{
				CeremonyItem ceremonyItem = dynamicData.CeremonyItem;
				if (ceremonyItem != null)
					ceremonyItem.MakeUpdate();
			}
		}

		public bool HaveAskingOrAskedHelp()
		{
			if (Slots != null)
			{
				foreach (CeremonyTableTollSlot slot in Slots)
				{
					if (slot.HelpRequested || slot.Helper != null)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Tables are equal when their Ids match, whatever their slots or state.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			CeremonyTableItem item = obj as CeremonyTableItem;
			if (item == null)
				return false;

			return Id == item.Id;
		}

		public override int GetHashCode()
		{
			int slotsHash = 0;
			if (Slots != null)
			{
				foreach (CeremonyTableTollSlot slot in Slots)
					slotsHash ^= slot.GetHashCode();
			}
			return Id.GetHashCode();
		}

		/// <summary>
		/// Combines the Id hash with the derived State and each slot's Id, toll element and count
		/// by XOR, so the value changes when the table's state or tolls change, including when the
		/// timer runs out. Example: a slot with Id hash 7, element 2 and count 3 contributes 7^2^3
		/// = 6.
		/// </summary>
		public int GetSpecialCeremonyStateSwitchHash()
		{
			int slotsHash = State.GetHashCode();
			if (Slots != null)
			{
				foreach (CeremonyTableTollSlot slot in Slots)
					slotsHash ^= slot.Id.GetHashCode() ^ slot.Toll.Element ^ slot.Toll.Count;
			}
			return GetHashCode() ^ slotsHash;
		}
	}


	public class CeremonyTableTollSlot
	{
		public CeremonyTableTollSlot(CeremonyTableTollSlot_Proto proto)
		{
			Id = proto.Id;
			Toll = new Requirement(proto.Toll);
			Helper = proto.Helper == null ? null : new FriendableItem(proto.Helper);
			HelpRequested = proto.HelpRequested;
			ThankLetterSended = proto.ThankLetterSended;
		}

		public long Id { get; private set; }

		public Requirement Toll { get; private set; }

		public FriendableItem Helper { get; private set; }

		public bool HelpRequested { get; set; }

		public bool ThankLetterSended { get; set; }

		/// <summary>
		/// k is half the admin percentage as a fraction (20 percent gives 0.1) and is passed to
		/// ConvertTo for both coins and experience. Returns null and logs an error when the toll is
		/// not a resource.
		/// </summary>
		public List<Requirement> GetRewardForHelpingFriend()
		{
			List<Requirement> result;

			ResourceType rt = Toll.ResourceType;
			if (rt != null)
			{
				ResourceTypes resourceTypes = MonoSingleton<Toolbox>.Instance.AdminData.ResourceTypes;
				double k = MonoSingleton<Toolbox>.Instance.AdminData.CeremonyType.PercentsFromBaseWorth * 0.01 * 0.5;
				int coinCount = rt.ConvertTo(resourceTypes.CoinsType, Toll.Count, k);
				int expCount = rt.ConvertTo(resourceTypes.ExpirienceType, Toll.Count, k);
				result = new List<Requirement>
				{
					new Requirement(resourceTypes.CoinsType, coinCount),
					new Requirement(resourceTypes.ExpirienceType, expCount)
				};
			}
			else
			{
				result = null;
				Debug.LogError("Toll is not ResourceType");
			}
			return result;
		}

		/// <summary>
		/// Scans every table's slots for one with this slot's Id, so it finds the table even if a
		/// different slot instance is stored there; returns null if none matches.
		/// </summary>
		public CeremonyTableItem GetTable()
		{
			List<CeremonyTableItem> tables = MonoSingleton<Toolbox>.Instance.DynamicData.CeremonyItem.Tables;
			foreach (CeremonyTableItem table in tables)
			{
				foreach (CeremonyTableTollSlot slot in table.Slots)
				{
					if (slot.Id == Id)
						return table;
				}
			}
			return null;
		}
		public override int GetHashCode()
		{
			return Id.GetHashCode() ^ Toll.Element ^ Toll.Count;
		}
	}
}
