/*
 * Declares a protobuf-net contract pairing one required RequirementType with a list of int
 * subtypes, which starts empty and keeps its wire order on read.
 */
using System;
using System.Collections.Generic;
using Assets.Common;
using ProtoBuf;

namespace Assets.Entities
{   
    [ProtoContract(Name = @"BuffSubtype_Proto")]
    [Serializable]
    public partial class BuffSubtype_Proto : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "RequirementType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::Assets.Entities.RequirementType RequirementType
        {
            get { return _RequirementType; }
            set { _RequirementType = value; }
        }
        private global::Assets.Entities.RequirementType _RequirementType;
        
        
        /// <summary>
        /// Plain ints with no link to an enum in this class. Duplicates and order are kept exactly
        /// as written.
        /// </summary>
        [ProtoMember(2, Name = "Subtypes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> Subtypes
        {
            get { return _Subtypes; }
            set { _Subtypes = value; }
        }
        private List<int> _Subtypes = new List<int>();
        
        /// <summary>
        /// Keeps tags not declared above so they survive re-serialization.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
