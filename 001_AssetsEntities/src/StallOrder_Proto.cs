/*
 * Describes a stall order as a protobuf-net message: arrival and departure times, three lists of
 * StallSlot_Proto, three lists of Requirement_Proto and a departure-extended flag. Every member is
 * optional, so an order with all defaults and empty lists encodes to no bytes. The constructor
 * creates every list up front, which lets callers add to them without null checks and gives
 * deserialization a list to add into. Field numbers one to nine identify the members on the wire
 * and must not be reused.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Assets.Entities
{
    
    [Serializable, ProtoContract(Name="StallOrder_Proto")]
    public class StallOrder_Proto : IExtensible
    {
        
        private int _OrderArrivalTime;
        
        private int _OrderDepartureTime;
        
        private List<StallSlot_Proto> _Line1;
        
        private List<StallSlot_Proto> _Line2;
        
        private List<StallSlot_Proto> _Line3;
        
        private List<Requirement_Proto> _Reward1;
        
        private List<Requirement_Proto> _Reward2;
        
        private List<Requirement_Proto> _Reward3;
        
        private bool _DepartureTimeIncreased;
        
        private IExtension extensionObject;
        
        public StallOrder_Proto()
        {
            // Both times start at 0, matching their DefaultValue, so a time of 0 is omitted on
            // write and restored here on read.
            this._OrderArrivalTime = 0;
            this._OrderDepartureTime = 0;
            // Each list is created empty so a decoded order has empty lists, never null ones, for
            // lines that carried no entries; protobuf-net adds decoded items into whatever list
            // the property already holds.
            this._Line1 = new List<StallSlot_Proto>();
            this._Line2 = new List<StallSlot_Proto>();
            this._Line3 = new List<StallSlot_Proto>();
            this._Reward1 = new List<Requirement_Proto>();
            this._Reward2 = new List<Requirement_Proto>();
            this._Reward3 = new List<Requirement_Proto>();
            this._DepartureTimeIncreased = false;
        }
        
        [ProtoMember(1, IsRequired=false, Name="OrderArrivalTime", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int OrderArrivalTime
        {
            get
            {
                return this._OrderArrivalTime;
            }
            set
            {
                this._OrderArrivalTime = value;
            }
        }
        
        [ProtoMember(2, IsRequired=false, Name="OrderDepartureTime", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int OrderDepartureTime
        {
            get
            {
                return this._OrderDepartureTime;
            }
            set
            {
                this._OrderDepartureTime = value;
            }
        }
        
        /// <summary>
        /// Repeated nested messages: each slot is written as its own length-delimited entry under
        /// field 3, and an empty list writes nothing.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="Line1", DataFormat=DataFormat.Default)]
        public List<StallSlot_Proto> Line1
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
        
        [ProtoMember(4, IsRequired=false, Name="Line2", DataFormat=DataFormat.Default)]
        public List<StallSlot_Proto> Line2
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
        
        [ProtoMember(5, IsRequired=false, Name="Line3", DataFormat=DataFormat.Default)]
        public List<StallSlot_Proto> Line3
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
        /// Reward lists use fields 6 to 8 and, like the slot lists, have no DefaultValue; their
        /// emptiness alone decides whether anything is written.
        /// </summary>
        [ProtoMember(6, IsRequired=false, Name="Reward1", DataFormat=DataFormat.Default)]
        public List<Requirement_Proto> Reward1
        {
            get
            {
                return this._Reward1;
            }
            set
            {
                this._Reward1 = value;
            }
        }
        
        [ProtoMember(7, IsRequired=false, Name="Reward2", DataFormat=DataFormat.Default)]
        public List<Requirement_Proto> Reward2
        {
            get
            {
                return this._Reward2;
            }
            set
            {
                this._Reward2 = value;
            }
        }
        
        [ProtoMember(8, IsRequired=false, Name="Reward3", DataFormat=DataFormat.Default)]
        public List<Requirement_Proto> Reward3
        {
            get
            {
                return this._Reward3;
            }
            set
            {
                this._Reward3 = value;
            }
        }
        
        /// <summary>
        /// A bool written as a varint 0 or 1; with a default of false it is only written when true.
        /// </summary>
        [ProtoMember(9, IsRequired=false, Name="DepartureTimeIncreased", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool DepartureTimeIncreased
        {
            get
            {
                return this._DepartureTimeIncreased;
            }
            set
            {
                this._DepartureTimeIncreased = value;
            }
        }
        
        /// <summary>
        /// Gives protobuf-net the holder for unrecognised fields, creating it only when asked.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
