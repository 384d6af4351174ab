/*
 * Boost toolbar for a burning garbage pile. The base boost toolbar gets the remaining and full
 * burn time from the item through the two overrides. Its button asks for confirmation before it
 * calls GarbageItem.BoostBurning, which spends crystals. CreateToolbar reuses an open instance by
 * replacing its Item and Parent. During the tutorial a pointing hand is placed on the button, and
 * pressing the button completes the tutorial goal and closes the toolbar.
 */
using UnityEngine;
using Assets.Common;

namespace Assets.Entities
{
	public class SpeedUpGarbageController : BasicBoostToolbarController 
	{
		private TouchingHandleStatic _handle;
		
		private SpeedUpGarbageController(GarbageItem item, Arch.Mvc.Controller parent)
			: base(item, parent){
		}
		
		public static SpeedUpGarbageController CreateToolbar(GarbageItem item, Arch.Mvc.Controller parent)
		{
			SpeedUpGarbageController toolbar;
			
			if(Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(SpeedUpGarbageController))){
				toolbar = (Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(SpeedUpGarbageController)) as SpeedUpGarbageController);
				
				toolbar.Item = item;
				toolbar.Parent = parent;
			}
			else{
				toolbar = new SpeedUpGarbageController(item, parent);
			}
			return toolbar;
		}
		
		public override bool Instantiate()
		{
			bool isOpened = base.Instantiate();
			
			if(isOpened){
				GarbageItem gItem = (GarbageItem)Item;
				
				// Fill receives the garbage type's Name, and the display is then updated once.
				Fill(gItem.GarbageType.Name);
				Update();
				
				TutorialHandle();
			}
			
			return isOpened;
		}

		private void TutorialHandle()
		{
			if(Toolbox.Instance.TutorialManager.IsTutorialStageNow){
				_handle  = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightBottom, 1f);
				_handle.Instantiate();
				_handle.GameObject.transform.parent = GameObject.transform;
				_handle.SetPosition(_view.Button.transform.position);
				
				// Added alongside the handler from LinkEvents; it dispatches the goal event, stops
				// the base timer listener, closes the toolbar and removes the hand.
				_view.Button.onClick.Add(
					new EventDelegate(delegate(){
						TutorialBurningComplete();
						_handle.Destroy();
					})
				);
			}
		}

		private void TutorialBurningComplete()
		{
			Arch.Events.GlobalEventDispatcher.Instance.DispatchEvent(new Arch.Events.GoalAccomplishedEvent(this));
			
			Arch.Interop.Timers.TimerDispatcher.Instance.RemoveListener(_timerListener);
			Toolbox.Instance.UserInterfacesManager.CloseToolbar();
		}
		
		public override void LinkEvents()
		{
			base.LinkEvents();
			
			// Two steps: the first click turns confirmation on, and the second turns it off,
			// boosts the item and closes the child toolbar of Parent. During the tutorial
			// BoostBurning does nothing, but the toolbar still closes.
			_view.Button.onClick.Add(new EventDelegate(delegate() {
				Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
				
				if(_view.Button.IsConfirmationActive){
					_view.Button.IsConfirmationActive = false;
					
					GarbageItem gItem = (GarbageItem)Item;
					
					gItem.BoostBurning();
					
					Toolbox.Instance.UserInterfacesManager.CloseChildToolbar(Parent);
				}
				else{
					_view.Button.IsConfirmationActive = true;
				}
			}));
		}
		
		/// <summary>
		/// Item is cast with as, so it must be a GarbageItem, as CreateToolbar passes.
		/// </summary>
		protected override int GetTimeToFinish()
		{
			GarbageItem obj = Item as GarbageItem;
			
			return obj.TimeToFinish;
		}
		protected override int GetFullTime()
		{
			GarbageItem obj = Item as GarbageItem;
			
			return obj.GarbageType.TimeForDestroy;
		}
		
		protected override bool GetNeedToCheckConfirmationInUpdate()
		{
			return true;
		}
		
		/// <summary>
		/// The base cleanup runs before the tutorial hand is destroyed.
		/// </summary>
		protected override void ClearToolbar()
		{
		
			base.ClearToolbar();
			if(_handle != null)
				_handle.Destroy();
		}
	}
}
