/*
 * Shows a ceremony table's order: its sprite, the serving reward and one view per toll slot, with
 * an icon, a count, help and thank buttons, a help-requested marker and the helper's avatar. The
 * slot arrays are parallel by slot index. Presses become events, slot events carrying that slot of
 * the table last passed to SetView. Avatars made in SetView are destroyed on the next SetView or
 * on disable.
 */
using System;
using System.Collections.Generic;
using Assets.Entities;
using Assets.NGUIUtils;
using DG.Tweening;
using UnityEngine;

public class CeremonyDialogOrderStateView : MonoBehaviour, ICeremonyShowHideAnimation
{
    public event Action OnServeButtonClicked;
    public event Action OnOrderWindowCloseButtonClicked;
    public event Action<CeremonyTableTollSlot> OnHelpButtonClicked;
    public event Action<CeremonyTableTollSlot> OnThankButtonClicked;

    [SerializeField]
    private Transform _animationPartParent;
    [SerializeField]
    private Transform _inAnchor;
    [SerializeField]
    private Transform _outAnchor;

    [SerializeField]
    private UISprite _tableSprite;
    [SerializeField]
    private UIButton _serveButton;
    [SerializeField]
    private UIButton _closeOrderWindowButton;
    [SerializeField]
    private UISprite _rewardIcon;
    [SerializeField]
    private UILabel _rewardCount;

    /// <summary>
    /// The arrays after _slots are indexed by slot position and may be shorter than _slots; each
    /// use checks the index, while _slots alone sets how many slot views are filled.
    /// </summary>
    [Header("Slots")]
    [SerializeField]
    private GameObject[] _slots;
    [SerializeField]
    private UISprite[] _slotIcons;
    [SerializeField]
    private UILabel[] _slotCounts;
    [SerializeField]
    private UIButton[] _slotHelpButtons;
    [SerializeField]
    private UIButton[] _slotThankButtons;
    [SerializeField]
    private GameObject[] _slotHelpRequestedObjects;
    [SerializeField]
    private UIWidget[] _slotHelperAvatarPivots;

    private CeremonyTableItem _table;
    /// <summary>
    /// Avatars this view created and must destroy through ClearHelperAvatars.
    /// </summary>
    private readonly List<FriendAvatarController> _helperAvatars = new List<FriendAvatarController>();

    private void Awake()
    {
        _serveButton.onClick.Clear();
        _serveButton.onClick.Add(new EventDelegate(HandleOnServeButtonClicked));
        _closeOrderWindowButton.onClick.Clear();
        _closeOrderWindowButton.onClick.Add(new EventDelegate(HandleOnOrderWindowCloseButtonClicked));

        for (int i = 0; i < _slotHelpButtons.Length; i++)
        {
            // The index is copied so each lambda keeps its own slot number; capturing i would give
            // every handler the value the loop ends with. The event is read when the button is
            // pressed, so later subscribers are reached.
            int index = i;
            _slotHelpButtons[i].onClick.Clear();
            _slotHelpButtons[i].onClick.Add(new EventDelegate(() => HandleOnSlotButtonClicked(index, OnHelpButtonClicked)));
        }
        for (int i = 0; i < _slotThankButtons.Length; i++)
        {
            int index = i;
            _slotThankButtons[i].onClick.Clear();
            _slotThankButtons[i].onClick.Add(new EventDelegate(() => HandleOnSlotButtonClicked(index, OnThankButtonClicked)));
        }
    }

    /// <summary>
    /// Avatars do not outlive a hidden dialog; the next SetView builds them again.
    /// </summary>
    private void OnDisable()
    {
        ClearHelperAvatars();
    }

