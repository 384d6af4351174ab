/*
 * Defines two protobuf-net contracts: SteleLevelTolCount, a pair of required integers, and
 * SteleType_Proto, which holds a stele's configuration and uses SteleLevelTolCount in one of its
 * lists. SteleType_Proto has fourteen numbered fields. Id, Name, LevelForAvaliable, TimeForRestore
 * and ComingSoonLocalization are required and always written. The rest are optional lists or
 * members with defaults, and they are omitted when empty or at their default. The constructor
 * creates every list and sets the optional strings and Zone to the values their attributes
 * declare. Nested types are written as length-delimited submessages.
 */
using Assets.Common;
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Assets.Entities
{
    
    /// <summary>
    /// Pairs a LevelFrom with a Count; both are required, so each entry in a list of these always
    /// carries both values, even zeros.
    /// </summary>
    [ProtoContract(Name="SteleLevelTolCount"), Serializable]
    public class SteleLevelTolCount : IExtensible
    {
        
        private int _LevelFrom;
        
        private int _Count;
        
        private IExtension extensionObject;
        
        /// <summary>
        /// Nothing is initialised; both ints start at 0 and are written regardless because they are
        /// required.
        /// </summary>
        public SteleLevelTolCount()
        {
        }
        
        [ProtoMember(1, IsRequired=true, Name="LevelFrom", DataFormat=DataFormat.TwosComplement)]
        public int LevelFrom
        {
            get
            {
                return this._LevelFrom;
            }
            set
            {
                this._LevelFrom = value;
            }
        }
        
        [ProtoMember(2, IsRequired=true, Name="Count", DataFormat=DataFormat.TwosComplement)]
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
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Both contracts in this file share one namespace, and each implements IExtensible on its own,
    /// so unknown fields are kept per message.
    /// </summary>
    [Serializable, ProtoContract(Name="SteleType_Proto")]
    public class SteleType_Proto : IExtensible
    {
        
        private int _Id;
        
        private string _Name;
        
        private List<Vector3_Proto> _Shape;
        
        private int _LevelForAvaliable;
        
        private List<Requirement_Proto> _TollForRestore;
        
        private int _TimeForRestore;
        
        private List<Requirement_Proto> _RewardForRestore;
        
        private List<Requirement_Proto> _TollForUpgrade;
        
        private List<SteleLevelTolCount> _SteleLevelTolCountArray;
        
        private string _PrefabForScene;
        
        private string _PrefabForUI;
        
        private string _SpriteForWorldMap;
        
        private int _Zone;
        
        private string _ComingSoonLocalization;
        
        private IExtension extensionObject;
        
        /// <summary>
        /// Lists and the optional strings are initialised so absent fields decode to empty values;
        /// Name and ComingSoonLocalization are left unset because they are required and expected to
        /// be supplied.
        /// </summary>
        public SteleType_Proto()
        {
            this._Shape = new List<Vector3_Proto>();
            this._TollForRestore = new List<Requirement_Proto>();
            this._RewardForRestore = new List<Requirement_Proto>();
            this._TollForUpgrade = new List<Requirement_Proto>();
            this._SteleLevelTolCountArray = new List<SteleLevelTolCount>();
            this._PrefabForScene = "";
            this._PrefabForUI = "";
            this._SpriteForWorldMap = "";
            this._Zone = 0;
        }
        
        /// <summary>
        /// Required, so even an Id of 0 is written under field 1.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="Id", DataFormat=DataFormat.TwosComplement)]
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
        
        /// <summary>
        /// Required string written as length-prefixed UTF-8; the constructor does not set it.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="Name", DataFormat=DataFormat.Default)]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }
        
        /// <summary>
        /// Each Vector3_Proto point is a separate length-delimited entry under field 3, in list
        /// order, so point order is kept across a round trip.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="Shape", DataFormat=DataFormat.Default)]
        public List<Vector3_Proto> Shape
        {
            get
            {
                return this._Shape;
            }
            set
            {
                this._Shape = value;
            }
        }
        
        /// <summary>
        /// Required int written under field 4 even when it is 0.
        /// </summary>
        [ProtoMember(4, IsRequired=true, Name="LevelForAvaliable", DataFormat=DataFormat.TwosComplement)]
        public int LevelForAvaliable
        {
            get
            {
                return this._LevelForAvaliable;
            }
            set
            {
                this._LevelForAvaliable = value;
            }
        }
        
        [ProtoMember(5, IsRequired=false, Name="TollForRestore", DataFormat=DataFormat.Default)]
        public List<Requirement_Proto> TollForRestore
        {
            get
            {
                return this._TollForRestore;
            }
            set
            {
                this._TollForRestore = value;
            }
        }
        
        /// <summary>
        /// Required, so a restore time of 0 is still encoded rather than being left to a default.
        /// </summary>
        [ProtoMember(6, IsRequired=true, Name="TimeForRestore", DataFormat=DataFormat.TwosComplement)]
        public int TimeForRestore
        {
            get
            {
                return this._TimeForRestore;
            }
            set
            {
                this._TimeForRestore = value;
            }
        }
        
        /// <summary>
        /// Optional repeated requirement lists at fields 5, 7 and 8 write nothing when empty.
        /// </summary>
        [ProtoMember(7, IsRequired=false, Name="RewardForRestore", DataFormat=DataFormat.Default)]
        public List<Requirement_Proto> RewardForRestore
        {
            get
            {
                return this._RewardForRestore;
            }
            set
            {
                this._RewardForRestore = value;
            }
        }
        
        [ProtoMember(8, IsRequired=false, Name="TollForUpgrade", DataFormat=DataFormat.Default)]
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
        /// Repeated SteleLevelTolCount entries under field 9; each entry carries both of its
        /// required integers.
        /// </summary>
        [ProtoMember(9, IsRequired=false, Name="SteleLevelTolCountArray", DataFormat=DataFormat.Default)]
        public List<SteleLevelTolCount> SteleLevelTolCountArray
        {
            get
            {
                return this._SteleLevelTolCountArray;
            }
            set
            {
                this._SteleLevelTolCountArray = value;
            }
        }
        
        /// <summary>
        /// The three asset strings at fields 10 to 12 default to empty in both the constructor and
        /// the attribute, so an empty value is skipped on write and restored on read.
        /// </summary>
        [ProtoMember(10, IsRequired=false, Name="PrefabForScene", DataFormat=DataFormat.Default), DefaultValue("")]
        public string PrefabForScene
        {
            get
            {
                return this._PrefabForScene;
            }
            set
            {
                this._PrefabForScene = value;
            }
        }
        
        [ProtoMember(11, IsRequired=false, Name="PrefabForUI", DataFormat=DataFormat.Default), DefaultValue("")]
        public string PrefabForUI
        {
            get
            {
                return this._PrefabForUI;
            }
            set
            {
                this._PrefabForUI = value;
            }
        }
        
        [ProtoMember(12, IsRequired=false, Name="SpriteForWorldMap", DataFormat=DataFormat.Default), DefaultValue("")]
        public string SpriteForWorldMap
        {
            get
            {
                return this._SpriteForWorldMap;
            }
            set
            {
                this._SpriteForWorldMap = value;
            }
        }
        
        /// <summary>
        /// A Zone of 0 matches the default and is not written.
        /// </summary>
        [ProtoMember(13, IsRequired=false, Name="Zone", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int Zone
        {
            get
            {
                return this._Zone;
            }
            set
            {
                this._Zone = value;
            }
        }
        
        /// <summary>
        /// Required string under field 14, written on every serialization; a new instance leaves it
        /// unset.
        /// </summary>
        [ProtoMember(14, IsRequired=true, Name="ComingSoonLocalization", DataFormat=DataFormat.Default)]
        public string ComingSoonLocalization
        {
            get
            {
                return this._ComingSoonLocalization;
            }
            set
            {
                this._ComingSoonLocalization = value;
            }
        }
        
        /// <summary>
        /// Supplies protobuf-net's unknown-field holder for SteleType_Proto, creating it only on
        /// demand.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
