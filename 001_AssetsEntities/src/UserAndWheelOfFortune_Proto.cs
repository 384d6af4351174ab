/*
 * Defines protobuf-net message contracts and holds no logic of its own: a serializer reads and
 * writes each class through its ProtoMember attributes, matching fields by tag number.
 * UserMessage_Proto is the larger envelope. It nests UserId_Proto, UserLoginAdditionalInformation,
 * UserAdminDataInformation_Proto, UserSpecialIdData_Proto and UserLinkedAccountData_Proto, plus
 * types declared elsewhere. The wheel contracts are WheelOfFortuneType_Proto,
 * WheelOfFortuneCellType_Proto and WheelOfFortuneItem_Proto. Of these, WheelOfFortuneItem_Proto
 * shares WheelOfFortuneCellItem_Proto with WheelOfFortuneMessage_Proto. Every class keeps its own
 * extension store, so fields it does not declare survive a decode and re-encode, and no call order
 * is needed beyond setting required members before encoding.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace Assets.Entities
{
	/// <summary>
	/// The Name given to ProtoContract is the message name used when a .proto schema is produced;
	/// it is not part of the binary data. Function at tag 1 is the only required member here. Every
	/// other member is optional or repeated, so a message carrying only Function is well formed.
	/// </summary>
	[global::System.Serializable, ProtoBuf.ProtoContract(Name = @"UserMessage_Proto")]
	public class UserMessage_Proto : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// A required enum is written on every encode, even at its zero value, as a varint of its
		/// integer value. Renumbering the enum's members changes what already encoded data decodes
		/// to.
		/// </summary>
		private Assets.Entities.UserFunction _Function;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Assets.Entities.UserFunction Function
		{
			get { return _Function; }
			set { _Function = value; }
		}
		/// <summary>
		/// This optional int has a DefaultValue equal to its initializer. A value of 0 is left off
		/// the wire, and a missing tag 2 reads back as 0, so 0 and absent cannot be told apart. For
		/// example, Platform = 3 writes tag 2 with varint 3, while Platform = 0 writes nothing. The
		/// initializer and DefaultValue must stay equal, or a round trip would change the value.
		/// </summary>
		private int _Platform = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Platform", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
		public int Platform
		{
			get { return _Platform; }
			set { _Platform = value; }
		}
		/// <summary>
		/// Optional sub-message members start null. A null sub-message writes nothing, and a read
		/// leaves the field null unless tag 3 is present. Callers must null-check UserId and the
		/// other sub-message members below before use.
		/// </summary>
		private Assets.Entities.UserId_Proto _UserId = null;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"UserId", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(Assets.Entities.UserId_Proto))]
		public Assets.Entities.UserId_Proto UserId
		{
			get { return _UserId; }
			set { _UserId = value; }
		}
		private Assets.Entities.UserLoginAdditionalInformation _AdditionalLoginData = null;
		/// <summary>
		/// ProtoMemberAttribute and the shorter ProtoMember used above name the same attribute
		/// class, since C# lets the Attribute suffix be dropped. The two spellings encode
		/// identically.
		/// </summary>
		[global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"AdditionalLoginData", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(Assets.Entities.UserLoginAdditionalInformation))]
		public Assets.Entities.UserLoginAdditionalInformation AdditionalLoginData
		{
			get { return _AdditionalLoginData; }
			set { _AdditionalLoginData = value; }
		}
		private Assets.Entities.UserAdminDataInformation_Proto _AdminDataInformation = null;
		[global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"AdminDataInformation", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(Assets.Entities.UserAdminDataInformation_Proto))]
		public Assets.Entities.UserAdminDataInformation_Proto AdminDataInformation
		{
			get { return _AdminDataInformation; }
			set { _AdminDataInformation = value; }
		}
		private Assets.Entities.DynamicData_Proto _DynamicData = null;
		[global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"DynamicData", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(DynamicData_Proto))]
		public Assets.Entities.DynamicData_Proto DynamicData
		{
			get { return _DynamicData; }
			set { _DynamicData = value; }
		}
		/// <summary>
		/// Strings start empty, and an empty value is not written. A read without tag 7 leaves the
		/// empty string rather than null.
		/// </summary>
		private string _QueryId = "";
		[global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"QueryId", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
		public string QueryId
		{
			get { return _QueryId; }
			set { _QueryId = value; }
		}
		private string _ClientVersion = "";
		[global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"ClientVersion", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
		public string ClientVersion
		{
			get { return _ClientVersion; }
			set { _ClientVersion = value; }
		}
		private Assets.Entities.GameConstantVersion_Proto _ServerVersion = null;
		[global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"ServerVersion", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(Assets.Entities.GameConstantVersion_Proto))]
		public Assets.Entities.GameConstantVersion_Proto ServerVersion
		{
			get { return _ServerVersion; }
			set { _ServerVersion = value; }
		}
		/// <summary>
		/// This repeated member has no IsRequired. Each element is written under tag 10 in list
		/// order, and an empty list writes nothing. The list is created up front so the getter is
		/// non-null on a fresh instance, and decoded elements are added to the list found there.
		/// </summary>
		private List<Assets.Entities.UserSpecialIdData_Proto> _SpecialIdData = new List<Assets.Entities.UserSpecialIdData_Proto>();
		[global::ProtoBuf.ProtoMemberAttribute(10, Name = @"SpecialIdData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Assets.Entities.UserSpecialIdData_Proto> SpecialIdData
		{
			get { return _SpecialIdData; }
			set { _SpecialIdData = value; }
		}
		private bool _IsAuthorising = false;
		[global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = @"IsAuthorising", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(bool))]
		public bool IsAuthorising
		{
			get { return _IsAuthorising; }
			set { _IsAuthorising = value; }
		}
		private Assets.Entities.UserLinkedAccountData_Proto _LinkedAccountData = null;
		[global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = @"LinkedAccountData", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(Assets.Entities.UserLinkedAccountData_Proto))]
		public Assets.Entities.UserLinkedAccountData_Proto LinkedAccountData
		{
			get { return _LinkedAccountData; }
			set { _LinkedAccountData = value; }
		}
		/// <summary>
		/// IdOfUserToDelete reuses the UserId_Proto type under its own tag 13. Tag 3 and tag 13 are
		/// distinct fields and never overwrite each other on decode.
		/// </summary>
		private Assets.Entities.UserId_Proto _IdOfUserToDelete = null;
		[global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name = @"IdOfUserToDelete", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(Assets.Entities.UserId_Proto))]
		public Assets.Entities.UserId_Proto IdOfUserToDelete
		{
			get { return _IdOfUserToDelete; }
			set { _IdOfUserToDelete = value; }
		}
		/// <summary>
		/// Friendable entries arrive under tag 14 in the order they were written. The element count
		/// is simply how many tag-14 entries appear, with no separate count on the wire.
		/// </summary>
		private List<Assets.Entities.FriendableItem_Proto> _ListOfFriendableData = new List<Assets.Entities.FriendableItem_Proto>();
		[global::ProtoBuf.ProtoMemberAttribute(14, Name = @"ListOfFriendableData", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Assets.Entities.FriendableItem_Proto> ListOfFriendableData
		{
			get { return _ListOfFriendableData; }
			set { _ListOfFriendableData = value; }
		}
		/// <summary>
		/// Error's default is the named member USER_MISSING_DATA, set in both the initializer and
		/// DefaultValue. A fresh instance reports it, a message omitting tag 15 decodes to it, and
		/// setting Error to it means tag 15 is not written at all.
		/// </summary>
		private Assets.Entities.UserError _Error = Assets.Entities.UserError.USER_MISSING_DATA;
		[global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name = @"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(Assets.Entities.UserError.USER_MISSING_DATA)]
		public Assets.Entities.UserError Error
		{
			get { return _Error; }
			set { _Error = value; }
		}
		/// <summary>
		/// Holds fields the decoder met that this class does not declare, so they survive a decode
		/// and re-encode. It stays null until an extension store is first requested with
		/// createIfMissing set.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// This is an explicit IExtensible implementation, so it is reachable only through the
		/// interface. Extensible.GetExtensionObject allocates the store into the ref field only
		/// when createIfMissing is true; otherwise it returns the current value, possibly null. The
		/// same body repeats in every contract below.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// Pairs a required Type with an optional Value string, so an instance whose Value is empty
	/// writes only tag 1. UserMessage_Proto uses this type for UserId and IdOfUserToDelete.
	/// UserSpecialIdData_Proto uses it for its input and outputs.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UserId_Proto")]
	public class UserId_Proto : global::ProtoBuf.IExtensible
	{
		private Assets.Entities.UserIdType _Type;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Assets.Entities.UserIdType Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		private string _Value = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Value", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
		public string Value
		{
			get { return _Value; }
			set { _Value = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Relates one InputId to a list of OutputIds. InputId is required but has no initializer, so a
	/// fresh instance holds null until it is assigned.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UserSpecialIdData_Proto")]
	public class UserSpecialIdData_Proto : global::ProtoBuf.IExtensible
	{
		private Assets.Entities.UserId_Proto _InputId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"InputId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Assets.Entities.UserId_Proto InputId
		{
			get { return _InputId; }
			set { _InputId = value; }
		}
		private List<Assets.Entities.UserId_Proto> _OutputIds = new List<Assets.Entities.UserId_Proto>();
		[global::ProtoBuf.ProtoMember(2, Name = @"OutputIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Assets.Entities.UserId_Proto> OutputIds
		{
			get { return _OutputIds; }
			set { _OutputIds = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// All six members are required ints with no DefaultValue, so each is written on every encode,
	/// zeros included. Under TwosComplement a negative value such as Level = -1 takes ten bytes on
	/// the wire, where a ZigZag format would take one.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UserLinkedAccountData_Proto")]
	public class UserLinkedAccountData_Proto : global::ProtoBuf.IExtensible
	{
		private Assets.Entities.UserIdType _TypeOfUserId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"TypeOfUserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Assets.Entities.UserIdType TypeOfUserId
		{
			get { return _TypeOfUserId; }
			set { _TypeOfUserId = value; }
		}
		private int _Level;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Level
		{
			get { return _Level; }
			set { _Level = value; }
		}
		private int _LastPlayedTime;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"LastPlayedTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int LastPlayedTime
		{
			get { return _LastPlayedTime; }
			set { _LastPlayedTime = value; }
		}
		private int _ExpirienceCount;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"ExpirienceCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int ExpirienceCount
		{
			get { return _ExpirienceCount; }
			set { _ExpirienceCount = value; }
		}
		private int _CoinsCount;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"CoinsCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CoinsCount
		{
			get { return _CoinsCount; }
			set { _CoinsCount = value; }
		}
		private int _CrystallsCount;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"CrystallsCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CrystallsCount
		{
			get { return _CrystallsCount; }
			set { _CrystallsCount = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Both members are optional strings omitted when empty. An instance with both empty and no
	/// extension data therefore encodes to zero bytes.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UserLoginAdditionalInformation")]
	public class UserLoginAdditionalInformation : global::ProtoBuf.IExtensible
	{
		private string _DeviceID = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"DeviceID", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
		public string DeviceID
		{
			get { return _DeviceID; }
			set { _DeviceID = value; }
		}
		private string _SessionTicket = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"SessionTicket", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
		public string SessionTicket
		{
			get { return _SessionTicket; }
			set { _SessionTicket = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
	
	/// <summary>
	/// IsCorrect defaults to false and is omitted when false. A decoded false may therefore mean
	/// either an explicit false or an absent field.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"UserAdminDataInformation_Proto")]
	public class UserAdminDataInformation_Proto : global::ProtoBuf.IExtensible
	{
		private bool _IsCorrect = false;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"IsCorrect", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(bool))]
		public bool IsCorrect
		{
			get { return _IsCorrect; }
			set { _IsCorrect = value; }
		}
		private string _UrlForDownload = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"UrlForDownload", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
		public string UrlForDownload
		{
			get { return _UrlForDownload; }
			set { _UrlForDownload = value; }
		}
		private string _Tocken = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"Tocken", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
		public string Tocken
		{
			get { return _Tocken; }
			set { _Tocken = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}



	/// <summary>
	/// Eight of the ten members are required. PrefabForScene and CharacterOwner are optional and
	/// are omitted at their defaults, the empty string and 0. Name is required but starts null,
	/// unlike the string members that are initialized to empty.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"WheelOfFortuneType_Proto")]
	public class WheelOfFortuneType_Proto : global::ProtoBuf.IExtensible
	{
		private int _Id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
		private string _Name;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		/// <summary>
		/// Shape is a repeated list of Vector3_Proto from Assets.Common, written under tag 3 in
		/// list order. The number of points is whatever the list holds when encoded.
		/// </summary>
		private List<Assets.Common.Vector3_Proto> _Shape = new List<Assets.Common.Vector3_Proto>();
		[global::ProtoBuf.ProtoMember(3, Name = @"Shape", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Assets.Common.Vector3_Proto> Shape
		{
			get { return _Shape; }
			set { _Shape = value; }
		}
		private int _TimeStayAfterUse;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"TimeStayAfterUse", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int TimeStayAfterUse
		{
			get { return _TimeStayAfterUse; }
			set { _TimeStayAfterUse = value; }
		}
		private int _TimeBetweenFreeUsage;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"TimeBetweenFreeUsage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int TimeBetweenFreeUsage
		{
			get { return _TimeBetweenFreeUsage; }
			set { _TimeBetweenFreeUsage = value; }
		}
		private int _TimeToSkipAfterAds;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"TimeToSkipAfterAds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int TimeToSkipAfterAds
		{
			get { return _TimeToSkipAfterAds; }
			set { _TimeToSkipAfterAds = value; }
		}
		private int _BaseJackpotCoef;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"BaseJackpotCoef", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int BaseJackpotCoef
		{
			get { return _BaseJackpotCoef; }
			set { _BaseJackpotCoef = value; }
		}
		private int _LevelAvailable;
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"LevelAvailable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int LevelAvailable
		{
			get { return _LevelAvailable; }
			set { _LevelAvailable = value; }
		}
		private string _PrefabForScene = "";
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue("")]
		public string PrefabForScene
		{
			get { return _PrefabForScene; }
			set { _PrefabForScene = value; }
		}
		private int _CharacterOwner = default(int);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"CharacterOwner", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
		public int CharacterOwner
		{
			get { return _CharacterOwner; }
			set { _CharacterOwner = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Subtype is a required enum and is written even at its zero value. Drop is a repeated list
	/// that produces tag-3 entries only when it has items.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"WheelOfFortuneCellType_Proto")]
	public class WheelOfFortuneCellType_Proto : global::ProtoBuf.IExtensible
	{
		private int _Id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
		private WheelOfFortuneCellSubtype _Subtype;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Subtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public WheelOfFortuneCellSubtype Subtype
		{
			get { return _Subtype; }
			set { _Subtype = value; }
		}
		private List<Assets.Entities.Drop_Proto> _Drop = new List<Assets.Entities.Drop_Proto>();
		[global::ProtoBuf.ProtoMember(3, Name = @"Drop", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Assets.Entities.Drop_Proto> Drop
		{
			get { return _Drop; }
			set { _Drop = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Nine members are required and one is repeated. Most of the state is therefore written on
	/// every encode regardless of value, including both booleans when false, each as a one-byte
	/// varint.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"WheelOfFortuneItem_Proto")]
	public class WheelOfFortuneItem_Proto : global::ProtoBuf.IExtensible
	{
		private int _Id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
		private int _Type;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		/// <summary>
		/// Position is a required sub-message with no initializer. It is null on a fresh instance
		/// until assigned.
		/// </summary>
		private Assets.Common.Vector3_Proto _Position;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Assets.Common.Vector3_Proto Position
		{
			get { return _Position; }
			set { _Position = value; }
		}
		/// <summary>
		/// Cells carries tag 6 though it is declared between tags 3 and 4. Tags, not source
		/// position, identify fields. Declarations can be reordered freely, but changing a tag
		/// number stops previously encoded data from reading into this member.
		/// </summary>
		private List<Assets.Entities.WheelOfFortuneCellItem_Proto> _Cells = new List<Assets.Entities.WheelOfFortuneCellItem_Proto>();
		[global::ProtoBuf.ProtoMember(6, Name = @"Cells", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Assets.Entities.WheelOfFortuneCellItem_Proto> Cells
		{
			get { return _Cells; }
			set { _Cells = value; }
		}
		private int _CountOfRollAttemtsUsed;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"CountOfRollAttemtsUsed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CountOfRollAttemtsUsed
		{
			get { return _CountOfRollAttemtsUsed; }
			set { _CountOfRollAttemtsUsed = value; }
		}
		private int _CountOfStars;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"CountOfStars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CountOfStars
		{
			get { return _CountOfStars; }
			set { _CountOfStars = value; }
		}
		private int _CountOfFreeSpins;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"CountOfFreeSpins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int CountOfFreeSpins
		{
			get { return _CountOfFreeSpins; }
			set { _CountOfFreeSpins = value; }
		}
		private int _StartTimeBetweenUse;
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"StartTimeBetweenUse", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int StartTimeBetweenUse
		{
			get { return _StartTimeBetweenUse; }
			set { _StartTimeBetweenUse = value; }
		}
		private bool _EverydayFreeSpinSpent;
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"EverydayFreeSpinSpent", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool EverydayFreeSpinSpent
		{
			get { return _EverydayFreeSpinSpent; }
			set { _EverydayFreeSpinSpent = value; }
		}
		private bool _WheelDataGenerated;
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"WheelDataGenerated", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool WheelDataGenerated
		{
			get { return _WheelDataGenerated; }
			set { _WheelDataGenerated = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Both WheelOfFortuneItem_Proto.Cells and WheelOfFortuneMessage_Proto.Cells use this type. A
	/// change to its members or tags alters the encoding of both messages.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"WheelOfFortuneCellItem_Proto")]
	public class WheelOfFortuneCellItem_Proto : global::ProtoBuf.IExtensible
	{
		private int _Id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
		private int _Type;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		/// <summary>
		/// RewardForSelect is the only optional member. A null value writes nothing, and a missing
		/// tag 3 leaves it null on decode.
		/// </summary>
		private Assets.Entities.Requirement_Proto _RewardForSelect = null;
		[global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"RewardForSelect", DataFormat = global::ProtoBuf.DataFormat.Default), DefaultValue(default(Assets.Entities.Requirement_Proto))]
		public Assets.Entities.Requirement_Proto RewardForSelect
		{
			get { return _RewardForSelect; }
			set { _RewardForSelect = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Function is required. Id and CellId are optional ints that are both 0 initially and omitted
	/// when 0, so sending Id = 0 and sending no Id decode the same way.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"WheelOfFortuneMessage_Proto")]
	public class WheelOfFortuneMessage_Proto : global::ProtoBuf.IExtensible
	{
		private Assets.Entities.WheelOfFortuneFunction _Function;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public Assets.Entities.WheelOfFortuneFunction Function
		{
			get { return _Function; }
			set { _Function = value; }
		}
		private int _Id = 0;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(0)]
		public int Id
		{
			get { return _Id; }
			set { _Id = value; }
		}
		private int _CellId = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"CellId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(default(int))]
		public int CellId
		{
			get { return _CellId; }
			set { _CellId = value; }
		}
		/// <summary>
		/// Cells here is tag 4, whereas the same list type is tag 6 in WheelOfFortuneItem_Proto.
		/// Tags are scoped per message, so the two do not clash.
		/// </summary>
		private List<Assets.Entities.WheelOfFortuneCellItem_Proto> _Cells = new List<Assets.Entities.WheelOfFortuneCellItem_Proto>();
		[global::ProtoBuf.ProtoMember(4, Name = @"Cells", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<Assets.Entities.WheelOfFortuneCellItem_Proto> Cells
		{
			get { return _Cells; }
			set { _Cells = value; }
		}
		/// <summary>
		/// Error defaults to the named member WHEEL_OF_FORTUNE_MISSING_DATA in both the initializer
		/// and DefaultValue, as in UserMessage_Proto. That value is never written, and any message
		/// without tag 5 decodes to it.
		/// </summary>
		private Assets.Entities.WheelOfFortuneError _Error = Assets.Entities.WheelOfFortuneError.WHEEL_OF_FORTUNE_MISSING_DATA;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), DefaultValue(Assets.Entities.WheelOfFortuneError.WHEEL_OF_FORTUNE_MISSING_DATA)]
		public Assets.Entities.WheelOfFortuneError Error
		{
			get { return _Error; }
			set { _Error = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}
