/*
 * Carries one stall request or reply as a protobuf-net message: a required StallFunction, then
 * optional id, error code, order, slot id, time, slot and friend string. Only Function is always
 * written; every other member is omitted when it equals the default that both the constructor and
 * its DefaultValue give. The constructor therefore has to keep those defaults in step, or a field
 * that was never sent reads back with the wrong value. Order and Slot are nested messages, null
 * unless set.
 */
using ProtoBuf;
using System;
using System.ComponentModel;

namespace Assets.Entities
{
    
    [Serializable, ProtoContract(Name="StallMessage_Proto")]
    public class StallMessage_Proto : IExtensible
    {
        
        private StallFunction _Function;
        
        private int _Id;
        
        private StallError _Error;
        
        private StallOrder_Proto _Order;
        
        private long _SlotId;
        
        private int _Time;
        
        private StallSlot_Proto _Slot;
        
        private string _Friend;
        
        private IExtension extensionObject;
        
        public StallMessage_Proto()
        {
            this._Id = 0;
            // Error starts as STALL_MISSING_DATA, the same value as its DefaultValue, so a message
            // whose sender left Error at STALL_MISSING_DATA carries no Error field and still
            // decodes to STALL_MISSING_DATA.
            this._Error = StallError.STALL_MISSING_DATA;
            this._Order = null;
            this._SlotId = 0;
            this._Time = 0;
            this._Slot = null;
            this._Friend = "";
        }
        
        /// <summary>
        /// Required, so it is written even when it holds the enum's zero value; the constructor
        /// leaves it at that zero value.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="Function", DataFormat=DataFormat.TwosComplement)]
        public StallFunction Function
        {
            get
            {
                return this._Function;
            }
            set
            {
                this._Function = value;
            }
        }
        
        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="Id", DataFormat=DataFormat.TwosComplement)]
        public int Id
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
        
        [DefaultValue(StallError.STALL_MISSING_DATA), ProtoMember(3, IsRequired=false, Name="Error", DataFormat=DataFormat.TwosComplement)]
        public StallError Error
        {
            get
            {
                return this._Error;
            }
            set
            {
                this._Error = value;
            }
        }
        
        [ProtoMember(4, IsRequired=false, Name="Order", DataFormat=DataFormat.Default), DefaultValue(null)]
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
        /// The default is given as a long literal to match the property's long type; a SlotId of 0
        /// is not written.
        /// </summary>
        [ProtoMember(5, IsRequired=false, Name="SlotId", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
        public long SlotId
        {
            get
            {
                return this._SlotId;
            }
            set
            {
                this._SlotId = value;
            }
        }
        
        [DefaultValue(0), ProtoMember(6, IsRequired=false, Name="Time", DataFormat=DataFormat.TwosComplement)]
        public int Time
        {
            get
            {
                return this._Time;
            }
            set
            {
                this._Time = value;
            }
        }
        
        /// <summary>
        /// Nested message field; null in a new instance and not written while null.
        /// </summary>
        [ProtoMember(7, IsRequired=false, Name="Slot", DataFormat=DataFormat.Default), DefaultValue(null)]
        public StallSlot_Proto Slot
        {
            get
            {
                return this._Slot;
            }
            set
            {
                this._Slot = value;
            }
        }
        
        /// <summary>
        /// Empty by default in both the constructor and the attribute, so an empty Friend is left
        /// off the wire and reads back empty.
        /// </summary>
        [DefaultValue(""), ProtoMember(8, IsRequired=false, Name="Friend", DataFormat=DataFormat.Default)]
        public string Friend
        {
            get
            {
                return this._Friend;
            }
            set
            {
                this._Friend = value;
            }
        }
        
        /// <summary>
        /// Returns the unknown-field store for this message, created on demand only when
        /// createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
