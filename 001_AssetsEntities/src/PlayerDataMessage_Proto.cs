/*
 * Carries one player-data request or reply as a protobuf-net message. Function selects the
 * operation, the optional strings, order lists and tutorial fields carry its data, and Error
 * reports the outcome. Only Function is required. Every other field is left off the wire when it
 * holds its default or is an empty list, and an absent field reads back as that default.
 */
namespace Assets.Entities {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerDataMessage_Proto")]
  public class PlayerDataMessage_Proto : ProtoBuf.IExtensible {
    /// <summary>
    /// The enum is written as a varint of its underlying integer. Because tag 1 is required, it is
    /// sent even when it holds the enum's zero value.
    /// </summary>
    private PlayerDataFunction _Function;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public PlayerDataFunction Function {
      get { return _Function; }
      set { _Function = value; }
    }

    private string _Username = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Username", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string Username {
      get { return _Username; }
      set { _Username = value; }
    }

    private string _AvatarName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"AvatarName", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string AvatarName {
      get { return _AvatarName; }
      set { _AvatarName = value; }
    }

    /// <summary>
    /// Each order is a separate tag-4 sub-message. The list starts empty, so a message without
    /// orders yields an empty list, not null.
    /// </summary>
    private global::System.Collections.Generic.List<OrderItem_Proto> _NewOrders = new global::System.Collections.Generic.List<OrderItem_Proto>();
    [global::ProtoBuf.ProtoMember(4, Name=@"NewOrders", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<OrderItem_Proto> NewOrders {
      get { return _NewOrders; }
      set { _NewOrders = value; }
    }

    /// <summary>
    /// These cells are kept in their own tag-5 list. Nothing in this class ties an element here to
    /// an element of NewOrders by position.
    /// </summary>
    private global::System.Collections.Generic.List<OrderTreeCellItem_Proto> _NewOrdersCells = new global::System.Collections.Generic.List<OrderTreeCellItem_Proto>();
    [global::ProtoBuf.ProtoMember(5, Name=@"NewOrdersCells", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<OrderTreeCellItem_Proto> NewOrdersCells {
      get { return _NewOrdersCells; }
      set { _NewOrdersCells = value; }
    }

    private int _TutorialStageName = (int)0;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"TutorialStageName", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int TutorialStageName {
      get { return _TutorialStageName; }
      set { _TutorialStageName = value; }
    }

    /// <summary>
    /// Only true is written, because false is the default and is omitted.
    /// </summary>
    private bool _IsTutorialStageSkip = false;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"IsTutorialStageSkip", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(false)]
    public bool IsTutorialStageSkip {
      get { return _IsTutorialStageSkip; }
      set { _IsTutorialStageSkip = value; }
    }

    /// <summary>
    /// Error starts as PLAYER_DATA_MISSING_DATA, matching its DefaultValue. A message that never
    /// sets Error, or arrives without tag 8, reads as PLAYER_DATA_MISSING_DATA, and that value
    /// itself is never written.
    /// </summary>
    private PlayerDataError _Error = PlayerDataError.PLAYER_DATA_MISSING_DATA;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PlayerDataError.PLAYER_DATA_MISSING_DATA)]
    public PlayerDataError Error {
      get { return _Error; }
      set { _Error = value; }
    }

    /// <summary>
    /// Keeps undeclared wire fields so they survive a round trip.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
