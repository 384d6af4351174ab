/*
 * Arranges the kitchen's recipe cards over anchor points and rotates them with left and right
 * buttons. _currentIndexes maps each anchor slot to a card index. The button handlers rotate that
 * array and move every card to the anchor of its new slot, and the card in slot 0 counts as the
 * active one. SetView fills cards with recipes or unknown placeholders based on the player's
 * level, and Block locks the buttons and all cards together.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Entities;
using Assets.NGUIUtils;

public class KitchenCardsView : MonoBehaviour
{

    [SerializeField]
    KitchenCardView[] _recipeCards;

    [SerializeField]
    Transform[] _anchorPosition;

    [SerializeField]
    UIButton _changeButtonLeft;

    [SerializeField]
    UIButton _changeButtonRight;

    /// <summary>
    /// Slot-to-card map: entry i is the index of the card placed at anchor i. Awake starts it as
    /// 0,1,2,...
    /// </summary>
    int[] _currentIndexes;

    EventDelegate _onChangeButtonLeftClickedDelegate;

    EventDelegate _onChangeButtonRightClickedDelegate;

    public KitchenCardView[] RecipeCards
    {
        get { return _recipeCards; }
    }

    void Awake()
    {
        // The shared helper adds each cached delegate to a button's list at most once.
        KitchenDialogView.SetSingleButtonDelegate(_changeButtonLeft.onClick, ref _onChangeButtonLeftClickedDelegate, HandleOnChangeButtonLeftClicked);
        KitchenDialogView.SetSingleButtonDelegate(_changeButtonRight.onClick, ref _onChangeButtonRightClickedDelegate, HandleOnChangeButtonRightClicked);
        _currentIndexes = new int[_recipeCards.Length];
        for (int i = 0; i < _currentIndexes.Length; i++)
        {
            _currentIndexes[i] = i;
        }
    }

    private enum Direction
    {
        Right,
        Left
    }

    void HandleOnChangeButtonLeftClicked()
    {
        ShiftArrayindexes(_currentIndexes, Direction.Left);
        int curPosition = 0;
        // Every card is moved, so _anchorPosition needs at least as many entries as
        // _currentIndexes.
        for (int i = 0; i < _currentIndexes.Length; i++)
        {
            _recipeCards[_currentIndexes[i]].transform.localPosition = _anchorPosition[curPosition].localPosition;
            curPosition++;
        }
    }

    void HandleOnChangeButtonRightClicked()
    {
        ShiftArrayindexes(_currentIndexes, Direction.Right);
        int curPosition = 0;
        for (int i = 0; i < _currentIndexes.Length; i++)
        {
            _recipeCards[_currentIndexes[i]].transform.localPosition = _anchorPosition[curPosition].localPosition;
            curPosition++;
        }
    }

    /// <summary>
    /// Rotates in place. Right moves each entry one slot toward index 0 and wraps the first to the
    /// end, so 0,1,2 becomes 1,2,0. Left moves each entry toward the end and wraps the last to the
    /// front, so 0,1,2 becomes 2,0,1.
    /// </summary>
    private void ShiftArrayindexes(int[] array, Direction direction)
    {
        if(direction == Direction.Right)
        {
            int lastElement = array[0];
            for (int i = 0; i < array.Length; i++)
            {
                if (i + 1 != array.Length)
                {
                    array[i] = array[i + 1];
                }
                else
                {
                    array[i] = lastElement;
                }
            }
        }
        if (direction == Direction.Left)
        {
           
            int lastElement = array[array.Length - 1];
            for (int i = array.Length-1; i >= 0; i--)
            {
                if (i - 1 >= 0)
                {
                    array[i] = array[i - 1];
                }
                else
                {
                    array[i] = lastElement;
                }
            }
        }
    }
    /// <summary>
    /// Returns the index of the card currently at anchor 0.
    /// </summary>
    public int GetIndexActiveCard()
    {
        return _currentIndexes[0];
    }
    public void Block(bool shouldBeBlocked)
    {
        _changeButtonLeft.EnableButton(!shouldBeBlocked,true);
        _changeButtonRight.EnableButton(!shouldBeBlocked, true);
        for (int i = 0; i < _recipeCards.Length; i++)
        {
            _recipeCards[i].Block(shouldBeBlocked);
        }
    }

    [ContextMenu("SetPosition")]
    void SetPosition()
    {
        int recipeCardAmount = CountActiveCard();
        for (int i = 0; i < recipeCardAmount; i++)
        {
            _recipeCards[i].transform.localPosition = _anchorPosition[i].localPosition;
        }
    }

    int CountActiveCard()
    {
        int cardAmount = 0;
        if (_recipeCards.Length != 0)
        {
            for (int i = 0; i < _recipeCards.Length; i++)
            {    
                if(_recipeCards[i].gameObject.activeSelf == true)
                {
                    cardAmount++;
                }
            }
        }
        Debug.Log("Active card amount = " + cardAmount);
        return cardAmount;
    }

    /// <summary>
    /// Starts at 3 slots and drops one for each locked card. The last card gets a placeholder with
    /// card-count stars, and the second-to-last one with card count minus one. Example: 3 cards,
    /// level 5, unlocks at 3 and 10 give 2 slots; card 2 shows level 10 with 3 stars, and cards 0
    /// and 1 get recipes 0 and 1. recipeOfTheDayItems needs at least as many entries as the
    /// remaining slots.
    /// </summary>
    public void SetView(List<KitchenRecipeItem> recipeOfTheDayItems, int playerLevel, int unlockLevelOfTheSecondCard, int unlockLevelOfTheThirdCard)
    {
        int recipeSlotAmount = 3;

        if(playerLevel < unlockLevelOfTheThirdCard)
        {
            recipeSlotAmount--;
            _recipeCards[_recipeCards.Length - 1].SetUnknownState(unlockLevelOfTheThirdCard, _recipeCards.Length);
        }

        if(playerLevel < unlockLevelOfTheSecondCard)
        {
            recipeSlotAmount--;
            _recipeCards[_recipeCards.Length - 2].SetUnknownState(unlockLevelOfTheSecondCard, _recipeCards.Length - 1);
        }

        for (int j = 0; j < recipeSlotAmount; j++)
        {
            _recipeCards[j].SetView(recipeOfTheDayItems[j]);
        }
    }
}
