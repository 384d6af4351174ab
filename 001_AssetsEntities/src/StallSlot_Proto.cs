/*
 * Stores one slot of a stall as a protobuf-net message: an optional id, a required Toll
 * requirement, helper name, three status flags and a reward list. Toll is the only required member
 * and is a nested message, so it is always written. The constructor sets every other member to the
 * value its DefaultValue declares, which lets omitted fields decode back to those values, and
 * creates the reward list so it is never null after construction.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Assets.Entities
{
    
    [Serializable, ProtoContract(Name="StallSlot_Proto")]
    public class StallSlot_Proto : IExtensible
    {
        
        private long _Id;
        
        private Requirement_Proto _Toll;
        
        private string _Helper;
        
        private bool _HelpRequested;
        
        private bool _ThankLetterSended;
        
        private bool _IsLoaded;
        
        private List<Requirement_Proto> _Reward;
        
        private IExtension extensionObject;
        
        /// <summary>
        /// Toll is not assigned here, so a new slot has no Toll until one is set; every other
        /// member is set to its declared default.
        /// </summary>
        public StallSlot_Proto()
        {
            this._Id = 0;
            this._Helper = "";
            this._HelpRequested = false;
            this._ThankLetterSended = false;
            this._IsLoaded = false;
            this._Reward = new List<Requirement_Proto>();
        }
        
        [ProtoMember(1, IsRequired=false, Name="Id", DataFormat=DataFormat.TwosComplement), DefaultValue(0L)]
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
        
        /// <summary>
        /// Required member: protobuf-net writes it on every serialization as a length-delimited
        /// nested message under field 2.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="Toll", DataFormat=DataFormat.Default)]
        public Requirement_Proto Toll
        {
            get
            {
                return this._Toll;
            }
            set
            {
                this._Toll = value;
            }
        }
        
        /// <summary>
        /// An empty Helper equals the declared default and is not written.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="Helper", DataFormat=DataFormat.Default), DefaultValue("")]
        public string Helper
        {
            get
            {
                return this._Helper;
            }
            set
            {
                this._Helper = value;
            }
        }
        
        /// <summary>
        /// The three flags at fields 4 to 6 default to false in both places and are written only
        /// when set to true.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="HelpRequested", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool HelpRequested
        {
            get
            {
                return this._HelpRequested;
            }
            set
            {
                this._HelpRequested = value;
            }
        }
        
        [ProtoMember(5, IsRequired=false, Name="ThankLetterSended", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool ThankLetterSended
        {
            get
            {
                return this._ThankLetterSended;
            }
            set
            {
                this._ThankLetterSended = value;
            }
        }
        
        [ProtoMember(6, IsRequired=false, Name="IsLoaded", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool IsLoaded
        {
            get
            {
                return this._IsLoaded;
            }
            set
            {
                this._IsLoaded = value;
            }
        }
        
        /// <summary>
        /// Repeated nested requirements; an empty list writes nothing and decodes back as the empty
        /// list from the constructor.
        /// </summary>
        [ProtoMember(7, IsRequired=false, Name="Reward", DataFormat=DataFormat.Default)]
        public List<Requirement_Proto> Reward
        {
            get
            {
                return this._Reward;
            }
            set
            {
                this._Reward = value;
            }
        }
        
        /// <summary>
        /// Exposes the protobuf-net extension store that keeps unknown fields, creating it lazily
        /// on request.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
