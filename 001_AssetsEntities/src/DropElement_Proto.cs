/*
 * A protobuf-net message that pairs one Requirement_Proto with a double Chance. Both members are
 * required, and fields with unknown tags are kept in the extension object so they are written back
 * on re-serialize.
 */
using ProtoBuf;
using System;

namespace Assets.Entities
{
  [Serializable, ProtoContract(Name="DropElement_Proto")]
  public class DropElement_Proto : IExtensible
  {
    private Requirement_Proto _Element;
    private double _Chance;
    private IExtension extensionObject;
    
    [ProtoMember(1, IsRequired = true, Name="Element", DataFormat = DataFormat.Default)]
    public Requirement_Proto Element
    {
      get { return this._Element; }
      set { this._Element = value; }
    }
    
    [ProtoMember(2, IsRequired = true, Name="Chance", DataFormat = DataFormat.TwosComplement)]
    public double Chance
    {
      get { return this._Chance; }
      set { this._Chance = value; }
    }
    
    /// <summary>
    /// Creates the extension store on first use only when createIfMissing is true.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
    }
  }
}
