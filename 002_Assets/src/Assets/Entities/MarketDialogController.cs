/*
 * Dialog listing the lots on sale in a market, showing the countdown to the next list refresh, a
 * paid boost and an ad boost. Each cell shows the seller's avatar, the cost, the count and the
 * item. CreateDialog reuses an existing instance, rebinding it to the new market item and
 * relinking events if it is shown, and otherwise builds a new controller. Instantiate fills the
 * view and then links events. Fill draws the title, starts the one-second timer chain, sets button
 * states and asks the item for a list update, and cells are rebuilt whenever the item raises
 * OnMarketCellsUpdated. UnLinkEvents clears button delegates, item events and the pending timer.
 * ClearDialog destroys avatars, grid children and the empty-state character.
 */
using Assets.Arch.Events;
using Assets.Arch.Interop.Timers;
using Assets.Common;
using Assets.Entities;
using Assets.NGUIUtils;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Entities
{
    public class MarketDialogController : DialogController
    {
        /// <summary>
        /// One avatar controller per cell, keyed by cell id. The map is emptied and its controllers
        /// destroyed before each rebuild, so a repeated cell id within one list would throw on Add.
        /// </summary>
        private Dictionary<int, FriendAvatarController> _cellsOwnerControllers;

        /// <summary>
        /// The pending one-second tick. At most one is registered, because each tick removes the
        /// previous listener before adding the next.
        /// </summary>
        private TimerListener _timer;

        private CharacterBaseController _emptyMarketCharacterController;

        private GameObject _cellPrefab;

        /// <summary>
        /// Private, so instances come only through CreateDialog, which reuses an existing one.
        /// </summary>
        private MarketDialogController(MarketDialogItem item)
            : base(item, Toolbox.Instance.UserInterfacesManagerController)
        {
            Prefab = Resources.Load<GameObject>("MarketDialog");
            _cellPrefab = Resources.Load<GameObject>("RoadsideShopCell");
            _cellsOwnerControllers = new Dictionary<int, FriendAvatarController>();
        }

        private MarketDialogView _view
        {
            get
            {
                return _uniView as MarketDialogView;
            }
        }

        private MarketItem GetMarketItem()
        {
            return (Item as MarketDialogItem).MarketItem;
        }

        public static MarketDialogController CreateDialog(MarketDialogItem item)
        {
            MarketDialogController result = null;

            // An existing market dialog is retargeted instead of duplicated. If it is shown,
            // events are unlinked before the item swap so the handlers leave the old market. They
            // are then linked to the new market, and the timer label is redrawn at once.
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(MarketDialogController)))
            {
                result = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(MarketDialogController)) as MarketDialogController;
                bool isOpened = Toolbox.Instance.UserInterfacesManager.IsSpecialDialogOpened(typeof(MarketDialogController));
                if (isOpened)
                    result.UnLinkEvents();
                (result.Item as MarketDialogItem).MarketItem = item.MarketItem;
                if (isOpened)
                {
                    result.LinkEvents();
                    result.HandleOnTimerIntervalElapsed();
                }
            }
            else
                result = new MarketDialogController(item);

            return result;
        }

        public override bool Instantiate()
        {
            bool result = base.Instantiate();

            if (result)
            {
                MarketItem itemData = GetMarketItem();
                Fill(new DialogView.Settings(true, true));
                LinkEvents();
            }
            return result;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();
            var itemData = GetMarketItem();

            // Two-tap confirmation: the first click only arms it, and the second boosts the list
            // update and disarms it.
            _view.BoostButton.onClick.Add(new EventDelegate(() =>
            {
                if (!_view.BoostButton.IsConfirmationActive)
                {
                    _view.BoostButton.IsConfirmationActive = true;
                }
                else
                {
                    itemData.BoostUpdate();
                    _view.BoostButton.IsConfirmationActive = false;
                }
            }));
            // The ad result is not handled here. MarketController subscribes the item's own ad
            // start and end handlers.
            _view.BoostByAdsButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.ADsManager.ShowADs(ADsManager.PlaceType.WorldMarketUpdate);
            }));

            itemData.OnMarketCellsUpdated += HandleOnMarketCellsUpdated;
            itemData.UpdateTimer += HandleOnTimerIntervalElapsed;

            itemData.Block += Block;

            Toolbox.Instance.ADsManager.OnRewardedVideoAvailabilityChanged += SetAvailabilityAdsButton;
        }

        private void SetAvailabilityAdsButton(bool isVisible)
        {
            // The ads state shows only when availability is reported and an ad is ready for the
            // market-update placement. The no-ads state is its exact negation, so exactly one of
            // the two is active.
            _view.HasAdsState.SetActive(isVisible && Toolbox.Instance.ADsManager.HasReadyADs(ADsManager.PlaceType.WorldMarketUpdate));
            _view.HasNoAdsState.SetActive(!(isVisible && Toolbox.Instance.ADsManager.HasReadyADs(ADsManager.PlaceType.WorldMarketUpdate)));
        }

        public override void UnLinkEvents()
        {
            // Clear drops every click delegate, so the next LinkEvents adds fresh ones without
            // stacking.
            _view.BoostButton.onClick.Clear();
            _view.BoostByAdsButton.onClick.Clear();

            MarketItem itemData = GetMarketItem();
            itemData.OnMarketCellsUpdated -= HandleOnMarketCellsUpdated;
            itemData.UpdateTimer -= HandleOnTimerIntervalElapsed;

            itemData.Block -= Block;

            // Removing the pending tick ends the self-renewing timer chain.
            if (_timer != null)
            {
                TimerDispatcher.Instance.RemoveListener(_timer);
                _timer = null;
            }
            Toolbox.Instance.ADsManager.OnRewardedVideoAvailabilityChanged -= SetAvailabilityAdsButton;
            base.UnLinkEvents();
        }

        private void FillCells()
        {
            MarketItem itemData = GetMarketItem();

            ClearAvatarControllers();
            RemoveGridChildren(_view.CellsGrid);

            // Null and empty cell lists both count as nothing to show. The loop below guards
            // against null the same way.
            bool nothingToShow = itemData.Cells == null || itemData.Cells.Count == 0;

            _view.EmptyStateStuff.SetActive(nothingToShow);

            if (nothingToShow)
            {
                // Any earlier empty-state character is destroyed before a new one is made, so
                // repeated empty refreshes don't pile up controllers.
                if (_emptyMarketCharacterController != null)
                    _emptyMarketCharacterController.Destroy(null);
                _emptyMarketCharacterController = Toolbox.Instance.DynamicData.CharacterItems.FindCharacter(1).CreateDialogController(this, false, CharacterRenderToTexture.PivotType.Legs, false);
                _emptyMarketCharacterController.Instantiate();
                _emptyMarketCharacterController.PlayAnimation(CharacterType.AnimationEmotions[CharacterEmotion.Greeting], null);

                // The character is rendered to a texture, which the view's empty-state texture
                // displays.
                _view.EmptyCharacterTexture.mainTexture = _emptyMarketCharacterController.AsTexture();

                _view.EmptyCharacterTexture.gameObject.SetActive(true);
            }

            for (int i = 0; itemData.Cells != null && i < itemData.Cells.Count; i++)
            {
                // Copied into a local inside the loop so each click delegate captures its own
                // cell's seller rather than the shared index.
                var curMarketCellItem = itemData.Cells[i];

                GameObject go = NGUITools.AddChild(_view.CellsGrid.gameObject, _cellPrefab);
                RoadsideShopCellView cellView = go.GetComponent<RoadsideShopCellView>();

                // Each new cell shows only its full-cell variant, and every other variant is
                // turned off.
                cellView.BuyCell.SetActive(false);
                cellView.EmptyCell.gameObject.SetActive(false);
                cellView.FullCell.gameObject.SetActive(true);
                cellView.LockedCell.gameObject.SetActive(false);
                cellView.RewardCell.gameObject.SetActive(false);
                cellView.WithAdvertCell.gameObject.SetActive(false);
                cellView.RewardCellFriend.gameObject.SetActive(false);

                RoadsideShopDialogCellView subView = cellView.FullCell;

                // The sub-view's own button is hidden and the field is repointed to the
                // background's UIButton, so clicking anywhere on the cell background visits the
                // seller.
                subView.Button.gameObject.SetActive(false);

                subView.Button = subView.BackgroundForCell.GetComponent<UIButton>();
                subView.Button.onClick.Clear();
                subView.Button.onClick.Add(new EventDelegate(() =>
                {
                    Toolbox.Instance.VisitFriend(curMarketCellItem.Seller, Toolbox.ActionType.None);
                }));

                subView.Cost.text = curMarketCellItem.Lot.CostOfItem.Count.ToString();
                subView.Count.text = curMarketCellItem.Lot.Item.Count.ToString();
                subView.Description.SetKey(curMarketCellItem.Lot.Item.GetName());
                subView.Icon.SetSprite(curMarketCellItem.Lot.Item.GetPrefabForUIName());

                // The avatar is placed on the cell's pivot and uses the pivot's widget depth, so
                // it layers with the cell.
                FriendAvatarController fc = new FriendAvatarController(curMarketCellItem.Seller, subView.UserAvatarPivot.gameObject, new FriendAvatarController.SettingsData(null, FriendAvatarController.PrefabType.SimpleLine, 15, 80, subView.UserAvatarPivot.depth));
                fc.Instantiate();
                fc.SetPartsVisibility(new FriendAvatarController.PartsVisibility(false, true, false, false));

                _cellsOwnerControllers.Add(curMarketCellItem.Id, fc);
            }

            // Tells the NGUI grid to lay out its new children on its next update.
            _view.CellsGrid.repositionNow = true;
        }

        void HandleOnMarketCellsUpdated(List<MarketCellItem> cells)
        {
            FillCells();
        }

        void HandleOnTimerIntervalElapsed()
        {
            MarketItem itemData = GetMarketItem();

            // The remaining time drives both the label and the boost cost.
            var elapsed = itemData.TimeBeforeUpdate;
            _view.TimerLabel.text = TimeUtils.FormatTime(elapsed, 1, true, " ");
            _view.BoostButton.Cost = Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(elapsed);

            // At zero or below the item is asked for a fresh list, and the tick chain keeps
            // running afterwards.
            if (elapsed <= 0)
            {
                itemData.ListUpdate();
            }

            // The method reschedules itself, replacing the pending listener each time. Calling it
            // directly, as Fill and CreateDialog do, restarts the chain instead of adding a second
            // one.
            if (_timer != null)
                TimerDispatcher.Instance.RemoveListener(_timer);
            _timer = TimerDispatcher.Instance.AddListner(1d, HandleOnTimerIntervalElapsed);
        }

        public override void Fill(DialogView.Settings settings)
        {
            base.Fill(settings);
            MarketItem itemData = GetMarketItem();
            _view.TitleView.Title.SetKey(itemData.MarketType.Name);

            HandleOnTimerIntervalElapsed();
            SetAvailabilityAdsButton(Toolbox.Instance.ADsManager.HasReadyADs(ADsManager.PlaceType.WorldMarketUpdate));

            // The buttons start out matching the item's current block state, and later changes
            // arrive through the Block event.
            Block(itemData.IsBlocked);

            GetMarketItem().ListUpdate();
        }

        private void Block(bool willBeBlocked)
        {
            _view.BoostButton.EnableButton(!willBeBlocked, true);
            _view.BoostByAdsButton.EnableButton(!willBeBlocked, true);
        }

        private void RemoveGridChildren(UIGrid grid)
        {
            // GetComponentsInChildren also returns the grid's own transform and deeper
            // descendants. Only direct children are destroyed, which removes their subtrees with
            // them.
            var children = grid.GetComponentsInChildren<Transform>();
            for (int i = 0; i < children.Length; i++)
            {
                if (children[i].parent == grid.transform)
                    NGUITools.Destroy(children[i].gameObject);
            }
        }

        private void ClearAvatarControllers()
        {
            if (_cellsOwnerControllers != null)
            {
                foreach (KeyValuePair<int, FriendAvatarController> kvp in _cellsOwnerControllers)
                {
                    kvp.Value.Destroy(null);
                }
                _cellsOwnerControllers.Clear();
            }
        }

        protected override void ClearDialog()
        {
            ClearAvatarControllers();
            RemoveGridChildren(_view.CellsGrid);

            // The scroll view sits on the grid's parent, and resetting it returns the list to its
            // start.
            _view.CellsGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();

            // The texture is detached before the character controller that produced it is
            // destroyed.
            if (_emptyMarketCharacterController != null)
            {
                _view.EmptyCharacterTexture.gameObject.SetActive(false);
                _view.EmptyCharacterTexture.mainTexture = null;
                _emptyMarketCharacterController.Destroy(null);
                _emptyMarketCharacterController = null;
            }

            base.ClearDialog();
        }
    }
}
