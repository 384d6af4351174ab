/*
 * Models one garbage pile on the map and drives its life through three stages: untouched, burning
 * and burnt. Each player action (StartBurning, BoostBurning, GatherAsh) blocks the controller
 * through BlockGarbage and sends a GARBAGE RPC message. The matching ...ServerAnswer method later
 * applies the server's values, unblocks the controller and raises events for the view.
 * CurrentState and TimeToFinish are not stored; they are worked out on each read from
 * StartTimeForDestroy and the type's TimeForDestroy. The static events let other code watch
 * burning start and ash gathering on any item.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.Arch.Interop.Timers;

namespace Assets.Entities
{
	public class GarbageItem : Item 
	{
		/// <summary>
		/// Raised by ChangeControllerState, both when the burn timer fires and after server
		/// answers, so the view can redraw for the current CurrentState.
		/// </summary>
		public event Action ChangeVisualState;
		public event Action<bool> BlockGarbage;
		public event Action SendGatherAshComplete;
		
		public static event Action<GarbageItem> OnGatherAshCompletedDetailed;
		public static event Action<GarbageItem> OnAshStartBurning;
		
		public int Id { get; set; }
		public GarbageType GarbageType{ get; private set; }
		/// <summary>
		/// -1 means burning has not started; otherwise it holds the start time of the burn supplied
		/// by the server.
		/// </summary>
		public int StartTimeForDestroy{ get; private set; }
		
		public Assets.Common.Vector3 Position { get; set; }
		
		public List<Requirement> RewardForDestroy { get; private set; }
		
		public bool IsBlocked{ get; private set; }
		
		//DYNAMIC
		public int TimeToFinish{
			// Returns -1 before burning begins; otherwise TimeUtils gives the remaining time from
			// the start time and GarbageType.TimeForDestroy.
			get{
				if(StartTimeForDestroy < 0)
					return -1;
				
				return TimeUtils.CalculateTimeToFinish( StartTimeForDestroy , GarbageType.TimeForDestroy);
			}
		}
		
		/// <summary>
		/// 0 while StartTimeForDestroy is negative, 1 while time remains, 2 once TimeToFinish
		/// reaches zero or below; e.g. an item made by GarbageType.Create has start -1 and reads 0.
		/// </summary>
		public int CurrentState{
			get{
				if(StartTimeForDestroy < 0)
					return 0;
				else if(TimeToFinish > 0)
					return 1;
				else
					return 2;
			}
		}
		/// <summary>
		/// Registered when the server confirms the burn start; it calls ChangeControllerState when
		/// TimeToFinish elapses, so the view can switch to state 2.
		/// </summary>
		public Arch.Interop.Timers.TimerListener _timerForDestroy;
		
		public bool IsInOpenZone{
			get{
				return Toolbox.Instance.DynamicData.ZoneItems.IsOnOpenedZone(Position);
			}
		}
		
		/// <summary>
		/// The type is looked up in the admin GarbageTypes table, so an unknown type id throws from
		/// the dictionary indexer.
		/// </summary>
		public GarbageItem(GarbageItem_Proto garbageItem)
		{
			Id = garbageItem.Id;
			Position = new Assets.Common.Vector3(garbageItem.Position);
			
			StartTimeForDestroy = garbageItem.StartTimeForDestroy;
			
			GarbageType = Toolbox.Instance.AdminData.GarbageTypes.Rows[garbageItem.Type];
			
			RewardForDestroy = new List<Requirement>();
			for(int req = 0; req < garbageItem.RewardForDestroy.Count; req++)
				RewardForDestroy.Add(new Requirement(garbageItem.RewardForDestroy[req]));
		}

		public void CalculateDynamicData()
		{
			
		}
		
		public GarbageController GetController(){
			return new GarbageController(this, Toolbox.Instance.SceneController);
		}
		
		/// <summary>
		/// Spends the type's TollForDestroy; on success it blocks the controller and asks the
		/// server to start burning. The second callback calls StartBurning again, which starts a
		/// new spend attempt.
		/// </summary>
		public void StartBurning()
		{
			Toolbox.Instance.RequirementsManager.Spend(GarbageType.TollForDestroy,null,
				delegate(){
					MakeControllerBlocked(true);
					
					StartBurningServerQuery();
				},
				delegate(){
					StartBurning();
				}
			);
		}
		
		public void BoostBurning()
		{
			// Skipped during the tutorial and when the cost for the remaining time is zero or
			// less; the cost is computed again for the spend, so it matches TimeToFinish at that
			// moment.
			if(!Toolbox.Instance.TutorialManager.IsTutorialStageNow && Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(TimeToFinish) > 0){
				Toolbox.Instance.RequirementsManager.Spend( new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(TimeToFinish)), null, 
					delegate(){
						BoostGarbageServerQuery();
						MakeControllerBlocked(true);
					},
					delegate(){
						BoostBurning();
					}
				);
			}
		}
		
		/// <summary>
		/// Nothing is spent here; the item is removed only later, in GatherAshServerAnswer.
		/// </summary>
		public void GatherAsh()
		{
			MakeControllerBlocked(true);
			
			GatherAshServerQuery();	
		}
		
		
		public void ChangeControllerState()
		{
			if(ChangeVisualState != null)
				ChangeVisualState();
		}
		public void GatherAshCompleted()
		{
			if(SendGatherAshComplete != null)
				SendGatherAshComplete();
		}
		/// <summary>
		/// Raises BlockGarbage before it updates IsBlocked, so handlers still read the previous
		/// IsBlocked value.
		/// </summary>
		public void MakeControllerBlocked(bool willBeBlocked)
		{
			if(BlockGarbage != null)
				BlockGarbage(willBeBlocked);
			
			IsBlocked = willBeBlocked;
		}
		
		//Client answers
		public void StartBurningServerAnswer(int startTime){
			StartTimeForDestroy = startTime;
			_timerForDestroy = TimerDispatcher.Instance.AddListner(TimeToFinish, ChangeControllerState);
			
			MakeControllerBlocked(false);
			
			ChangeControllerState();
			
			Toolbox.Instance.MusicManager.AudioController.PlaySound("Sound_of_grade");
			
			if(OnAshStartBurning != null)
				OnAshStartBurning(this);
		}
		
		/// <summary>
		/// Example: old start 1000, new start 700 gives boostTime 300, which is reported to
		/// analytics. The old timer listener is removed here, and no new one is added.
		/// </summary>
		public void BoostBurningServerAnswer(int newStartTime){
			int boostTime = StartTimeForDestroy - newStartTime;
			
			StartTimeForDestroy = newStartTime;
			
			TimerDispatcher.Instance.RemoveListener(_timerForDestroy);
			MakeControllerBlocked(false);
			
			ChangeControllerState();
			
			AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_GarbageBurning, boostTime, "Player’s site");
		}
		
		/// <summary>
		/// Removes the item from the global collection, which raises OnRemoveGarbage, and
		/// recalculates the generation timer before listeners are told, so they see the item
		/// already gone.
		/// </summary>
		public void GatherAshServerAnswer(){
			Toolbox.Instance.DynamicData.GarbageItems.Remove(this);
			
			Toolbox.Instance.PlayerObserverData.PlayerData.CalculateGarbageGenerationTimer(false);
			
			MakeControllerBlocked(false);
			
			GatherAshCompleted();
			
			if(OnGatherAshCompletedDetailed != null)
				OnGatherAshCompletedDetailed(this);
		}
		
		/// <summary>
		/// This query and the two below send only the function code and the item Id.
		/// </summary>
		private void StartBurningServerQuery() 
		{
			GarbageMessage_Proto message = new GarbageMessage_Proto();
			message.Function = GarbageFunction.GARBAGE_START_BURN;
			message.Id = Id;
			
			Debug.Log("Start send message GARBAGE STARTED BURN");
			
			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.GARBAGE, message);
		}
		private void BoostGarbageServerQuery() 
		{
			GarbageMessage_Proto message = new GarbageMessage_Proto();
			message.Function = GarbageFunction.GARBAGE_ACCELERATE_BURN;
			message.Id = Id;
			
			Debug.Log("Start send message GARBAGE BOOSTED");
			
			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.GARBAGE, message);
		}
		private void GatherAshServerQuery() 
		{
			GarbageMessage_Proto message = new GarbageMessage_Proto();
			message.Function = GarbageFunction.GARBAGE_GATHER_ASH;
			message.Id = Id;
			
			Debug.Log("Start send message GARBAGE GATTHER ASH");
			
			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.GARBAGE, message);
		}
	}
}
