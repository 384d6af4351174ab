/*
 * Keeps the client's cached friend lists (friends, invitations, suggestions, recent helpers and
 * community members) in step with the server. Public request methods only send a
 * FriendMessage_Proto through RPCDispatcher. Local state changes only when the matching
 * *ServerAnswer or trigger method is called with the server's data. Those methods rewrite the
 * friendship status on every cached copy of the user that FindFriendItems finds, then
 * UpdateAllLists adds, refreshes or removes that item in each list. Each list change raises that
 * list's add/remove event, and invitation changes also raise the notification-flag event.
 * InitialiseFriendsData requests all five lists once, and LinkEvents/UnlinkEvents attach the
 * community reload to AirTempleItem.
 */
using System;
using Message;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Entities
{
    /// <summary>
    /// Other code reaches the shared instance through Toolbox.Instance.FriendsManager, as
    /// AcceptInvitation and FindSocialFriendForSelectedUserId do themselves.
    /// </summary>
    public class FriendsManager
    {
        /// <summary>
        /// Set only when a search request is actually sent. SearchByNickname ignores a nickname
        /// equal to this value, so repeating the same search needs another nickname first, or this
        /// public field changed.
        /// </summary>
        public string LastSearchedNickname;
        /// <summary>
        /// Replaced as a whole by each search answer and not kept by UpdateAllLists, but
        /// FindFriendItems includes it so that status answers also update the search results on
        /// screen.
        /// </summary>
        private List<FriendableItem> _foundByNickname = new List<FriendableItem>();

        /// <summary>
        /// Each list event carries (added, removed). Within this class one side is always null:
        /// (item, null) for an addition and (null, item) for a removal.
        /// </summary>
        public event Action<FriendableItem, FriendableItem> OnUpdateFriendsList;
        public event Action<FriendableItem, FriendableItem> OnUpdateInvitationsList;
        public event Action<FriendableItem, FriendableItem> OnUpdateSujestingFriendsList;
        public event Action<FriendableItem, FriendableItem> OnUpdateRecentHelpersList;
        public event Action<FriendableItem, FriendableItem> OnUpdateCommunityMembersList;

        /// <summary>
        /// Raised by AcceptInvitation, with the invitation that could not be accepted, instead of
        /// sending the request.
        /// </summary>
        public event Action<FriendableItem> OnNotifyFriendsLimitReached;
        /// <summary>
        /// Carries NeedToShowNotifications() and is raised after every change to the invitations
        /// list.
        /// </summary>
        public event Action<bool> OnNotifyThatSomethingImportantHappend;

        /// <summary>
        /// Becomes true as soon as InitialiseFriendsData sends its requests, before any answer
        /// arrives. It marks "requested", not "received", and nothing here sets it back to false.
        /// </summary>
        public bool IsDataLoaded { get; private set; }

        /// <summary>
        /// These lists are mutable and exposed, but list events fire only when changes go through
        /// this class's methods.
        /// </summary>
        public List<FriendableItem> Friends { get; private set; }
        public List<FriendableItem> Invitations { get; private set; }
        public List<FriendableItem> SujestingFriends { get; private set; }
        /// <summary>
        /// Its items are passed wherever a FriendableItem is expected (UpdateAllLists, the list
        /// events), so they are matched and refreshed like the other lists.
        /// </summary>
        public List<ExtendedHelpFriendableItem> RecentHelpers { get; private set; }
        public List<FriendableItem> CommunityMembers { get; private set; }

        /// <summary>
        /// Starts with empty lists and sends nothing. Data arrives only after InitialiseFriendsData
        /// or the individual Get* calls and their server answers.
        /// </summary>
        public FriendsManager()
        {
            Invitations = new List<FriendableItem>();
            Friends = new List<FriendableItem>();
            SujestingFriends = new List<FriendableItem>();
            RecentHelpers = new List<ExtendedHelpFriendableItem>();
            CommunityMembers = new List<FriendableItem>();

            IsDataLoaded = false;
        }


        /// <summary>
        /// Subscribes only if DynamicData and AirTempleItem exist when called; if either is null
        /// nothing is attached and nothing retries later. Each call adds another subscription, so
        /// pair it with UnlinkEvents to avoid duplicate community reloads.
        /// </summary>
        public void LinkEvents()
        {
            if (Toolbox.Instance.DynamicData != null && Toolbox.Instance.DynamicData.AirTempleItem != null)
            {
                Toolbox.Instance.DynamicData.AirTempleItem.OnCommunityMebershipChanged += OnCommunityMembershipChanged;
            }
        }

        public void UnlinkEvents()
        {
            if (Toolbox.Instance.DynamicData != null && Toolbox.Instance.DynamicData.AirTempleItem != null)
            {
                Toolbox.Instance.DynamicData.AirTempleItem.OnCommunityMebershipChanged -= OnCommunityMembershipChanged;
            }
        }

        //send invitation
        public void SendInvitation(UserId_Proto friendId)
        {
            // Only sends the request. Cached items change when SendInvitationServerAnswer is
            // called.
            SendInvitationServerQuery(friendId);
        }
        public void SendInvitationServerAnswer(UserId_Proto friendId)
        {
            // One user can be held by several objects (visited friend, list entries, search
            // results), and all of them get the new status so every view agrees.
            List<FriendableItem> items = FindFriendItems(friendId);
            for (int i = 0; i < items.Count; i++)
            {
                FriendableItem item = items[i];
                item.FriendshipStatus.Type = FriendFriendshipStatusType.FRIEND_INVITED;
                // The local player's id goes into the status Id together with the invited type.
                item.FriendshipStatus.Id = Toolbox.Instance.PlayerObserverData.PlayerData.AsFriendableItem().Id;
                item.MakeUpdate();
            }

            // Lists are updated with only the first copy, because all copies already carry the new
            // status. For a user held only in SujestingFriends, that same object is then added to
            // Invitations if its Friendship reports an invitation. With no cached copy, nothing
            // changes.
            if (items.Count > 0)
            {
                UpdateAllLists(items.First());
            }
        }

        //accept invitation
        public void AcceptInvitation(FriendableItem item)
        {
            // Counts only friends with internal ids, so social-network friends do not use up the
            // in-game limit. Example: with a maximum of 50 and 50 internal friends, the limit
            // event fires and no request is sent.
            List<FriendableItem> friends = Toolbox.Instance.FriendsManager.Friends.FindAll(x => x.Id.Type == UserIdType.USER_INTERNAL_ID);
            if (friends.Count < Toolbox.Instance.AdminData.PlayerDataType.InnerGameMaxFriendsCount)
            {
                AcceptInvitationServerQuery(item.Id);
            }
            else
            {
                MakeNotifyFriendsLimitReached(item);
            }
        }
        public void AcceptInvitationServerAnswer(UserId_Proto friendId)
        {
            List<FriendableItem> items = FindFriendItems(friendId);
            for (int i = 0; i < items.Count; i++)
            {
                FriendableItem item = items[i];
                // Unlike InvitationHasBeenAccepted, only the type changes here; the status Id is
                // left as it was.
                item.FriendshipStatus.Type = FriendFriendshipStatusType.FRIEND_FRIEND;
                item.MakeUpdate();
            }

            if (items.Count > 0)
            {
                UpdateAllLists(items.First());
            }
        }

        //reject invitation
        public void RejectInvitation(UserId_Proto friendId)
        {
            RejectInvitationServerQuery(friendId);
        }
        public void RejectInvitationServerAnswer(UserId_Proto friendId)
        {
            List<FriendableItem> items = FindFriendItems(friendId);
            for (int i = 0; i < items.Count; i++)
            {
                FriendableItem item = items[i];
                // FRIEND_UNKNOWN makes UpdateAllLists drop the user from Invitations and Friends,
                // while suggestion and community entries are only refreshed.
                item.FriendshipStatus.Type = FriendFriendshipStatusType.FRIEND_UNKNOWN;
                item.MakeUpdate();
            }

            if (items.Count > 0)
            {
                UpdateAllLists(items.First());
            }
        }

        //remove from friends
        public void RemoveFriend(UserId_Proto friendId)
        {
            RemoveFriendServerQuery(friendId);
        }
        public void RemoveFriendServerAnswer(UserId_Proto friendId)
        {
            List<FriendableItem> items = FindFriendItems(friendId);
            for (int i = 0; i < items.Count; i++)
            {
                FriendableItem item = items[i];
                item.FriendshipStatus.Type = FriendFriendshipStatusType.FRIEND_UNKNOWN;
                item.MakeUpdate();
            }

            if (items.Count > 0)
            {
                UpdateAllLists(items.First());
            }
        }

        //get all friend list
        public void GetAllFriends()
        {
            GetAllFriendsServerQuery();
        }
        public void GetAllFriendsServerAnswer(List<FriendableItem_Proto> friends)
        {
            // Old entries are announced as removed and cleared first. Every proto then becomes a
            // new object that UpdateAllLists places by status, so an entry in this answer can land
            // in Invitations instead of Friends.
            ClearFriendsList();
            for (int i = 0; i < friends.Count; i++)
            {
                FriendableItem item = new FriendableItem(friends[i]);
                UpdateAllLists(item);
            }
        }

        /// <summary>
        /// There are four cases. A Friend not yet listed is added with an event, and a Friend
        /// already listed has its stored copy refreshed (that copy may be a different object from
        /// item). A non-friend that is listed is removed with an event, and a non-friend that is
        /// not listed is ignored. Matching uses IndexOf, so it relies on FriendableItem's equality.
        /// </summary>
        private void UpdateItemInFriendsList(FriendableItem item)
        {
            int findFriendableItemIndex = Friends.IndexOf(item);
            if (item.Friendship == FriendableItem.FriendshipStatusType.Friend)
            {
                if (findFriendableItemIndex < 0)
                {
                    Friends.Add(item);
                    MakeUpdateFriendsList(item, null);
                }
                else
                {
                    Friends[findFriendableItemIndex].MakeUpdate();
                }
            }
            else if (findFriendableItemIndex >= 0)
            {
                FriendableItem itemToRemove = Friends[findFriendableItemIndex];
                Friends.RemoveAt(findFriendableItemIndex);

                MakeUpdateFriendsList(null, itemToRemove);
            }
        }

        /// <summary>
        /// The removal events fire before Clear, one per entry, so handlers see each item leave
        /// while the list still holds it.
        /// </summary>
        private void ClearFriendsList()
        {
            for (int i = 0; i < Friends.Count; i++)
            {
                MakeUpdateFriendsList(null, Friends[i]);
            }
            Friends.Clear();
        }


        //get all invitations list
        public void GetAllInvtitations()
        {
            GetAllInvitationsServerQuery();
        }
        public void GetAllInvitationsServerAnswer(List<FriendableItem_Proto> invtiations)
        {
            ClearInvtiationsList();
            for (int i = 0; i < invtiations.Count; i++)
            {
                FriendableItem item = new FriendableItem(invtiations[i]);
                UpdateAllLists(item);
            }
        }

        /// <summary>
        /// Follows the same add/refresh/remove rules as the friends list, but both invitation
        /// directions count as members. Every add or remove also recomputes the notification flag
        /// through MakeUpdateInvitationsList.
        /// </summary>
        private void UpdateItemInInvitationsList(FriendableItem item)
        {
            int findFriendableItemIndex = Invitations.IndexOf(item);

            if (
                item.Friendship == FriendableItem.FriendshipStatusType.InvitedByActiveUser
                || item.Friendship == FriendableItem.FriendshipStatusType.InvitedByOtherUser
            )
            {
                if (findFriendableItemIndex < 0)
                {
                    Invitations.Add(item);
                    MakeUpdateInvitationsList(item, null);
                }
                else
                {
                    Invitations[findFriendableItemIndex].MakeUpdate();
                }
            }
            else if (findFriendableItemIndex >= 0)
            {
                FriendableItem itemToRemove = Invitations[findFriendableItemIndex];
                Invitations.RemoveAt(findFriendableItemIndex);

                MakeUpdateInvitationsList(null, itemToRemove);
            }

        }

        private void ClearInvtiationsList()
        {
            for (int i = 0; i < Invitations.Count; i++)
            {
                MakeUpdateInvitationsList(null, Invitations[i]);
            }
            Invitations.Clear();
        }


        //get community members
        public void GetCommunityMembers()
        {
            GetCommunityMembersServerQuery();
        }
        public void GetCommunityMembersServerAnswer(List<FriendableItem_Proto> communityMembers)
        {
            // Unlike the friends answer, members are added here directly, because
            // UpdateItemInCommunityMembersList only refreshes and never adds.
            ClearCommunityMembersList();

            for (int i = 0; i < communityMembers.Count; i++)
            {
                FriendableItem_Proto itemData = communityMembers[i];
                // The local player's own entry is skipped, so the player never appears among their
                // own community members.
                if (!itemData.Id.IsEqual(Toolbox.Instance.PlayerObserverData.PlayerData.UserId))
                {
                    FriendableItem item = new FriendableItem(communityMembers[i]);
                    CommunityMembers.Add(item);
                    MakeUpdateCommunityMembersList(item, null);
                    // The item is already in CommunityMembers, so this refreshes it there and may
                    // also add it to Friends or Invitations if its status fits.
                    UpdateAllLists(item);
                }
            }
        }

        /// <summary>
        /// Only refreshes an existing entry. Membership changes come from the server answer, the
        /// Clear method and the two Remove* methods.
        /// </summary>
        private void UpdateItemInCommunityMembersList(FriendableItem item)
        {
            int communityMemberIndex = CommunityMembers.IndexOf(item);
            if (communityMemberIndex >= 0)
            {
                CommunityMembers[communityMemberIndex].MakeUpdate();
            }
        }

        private void ClearCommunityMembersList()
        {
            for (int i = 0; i < CommunityMembers.Count; i++)
            {
                MakeUpdateCommunityMembersList(null, CommunityMembers[i]);
            }
            CommunityMembers.Clear();
        }

        //sujesting friends
        public void GetSujestingFriends()
        {
            GetSujestingFriendsServerQuery();
        }
        /// <summary>
        /// The list is rebuilt first, then the server's new start time is stored in player data and
        /// the refresh timer is recalculated from it.
        /// </summary>
        public void GetSujestingFriendsServerAnswer(List<FriendableItem_Proto> sujestingFriends, Int32 newRefreshStartTime)
        {
            ClearSujestingFriendsList();

            for (int i = 0; i < sujestingFriends.Count; i++)
            {
                FriendableItem item = new FriendableItem(sujestingFriends[i]);
                SujestingFriends.Add(item);
                MakeUpdateSujestingFriendsList(item, null);
                UpdateAllLists(item);
            }

            Toolbox.Instance.PlayerObserverData.PlayerData.StartTimeForRefreshSujestingFriends = newRefreshStartTime;
            Toolbox.Instance.PlayerObserverData.PlayerData.CalculateUpdateSujestingFriendsTimer();
        }

        /// <summary>
        /// This list never gains entries here. A user is dropped once their Friendship becomes
        /// Friend, and any other status only refreshes the stored copy.
        /// </summary>
        private void UpdateItemInSujestingFriendsList(FriendableItem item)
        {
            int findFriendableItemIndex = SujestingFriends.IndexOf(item);

            if (item.Friendship != FriendableItem.FriendshipStatusType.Friend)
            {
                if (findFriendableItemIndex >= 0)
                {
                    FriendableItem itemToUpdate = SujestingFriends[findFriendableItemIndex];
                    itemToUpdate.MakeUpdate();
                }
            }
            else if (findFriendableItemIndex >= 0)
            {
                FriendableItem itemToRemove = SujestingFriends[findFriendableItemIndex];
                SujestingFriends.RemoveAt(findFriendableItemIndex);
                MakeUpdateSujestingFriendsList(null, itemToRemove);
            }
        }

        private void ClearSujestingFriendsList()
        {
            for (int i = 0; i < SujestingFriends.Count; i++)
            {
                MakeUpdateSujestingFriendsList(null, SujestingFriends[i]);
            }
            SujestingFriends.Clear();
        }


        //get recent helpers
        public void GetRecentHelpers()
        {
            GetRecentHelpersServerQuery();
        }
        /// <summary>
        /// Each helper is listed at once under the id the server sent, without an add event. The
        /// social-id lookup then runs asynchronously and may replace that id later.
        /// </summary>
        public void GetRecentHelpersServerAnswer(List<ExtendedHelpFriendableItem_Proto> recentHelpers)
        {
            ClearRecentHelpersList();

            for (int i = 0; i < recentHelpers.Count; i++)
            {
                ExtendedHelpFriendableItem item = new ExtendedHelpFriendableItem(recentHelpers[i]);
                RecentHelpers.Add(item);

                //Link the helper to the corresponding social network id of a friend
                FindSocialFriendForSelectedUserId(item.Id, (selectedId, specialData) =>
                {
                    // The helper is found again by the request's InputId, because the list may
                    // have been rebuilt before the lookup returns. If no helper matches, nothing
                    // changes; if several match, only the first is updated.
                    ExtendedHelpFriendableItem helper = RecentHelpers.Find(x => x.Id.IsEqual(specialData.InputId));
                    if (helper != null)
                    {
                        helper.Id = selectedId;
                        UpdateAllLists(helper);
                    }
                });

            }
        }

        /// <summary>
        /// Resolves the helper's preferred id, fetches that user's data, wraps each result with the
        /// help time and type, adds it, sorts the list and trims it to the configured maximum.
        /// </summary>
        public void AddToRecentHelpers(string internalUserIdOfHelper, Int32 timeOfHelp, FriendHelpType typeOfHelp)
        {
            UserId_Proto userId = new UserId_Proto
            {
                Type = UserIdType.USER_INTERNAL_ID,
                Value = internalUserIdOfHelper
            };

            // The callback receives the InputId itself when no logged-in social friend id wins. It
            // does not fire if the lookup returns null data, and in that case no helper is added.
            FindSocialFriendForSelectedUserId(userId, (selectedId, specialData) =>
            {
                Toolbox.Instance.UserDataManager.GetUsersData(new List<UserId_Proto> { selectedId }, (friendableItems) =>
                {
                    if (friendableItems != null)
                    {
                        for (int i = 0; i < friendableItems.Count; i++)
                        {
                            ExtendedHelpFriendableItem extendedFriendableItem_Proto = new ExtendedHelpFriendableItem(new ExtendedHelpFriendableItem_Proto
                            {
                                FriendableItem = friendableItems[i],
                                TimeOfHelp = timeOfHelp,
                                TypeOfHelp = typeOfHelp
                            });
                            RecentHelpers.Add(extendedFriendableItem_Proto);
                            MakeUpdateRecentHelpersList(extendedFriendableItem_Proto, null);

                            // The list is sorted after each addition so that trimming by index
                            // drops the entries that ExtendedHelpFriendableItem.Sort places last.
                            RecentHelpers.Sort(ExtendedHelpFriendableItem.Sort);
                            int index = Toolbox.Instance.AdminData.PlayerDataType.RecentHelpersMaxCount;

                            // Removes the entry at position max while the list is too long.
                            // Example: with a maximum of 10 and 11 entries after the add, entry
                            // [10] is removed and the loop stops at 10 entries.
                            while (RecentHelpers.Count > Toolbox.Instance.AdminData.PlayerDataType.RecentHelpersMaxCount)
                            {
                                ExtendedHelpFriendableItem itemToRemove = RecentHelpers[index];
                                RecentHelpers.RemoveAt(index);
                                MakeUpdateRecentHelpersList(null, itemToRemove);
                            }
                        }
                    }
                });
            });
        }

        private void UpdateItemInRecentHelpersList(FriendableItem item)
        {
            // Matches by Id.IsEqual instead of IndexOf and refreshes only the first matching
            // helper.
            int findFriendableItemIndex = RecentHelpers.FindIndex(x => x.Id.IsEqual(item.Id));
            if (findFriendableItemIndex >= 0)
            {
                RecentHelpers[findFriendableItemIndex].MakeUpdate();
            }
        }

        private void ClearRecentHelpersList()
        {
            for (int i = 0; i < RecentHelpers.Count; i++)
            {
                MakeUpdateRecentHelpersList(null, RecentHelpers[i]);
            }
            RecentHelpers.Clear();
        }


        //find friend by nickname
        public void SearchByNickname(string nickname)
        {
            // Null, empty and repeated nicknames send nothing. Example: "bob" then "bob" sends one
            // request, while "bob", "ann", "bob" sends three.
            if (!string.IsNullOrEmpty(nickname) && LastSearchedNickname != nickname)
            {
                LastSearchedNickname = nickname;
                SearchByNicknameServerQuery(nickname);
            }
        }
        public void SearchByNicknameServerAnswer(List<FriendableItem_Proto> foundUsers)
        {
            // The whole result set is replaced with new objects and passed to listeners with true.
            _foundByNickname = foundUsers.ConvertAll(x => new FriendableItem(x));
            if (OnSetSearchResults != null)
            {
                OnSetSearchResults(_foundByNickname, true);
            }
        }

        public event Action<List<FriendableItem>, bool> OnSetSearchResults;

        //Server query triggers
        public void InvitationHasBeenSent(FriendableItem_Proto invitationOwnerData)
        {
            // Cached copies of the sender are collected and a new item built from the proto is
            // appended. Every copy then takes the proto's FriendshipStatus.
            List<FriendableItem> items = FindFriendItems(invitationOwnerData.Id);
            FriendableItem item = new FriendableItem(invitationOwnerData);
            items.Add(item);

            for (int i = 0; i < items.Count; i++)
            {
                FriendableItem itemToUpdate = items[i];
                itemToUpdate.FriendshipStatus = invitationOwnerData.FriendshipStatus;
                itemToUpdate.MakeUpdate();
            }

            // Always true here because the new item was appended. The first element is an existing
            // cached copy when there is one, otherwise the new item, and that object is the one
            // placed into the lists.
            if (items.Count > 0)
            {
                UpdateAllLists(items.First());
            }
        }

        public void InvitationHasBeenAccepted(UserId_Proto acceptedPlayerId)
        {
            List<FriendableItem> items = FindFriendItems(acceptedPlayerId);
            for (int i = 0; i < items.Count; i++)
            {
                FriendableItem itemToUpdate = items[i];
                // The user becomes a friend and the local player's id is stored in the status.
                // UpdateAllLists then adds the first copy to Friends and removes the user from
                // Invitations and SujestingFriends.
                itemToUpdate.FriendshipStatus.Type = FriendFriendshipStatusType.FRIEND_FRIEND;
                itemToUpdate.FriendshipStatus.Id = Toolbox.Instance.PlayerObserverData.PlayerData.AsFriendableItem().Id;
                itemToUpdate.MakeUpdate();
            }

            if (items.Count > 0)
            {
                UpdateAllLists(items.First());
            }
        }

        public void InvitationHasBeenRejected(UserId_Proto rejectedPlayerId)
        {
            List<FriendableItem> items = FindFriendItems(rejectedPlayerId);
            for (int i = 0; i < items.Count; i++)
            {
                FriendableItem itemToUpdate = items[i];
                itemToUpdate.FriendshipStatus.Type = FriendFriendshipStatusType.FRIEND_UNKNOWN;
                // Unlike the other handlers, each copy is reconciled separately, before its own
                // refresh.
                UpdateAllLists(itemToUpdate);
                itemToUpdate.MakeUpdate();
            }
        }

        public void HasBeenRemovedFromFriends(UserId_Proto removedPlayerId)
        {
            // Same as RemoveFriendServerAnswer, but started by the server rather than by a local
            // request.
            List<FriendableItem> items = FindFriendItems(removedPlayerId);
            for (int i = 0; i < items.Count; i++)
            {
                FriendableItem itemToUpdate = items[i];
                itemToUpdate.FriendshipStatus.Type = FriendFriendshipStatusType.FRIEND_UNKNOWN;
                itemToUpdate.MakeUpdate();
            }

            if (items.Count > 0)
            {
                UpdateAllLists(items.First());
            }
        }

        /// <summary>
        /// Builds a new object on each call with the internal id type and a fixed value, so callers
        /// can change it without affecting others.
        /// </summary>
        public UserId_Proto CreateBotId()
        {
            UserId_Proto botId = new UserId_Proto
            {
                Type = UserIdType.USER_INTERNAL_ID,
                Value = "botbot_001_001"
            };
            return botId;
        }

        /// <summary>
        /// Runs only once per instance. The flag is set before the requests go out, so a repeat
        /// call during loading sends nothing more.
        /// </summary>
        public void InitialiseFriendsData()
        {
            if (!IsDataLoaded)
            {
                IsDataLoaded = true;

                GetAllFriends();
                GetAllInvtitations();
                GetCommunityMembers();
                GetSujestingFriends();
                GetRecentHelpers();
            }
        }

        /// <summary>
        /// Friends and Invitations can gain or lose the item, SujestingFriends can only lose it,
        /// and community members and recent helpers are only refreshed. Example: an item whose
        /// status is Friend is added to Friends and removed from Invitations and SujestingFriends.
        /// </summary>
        public void UpdateAllLists(FriendableItem item)
        {
            UpdateItemInFriendsList(item);
            UpdateItemInInvitationsList(item);
            UpdateItemInCommunityMembersList(item);
            UpdateItemInSujestingFriendsList(item);
            UpdateItemInRecentHelpersList(item);
        }

        /// <summary>
        /// Collects every cached object for the id: the visited friend (only while friend mode is
        /// on), then matches in Friends, Invitations, CommunityMembers, SujestingFriends and the
        /// search results. RecentHelpers is not searched. An object held in two lists appears
        /// twice.
        /// </summary>
        private List<FriendableItem> FindFriendItems(UserId_Proto friendId)
        {
            List<FriendableItem> items = new List<FriendableItem>();

            FriendableItem currentlyVisitingFriend = Toolbox.Instance.PlayerObserverData.CurrentlyVisitingFriend;
            if (Toolbox.Instance.isFriendModeActive && currentlyVisitingFriend != null && currentlyVisitingFriend.Id.IsEqual(friendId))
            {
                items.Add(currentlyVisitingFriend);
            }

            List<FriendableItem> serachedItems = new List<FriendableItem>();
            serachedItems = Friends.FindAll(x => x.Id.IsEqual(friendId));
            if (serachedItems.Count > 0) { items.AddRange(serachedItems); }

            serachedItems = Invitations.FindAll(x => x.Id.IsEqual(friendId));
            if (serachedItems.Count > 0) { items.AddRange(serachedItems); }

            serachedItems = CommunityMembers.FindAll(x => x.Id.IsEqual(friendId));
            if (serachedItems.Count > 0) { items.AddRange(serachedItems); }

            serachedItems = SujestingFriends.FindAll(x => x.Id.IsEqual(friendId));
            if (serachedItems.Count > 0) { items.AddRange(serachedItems); }

            serachedItems = _foundByNickname.FindAll(x => x.Id.IsEqual(friendId));
            if (serachedItems.Count > 0) { items.AddRange(serachedItems); }

            return items;
        }

        /// <summary>
        /// Asks UserDataManager for ids of the logged-in social network types linked to the user.
        /// Among the returned ids that belong to a current friend, it keeps the one preferred by
        /// CompareUserIdPriority, starting from the InputId. The callback runs once per returned
        /// entry whose chosen id is not null.
        /// </summary>
        private void FindSocialFriendForSelectedUserId(UserId_Proto idOfUser, Action<UserId_Proto, UserSpecialIdData_Proto> callback)
        {
            List<UserIdType> socialIdTypes = new List<UserIdType>();
            // Only networks the player is logged in to are requested; with neither network, an
            // empty type list is sent.
            if (Toolbox.Instance.AllSocialNetworksManager.FacebookManager.IsLoggedIn())
            {
                socialIdTypes.Add(UserIdType.USER_FACEBOOK_ID);
            }
            if (Toolbox.Instance.AllSocialNetworksManager.KongregateManager.IsLoggedIn())
            {
                socialIdTypes.Add(UserIdType.USER_KONGREGATE_ID);
            }

            Toolbox.Instance.UserDataManager.GetUserIdOfSpecialType(new List<UserId_Proto> { idOfUser }, socialIdTypes, (specialData) =>
            {
                if (specialData != null)
                {
                    for (int i = 0; i < specialData.Count; i++)
                    {
                        UserSpecialIdData_Proto item = specialData[i];
                        UserId_Proto sameFriendProfileId = item.InputId;
                        for (int j = 0; j < item.OutputIds.Count; j++)
                        {
                            UserId_Proto currentOutputId = item.OutputIds[j];
                            // Only ids already present in Friends can replace the input id.
                            FriendableItem friendableItem = Toolbox.Instance.FriendsManager.Friends.Find(x => x.Id.IsEqual(currentOutputId));
                            if (friendableItem != null)
                            {
                                // A result of 1 replaces the current choice and any other result
                                // keeps it. With a null InputId, the first friend id found is
                                // taken.
                                int priority = sameFriendProfileId != null ? Toolbox.Instance.UserDataManager.CompareUserIdPriority(sameFriendProfileId.Type, currentOutputId.Type) : 1;
                                if (priority == 1)
                                {
                                    sameFriendProfileId = currentOutputId;
                                }
                            }
                        }

                        if (callback != null && sameFriendProfileId != null)
                        {
                            callback(sameFriendProfileId, item);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// The index moves forward only when nothing was removed, so adjacent matches are all
        /// caught. Example: for [A, A, B], removing A takes out index 0 twice, then B moves the
        /// index to 1 and the loop ends. The visited friend and search results are not touched.
        /// </summary>
        public void RemoveItemFromAllLists(UserId_Proto idOfUser)
        {
            int i = 0;
            while (i < Friends.Count)
            {
                FriendableItem itemToRemove = Friends[i];
                if (itemToRemove.Id.IsEqual(idOfUser))
                {
                    Friends.RemoveAt(i);
                    MakeUpdateFriendsList(null, itemToRemove);
                }
                else
                {
                    i++;
                }
            }

            i = 0;
            while (i < Invitations.Count)
            {
                FriendableItem itemToRemove = Invitations[i];
                if (itemToRemove.Id.IsEqual(idOfUser))
                {
                    Invitations.RemoveAt(i);
                    MakeUpdateInvitationsList(null, itemToRemove);
                }
                else
                {
                    i++;
                }
            }

            i = 0;
            while (i < SujestingFriends.Count)
            {
                FriendableItem itemToRemove = SujestingFriends[i];
                if (itemToRemove.Id.IsEqual(idOfUser))
                {
                    SujestingFriends.RemoveAt(i);
                    MakeUpdateSujestingFriendsList(null, itemToRemove);
                }
                else
                {
                    i++;
                }
            }

            i = 0;
            while (i < CommunityMembers.Count)
            {
                FriendableItem itemToRemove = CommunityMembers[i];
                if (itemToRemove.Id.IsEqual(idOfUser))
                {
                    CommunityMembers.RemoveAt(i);
                    MakeUpdateCommunityMembersList(null, itemToRemove);
                }
                else
                {
                    i++;
                }
            }

            i = 0;
            while (i < RecentHelpers.Count)
            {
                ExtendedHelpFriendableItem itemToRemove = RecentHelpers[i];
                if (itemToRemove.Id.IsEqual(idOfUser))
                {
                    RecentHelpers.RemoveAt(i);
                    MakeUpdateRecentHelpersList(null, itemToRemove);
                }
                else
                {
                    i++;
                }
            }
        }

        /// <summary>
        /// Uses the same removal loop as RemoveItemFromAllLists, but matches every entry whose id
        /// has the given type, for example all ids of one social network.
        /// </summary>
        public void RemoveAllSelectedSocialFriends(UserIdType userIdType)
        {
            int i = 0;
            while (i < Friends.Count)
            {
                FriendableItem itemToRemove = Friends[i];
                if (itemToRemove.Id.Type == userIdType)
                {
                    Friends.RemoveAt(i);
                    MakeUpdateFriendsList(null, itemToRemove);
                }
                else
                {
                    i++;
                }
            }

            i = 0;
            while (i < Invitations.Count)
            {
                FriendableItem itemToRemove = Invitations[i];
                if (itemToRemove.Id.Type == userIdType)
                {
                    Invitations.RemoveAt(i);
                    MakeUpdateInvitationsList(null, itemToRemove);
                }
                else
                {
                    i++;
                }
            }

            i = 0;
            while (i < SujestingFriends.Count)
            {
                FriendableItem itemToRemove = SujestingFriends[i];
                if (itemToRemove.Id.Type == userIdType)
                {
                    SujestingFriends.RemoveAt(i);
                    MakeUpdateSujestingFriendsList(null, itemToRemove);
                }
                else
                {
                    i++;
                }
            }
            i = 0;
            while (i < CommunityMembers.Count)
            {
                FriendableItem itemToRemove = CommunityMembers[i];
                if (itemToRemove.Id.Type == userIdType)
                {
                    CommunityMembers.RemoveAt(i);
                    MakeUpdateCommunityMembersList(null, itemToRemove);
                }
                else
                {
                    i++;
                }
            }

            i = 0;
            while (i < RecentHelpers.Count)
            {
                ExtendedHelpFriendableItem itemToRemove = RecentHelpers[i];
                if (itemToRemove.Id.Type == userIdType)
                {
                    RecentHelpers.RemoveAt(i);
                    MakeUpdateRecentHelpersList(null, itemToRemove);
                }
                else
                {
                    i++;
                }
            }
        }

        public bool NeedToShowNotifications()
        {
            // Only invitations from other users count. Invitations the player sent do not trigger
            // the flag.
            return Invitations.Count(x => x.Friendship == FriendableItem.FriendshipStatusType.InvitedByOtherUser) > 0;
        }

        //server methods
        private void SendInvitationServerQuery(UserId_Proto friendId)
        {
            // Each server method builds one FriendMessage_Proto with a function code (plus a user
            // id or nickname where needed), logs it and sends it to the FRIEND module. No answer
            // is awaited here.
            FriendMessage_Proto messageData = new FriendMessage_Proto();
            messageData.Function = FriendFunction.FRIEND_SEND_FRIENDSHIP_INVITATION;
            messageData.UserId = friendId;

            Debug.Log("Start send message SEND INVITATION TO FRIEND");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.FRIEND, messageData);
        }

        private void AcceptInvitationServerQuery(UserId_Proto friendId)
        {
            FriendMessage_Proto messageData = new FriendMessage_Proto();
            messageData.Function = FriendFunction.FRIEND_ACCEPT_FRIENDSHIP_INVITATION;
            messageData.UserId = friendId;

            Debug.Log("Start send message ACCEPT INVITATION TO FRIEND");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.FRIEND, messageData);
        }

        private void RejectInvitationServerQuery(UserId_Proto friendId)
        {
            FriendMessage_Proto messageData = new FriendMessage_Proto();
            messageData.Function = FriendFunction.FRIEND_REJECT_FRIENDSHIP_INVITATION;
            messageData.UserId = friendId;

            Debug.Log("Start send message REJECT INVITATION TO FRIEND");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.FRIEND, messageData);
        }

        private void RemoveFriendServerQuery(UserId_Proto friendId)
        {
            FriendMessage_Proto messageData = new FriendMessage_Proto();
            messageData.Function = FriendFunction.FRIEND_REMOVE_FRIEND;
            messageData.UserId = friendId;

            Debug.Log("Start send message REMOVE FRIEND");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.FRIEND, messageData);
        }

        private void GetAllFriendsServerQuery()
        {
            FriendMessage_Proto messageData = new FriendMessage_Proto();
            // List requests carry only the function code, with no user id.
            messageData.Function = FriendFunction.FRIEND_GET_ALL_FRIENDS;

            Debug.Log("Start send message GET ALL FRIENDS");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.FRIEND, messageData);
        }

        private void GetAllInvitationsServerQuery()
        {
            FriendMessage_Proto messageData = new FriendMessage_Proto();
            messageData.Function = FriendFunction.FRIEND_GET_INVITATIONS;

            Debug.Log("Start send message GET ALL INTITATIONS");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.FRIEND, messageData);
        }

        private void GetCommunityMembersServerQuery()
        {
            FriendMessage_Proto messageData = new FriendMessage_Proto();
            messageData.Function = FriendFunction.FRIEND_GET_COMMUNITY_MEMBERS;

            Debug.Log("Start send message GET COMMUNITY MEMBERS");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.FRIEND, messageData);
        }

        private void GetSujestingFriendsServerQuery()
        {
            FriendMessage_Proto messageData = new FriendMessage_Proto();
            messageData.Function = FriendFunction.FRIEND_GET_SUJESTING_FRIENDS;

            Debug.Log("Start send message GET SUJESTING FRIENDS");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.FRIEND, messageData);
        }

        private void GetRecentHelpersServerQuery()
        {
            FriendMessage_Proto messageData = new FriendMessage_Proto();
            messageData.Function = FriendFunction.FRIEND_GET_RECENT_HELPERS;

            Debug.Log("Start send message GET RECENT HELPERS");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.FRIEND, messageData);
        }

        private void SearchByNicknameServerQuery(string nicknameToFind)
        {
            FriendMessage_Proto messageData = new FriendMessage_Proto();
            messageData.Function = FriendFunction.FRIEND_FIND_BY_NICKNAME;
            // A search sends the nickname instead of a user id.
            messageData.Nickname = nicknameToFind;

            Debug.Log("Start send message FRIEND FIND BY NICKANME");
            RPCDispatcher.Instance.SendDataMessage(MessageModule.FRIEND, messageData);
        }

        // event reactions
        private void OnCommunityMembershipChanged(bool hasBecomeMember)
        {
            // Only joining the community reloads the member list. Leaving leaves CommunityMembers
            // as it is.
            if (hasBecomeMember)
            {
                GetCommunityMembers();
            }
        }

        //make updates
        public void MakeUpdateFriendsList(FriendableItem itemToAdd, FriendableItem itemToRemove)
        {
            // The null check lets the Make* methods run when nothing is subscribed.
            if (OnUpdateFriendsList != null)
            {
                OnUpdateFriendsList(itemToAdd, itemToRemove);
            }
        }

        public void MakeUpdateInvitationsList(FriendableItem itemToAdd, FriendableItem itemToRemove)
        {
            if (OnUpdateInvitationsList != null)
            {
                OnUpdateInvitationsList(itemToAdd, itemToRemove);
            }

            // Runs after each invitation change. During ClearInvtiationsList it runs before Clear,
            // so the flag is still computed from the old contents.
            MakeNotifyThatSomethingImportantHappend(NeedToShowNotifications());
        }

        public void MakeUpdateSujestingFriendsList(FriendableItem itemToAdd, FriendableItem itemToRemove)
        {
            if (OnUpdateSujestingFriendsList != null)
            {
                OnUpdateSujestingFriendsList(itemToAdd, itemToRemove);
            }
        }

        public void MakeUpdateRecentHelpersList(FriendableItem itemToAdd, FriendableItem itemToRemove)
        {
            if (OnUpdateRecentHelpersList != null)
            {
                OnUpdateRecentHelpersList(itemToAdd, itemToRemove);
            }
        }

        public void MakeUpdateCommunityMembersList(FriendableItem itemToAdd, FriendableItem itemToRemove)
        {
            if (OnUpdateCommunityMembersList != null)
            {
                OnUpdateCommunityMembersList(itemToAdd, itemToRemove);
            }
        }

        /// <summary>
        /// Invoked with the invitation that could not be accepted.
        /// </summary>
        public void MakeNotifyFriendsLimitReached(FriendableItem item)
        {
            if (OnNotifyFriendsLimitReached != null)
            {
                OnNotifyFriendsLimitReached(item);
            }
        }

        /// <summary>
        /// Relays whatever flag it receives; within this class that flag is always
        /// NeedToShowNotifications().
        /// </summary>
        public void MakeNotifyThatSomethingImportantHappend(bool hasSomeNotifications)
        {
            if (OnNotifyThatSomethingImportantHappend != null)
            {
                OnNotifyThatSomethingImportantHappend(hasSomeNotifications);
            }
        }
    }
}
