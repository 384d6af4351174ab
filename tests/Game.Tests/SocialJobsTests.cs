using System.Collections.Generic;
using System.Linq;
using Assets.Entities;
using ELVONO.ELVONOEnum;
using ELVONO.Models;
using ELVONO.UI.Core;
using UnityEngine;
using UnityEngine.UI;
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

            var card = HostLoop.FindByPath(FriendsDialog + "/OneLineGrid/ScrollView/OneLineGrid").GetChildren()[0];
            Assert.True(card.activeSelf);
            Assert.Equal(friends.SujestingFriends[0].Name, card.GetComponentInChildren<FriendAvatarView>().transform.Find("Name").GetComponent<UILabel>().text);
            _game.Host(Start.Program.Click(FriendsDialog + "/TitleView/CloseButton"));
            _game.RunUntil(() => !Shown(FriendsDialog), 10);
        }

        // J2: the suggested-friends tab's search, its field filled as the keyboard fills it, shows the
        // card of the player whose name holds the nickname; the clear button brings the suggestions back.
        [Fact]
        public void TheFriendsDialogsSearchShowsThePlayerFoundByNickname()
        {
            _game.Host(Start.Program.Click("UI Root/MainPanel(Clone)/FriendsDialogButton"));
            _game.Host(Start.Program.Click(FriendsDialog + "/TabSujestingFriends/Button"));
            var view = HostLoop.FindByPath(FriendsDialog).GetComponent<FriendsDialogView>();
            try
            {
                view.OneLineSearchInput.value = "gard";
                _game.Host(Start.Program.Click(FriendsDialog + "/OneLineSearchButtonConfirm"));
                _game.RunUntil(() => ShownCardNames(view).SequenceEqual(new[] { "Gardener" }), 20);

                _game.Host(Start.Program.Click(FriendsDialog + "/OneLineSearchButtonClear"));
                Assert.Equal(_game.Toolbox.FriendsManager.SujestingFriends.Select(x => x.Name), ShownCardNames(view));
            }
            finally
            {
                CloseFriendsDialog();
            }
        }

        // J2, J3: a player found by a typed nickname is invited from the found card; the answer marks
        // the invitation sent on that card too: it offers to invite no more.
        [Fact]
        public void APlayerFoundByNicknameIsInvitedFromTheFoundCard()
        {
            var friends = _game.Toolbox.FriendsManager;
            _game.Host(Start.Program.Click("UI Root/MainPanel(Clone)/FriendsDialogButton"));
            _game.Host(Start.Program.Click(FriendsDialog + "/TabSujestingFriends/Button"));
            var view = HostLoop.FindByPath(FriendsDialog).GetComponent<FriendsDialogView>();
            try
            {
                _game.Host(Start.Program.Type(FriendsDialog + "/OneLineSearchInput", "gard"));
                _game.Host(Start.Program.Click(FriendsDialog + "/OneLineSearchButtonConfirm"));
                _game.RunUntil(() => ShownCardNames(view).SequenceEqual(new[] { "Gardener" }), 20);
                var card = view.OneLineGrid.GetComponentsInChildren<FriendsDialogFriendCardView>().Single();
                card.TreeButtonView.Button.gameObject.SendMessage("OnClick");
                _game.RunUntil(() => !card.TreeButtonView.gameObject.activeSelf, 20);
                Assert.Contains(friends.Invitations, x => x.Name == "Gardener");
            }
            finally
            {
                _game.Host(Start.Program.Click(FriendsDialog + "/OneLineSearchButtonClear"));
                CloseFriendsDialog();
                friends.GetAllInvtitations();
                friends.GetSujestingFriends();
                _game.RunUntil(() => friends.SujestingFriends.Exists(x => x.Name == "Gardener"), 20);
            }
        }

        // J3: the invitations tab's card of a player who invited the player accepts the invitation:
        // the player is a friend on the server's answer and shows in the friends tab.
        [Fact]
        public void AnInvitationIsAcceptedFromTheInvitationsTab()
        {
            var friends = _game.Toolbox.FriendsManager;
            _game.RunUntil(() => friends.Invitations.Exists(x => x.Name == "Beekeeper"), 20);
            var inviter = friends.Invitations.Single(x => x.Name == "Beekeeper");
            _game.Host(Start.Program.Click("UI Root/MainPanel(Clone)/FriendsDialogButton"));
            _game.Host(Start.Program.Click(FriendsDialog + "/TabInvitations/Button"));
            var grid = HostLoop.FindByPath(FriendsDialog + "/TwoLinesGrid");
            try
            {
                var card = grid.GetComponentsInChildren<FriendsDialogFriendCardView>().Single(x => x.GetComponentInChildren<FriendAvatarView>().transform.Find("Name").GetComponent<UILabel>().text == "Beekeeper");
                // The cards share their names, so the click goes to the object itself, as the host's click does.
                card.TreeButtonView.Button.gameObject.SendMessage("OnClick");
                _game.RunUntil(() => inviter.Friendship == FriendableItem.FriendshipStatusType.Friend, 20);
                Assert.Contains(inviter, friends.Friends);
                Assert.DoesNotContain(inviter, friends.Invitations);
                _game.Host(Start.Program.Click(FriendsDialog + "/TabFriendsList/Button"));
                Assert.Contains(grid.GetComponentsInChildren<FriendsDialogFriendCardView>(), x => x.GetComponentInChildren<FriendAvatarView>().transform.Find("Name").GetComponent<UILabel>().text == "Beekeeper");
            }
            finally
            {
                CloseFriendsDialog();
                friends.GetAllFriends();
                friends.GetAllInvtitations();
                _game.RunUntil(() => friends.Invitations.Exists(x => x.Name == "Beekeeper") && !friends.Friends.Exists(x => x.Name == "Beekeeper"), 20);
            }
        }

        // J2: an empty nickname is not searched for.
        [Fact]
        public void AnEmptyNicknameIsNotSearched()
        {
            var friends = _game.Toolbox.FriendsManager;
            var last = friends.LastSearchedNickname;
            var answered = false;
            System.Action<List<FriendableItem>, bool> listener = (users, _) => answered = true;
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

        // J3: a suggested player's invite button sends the invitation; its answer marks it sent by the
        // player: the card offers to invite no more, and the invitations list holds the player. J2: the
        // card, updated by the answer, holds one community icon.
        [Fact]
        public void AnInvitationMarksTheRequestAsSent()
        {
            var friends = _game.Toolbox.FriendsManager;
            _game.RunUntil(() => friends.SujestingFriends.Count > 0, 20);
            var player = friends.SujestingFriends.Last();
            _game.Host(Start.Program.Click("UI Root/MainPanel(Clone)/FriendsDialogButton"));
            _game.Host(Start.Program.Click(FriendsDialog + "/TabSujestingFriends/Button"));
            try
            {
                var card = HostLoop.FindByPath(FriendsDialog + "/OneLineGrid").GetComponentsInChildren<FriendsDialogFriendCardView>().Last();
                // The cards share their names, so the click goes to the object itself, as the host's click does.
                card.TreeButtonView.Button.gameObject.SendMessage("OnClick");
                _game.RunUntil(() => player.Friendship == FriendableItem.FriendshipStatusType.InvitedByActiveUser, 20);
                Assert.False(card.TreeButtonView.gameObject.activeSelf);
                Assert.Single(card.GetComponentsInChildren<CommunityIconView>());
                Assert.Contains(player, friends.Invitations);
            }
            finally
            {
                CloseFriendsDialog();
            }
        }

        // J3: an invitation the player sent, rejected as the visiting panel's friend button does for a
        // player the player invited (no card offers it): on the server's answer the player is a
        // stranger again and leaves the invitations.
        [Fact]
        public void RejectingASentInvitationMakesThePlayerAStrangerAgain()
        {
            var friends = _game.Toolbox.FriendsManager;
            _game.RunUntil(() => friends.SujestingFriends.Count > 0, 20);
            var player = friends.SujestingFriends.First();
            if (player.Friendship != FriendableItem.FriendshipStatusType.InvitedByActiveUser)
            {
                friends.SendInvitation(player.Id);
                _game.RunUntil(() => player.Friendship == FriendableItem.FriendshipStatusType.InvitedByActiveUser, 20);
            }

            friends.RejectInvitation(player.Id);
            _game.RunUntil(() => player.Friendship == FriendableItem.FriendshipStatusType.Unknown, 20);
            Assert.DoesNotContain(player, friends.Invitations);
        }

        // J3: a friend's remove button asks to confirm; the confirm removes the friend on the server's
        // answer, and the friend's card leaves the friends tab.
        [Fact]
        public void ConfirmingAFriendsRemovalTakesTheFriendOut()
        {
            var friends = _game.Toolbox.FriendsManager;
            _game.RunUntil(() => friends.SujestingFriends.Count > 0, 20);
            // A friend of the player's, as the friends list's answer brings one.
            friends.GetAllFriendsServerAnswer(new List<FriendableItem_Proto>
            {
                new FriendableItem_Proto { Id = new UserId_Proto { Type = UserIdType.USER_INTERNAL_ID, Value = "4" }, Level = 2, Name = "Orchard", FriendshipStatus = new FriendFriendshipStatus_Proto { Type = FriendFriendshipStatusType.FRIEND_FRIEND } }
            });
            var friend = friends.Friends.Single();
            _game.Host(Start.Program.Click("UI Root/MainPanel(Clone)/FriendsDialogButton"));
            var grid = HostLoop.FindByPath(FriendsDialog + "/TwoLinesGrid");
            try
            {
                // The friends tab's one card; the cards of other tabs share its name.
                grid.GetComponentsInChildren<FriendsDialogFriendCardView>().Single().RemoveButton.gameObject.SendMessage("OnClick");
                Assert.True(Shown(FriendsDialog + "/SubpanelConfirmObject"));
                _game.Host(Start.Program.Click(FriendsDialog + "/SubpanelConfirmYesButton"));
                _game.RunUntil(() => friend.Friendship == FriendableItem.FriendshipStatusType.Unknown && grid.GetComponentsInChildren<FriendsDialogFriendCardView>().Length == 0, 20);
                Assert.Empty(friends.Friends);
                Assert.False(Shown(FriendsDialog + "/SubpanelObject"));
            }
            finally
            {
                CloseFriendsDialog();
                friends.GetAllFriends();
            }
        }

        void CloseFriendsDialog()
        {
            _game.Host(Start.Program.Click(FriendsDialog + "/TitleView/CloseButton"));
            _game.RunUntil(() => !Shown(FriendsDialog), 10);
        }

        static List<string> ShownCardNames(FriendsDialogView view)
        {
            return view.OneLineGrid.GetComponentsInChildren<FriendsDialogFriendCardView>()
                .Select(x => x.GetComponentInChildren<FriendAvatarView>().transform.Find("Name").GetComponent<UILabel>().text).ToList();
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

        // J5: the communities list of the player's language, a search by title and a community's
        // page, as the air temple's search tab asks them; the server's answers come through the item.
        [Fact]
        public void TheCommunitiesAreListedAndSearchedByTitle()
        {
            var temple = _game.Toolbox.DynamicData.AirTempleItem;
            Assert.Subset(new HashSet<string>(Communities(temple.CommunityList).Select(x => x.Title)), new HashSet<string> { "Green Valley", "Hill Garden" });
            var found = Communities(() => temple.CommunitySearch("hill"));
            Assert.Equal(new[] { "Hill Garden" }, found.Select(x => x.Title));

            CommunityItem info = null;
            System.Action<CommunityItem> listener = x => info = x;
            temple.OnCommunityInfoConfirmed += listener;
            try
            {
                temple.CommunityInfo(found[0].Id);
                _game.RunUntil(() => info != null, 20);
            }
            finally
            {
                temple.OnCommunityInfoConfirmed -= listener;
            }
            Assert.Equal("Hill Garden", info.Title);
        }

        // J6: a community made with the create form's fields costs its toll and is headed by the
        // player; the head's edit changes its title.
        [Fact]
        public void CreatingACommunitySpendsTheTollAndItsHeadEditsIt()
        {
            var toolbox = _game.Toolbox;
            var temple = toolbox.DynamicData.AirTempleItem;
            var player = toolbox.PlayerObserverData.PlayerData;
            LeaveCommunity();
            var toll = toolbox.AdminData.GameConstant.CommunityCreateToll[0];
            var paid = toolbox.PlayerObserverData.ResourceItems.Find(toolbox.AdminData.ResourceTypes.CoinsType);
            paid.Count += toll.Count;
            var before = paid.Count;
            var community = new CommunityItem(new CommunityItem_Proto { ClosureDegree = ClosureDegree.OPEN, Language = 10, MaxPlayersCount = toolbox.AdminData.GameConstant.CommunityMaxSize, MinLevelToJoin = 1, Title = "Meadow", Description = "Our farms" });
            temple.TryToCreateCommunity(community);
            _game.RunUntil(() => player.CurrentCommunity != null && !temple.IsBlocked, 20);
            Assert.Equal(before - toll.Count, paid.Count);
            Assert.Equal(CommunityRole.HEADMASTER, player.CommunityRole);
            Assert.Equal("Meadow", player.CurrentCommunity.Title);

            var edited = new CommunityItem(player.CurrentCommunity.ToProtoExceptMembers()) { Title = "Meadow Farms" };
            temple.CommunityEdit(edited);
            _game.RunUntil(() => !temple.IsBlocked, 20);
            Assert.Equal("Meadow Farms", player.CurrentCommunity.Title);
            LeaveCommunity();
        }

        // J7: an open community is joined at once, and the friends dialog's community tab lists its
        // members (J1); a switch to a closed one leaves it and sends that one a request to join, which
        // the player then waits on outside any community.
        [Fact]
        public void JoiningAnOpenCommunityAndSwitchingToAClosedOne()
        {
            var temple = _game.Toolbox.DynamicData.AirTempleItem;
            var player = _game.Toolbox.PlayerObserverData.PlayerData;
            LeaveCommunity();
            var all = Communities(temple.CommunityList);
            temple.CommunityJoin(all.First(x => x.Title == "Green Valley"));
            _game.RunUntil(() => player.CurrentCommunity != null && !temple.IsBlocked, 20);
            Assert.Equal("Green Valley", player.CurrentCommunity.Title);
            Assert.Contains(player.CurrentCommunity.Members, m => m.Id.Value == player.Id);
            _game.RunUntil(() => _game.Toolbox.FriendsManager.CommunityMembers.Count > 0, 20);
            _game.Host(Start.Program.Click("UI Root/MainPanel(Clone)/FriendsDialogButton"));
            _game.Host(Start.Program.Click(FriendsDialog + "/TabCommunity/Button"));
            Assert.Contains(HostLoop.FindByPath(FriendsDialog + "/TwoLinesGrid").GetComponentsInChildren<FriendAvatarView>(), x => x.transform.Find("Name").GetComponent<UILabel>().text == "Neighbour");
            CloseFriendsDialog();

            temple.CommunityLeaveAndJoinNew(all.First(x => x.Title == "Hill Garden"));
            _game.RunUntil(() => player.CurrentCommunity == null && !temple.IsBlocked, 20);
            var request = player.CommunityMessages.Last();
            Assert.Equal(CommunityMessageType.WE_JOIN_REQUEST, request.MessageType);
            Assert.Equal("Hill Garden", request.Community.Title);
        }

        // J1, J7: an open community joined while the friends dialog is open: the members that the
        // server's answer brings show on the dialog's community tab.
        [Fact]
        public void ACommunityJoinedWhileTheFriendsDialogIsOpenShowsItsMembersOnItsTab()
        {
            var temple = _game.Toolbox.DynamicData.AirTempleItem;
            var player = _game.Toolbox.PlayerObserverData.PlayerData;
            var friends = _game.Toolbox.FriendsManager;
            LeaveCommunity();
            var all = Communities(temple.CommunityList);
            var before = friends.CommunityMembers.ToList();
            _game.Host(Start.Program.Click("UI Root/MainPanel(Clone)/FriendsDialogButton"));
            try
            {
                temple.CommunityJoin(all.First(x => x.Title == "Green Valley"));
                _game.RunUntil(() => player.CurrentCommunity != null && !temple.IsBlocked && friends.CommunityMembers.Any(m => !before.Any(b => ReferenceEquals(b, m))), 20);
                _game.Host(Start.Program.Click(FriendsDialog + "/TabCommunity/Button"));
                Assert.Contains(HostLoop.FindByPath(FriendsDialog + "/TwoLinesGrid").GetComponentsInChildren<FriendAvatarView>(), x => x.transform.Find("Name").GetComponent<UILabel>().text == "Neighbour");
            }
            finally
            {
                CloseFriendsDialog();
                LeaveCommunity();
            }
        }

        // J7: the air temple's dialog shows the player's community; a switch to another community from
        // an invitation of the inbox (the change confirmed) shows the community switched to, with its
        // leave button.
        [Fact]
        public void ASwitchFromAnInboxInvitationShowsTheNewCommunity()
        {
            var toolbox = _game.Toolbox;
            var temple = toolbox.DynamicData.AirTempleItem;
            var player = toolbox.PlayerObserverData.PlayerData;
            CreateCommunity("Pond Row");
            // An invitation to another community, as the inbox's answer brings one.
            var invitation = new CommunityMessageItem(new CommunityMessageItem_Proto { Id = 9701, MessageType = CommunityMessageType.WE_HAVE_BEEN_INVITED }) { Community = Communities(temple.CommunityList).First(x => x.Title == "Green Valley") };
            player.CommunityMessages.Add(invitation);
            var dialog = OpenTempleDialog();
            var parent = HostLoop.FindByPath("UI Root/DialogsParent");
            try
            {
                var view = parent.GetComponentInChildren<AirTempleDialogView>().transform;
                // The page first asks for the community it shows: the player's.
                _game.RunUntil(() => !temple.IsBlocked, 20);
                Assert.Equal("Pond Row", view.Find("_communityDetailView/_title").GetComponent<UILabel>().text);
                _game.Host(Start.Program.Click(HostLoop.PathOf(view.Find("_communityInboxTab").gameObject)));
                parent.GetComponentsInChildren<CommunityMessageRequestStateView>().First(x => x.MessageItem == invitation).transform.Find("_accept").gameObject.SendMessage("OnClick");
                _game.Host(Start.Program.Click(HostLoop.PathOf(view.Find("_communityInboxView/_changeCommunityOnApplyingIvitationWindow/_yesButton").gameObject)));
                _game.RunUntil(() => player.CurrentCommunity != null && player.CurrentCommunity.Title == "Green Valley" && !temple.IsBlocked, 20);
                // The page's own refresh is answered too.
                _game.Wait(1);
                Assert.Equal("Green Valley", view.Find("_communityDetailView/_title").GetComponent<UILabel>().text);
                Assert.True(view.Find("_communityDetailView/_leaveButton").gameObject.activeSelf);
            }
            finally
            {
                player.CommunityMessages.Remove(invitation);
                dialog.Close();
                _game.Wait(1);
                LeaveCommunity();
            }
        }

        // J8: the inbox lists a community's invitation; accepting it makes the player a member of
        // that community and takes the invitation out of the inbox.
        [Fact]
        public void AcceptingTheInboxInvitationJoinsItsCommunity()
        {
            var temple = _game.Toolbox.DynamicData.AirTempleItem;
            var player = _game.Toolbox.PlayerObserverData.PlayerData;
            LeaveCommunity();
            temple.CommunityListMessages();
            _game.RunUntil(() => !temple.IsBlocked, 20);
            var invitation = player.CommunityMessages.Single(x => x.MessageType == CommunityMessageType.WE_HAVE_BEEN_INVITED);
            temple.CommunityAcceptInvitationToJoinTheirCommunity(invitation);
            _game.RunUntil(() => player.CurrentCommunity != null && !temple.IsBlocked, 20);
            Assert.Equal("Green Valley", player.CurrentCommunity.Title);
            Assert.Contains(player.CurrentCommunity.Members, m => m.Id.Value == player.Id);
            Assert.DoesNotContain(player.CommunityMessages, x => x.Id == invitation.Id);
            LeaveCommunity();
        }

        // J8: the player who created a community is offered, on a visited farm, to invite its owner;
        // the invitation goes to the server, whose answer frees the temple again.
        [Fact]
        public void ACommunitysCreatorInvitesTheVisitedPlayer()
        {
            var toolbox = _game.Toolbox;
            CreateCommunity("Orchard Row");

            toolbox.VisitFriend(new FriendableItem(new FriendableItem_Proto { Id = new UserId_Proto { Type = UserIdType.USER_INTERNAL_ID, Value = "2" }, Level = 3, Name = "Neighbour" }), Toolbox.ActionType.None);
            _game.RunUntil(() => toolbox.ContentIsLoaded && toolbox.OverlayMainPanel != null && toolbox.OverlayMainPanel.VisitingFriendPanel != null, 60);
            const string panel = "UI Root/MainPanel(Clone)/ResizableMainPanel/MainPanelVisitingFriend(Clone)";
            var blocks = new List<bool>();
            System.Action<bool> onBlock = blocks.Add;
            var temple = toolbox.DynamicData.AirTempleItem;
            temple.Block += onBlock;
            try
            {
                _game.RunUntil(() => Shown(panel + "/_inviteToCommunityButtonParent"), 20);
                var button = HostLoop.FindByPath(panel + "/_inviteToCommunityButtonParent").GetComponentInChildren<UIButton>();
                _game.Host(Start.Program.Click(HostLoop.PathOf(button.gameObject)));
                _game.RunUntil(() => blocks.SequenceEqual(new[] { true, false }), 20);
            }
            finally
            {
                temple.Block -= onBlock;
                _game.Host(Start.Program.Click(panel + "/GoHomeButton"));
                _game.RunUntil(() => toolbox.ContentIsLoaded && !toolbox.isFriendModeActive && toolbox.OverlayMainPanel != null && toolbox.OverlayMainPanel.ShopPanel != null, 60);
                _game.Wait(1);
                LeaveCommunity();
            }
        }

        // J8: in the members list of the player's community, a regular member shows the regular rank.
        [Fact]
        public void ARegularMemberShowsTheRegularRank()
        {
            var toolbox = _game.Toolbox;
            var temple = toolbox.DynamicData.AirTempleItem;
            var player = toolbox.PlayerObserverData.PlayerData;
            LeaveCommunity();
            temple.CommunityJoin(Communities(temple.CommunityList).First(x => x.Title == "Green Valley"));
            _game.RunUntil(() => player.CurrentCommunity != null && !temple.IsBlocked, 20);
            var dialog = OpenTempleDialog();
            try
            {
                CommunityMemberView row = null;
                _game.RunUntil(() => (row = HostLoop.FindByPath("UI Root/DialogsParent").GetComponentsInChildren<CommunityMemberView>()
                    .FirstOrDefault(x => x.MemberItem != null && x.MemberItem.Id.Value == player.Id)) != null, 10);
                Assert.Equal(CommunityRole.REGULAR, row.MemberItem.CommunityRole);
                Assert.Equal("Air_Temple_Community_Member_Rank_Regular_Label", row.transform.Find("_rank/_rank").GetComponent<UILocalize>().key);
            }
            finally
            {
                // The page's own refresh is answered first.
                _game.RunUntil(() => !temple.IsBlocked, 10);
                dialog.Close();
                _game.Wait(1);
                LeaveCommunity();
            }
        }

        // J8: the head of a community accepts an applicant from the inbox; the community's page then
        // lists the applicant as a regular member.
        [Fact]
        public void TheHeadAcceptsAnApplicantWhoJoinsAsARegularMember()
        {
            var toolbox = _game.Toolbox;
            var temple = toolbox.DynamicData.AirTempleItem;
            var player = toolbox.PlayerObserverData.PlayerData;
            CreateCommunity("Bee Meadow");
            var dialog = OpenTempleDialog();
            var parent = HostLoop.FindByPath("UI Root/DialogsParent");
            try
            {
                var tabs = parent.GetComponentInChildren<AirTempleDialogView>().transform;
                _game.Host(Start.Program.Click(HostLoop.PathOf(tabs.Find("_communityInboxTab").gameObject)));
                CommunityMessageRequestStateView request = null;
                _game.RunUntil(() => (request = parent.GetComponentsInChildren<CommunityMessageRequestStateView>()
                    .FirstOrDefault(x => x.MessageItem != null && x.MessageItem.MessageType == CommunityMessageType.PLAYER_JOIN_REQUEST)) != null, 10);
                var applicant = request.MessageItem.Player.Name;
                request.transform.Find("_accept").gameObject.SendMessage("OnClick");
                _game.RunUntil(() => !temple.IsBlocked && !player.CommunityMessages.Exists(x => x.MessageType == CommunityMessageType.PLAYER_JOIN_REQUEST), 10);

                _game.Host(Start.Program.Click(HostLoop.PathOf(tabs.Find("_communityCreateEditViewMineTab").gameObject)));
                CommunityMemberView row = null;
                _game.RunUntil(() => (row = parent.GetComponentsInChildren<CommunityMemberView>()
                    .FirstOrDefault(x => x.MemberItem != null && x.MemberItem.Name == applicant)) != null && !temple.IsBlocked, 10);
                Assert.Equal(CommunityRole.REGULAR, row.MemberItem.CommunityRole);
                Assert.Equal("Air_Temple_Community_Member_Rank_Regular_Label", row.transform.Find("_rank/_rank").GetComponent<UILocalize>().key);
            }
            finally
            {
                dialog.Close();
                _game.Wait(1);
                LeaveCommunity();
            }
        }

        List<CommunityItem> Communities(System.Action ask)
        {
            var temple = _game.Toolbox.DynamicData.AirTempleItem;
            List<CommunityItem> found = null;
            System.Action<List<CommunityItem>, bool> listener = (list, _) => found = list;
            temple.OnCommunitySearchConfirmed += listener;
            try
            {
                ask();
                _game.RunUntil(() => found != null, 20);
            }
            finally
            {
                temple.OnCommunitySearchConfirmed -= listener;
            }
            return found;
        }

        // The player's own community created, after leaving any other (its toll given first).
        void CreateCommunity(string title)
        {
            var toolbox = _game.Toolbox;
            var temple = toolbox.DynamicData.AirTempleItem;
            LeaveCommunity();
            var toll = toolbox.AdminData.GameConstant.CommunityCreateToll[0];
            toolbox.PlayerObserverData.ResourceItems.Find(toolbox.AdminData.ResourceTypes.CoinsType).Count += toll.Count;
            temple.TryToCreateCommunity(new CommunityItem(new CommunityItem_Proto { ClosureDegree = ClosureDegree.OPEN, Language = 10, MaxPlayersCount = toolbox.AdminData.GameConstant.CommunityMaxSize, MinLevelToJoin = 1, Title = title, Description = "Our farms" }));
            _game.RunUntil(() => toolbox.PlayerObserverData.PlayerData.CurrentCommunity != null && !temple.IsBlocked, 20);
        }

        // The air temple's dialog, opened as the temple's NVT opens it (the temple restored first).
        AirTempleDialogController OpenTempleDialog()
        {
            var temple = _game.Toolbox.DynamicData.AirTempleItem;
            if (!temple.IsRestored)
            {
                temple.Restore();
                _game.RunUntil(() => temple.IsRestored, 20);
            }
            temple.OpenMainDialog();
            return (AirTempleDialogController)_game.Toolbox.UserInterfacesManager.FindAlreadyOpenDialog(typeof(AirTempleDialogController));
        }

        void LeaveCommunity()
        {
            var temple = _game.Toolbox.DynamicData.AirTempleItem;
            if (_game.Toolbox.PlayerObserverData.PlayerData.CurrentCommunity != null)
            {
                temple.CommunityLeave();
                _game.RunUntil(() => _game.Toolbox.PlayerObserverData.PlayerData.CurrentCommunity == null && !temple.IsBlocked, 20);
            }
        }

        // J9: at the chat's level, reached through the game's level-ups, the chat starts with the
        // server's token; the main panel's chat button opens it on its messages tab.
        [Fact]
        public void AtTheChatsLevelTheChatButtonOpensTheChat()
        {
            OpenChat(true);
            try
            {
                Assert.True(Shown(ChatPath + "/messageView"));
                Assert.False(HostLoop.FindByPath(ChatPath + "/mainTabBar/Messages").GetComponent<Button>().interactable);
            }
            finally
            {
                CloseChat();
            }
        }

        // J10: the groups tab's create form makes a room of the typed name, owned by the player;
        // the new room's members view lists the player as its owner.
        [Fact]
        public void TheGroupFormCreatesARoomThePlayerOwns()
        {
            OpenChat(false);
            try
            {
                var room = CreateGroup("Farmers");
                Assert.Equal(FIZZSDKWrapper.GetUserId(), room.OwnerId);
                Assert.True(Shown(ChatPath + "/groupMembersView"));
                Assert.Equal("Role_Owner", HostLoop.FindByPath(ChatPath + "/groupMembersView/scrollrect/m_Content/GroupMemberCellView(Clone)/roleLabel").GetComponent<Text>().text);
            }
            finally
            {
                CloseChat();
            }
        }

        // J10: a user limit typed in the group's settings that is no number is refused as an
        // out-of-range one: the field shows the range message and the room's limit again.
        [Fact]
        public void AUserLimitThatIsNoNumberShowsTheRangeMessage()
        {
            var chat = OpenChat(false);
            try
            {
                var room = OpenGroupChat(chat, "Limit");
                _game.Host(Start.Program.Click(ChatPath + "/groupChatView/settingsButton"));
                _game.Wait(0.5f);
                const string limit = ChatPath + "/groupSettingsView/limitSettingsInput";
                _game.Host(Start.Program.Type(limit + "/inputField", "ten"));
                _game.Wait(0.3f);
                Assert.True(Shown(limit + "/messageText"));
                Assert.Equal("General_LimitRangeMsg", HostLoop.FindByPath(limit + "/messageText").GetComponent<Text>().text);
                Assert.Equal(room.UserLimit.ToString(), HostLoop.FindByPath(limit + "/inputField").GetComponent<InputField>().text);
            }
            finally
            {
                CloseChat();
            }
        }

        // J11: a room picked in the groups list opens its chat; a typed message is sent and shown.
        [Fact]
        public void AMessageSentInAGroupChatIsShown()
        {
            var chat = OpenChat(false);
            try
            {
                OpenGroupChat(chat, "Talk");
                HostLoop.FindByPath(ChatPath + "/groupChatView/chatView/inputField").GetComponent<InputField>().text = "Hello farmers";
                _game.Host(Start.Program.Click(ChatPath + "/groupChatView/chatView/sendButton"));
                _game.Wait(0.5f);
                var rows = HostLoop.FindByPath(ChatPath + "/groupChatView/chatView/scrollRect/m_Content").GetComponentsInChildren<Text>();
                Assert.Equal(new[] { FIZZSDKWrapper.GetUserNick() + ": Hello farmers" }, rows.Select(x => x.text));
            }
            finally
            {
                CloseChat();
            }
        }

        // J12: the friends tab's add button searches the chat's users by nick; the found user's
        // button sends a friend request, and the button then offers to cancel it.
        [Fact]
        public void AChatUserFoundByNickGetsAFriendRequest()
        {
            OpenChat(false);
            try
            {
                _game.Host(Start.Program.Click(ChatPath + "/mainTabBar/Friends"));
                _game.Wait(0.3f);
                _game.Host(Start.Program.Click(ChatPath + "/friendsView/addFriendButton"));
                _game.Wait(0.3f);
                var input = HostLoop.FindByPath(ChatPath + "/searchView/inputField").GetComponent<InputField>();
                input.text = "neigh";
                input.onEndEdit.Invoke(input.text);
                _game.Wait(0.5f);
                const string cell = ChatPath + "/searchView/scrollrect/m_Content/FriendSearchCell(Clone)";
                Assert.Equal("Neighbour", HostLoop.FindByPath(cell + "/titleLabel").GetComponent<Text>().text);
                var label = HostLoop.FindByPath(cell + "/rightButtonLabel").GetComponent<Text>();
                if (label.text == "SearchFriend_Cancel")
                {
                    // Sent by an earlier run of this test in the same game: cancelled first.
                    _game.Host(Start.Program.Click(cell + "/rightButton"));
                    _game.RunUntil(() => label.text == "SearchFriend_AddFriend", 5);
                }
                _game.Host(Start.Program.Click(cell + "/rightButton"));
                _game.RunUntil(() => label.text == "SearchFriend_Cancel", 5);
                Assert.Contains(FIZZSDKWrapper.GetRelationshipList(ELVONORelationshipListType.RelationshipListTypeSentFriendRequests).Users, id => FIZZSDKWrapper.GetProfile(id).Nick == "Neighbour");
            }
            finally
            {
                CloseChat();
            }
        }

        // J13: the settings tab's mood field changes the chat profile's mood.
        [Fact]
        public void TheSettingsMoodFieldChangesTheChatMood()
        {
            OpenChat(false);
            try
            {
                var mood = "Harvest " + (FIZZSDKWrapper.GetUserMood() == "Harvest time" ? "day" : "time");
                Submit(ChatPath + "/userSettingsView/userMoodSettings/inputField", mood);
                Assert.Equal(mood, FIZZSDKWrapper.GetUserMood());
            }
            finally
            {
                CloseChat();
            }
        }

        // J13: a nick typed in the chat gives way to the player's game nickname: the game keeps the
        // chat nick in step with its own.
        [Fact]
        public void TheChatNickStaysThePlayersNickname()
        {
            OpenChat(false);
            try
            {
                var nick = Submit(ChatPath + "/userSettingsView/userNickSettings/inputField", "Farmer Joe");
                Assert.Equal(FIZZSDKWrapper.GetUserNick(), nick.text);
                Assert.NotEqual("Farmer Joe", nick.text);
            }
            finally
            {
                CloseChat();
            }
        }

        const string ChatPath = "FIZZUISDK";

        readonly List<GameObject> _levelUpDialogs = new List<GameObject>();

        // The settings tab, a field's text typed and its edit ended.
        InputField Submit(string field, string text)
        {
            _game.Host(Start.Program.Click(ChatPath + "/mainTabBar/Settings"));
            _game.Wait(0.3f);
            var input = HostLoop.FindByPath(field).GetComponent<InputField>();
            input.text = text;
            input.onEndEdit.Invoke(text);
            _game.Wait(0.5f);
            return input;
        }

        // The groups tab's create form filled with the name and sent; the SDK's room of that name.
        ELVONORoom CreateGroup(string name)
        {
            name += " " + FIZZSDKWrapper.GetRooms().Count;
            _game.Host(Start.Program.Click(ChatPath + "/mainTabBar/Groups"));
            _game.Wait(0.3f);
            _game.Host(Start.Program.Click(ChatPath + "/groupsView/createButton"));
            _game.Wait(0.3f);
            var input = HostLoop.FindByPath(ChatPath + "/groupCreateView/nameSettingsInput/inputField").GetComponent<InputField>();
            input.text = name;
            input.onEndEdit.Invoke(name);
            _game.Host(Start.Program.Click(ChatPath + "/groupCreateView/createButton"));
            _game.Wait(0.5f);
            return FIZZSDKWrapper.GetRooms().Single(r => r.Name == name);
        }

        // A group created by the form, then opened from the groups list: its room.
        ELVONORoom OpenGroupChat(FIZZUISDK chat, string name)
        {
            var room = CreateGroup(name);
            _game.Host(Start.Program.Click(ChatPath + "/mainTabBar/Messages"));
            _game.Host(Start.Program.Click(ChatPath + "/mainTabBar/Groups"));
            _game.Wait(0.3f);
            var title = chat.GetComponentsInChildren<Text>().First(t => t.text == room.Name && t.transform.parent.name == "GroupCellView(Clone)");
            _game.Host(Start.Program.Click(HostLoop.PathOf(title.transform.parent.gameObject)));
            _game.Wait(0.5f);
            return room;
        }

        // Raises the level through the game's level-ups until the chat starts, then opens it by the
        // main panel's chat button or the method the button calls.
        FIZZUISDK OpenChat(bool byButton)
        {
            var toolbox = _game.Toolbox;
            var player = toolbox.PlayerObserverData.PlayerData;
            var experience = toolbox.AdminData.ResourceTypes.ExpirienceType;
            while (player.Level < ChatManager.AvailabilityLevel && (byButton || !toolbox.ChatManager.IsAvailable))
            {
                var level = player.Level;
                var missing = player.GetExpirienceForLevel(0) - toolbox.PlayerObserverData.ResourceItems.Find(experience).Count;
                toolbox.RequirementsManager.DropAndCollect(new Requirement(experience, missing), Vector3.zero, false);
                LevelUpDialogPanel panel = null;
                _game.RunUntil(() => player.Level == level + 1 && (panel = HostLoop.FindByPath("UI Root/DialogsParent").GetComponentsInChildren<LevelUpDialogPanel>().FirstOrDefault(x => x.ConfirmButton.gameObject.activeInHierarchy)) != null, 10);
                // A click on this dialog's button: closed level-up dialogs are kept under the same name.
                panel.ConfirmButton.gameObject.SendMessage("OnClick");
                _game.RunUntil(() => !panel.gameObject.activeInHierarchy, 10);
                var dialog = panel.transform;
                while (dialog.parent.name != "DialogsParent") dialog = dialog.parent;
                _levelUpDialogs.Add(dialog.gameObject);
            }
            _game.RunUntil(() => toolbox.ChatManager.IsAvailable, 20);
            if (byButton)
            {
                _game.Host(Start.Program.Click("UI Root/MainPanel(Clone)/ChatButton"));
            }
            else
            {
                toolbox.ChatManager.Show();
            }
            _game.Wait(0.3f);
            return FIZZUISDK.Instance;
        }

        // Closes the chat; where the level was raised for it, the farm's reload (a visit and the way
        // home) brings the player's data, and so the level, back from the server.
        void CloseChat()
        {
            var toolbox = _game.Toolbox;
            _game.Host(Start.Program.Click(ChatPath + "/closeButton"));
            _game.Wait(0.3f);
            Assert.False(Shown(ChatPath + "/mainTabBar"));
            if (toolbox.PlayerObserverData.PlayerData.Level < ChatManager.AvailabilityLevel)
            {
                return;
            }
            toolbox.VisitFriend(new FriendableItem(new FriendableItem_Proto { Id = new UserId_Proto { Type = UserIdType.USER_INTERNAL_ID, Value = "2" }, Level = 3, Name = "Neighbour" }), Toolbox.ActionType.None);
            _game.RunUntil(() => toolbox.ContentIsLoaded && toolbox.isFriendModeActive && toolbox.OverlayMainPanel != null && toolbox.OverlayMainPanel.VisitingFriendPanel != null, 60);
            _game.Host(Start.Program.Click("UI Root/MainPanel(Clone)/ResizableMainPanel/MainPanelVisitingFriend(Clone)/GoHomeButton"));
            _game.RunUntil(() => toolbox.ContentIsLoaded && !toolbox.isFriendModeActive && toolbox.OverlayMainPanel != null && toolbox.OverlayMainPanel.ShopPanel != null, 60);
            _game.Wait(1);
            Assert.True(toolbox.PlayerObserverData.PlayerData.Level < ChatManager.AvailabilityLevel);
            // The closed level-up dialogs are kept under one name: those of these level-ups go.
            _levelUpDialogs.ForEach(Object.Destroy);
        }

        static bool Shown(string path)
        {
            var go = HostLoop.FindByPath(path);
            return go != null && go.activeInHierarchy;
        }
    }
}
