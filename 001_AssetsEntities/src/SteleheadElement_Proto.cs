/*
 * Represents one element entry, a resource type and a count, as a protobuf-net message with two
 * optional varint fields.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Assets.Entities
{
    
    [Serializable, ProtoContract(Name="SteleheadElement_Proto")]
    public class SteleheadElement_Proto : IExtensible
    {
        
        private int _ResourceType;
        
        private int _Count;
        
        private IExtension extensionObject;
        
        /// <summary>
        /// Both start at 0 to match their DefaultValue, so an element of type 0 with count 0
        /// encodes to no bytes.
        /// </summary>
        public SteleheadElement_Proto()
        {
            this._ResourceType = 0;
            this._Count = 0;
        }
        
        /// <summary>
        /// Omitted on write when 0; a missing field leaves the 0 set by the constructor.
        /// </summary>
        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="ResourceType", DataFormat=DataFormat.TwosComplement)]
        public int ResourceType
        {
            get
            {
                return this._ResourceType;
            }
            set
            {
                this._ResourceType = value;
            }
        }
        
        [ProtoMember(2, IsRequired=false, Name="Count", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int Count
        {
            get
            {
                return this._Count;
            }
            set
            {
                this._Count = value;
            }
        }
        
        /// <summary>
        /// Returns the store for fields this contract does not declare, creating it only on
        /// request.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
