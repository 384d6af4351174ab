/*
 * Shows the player's own side of the ceremony dialog for one table and animates the switch between
 * table states. SetTableView(CeremonyTableType) looks up the matching table item in the ceremony's
 * dynamic data and checks the player's level. It then picks exactly one panel: buy, serve order,
 * consume, collect, wait or not available. A state-switch hash and the last shown item are cached
 * between calls, so a repeated call with an unchanged hash refreshes in place. A changed state
 * hides the current panel, shows the new one, and slides the two guest portraits out and in.
 * Clicks from child panels are re-raised as this view's events, and a delete-order confirmation
 * sits between closing the order window and OnOrderWindowChangeGuestsConfirmed.
 */
using DG.Tweening;
using System;
using UnityEngine;
using Assets.Entities;

public class CeremonyDialogPlayerView : MonoBehaviour
{
    /// <summary>
    /// Arguments are a position (-1 left neighbour, 0 centre, 1 right neighbour) and a tint code
    /// (1, 2 or 3), as sent by HandleTablesColoring.
    /// </summary>
    public event Action<int, int> MakeTableColoring;

    public event Action OnOpenBuyTableButtonClicked;
    public event Action OnServeTableButtonClicked;
    public event Action OnOrderWindowChangeGuestsConfirmed;
    public event Action OnCollectRewardButtonClicked;
    public event Action OnBoostConsumptionButtonClicked;
    public event Action<CeremonyTableTollSlot> OnHelpButtonClicked;
    public event Action<CeremonyTableTollSlot> OnThankButtonClicked;

    public event Action<UITexture, CharacterItem> SetCharacterToTexture;

    /// <summary>
    /// Raised with true when an animated switch starts, and with false by UnblockArrowsButtons once
    /// the incoming panel has finished showing.
    /// </summary>
    public event Action<bool> OnBlockSideArrows;

    [SerializeField]
    private Transform _leftAnchorIn;
    [SerializeField]
    private Transform _rightAnchorIn;
    [SerializeField]
    private Transform _leftAnchorOut;
    [SerializeField]
    private Transform _rightAnchorOut;

    [SerializeField]
    private UITexture _leftCharTexture;
    [SerializeField]
    private UITexture _rightCharTexture;

    [Header("States")]
    [SerializeField]
    private CeremonyDialogConsumeStateView _consumeState;
    [SerializeField]
    private CeremonyDialogCollectStateView _collectState;
    [SerializeField]
    private CeremonyDialogBuyStateView _buyState;
    [SerializeField]
    private CeremonyDialogOrderStateView _serveOrderState;
    [SerializeField]
    private GameObject _waitState;
    [SerializeField]
    private CeremonyDialogTableNotAvailableStateView _tableNotAvailableState;
    [SerializeField]
    private CeremonyDialogDeleteOrderWindowView _deleteOrderState;

    /// <summary>
    /// Panels hide and show over _animBaseDuration * _animBaseFraction (0.4 * 0.75 = 0.3 s with the
    /// defaults), while guest portraits slide over the full _animBaseDuration.
    /// </summary>
    [SerializeField]
    private float _animBaseDuration = 0.4f;
    [SerializeField]
    private float _animBaseFraction = 0.75f;

    /// <summary>
    /// State-switch hash of the table item shown last, or -1 when no item was shown; compared on
    /// the next call to decide whether to animate.
    /// </summary>
    private int _prevTableItemHash = -1;
    private CeremonyTableItem _prevTableItem;
    private CeremonyTableState _prevTableState = CeremonyTableState.CLOSED;

    /// <summary>
    /// Panel shown most recently, hidden first on the next animated switch; null before the first
    /// show, in which case nothing is hidden.
    /// </summary>
    private ICeremonyShowHideAnimation _currentAnimState;


