using System.Collections.Generic;
using System.Linq;
using Assets.Entities;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // Jobs J1-J13: friends, communities and the chat, through the server stand-in and RPCDispatcher.
    [Collection("game")]
    public class SocialJobsTests
    {
        const string FriendsDialog = "UI Root/DialogsParent/FriendsDialog(Clone)";

        readonly GameSession _game;

        public SocialJobsTests(GameSession game)
        {
            _game = game;
        }

        // J1: the HUD's friends button opens the friends dialog; its suggested-friends tab shows the
        // card of the first player the server suggested.
        [Fact]
        public void TheFriendsDialogListsTheSuggestedPlayers()
        {
            var friends = _game.Toolbox.FriendsManager;
            _game.RunUntil(() => friends.SujestingFriends.Count > 0, 20);

            _game.Host(Start.Program.Click("UI Root/MainPanel(Clone)/FriendsDialogButton"));
            _game.Host(Start.Program.Click(FriendsDialog + "/TabSujestingFriends/Button"));

            var card = HostLoop.FindByPath(FriendsDialog + "/OneLineGrid").GetChildren()[0];
            Assert.True(card.activeSelf);
            Assert.Equal(friends.SujestingFriends[0].Name, card.GetComponentInChildren<FriendAvatarView>().transform.Find("Name").GetComponent<UILabel>().text);
            _game.Host(Start.Program.Click(FriendsDialog + "/TitleView/CloseButton"));
            _game.RunUntil(() => !Shown(FriendsDialog), 10);
        }

        // J2: a search by nickname answers the players whose name holds it.
        [Fact]
        public void ASearchByNicknameFindsThePlayer()
        {
            var friends = _game.Toolbox.FriendsManager;
            List<FriendableItem_Proto> found = null;
            System.Action<List<FriendableItem_Proto>, bool> listener = (users, _) => found = users;
            friends.OnSetSearchResults += listener;
            try
            {
                friends.SearchByNickname("gard" + (friends.LastSearchedNickname == "gard" ? "e" : string.Empty));
                _game.RunUntil(() => found != null, 20);
            }
            finally
            {
                friends.OnSetSearchResults -= listener;
            }

            Assert.Equal(new[] { "Gardener" }, found.Select(x => x.Name));
        }

        // J2: an empty nickname is not searched for.
        [Fact]
        public void AnEmptyNicknameIsNotSearched()
        {
            var friends = _game.Toolbox.FriendsManager;
            var last = friends.LastSearchedNickname;
            var answered = false;
            System.Action<List<FriendableItem_Proto>, bool> listener = (users, _) => answered = true;
            friends.OnSetSearchResults += listener;
            try
            {
                friends.SearchByNickname(string.Empty);
                _game.Wait(1);
            }
            finally
            {
                friends.OnSetSearchResults -= listener;
            }

            Assert.False(answered);
            Assert.Equal(last, friends.LastSearchedNickname);
        }

        // J3: an invitation sent to a suggested player marks the request as sent by the player.
        [Fact]
        public void AnInvitationMarksTheRequestAsSent()
        {
            var friends = _game.Toolbox.FriendsManager;
            _game.RunUntil(() => friends.SujestingFriends.Count > 0, 20);
            var player = friends.SujestingFriends.Last();

            friends.SendInvitation(player.Id);
            _game.RunUntil(() => player.FriendshipStatus.Type == FriendFriendshipStatusType.FRIEND_REQUEST_ARRIVED_BY_ACTIVE_USER, 20);
        }

        // J4: on a visited farm the like button likes its owner; the answer's count shows and the
        // button gives way to the done mark.
        [Fact]
        public void LikingAVisitedPlayerShowsTheNewLikesCount()
        {
            var toolbox = _game.Toolbox;
            var friend = new FriendableItem(new FriendableItem_Proto { Id = new UserId_Proto { Type = UserIdType.USER_INTERNAL_ID, Value = "2" }, Level = 3, Name = "Neighbour" });
            toolbox.VisitFriend(friend, Toolbox.ActionType.None);
            _game.RunUntil(() => toolbox.ContentIsLoaded && toolbox.OverlayMainPanel != null && toolbox.OverlayMainPanel.VisitingFriendPanel != null, 60);
            const string panel = "UI Root/MainPanel(Clone)/ResizableMainPanel/MainPanelVisitingFriend(Clone)";
            var view = HostLoop.FindByPath(panel).GetComponent<MainPanelFriendsView>();
            try
            {
                _game.RunUntil(() => view.LikeButton.gameObject.activeSelf, 20);
                _game.Host(Start.Program.Click(HostLoop.PathOf(view.LikeButton.gameObject)));
                _game.RunUntil(() => !view.LikeButton.gameObject.activeSelf, 20);
                Assert.Equal((toolbox.DynamicData.PlayersThatLikedMe.Count + 1).ToString(), view.LikesCount.text);
            }
            finally
            {
                _game.Host(Start.Program.Click(panel + "/GoHomeButton"));
                _game.RunUntil(() => toolbox.ContentIsLoaded && !toolbox.isFriendModeActive && toolbox.OverlayMainPanel != null && toolbox.OverlayMainPanel.ShopPanel != null, 60);
                // The farm's load asks for the friends lists again; their answers come in first.
                _game.Wait(1);
            }
        }

        static bool Shown(string path)
        {
            var go = HostLoop.FindByPath(path);
            return go != null && go.activeInHierarchy;
        }
    }
}
