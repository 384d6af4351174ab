/*
 * Drives the house dialog by loading the dialog and queue-cell prefabs, filling one slot view per
 * entry of the house item's Slots, and building a grid cell for each chest in the burning queue.
 * Instantiate runs FillDialog, LinkEvents, Update and Block in that order, so the view, slot
 * chests and queue map exist before the first refresh. Later redraws come from the house item's
 * Block, Update and ChestQueueChanged events. Update also re-registers itself with the timer
 * dispatcher at an interval of 1. UnLinkEvents and ClearDialog undo the handlers, subscriptions,
 * spawned chest views and the pending timer.
 */
using System.Linq;
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.NGUIUtils;
using DG.Tweening;
using UnityEngine;

namespace Assets.Entities
{
    public class TarsiHouseDialogController : DialogController
    {
        #region Fields

        /// <summary>
        /// Cloned once per queued chest in FillChestQueue.
        /// </summary>
        private GameObject _burningQueuePrefab;
        private TarsiHouseDialogView _view;
        /// <summary>
        /// Maps each queued chest to its grid cell; UpdateChestQueue treats the first entry it
        /// enumerates as the head of the queue.
        /// </summary>
        private System.Collections.Generic.Dictionary<TarsiChestItem, TarsiHouseDialogQueueCellView> _burnQueueChest;
        /// <summary>
        /// The one pending refresh; Update replaces it on every call so repeated calls keep a
        /// single listener.
        /// </summary>
        private TimerListener _updateTimer;

        #endregion


        #region Constructor

        /// <summary>
        /// Private, so instances come only from CreateDialog.
        /// </summary>
        private TarsiHouseDialogController(TarsiHouseItem item, Controller parent)
            : base(new TarsiHouseDialogItem(item), parent)
        {
            Prefab = Resources.Load<GameObject>("TarsiHouseDialog");
            _burningQueuePrefab = Resources.Load<GameObject>("TarsiHouseDialogChestInQueue");
        }

        #endregion


        #region Factory

        /// <summary>
        /// If the UI manager reports this dialog type already open, that instance is returned and
        /// item and parent are ignored, so a second call does not create a duplicate.
        /// </summary>
        public static TarsiHouseDialogController CreateDialog(TarsiHouseItem item, Controller parent)
        {
            TarsiHouseDialogController sc = null;

            if (MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(TarsiHouseDialogController)))
                sc = MonoSingleton<Toolbox>.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(TarsiHouseDialogController)) as TarsiHouseDialogController;
            else
                sc = new TarsiHouseDialogController(item, parent);

