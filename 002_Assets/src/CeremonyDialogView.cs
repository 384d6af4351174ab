/*
 * Hosts the ceremony dialog. In friend mode it shows the friend view, or in the player's own mode
 * the player view. It also forwards the arrow buttons and the child views' serve and give clicks
 * as its own events. The player view steers this dialog through two events: OnBlockSideArrows
 * hides or shows the side arrows during table transitions, and MakeTableColoring tints the left,
 * central and right table sprites. Blocking is passed down to the buttons and to both child views.
 */
using System;
using UnityEngine;
using Assets.NGUIUtils;
using Assets.Entities;

public class CeremonyDialogView : DialogView
{
    public event Action OnCloseRequested;

    public event Action OnServeButtonClicked;
    public event Action OnRightButtonClicked;
    public event Action OnLeftButtonClicked;

    public event Action<CeremonyTableTollSlot> OnGiveButtonClicked;

    [SerializeField]
    private UIButton _rightButton;
    [SerializeField]
    private UIButton _leftButton;

    [SerializeField]
    public CeremonyDialogPlayerView PlayerView;
    [SerializeField]
    public CeremonyDialogFriendView FriendView;
    [SerializeField]
    public CeremonyDialogInfoView InfoView;

    [Space]
    [SerializeField]
    private UISprite[] _leftTables; 
    [SerializeField]
    private UISprite[] _rightTables; 
    [SerializeField]
    private UISprite[] _centralTables; 

    [SerializeField]
    private Color _dakenTint; 
    [SerializeField]
    private Color _closedTint; 

    /// <summary>
    /// Clearing before adding leaves each arrow button with only this dialog's handler.
    /// </summary>
    private void Awake()
    {
        _rightButton.onClick.Clear();
        _rightButton.onClick.Add(new EventDelegate(HandleOnRightButtonClicked));

        _leftButton.onClick.Clear();
        _leftButton.onClick.Add(new EventDelegate(HandleOnLeftButtonClicked));

        PlayerView.OnServeTableButtonClicked -= HandleOnServeButtonClicked;
        PlayerView.OnServeTableButtonClicked += HandleOnServeButtonClicked;

        PlayerView.MakeTableColoring -= MakeTableColoring;
        PlayerView.MakeTableColoring += MakeTableColoring;

        PlayerView.OnBlockSideArrows -= HandleOnBlockSideArrows;
        PlayerView.OnBlockSideArrows += HandleOnBlockSideArrows;

        FriendView.OnGiveButtonClicked -= HandleOnGiveButtonClicked;
        FriendView.OnGiveButtonClicked += HandleOnGiveButtonClicked;
    }

    /// <summary>
    /// In friend mode the player view is hidden, and the friend view is shown only when the
    /// ceremony reports slots with help requested. Otherwise the dialog raises OnCloseRequested. In
    /// the player's own mode the table is passed to the player view.
    /// </summary>
    public void SetView(CeremonyTableType table)
    {
        var isFriendModeActive = Toolbox.Instance.isFriendModeActive;
        PlayerView.gameObject.SetActive(!isFriendModeActive);

        var noGuestsNeededHelp = false;

        if (isFriendModeActive)
        {
            noGuestsNeededHelp = Toolbox.Instance.DynamicData.CeremonyItem.HasSlotsWithHelpRequested();
        }

        FriendView.gameObject.SetActive(noGuestsNeededHelp);

        if (!isFriendModeActive)
        {
            PlayerView.SetTableView(table);
        }
        else
        {
            if (noGuestsNeededHelp)
            {
                FriendView.UpdateView();
            }
            else
            {
                MakeDialogClose();
            }
        }
    }

    public override void Block(bool shouldBeBlocked)
    {
        base.Block(shouldBeBlocked);

        // Blocking disables the arrows, while OnBlockSideArrows from the player view hides them
        // outright.
        _rightButton.EnableButton(!shouldBeBlocked);
        _leftButton.EnableButton(!shouldBeBlocked);

        PlayerView.Block(shouldBeBlocked);
        FriendView.Block(shouldBeBlocked);
    }

    private void MakeDialogClose()
    {
        if (OnCloseRequested != null)
        {
            OnCloseRequested();
        }
    }

    private void HandleOnGiveButtonClicked(CeremonyTableTollSlot slot)
    {
        if (OnGiveButtonClicked != null)
            OnGiveButtonClicked(slot);
    }

    private void HandleOnServeButtonClicked()
    {
        if (OnServeButtonClicked != null)
            OnServeButtonClicked();
    }

    private void HandleOnRightButtonClicked()
    {
        if (OnRightButtonClicked != null)
            OnRightButtonClicked();
    }

    private void HandleOnLeftButtonClicked()
    {
        if (OnLeftButtonClicked != null)
            OnLeftButtonClicked();
    }

    private void HandleOnBlockSideArrows(bool shouldBeBlocked)
    {
        _leftButton.gameObject.SetActive(!shouldBeBlocked);
        _rightButton.gameObject.SetActive(!shouldBeBlocked);
    }

    /// <summary>
    /// Maps position -1, 0 and 1 to the left, central and right sprite arrays and ignores any other
    /// position. Tint 2 gives the darkened colour, 3 the closed colour, and any other code white.
    /// For example, (1, 3) paints every right-table sprite with _closedTint.
    /// </summary>
    private void MakeTableColoring(int table, int tint)
    {
        UISprite[] target = null;

        switch (table)
        {
            case -1:
                target = _leftTables;
                break;
            case 0:
                target = _centralTables;
                break;
            case 1:
                target = _rightTables;
                break;
        }

        if (target != null)
        {
            var targetTint = Color.white;

            switch (tint)
            {
                case 2:
                    targetTint = _dakenTint;
                    break;
                case 3:
                    targetTint = _closedTint;
                    break;
            }

            foreach (var uiSprite in target)
            {
                uiSprite.color = targetTint;
            }
        }
    }
}
