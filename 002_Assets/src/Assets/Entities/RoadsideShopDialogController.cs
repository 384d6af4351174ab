/*
 * Drives the roadside shop dialog. It rebuilds a grid of cell views from the shop's cells and lets
 * the owner put a barn or silo resource up for sale with a chosen count and price, cancel a sale,
 * and start or speed up an advert, while a visiting friend can buy from a full cell. Instantiate
 * fills the view and then links events: LinkEvents subscribes to the RoadsideShopItem's events and
 * the button clicks, and UnLinkEvents removes the same handlers before the base teardown. Most
 * shop events end in FillCells, which destroys and recreates every cell view, so per-cell state
 * lives in the cell items, not in the views. The sale menu keeps its selection between clicks in
 * _selectedCell, _saleResourceType, _saleCount and _saleCost.
 */
using System.Collections.Generic;
using Assets.Common;
using Assets.NGUIUtils;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities
{
    /// <summary>
    /// Диалог придорожной лавки: ячейки с товаром, выставление товара на продажу, реклама, покупка у друга.
    /// </summary>
    public class RoadsideShopDialogController : DialogController
    {
        private GameObject _cellPrefab;

        private GameObject _resourcePrefab;

        /// <summary>
        /// Avatars made for the shop owner and for buyers; each FillCells and ClearDialog destroys
        /// and empties them.
        /// </summary>
        private List<FriendAvatarController> _avatarControllers;

        /// <summary>
        /// Cells whose Block event this dialog listens to, kept so UnLinkCells can unsubscribe
        /// before the grid is rebuilt.
        /// </summary>
        private List<RoadsideShopCellItem> _shownCells;

        /// <summary>
        /// Cell whose sale or settings menu was opened last; SendToSale and CancelSelling act on
        /// it.
        /// </summary>
        private RoadsideShopCellItem _selectedCell;

        /// <summary>
        /// Resource picked in the sale menu; null means nothing is picked, and then the count and
        /// cost buttons do nothing.
        /// </summary>
        private ResourceType _saleResourceType;

        /// <summary>
        /// Count and total price of the pending lot, both kept at 1 or more by the clamps in the
        /// sale menu methods.
        /// </summary>
        private int _saleCount;

        private int _saleCost;

        /// <summary>
        /// Private, so dialogs are made through CreateDialog, which reuses an open instance.
        /// </summary>
        private RoadsideShopDialogController(RoadsideShopDialogItem item)
            : base(item, Toolbox.Instance.UserInterfacesManagerController)
        {
            Prefab = Resources.Load<GameObject>(RoadsideShopDialogItem.PrefabForUIName);
            _cellPrefab = Resources.Load<GameObject>(RoadsideShopDialogItem.PrefabForCell);
            // Barn and silo entries in the sale menu are built from this prefab.
            _resourcePrefab = Resources.Load<GameObject>("BarnStock_GridItem");
            _avatarControllers = new List<FriendAvatarController>();
            _shownCells = new List<RoadsideShopCellItem>();
        }

        /// <summary>
        /// Null when no view of this type exists, which FillCells and Block check for.
        /// </summary>
        private RoadsideShopDialogView _view
        {
            get { return _uniView as RoadsideShopDialogView; }
        }

        private RoadsideShopItem GetShopItem()
        {
            return (Item as RoadsideShopDialogItem).RoadsideShopItem;
        }

        public static RoadsideShopDialogController CreateDialog(RoadsideShopDialogItem item)
        {
            RoadsideShopDialogController result = null;

            // When the dialog is already open, that instance is returned with its shop item
            // replaced by the new one, and no second controller is built.
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(RoadsideShopDialogController)))
            {
                result = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(RoadsideShopDialogController)) as RoadsideShopDialogController;
                (result.Item as RoadsideShopDialogItem).RoadsideShopItem = item.RoadsideShopItem;
            }
            else
            {
                result = new RoadsideShopDialogController(item);
            }

            return result;
        }

        public override bool Instantiate()
        {
            bool result = base.Instantiate();

            // Events are linked only after Fill, and only when the base instantiation succeeded.
            if (result)
            {
                Fill(new DialogView.Settings(true, true));
                LinkEvents();
            }
            return result;
        }

        #region Events

        public override void LinkEvents()
        {
            base.LinkEvents();
            RoadsideShopItem shop = GetShopItem();

            shop.UpdateDialog += FillCells;
            shop.OnAdditionalCellBought += HandleOnAdditionalCellBought;
            shop.CellHasBeenBought += HandleOnCellHasBeenBought;
            shop.BlockCell += Block;
            shop.OnBlockSettingsAndSaleMenues += BlockMenues;
            shop.DropRequirements += HandleOnDropRequirements;
            shop.OnCoinsCollected += HandleOnCoinsCollected;
            // The medal drag-drop event is static, so this subscription keeps the controller
            // reachable until UnLinkEvents removes it.
            RoadsideShopAdvMedalDragDrop.OnRoadsideMedalDragDropped += HandleOnMedalDropped;

            // Click handlers are appended to the buttons' lists, so UnLinkEvents clears those
            // lists to keep them from piling up when the dialog is linked again.
            _view.PopUpPanel.CloseButton.onClick.Add(new EventDelegate(() => ShowPopUpPanel(false)));
            _view.PopUpPanel.SalePanel.CountMinus.onClick.Add(new EventDelegate(() => ChangeSaleCount(-1)));
            _view.PopUpPanel.SalePanel.CountPlus.onClick.Add(new EventDelegate(() => ChangeSaleCount(1)));
            _view.PopUpPanel.SalePanel.CostMinus.onClick.Add(new EventDelegate(() => ChangeSaleCost(-1)));
            _view.PopUpPanel.SalePanel.CostPlus.onClick.Add(new EventDelegate(() => ChangeSaleCost(1)));
            _view.PopUpPanel.SalePanel.SendButton.onClick.Add(new EventDelegate(SendToSale));
            // Both speed-up buttons share SpeedUpAdvertCooldown and pass themselves in, because
            // each button tracks its own confirmation step.
            _view.PopUpPanel.SalePanel.SpeedUpButton.onClick.Add(new EventDelegate(() => SpeedUpAdvertCooldown(_view.PopUpPanel.SalePanel.SpeedUpButton)));

            _view.SettingsPanel.CloseButton.onClick.Add(new EventDelegate(() => ShowSettingsPanel(false)));
            _view.SettingsPanel.CleanButton.onClick.Add(new EventDelegate(CancelSelling));

            _view.SpeedUpNextAdvButton.onClick.Add(new EventDelegate(() => SpeedUpAdvertCooldown(_view.SpeedUpNextAdvButton)));
        }

        public override void UnLinkEvents()
        {
            // Handlers are removed from the shop item GetShopItem returns at this moment, and the
            // base teardown runs after the button lists are cleared.
            RoadsideShopItem shop = GetShopItem();

            shop.UpdateDialog -= FillCells;
            shop.OnAdditionalCellBought -= HandleOnAdditionalCellBought;
            shop.CellHasBeenBought -= HandleOnCellHasBeenBought;
            shop.BlockCell -= Block;
            shop.OnBlockSettingsAndSaleMenues -= BlockMenues;
            shop.DropRequirements -= HandleOnDropRequirements;
            shop.OnCoinsCollected -= HandleOnCoinsCollected;
            RoadsideShopAdvMedalDragDrop.OnRoadsideMedalDragDropped -= HandleOnMedalDropped;

            _view.PopUpPanel.CloseButton.onClick.Clear();
            _view.PopUpPanel.SalePanel.CountMinus.onClick.Clear();
            _view.PopUpPanel.SalePanel.CountPlus.onClick.Clear();
            _view.PopUpPanel.SalePanel.CostMinus.onClick.Clear();
            _view.PopUpPanel.SalePanel.CostPlus.onClick.Clear();
            _view.PopUpPanel.SalePanel.SendButton.onClick.Clear();
            _view.PopUpPanel.SalePanel.SpeedUpButton.onClick.Clear();
            _view.SettingsPanel.CloseButton.onClick.Clear();
            _view.SettingsPanel.CleanButton.onClick.Clear();
            _view.SpeedUpNextAdvButton.onClick.Clear();

            base.UnLinkEvents();
        }

        #endregion

        public override void Fill(DialogView.Settings settings)
        {
            base.Fill(settings);
            RoadsideShopItem shop = GetShopItem();
            _view.TitleView.Title.SetKey(shop.RoadsideShopType.Name);

            // For a friend's visit the advert controls are hidden and the owner block is shown;
            // both popups start closed before the cells are built.
            bool friendModeActive = Toolbox.Instance.isFriendModeActive;
            _view.AdvertStuffParent.SetActive(!friendModeActive);
            _view.ShopOwnerFriendObject.SetActive(friendModeActive);

            ShowPopUpPanel(false);
            ShowSettingsPanel(false);
            FillCells();
        }

        #region Cells

        /// <summary>
        /// Rebuilds the whole cell grid from shop.Cells: old avatars, cell subscriptions and grid
        /// children go first, then one view is added per cell, plus a buy slot when the owner still
        /// has room.
        /// </summary>
        private void FillCells()
        {
            // Shop events can arrive while no view exists; the rebuild is skipped then.
            if (_view == null)
            {
                return;
            }

            RoadsideShopItem shop = GetShopItem();
            bool friendModeActive = Toolbox.Instance.isFriendModeActive;

            ClearAvatarControllers();
            if (friendModeActive)
            {
                AddAvatar(Toolbox.Instance.DynamicData.PlayerData.AsFriendableItem(), _view.ShopOwnerFriendAvatarPivot, true);
            }
            // Unsubscribing before the cells are added again keeps each cell linked to
            // HandleOnCellBlock at most once.
            UnLinkCells();
            RemoveGridChildren(_view.ResourceGrid);

            for (int i = 0; i < shop.Cells.Count; i++)
            {
                AddCell(shop.Cells[i], friendModeActive);
            }

            // Example: with 3 cells and MaxCountOfCells 4 the owner gets one extra slot whose
            // button buys a cell at CostCell; at 4 cells, or on a friend's visit, no slot is
            // added.
            if (!friendModeActive && shop.Cells.Count < shop.RoadsideShopType.MaxCountOfCells)
            {
                GameObject go = NGUITools.AddChild(_view.ResourceGrid.gameObject, _cellPrefab);
                RoadsideShopCellView cellView = go.GetComponent<RoadsideShopCellView>();
                // Passing null hides every sub-view, so only BuyCell is visible on this slot.
                ShowOnly(cellView, null);
                cellView.BuyCell.SetActive(true);

                ButtonWithCost buyButton = cellView.BuyCell.GetComponentInChildren<ButtonWithCost>();
                buyButton.Cost = shop.CostCell;
                buyButton.onClick.Clear();
                buyButton.onClick.Add(new EventDelegate(() =>
                {
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                    shop.BuyAdditionalCell();
                }));
            }

            // The grid lays out its new children, and the advert timer and state labels are
            // refreshed after the cells change.
            _view.ResourceGrid.repositionNow = true;
            _view.UpdateTimerAndStartRoutine();
            UpdateAdvertState();
        }

        /// <summary>
        /// Chooses a sub-view and click action from the cell state and friend mode. For the owner
        /// an empty cell opens the sale menu and a full cell opens settings, while a friend can buy
        /// from a full cell. Any other state shows a reward view, where only the owner can collect
        /// coins.
        /// </summary>
        private void AddCell(RoadsideShopCellItem cell, bool friendModeActive)
        {
            RoadsideShopItem shop = GetShopItem();
            GameObject go = NGUITools.AddChild(_view.ResourceGrid.gameObject, _cellPrefab);
            // The id is padded to four digits in the object name, e.g. id 7 gives 0007_ in front
            // of the prefab name.
            go.name = cell.Id.ToString("D4") + "_" + go.name;
            RoadsideShopCellView cellView = go.GetComponent<RoadsideShopCellView>();
            // The drop container keeps the cell so a dropped advert medal and GetCellPosition can
            // find it.
            cellView.GetComponentInChildren<RoadsideShopCellDropContainer>().CellItem = cell;
            // The subscription is recorded in _shownCells so UnLinkCells can undo it.
            cell.Block += HandleOnCellBlock;
            _shownCells.Add(cell);

            RoadsideShopDialogCellView subView = null;
            EventDelegate.Callback onClick = null;

            if (cell.State == RoadsideShopCellState.EMPTY)
            {
                subView = cellView.EmptyCell;
                if (!friendModeActive)
                {
                    onClick = () => OpenSaleMenu(cell);
                }
            }
            else if (cell.State == RoadsideShopCellState.FULL)
            {
                // A full cell with a running advert uses the advert view instead of the plain full
                // view.
                subView = cell.IsAdvertising ? cellView.WithAdvertCell : cellView.FullCell;
                if (friendModeActive)
                {
                    onClick = () => shop.BuyItem(cell);
                }
                else
                {
                    onClick = () => OpenSettingsMenu(cell);
                }
            }
            else
            {
                subView = friendModeActive ? cellView.RewardCellFriend : cellView.RewardCell;
                if (!friendModeActive)
                {
                    onClick = () => shop.CollectCoins(cell);
                }
                // The buyer's avatar appears only once that buyer's data has been loaded into
                // LoadedBuyerData.
                if (cell.LoadedBuyerData != null)
                {
                    AddAvatar(cell.LoadedBuyerData, subView.UserAvatarPivot, false);
                }
            }

            ShowOnly(cellView, subView);

            // Empty cells keep their prefab labels; a full or reward cell with no price shows 0.
            if (cell.Item != null && cell.State != RoadsideShopCellState.EMPTY)
            {
                subView.Icon.SetSprite(cell.Item.GetPrefabForUIName());
                subView.Count.text = "x" + cell.Item.Count;
                subView.Description.SetKey(cell.Item.GetName());
                subView.Cost.text = cell.CostOfItem == null ? "0" : cell.CostOfItem.Count.ToString();
            }

            subView.Button.onClick.Clear();
            if (onClick != null)
            {
                subView.Button.onClick.Add(new EventDelegate(() =>
                {
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                    onClick();
                }));
            }
            // The button stays disabled while the cell is blocked or when no action was chosen,
            // such as an empty cell on a friend's visit.
            subView.Button.EnableButton(!cell.IsBlocked && onClick != null);
        }

        /// <summary>
        /// Activates only the sub-view equal to subView and hides the rest and the buy slot; null
        /// hides them all.
        /// </summary>
        private void ShowOnly(RoadsideShopCellView cellView, RoadsideShopDialogCellView subView)
        {
            cellView.BuyCell.SetActive(false);
            cellView.EmptyCell.gameObject.SetActive(cellView.EmptyCell == subView);
            cellView.FullCell.gameObject.SetActive(cellView.FullCell == subView);
            cellView.RewardCell.gameObject.SetActive(cellView.RewardCell == subView);
            cellView.WithAdvertCell.gameObject.SetActive(cellView.WithAdvertCell == subView);
            cellView.LockedCell.gameObject.SetActive(cellView.LockedCell == subView);
            cellView.RewardCellFriend.gameObject.SetActive(cellView.RewardCellFriend == subView);
        }

        /// <summary>
        /// Returns the world position of the drop container holding the cell with this id, or the
        /// grid's own position when no shown cell matches.
        /// </summary>
        private Vector3 GetCellPosition(int cellId)
        {
            RoadsideShopCellDropContainer[] containers = _view.ResourceGrid.GetComponentsInChildren<RoadsideShopCellDropContainer>();
            for (int i = 0; i < containers.Length; i++)
            {
                if (containers[i].CellItem != null && containers[i].CellItem.Id == cellId)
                {
                    return containers[i].transform.position;
                }
            }
            return _view.ResourceGrid.transform.position;
        }

        #endregion

        #region Sale menu

        /// <summary>
        /// Clears any earlier pick, shows the popup and fills the barn and silo lists; the sale
        /// panel stays hidden until a resource is picked.
        /// </summary>
        private void OpenSaleMenu(RoadsideShopCellItem cell)
        {
            _selectedCell = cell;
            _saleResourceType = null;
            ShowPopUpPanel(true);
            FillStorageGrid(_view.PopUpPanel.BarnGrid, Toolbox.Instance.PlayerObserverData.ResourceStorageItems.Barn,
                _view.PopUpPanel.OccupancyProgressBarBarn, _view.PopUpPanel.OccupancyLabelBarn);
            FillStorageGrid(_view.PopUpPanel.SiloGrid, Toolbox.Instance.PlayerObserverData.ResourceStorageItems.Silo,
                _view.PopUpPanel.OccupancyProgressBarSilo, _view.PopUpPanel.OccupancyLabelSilo);
            _view.PopUpPanel.SalePanel.gameObject.SetActive(false);
        }

        private void FillStorageGrid(UIGrid grid, ResourceStorageItem storage, UISlider occupancyBar, UILabel occupancyLabel)
        {
            // Old entries are removed even when storage is null, which leaves the grid empty.
            RemoveGridChildren(grid);
            if (storage == null)
            {
                return;
            }

            occupancyBar.value = storage.CurrentOccupationAsFraction;
            occupancyLabel.text = storage.CurrentOccupancy + " / " + storage.CurrentLevelCapasity;

            List<ResourceItem> resources = Toolbox.Instance.PlayerObserverData.ResourceItems.GetAllResourcesOfTypes(storage.ResourceStorageType.TypesToKeep);
            for (int i = 0; i < resources.Count; i++)
            {
                ResourceItem resourceItem = resources[i];
                // Resources with nothing left are skipped, so only ones the player holds can be
                // picked.
                if (resourceItem.Count <= 0)
                {
                    continue;
                }

                GameObject gridItem = NGUITools.AddChild(grid.gameObject, _resourcePrefab);
                BarnStockGridItem script = gridItem.GetComponent<BarnStockGridItem>();
                script.StorageState.SetActive(true);
                script.UpgradeState.SetActive(false);
                script.View.SetSprite(resourceItem.ResourceType.PrefabForUIName);
                script.Count.text = resourceItem.Count.ToString();

                UIButton button = gridItem.GetComponentInChildren<UIButton>();
                button.onClick.Clear();
                // resourceItem is declared inside the loop, so each lambda captures its own entry
                // rather than the last one.
                button.onClick.Add(new EventDelegate(() => SelectResourceForSale(resourceItem.ResourceType)));
            }
            grid.repositionNow = true;
        }

        private void SelectResourceForSale(ResourceType resourceType)
        {
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click_Inside_Interface");
            _saleResourceType = resourceType;
            _saleCount = 1;
            // A new lot starts at count 1 and the type's middle price, raised to 1 if that is
            // lower.
            _saleCost = Mathf.Max(1, resourceType.MiddleCostInRoadsideShop.Count);

            RoadsideShopSalePanelView salePanel = _view.PopUpPanel.SalePanel;
            salePanel.gameObject.SetActive(true);
            salePanel.Icon.SetSprite(resourceType.PrefabForUIName);
            salePanel.Title.text = global::Localization.Get(resourceType.Name);
            // The advert switch starts on only when no advert cooldown is running.
            salePanel.AdvertSwitcher.SetState(!GetShopItem().MustCooldownToAvertiseSomething);
            UpdateSalePanel();
        }

        private int MaxSaleCount()
        {
            int owned = Toolbox.Instance.PlayerObserverData.ResourceItems.Find(_saleResourceType).Count;
            // Upper count is the smaller of what the player owns and the type's shop limit, never
            // below 1: owning 12 with a limit of 10 gives 10, owning 0 still gives 1.
            return Mathf.Max(1, Mathf.Min(owned, _saleResourceType.MaxCountInRoadsideShop));
        }

        private int MaxSaleCost()
        {
            // Price ceiling grows with the count: 5 per unit at count 3 gives 15.
            return Mathf.Max(1, _saleResourceType.MaxCostInRoadsideShop.Count * _saleCount);
        }

        private void ChangeSaleCount(int delta)
        {
            if (_saleResourceType == null)
            {
                return;
            }
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click_Inside_Interface");
            int oldCount = _saleCount;
            _saleCount = Mathf.Clamp(_saleCount + delta, 1, MaxSaleCount());
            // The price keeps its per-unit rate through integer division: cost 7 at count 2 moving
            // to 3 gives 7 / 2 * 3 = 9, then it is clamped between 1 and the new ceiling.
            _saleCost = Mathf.Clamp(_saleCost / oldCount * _saleCount, 1, MaxSaleCost());
            UpdateSalePanel();
        }

        private void ChangeSaleCost(int delta)
        {
            if (_saleResourceType == null)
            {
                return;
            }
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click_Inside_Interface");
            _saleCost = Mathf.Clamp(_saleCost + delta, 1, MaxSaleCost());
            UpdateSalePanel();
        }

        private void UpdateSalePanel()
        {
            RoadsideShopItem shop = GetShopItem();
            RoadsideShopSalePanelView salePanel = _view.PopUpPanel.SalePanel;
            salePanel.Count.text = _saleCount.ToString();
            salePanel.Cost.text = _saleCost.ToString();
            // Each minus or plus button is enabled only while one step in its direction stays
            // within 1 and the current maximum.
            salePanel.CountMinus.EnableButton(_saleCount > 1);
            salePanel.CountPlus.EnableButton(_saleCount < MaxSaleCount());
            salePanel.CostMinus.EnableButton(_saleCost > 1);
            salePanel.CostPlus.EnableButton(_saleCost < MaxSaleCost());

            // During an advert cooldown the switch is replaced by a speed-up block whose cost
            // comes from the time left.
            bool mustCooldown = shop.MustCooldownToAvertiseSomething;
            salePanel.AdvSwitcherStuff.SetActive(!mustCooldown);
            salePanel.AdvSpeedUpStuff.SetActive(mustCooldown);
            salePanel.TimeLotWillBeAdvertised.text = TimeUtils.FormatTime(shop.RoadsideShopType.TimeToAdvertise, 2, true, " ");
            if (mustCooldown)
            {
                salePanel.TimeLeftForAdvertLabel.text = TimeUtils.FormatTime(shop.TimeLeftToCooldownAdvert, 2, true, " ");
                salePanel.SpeedUpButton.Cost = Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(shop.TimeLeftToCooldownAdvert);
            }
        }

        private void SendToSale()
        {
            if (_selectedCell == null || _saleResourceType == null)
            {
                return;
            }
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
            RoadsideShopItem shop = GetShopItem();
            // The switch is ignored while a cooldown runs, so an advert is asked for only when one
            // may start now.
            bool advertise = _view.PopUpPanel.SalePanel.AdvertSwitcher.GetState() && !shop.MustCooldownToAvertiseSomething;
            shop.SellItem(new Requirement(_saleResourceType, _saleCount), _saleCost, _selectedCell, advertise);
            // The popup closes right after the request; the cells are redrawn by the shop's
            // events, not here.
            ShowPopUpPanel(false);
        }

        private void ShowPopUpPanel(bool willBeShown)
        {
            _view.PopUpPanel.gameObject.SetActive(willBeShown);
            // The popup and the review panel are shown alternately; closing also drops the picked
            // resource, so later count and cost clicks are ignored.
            _view.ReviewPanel.SetActive(!willBeShown);
            if (!willBeShown)
            {
                _saleResourceType = null;
            }
        }

        #endregion

        #region Settings menu

        private void OpenSettingsMenu(RoadsideShopCellItem cell)
        {
            _selectedCell = cell;
            // The cell is remembered for CancelSelling before the settings panel draws it.
            ShowSettingsPanel(true);
            _view.SettingsPanel.UpdateView(cell);
        }

        private void ShowSettingsPanel(bool willBeShown)
        {
            _view.SettingsPanel.gameObject.SetActive(willBeShown);
        }

        /// <summary>
        /// Снять товар с продажи: за возврат платят, товар возвращается на склад.
        /// </summary>
        private void CancelSelling()
        {
            // The cell is copied to a local so the spend callback acts on this cell even if
            // _selectedCell changes before it runs.
            RoadsideShopCellItem cell = _selectedCell;
            if (cell == null || cell.Item == null)
            {
                return;
            }
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
            RoadsideShopItem shop = GetShopItem();
            // The return happens in the callback given to Spend together with the
            // CostReturnResources price.
            Toolbox.Instance.RequirementsManager.Spend(shop.RoadsideShopType.CostReturnResources, null, () =>
            {
                // The resource and drop position are read before CancelItemSelling changes the
                // cell.
                Requirement returned = new Requirement(cell.Item.ResourceType, cell.Item.Count);
                Vector3 position = GetCellPosition(cell.Id);
                shop.CancelItemSelling(cell);
                Toolbox.Instance.RequirementsManager.DropAndCollect(returned, position, false, null);
                ShowSettingsPanel(false);
            }, null);
        }

        #endregion

        #region Advertising

        /// <summary>
        /// Shows the can or cannot advertise block and the medal arrow by the cooldown flag, and
        /// recomputes the speed-up cost from the time left whenever the cells are rebuilt.
        /// </summary>
        private void UpdateAdvertState()
        {
            RoadsideShopItem shop = GetShopItem();
            bool mustCooldown = shop.MustCooldownToAvertiseSomething;
            _view.CanAdvertState.SetActive(!mustCooldown);
            _view.CannotAdvertState.SetActive(mustCooldown);
            _view.AdvertMedalArrow.SetActive(!mustCooldown);
            _view.TimeToAdvertizeLabel.text = TimeUtils.FormatTime(shop.RoadsideShopType.TimeToAdvertise, 2, true, " ");
            _view.SpeedUpNextAdvButton.Cost = Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(shop.TimeLeftToCooldownAdvert);
        }

        private void SpeedUpAdvertCooldown(ButtonWithConfirmationAndCost button)
        {
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
            // Two presses are needed: the first turns on the button's confirmation, the second
            // turns it off and asks the shop to end the cooldown.
            if (!button.IsConfirmationActive)
            {
                button.IsConfirmationActive = true;
            }
            else
            {
                button.IsConfirmationActive = false;
                GetShopItem().AccelerateAdvertiseCooldown();
            }
        }

        private void HandleOnMedalDropped(RoadsideShopAdvMedalDragDrop medal, RoadsideShopCellDropContainer container)
        {
            // The medal always snaps back to its anchor; an advert is tried only when it lands on
            // a container holding a cell and no friend's shop is being visited.
            medal.transform.position = _view.AdvertMedalAnchor.position;
            if (container != null && container.CellItem != null && !Toolbox.Instance.isFriendModeActive)
            {
                GetShopItem().TryToAdvertise(container.CellItem);
            }
        }

        #endregion

        #region Shop events

        private void HandleOnAdditionalCellBought(RoadsideShopCellItem cell)
        {
            FillCells();
        }

        private void HandleOnCellHasBeenBought(RoadsideShopCellItem cell)
        {
            FillCells();
        }

        private void HandleOnDropRequirements(int cellId, List<Requirement> requirements)
        {
            // Each requirement the shop sends is dropped from the same cell position.
            Vector3 position = GetCellPosition(cellId);
            for (int i = 0; i < requirements.Count; i++)
            {
                Toolbox.Instance.RequirementsManager.DropAndCollect(requirements[i], position, false, null);
            }
        }

        /// <summary>
        /// Монеты за проданный товар падают из ячейки, ячейка снова пуста.
        /// </summary>
        private void HandleOnCoinsCollected(RoadsideShopCellItem cell, int coinsCount)
        {
            // Coins drop only when the cell has a price; the reset to empty happens either way,
            // and a start time of -1 makes IsAdvertising false.
            if (cell.CostOfItem != null)
            {
                Toolbox.Instance.RequirementsManager.DropAndCollect(cell.CostOfItem, GetCellPosition(cell.Id), false, null);
            }
            cell.State = RoadsideShopCellState.EMPTY;
            cell.StartTimeForAdvertise = -1;
        }

        private void Block(bool willBeBlocked)
        {
            // Blocks the whole view while the shop asks for it; nothing happens when no view
            // exists.
            if (_view != null)
            {
                _view.Block(willBeBlocked);
            }
        }

        /// <summary>A cell blocked while its request goes, or freed by the answer, is shown anew.</summary>
        private void HandleOnCellBlock(bool willBeBlocked)
        {
            FillCells();
        }

        private void UnLinkCells()
        {
            // Removes this dialog's Block handler from every cell AddCell linked, then forgets
            // them.
            for (int i = 0; i < _shownCells.Count; i++)
            {
                _shownCells[i].Block -= HandleOnCellBlock;
            }
            _shownCells.Clear();
        }

        private void BlockMenues(bool willBeBlocked)
        {
            if (_view != null)
            {
                // Only the buttons that send requests are disabled: sending a lot, cancelling a
                // sale and speeding up the advert.
                _view.PopUpPanel.SalePanel.SendButton.EnableButton(!willBeBlocked);
                _view.SettingsPanel.CleanButton.EnableButton(!willBeBlocked);
                _view.SpeedUpNextAdvButton.EnableButton(!willBeBlocked);
            }
        }

        #endregion

        private void AddAvatar(FriendableItem friend, UIWidget pivot, bool isNameVisible)
        {
            FriendAvatarController avatar = new FriendAvatarController(friend, pivot.gameObject,
                new FriendAvatarController.SettingsData(null, FriendAvatarController.PrefabType.SimpleLine, 15, 80, pivot.depth));
            avatar.Instantiate();
            avatar.SetPartsVisibility(new FriendAvatarController.PartsVisibility(false, isNameVisible, false, false));
            // Kept so the next rebuild or ClearDialog destroys this avatar.
            _avatarControllers.Add(avatar);
        }

        private void ClearAvatarControllers()
        {
            for (int i = 0; i < _avatarControllers.Count; i++)
            {
                _avatarControllers[i].Destroy(null);
            }
            _avatarControllers.Clear();
        }

        private void RemoveGridChildren(UIGrid grid)
        {
            // GetComponentsInChildren also returns the grid itself and deeper descendants, so only
            // direct children are destroyed, each taking its subtree with it.
            var children = grid.GetComponentsInChildren<Transform>();
            for (int i = 0; i < children.Length; i++)
            {
                if (children[i].parent == grid.transform)
                    NGUITools.Destroy(children[i].gameObject);
            }
        }

        protected override void ClearDialog()
        {
            // Avatars, cell subscriptions and cell views are released before the base clears the
            // dialog.
            ClearAvatarControllers();
            UnLinkCells();
            RemoveGridChildren(_view.ResourceGrid);
            base.ClearDialog();
        }
    }
}