    public void SetView(CeremonyTableItem table)
    {
        _table = table;
        _tableSprite.SetSprite(table.GetMainTeaDialogSprite());

        // The reward icon and count show only when the reward and its resource type both exist.
        bool hasReward = table.RewardForServing != null && table.RewardForServing.ResourceType != null;
        _rewardIcon.gameObject.SetActive(hasReward);
        _rewardCount.gameObject.SetActive(hasReward);
        if (hasReward)
        {
            _rewardIcon.SetSprite(table.RewardForServing.GetPrefabForUIName());
            _rewardCount.text = table.RewardForServing.Count.ToString();
        }

        // Avatars of the previously shown table are destroyed before this table's slots are built.
        ClearHelperAvatars();
        RequirementsManager reqManager = Toolbox.Instance.RequirementsManager;
        for (int i = 0; i < _slots.Length; i++)
        {
            // Views past the table's slot count are hidden: 4 views and 3 slots leave the fourth
            // hidden; slots past the number of views are not shown.
            bool visible = i < table.Slots.Count;
            _slots[i].SetActive(visible);
            if (!visible)
            {
                continue;
            }

            CeremonyTableTollSlot slot = table.Slots[i];
            bool helped = slot.Helper != null;
            int owned = reqManager.CalculateOwnedCount(slot.Toll, true);

            if (i < _slotIcons.Length)
                _slotIcons[i].SetSprite(slot.Toll.GetPrefabForUIName());
            if (i < _slotCounts.Length)
                _slotCounts[i].text = helped ? slot.Toll.Count.ToString() : owned + "/" + slot.Toll.Count;
            if (i < _slotHelpButtons.Length)
                _slotHelpButtons[i].gameObject.SetActive(!table.HaveAskingOrAskedHelp());
            if (i < _slotHelpRequestedObjects.Length)
                _slotHelpRequestedObjects[i].SetActive(!helped && slot.HelpRequested);
            if (i < _slotThankButtons.Length)
                _slotThankButtons[i].gameObject.SetActive(helped && !slot.ThankLetterSended);
            if (helped && i < _slotHelperAvatarPivots.Length)
            {
                // The helper's avatar is built under the slot's pivot with the SimpleLine prefab
                // and all four visibility flags false, and kept for later destruction.
                FriendAvatarController avatar = new FriendAvatarController(slot.Helper, _slotHelperAvatarPivots[i].gameObject,
                    new FriendAvatarController.SettingsData(null, FriendAvatarController.PrefabType.SimpleLine));
                avatar.Instantiate();
                avatar.SetPartsVisibility(new FriendAvatarController.PartsVisibility(false, false, false, false));
                _helperAvatars.Add(avatar);
            }
        }
    }

    public void Block(bool shouldBeBlocked)
    {
        _serveButton.EnableButton(!shouldBeBlocked);
        _closeOrderWindowButton.EnableButton(!shouldBeBlocked);
        // Slot buttons are switched along with the others, hidden ones included.
        for (int i = 0; i < _slotHelpButtons.Length; i++)
            _slotHelpButtons[i].EnableButton(!shouldBeBlocked);
        for (int i = 0; i < _slotThankButtons.Length; i++)
            _slotThankButtons[i].EnableButton(!shouldBeBlocked);
    }

    private void ClearHelperAvatars()
    {
        for (int i = 0; i < _helperAvatars.Count; i++)
        {
            _helperAvatars[i].Destroy();
        }
        _helperAvatars.Clear();
    }

    private void HandleOnServeButtonClicked()
    {
        if (OnServeButtonClicked != null)
            OnServeButtonClicked();
    }

    private void HandleOnOrderWindowCloseButtonClicked()
    {
        if (OnOrderWindowCloseButtonClicked != null)
            OnOrderWindowCloseButtonClicked();
    }

    private void HandleOnSlotButtonClicked(int index, Action<CeremonyTableTollSlot> handler)
    {
        // The index is checked against the current table, since buttons exist for every view while
        // a table can have fewer slots; before any SetView nothing happens.
        if (_table != null && index < _table.Slots.Count && handler != null)
            handler(_table.Slots[index]);
    }

    void ICeremonyShowHideAnimation.PlayShowInAnimation(float duration, Action callback)
    {
        Slide(_outAnchor, _inAnchor, duration, callback);
    }

    void ICeremonyShowHideAnimation.PlayHideOutAnimation(float duration, Action callback)
    {
        Slide(_inAnchor, _outAnchor, duration, callback);
    }

    /// <summary>
    /// Snaps to the start anchor before tweening, then runs the callback, if any, when the slide
    /// completes.
    /// </summary>
    private void Slide(Transform from, Transform to, float duration, Action callback)
    {
        _animationPartParent.position = from.position;
        var t1 = DOTween.To(() => _animationPartParent.position, pSetValue => _animationPartParent.position = pSetValue, to.position, duration);
        if (callback != null)
            t1.OnComplete(() => callback());
        t1.Play();
    }
}
