/*
 * View for the visiting-friend panel. It exposes the labels and buttons, shows either the like
 * button or the like-done marker, toggles the community-invite button, and raises
 * OnCommunityInviteButtonClicked from that button, which it finds in Awake.
 */
using System;
using Assets.Entities;
using UnityEngine;

public class MainPanelFriendsView : MonoBehaviour
{
	public event Action OnCommunityInviteButtonClicked;

	[Header("Buttons")] public UIButton GoHomeButton;
	public UIButton AddFriendButton;
	public UIButton LikeButton;

	[Header("Other")] public UITexture Avatar;
	public UILabel Name;
	public UILabel Level;
	public UILabel LikesCount;
	[SerializeField] private GameObject LikeDoneParent;

	public UIWidget CommunityIconPivot;

	[SerializeField] private GameObject _inviteToCommunityButtonParent;
	private UIButton _inviteToCommunityButton;


	private void Awake()
	{
		// Searches inactive children too, since the parent may start hidden.
		_inviteToCommunityButton = _inviteToCommunityButtonParent.GetComponentInChildren<UIButton>(true);
		if (_inviteToCommunityButton == null)
		{
			// With no button found, OnCommunityInviteButtonClicked is never raised.
			SystemInformationController.Debug("No community invite button found in children");
			return;
		}

		// Clearing first leaves this handler as the button's only click action.
		_inviteToCommunityButton.onClick.Clear();
		_inviteToCommunityButton.onClick.Add(new EventDelegate(HandleOnInviteToCommunityButtonClicked));
	}

	public void SetIfICanInvitePlayer(bool canInvite)
	{
		_inviteToCommunityButtonParent.SetActive(canInvite);
	}

	private void HandleOnInviteToCommunityButtonClicked()
	{
		// Hiding the parent allows one invite per showing; SetIfICanInvitePlayer(true) shows it
		// again.
		_inviteToCommunityButtonParent.SetActive(false); // не даем больше нажать кнопку
		if (OnCommunityInviteButtonClicked != null)
		{
			OnCommunityInviteButtonClicked();
		}
	}

	public void SetIfICanLikePlayer(bool didNotLikedYet)
	{
		// The like button and the like-done marker are always shown in opposite states.
		LikeButton.gameObject.SetActive(didNotLikedYet);
		LikeDoneParent.SetActive(!didNotLikedYet);
	}

	public void SetLikesCount(int count)
	{
		LikesCount.text = count.ToString();
	}
}
