/*
 * Defines a craftable type: a required Id and Name, an optional Level and sprite name, and two
 * repeated lists, TollForCreate of Requirement_Proto and Buffs of Buff_Proto. Optional scalars
 * equal to their defaults (0 and "") are not written, and absent ones keep the initializer value
 * on read. Both lists start empty. On read, elements are appended in the order they arrive on the
 * wire.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CraftType_Proto")]
    public class CraftType_Proto : global::ProtoBuf.IExtensible
    {
        public CraftType_Proto() {}

        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private string _Name;
        /// <summary>
        /// Has no initializer and starts null, unlike SpriteForUI, which starts as "". Being
        /// required, it is written whenever it holds a string, including "".
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private int _Level = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        private string _SpriteForUI = "";
        /// <summary>
        /// "" is both initializer and DefaultValue, so an empty sprite name is not written and a
        /// reader gets "" back.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"SpriteForUI", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string SpriteForUI
        {
            get { return _SpriteForUI; }
            set { _SpriteForUI = value; }
        }

        private global::System.Collections.Generic.List<Assets.Entities.Requirement_Proto> _TollForCreate = new global::System.Collections.Generic.List<Assets.Entities.Requirement_Proto>();
        /// <summary>
        /// Each Requirement_Proto is written as a separate tag-5 submessage, keeping list order. An
        /// empty list writes nothing, so an empty list and one that was never filled look the same
        /// to a reader.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name=@"TollForCreate", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Assets.Entities.Requirement_Proto> TollForCreate
        {
            get { return _TollForCreate; }
            set { _TollForCreate = value; }
        }

        private global::System.Collections.Generic.List<Assets.Entities.Buff_Proto> _Buffs = new global::System.Collections.Generic.List<Assets.Entities.Buff_Proto>();
        /// <summary>
        /// Same scheme as TollForCreate under tag 6. Reading into an instance that already holds
        /// buffs adds the new ones after them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name=@"Buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Assets.Entities.Buff_Proto> Buffs
        {
            get { return _Buffs; }
            set { _Buffs = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
