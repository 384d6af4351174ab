/*
 * Describes one quest definition as a protobuf-net message. It carries a long Id, an owner, a
 * priority flag and an availability level, the ConstantTasks and ConstantReward lists, the
 * PreviousQuests ints, the start requirements, dialogue before and after, and optional display and
 * analytics strings. QuestTask_Proto, QuestRequirement_Proto, TalkItem_Proto and Requirement_Proto
 * entries are nested as sub-messages. Reading one QuestType_Proto therefore builds its whole tree
 * of tasks, requirements and dialogue.
 */
namespace Assets.Entities {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"QuestType_Proto")]
  public class QuestType_Proto : ProtoBuf.IExtensible {
    /// <summary>
    /// The Id is a long written as a varint. Small values stay short on the wire while the full
    /// 64-bit range is kept.
    /// </summary>
    private long _Id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long Id {
      get { return _Id; }
      set { _Id = value; }
    }

    /// <summary>
    /// This is required and written even when it is 0.
    /// </summary>
    private int _CharacterOwner;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"CharacterOwner", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int CharacterOwner {
      get { return _CharacterOwner; }
      set { _CharacterOwner = value; }
    }

    /// <summary>
    /// This required bool is written even when false, unlike the optional bools in QuestTask_Proto.
    /// </summary>
    private bool _IsSpecialPriority;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"IsSpecialPriority", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool IsSpecialPriority {
      get { return _IsSpecialPriority; }
      set { _IsSpecialPriority = value; }
    }

    /// <summary>
    /// Each QuestTask_Proto becomes its own tag-4 sub-message, including that task's own Reward and
    /// TalkAfter lists.
    /// </summary>
    private global::System.Collections.Generic.List<QuestTask_Proto> _ConstantTasks = new global::System.Collections.Generic.List<QuestTask_Proto>();
    [global::ProtoBuf.ProtoMember(4, Name=@"ConstantTasks", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<QuestTask_Proto> ConstantTasks {
      get { return _ConstantTasks; }
      set { _ConstantTasks = value; }
    }

    /// <summary>
    /// Requirement_Proto entries under tag 5, kept apart from any per-task Reward lists.
    /// </summary>
    private global::System.Collections.Generic.List<Requirement_Proto> _ConstantReward = new global::System.Collections.Generic.List<Requirement_Proto>();
    [global::ProtoBuf.ProtoMember(5, Name=@"ConstantReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Requirement_Proto> ConstantReward {
      get { return _ConstantReward; }
      set { _ConstantReward = value; }
    }

    /// <summary>
    /// This is required, so a 0 is still written.
    /// </summary>
    private int _LevelForAvailable;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"LevelForAvailable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int LevelForAvailable {
      get { return _LevelForAvailable; }
      set { _LevelForAvailable = value; }
    }

    /// <summary>
    /// There is no IsPacked, so each int is written as its own tag-7 varint rather than as one
    /// packed block. An empty list writes nothing.
    /// </summary>
    private global::System.Collections.Generic.List<int> _PreviousQuests = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(7, Name=@"PreviousQuests", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> PreviousQuests {
      get { return _PreviousQuests; }
      set { _PreviousQuests = value; }
    }

    /// <summary>
    /// Each QuestRequirement_Proto is nested as a separate tag-8 sub-message, and list order is
    /// kept.
    /// </summary>
    private global::System.Collections.Generic.List<QuestRequirement_Proto> _SpecialRequirementForBegining = new global::System.Collections.Generic.List<QuestRequirement_Proto>();
    [global::ProtoBuf.ProtoMember(8, Name=@"SpecialRequirementForBegining", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<QuestRequirement_Proto> SpecialRequirementForBegining {
      get { return _SpecialRequirementForBegining; }
      set { _SpecialRequirementForBegining = value; }
    }

    /// <summary>
    /// TalkBefore and TalkAfter share the TalkItem_Proto type. Only tags 9 and 10 keep them apart
    /// on the wire.
    /// </summary>
    private global::System.Collections.Generic.List<TalkItem_Proto> _TalkBefore = new global::System.Collections.Generic.List<TalkItem_Proto>();
    [global::ProtoBuf.ProtoMember(9, Name=@"TalkBefore", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TalkItem_Proto> TalkBefore {
      get { return _TalkBefore; }
      set { _TalkBefore = value; }
    }

    private global::System.Collections.Generic.List<TalkItem_Proto> _TalkAfter = new global::System.Collections.Generic.List<TalkItem_Proto>();
    [global::ProtoBuf.ProtoMember(10, Name=@"TalkAfter", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TalkItem_Proto> TalkAfter {
      get { return _TalkAfter; }
      set { _TalkAfter = value; }
    }

    /// <summary>
    /// These optional strings default to empty. An empty value is omitted and reads back as an
    /// empty string rather than null, and the same holds for Title and AnalyticsDescription.
    /// </summary>
    private string _CharacterPhrase = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"CharacterPhrase", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string CharacterPhrase {
      get { return _CharacterPhrase; }
      set { _CharacterPhrase = value; }
    }

    private string _Title = "";
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"Title", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string Title {
      get { return _Title; }
      set { _Title = value; }
    }

    private string _AnalyticsDescription = "";
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"AnalyticsDescription", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
    public string AnalyticsDescription {
      get { return _AnalyticsDescription; }
      set { _AnalyticsDescription = value; }
    }

    /// <summary>
    /// Keeps any fields whose tags are not declared here, so a read followed by a write preserves
    /// them.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
