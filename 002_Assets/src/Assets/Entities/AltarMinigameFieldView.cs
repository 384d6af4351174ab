/*
 * Drives the altar minigame board: a 7×5 grid of click zones around the character and a 9×7 pool
 * of cell views that scroll as the character walks. A click becomes a board target relative to
 * _currentCenterCellId. An orthogonally adjacent live obstacle opens the obstacle dialog. Any
 * other reachable cell gets a greedy path from FindPath, which MoveFieldAlongPath turns into a
 * DOTween sequence of one-cell moves. After each move, AfterFieldMovingAction collects rewards,
 * updates the altar item, recycles views through RefreshFieldStructure and refills them. Create
 * must run before any click, Clear tears down what Create built, and running out of energy stops
 * the walk and raises ShowNoEnergyPanel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Common;
using Assets.Arch.Events;
using Assets.Common;
using Assets.NGUIUtils;
using DG.Tweening;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities
{
    public class AltarMinigameFieldView : MonoBehaviour 
    {
        /// <summary>
        /// Seconds taken by each one-cell tween of the moving field, so an animated path of n cells
        /// lasts n times this.
        /// </summary>
        private const float _movingFieldTime = 0.5f;
        /// <summary>
        /// Size in cells of the click-zone grid centered on the character; with odd sides the
        /// character sits on the middle cell, and offsets run -3..3 by -2..2.
        /// </summary>
        private static readonly Vector2 _fieldSize = new Vector2(7, 5);

        #region Field data

        /// <summary>
        /// Parent of all cell views; moving it by one cell size scrolls the board, and the views
        /// inside are recycled rather than recreated.
        /// </summary>
        [Header("Field data")]
        [SerializeField] private UIWidget _movingField;
        /// <summary>
        /// Holds the stationary click zones built by Create; its world position is also where
        /// collected rewards are dropped, and Block toggles it to stop input.
        /// </summary>
        [SerializeField] private Transform _clickableGridParent;
        
        /// <summary>
        /// Shows the character rendered to a texture by CreateCharacterControllers; Clear hides it
        /// again and drops the texture.
        /// </summary>
        [SerializeField] private UITexture _characterTexture;
        /// <summary>
        /// The label and object that make up the character's speech tip, set together by
        /// ShowCharacterTip.
        /// </summary>
        [SerializeField] private UILocalize _characterPhraseLabel;
        [SerializeField] private GameObject _characterPhraseObject;

        /// <summary>
        /// Raised when a found reward does not fit into storage, before any storage-full dialog is
        /// shown.
        /// </summary>
        public event Action CloseDialog;

        #endregion

        #region Private fields

        /// <summary>
        /// Pool of 9×7 cell views; FillForSelectedCenter treats logical index (4,3) as the current
        /// center, and RefreshFieldStructure shifts the table after every step.
        /// </summary>
        private AltarMinigameTable<AltarMinigameCellView> _cellsViews;
        /// <summary>
        /// Click buttons stored at indices 0..6 by 0..4; the center slot at (3,2) is never filled
        /// because the character's own cell gets no zone.
        /// </summary>
        private AltarMinigameTable<UIButton> _clickableGrid;

        /// <summary>
        /// Adds one extra ring of views around the click grid, giving 9×7, so the edge cells that
        /// slide in during a one-cell tween are already filled.
        /// </summary>
        private Vector2 _visualRealFieldSize { get { return _fieldSize + new Vector2(2, 2); } }

        
        private CharacterItem _characterItem;
        private CharacterBaseController _movingCharacterController;
        /// <summary>
        /// The current walk sequence; MoveFieldAlongPath kills and replaces it, and Clear kills it.
        /// </summary>
        private Sequence _movingFieldSequence;

        /// <summary>
        /// Id of the board cell the character stands on; every click offset, view index and path is
        /// computed relative to it.
        /// </summary>
        private string _currentCenterCellId;
        /// <summary>
        /// Id of the last path target, drawn highlighted by FillForSelectedCenter until another
        /// path replaces it.
        /// </summary>
        private string _currentSelectedCell;
        
        /// <summary>
        /// Read from the toolbox on every access, so it always reflects the altar item the dynamic
        /// data currently holds.
        /// </summary>
        private AltarItem _altarItem { get { return Toolbox.Instance.DynamicData.AltarItem; } }
        /// <summary>
        /// A step is allowed only while the game has started and the altar item reports enough
        /// energy to open a cell. It is checked before a move, when each step ends, and again
        /// afterwards.
        /// </summary>
        private bool _haveEnoughEnergyForStep { get { return this._altarItem.IsEnergyEnoughToOpenMinigameCell && _altarItem.HasStartedGame; } }

        /// <summary>
        /// Together with _startFieldPosition this anchors the field: for any center, the field's
        /// resting position is _startFieldPosition minus (center − start) cell sizes.
        /// MoveFieldAlongPath uses this to snap an interrupted walk into place.
        /// </summary>
        private string _startGameCellId;
        private Vector3 _startFieldPosition;

        /// <summary>
        /// Board data owned by the altar item; this view only reads it, except that a collected
        /// reward is cleared on its cell.
        /// </summary>
        private AltarMinigameTable<AltarMinigameCell> _cellsData { get { return this._altarItem.MinigameCells; } }

        #endregion    

        #region Obstacle dialog

        [Header("Obstacle dialog")]
        public AltarMinigameObstacleDialogView ObstacleDialogView;
        /// <summary>
        /// Looping arrow tween, created on the first display of an obstacle that has a requirement
        /// and killed only in Clear.
        /// </summary>
        private Sequence _arrowAnimation;

        /// <summary>
        /// Hides OnDragHideObject while the requirement item is being dragged and shows it again
        /// once the drag ends.
        /// </summary>
        public void OnObstacleRequirementMovingProcess(bool isDragInProcess)
        {
            ObstacleDialogView.OnDragHideObject.SetActive(!isDragInProcess);
        }

        #endregion

        /// <summary>
        /// Raised when energy no longer suffices for a step, either when a step is finished or
        /// after a queued step stops.
        /// </summary>
        public event Action ShowNoEnergyPanel;
        /// <summary>
        /// Raised with true and the chest type when a chest reward ends the game.
        /// </summary>
        public event Action<bool, TarsiChestType> ShowFoundChestPanel;


        #region Methods

        /// <summary>
        /// Builds the click zones and view pool around the given standing cell; it must run before
        /// clicks work and can run again after Clear.
        /// </summary>
        public void Create(string currentStandingPointId)
        {
            this._currentCenterCellId = currentStandingPointId;
            this._currentSelectedCell = null;

            this.CreateCharacterControllers();

            int fieldWidthSide = (int)_fieldSize.x;
            int fieldHeightSide = (int)_fieldSize.y;

            //PREPARE CLICK ZONES

            this._clickableGrid = new AltarMinigameTable<UIButton>(fieldWidthSide, fieldHeightSide);
            // For the 7×5 grid this yields x in -3..3 and y in -2..2, as offsets from the
            // character's cell.
            int minXCoordinate = -Mathf.FloorToInt(fieldWidthSide / 2f);
            int maxXCoordinate = Mathf.FloorToInt(fieldWidthSide / 2f);
            int minYCoordinate = -Mathf.FloorToInt(fieldHeightSide / 2f);
            int maxYCoordinate = Mathf.FloorToInt(fieldHeightSide / 2f);
            for(int i = minXCoordinate; i <= maxXCoordinate; i++)
            {
                for(int j = minYCoordinate; j <= maxYCoordinate; j++)
                {
                    // The character's own cell gets no click zone, so clicking it does nothing.
                    if (i == 0 && j == 0)
                    {
                        continue;
                    }

                    // Zones are named by their offset, so a negative offset such as (-3,-2) goes
                    // into the name as it stands.
                    GameObject cellHandler = new GameObject("Collider_" + AltarItem.MinigameIdFromPosition(i, j));
                    cellHandler.transform.parent = this._clickableGridParent;
                    cellHandler.transform.localPosition = new Vector3(i * AltarMinigameCellView.CellSize.x, j * AltarMinigameCellView.CellSize.y, 0);
                    cellHandler.transform.localScale = Vector3.one;

                    var cellCollider = cellHandler.AddComponent<UIWidget>();
                    cellCollider.width = (int)AltarMinigameCellView.CellSize.x;
                    cellCollider.height = (int)AltarMinigameCellView.CellSize.y;

                    var cellBoxCollider = cellHandler.AddComponent<BoxCollider2D>();
                    cellBoxCollider.size = AltarMinigameCellView.CellSize;

                    // Copies of the loop variables are needed because a C# for-loop variable is
                    // shared across iterations; a lambda capturing i or j directly would see their
                    // final values.
                    int deltaX = i;
                    int deltaY = j;
                    
                    var button = cellHandler.AddComponent<UIButton>();
                    button.onClick.Add(new EventDelegate(() => { this.ColliderCellClicked(deltaX, deltaY); }));

                    // Offsets are shifted by the maximum so storage indices start at 0; for
                    // example, offset (-3,-2) is stored at (0,0).
                    this._clickableGrid.Insert(i + maxXCoordinate, j + maxYCoordinate, button);
                }
            }

            //PREPARE CELL GROUND GRADIENT VIEW
            int viewWidthSide = (int)this._visualRealFieldSize.x;
            int viewHeightSide = (int)this._visualRealFieldSize.y;

            // Places view (4,3) at the origin under the character by moving the field 4 cell
            // widths left and 3 cell heights down.
            this._movingField.transform.localPosition = new Vector3(-Mathf.Floor(viewWidthSide / 2f) * AltarMinigameCellView.CellSize.x,
                                                                    -Mathf.Floor(viewHeightSide / 2f) * AltarMinigameCellView.CellSize.y,
                                                                    0);

            // The anchors are recorded before any movement so later snaps can be computed from
            // them.
            this._startGameCellId = currentStandingPointId;
            this._startFieldPosition = this._movingField.transform.localPosition;

            GameObject cellPrefab = Resources.Load<GameObject>("AltarMinigameCell");

            this._cellsViews = new AltarMinigameTable<AltarMinigameCellView>(viewWidthSide, viewHeightSide);
            for (int i = 0; i < viewWidthSide; i++)
            {
                for (int j = 0; j < viewHeightSide; j++)
                {
                    // Views are named by their local grid indices, not board coordinates, and are
                    // never renamed when they are later recycled.
                    GameObject cellView = this._movingField.gameObject.AddChild(cellPrefab);
                    cellView.name = AltarItem.MinigameIdFromPosition(i, j);
                    cellView.transform.localPosition = new Vector3(i * AltarMinigameCellView.CellSize.x, j * AltarMinigameCellView.CellSize.y, 0);

                    AltarMinigameCellView cellViewComponent = cellView.GetComponent<AltarMinigameCellView>();
                    this._cellsViews.Insert(i, j, cellViewComponent);
                }
            }

            // Fills around _currentCenterCellId, which was set above; the method reads that field
            // rather than its argument.
            this.FillForSelectedCenter(currentStandingPointId);

            // The starting cell must exist in the board data; if it has a pointer, that pointer
            // supplies the opening tip text, otherwise the tip is hidden.
            AltarMinigameCell startingCellData = null;
            this._cellsData.TryGetValue(this._startGameCellId, out startingCellData);
            bool isChracterTipVisible = startingCellData.Pointer != null;
            this.ShowCharacterTip(isChracterTipVisible ? startingCellData.Pointer.TextKey : null, isChracterTipVisible);
            // The obstacle dialog always starts hidden.
            this.ShowObstacleDialog(false);
        }
        

        /// <summary>
        /// Looks up a fixed character type in the admin data. If that type or the player's matching
        /// character is missing, no controller is made and the texture stays as it was.
        /// </summary>
        private void CreateCharacterControllers()
        {
            CharacterType charType;
            if (Toolbox.Instance.AdminData.CharacterTypes.Rows.TryGetValue(5, out charType))
            {
                this._characterItem = Toolbox.Instance.DynamicData.CharacterItems.FindCharacter(charType);
            }

            // Guarded so that a repeated Create reuses the existing controller; Clear sets it to
            // null, which allows a new one.
            if (this._movingCharacterController == null && this._characterItem != null)
            {
                this._movingCharacterController = this._characterItem.CreateDialogController(null, false, CharacterRenderToTexture.PivotType.Legs, false);
                this._movingCharacterController.Instantiate();

                this._characterTexture.gameObject.SetActive(true);
                this._characterTexture.mainTexture = this._movingCharacterController.AsTexture();
            }
        }

        /// <summary>
        /// Converts a zone offset into a board cell and a view. For example, with center (10,5) a
        /// click at offset (2,-1) targets board cell (12,4) and view (2+4, -1+3) = (6,2).
        /// </summary>
        private void ColliderCellClicked(int deltaX, int deltaY)
        {
            Vector2 cellPosition = AltarItem.MinigamePositionFromId(_currentCenterCellId);
            Vector2 coordinates = new Vector2(cellPosition.x + deltaX, cellPosition.y + deltaY);
            AltarMinigameCell cellData = this._cellsData.Get(coordinates);
            AltarMinigameCellView cellView = this._cellsViews.Get(deltaX + Mathf.FloorToInt(this._visualRealFieldSize.x / 2f),
                                                                  deltaY + Mathf.FloorToInt(this._visualRealFieldSize.y / 2f));
            // Clicks on off-board cells, on cells without a view, or on cells not marked reachable
            // are ignored without a sound.
            if (cellData != null && cellView != null && cellData.IsReachable)
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                
                // A live obstacle opens its dialog only when it is exactly one cell away on one
                // axis; a farther obstacle falls through to pathfinding, which stops before it.
                if (cellData.ObstacleStatus == AltarMinigameCell.ObstacleStatusEnum.Live &&
                    ((Math.Abs(deltaX) == 1 && deltaY == 0) || (Math.Abs(deltaY) == 1 && deltaX == 0)))
                {
                    this.ShowObstacleDialog(true, cellData, cellView);
                }
                else
                {
                    this.ShowObstacleDialog(false);

                    // The path starts with a horizontal step whenever one is possible and may end
                    // short of the clicked cell if something blocks it.
                    List<string> path = FindPath(cellPosition, coordinates, true);
                    this.MoveFieldAlongPath(path, true);
                }
            }
        }

        /// <summary>
        /// Hiding also hides the drag container. When shown, the dialog is placed over the given
        /// cell view and filled from that cell's requirement, if it has one.
        /// </summary>
        private void ShowObstacleDialog(bool willBeVisible, AltarMinigameCell cellData = null, AltarMinigameCellView cellView = null)
        {
            if (ObstacleDialogView != null)
            {
                ObstacleDialogView.gameObject.SetActive(willBeVisible);
                ObstacleDialogView.DragContainer.SetActive(willBeVisible);

                if (willBeVisible && cellData != null && cellView != null)
                {
                    // Copies the world position of the view's pivot, so the dialog sits over the
                    // obstacle wherever the field currently is.
                    ObstacleDialogView.transform.position = cellView.ObstacleDialogPivot.position;

                    if (cellData.ObstacleRequirement != null)
                    {
                        ObstacleDialogView.RequirementIcon.SetSprite(cellData.ObstacleRequirement.GetPrefabForUIName());
                        // The label reads owned count over required count, for example "2/5".
                        ObstacleDialogView.RequirementCountLabel.text = Toolbox.Instance.RequirementsManager.CalculateOwnedCount(cellData.ObstacleRequirement, true) + "/" + cellData.ObstacleRequirement.Count.ToString();
                        // The drag item remembers the cell so that a drop can report which
                        // obstacle it was meant for.
                        ObstacleDialogView.DragItem.Cell = cellData;

                        // Created only once: the arrow is reset to y -50 and then tweened to 10
                        // and back every 0.6 s, looping without end.
                        if (this._arrowAnimation == null)
                        {
                            Vector3 pos = this.ObstacleDialogView.Arrow.transform.localPosition;
                            pos.y = -50f;
                            this.ObstacleDialogView.Arrow.transform.localPosition = pos;
                            this._arrowAnimation =
                                DOTween.Sequence()
                                       .Append(ObstacleDialogView.Arrow.DOLocalMoveY(10, .6f))
                                       .SetLoops(-1, LoopType.Yoyo);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Expects the event data to be the obstacle's AltarMinigameCell.
        /// </summary>
        public void OnObstaclePutRequirement(Arch.Events.Event e)
        {
            this.TryToRemoveObstacle(e.Data as AltarMinigameCell);
        }
        
        private void TryToRemoveObstacle(AltarMinigameCell cellData)
        {
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
            
            // On success the dialog closes and the altar item removes the obstacle. The second
            // callback repeats the whole attempt, click sound included, each time
            // RequirementsManager invokes it.
            Toolbox.Instance.RequirementsManager.Spend(cellData.ObstacleRequirement, null,
                                                       () =>
                                                       {
                                                           this.ShowObstacleDialog(false);
                                                           this._altarItem.MinigameRemoveObstacle(cellData.Id);
                                                       },
                                                       () =>
                                                       {
                                                           this.TryToRemoveObstacle(cellData);
                                                       }
                                                       );
        }

        /// <summary>
        /// Redraws the views so the cleared cell appears, then walks onto it from the current
        /// center.
        /// </summary>
        public void ObstacleRemovedSuccessfully(string cellWithObstacleId)
        {
            this.FillForSelectedCenter(this._currentCenterCellId);

            Debug.Log(_currentCenterCellId + " " + cellWithObstacleId);
            List<string> path = FindPath(AltarItem.MinigamePositionFromId(_currentCenterCellId), AltarItem.MinigamePositionFromId(cellWithObstacleId), true);
            this.MoveFieldAlongPath(path, true);
        }

        private void FillForSelectedCenter(string currentStandingPointId)
        {
            //fill our screen relative field coordinates
            float widthSide = this._visualRealFieldSize.x;
            float heightSide = this._visualRealFieldSize.y;


            int minXCoordinate = -Mathf.FloorToInt(widthSide / 2f);
            int maxXCoordinate = Mathf.FloorToInt(widthSide / 2f);
            int minYCoordinate = -Mathf.FloorToInt(heightSide / 2f);
            int maxYCoordinate = Mathf.FloorToInt(heightSide / 2f);

            // Centers on the _currentCenterCellId field, so callers must assign it before calling.
            Vector2 cellPosition = AltarItem.MinigamePositionFromId(this._currentCenterCellId);

            int width = this._cellsData.Width;
            int height = this._cellsData.Height;
            for (int i = minXCoordinate; i <= maxXCoordinate; i++)
            {
                for (int j = minYCoordinate; j <= maxYCoordinate; j++)
                {
                    AltarMinigameCellView cellView = null;
                    AltarMinigameCell cellData = null;

                    // View index i+4, j+3 shows board cell center.x+i, center.y+j; for example,
                    // view (4,3) shows the center itself.
                    if (this._cellsViews.TryGetValue(i + maxXCoordinate, j + maxYCoordinate, out cellView))
                    {
                        // Views whose board cell does not exist, past the board edge, are hidden
                        // instead of being filled.
                        bool isCellExists = this._cellsData.TryGetValue((int)cellPosition.x + i, (int)cellPosition.y + j, out cellData);
                        cellView.gameObject.SetActive(isCellExists);

                        if (isCellExists)
                        {
                            // Only the cell whose id equals _currentSelectedCell is drawn
                            // highlighted; with no selection, no cell is.
                            cellView.Fill(cellData, this._currentSelectedCell != null && this._currentSelectedCell == cellData.Id);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing for a null or empty path or when energy is lacking. Otherwise it records
        /// the target, queues every step of the path in one sequence and starts the walk animation.
        /// </summary>
        private void MoveFieldAlongPath(List<string> path, bool isAnimated)
        {
            if (path != null && path.Count > 0 && this._haveEnoughEnergyForStep)
            {
                this._currentSelectedCell = path.Last();
                
                // A walk still in progress is killed and the field snapped to the resting position
                // of the current center, so the new path starts from an aligned field.
                if (isAnimated && this._movingFieldSequence != null)
                {
                    this._movingFieldSequence.Kill();

                    // For example, with start (3,3) and center (5,4), the field is placed 2 cell
                    // widths left of and 1 cell height below _startFieldPosition.
                    Vector2 minigameCoordinate = AltarItem.MinigamePositionFromId(_currentCenterCellId) - AltarItem.MinigamePositionFromId(_startGameCellId);
                    this._movingField.transform.localPosition = this._startFieldPosition - new Vector3(minigameCoordinate.x * AltarMinigameCellView.CellSize.x,
                                                                                                       minigameCoordinate.y * AltarMinigameCellView.CellSize.y,
                                                                                                       0);
                }

                this._movingFieldSequence = DOTween.Sequence();

                // This running position and the center coordinates below are advanced by reference
                // in AddPathStepToQueue, so each path entry starts where the previous one ended.
                Vector3 startFieldPosition = this._movingField.transform.localPosition;
                Vector2 startCenterCellCoordinates = AltarItem.MinigamePositionFromId(_currentCenterCellId);
                for (int i = 0; i < path.Count; i++)
                {
                    string cellId = path[i];
                    Vector2 cellCoordinates = AltarItem.MinigamePositionFromId(cellId);

                    // FindPath yields unit steps, so each entry changes one axis by 1; a longer
                    // jump would be split into a horizontal run followed by a vertical one.
                    int deltaX = (int)(cellCoordinates.x - startCenterCellCoordinates.x);
                    int deltaY = (int)(cellCoordinates.y - startCenterCellCoordinates.y);
                    this.AddPathStepToQueue(deltaX, true, isAnimated, ref startFieldPosition, ref startCenterCellCoordinates);
                    this.AddPathStepToQueue(deltaY, false, isAnimated, ref startFieldPosition, ref startCenterCellCoordinates);

                    startCenterCellCoordinates = cellCoordinates;
                }

                // Returns the character to standing when the last tween finishes; for an
                // unanimated path the sequence holds no tweens.
                this._movingFieldSequence.OnComplete(this.OnMovingComplete);

                // Energy is checked again here because unanimated steps have already been applied
                // above.
                if (isAnimated && this._haveEnoughEnergyForStep)
                {
                    this.StartCharacterWalking(true);
                }

                //selected cell view is highlighted
                string idCell = AltarItem.MinigameIdFromPosition(AltarItem.MinigamePositionFromId(path.Last()) - AltarItem.MinigamePositionFromId(_currentCenterCellId) + new Vector2(Mathf.Floor(this._visualRealFieldSize.x / 2f), Mathf.Floor(this._visualRealFieldSize.y / 2f)));
                // Maps the target into view indices; for example, target (12,4) with center (10,5)
                // gives (2,-1)+(4,3) = view (6,2), which is then highlighted with no data.
                AltarMinigameCellView cellView = null;
                if (this._cellsViews.TryGetValue(idCell, out cellView))
                {
                    cellView.Fill(null, true);
                }
            }
        }

        /// <summary>
        /// Queues one step per cell along a single axis; a zero delta queues nothing but still
        /// passes through the position update below.
        /// </summary>
        private void AddPathStepToQueue(int delta, bool isHorisontal, bool isAnimated, ref Vector3 startFieldPosition, ref Vector2 startCenterCellCoordinates)
        {
            // The sign of delta: -1, 0 or 1.
            int offsetProvider = delta != 0 ? (delta / Mathf.Abs(delta)) : 0;

            int deltaCounter = 0;
            while (Mathf.Abs(deltaCounter) < Mathf.Abs(delta))
            {
                // Offsets are cumulative from the same start, so delta -3 gives steps with offsets
                // -1, -2 and -3, each with its own tween target.
                this.MakeStep(startFieldPosition, startCenterCellCoordinates, isHorisontal, (deltaCounter + offsetProvider), isAnimated);
                deltaCounter += offsetProvider;
            }

            // Advances the caller's running state by the whole run. The field moves opposite to
            // the character: +2 cells in x moves the field 2 cell widths left.
            if (isHorisontal)
            {
                startFieldPosition.x = startFieldPosition.x + (-delta * AltarMinigameCellView.CellSize.x);
                startCenterCellCoordinates.x += delta;
            }
            else
            {
                startFieldPosition.y = startFieldPosition.y + (-delta * AltarMinigameCellView.CellSize.y);
                startCenterCellCoordinates.y += delta;
            }
        }

        private void MakeStep(Vector3 startFieldPosition, Vector2 startCoordinatesPosition, bool isHorisontal, int coordinatesOffset, bool isAnimated)
        {
            // The tip is hidden at each step; AfterFieldMovingAction shows it again on arrival at
            // a cell that has a pointer.
            this.ShowCharacterTip(null, false);
            Vector3 cellOffsetVector = startFieldPosition;
            if (isHorisontal)
            {
                cellOffsetVector.x = cellOffsetVector.x - (AltarMinigameCellView.CellSize.x * coordinatesOffset);
            }
            else
            {
                cellOffsetVector.y = cellOffsetVector.y - (AltarMinigameCellView.CellSize.y * coordinatesOffset);
            }

            Vector2 newPosition = startCoordinatesPosition;
            if (isHorisontal)
            {
                newPosition.x = newPosition.x + coordinatesOffset;
            }
            else
            {
                newPosition.y = newPosition.y + coordinatesOffset;
            }
            var newCenterId = AltarItem.MinigameIdFromPosition(newPosition);

            // Unanimated steps take effect at once and in order, with energy checked before each
            // one.
            if (!isAnimated)
            {
                if (this._haveEnoughEnergyForStep)
                {
                    this._movingField.transform.localPosition = cellOffsetVector;

                    this.AfterFieldMovingAction(newCenterId);
                }

            }
            else
            {
                // Energy is re-checked when each tween ends, so a walk can stop mid-path. Killing
                // a DOTween sequence does not run its OnComplete, so OnMovingComplete is called
                // directly to stop the walk animation.
                this._movingFieldSequence
                    .Append(this._movingField.transform.DOLocalMove(cellOffsetVector, _movingFieldTime).SetEase(Ease.Linear))
                    .AppendCallback(() =>
                    {
                        if (this._haveEnoughEnergyForStep)
                        {
                            this.AfterFieldMovingAction(newCenterId);
                        }
                        else
                        {
                            this._movingFieldSequence.Kill();
                            this.OnMovingComplete();
                        }
                    });
            }
        }

        /// <summary>
        /// Handles arrival at a cell: rewards, altar item update, view recycling, refill and tip.
        /// </summary>
        private void AfterFieldMovingAction(string newCenterCellId)
        {
            //after centering completed we should check reachable status of found reward location
            AltarMinigameCell newCenterCell = null;
            this._cellsData.TryGetValue(newCenterCellId, out newCenterCell);
            // Commits the new current cell to the altar item and marks the cell reachable; this
            // runs in every branch except the storage-full one.
            Action updateAltarData = () =>
            {
                this._altarItem.MinigameChangeCurrentCell(newCenterCellId);
                this._altarItem.SetReachableStateForCell(newCenterCell, 1);
            };

            if (this._haveEnoughEnergyForStep)
            {
                if (newCenterCell != null)
                {
                    if (newCenterCell.ObstacleStatus != AltarMinigameCell.ObstacleStatusEnum.Live &&
                        newCenterCell.Reward != null)
                    {
                        // A chest ends the game: the altar item is updated, the game is finished,
                        // the reward is added directly and the chest panel is raised.
                        if (newCenterCell.Reward.Type == RequirementType.TARSI_CHEST)
                        {
                            updateAltarData();

                            this._altarItem.MinigameFinishGame();
                            Toolbox.Instance.RequirementsManager.Add(newCenterCell.Reward);

                            this.MakeShowFoundChestPanel(true, newCenterCell.Reward.TarsiChestType);
                        }
                        else if (Toolbox.Instance.RequirementsManager.CheckIsRequirementFitsInStorage(newCenterCell.Reward, false))
                        {
                            // Other rewards are taken only if storage has room. Analytics records
                            // the resource deltas, the reward drops from the grid parent's
                            // position, and the reward is then removed from the cell so it cannot
                            // be collected twice.
                            updateAltarData();
                            
                            int hardCurrencyDelta = 0;
                            int softCurrencyDelta = 0;
                            var delta = AnalyticManager.GetDeltaResources(new List<Requirement>(){newCenterCell.Reward}, out hardCurrencyDelta, out softCurrencyDelta);
                            AnalyticManager.SendEvent(AnalyticEventTable.task_completes,
                                                      new KeyValuePair<string, object>(AnalyticEventParamNames.task_type.ToString(), AnalyticEventType.AltarMinigameRewardFound.ToString()),
                                                      new KeyValuePair<string, object>(AnalyticEventParamNames.task_description.ToString(), null),
                                                      new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), delta),
                                                      new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), hardCurrencyDelta),
                                                      new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), softCurrencyDelta)
                                                     );
                            
                            Toolbox.Instance.RequirementsManager.DropAndCollect(newCenterCell.Reward, this._clickableGridParent.position, false, null);
                            newCenterCell.Reward = null;
                        }
                        else
                        {
                            // With no room, the dialog is closed and, for resource rewards, the
                            // storage-full dialog is shown. The altar item's current cell is left
                            // unchanged here, although the view below still recenters.
                            if (this.CloseDialog != null)
                            {
                                this.CloseDialog();
                            }

                            if (newCenterCell.Reward.Type == RequirementType.RESOURCE)
                            {
                                Toolbox.Instance.RequirementsManager.ShowDialogResourceStorageIsFull(newCenterCell.Reward.ResourceType);
                            }
                        }
                    }
                    else
                    {
                        // Cells with a live obstacle or no reward only update the altar item.
                        updateAltarData();
                    }
                }

                // The delta is one cell on one axis per step. RefreshFieldStructure must receive
                // it before the center is replaced, since the delta is computed from the old
                // center.
                Vector2 prevCenterCoordinate = AltarItem.MinigamePositionFromId(this._currentCenterCellId);
                Vector2 newCenterCoordinate = AltarItem.MinigamePositionFromId(newCenterCellId);
                this.RefreshFieldStructure(newCenterCoordinate - prevCenterCoordinate);
                this._currentCenterCellId = newCenterCellId;

                this.FillForSelectedCenter(this._currentCenterCellId);

                // Cells without a pointer hide the tip and set an empty key.
                bool isChracterTipVisible = newCenterCell != null && newCenterCell.Pointer != null;
                this.ShowCharacterTip(isChracterTipVisible ? newCenterCell.Pointer.TextKey : string.Empty, isChracterTipVisible);
            }


            // Checked again after the altar item update, so the no-energy panel is raised as soon
            // as energy no longer suffices, including right after a step that succeeded.
            if (!this._haveEnoughEnergyForStep)
            {
                this.MakeShowNoEnergyPanel();
            }

        }

        /// <summary>
        /// Shifts the view table one slot against the movement and moves the views it returns to
        /// the opposite edge of the pool.
        /// </summary>
        private void RefreshFieldStructure(Vector2 deltaMovingField)
        {
            List<AltarMinigameCellView> activatedCells = null;

            // True for vertical movement: recycled views then move by the table height, and
            // otherwise by its width.
            bool shiftHorisontal = deltaMovingField.x == 0 && deltaMovingField.y != 0;
            Table<AltarMinigameCellView>.MovingDirection direction = Table<AltarMinigameCellView>.MovingDirection.None;
            // The board center moving right (+x) means the field and its views shift left, and
            // likewise for the other directions; a zero delta keeps None.
            if (deltaMovingField.x > 0)
            {
                //moving left
                direction = Table<AltarMinigameCellView>.MovingDirection.Left;
            }
            else if (deltaMovingField.x < 0)
            {
                //moving right
                direction = Table<AltarMinigameCellView>.MovingDirection.Right;
            }
            else if (deltaMovingField.y > 0)
            {
                //moving to the bottom
                direction = Table<AltarMinigameCellView>.MovingDirection.Bottom;
            }
            else if (deltaMovingField.y < 0)
            {
                //moving up
                direction = Table<AltarMinigameCellView>.MovingDirection.Top;
            }

            // Shift returns the views that are to be moved to the opposite edge; it may return
            // none.
            this._cellsViews.Shift(direction, out activatedCells);

            if (activatedCells != null)
            {
                for (int i = 0; i < activatedCells.Count; i++)
                {
                    AltarMinigameCellView cell = activatedCells[i];
                    Transform trans = cell.transform;

                    // For a Left shift each returned view moves 9 cell widths right, and for Right
                    // 9 widths left. For Top it moves 7 cell heights down, and for Bottom 7
                    // heights up.
                    trans.localPosition = trans.localPosition + new Vector3((shiftHorisontal ? 0 : this._cellsViews.Width) * (direction == Table<AltarMinigameCellView>.MovingDirection.Right ? -1 : 1) * AltarMinigameCellView.CellSize.x,
                                                                             (shiftHorisontal ? this._cellsViews.Height : 0) * (direction == Table<AltarMinigameCellView>.MovingDirection.Top ? -1 : 1) * AltarMinigameCellView.CellSize.y,
                                                                             0.0f);
                }

            }
        }

        /// <summary>
        /// Used both as the sequence's OnComplete and when a step stops for lack of energy.
        /// </summary>
        private void OnMovingComplete()
        {
            this.StartCharacterWalking(false);
        }

        /// <summary>
        /// Find all of the cells on the road
        /// </summary>
        /// <param name="originPostion">Origin position</param>
        /// <param name="destinationPosition">The destination</param>
        /// <param name="preferHorisontal">Set to true if we want to prefere horisontal movings</param>
        private List<string> FindPath(Vector2 originPostion, Vector2 destinationPosition, bool preferHorisontal)
        {
            // Greedy staircase walk: each round takes at most one step per axis, preferred axis
            // first, and stops when neither axis can advance. For origin (0,0) and destination
            // (2,1) the path is (1,0), (1,1), (2,1). The origin is excluded, and a blocked path
            // simply ends early with no detour searched.
            List<string> result = new List<string>();

            Vector2 delta = destinationPosition - originPostion;
            // Rounding guards against float error in positions parsed from ids.
            int distX = Mathf.RoundToInt(delta.x);
            int distY = Mathf.RoundToInt(delta.y);

            int stepX = distX != 0 ? (distX / Mathf.Abs(distX)) : 0; //sign of dist
            int stepY = distY != 0 ? (distY / Mathf.Abs(distY)) : 0; //sign of dist

            int checkIndexX = 0;
            int checkIndexY = 0;

            bool isStepFound;
            Vector2 currentCellPosition = originPostion;
            do
            {
                // A blocked axis is retried each round from the new position, so progress on the
                // other axis can clear the way.
                isStepFound = false;
                if (preferHorisontal)
                {
                    if (Mathf.Abs(checkIndexX) < Mathf.Abs(distX))
                    {
                        isStepFound |= CheckAndAddCellToPath(stepX, true, ref currentCellPosition, ref checkIndexX, ref result);
                    }

                    if (Mathf.Abs(checkIndexY) < Mathf.Abs(distY))
                    {
                        isStepFound |= CheckAndAddCellToPath(stepY, false, ref currentCellPosition, ref checkIndexY, ref result);
                    }
                }
                else //vertical preference
                {
                    if (Mathf.Abs(checkIndexY) < Mathf.Abs(distY))
                    {
                        isStepFound |= CheckAndAddCellToPath(stepY, false, ref currentCellPosition, ref checkIndexY, ref result);
                    }

                    if (Mathf.Abs(checkIndexX) < Mathf.Abs(distX))
                    {
                        isStepFound |= CheckAndAddCellToPath(stepX, true, ref currentCellPosition, ref checkIndexX, ref result);
                    }
                }

            }
            while (isStepFound);

            return result;
        }

        /// <summary>
        /// Tries one step on one axis; only if the new cell is available does it advance the
        /// position and counter and append the cell's id.
        /// </summary>
        private bool CheckAndAddCellToPath(int stepSize, bool isHorisontal, ref Vector2 currentCellPosition, ref int stepCounter, ref List<string> path)
        {
            Vector2 newPosition = currentCellPosition + new Vector2(isHorisontal ? stepSize : 0, isHorisontal ? 0 : stepSize);

            if (this.CheckThatCellIsAvailable(newPosition))
            {
                stepCounter += stepSize;
                
                if (isHorisontal)
                {
                    currentCellPosition.x = currentCellPosition.x + stepSize;
                }
                else
                {
                    currentCellPosition.y = currentCellPosition.y + stepSize;
                }
                
                path.Add(AltarItem.MinigameIdFromPosition(newPosition));

                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Decides whether the walk may enter a cell.
        /// </summary>
        private bool CheckThatCellIsAvailable(Vector2 position)
        {
            bool isAvailable = true;

            AltarMinigameCell cell;
            // Off-board positions fail here; an existing cell must also be openable, not blocked
            // and free of a live obstacle.
            isAvailable &= this._cellsData.TryGetValue(position, out cell);
            if (cell != null)
            {
                isAvailable &= cell.IsOpenable;
                isAvailable &= !cell.IsBlocked;
                isAvailable &= cell.ObstacleStatus != AltarMinigameCell.ObstacleStatusEnum.Live;
            }

            return isAvailable;
        }

        /// <summary>
        /// The key is set even when the tip is hidden.
        /// </summary>
        private void ShowCharacterTip(string phraseKey, bool isShow)
        {
            this._characterPhraseLabel.SetKey(phraseKey);
            this._characterPhraseObject.SetActive(isShow);
        }

        /// <summary>
        /// Does nothing when no character controller was created.
        /// </summary>
        private void StartCharacterWalking(bool isWalking)
        {
            if (this._movingCharacterController != null)
            {
                this._movingCharacterController.PlayAnimation(CharacterType.CommonAnimationActions[isWalking ? CharacterCommonAnimationType.Walk : CharacterCommonAnimationType.Stand]);
            }
        }
        #endregion

        #region Actions

        /// <summary>
        /// Tears down everything Create built, so Create must run again before the board is used.
        /// </summary>
        public void Clear()
        {

            List<GameObject> movingFieldChildren = this._movingField.gameObject.GetChildren();
            // Removes entries from the captured child list one at a time and skips any that are
            // already missing.
            while (movingFieldChildren.Count > 0)
            {
                if (movingFieldChildren[0] != null)
                {
                    NGUITools.Destroy(movingFieldChildren[0]);
                }

                movingFieldChildren.RemoveAt(0);
            }

            // Kills any walk in progress; its OnComplete does not run, so the character is
            // destroyed below without being set back to standing.
            if (this._movingFieldSequence != null)
            {
                this._movingFieldSequence.Kill();
                this._movingFieldSequence = null;
            }

            List<GameObject> clickableGridChildren = this._clickableGridParent.gameObject.GetChildren();
            while (clickableGridChildren.Count > 0)
            {
                if (clickableGridChildren[0] != null)
                {
                    NGUITools.Destroy(clickableGridChildren[0]);
                }

                clickableGridChildren.RemoveAt(0);
            }

            // Hides the texture and drops its reference before destroying the controller that
            // renders it.
            if (this._movingCharacterController != null)
            {
                this._characterTexture.gameObject.SetActive(false);
                this._characterTexture.mainTexture = null;
                this._movingCharacterController.Destroy();
                this._movingCharacterController = null;
            }

            if (this._arrowAnimation != null)
            {
                this._arrowAnimation.Kill();
                this._arrowAnimation = null;
            }
        }

        /// <summary>
        /// Blocking hides the click zones and disables dragging of the obstacle requirement;
        /// passing false restores both.
        /// </summary>
        public void Block(bool willBeBlocked)
        {
            bool movingFieldVisible = !willBeBlocked;
            this._clickableGridParent.gameObject.SetActive(movingFieldVisible);
            this.ObstacleDialogView.DragItem.enabled = movingFieldVisible;
        }

        #endregion

        /// <summary>
        /// Null-checked because the event may have no subscribers.
        /// </summary>
        private void MakeShowNoEnergyPanel()
        {
            if (this.ShowNoEnergyPanel != null)
            {
                this.ShowNoEnergyPanel();
            }
        }

        /// <summary>
        /// Null-checked because the event may have no subscribers.
        /// </summary>
        private void MakeShowFoundChestPanel(bool willBeVisible, TarsiChestType tarsyChest)
        {
            if (this.ShowFoundChestPanel != null)
            {
                this.ShowFoundChestPanel(willBeVisible, tarsyChest);
            }
        }
    }
}
