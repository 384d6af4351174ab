/*
 * Lets the player pick up a grid-placed scene object, drag it over the field and drop it,
 * including objects dragged in fresh from the shop. A small push shows an arrow hint, and a long
 * push starts the move: StartMovingObject swaps the input listeners, lifts the object's renderers
 * onto a top sorting layer, tints them by placement validity and lays out a tile shadow of the
 * item's shape. MoveObject then follows each position change, snapping to cells and letting the
 * camera trail the finger near the screen edges. EndMovingObject snaps the release point into
 * _lastSavedPosition and shows the moving toolbar. FinishMovingObject, hooked to field pushes and
 * overlay focus, either commits that position (charging shop purchases through TakeFromShop) or
 * reverts it. _mainInputListener must be assigned before LinkEvents is called.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Events;
using Assets.Arch.Interop;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.Common.CameraScripts;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using Event = Assets.Arch.Events.Event;
using Vector4 = UnityEngine.Vector4;

namespace Assets.Entities
{
    /// <summary>
    /// Subclasses must set _mainInputListener before LinkEvents runs, because LinkEvents throws
    /// otherwise.
    /// </summary>
    public abstract class MovableController : PlaceableController
    {
        /// <summary>
        /// Raised from TakeFromShop, both after a bought item is registered and after a decoration
        /// is taken back out of storage.
        /// </summary>
        public event System.Action OnItemToBeBought;
        /// <summary>
        /// Raised only when an accepted move of an object that did not come from the shop is
        /// committed.
        /// </summary>
        public event System.Action ItemMoved;
        /// <summary>
        /// Carries the result of the placement check; raised from SetRotation and from the toolbar
        /// action after a drop, not from Colorise.
        /// </summary>
        public event System.Action<bool> ChangeAvailability;

        /// <summary>
        /// Resources path of the tile prefab used for the cell shadow under a dragged object.
        /// </summary>
        private static readonly string _gridTilePrefabName = "tf_transfer_tile_prefab";
        /// <summary>
        /// Static, so the prefab is loaded once on the first successful Instantiate and then shared
        /// by every instance.
        /// </summary>
        private static GameObject _gridTilePrefab;

        /// <summary>
        /// Created lazily by FormGridTransformPositionShadow, moved along with the object, hidden
        /// when a move finishes and destroyed in Destroy.
        /// </summary>
        private Transform _gridTilesParent;
        /// <summary>
        /// Pool of tile transforms that is reused across moves instead of re-instantiating the
        /// tiles each time.
        /// </summary>
        private List<Transform> _gridTiles;

        /// <summary>
        /// Reused buffer for the tile sprite renderers, refilled on every repaint.
        /// </summary>
        private List<SpriteRenderer> _tmpSpriteRenderersToSetColors;

        /// <summary>
        /// Added to the y coordinate whenever ChangePosition is asked to levitate; while it stays 0
        /// the lift has no effect.
        /// </summary>
        private float _offsetLeviatateMultiplier = 0;
        /// <summary>
        /// World point under the finger when the drag started or resumed; MoveObject and
        /// EndMovingObject measure the finger delta from here.
        /// </summary>
        private Vector3 _startMovingObjectCoordinates;

        /// <summary>
        /// Refilled from the object's children at each StartMovingObject; used both for tinting and
        /// for switching the sorting layer.
        /// </summary>
        protected List<Renderer> _allRenderers;

        /// <summary>
        /// Sorting layer the renderers return to once the object no longer has to draw above the
        /// UI.
        /// </summary>
        protected string PrefabLayerBaseName = "Default";

        /// <summary>
        /// True from StartMovingObject until FinishMovingObject commits or reverts; EndMovingObject
        /// and FinishMovingObject do their work only while it is set.
        /// </summary>
        protected bool _controllerHadBeenMoving = false;

        protected InputListener _mainInputListener;

        /// <summary>
        /// Grid position before the move started; a rejected move restores it, and an accepted one
        /// frees its cells.
        /// </summary>
        protected Assets.Common.Vector3 _oldPosition;
        /// <summary>
        /// Grid position of the latest drop; it is the base for drag deltas and the target that
        /// FinishMovingObject commits.
        /// </summary>
        protected Assets.Common.Vector3 _lastSavedPosition;

        /// <summary>
        /// Passed to the moving toolbar, and it also decides whether the Rotated property is saved
        /// on commit.
        /// </summary>
        protected bool _enableTurnButton = true;

        /// <summary>
        /// Z coordinate at pickup, put back when a rejected move returns the object to
        /// _oldPosition.
        /// </summary>
        private float _oldZCoord;

        private MovableArrowController _arrow;
        private MovingObjectToolbarController _toolbar;

        /// <summary>
        /// Marks an object dragged in from the shop: it gets no toolbar at pickup, is charged on
        /// commit and is destroyed on rejection; cleared after the move finishes.
        /// </summary>
        public bool FromShop = false;
        /// <summary>
        /// Shop entry that supplied the item; read by TakeFromShop and the continue-buying check,
        /// then reset and cleared in FinishMovingObject.
        /// </summary>
        public ShopDragDropItem ShopItemForBuyingNewElement;

        /// <summary>
        /// Marker shown at the tutorial workshop position while a tutorial move is under way.
        /// </summary>
        private GameObject _ghost;

        public MovableController(Item item, Controller parent) : base(item, parent) {}

        /// <summary>
        /// Allocates the renderer list and loads the shared tile prefab only when the base class
        /// reports that instantiation actually happened.
        /// </summary>
        public override bool Instantiate()
        {
            bool isInstantiation = base.Instantiate();

            if (isInstantiation)
            {
                _allRenderers = new List<Renderer>();
                
                if (_gridTilePrefab == null)
                {
                    _gridTilePrefab = Resources.Load<GameObject>(_gridTilePrefabName);
                }
            }

            return isInstantiation;
        }

        /// <summary>
        /// Closes the UI helpers, unsubscribes from every input and global event this class may
        /// have added, removes the ghost and tile shadow, and only then lets the base destroy the
        /// object, so no pending drag event reaches a destroyed object.
        /// </summary>
        public override void Destroy(Item item = null)
        {
            Toolbox.Instance.UserInterfacesManager.CloseToolbar();

            if (_arrow != null)
            {
                _arrow.Destroy();
            }

            if (_toolbar != null)
            {
                _toolbar.Destroy();
            }

            if (_mainInputListener != null)
            {
                _mainInputListener.RemoveListener<LongPushEvent>(StartMovingObject);
                _mainInputListener.RemoveListener<SmallPushEvent>(StartMovableArrow);
                _mainInputListener.RemoveListener<HiddenPushEvent>(ContinueMovingObject);
            }

            Toolbox.Instance.CameraMovementController.OnPushOnField -= FinishMovingObject;
            Toolbox.Instance.OverlayMainPanel.OnFocus -= FinishMovingObject;

            GlobalEventDispatcher.Instance.RemoveEventListener<PositionChangingEvent>(MoveObject);
            GlobalEventDispatcher.Instance.RemoveEventListener<EndPushEvent>(EndMovingObject);

            if (_ghost != null)
            {
                Object.Destroy(_ghost);
            }

            if (_gridTilesParent != null)
            {
                Object.Destroy(_gridTilesParent.gameObject);
            }

            base.Destroy(item);
        }

        /// <summary>
        /// After the base rotates the object, re-checks placement at the new footprint and
        /// recolours and reports the result. The check uses _lastSavedPosition, or the current
        /// transform position if no move has set it yet.
        /// </summary>
        public override void SetRotation(bool reset = false)
        {
            base.SetRotation(reset);

            if (GameObject != null && _allRenderers != null)
            {
                Vector3 oldPosition = _lastSavedPosition != null
                    ? _lastSavedPosition.ToWorld() : GameObject.transform.position;

                // Expands the snapped cell into every cell covered by the shape, which rotation
                // may have changed.
                List<Assets.Common.Vector3> lastPosOccupancy = GridUtils.CalculatePositionWithShape(Shape, GridUtils.Calculate2DIndexes(oldPosition));
                bool canBePlaced = Toolbox.Instance.SceneController.CanBePlaced(
                    lastPosOccupancy,
                    GameObject,
                    SceneController.ObjectCanBePlaced.OCCUPANCY_BUILDINGS_GRID |
                    SceneController.ObjectCanBePlaced.OCCUPANCY_ZONES);

                if (canBePlaced)
                {
                    ColorizeObjectAsAvaliableToPlacing(_allRenderers);
                }
                else
                {
                    ColorizeObjectAsNotAvaliableToPlacing(_allRenderers);
                }

                MakeChangeAvailability(canBePlaced);
            }
        }
        
        /// <summary>
        /// Subscribes to the pickup gestures only while the game is in normal mode, so in other
        /// modes the object cannot be moved.
        /// </summary>
        public override void LinkEvents()
        {
            if (_mainInputListener != null)
            {
                if (Toolbox.Instance.isNormalModeActive)
                {
                    _mainInputListener.AddListener<LongPushEvent>(StartMovingObject);
                    _mainInputListener.AddListener<SmallPushEvent>(StartMovableArrow);
                }
            }
            else
            {
                throw new System.Exception("Use this AFTER assign main input listener");
            }

            base.LinkEvents();
        }

        /// <summary>
        /// Small-push handler: replaces any previous arrow with a new one. If the item's type
        /// unlocks at a higher level than the player has (for example level 5 against player level
        /// 3), it shows a flying "coming soon" text and returns without creating an arrow.
        /// </summary>
        public void StartMovableArrow(InputEvent e)
        {
            Toolbox.Instance.UserInterfacesManager.CloseToolbar();

            if (_arrow != null)
            {
                _arrow.Destroy();
                _arrow = null;
            }

            var itemType = Item.TryGetType();
            if (itemType != null)
            {
                int levelComing = itemType.TryGetLevelForAvailable();
                if (levelComing > Toolbox.Instance.PlayerObserverData.PlayerData.Level)
                {
                    Toolbox.Instance.UserInterfacesManager.PopupFlyingText.Show(Localization.Get("coming_soon_cannot_move", true), GameObject.transform.position, true);
                    return;
                }
            }
            
            // Paired with StopMovableArrow, which removes this listener again when the push ends.
            _mainInputListener.AddListener<EndPushEvent>(StopMovableArrow);
            _arrow = MovableArrowController.CreateToolbar(Item, this);
            _arrow.Instantiate();
        }

        /// <summary>
        /// Ends the arrow hint when the push is released by closing the toolbar and dropping the
        /// reference, then unsubscribes itself and calls FinishRemoving, as FinishMovingObject also
        /// does after changing listeners.
        /// </summary>
        private void StopMovableArrow(InputEvent obj)
        {
            if (_arrow != null)
            {
                Toolbox.Instance.UserInterfacesManager.CloseToolbar();
                _arrow = null;
            }

            _mainInputListener.RemoveListener<EndPushEvent>(StopMovableArrow);
            _mainInputListener.FinishRemoving();
        }

        /// <summary>
        /// Long-push handler that puts the object into move mode; it is also the first step of
        /// every drag, so the later handlers rely on the state it sets up.
        /// </summary>
        public virtual void StartMovingObject(InputEvent e)
        {
            Toolbox.Instance.UserInterfacesManager.CloseToolbar();

            if (_arrow != null)
            {
                _arrow.Destroy();
                _arrow = null;
            }
            
            // Outside the tutorial the camera follows the dragged object and swiping is switched
            // off; FinishMovingObject turns both back.
            if (!Toolbox.Instance.TutorialManager.IsTutorialStageNow)
            {
                Toolbox.Instance.CameraMovementController.SetEventPermissions(CameraEvent.FollowDragObject, true);
                Toolbox.Instance.CameraMovementController.SetEventPermissions(CameraEvent.Swipe, false);
            }

            // Дабы не было накопления рендереров
            if (_allRenderers != null)
            {
                _allRenderers.Clear();
            }
            else
            {
                _allRenderers = new List<Renderer>();
            }

            GameObject.GetComponentsInChildren(_allRenderers);

            // The event is expected to carry a screen position; it becomes the reference point for
            // the first drag delta.
            PositionaryInputEvent posEvent = e as PositionaryInputEvent;
            _startMovingObjectCoordinates = Toolbox.Instance.UserInterfacesManagerController.MainCamera
                .ScreenToWorldPoint(posEvent.Position);

            // Moves every renderer onto the AboveNGUI sorting layer so the object draws over the
            // interface while it is dragged.
            MakeObjectDrawAboveAll(GameObject, true);

            // Stops a second long push or small push from restarting the move, and lets a
            // HiddenPushEvent resume dragging after the finger has been lifted.
            if (_mainInputListener != null)
            {
                _mainInputListener.RemoveListener<LongPushEvent>(StartMovingObject);
                _mainInputListener.RemoveListener<SmallPushEvent>(StartMovableArrow);
                _mainInputListener.AddListener<HiddenPushEvent>(ContinueMovingObject);
            }
            // A push on the field or a focus change of the overlay panel ends the move through
            // FinishMovingObject.
            Toolbox.Instance.CameraMovementController.OnPushOnField += FinishMovingObject;
            Toolbox.Instance.OverlayMainPanel.OnFocus += FinishMovingObject;
            GlobalEventDispatcher.Instance.AddEventListener<PositionChangingEvent>(MoveObject);
            GlobalEventDispatcher.Instance.AddEventListener<EndPushEvent>(EndMovingObject);

            ColorizeObjectAsAvaliableToPlacing(_allRenderers);

            _controllerHadBeenMoving = true;

            // _oldPosition keeps the pre-move cell for a revert, while _lastSavedPosition starts
            // at the same cell and then follows each drop.
            _oldPosition = new Assets.Common.Vector3(Item.TryGetPosition());
            _lastSavedPosition = new Assets.Common.Vector3(_oldPosition);
            _oldZCoord = GameObject.transform.position.z;

            // Snaps the object onto its current cell with the levitation offset.
            ChangePosition(Item.TryGetPosition().ToWorld(), true);

            Toolbox.Instance.UserInterfacesManager.CloseToolbar();

            // Objects already on the field get their toolbar at once; shop objects get theirs
            // after the first drop in EndMovingObject.
            if (!FromShop)
            {
                _toolbar = MovingObjectToolbarController.CreateToolbar(new MovingObjectItem(Item, FromShop), this, _enableTurnButton);
                _toolbar.Instantiate();
            }

            // Builds the tile shadow from the item type's shape and places it on the saved cell.
            FormGridTransformPositionShadow(Item.GetTypeOfItem(Item).TryGetShape());
            _gridTilesParent.position = _lastSavedPosition.ToWorld();

            if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
            {
                _ghost = MakeGhost(Toolbox.Instance.TutorialManager.WorkshopPosition);
            }

            // Starts a camera tweak from the camera's own position.
            if (!Toolbox.Instance.TutorialManager.IsTutorialStageNow)
            {
                CameraMovementController c = Toolbox.Instance.CameraMovementController;
                c.StartCameraTweakingMove(c.Camera.transform.position, false);
            }
        }

        /// <summary>
        /// Handles each position change while dragging. The target is the saved cell's world
        /// position plus the finger delta since the drag started, so the object keeps its offset
        /// from the finger instead of jumping under it.
        /// </summary>
        public virtual void MoveObject(Event e)
        {
            // Once dragging begins, the pickup toolbar is closed and forgotten.
            if (_toolbar != null)
            {
                Toolbox.Instance.UserInterfacesManager.CloseToolbar();
                _toolbar = null;
            }

            Camera uiCam = Toolbox.Instance.UserInterfacesManagerController.MainCamera;
            CameraMovementController c = Toolbox.Instance.CameraMovementController;

            // Вычисляем смещение в мировых координтах
            PositionChangingEvent data = e as PositionChangingEvent;
            Vector3 clampedPosition = uiCam.ScreenToWorldPoint(data.To);
            Vector3 worldDelta = clampedPosition - _startMovingObjectCoordinates;

            // Конечная позиция объекта в мировых координатах
            var worldPosition = GridUtils.CalculatePosition(_lastSavedPosition).ToVector3() + worldDelta;

            // Позиция "головы" игроки (позиция, в которой он касается экрана), трансформированная в режим "ортогональной" камеры
            Vector3 screenPlayerPos = uiCam.ScreenToWorldPoint(data.Position);
            // Only x and y of the touch matter; z is set to the camera's z so the bounds check
            // below compares points in one plane.
            screenPlayerPos.z = uiCam.transform.position.z;

            // Зона, в которой объект может не сопровождаться камерой
            Bounds maximumDragObjectZone = uiCam.BoundsOnScale(c.DraggingObjectStayingCameraZonePercentes);

            // Outside the central zone the camera trails the finger. The stay-zone settings scale
            // the camera extents per side: x and z for the negative and non-negative horizontal
            // side, y and w for the vertical side. The speed coefficient falls from max to min as
            // the finger goes deeper into the margin.
            if (!maximumDragObjectZone.Contains(screenPlayerPos, true))
            {
                Vector3 playerPosInCameraCoordinateSystem = screenPlayerPos - uiCam.transform.position;

                Vector4 staySettings = c.DraggingObjectStayingCameraZonePercentes;

                Vector3 camMaxSize = uiCam.Bounds().extents.Abs();

                Vector4 realSizeOfStayingZone = new Vector4(
                    staySettings.x * camMaxSize.x,
                    staySettings.y * camMaxSize.y,
                    staySettings.z * camMaxSize.x,
                    staySettings.w * camMaxSize.y);

                Vector2 currentSizePoint = Vector2.zero;
                Vector2 totalSizeToMax = Vector2.one;

                if (playerPosInCameraCoordinateSystem.x < 0)
                {
                    currentSizePoint.x = Mathf.Abs(playerPosInCameraCoordinateSystem.x) - realSizeOfStayingZone.x;
                    totalSizeToMax.x = camMaxSize.x - realSizeOfStayingZone.x;
                }
                else
                {
                    currentSizePoint.x = Mathf.Abs(playerPosInCameraCoordinateSystem.x) - realSizeOfStayingZone.z;
                    totalSizeToMax.x = camMaxSize.x - realSizeOfStayingZone.z;
                }

                if (playerPosInCameraCoordinateSystem.y < 0)
                {
                    currentSizePoint.y = Mathf.Abs(playerPosInCameraCoordinateSystem.y) -
                                         realSizeOfStayingZone.y;
                    totalSizeToMax.y = camMaxSize.y - realSizeOfStayingZone.y;
                }
                else
                {
                    currentSizePoint.y = Mathf.Abs(playerPosInCameraCoordinateSystem.y) -
                                         realSizeOfStayingZone.w;
                    totalSizeToMax.y = camMaxSize.y - realSizeOfStayingZone.w;
                }

                // Worked example: with extents x of 10 and a stay setting of 0.6, the zone edge is
                // at 6. A finger at x of minus 8 gives a depth of 2 out of 4. If the other axis
                // gives nothing larger, the percentage is 0.5 and the coefficient is halfway
                // between min and max.
                float maxOfCurrentPoint = System.Math.Max(currentSizePoint.x, currentSizePoint.y);
                float maxOfTotalSizeToMax = System.Math.Max(totalSizeToMax.x, totalSizeToMax.y);

                float percentage = (maxOfCurrentPoint / maxOfTotalSizeToMax);

                float coef = (c.MaxFollowingDragSpeedCoef - c.MinFollowingDragSpeedCoef) *
                    (1.0f - percentage) +
                    c.MinFollowingDragSpeedCoef;

                // Clamps the coefficient into the min–max range, since a finger past the camera
                // extents would give a percentage above 1.
                coef = System.Math.Max(coef, c.MinFollowingDragSpeedCoef);
                coef = System.Math.Min(coef, c.MaxFollowingDragSpeedCoef);

                c.FollowDraggingObject(screenPlayerPos, 4 * coef);
            }
            else
            {
                // While the finger is back inside the zone the camera stops moving; for shop items
                // the follow permission is switched back on here.
                if (FromShop && !Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                {
                    c.SetEventPermissions(CameraEvent.FollowDragObject, true);
                }

                c.StopCameraAnimations(false);
            }

            // Грани мира конечной позиции.
            Assets.Common.Vector3 shiftedCalculatedPosition = GridUtils.Calculate2DIndexes(worldPosition);

            // Object, tile shadow and the item's Position property all follow the snapped cell
            // during the drag, so the item already holds the dragged cell before any commit.
            ChangePosition(shiftedCalculatedPosition.ToWorld(), true);
            _gridTilesParent.position = shiftedCalculatedPosition.ToWorld();
            Item.SetProperty("Position", shiftedCalculatedPosition);
            
            // Colorise snaps the raw position itself, so the tint matches the cell just applied.
            Colorise(worldPosition);
        }

        /// <summary>
        /// Resumes a drag after the finger was lifted and put down again: it resets the delta
        /// reference to the new touch and re-adds the drag listeners that EndMovingObject removed.
        /// Later deltas are therefore measured from _lastSavedPosition.
        /// </summary>
        public virtual void ContinueMovingObject(Event e)
        {
            HiddenPushEvent data = e as HiddenPushEvent;
            _startMovingObjectCoordinates = Toolbox.Instance.UserInterfacesManagerController.MainCamera
                .ScreenToWorldPoint(data.Position);

            if (Toolbox.Instance.TutorialManager.IsTutorialStageNow && _ghost != null)
            {
                _ghost.SetActive(true);
            }

            GlobalEventDispatcher.Instance.AddEventListener<PositionChangingEvent>(MoveObject);
            GlobalEventDispatcher.Instance.AddEventListener<EndPushEvent>(EndMovingObject);
        }
        
        /// <summary>Вызывается, когда объекст остановил свое перемещение</summary>
        public virtual void EndMovingObject(Event e)
        {
            if (_arrow != null)
            {
                Toolbox.Instance.UserInterfacesManager.CloseToolbar();
                _arrow.Destroy();
                _arrow = null;
            }

            if (Toolbox.Instance.TutorialManager.IsTutorialStageNow && _ghost != null)
            {
                _ghost.SetActive(false);
            }

            if (FromShop && !Toolbox.Instance.TutorialManager.IsTutorialStageNow)
            {
                Toolbox.Instance.CameraMovementController.SetEventPermissions(CameraEvent.FollowDragObject, true);
            }

            if (_controllerHadBeenMoving)
            {
                GlobalEventDispatcher.Instance.RemoveEventListener<PositionChangingEvent>(MoveObject);
                GlobalEventDispatcher.Instance.RemoveEventListener<EndPushEvent>(EndMovingObject);

                Toolbox.Instance.CameraMovementController.StopCameraAnimations();

                Assets.Common.Vector3 oldPosition = _lastSavedPosition;
                PositionaryInputEvent posEvent = e as PositionaryInputEvent;
                var position = Toolbox.Instance.UserInterfacesManagerController.MainCamera
                    .ScreenToWorldPoint(posEvent.Position);
                var worldDelta = position - _startMovingObjectCoordinates;

                Assets.Common.Vector3 shiftedCalculatedPosition =
                    GridUtils.Calculate2DIndexes(worldDelta);

                var worldPos = oldPosition + shiftedCalculatedPosition;

                // for tutorial only
                if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                {
                    // During the tutorial the release point is ignored and the object always lands
                    // on the workshop cell.
                    worldPos = Toolbox.Instance.TutorialManager.WorkshopPosition;
                }
                
                _lastSavedPosition = worldPos;

                Vector3 newPos = worldPos.ToWorld();
                // The z of the dropped object is set to half the camera's z instead of the
                // grid-derived value.
                newPos.z = Toolbox.Instance.UserInterfacesManagerController.MainCamera.transform.position.z / 2;

                if (_gridTilesParent != null)
                {
                    _gridTilesParent.position = newPos;
                }

                Colorise(newPos);

                bool canBePlaced = Toolbox.Instance.SceneController.CanBePlaced(
                    GridUtils.CalculatePositionWithShape(Shape, worldPos),
                    GameObject,
                    SceneController.ObjectCanBePlaced.OCCUPANCY_BUILDINGS_GRID |
                    SceneController.ObjectCanBePlaced.OCCUPANCY_ZONES);

                // Shows the existing toolbar or creates one, then reports availability; it runs
                // either when the camera move completes or right away.
                System.Action action = null;

                // Перед созданием тулбара стоит проверка на его наличие,
                // Так как оконо может фокусить тач, и будет неправильный вызов
                if (_toolbar != null && _toolbar.GameObject != null)
                {
                    action = () =>
                    {
                        _toolbar.Show();
                        _toolbar.SetPositionUsingPivotScripts(GameObject);
                        if (canBePlaced)
                        {
                            MakeChangeAvailability(true);
                        }
                        else
                        {
                            MakeChangeAvailability(false);
                        }
                    };
                }
                else
                {
                    action = () =>
                    {
                        _toolbar = MovingObjectToolbarController.CreateToolbar(
                            new MovingObjectItem(Item, FromShop),
                            this,
                            _enableTurnButton);
                        _toolbar.Instantiate();

                        MakeChangeAvailability(canBePlaced);
                    };
                }

                bool callActionManual = true;

                ChangePosition(newPos, false);

                // Outside the tutorial, the camera moves toward a point 2.5 units above the object
                // along a linear curve, and the action is handed to it as the completion callback.
                // Otherwise the action is called directly.
                if (!Toolbox.Instance.TutorialManager.IsTutorialStageNow && GameObject != null)
                {
                    CameraMovementController c = Toolbox.Instance.CameraMovementController;
                    c.StartCameraTweakingMove(GameObject.transform.position + Vector3.up * 2.5f, false,
                        0.1f, action, AnimationCurve.Linear(0, 0, 1, 1));
                    callActionManual = false;
                }

                if (callActionManual)
                {
                    action();
                }
            }
        }

        /// <summary>Вызывается, когда объекст окончательно перестает перемещатсья</summary>
        public virtual void FinishMovingObject(Event e)
        {
            Toolbox.Instance.UserInterfacesManager.CloseToolbar();

            bool isTutorialStageNow = Toolbox.Instance.TutorialManager.IsTutorialStageNow;

            // Определяет, стоит ли после завершения перемещения продолжить покупку.
            bool shouldContinueBuying = false;
            ShopDragDropItem s = null;

            if (_arrow != null)
            {
                _arrow.Destroy();
                _arrow = null;
            }

            // Nothing below the arrow cleanup runs unless a move is active.
            if (_controllerHadBeenMoving)
            {
                GlobalEventDispatcher.Instance.RemoveEventListener<PositionChangingEvent>(MoveObject);
                Toolbox.Instance.CameraMovementController.OnPushOnField -= FinishMovingObject;
                Toolbox.Instance.OverlayMainPanel.OnFocus -= FinishMovingObject;

                if (!isTutorialStageNow)
                {
                    Toolbox.Instance.CameraMovementController.SetEventPermissions(CameraEvent.FollowDragObject, false);
                    Toolbox.Instance.CameraMovementController.SetEventPermissions(CameraEvent.Swipe, true);
                }

                // Restores the pickup gestures and drops the resume listener, the reverse of the
                // swap in StartMovingObject.
                if (_mainInputListener != null)
                {
                    _mainInputListener.RemoveListener<HiddenPushEvent>(ContinueMovingObject);
                    _mainInputListener.AddListener<LongPushEvent>(StartMovingObject);
                    _mainInputListener.AddListener<SmallPushEvent>(StartMovableArrow);
                    _mainInputListener.FinishRemoving();
                }

                if (GameObject != null)
                {
                    // Commits the cell of the last drop, not the position seen during the latest
                    // drag event.
                    Assets.Common.Vector3 worldPos = _lastSavedPosition;
                    List<Assets.Common.Vector3> positionWithShape = GridUtils.CalculatePositionWithShape(Shape, worldPos);
                    MakeObjectDrawAboveAll(GameObject, false);

                    // Uses the last drop and the event flag together; both conditions are needed
                    // for a commit.
                    bool isMovingAccepted = e is PushEventWithData && (e as PushEventWithData).InnerData.MovingShouldBeAccepted;
                    bool isAvaliablePlace = Toolbox.Instance.SceneController.CanBePlaced(positionWithShape,
                                                      GameObject, SceneController.ObjectCanBePlaced.OCCUPANCY_BUILDINGS_GRID |
                                                                  SceneController.ObjectCanBePlaced.OCCUPANCY_ZONES);

                    if (isMovingAccepted && isAvaliablePlace)
                    {
                        // For an object already on the field, its old cells are freed and handed
                        // back to the traveling places before the new ones are taken.
                        if (_oldPosition != null && !FromShop)
                        {
                            Toolbox.Instance.SceneController.DeoccupyCellsAtPosition(Shape, _oldPosition, false);
                            List<Assets.Common.Vector3> sampleTile = GridUtils.CalculatePositionWithShape(Shape, _oldPosition);
                            Toolbox.Instance.DynamicData.CharacterItems.AvailablePlacesForTraveling.AddRange(sampleTile);
                        }

                        Item.SetProperty("Position", worldPos);

                        if (_enableTurnButton)
                        {
                            Item.SetProperty("Rotated", IsRotated);
                        }

                        // A shop object is charged and registered now; a moved object only raises
                        // ItemMoved.
                        if (FromShop)
                        {
                            TakeFromShop();
                        }
                        else
                        {
                            if (ItemMoved != null)
                            {
                                ItemMoved();
                            }
                        }

                        // Keep this code carefully! It is safe because of zones can be placed only on zone and complementary zone cells
                        CharacterItems charItems = Toolbox.Instance.DynamicData.CharacterItems;
                        // Removes the newly occupied cells from the traveling places; LINQ Except
                        // also drops any duplicates left in that list.
                        charItems.AvailablePlacesForTraveling = charItems.AvailablePlacesForTraveling.Except(
                            positionWithShape)
                            .ToList();

                        Toolbox.Instance.MusicManager.AudioController.PlaySound("Put_Any_Objects_on_Scene");
                        ChangePosition(worldPos.ToWorld(), false);

                        OccupyPlace();
                    }
                    else
                    {
                        // A rejected move puts an existing object back on its old cell with its
                        // rotation reset and its original z. A shop object, or one without an old
                        // cell, is destroyed instead.
                        if (_oldPosition != null && !FromShop)
                        {
                            SetRotation(true);
                            Item.SetProperty("Position", _oldPosition);

                            var newPosition = GridUtils.CalculatePosition(_oldPosition).ToVector3();
                            newPosition.z = _oldZCoord;
                            ChangePosition(newPosition, false);
                        }
                        else
                        {
                            Destroy();
                        }
                    }

                    if (FromShop)
                    {
                        // Buying continues only for a decoration placed outside the tutorial on an
                        // accepted, free spot, and only while its level limit allows another copy.
                        shouldContinueBuying = Item is DecorationItem &&
                            !isTutorialStageNow &&
                            isMovingAccepted && isAvaliablePlace;

                        if (shouldContinueBuying)
                        {
                            Type t = Item.GetTypeOfItem(ShopItemForBuyingNewElement.BuyingItem);
                            Item i = ShopItemForBuyingNewElement.BuyingItem;
                            ShopItemForBuying shopItem = ShopItemForBuyingNewElement.BuyingShopType;
                            int amount = shopItem.BuyingShopType.CountExistingShopElements();

                            // A negative limit means unlimited. With a limit of 3, two existing
                            // copies let buying continue and three stop it.
                            bool isAnyBorderForNewItems = t.AmountOfAwaliableOnThisLevel < 0 ||
                                amount < t.AmountOfAwaliableOnThisLevel;

                            shouldContinueBuying &= isAnyBorderForNewItems;
                        }

                        // The entry is kept in s before Reset clears it, so OfferNextItem can
                        // still use it after this cleanup.
                        if (ShopItemForBuyingNewElement != null)
                        {
                            if (shouldContinueBuying)
                            {
                                s = ShopItemForBuyingNewElement;
                            }

                            ShopItemForBuyingNewElement.Reset();
                            ShopItemForBuyingNewElement = null;
                        }

                        Toolbox.Instance.DynamicData.BuyingItem = null; // На всякий случай - обнулить предыдущий
                        // The shop panel reopens only when buying does not continue and the
                        // tutorial is not running.
                        if (!isTutorialStageNow && !shouldContinueBuying)
                        {
                            Toolbox.Instance.OverlayMainPanel.ShopPanel.OpenPanel();
                        }
                    }

                    // Leaves move mode; the colours return to white and the renderers to the base
                    // sorting layer above.
                    FromShop = false;

                    _controllerHadBeenMoving = false;
                    NormilizeObjectColor(_allRenderers);
                }

                if (isTutorialStageNow && _ghost != null)
                {
                    Object.Destroy(_ghost);
                }

                if (_gridTilesParent != null)
                {
                    _gridTilesParent.gameObject.SetActive(false);
                }
            }

            // The toolbar is hidden whether or not a move was active.
            if (_toolbar != null)
            {
                _toolbar.Hide();
            }

            // The next offer starts only after all move state has been reset.
            if (shouldContinueBuying)
            {
                OfferNextItem(s);
            }
        }

        /// <summary>
        /// Moves the camera to the cell one row below the object's current cell, then simulates a
        /// drag-drop of the same shop entry so another copy is picked up right away.
        /// </summary>
        private void OfferNextItem(ShopDragDropItem shopDragItemToBuy)
        {
            if (shopDragItemToBuy != null && GameObject != null)
            {
                Vector2 targetOffer = GridUtils.CalculatePosition(
                    GridUtils.Calculate2DIndexes(GameObject.transform.position) + new Assets.Common.Vector3(0, -1, 0));

                CameraUtils.MoveToObject(targetOffer, Vector3.zero, () => shopDragItemToBuy.DragDropInstantSimulation());
            }
        }

        /// <summary>
        /// Sets the transform directly; with levitate on, the object is raised by
        /// _offsetLeviatateMultiplier along y.
        /// </summary>
        private void ChangePosition(Vector3 newPos, bool levitate)
        {
            if (levitate)
            {
                newPos += Vector3.up * _offsetLeviatateMultiplier;
            }

            GameObject.transform.position = newPos;
        }

        /// <summary>
        /// Reuses the pooled tiles for the given shape. The loop runs up to the larger of the pool
        /// size and the shape size: with 6 pooled tiles and a 4-cell shape, tiles 0–3 show and 4–5
        /// are hidden; with 2 pooled tiles, both show and two new ones are created. Only newly
        /// created tiles get a local position from the shape.
        /// </summary>
        private void FormGridTransformPositionShadow(List<Assets.Common.Vector3> shape)
        {
            if (_gridTilesParent == null)
            {
                _gridTilesParent = new GameObject("Grid Tiles Parent").transform;
            }

            if (_gridTiles == null)
            {
                _gridTiles = new List<Transform>();
            }
            // Inactive children are included so hidden tiles can be reused, but the parent's own
            // Transform comes back as well and is removed next.
            _gridTilesParent.GetComponentsInChildren(true, _gridTiles);

            _gridTiles.Remove(_gridTilesParent);

            for (int i = 0; i < _gridTiles.Count || (shape != null && i < shape.Count); i++)
            {
                bool shapeExistsCurr = shape != null && i < shape.Count;
                if (shapeExistsCurr)
                {
                    if (i < _gridTiles.Count)
                    {
                        _gridTiles[i].gameObject.SetActive(true);
                    }
					else
					{
                        GameObject gridTile = Object.Instantiate(_gridTilePrefab);
                        _gridTiles.Add(gridTile.transform);
                        gridTile.transform.parent = _gridTilesParent;
                        gridTile.transform.localPosition = shape[i].ToWorld();
                    }
                }
				else if (i < _gridTiles.Count)
				{
                    _gridTiles[i].gameObject.SetActive(false);
                }
            }

            _gridTilesParent.gameObject.SetActive(true);
        }

        /// <summary>
        /// Charges for and registers an item dropped from the shop. A decoration hidden in storage
        /// is only taken back out, with its labels refreshed and no cost spent. Any other item is
        /// added to its collection and paid for. It then updates the count label, achievements,
        /// analytics, the new-items badge and the shop widgets.
        /// </summary>
        private void TakeFromShop()
        {
            Type itemType = Item.GetTypeOfItem(ShopItemForBuyingNewElement.BuyingItem);
            Item itemToAdd = ShopItemForBuyingNewElement.BuyingItem;
            ShopItemForBuying shopItem = ShopItemForBuyingNewElement.BuyingShopType;
            Requirement requirementToSpend = shopItem.BuyingShopType.Cost;

            int boughtIntId = itemType.TryGetIntId();

            // For the Decoration storage - tiny hack to handle it correctly
            bool decorationIsHided = false;
            // Only decorations can come from storage, so other types always take the purchase
            // path.
            bool isDecorationType = itemType is DecorationType;
            if (isDecorationType)
            {
                decorationIsHided |= (itemToAdd as DecorationItem).IsHidedInStorage;
            }

            if (!decorationIsHided)
            {
                AddBoughtItem(shopItem.BuyingShopType.Subtype, itemToAdd);
                Toolbox.Instance.RequirementsManager.Spend(requirementToSpend);

                int amount = shopItem.BuyingShopType.CountExistingShopElements();
                int maximumAmount = 0;
                if (itemType != null)
                {
                    maximumAmount = itemType.AmountOfAwaliableOnThisLevel;
                }

                // Non-decorations show a used/limit label, for example "2/5".
                if (!(itemType is DecorationType))
                {
                    ShopItemForBuyingNewElement.BuyingShopType.CountInShopLabel.text = amount + "/" + maximumAmount;
                }

                if (OnItemToBeBought != null)
                {
                    OnItemToBeBought();
                }

                if (itemType is DecorationType)
                {
                    Toolbox.Instance.AchievementManager.ChangeAchievementProgress(
                        Toolbox.Instance.AchievementManager.AchievementId_BuyDecoration);
                }
                else
                {

                    if (itemType is ManufactureType)
                    {
                        Toolbox.Instance.AchievementManager.ChangeAchievementProgress(
                            Toolbox.Instance.AchievementManager.AchievementId_BuyManufacture);
                    }
                }

                string subtype = null;
                // Maps the shop subtype to its analytics label; any other subtype leaves it null.
                switch (shopItem.BuyingShopType.Subtype)
                {
                    case ShopElementSubtype.BED_SHOP_ELEMENT:
                        subtype = AnalyticEventSubtype.InGameShop_Purchase_Bed.ToString();
                        break;
                    case ShopElementSubtype.PLANT_SHOP_ELEMENT:
                        subtype = AnalyticEventSubtype.InGameShop_Purchase_Plant.ToString();
                        break;
                    case ShopElementSubtype.MANUFACTURE_SHOP_ELEMENT:
                        subtype = AnalyticEventSubtype.InGameShop_Purchase_Manufacture.ToString();
                        break;
                    case ShopElementSubtype.DECORATION_SHOP_ELEMENT:
                        subtype = AnalyticEventSubtype.InGameShop_Purchase_Decoration.ToString();
                        break;
                }

                int hardAmount = 0, softAmount = 0;
                List<KeyValuePair<string, int>> resources = new List<KeyValuePair<string, int>>();
                // Each cost entry is recorded as a negative resource change; GetDeltaResources
                // then splits out the hard and soft currency amounts.
                for (int i = 0; i < shopItem.BuyingShopType.CostList.Count; ++i)
                {
                    Requirement requirement = shopItem.BuyingShopType.CostList[i];
                    resources.Add(new KeyValuePair<string, int>(requirement.GetName(), -requirement.Count));
                }

                string[] resourceNames = AnalyticManager.GetDeltaResources(resources, out hardAmount, out softAmount);

                AnalyticManager.SendEvent(AnalyticEventTable.economy_transactions,
                    new KeyValuePair<string, object>(AnalyticEventParamNames.type.ToString(),
                    AnalyticEventType.GameShopItemBought.ToString()),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.subtype.ToString(),
                    subtype),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.item_id.ToString(),
                    boughtIntId),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.time_left.ToString(),
                    0),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(),
                    hardAmount),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(),
                    softAmount),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(),
                    resourceNames),
                    new KeyValuePair<string, object>(AnalyticEventParamNames.context_of_offer.ToString(),
                    "In game shop"));

                // The new-items badge stays visible only while the limit exceeds the count, so a
                // negative (unlimited) limit hides it.
                ShopItemForBuyingNewElement.ElementNewItemsAvaliableScript.gameObject.SetActive(maximumAmount > amount);

                Toolbox.Instance.OverlayMainPanel.ShopPanel.UpdateNewItemsAvaliable(ShopItemForBuyingNewElement.TabIndex);
                Toolbox.Instance.OverlayMainPanel.ShopPanel.ShopStructureScrollData.RefillWidgets();

                // In the tutorial, the purchase unblocks the cells reserved for the mill.
                if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                {
                    Toolbox.Instance.DynamicData.BlockingBuildingCells.RemoveCells(
                        Toolbox.Instance.TutorialManager.BlockingCellsGroups[TutorialManager.SpecialData.ManufactureMill]);
                }
            }
            else
            {
                (itemToAdd as DecorationItem).IsHidedInStorage = false;

                // For a decoration taken from storage, the label shows the remaining count and the
                // cost block is shown only when none remain.
                int amount = shopItem.BuyingShopType.CountExistingShopElements(true);
                bool isExists = amount > 0;
                shopItem.CountInShopLabelBackground.gameObject.SetActive(isExists);
                shopItem.CountInShopLabel.gameObject.SetActive(isExists);
                shopItem.CostBlock.SetActive(!isExists);
                if (isExists)
                {
                    shopItem.CountInShopLabel.text = amount.ToString();
                }

                if (OnItemToBeBought != null)
                {
                    OnItemToBeBought();
                }
            }

            // для декораций это не нужно
            if (itemToAdd is ICalculate)
            {
                (itemToAdd as ICalculate).CalculateData();
            }
        }

        /// <summary>
        /// Routes the new item to the collection matching its shop subtype, with decorations kept
        /// under the player data; an unlisted subtype adds nothing.
        /// </summary>
        private void AddBoughtItem(ShopElementSubtype elementType, Item itemToAdd)
        {
            switch (elementType)
            {
                case ShopElementSubtype.BED_SHOP_ELEMENT:
                    Toolbox.Instance.DynamicData.BedItems.AddBoughtInShopItem(itemToAdd as BedItem);
                    break;
                case ShopElementSubtype.PLANT_SHOP_ELEMENT:
                    Toolbox.Instance.DynamicData.PlantItems.AddBoughtInShopItem(itemToAdd as PlantItem);
                    break;
                case ShopElementSubtype.MANUFACTURE_SHOP_ELEMENT:
                    Toolbox.Instance.DynamicData.ManufactureItems.AddBoughtInShopItem(itemToAdd as ManufactureItem);
                    break;
                case ShopElementSubtype.DECORATION_SHOP_ELEMENT:
                    Toolbox.Instance.PlayerObserverData.DecorationItems.AddBoughtInShopItem(itemToAdd as DecorationItem);
                    break;

            }
        }

        protected void NormilizeObjectColor(List<Renderer> renderers)
        {
            RepaintSpritesInObject(Color.white, renderers);
        }

        /// <summary>
        /// Semi-transparent green at 0.75 alpha marks a valid spot.
        /// </summary>
        protected void ColorizeObjectAsAvaliableToPlacing(List<Renderer> renderers)
        {
            RepaintSpritesInObject(new Color(0.3f, 1f, 0.3f, 0.75f), renderers);
        }

        protected void ColorizeObjectAsNotAvaliableToPlacing(List<Renderer> renderers)
        {
            RepaintSpritesInObject(Color.red, renderers);
        }

        /// <summary>
        /// Tints every live renderer's material, and through Unity's Renderer.material each
        /// renderer gets its own material instance. It also tints all tile sprites, including
        /// inactive ones, so the shadow matches the object.
        /// </summary>
        protected void RepaintSpritesInObject(Color color, List<Renderer> renderers)
        {
            foreach (Renderer r in renderers)
            {
                if (r != null)
                {
                    r.material.color = color;
                }
            }

            if (_gridTilesParent != null)
            {
                if (_tmpSpriteRenderersToSetColors == null)
                {
                    _tmpSpriteRenderersToSetColors = new List<SpriteRenderer>();
                }

                _gridTilesParent.GetComponentsInChildren(true, _tmpSpriteRenderersToSetColors);
                foreach (SpriteRenderer spriteRenderer in _tmpSpriteRenderersToSetColors)
                {
                    spriteRenderer.color = color;
                }
			}
        }

        /// <summary>
        /// Snaps the position to a cell, checks the shape's cells against the building grid and
        /// zones, and tints accordingly; unlike SetRotation it does not raise ChangeAvailability.
        /// </summary>
        public void Colorise(Vector3 objectPosition)
        {
            var worldPos = GridUtils.Calculate2DIndexes(objectPosition);

            List<Assets.Common.Vector3> lastPosOccupancy = GridUtils.CalculatePositionWithShape(Shape, worldPos);
            bool canBePlaced = Toolbox.Instance.SceneController.CanBePlaced(
                lastPosOccupancy,
                GameObject,
                SceneController.ObjectCanBePlaced.OCCUPANCY_BUILDINGS_GRID |
                SceneController.ObjectCanBePlaced.OCCUPANCY_ZONES);

            if (canBePlaced)
            {
                ColorizeObjectAsAvaliableToPlacing(_allRenderers);
            }
            else
            {
                ColorizeObjectAsNotAvaliableToPlacing(_allRenderers);
            }
        }

        /// <summary>
        /// Switches all cached renderers between AboveNGUI and the base layer. If the renderer list
        /// was never created, it only logs a debug message.
        /// </summary>
        protected void MakeObjectDrawAboveAll(GameObject gObject, bool shouldBeAboveAll)
        {
            const string ABOVE_NGUI_RENDER = "AboveNGUI";

            string layerName = shouldBeAboveAll ? ABOVE_NGUI_RENDER : PrefabLayerBaseName;

            if (_allRenderers != null)
            {
                for (int i = 0; i < _allRenderers.Count; ++i)
                {
                    Renderer r = _allRenderers[i];
                    if (r != null)
                    {
                        r.sortingLayerName = layerName;
                    }
                }
            }
            else
            {
                SystemInformationController.Debug("Renderers not inialized! Object: " + gObject);
            }
        }

        /// <summary>
        /// Raises ChangeAvailability only when something is subscribed.
        /// </summary>
        private void MakeChangeAvailability(bool canBePlaced)
        {
            if (ChangeAvailability != null)
            {
                ChangeAvailability(canBePlaced);
            }
        }
    }
}
