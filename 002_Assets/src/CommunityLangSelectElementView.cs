/*
 * One language in the crew language picker: its flag, its name and a mark when it is the chosen
 * one. Tapping it raises OnClicked with this element.
 */
using Assets.Common;
using System;
using UnityEngine;

public class CommunityLangSelectElementView : MonoBehaviour
{
    [SerializeField]
    private UIButton _button;

    [SerializeField]
    private UISprite _flag;

    [SerializeField]
    private UILabel _name;

    [SerializeField]
    private GameObject _selectedMark;

    public SystemLanguage Language { get; private set; }

    public event Action<CommunityLangSelectElementView> OnClicked;

    private void Awake()
    {
        _button.onClick.Clear();
        _button.onClick.Add(new EventDelegate(HandleOnClicked));
    }

    public void SetView(bool isSelected, SystemLanguage language)
    {
        Language = language;

        var langData = LanguageCustomSettings.TryToGetLangData(language);
        _flag.spriteName = langData.FlagIconName;
        _name.text = Localization.Get(langData.LocalizationKey, true);
        _selectedMark.SetActive(isSelected);
    }

    private void HandleOnClicked()
    {
        if (OnClicked != null)
        {
            OnClicked(this);
        }
    }
}
