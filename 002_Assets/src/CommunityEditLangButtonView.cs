/*
 * The language button of the crew create/edit form: shows the chosen language's flag and name,
 * and raises OnClicked so that the form opens the language picker.
 */
using Assets.Common;
using Assets.NGUIUtils;
using System;
using UnityEngine;

public class CommunityEditLangButtonView : MonoBehaviour
{
    [SerializeField]
    private UIButton _button;

    [SerializeField]
    private UISprite _flag;

    [SerializeField]
    private UILabel _name;

    public event Action OnClicked;

    private void Awake()
    {
        _button.onClick.Clear();
        _button.onClick.Add(new EventDelegate(HandleOnClicked));
    }

    public void SetView(SystemLanguage language)
    {
        var langData = LanguageCustomSettings.TryToGetLangData(language);
        _flag.spriteName = langData.FlagIconName;
        _name.text = Localization.Get(langData.LocalizationKey, true);
    }

    public void Block(bool shouldBeBlocked)
    {
        _button.EnableButton(!shouldBeBlocked);
    }

    private void HandleOnClicked()
    {
        if (OnClicked != null)
        {
            OnClicked();
        }
    }
}
