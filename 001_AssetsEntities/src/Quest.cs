/*
 * Defines protobuf-net wire contracts for quests: QuestItem_Proto holds one quest with its
 * QuestTask_Proto list and Requirement_Proto rewards. QuestMessage_Proto carries a QuestFunction
 * code, optional quest and task ids, a list of quests and a QuestError. Unknown wire fields are
 * kept in each class's extension object, so a message that is read and written again keeps them.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Assets.Common;

namespace Assets.Entities
{
  [ProtoContract(Name = @"QuestItem_Proto")]
  [Serializable]
  public class QuestItem_Proto : IExtensible
  {
    /// <summary>
    /// Required fields are written even when zero or false. TwosComplement stores the value as a
    /// plain varint, so a negative id takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
    public long Id { get; set; }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Type", DataFormat = DataFormat.TwosComplement)]
    public long Type { get; set; }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"IsReviewed", DataFormat = DataFormat.Default)]
    public bool IsReviewed { get; set; }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"IsCompleted", DataFormat = DataFormat.Default)]
    public bool IsCompleted { get; set; }

    /// <summary>
    /// The list starts empty rather than null, so a quest without field 5 reads back with an empty
    /// Tasks list.
    /// </summary>
    private List<QuestTask_Proto> _Tasks = new List<QuestTask_Proto>();

    [global::ProtoBuf.ProtoMember(5, Name = @"Tasks", DataFormat = DataFormat.Default)]
    public List<QuestTask_Proto> Tasks
    {
      get { return _Tasks; }
      set { _Tasks = value; }
    }


    private List<Requirement_Proto> _Reward = new List<Requirement_Proto>();

    [global::ProtoBuf.ProtoMember(6, Name = @"Reward", DataFormat = DataFormat.Default)]
    public List<Requirement_Proto> Reward
    {
      get { return _Reward; }
      set { _Reward = value; }
    }
    /// <summary>
    /// An empty phrase is not written, and an absent field reads back as an empty string.
    /// </summary>
    private string _CharacterPhrase = "";
    [DefaultValue("")]
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"CharacterPhrase", DataFormat = DataFormat.Default)]

    public string CharacterPhrase
    {
      get { return _CharacterPhrase; }
      set { _CharacterPhrase = value; }
    }

    /// <summary>
    /// StartTime and AvailableInSeconds are left off the wire when zero, so a zero value and an
    /// absent field cannot be told apart.
    /// </summary>
    private int _StartTime = default(int);
    [DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"StartTime", DataFormat = DataFormat.TwosComplement)]
    public int StartTime
    {
      get { return _StartTime; }
      set { _StartTime = value; }
    }

    private int _AvailableInSeconds = default(int);
    [DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"AvailableInSeconds", DataFormat = DataFormat.TwosComplement)]
    public int AvailableInSeconds
    {
      get { return _AvailableInSeconds; }
      set { _AvailableInSeconds = value; }
    }
    /// <summary>
    /// Holds wire fields this contract does not declare. GetExtensionObject creates it only when
    /// createIfMissing is true.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }

  [ProtoContract(Name = @"QuestMessage_Proto")]
  [Serializable]
  public class QuestMessage_Proto : IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Function", DataFormat = DataFormat.TwosComplement)]
    public QuestFunction Function { get; set; }

    /// <summary>
    /// The optional ids are skipped when zero, so a message about quest 0 or task 0 carries neither
    /// field.
    /// </summary>
    private long _QuestId = default(long);
    [DefaultValue(default(long))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"QuestId", DataFormat = DataFormat.TwosComplement)]
    public long QuestId
    {
      get { return _QuestId; }
      set { _QuestId = value; }
    }

    private int _TaskId = default(int);
    [DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"TaskId", DataFormat = DataFormat.TwosComplement)]
    public int TaskId
    {
      get { return _TaskId; }
      set { _TaskId = value; }
    }

    private List<QuestItem_Proto> _Quests = new List<QuestItem_Proto>();

    [global::ProtoBuf.ProtoMember(4, Name = @"Quests", DataFormat = DataFormat.Default)]
    public List<QuestItem_Proto> Quests
    {
      get { return _Quests; }
      set { _Quests = value; }
    }

    /// <summary>
    /// The default is an error, not success. An Error equal to QUEST_MISSING_DATA is not written,
    /// and a reader that gets no field 5 sees QUEST_MISSING_DATA again.
    /// </summary>
    private QuestError _Error = QuestError.QUEST_MISSING_DATA;
    [DefaultValue(QuestError.QUEST_MISSING_DATA)]
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"Error", DataFormat = DataFormat.TwosComplement)]
    public QuestError Error
    {
      get { return _Error; }
      set { _Error = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
