/*
 * Shows one quest as a clickable character icon. SetEntireQuestData stores the quest and redraws
 * the sprite, a progress ring and two status badges. Clicks on the wired button are forwarded
 * through OnClicked along with the stored quest. Clicks are only forwarded after Awake has
 * registered the handler on the button.
 */
using Assets.Entities;
using Assets.NGUIUtils;
using System;
using UnityEngine;

public class QuestCharIconView : MonoBehaviour
{
    [SerializeField]
    public UIButton _button;

    [SerializeField]
    private UISprite _radialGreenFiller;

    [SerializeField]
    private UISprite _radialBlueFiller;

    [SerializeField]
    private UISprite _charIcon;

    [SerializeField]
    private UISprite _haveNotWatchedYetIcon;

    [SerializeField]
    private GameObject _haveUnclaimedTasks;

    private QuestItem _quest;

    public event Action<QuestItem> OnClicked;

    private void UpdateView()
    {
        if (_quest == null)
        {
            // Until a quest is set there is nothing to draw, so the view keeps its prefab state.
            return;
        }

        CharacterType character = _quest.QuestType.Character;
        // A quest type without a character keeps whatever icon sprite was shown before.
        if (character != null)
        {
            SetCharIcon(character.SpriteForWorldMap);
        }

        SetBorderCircleData(_quest);
        SetReadyIconsStates();
    }

    public void SetEntireQuestData(QuestItem quest)
    {
        _quest = quest;
        UpdateView();
    }

    private void SetCharIcon(string spriteName)
    {
        _charIcon.SetSprite(spriteName);
    }

    private void SetBorderCircleData(QuestItem quest)
    {
        var tasks = quest.GetActualTasks();

        int done = 0;
        int canTake = 0;
        for (int i = 0; i < tasks.Count; i++)
        {
            if (tasks[i].IsCompleted)
            {
                done++;
            }
            else if (tasks[i].CanCollectReward)
            {
                canTake++;
            }
        }

        // The green fill is the completed share of the actual tasks: 2 done out of 5 gives 0.4.
        // The blue ring is set to zero on every redraw.
        _radialGreenFiller.fillAmount = (done) / (float)(tasks.Count);
        _radialBlueFiller.fillAmount = 0;
    }

    private void SetReadyIconsStates()
    {
        // Both badges are optional in the prefab, so each one is null-checked before use. The
        // unwatched badge stays visible until the quest is reviewed.
        if (_haveNotWatchedYetIcon != null)
        {
            _haveNotWatchedYetIcon.gameObject.SetActive(!_quest.IsReviewed);
        }

        if (_haveUnclaimedTasks != null)
        {
            bool shouldBeActive = _quest.IsAllTasksCompleted;
            _haveUnclaimedTasks.SetActive(shouldBeActive);
        }
    }

    private void OnClickHandler()
    {
        MakeClick();
    }

    public void MakeClick()
    {
        // With no subscribers the click is dropped. The argument is the last quest set, which is
        // still null if none was set.
        if (OnClicked != null)
        {
            OnClicked(_quest);
        }
    }

    public void Block(bool shouldBeBlocked)
    {
        // EnableButton takes an enabled state, so the blocked flag is inverted.
        _button.EnableButton(!shouldBeBlocked, true);
    }

    private void Awake()
    {
        if (_button != null)
        {
            _button.onClick.Add(new EventDelegate(OnClickHandler));
        }
    }
}
