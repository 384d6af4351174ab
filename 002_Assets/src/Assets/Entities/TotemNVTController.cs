/*
 * Round timer shown on a totem. It reads the production times and the produced element's icon from
 * the TotemItem, plays the collect effect when the item raises Collect, and forwards clicks to
 * TotemController.Interact.
 */
using Controller = Assets.Arch.Mvc.Controller;
using UnityEngine;
using Assets.NGUIUtils;

namespace Assets.Entities
{
	public class TotemNVTController : NVTRoundTimerController
	{
		public TotemNVTController(TotemItem item, TotemController parent) : base(item, parent)
		{
			Prefab = Resources.Load<GameObject>("NVTRoundTimer");
		}

		/// <summary>
		/// Casts Item on every access, giving null when Item is not a TotemItem.
		/// </summary>
		private TotemItem _item { get { return ((Item as TotemItem)); } }

		protected override int GetFullTime()
		{
			return _item.Type.ProducingTime;
		}

		protected override string GetRequirementIcon()
		{
			return _item.Type.ElementToProduce.GetPrefabForUIName();
		}

		protected override int GetTimeToFinish()
		{
			return _item.TimeToFinish;
		}

		public override void LinkEvents()
		{
            base.LinkEvents();
			_item.Collect += CollectAnimation;
			_view.Button.onClick.Add(new EventDelegate(()=>(Parent as TotemController).Interact(null)));
		}

		private void CollectAnimation()
		{
            MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Finished_Product");
			MonoSingleton<Toolbox>.Instance.RequirementsManager.DropAndCollect(_item.Type.ElementToProduce, _view.RequirementIcon.transform.position);
		}

		public override void UnLinkEvents()
		{
			base.UnLinkEvents();
			_item.Collect -= CollectAnimation;
			// Clear removes every click handler on the button, not only the one added in
			// LinkEvents.
			_view.Button.onClick.Clear();
		}
	}
}
