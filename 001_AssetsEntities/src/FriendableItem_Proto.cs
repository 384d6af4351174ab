/*
 * Describes one friend entry as a protobuf-net message: a required UserId_Proto at tag 1, plus
 * optional level, display name, avatar sprite, help flag, community icon, nested friendship
 * status, community role and last-activity value. Each optional member pairs a field initializer
 * with an identical DefaultValue. A value equal to its default is therefore left out on write, and
 * an absent tag reads back as that same default.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Assets.Entities
{
  [Serializable, ProtoContract(Name="FriendableItem_Proto")]
  public class FriendableItem_Proto : IExtensible
  {
    private UserId_Proto _Id;
    private IExtension extensionObject;
    private int _Level = 0;
    
    /// <summary>
    /// Level and LastActivity use TwosComplement, a plain varint. A value of 0 is omitted from the
    /// stream, and a negative value would take ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(0)]
    public int Level
    {
      get { return this._Level; }
      set { this._Level = value; }
    }
    private string _Name = "";
    
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="Name", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string Name
    {
      get { return this._Name; }
      set { this._Name = value; }
    }
    private string _AvatarSprite = "";
    
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="AvatarSprite", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string AvatarSprite
    {
      get { return this._AvatarSprite; }
      set { this._AvatarSprite = value; }
    }
    private bool _NeedsHelp = false;
    
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="NeedsHelp", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(false)]
    public bool NeedsHelp
    {
      get { return this._NeedsHelp; }
      set { this._NeedsHelp = value; }
    }
    private CommunityIconItem_Proto _CommunityIcon = null;
    
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="CommunityIcon", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public CommunityIconItem_Proto CommunityIcon
    {
      get { return this._CommunityIcon; }
      set { this._CommunityIcon = value; }
    }
    /// <summary>
    /// Reuses the FriendFriendshipStatus_Proto message. Null means tag 7 is absent, so readers must
    /// not assume a status exists.
    /// </summary>
    private FriendFriendshipStatus_Proto _FriendshipStatus = null;
    
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="FriendshipStatus", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public FriendFriendshipStatus_Proto FriendshipStatus
    {
      get { return this._FriendshipStatus; }
      set { this._FriendshipStatus = value; }
    }
    /// <summary>
    /// The initializer and DefaultValue both name REGULAR. If one changed without the other, a role
    /// equal to the attribute's default would be dropped on write and read back as the
    /// initializer's value.
    /// </summary>
    private CommunityRole _CommunityRole = Assets.Entities.CommunityRole.REGULAR;
    
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="CommunityRole", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(Assets.Entities.CommunityRole.REGULAR)]
    public CommunityRole CommunityRole
    {
      get { return this._CommunityRole; }
      set { this._CommunityRole = value; }
    }
    private int _LastActivity = 0;
    
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="LastActivity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(0)]
    public int LastActivity
    {
      get { return this._LastActivity; }
      set { this._LastActivity = value; }
    }

    /// <summary>
    /// Id is declared last but carries tag 1. It is the only required member, and with no
    /// initializer it stays null until it is set or read.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name="Id", DataFormat = DataFormat.Default)]
    public UserId_Proto Id
    {
      get { return this._Id; }
      set { this._Id = value; }
    }
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
