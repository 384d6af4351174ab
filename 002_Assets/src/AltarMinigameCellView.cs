/*
 * Renders one cell of the altar minigame grid from an AltarMinigameCell. Fill hides unreachable
 * cells, then picks a background sprite from the cell's obstacle, opened and openable state,
 * looking at the cell above to choose a wall image. It then shows either a reward icon or a
 * rotated pointer, and last sets a fog or selection overlay. Random tile and wall sprites are
 * picked once and cached in the view, so repeated Fill calls keep the same look for that view.
 */
using UnityEngine;
using Assets.NGUIUtils;
using Assets.Entities;

public class AltarMinigameCellView : MonoBehaviour
{
    [SerializeField]
    private UISprite _backgroundCellSprite;
    [SerializeField]
    private GameObject _pointerObject;
    [SerializeField]
    private Transform _pointerRotatingObject;
    [SerializeField]
    private UISprite _rewardSprite;
    [SerializeField]
    private UISprite _overlaySprite;

    public Transform ObstacleDialogPivot;

    /// <summary>
    /// Size of one grid cell, shared by all cell views through a static field.
    /// </summary>
    public static readonly Vector2 CellSize = new Vector2(180, 180);

    /// <summary>
    /// Last non-null data passed to Fill; a later Fill(null, ...) redraws from it.
    /// </summary>
    private AltarMinigameCell _data;

    /// <summary>
    /// Cached random picks; empty until first needed, then reused on every later Fill of this view.
    /// </summary>
    private string _cachedWallSpriteName;
    private string _cachedOpenCellSrpiteName;

    private const string _notOpenedCellSpriteName = "tf_minigame_tile_dark";
    private const string _simpleWallSpriteName = "tf_minigame_wall_14";

    private readonly string[] _openedCellSprites = new string[]
    {
        "tf_minigame_tile_01",
        "tf_minigame_tile_02",
        "tf_minigame_tile_03",
        "tf_minigame_tile_05",
        "tf_minigame_tile_06",
        "tf_minigame_tile_07",
        "tf_minigame_tile_08"
    };

    private readonly string[] _topWallSpritesName = new string[]
    {
        "tf_minigame_wall_01",
        "tf_minigame_wall_02",
        "tf_minigame_wall_03",
        "tf_minigame_wall_04",
        "tf_minigame_wall_05",
        "tf_minigame_wall_06",
        "tf_minigame_wall_08",
        "tf_minigame_wall_09",
        "tf_minigame_wall_10",
        "tf_minigame_wall_11",
        "tf_minigame_wall_12",
        "tf_minigame_wall_13"
    };

