/*
 * Drives the toolbar shown while an object is being placed, with reject, hide, turn and accept
 * buttons acting on the MovableController parent. CreateToolbar reuses an open toolbar or builds
 * one. Instantiate then links handlers and fills the view, and accept stays disabled until the
 * parent raises ChangeAvailability. In a tutorial stage a hand pointer marks accept and reject is
 * locked, and ClearToolbar undoes both.
 */
using Assets.Arch.Events;
using Assets.Arch.Mvc;
using Assets.Common.CameraScripts;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Pairs the item being placed with whether it came from the shop; the hide button is offered
    /// only for a DecorationItem that did not come from the shop.
    /// </summary>
    public class MovingObjectItem : Item
    {
        public MovingObjectItem(Item buyingItem, bool isFromShop)
        {
            BuyingItem = buyingItem;
            IsFromShop = isFromShop;
        }

        public Item BuyingItem { get; private set; }

        public bool IsFromShop { get; private set; }
    }

    public class MovingObjectToolbarController : ToolbarController
    {
        MovingObjectToolbarView _view;

        TouchingHandleStatic _shopButtonTouchHandle;

        Collider2D _acceptCollider;
        /// <summary>
        /// The constructor defaults this to true, and a reused toolbar takes the value passed to
        /// CreateToolbar.
        /// </summary>
        bool _enableTurnButton = false;

        MovingObjectToolbarController(MovingObjectItem item, Controller parent, bool enableTurnButton = true) : base(item, parent)
        {
            Prefab = Resources.Load<GameObject>("MovingToolbar");
            _enableTurnButton = enableTurnButton;
            _openInterfaceSoundName = string.Empty;
        }

        public static MovingObjectToolbarController CreateToolbar(MovingObjectItem item, Controller parent, bool enableTurnButton = true)
        {
            MovingObjectToolbarController controller;
            // An already open toolbar is repointed at the new item, parent and turn setting rather
            // than opening a second one.
            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedToolbar(typeof(MovingObjectToolbarController)))
            {
                controller = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenToolbar(typeof(MovingObjectToolbarController)) as MovingObjectToolbarController;
                controller.Item = item;
                controller.Parent = parent;
                controller._enableTurnButton = enableTurnButton;
            }
            else
            {
                controller = new MovingObjectToolbarController(item, parent, enableTurnButton);
            }
            return controller;
        }

        public override bool Instantiate()
        {
            var result = base.Instantiate();
            // The view is linked and filled only when base instantiation succeeded and the parent
            // has a scene object. LinkEvents runs first, but Fill sets _acceptCollider before it
            // first calls UpdateAvailabitlity.
            if (result && (Parent.GameObject != null))
            {
                _view = GameObject.GetComponent<MovingObjectToolbarView>();
                SetPositionUsingPivotScripts();
                LinkEvents();
                Fill();
            }

            return result;
        }

        void Fill()
        {
            var item = Item as MovingObjectItem;
            _acceptCollider = _view.AcceptSprite.GetComponent<Collider2D>();
            _view.HideButton.gameObject.SetActive(item.BuyingItem is DecorationItem && !item.IsFromShop);
            _view.TurnButton.gameObject.SetActive(_enableTurnButton);
            // Accept starts disabled and is enabled only when the parent raises ChangeAvailability
            // with true.
            UpdateAvailabitlity(false);
            FillTutorial();
            // Makes the grid lay out the remaining visible buttons again after some were shown or
            // hidden.
            _view.Grid.repositionNow = true;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();
            var item = Item as MovingObjectItem;
            // The handlers assume Parent is a MovableController, and the hide handler also casts
            // it to DecorationController.
            var parent = Parent as MovableController;
            _view.RejectButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                parent.FinishMovingObject(new PushEventWithData(Vector2.zero, new PushEventWithData.q() { MovingShouldBeAccepted = false }));
            }));

            if (item.BuyingItem is DecorationItem && !item.IsFromShop)
            {
                _view.HideButton.onClick.Add(new EventDelegate(() =>
                {
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                    // Hiding marks the parent item as stored, destroys its decoration controller
                    // and refreshes shop widgets. Outside a tutorial stage it also switches the
                    // camera from following the drag back to swiping, then sends the hide request.
                    Parent.Item.SetProperty<bool>("IsHidedInStorage", true);
                    (Parent as DecorationController).Destroy();
                    Toolbox.Instance.OverlayMainPanel.ShopPanel.ShopStructureScrollData.RefillWidgets();
                    if (!(Toolbox.Instance.TutorialManager.IsTutorialStageNow))
                    {
                        Toolbox.Instance.CameraMovementController.SetEventPermissions(CameraEvent.FollowDragObject, false);
                        Toolbox.Instance.CameraMovementController.SetEventPermissions(CameraEvent.Swipe, true);
                    }
                    (item.BuyingItem as DecorationItem).HideDecorQueryToServer();
                }));
            }

            _view.TurnButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                // Flips the parent's rotation flag and reapplies it, so two taps return the
                // original orientation.
                parent.IsRotated = !parent.IsRotated;
                parent.SetRotation(false);
            }));
            _view.AcceptButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                parent.FinishMovingObject(new PushEventWithData(Vector2.zero, new PushEventWithData.q() { MovingShouldBeAccepted = true }));
                // In a tutorial stage, accepting also removes the hand pointer, reports the goal
                // as accomplished and closes the toolbar.
                if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                {
                    ClearTutorial();
                    GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
                    Toolbox.Instance.UserInterfacesManager.CloseToolbar(false);
                }
            }));

            // Removed again in UnLinkEvents, so accept availability follows the parent only while
            // the toolbar is linked.
            parent.ChangeAvailability += UpdateAvailabitlity;
        }

        void UpdateAvailabitlity(bool canBeAccepted)
        {
            // The sprite, its collider and the background are toggled together, so a disabled
            // accept button is both hidden and untouchable.
            _view.AcceptSprite.enabled = canBeAccepted;
            _acceptCollider.enabled = canBeAccepted;
            _view.AcceptBackgroundSprite.gameObject.SetActive(canBeAccepted);
        }

        void FillTutorial()
        {
            if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
            {
                // The hand pointer is parented to the accept button and placed on it. Reject is
                // disabled so the tutorial can only continue by accepting.
                _shopButtonTouchHandle = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightBottom, 1.0f);
                _shopButtonTouchHandle.Instantiate();
                _shopButtonTouchHandle.GameObject.transform.parent = _view.AcceptButton.transform;
                _shopButtonTouchHandle.SetPosition(_view.AcceptButton.transform.position);
                _view.RejectButton.EnableButton(false);
            }
        }

        void ClearTutorial()
        {
            // Works when no tutorial pointer was made, and reject is re-enabled either way.
            if (_shopButtonTouchHandle != null)
            {
                _shopButtonTouchHandle.Destroy();
            }
            _view.RejectButton.EnableButton(true);
        }

        public override void UnLinkEvents()
        {
            base.UnLinkEvents();
            _view.RejectButton.onClick.Clear();
            _view.HideButton.onClick.Clear();
            _view.TurnButton.onClick.Clear();
            _view.AcceptButton.onClick.Clear();
            var parent = Parent as MovableController;
            parent.ChangeAvailability -= UpdateAvailabitlity;
        }

        protected override void ClearToolbar()
        {
            ClearTutorial();
            base.ClearToolbar();
        }
    }
}
