/*
 * Describes a decoration kind. It has a required Id and Name, an optional description, a Shape
 * listing Vector3_Proto points, three prefab strings, and two enum settings for behaviour and shop
 * filter. Every optional string defaults to "", while Name starts null. The enums default to
 * DECOR_BEHAVIOUR_DYNAMIC and SHOPFILTER_OTHER, and those values are not written. Absent tags
 * leave these initializer values in place on read.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DecorationType_Proto")]
    public class DecorationType_Proto : global::ProtoBuf.IExtensible
    {
        public DecorationType_Proto() {}

        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private string _Name;
        /// <summary>
        /// Has no initializer, so it is null until assigned or read. Description and the prefab
        /// strings start as "" instead.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private string _Description = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Description", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private global::System.Collections.Generic.List<Assets.Common.Vector3_Proto> _Shape = new global::System.Collections.Generic.List<Assets.Common.Vector3_Proto>();
        /// <summary>
        /// Each point is a separate tag-4 submessage in list order, and an empty list writes
        /// nothing. On read, points are appended to the existing list, so reading the same bytes
        /// twice into one object doubles the shape.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name=@"Shape", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Assets.Common.Vector3_Proto> Shape
        {
            get { return _Shape; }
            set { _Shape = value; }
        }

        private string _PrefabForScene = "";
        /// <summary>
        /// An empty string is the default and is omitted, so any prefab string the sender left
        /// empty reads back as "". The same holds for the two prefab strings that follow.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string PrefabForScene
        {
            get { return _PrefabForScene; }
            set { _PrefabForScene = value; }
        }

        private string _PrefabForUI = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"PrefabForUI", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string PrefabForUI
        {
            get { return _PrefabForUI; }
            set { _PrefabForUI = value; }
        }

        private string _PrefabForAlternativeSceneView = "";
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"PrefabForAlternativeSceneView", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string PrefabForAlternativeSceneView
        {
            get { return _PrefabForAlternativeSceneView; }
            set { _PrefabForAlternativeSceneView = value; }
        }

        private Assets.Entities.DecorationBehaviourType _BehaviourType = Assets.Entities.DecorationBehaviourType.DECOR_BEHAVIOUR_DYNAMIC;
        /// <summary>
        /// The enum is written as a varint of its underlying value. DECOR_BEHAVIOUR_DYNAMIC is the
        /// default, so it is never sent and is assumed when tag 8 is absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"BehaviourType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(Assets.Entities.DecorationBehaviourType.DECOR_BEHAVIOUR_DYNAMIC)]
        public Assets.Entities.DecorationBehaviourType BehaviourType
        {
            get { return _BehaviourType; }
            set { _BehaviourType = value; }
        }

        private Assets.Entities.DecorationShopFilterType _FilterType = Assets.Entities.DecorationShopFilterType.SHOPFILTER_OTHER;
        /// <summary>
        /// Same rule as BehaviourType under tag 9: SHOPFILTER_OTHER is not written and is restored
        /// from the initializer on read.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"FilterType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(Assets.Entities.DecorationShopFilterType.SHOPFILTER_OTHER)]
        public Assets.Entities.DecorationShopFilterType FilterType
        {
            get { return _FilterType; }
            set { _FilterType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Unknown tags read into this object are kept here and written out again on the next
        /// serialization.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
