/*
 * Confirmation dialog for leaving a community. Show draws the community's emblem, fills the
 * localized question with the title and activates the dialog. Confirm raises OnLeaveConfirmed and
 * then hides it, while close only hides it.
 */
using Assets.Entities;
using System;
using UnityEngine;

public class CommunityLeaveConformationView : MonoBehaviour
{
    public Action OnLeaveConfirmed;

    [SerializeField]
    private UIButton _confirmButton;

    [SerializeField]
    private UIButton _closeButton;

    [SerializeField]
    private CommunityIconView _iconView;

    [SerializeField]
    private UILabel _mainText;

    private readonly string _areYouSureKey = "Air_Temple_Community_Leave_Confirm_text";

    public void Show(CommunityIconItem iconItem, string communityTitle)
    {
        // A null iconItem shows the default emblem through SetIconView.
        _iconView.SetIconView(iconItem);

        var areYouSureText = Localization.Get(_areYouSureKey, true);

        // The localized text is expected to hold a {0} placeholder for the community title.
        areYouSureText = string.Format(areYouSureText, communityTitle);

        _mainText.text = areYouSureText;

        gameObject.SetActive(true);
    }

    private void HandleCloseButtonOnClick()
    {
        gameObject.SetActive(false);
    }

    private void HandleConfirmButtonOnClick()
    {
        if (OnLeaveConfirmed != null)
        {
            OnLeaveConfirmed();
        }

        HandleCloseButtonOnClick();
    }

    private void Awake()
    {
        _closeButton.onClick.Clear();
        _closeButton.onClick.Add(new EventDelegate(HandleCloseButtonOnClick));

        _confirmButton.onClick.Clear();
        _confirmButton.onClick.Add(new EventDelegate(HandleConfirmButtonOnClick));
    }
}
