/*
 * Holds the stored state of one player as a protobuf-net contract. It has scalar fields for
 * identity, level and tutorial progress, the nested Flags, Timers, Analytics and Membership
 * messages, and three lists of generator records. protobuf-net reads and writes each property by
 * its tag number, so the tags define the wire format, not the property names or their order.
 * Renumbering a tag would break data that was already saved or sent. Fields read from the wire
 * whose tags the class does not declare are kept in the extension object, so a read followed by a
 * write does not drop them.
 */
namespace Assets.Entities {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerDataItem_Proto")]
  public class PlayerDataItem_Proto : ProtoBuf.IExtensible {
    private string _Id;
    /// <summary>
    /// Tag 1 is required and has no initializer, so Id stays null on a new instance until it is
    /// assigned or read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Id {
      get { return _Id; }
      set { _Id = value; }
    }

    private string _PublicId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"PublicId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string PublicId {
      get { return _PublicId; }
      set { _PublicId = value; }
    }

    private int _Type;
    /// <summary>
    /// With TwosComplement the int is written as a plain varint. Values 0 to 127 take one byte,
    /// while any negative value takes ten bytes because it is sign-extended to 64 bits.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Type {
      get { return _Type; }
      set { _Type = value; }
    }

    private int _Level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Level {
      get { return _Level; }
      set { _Level = value; }
    }

    private int _TutorialStage;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"TutorialStage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TutorialStage {
      get { return _TutorialStage; }
      set { _TutorialStage = value; }
    }

    /// <summary>
    /// The initializer and the DefaultValue attribute must both hold 0. protobuf-net skips the
    /// field when it equals DefaultValue, and a message without tag 6 leaves the initializer in
    /// place. If the two differed, a value that was skipped as the default would read back as
    /// something else. Every optional field below follows the same pairing.
    /// </summary>
    private int _TutorialStageActionsRepeated = (int)0;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"TutorialStageActionsRepeated", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int TutorialStageActionsRepeated {
      get { return _TutorialStageActionsRepeated; }
      set { _TutorialStageActionsRepeated = value; }
    }

    /// <summary>
    /// An empty nickname is not sent, and an absent tag 7 reads back as an empty string rather than
    /// null.
    /// </summary>
    private string _PlayerNickName = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"PlayerNickName", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string PlayerNickName {
      get { return _PlayerNickName; }
      set { _PlayerNickName = value; }
    }

    private string _AvatarName = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"AvatarName", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string AvatarName {
      get { return _AvatarName; }
      set { _AvatarName = value; }
    }

    /// <summary>
    /// Flags and Timers are required nested messages with no initializer. A newly constructed item
    /// therefore holds null for both until they are assigned or deserialized.
    /// </summary>
    private PlayerDataFlags_Proto _Flags;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"Flags", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PlayerDataFlags_Proto Flags {
      get { return _Flags; }
      set { _Flags = value; }
    }

    private PlayerDataTimers_Proto _Timers;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"Timers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PlayerDataTimers_Proto Timers {
      get { return _Timers; }
      set { _Timers = value; }
    }

    /// <summary>
    /// This optional nested message is null when tag 11 is absent, and a null value is not written.
    /// </summary>
    private PlayerDataAnalytics _Analytics = null;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"Analytics", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public PlayerDataAnalytics Analytics {
      get { return _Analytics; }
      set { _Analytics = value; }
    }

    /// <summary>
    /// This is required, so it is written even when it is 0, unlike the optional time counters that
    /// follow.
    /// </summary>
    private int _CountOfCallHelpForRestorePlant;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"CountOfCallHelpForRestorePlant", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int CountOfCallHelpForRestorePlant {
      get { return _CountOfCallHelpForRestorePlant; }
      set { _CountOfCallHelpForRestorePlant = value; }
    }

    /// <summary>
    /// A missing tag 13 and an explicit 0 both read back as 0, so a reader cannot tell them apart.
    /// </summary>
    private int _StartTimeForRefreshCallHelpForPlant = (int)0;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"StartTimeForRefreshCallHelpForPlant", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int StartTimeForRefreshCallHelpForPlant {
      get { return _StartTimeForRefreshCallHelpForPlant; }
      set { _StartTimeForRefreshCallHelpForPlant = value; }
    }

    private int _StartTimeForRefreshSujestingFriends = (int)0;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"StartTimeForRefreshSujestingFriends", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int StartTimeForRefreshSujestingFriends {
      get { return _StartTimeForRefreshSujestingFriends; }
      set { _StartTimeForRefreshSujestingFriends = value; }
    }

    /// <summary>
    /// This repeated field has no IsRequired. Each element is written as its own tag-15
    /// sub-message, and an empty list writes nothing. Because the list is created up front, an
    /// absent tag leaves it empty rather than null.
    /// </summary>
    private global::System.Collections.Generic.List<GarbageGenerator_Proto> _GarbageGenerator = new global::System.Collections.Generic.List<GarbageGenerator_Proto>();
    [global::ProtoBuf.ProtoMember(15, Name=@"GarbageGenerator", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GarbageGenerator_Proto> GarbageGenerator {
      get { return _GarbageGenerator; }
      set { _GarbageGenerator = value; }
    }

    private global::System.Collections.Generic.List<FriendChestGenerator_Proto> _FriendChestGenerator = new global::System.Collections.Generic.List<FriendChestGenerator_Proto>();
    [global::ProtoBuf.ProtoMember(16, Name=@"FriendChestGenerator", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<FriendChestGenerator_Proto> FriendChestGenerator {
      get { return _FriendChestGenerator; }
      set { _FriendChestGenerator = value; }
    }

    private global::System.Collections.Generic.List<DailyChestGenerator_Proto> _DailyChestGenerator = new global::System.Collections.Generic.List<DailyChestGenerator_Proto>();
    [global::ProtoBuf.ProtoMember(17, Name=@"DailyChestGenerator", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DailyChestGenerator_Proto> DailyChestGenerator {
      get { return _DailyChestGenerator; }
      set { _DailyChestGenerator = value; }
    }

    /// <summary>
    /// This optional nested message is left null when tag 18 is missing, and null is never written.
    /// </summary>
    private PlayerDataItem_Membership_Proto _Membership = null;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"Membership", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public PlayerDataItem_Membership_Proto Membership {
      get { return _Membership; }
      set { _Membership = value; }
    }

    /// <summary>
    /// This is required with no default, so a 0 here is written explicitly, unlike tags 13 and 14.
    /// </summary>
    private int _TimeOfLastActivity;
    [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"TimeOfLastActivity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TimeOfLastActivity {
      get { return _TimeOfLastActivity; }
      set { _TimeOfLastActivity = value; }
    }

    private int _SpecialDropType;
    [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"SpecialDropType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SpecialDropType {
      get { return _SpecialDropType; }
      set { _SpecialDropType = value; }
    }

    /// <summary>
    /// This holds any fields whose tags this contract does not declare. GetExtensionObject hands it
    /// to protobuf-net, creating it lazily only when createIfMissing is true.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
