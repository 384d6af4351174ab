/*
 * Models one tea house: it is built from a saved proto and holds a queue of teas being brewed, a
 * list of finished teas waiting for collection, and the restore timing. Player actions such as
 * StartProducing, BoostProduction, CollectProduced, StartRestoring, BoostRestoring, Restore and
 * BuyAddtionalCell spend resources through RequirementsManager and send a TeaHouseMessage_Proto to
 * the server. The matching ServerAnswer methods then change the state, raise events and confirm
 * tutorial steps. The constructor starts no timers; CalculateDynamicData arms the TimerDispatcher
 * listeners for the loaded state. The Make helpers set the block flags and raise the events that
 * views listen to, so controls stay locked between a query and its answer.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Arch.Events;
using Assets.Common;

namespace Assets.Entities
{
	public class TeaHouseItem : Item
	{
		#region Events

		public static event Action<TeaHouseItem> OnTeaHouseRestored;
		public event Action NewCellBought;
		public event Action StartProducingFailed;
		public event Action ProducingQueueChanged;
		public event Action SomeStaffProduced;
		public event Action ChangeBuildingState;
		public event Action<ProducibleType, Action> CollectComletedProducible;
		public event Action<ProducibleType, Action> ProducingBoosted;
		public event Action UpgradeTeaHouse;
		public event Action FillTutorialHandleInMainToolbar;
		public event Action<bool> BlockPlaceableController;
		public event Action<bool> BlockBuyingNewCell;
        public event Action<bool> BlockBoostButton;
		public event Action<int, bool> BlockProducingCell;
		public event Action<bool> BlockCollectingProcess;
        public static event Action<List<Requirement>> OnBeginProduceItem;
        public static event Action<List<Requirement>> OnItemCollected;
#endregion
		
		#region Props
		public StructureState CurrentState { get; set; }

		/// <summary>
		/// Listener that calls CompleteCurrentProduction when the head of TeasQueue finishes;
		/// CalculateProducingTimer removes it before it arms a new one, so at most one is live
		/// through this field.
		/// </summary>
		private TimerListener _currentProducingTimer;
		/// <summary>
		/// Listener that calls CompleteBuildingAfterTime when the restore time runs out; it is
		/// removed in both restore answers.
		/// </summary>
		private TimerListener _currentBuildingTimer;

		public Vector3 Position { get; set; }

		public List<int> GarbagesAroundObject { get; set; }

		public List<ManufacturingTea> TeasQueue { get; set; }

		public List<ManufacturingTea> CompletedTeas { get; set; }

		public int ProducingCellsCount { get; set; }

		public int Id { get; set; }

		public TeaHouseType TeaHouseType { get; private set; }

		public int StartTimeForRestore { get; set; }
		
		/// <summary>
		/// For determing is buying new cell window locked at this time
		/// </summary>
		public bool IsBuyingNewCellBlocked { get; private set; }

		/// <summary>
		/// For determing is boosting button locked at this time
		/// </summary>
		public bool IsBoostingBlocked { get; private set; }

		/// <summary>
		/// For determing is collecting button locked at this time
		/// </summary>
		public bool IsCollectingBlocked { get; private set; }

		#endregion

		/// <summary>
		/// A null proto is replaced by a default one, so construction goes ahead with default field
		/// values.
		/// </summary>
		public TeaHouseItem(TeaHouseItem_Proto teaHouseItem)
		{
			if (teaHouseItem == null)
				teaHouseItem = new TeaHouseItem_Proto();

			this.Id = teaHouseItem.Id;

			// The proto stores only the type key, and the shared definition is fetched from
			// AdminData; cell costs, limits and restore time are all read from it later.
			this.TeaHouseType = Toolbox.Instance.AdminData.TeaHouseTypes.Rows[teaHouseItem.Type];
			
			this.Position = new Vector3(teaHouseItem.Position);
			
			this.ProducingCellsCount = teaHouseItem.CountOfCells;
			
			this.GarbagesAroundObject = new List<int>();
			for (int i = 0; i < teaHouseItem.Garbages.Count; i++)
			{
				GarbagesAroundObject.Add(teaHouseItem.Garbages[i]);
			}

			/// Teas init
			this.TeasQueue = new List<ManufacturingTea>();
			this.CompletedTeas = new List<ManufacturingTea>();

			for (int i = 0; i < teaHouseItem.ProducingTeas.Count; i++)
			{
				TeaProducingItem currentTeaProducingItem = new TeaProducingItem(teaHouseItem.ProducingTeas[i]);
				ManufacturingTea manufacturingTea = new ManufacturingTea(currentTeaProducingItem);
				// Saved teas are split by remaining time and keep their saved order: finished ones
				// wait in CompletedTeas and the rest form TeasQueue, so the queue head is the
				// first unfinished tea.
				if (currentTeaProducingItem.TimeToFinish <= 0)
				{
					CompletedTeas.Add(manufacturingTea);
				}
				else
				{
					TeasQueue.Add(manufacturingTea);
				}
			}

			this.StartTimeForRestore = teaHouseItem.StartTimeForRestore;
            
			this.CurrentState = teaHouseItem.State;
		}

		/// <summary>
		/// Returns -1 for an empty queue, which CalculateProducingTimer takes as "arm no timer";
		/// otherwise it returns the head's remaining time, since only the head counts down.
		/// </summary>
		public int TimeToFinishProduce
		{
			get
			{
				if (CurrentProducingTea == null)
					return -1;
				else
					return CurrentProducingTea.TeaProducingItem.TimeToFinish;
			}
		}

		/// <summary>
		/// Returns -1 for any state ordered after RESTORING in the enum, so CalculateRestoringTimer
		/// arms no timer; otherwise the time left is worked out from StartTimeForRestore and the
		/// type's RestoreTime.
		/// </summary>
		public int TimeToFinishRestore
		{
			get
			{
				if (CurrentState > StructureState.RESTORING)
					return -1;

				return TimeUtils.CalculateTimeToFinish(StartTimeForRestore, TeaHouseType.RestoreTime);
			}
		}

		/// <summary>
		/// True as soon as the next cell has a nonzero price, that is, once more cells are owned
		/// than the type starts with, and the per-cell cost count is nonzero.
		/// </summary>
		public bool AlreadyGetFreeCell
		{
			get
			{
				return BuyAdditionalCellCost != 0;
			}
		}

		/// <summary>
		/// The price grows linearly with cells bought beyond the starting count: with
		/// StartCountOfCells 2, ProducingCellsCount 4 and IncreaseCostOfCell.Count 5, the cost is
		/// (4 - 2) * 5 = 10. While no extra cell is owned, it is 0.
		/// </summary>
		public int BuyAdditionalCellCost
		{
			get
			{
				return (ProducingCellsCount - TeaHouseType.StartCountOfCells) * TeaHouseType.IncreaseCostOfCell.Count;
			}
		}
		
		public bool IsAvaliableOnThisLevel
		{ 
			get
			{
				// The house is available once the player's level reaches the type's
				// LevelAvaliable.
				return TeaHouseType.LevelAvaliable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level;
			}
		}
		/// <summary>
		/// For determing which producible is producing and need to charge
		/// </summary>
		public ManufacturingTea CurrentProducingTea
		{
			get
			{
				// Only the queue head is timed; later teas wait behind it.
				if (TeasQueue.Count > 0)
				{
					return TeasQueue[0];
				}
				return null;
			}
		}
		
		public bool HasEmptyCells
		{
			get
			{
				// Only queued teas take cells, so finished teas waiting in CompletedTeas do not
				// stop a new tea from starting.
				return TeasQueue.Count < ProducingCellsCount;
			}
		}
		
		/// <summary>
		/// Arms the timer that matches the current state after loading: the restore timer plus a
		/// visual refresh while RESTORING, the producing timer when COMPLETE or PRODUCING, and
		/// nothing for any other state.
		/// </summary>
		public void CalculateDynamicData()
		{
			if (this.CurrentState == StructureState.RESTORING)
			{
				CalculateRestoringTimer();
				ChangeBuildingVisualState();
			}
			else if (this.CurrentState == StructureState.COMPLETE || this.CurrentState == StructureState.PRODUCING)
			{
				CalculateProducingTimer();
			}
		}

		public void RemoveGarbage(int id)
		{
			GarbagesAroundObject.Remove(id);
		}

		public TeaHouseController GetController()
		{
			return new TeaHouseController(this, Toolbox.Instance.SceneController);
			
		}

		/// <summary>
		/// Timer callback for the head tea. It moves the head to CompletedTeas, drops it from the
		/// queue and arms the next head's timer, unless that tea is still blocked and waiting for
		/// the server's start time.
		/// </summary>
		public void CompleteCurrentProduction()
		{
			CompletedTeas.Add(TeasQueue[0]);
			MoveProducingQueue();
			if (CurrentProducingTea != null && !CurrentProducingTea.IsBlocked)
				CalculateProducingTimer();

			// Marks this position in OSPSystem while finished teas wait; CollectServerAnswer
			// removes it once the last one is collected.
			Toolbox.Instance.OSPSystem.AddPosition(this.Position);

			// TimeToFinishProduce is -1 once the queue is empty, so this tutorial step is also
			// confirmed when the last queued tea finishes.
			if (this.TimeToFinishProduce <= 0)
			{
				Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_GreenTeaHouseBoostProduce);
			}
		}
		
		/// <summary>
		/// Expects a non-empty queue, because RemoveAt(0) on an empty list throws. It also drops
		/// the producing timer, so callers that want the next tea timed must call
		/// CalculateProducingTimer afterwards.
		/// </summary>
		public void MoveProducingQueue()
		{
			TeasQueue.RemoveAt(0);
			TimerDispatcher.Instance.RemoveListener(_currentProducingTimer);
			MakeNVTUpdate();
			MakeToolbarUpdate();
		}

		private bool CanCollect(ProducibleType producibleToCollect)
		{
			return Toolbox.Instance.RequirementsManager.CheckIsRequirementFitsInStorage(producibleToCollect.ProducingResources, false);
		}
		
		/// <summary>
		/// Does nothing when every cell is taken or no tea is given. The tea is queued only in the
		/// Spend success callback, after its resources are paid.
		/// </summary>
		public void StartProducing(TeaType teaType)
		{
			if (!HasEmptyCells)
				return;
			
			if (teaType == null)
				return;
			
			Toolbox.Instance.RequirementsManager.Spend(
				teaType.ProducingTea.RequieringResources,
				null,
				() => {
					StartTeahouseProducibleServerQuery(teaType);
					// Queued as blocked with no server start time yet. StartProducingServerAnswer
					// later sets the start time and unblocks the tea, and until then timers and
					// boosts skip it.
					TeasQueue.Add(new ManufacturingTea(new TeaProducingItem(teaType, -1)));
					MakeBlockProducingCell(TeasQueue.Count - 1, true);
					MakeToolbarUpdate();
				},
				() => {
					// The fourth Spend callback calls StartProducing again with the same tea,
					// which checks the free cells once more.
					this.StartProducing(teaType);
				});
		}

		public void StartProducingServerAnswer(int indexOfProducible, int startTime)
		{
			// The server index counts finished teas first, so subtracting CompletedTeas.Count
			// gives the queue index: with 2 finished teas and index 3, queue slot 1 is updated. A
			// negative result leaves the queue untouched.
			int currentTeaIndex = indexOfProducible - CompletedTeas.Count;
			if (currentTeaIndex >= 0)
			{
				TeasQueue[currentTeaIndex].TeaProducingItem.StartTime = startTime;
				// Only the head is timed, so a later tea needs its start time but no timer.
				if (currentTeaIndex == 0)
				{
					CalculateProducingTimer();
				}
				
				MakeBlockProducingCell(currentTeaIndex, false);
			}

			// Set whatever the index was, so an answer for an already finished slot still marks
			// the house as producing.
			CurrentState = StructureState.PRODUCING;

			if (OnBeginProduceItem != null && currentTeaIndex >= 0)
				OnBeginProduceItem(TeasQueue[currentTeaIndex].TeaProducingItem.TeaType.ProducingTea.ProducingResources);

			MakeToolbarUpdate();
			Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_GreenTeaHouseStartProduce);
		}

		public void BoostProduction(Action callback = null)
		{
			// Reads the queue head, so the queue must not be empty when this is called.
			ProducibleType teaToBoost = TeasQueue[0].TeaProducingItem.TeaType.ProducingTea;
			
			// A boosted tea is handed straight to the player, bypassing CompletedTeas (see the
			// answer method), so its products must fit in storage first, or nothing happens.
			if (!CanCollect(teaToBoost))
				return;
			
			Action runServerProducingBoost = delegate {
				if (CurrentProducingTea != null)
					this.BoostTeahouseProducingServerQuery();
				else
					SystemInformationController.Debug("Current tea not found!", false);
					
				// The boost button stays locked until BoostTeahouseProducingServerAnswer unlocks
				// it.
				MakeBlockBoostButton(true);

				if (callback != null)
					callback();
			};
			
			// The crystal price comes from the head's remaining time; at zero or below, the boost
			// is sent without spending anything.
			int boostPriceAmount = Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(TimeToFinishProduce);
			
			if (boostPriceAmount > 0)
				Toolbox.Instance.RequirementsManager.Spend(new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, boostPriceAmount), null, runServerProducingBoost, null);
			else
				runServerProducingBoost();
		}

		public void BoostTeahouseProducingServerAnswer(int newStartTime)
		{
			// The head's remaining time before the boost, sent to analytics as the time saved.
			int timeDelta = TeasQueue[0].TeaProducingItem.TimeToFinish;
			AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_TeaHouseProducing, timeDelta, "TeaHouse");

			int HCD = 0;
			int SCD = 0;
			
			ProducibleType producibleToBoost = TeasQueue[0].TeaProducingItem.TeaType.ProducingTea;
			
			// Resource deltas for analytics: the required resources go in as negatives and the
			// produced ones as positives, and GetDeltaResources then splits out the hard and soft
			// currency changes.
			List<KeyValuePair<string, int>> list = new List<KeyValuePair<string, int>>();

			for (int i = 0; i < producibleToBoost.RequieringResources.Count; i++)
			{
				Requirement resourceSpent = producibleToBoost.RequieringResources[i];
				list.Add(new KeyValuePair<string, int>(resourceSpent.GetName(), -resourceSpent.Count));
			}
			for (int i = 0; i < producibleToBoost.ProducingResources.Count; i++)
			{
				Requirement resourceSpent = producibleToBoost.ProducingResources[i];
				list.Add(new KeyValuePair<string, int>(resourceSpent.GetName(), resourceSpent.Count));
			}

			string[] deltaResources = AnalyticManager.GetDeltaResources(list, out HCD, out SCD);
			AnalyticManager.SendEvent(AnalyticEventTable.task_completes, 
				new KeyValuePair<string, object>(AnalyticEventParamNames.task_type.ToString(), AnalyticEventType.ProducedInTeaHouse.ToString()),
				new KeyValuePair<string, object>(AnalyticEventParamNames.task_description.ToString(), null),
				new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), deltaResources), 
				new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), HCD),
				new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), SCD));

			MakeBlockBoostButton(false);
			
			// Every unblocked queued tea is shifted by how far the server moved the head's start:
			// if the head started at 1000 and the new start is 700, delta is 300, and each start
			// time moves 300 earlier. Blocked teas have no server start time, so they are skipped.
			int delta = TeasQueue[0].TeaProducingItem.StartTime - newStartTime;

			for (int i = 0; i < TeasQueue.Count; i ++)
			{
				ManufacturingTea manufacturingTea = TeasQueue[i];
				if (!manufacturingTea.IsBlocked)
					manufacturingTea.TeaProducingItem.StartTime -= delta;
			}
			// With no finished teas waiting, the house returns to COMPLETE; otherwise the state is
			// left as it is.
			if (CompletedTeas.Count == 0)
				CurrentState = StructureState.COMPLETE;
			
			// The events read TeasQueue[0] before MoveProducingQueue removes it, so this order
			// must stay; the boosted tea never enters CompletedTeas.
			if (ProducingBoosted != null)
				ProducingBoosted(TeasQueue[0].TeaProducingItem.TeaType.ProducingTea, null);
            
            if (OnItemCollected != null)
                OnItemCollected(TeasQueue[0].TeaProducingItem.TeaType.ProducingTea.ProducingResources);
			
			MoveProducingQueue();
			// MoveProducingQueue dropped the timer, so the new head is timed here; an empty queue
			// yields -1 and no timer.
			CalculateProducingTimer();
			Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_GreenTeaHouseBoostProduce);
		}
		
		/// <summary>
		/// Handler for a tea dropped onto the house: it plays the drop sound, tries StartProducing,
		/// and raises ProducingQueueChanged whether or not the tea was queued.
		/// </summary>
		public void AddNewProducibleToQueue(Event obj)
		{
			TeaHouseDroppedIntoEvent teaHouseDroppedIntoEvent = obj as TeaHouseDroppedIntoEvent;
			Toolbox.Instance.MusicManager.AudioController.PlaySound("Put_the_product_in_cell");

			this.StartProducing(teaHouseDroppedIntoEvent.Tea);
			this.ProducingQueueChanged();
		}
		
		/// <summary>
		/// The old listener is removed first, even when the new time is negative, so an empty queue
		/// leaves no producing timer running.
		/// </summary>
		private void CalculateProducingTimer()
		{
			int timeToFinish = TimeToFinishProduce;

			if (_currentProducingTimer != null)
				TimerDispatcher.Instance.RemoveListener(_currentProducingTimer);

			UnityEngine.Debug.Log ("TeaHouse CPT timer SET: " + timeToFinish);
			if (timeToFinish >= 0)
				_currentProducingTimer = TimerDispatcher.Instance.AddListner(timeToFinish, CompleteCurrentProduction);
		}
		
		/// <summary>
		/// Collects the oldest finished tea, but only when its products fit in storage; otherwise
		/// it returns without a query or a lock.
		/// </summary>
		public void CollectProduced()
		{
			if (CompletedTeas.Count <= 0)
				return;

			ProducibleType producibleToCollect = CompletedTeas[0].TeaProducingItem.TeaType.ProducingTea;
			
			bool isCollectable = CanCollect(producibleToCollect);
			
			if (isCollectable)
			{
				CollectTeaHouseProducibleServerQuery();

				// Collecting stays locked until CollectServerAnswer unlocks it, which guards
				// against sending a second collect for the same tea.
				MakeBlockCollectingProcess(true);
			}
		}
		
		/// <summary>
		/// Expects at least one finished tea, because it reads CompletedTeas[0] before removing it.
		/// </summary>
		public void CollectServerAnswer()
		{
			ProducibleType collectedTea = CompletedTeas[0].TeaProducingItem.TeaType.ProducingTea;
			// Checked before the removal, so a count of 1 means the last finished tea is being
			// collected.
			if (CompletedTeas.Count == 1)
				CurrentState = StructureState.COMPLETE;
			int HCD = 0;
			int SCD = 0;
			
			ProducibleType producibleToCollect = CompletedTeas[0].TeaProducingItem.TeaType.ProducingTea;
			
			List<KeyValuePair<string, int>> list = new List<KeyValuePair<string, int>>();

			for (int i = 0; i < producibleToCollect.RequieringResources.Count; i++)
			{
				Requirement resourceSpent = producibleToCollect.RequieringResources[i];
				list.Add(new KeyValuePair<string, int>(resourceSpent.GetName(), -resourceSpent.Count));
			}
			for (int i = 0; i < producibleToCollect.ProducingResources.Count; i++)
			{
				Requirement resourceSpent = producibleToCollect.ProducingResources[i];
				list.Add(new KeyValuePair<string, int>(resourceSpent.GetName(), resourceSpent.Count));
			}
			
			string[] deltaResources = AnalyticManager.GetDeltaResources(list, out HCD, out SCD);
			AnalyticManager.SendEvent(AnalyticEventTable.task_completes, 
				new KeyValuePair<string, object>(AnalyticEventParamNames.task_type.ToString(), AnalyticEventType.ProducedInTeaHouse.ToString()),
				new KeyValuePair<string, object>(AnalyticEventParamNames.task_description.ToString(), null),
				new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), deltaResources), 
				new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), HCD),
				new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), SCD));
			CompletedTeas.RemoveAt(0);
			if (CollectComletedProducible != null)
				CollectComletedProducible(collectedTea, null);
            
            if (OnItemCollected != null)
	            OnItemCollected(collectedTea.ProducingResources);

			MakeBlockCollectingProcess(false);
            
			// Pairs with AddPosition in CompleteCurrentProduction, so the position is cleared once
			// no finished teas are left.
			if (CompletedTeas.Count == 0)
				Toolbox.Instance.OSPSystem.RemovePosition(this.Position);
			
			Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_GreenTeaHouseCollect);
		}
		
		/// <summary>
		/// Pays TollForRestore, then sends the start query and locks placement until
		/// RestoringStartedServerAnswer. The fourth Spend callback calls StartRestoring again.
		/// </summary>
		public void StartRestoring()
		{
			Toolbox.Instance.RequirementsManager.Spend(this.TeaHouseType.TollForRestore, null, delegate {
                this.StartRestoringServerQuery();
                MakeBlockPlaceableController(true);
			}, StartRestoring);
		}
		
		/// <summary>
		/// Applies the server's start time, switches to RESTORING, refreshes the visuals and arms
		/// the restore timer, then unlocks placement.
		/// </summary>
		public void RestoringStartedServerAnswer(int startTime)
		{
			this.StartTimeForRestore = startTime;
			this.CurrentState = StructureState.RESTORING;
			this.ChangeBuildingVisualState();
			CalculateRestoringTimer();
			MakeBlockPlaceableController(false);
			Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_GreenTeaHouseStartRestoring);
		}

		/// <summary>
		/// Unlike the producing timer, an existing listener is kept when the time is negative and
		/// replaced only when a new one is armed.
		/// </summary>
		private void CalculateRestoringTimer()
		{
			int timeToFinish = this.TimeToFinishRestore;
			
			if (timeToFinish >= 0)
			{
				if (_currentBuildingTimer != null)
					TimerDispatcher.Instance.RemoveListener(_currentBuildingTimer);
				_currentBuildingTimer = TimerDispatcher.Instance.AddListner(timeToFinish, CompleteBuildingAfterTime);
			}

		}
		
		/// <summary>
		/// Only refreshes the visuals; the state stays RESTORING until Restore and
		/// RestoringCompleteServerAnswer finish it.
		/// </summary>
		private void CompleteBuildingAfterTime()
		{
			ChangeBuildingVisualState();
		}

		public void BoostRestoring()
		{
			if (this.CurrentState != StructureState.RESTORING)
				return;
			
			Action boostTeahouseRestoring = delegate {
				this.BoostRestoringServerQuery();
				MakeBlockPlaceableController(true);
			};

			// The restore boost is free during a tutorial stage or when the computed price is zero
			// or less; otherwise crystals are spent first.
			if (!Toolbox.Instance.TutorialManager.IsTutorialStageNow && Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(TimeToFinishRestore) > 0)
			{
				
				Toolbox.Instance.RequirementsManager.Spend(new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(TimeToFinishRestore)), null, boostTeahouseRestoring, null);
			}
			else
			{
				boostTeahouseRestoring.Invoke();
			}
		}
		
		public void BoostRestoringServerAnswer(int newStartTime)
		{
			// Remaining restore time before the boost, computed from the old start time for
			// analytics.
			int timeDelta = TimeUtils.CalculateTimeToFinish(StartTimeForRestore, TeaHouseType.RestoreTime);
			StartTimeForRestore = newStartTime;
			// The timer is removed and not armed again, and the state stays RESTORING; completion
			// still goes through Restore.
			TimerDispatcher.Instance.RemoveListener(_currentBuildingTimer);
			ChangeBuildingVisualState();
			MakeBlockPlaceableController(false);
			AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_TeaHouseRestoring, timeDelta, "TeaHouse");
		}
        
        /// <summary>
        /// Only sends the completion query and locks placement; base.Restore runs later in
        /// RestoringCompleteServerAnswer.
        /// </summary>
        public override void Restore()
        {
            RestoringCompleteServerQuery();
            MakeBlockPlaceableController(true);
        }

		public void RestoringCompleteServerAnswer()
		{
			// Switches to COMPLETE before the events fire, so listeners see the restored state;
			// placement is unlocked before base.Restore runs.
			CurrentState = StructureState.COMPLETE;
			TimerDispatcher.Instance.RemoveListener(_currentBuildingTimer);
			ChangeBuildingVisualState();
			
			if (UpgradeTeaHouse != null)
				UpgradeTeaHouse();
			
			if (OnTeaHouseRestored != null)
				OnTeaHouseRestored(this);
			Toolbox.Instance.AchievementManager.RestoreTeaHouse(this.TeaHouseType.Id);
			MakeBlockPlaceableController(false);
            base.Restore();
			AnalyticManager.SendRestoreAnalytic(AnalyticEventSubtype.Restore_TeaHouse, TeaHouseType.TollForRestore, TeaHouseType.RewardForRestore, "Tea House");

			Toolbox.Instance.TutorialManager.ExecuteCurrentStage();
		}
		
		public void BuyAddtionalCell()
		{
			// Refuses to go beyond the type's maximum cell count.
			if (this.ProducingCellsCount + 1 > this.TeaHouseType.MaxProducingCellsCount)
				return;
			
			// The price is read from BuyAdditionalCellCost at the time of the call, and the
			// new-cell window stays locked until the answer arrives.
			Toolbox.Instance.RequirementsManager.Spend(new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, this.BuyAdditionalCellCost), null, delegate {
                BuyAdditionalCellServerQuery();
                MakeBuyingNewCellBlocked(true);
			}, null);
		}
		
		public void BuyAdditionalCellServerAnswer()
		{
			int HCD = 0;
			int SCD = 0;
			
			// The cost is read before ProducingCellsCount is raised below, so the figure sent to
			// analytics matches the price just paid.
			string[] deltaResources = AnalyticManager.GetDeltaResources(
				new List<KeyValuePair<string, int>>{new KeyValuePair<string, int>(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType.Name, -this.BuyAdditionalCellCost)},
				out HCD, out SCD);
			AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions, 
				new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(), AnalyticEventType.AdditionalCellBought.ToString()),
				new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(), AnalyticEventSubtype.AdditionalCellBought_TeaHouse.ToString()), 
				new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(), null), 
				new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(), 0),
				new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), HCD),
				new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), SCD),
				new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), deltaResources),
				new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(), "Tea House"));

			this.ProducingCellsCount++;
            MakeBuyingNewCellBlocked(false);
			if (NewCellBought != null)
				NewCellBought();
		}

		/// <summary>
		/// Each query method sends the house Id and a function code on the TEA_HOUSE module; only
		/// the start-produce query also carries a tea Id.
		/// </summary>
		private void StartRestoringServerQuery()
		{
			TeaHouseMessage_Proto message = new TeaHouseMessage_Proto();
			message.Function = TeaHouseFunction.TEA_HOUSE_START_RESTORE;
			message.Id = this.Id;
			
			UnityEngine.Debug.Log("Start send message START TEA HOUSE RESTORING");
			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.TEA_HOUSE, message);
		}
		
		private void BoostRestoringServerQuery()
		{
			TeaHouseMessage_Proto message = new TeaHouseMessage_Proto();
			message.Function = TeaHouseFunction.TEA_HOUSE_ACCELERATE_RESTORE;
			message.Id = this.Id;
			
			UnityEngine.Debug.Log("Start send message BOOST TEA HOUSE ACCELECRATE RESTORING");
			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.TEA_HOUSE, message);
		}

		private void RestoringCompleteServerQuery()
		{
			TeaHouseMessage_Proto message = new TeaHouseMessage_Proto();
			message.Function = TeaHouseFunction.TEA_HOUSE_COMPLETE_RESTORE;
			message.Id = this.Id;
			
			UnityEngine.Debug.Log("Start send message COMPLETE TEA COMPLETE RESTORING");
			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.TEA_HOUSE, message);
		}

		private void StartTeahouseProducibleServerQuery(TeaType teaType)
		{
			TeaHouseMessage_Proto message = new TeaHouseMessage_Proto();
			message.Function = TeaHouseFunction.TEA_HOUSE_START_PRODUCE;
			message.Id = this.Id;
			message.Tea = teaType.Id;
			
			UnityEngine.Debug.Log("Start send message START TEA START PRODUCE");
			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.TEA_HOUSE, message);
		}

		private void BoostTeahouseProducingServerQuery()
		{
			TeaHouseMessage_Proto message = new TeaHouseMessage_Proto();
			message.Function = TeaHouseFunction.TEA_HOUSE_ACCELERATE_PRODUCE;
			message.Id = this.Id;
			
			UnityEngine.Debug.Log("Start send message START TEA ACCELERATE PRODUCE");
			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.TEA_HOUSE, message);
		}

		private void CollectTeaHouseProducibleServerQuery()
		{
			TeaHouseMessage_Proto message = new TeaHouseMessage_Proto();
			message.Function = TeaHouseFunction.TEA_HOUSE_COLLECT_PRODUCE;
			message.Id = this.Id;
			
			UnityEngine.Debug.Log("Start send message START TEA COLLECT PRODUCE");
			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.TEA_HOUSE, message);
		}

		private void BuyAdditionalCellServerQuery()
		{
			TeaHouseMessage_Proto message = new TeaHouseMessage_Proto();
			message.Function = TeaHouseFunction.TEA_HOUSE_BUY_CELL;
			message.Id = this.Id;
			
			UnityEngine.Debug.Log("Start send message START TEA BUY CELL");
			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.TEA_HOUSE, message);
		}

		#region Make updates

		public void ChangeBuildingVisualState()
		{
			if (ChangeBuildingState != null)
				ChangeBuildingState();
		}

		private void MakeToolbarUpdate()
		{
			if (ProducingQueueChanged != null)
				ProducingQueueChanged();
		}

		private void MakeNVTUpdate()
		{
			if (SomeStaffProduced != null)
				SomeStaffProduced();
		}

		private void MakeBlockPlaceableController(bool shouldBeBlocked)
		{
			if (BlockPlaceableController != null)
				BlockPlaceableController(shouldBeBlocked);
		}

		private void MakeBuyingNewCellBlocked(bool shouldBeBlocked)
		{
			IsBuyingNewCellBlocked = shouldBeBlocked;
			
			if (BlockBuyingNewCell != null)
				BlockBuyingNewCell(shouldBeBlocked);
		}

		private void MakeBlockBoostButton(bool shouldBeBlocked)
		{
			IsBoostingBlocked = shouldBeBlocked;
			
			if (BlockBoostButton != null)
				BlockBoostButton(shouldBeBlocked);
		}

		/// <summary>
		/// The cell flag is set only for an index inside the queue, but the event is raised for any
		/// index.
		/// </summary>
		private void MakeBlockProducingCell(int indexToBlock, bool shouldBeBlocked)
		{
			if (indexToBlock >= 0 && indexToBlock < TeasQueue.Count)
			{
				TeasQueue[indexToBlock].IsBlocked = shouldBeBlocked;
			}

			if (BlockProducingCell != null)
				BlockProducingCell(indexToBlock, shouldBeBlocked);
		}

		public void MakeBlockCollectingProcess(bool shouldBeBlocked)
		{
			IsCollectingBlocked = shouldBeBlocked;

			if (BlockCollectingProcess != null)
				BlockCollectingProcess(shouldBeBlocked);
		}
		
		public void MakeFillTutorialHandleInMainToolbar()
		{
			if (FillTutorialHandleInMainToolbar != null)
				FillTutorialHandleInMainToolbar();
		}

		#endregion

		/// <summary>
		/// Pairs a producing item with IsBlocked, which is true from queueing until the server
		/// sends its start time. While blocked, the tea gets no timer and is not shifted by a
		/// boost.
		/// </summary>
		public class ManufacturingTea
		{
			public TeaProducingItem TeaProducingItem;
			public bool IsBlocked;

			public ManufacturingTea(TeaProducingItem teaProducingItem)
			{
				this.TeaProducingItem = teaProducingItem;
				IsBlocked = false;
			}
		}
	}
}
