/*
 * Message for one tea chip item: required Id and Type integers plus an optional OnPanel flag.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeaChipItem_Proto")]
    public class TeaChipItem_Proto : global::ProtoBuf.IExtensible
    {
        public TeaChipItem_Proto() {}

        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private int _Type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        /// <summary>
        /// OnPanel is false in both the initializer and DefaultValue, so protobuf-net leaves it off
        /// the wire when false and a message without it reads back as false; true is the only value
        /// that costs bytes.
        /// </summary>
        private bool _OnPanel = default(bool);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"OnPanel", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
        public bool OnPanel
        {
            get { return _OnPanel; }
            set { _OnPanel = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
