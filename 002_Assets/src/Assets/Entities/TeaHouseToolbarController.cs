/*
 * Drives the tea house's main toolbar: a grid of tea types that can be dragged in, a row of
 * producing cells that mirrors the item's tea queue, and a boost panel that refreshes once per
 * second. Instantiate runs Fill, which finds the view, then builds the grid and the cells, then
 * links events and starts the refresh loop. The grid and cell builders do nothing while _view is
 * null, so Fill must come first. Events raised by the item (queue changed, cell bought, production
 * boosted, block flags) refill the cells or repaint the panels. UnLinkEvents detaches those
 * handlers and tells the parent controller that the toolbar closed, and ClearToolbar tears down
 * the cells, grid children, tutorial hands and timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets.Entities;
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Arch.Events;
using Assets.Common;
using Assets.NGUIUtils;

namespace Assets.Entities
{
	public class TeaHouseToolbarController : ToolbarController
	{
        /// <summary>
        /// The boost panel shows only while the current tea's TimeToFinish is strictly greater than
        /// this value.
        /// </summary>
        private const int _maySpeedUpTimeLimit = 2;

        /// <summary>
        /// Assigned in Fill from the toolbar's own GameObject, and null until then.
        /// </summary>
        private ManufactureToolbarView _view;
        /// <summary>
        /// Handle of the one-second repeat registered by Update. It is removed before each re-add,
        /// so at most one is registered.
        /// </summary>
        private TimerListener _timerListener;

        /// <summary>
        /// The first cell past the owned cell count, shown as the slot for buying another cell. It
        /// is captured by that cell's click delegates.
        /// </summary>
        private ManufactureProducingCellView _buyingCell;
        /// <summary>
        /// Tutorial hands, rebuilt by FillTutorialHandle and destroyed by DestroyTutorialHandles.
        /// </summary>
        private MovingHandleDynamic _startProducingHandle;
        private TouchingHandleStatic _boostHandle;

        /// <summary>
        /// Cloned once per available tea into the grid.
        /// </summary>
        private GameObject _teaProduciblePrefab;

        /// <summary>
        /// Private, so instances come only through CreateToolbar.
        /// </summary>
        private TeaHouseToolbarController(TeaHouseItem item, Controller parent)
            : base(item, parent, false)
        {
            Prefab = Resources.Load<GameObject>("TeaHouseToolbar");
            _teaProduciblePrefab = Resources.Load<GameObject>("TeaHouseProductionGridItem");
            
            _openInterfaceSoundName = string.Empty;
        }

        /// <summary>
        /// If a toolbar of this type is already open, the same instance is rebound to the new item,
        /// parent and flag instead of a second one being built. Otherwise a fresh controller is
        /// constructed.
        /// </summary>
        public static TeaHouseToolbarController CreateToolbar(TeaHouseItem item, Controller parent, bool canBeOpenedAboveDialog = false)
        {
            TeaHouseToolbarController toolbarController = null;

            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(TeaHouseToolbarController)))
            {
                toolbarController = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(TeaHouseToolbarController)) as TeaHouseToolbarController;
                toolbarController.CanBeOpenedAboveDialog = canBeOpenedAboveDialog;
                toolbarController.Item = item;
                toolbarController.Parent = parent;
            }
            else
            {
                toolbarController = new TeaHouseToolbarController(item, parent);
            }

            return toolbarController;
        }

		public override bool Instantiate()
		{
			// All filling and linking below runs only when the base instantiation reports success.
			bool result = base.Instantiate();
            if (result == true)
            {
                Fill();
                FillProducibleGrid();
                FillProducibleCells();

                LinkEvents();
                // Update paints the boost panel and also starts the one-second refresh timer.
                Update();

                TeaHouseItem teaHouseItem = (TeaHouseItem)Item;
                // A block set on the item before the toolbar opened raised no event here, and the
                // cell fill enables the buy button outside the tutorial. The stored flag is
                // therefore applied again after filling.
                if (teaHouseItem.IsBuyingNewCellBlocked)
                {
                    BlockBuyingNewCell(teaHouseItem.IsBuyingNewCellBlocked);
                }
            }

            return result;
		}
		
		/// <summary>
		/// The boost button uses two taps: the first arms confirmation, and the second checks
		/// storage and boosts. In the tutorial a single tap does both. The item's events are routed
		/// to the refill, collect and block handlers below.
		/// </summary>
		public override void LinkEvents()
		{
			base.LinkEvents();
			TeaHouseItem teaHouseItem = (TeaHouseItem)Item;

            if (_view != null)
            {
                _view.BoostButton.onClick.Add(new EventDelegate(delegate() {

                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");

                    bool isTutorial = Toolbox.Instance.TutorialManager.IsTutorialStageNow;

                    if (_view.BoostButton.IsConfirmationActive || isTutorial)
                    {
                        _view.BoostButton.IsConfirmationActive = false;

                        // Only a successful storage check leads to the boost. The tutorial goal
                        // and the toolbar close below happen whatever the result.
                        bool isTransactionSuccessfull = Toolbox.Instance.RequirementsManager.CheckIsRequirementFitsInStorage
                            (teaHouseItem.CurrentProducingTea.TeaProducingItem.TeaType.ProducingTea.ProducingResources, isTutorial);

                        if (isTransactionSuccessfull)
                        {
                            // The per-second refresh stops here and starts again only when Update
                            // is called once more.
                            TimerDispatcher.Instance.RemoveListener(_timerListener);
                            teaHouseItem.BoostProduction(null);
                        }

                        if (isTutorial)
                        {
                            GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
                            Toolbox.Instance.UserInterfacesManager.CloseToolbar(false);
                        }
                    }
                    else
                    {
                        _view.BoostButton.IsConfirmationActive = true;
                    }

                }));
            }

			// Buying a cell and changing the queue both lead to the same refill-and-repaint.
			teaHouseItem.NewCellBought += UpdateProducingQueue;
            teaHouseItem.ProducingQueueChanged += UpdateProducingQueue;
			teaHouseItem.ProducingBoosted += CollectProduced;

			teaHouseItem.FillTutorialHandleInMainToolbar += FillTutorialHandle;
            teaHouseItem.BlockBuyingNewCell += BlockBuyingNewCell;
            teaHouseItem.BlockBoostButton += BlockBoostButton;
            teaHouseItem.BlockProducingCell += BlockProducingCell;

			// All listeners of this event type are removed before adding, so repeated LinkEvents
			// calls don't stack the drop handler. This also drops any other listener of that type.
			GlobalEventDispatcher.Instance.RemoveEventListeners<TeaHouseDroppedIntoEvent>();
			GlobalEventDispatcher.Instance.AddEventListener<TeaHouseDroppedIntoEvent>(teaHouseItem.AddNewProducibleToQueue);
		}
		
		/// <summary>
		/// Mirrors LinkEvents handler for handler. It also clears the parent's open flag, which
		/// Fill set, and asks the parent to refresh its produced items.
		/// </summary>
		public override void UnLinkEvents()
		{
			base.UnLinkEvents();
			
			TeaHouseItem teaHouseItem = (TeaHouseItem)Item;
            
            if (_view != null)
            {
                // Clear removes every click delegate on the button, not only the boost delegate
                // added in LinkEvents.
                _view.BoostButton.onClick.Clear();
            }
            
            teaHouseItem.NewCellBought -= UpdateProducingQueue;
            teaHouseItem.ProducingQueueChanged -= UpdateProducingQueue;
			teaHouseItem.ProducingBoosted -= CollectProduced;

			teaHouseItem.FillTutorialHandleInMainToolbar -= FillTutorialHandle;
            teaHouseItem.BlockBuyingNewCell -= BlockBuyingNewCell;
            teaHouseItem.BlockBoostButton -= BlockBoostButton;
            teaHouseItem.BlockProducingCell -= BlockProducingCell;

			GlobalEventDispatcher.Instance.RemoveEventListeners<TeaHouseDroppedIntoEvent>();

			TeaHouseController teaHouseController = Parent as TeaHouseController;
            teaHouseController.IsMainToolbarOpened = false;
            teaHouseController.UpdateProducedNVTs();
		}

        /// <summary>
        /// Hides every cell, drops its buy delegates and resets its tint. It then destroys the grid
        /// entries, removes the drop listener and the timer, and only after that hands over to the
        /// base cleanup.
        /// </summary>
        protected override void ClearToolbar()
        {
            for (int i = 0; i < _view.ProducingCells.Count; i++)
            {
                ManufactureProducingCellView producingCell = _view.ProducingCells[i];
                producingCell.gameObject.SetActive(false);
                producingCell.BuyingState.onClick.Clear();
                producingCell.AcceptBuyingState.onClick.Clear();
                
                BlockProducingCell(i, false);
            }

            // GetComponentsInChildren also returns the grid's own transform and deeper
            // descendants. The parent check below limits destruction to direct children, meaning
            // the cells added by FillProducibleGrid.
            Transform[] transforms = _view.Producibles.GetComponentsInChildren<Transform>();

            DestroyTutorialHandles();

            for (int i = 0; i < transforms.Length; i++)
            {
                if (transforms[i].parent == _view.Producibles.transform)
                {
                    NGUITools.Destroy(transforms[i].gameObject);
                }
            }

            GlobalEventDispatcher.Instance.RemoveEventListeners<TeaHouseDroppedIntoEvent>();
            TimerDispatcher.Instance.RemoveListener(_timerListener);

            base.ClearToolbar();
        }

        /// <summary>
        /// Works only when the parent has a GameObject, and otherwise leaves _view null so the
        /// later fill steps are skipped. It throws if the toolbar prefab lacks the view component.
        /// </summary>
        private void Fill()
        {
            if (Parent.GameObject != null)
            {
                TeaHouseItem teaHouseItem = (TeaHouseItem)Item;

                _view = GameObject.GetComponent<ManufactureToolbarView>();
                
                if (_view == null)
                {
                    throw new Exception("ManufactureToolbarView missing on prefab");
                }

                UILocalize productionName = _view.ProductionName.gameObject.GetComponent<UILocalize>();
                productionName.SetKey(teaHouseItem.TeaHouseType.Name);

                SetPositionUsingPivotScripts(null);
                
                _view.NoRecipesLabel.SetKey("tips_teahouse_no_recipes");

                // A reopened toolbar starts with the boost confirmation disarmed, so the first tap
                // only arms it again.
                _view.BoostButton.IsConfirmationActive = false;
                
                (Parent as TeaHouseController).IsMainToolbarOpened = true;
            }
        }
        
        /// <summary>
        /// Walks every cell view by index. Cells below ProducingCellsCount are owned and show an
        /// icon when the queue has an order at that index. The first cell at or past the count
        /// becomes the buy slot, and the rest are hidden. With 5 cells, a count of 2 and 1 order,
        /// cell 0 shows its tea, cell 1 is empty, cell 2 is the buy slot, and cells 3 and 4 are
        /// hidden.
        /// </summary>
        private void FillProducibleCells()
        {
            TeaHouseItem teaHouseItem = (TeaHouseItem)Item;
            
            if (_view != null)
            {
                // The queue is copied into a list so orders can be taken by index.
                List<TeaHouseItem.ManufacturingTea> teaOrders = new List<TeaHouseItem.ManufacturingTea>();
                teaOrders.AddRange(teaHouseItem.TeasQueue);

                int i = 0;
                bool isBuyCellAlreadyFilled = false;
                foreach (ManufactureProducingCellView producingCell in _view.ProducingCells)
                {
                    producingCell.gameObject.SetActive(true);
                    producingCell.BuyingState.onClick.Clear();

                    // Runs once per cell, but each call first destroys the existing hands, so only
                    // the last call's hands remain.
                    FillTutorialHandle();
                    
                    int producingCellsCount = teaHouseItem.ProducingCellsCount;
                    bool isTutorial = Toolbox.Instance.TutorialManager.IsTutorialStageNow;

                    if (i < producingCellsCount)
                    {
                        producingCell.BuyingState.gameObject.SetActive(false);
                        if (i < teaOrders.Count)
                        {
                            TeaHouseItem.ManufacturingTea manufacturingTea = teaOrders[i];
                            producingCell.ProducingProduct.gameObject.SetActive(true);
                            producingCell.ProducingProduct.SetSprite(teaOrders[i].TeaProducingItem.TeaType.PrefabForUIName);

                            // The order's own blocked flag sets the cell tint.
                            BlockProducingCell(i, manufacturingTea.IsBlocked);
                        }
                        else
                        {
                            producingCell.ProducingProduct.gameObject.SetActive(false);
                        }
                    }
                    else if (!isBuyCellAlreadyFilled) {
                        producingCell.BuyingState.gameObject.SetActive(true);
                        // The cost text is written only once the free cell has been used. Before
                        // that, the free widget shows instead of the buy widget.
                        if (teaHouseItem.AlreadyGetFreeCell)
                        {
                            producingCell.BuyThisCellCost.text = teaHouseItem.BuyAdditionalCellCost.ToString();
                        }

                        producingCell.BuyWidget.gameObject.SetActive(teaHouseItem.AlreadyGetFreeCell);
                        producingCell.GetForFreeWidget.gameObject.SetActive(!teaHouseItem.AlreadyGetFreeCell);
                        
                        isBuyCellAlreadyFilled = true;
                        _buyingCell = producingCell;
                        // Delegates are cleared before new ones are added, so refilling never
                        // stacks handlers on the same cell.
                        _buyingCell.AcceptBuyingState.onClick.Clear();
                        _buyingCell.BuyingState.onClick.Clear();

                        // In the tutorial the buy button is disabled and no click handlers are
                        // attached.
                        _buyingCell.BuyingState.EnableButton(!isTutorial, true);

                        if (!isTutorial)
                        {
                            _buyingCell.AcceptBuyingState.onClick.Add(new EventDelegate(delegate()
                            {
                                _buyingCell.AcceptBuyingState.gameObject.SetActive(false);
                                _buyingCell.BuyingState.gameObject.SetActive(true);

                                BuyNewCell();
                            }));

                            // While the free cell is unused, one tap buys. After that, a tap swaps
                            // to the accept state, and tapping accept buys and swaps back.
                            _buyingCell.BuyingState.onClick.Add(new EventDelegate(delegate()
                            {
                                if (teaHouseItem.AlreadyGetFreeCell)
                                {
                                    _buyingCell.AcceptBuyingState.gameObject.SetActive(true);
                                    _buyingCell.BuyingState.gameObject.SetActive(false);

                                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                                }
                                else
                                {
                                    BuyNewCell();
                                }
                            }));
                        }
                    }
                    else {
                        producingCell.gameObject.SetActive(false);
                    }
                    
                    i++;
                }
            }    
        }

        /// <summary>
        /// Asks the item to buy a cell and plays the click sound. The cells are refilled by
        /// UpdateProducingQueue when the item raises NewCellBought, not here.
        /// </summary>
        private void BuyNewCell()
        {
            TeaHouseItem teaHouseItem = (TeaHouseItem)Item;
            teaHouseItem.BuyAddtionalCell();
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
        }

        /// <summary>
        /// Adds a grid cell for each tea id of the house type whose admin row is available. Teas
        /// with a recipe become draggable and show the available tooltip. Teas without one are
        /// drawn at half alpha, with dragging disabled and the locked tooltip.
        /// </summary>
        private void FillProducibleGrid()
        {
            TeaHouseItem teaHouseItem = (TeaHouseItem)Item;

            if (_view != null)
            {
                int k = 0;
                bool atLeastOneTeaUnlocked = false;

                for (int i = 0; i < teaHouseItem.TeaHouseType.TeaTypeIds.Count; i++)
                {
                    // Each id is used directly as an index into the admin tea rows.
                    TeaType producingTea = Toolbox.Instance.AdminData.TeaTypes.Rows[teaHouseItem.TeaHouseType.TeaTypeIds[i]];
                    if (producingTea.IsAvaliable)
                    {
                        atLeastOneTeaUnlocked = true;

                        GameObject cell = NGUITools.AddChild(_view.Producibles.gameObject, _teaProduciblePrefab);
                        ManufactureProducibleGridItemView itemView = cell.GetComponent<ManufactureProducibleGridItemView>();

                        if (itemView == null)
                        {
                            SystemInformationController.Debug("Producible Item View not found", false);
                        }

                        itemView.Icon.SetSprite(producingTea.PrefabForUIName);

                        TooltipParentObject tooltip = cell.GetComponentInChildren<TooltipParentObject>();

                        if (tooltip == null)
                        {
                            SystemInformationController.Debug("Manufacture producing cell MUST contains tooltip script, but it doesn't", false);
                        }

                        // The tooltip carries the TeaType, which both tooltip handlers cast back
                        // from data.
                        tooltip.DataForFilling = producingTea;

                        if (producingTea.HasRecipe)
                        {
                            // The prefix puts recipe teas ahead of locked ones in name order, and
                            // zero padding keeps numeric order. Only recipe teas advance k, so for
                            // teas A (recipe), B (locked), C (recipe) the names are aaa_0000,
                            // zzz_0001 and aaa_0001.
                            cell.name = "aaa_" + k.ToString().PadLeft(4, '0');
                            k++;

                            TeaHouseDragDropItemData data = cell.GetComponentInChildren<TeaHouseDragDropItemData>();
                            if (data == null)
                            {
                                SystemInformationController.Debug("Data script not found!", false);
                            }
                            data.TeaType = producingTea;

                            tooltip.TooltipVisibility += ShowHideTooltipAvaliableRecipe;
                        }
                        else {
                            cell.name = "zzz_" + k.ToString().PadLeft(4, '0');
                            itemView.Icon.alpha = 0.5f;

                            tooltip.TooltipVisibility += ShowHideTooltipBlockedRecipe;
                        }
                        
                        TeaHouseDragDrop dragScript = cell.GetComponentInChildren<TeaHouseDragDrop>();
                        dragScript.enabled = producingTea.HasRecipe;
                    }
                }

                // The grid is asked to lay out its children again after they were added.
                _view.Producibles.repositionNow = true;

                // The label appears only when no tea of this house was available.
                _view.NoRecipesLabel.gameObject.SetActive(!atLeastOneTeaUnlocked);
            }
        }

        /// <summary>
        /// Always removes the old hands first. During the start-produce stage, a moving hand begins
        /// over the grid and travels toward the first cell in 2.5. During the boost stage, a static
        /// touching hand is parented to the boost button so it follows it.
        /// </summary>
        private void FillTutorialHandle()
        {
            DestroyTutorialHandles();

            if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
            {
                AdminData.TutorialStage stage = Toolbox.Instance.PlayerObserverData.PlayerData.TutorialStageData;
                if (stage.Id == TutorialStageName.Tutorial_GreenTeaHouseStartProduce)
                {
                    _startProducingHandle = new MovingHandleDynamic("HandleHand", this);
                    _startProducingHandle.Instantiate();
                    _startProducingHandle.SetPosition(_view.Producibles.transform.position);
                    _startProducingHandle.GameObject.SetActive(true);

                    _startProducingHandle.SetSequence(new List<HandleMovingData>() { new HandleMovingData() { Point = _view.ProducingCells[0].transform.localPosition, Time = 2.5f}});
                }
                else if (stage.Id == TutorialStageName.Tutorial_GreenTeaHouseBoostProduce)
                {
                    _boostHandle = new TouchingHandleStatic(2f/10, TouchingHandleStatic.HandOrientation.RightBottom, 1f);
                    _boostHandle.Instantiate();
                    _boostHandle.SetPosition(_view.BoostButton.transform.position);
                    _boostHandle.GameObject.transform.parent = _view.BoostButton.transform;
                }
            }
        }

        private void DestroyTutorialHandles()
        {
            if (_startProducingHandle != null)
            {
                _startProducingHandle.Destroy(null);
            }

            if (_boostHandle != null)
            {
                _boostHandle.Destroy(null);
            }
        }

        /// <summary>
        /// Showing builds a tooltip for the tea's producing type and anchors it to the hovered
        /// cell. Hiding closes the tooltip through the interfaces manager.
        /// </summary>
        private void ShowHideTooltipAvaliableRecipe(GameObject objectToLinkWith, object data, bool isShow)
        {
            if (isShow)
            {
                TeaType item = data as TeaType;
                ProducibleTooltipController tooltipController = new ProducibleTooltipController(item.ProducingTea, Toolbox.Instance.UserInterfacesManagerController);
                tooltipController.Instantiate();
                tooltipController.SetParent(objectToLinkWith);
                tooltipController.SetPositionUsingPivotScripts();
            }
            else
            {
                Toolbox.Instance.UserInterfacesManager.CloseTooltip();
            }
        }

        /// <summary>
        /// Same pattern for a locked recipe, showing the tea name and the need-recipe text.
        /// </summary>
        private void ShowHideTooltipBlockedRecipe(GameObject objectToLinkWith, object data, bool isShow)
        {
            if (isShow)
            {
                TeaType item = data as TeaType;
                SimpleTextTooltipController tooltipController = new SimpleTextTooltipController(new TooltipInputTextData(item.Name, true), new TooltipInputTextData("Text_need_to_open_tea_recipe", true), Toolbox.Instance.UserInterfacesManagerController);
                tooltipController.Instantiate();
                tooltipController.SetParent(objectToLinkWith);
                tooltipController.SetPositionUsingPivotScripts();
            }
            else
            {
                Toolbox.Instance.UserInterfacesManager.CloseTooltip();
            }
        }

        /// <summary>
        /// Refills the cells and then repaints the boost panel, which also re-registers the timer.
        /// </summary>
        private void UpdateProducingQueue()
        {
            FillProducibleCells();
            
            Update();
        }

        /// <summary>
        /// Each produced resource is dropped and collected from the first cell's position. The
        /// tutorial goal is then reported, and the optional callback runs last.
        /// </summary>
        private void CollectProduced(ProducibleType boostedProducible, Action callback = null)
        {
            for (int i = 0; i < boostedProducible.ProducingResources.Count; i++)
            {
                Requirement resourceData = boostedProducible.ProducingResources[i];
                Toolbox.Instance.RequirementsManager.DropAndCollect(resourceData, _view.ProducingCells[0].transform.position, false, null);
            }

            if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
            {
                GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
            }

            if (callback != null)
            {
                callback();
            }
        }

		/// <summary>
		/// The panel shows only when a tea is producing and its TimeToFinish is above 2. A value of
		/// 2 hides it and 3 shows it. The label and cost come from the item's TimeToFinishProduce,
		/// and the cost is 0 during the tutorial. The method then re-registers itself on a
		/// one-second timer.
		/// </summary>
		public override void Update()
		{
			TeaHouseItem teaHouseItem = (TeaHouseItem)Item;
            string timeToFinishString = TimeUtils.FormatTime(teaHouseItem.TimeToFinishProduce, 2, true, " ");

            if (_view != null)
            {
                _view.BoostPanel.SetActive(
                    teaHouseItem.CurrentProducingTea != null &&
                    teaHouseItem.CurrentProducingTea.TeaProducingItem.TimeToFinish > _maySpeedUpTimeLimit);
                _view.BoostTimeLeftLabel.text = timeToFinishString;
                _view.BoostButton.Cost = Toolbox.Instance.TutorialManager.IsTutorialStageNow ? 0 : Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(teaHouseItem.TimeToFinishProduce);
            }

			// Removing before adding keeps only one repeating listener, even when Update is called
			// from events between ticks.
			TimerDispatcher.Instance.RemoveListener(_timerListener);
			_timerListener = TimerDispatcher.Instance.AddListner(1d, Update);
		}

        /// <summary>
        /// Per FillProducibleCells, the buy slot is the cell at index ProducingCellsCount, so only
        /// that cell's buttons are toggled. Nothing changes when every cell is already owned.
        /// Unblocking refills the cells, which reattaches the buy handlers.
        /// </summary>
        private void BlockBuyingNewCell(bool shouldBeBlocked)
        {
            TeaHouseItem item = Item as TeaHouseItem;

            if (item.ProducingCellsCount < _view.ProducingCells.Count)
            {
                ManufactureProducingCellView producingCell = _view.ProducingCells[item.ProducingCellsCount];
                producingCell.BuyingState.EnableButton(!shouldBeBlocked, true);
                producingCell.AcceptBuyingState.EnableButton(!shouldBeBlocked, true);
            }

            if (!shouldBeBlocked)
            {
                FillProducibleCells();
            }
        }

        private void BlockBoostButton(bool shouldBeBlocked)
        {
            // Unblocking also calls Update so the cost and panel reflect the current time.
            _view.BoostButton.EnableButton(!shouldBeBlocked, true);

            if (!shouldBeBlocked)
            {
                Update();
            }
        }

        /// <summary>
        /// Tints the cell's product icon with the blocked color or white. Indexes past the last
        /// cell are ignored.
        /// </summary>
        private void BlockProducingCell(int indexOfCell, bool shouldBeBlocked)
        {
            Color color = shouldBeBlocked ? UnityColorExt.BlockedColor : Color.white;

            if (indexOfCell < _view.ProducingCells.Count)
            {
                ManufactureProducingCellView producingCell = _view.ProducingCells[indexOfCell];
                producingCell.ProducingProduct.color = color;
            }
        }
    }
}
