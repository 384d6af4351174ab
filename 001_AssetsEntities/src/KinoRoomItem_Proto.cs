/*
 * Places one kino room instance for protobuf-net: an Id, a Type number, a Vector3_Proto Position
 * and an integer ad-pause start time. All four are marked required, so each is written even at
 * zero.
 */
using Assets.Common;

namespace Assets.Entities {

  [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"KinoRoomItem_Proto")]
  public class KinoRoomItem_Proto : global::ProtoBuf.IExtensible {
	  private int _Id;
	  private int _Type;
	  /// <summary>
	  /// Encoded as a length-prefixed embedded message under tag 3, whose key byte is (3 &lt;&lt;
	  /// 3) | 2 = 26.
	  /// </summary>
	  private Assets.Common.Vector3_Proto _Position;
	  /// <summary>
	  /// Written as a plain varint: a value from 0 to 127 fits in one byte, while a negative value
	  /// costs ten bytes on the wire.
	  /// </summary>
	  private int _PauseBetweenAdsStartTime;

	  [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int Id {
	    get { return _Id; }
	    set { _Id = value; }
	  }
	  
	  [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int Type {
	    get { return _Type; }
	    set { _Type = value; }
	  }
	  
	  [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
	  public Assets.Common.Vector3_Proto Position {
	    get { return _Position; }
	    set { _Position = value; }
	  }
	  
	  [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name=@"PauseBetweenAdsStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
	  public int PauseBetweenAdsStartTime {
	    get { return _PauseBetweenAdsStartTime; }
	    set { _PauseBetweenAdsStartTime = value; }
	  }
	  private global::ProtoBuf.IExtension extensionObject;
	  global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
