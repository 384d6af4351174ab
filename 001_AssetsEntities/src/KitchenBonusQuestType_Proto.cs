/*
 * Describes a kitchen bonus quest kind for protobuf-net: a required Id plus an optional
 * TotalPoints, quest Type, UI prefab name and Description. Each optional member is skipped on
 * write when it equals its DefaultValue. Its field initializer holds that same value, so an
 * omitted member decodes to what the sender had.
 */
namespace Assets.Entities {
  
  using scg = global::System.Collections.Generic;
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"KitchenBonusQuestType_Proto")]
  public class KitchenBonusQuestType_Proto : global::ProtoBuf.IExtensible {
    private int _Id;
    private int _TotalPoints = default(int);
    /// <summary>
    /// A Type of KITCHEN_BONUS_QUEST_STARS is never put on the wire; the reader gets it back from
    /// this initializer.
    /// </summary>
    private KitchenBonusQuest _Type = KitchenBonusQuest.KITCHEN_BONUS_QUEST_STARS;
    /// <summary>
    /// Empty strings, not null, are the defaults here, so both string properties read as empty when
    /// tags 4 and 5 are absent. An empty string equals the DefaultValue and is not written.
    /// </summary>
    private string _PrefabForUI = "";
    private string _Description = "";

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id {
      get { return _Id; }
      set { _Id = value; }
    }
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"TotalPoints", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TotalPoints {
      get { return _TotalPoints; }
      set { _TotalPoints = value; }
    }
    [global::System.ComponentModel.DefaultValue(KitchenBonusQuest.KITCHEN_BONUS_QUEST_STARS)]
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public KitchenBonusQuest Type {
      get { return _Type; }
      set { _Type = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"PrefabForUI", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string PrefabForUI {
      get { return _PrefabForUI; }
      set { _PrefabForUI = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"Description", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Description {
      get { return _Description; }
      set { _Description = value; }
    }
	  
	  private global::ProtoBuf.IExtension extensionObject;
	  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