    private void Awake()
    {
        // Removing each handler before adding it keeps every child event subscribed exactly once.
        _buyState.OnOpenButtonClicked -= HandleOnOpenButtonClicked;
        _buyState.OnOpenButtonClicked += HandleOnOpenButtonClicked;

        _serveOrderState.OnServeButtonClicked -= HandleOnServeButtonClicked;
        _serveOrderState.OnServeButtonClicked += HandleOnServeButtonClicked;
        _serveOrderState.OnOrderWindowCloseButtonClicked -= HandleOnOrderWindowCloseButtonClicked;
        _serveOrderState.OnOrderWindowCloseButtonClicked += HandleOnOrderWindowCloseButtonClicked;
        _deleteOrderState.OnCloseButtonClicked -= OnDeleteOrderCloseButtonClicked;
        _deleteOrderState.OnCloseButtonClicked += OnDeleteOrderCloseButtonClicked;
        _deleteOrderState.OnConfirmButtonClicked -= OnConfirmDeleteOrderButtonClicked;
        _deleteOrderState.OnConfirmButtonClicked += OnConfirmDeleteOrderButtonClicked;
        _serveOrderState.OnHelpButtonClicked -= HandleOnHelpButtonClicked;
        _serveOrderState.OnHelpButtonClicked += HandleOnHelpButtonClicked;
        _serveOrderState.OnThankButtonClicked -= HandleOnThankButtonClicked;
        _serveOrderState.OnThankButtonClicked += HandleOnThankButtonClicked;

        _collectState.OnCollectRewardButtonClicked -= HandleOnCollectRewardButtonClicked;
        _collectState.OnCollectRewardButtonClicked += HandleOnCollectRewardButtonClicked;
        _consumeState.OnBoostButtonClicked -= HandleOnBoostConsumptionButtonClicked;
        _consumeState.OnBoostButtonClicked += HandleOnBoostConsumptionButtonClicked;

    }

    private void OnEnable()
    {
        // The delete-order confirmation always starts hidden when the view is enabled.
        _deleteOrderState.gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        // Clearing the cache makes the next SetTableView treat its table as new, so the panel and
        // portraits animate in again.
        _prevTableItemHash = -1;
        _prevTableItem = null;
    }

    /// <summary>
    /// Activates the panel that matches table.State, stores it as _currentAnimState, fills it from
    /// the table and, when animating, plays its show-in animation, which unblocks the arrows when
    /// it completes.
    /// </summary>
    private void SetTableView(CeremonyTableItem table, bool needDoAnimation)
    {
        switch (table.State)
        {
            case CeremonyTableState.CLOSED:
                _consumeState.gameObject.SetActive(false);
                _collectState.gameObject.SetActive(false);
                _buyState.gameObject.SetActive(true);
                _serveOrderState.gameObject.SetActive(false);
                _waitState.SetActive(false);
                _tableNotAvailableState.gameObject.SetActive(false);

                _currentAnimState = _buyState;

                // The buy panel shows the first open toll of the table type, or null when the type
                // lists none.
                _buyState.SetView(table.CeremonyTableType.TollForOpen.Count > 0 ? table.CeremonyTableType.TollForOpen[0] : null);
                if (needDoAnimation)
                {
                    _currentAnimState.PlayShowInAnimation(_animBaseDuration * _animBaseFraction, UnblockArrowsButtons);
                }

                break;

            case CeremonyTableState.SERVING:
                _consumeState.gameObject.SetActive(false);
                _collectState.gameObject.SetActive(false);
                _buyState.gameObject.SetActive(false);
                _serveOrderState.gameObject.SetActive(true);
                _waitState.SetActive(false);
                _tableNotAvailableState.gameObject.SetActive(false);

                _currentAnimState = _serveOrderState;

                _serveOrderState.SetView(table);
                if (needDoAnimation)
                {
                    _currentAnimState.PlayShowInAnimation(_animBaseDuration * _animBaseFraction, UnblockArrowsButtons);
                }

                break;

            case CeremonyTableState.CONSUMING:
                _consumeState.gameObject.SetActive(true);
                _collectState.gameObject.SetActive(false);
                _buyState.gameObject.SetActive(false);
                _serveOrderState.gameObject.SetActive(false);
                _waitState.SetActive(false);
                _tableNotAvailableState.gameObject.SetActive(false);

                _currentAnimState = _consumeState;

                _consumeState.SetView(table);
                if (needDoAnimation)
                {
                    _currentAnimState.PlayShowInAnimation(_animBaseDuration * _animBaseFraction, UnblockArrowsButtons);
                }

                break;

            case CeremonyTableState.WAITING_TO_COLLECT_REWARD:
                _consumeState.gameObject.SetActive(false);
                _collectState.gameObject.SetActive(true);
                _buyState.gameObject.SetActive(false);
                _serveOrderState.gameObject.SetActive(false);
                _waitState.SetActive(false);
                _tableNotAvailableState.gameObject.SetActive(false);

                _currentAnimState = _collectState;

                // The collect panel is activated without being given table data here.
                if (needDoAnimation)
                {
                    _currentAnimState.PlayShowInAnimation(_animBaseDuration * _animBaseFraction, UnblockArrowsButtons);
                }

                break;

            // Any other state shows the plain wait object, which has no animation, so the arrows
            // are unblocked at once and _currentAnimState is not reassigned.
            default:
                _consumeState.gameObject.SetActive(false);
                _collectState.gameObject.SetActive(false);
                _buyState.gameObject.SetActive(false);
                _serveOrderState.gameObject.SetActive(false);
                _tableNotAvailableState.gameObject.SetActive(false);
                _waitState.SetActive(true);
                if (needDoAnimation)
                {
                    UnblockArrowsButtons();
                }
                break;
        }

        _prevTableState = table.State;
    }

