/*
 * Scene object for the order tree. A push plays its bump animation and effect, and the same push
 * opens the order dialog. LinkEvents hooks Update to the tree item, to resource and order changes,
 * and to each order cell present at link time. Update then sets one flag per cell to show whether
 * that order can be completed now. A callback given to SetCloseDialogCallback is attached to the
 * next dialog opened and then dropped.
 */
namespace Assets.Entities
{
    using Arch.Events;
    using Arch.Interop;
    using System.Linq;
    using System;
    using UnityEngine;

    public class OrderTreeSceneController : PlaceableController, IAnimation
    {
        /// <summary>
        /// The idle and bump state names are hashed with Animator.StringToHash when they are used.
        /// </summary>
        private const string _animationNameIdle = "idle";
        private const string _animationNameBump = "bump";

        private int _animationHash;
        private Animator _animator;

        private InputListener _inputListener;
        private OrderTreeView _treeView;

        private Action _callback;

        public OrderTreeSceneController(OrderTreeItem item)
            : base(item, Toolbox.Instance.SceneController)
        {
            this.Prefab = Resources.Load<GameObject>(item.OrderTreeType.PrefabForSceneName);
        }

        #region Public methods

        public override void InstantiateController()
        {
            base.InstantiateController();

            this._animator = this.GameObject.GetComponentInChildren<Animator>();
            this._treeView = this.GameObject.GetComponent<OrderTreeView>();
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            // Both handlers listen for PushEvent, so one push bumps and interacts. Without an
            // InputListener the object takes no input.
            this._inputListener = this.GameObject.GetComponentInChildren<InputListener>();
            if (this._inputListener != null)
            {
                this._inputListener.AddListener<PushEvent>(this.Bump);
                this._inputListener.AddListener<PushEvent>(this.Interact);
            }

            var itemForRealize = this.Item as OrderTreeItem;
            itemForRealize.Update += this.Update;
            itemForRealize.Block += BlockPlaceableController;
            Toolbox.Instance.PlayerObserverData.ResourceItems.OnResourcesDataChanged += this.Update;

            Toolbox.Instance.DynamicData.OrderItems.OrdersDataChanged += this.Update;
            // Only cells present now are hooked; this class adds no handler for cells created
            // later.
            var cells = Toolbox.Instance.DynamicData.OrderCellItems.Rows.Values.ToList();
            for (var i = 0; i < cells.Count; i++)
            {
                var cell = cells[i];
                cell.Update += this.Update;
            }
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();

            var itemForRealize = this.Item as OrderTreeItem;
            itemForRealize.Block -= BlockPlaceableController;
        }

        /// <summary>
        /// Order matters: the controller looks up its animator and view, takes its place, links
        /// events, and then draws the initial flags with Update.
        /// </summary>
        public override bool Instantiate()
        {
            var isInitialized = base.Instantiate();

            if (isInitialized)
            {
                this.InstantiateController();
                this.OccupyPlace();
                this.LinkEvents();
                this.Update();
            }

            return isInitialized;
        }

        public override void Bump(InputEvent e)
        {
            this.SwitchAnimation(_animationNameBump);
            this._treeView.BumpEffect.Play();
        }

        public override void Interact(InputEvent e)
        {
            // CreateDialog may return a dialog that is already open. The pending callback is
            // attached once and then cleared, so it runs for one close only.
            var controller = OrderTreeDialogController.CreateDialog(new OrderTreeDialogItem(this.Item as OrderTreeItem), Toolbox.Instance.UserInterfacesManagerController);
            if (this._callback != null)
            {
                controller.AddCloseCallback(this._callback);
                this._callback = null;
            }

            controller.Instantiate();
        }

        /// <summary>
        /// Flags map to cells by position in Rows.Values. For example, with 4 flags and 2 cells,
        /// flags 2 and 3 are hidden. A cell's flag shows only if the cell is not rejected, and its
        /// child flags show whether the order can be completed now.
        /// </summary>
        public override void Update()
        {
            base.Update();

            if (this._treeView != null)
            {
                var availableOrders = Toolbox.Instance.DynamicData.OrderCellItems.Rows.Values.ToList();

                for (var i = 0; i < this._treeView.Flags.Length; i++)
                {
                    var currentFlag = this._treeView.Flags[i];
                    var currenOrderCell = availableOrders.Count > i ? availableOrders[i] : null;
                    var currentOrder = currenOrderCell != null ? currenOrderCell.Order : null;

                    currentFlag.gameObject.SetActive(currenOrderCell != null && !currenOrderCell.IsRejected);
                    if (currentOrder != null)
                    {
                        var canBeComplete = currentOrder.CanBeCompleted();
                        currentFlag.AvailableToCompleteFlag.SetActive(canBeComplete);
                        currentFlag.UnavailableToCompleteFlag.SetActive(!canBeComplete);
                    }
                }
            }
            else
            {
                SystemInformationController.Debug("Order tree view script not found!");
            }
        }

        #endregion Public methods

        public void SetCloseDialogCallback(Action callback)
        {
            this._callback = callback;
        }

        /// <summary>
        /// Stops the current animation and returns it to idle, then plays the named state by its
        /// hash.
        /// </summary>
        public void SwitchAnimation(string animationName)
        {
            this.StopActiveAnimation();
            this._animationHash = Animator.StringToHash(animationName);
            this.PlayActiveAnimation();
        }

        public void PlayActiveAnimation()
        {
            if (this._animator != null)
            {
                this._animator.Play(this._animationHash);
            }
        }

        /// <summary>
        /// Without an animator this does nothing; otherwise it stops playback and sets the idle
        /// trigger.
        /// </summary>
        public void StopActiveAnimation()
        {
            if (this._animator != null)
            {
                var animationIdleHash = Animator.StringToHash(_animationNameIdle);
                this._animator.StopPlayback();
                this._animator.SetTrigger(animationIdleHash);
            }
        }
    }
}
