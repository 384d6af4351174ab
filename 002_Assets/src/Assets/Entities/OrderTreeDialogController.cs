/*
 * Drives the order board dialog. It builds one order tile and one character head controller for
 * each order cell, keyed by cell id in _ordersData. For the selected cell it shows the rewards,
 * resource requirements and character, or a recovery countdown when the cell is rejected.
 * CreateDialog reuses a dialog that is already open, and Instantiate then links the button and
 * data events, fills the tiles, sets up the tutorial hint and applies the close-button lock. The
 * selection lives in the shared OrderCellItems store: its Select event lands in Select, which
 * redraws the panel. When a cell's order is completed or rejected, ReplaceOrder animates the old
 * tile away and builds a new one under the same id.
 */
namespace Assets.Entities
{
    using Arch.Interop.Timers;
    using Assets.NGUIUtils;
    using Common;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;
    using Vector3 = UnityEngine.Vector3;

    public class OrderTreeDialogController : DialogController
    {
        #region Fields

        /// <summary>
        /// Number of requirement slots that InstantiateController builds up front; an order needing
        /// more resources shows only its first six.
        /// </summary>
        private const int _requirementObjectMaxCount = 6;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Private, so instances come only through CreateDialog. _ordersData is created here so it
        /// exists before any fill or lookup runs.
        /// </summary>
        private OrderTreeDialogController(OrderTreeDialogItem item, Arch.Mvc.Controller parent)
            : base(new DialogItem(true, DialogItem.Background.GeneralBlack), parent)
        {
            this.Prefab = Resources.Load<GameObject>("OrderTreeDialog");
            this._requirementPrefab = Resources.Load<GameObject>("OrderTreeRequirementView");
            this._ordersData = new Dictionary<int, OrderData>();
        }

        #endregion Constructors

        /// <summary>
        /// Finds the tile data for the cell that OrderCellItems currently marks as selected. First
        /// throws if that id has no entry, so this should only be read while the selected cell has
        /// a tile.
        /// </summary>
        private OrderData SelectedOrderData
        {
            get
            {
                var hardData = null as OrderData;

                if (this._ordersData != null)
                {
                    var currentOrderCell = Toolbox.Instance.DynamicData.OrderCellItems.SelectedCell;
                    hardData = this._ordersData.First(e => e.Key == currentOrderCell.Id).Value;
                }

                return hardData;
            }
        }

        #region Public methods

