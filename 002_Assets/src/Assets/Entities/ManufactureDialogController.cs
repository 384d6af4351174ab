/*
 * Runs a manufacturing dialog: it shows the recipes a building can make, the production queue, the
 * shelf of finished goods and the item being made now, and it sends the player's drops, boosts,
 * purchases and collections to the wrapped ManufactureItem. Fill builds the recipe list, then
 * refreshes the queue, shelf and current slot through Update, and then places tutorial hands.
 * LinkEvents subscribes to the item's events, so each later change to the item repaints the dialog
 * through Update and the Block handlers. Queue, shelf and ingredient cells are pooled in lists and
 * reused by index, and the current slot redraws itself once per timer tick while anything is
 * queued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Events;
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.NGUIUtils;
using UnityEngine;
using DG.Tweening;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities
{
	public class ManufactureDialogController : DialogController
	{
		/// <summary>
		/// Colors for the queue glow and the current-product slot; the substrate and progress bar
		/// switch between the two current colors depending on whether the shelf has room.
		/// </summary>
		private readonly Color _queueGlowBuyCellColor = default(Color).FromHex("a5fa00");
		private readonly Color _queueGlowAvailableCellColor = default(Color).FromHex("e14f00");
		private readonly Color _queueGlowAvailalbleBoxColor = default(Color).FromHex("E1652DFF");
		private readonly Color _currentSubstrateProducingColor = default(Color).FromHex("e9b12a");
		private readonly Color _currentSubstrateNoRoomColor = default(Color).FromHex("e75814");
		private readonly Color _currentProgressBarProducingColor = default(Color).FromHex("9cff00");
		private readonly Color _currentProgressBarNoRoomColor = default(Color).FromHex("ff3b01");
		/// <summary>
		/// Length of one full glow pulse: half is spent fading in and half fading out.
		/// </summary>
		private const float _queueGlowTime = 1f;

		private GameObject _recipeItemPrefab;
		private GameObject _containsOfItemPrefab;
		private GameObject _queueCellItemPrefab;
		private GameObject _readyCellItemPrefab;

		private GameObject _entourageInstanced;
		private GameObject _deskInstanced;
		private GameObject _buyCellPanelCellExampleInstanced;
		
		/// <summary>
		/// The recipe whose ingredient panel is shown; FillRecipes sets it to the first sorted
		/// recipe, and centering the scroll on a recipe changes it.
		/// </summary>
		private ProducibleType _selectedProducible;
		private Tweener _recipesGlowEffectTweener;
		private Sequence _queueGlowEffectSequence;
		private TimerListener _updateTimer;

		/// <summary>
		/// Cache of the product whose icon the current slot shows; it changes only when the head of
		/// the queue has a different Id, and ClearDialog resets it.
		/// </summary>
		private ProducibleType _lastFilledCurrentProduct;

		private TouchingHandleStatic _touchHandle;
		private MovingHandleDynamic _movingHandle;

		/// <summary>
		/// Pools of cell views, filled lazily and reused by index; each Fill method first hides all
		/// of them and then turns back on only the cells it needs.
		/// </summary>
		private List<ProductionContainsOfView> _containsOfViewsInstanced;
		private List<ProductionQueueView> _queueViewsInstanced;
		private List<ProductionReadyView> _readyViewsInstanced;

		/// <summary>
		/// Both properties cast on every access, so they depend on the view and item really being
		/// those types.
		/// </summary>
		private ProductionDialogView _view { get { return _uniView as ProductionDialogView; } }
		private ManufactureItem _item { get { return (Item as ProductionDialogItem).ManufactureItem; } }

		/// <summary>
		/// Wraps the manufacture item in a ProductionDialogItem and loads the dialog and cell
		/// prefabs once, so later fills only instantiate them.
		/// </summary>
		protected ManufactureDialogController(ManufactureItem item, Controller parent) : base(new ProductionDialogItem(item), parent)
		{
			Prefab = Resources.Load<GameObject>("_ProductionDialog");

			_recipeItemPrefab = Resources.Load<GameObject>("ManufactureRecipeDragItem");
			_containsOfItemPrefab = Resources.Load<GameObject>("_ProductionContainsOfItem");
			_queueCellItemPrefab = Resources.Load<GameObject>("_ProductionQueueCell");
			_readyCellItemPrefab = Resources.Load<GameObject>("_ProductionReadyCell");

			_containsOfViewsInstanced = new List<ProductionContainsOfView>();
			_queueViewsInstanced = new List<ProductionQueueView>();
			_readyViewsInstanced = new List<ProductionReadyView>();
		}

		/// <summary>
		/// Keeps a single instance of this dialog: if one is already registered it is reused and
		/// pointed at the new item, otherwise a new controller is made.
		/// </summary>
		public static ManufactureDialogController CreateDialog(ManufactureItem item, Controller parent)
		{
			ManufactureDialogController dialogController = null;
			if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(ManufactureDialogController)))
			{
				dialogController = MonoSingleton<Toolbox>.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(ManufactureDialogController)) as ManufactureDialogController;
				// While the reused dialog is open its handlers are subscribed to the old item's
				// events. They must be removed before the swap, because _item then returns the new
				// item and UnLinkEvents could no longer reach the old subscriptions, and relinked
				// after it.
				bool isOpened = MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsSpecialDialogOpened(typeof(ManufactureDialogController));
				if (isOpened)
					dialogController.UnLinkEvents();
				(dialogController.Item as ProductionDialogItem).ManufactureItem = item;
				if (isOpened)
					dialogController.LinkEvents();
			}
			else
			{
				dialogController = new ManufactureDialogController(item, parent);
			}
			return dialogController;
		}

		/// <summary>
		/// Adds the conveyor prefab under the controller's object and the black backdrop under the
		/// buy-cell subpanel, beneath anything the subpanel adds later.
		/// </summary>
		public override void InstantiateController()
		{
			base.InstantiateController();

			// add items conveyer
			GameObject conveyer = Resources.Load<GameObject>("ManufactureConveyor");
			GameObject conveyerInst = GameObject.AddChild(conveyer);

			// add buy cell controll dialog background
			GameObject backgound = MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.UniPrefabs.DialogBackground_Black;
			GameObject backgoundInst = _view.BuyCellSubpanelObject.AddChild(backgound);
		}

		/// <summary>
		/// The dialog is filled and subscribed only when the base instantiation succeeds; on
		/// failure the result is passed back and nothing is linked.
		/// </summary>
		public override bool Instantiate()
		{
			bool instantiateSucceed = base.Instantiate();

			if (instantiateSucceed)
			{
				Fill(new DialogView.Settings(true, false));
				LinkEvents();
			}

			return instantiateSucceed;
		}

		public override void LinkEvents()
		{
			base.LinkEvents();

			// Drops of recipe items anywhere in the game arrive as a global event, handled in
			// ProducibleDropped.
			GlobalEventDispatcher.Instance.AddEventListener<ManufactureProducingDroppedIntoEvent>(ProducibleDropped);

			_view.RecipesScrollBar.onDragStarted += HideContainsOf;
			_view.RecipesCenterOnChild.onCenter += ScrollCentersOnProducible;
			// The boost needs two clicks: the first arms the button's confirmation state, the
			// second boosts and disarms it. During a tutorial stage one click boosts, reports the
			// goal as done and closes the dialog.
			_view.CurrentBoostButton.onClick.Add(new EventDelegate(delegate
			{
				bool isTutorial = MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow;
				if(_view.CurrentBoostButton.IsConfirmationActive || isTutorial)
				{
					MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
					_item.BoostProduction();

					_view.CurrentBoostButton.IsConfirmationActive = false;

					if (isTutorial)
					{
						GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
						Close();
					}
				}
				else
				{
					_view.CurrentBoostButton.IsConfirmationActive = true;
				}
			}));

			// Every subscription here must have a match in UnLinkEvents, or a reused dialog would
			// handle each item event more than once.
			_item.OnUpdate += Update;
			_item.OnCollectProducedItem += DropBoostedReward;
			_item.OnTutorialUpdate += FillTutorial;
			_item.BlockBoostButton += BlockBoostButton;
			_item.BlockProducingCell += BlockProducingCell;
			_item.BlockCompletedCell += BlockReadyCell;
			_item.BlockBuyingNewProducingCell += BlockBuyingNewProducingCell;
			_item.BlockBuyingNewReadyCell += BlockBuyingNewReadyCell;
		}

		/// <summary>
		/// The order matters: FillRecipes picks _selectedProducible before FillContainsOf reads it.
		/// Update creates the shelf views before FillTutorial, and the collect stage of the
		/// tutorial anchors its hand to the last of those views.
		/// </summary>
		public override void Fill(DialogView.Settings settings)
		{
			base.Fill(settings);

			_uniView.TitleView.Title.SetKey(_item.ManufactureType.Name);

			// Scenery prefabs come from the manufacture type and are destroyed again in
			// ClearDialog.
			_entourageInstanced = _view.EntouragePivot.gameObject.AddChild(Resources.Load<GameObject>(_item.ManufactureType.PrefabForDialogEntourage));
			_deskInstanced = _view.DeskPivot.gameObject.AddChild(Resources.Load<GameObject>(_item.ManufactureType.PrefabForDialogDesk));

			FillRecipes();
			FillContainsOf();
			ShowBuyConfiramtionPanel(false);
			Update();
			FillTutorial();
		}

		/// <summary>
		/// Lists every opened recipe and also the locked recipes with the lowest unlock level, so
		/// the player sees only the next tier of locked ones. Example: locked recipes at levels 5,
		/// 5 and 8 give minLevel 5, so the two level-5 recipes are added.
		/// </summary>
		private void FillRecipes()
		{
			List<ProducibleType> opened = _item.ManufactureType.ProducibleTypes.Where(x => x.IsOpened).ToList();
			List<ProducibleType> closed = _item.ManufactureType.ProducibleTypes.Where(pt => !pt.IsOpened).ToList();
			// If nothing is locked, minLevel stays at int.MaxValue and normally no locked recipe
			// is added.
			int minLevel = int.MaxValue;

			for (int i = 0; i < closed.Count; i++)
			{
				ProducibleType producible = closed[i];
				if (producible.MainResourceLevelAvaliable <= minLevel)
				{
					minLevel = producible.MainResourceLevelAvaliable;
				} 
			}

			opened.AddRange(closed.Where(x => x.MainResourceLevelAvaliable == minLevel));
			// Sorting happens after the merge, so locked and opened recipes may be mixed in the
			// list, and index 0 after sorting becomes the selected recipe.
			opened.Sort(ProducibleType.ComparerInstance);


			for(int i = 0; i < opened.Count; i++)
			{
				ProducibleType producible = opened[i];
				// The icon is taken from the first producing resource whose genesis type is
				// MANUFACTURED_RESOURCE.
				Requirement mainResource = producible.ProducingResources.Find(x => x.Type == RequirementType.RESOURCE && x.ResourceType.GenesisType == ResourceSubtypes.MANUFACTURED_RESOURCE);
				bool opened_ = producible.IsOpened;			
				GameObject itemInst = _view.RecipesGrid.gameObject.AddChild(_recipeItemPrefab);
				// Children are named "00", "01" and so on in sorted order.
				itemInst.name = i.ToString("D2");

				ManufactureProducibleDragDrop recipeObject = itemInst.GetComponent<ManufactureProducibleDragDrop>();
				recipeObject.Producible = producible;
				
				recipeObject.Icon.SetSprite(mainResource.GetPrefabForUIName());
				recipeObject.Icon.color = opened_ ? Color.white : UnityColorExt.BlockedColor;

				recipeObject.LockIcon.SetActive(!opened_);
				// Disabling the drag component on locked recipes keeps them from being dragged
				// while they stay visible and greyed.
				recipeObject.enabled = opened_;

				if (i == 0)
				{
					_selectedProducible = producible;
				}
			}
			
			
			// Ask the grid to lay out its new children and put the scroll back at its start.
			_view.RecipesGrid.repositionNow = true;
			_view.RecipesScrollBar.ResetPosition();
		}


		/// <summary>
		/// Starting to drag the recipe scroll hides the ingredient panel; ScrollCentersOnProducible
		/// shows it again once the scroll settles on a child.
		/// </summary>
		private void HideContainsOf()
		{
			if (_recipesGlowEffectTweener != null)
			{
				_recipesGlowEffectTweener.Kill();
				_recipesGlowEffectTweener = null;
			}
			_view.ContainsOfObject.SetActive(false);
		}

		private void ScrollCentersOnProducible(GameObject centeredObject)
		{
			// A null center (nothing centered) leaves the panel as it is. A centered child without
			// the drag component still shows the panel, but with the previous recipe.
			if (centeredObject != null)
			{
				ManufactureProducibleDragDrop recipe = centeredObject.GetComponent<ManufactureProducibleDragDrop>();
				if(recipe != null)
				{
					_selectedProducible = recipe.Producible;
					FillContainsOf();
				}
				ShowContainsOf();
			}
		}

		private void ShowContainsOf()
		{
			if (_recipesGlowEffectTweener != null)
			{
				_recipesGlowEffectTweener.Kill();
				_recipesGlowEffectTweener = null;
			}
			_view.ContainsOfObject.SetActive(true);
		}

		/// <summary>
		/// Shows either the recipe's ingredients, with owned and required counts, or for a locked
		/// recipe the level it unlocks at. With no selected recipe it hides the panel.
		/// </summary>
		private void FillContainsOf()
		{
			if (_selectedProducible != null)
			{
				bool selectedProducibleIsOpened = _selectedProducible.IsOpened;

				_view.ContainsOfAvailableView.SetActive(selectedProducibleIsOpened);
				_view.ContainsOfBlockedView.SetActive(!selectedProducibleIsOpened);

				_view.ContainsOfTitle.SetKey(_selectedProducible.Name);
				_view.ContainsOfTimer.text = TimeUtils.FormatTime(_selectedProducible.ProducingTime, 2);

				if (selectedProducibleIsOpened)
				{
					// Pooled ingredient views are all hidden first, so a recipe with fewer
					// ingredients than the last one leaves no stale cells visible.
					for (int i = 0; i < _containsOfViewsInstanced.Count; i++)
					{
						_containsOfViewsInstanced[i].gameObject.SetActive(false);
					}

					for (int i = 0; i < _selectedProducible.RequieringResources.Count; i++)
					{
						Requirement requirement = _selectedProducible.RequieringResources[i];
						ProductionContainsOfView containsOfInstanced = null;

						// Reuse the view at index i if the pool has one; otherwise create it and
						// append it, which keeps the pool index equal to i.
						if (_containsOfViewsInstanced.Count <= i) //create other borders
						{
							GameObject containsOfInst = _view.ContainsOfGrid.gameObject.AddChild(_containsOfItemPrefab);
							containsOfInst.name = i.ToString("D2");

							containsOfInstanced = containsOfInst.GetComponent<ProductionContainsOfView>();
							_containsOfViewsInstanced.Add(containsOfInstanced);
						}
						else
						{
							containsOfInstanced = _containsOfViewsInstanced[i];
							containsOfInstanced.gameObject.SetActive(true);
						}

						if (containsOfInstanced != null)
						{
							containsOfInstanced.Background.SetActive(false);
							containsOfInstanced.Icon.SetSprite(requirement.GetPrefabForUIName());
							// Shows the owned count against the required count for this
							// requirement.
							containsOfInstanced.Count.SetValue(MonoSingleton<Toolbox>.Instance.RequirementsManager.CalculateOwnedCount(requirement, true), requirement.Count);
						}
						else
						{
							SystemInformationController.Debug("Production Contains of view not found or not create for index " + i + "/" + _selectedProducible.RequieringResources.Count);
						}
					}
					_view.ContainsOfGrid.repositionNow = true;
				}
				else
				{
					_view.ContainsOfBlockedLabel.text = string.Format(Localization.Get("Text_will_be_avaliable_on_specific_level"), _selectedProducible.MainResourceLevelAvaliable);
				}
			}
			else
			{
				HideContainsOf();
			}
		}

		/// <summary>
		/// The head of ProduciblesQueue is treated as the item in production. Its slot shows icon,
		/// colors, timer, progress and boost cost. When the shelf is full the timer text is
		/// replaced by a message and the bar is pinned full.
		/// </summary>
		private void FillCurrent()
		{
			var currentProducing = _item.ProduciblesQueue.Count > 0 ? _item.ProduciblesQueue.First() : null;
			var hasEmptyReadyCells = _item.HasEmptyReadyCells;

			_view.CurrentEmptyObject.SetActive(currentProducing == null);
			_view.CurrentInProcessObject.SetActive(currentProducing != null);


			if (currentProducing != null)
			{
				// Setting the sprite on every tick uses the cached product, and the cache is
				// replaced only when the head's Id differs.
				bool needToUpdateIcon = _lastFilledCurrentProduct == null || (_lastFilledCurrentProduct != null && _lastFilledCurrentProduct.Id != currentProducing.ProducibleItem.Producible.Id);
				if (needToUpdateIcon)
				{
					_lastFilledCurrentProduct = currentProducing.ProducibleItem.Producible;
				}

				_view.CurrentProducingIcon.SetSprite(_lastFilledCurrentProduct.PrefabForUIName);

				_view.CurrentColorSubstrace.color = hasEmptyReadyCells ? _currentSubstrateProducingColor : _currentSubstrateNoRoomColor;
				_view.CurrentProgressBarColorSprite.color = hasEmptyReadyCells ? _currentProgressBarProducingColor : _currentProgressBarNoRoomColor;

				_view.CurrentBoostButton.Fill(string.Empty, MonoSingleton<Toolbox>.Instance.AdminData.ResourceTypes.CrystallsType.PrefabForUIName);
				var timeToFinish = _item.TimeToFinishProducing;
				_view.CurrentTimer.text = hasEmptyReadyCells  ? TimeUtils.FormatTime(timeToFinish, 2) : Localization.Get("Manufacture_no_room");
				// Progress is the elapsed fraction of the producing time. Example: ProducingTime
				// 60 and 15 remaining give 1 - 15/60 = 0.75. With no room on the shelf it is shown
				// as 1.
				_view.CurrentTimerProgressBar.value = hasEmptyReadyCells ? 1f - (float)timeToFinish / (float)currentProducing.ProducibleItem.Producible.ProducingTime : 1f;
				// The boost price is recomputed from the remaining time on each tick, so it drops
				// as production nears its end.
				_view.CurrentBoostButton.Cost = MonoSingleton<Toolbox>.Instance.AdminData.GameConstant.CalculateBoostCost(timeToFinish);

				
			}

			if(currentProducing != null && hasEmptyReadyCells)
			{
				// Play is guarded by isPlaying because this runs on every timer tick, and
				// restarting the systems each tick would restart the effect.
				if (!_view.CurrentBackgroundSteamParticles.isPlaying)
				{
					_view.CurrentBackgroundSteamParticles.Play();
				}
				if (!_view.CurrentForegroundSteamParticles.isPlaying)
				{
					_view.CurrentForegroundSteamParticles.Play();
				}
			}
			else
			{
				_view.CurrentBackgroundSteamParticles.Stop();
				_view.CurrentForegroundSteamParticles.Stop();
			}
		}

		/// <summary>
		/// Shows the bought queue cells followed by at most one buy cell. The loop stops right
		/// after the first cell that is not bought. Example: maximum 5 and 2 bought show cells 0
		/// and 1 as queue slots and cell 2 as the buy cell, while cells 3 and 4 stay hidden.
		/// </summary>
		private void FillQueue()
		{
			for (int i = 0; i < _queueViewsInstanced.Count; i++)
			{
				_queueViewsInstanced[i].gameObject.SetActive(false);
			}

			bool firstBuyCell = false;
			for (int i = 0; i < _item.ManufactureType.MaxProducingCellsCount && !firstBuyCell; i++)
			{
				ProductionQueueView queueViewInstanced = null;

				if (_queueViewsInstanced.Count <= i)
				{
					GameObject queueCellInst = _view.QueueGrid.gameObject.AddChild(_queueCellItemPrefab);
					// Names count down from the maximum, so with a maximum of 5 the cells are
					// named "05", "04", "03" as i grows.
					queueCellInst.name = (_item.ManufactureType.MaxProducingCellsCount - i).ToString("D2");

					queueViewInstanced = queueCellInst.GetComponent<ProductionQueueView>();
					_queueViewsInstanced.Add(queueViewInstanced);
				}
				else
				{
					queueViewInstanced = _queueViewsInstanced[i];
					queueViewInstanced.gameObject.SetActive(true);
				}

				int index = i;
				var item = index >= 0 && index < _item.ProduciblesQueue.Count ? _item.ProduciblesQueue[index] : null;
				bool isBought = i < _item.ProducingCellsCount;
				// The flag is true when a queue entry exists at this index, and it picks the
				// filled view over the empty one.
				bool isEmpty = (item != null); 

				queueViewInstanced.EmptyView.gameObject.SetActive(isBought && !isEmpty);
				queueViewInstanced.FilledView.gameObject.SetActive(isBought && isEmpty);
				queueViewInstanced.BuyView.gameObject.SetActive(!isBought && !firstBuyCell);
				queueViewInstanced.GlowEffect.gameObject.SetActive(false);

				// Listeners are cleared before new ones are added because pooled cells are
				// refilled on every Update, and old delegates would otherwise build up.
				queueViewInstanced.Button.onClick.Clear();

				if (!isBought)
				{
					firstBuyCell = true;
					// The cost is read once here and captured by the click delegate, so the panel
					// offers the price that was current when the cell was last drawn.
					int cellCost = _item.BuyAdditionalCellCost;
					bool hasCost = cellCost > 0;

					queueViewInstanced.BuyHasCostView.SetActive(hasCost);
					queueViewInstanced.BuyHasNoCostView.SetActive(!hasCost);

					if (hasCost)
					{
						queueViewInstanced.BuyCurrencyIcon.SetSprite(_item.ManufactureType.IncreaseCostOfCell.GetPrefabForUIName());
						queueViewInstanced.BuyCount.text = cellCost.ToString("N0");
					}
					queueViewInstanced.GlowEffect.color = _queueGlowBuyCellColor;
					queueViewInstanced.Button.onClick.Add(new EventDelegate(delegate
					{
						MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
						ShowBuyConfiramtionPanel(true, true, new Requirement(_item.ManufactureType.IncreaseCostOfCell.ResourceType, cellCost));
					}));

					BlockBuyingNewProducingCell(_item.IsBuyingNewProducingCellBlocked);
				}
				else
				{
					// The busy indicator is shown only on cell 0, and only when that cell holds an
					// entry, since it is the one in production.
					queueViewInstanced.FilledBusyIndicatorObject.gameObject.SetActive((i == 0 && isEmpty));
					queueViewInstanced.GlowEffect.color = _queueGlowAvailableCellColor;

					if (item != null)
					{
						queueViewInstanced.FilledIcon.SetSprite(item.ProducibleItem.Producible.PrefabForUIName);
						// Dims or enables the cell according to the entry's IsBlocked flag;
						// BlockQueueCell also refills the ingredient panel on each call.
						BlockProducingCell(i, item.IsBlocked);
					}
				}
			}
			
			_view.QueueGrid.repositionNow = true;
		}

		/// <summary>
		/// Draws the shelf: one view per bought ready cell, plus a buy cell in front while the
		/// shelf is below its maximum. Completed products fill the last views, and the views
		/// between the buy cell and the products stay empty.
		/// </summary>
		private void FillReady()
		{
			for (int i = 0; i < _readyViewsInstanced.Count; i++)
			{
				_readyViewsInstanced[i].gameObject.SetActive(false);
			}

			bool hasFreeSlots = _item.ReadyCellsCount < _item.ManufactureType.MaxReadyCellsCount;

			var cells = _item.ReadyCellsCount + (hasFreeSlots ? 1 : 0);
			for (int i = 0; i < cells; i++)
			{
				ProductionReadyView readyViewInstanced = null;
				if (_readyViewsInstanced.Count <= i)
				{
					GameObject readyCellInst = _view.ReadyGrid.gameObject.AddChild(_readyCellItemPrefab);
					readyCellInst.name = i.ToString("D2");

					readyViewInstanced = readyCellInst.GetComponent<ProductionReadyView>();
					_readyViewsInstanced.Add(readyViewInstanced);
				}
				else
				{
					readyViewInstanced = _readyViewsInstanced[i];
					readyViewInstanced.gameObject.SetActive(true);
				}

				// Counts the leading views that hold no completed product. Example: 3 bought,
				// maximum 5, 2 completed gives 3 - 2 + 1 = 2, so i = 0 is the buy cell, i = 1 is
				// empty, and i = 2 and 3 show products 0 and 1.
				int notBoughtItemsCount = _item.ReadyCellsCount - _item.CompletedProducibles.Count + (hasFreeSlots ? 1 : 0);
				int productIndex = i - notBoughtItemsCount;
				// A negative productIndex marks a cell with no product; it is still passed to
				// BlockReadyCell, which maps it back to view index i.
				var item = productIndex >= 0 ? _item.CompletedProducibles[productIndex] : null;
				bool isFree = i == 0 && hasFreeSlots;

				readyViewInstanced.AvailableView.gameObject.SetActive(!isFree);
				readyViewInstanced.BuyView.gameObject.SetActive(isFree);
				readyViewInstanced.Button.onClick.Clear();

				// The buy cell exists only at index 0 and only while the shelf can still grow.
				if (i == 0 && hasFreeSlots)
				{
					int cellCost = _item.BuyAdditionalReadyCellCost;
					bool hasCost = cellCost > 0;

					readyViewInstanced.HasCostObject.gameObject.SetActive(hasCost);
					readyViewInstanced.HasNoCostObject.gameObject.SetActive(!hasCost);

					if (hasCost)
					{
						readyViewInstanced.BuyCurrencyIcon.SetSprite(_item.ManufactureType.IncreaseCostOfReadyCell.GetPrefabForUIName());
						readyViewInstanced.BuyCount.text = cellCost.ToString("N0");
					}
					
					readyViewInstanced.Button.onClick.Add(new EventDelegate(delegate
					{
						MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
						ShowBuyConfiramtionPanel(true, false, new Requirement(_item.ManufactureType.IncreaseCostOfReadyCell.ResourceType, cellCost));
					}));

					BlockBuyingNewReadyCell(_item.IsBuyingNewReadyCellBlocked);
				}
				else if (item != null)
				{
					readyViewInstanced.AvaialbleIcon.SetSprite(item.ProducibleItem.Producible.PrefabForUIName);
					BlockReadyCell(productIndex, item.IsBlocked);

					// productIndex is copied per iteration, so each button collects its own
					// product.
					readyViewInstanced.Button.onClick.Add(new EventDelegate(delegate
					{
						MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
						// During a tutorial stage, collecting reports the goal as done and closes
						// the dialog.
						_item.CollectProduced(productIndex);

						if (MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow)
						{
							GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
							Close();
						}
					}));
				}
				else
				{
					readyViewInstanced.AvaialbleIcon.spriteName = null;
					BlockReadyCell(productIndex, false);
				}
			}

			_view.ReadyGrid.repositionNow = true;
		}

		/// <summary>
		/// Opens or closes the purchase subpanel. When opening, it puts an empty sample of the cell
		/// being bought inside it and wires confirm and close to this purchase. A cost is needed
		/// only when the panel is made visible, because it is read only on that path.
		/// </summary>
		private void ShowBuyConfiramtionPanel(bool isVisible, bool isQueueCellBuying = true, Requirement cost = null)
		{
			_view.BuyCellSubpanelObject.SetActive(isVisible);

			if (isVisible)
			{
				// The earlier sample is destroyed first, so reopening does not stack previews.
				if(_buyCellPanelCellExampleInstanced != null)
				{
					NGUITools.Destroy(_buyCellPanelCellExampleInstanced);
				}

				GameObject cellPrefabToLoad = isQueueCellBuying ? _queueCellItemPrefab : _readyCellItemPrefab;
				_buyCellPanelCellExampleInstanced = _view.BuyCellSubpanelCellPivot.gameObject.AddChild(cellPrefabToLoad);

				UIWidget[] cellWidgets = _buyCellPanelCellExampleInstanced.GetComponentsInChildren<UIWidget>();
				for(int i = 0; i < cellWidgets.Length; i++)
				{
					// Shifts each sample widget's depth by the pivot's depth, so the preview draws
					// at the subpanel's level and not at the prefab's own depths.
					cellWidgets[i].depth += _view.BuyCellSubpanelCellPivot.depth;
				}

				if (isQueueCellBuying)
				{
					ProductionQueueView queueView = _buyCellPanelCellExampleInstanced.GetComponent<ProductionQueueView>();
					queueView.EmptyView.gameObject.SetActive(true);
					queueView.FilledView.gameObject.SetActive(false);
					queueView.BuyView.gameObject.SetActive(false);
					queueView.GlowEffect.gameObject.SetActive(true);
				}
				else
				{
					ProductionReadyView readyView = _buyCellPanelCellExampleInstanced.GetComponent<ProductionReadyView>();
					readyView.AvailableView.gameObject.SetActive(true);
					readyView.BuyView.gameObject.SetActive(false);
					readyView.AvaialbleIcon.spriteName = null;
				}

				_view.BuyCellSubpanelTitle.SetKey(isQueueCellBuying ? "Manufacture_queue" : "Manufacture_shelf");
				_view.BuyCellSubpanelDescription.SetKey("Manufacture_another_place");
				_view.BuyCellSubpanelConfirmButton.Fill(string.Empty, cost.GetPrefabForUIName());
				_view.BuyCellSubpanelConfirmButton.Cost = cost.Count;
				// Listeners are cleared before adding, because each opening captures a new cost
				// and cell type.
				_view.BuyCellSubpanelConfirmButton.onClick.Clear();
				_view.BuyCellSubpanelConfirmButton.onClick.Add(new EventDelegate(delegate
				{
					MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
					if(isQueueCellBuying)
					{
						// Confirm runs the purchase for the chosen cell type and then closes the
						// panel; the redraw of the grids is left to the item's OnUpdate event.
						_item.BuyAdditionalProducingCell();
					}
					else
					{
						_item.BuyingAdditionalReadyCell();
					}
					ShowBuyConfiramtionPanel(false, false);
				}));
				
				_view.BuyCellSubpannelCloseButton.onClick.Clear();
				_view.BuyCellSubpannelCloseButton.onClick.Add(new EventDelegate(delegate
				{
					MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
					ShowBuyConfiramtionPanel(false, false);
				}));

			}
		}

		/// <summary>
		/// Redraws the queue and shelf and restarts the once-per-tick refresh of the current slot;
		/// it is also the handler for the item's OnUpdate.
		/// </summary>
		public override void Update()
		{
			base.Update();

			FillQueue();
			FillReady();
			UpdateTimer();
		}

		/// <summary>
		/// Redraws the current slot and schedules itself again through the timer dispatcher with an
		/// interval argument of 1. It removes the previous listener first so only one is pending,
		/// and stops once the queue is empty.
		/// </summary>
		private void UpdateTimer()
		{
			FillCurrent();

			if (_updateTimer != null)
			{
				MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_updateTimer);
			}

			if (_item.ProduciblesQueue.Count > 0)
			{
				_updateTimer = MonoSingleton<TimerDispatcher>.Instance.AddListner(1, UpdateTimer);
			}
		}

		/// <summary>
		/// Handles a recipe dropped onto the dialog. During a tutorial, drops are ignored unless
		/// the current stage is the start-produce stage. Otherwise it starts production, offers the
		/// next purchase that would make room, or only pulses the queue.
		/// </summary>
		private void ProducibleDropped(Assets.Arch.Events.Event e)
		{
			var eProduceDrop = e as ManufactureProducingDroppedIntoEvent;
			TutorialStageName carentTutStage = MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData.TutorialStageData.Id;
			bool skip_tut = MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow && carentTutStage != TutorialStageName.Tutorial_ManufactureStartProduce;
			if (!skip_tut)
			{
				MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Put_the_product_in_cell");
				_view.RecipesGrid.repositionNow = true;

				// Priority order: an empty queue cell starts production; otherwise a queue cell
				// below the maximum is offered; otherwise a shelf cell is offered if the shelf is
				// full but can still grow; otherwise the queue only glows.
				if (_item.HasEmptyProducingCells)
				{
					_item.StartProducing(eProduceDrop.Producible);
				}
				else if (_item.ProducingCellsCount < _item.ManufactureType.MaxProducingCellsCount)
				{
					MakeQueueGlowEffect();
					ShowBuyConfiramtionPanel(true, true, new Requirement(_item.ManufactureType.IncreaseCostOfCell.ResourceType, _item.BuyAdditionalCellCost));
				}
				else if (!_item.HasEmptyReadyCells && _item.ReadyCellsCount < _item.ManufactureType.MaxReadyCellsCount)
				{
					MakeQueueGlowEffect();
					ShowBuyConfiramtionPanel(true, false, new Requirement(_item.ManufactureType.IncreaseCostOfReadyCell.ResourceType, _item.BuyAdditionalReadyCellCost));
				}
				else
				{
					MakeQueueGlowEffect();
				}
			}
		}

		/// <summary>
		/// Pulses every pooled queue view together: glow alpha and box tints rise over the first
		/// half of _queueGlowTime and fall back over the second half. All tweens are inserted at
		/// times 0 and 0.5, so the whole sequence lasts 1.
		/// </summary>
		private void MakeQueueGlowEffect()
		{
			if (_queueGlowEffectSequence != null)
			{
				// Kill(false) stops the previous pulse where it is without jumping to its end
				// values; the new sequence then animates from those current values.
				_queueGlowEffectSequence.Kill(false);
			}
			_queueGlowEffectSequence = DOTween.Sequence();

			for (int i = 0; i < _queueViewsInstanced.Count; i++)
			{
				ProductionQueueView currentQueueView = _queueViewsInstanced[i];
				currentQueueView.GlowEffect.alpha = 0f;
				currentQueueView.GlowEffect.gameObject.SetActive(true);

				_queueGlowEffectSequence
					.Insert(0f, DOTween.To(() => currentQueueView.GlowEffect.alpha, x => currentQueueView.GlowEffect.alpha = x, 1f, _queueGlowTime / 2))
					.Insert(_queueGlowTime / 2, DOTween.To(() => currentQueueView.GlowEffect.alpha, x => currentQueueView.GlowEffect.alpha = x, 0f, _queueGlowTime / 2));
				_queueGlowEffectSequence
					.Insert(0f, DOTween.To(() => currentQueueView.EmptyBoxSprite.color, x => currentQueueView.EmptyBoxSprite.color = x, _queueGlowAvailalbleBoxColor, _queueGlowTime / 2))
					.Insert(_queueGlowTime / 2, DOTween.To(() => currentQueueView.EmptyBoxSprite.color, x => currentQueueView.EmptyBoxSprite.color = x, Color.white, _queueGlowTime / 2));
				_queueGlowEffectSequence
					.Insert(0f, DOTween.To(() => currentQueueView.FilledBoxSprite.color, x => currentQueueView.FilledBoxSprite.color = x, _queueGlowAvailalbleBoxColor, _queueGlowTime / 2))
					.Insert(_queueGlowTime / 2, DOTween.To(() => currentQueueView.FilledBoxSprite.color, x => currentQueueView.FilledBoxSprite.color = x, Color.white, _queueGlowTime / 2));
				_queueGlowEffectSequence
					.Insert(0f, DOTween.To(() => currentQueueView.BuyView.color, x => currentQueueView.BuyView.color = x, _queueGlowAvailalbleBoxColor, _queueGlowTime / 2))
					.Insert(_queueGlowTime / 2, DOTween.To(() => currentQueueView.BuyView.color, x => currentQueueView.BuyView.color = x, Color.white, _queueGlowTime / 2));
			}
		}
		
		/// <summary>
		/// Sends each producing resource of the finished product to the player with a drop
		/// animation. It ends at the matching shelf view, or at the current-product icon when the
		/// cell index is outside the pooled view count.
		/// </summary>
		private void DropBoostedReward(ProducibleType boostedProducible, int cellIndexToCollect)
		{
			for (int i = 0; i < boostedProducible.ProducingResources.Count; i++)
			{
				bool buyCellPlaceExists = _item.ReadyCellsCount < _item.ManufactureType.MaxReadyCellsCount;
				// The index uses the same mapping as FillReady. Example: 3 bought, room for a buy
				// cell and 2 completed give 3 + 1 - 2 + 0 = view 2 for product 0.
				Vector3 dropItemFinalPos = cellIndexToCollect < 0 || cellIndexToCollect >= _readyViewsInstanced.Count ?
					_view.CurrentProducingIcon.transform.position :
					_readyViewsInstanced[_item.ReadyCellsCount + (buyCellPlaceExists ? 1 : 0) - _item.CompletedProducibles.Count + cellIndexToCollect].transform.position;

				MonoSingleton<Toolbox>.Instance.RequirementsManager.DropAndCollect(boostedProducible.ProducingResources[i], dropItemFinalPos);
			}
		}

		/// <summary>
		/// Mirrors LinkEvents. The boost listener is an anonymous delegate, so it is removed by
		/// clearing the button's whole click list.
		/// </summary>
		public override void UnLinkEvents()
		{
			base.UnLinkEvents();

			GlobalEventDispatcher.Instance.RemoveEventListener<ManufactureProducingDroppedIntoEvent>(ProducibleDropped);

			_view.RecipesScrollBar.onDragStarted -= HideContainsOf;
			_view.RecipesCenterOnChild.onCenter -= ScrollCentersOnProducible;
			_view.CurrentBoostButton.onClick.Clear();

			_item.OnUpdate -= Update;
			_item.OnCollectProducedItem -= DropBoostedReward;
			_item.OnTutorialUpdate -= FillTutorial;
			_item.BlockBoostButton -= BlockBoostButton;
			_item.BlockProducingCell -= BlockProducingCell;
			_item.BlockCompletedCell -= BlockReadyCell;
			_item.BlockBuyingNewProducingCell -= BlockBuyingNewProducingCell;
			_item.BlockBuyingNewReadyCell -= BlockBuyingNewReadyCell;
		}

		/// <summary>
		/// Tears down what Fill and the timers made: particles, scenery, the purchase preview,
		/// recipe children, tweens, the current-product cache, the pending timer and tutorial
		/// hands. Recipe children must be destroyed because FillRecipes always adds new ones.
		/// </summary>
		protected override void ClearDialog()
		{
			base.ClearDialog();

			_view.CurrentBackgroundSteamParticles.Stop();
			_view.CurrentBackgroundSteamParticles.Clear();
			_view.CurrentForegroundSteamParticles.Stop();
			_view.CurrentForegroundSteamParticles.Clear();

			NGUITools.Destroy(_entourageInstanced);
			NGUITools.Destroy(_deskInstanced);
			NGUITools.Destroy(_buyCellPanelCellExampleInstanced);

			List<GameObject> childObjects = _view.RecipesGrid.gameObject.GetChildren();
			// Destroys children from the front of a snapshot list until it is empty.
			while (childObjects.Count > 0)
			{
				NGUITools.Destroy(childObjects[0]);
				childObjects.RemoveAt(0);
			}

			if (_recipesGlowEffectTweener != null)
			{
				_recipesGlowEffectTweener.Kill();
			}

			if(_queueGlowEffectSequence != null)
			{
				_queueGlowEffectSequence.Kill();
			}

			_lastFilledCurrentProduct = null;

			if (_updateTimer != null)
			{
				MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_updateTimer);
			}

			ClearTutorial();
		}

		/// <summary>
		/// Rebuilds the tutorial hints from scratch: old hands are removed and recipe scrolling is
		/// locked. Then a hand is placed for the start-produce, boost or collect stage.
		/// </summary>
		private void FillTutorial()
		{
			if (MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow)
			{
				ClearTutorial();
				TutorialBlockRicipes(true);
				TutorialStageName currentStage = MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData.TutorialStageData.Id;

				if (currentStage == TutorialStageName.Tutorial_ManufactureStartProduce)
				{
					_movingHandle = new MovingHandleDynamic("HandleHand", this);
					_movingHandle.Instantiate();
					_movingHandle.SetPosition(_view.RecipesScrollBar.transform.position);
					// The target is converted into the local space of the hand's parent, which is
					// the space the sequence point is given in.
					Vector3 finalPos = _movingHandle.GameObject.transform.parent.InverseTransformPoint(_view.QueueGrid.transform.position);
					_movingHandle.SetSequence(new List<HandleMovingData>() {
						new HandleMovingData(){Point = finalPos, Time = 1f}
					});
				}
				else if (currentStage == TutorialStageName.Tutorial_ManufactureBoostProduce)
				{
					_touchHandle = new TouchingHandleStatic(.2f, TouchingHandleStatic.HandOrientation.LeftBottom, 1f);
					_touchHandle.Instantiate();
					// Parenting the hand to the boost button keeps it on the button.
					_touchHandle.GameObject.transform.parent = _view.CurrentBoostButton.transform;
					_touchHandle.SetPosition(_view.CurrentBoostButton.transform.position);
				}
				else if (currentStage == TutorialStageName.Tutorial_ManufactureCollect)
				{
					// The collect hand sits on the last shelf view, where completed products are
					// placed; with no views it falls back to the shelf grid.
					Transform parent = _readyViewsInstanced != null && _readyViewsInstanced.Count > 0 ? _readyViewsInstanced.Last().transform : _view.ReadyGrid.transform;
					_touchHandle = new TouchingHandleStatic(.2f, TouchingHandleStatic.HandOrientation.LeftTop, 3f);
					_touchHandle.Instantiate();
					_touchHandle.GameObject.transform.parent = parent;
					_touchHandle.SetPosition(parent.position);
				}
			}
		}

		private void TutorialBlockRicipes(bool willBeBlocked)
		{
			_view.RecipesScrollBar.enabled = !willBeBlocked;
		}

		/// <summary>
		/// Removes any tutorial hands and unlocks recipe scrolling. It runs on every FillTutorial
		/// and on ClearDialog, so hands never accumulate.
		/// </summary>
		private void ClearTutorial()
		{
			if (_touchHandle != null)
			{
				_touchHandle.Destroy();
				_touchHandle = null;
			}

			if (_movingHandle != null)
			{
				_movingHandle.Destroy();
				_movingHandle = null;
			}

			TutorialBlockRicipes(false);
		}

		#region Blocks

		/// <summary>
		/// Block handlers set blocked cells to half alpha with their button disabled, and unblocked
		/// cells to full alpha with their button enabled.
		/// </summary>
		private void BlockBoostButton(bool willBeBlocked)
		{
			_view.CurrentBoostButton.EnableButton(!willBeBlocked);
		}

		/// <summary>
		/// The buy cell is enabled only when buying is not blocked and no tutorial stage is
		/// running. The call always goes to the last pooled queue view.
		/// </summary>
		private void BlockBuyingNewProducingCell(bool willBeBlocked)
		{
			bool hideNeeded = !willBeBlocked && !MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow;
			BlockQueueCell(_queueViewsInstanced.Last(), !hideNeeded);
		}

		private void BlockBuyingNewReadyCell(bool willBeBlocked)
		{
			bool hideNeeded = !willBeBlocked && !MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow;
			if (_readyViewsInstanced.Count > 0)
			{
				ProductionReadyView firstReadyCell = _readyViewsInstanced[0];

				// Only acts while view 0 is showing its buy view, so a full shelf's first product
				// cell is left alone.
				if (firstReadyCell.BuyView.gameObject.activeSelf)
				{
					firstReadyCell.AvailableView.alpha = hideNeeded ? 1f : 0.5f;
					firstReadyCell.BuyView.alpha = hideNeeded ? 1f : 0.5f;
					firstReadyCell.Button.EnableButton(hideNeeded);
				}      
			}
		}

		private void BlockProducingCell(int cellIndex, bool willBeBlocked)
		{
			// A negative index is accepted and ignored without a message.
			if (cellIndex >= 0)
			{
				if (_queueViewsInstanced.Count > cellIndex)
				{
					BlockQueueCell(_queueViewsInstanced[cellIndex], willBeBlocked);
				}
				else
				{
					SystemInformationController.Debug("Trying to block production cell with index " + cellIndex + " but there are only " + _queueViewsInstanced.Count + " cells. Also -1 is normal, means first product");
				}
			}
		}

		/// <summary>
		/// Turns a product index into a shelf view index with the same mapping as FillReady: bought
		/// cells, plus one buy cell if there is room, minus completed products, plus the product
		/// index.
		/// </summary>
		private void BlockReadyCell(int productIndexInQueue, bool willBeBlocked)
		{
			int index = _item.ReadyCellsCount;
			index += _item.ReadyCellsCount < _item.ManufactureType.MaxReadyCellsCount ? 1 : 0;
			index -= _item.CompletedProducibles.Count;
			index += productIndexInQueue;
			// With a full shelf, index 0 falls below minIndex and the view is not changed;
			// out-of-range indices only log a message.
			int minIndex = _item.ReadyCellsCount < _item.ManufactureType.MaxReadyCellsCount ? 0 : 1;
			if (index >= minIndex && _readyViewsInstanced.Count > index)
			{
				float colorAlpha = willBeBlocked ? 0.5f : 1f;
				_readyViewsInstanced[index].AvailableView.alpha = colorAlpha;
				_readyViewsInstanced[index].BuyView.alpha = colorAlpha;
				_readyViewsInstanced[index].Button.EnableButton(!willBeBlocked);
			}
			else
			{
				SystemInformationController.Debug("Trying to block ready cell with index " + index + " but there are only " + _readyViewsInstanced.Count + " cells");
			}
		}

		private void BlockQueueCell(ProductionQueueView cell, bool willBeBlocked)
		{
			if(cell != null)
			{
				float colorAlpha = willBeBlocked ? 0.5f : 1f;
				cell.EmptyView.alpha = colorAlpha;
				cell.FilledView.alpha = colorAlpha;
				cell.BuyView.alpha = colorAlpha;
				cell.Button.EnableButton(!willBeBlocked);
			}
			// Refreshes the ingredient panel after each cell change. FillQueue calls this for
			// every filled or buy cell, so the panel is redrawn several times per Update.
			FillContainsOf();
		}

		#endregion
	}
}
