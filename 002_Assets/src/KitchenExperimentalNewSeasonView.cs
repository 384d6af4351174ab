/*
 * Popup telling the player that the experimental season changed. The OK button raises
 * OnOkButtonClicked, and Block toggles that button's collider.
 */
using UnityEngine;
using System;

public class KitchenExperimentalNewSeasonView : MonoBehaviour 
{

    public event Action OnOkButtonClicked;

    [SerializeField]
    UILabel _mainText;

    [SerializeField]
    UIButton _okButton;

    private string _seasonChangedKey = "Kitchen_ui_text_newStageWindow";

    void Awake()
    {
         _okButton.onClick.Clear();
         _okButton.onClick.Add(new EventDelegate(HandleOnOkClicked));
    }

    /// <summary>
    /// Both keys are localized and inserted into the localized template, where {0} receives the old
    /// season and {1} the new one.
    /// </summary>
    public void SetView(string seasonWasKey,  string seasonNowKey)
    {
        string seasonWas = Localization.Get(seasonWasKey);
        string seasonNow = Localization.Get(seasonNowKey);
        string mainTextRaw = Localization.Get(_seasonChangedKey);
        string mainText = string.Format(mainTextRaw, seasonWas, seasonNow);

        _mainText.text = mainText;
    }

    void HandleOnOkClicked()
    {
        if (OnOkButtonClicked != null)
        {
            OnOkButtonClicked();
        }
    }
    public void Block(bool shouldBeBlocked)
    {
        _okButton.GetComponent<Collider2D>().enabled = !shouldBeBlocked;
    }

}
