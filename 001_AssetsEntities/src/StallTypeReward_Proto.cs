/*
 * Holds three lists of DifficultyDrop entries as a protobuf-net message, one per line field
 * numbered 1 to 3. All three are optional repeated fields, so only non-empty lists reach the wire.
 * The constructor creates each list so that reading a message that lacks a line still yields an
 * empty list rather than null.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Assets.Entities
{
    
    [Serializable, ProtoContract(Name="StallTypeReward_Proto")]
    public class StallTypeReward_Proto : IExtensible
    {
        
        private List<DifficultyDrop> _Line1;
        
        private List<DifficultyDrop> _Line2;
        
        private List<DifficultyDrop> _Line3;
        
        private IExtension extensionObject;
        
        /// <summary>
        /// Lists are built here because protobuf-net adds decoded items into the existing list;
        /// starting empty makes the result exactly what was sent.
        /// </summary>
        public StallTypeReward_Proto()
        {
            this._Line1 = new List<DifficultyDrop>();
            this._Line2 = new List<DifficultyDrop>();
            this._Line3 = new List<DifficultyDrop>();
        }
        
        [ProtoMember(1, IsRequired=false, Name="Line1", DataFormat=DataFormat.Default)]
        public List<DifficultyDrop> Line1
        {
            get
            {
                return this._Line1;
            }
            set
            {
                this._Line1 = value;
            }
        }
        
        [ProtoMember(2, IsRequired=false, Name="Line2", DataFormat=DataFormat.Default)]
        public List<DifficultyDrop> Line2
        {
            get
            {
                return this._Line2;
            }
            set
            {
                this._Line2 = value;
            }
        }
        
        [ProtoMember(3, IsRequired=false, Name="Line3", DataFormat=DataFormat.Default)]
        public List<DifficultyDrop> Line3
        {
            get
            {
                return this._Line3;
            }
            set
            {
                this._Line3 = value;
            }
        }
        
        /// <summary>
        /// Returns the unknown-field store, created only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
