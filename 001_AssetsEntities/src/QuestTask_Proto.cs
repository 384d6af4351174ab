/*
 * Describes one quest task as a protobuf-net message. It holds the required Type target, an
 * optional single Toll requirement, two optional int ids, a Reward list, a Count, two label texts,
 * progress and completion state, and the TalkAfter dialogue list. Every member except Type is
 * optional. Each optional scalar is left off the wire when it equals its DefaultValue, and it
 * reads back as that value when its tag is absent.
 */
namespace Assets.Entities {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"QuestTask_Proto")]
  public class QuestTask_Proto : ProtoBuf.IExtensible {
    /// <summary>
    /// This is the only required field, written as a varint of the enum's value.
    /// </summary>
    private QuestTaskTarget _Type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public QuestTaskTarget Type {
      get { return _Type; }
      set { _Type = value; }
    }

    /// <summary>
    /// A single optional Requirement_Proto, separate from the Reward list. Null means absent and is
    /// not written.
    /// </summary>
    private Requirement_Proto _Toll = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Toll", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
    public Requirement_Proto Toll {
      get { return _Toll; }
      set { _Toll = value; }
    }

    /// <summary>
    /// TollId1 and TollId2 default to -1 rather than 0. A TwosComplement -1 would take ten bytes,
    /// but because it matches DefaultValue it is omitted entirely. An absent tag 3 or 4 therefore
    /// reads back as -1, while an explicit 0 is written and stays distinct from the default.
    /// </summary>
    private int _TollId1 = (int)-1;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"TollId1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)-1)]
    public int TollId1 {
      get { return _TollId1; }
      set { _TollId1 = value; }
    }

    private int _TollId2 = (int)-1;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"TollId2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)-1)]
    public int TollId2 {
      get { return _TollId2; }
      set { _TollId2 = value; }
    }

    /// <summary>
    /// Each reward is a separate tag-5 sub-message. An empty list is omitted and reads back empty.
    /// </summary>
    private global::System.Collections.Generic.List<Requirement_Proto> _Reward = new global::System.Collections.Generic.List<Requirement_Proto>();
    [global::ProtoBuf.ProtoMember(5, Name=@"Reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Requirement_Proto> Reward {
      get { return _Reward; }
      set { _Reward = value; }
    }

    /// <summary>
    /// A Count of 0 is the default and is not sent.
    /// </summary>
    private int _Count = (int)0;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"Count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int Count {
      get { return _Count; }
      set { _Count = value; }
    }

    /// <summary>
    /// Only true is written; an absent tag 7 reads as false.
    /// </summary>
    private bool _NeedToGenerate = false;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"NeedToGenerate", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(false)]
    public bool NeedToGenerate {
      get { return _NeedToGenerate; }
      set { _NeedToGenerate = value; }
    }

    /// <summary>
    /// An empty text is omitted and an absent tag reads back as an empty string, never null. The
    /// same holds for DetailLabelText.
    /// </summary>
    private string _GeneralLabelText = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"GeneralLabelText", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string GeneralLabelText {
      get { return _GeneralLabelText; }
      set { _GeneralLabelText = value; }
    }

    private string _DetailLabelText = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"DetailLabelText", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string DetailLabelText {
      get { return _DetailLabelText; }
      set { _DetailLabelText = value; }
    }

    /// <summary>
    /// Id has tag 10 even though it is declared late. Only the tag number, not the position in the
    /// class, fixes its place in the format. It is optional, so an Id of 0 is never sent.
    /// </summary>
    private int _Id = (int)0;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int Id {
      get { return _Id; }
      set { _Id = value; }
    }

    /// <summary>
    /// IsCompleted and CanCollectReward are independent flags. Only a true value of either is
    /// written.
    /// </summary>
    private bool _IsCompleted = false;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"IsCompleted", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(false)]
    public bool IsCompleted {
      get { return _IsCompleted; }
      set { _IsCompleted = value; }
    }

    private bool _CanCollectReward = false;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"CanCollectReward", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(false)]
    public bool CanCollectReward {
      get { return _CanCollectReward; }
      set { _CanCollectReward = value; }
    }

    /// <summary>
    /// Progress of 0 is omitted and reads back as 0.
    /// </summary>
    private int _ProgressDone = (int)0;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"ProgressDone", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
    public int ProgressDone {
      get { return _ProgressDone; }
      set { _ProgressDone = value; }
    }

    /// <summary>
    /// Dialogue entries are written as tag-14 sub-messages in list order.
    /// </summary>
    private global::System.Collections.Generic.List<TalkItem_Proto> _TalkAfter = new global::System.Collections.Generic.List<TalkItem_Proto>();
    [global::ProtoBuf.ProtoMember(14, Name=@"TalkAfter", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TalkItem_Proto> TalkAfter {
      get { return _TalkAfter; }
      set { _TalkAfter = value; }
    }

    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