            return sc;
        }

        public override bool Instantiate()
        {
            bool flag = base.Instantiate();
            if (flag)
            {
                // _view must be set before the calls below, since each of them reads it.
                _view = GameObject.GetComponent<TarsiHouseDialogView>();
                FillDialog();
                LinkEvents();
                Update();

                var sItem = (Item as TarsiHouseDialogItem).TarsiHouseItem;
                // Applies the current block state, so a dialog opened while a request is pending
                // starts with its controls disabled.
                Block(sItem.IsBlocked);
            }

            return flag;
        }

        #endregion


        public override void LinkEvents()
        {
            base.LinkEvents();

            var item = (Item as TarsiHouseDialogItem).TarsiHouseItem;

            // Slot views are paired with Slots entries by position, so _view.Slots needs at least
            // as many entries as Slots, in the same order as the dictionary enumerates.
            for (int i = 0; i < item.Slots.Count; i++)
            {
                var currentSlotData = item.Slots.ElementAt(i);
                var currentSlotView = _view.Slots[i];

                TarsiChestItem currentChest = null;
                // The chest is looked up once here and captured by the boost handler, so that
                // handler fills the view with the chest held at link time, not at click time.
                MonoSingleton<Toolbox>.Instance.PlayerObserverData.TarsiChestItems.Rows.TryGetValue(currentSlotData.Value, out currentChest);

                // Play closes this dialog before opening the altar's main dialog.
                currentSlotView.PlayButton.onClick.Add(new EventDelegate(() =>
                {
                    Close();
                    MonoSingleton<Toolbox>.Instance.DynamicData.AltarItem.OpenMainDialog();
                }));

                currentSlotView.OpenButton.onClick.Add(new EventDelegate(() =>
                {
                    MonoSingleton<Toolbox>.Instance.DynamicData.TarsiHouseItem.StartOpenChest(currentSlotData.Key);
                }));

                currentSlotView.BoostButton.onClick.Add(new EventDelegate(() =>
                {
                    currentSlotView.Fill(currentChest);
                    MonoSingleton<Toolbox>.Instance.DynamicData.TarsiHouseItem.BoostOpenChest(currentSlotData.Key);
                }));

                // Chest is created by the slot view's Fill, which FillDialog has already run for
                // every slot before this point.
                if (currentSlotView.Chest != null)
                {
                    currentSlotView.Chest.Button.onClick.Add(new EventDelegate(() =>
                        {
                            MonoSingleton<Toolbox>.Instance.DynamicData.TarsiHouseItem.FinishOpenChest(currentSlotData.Key);
                        }));
                }
            }

            _view.CloseButton.onClick.Add(new EventDelegate(Close));
            // These subscriptions are removed in UnLinkEvents; each LinkEvents needs a matching
            // UnLinkEvents or handlers run twice.
            item.Block += Block;
            item.Update += Update;
            item.ChestQueueChanged += FillChestQueue;
        }

        private void FillDialog()
        {
            if (_view != null)
            {
                var item = (Item as TarsiHouseDialogItem).TarsiHouseItem;

                _view.TitleLabel.key = item.Type.Name;
                // Turning the label off and on reruns its enable logic, so the new key takes
                // effect at once.
                _view.TitleLabel.enabled = false;
                _view.TitleLabel.enabled = true;

                _view.AddTarsi(this);

                for (int i = 0; i < item.Slots.Count; i++)
                {
                    var cId = item.Slots.ElementAt(i).Value;
                    TarsiChestItem currentChest = null;
                    // Chest ids of zero or below mark an empty slot; currentChest stays null and
                    // the slot shows its empty state.
                    if (cId > 0)
                    {
                        MonoSingleton<Toolbox>.Instance.PlayerObserverData.TarsiChestItems.Rows.TryGetValue(cId, out currentChest);
                    }
                    _view.Slots[i].Fill(currentChest);
                }

                FillChestQueue();
            }
        }

        /// <summary>
        /// Rebuilds the queue grid from scratch and slides the queue panel in or out depending on
        /// whether any chest is burning.
        /// </summary>
        private void FillChestQueue()
        {
            var item = (Item as TarsiHouseDialogItem).TarsiHouseItem;

            if (_view != null)
            {
                // Old cells are destroyed and the map emptied first; without this each call would
                // stack a second set of cells.
                if (_burnQueueChest != null)
                {
                    _burnQueueChest.Clear();
                    ClearBurnQueueGrid();
                }
                else
                {
                    _burnQueueChest = new System.Collections.Generic.Dictionary<TarsiChestItem, TarsiHouseDialogQueueCellView>();
                }

                var chests = MonoSingleton<Toolbox>.Instance.PlayerObserverData.TarsiChestItems.SelectChestsInBurningQueue();

                for (int i = 0; i < chests.Count; i++)
                {
                    var chest = chests[i];
                    var cellGo = NGUITools.AddChild(_view.ChestsQueueGrid.gameObject, _burningQueuePrefab);
                    var cellView = cellGo.GetComponent<TarsiHouseDialogQueueCellView>();
                    if (cellView != null)
                    {
                        // Only the first chest returned (i == 0) gets the head-of-queue look.
                        cellView.Fill(chest, i == 0);
                    }

                    _burnQueueChest.Add(chest, cellView);
                }

                // Asks the grid to lay out the newly added cells.
                _view.ChestsQueueGrid.repositionNow = true;

                // With chests, the panel is activated only once the slide-in finishes; with none,
                // it is hidden at once and slid back.
                if (chests.Count > 0)
                {
                    _view.TranslateChestPanelScript.MoveForward(() =>
                        {
                            _view.ChestQueuePanelObject.SetActive(true);
                        }, Ease.OutBack);
                }
                else
                {
                    _view.ChestQueuePanelObject.SetActive(false);
                    _view.TranslateChestPanelScript.MoveBackward(null, Ease.InBack);
                }
            }
        }

        #region Events handlers and timers

        /// <summary>
        /// While the house is blocked the slots are left as they are, so a pending request does not
        /// redraw stale data; either way the refresh is rescheduled.
        /// </summary>
        public override void Update()
        {
            base.Update();

            var item = (Item as TarsiHouseDialogItem).TarsiHouseItem;

            if (!item.IsBlocked)
            {
                for (int i = 0; i < item.Slots.Count; i++)
                {
                    var cId = item.Slots.ElementAt(i).Value;
                    TarsiChestItem currentChest = null;
                    if (cId > 0)
                    {
                        MonoSingleton<Toolbox>.Instance.PlayerObserverData.TarsiChestItems.Rows.TryGetValue(cId, out currentChest);
                    }
                    _view.Slots[i].Fill(currentChest);
                }

                UpdateChestQueue();
            }

            // Removing the old listener first keeps event-driven and timer-driven calls from
            // leaving two timers pending.
            if (_updateTimer != null)
            {
                MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_updateTimer);
            }

            _updateTimer = MonoSingleton<TimerDispatcher>.Instance.AddListner(1, Update);
        }

        /// <summary>
        /// Only refills existing cells with fresh timer values; adding or removing cells is
        /// FillChestQueue's job. It relies on _burnQueueChest, which FillDialog creates whenever
        /// _view is set.
        /// </summary>
        private void UpdateChestQueue()
        {
            if (_view != null)
            {
                for (int i = 0; i < _burnQueueChest.Count; i++)
                {
                    var pair = _burnQueueChest.ElementAt(i);
                    pair.Value.Fill(pair.Key, i == 0);
                }
            }
        }

        #endregion

        protected override void ClearDialog()
        {
            base.ClearDialog();
            // Grid cells are destroyed before the slot chests.
            ClearBurnQueueGrid();

            if (_view != null)
            {
                _view.RemoveTarsi();

                for (int i = 0; i < _view.Slots.Count; i++)
                {
                    var currentSlotView = _view.Slots[i];

                    if (currentSlotView.Chest != null)
                    {
                        // The animation is stopped before the chest object is destroyed.
                        currentSlotView.Chest.StopAnimation();
                        NGUITools.Destroy(currentSlotView.Chest.gameObject);
                    }
                }
            }

            // Cancels the pending refresh so Update does not fire after the dialog is torn down.
            if (_updateTimer != null)
            {
                MonoSingleton<TimerDispatcher>.Instance.RemoveListener(_updateTimer);
            }
        }

        /// <summary>
        /// Destroys every child of the queue grid, taking index 0 each pass until the list is
        /// empty; requires _view to be set.
        /// </summary>
        private void ClearBurnQueueGrid()
        {
            var children = _view.ChestsQueueGrid.gameObject.GetChildren();

            while (children.Count > 0)
            {
                NGUITools.Destroy(children[0]);
                children.RemoveAt(0);
            }
        }

        /// <summary>
        /// Mirrors LinkEvents; Clear drops every handler on these buttons, not only the ones
        /// LinkEvents added.
        /// </summary>
        public override void UnLinkEvents()
        {
            base.UnLinkEvents();

            var item = (Item as TarsiHouseDialogItem).TarsiHouseItem;

            for (int i = 0; i < _view.Slots.Count; i++)
            {
                var currentSlotView = _view.Slots[i];

                currentSlotView.PlayButton.onClick.Clear();
                currentSlotView.OpenButton.onClick.Clear();
                currentSlotView.BoostButton.onClick.Clear();

                if (currentSlotView.Chest != null)
                {
                    currentSlotView.Chest.Button.onClick.Clear();
                }
            }

            _view.CloseButton.onClick.Clear();
            item.Block -= Block;
            item.Update -= Update;
            item.ChestQueueChanged -= FillChestQueue;
        }

        #region Private methods

        private void Block(bool willBeBlocked)
        {
            if (_view != null)
            {
                // Blocking disables everything, so flag is true only when controls should be
                // usable.
                bool flag = !willBeBlocked;

                _view.CloseButton.EnableButton(flag);

                for (int i = 0; i < _view.Slots.Count; i++)
                {
                    var currentSlotView = _view.Slots[i];

                    if (currentSlotView.Chest != null)
                    {
                        currentSlotView.Chest.EnableCollider(flag);
                    }

                    currentSlotView.BoostButton.EnableButton(flag);
                    currentSlotView.OpenButton.EnableButton(flag);
                    currentSlotView.PlayButton.EnableButton(flag);
                }
            }
        }

        #endregion
    }
}
