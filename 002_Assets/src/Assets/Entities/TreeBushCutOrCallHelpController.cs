/*
 * Runs the toolbar for a dead tree. It always offers a cut button, and when the item can be called
 * for help it also offers a call-for-help button. CreateToolbar reuses an already open instance by
 * retargeting its item and parent. Instantiate looks up the view script, links the buttons for the
 * active layout and fills the labels. UnLinkEvents clears all three buttons whatever the layout,
 * and ClearToolbar reactivates every child, so a reused instance can show either panel.
 */
using Assets.Arch.Mvc;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
	public class TreeBushCutOrCallHelpController : ToolbarController
	{
		private TreeBushCutOrCallHelpToolbarView _toolbarViewScript;

		/// <summary>
		/// The prefab comes from Resources, and the open-sound name is empty.
		/// </summary>
		private TreeBushCutOrCallHelpController(PlantItem item, Controller parent)
			: base(item, parent, false)
		{
			Prefab = Resources.Load<GameObject>("TreeBushCutOrCallHelpToolbar");
			_openInterfaceSoundName = string.Empty;
		}

		/// <summary>
		/// If this toolbar type is already open, that instance is returned pointing at the new item
		/// and parent; otherwise a new one is built, and the caller still has to call Instantiate.
		/// </summary>
		public static TreeBushCutOrCallHelpController CreateToolbar(PlantItem item, Controller parent)
		{
			TreeBushCutOrCallHelpController controller;
			if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(TreeBushCutOrCallHelpController)))
			{
				controller =
					MonoSingleton<Toolbox>.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(
						typeof (TreeBushCutOrCallHelpController)) as TreeBushCutOrCallHelpController;
				controller.Item = item;
				controller.Parent = parent;
			}
			else
			{
				controller = new TreeBushCutOrCallHelpController(item, parent);
			}
			return controller;
		}

		public override bool Instantiate()
		{
			bool result = base.Instantiate();
			if (result)
			{
				PlantItem plantItem = (PlantItem) Item;
				_toolbarViewScript = GameObject.GetComponent<TreeBushCutOrCallHelpToolbarView>();

				// Buttons are linked only after the view script is found, because LinkEvents reads
				// its buttons.
				LinkEvents();

				_toolbarViewScript.TitleLabel.SetKey(plantItem.PlantType.Name);
				// The timer label always shows the formatted value of zero seconds.
				_toolbarViewScript.TimerLabel.text = Common.TimeUtils.FormatTime(0);
				// Only the first cutting reward and the first cutting requirement are shown; both
				// lists must have at least one entry.
				_toolbarViewScript.RewardLabel.text = plantItem.PlantType.RewardsForCutting[0].Count.ToString();

				var pivot = GameObject.GetComponent<WindowPivotCenter>();
				// The pivot and the visible panel both depend on CanBeCalledForHelp: the
				// two-button panel (TB suffix) when help can be called, otherwise the one-button
				// panel (OB suffix).
				pivot.PivotPoint = plantItem.CanBeCalledForHelp ? _toolbarViewScript.PivotForTwoButtonPanel : _toolbarViewScript.PivotForOneButtonPanel;
					
				_toolbarViewScript.OneButtonPanel.SetActive(!plantItem.CanBeCalledForHelp);
				_toolbarViewScript.TwoButtonPanel.SetActive(plantItem.CanBeCalledForHelp);
				if (plantItem.CanBeCalledForHelp)
				{
					_toolbarViewScript.RequirementSpriteTB.SetSprite(plantItem.PlantType.ResourcesNeededForCutting[0].ResourceType.PrefabForUIName);
					_toolbarViewScript.AmountLabelTB.text = plantItem.PlantType.ResourcesNeededForCutting[0].Count.ToString();
				}
				else
				{
					_toolbarViewScript.RequirementSpriteOB.SetSprite(plantItem.PlantType.ResourcesNeededForCutting[0].ResourceType.PrefabForUIName);
					_toolbarViewScript.AmountLabelOB.text = plantItem.PlantType.ResourcesNeededForCutting[0].Count.ToString();
				}
				
				// Runs after the panel is chosen, so positioning uses the pivot picked above.
				SetPositionUsingPivotScripts();

			}
			return result;
		}

		public override void LinkEvents()
		{
			base.LinkEvents();
			var plantItem = (PlantItem) Item;

			// Handlers are attached only to the buttons of the panel that Instantiate shows. Each
			// button acts on the item and then closes the toolbar.
			if (plantItem.CanBeCalledForHelp)
			{
				_toolbarViewScript.CutTreeButtonTB.onClick.Add(new EventDelegate(() =>
				{
					plantItem.CutTree();
					MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar();
				}));
				_toolbarViewScript.CallHelpButton.onClick.Add(new EventDelegate(() =>
				{
					plantItem.CallForHelp();
					MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar();
				}));
			}
			else
			{
				_toolbarViewScript.CutTreeButtonOB.onClick.Add(new EventDelegate(() =>
				{
					plantItem.CutTree();
					MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseToolbar();
				}));
			}
		}

		public override void UnLinkEvents()
		{
			base.UnLinkEvents();

			// All three buttons are cleared, whichever layout was linked, so a reused instance
			// does not keep handlers from an earlier item.
			_toolbarViewScript.CutTreeButtonOB.onClick.Clear();
			_toolbarViewScript.CutTreeButtonTB.onClick.Clear();
			_toolbarViewScript.CallHelpButton.onClick.Clear();
		}

		protected override void ClearToolbar()
		{
			// With includeInactive set to true, the panel hidden last time is found too and
			// reactivated before base cleanup.
			Transform[] childrenTransformsIncludingInactive=GameObject.GetComponentsInChildren<Transform>(true);
			foreach (var child in childrenTransformsIncludingInactive)
			{
				if (child.gameObject != GameObject)
				{
					child.gameObject.SetActive(true);
				}
			}
			base.ClearToolbar();
		}
	}
}
