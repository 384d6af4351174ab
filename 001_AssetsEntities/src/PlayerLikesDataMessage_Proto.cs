/*
 * Carries a player-likes request or reply over protobuf-net. Function picks the operation,
 * TargetPlayerId and PlayerIds name the players involved, LikesCount returns a count, and Error
 * gives the outcome. Only Function is required; the other fields are omitted at their defaults and
 * fall back to them when absent.
 */
namespace Assets.Entities {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerLikesDataMessage_Proto")]
  public class PlayerLikesDataMessage_Proto : ProtoBuf.IExtensible {
    private PlayerLikesDataFunction _Function;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public PlayerLikesDataFunction Function {
      get { return _Function; }
      set { _Function = value; }
    }

    private string _TargetPlayerId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"TargetPlayerId", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string TargetPlayerId {
      get { return _TargetPlayerId; }
      set { _TargetPlayerId = value; }
    }

    /// <summary>
    /// Each id is written as its own tag-3 string, in list order. An empty list writes nothing and
    /// reads back as an empty list.
    /// </summary>
    private global::System.Collections.Generic.List<string> _PlayerIds = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(3, Name=@"PlayerIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> PlayerIds {
      get { return _PlayerIds; }
      set { _PlayerIds = value; }
    }

    private int _LikesCount = (int)0;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"LikesCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int LikesCount {
      get { return _LikesCount; }
      set { _LikesCount = value; }
    }

    /// <summary>
    /// Defaults to LIKE_MISSING_DATA both on construction and when tag 5 is absent, so that value
    /// is never sent.
    /// </summary>
    private PlayerLikesDataError _Error = PlayerLikesDataError.LIKE_MISSING_DATA;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(PlayerLikesDataError.LIKE_MISSING_DATA)]
    public PlayerLikesDataError Error {
      get { return _Error; }
      set { _Error = value; }
    }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