    /// <summary>
    /// Entry point for showing a table type. It works out which animations are needed, updates the
    /// cache, and then runs the panel hide/show and the portrait slides as chained tweens.
    /// </summary>
    public void SetTableView(CeremonyTableType table)
    {
        var ceremony = Toolbox.Instance.DynamicData.CeremonyItem;
        var tables = ceremony.Tables;
        var foundTableItem = tables.Find(t => t.CeremonyTableType.Id == table.Id);

        bool haveSomeState = foundTableItem != null && !foundTableItem.HaveAskingOrAskedHelp();

        // Animation is skipped only when an item exists and its state-switch hash equals the
        // cached one. For example, a refresh of the same table in the same state updates in place,
        // while moving to a table with no item always animates.
        bool needDoAnimation = !(foundTableItem != null && foundTableItem.GetSpecialCeremonyStateSwitchHash() == _prevTableItemHash);

        // Portraits slide out when an item was shown before and now there is none, or when the
        // item differs from the last one by GetHashCode.
        var needDoCharCloseAnim = needDoAnimation
            && ((foundTableItem == null && _prevTableItem != null) || (foundTableItem != null && _prevTableItem != null && foundTableItem.GetHashCode() != _prevTableItem.GetHashCode()));
        // Portraits slide in when there is an item now and there was none before, or when it
        // differs from the last one.
        var needDoCharInAnim = needDoAnimation
            && foundTableItem != null
            && (_prevTableItem == null || foundTableItem.GetHashCode() != _prevTableItem.GetHashCode());

        // The cache is updated before any tween starts, so a call made during the animation
        // compares against this call's table.
        _prevTableItemHash = foundTableItem == null ? -1 : foundTableItem.GetSpecialCeremonyStateSwitchHash();
        _prevTableItem = foundTableItem;

        if (needDoAnimation && OnBlockSideArrows != null)
            OnBlockSideArrows(true);

        // Without a pending slide-out, portrait visibility is set straight to whether an item
        // exists; with one, the portraits stay visible until the slide-out completes.
        if (!needDoCharCloseAnim)
        {
            _leftCharTexture.gameObject.SetActive(foundTableItem != null);
            _rightCharTexture.gameObject.SetActive(foundTableItem != null);
        }

        // The level check comes before the item state, so a table above the player's level shows
        // the not-available panel even if an item exists for it.
        var tableAvailable = table.LevelForAvailable <= Toolbox.Instance.PlayerObserverData.PlayerData.Level;

        // Kept as a delegate so it can run either at once or in the hide-out completion of the
        // previous panel.
        Action updateView = () =>
        {            
            if (!tableAvailable)
            {
                _consumeState.gameObject.SetActive(false);
                _collectState.gameObject.SetActive(false);
                _buyState.gameObject.SetActive(false);
                _serveOrderState.gameObject.SetActive(false);
                _waitState.SetActive(false);
                _tableNotAvailableState.gameObject.SetActive(true);
                _prevTableState = CeremonyTableState.CLOSED;

                _currentAnimState = _tableNotAvailableState;

                _tableNotAvailableState.SetView(table.LevelForAvailable);
                if (needDoAnimation)
                {
                    _currentAnimState.PlayShowInAnimation(_animBaseDuration * _animBaseFraction, UnblockArrowsButtons);
                }
            }
            else if (foundTableItem != null)
            {
                SetTableView(foundTableItem, needDoAnimation);
            }
            else
            {
                _consumeState.gameObject.SetActive(false);
                _collectState.gameObject.SetActive(false);
                _buyState.gameObject.SetActive(true);
                _serveOrderState.gameObject.SetActive(false);
                _waitState.SetActive(false);
                _tableNotAvailableState.gameObject.SetActive(false);
                _prevTableState = CeremonyTableState.CLOSED;

                _currentAnimState = _buyState;

                _buyState.SetView(table.TollForOpen.Count > 0 ? table.TollForOpen[0] : null);
                if (needDoAnimation)
                {
                    _currentAnimState.PlayShowInAnimation(_animBaseDuration * _animBaseFraction, UnblockArrowsButtons);
                }
            }
        };

        // Expects the item to have at least two guests: Guests[0] goes to the left portrait and
        // Guests[1] to the right.
        Action charInAnimAction = () =>
        {
            if (needDoCharInAnim)
            {
                _leftCharTexture.gameObject.SetActive(true);
                _rightCharTexture.gameObject.SetActive(true);

                DoSetCharacterToTexture(_leftCharTexture, foundTableItem.Guests[0]);
                DoSetCharacterToTexture(_rightCharTexture, foundTableItem.Guests[1]);

                DoCharAnim(true, _animBaseDuration);
            }
        };

        if (needDoAnimation)
        {
            // On the first show there is no previous panel to hide, so the new one is built
            // immediately.
            if (_currentAnimState != null)
            {
                _currentAnimState.PlayHideOutAnimation(_animBaseDuration * _animBaseFraction, () =>
                {                    
                    updateView();
                });
            }
            else
            {
                updateView();
            }

            // The portrait slide-out runs alongside the panel hide, and the slide-in starts only
            // after the slide-out has finished.
            if (needDoCharCloseAnim)
            {
                DoCharAnim(false, _animBaseDuration, () =>
                {
                    _leftCharTexture.gameObject.SetActive(false);
                    _rightCharTexture.gameObject.SetActive(false);

                    charInAnimAction();
                });
            }
            else
            {
                charInAnimAction();
            }
        }
        else
        {
            // With no animation the arrows were never blocked, so nothing needs to unblock them.
            updateView();
        }
    }

