/*
 * Info popup for the kitchen dialog that shows one of three help panels and a localized title
 * matching the dialog mode. SetActive shows or hides the popup and reapplies the mode every time,
 * and the close button hides it through the same path.
 */
using UnityEngine;
using Assets.Entities;

public class KitchenDialogInfoView : MonoBehaviour
{
    [SerializeField]
    private UIButton _closeButton;
    [SerializeField]
    private UILabel _titleLabel;

    [SerializeField]
    private GameObject _recipeOfTheDay;

    [SerializeField]
    private GameObject _experimentalMode;

    [SerializeField]
    private GameObject _bookOfRecipes;

    string _titleRecipeOfTheDay = "kitchen_info_day_name";

    string _titleExperimentalMode = "kitchen_info_experimental_name";

    string _titleBookOfTheRecipe = "kitchen_info_book_name";

    private void Start()
    {
        _closeButton.onClick.Add(new EventDelegate(() => SetActive(false)));
    }

    /// <summary>
    /// The mode defaults to RECIPE_OF_THE_DAY, so closing the popup also resets its panels and
    /// title to that mode.
    /// </summary>
    public void SetActive(bool active, KitchenDialogState currentState = KitchenDialogState.RECIPE_OF_THE_DAY)
    {
        gameObject.SetActive(active);
        SetState(currentState);
    }

    /// <summary>
    /// Any other mode, such as FRIEND, hides all three panels and leaves the title as it was.
    /// </summary>
    void SetState(KitchenDialogState currentState = KitchenDialogState.RECIPE_OF_THE_DAY)
    {

        _recipeOfTheDay.gameObject.SetActive(currentState == KitchenDialogState.RECIPE_OF_THE_DAY);
        _experimentalMode.gameObject.SetActive(currentState == KitchenDialogState.EXPERIMENTAL);
        _bookOfRecipes.gameObject.SetActive(currentState == KitchenDialogState.COOK_BOOK);

        switch (currentState)
        {
            case KitchenDialogState.RECIPE_OF_THE_DAY:
                _titleLabel.text = Localization.Get(_titleRecipeOfTheDay);
                break;
            case KitchenDialogState.COOK_BOOK:
                _titleLabel.text = Localization.Get(_titleBookOfTheRecipe);
                break;
            case KitchenDialogState.EXPERIMENTAL:
                _titleLabel.text = Localization.Get(_titleExperimentalMode);
                break;
            default:
                break;
        }
    }

}
