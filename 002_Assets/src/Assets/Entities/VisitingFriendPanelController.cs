/*
 * Drives the overlay shown while visiting another player. It fills the name, level, likes count,
 * community icon and avatar, and it toggles the add-friend, like and community-invite controls.
 * Instantiate fills the panel only after base instantiation succeeds. LinkEvents wires the friend
 * item, friends manager, view and visited-friend events, and asks the likes service whether this
 * player was already liked. UnLinkEvents undoes those links. Update re-runs after relationship
 * changes and recomputes button visibility, and it can end the visit through GoHome.
 */
using Assets.Arch.Mvc;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Friends profile overlay panel controller.
    /// </summary>
    public class VisitingFriendPanelController : OverlayPanelsController
    {
        /// <summary>
        /// Looked up on the panel root in InstantiateController. FillPanel, Update and
        /// BlockAddRemoveFriend guard against it being null, but the event-linking methods use it
        /// directly.
        /// </summary>
        private MainPanelFriendsView _view;
        /// <summary>
        /// Created at most once in FillPanel, and only when the player has a community, so repeated
        /// fills do not add a second icon.
        /// </summary>
        private CommunityIconView _communityIcon;

        /// <summary>
        /// Contructor creating path to Prefab in Resources folder, then loading it.
        /// </summary>
        public VisitingFriendPanelController(FriendableItem item)
            : base(item, Toolbox.Instance.OverlayMainPanel)
        {
            Prefab = Resources.Load<GameObject>("MainPanelVisitingFriend");
            ReverseBehavior = true;
            CanNotBeClosedRegularWay = true;
        }

        public override bool Instantiate()
        {
            var res = base.Instantiate();
            // FillPanel needs the instantiated view, so it runs only when base instantiation
            // succeeded.
            if (res)
            {
                FillPanel();
            }

            return res;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();
            _view = GameObject.GetComponent<MainPanelFriendsView>();
            FlyObjectsToScript = GameObject.GetComponent<MainPanelFlyObjectsTo>();
        }

        private void FillPanel()
        {
            OpenPanel();
            if (_view != null)
            {
                _view.LikesCount.text = Toolbox.Instance.DynamicData.PlayersThatLikedMe.Count.ToString();
  
                _view.Name.text = Toolbox.Instance.DynamicData.PlayerData.Nickname;
                _view.Level.text = Toolbox.Instance.DynamicData.PlayerData.Level.ToString();

                if (_communityIcon == null)
                {
                    var community = Toolbox.Instance.DynamicData.PlayerData.CurrentCommunity;
									// Without a community no icon is made and _communityIcon stays
									// null, so a later fill tries again.
									if(community != null)
										_communityIcon = community.Icon.CreateController(_view.CommunityIconPivot);
                }
            }

            // Update completes the fill with the avatar and the add-friend and invite button
            // states.
            Update();
        }

        public override void LinkEvents()
        {
            base.LinkEvents();
            // Item is the FriendableItem passed to the constructor, and the handlers below rely on
            // that cast.
            var friend = Item as FriendableItem;
            // A change on the friend item re-enables the add-friend button and refreshes the
            // panel.
            friend.OnUpdate.Add(UpdateAfterChangeFriendRelationship);
            friend.Block += BlockAddRemoveFriend;

            Toolbox.Instance.FriendsManager.OnNotifyFriendsLimitReached += ShowFriendsLimitReachedPanel;

            _view.GoHomeButton.onClick.Add(new EventDelegate(GoHome));
            _view.AddFriendButton.onClick.Add(new EventDelegate(ChangeFriendRelationship));
            // The like button stays hidden until HandleIfILikedTargetPlayer receives the answer
            // from the likes service.
            _view.LikeButton.gameObject.SetActive(false); // == при входе прячем кнопку лайкнуть==
            _view.OnCommunityInviteButtonClicked += HandleOnCommunityInviteButtonClicked;
            Toolbox.Instance.PlayerObserverData.CurrentlyVisitingFriend.OnUpdate.Add(UpdateAvatar);

            // == спрашиваем, не лайкнул ли я уже этого игрока ==
            PlayerLikesManager.AskIfILikedTargetPlayer(Toolbox.Instance.DynamicData.PlayerData.Id,
                HandleIfILikedTargetPlayer);
        }

        private void ShowFriendsLimitReachedPanel(FriendableItem friendbaleItem)
        {
            // When a dialog is already open nothing happens, and the add-friend button keeps its
            // current blocked state.
            if (!Toolbox.Instance.UserInterfacesManager.IsAnyDialogOpened)
            {
                BlockAddRemoveFriend(false);
                var friendsLimitReachedPanel = new PopupPanelFriendsLimit(this);
                friendsLimitReachedPanel.Instantiate();
            }
        }

        private void UpdateAfterChangeFriendRelationship()
        {
            // ChangeFriendRelationship blocks the button before its request; the resulting item
            // update unblocks it here.
            BlockAddRemoveFriend(false);
            Update();
        }

        private void UpdateAvatar()
        {
            _view.Avatar.mainTexture = Toolbox.Instance.PlayerObserverData.CurrentlyVisitingFriend.Avatar;
        }

        public override void Update()
        {
            base.Update();
            var friendItem = Item as FriendableItem;
            if (_view != null)
            {
                UpdateAvatar();
                // Shown only for the Unknown status, so once the player is a friend or an
                // invitation exists the button is hidden.
                _view.AddFriendButton.gameObject.SetActive(friendItem.Friendship ==
                                                           FriendableItem.FriendshipStatusType.Unknown);

                var targetPlayer = Toolbox.Instance.PlayerObserverData.PlayerData;
                var sourcePlayer = Toolbox.Instance.DynamicData.PlayerData;

                // can invite if: isFriendMode, is not bot, community not null and is leader, source player not contains invatation for target comunity and source player level is not below min community level
                var canInvitePlayer = Toolbox.Instance.isFriendModeActive &&
                                      !Toolbox.Instance.isBotFriendModeActive &&
                                      targetPlayer.CurrentCommunity != null &&
                                      targetPlayer.CommunityRole == CommunityRole.HEADMASTER &&
                                      !sourcePlayer.HaveInvitationFromCommunity(targetPlayer.CurrentCommunity.Id) &&
                                      !(sourcePlayer.Level < targetPlayer.CurrentCommunity.MinLevelToJoin);
                // Every condition must hold. For example, if the target's community has
                // MinLevelToJoin 10, a level 9 player cannot be invited, while a level 10 player
                // can.
                _view.SetIfICanInvitePlayer(canInvitePlayer);
            }

            var itemResourcesN = Toolbox.Instance.PlayerObserverData.ResourceItems;
            var expResItem = itemResourcesN.Find(Toolbox.Instance.AdminData.ResourceTypes.ExpirienceType);
            // When the experience resource count reaches the amount GetExpirienceForLevel(0)
            // returns, the visit ends through GoHome.
            if (expResItem.Count >= Toolbox.Instance.PlayerObserverData.PlayerData.GetExpirienceForLevel(0))
            {
                GoHome();
            }
        }

        public void GoHome()
        {
            // UnLinkEvents clears the view buttons' click lists before the home switch, so the
            // panel's buttons are inert from then on.
            ClearPanel();
            UnLinkEvents();
            Toolbox.Instance.GoHome();
        }

        private void ChangeFriendRelationship()
        {
            FriendableItem friendProfile = Item as FriendableItem;
            // The button stays disabled until the friend item updates or the friends-limit popup
            // path unblocks it.
            BlockAddRemoveFriend(true);

            // Friend removes the friend, InvitedByActiveUser rejects, and InvitedByOtherUser
            // accepts; any other status, including Unknown, sends an invitation.
            if (friendProfile.Friendship == FriendableItem.FriendshipStatusType.Friend)
            {
                Toolbox.Instance.FriendsManager.RemoveFriend(friendProfile.Id);
            }
            else if (friendProfile.Friendship == FriendableItem.FriendshipStatusType.InvitedByActiveUser)
            {
                Toolbox.Instance.FriendsManager.RejectInvitation(friendProfile.Id);
            }
            else if (friendProfile.Friendship == FriendableItem.FriendshipStatusType.InvitedByOtherUser)
            {
                Toolbox.Instance.FriendsManager.AcceptInvitation(friendProfile);
            }
            else
            {
                Toolbox.Instance.FriendsManager.SendInvitation(friendProfile.Id);
            }
        }

        private void HandleLikeButtonClicked()
        {
            PlayerLikesManager.LikeTargetPlayer(Toolbox.Instance.DynamicData.PlayerData.Id, HandleLikeTargetPlayer);
        }

        private void HandleIfILikedTargetPlayer(bool didILikedHim)
        {
            // If not yet liked, the like button is shown and gets its click handler; otherwise the
            // like-done marker is shown.
            _view.SetIfICanLikePlayer(!didILikedHim);
            if (!didILikedHim)
                _view.LikeButton.onClick.Add(new EventDelegate(HandleLikeButtonClicked));
        }

        private void HandleLikeTargetPlayer(int newLikesCount)
        {
            // After a successful like, the button is hidden and the label shows the total returned
            // by the likes service.
            _view.SetIfICanLikePlayer(false);
            _view.SetLikesCount(newLikesCount);
        }

        private void HandleOnCommunityInviteButtonClicked()
        {
            Toolbox.Instance.DynamicData.AirTempleItem.CommunityInvitePlayer(Toolbox.Instance.DynamicData.PlayerData.Id);
        }

        public override void UnLinkEvents()
        {
            var friend = Item as FriendableItem;
            friend.OnUpdate.Remove(UpdateAfterChangeFriendRelationship);
            friend.Block -= BlockAddRemoveFriend;

            Toolbox.Instance.FriendsManager.OnNotifyFriendsLimitReached -= ShowFriendsLimitReachedPanel;

            // Clear drops every delegate on these buttons, not only the ones this controller
            // added.
            _view.GoHomeButton.onClick.Clear();
            _view.AddFriendButton.onClick.Clear();
            _view.LikeButton.onClick.Clear();
            _view.OnCommunityInviteButtonClicked -= HandleOnCommunityInviteButtonClicked;
            // The visited friend may already be gone here, hence the null check before removing
            // the avatar handler.
            if (Toolbox.Instance.PlayerObserverData.CurrentlyVisitingFriend != null)
                Toolbox.Instance.PlayerObserverData.CurrentlyVisitingFriend.OnUpdate.Remove(UpdateAvatar);
            base.UnLinkEvents();
        }

        private void ClearPanel()
        {
        }

        public override void Destroy(Item item = null)
        {
            ClearPanel();
            base.Destroy(item);
        }

        private void BlockAddRemoveFriend(bool willBeBlocked)
        {
            if (_view != null)
            {
                // Blocking disables the add-friend button, and unblocking enables it again.
                _view.AddFriendButton.EnableButton(!willBeBlocked);
            }
        }
    }
}
