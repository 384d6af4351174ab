/*
 * Models one laboratory building on the map and runs its restore and craft actions as
 * request-then-answer steps. Each public action (Restore, AssembleCraft, WearCraft, TakeOffCraft)
 * builds a LaboratoryMessage_Proto and sends it through RPCDispatcher on the LABORATORY module.
 * The *ServerAnswer methods take the ids from a reply, apply the change to the shared Toolbox data
 * and raise one of the events so listeners can refresh. Static configuration comes from the
 * LaboratoryType in AdminData. Per-instance state is the id, grid position, structure state and
 * totem id read from the server proto.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Interop;
using Assets.Common;
using Message;

namespace Assets.Entities
{
	public class LaboratoryItem : TempleItem, ICalculate
	{
		/// <summary>
		/// Id of the linked totem, resolved only when TotemItem is read, so it can name a row that
		/// is not in TotemItems.
		/// </summary>
		int _totemId;
		/// <summary>
		/// Cells of the laboratory's zone that also belong to the characters grid; empty until
		/// CalculatePositionAround runs, which RestoreServerAnswer calls.
		/// </summary>
		public List<Vector3> PositionsAroundTemple = new List<Vector3>();

		public StructureState State { get; set; }
		public Vector3 Position { get; set; }
		public int Id { get; set; }
		public bool IsRestored
		{
			get
			{
				// Only COMPLETE counts as restored; every other StructureState reads as not
				// restored.
				return State == StructureState.COMPLETE;
			}
		}

		public LaboratoryType LaboratoryType
		{
			get
			{
				// Every laboratory reads the same LaboratoryType from AdminData; the instance
				// stores no type id of its own.
				return MonoSingleton<Toolbox>.Instance.AdminData.LaboratoryType;
			}
		}

		public TotemItem TotemItem
		{
			get
			{
				// Returns null when TotemItems has no row for _totemId, so callers must check
				// before using it.
				return MonoSingleton<Toolbox>.Instance.DynamicData.TotemItems.Rows.ContainsKey (_totemId) ? MonoSingleton<Toolbox>.Instance.DynamicData.TotemItems.Rows [_totemId] : null;
			}
		}

		/// <summary>
		/// Parameterless refresh signal, raised by MakeUpdateController and again after a restore
		/// answer.
		/// </summary>
		public event Action Update;
		public event Action<int> TempleRestored;
		public event Action<CraftItem> OnCraftAssembled;
		public event Action<CraftType, CharacterItem> OnCraftWasPutOnCharacter;
		public event Action<CharacterItem> OnCraftWasTakenOff;

		public LaboratoryItem (LaboratoryItem_Proto laboratoryItem)
		{
			Id = laboratoryItem.Id;
			// Copied from the proto into a Vector3; LaboratoryNVT combines it with
			// LaboratoryType.Shape to find the occupied cells.
			Position = new Vector3 (laboratoryItem.Position);
			State = (StructureState)laboratoryItem.State;

			_totemId = laboratoryItem.Totem;
		}

		public void UpdateLaboratory ()
		{
			MakeUpdateController ();
		}
		public LaboratoryController GetController()
		{
			return new LaboratoryController(this, MonoSingleton<Toolbox>.Instance.SceneController);
		}

		public override void Restore()
		{			
			// Hands the restore toll to the requirements manager with two callbacks: one sends the
			// restore request, the other calls Restore again. Dragging is stopped right after the
			// Spend call returns, whatever happens with the callbacks.
			MonoSingleton<Toolbox>.Instance.RequirementsManager.Spend(LaboratoryType.TollForRestore, null, delegate () { RestoreServerQuery(); }, delegate () { Restore(); });
			MonoSingleton<Toolbox>.Instance.UserInterfacesManager.StopAllDraggingProcesses();
		}

		public void RestoreServerAnswer(int totemStartTime)
		{			
			// State is set before Update is raised, so listeners reading IsRestored already see
			// true.
			State = StructureState.COMPLETE;

			if (Update != null)
			{
				Update();
			}

			if (TempleRestored != null)
			{
				// totemStartTime from the reply is passed unchanged to TempleRestored listeners.
				TempleRestored(totemStartTime);
			}			

			// Opens the zone's cells for character travel before CalculatePositionAround rebuilds
			// the list of cells around the temple.
			MonoSingleton<Toolbox>.Instance.DynamicData.CharacterItems.AddZoneCellsToAvailablePlacesForTraveling(LaboratoryType.Zone);

			CalculatePositionAround();

			MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Sound_of_grade");

			base.Restore();

			AnalyticManager.SendRestoreAnalytic (AnalyticEventSubtype.Restore_Laboratory, LaboratoryType.TollForRestore, LaboratoryType.RewardForRestore, "Laboratory");

			// Clears the block that RestoreServerQuery set, after all local updates and analytics
			// have run.
			MakeBlock(false);
		}

		public void CalculateData()
		{
		}

		/// <summary>
		/// Rebuilds the list from scratch on each call and keeps the zone's cell order. Example:
		/// zone cells (1,1), (2,1), (3,1) with only (1,1) and (3,1) in the characters grid leave a
		/// list of those two cells.
		/// </summary>
		public void CalculatePositionAround()
		{
			PositionsAroundTemple = new List<Vector3>();
			List<Vector3> zones = MonoSingleton<Toolbox>.Instance.AdminData.ZoneTypes.Rows[LaboratoryType.Zone].Cells;
			for (int i = 0; i < zones.Count; i++)
			{
				Vector3 pos = zones[i];
				if (MonoSingleton<Toolbox>.Instance.StaticData.SceneType.CharactersGrid.CellCoordinates.Contains(pos))
				{
					PositionsAroundTemple.Add(pos);
				}
			}
		}

		/// <summary>
		/// Does nothing unless the craft's item reports HAVE_ALL_CRAFTS. Each required element is
		/// removed from the player's craft items locally before the request is sent; the crafted
		/// item itself is added only in AssemblyCraftServerAnswer.
		/// </summary>
		public void AssembleCraft(CraftType craftType)
		{
			CraftItem craftToCreate = craftType.FindItem();

			if (craftToCreate.State == CraftItem.StateOfCraft.HAVE_ALL_CRAFTS)
			{
				for (int iOneRequirement = 0; iOneRequirement < craftToCreate.CraftType.CraftRequirement.Count; iOneRequirement++)
				{
					Requirement requiredCraftElement = craftToCreate.CraftType.CraftRequirement [iOneRequirement];
					MonoSingleton<Toolbox>.Instance.PlayerObserverData.CraftItems.RemoveCraftElement(requiredCraftElement.CraftType.FindItem().Id);
				}

				AssemblyCraftServerQuery(craftType);
			}
		}

		public void AssemblyCraftServerAnswer(int craftTypeId)
		{
			// One crafted item is added as a CRAFT requirement even when craftTypeId is missing
			// from CraftTypes; the event, achievement progress and stats below run only when it is
			// found.
			int count = 1;
			MonoSingleton<Toolbox>.Instance.RequirementsManager.Add (new Requirement (new Requirement_Proto () { Type = RequirementType.CRAFT, Element = craftTypeId, Count = count }));

			CraftType craftType = null;
			if (MonoSingleton<Toolbox>.Instance.AdminData.CraftTypes.Rows.TryGetValue (craftTypeId, out craftType))
			{
				if (OnCraftAssembled != null)
					OnCraftAssembled (MonoSingleton<Toolbox>.Instance.PlayerObserverData.CraftItems.Find(craftType));

				MonoSingleton<Toolbox>.Instance.AchievementManager.ChangeAchievementProgress(MonoSingleton<Toolbox>.Instance.AchievementManager.AchievementId_CreateCraftItem, count);

				//send stats
				int hardCurrencyDelta = 0;
				int softCurrencyDelta = 0;
				List<KeyValuePair<string, int>> detailedResourcesDelta = new List<KeyValuePair<string, int>>();
				// Stats list each ingredient with a negative count and the product with +1.
				// Example: a craft needing 2 of A and 1 of B yields (A,-2), (B,-1), (craft,1),
				// which GetDeltaResources turns into a summary plus hard and soft currency deltas.
				for (int iOneRequirement = 0; iOneRequirement < craftType.CraftRequirement.Count; iOneRequirement++)
				{
					Requirement requirement = craftType.CraftRequirement [iOneRequirement];
					detailedResourcesDelta.Add (new KeyValuePair<string, int>(requirement.GetName(), -requirement.Count));
				}
				detailedResourcesDelta.Add (new KeyValuePair<string, int>(craftType.Name, count));

				string[] resourcesSummary = AnalyticManager.GetDeltaResources(detailedResourcesDelta, out hardCurrencyDelta, out softCurrencyDelta);

				AnalyticManager.SendEvent (AnalyticEventTable.task_completes, 
					new KeyValuePair<string, object> (AnalyticEventParamNames.task_type.ToString(), AnalyticEventType.CreateCraftElement.ToString()),
					new KeyValuePair<string, object> (AnalyticEventParamNames.task_description.ToString(), null),
					new KeyValuePair<string, object> (AnalyticEventParamNames.resources_summary.ToString(), resourcesSummary),
					new KeyValuePair<string, object> (AnalyticEventParamNames.hard_currency_change.ToString(), hardCurrencyDelta),
					new KeyValuePair<string, object> (AnalyticEventParamNames.soft_currency_change.ToString(), softCurrencyDelta)
				);
			}			
		}

		public void WearCraft(CraftType craftType, CharacterItem charItem)
		{
			// Any worn craft is taken off first, so a take-off request goes out before the wear
			// request when a craft is worn. Neither request waits for the other's answer.
			TakeOffCraft(charItem);

			WearCraftServerQuery(craftType, charItem);
		}

		public void WearCraftServerAnswer(int craftTypeId, int charItemId)
		{
			CraftType craftType = MonoSingleton<Toolbox>.Instance.AdminData.CraftTypes.Rows[craftTypeId];

			CharacterItem charItem = MonoSingleton<Toolbox>.Instance.DynamicData.CharacterItems.Rows[charItemId];

			// One unit leaves the inventory when the craft is put on; both ids must exist in their
			// tables for the lookups above.
			craftType.FindItem().Count--;

			charItem.WearedCraft = craftType;

			if (OnCraftWasPutOnCharacter != null)
				OnCraftWasPutOnCharacter(craftType, charItem);
		}

		public void TakeOffCraft(CharacterItem charItem)
		{
			// A null character or one with no worn craft sends no request.
			if (charItem != null && charItem.WearedCraft != null)
			{
				TakeOffCraftServerQuery(charItem);
			}
		}

		public void TakeOffCraftServerAnswer(int characterItemId)
		{
			CharacterItem charItem = MonoSingleton<Toolbox>.Instance.DynamicData.CharacterItems.Rows[characterItemId];

			charItem.RemoveCurrentCraft(true);

			if (OnCraftWasTakenOff != null)
				OnCraftWasTakenOff(charItem);
		}

		public void RestoreServerQuery()
		{
			// Sets the block that RestoreServerAnswer clears with MakeBlock(false).
			MakeBlock(true);

			LaboratoryMessage_Proto messageModel = new LaboratoryMessage_Proto();
			messageModel.Function = LaboratoryFunction.LABORATORY_RESTORE;
			messageModel.Id = Id;

			UnityEngine.Debug.Log("Start send message LABORATORY RESTORED");

			RPCDispatcher.Instance.SendDataMessage(MessageModule.LABORATORY, messageModel);
		}

		public void AssemblyCraftServerQuery(CraftType craftToCreate)
		{
			// Sends the laboratory Id and craft type id only; no local state changes until the
			// answer arrives.
			LaboratoryMessage_Proto messageModel = new LaboratoryMessage_Proto();
			messageModel.Function = LaboratoryFunction.LABORATORY_ASSEMBLY_CRAFT;
			messageModel.Id = Id;
			messageModel.CraftId = craftToCreate.Id;

			UnityEngine.Debug.Log("Start send message LABORATORY CRAFT ASSEMBLED");

			RPCDispatcher.Instance.SendDataMessage(MessageModule.LABORATORY, messageModel);
		}

		public void WearCraftServerQuery(CraftType craftToCreate, CharacterItem characterItem)
		{
			// The inventory decrement for the worn craft happens in WearCraftServerAnswer, not
			// here.
			LaboratoryMessage_Proto messageModel = new LaboratoryMessage_Proto();
			messageModel.Function = LaboratoryFunction.LABORATORY_CRAFT_PUT_ON;
			messageModel.Id = Id;
			messageModel.CraftId = craftToCreate.Id;
			messageModel.CharacterId = characterItem.Id;

			UnityEngine.Debug.Log("Start send message LABORATORY CRAFT WEARED");

			RPCDispatcher.Instance.SendDataMessage(MessageModule.LABORATORY, messageModel);
		}

		public void TakeOffCraftServerQuery(CharacterItem characterItem)
		{
			// Only the character id is sent; TakeOffCraftServerAnswer removes whatever craft that
			// character wears.
			LaboratoryMessage_Proto messageModel = new LaboratoryMessage_Proto();
			messageModel.Function = LaboratoryFunction.LABORATORY_CRAFT_TAKE_OFF;
			messageModel.Id = Id;
			messageModel.CharacterId = characterItem.Id;

			UnityEngine.Debug.Log("Start send message LABORATORY CRAFT TOOK OF");
			RPCDispatcher.Instance.SendDataMessage(MessageModule.LABORATORY, messageModel);
		}

		/// <summary>
		/// Raises Update when it has listeners; UpdateLaboratory just calls this method.
		/// </summary>
		public void MakeUpdateController()
		{
			if (Update != null)
			{
				Update();
			}
		}
	}
}
