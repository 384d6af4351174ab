/*
 * Shows the first ceremony slot a friend can help with: the toll's icon, the owned and needed
 * counts, the coin and experience reward, the table sprite and its first two guests. Guest drawing
 * is left to the SetCharacterToTexture subscriber; close and give presses become events, the give
 * event carrying the slot chosen by the last UpdateView.
 */
using System;
using System.Collections.Generic;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class CeremonyDialogFriendView : MonoBehaviour
{
    public event Action OnCloseButtonClicked;
    public event Action<CeremonyTableTollSlot> OnGiveButtonClicked;
    public event Action<UITexture, CharacterItem> SetCharacterToTexture;

    [SerializeField]
    private UIButton _closeButton;
    [SerializeField]
    private UIButton _giveButton;
    [SerializeField]
    private UISprite _tableSprite;
    [SerializeField]
    private UISprite _tollIcon;
    [SerializeField]
    private UILabel _tollCount;
    [SerializeField]
    private UILabel _coinsReward;
    [SerializeField]
    private UILabel _experienceReward;
    [SerializeField]
    private UITexture _leftCharTexture;
    [SerializeField]
    private UITexture _rightCharTexture;

    private CeremonyTableTollSlot _slot;

    private void Awake()
    {
        _closeButton.onClick.Clear();
        _closeButton.onClick.Add(new EventDelegate(HandleOnCloseButtonClicked));
        _giveButton.onClick.Clear();
        _giveButton.onClick.Add(new EventDelegate(HandleOnGiveButtonClicked));
    }

    public void UpdateView()
    {
        // With no slot to help, the method returns and leaves the labels as they were, and _slot
        // null so the give button does nothing.
        _slot = Toolbox.Instance.DynamicData.CeremonyItem.GetFirstSlotToHelp();
        if (_slot == null)
        {
            return;
        }

        _tollIcon.SetSprite(_slot.Toll.GetPrefabForUIName());
        int owned = Toolbox.Instance.RequirementsManager.CalculateOwnedCount(_slot.Toll, true);
        // Shows owned against needed, e.g. "3/5" with 3 owned of 5.
        _tollCount.text = owned + "/" + _slot.Toll.Count;

        List<Requirement> reward = _slot.GetRewardForHelpingFriend();
        // The reward is read by position, coins first and experience second; with fewer than two
        // entries both labels keep their old text.
        if (reward != null && reward.Count > 1)
        {
            _coinsReward.text = reward[0].Count.ToString();
            _experienceReward.text = reward[1].Count.ToString();
        }

        CeremonyTableItem table = _slot.GetTable();
        if (table != null)
        {
            _tableSprite.SetSprite(table.GetMainTeaDialogSprite());
            // Guests are drawn only when the table has at least two and someone draws them; the
            // first goes left, the second right.
            if (table.Guests.Count > 1 && SetCharacterToTexture != null)
            {
                SetCharacterToTexture(_leftCharTexture, table.Guests[0]);
                SetCharacterToTexture(_rightCharTexture, table.Guests[1]);
            }
        }
    }

    public void Block(bool shouldBeBlocked)
    {
        _giveButton.EnableButton(!shouldBeBlocked);
        _closeButton.EnableButton(!shouldBeBlocked);
    }

    private void HandleOnCloseButtonClicked()
    {
        if (OnCloseButtonClicked != null)
            OnCloseButtonClicked();
    }

    private void HandleOnGiveButtonClicked()
    {
        if (_slot != null && OnGiveButtonClicked != null)
            OnGiveButtonClicked(_slot);
    }
}
