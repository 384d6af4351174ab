/*
 * Runs the client side of the shared sky temple and of the player's community membership.
 * Restoring and every community action follow one pattern. A public method checks its input or
 * spends a fee, usually calls MakeBlock(true), and sends an AirTempleMessage_Proto through
 * RPCDispatcher. A matching ...ServerAnswer method later updates the shared PlayerData on Toolbox,
 * usually calls MakeBlock(false), and raises an event for the interface. Three private fields
 * carry state from a request to its answer, so each of those flows expects only one request of its
 * kind to be pending at a time.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Interop;
using Assets.Common;
using Message;
using UnityEngine;
using Vector3 = Assets.Common.Vector3;

namespace Assets.Entities
{
	[Obsolete("All community functions must be moved to some kind of manager, that will work independently of home/friend visit modes")]
	public class AirTempleItem : TempleItem, ICalculate
	{
		private int _type;
		private int _totemId;
		/// <summary>
		/// Set only by CommunityLeaveAndJoinNew when the player already has a community.
		/// CommunityLeaveServerAnswer reads it to send the join, then clears it, and while it is
		/// set the leave answer raises no leave events.
		/// </summary>
		private CommunityItem _communityToJoinAfterLeavingOldOne;
		/// <summary>
		/// Remembers the invitation being refused, because the refuse answer carries no message Id.
		/// The answer removes the matching entry from PlayerData.CommunityMessages by Id and then
		/// clears this field.
		/// </summary>
		private CommunityMessageItem _invitationMessageToRefuse;
		/// <summary>
		/// Plays the same part for accepting a join request into the player's own community. It is
		/// set before the query, matched by Id and removed in
		/// CommunityAcceptThatPlayerInMyCommunityServerAnswer, then cleared.
		/// </summary>
		private CommunityMessageItem _messageToDeleteAfterAcceptiongPlayerToMyCommunity;
		public event Action OnUpdate;

		/// <summary>
		/// Starts empty and is filled only by CalculatePositionAround, which this class calls after
		/// a successful restore.
		/// </summary>
		public List<Vector3> PositionsAroundTemple = new List<Vector3>();

		public int Id { get; set; }

		public Vector3 Position { get; set; }

		public StructureState State { get; set; }

		public int StartTimeForRestore { get; set; }

		/// <summary>
		/// Read from AdminData on each access, so every instance reports the same configured type.
		/// Its Zone and RestoreCost drive restoring and CalculatePositionAround.
		/// </summary>
		public AirTempleType AirTempleType
		{
			get { return Toolbox.Instance.AdminData.AirTempleType; }
		}

		/// <summary>
		/// Looked up in DynamicData by the totem id taken from the proto, on every access; nothing
		/// is cached.
		/// </summary>
		public TotemItem TotemItem
		{
			get { return Toolbox.Instance.DynamicData.TotemItems.Rows[_totemId]; }
		}

		/// <summary>
		/// A null proto is replaced by an empty one, so every property falls back to the proto's
		/// default values.
		/// </summary>
		public AirTempleItem(AirTempleItem_Proto templeItem)
		{
			if (templeItem == null)
			{
				templeItem = new AirTempleItem_Proto();
			}
			Id = templeItem.Id;
			Position = new Vector3(templeItem.Position);
			StartTimeForRestore = templeItem.StartTimeForRestore;
			State = templeItem.State;
			_totemId = templeItem.Totem;
			_type = templeItem.Type;
		}

		/// <summary>
		/// True only for StructureState.COMPLETE, which RestoreServerAnswer sets; any other state
		/// counts as not restored.
		/// </summary>
		public bool IsRestored
		{
			get { return (State == StructureState.COMPLETE); }
		}

		public void CalculateData()
		{
		}

		public void MakeUpdate()
		{
			if (OnUpdate != null)
			{
				OnUpdate();
			}
		}

		public AirTempleController GetController()
		{
			return new AirTempleController(this);
		}

		/// <summary>
		/// Rebuilds the list as a new instance holding the temple zone's cells that are also
		/// characters-grid cells, in zone order. For example, zone cells A, B, C where only A and C
		/// are grid cells give [A, C]. Code holding the old list keeps its old contents.
		/// </summary>
		public void CalculatePositionAround()
		{
			PositionsAroundTemple = new List<Vector3>();
			var zones = Toolbox.Instance.AdminData.ZoneTypes.Rows[AirTempleType.Zone].Cells;
			for (int i = 0; i < zones.Count; i++)
			{
				var zonePoint = zones[i];
				if (Toolbox.Instance.StaticData.SceneType.CharactersGrid.CellCoordinates.Contains(zonePoint))
				{
					PositionsAroundTemple.Add(zonePoint);
				}
			}
		}

		public event Action<int> OnTempleRestored;
		/// <summary>
		/// The bool is false for the results of a title search and true for the language-filtered
		/// list, since both answers raise this one event.
		/// </summary>
		public event Action<List<CommunityItem>, bool> OnCommunitySearchConfirmed;
		public event Action<CommunityItem> OnCommunityCreated;
		public event Action<CommunityItem> OnCommunityInfoConfirmed;
		public event Action<CommunityItem> OnCommunityJoined;
		public event Action OnCommunityLeaveConfirmed;
		public event Action<CommunityItem> OnCommunityEditConfirmed;
		public event Action<FriendableItem> OnCommunityExpellMemberConfirmed;
		public event Action OnCommunityChangeMemberRoleConfirmed;
		public event Action ShowNowYouWaitDetailViewWindow;
		public event Action<List<CommunityMessageItem>> OnCommunityMessagesUpdated;
		/// <summary>
		/// Raised with true when the player gains a community (create, join or being accepted).
		/// Raised with false when they lose it (leaving, or being absent from their own community's
		/// fresh info).
		/// </summary>
		public event Action<bool> OnCommunityMebershipChanged;

		/// <summary>
		/// Spend receives RestoreServerQuery as the callback that sends the request, and Restore
		/// itself as the other callback. Through that second path the cost check starts over
		/// instead of the request being sent directly. The temple's state changes only in
		/// RestoreServerAnswer.
		/// </summary>
		public override void Restore()
		{
			//проверяем, хватает ли у игрока денег для постройки и если хватает, то отправляем запрос.
			Toolbox.Instance.RequirementsManager.Spend(
				AirTempleType.RestoreCost,
				null,
				() => RestoreServerQuery(),
				() => Restore()
			);

			// Dragging is stopped as soon as Spend returns, whatever it decided.
			Toolbox.Instance.UserInterfacesManager.StopAllDraggingProcesses();
		}

		/// <summary>
		/// A null community does nothing. The fee comes from the community item itself. The block
		/// is set only inside the spend callback, so an unpaid attempt leaves the interface
		/// unblocked, and the retry callback re-enters this method with the same community.
		/// </summary>
		public void TryToCreateCommunity(CommunityItem community)
		{
			if (community != null)
			{
				List<Requirement> fee = community.TollForCreation;

				Toolbox.Instance.RequirementsManager.Spend(
					fee,
					null,
					() =>
						{
							MakeBlock(block: true);
							CommunityCreateServerQuery(community);
						},
					() => { TryToCreateCommunity(community); });
			}
		}

		public void CommunitySearch(string query)
		{
			MakeBlock(block: true);
			CommunitySearchServerQuery(query);
		}

		/// <summary>
		/// Open communities are joined at once and answered by CommunityJoinServerAnswer. Closed
		/// ones get a join request, answered by
		/// CommunitySendRequestToJoinTheirCommunityServerAnswer. Any other closure degree sends
		/// nothing and sets no block.
		/// </summary>
		public void CommunityJoin(CommunityItem community)
		{
			if (community.ClosureDegree == ClosureDegree.OPEN)
			{
				MakeBlock(block: true);
				CommunityJoinServerQuery(community.Id);
			}

			else if (community.ClosureDegree == ClosureDegree.CLOSE)
			{
				MakeBlock(block: true);
				CommunitySendRequestToJoinTheirCommunityServerQuery(community.Id);
			}
		}

		/// <summary>
		/// With no current community this is a plain join. Otherwise the new community is parked in
		/// _communityToJoinAfterLeavingOldOne and only the leave is sent. The join goes out from
		/// CommunityLeaveServerAnswer, so the block stays on across both round trips.
		/// </summary>
		public void CommunityLeaveAndJoinNew(CommunityItem communityToJoin)
		{
			CommunityItem oldCommunity = Toolbox.Instance.PlayerObserverData.PlayerData.CurrentCommunity;
			if (oldCommunity == null)
			{
				_communityToJoinAfterLeavingOldOne = null;
				CommunityJoin(communityToJoin);
			}

			//если уже состоит в сообществе
			else
			{
				_communityToJoinAfterLeavingOldOne = communityToJoin;
				CommunityLeave();
			}
		}

		public void CommunityLeave()
		{
			MakeBlock(block: true);
			CommunityLeaveServerQuery();
		}

		public void CommunityInfo(long communityId)
		{
			MakeBlock(block: true);
			CommunityInfoServerQuery(communityId);
		}

		public void CommunityEdit(CommunityItem community)
		{
			MakeBlock(block: true);
			CommunityEditServerQuery(community);
		}

		public void CommunityExpell(FriendableItem member)
		{
			MakeBlock(block: true);
			// The member's Id.Value is the key that both the request and
			// CommunityExpellMemberServerAnswer match on.
			CommunityExpellMemberServerQuery(member.Id.Value);
		}

		public void CommunityChangeMemberRole(string memberId, CommunityRole newRole)
		{
			// Unlike the other actions this sets no block, and its answer releases none.
			CommunityChangeMemberRoleServerQuery(memberId, newRole);
		}

		public void CommunityList()
		{
			MakeBlock(block: true);
			CommunityListServerQuery();
		}

		public void CommunityListMessages()
		{
			MakeBlock(block: true);
			CommunityListMessagesServerQuery();
		}

		public void CommunityInvitePlayer(string playerId)
		{
			MakeBlock(block: true);
			CommunityInvitePlayerServerQuery(playerId);
		}

		public void CommunityAcceptInvitationToJoinTheirCommunity(CommunityMessageItem invitationMessage)
		{
			// Only a CommunityOffering message that names a community passes. Anything else is
			// logged and dropped before the block is set, so no request goes out. The server
			// receives only the message Id.
			var isValid = (invitationMessage.MessageType == CommunityMessageType.WE_HAVE_BEEN_INVITED
				&& invitationMessage.Community != null);
			if (!isValid)
			{
				SystemInformationController.Debug("There is some invalid params in invitation message", false);
				return;
			}

			MakeBlock(true);
			CommunityAcceptInvitationToJoinToTheirCommunityServerQuery(invitationMessage.Id);
		}

		public void CommunityRefuseInvitationToJoinTheirCommunity(CommunityMessageItem invitationMessage)
		{
			// Uses the same check as accepting. The message is kept in _invitationMessageToRefuse
			// because the answer carries nothing that identifies which entry to remove.
			var isValid = (invitationMessage.MessageType == CommunityMessageType.WE_HAVE_BEEN_INVITED
				&& invitationMessage.Community != null);
			if (!isValid)
			{
				SystemInformationController.Debug("There is some invalid params in invitation message", false);
				return;
			}

			MakeBlock(true);
			_invitationMessageToRefuse = invitationMessage;
			CommunityRefuseInvitationToJoinToTheirCommunityServerQuery(invitationMessage.Id);
		}

		public void CommunityAcceptThatPlayerInMyCommunity(CommunityMessageItem message)
		{
			MakeBlock(true);
			// The message is stored so its answer can remove it from the message list; the server
			// receives only message.Id.
			_messageToDeleteAfterAcceptiongPlayerToMyCommunity = message;
			CommunityAcceptThatPlayerInMyCommunityServerQuery(message);
		}

		public void CommunityRefuseThatPlayerToJoinToMyCommunity(CommunityMessageItem message)
		{
			MakeBlock(true);
			CommunityRefuseThatPlayerToJoinToMyCommunityServerQuery(message);
		}

		/// <summary>
		/// Marks the temple Complete and notifies OnUpdate and OnTempleRestored listeners first. It
		/// then opens the zone's cells for character travel, recomputes PositionsAroundTemple and
		/// adds one to the restore achievement. Restore listeners therefore run before the new
		/// positions exist, and base.Restore() runs last.
		/// </summary>
		public void RestoreServerAnswer(int restoreTime)
		{
			State = StructureState.COMPLETE;
			MakeUpdate();

			if (OnTempleRestored != null)
			{
				OnTempleRestored(restoreTime);
			}
			Toolbox.Instance.DynamicData.CharacterItems.AddZoneCellsToAvailablePlacesForTraveling(AirTempleType.Zone);
			CalculatePositionAround();
			Toolbox.Instance.AchievementManager.ChangeAchievementProgress(Toolbox.Instance.AchievementManager.AchievementId_RestoreCommunityHouse, 1);
			base.Restore();
		}

		public void CommunitySearchServerAnswer(List<CommunityItem> searchResult)
		{
			MakeBlock(false);
			if (OnCommunitySearchConfirmed != null)
			{
				OnCommunitySearchConfirmed(searchResult, false);
			}
		}

		/// <summary>
		/// The creator becomes Administrator, and LastUpdateTime is stamped with the local time at
		/// arrival. Unlike joining, no OnUpdate is raised.
		/// </summary>
		public void CommunityCreateServerAnswer(CommunityItem community)
		{
			var playerData = Toolbox.Instance.PlayerObserverData.PlayerData;
			playerData.CurrentCommunity = community;
			playerData.CommunityRole = CommunityRole.HEADMASTER;
			community.LastUpdateTime = TimeUtils.CalculateNowTime();

			MakeBlock(false);
			if (OnCommunityCreated != null)
			{
				OnCommunityCreated(community);
			}
			if (OnCommunityMebershipChanged != null)
			{
				OnCommunityMebershipChanged(true);
			}
		}

		/// <summary>
		/// Shared by the direct join and by accepting an invitation; the role set here is always
		/// Member.
		/// </summary>
		public void CommunityJoinServerAnswer(CommunityItem community)
		{
			var playerData = Toolbox.Instance.PlayerObserverData.PlayerData;
			playerData.CurrentCommunity = community;
			playerData.CommunityRole = CommunityRole.REGULAR;
			community.LastUpdateTime = TimeUtils.CalculateNowTime();

			MakeBlock(false);
			MakeUpdate();

			if (OnCommunityJoined != null)
			{
				OnCommunityJoined(community);
			}
			if (OnCommunityMebershipChanged != null)
			{
				OnCommunityMebershipChanged(true);
			}
		}

		// После выхода из сообщества можно попробовать вступить в новое сообщество
		public void CommunityLeaveServerAnswer()
		{
			var playerData = Toolbox.Instance.PlayerObserverData.PlayerData;
			playerData.CurrentCommunity = null;

			// If CommunityLeaveAndJoinNew parked a community, the join is sent instead of
			// finishing the leave. The block stays on, neither leave event fires, and the parked
			// value is cleared after the call.
			if (_communityToJoinAfterLeavingOldOne != null)
			{
				CommunityJoin(_communityToJoinAfterLeavingOldOne);
				_communityToJoinAfterLeavingOldOne = null;
			}

			else
			{
				MakeBlock(false);
				if (OnCommunityLeaveConfirmed != null)
				{
					OnCommunityLeaveConfirmed();
				}

				if (OnCommunityMebershipChanged != null)
				{
					OnCommunityMebershipChanged(false);
				}
			}
		}

		/// <summary>
		/// Only the player's own community changes PlayerData. If the player is in its member list,
		/// the fresh copy and the player's role replace the stored ones. If not, the player has
		/// been removed, so CurrentCommunity is cleared and membership false is raised. Any other
		/// community is only time-stamped and passed to OnCommunityInfoConfirmed.
		/// </summary>
		public void CommunityInfoServerAnswer(CommunityItem community)
		{
			MakeBlock(false);
			var playerData = Toolbox.Instance.PlayerObserverData.PlayerData;

			if (playerData.CurrentCommunity != null && playerData.CurrentCommunity.Id == community.Id)
			{
				FriendableItem me = community.Members.Find(cmi => cmi.Id.Value.Equals(playerData.Id));
				if (me != null)
				{
					playerData.CurrentCommunity = community;
					playerData.CommunityRole = me.CommunityRole;
				}
				else
				{
					playerData.CurrentCommunity = null;
					if (OnCommunityMebershipChanged != null)
					{
						OnCommunityMebershipChanged(false);
					}
				}
			}
			community.LastUpdateTime = TimeUtils.CalculateNowTime();

			if (OnCommunityInfoConfirmed != null)
			{
				OnCommunityInfoConfirmed(community);
			}
		}

		/// <summary>
		/// Edits are sent without members (ToProtoExceptMembers), so the returned community
		/// replaces the stored one but takes over the stored member list. Without a current
		/// community nothing is stored and no edit event fires, yet OnUpdate is still raised.
		/// </summary>
		public void CommunityEditServerAnswer(CommunityItem community)
		{
			MakeBlock(false);
			community.LastUpdateTime = TimeUtils.CalculateNowTime();
			PlayerData playerData = Toolbox.Instance.PlayerObserverData.PlayerData;
			if (playerData.CurrentCommunity != null)
			{
				List<FriendableItem> members = playerData.CurrentCommunity.Members;
				playerData.CurrentCommunity = community;
				playerData.CurrentCommunity.Members = members;

				if (OnCommunityEditConfirmed != null)
				{
					OnCommunityEditConfirmed(community);
				}
			}

			MakeUpdate();
		}

		/// <summary>
		/// Removes the first member whose Id.Value equals the expelled id. If none matches, or the
		/// player has no community, no event fires.
		/// </summary>
		public void CommunityExpellMemberServerAnswer(string expelledMemberId)
		{
			MakeBlock(false);

			PlayerData playerData = Toolbox.Instance.PlayerObserverData.PlayerData;
			if (playerData.CurrentCommunity != null)
			{
				List<FriendableItem> members = playerData.CurrentCommunity.Members;
				int index = members.FindIndex(member => member.Id.Value == expelledMemberId);

				if (index > -1)
				{
					FriendableItem expelledMember = members[index];
					members.RemoveAt(index);

					if (OnCommunityExpellMemberConfirmed != null)
					{
						OnCommunityExpellMemberConfirmed(expelledMember);
					}
				}
			}
		}

		/// <summary>
		/// The new role is not written anywhere locally; listeners only learn that the change was
		/// confirmed.
		/// </summary>
		public void CommunityChangeMemberRoleServerAnswer()
		{
			if (OnCommunityChangeMemberRoleConfirmed != null)
			{
				OnCommunityChangeMemberRoleConfirmed();
			}
		}

		public void CommunityListServerAnswer(List<CommunityItem> items)
		{
			MakeBlock(false);
			if (OnCommunitySearchConfirmed != null)
			{
				OnCommunitySearchConfirmed(items, true);
			}
		}

		/// <summary>
		/// The server's list replaces the stored messages as a whole.
		/// </summary>
		public void CommunityListMessagesServerAnswer(List<CommunityMessageItem> messages)
		{
			MakeBlock(false);
			Toolbox.Instance.PlayerObserverData.PlayerData.CommunityMessages = messages;
			if (OnCommunityMessagesUpdated != null)
			{
				OnCommunityMessagesUpdated(messages);
			}
		}

		public void CommunityInvitePlayerServerAnswer()
		{
			MakeBlock(false);
		}

		/// <summary>
		/// Removes only the first CommunityOffering whose community has the joined community's Id.
		/// It then finishes exactly as a direct join, which also releases the block.
		/// </summary>
		public void CommunityAcceptInvitationToJoinToTheirCommunityServerAnswer(CommunityItem community)
		{
			//удаляем приглашение из списка сообщений
			List<CommunityMessageItem> communityMessages = Toolbox.Instance.PlayerObserverData.PlayerData.CommunityMessages;
			if (communityMessages != null)
			{
				int removedInvitationIndex = communityMessages.FindIndex(m => m.MessageType == CommunityMessageType.WE_HAVE_BEEN_INVITED
					&& (m.Community != null && m.Community.Id == community.Id));

				if (removedInvitationIndex != -1)
				{
					communityMessages.RemoveAt(removedInvitationIndex);
				}
			}

			CommunityJoinServerAnswer(community);
		}

		/// <summary>
		/// Removes the stored invitation by Id and clears the field. The list, possibly null, is
		/// passed to listeners whether or not anything was removed.
		/// </summary>
		public void CommunityRefuseInvitationToJoinToTheirCommunityServerAnswer()
		{
			MakeBlock(false);
			List<CommunityMessageItem> communityMessages = Toolbox.Instance.PlayerObserverData.PlayerData.CommunityMessages;

			if (communityMessages != null && _invitationMessageToRefuse != null)
			{
				int removedInvitationIndex = communityMessages.FindIndex(m => m.Id == _invitationMessageToRefuse.Id);
				if (removedInvitationIndex != -1)
				{
					communityMessages.RemoveAt(removedInvitationIndex);
				}
				_invitationMessageToRefuse = null;
			}

			if (OnCommunityMessagesUpdated != null)
			{
				OnCommunityMessagesUpdated(communityMessages);
			}
		}

		/// <summary>
		/// Records the request locally as an outgoing CommunityRequest message stamped with the
		/// current time, creating the message list if absent. It then asks for the waiting window;
		/// the player does not become a member here.
		/// </summary>
		public void CommunitySendRequestToJoinTheirCommunityServerAnswer(CommunityItem_Proto communityProto)
		{
			MakeBlock(false);

			var yourMessageToCommunity = new CommunityMessageItem(new CommunityMessageItem_Proto()
			{
				MessageType = CommunityMessageType.WE_JOIN_REQUEST,
				Community = communityProto,
				Date = TimeUtils.CalculateNowTime()
			});

			PlayerData pd = Toolbox.Instance.PlayerObserverData.PlayerData;
			if (pd.CommunityMessages == null)
			{
				pd.CommunityMessages = new List<CommunityMessageItem>();
			}
			pd.CommunityMessages.Add(yourMessageToCommunity);
			if (ShowNowYouWaitDetailViewWindow != null)
			{
				ShowNowYouWaitDetailViewWindow();
			}
		}

		/// <summary>
		/// Removes the handled request from the player's messages, then adds the request's player
		/// to the locally held member list of the current community.
		/// </summary>
		public void CommunityAcceptThatPlayerInMyCommunityServerAnswer(CommunityMessageItem message)
		{
			MakeBlock(false);
			PlayerData pd = Toolbox.Instance.PlayerObserverData.PlayerData;
			//removing from list of messages
			if (_messageToDeleteAfterAcceptiongPlayerToMyCommunity != null)
			{
				List<CommunityMessageItem> playerMessages = pd.CommunityMessages;

				int removedInvitationIndex = playerMessages.FindIndex(m => _messageToDeleteAfterAcceptiongPlayerToMyCommunity.Id == m.Id);
				if (removedInvitationIndex != -1)
				{
					playerMessages.RemoveAt(removedInvitationIndex);
				}

				_messageToDeleteAfterAcceptiongPlayerToMyCommunity = null;
			}
			pd.CurrentCommunity.Members.Add(message.Player);
			MakeUpdate();
		}

		/// <summary>
		/// The new community comes from the server, and the player's role is read from their own
		/// entry in its member list. No block is released here.
		/// </summary>
		public void CommunityIWasAcceptedToTheirCommunityServerAnswer(CommunityItem myNewCommunity)
		{
			PlayerData pd = Toolbox.Instance.PlayerObserverData.PlayerData;
			pd.CurrentCommunity = myNewCommunity;
			FriendableItem me = myNewCommunity.Members.Find(m => m.Id.Value.Equals(pd.Id));
			pd.CommunityRole = me.CommunityRole;
			MakeUpdate();
			if (OnCommunityMebershipChanged != null)
			{
				OnCommunityMebershipChanged(true);
			}
		}

		/// <summary>
		/// The id to remove comes from the answer itself rather than from a stored field. Listeners
		/// are notified even when nothing matched.
		/// </summary>
		public void CommunityRefuseThatPlayerToJoinToMyCommunityServerAnswer(long messageToRemoveId)
		{
			MakeBlock(false);
			var communityMessages = Toolbox.Instance.PlayerObserverData.PlayerData.CommunityMessages;
			if (communityMessages != null)
			{
				int removedInvitationIndex = communityMessages.FindIndex(m => m.Id == messageToRemoveId);
				if (removedInvitationIndex != -1)
				{
					communityMessages.RemoveAt(removedInvitationIndex);
				}
			}
			if (OnCommunityMessagesUpdated != null)
			{
				OnCommunityMessagesUpdated(communityMessages);
			}
		}

		private void RestoreServerQuery()
		{
			var message = new AirTempleMessage_Proto();
			message.Function = AirTempleFunction.AIR_TEMPLE_RESTORE;

			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.AIR_TEMPLE, message);
		}

		//отправка запроса на поиск сообщества в бд
		private void CommunitySearchServerQuery(string input)
		{
			var message = new AirTempleMessage_Proto();
			message.Function = AirTempleFunction.AIR_TEMPLE_COMMUNITY_SEARCH;
			message.CommunityList = new List<CommunityItem_Proto>();
			// The search text travels in the Title of a single, otherwise empty community proto.
			message.CommunityList.Add(new CommunityItem_Proto() { Title = input });

			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.AIR_TEMPLE, message);
		}

		//отправка запроса на сервер для получения списка сообществ
		private void CommunityListServerQuery()
		{
			var message = new AirTempleMessage_Proto();
			message.Function = AirTempleFunction.AIR_TEMPLE_COMMUNITY_LIST;
			// The language comes from NGUI's current Localization language. It is sent as the
			// integer value of its SystemLanguage key in an otherwise empty community proto.
			KeyValuePair<SystemLanguage, LanguageCustomSettings.LanguageData> languageData = LanguageCustomSettings.TryToGetLangData(Localization.language);

			var community = new CommunityItem_Proto();
			community.Language = (int)languageData.Key;

			message.CommunityList = new List<CommunityItem_Proto>();
			message.CommunityList.Add(community);

			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.AIR_TEMPLE, message);
		}

		//отправка запроса о создании сообщества в бд
		private void CommunityCreateServerQuery(CommunityItem community)
		{
			var message = new AirTempleMessage_Proto();
			message.Function = AirTempleFunction.AIR_TEMPLE_COMMUNITY_CREATE;
			message.CommunityList = new List<CommunityItem_Proto>();
			// Members are left out of the create request.
			message.CommunityList.Add(community.ToProtoExceptMembers());

			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.AIR_TEMPLE, message);
		}

		//отправка запроса на вступление в сообщество
		private void CommunityJoinServerQuery(long communityId)
		{
			var message = new AirTempleMessage_Proto();
			message.Function = AirTempleFunction.AIR_TEMPLE_COMMUNITY_JOIN;
			message.CommunityList = new List<CommunityItem_Proto>()
			{
				new CommunityItem_Proto()
				{
					// Only the Id is set; the server needs nothing else to join.
					Id = communityId
				}
			};

			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.AIR_TEMPLE, message);
		}

		//посылаем запрос на подачу заявки на вступление в закрытое сообщество на сервер
		private void CommunitySendRequestToJoinTheirCommunityServerQuery(long communityId)
		{
			var message = new AirTempleMessage_Proto();
			message.Function = AirTempleFunction.AIR_TEMPLE_COMMUNITY_REQUEST_JOIN_CLOSE_COMMUNITY;
			// Closed-community requests use the CommunityId field, not CommunityList.
			message.CommunityId = communityId;

			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.AIR_TEMPLE, message);
		}

		//отправка запроса на выход из сообщества
		private void CommunityLeaveServerQuery()
		{
			var message = new AirTempleMessage_Proto();
			message.Function = AirTempleFunction.AIR_TEMPLE_COMMUNITY_LEAVE;

			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.AIR_TEMPLE, message);
		}

		//отправка запроса на получения информации сообщества
		private void CommunityInfoServerQuery(long communityId)
		{
			var message = new AirTempleMessage_Proto();
			message.Function = AirTempleFunction.AIR_TEMPLE_COMMUNITY_INFO;
			message.CommunityList = new List<CommunityItem_Proto>();
			message.CommunityList.Add(new CommunityItem_Proto() { Id = communityId });

			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.AIR_TEMPLE, message);
		}

		//посылаем запрос о редактировании сообщества
		private void CommunityEditServerQuery(CommunityItem community)
		{
			var message = new AirTempleMessage_Proto();
			message.Function = AirTempleFunction.AIR_TEMPLE_COMMUNITY_EDIT;
			message.CommunityList = new List<CommunityItem_Proto>();
			message.CommunityList.Add(community.ToProtoExceptMembers());

			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.AIR_TEMPLE, message);
		}

		//посылаем запрос о выгонке игрока из сообщества
		private void CommunityExpellMemberServerQuery(string memberToExpellId)
		{
			var message = new AirTempleMessage_Proto();
			message.Function = AirTempleFunction.AIR_TEMPLE_COMMUNITY_EXPEL_MEMBER;
			message.CommunityList = new List<CommunityItem_Proto>();

			message.CommunityList.Add(new CommunityItem_Proto()
			{
				Members = new List<FriendableItem_Proto>()
				{
					new FriendableItem_Proto()
					{
						// The member to expel is identified by a Net-type user id inside a
						// one-member community proto.
						Id = new UserId_Proto()
						{
							Type = UserIdType.USER_INTERNAL_ID,
							Value = memberToExpellId
						}
					}
				}
			});

			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.AIR_TEMPLE, message);
		}

		//посылаем запрос о смене статуса игрока в сообществе
		private void CommunityChangeMemberRoleServerQuery(string memberId, CommunityRole newRole)
		{
			var message = new AirTempleMessage_Proto();
			message.Function = AirTempleFunction.AIR_TEMPLE_COMMUNITY_CHANGE_MEMBER_ROLE;
			message.CommunityList = new List<CommunityItem_Proto>();

			message.CommunityList.Add(new CommunityItem_Proto()
			{
				Members = new List<FriendableItem_Proto>()
				{
					new FriendableItem_Proto()
					{
						// Has the same shape as expelling, with the requested role placed on the
						// member entry.
						Id = new UserId_Proto()
						{
							Type = UserIdType.USER_INTERNAL_ID,
							Value = memberId
						},
						CommunityRole = newRole
					}
				}
			});

			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.AIR_TEMPLE, message);
		}

		//запрос на сервер об обновлении сообщений для текущего пользователя
		private void CommunityListMessagesServerQuery()
		{
			var message = new AirTempleMessage_Proto();
			message.Function = AirTempleFunction.AIR_TEMPLE_COMMUNITY_LIST_MESSAGES;

			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.AIR_TEMPLE, message);
		}

		//отправка запроса на приглашение игрока в сообщество
		private void CommunityInvitePlayerServerQuery(string playerId)
		{
			var message = new AirTempleMessage_Proto();
			message.Function = AirTempleFunction.AIR_TEMPLE_COMMUNITY_INVITE;
			// The invited player's id goes in the Friend field.
			message.Friend = playerId;

			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.AIR_TEMPLE, message);
		}

		private void CommunityAcceptInvitationToJoinToTheirCommunityServerQuery(long messageId)
		{
			var message = new AirTempleMessage_Proto();
			message.Function = AirTempleFunction.AIR_TEMPLE_COMMUNITY_ACCEPT_INVITE;
			// Invitation replies send only the message Id.
			message.MessageId = messageId;

			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.AIR_TEMPLE, message);
		}

		private void CommunityRefuseInvitationToJoinToTheirCommunityServerQuery(long messageId)
		{
			var message = new AirTempleMessage_Proto();
			message.Function = AirTempleFunction.AIR_TEMPLE_COMMUNITY_REFUSE_INVITE;
			message.MessageId = messageId;

			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.AIR_TEMPLE, message);
		}

		//запрос на сервер, что он подтверждает добавление игрока своего сообщества
		private void CommunityAcceptThatPlayerInMyCommunityServerQuery(CommunityMessageItem message)
		{
			var query = new AirTempleMessage_Proto();
			query.Function = AirTempleFunction.AIR_TEMPLE_COMMUNITY_ACCEPT_JOIN_CLOSE_COMMUNITY;
			query.MessageId = message.Id;

			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.AIR_TEMPLE, query);
		}

		//запрос на сервер, что он отказывает в добавлении игрока в своё сообщество
		private void CommunityRefuseThatPlayerToJoinToMyCommunityServerQuery(CommunityMessageItem message)
		{
			var query = new AirTempleMessage_Proto();
			query.Function = AirTempleFunction.AIR_TEMPLE_COMMUNITY_REFUSE_JOIN_CLOSE_COMMUNITY;
			query.MessageId = message.Id;

			RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.AIR_TEMPLE, query);
		}
	}
}
