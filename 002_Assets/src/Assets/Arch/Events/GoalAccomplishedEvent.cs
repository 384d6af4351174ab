/*
 * Non-input event tagged "GoalAccomplishedEvent" with no payload; the given user-interface
 * controller is kept in GoalUI, settable only from this class or its subclasses.
 */
using UnityEngine;
using Assets.Arch.Events;
using Assets.Entities;

namespace Assets.Arch.Events
{
	public class GoalAccomplishedEvent : Event
	{
		public GoalAccomplishedEvent(Assets.Arch.Mvc.UserInterfaceController goalUI) : base("GoalAccomplishedEvent", null) {
			GoalUI = goalUI;
		}

		public Assets.Arch.Mvc.UserInterfaceController GoalUI {
			get;
			protected set;
		}
	}
}