    private void UnblockArrowsButtons()
    {
        if(OnBlockSideArrows != null)
            OnBlockSideArrows(false);
    }

    /// <summary>
    /// Snaps both portraits to their start anchors (out anchors when moving inwards, in anchors
    /// when moving outwards) and tweens them to the opposite anchors over duration. The callback is
    /// attached to the right tween only, which has the same duration as the left one.
    /// </summary>
    private void DoCharAnim(bool inwards, float duration, Action callback = null)
    {
        if (inwards)
        {
            _leftCharTexture.transform.position = _leftAnchorOut.position;
            _rightCharTexture.transform.position = _rightAnchorOut.position;

            // Each DOTween.To getter/setter pair tweens one texture's world position to the target
            // anchor position.
            var t1 = DOTween.To(() =>
            {
                return _leftCharTexture.transform.position;
            }, pSetValue =>
            {
                _leftCharTexture.transform.position = pSetValue;
            }, _leftAnchorIn.position, duration);

            var t2 = DOTween.To(() =>
            {
                return _rightCharTexture.transform.position;
            }, pSetValue =>
            {
                _rightCharTexture.transform.position = pSetValue;
            }, _rightAnchorIn.position, duration);

            if(callback != null)
                t2.OnComplete(() =>
                {                   
                    callback();
                });

            t1.Play();
            t2.Play();
        }
        else
        {
            _leftCharTexture.transform.position = _leftAnchorIn.position;
            _rightCharTexture.transform.position = _rightAnchorIn.position;

            var t1 = DOTween.To(() =>
            {
                return _leftCharTexture.transform.position;
            }, pSetValue =>
            {
                _leftCharTexture.transform.position = pSetValue;
            }, _leftAnchorOut.position, duration);

            var t2 = DOTween.To(() =>
            {
                return _rightCharTexture.transform.position;
            }, pSetValue =>
            {
                _rightCharTexture.transform.position = pSetValue;
            }, _rightAnchorOut.position, duration);

            if (callback != null)
                t2.OnComplete(() =>
                {
                    callback();
                });

            t1.Play();
            t2.Play();
        }
    }

