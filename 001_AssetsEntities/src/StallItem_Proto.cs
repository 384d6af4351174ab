/*
 * Holds one stall entry as a protobuf-net contract: a required id and state, an optional type and
 * restore start time, and an optional nested StallOrder_Proto. protobuf-net reads and writes
 * members by their ProtoMember numbers, so those numbers must stay stable for data already
 * encoded. Optional members whose value equals their DefaultValue are not written, so a reader
 * relies on the constructor to restore them.
 */
using Assets.Common;
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Assets.Entities
{
    
    [Serializable, ProtoContract(Name="StallItem_Proto")]
    public class StallItem_Proto : IExtensible
    {
        
        /// <summary>
        /// Written on every save because the Id member is marked required; an Id of 0 still
        /// produces tag byte 8 followed by a zero varint.
        /// </summary>
        private long _Id;
        
        private int _Type;
        
        private StructureState _State;
        
        private int _StartTimeForRestore;
        
        private StallOrder_Proto _Order;
        
        private IExtension extensionObject;
        
        /// <summary>
        /// Each value set here mirrors the DefaultValue on the matching property; if the two
        /// differed, an omitted field would read back as the constructor's value rather than the
        /// declared default.
        /// </summary>
        public StallItem_Proto()
        {
            this._Type = 0;
            // With -1 held here and as the DefaultValue, a value of -1 is skipped on write and
            // comes back as -1 on read; any other negative value is encoded as a ten-byte varint
            // under TwosComplement.
            this._StartTimeForRestore = -1;
            this._Order = null;
        }
        
        [ProtoMember(1, IsRequired=true, Name="Id", DataFormat=DataFormat.TwosComplement)]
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
        
        [ProtoMember(2, IsRequired=false, Name="Type", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int Type
        {
            get
            {
                return this._Type;
            }
            set
            {
                this._Type = value;
            }
        }
        
        [ProtoMember(3, IsRequired=true, Name="State", DataFormat=DataFormat.TwosComplement)]
        public StructureState State
        {
            get
            {
                return this._State;
            }
            set
            {
                this._State = value;
            }
        }
        
        [ProtoMember(4, IsRequired=false, Name="StartTimeForRestore", DataFormat=DataFormat.TwosComplement), DefaultValue(-1)]
        public int StartTimeForRestore
        {
            get
            {
                return this._StartTimeForRestore;
            }
            set
            {
                this._StartTimeForRestore = value;
            }
        }
        
        /// <summary>
        /// Nested message written length-delimited; left out entirely when null.
        /// </summary>
        [ProtoMember(5, IsRequired=false, Name="Order", DataFormat=DataFormat.Default), DefaultValue(null)]
        public StallOrder_Proto Order
        {
            get
            {
                return this._Order;
            }
            set
            {
                this._Order = value;
            }
        }
        
        /// <summary>
        /// Lazily creates, when createIfMissing is true, the store protobuf-net uses to keep fields
        /// it did not recognise, so they survive a read-and-write round trip.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
