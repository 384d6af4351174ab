/*
 * Runs the Light Temple puzzle dialog. The bottom panel has two icon grids, one for unfinished
 * puzzles and one for fully completed ones. The central drop panel shows the pieces already pasted
 * into the current puzzle, and the right panel either stacks the unpasted pieces for dragging or
 * shows story text. Instantiate links button and model events, then FillDialog rebuilds everything
 * and picks a starting puzzle through ChangeCurrentPuzzle, which drives every later panel refresh.
 * Drag handlers move piece views between _stackedPieces and _pastedPieces and report pastes to the
 * shared LightTempleItem. Its all-pasted and completed events then update labels, icons and grids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.GUIUtils;
using Assets.NGUIUtils;
using DG.Tweening;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities
{
/// <summary>
/// Controller for Light Temple Dialog view.
/// Handles LightTemple's puzzles stuff.
/// 
/// @see Assets.Arch.Mvc Link this controller in MVC architecture
/// @see DialogController For Managing Dialog
/// 
/// </summary>
public class LightTempleDialogController : DialogController
{
    #region Singleton
    /// <summary>
    /// Private, so callers go through CreateDialog. The dialog prefab is loaded from Resources by
    /// the temple type's UI prefab name, and the item's dialog form is passed to the base
    /// DialogController.
    /// </summary>
    private LightTempleDialogController(LightTempleItem item, Controller parent) : base(item.AsDialogItem, parent)
    {
        Prefab = Resources.Load<GameObject>(item.LightTempleType.PrefabForUIName);
    }

	/// <summary>
	/// Returns the dialog that UserInterfacesManager reports as already open, or builds a new one.
	/// In the reuse branch the passed item and parent are not applied, and the `as` cast yields
	/// null if the found dialog is not this type.
	/// </summary>
	public static LightTempleDialogController CreateDialog(LightTempleItem item, Controller parent)
	{
		LightTempleDialogController controller = null;
		if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(LightTempleDialogController)))
		{
            controller = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(LightTempleDialogController)) as LightTempleDialogController;
		}
		else
        {
            controller = new LightTempleDialogController(item, parent);
		}
		return controller;
    }
    #endregion //Singleton

    #region Constants

    // Pieces
    private const string _puzzleIconPrefabItem = "LightTemplePuzzleIcon";
    /// <summary>
    /// One prefab serves both the stacked pieces on the right and the pasted pieces on the central
    /// panel.
    /// </summary>
    private const string _puzzlePieceDetailPrefabItem = "LightTemplePuzzlePieceDialogView";


    // Localization Keys
    private const string _puzzleRewardIconPrefab = "LightTempleRewardIcon";
    /// <summary>
    /// Used by FillRewards when a reward has a background sprite name; the plain reward prefab is
    /// used otherwise.
    /// </summary>
    private const string _puzzleSpecialRewardIconPrefab = "LightTempleRewardRecourceScpecialIcon";
    /// <summary>
    /// Set as the dialog title in FillDialog.
    /// </summary>
    private const string _puzzleTitleKey = "Light_Temple_Dialog_Title";

    /// <summary>
    /// The reward button shows the view label while pieces are missing and the collect label once
    /// all are pasted. ChangeCurrentPuzzle and the all-pasted handler both switch it.
    /// </summary>
    private const string _viewRewardLabelKey = "Light_Temple_Puzzle_ViewReward";
    private const string _collectRewardLabelKey = "Light_Temple_Puzzle_CollectReward";

    /// <summary>
    /// Applied by FillRewardsWindowLabels each time rewards are previewed.
    /// </summary>
    private const string _rewardWindowTitleKey = "Light_Temple_Puzzle_RewardWindowTitle";
    private const string _rewardWindowDescriptionKey = "Light_Temple_Puzzle_RewardWindowDescription";

    /// <summary>
    /// The info window's three step texts are set by FillInfoWindow whenever the window is opened.
    /// </summary>
    private const string _infoWindowTitleLabelKey = "Light_Temple_Puzzle_InfoWindowTitle";
    private const string _infoWindowStep1Key = "Light_Temple_Puzzle_InfoWindowStep1";
    private const string _infoWindowStep2Key = "Light_Temple_Puzzle_InfoWindowStep2";
    private const string _infoWindowStep3Key = "Light_Temple_Puzzle_InfoWindowStep3";

    /// <summary>
    /// Both go-ahead keys are fixed and set by FillGoAhead, so the text is the same for every
    /// puzzle.
    /// </summary>
    private const string _goAheadButtonLabelKey = "Light_Temple_GoAheadButtonLabel";
    private const string _goAheadInfoLabelKey = "Light_Temple_GoAheadInfoLabel";

    #endregion // Constants

    #region Fields
    // View Singleton
    private LightTempleDialogView _lightTempleDialogView;

    // Current puzzle info
    private LightTemplePuzzleItem _currentPuzzle;
    private GameObject _currentPuzzleButton;

    // Pieces management
    private List<LightTemplePuzzlePieceDetailView> _stackedPieces; // not pasted in any puzzle yet
    /// <summary>
    /// Both lists are created lazily and set back to null by the Remove methods, so null and empty
    /// both mean no pieces. This list holds pieces rebuilt by FillPastedPieces as well as those
    /// dropped during the current session.
    /// </summary>
    private List<LightTemplePuzzlePieceDetailView> _pastedPieces; // when dropped on the drop panel, but didn't get completed yet
    /// <summary>
    /// Filled in FillPuzzlesInBottonPanel and cleared with the grids. The all-pasted handler uses
    /// it to find the icon of a puzzle.
    /// </summary>
    private Dictionary<LightTemplePuzzleItem, LightTemplePuzzleIconView> _puzzleIconViews; // puzzles in panels
    /// <summary>
    /// Written only through _CurrentSelectedPiece, which keeps the highlight and the right panel in
    /// step with the selection.
    /// </summary>
    private LightTemplePuzzlePieceDetailView _currentSelectedPiece; // current user's piece 

    // Where relevant pieces can be found
    private LightTemplePuzzlePieceType _currentGoAheadPieceType;
    #endregion // Fields

    #region Properties
    /// <summary>
    /// Getting class instance controller view
    /// </summary>
    public LightTempleDialogView LightTempleDialogView
    {
        // Looks up the view component on the dialog GameObject on first access and caches it in
        // the field. Code that reads _lightTempleDialogView directly relies on this getter having
        // run first.
        get
        {
            if (_lightTempleDialogView == null)
            {
                _lightTempleDialogView = GameObject.GetComponent<LightTempleDialogView>();
            }
            return _lightTempleDialogView;
        }
    }
    /// <summary>
    /// Created on demand with capacity 1 and grows as icons are added.
    /// </summary>
    private Dictionary<LightTemplePuzzleItem, LightTemplePuzzleIconView> _PuzzleIconViews
    {
        get
        {
            if (_puzzleIconViews == null)
            {
                _puzzleIconViews = new Dictionary<LightTemplePuzzleItem, LightTemplePuzzleIconView>(1);
            }
            return _puzzleIconViews;
        }
    }
    private LightTemplePuzzlePieceDetailView _CurrentSelectedPiece
    {
        get { return _currentSelectedPiece; }
        // Un-highlights the old piece, then lays out the right panel. A null value shows either
        // the stack or the puzzle description; a piece shows its title and story.
        set
        {
            if (_currentSelectedPiece != null)
            {
                _currentSelectedPiece.Highlighted = false;
            }
            if (value == null)
            {
                // If a puzzle still has missing pieces, the stack is shown. If all pieces are
                // pasted, or no puzzle is current, the result is false, so the description is
                // shown and the stack hidden.
                bool showPuzzleLabels = (_currentPuzzle != null) ? !_currentPuzzle.IsAllPiecesPasted : false;
                ShowRightLabelsAndPuzzles(false, !showPuzzleLabels, showPuzzleLabels);

                // Only when a piece was selected before: FillPuzzlePieceDescription had replaced
                // the text, so the puzzle story is put back.
                if (_currentSelectedPiece != null && _currentPuzzle != null && !showPuzzleLabels)
                {
                    FillPuzzleDescription(_currentPuzzle);
                }
            }
            else
            {
                value.Highlighted = true;
                ShowRightLabelsAndPuzzles(true, true, false);
                FillPuzzlePieceDescription(value.Item);
            }
            // Stored only after the branches, so the checks above still see the previous
            // selection.
            _currentSelectedPiece = value;
        }
    }
    #endregion // Properties

    #region Core Functionality
    /// <summary>
    /// Events are linked and content filled only when the base instantiation succeeded; the base
    /// result is returned unchanged.
    /// </summary>
    public override bool Instantiate()
    {
        bool instChk = base.Instantiate();
        if (instChk)
        {
            LinkEvents();
            FillDialog();
        }
        return instChk;
    }

    /// <summary>
    /// The property is read before the field is used, so the view is cached by the time the later
    /// lines read _lightTempleDialogView. The model events subscribed at the end are removed in
    /// UnLinkEvents.
    /// </summary>
    public override void LinkEvents()
    {
        base.LinkEvents();
        LightTempleDialogView.CloseButton.onClick.Add(new EventDelegate(CloseWindow));

        _lightTempleDialogView.ViewCollectRewardsButton.onClick.Add(new EventDelegate(HandleViewCollectRewardsOnClick));
        _lightTempleDialogView.ViewCollectRewardsCloseButton.onClick.Add(new EventDelegate(HandleRewardsWindowCloseButtonOnClick));

        _lightTempleDialogView.InfoButton.onClick.Add(new EventDelegate(HandleInfoButtonOnClick));
        _lightTempleDialogView.InfoCloseWindowButton.onClick.Add(new EventDelegate(HandleInfoCloseButtonOnClick));

        _lightTempleDialogView.GoAheadButton.onClick.Add(new EventDelegate(HandleGoAheadButtonOnClick));


        // Selects the first puzzle in Rows order that is opened and not fully completed. If there
        // is none, FirstOrDefault gives null, ChangeCurrentPuzzle ignores it, and the current
        // puzzle stays.
        LightTempleDialogView.MainPuzzlesButton.onClick.Add(new EventDelegate(delegate
        {
            LightTemplePuzzleItems puzzles = MonoSingleton<Toolbox>.Instance.DynamicData.LightTemplePuzzleItems;
            if (puzzles != null && puzzles.Rows.Values.Count > 0)
            {
                LightTemplePuzzleItem firstPuzzleNotOpened = puzzles.Rows.Values.FirstOrDefault(
                    ltpi => !ltpi.FullyCompleted && ltpi.LightTemplePuzzleType.IsOpened());
                ChangeCurrentPuzzle(firstPuzzleNotOpened);
            }
        }));

        // Selects the first fully completed puzzle. With none, the null result leaves the current
        // selection as it is.
        LightTempleDialogView.CompletedPuzzlesButton.onClick.Add(new EventDelegate(delegate
        {
            LightTemplePuzzleItems puzzles = MonoSingleton<Toolbox>.Instance.DynamicData.LightTemplePuzzleItems;
            if (puzzles != null && puzzles.Rows.Values.Count > 0)
            {
                LightTemplePuzzleItem firstPuzzleOpened = puzzles.Rows.Values.FirstOrDefault(
                    ltpi => ltpi.FullyCompleted);
                ChangeCurrentPuzzle(firstPuzzleOpened);
            }
        }));

        // Completion triggers reward collection and a grid rebuild; the all-pasted event switches
        // the right panel to the puzzle story.
        MonoSingleton<Toolbox>.Instance.DynamicData.LightTempleItem.OnPuzzleCompleted += OnPuzzleItemCompletedEventHandler;
        MonoSingleton<Toolbox>.Instance.DynamicData.LightTempleItem.OnPuzzleGetAllThePiecesPasted += OnPuzzleGetAllThePiecesPastedEventHandler;

    }
    
    /// <summary>
    /// Clear empties each button's whole onClick list, not only the delegates added in LinkEvents.
    /// The model events are unsubscribed before the base call.
    /// </summary>
    public override void UnLinkEvents()
    {
        LightTempleDialogView.CloseButton.onClick.Clear();

        _lightTempleDialogView.ViewCollectRewardsButton.onClick.Clear();
        _lightTempleDialogView.ViewCollectRewardsCloseButton.onClick.Clear();

        _lightTempleDialogView.InfoButton.onClick.Clear();
        _lightTempleDialogView.InfoCloseWindowButton.onClick.Clear();

        _lightTempleDialogView.GoAheadButton.onClick.Clear();

        LightTempleDialogView.MainPuzzlesButton.onClick.Clear();
        LightTempleDialogView.CompletedPuzzlesButton.onClick.Clear();

        MonoSingleton<Toolbox>.Instance.DynamicData.LightTempleItem.OnPuzzleCompleted -= OnPuzzleItemCompletedEventHandler;
        MonoSingleton<Toolbox>.Instance.DynamicData.LightTempleItem.OnPuzzleGetAllThePiecesPasted -= OnPuzzleGetAllThePiecesPastedEventHandler;

        base.UnLinkEvents();
    }

    /// <summary>
    /// Requires Parent to be a LightTempleController. The `as` cast gives null otherwise, and the
    /// DeleteNVT call would throw before the base Hide runs.
    /// </summary>
    public override void Hide(Item item = null)
    {
        (Parent as LightTempleController).DeleteNVT();
        base.Hide(item);
    }

    /// <summary>
    /// Destroys the grid icons and piece views, resets the tabs to the main grid, drops the puzzle
    /// state, hides all three right-panel parts and disables the go-ahead button.
    /// RemovePastedPieces also clears the view's click delegate.
    /// </summary>
    protected override void ClearDialog()
    {
        ClearBottomPanels();
        SwitchToCompletedPuzzlesGridTab(false);
        RemoveStackedPieces();
        RemovePastedPieces();

        _currentPuzzle = null;
        _currentPuzzleButton = null;
        _currentGoAheadPieceType = null;

        ShowRightLabelsAndPuzzles(false, false, false);

        LightTempleDialogView.GoAheadButton.EnableButton(false, true);

        base.ClearDialog();
    }

    #endregion // Core Functionality

    #region Bottom Puzzles panel
    /// <summary>
    /// The dictionary is cleared along with the icons so that no destroyed icon view can be found
    /// through it.
    /// </summary>
    private void ClearBottomPanels()
    {
        RemoveGridChildren(LightTempleDialogView.CompletedPuzzleGrid);
        RemoveGridChildren(_lightTempleDialogView.MainPuzzleGrid);
        _PuzzleIconViews.Clear();
    }
    #endregion // Bottom Puzzles panel

    #region Right Panel
    /// <summary>
    /// The calls in this class use three combinations. (false, true, false) shows the puzzle story,
    /// (false, false, true) shows the piece stack, and (true, true, false) shows a selected piece's
    /// title and story.
    /// </summary>
    private void ShowRightLabelsAndPuzzles(bool showTitle, bool showDescription, bool showStackedPieces = false)
    {
        _lightTempleDialogView.RightTitle.SetActive(showTitle);
        _lightTempleDialogView.RightDescription.SetActive(showDescription);
        _lightTempleDialogView.PuzzlePiecesHolder.gameObject.SetActive(showStackedPieces);
    }
    #endregion // Right Panel

    #region Dialog Implementation
    /// <summary>
    /// Sets only the tab toggles. The grids keep their contents, which FillPuzzlesInBottonPanel
    /// decides by completion.
    /// </summary>
    private void SwitchToCompletedPuzzlesGridTab(bool toCompleted)
    {
        LightTempleDialogView.MainPuzzlesButton.GetComponent<UIToggle>().value = !toCompleted;
        _lightTempleDialogView.CompletedPuzzlesButton.GetComponent<UIToggle>().value = toCompleted;
    }

    /// Destroys part of the Dialog controller that is not immortal
    private void CloseWindow()
    {
        // Pasted-piece colliders are turned off before closing, the same step taken when a drag
        // starts or an overlay window opens.
        SetPastedPieceCollidersActive(false);
        Close();
    }

    /// Filling the content of Dialog
    private void FillDialog()
    {
        // ClearDialog resets all state first. ClearCloseCallbacks drops callbacks left from an
        // earlier opening, such as the camera move added by GoToPuzzlePieceWhereabouts.
        ClearDialog();
        ClearCloseCallbacks();

        LightTempleDialogView.DialogTitle.SetKey(_puzzleTitleKey);

        FillPuzzlesInBottonPanel();

        // The starting puzzle is the first opened, unfinished one in Rows order. If none
        // qualifies, no puzzle is selected and the right panel stays hidden from ClearDialog.
        LightTemplePuzzleItem startingPuzzle = null;
        var values = MonoSingleton<Toolbox>.Instance.DynamicData.LightTemplePuzzleItems.Rows.Values;
        if (values != null)
        {
            foreach (LightTemplePuzzleItem puzzle in values)
            {
                if (puzzle.LightTemplePuzzleType.IsOpened() && !puzzle.FullyCompleted)
                {
                    startingPuzzle = puzzle;
                    break;
                }
            }
        }
        if (startingPuzzle != null)
        {
            ChangeCurrentPuzzle(startingPuzzle);
        }

        // The close button is disabled while a tutorial stage is running.
        LightTempleDialogView.CloseButton.EnableButton(!MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow, true);
    }

    /// <summary>
    /// Rebuilds both grids from scratch. Each puzzle goes to the completed grid if FullyCompleted
    /// and to the main grid otherwise, and its icon is recorded in _PuzzleIconViews.
    /// </summary>
    private void FillPuzzlesInBottonPanel()
    {
        ClearBottomPanels();

        GameObject puzzlePrefab = Resources.Load<GameObject>(_puzzleIconPrefabItem);

        // The index follows the enumeration order of Rows and is also used for the name prefix
        // below.
        for (int i = 0; i < MonoSingleton<Toolbox>.Instance.DynamicData.LightTemplePuzzleItems.Rows.Count; i++)
        {
            LightTemplePuzzleItem currentPuzzle = MonoSingleton<Toolbox>.Instance.DynamicData.LightTemplePuzzleItems.Rows.ElementAt(i).Value;
            UIGrid grid = currentPuzzle.FullyCompleted ? _lightTempleDialogView.CompletedPuzzleGrid : _lightTempleDialogView.MainPuzzleGrid;
            GameObject icon = NGUITools.AddChild(grid.gameObject, puzzlePrefab);
            LightTemplePuzzleIconView puzzleIconView = icon.GetComponent<LightTemplePuzzleIconView>();
            _PuzzleIconViews.Add(currentPuzzle, puzzleIconView);

            // Hidden means neither opened nor completed. An opened, unfinished puzzle with all
            // pieces pasted gives hidden false and completed-mark true; a fully completed one
            // gives false and false.
            bool showHidden = !(currentPuzzle.FullyCompleted || currentPuzzle.LightTemplePuzzleType.IsOpened()); // opened and/or completed?
            bool showCompleted = !currentPuzzle.FullyCompleted && currentPuzzle.IsAllPiecesPasted; 
            puzzleIconView.ShowIcons(showHidden, showCompleted);

            // Zero padding makes name order match index order. For example, i = 7 gives the prefix
            // 0007_, which sorts before 0010_.
            icon.name = i.ToString("D4") + "_" + icon.name;

            puzzleIconView.PuzzleItem = currentPuzzle;

            UIButton puzzleButton = puzzleIconView.Button;
            // currentPuzzle is declared inside the loop, so each closure captures its own puzzle
            // and each button selects that one.
            puzzleButton.onClick.Add(new EventDelegate(delegate
            {
                ChangeCurrentPuzzle(currentPuzzle);
            }));

            // The main icon is set only when the type has a UI name and the atlas lookup succeeds.
            // The button's normal sprite is then set to the same name, so its normal state shows
            // the puzzle sprite.
            if (!string.IsNullOrEmpty(currentPuzzle.LightTemplePuzzleType.PrefabForUIName))
            {
                var sprite = puzzleIconView.MainIcon.GetComponent<UISprite>();
                if (sprite != null && sprite.TryToSetSpriteValue(currentPuzzle.LightTemplePuzzleType.PrefabForUIName))
                {
                    puzzleButton.normalSprite = sprite.spriteName;

                    // The grid must carry a SetPositionObject whose anchor has a UIWidget, which
                    // gives the cell size.
                    SetPositionObject spo = grid.GetComponent<SetPositionObject>();

                    UIWidget puzzleCell = spo.AnchorObject.GetComponent<UIWidget>();
                    ForcePixelSnapNGUISprite(sprite);
                    // The sprite is fitted to a square of the cell's smaller side. For example, a
                    // 120x100 cell gives 100, and a 200x150 sprite after pixel snapping is scaled
                    // by 0.5.
                    RescaleSpriteToFitSquare(sprite, Mathf.Min(puzzleCell.width, puzzleCell.height));
                    sprite.MarkAsChanged();
                }
            }
        }

        // Asks each UIGrid to lay out its new children.
        _lightTempleDialogView.MainPuzzleGrid.repositionNow = true;
        _lightTempleDialogView.CompletedPuzzleGrid.repositionNow = true;
    }

    /// <summary>
    /// Clicking the selected piece again deselects it; clicking any other piece selects that piece
    /// instead.
    /// </summary>
    private void HandleOnPieceClick(bool clickedOnPiece, LightTemplePuzzlePieceDetailView pieceView)
    {
        _CurrentSelectedPiece = (pieceView != _currentSelectedPiece) ? pieceView : null;
    }

    /// <summary>
    /// Destroys the old stack, then builds a draggable view for each unpasted piece of the puzzle's
    /// type. Each view gets drag handlers, a child Unity sprite and a polygon collider, and the
    /// stack is laid out at the end without tweening.
    /// </summary>
    private void FillStackedPuzzlePiecesPanel(LightTemplePuzzleItem puzzleItem)
    {
        RemoveStackedPieces();
        if (puzzleItem == null)
        {
            return;
        }

        List<LightTemplePuzzlePieceItem> pieces = MonoSingleton<Toolbox>.Instance.PlayerObserverData.LightTemplePuzzlePieceItems.FindPiecesOfPuzzle(puzzleItem.LightTemplePuzzleType);
        if (pieces != null && pieces.Count > 0)
        {
            UIWidget puzzlePanel = LightTempleDialogView.PuzzlePiecesHolder;
            GameObject prefab = Resources.Load<GameObject>(_puzzlePieceDetailPrefabItem);
            foreach (LightTemplePuzzlePieceItem piece in pieces)
            {
                if (piece.Pasted)
                {
                    continue;
                }

                // The NGUI sprite is set and pixel-snapped before AssignUnitySpriteAsChild builds
                // the Unity sprite from it.
                GameObject pieceObject = CreateNGUISpriteGO(prefab, piece.LightTemplePuzzlePieceType.PrefabForUIName, puzzlePanel.gameObject, true);
                GameObject unitySprite = AssignUnitySpriteAsChild(pieceObject.GetComponent<UISprite>());
                AddPolygonCollider2D(pieceObject, piece.LightTemplePuzzlePieceType.Collider2DPoints);
                LightTemplePuzzlePieceDetailView pieceView = pieceObject.GetComponent<LightTemplePuzzlePieceDetailView>();
                if (pieceView != null)
                {
                    pieceView.OnStartDragEvent += HandleOnStartDragEvent;
                    pieceView.OnReleaseDragEvent += HandleOnReleaseDragEvent;

                    pieceView.Item = piece;
                    pieceView.UnitySpriteRenderer = unitySprite;

                    if (_stackedPieces == null)
                    {
                        _stackedPieces = new List<LightTemplePuzzlePieceDetailView>();
                    }
                    _stackedPieces.Add(pieceView);
                }
                else
                {
                    // A piece object without the view component is logged and not added to
                    // _stackedPieces.
                    Debug.LogError("No 'LightTemplePuzzlePieceDetailView' component on " + pieceObject.name);
                }
            }
        }

        RearrangeStackedPieces(false);
    }

    /// <summary>
    /// Instantiates the prefab under parent, adds a UISprite if the prefab lacks one, and assigns
    /// the sprite by name. It then optionally snaps the widget to the sprite's native pixel size.
    /// </summary>
    private static GameObject CreateNGUISpriteGO(
        GameObject prefab, 
        string spriteName,
        GameObject parent, 
        bool pixelSnapped = true)
    {
        GameObject go = NGUITools.AddChild(parent, prefab);
        UISprite nguiSprite = go.GetComponent<UISprite>();
        if (nguiSprite == null)
        {
            nguiSprite = go.AddComponent<UISprite>();
        }
        nguiSprite.TryToSetSpriteValue(spriteName);

        if (pixelSnapped)
        {
            ForcePixelSnapNGUISprite(nguiSprite);
        }
        return go;
    }

    /// <summary>
    /// Builds a child object at the NGUI sprite's local origin and unit scale. It carries a
    /// SpriteRenderer made from that NGUI sprite, uses the piece view's HighlightMaterial, and
    /// starts inactive unless initialActive is true.
    /// </summary>
    private static GameObject AssignUnitySpriteAsChild(
        UISprite nguiSpriteRef,
        bool initialActive = false)
    {
        GameObject go = new GameObject("Unity Sprite");
        go.transform.parent = nguiSpriteRef.gameObject.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        SpriteRenderer spr = go.AddComponent<SpriteRenderer>();
        spr.material = LightTemplePuzzlePieceDetailView.HighlightMaterial;
        Sprite unitySprite = MonoSingleton<Toolbox>.Instance.CreateUnitySpriteFromUISprite(nguiSpriteRef);
        spr.sprite = unitySprite;

        spr.sortingLayerName = "NGUI";
        // The object's layer is the one named like the sorting layer, "NGUI".
        go.layer = LayerMask.NameToLayer(spr.sortingLayerName);
        go.SetActive(initialActive);

        return go;
    }

    /// <summary>
    /// A null or empty point list leaves the object's colliders untouched. Otherwise the single
    /// path replaces any existing path on the PolygonCollider2D.
    /// </summary>
    private static void AddPolygonCollider2D(GameObject piece, List<Vector2> points)
    {
        if (points != null && points.Count > 0)
        {
            PolygonCollider2D polygon = piece.GetComponent<PolygonCollider2D>();
            if (polygon == null)
            {
                polygon = piece.AddComponent<PolygonCollider2D>();
            }
            polygon.pathCount = 1;
            polygon.SetPath(0, points.ToArray());
        }
    }

    /// <summary>
    /// Fans the stack diagonally from top-left to bottom-right inside a square of the holder's
    /// smaller side. For example, a 300x200 holder gives a side of 200; with 3 pieces the offset is
    /// 50 and the adjustment is (100, -100). The pieces land at (-50, 50), (0, 0) and (50, -50),
    /// each fitted to 100.
    /// </summary>
    private void RearrangeStackedPieces(bool smoothTweening = false, float duration = 0.1f)
    {
        if (_stackedPieces == null || _stackedPieces.Count == 0)
        {
            return;
        }
        
        UIWidget surface = LightTempleDialogView.PuzzlePiecesHolder;
        float squareSizeToFit = Mathf.Min(surface.width, surface.height);
        float offset = squareSizeToFit / (_stackedPieces.Count + 1);
        float step = 1.0f;
        Vector3 posOffset = new Vector3(offset, -offset, 0) * step;

        Vector3 adjustment = new Vector3(squareSizeToFit * 0.5f, -squareSizeToFit * 0.5f, 0);

        for (int i = 0; i < _stackedPieces.Count; i++)
        {
            UISprite spr = _stackedPieces[i].GetComponent<UISprite>();
            // Depth falls with index, so the first piece in the list is drawn on top. With a
            // surface depth of 10 and 3 pieces, the depths are 13, 12 and 11.
            spr.depth = surface.depth + _stackedPieces.Count - i;

            // With step at 1 this is twice the offset, so neighbouring pieces overlap by half.
            RescaleSpriteToFitSquare(spr, 2.0f * offset * (2.0f - step), smoothTweening, duration);

            // Subtracting half the square centres the cascade on the holder's origin. The
            // positions run from offset - side/2 to count*offset - side/2, which is symmetric.
            Vector3 localPosTarget = posOffset * (i + 1) - adjustment;
            if (smoothTweening)
            {
                spr.transform.DOLocalMove(localPosTarget, duration, false);
            }
            else
            {
                spr.transform.localPosition = localPosTarget;
            }
        }
    }

    /// <summary>
    /// Rebuilds the pieces already pasted into an opened puzzle on the central panel. Pieces
    /// without a pivot in this puzzle are skipped. Each piece sits at its pivot, one depth above
    /// the panel, with its view disabled as after a drop.
    /// </summary>
    private void FillPastedPieces(LightTemplePuzzleItem puzzleItem)
    {
        RemovePastedPieces();
        if (puzzleItem == null || !puzzleItem.LightTemplePuzzleType.IsOpened())
        {
            return;
        }

        List<LightTemplePuzzlePieceItem> pieces = MonoSingleton<Toolbox>.Instance.PlayerObserverData.LightTemplePuzzlePieceItems.FindPiecesOfPuzzle(puzzleItem.LightTemplePuzzleType);
        if (pieces != null)
        {
            GameObject prefab = Resources.Load<GameObject>(_puzzlePieceDetailPrefabItem);
            UIWidget puzzlePanel = LightTempleDialogView.CentralDropPanel.GetComponent<UIWidget>();
            foreach (LightTemplePuzzlePieceItem piece in pieces)
            {
                if (!piece.Pasted)
                {
                    continue;
                }
                Vector2 localPivot;
                bool hasPivot = puzzleItem.TryGetLocalPivotPointOf(piece, out localPivot);
                if (!hasPivot)
                {
                    continue;
                }

                GameObject pieceObject = CreateNGUISpriteGO(prefab, piece.LightTemplePuzzlePieceType.PrefabForUIName,
                    LightTempleDialogView.CentralDropPanel.gameObject, true);
                GameObject unitySprite = AssignUnitySpriteAsChild(pieceObject.GetComponent<UISprite>());

                pieceObject.GetComponent<UIWidget>().depth = puzzlePanel.depth + 1;
                pieceObject.transform.localScale = Vector2.one;
                pieceObject.transform.localPosition = localPivot;
                AddPolygonCollider2D(pieceObject, piece.LightTemplePuzzlePieceType.Collider2DPoints);

                LightTemplePuzzlePieceDetailView pieceView = pieceObject.GetComponent<LightTemplePuzzlePieceDetailView>();
                if (pieceView != null)
                {
                    pieceView.Item = piece;
                    pieceView.UnitySpriteRenderer = unitySprite;

                    pieceView.enabled = false;

                    if (_pastedPieces == null)
                    {
                        _pastedPieces = new List<LightTemplePuzzlePieceDetailView>();
                    }
                    _pastedPieces.Add(pieceView);
                }
                else
                {
                    Debug.LogError("No 'LightTemplePuzzlePieceDetailView' component on " + pieceObject.name);
                }
            }

            // Set once the pasted pieces exist so that clicks on them reach HandleOnPieceClick;
            // RemovePastedPieces clears it again.
            LightTempleDialogView.OnClickDelegate = HandleOnPieceClick;
        }
    }

    /// <summary>
    /// Scales uniformly so the sprite's longer side matches the square; z stays 1. For example, an
    /// 80x40 sprite fitted to 100 gets a factor of 1.25. The tween goes through getter and setter
    /// delegates on the transform.
    /// </summary>
    private void RescaleSpriteToFitSquare(
        UISprite sprite,
        float squareSizeToFit,
        bool smoothTween = false,
        float duration = 0.1f)
    {
        if (sprite != null)
        {
            float scaleFactor = squareSizeToFit / Mathf.Max(sprite.width, sprite.height);
            Vector3 scale = new Vector3(scaleFactor, scaleFactor, 1.0f);
            
            if (smoothTween)
            {
                DOTween.To(() => sprite.transform.localScale, x => sprite.transform.localScale = x, scale, duration);
            }
            else
            {
                sprite.transform.localScale = scale;
            }
        }
    }

    /// <summary>
    /// The aspect-ratio lock is set to Free while MakePixelPerfect resizes the widget to the
    /// sprite's native size, then restored.
    /// </summary>
    private static void ForcePixelSnapNGUISprite(UISprite sprite)
    {
        if (sprite != null)
        {
            var aspect = sprite.keepAspectRatio;
            sprite.keepAspectRatio = UIWidget.AspectRatioSource.Free;
            sprite.MakePixelPerfect();
            sprite.keepAspectRatio = aspect;
        }
    }

    /// <summary>
    /// Each pasted view is expected to carry a Collider2D, either from the prefab or from
    /// AddPolygonCollider2D.
    /// </summary>
    private void SetPastedPieceCollidersActive(bool value)
    {
        if (_pastedPieces != null)
        {
            foreach (LightTemplePuzzlePieceDetailView piece in _pastedPieces)
            {
                Collider2D pieceCollider = piece.GetComponent<Collider2D>();
                pieceCollider.enabled = value;
            }
        }
    }

    /// <summary>
    /// Pasted colliders stay off for the whole drag and are turned back on in
    /// HandleOnReleaseDragEvent. The dragged piece leaves the stack, tweens back to unit scale over
    /// 0.15 s, and the remaining pieces re-fan with a tween.
    /// </summary>
    private void HandleOnStartDragEvent(LightTemplePuzzlePieceDetailView sender)
    {
        SetPastedPieceCollidersActive(false);

        if (_stackedPieces != null)
        {
            _stackedPieces.Remove(sender);
        }

        Transform tr = sender.transform;
        if (tr.localScale != Vector3.one)
        {
            DOTween.To(() => tr.localScale, value => tr.localScale = value, Vector3.one, 0.15f);
        }

        RearrangeStackedPieces(true);
    }

    /// <summary>
    /// A drop with no surface, or on any container other than the central panel, returns the piece
    /// to the stack. Pasted colliders are re-enabled on every path.
    /// </summary>
    private void HandleOnReleaseDragEvent(LightTemplePuzzlePieceDetailView sender, GameObject surface)
    {
        if (surface == null)
        {
            HandleDropOnRightPanel(sender);
            SetPastedPieceCollidersActive(true);
            return;
        }

        UIDragDropContainer container = surface.GetComponent<UIDragDropContainer>();
        if (LightTempleDialogView.CentralDropPanel == container)
        {
            HandleDropOnCentralPanel(sender);
        }
        else
        {
            HandleDropOnRightPanel(sender);
        }
        
        SetPastedPieceCollidersActive(true);
    }

    /// <summary>
    /// The paste succeeds only when there is a current puzzle with a pivot for this piece;
    /// otherwise the piece goes back to the stack. With the default 0.2 s, the move takes 0.2 s
    /// while the scale runs 0.8, 1.2, 1 over 0.1, 0.2 and 0.1 s, so 0.4 s in all.
    /// </summary>
    private void HandleDropOnCentralPanel(LightTemplePuzzlePieceDetailView dropElement, bool animated = true, float baseDuration = 0.2f)
    {
        Vector2 localPivot;
        if (_currentPuzzle != null && _currentPuzzle.TryGetLocalPivotPointOf(dropElement.Item, out localPivot))
        {
            Transform puzzlePanelTransform = LightTempleDialogView.CentralDropPanel.transform;
            Vector3 panelPoint = puzzlePanelTransform.InverseTransformPoint(dropElement.transform.position);

            UIWidget puzzlePanel = LightTempleDialogView.CentralDropPanel.GetComponent<UIWidget>();
            dropElement.GetComponent<UIWidget>().depth = puzzlePanel.depth + 1;
            puzzlePanel.SetDirty();

            if (animated)
            {
                Transform tr = dropElement.transform;
                tr.DOLocalMove(localPivot, baseDuration, false);

                Sequence seq = DOTween.Sequence();
                seq.Append(tr.DOScale(Vector3.one * 0.8f, baseDuration * 0.5f));
                seq.Append(tr.DOScale(Vector3.one * 1.2f, baseDuration));
                seq.Append(tr.DOScale(Vector3.one, baseDuration * 0.5f));
                seq.Play();
            }
            else
            {
                dropElement.transform.localScale = Vector3.one;
                dropElement.transform.localPosition = localPivot;
            }

            if (_pastedPieces == null)
            {
                _pastedPieces = new List<LightTemplePuzzlePieceDetailView>();
            }
            _pastedPieces.Add(dropElement);
            if (_stackedPieces != null)
            {
                _stackedPieces.Remove(dropElement);
            }

            // The dialog's lists are already updated before LightTempleItem is told about the
            // paste by the piece's Id.
            MonoSingleton<Toolbox>.Instance.DynamicData.LightTempleItem.PiecePastedServerQuery(dropElement.Item.Id);

            // Disabling the view leaves the pasted piece like those rebuilt by FillPastedPieces.
            dropElement.enabled = false;
        }
        else
        {
            SystemInformationController.Debug("Dropped piece, but no pivot to place it. Returning piece to stack");
            HandleDropOnRightPanel(dropElement);
        }
    }

    /// <summary>
    /// Reparents the piece to the holder and puts it first in the stack. This gives it the top
    /// depth and the first cascade position, and the re-fan is tweened.
    /// </summary>
    private void HandleDropOnRightPanel(LightTemplePuzzlePieceDetailView dropElement)
    {
        dropElement.transform.parent = LightTempleDialogView.PuzzlePiecesHolder.transform;

        if (_stackedPieces == null)
        {
            _stackedPieces = new List<LightTemplePuzzlePieceDetailView>(1);
        }
        _stackedPieces.Insert(0, dropElement);
        RearrangeStackedPieces(true);
    }


    /// <summary>
    /// With all pieces pasted the click collects rewards; otherwise it opens the rewards preview.
    /// Nothing happens without a current puzzle.
    /// </summary>
    private void HandleViewCollectRewardsOnClick()
    {
        if (_currentPuzzle == null)
        {
            return;
        }

        if (_currentPuzzle.IsAllPiecesPasted)
        {
            CollectRewards();
        }
        else
        {
            ShowRewardsWindow(true);
            FillRewards();
        }
        Debug.Log("ON VIEW RWRDS CLICK");
    }

    /// <summary>
    /// Rewards are collected from the collect button's world position, or from the UI camera's
    /// position when that is exactly zero. The grids are then rebuilt so the puzzle moves to the
    /// completed grid, and that tab is shown.
    /// </summary>
    private void OnPuzzleItemCompletedEventHandler(LightTemplePuzzleItem puzzleItem)
    {
        Vector3 reward_pos = Vector3.zero;
        reward_pos = LightTempleDialogView.ViewCollectRewardsButton.transform.position; 
        if (reward_pos == Vector3.zero)
        {
            reward_pos = MonoSingleton<Toolbox>.Instance.UIRoot.GetComponentInChildren<UICamera>().transform.position;
        }

        puzzleItem.TryToCollectReward(reward_pos);
        FillPuzzlesInBottonPanel();
        SwitchToCompletedPuzzlesGridTab(true);
    }

    /// <summary>
    /// A mismatch with the current puzzle is only logged, and the event's puzzle is still used. The
    /// right panel switches to its story, its icon gets the completed mark, and the button label
    /// becomes collect.
    /// </summary>
    private void OnPuzzleGetAllThePiecesPastedEventHandler(LightTemplePuzzleItem puzzleItem)
    {
        if (_currentPuzzle != puzzleItem)
        {
            SystemInformationController.Debug("Current puzzle item don't match puzzle sent by event");
        }

        ShowRightLabelsAndPuzzles(false, true, false);
        FillPuzzleDescription(puzzleItem);

        LightTemplePuzzleIconView puzzleView;
        if (_PuzzleIconViews.TryGetValue(puzzleItem, out puzzleView))
        {
            puzzleView.ShowIcons(false, true);
        }

        _lightTempleDialogView.ViewCollectRewardButtonLocalize.SetKey(_collectRewardLabelKey);

        // Re-set so the pasted pieces can be clicked to show their stories.
        LightTempleDialogView.OnClickDelegate = HandleOnPieceClick;
    }

    /// <summary>
    /// Pasted-piece colliders are off while the rewards window is shown and back on when it is
    /// hidden.
    /// </summary>
    private void ShowRewardsWindow(bool show)
    {
        LightTempleDialogView.ViewCollectRewardsWindow.gameObject.SetActive(show);

        SetPastedPieceCollidersActive(!show);
    }

    private void HandleRewardsWindowCloseButtonOnClick()
    {
        ShowRewardsWindow(false);
    }

    /// <summary>
    /// Sends the collect query by puzzle Id. It then sets the stacked-pieces widget state the same
    /// way ChangeCurrentPuzzle does for a fully completed puzzle.
    /// </summary>
    private void CollectRewards()
    {
        if (_currentPuzzle == null)
        {
            return;
        }
        MonoSingleton<Toolbox>.Instance.DynamicData.LightTempleItem.CollectPuzzleRewardQuery(_currentPuzzle.Id);
        LightTempleDialogView.SetStackedPiecesWidgetState(true, true, 0.2f);
    }

    /// <summary>
    /// Labels are set and the grid emptied even when the method returns early, so a puzzle without
    /// rewards shows an empty list.
    /// </summary>
    private void FillRewards()
    {
        FillRewardsWindowLabels();

        UIGrid rewardsGrid = LightTempleDialogView.ViewRewardsGrid;
        RemoveGridChildren(rewardsGrid);
        // Reset the scroll panel position and clip offset
        Vector3 pos = _lightTempleDialogView.RewardsScrollPanel.transform.localPosition;
        _lightTempleDialogView.RewardsScrollPanel.transform.localPosition = new Vector3(0, pos.y, pos.z);
        _lightTempleDialogView.RewardsScrollPanel.clipOffset = new Vector2(0, _lightTempleDialogView.RewardsScrollPanel.clipOffset.y);


        if (_currentPuzzle == null)
        {
            return;
        }

        List<Requirement> rewardForComplete = _currentPuzzle.LightTemplePuzzleType.RewardForComplete;
        if (rewardForComplete == null || rewardForComplete.Count == 0)
        {
            return;
        }

        GameObject simpleRewardPrefab = Resources.Load<GameObject>(_puzzleRewardIconPrefab);
        GameObject specialRewardPrefab = Resources.Load<GameObject>(_puzzleSpecialRewardIconPrefab);
        foreach (Requirement reward in rewardForComplete)
        {
            // A reward whose sprite is in no NGUI atlas gets no icon.
            string spriteName = reward.GetPrefabForUIName();
            UIAtlas rewardAtlas = MonoSingleton<Toolbox>.Instance.FindNGUIAtlas(spriteName);
            if (rewardAtlas != null)
            {
                GameObject rewardIcon;
                LightTemplePuzzleRewardIconView view;
                string bgSpriteName = LightTemplePuzzleSpecialRewardIconView.GetBGSpriteName(reward);
                // When the background sprite cannot be set, the error is logged and the icon stays
                // in the grid.
                if (!string.IsNullOrEmpty(bgSpriteName)) // special rewards: usually resources, but drop back if no BG file is found
                {
                    rewardIcon = NGUITools.AddChild(rewardsGrid.gameObject, specialRewardPrefab);
                    view = rewardIcon.GetComponent<LightTemplePuzzleSpecialRewardIconView>();
                    UISprite bg = (view as LightTemplePuzzleSpecialRewardIconView).ResourceBackgroundSprite;

                    if (!bg.TryToSetSpriteValue(bgSpriteName))
                    {
                        Debug.LogError("Cannot find sprite: " + bgSpriteName);
                    }
                }
                else // normal rewards
                {
                    rewardIcon = NGUITools.AddChild(rewardsGrid.gameObject, simpleRewardPrefab);
                    view = rewardIcon.GetComponent<LightTemplePuzzleRewardIconView>();
                }
                // The icon shows the reward's sprite from the found atlas and its Count as the
                // amount.
                view.Sprite.atlas = rewardAtlas;
                view.Sprite.spriteName = spriteName;
                view.AmountLabel.text = reward.Count.ToString();
            }
        }

        rewardsGrid.repositionNow = true;
    }

    private void FillRewardsWindowLabels()
    {
        LightTempleDialogView.RewardsWindowTitle.SetKey(_rewardWindowTitleKey);
        _lightTempleDialogView.RewardsWindowDescription.SetKey(_rewardWindowDescriptionKey);
    }

    private void HandleInfoButtonOnClick()
    {
        ShowInfoWindow(true);
    }

    private void HandleInfoCloseButtonOnClick()
    {
        ShowInfoWindow(false);
    }

    /// <summary>
    /// Pasted-piece colliders follow the window, off while shown. The texts are set only when
    /// opening.
    /// </summary>
    private void ShowInfoWindow(bool show)
    {
        LightTempleDialogView.InfoWindow.gameObject.SetActive(show);

        SetPastedPieceCollidersActive(!show);

        if (show)
        {
            FillInfoWindow();
        }
    }

    private void FillInfoWindow()
    {
        LightTempleDialogView.InfoWindowTitle.SetKey(_infoWindowTitleLabelKey);
        _lightTempleDialogView.InfoWindowDescription1.SetKey(_infoWindowStep1Key);
        _lightTempleDialogView.InfoWindowDescription2.SetKey(_infoWindowStep2Key);
        _lightTempleDialogView.InfoWindowDescription3.SetKey(_infoWindowStep3Key);
    }

    /// <summary>
    /// Uses the piece type chosen at random in ChangeCurrentPuzzle; it is null when no piece is
    /// missing.
    /// </summary>
    private void HandleGoAheadButtonOnClick()
    {
        GoToPuzzlePieceWhereabouts(_currentGoAheadPieceType);
    }

    /// <summary>
    /// Follows piece type, then a location point type holding it, the matching location point, and
    /// its existing controller. Any missing link returns with the dialog left open. Otherwise the
    /// target's world position is captured, a camera-move callback is added to the close callbacks,
    /// and the window closes.
    /// </summary>
    private void GoToPuzzlePieceWhereabouts(LightTemplePuzzlePieceType pieceType)
    {
        LocationPointType destPointType = GetLocationPointTypeWherePieceCanBeFound(pieceType);
        if (destPointType == null)
        {
            return;
        }
        LocationPointItem destPoint = MonoSingleton<Toolbox>.Instance.DynamicData.LocationPointItems.FindItemByType(destPointType);
        if (destPoint == null)
        {
            return;
        }

        Controller destPointController = Assets.Arch.Mvc.Item.FindExistingController(destPoint, typeof(LocationPointController));
        if (destPointController == null)
        {
            return;
        }
        Vector3 destPointPos = destPointController.GameObject.transform.position;

        System.Action callback;
        callback = delegate
        {
            GoToCallback(destPointPos);
        };
        AddCloseCallback(callback);
        CloseWindow();
    }

    private LocationPointType GetLocationPointTypeWherePieceCanBeFound(LightTemplePuzzlePieceType pieceType)
    {
        if (pieceType == null)
        {
            return null;
        }
        List<LocationPointType> pointsWithPossiblePieces = MonoSingleton<Toolbox>.Instance.AdminData.LocationPointTypes.FindLocationPointsByContainingDropElement(
            RequirementType.LIGHT_TEMPLE_PUZZLE_PIECE, pieceType.Id);
        if (pointsWithPossiblePieces == null || pointsWithPossiblePieces.Count == 0)
        {
            return null;
        }
        // Random.Range with ints excludes the upper bound, so with 3 points the index is 0, 1 or
        // 2.
        return pointsWithPossiblePieces[UnityEngine.Random.Range(0, pointsWithPossiblePieces.Count)];
    }

    private void GoToCallback(Vector3 dest)
    {
        // The camera goes to the captured world position with a zero offset.
        CameraUtils.MoveToObject(dest, Vector3.zero);
    }


    /// <summary>
    /// puzzleItem must not be null; the title key comes from the puzzle type.
    /// </summary>
    private void FillPuzzleTitleLabel(LightTemplePuzzleItem puzzleItem)
    {
        LightTempleDialogView.CurrentPuzzleTitle.SetKey(puzzleItem.LightTemplePuzzleType.Title);
    }

    private void FillPuzzleDescription(LightTemplePuzzleItem puzzleItem)
    {
        if (puzzleItem != null)
        {
            LightTempleDialogView.RightPanelDescriptionLocalize.SetKey(puzzleItem.LightTemplePuzzleType.StoryFull);
        }
    }

    /// <summary>
    /// The piece's title and story replace the right-panel texts; _CurrentSelectedPiece restores
    /// the puzzle story on deselection.
    /// </summary>
    private void FillPuzzlePieceDescription(LightTemplePuzzlePieceItem pieceItem)
    {
        LightTempleDialogView.RightPanelDescriptionLocalize.SetKey(pieceItem.LightTemplePuzzlePieceType.Story);
        _lightTempleDialogView.RightPanelTitleLocalize.SetKey(pieceItem.LightTemplePuzzlePieceType.Title);
    }

    private void FillGoAhead(LightTemplePuzzleItem puzzleItem)
    {
        LightTempleDialogView.GoAheadButtonLocalize.SetKey(_goAheadButtonLabelKey);
        _lightTempleDialogView.GoAheadLabelLocalize.SetKey(_goAheadInfoLabelKey);
    }

    /// <summary>
    /// Ignores null and the puzzle already current, so repeated clicks do not rebuild anything.
    /// Everything else on screen is recomputed from the new puzzle. With all pieces pasted, the
    /// story and collect label are shown; otherwise the stack and the view label are.
    /// </summary>
    private void ChangeCurrentPuzzle(LightTemplePuzzleItem puzzleItem)
    {
        if (puzzleItem == null || _currentPuzzle == puzzleItem)
        {
            return;
        }
        _currentPuzzle = puzzleItem;
        // Must come after _currentPuzzle is set, because the setter reads it to lay out the right
        // panel.
        _CurrentSelectedPiece = null;

        List<LightTemplePuzzlePieceType> pieces = _currentPuzzle.GetUncollectedPieces();
        if (pieces != null && pieces.Count > 0)
        {
            // A new random missing piece type is picked on every puzzle change. For example, with
            // 4 missing types any index from 0 to 3 can be chosen. The go-ahead button is enabled
            // only when there is one.
            _currentGoAheadPieceType = pieces[UnityEngine.Random.Range(0, pieces.Count)];
        }
        else
        {
            _currentGoAheadPieceType = null;
        }
        LightTempleDialogView.GoAheadButton.EnableButton(_currentGoAheadPieceType != null, true);

        FillPastedPieces(_currentPuzzle);
        ShowRightLabelsAndPuzzles(false, _currentPuzzle.IsAllPiecesPasted, !_currentPuzzle.IsAllPiecesPasted);

        SwitchToCompletedPuzzlesGridTab(_currentPuzzle.FullyCompleted);

        // The stacked-pieces widget state follows whether the puzzle is fully completed.
        LightTempleDialogView.SetStackedPiecesWidgetState(_currentPuzzle.FullyCompleted, true, 0.2f);

        if (!_currentPuzzle.IsAllPiecesPasted)
        {
            FillStackedPuzzlePiecesPanel(_currentPuzzle);
            _lightTempleDialogView.ViewCollectRewardButtonLocalize.SetKey(_viewRewardLabelKey);
        }
        else
        {
            FillPuzzleDescription(_currentPuzzle);
            _lightTempleDialogView.ViewCollectRewardButtonLocalize.SetKey(_collectRewardLabelKey);
        }

        FillPuzzleTitleLabel(_currentPuzzle);

        FillGoAhead(_currentPuzzle);
    }

    /// <summary>
    /// GetComponentsInChildren also returns the grid's own transform and deeper descendants, so
    /// only direct children are destroyed; their descendants go with them.
    /// </summary>
    private void RemoveGridChildren(UIGrid grid)
    {
        Transform[] childTransforms = grid.gameObject.GetComponentsInChildren<Transform>();
        Transform gridTransform = grid.transform;
        foreach (Transform tr in childTransforms)
        {
            if (tr.parent == gridTransform)
            {
                NGUITools.Destroy(tr.gameObject);
            }
        }
    }

    /// <summary>
    /// Drag handlers are unsubscribed before each view is destroyed, and the list is set to null.
    /// </summary>
    private void RemoveStackedPieces()
    {
        if (_stackedPieces != null)
        {
            for (int i = 0; i < _stackedPieces.Count; i++)
            {
                _stackedPieces[i].OnStartDragEvent -= HandleOnStartDragEvent;
                _stackedPieces[i].OnReleaseDragEvent -= HandleOnReleaseDragEvent;
                NGUITools.Destroy(_stackedPieces[i].gameObject);
            }
            _stackedPieces = null;
        }
    }

    private void RemovePastedPieces()
    {
        // The click delegate is cleared first, so no click reaches pieces being removed. Removing
        // handlers that were never added, as for rebuilt pasted pieces, has no effect on a C#
        // event.
        LightTempleDialogView.OnClickDelegate = null;
        if (_pastedPieces != null)
        {
            foreach (LightTemplePuzzlePieceDetailView pasted in _pastedPieces)
            {
                pasted.OnStartDragEvent -= HandleOnStartDragEvent;
                pasted.OnReleaseDragEvent -= HandleOnReleaseDragEvent;
                NGUITools.Destroy(pasted.gameObject);
            }
            _pastedPieces = null;
        }
    }
    #endregion // Dialog Implementation
}
}
