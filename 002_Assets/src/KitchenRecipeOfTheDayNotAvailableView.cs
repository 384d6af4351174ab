/*
 * Fills the label with the level at which the recipe of the day becomes available, then hands its
 * panda texture to any OnShowPanda subscriber.
 */
using System;
using UnityEngine;

public class KitchenRecipeOfTheDayNotAvailableView : MonoBehaviour
{
    public event Action<UITexture> OnShowPanda;

    [SerializeField]
    private UILabel _availableLabel;
    [SerializeField]
    private UITexture _pandaTexture;

    public void Show(int level)
    {
        _availableLabel.text = string.Format(Localization.Get("Kitchen_ui_recipe_day_coming"), level);
        if (OnShowPanda != null)
        {
            OnShowPanda.Invoke(_pandaTexture);
        }
    }
}