        /// <summary>
        /// Returns the dialog the interface manager reports as already open; otherwise it returns a
        /// new instance that is not yet shown. When an open dialog is reused, item and parent are
        /// ignored. Either way the caller still has to call Instantiate.
        /// </summary>
        public static OrderTreeDialogController CreateDialog(OrderTreeDialogItem item, Arch.Mvc.Controller parent, bool selectedQuest = false)
        {
            var instance = null as OrderTreeDialogController;
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(OrderTreeDialogController)))
            {
                var controller = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(OrderTreeDialogController));
                instance = controller as OrderTreeDialogController;
            }
            else
            {
                instance = new OrderTreeDialogController(item, parent);
            }

            return instance;
        }

        /// <summary>
        /// The rest of the setup runs only when the base reports success. LinkEvents subscribes to
        /// the shared Select event before FillOrders selects the first tile.
        /// </summary>
        public override bool Instantiate()
        {
            var isInitialized = base.Instantiate();

            if (isInitialized)
            {
                this.LinkEvents();
                this.FillOrders();
                this.FillTutorial();
                this.BlockCloseButton();
            }

            return isInitialized;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();

            // Every later method reads _view, so this has to run before LinkEvents and the fill
            // methods.
            this._view = this.GameObject.GetComponent<OrderTreeDialogView>();

            // Instantiate requirements
            this._requirementObjects = new List<OrderRequirementView>();
            // Builds the six requirement views once; FillDescriptionPanel only shows, hides and
            // refills them. A prefab without OrderRequirementView is logged and skipped, which
            // leaves fewer entries in the list.
            for (int i = 0; i < _requirementObjectMaxCount; i++)
            {
                var prefab = NGUITools.AddChild(this._view.RequirementGrid.gameObject, this._requirementPrefab);
                var script = prefab.GetComponent<OrderRequirementView>();
                if (script != null)
                {
                    this._requirementObjects.Add(script);
                }
                else
                {
                    SystemInformationController.Debug("OrderRequirementView script not found on requirement prefab!");
                }
            }
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            // Tile selection reaches the dialog through this shared event; ClearDialog removes the
            // handler.
            Toolbox.Instance.DynamicData.OrderCellItems.Select += this.Select;
            this._view.CloseButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                this.Close();
            }));
            this._view.AcceptButton.onClick.Add(new EventDelegate(this.Complete));
            this._view.RejectButton.onClick.Add(new EventDelegate(this.Reject));
            // Boosting takes two clicks. The first click arms the confirmation state, and the
            // second clears it and calls Boost. Select disarms it when another cell is chosen.
            this._view.BoostButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                if (this._view.BoostButton.IsConfirmationActive)
                {
                    this._view.BoostButton.IsConfirmationActive = false;
                    this.Boost();
                }
                else
                {
                    this._view.BoostButton.IsConfirmationActive = true;
                }
            }));

            this._view.KnowMoreButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                this.ShowMoreInformationPopup(true);
            }));

            this._view.ClarificationPopup.CloseButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                this.ShowMoreInformationPopup(false);
            }));

            this._view.ADsWatchButton.onClick.Add(new EventDelegate(this.WatchAD));
            // When rewarded-video availability changes, the watch button is shown or hidden;
            // UnLinkEvents removes this handler.
            Toolbox.Instance.ADsManager.OnRewardedVideoAvailabilityChanged += this.SetAvailabilityAdsButton;
        }

        #endregion Public methods

        #region Private methods

        // Orders

        private void FillOrders()
        {
            // Sorting the ids inserts the tiles in ascending id order.
            var orderIds = Toolbox.Instance.DynamicData.OrderCellItems.Rows.Keys.ToList();
            orderIds.Sort();
            for (var i = 0; i < orderIds.Count; i++)
            {
                var currentOrderCell = Toolbox.Instance.DynamicData.OrderCellItems.Rows[orderIds[i]];
                this.InsertOrderController(currentOrderCell);
                // The completed and rejected handlers are hooked here rather than in
                // InsertOrderController, so ReplaceOrder can reinsert a tile without adding them a
                // second time.
                currentOrderCell.OrderHasBeenCompleted += this.ReplaceOrder;
                currentOrderCell.OrderHasBeenRejected += this.ReplaceOrder;
            }

            // Asks the grid to lay out the new tiles. The next step selects the tile of the first
            // entry in _ordersData; First throws if no cell had an order.
            this._view.OrdersGrid.repositionNow = true;

            // Select first element
            this._ordersData.First().Value.OrderController.Select();
        }

        /// <summary>
        /// A cell without an order gets no tile and no _ordersData entry. Otherwise it builds the
        /// tile under the orders grid and a head-pivot character controller whose render texture
        /// the description panel shows. It also hooks the cell's Update and Block events, so
        /// callers must unhook them before reinserting. Dictionary.Add throws on a duplicate id, so
        /// the old entry must be removed first.
        /// </summary>
        private void InsertOrderController(OrderCellItem currentOrderCell)
        {
            if (currentOrderCell.Order != null)
            {
                var newData = new OrderData()
                {
                    OrderController = new OrderTreeController(new OrderDialogItem(currentOrderCell), this),
                    CharacterController = currentOrderCell.Order.Owner.Create().CreateDialogController(this, false, CharacterRenderToTexture.PivotType.Heads)
                };

                newData.OrderController.Instantiate();
                newData.OrderController.SetParent(this._view.OrdersGrid.gameObject);
                // Prefixes the object name with the zero-padded id, e.g. id 7 gives "0007_"
                // followed by the original name, so name order matches numeric order.
                newData.OrderController.GameObject.name = currentOrderCell.Id.ToString("D4") + "_" + newData.OrderController.GameObject.name;

                newData.CharacterController.Instantiate();
                newData.CharacterController.PlayAnimation(CharacterType.AnimationEmotions[CharacterEmotion.Stand]);

                currentOrderCell.Update += this.FillDescriptionPanel;
                currentOrderCell.Block += this.Block;
                this._ordersData.Add(currentOrderCell.Id, newData);
            }
        }

        /// <summary>
        /// An id with no tile is only logged. A valid id becomes the shared selection, disarms any
        /// pending boost confirmation and redraws the panel.
        /// </summary>
        private void Select(int cellId)
        {
            var controller = null as OrderData;
            if (this._ordersData.TryGetValue(cellId, out controller))
            {
                Toolbox.Instance.DynamicData.OrderCellItems.SelectedCellId = cellId;
                this._view.BoostButton.IsConfirmationActive = false;
                this.FillDescriptionPanel();
            }
            else
            {
                SystemInformationController.Debug("Can't select cell with id " + cellId);
            }
        }

        /// <summary>
        /// Redraws the panel for the shared selected cell in one of two modes. An available cell
        /// shows the reward labels copied from its tile, up to six requirement slots with owned and
        /// needed counts, and the character texture. A rejected cell shows the remaining time and
        /// the boost cost, and registers this method again with the timer dispatcher so the
        /// countdown keeps refreshing. Both modes end by applying the cell's blocked state to the
        /// buttons.
        /// </summary>
        private void FillDescriptionPanel()
        {
            var orderCell = Toolbox.Instance.DynamicData.OrderCellItems.SelectedCell;

            this._view.AvailableOrderStateView.SetActive(!orderCell.IsRejected);
            this._view.RejectedOrderStateView.SetActive(orderCell.IsRejected);

            // Showing an available cell drops the countdown listener, so a rejected cell chosen
            // earlier stops refreshing the panel.
            if (!orderCell.IsRejected)
            {
                // Remove old timer
                if (this._selectedRejectedOrderUpdateTimer != null)
                {
                    TimerDispatcher.Instance.RemoveListener(this._selectedRejectedOrderUpdateTimer);
                }

                var selectedOrder = orderCell.Order;
                var selectedOrderController = this.SelectedOrderData;

                if (selectedOrderController != null)
                {
                    var tileOrder = selectedOrderController.OrderController.OrderViewScript as OrderView;
                    this._view.RewardCountCoinsLabel.text = tileOrder.AmountRewardCoins.text;
                    this._view.RewardCountExpirienceLabel.text = tileOrder.AmountRewardExperience.text;
                }

                // Hide resource icons
                for (var i = 0; i < this._requirementObjects.Count; ++i)
                {
                    // Every slot is hidden first, so slots left over from an order with more
                    // requirements don't stay visible.
                    this._requirementObjects[i].gameObject.SetActive(false);
                }

                // Show resource icons
                for (var i = 0; i < selectedOrder.TollToComplete.Count; ++i)
                {
                    // Requirements past the sixth have no slot and are skipped.
                    if (!(i < _requirementObjectMaxCount))
                    {
                        continue;
                    }

                    var requirement = selectedOrder.TollToComplete[i];
                    var resourceCount = Toolbox.Instance.PlayerObserverData.ResourceItems.Find(requirement.ResourceType);
                    var requirementScript = this._requirementObjects[i];
                    requirementScript.gameObject.SetActive(true);

                    requirementScript.Icon.SetSprite(requirement.ResourceType.PrefabForUIName);
                    // Shows owned over required, e.g. 3 owned of 5 needed reads "3/5".
                    requirementScript.Amount.text = resourceCount.Count + "/" + requirement.Count;

                    var tooltip = requirementScript.GetComponentInChildren<TooltipParentObject>();
                    if (tooltip == null)
                    {
                        SystemInformationController.Debug("Manufacture producing cell MUST contains tooltip script, but it doesn't");
                    }

                    tooltip.DataForFilling = requirement.ResourceType;
                    // Removing before adding keeps exactly one handler per tooltip, even though
                    // the panel is redrawn many times.
                    tooltip.TooltipVisibility -= this.ShowHideTooltip;
                    tooltip.TooltipVisibility += this.ShowHideTooltip;
                }

                // Asks the grid to lay out again, since the number of visible slots may have
                // changed.
                this._view.RequirementGrid.repositionNow = true;

                // Fill character
                this._view.Character.gameObject.SetActive(true);
                this._view.Character.mainTexture = selectedOrderController.CharacterController.AsTexture();
            }
            else
            {
                var hours = orderCell.TimeToFinish;
                // During any tutorial stage boosting costs 0; otherwise the game constants derive
                // the cost from the remaining time.
                var cost = Toolbox.Instance.TutorialManager.IsTutorialStageNow ? 0 : Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(hours);

                this._view.RecoveryOrderTimerLabel.text = TimeUtils.FormatTime(hours, 2, true);
                // While the confirmation is armed the displayed cost is left as it is, so the
                // refresh doesn't change it between the two clicks.
                if (!this._view.BoostButton.IsConfirmationActive)
                {
                    this._view.BoostButton.Cost = cost;
                }

                // Restart update timer
                if (this._selectedRejectedOrderUpdateTimer != null)
                {
                    TimerDispatcher.Instance.RemoveListener(this._selectedRejectedOrderUpdateTimer);
                }

                // The previous listener is removed before this one is registered, so the field
                // holds only the newest listener and ClearDialog can remove it.
                this._selectedRejectedOrderUpdateTimer = TimerDispatcher.Instance.AddListner(1, this.FillDescriptionPanel);
                // In the rejected mode, the ad button shows if an ad for this placement is ready.
                this.SetAvailabilityAdsButton(true);
            }

            this.Block(orderCell.IsBlocked);
        }

        /// <summary>
        /// The watch button shows only when isVisible is true and an ad for this placement is
        /// ready. The no-ads label shows in exactly the opposite case.
        /// </summary>
        private void SetAvailabilityAdsButton(bool isVisible)
        {
            this._view.ADsWatchButton.gameObject.SetActive(isVisible && Toolbox.Instance.ADsManager.HasReadyADs(ADsManager.PlaceType.FirstOrderBoardBoostRejectedOrder));
            this._view.ADWatchNoAdsTextLabel.SetActive(!(isVisible && Toolbox.Instance.ADsManager.HasReadyADs(ADsManager.PlaceType.FirstOrderBoardBoostRejectedOrder)));
        }

        /// <summary>
        /// data is the ResourceType that FillDescriptionPanel stored in DataForFilling. Showing
        /// builds a tooltip with the resource's name, its description and the UI icon of the place
        /// that produces it, or no icon if no such place is found. Hiding closes the manager's
        /// current tooltip.
        /// </summary>
        private void ShowHideTooltip(GameObject objectToLinkWith, object data, bool isShow)
        {
            if (isShow)
            {
                var type = data as ResourceType;
                var objectToProduceResourceType = type.FindPlaceToProduceThis();
                var dataToTooltip = new ResourceProducingByTooltipController(
                    new TooltipInputTextData(type.Name, true), 
                    new TooltipInputTextData(type.TooltipDescription, true), 
                    objectToProduceResourceType != null ? objectToProduceResourceType.PrefabForUIName : null, 
                    Toolbox.Instance.UserInterfacesManagerController);

                dataToTooltip.Instantiate();
                dataToTooltip.SetParent(objectToLinkWith);
                dataToTooltip.SetPositionUsingPivotScripts();
            }
            else
            {
                Toolbox.Instance.UserInterfacesManager.CloseTooltip();
            }
        }

        /// <summary>
        /// Completes the selected cell, then plays the happy animation on its character.
        /// TryGetValue skips the animation if the entry is already gone.
        /// </summary>
        private void Complete()
        {
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
            var orderCell = Toolbox.Instance.DynamicData.OrderCellItems.SelectedCell;
            orderCell.Complete();

            var hardData = null as OrderData;
            if (this._ordersData.TryGetValue(orderCell.Id, out hardData))
            {
                hardData.CharacterController.PlayAnimation(CharacterType.AnimationEmotions[CharacterEmotion.Happy]);
            }
        }

        /// <summary>
        /// Attaches both popup handlers each time the popup opens; ClosePopUpPanel clears both
        /// lists, so handlers don't pile up over repeated opens. Confirming rejects the selected
        /// cell, plays the sad animation and the failure sound, then closes the popup.
        /// </summary>
        private void Reject()
        {
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
            this._view.DeleteOrderPopup.ClosePanelButton.onClick.Add(new EventDelegate(() =>
            {
                this.ClosePopUpPanel();
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
            }));

            this._view.DeleteOrderPopup.ConfirmRejectingButton.onClick.Add(new EventDelegate(() =>
            {
                var orderCell = Toolbox.Instance.DynamicData.OrderCellItems.SelectedCell;
                orderCell.Reject();
                // The indexer throws if the selected cell has no entry.
                this._ordersData[orderCell.Id].CharacterController.PlayAnimation(CharacterType.AnimationEmotions[CharacterEmotion.Sad]);
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Order_Fail");
                this.ClosePopUpPanel();
            }));

            this._view.DeleteOrderPopup.gameObject.SetActive(true);
            this._view.DeleteOrderPopup.AnimationScript.StartUp();

            this._view.DeleteOrderPopup.CharacterHeadSprite.SetSprite(Toolbox.Instance.DynamicData.OrderCellItems.SelectedCell.Order.Owner.PrefabForUIName);
        }

        /// <summary>
        /// Fires on the second click of the boost button, after confirmation.
        /// </summary>
        private void Boost()
        {
            var orderCell = Toolbox.Instance.DynamicData.OrderCellItems.SelectedCell;
            orderCell.BoostRestoring();

            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
        }

        /// <summary>
        /// Handles a cell's completed or rejected event. The old entry is removed and the buttons
        /// blocked at once while the tile animates out. The callback then destroys the character,
        /// unhooks the cell's Update and Block handlers so InsertOrderController can hook them
        /// again without doubling, builds and selects a new tile under the same id, and closes the
        /// dialog unless the refreshed cell is rejected.
        /// </summary>
        private void ReplaceOrder(int cellId, OrderItem newOrder)
        {
            var controllerToReplace = this._ordersData[cellId];
            this._ordersData.Remove(cellId);
            this.Block(true);

            controllerToReplace.OrderController.AnimatedDestroy(() =>
            {
                this.Block(false);

                controllerToReplace.CharacterController.Destroy();

                var newOrderCell = Toolbox.Instance.DynamicData.OrderCellItems.Rows[cellId];
                newOrderCell.Update -= this.FillDescriptionPanel;
                newOrderCell.Block -= this.Block;

                this.InsertOrderController(newOrderCell);
                this._view.OrdersGrid.repositionNow = true;
                this.Select(cellId);

                if (!newOrderCell.IsRejected)
                {
                    this.Close();
                }
            });
        }

        /// <summary>
        /// Clears both popup click lists before the close animation, so the next Reject starts with
        /// no handlers.
        /// </summary>
        private void ClosePopUpPanel()
        {
            this._view.DeleteOrderPopup.ClosePanelButton.onClick.Clear();
            this._view.DeleteOrderPopup.ConfirmRejectingButton.onClick.Clear();
            this._view.DeleteOrderPopup.AnimationScript.StartDown();
        }

        #endregion Private methods

        /// <summary>
        /// Acts only at the complete-order tutorial stage. It puts a pointing hand on the accept
        /// button, replacing any earlier hand, and adds a second accept handler that reports the
        /// goal through the global dispatcher and closes the dialog. UnLinkEvents clears that
        /// handler along with the others.
        /// </summary>
        private void FillTutorial()
        {
            var stage = Toolbox.Instance.PlayerObserverData.PlayerData.TutorialStageData;

            if (stage.Id == TutorialStageName.Tutorial_OrderTreeCompleteOrder)
            {
                // Static
                if (this._staticHandle != null)
                {
                    this._staticHandle.Destroy();
                }

                this._staticHandle = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.LeftTop, 4.0f);
                this._staticHandle.Instantiate();

                this._staticHandle.GameObject.transform.parent = this._view.AcceptButton.transform;
                // A zero local position places the hand at the accept button's origin.
                this._staticHandle.GameObject.transform.localPosition = Vector3.zero;

                this._view.AcceptButton.onClick.Add(new EventDelegate(() =>
                {
                    Arch.Events.GlobalEventDispatcher.Instance.DispatchEvent(new Arch.Events.GoalAccomplishedEvent(this));
                    this.Close();
                }));
            }
        }

        /// <summary>
        /// Marks the selected cell as awaiting an ad view before asking the ads manager to show the
        /// ad for this placement.
        /// </summary>
        private void WatchAD()
        {
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
            var currentOrderCell = this.SelectedOrderData.OrderController.Item as OrderDialogItem;
            currentOrderCell.Cell.IsAwaitingAdsView = true;
            Toolbox.Instance.ADsManager.ShowADs(ADsManager.PlaceType.FirstOrderBoardBoostRejectedOrder);
        }

        /// <summary>
        /// Shows and fills the clarification popup for the selected cell, or hides and clears it.
        /// </summary>
        private void ShowMoreInformationPopup(bool isVisible)
        {
            this._view.ClarificationPopup.gameObject.SetActive(isVisible);
            if (isVisible)
            {
                var currentOrderCell = this.SelectedOrderData.OrderController.Item as OrderDialogItem;
                this._view.ClarificationPopup.Fill(currentOrderCell.Cell);
            }
            else
            {
                this._view.ClarificationPopup.Clear();
            }
        }

        /// <summary>
        /// Clears every click list on the main buttons, including the tutorial accept handler. The
        /// popup buttons are cleared by ClosePopUpPanel, and the cell events by ClearDialog.
        /// </summary>
        public override void UnLinkEvents()
        {
            this._view.CloseButton.onClick.Clear();
            this._view.AcceptButton.onClick.Clear();
            this._view.RejectButton.onClick.Clear();
            this._view.BoostButton.onClick.Clear();
            this._view.KnowMoreButton.onClick.Clear();
            this._view.ADsWatchButton.onClick.Clear();
            Toolbox.Instance.ADsManager.OnRewardedVideoAvailabilityChanged -= this.SetAvailabilityAdsButton;

            base.UnLinkEvents();
        }

        /// <summary>
        /// Destroys each tile and character controller and empties _ordersData. It then unhooks the
        /// Select event and every row's handlers, destroys the tutorial hand, drops the countdown
        /// listener and destroys the requirement views before the base clear runs.
        /// </summary>
        protected override void ClearDialog()
        {
            var dataManager = Toolbox.Instance.DynamicData.OrderCellItems;
            if (this._ordersData != null)
            {
                while (this._ordersData.Count > 0)
                {
                    // Taking the first element and removing it on each pass avoids changing the
                    // dictionary while enumerating it.
                    var pair = this._ordersData.ElementAt(0);
                    this._view.Character.gameObject.SetActive(false);
                    this._view.Character.mainTexture = null;
                    pair.Value.CharacterController.Destroy();
                    pair.Value.OrderController.Destroy();
                    this._ordersData.Remove(pair.Key);
                }
            }

            dataManager.Select -= this.Select;
            // Unhooks from every row, including cells that never got a tile.
            for (var i = 0; i < dataManager.Rows.Count; i++)
            {
                var row = dataManager.Rows.ElementAt(i).Value;
                row.Update -= this.FillDescriptionPanel;
                row.Block -= Block;
                row.OrderHasBeenCompleted -= this.ReplaceOrder;
                row.OrderHasBeenRejected -= this.ReplaceOrder;
            }

            if (this._staticHandle != null)
            {
                this._staticHandle.Destroy();
            }

            TimerDispatcher.Instance.RemoveListener(this._selectedRejectedOrderUpdateTimer);
            this.RemoveGridChildren(this._view.RequirementGrid);
            base.ClearDialog();
        }

        /// <summary>
        /// Destroys each child in order; removing index 0 after each destroy shrinks the list until
        /// it is empty.
        /// </summary>
        private void RemoveGridChildren(UIGrid grid)
        {
            var children = grid.gameObject.GetChildren();
            while (children.Count > 0)
            {
                NGUITools.Destroy(children[0]);
                children.RemoveAt(0);
            }
        }

        /// <summary>
        /// Accept follows only the blocked flag, so it stays usable during a tutorial. Reject,
        /// boost, know-more and ad watching are also disabled during any tutorial stage.
        /// </summary>
        private void Block(bool willBeBlocked)
        {
            var inTutorialNow = Toolbox.Instance.TutorialManager.IsTutorialStageNow;
            var stage = Toolbox.Instance.PlayerObserverData.PlayerData.TutorialStageData;

            this._view.AcceptButton.EnableButton(!willBeBlocked);
            this._view.RejectButton.EnableButton(!willBeBlocked && !inTutorialNow);
            this._view.BoostButton.EnableButton(!willBeBlocked && !inTutorialNow);
            this._view.KnowMoreButton.EnableButton(!willBeBlocked && !inTutorialNow);
            this._view.ADsWatchButton.EnableButton(!willBeBlocked && !inTutorialNow);
        }

        /// <summary>
        /// At the complete-order tutorial stage the close button is disabled, so leaving goes
        /// through the tutorial accept handler.
        /// </summary>
        private void BlockCloseButton()
        {
            var stage = Toolbox.Instance.PlayerObserverData.PlayerData.TutorialStageData;
            this._view.CloseButton.EnableButton(stage.Id != TutorialStageName.Tutorial_OrderTreeCompleteOrder);
        }

        #region Fields

        private GameObject _requirementPrefab;
        private OrderTreeDialogView _view;
        private TouchingHandleStatic _staticHandle;
        /// <summary>
        /// Keyed by cell id; holds entries only for cells that had an order when inserted.
        /// </summary>
        private Dictionary<int, OrderData> _ordersData;
        private List<OrderRequirementView> _requirementObjects;
        /// <summary>
        /// Listener that refreshes the countdown of the selected rejected cell; replaced on each
        /// redraw in that mode.
        /// </summary>
        private Arch.Interop.Timers.TimerListener _selectedRejectedOrderUpdateTimer;

        #endregion Fields

        /// <summary>
        /// Pairs a cell's tile controller with the character controller whose texture the panel
        /// shows.
        /// </summary>
        private class OrderData
        {
            public OrderTreeController OrderController;
            public CharacterBaseController CharacterController;
        }
    }
}
