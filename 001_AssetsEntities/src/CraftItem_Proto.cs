/*
 * Identifies one item by a required Id and Type, both varints, and adds an optional Count and a
 * FirstTimeCreated flag. The optional members default to 0 and false; those values are omitted on
 * write and restored from the initializers on read.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CraftItem_Proto")]
    public class CraftItem_Proto : global::ProtoBuf.IExtensible
    {
        public CraftItem_Proto() {}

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

        private int _Count = default(int);
        /// <summary>
        /// A count of 0 is not written and reads back as 0 from the initializer, so zero and absent
        /// are the same on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int Count
        {
            get { return _Count; }
            set { _Count = value; }
        }

        private bool _FirstTimeCreated = default(bool);
        /// <summary>
        /// A bool goes out as a varint of 0 or 1. false is the default and is skipped, while true
        /// costs two bytes: tag 32 and value 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"FirstTimeCreated", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
        public bool FirstTimeCreated
        {
            get { return _FirstTimeCreated; }
            set { _FirstTimeCreated = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
