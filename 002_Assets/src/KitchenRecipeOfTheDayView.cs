/*
 * Groups the recipe-of-the-day subviews behind read-only accessors, so a controller can reach the
 * cards, delete, bonus and not-available views through one component. Block passes the same flag
 * to the cards, delete and bonus views; the not-available view is left out.
 */
using UnityEngine;

public class KitchenRecipeOfTheDayView : MonoBehaviour
{
    [SerializeField]
    private KitchenCardsView _cardsView;
    [SerializeField]
    private KitchenCardDeleteRecipeView _deleteView;
    [SerializeField]
    private KitchenBonusView _bonusView;
    [SerializeField]
    private KitchenRecipeOfTheDayNotAvailableView _notAvailableView;

    public KitchenCardsView CardsView
    {
        get
        {
            return _cardsView;
        }
    }

    public KitchenCardDeleteRecipeView DeleteView
    {
        get
        {
            return _deleteView;
        }
    }

    public KitchenBonusView BonusView
    {
        get
        {
            return _bonusView;
        }
    }

    public KitchenRecipeOfTheDayNotAvailableView NotAvailableView
    {
        get
        {
            return _notAvailableView;
        }
    }

    public void Block(bool shouldBeBlocked)
    {
        _cardsView.Block(shouldBeBlocked);
        _deleteView.Block(shouldBeBlocked);
        _bonusView.Block(shouldBeBlocked);
    }
}
