/*
 * Holds the state of a stelehead as a protobuf-net message: a required id, then title, buffs, the
 * player ids that touched it, installation state and time, a UI sprite, elements, a current grade,
 * the grade list, and start and stop times. Only Id is always written. Other members are omitted
 * when empty or at their default. The constructor creates all five lists and sets every scalar
 * except Id to its declared default, so a decoded instance has no null lists.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Assets.Entities
{
    
    [Serializable, ProtoContract(Name="Stelehead_Proto")]
    public class Stelehead_Proto : IExtensible
    {
        
        private long _Id;
        
        private string _Title;
        
        private List<Buff_Proto> _Buffs;
        
        private List<string> _TouchedPlayerIds;
        
        private bool _Installed;
        
        private int _InstallationTime;
        
        private string _SpriteForUI;
        
        private List<SteleheadElement_Proto> _Elements;
        
        private int _CurrentGrade;
        
        private List<SteleheadGrade_Proto> _Grades;
        
        private int _StartTime;
        
        private int _StopTime;
        
        private IExtension extensionObject;
        
        /// <summary>
        /// Id is not set here; it stays 0 until assigned and is written regardless because it is
        /// required.
        /// </summary>
        public Stelehead_Proto()
        {
            this._Title = "";
            this._Buffs = new List<Buff_Proto>();
            this._TouchedPlayerIds = new List<string>();
            this._Installed = false;
            this._InstallationTime = 0;
            this._SpriteForUI = "";
            this._Elements = new List<SteleheadElement_Proto>();
            this._CurrentGrade = 0;
            this._Grades = new List<SteleheadGrade_Proto>();
            this._StartTime = 0;
            this._StopTime = 0;
        }
        
        /// <summary>
        /// Required long under field 1, written even when 0.
        /// </summary>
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
        
        [DefaultValue(""), ProtoMember(2, IsRequired=false, Name="Title", DataFormat=DataFormat.Default)]
        public string Title
        {
            get
            {
                return this._Title;
            }
            set
            {
                this._Title = value;
            }
        }
        
        [ProtoMember(3, IsRequired=false, Name="Buffs", DataFormat=DataFormat.Default)]
        public List<Buff_Proto> Buffs
        {
            get
            {
                return this._Buffs;
            }
            set
            {
                this._Buffs = value;
            }
        }
        
        /// <summary>
        /// A repeated string field: each id is a separate length-prefixed entry, in list order, and
        /// duplicates are kept as they are.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="TouchedPlayerIds", DataFormat=DataFormat.Default)]
        public List<string> TouchedPlayerIds
        {
            get
            {
                return this._TouchedPlayerIds;
            }
            set
            {
                this._TouchedPlayerIds = value;
            }
        }
        
        /// <summary>
        /// Installed is written only when true, and InstallationTime only when non-zero, each
        /// independently of the other.
        /// </summary>
        [ProtoMember(5, IsRequired=false, Name="Installed", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool Installed
        {
            get
            {
                return this._Installed;
            }
            set
            {
                this._Installed = value;
            }
        }
        
        [DefaultValue(0), ProtoMember(6, IsRequired=false, Name="InstallationTime", DataFormat=DataFormat.TwosComplement)]
        public int InstallationTime
        {
            get
            {
                return this._InstallationTime;
            }
            set
            {
                this._InstallationTime = value;
            }
        }
        
        [DefaultValue(""), ProtoMember(7, IsRequired=false, Name="SpriteForUI", DataFormat=DataFormat.Default)]
        public string SpriteForUI
        {
            get
            {
                return this._SpriteForUI;
            }
            set
            {
                this._SpriteForUI = value;
            }
        }
        
        /// <summary>
        /// Repeated SteleheadElement_Proto entries; each entry writes only its non-zero members.
        /// </summary>
        [ProtoMember(8, IsRequired=false, Name="Elements", DataFormat=DataFormat.Default)]
        public List<SteleheadElement_Proto> Elements
        {
            get
            {
                return this._Elements;
            }
            set
            {
                this._Elements = value;
            }
        }
        
        /// <summary>
        /// Written only when non-zero; the code here does not tie its value to the Grades list.
        /// </summary>
        [ProtoMember(9, IsRequired=false, Name="CurrentGrade", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int CurrentGrade
        {
            get
            {
                return this._CurrentGrade;
            }
            set
            {
                this._CurrentGrade = value;
            }
        }
        
        /// <summary>
        /// Repeated SteleheadGrade_Proto entries under field 10, created empty in the constructor.
        /// </summary>
        [ProtoMember(10, IsRequired=false, Name="Grades", DataFormat=DataFormat.Default)]
        public List<SteleheadGrade_Proto> Grades
        {
            get
            {
                return this._Grades;
            }
            set
            {
                this._Grades = value;
            }
        }
        
        /// <summary>
        /// StartTime and StopTime default to 0 and are omitted at 0, so an unset time and an
        /// explicit 0 read back the same.
        /// </summary>
        [DefaultValue(0), ProtoMember(11, IsRequired=false, Name="StartTime", DataFormat=DataFormat.TwosComplement)]
        public int StartTime
        {
            get
            {
                return this._StartTime;
            }
            set
            {
                this._StartTime = value;
            }
        }
        
        [ProtoMember(12, IsRequired=false, Name="StopTime", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int StopTime
        {
            get
            {
                return this._StopTime;
            }
            set
            {
                this._StopTime = value;
            }
        }
        
        /// <summary>
        /// Returns the unknown-field holder protobuf-net uses for round trips, created only when
        /// createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
