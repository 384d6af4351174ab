/*
 * Defines a kino room kind for protobuf-net: an Id, a Shape of Vector3_Proto points, an unlock
 * level, an ad pause length, a reward list and a scene prefab name. The scalars and the prefab
 * string are required and always written. The two lists are repeated fields that emit one entry
 * per element and nothing when empty.
 */
using System.Collections.Generic;
using Assets.Entities;
using Assets.Common;

namespace Assets.Entities {

  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"KinoRoomType_Proto")]
  public class KinoRoomType_Proto : global::ProtoBuf.IExtensible {
	  private int _Id;
	  private int _LevelForAvailable;
	  private int _PauseBetweenAdsTime;
	  private string _PrefabForScene;
	  /// <summary>
	  /// Initialized empty, so a decoded message without tag 2 still has a non-null Shape to
	  /// iterate.
	  /// </summary>
	  private List<Assets.Common.Vector3_Proto> _Shape = new List<Assets.Common.Vector3_Proto>();
	  
	  [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int Id {
	    get { return _Id; }
	    set { _Id = value; }
	  }
	  
	  /// <summary>
	  /// Members are matched by tag number alone, and the Name text does not reach the binary
	  /// encoding, so renumbering a member breaks data already encoded while renaming it does not.
	  /// </summary>
	  [global::ProtoBuf.ProtoMember(2, Name=@"Shape", DataFormat = global::ProtoBuf.DataFormat.Default)]
	  public List<Assets.Common.Vector3_Proto> Shape {
	    get { return _Shape; }
	    set { _Shape = value; }
	  }
	  
	  [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name=@"LevelForAvailable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int LevelForAvailable {
	    get { return _LevelForAvailable; }
	    set { _LevelForAvailable = value; }
	  }
	  
	  [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name=@"PauseBetweenAdsTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int PauseBetweenAdsTime {
	    get { return _PauseBetweenAdsTime; }
	    set { _PauseBetweenAdsTime = value; }
	  }
	  
	  /// <summary>
	  /// Each reward element is written as its own length-prefixed entry under tag 5, so three
	  /// rewards produce three tag-5 entries; an empty list writes none.
	  /// </summary>
	  private global::System.Collections.Generic.List<Requirement_Proto> _RewardForWatching = new global::System.Collections.Generic.List<Requirement_Proto>();
	  [global::ProtoBuf.ProtoMember(5, Name=@"RewardForWatching", DataFormat = global::ProtoBuf.DataFormat.Default)]
	  public global::System.Collections.Generic.List<Requirement_Proto> RewardForWatching {
	    get { return _RewardForWatching; }
	    set { _RewardForWatching = value; }
	  }
	  
	  [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true, Name=@"PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default)]
	  public string PrefabForScene {
	    get { return _PrefabForScene; }
	    set { _PrefabForScene = value; }
	  }
	  private global::ProtoBuf.IExtension extensionObject;
	  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
