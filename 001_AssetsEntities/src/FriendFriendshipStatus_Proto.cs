/*
 * A protobuf-net message that pairs a FriendFriendshipStatusType with a UserId_Proto. Both members
 * are required, the enum is encoded as its integer value, and fields with unknown tags are kept
 * for round-tripping.
 */
using ProtoBuf;
using System;

namespace Assets.Entities
{
  [Serializable, ProtoContract(Name="FriendFriendshipStatus_Proto")]
  public class FriendFriendshipStatus_Proto : IExtensible
  {
    private FriendFriendshipStatusType _Type;
    private UserId_Proto _Id;
    private IExtension extensionObject;
    
    /// <summary>
    /// TwosComplement writes the enum's underlying integer as a plain varint, so renumbering enum
    /// members changes how stored data decodes.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name="Type", DataFormat = DataFormat.TwosComplement)]
    public FriendFriendshipStatusType Type
    {
      get { return this._Type; }
      set { this._Type = value; }
    }
    
    [ProtoMember(2, IsRequired = true, Name="Id", DataFormat = DataFormat.Default)]
    public UserId_Proto Id
    {
      get { return this._Id; }
      set { this._Id = value; }
    }
    
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
