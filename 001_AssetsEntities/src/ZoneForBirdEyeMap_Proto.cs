/*
 * Defines a protobuf-net message pairing a required StructureObject string (tag 1) with a list of
 * zone ids (tag 2) encoded as ZigZag. It implements IExtensible, so fields it does not declare are
 * kept in extensionObject when read and can be written back out.
 */
using System.Collections.Generic;
using System;
using ProtoBuf;
using Assets.Common;

namespace Assets.Entities
{
    [Serializable, ProtoContract(Name = @"ZoneForBirdEyeMap_Proto")]
    public class ZoneForBirdEyeMap_Proto : IExtensible
    {
        private string _StructureObject;
        private IExtension extensionObject;
        /// <summary>
        /// Starts as an empty list, so IncludedZones is never null unless a caller assigns null;
        /// protobuf-net adds the items it reads to this existing list.
        /// </summary>
        private List<int> _IncludedZones = new List<int>();

        public ZoneForBirdEyeMap_Proto() { }


        [ProtoMember(1, IsRequired = true, Name = @"StructureObject", DataFormat = DataFormat.Default)]
        public string StructureObject
        {
            get { return _StructureObject; }
            set { _StructureObject = value; }
        }

        [ProtoMember(2, Name = @"IncludedZones", DataFormat = DataFormat.ZigZag)]
        public List<int> IncludedZones
        {
            get { return _IncludedZones; }
            set { _IncludedZones = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }
}
