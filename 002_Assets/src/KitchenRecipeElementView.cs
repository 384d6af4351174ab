/*
 * Displays one recipe cell of the book. If the recipe's id is among the opened recipe ids, it
 * shows the localized, shortened name and the icon; otherwise it shows a placeholder dish. The
 * background tint has three states: highlighted, opened and not opened. SetHighlighted rereads the
 * opened state and needs a recipe set by SetView first. Button clicks are re-raised with the
 * element itself as the argument.
 */
using System;
using Assets.Entities;
using Assets.NGUIUtils;
using UnityEngine;

public class KitchenRecipeElementView : MonoBehaviour
{
    public event Action<KitchenRecipeElementView> OnButtonClicked;

    [SerializeField]
    private UISprite _bg;
    [SerializeField]
    private Color _normalTint;
    [SerializeField]
    private Color _highlightTint;
    [SerializeField]
    private Color _duskTint;

    [SerializeField]
    private UIButton _button;
    [SerializeField]
    private UISprite _icon;
    [SerializeField]
    private GameObject _unknownDish;
    [SerializeField]
    private UILabel _dishName;

    public KitchenRecipeType CurrentRecipeType { get; private set; }

    private void Awake()
    {
        // Clearing first leaves this handler as the button's only click action, whatever was wired
        // in the inspector.
        _button.onClick.Clear();
        _button.onClick.Add(new EventDelegate(HandleOnButtonClicked));
    }

    public void SetView(KitchenRecipeType recipe)
    {
        if (recipe == null)
        {
            SystemInformationController.Error(Message.MessageModule.KITCHEN, "recipe is NULL");
            return;
        }

        CurrentRecipeType = recipe;

        bool isOpened = Toolbox.Instance.DynamicData.KitchenItem.OpenedRecipeTypeIds.Contains(recipe.Id);
        _dishName.gameObject.SetActive(isOpened);
        _icon.gameObject.SetActive(isOpened);
        _unknownDish.SetActive(!isOpened);

        SetNonHighlightedColor(isOpened);

        if (isOpened)
        {
            string dishName = Localization.Get(recipe.Name);
            // Names are capped at 10 characters, counting the three-dot ellipsis.
            _dishName.text = FormatDishName(dishName, 10);
            _icon.SetSprite(recipe.PrefabForUIName);
        }
    }

    public void SetHighlighted(bool highlighted)
    {
        if (CurrentRecipeType == null)
        {
            SystemInformationController.Error(Message.MessageModule.KITCHEN, "Cannot set highlighted, _currentRecipeType is NULL");
            return;
        }
        bool isOpened = Toolbox.Instance.DynamicData.KitchenItem.OpenedRecipeTypeIds.Contains(CurrentRecipeType.Id);
        // Highlight wins over the opened state; without highlight, an opened recipe gets the
        // normal tint and an unopened one the dusk tint.
        Color needColor = highlighted ? _highlightTint : (isOpened ? _normalTint : _duskTint);
        _bg.color = needColor;
    }

    private void SetNonHighlightedColor(bool isOpened)
    {
        Color needColor = isOpened ? _normalTint : _duskTint;
        _bg.color = needColor;
    }

    private string FormatDishName(string name, int maxSigns)
    {
        // The floor of 4 keeps maxSigns - 3 at least 1, so at least one character stays before the
        // dots. For example, a 14-character "Strawberry Pie" with max 10 keeps "Strawbe" and adds
        // "...", giving 10 characters.
        maxSigns = maxSigns < 4 ? 4 : maxSigns;
        if (name.Length > maxSigns)
        {
            return name.Remove(maxSigns - 3) + "...";
        }
        return name;
    }

    private void HandleOnButtonClicked()
    {
        if (OnButtonClicked != null)
        {
            OnButtonClicked.Invoke(this);
        }
    }
}
