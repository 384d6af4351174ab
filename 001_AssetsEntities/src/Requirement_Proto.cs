/*
 * Describes one requirement as a protobuf-net contract: a required RequirementType, an optional
 * Element and Count that are left off the wire when zero, and a list of RangeAtLevel_Proto
 * entries. Quest, storage, resource and shop messages nest it for costs and rewards, and it keeps
 * undeclared wire fields in its extension object.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Assets.Common;

namespace Assets.Entities
{
  [ProtoContract(Name = @"Requirement_Proto")]
  [Serializable]
  public class Requirement_Proto : IExtensible
  {
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Type", DataFormat = DataFormat.TwosComplement)]
    public RequirementType Type { get; set; }


    private int _Element = default(int);
    [DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Element", DataFormat = DataFormat.TwosComplement)]
    public int Element
    {
      get { return _Element; }
      set { _Element = value; }
    }
    /// <summary>
    /// Starts empty, so a requirement without field 3 reads back with an empty list instead of
    /// null.
    /// </summary>
    private List<RangeAtLevel_Proto> _RangeAtLevels = new List<RangeAtLevel_Proto>();

    [global::ProtoBuf.ProtoMember(3, Name = @"RangeAtLevels", DataFormat = DataFormat.Default)]
    public List<RangeAtLevel_Proto> RangeAtLevels
    {
      get { return _RangeAtLevels; }
      set { _RangeAtLevels = value; }
    }

    private int _Count = default(int);
    [DefaultValue(default(int))]
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"Count", DataFormat = DataFormat.TwosComplement)]
    public int Count
    {
      get { return _Count; }
      set { _Count = value; }
    }
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
      => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
