/*
 * Describes one upgrade grade as a protobuf-net message: an id, a level, an element capacity and
 * the list of requirements for upgrading. Every member is optional, and scalars equal to 0 are
 * left off the wire. The constructor sets matching zeros and creates the list, so a decoded grade
 * never has a null TollForUpgrade.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Assets.Entities
{
    
    [Serializable, ProtoContract(Name="SteleheadGrade_Proto")]
    public class SteleheadGrade_Proto : IExtensible
    {
        
        private long _Id;
        
        private int _Level;
        
        private int _ElementCapacity;
        
        private List<Requirement_Proto> _TollForUpgrade;
        
        private IExtension extensionObject;
        
        /// <summary>
        /// Zeros here match each member's DefaultValue, keeping omitted fields and constructor
        /// values in agreement.
        /// </summary>
        public SteleheadGrade_Proto()
        {
            this._Id = 0;
            this._Level = 0;
            this._ElementCapacity = 0;
            this._TollForUpgrade = new List<Requirement_Proto>();
        }
        
        /// <summary>
        /// The long literal 0L matches the long Id; an Id of 0 is not written.
        /// </summary>
        [DefaultValue(0L), ProtoMember(1, IsRequired=false, Name="Id", DataFormat=DataFormat.TwosComplement)]
        public long Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                this._Id = value;
            }
        }
        
        [ProtoMember(2, IsRequired=false, Name="Level", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int Level
        {
            get
            {
                return this._Level;
            }
            set
            {
                this._Level = value;
            }
        }
        
        /// <summary>
        /// ElementCapacity is a plain varint; a negative value would take ten bytes under
        /// TwosComplement.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="ElementCapacity", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int ElementCapacity
        {
            get
            {
                return this._ElementCapacity;
            }
            set
            {
                this._ElementCapacity = value;
            }
        }
        
        /// <summary>
        /// Repeated nested requirements; empty means nothing written and an empty list on read.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="TollForUpgrade", DataFormat=DataFormat.Default)]
        public List<Requirement_Proto> TollForUpgrade
        {
            get
            {
                return this._TollForUpgrade;
            }
            set
            {
                this._TollForUpgrade = value;
            }
        }
        
        /// <summary>
        /// Exposes the lazily created extension store for unknown fields.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
