/*
 * Turns protobuf records for player groups and group messages into game objects, and turns a group
 * back into a record. CommunityMessageItem copies the message fields and, when they are present,
 * builds a nested group through CommunityItem and a player through FriendableItem. CommunityItem
 * copies the group settings, wraps the icon and rebuilds the member list. ToProtoExceptMembers
 * sends the editable settings back in a new record.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Entities;
using UnityEngine;

public class CommunityMessageItem
{
	public CommunityMessageItem(CommunityMessageItem_Proto proto)
	{
		MessageType = proto.MessageType;
		Date = proto.Date;
		Id = proto.Id;
		// Community and Player stay null when the record has none, so readers must check them
		// before use.
		if (proto.Community != null)
		{
			Community = new CommunityItem(proto.Community);
		}
		Message = proto.Message;
		if (proto.Player != null)
		{
			Player = new FriendableItem(proto.Player);
		}
	}
	
	public long Id { get; private set; }

	public CommunityMessageType MessageType { get; private set; }

	public int Date { get; private set; }

	public CommunityItem Community { get; set; }

	public string Message{ get; set; }

	public FriendableItem Player { get; set; }
}

namespace Assets.Entities
{
	public class CommunityItem : Item
	{

		public CommunityItem(CommunityItem_Proto item)
		{
			// On a null record the constructor logs and returns early, so Id stays 0 and Members
			// and the strings stay null.
			if (item == null)
			{
				SystemInformationController.Debug("Community item: " + item + " is NULL", false);
				return;
			}
			Id = item.Id;
			ClosureDegree = item.ClosureDegree;
			Icon = new CommunityIconItem(item.Icon);
			Description = item.Description;
			// The record carries the language as an int; ToProtoExceptMembers casts it back the
			// same way.
			Language = (SystemLanguage)item.Language;
			MaxPlayersCount = item.MaxPlayersCount;
			MinLevelToJoin = item.MinLevelToJoin;
			Title = item.Title;
			// CommunityTag is filled from the record's Hash field and has no other setter.
			CommunityTag = item.Hash;

			// For any non-null record Members is never null; it is empty when the record lists no
			// members.
			Members = new List<FriendableItem>();
			if (item.Members != null)
			{
				List<FriendableItem_Proto> _members = item.Members;
				Members.Capacity = _members.Count;
				for (int i = 0; i < _members.Count; i++)
				{
					Members.Add(new FriendableItem(_members[i]));
				}
			}
		}

		public long Id { get; set; }

		public ClosureDegree ClosureDegree { get; set; }

		public CommunityIconItem Icon { get; set; }

		public string Description { get; set; }

		public SystemLanguage Language { get; set; }

		public int MaxPlayersCount { get; set; }

		public int MinLevelToJoin { get; set; }

		public string Title { get; set; }

		public List<FriendableItem> Members { get; set; }

		public string CommunityTag { get; private set; }

		/// <summary>
		/// The constructor never sets this, so it stays 0 until a caller assigns it.
		/// </summary>
		public int LastUpdateTime { get; set; }

		/// <summary>
		/// Read from shared game constants on every access, so every group reports the same cost.
		/// </summary>
		public List<Requirement> TollForCreation
		{
			get
			{
				return Toolbox.Instance.AdminData.GameConstant.CommunityCreateToll;
			}
		}

		/// <summary>
		/// Leaves out Members, CommunityTag and LastUpdateTime.
		/// </summary>
		public CommunityItem_Proto ToProtoExceptMembers()
		{
			return new CommunityItem_Proto { Id = Id, Title = Title, ClosureDegree = ClosureDegree, Description = Description, Language = (Int32)Language, MaxPlayersCount = MaxPlayersCount, MinLevelToJoin = MinLevelToJoin, Icon = Icon.ToProto() };
		}
	
	}
}
