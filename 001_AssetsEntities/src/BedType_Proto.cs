/*
 * Declares the protobuf-net contract for a bed type definition: a required id, name and
 * BedSubtype, a shape list, a list of Planterable_Proto entries, and optional description, scene
 * prefab and UI sprite strings. The three required members are always written. The lists start
 * empty and the optional strings start as "", so none of these is null unless a caller assigns
 * null.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Assets.Common;
using ProtoBuf;

namespace Assets.Entities
{   
    [ProtoContract(Name = @"BedType_Proto")]
    [Serializable]
    public partial class BedType_Proto : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private int _Id;
        
        
        /// <summary>
        /// Name has no initializer, so it is null on a new instance until it is assigned or read.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = "Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private string _Name;
        
        
        /// <summary>
        /// Required enum, written even when it holds its zero value.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = "Subtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public BedSubtype Subtype
        {
            get { return _Subtype; }
            set { _Subtype = value; }
        }
        private BedSubtype _Subtype;
        
        
        [ProtoMember(4, Name = "Shape", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<global::Assets.Common.Vector3_Proto> Shape
        {
            get { return _Shape; }
            set { _Shape = value; }
        }
        private List<global::Assets.Common.Vector3_Proto> _Shape = new List<global::Assets.Common.Vector3_Proto>();
        
        
        /// <summary>
        /// Deserialization appends each Planterable_Proto to the initializer's list, in wire order.
        /// </summary>
        [ProtoMember(5, Name = "AvailablePlanterables", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Planterable_Proto> AvailablePlanterables
        {
            get { return _AvailablePlanterables; }
            set { _AvailablePlanterables = value; }
        }
        private List<Planterable_Proto> _AvailablePlanterables = new List<Planterable_Proto>();
        
        
        /// <summary>
        /// Description, PrefabForScene and SpriteForUI share the "" default. An empty value is
        /// omitted on write and read back as "".
        /// </summary>
        [DefaultValue("")]
        [ProtoMember(6, IsRequired = false, Name = "Description", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        private string _Description = "";
        
        
        [DefaultValue("")]
        [ProtoMember(7, IsRequired = false, Name = "PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string PrefabForScene
        {
            get { return _PrefabForScene; }
            set { _PrefabForScene = value; }
        }
        private string _PrefabForScene = "";
        
        
        [DefaultValue("")]
        [ProtoMember(8, IsRequired = false, Name = "SpriteForUI", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string SpriteForUI
        {
            get { return _SpriteForUI; }
            set { _SpriteForUI = value; }
        }
        private string _SpriteForUI = "";
        
        /// <summary>
        /// Keeps tags not declared above so they are written back out on re-serialization.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
