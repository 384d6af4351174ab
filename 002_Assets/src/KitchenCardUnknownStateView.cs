/*
 * Fills a locked card's placeholder with the localized availability text plus the given level, and
 * activates starAmount stars.
 */
using UnityEngine;

public class KitchenCardUnknownStateView : MonoBehaviour
{
    [SerializeField]
    private UILabel _unknownLabel;

    [SerializeField]
    private KitchenStarsView _stars;

    internal void SetView(int level, int starAmount)
    {
        _unknownLabel.text = Localization.Get("Kitchen_ui_text_recipe_available") + " " + level;
        _stars.SetStarsActive(starAmount);
    }
}