    public void Fill(AltarMinigameCell data, bool isSelected = false)
    {
        // A null argument keeps the previous data, so Fill(null, true) re-renders the same cell as
        // selected; with no earlier data nothing happens.
        if (data != null)
        {
            _data = data;
        }

        if (_data != null)
        {
            // Unreachable cells are deactivated and nothing else about them is updated.
            gameObject.SetActive(_data.IsReachable);

            if (_data.IsReachable)
            {
                #region Filling background sprite

                string backgroundSpriteName = string.Empty;
                if (_data.IsOpenable)
                {
                    // На клетку установлен какой-то препятствие
                    if (_data.ObstacleStatus != AltarMinigameCell.ObstacleStatusEnum.No)
                    {
                        // Any obstacle status other than No replaces the tile with the obstacle
                        // type's cleaned or live sprite name.
                        backgroundSpriteName = _data.IsObstacleCleared 
                            ? _data.ObstacleType.PrefabCleaned : _data.ObstacleType.PrefabLive;
                    }
                    // Ничего на клетку не установлено
                    else
                    {
                        // Клетка уже была открыта, и там был уже рандомый спрайт
                        if (_data.HasBeenAlreadyOpened)
                        {
                            if (string.IsNullOrEmpty(_cachedOpenCellSrpiteName))
                            {
                                // Random.Range with int arguments excludes the upper bound, so the
                                // index stays inside the array.
                                _cachedOpenCellSrpiteName = _openedCellSprites[Random.Range(0, _openedCellSprites.Length)];
                            }

                            backgroundSpriteName = _cachedOpenCellSrpiteName;
                        }
                        // Клетка ещё не была открыта, и стандартный спрайт
                        else
                        {
                            backgroundSpriteName = _notOpenedCellSpriteName;
                        }
                    }
                }
                else
                {
                    AltarMinigameCell cellToTopCorner;
                    // Non-openable cells are drawn as walls, and the cell one row up (y - 1)
                    // decides which image; if no cell is found there, the sprite name stays empty.
                    if (Toolbox.Instance.DynamicData.AltarItem.MinigameCells.TryGetValue(new Vector2(_data.Position.x, _data.Position.y - 1), out cellToTopCorner))
                    {
                        // В зависимости от состояинния клеток - либо верхняя клетка уже открыта - рандомная картинка (рисунок на клетке выше)...
                        if (cellToTopCorner != null && cellToTopCorner.IsOpenable)
                        {
                            if (string.IsNullOrEmpty(_cachedWallSpriteName))
                            {
                                _cachedWallSpriteName = _topWallSpritesName[Random.Range(0, _topWallSpritesName.Length)];
                            }

                            backgroundSpriteName = _cachedWallSpriteName;
                        }
                        // ... либо еще не была открыта - просто стена
                        else
                        {
                            backgroundSpriteName = _simpleWallSpriteName;
                        }
                    }
                }

                _backgroundCellSprite.spriteName = backgroundSpriteName;

                #endregion

                #region Filling Reward, Pointer and Obstacle

                // Both are hidden first so a cell that lost its reward or pointer does not keep
                // showing it.
                _rewardSprite.gameObject.SetActive(false);
                _pointerObject.SetActive(false);

                // A live obstacle shows neither reward nor pointer; otherwise a reward takes
                // priority over a pointer.
                if (_data.ObstacleStatus == AltarMinigameCell.ObstacleStatusEnum.Live)
                {
                    // Препятствие отобрахается вроде как само
                }
                else if (_data.Reward != null)
                {
                    _rewardSprite.gameObject.SetActive(true);
                    _rewardSprite.SetSprite(_data.Reward.GetPrefabForUIName());
                }
                else if (_data.Pointer != null)
                {
                    _pointerObject.SetActive(true);

                    var angle = 0f;
                    // Orientations map to 45 degree steps around the Z axis in the listed order,
                    // from Top at 0 to LeftTop at 315; an unlisted value leaves 0.
                    switch (_data.Pointer.Orientation)
                    {
                        case AltarMinigamePointerOrientation.AltarMinigame_Top:
                            angle = 0;
                            break;
                        case AltarMinigamePointerOrientation.AltarMinigame_TopRight:
                            angle = 45;
                            break;
                        case AltarMinigamePointerOrientation.AltarMinigame_Right:
                            angle = 90;
                            break;
                        case AltarMinigamePointerOrientation.AltarMinigame_RightBottom:
                            angle = 135;
                            break;
                        case AltarMinigamePointerOrientation.AltarMinigame_Bottom:
                            angle = 180;
                            break;
                        case AltarMinigamePointerOrientation.AltarMinigame_BottomLeft:
                            angle = 225;
                            break;
                        case AltarMinigamePointerOrientation.AltarMinigame_Left:
                            angle = 270;
                            break;
                        case AltarMinigamePointerOrientation.AltarMinigame_LeftTop:
                            angle = 315;
                            break;
                        default:
                            break;
                    }

                    _pointerRotatingObject.localEulerAngles = new Vector3(0, 0, angle);
                }

                #endregion

                #region Filling Overlay

                string overlaySpriteName = string.Empty;
                // Fog takes precedence over selection when a cell is both blocked and selected.
                if (_data.IsBlocked) overlaySpriteName = "tf_minigame_fog_tile";
                else if (isSelected) overlaySpriteName = "tf_minigame_picked_tile";

                _overlaySprite.spriteName = overlaySpriteName;
                // The overlay only appears on openable cells, so wall cells never show fog or
                // selection even when flagged.
                _overlaySprite.gameObject.SetActive(_data.IsOpenable && (_data.IsBlocked || isSelected));

                #endregion
            }
        }
    }
}
