/*
 * Base for toolbar widgets that stay on screen over a parent controller's object and follow it.
 * Instantiate runs the base setup and then stops when friend mode is active and the subclass has
 * not set _friendAvaliableNVT. Only when it succeeds does it build the view and link events. While
 * linked, camera view-zone changes and global position or size events all call
 * RecalculateNVTPosition, which projects the subclass's GetPivotPosition onto the UI layer.
 * Destroy removes these subscriptions only for an instance that was both instanced and allowed.
 */
using Assets.Arch.Events;
using Assets.Entities;
using UnityEngine;

namespace Assets.Arch.Mvc
{
    public abstract class NotVanishingToolbarController : UserInterfaceController
    {
        public const string PrefabForTimerName = "NVTTimerBar";
        public const string PrefabProducedNVTsCellName = "NVTProducedBuble";

        private bool _hasBeenInstanced;

        /// <summary>
        /// Some NVT should be not shown on friend speaking map.
        /// </summary>
        private bool _isNVTShouldBeShownOnFriendScene { get { return !Toolbox.Instance.isFriendModeActive || (Toolbox.Instance.isFriendModeActive && _friendAvaliableNVT); } }
        /// <summary>
        /// Set by subclasses. It only matters while friend mode is active, where false keeps the
        /// widget from being shown.
        /// </summary>
        protected bool _friendAvaliableNVT;
        protected Vector2 _dialogOffset;

        public NotVanishingToolbarController(Item item, Controller parent) : base(item, parent) { }
        public bool IsBlocked { get; protected set; }

        #region Events
        /// <summary>
        /// Пересчитывает позицию NVT.
        /// </summary>        
        public void RecalculateNVTPosition(Assets.Arch.Events.Event obj = null)
        {
            // Nothing happens until both this view and the parent's object exist, so event calls
            // that arrive before instantiation or after destruction are ignored.
            if (GameObject != null && Parent != null && Parent.GameObject != null)
            {
                Camera uiCamera = Toolbox.Instance.UserInterfacesManagerController.MainCamera;
                Camera mainCamera = Toolbox.Instance.UserInterfacesManagerController.UICamera;
                // The pivot is turned into screen coordinates with the manager's MainCamera and
                // then back into world space with its UICamera. The z value is then zeroed so the
                // widget lies in the UI plane.
                Vector3 posf = mainCamera.ScreenToWorldPoint(uiCamera.WorldToScreenPoint(GetPivotPosition()));
                posf.z = 0;
                GameObject.transform.position = posf;
            }
        }
        public virtual Vector3 GetPivotPosition() { return Vector3.zero; }
        #endregion Events

        public override void Destroy(Item item = null)
        {
            // Both flags must hold, matching what LinkEvents subscribed. Otherwise nothing is
            // unlinked or destroyed, and base Destroy is not called either.
            if (_isNVTShouldBeShownOnFriendScene && _hasBeenInstanced)
            {
                UnLinkEvents();
                Toolbox.Instance.CameraMovementController.OnCameraViewZoneChanged -= RecalculateNVTPosition;
                GlobalEventDispatcher.Instance.RemoveEventListener<PositionChangingEvent>(RecalculateNVTPosition);
                GlobalEventDispatcher.Instance.RemoveEventListener<SizeChangingEvent>(RecalculateNVTPosition);
                NGUITools.Destroy(GameObject);
                base.Destroy(item);
            }
        }

        public override bool Instantiate()
        {
            bool rez = base.Instantiate();
            // Stays true only if the base succeeded and the widget may be shown in the current
            // mode.
            rez &= _isNVTShouldBeShownOnFriendScene;
            // Recorded before LinkEvents runs, because LinkEvents checks it to decide whether to
            // subscribe.
            _hasBeenInstanced = rez;
            if (rez)
            {
                InstantiateController();
                LinkEvents();
            }
            return rez;
        }

        public override void LinkEvents()
        {
            if (_isNVTShouldBeShownOnFriendScene && _hasBeenInstanced)
            {
                Toolbox.Instance.CameraMovementController.OnCameraViewZoneChanged += RecalculateNVTPosition;
              
                GlobalEventDispatcher.Instance.AddEventListener<PositionChangingEvent>(RecalculateNVTPosition);
                GlobalEventDispatcher.Instance.AddEventListener<SizeChangingEvent>(RecalculateNVTPosition);
            }
            base.LinkEvents();
        }

        /// <summary>
        /// Заблокирует NVT. Блокировка означает, что в данный момент он не может ничего делать и должен выглядеть заблокировано.
        /// Так же сделает весь NVT не нажимаемыми объектами.
        /// Не вызывает повторной инициализации view NVT.
        /// Все дочерние объекты блокировате автоматически.
        /// </summary>        
        public virtual void Block(bool shouldBeBlocked)
        {
            IsBlocked = shouldBeBlocked;

            // Colliders are off while blocked, so the widget cannot be clicked.
            TurnCollidersOn(!shouldBeBlocked);

            if (GameObject != null)
            {
                // Unblocking paints every sprite white, including inactive children, so any
                // earlier per-sprite tint is not restored.
                Color tint = shouldBeBlocked ? UnityColorExt.BlockedColor : Color.white;
                var allSprites = GameObject.GetComponentsInChildren<UISprite>(true);
                for (int i = 0; i < allSprites.Length; i++)
                {
                    allSprites[i].color = tint;
                }                
            }
        }
    }
}