    /// <summary>
    /// Colours the centre table and its neighbours, wrapping around the admin table-type list. With
    /// 5 types and the centre at index 0, left is 4 and right is 1; if the centre is not found,
    /// FindIndex gives -1, so left is Count-1 and right is 0. Neighbours get tint 3 without an item
    /// and 2 with one; the centre gets 3 or 1.
    /// </summary>
    private void HandleTablesColoring(CeremonyTableType centerTableType)
    {
        var ceremony = Toolbox.Instance.DynamicData.CeremonyItem;
        var ceremonyType = Toolbox.Instance.AdminData.CeremonyType;

        var tableTypes = ceremonyType.CeremonyTableTypes;
        var tables = ceremony.Tables;

        var centralIndex = tableTypes.FindIndex(tt => tt.Id == centerTableType.Id);

        var leftIndex = centralIndex - 1 < 0 ? tableTypes.Count - 1 : centralIndex - 1;
        var rightIndex = centralIndex + 1 >= tableTypes.Count ? 0 : centralIndex + 1;

        var foundTableItem = tables.Find(t => t.CeremonyTableType.Id == tableTypes[leftIndex].Id);

        if (foundTableItem == null)
            DoMakeTableColoring(-1, 3);        
        else
            DoMakeTableColoring(-1, 2);

        foundTableItem = tables.Find(t => t.CeremonyTableType.Id == tableTypes[rightIndex].Id);

        if (foundTableItem == null)
            DoMakeTableColoring(1, 3);
        else
            DoMakeTableColoring(1, 2);

        foundTableItem = tables.Find(t => t.CeremonyTableType.Id == centerTableType.Id);

        if (foundTableItem == null)
            DoMakeTableColoring(0, 3);
        else
            DoMakeTableColoring(0, 1);
    }

    #region callbacks

    private void HandleOnOpenButtonClicked()
    {
        if (OnOpenBuyTableButtonClicked != null)
        {
            OnOpenBuyTableButtonClicked();
        }
    }

    private void HandleOnServeButtonClicked()
    {
        if (OnServeTableButtonClicked != null)
        {
            OnServeTableButtonClicked();
        }
    }

    /// <summary>
    /// Closing the order window only opens the delete-order confirmation; the order itself is left
    /// as it is.
    /// </summary>
    private void HandleOnOrderWindowCloseButtonClicked()
    {
        _deleteOrderState.gameObject.SetActive(true);
    }

    private void OnDeleteOrderCloseButtonClicked()
    {
        _deleteOrderState.gameObject.SetActive(false);
    }

    /// <summary>
    /// The confirmation panel is hidden before the event is raised.
    /// </summary>
    private void OnConfirmDeleteOrderButtonClicked()
    {
        _deleteOrderState.gameObject.SetActive(false);

        if (OnOrderWindowChangeGuestsConfirmed != null)
        {
            OnOrderWindowChangeGuestsConfirmed();
        }
    }

    private void HandleOnCollectRewardButtonClicked()
    {
        if (OnCollectRewardButtonClicked != null)
        {
            OnCollectRewardButtonClicked();
        }
    }

    private void HandleOnBoostConsumptionButtonClicked()
    {
        if (OnBoostConsumptionButtonClicked != null)
        {
            OnBoostConsumptionButtonClicked();
        }
    }

    private void HandleOnHelpButtonClicked(CeremonyTableTollSlot slot)
    {
        if (OnHelpButtonClicked != null)
        {
            OnHelpButtonClicked(slot);
        }
    }

    private void HandleOnThankButtonClicked(CeremonyTableTollSlot slot)
    {
        if (OnThankButtonClicked != null)
        {
            OnThankButtonClicked(slot);
        }
    }

    #endregion

    #region dispatchers

    private void DoMakeTableColoring(int table, int colorTint)
    {
        if (MakeTableColoring != null)
            MakeTableColoring(table, colorTint);
    }

    #endregion

    public void DoTableAnimation(CeremonyTableItem outTableItem, CeremonyTableItem inTableItem, int durationOfSingleMove)
    {
    }

    private void DoSetCharacterToTexture(UITexture texture, CharacterItem character)
    {
        if (SetCharacterToTexture != null)
            SetCharacterToTexture(texture, character);
    }

    /// <summary>
    /// Forwards blocking to the four interactive panels; the wait, not-available and delete-order
    /// views are not included.
    /// </summary>
    public void Block(bool shouldBeBlocked)
    {
        _collectState.Block(shouldBeBlocked);
        _buyState.Block(shouldBeBlocked);
        _serveOrderState.Block(shouldBeBlocked);
        _consumeState.Block(shouldBeBlocked);
    }
}
