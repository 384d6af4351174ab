/*
 * Places one decoration with a required Id, Type and Position, the last being a nested
 * Vector3_Proto. Optional Rotated and Hidden flags default to false and are written only when
 * true. DecorationMessage_Proto has the same members but makes all of them optional.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DecorationItem_Proto")]
    public class DecorationItem_Proto : global::ProtoBuf.IExtensible
    {
        public DecorationItem_Proto() {}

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

        private Assets.Common.Vector3_Proto _Position;
        /// <summary>
        /// Has no initializer, so it is null on a new instance until it is assigned or read from
        /// the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Assets.Common.Vector3_Proto Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        private bool _Rotated = default(bool);
        /// <summary>
        /// false matches the default and is omitted, so only true costs bytes (two: tag and value).
        /// An absent tag reads back as false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Rotated", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
        public bool Rotated
        {
            get { return _Rotated; }
            set { _Rotated = value; }
        }

        private bool _Hidden = default(bool);
        /// <summary>
        /// Same rule as Rotated under tag 5: written only when true.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Hidden", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
        public bool Hidden
        {
            get { return _Hidden; }
            set { _Hidden = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
