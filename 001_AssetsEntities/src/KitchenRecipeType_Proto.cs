/*
 * Defines a kitchen recipe kind for protobuf-net: Id, Name, UI prefab, an OrderSubtype difficulty,
 * a reward list, an optional stage id and a list of KitchenRecipeCellType_Proto cells. Id, Name
 * and Difficulty are required and always written. PrefabForUI is skipped when empty and StageId
 * when zero. The two lists become repeated tags 5 and 7, and each cell travels with its Number and
 * Toll inside its own length-prefixed entry.
 */
namespace Assets.Entities {
  using Assets.Common;
  
  using scg = global::System.Collections.Generic;
  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"KitchenRecipeType_Proto")]
  public class KitchenRecipeType_Proto : global::ProtoBuf.IExtensible {
    private int _Id;
    private string _Name;
    private string _PrefabForUI = "";
    /// <summary>
    /// An enum written as a varint of its underlying number; with no initializer it holds the
    /// enum's zero value until decoding sets it.
    /// </summary>
    private OrderSubtype _Difficulty;
    private global::System.Collections.Generic.List<Requirement_Proto> _Reward = new global::System.Collections.Generic.List<Requirement_Proto>();
    /// <summary>
    /// Zero doubles as the DefaultValue, so a recipe with StageId 0 sends no tag 6 and decodes back
    /// to 0.
    /// </summary>
    private int _StageId = default(int);
    /// <summary>
    /// Starts empty, and deserialization adds each decoded cell, so for a fresh instance the list
    /// order follows the order of the tag-7 entries in the input.
    /// </summary>
    private global::System.Collections.Generic.List<KitchenRecipeCellType_Proto> _CellTypes = new global::System.Collections.Generic.List<KitchenRecipeCellType_Proto>();

    [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Id {
      get { return _Id; }
      set { _Id = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Name {
      get { return _Name; }
      set { _Name = value; }
    }
    [global::System.ComponentModel.DefaultValue("")]
    [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"PrefabForUI", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string PrefabForUI {
      get { return _PrefabForUI; }
      set { _PrefabForUI = value; }
    }
    [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name=@"Difficulty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public OrderSubtype Difficulty {
      get { return _Difficulty; }
      set { _Difficulty = value; }
    }
    [global::ProtoBuf.ProtoMember(5, Name=@"Reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Requirement_Proto> Reward {
      get { return _Reward; }
      set { _Reward = value; }
    }
    
    [global::System.ComponentModel.DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"StageId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int StageId {
      get { return _StageId; }
      set { _StageId = value; }
    }
    [global::ProtoBuf.ProtoMember(7, Name=@"CellTypes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<KitchenRecipeCellType_Proto> CellTypes {
      get { return _CellTypes; }
      set { _CellTypes = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
