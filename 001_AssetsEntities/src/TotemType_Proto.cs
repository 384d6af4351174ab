/*
 * Protobuf-net message contract for a kind of totem. Id, Name, PrefabForScene, ProducingTime and
 * the Requirement_Proto it produces sit at tags 1 to 5. Every field except the prefab is required
 * and always written; the prefab is skipped when it equals its default.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TotemType_Proto")]
    public class TotemType_Proto : global::ProtoBuf.IExtensible
    {
        public TotemType_Proto() {}

        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// Name travels as a length-prefixed UTF-8 string.
        /// </summary>
        private string _Name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// A message without tag 3 leaves PrefabForScene as the empty string from this initializer,
        /// not null, and an empty value is not written.
        /// </summary>
        private string _PrefabForScene = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string PrefabForScene
        {
            get { return _PrefabForScene; }
            set { _PrefabForScene = value; }
        }

        private int _ProducingTime;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"ProducingTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ProducingTime
        {
            get { return _ProducingTime; }
            set { _ProducingTime = value; }
        }

        /// <summary>
        /// ElementToProduce is a nested message serialized with its own contract under tag 5.
        /// </summary>
        private Assets.Entities.Requirement_Proto _ElementToProduce;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"ElementToProduce", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Assets.Entities.Requirement_Proto ElementToProduce
        {
            get { return _ElementToProduce; }
            set { _ElementToProduce = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
