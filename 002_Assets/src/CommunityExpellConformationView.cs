/*
 * Confirmation dialog for expelling a community member. Show stores the member, fills the
 * localized question with the member's name, activates the view and builds a fresh avatar line
 * inside _memberHolder at the holder's depth. Confirm raises OnMemberExpellConfirmed with the
 * stored member and then hides the dialog, while close only hides it. Disabling the object
 * destroys the avatar.
 */
using Assets.Entities;
using System;
using UnityEngine;

public class CommunityExpellConformationView : MonoBehaviour
{
    public Action<FriendableItem> OnMemberExpellConfirmed;

    [SerializeField]
    private UIButton _confirmButton;
    [SerializeField]
    private UIButton _closeButton;
    [SerializeField]
    private UIWidget _memberHolder;
    [SerializeField]
    private UILabel _expText;

    private FriendableItem _member;
    private FriendAvatarController _avatarController;
    private readonly string _areYouSureKey = "Air_Temple_Community_Expell_Confirm_text";

    public void Show(FriendableItem member)
    {
        _member = member;

        var areYouSureText = Localization.Get(_areYouSureKey, true);
        // The localized text is expected to hold a {0} placeholder for the member name.
        areYouSureText = string.Format(areYouSureText, _member.Name);

        _expText.text = areYouSureText;

        gameObject.SetActive(true);
        // Show can run while the dialog is already open, so any previous avatar is removed before
        // a new one is made.
        if (_avatarController != null)
        {
            _avatarController.Destroy();
        }

        _avatarController = new FriendAvatarController(_member, _memberHolder.gameObject,
            new FriendAvatarController.SettingsData(null, FriendAvatarController.PrefabType.SimpleLine,
            10, 100, _memberHolder.depth));
        _avatarController.Instantiate();
        _avatarController.SetPartsVisibility(new FriendAvatarController.PartsVisibility(true, true, true, true));
    }

    private void HandleCloseButtonOnClick()
    {
        gameObject.SetActive(false);
    }

    private void HandleConfirmButtonOnClick()
    {
        if (OnMemberExpellConfirmed != null)
        {
            OnMemberExpellConfirmed(_member);
        }

        HandleCloseButtonOnClick();
    }

    private void Awake()
    {
        _closeButton.onClick.Add(new EventDelegate(HandleCloseButtonOnClick));
        _confirmButton.onClick.Add(new EventDelegate(HandleConfirmButtonOnClick));
    }

    private void OnDisable()
    {
        if (_avatarController != null)
        {
            _avatarController.Destroy();
        }
    }
}
