/*
 * Describes a tea chip type with a required Id and Name, plus an optional Number, Description and
 * scene prefab name.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeaChipType_Proto")]
    public class TeaChipType_Proto : global::ProtoBuf.IExtensible
    {
        public TeaChipType_Proto() {}

        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// Name has no initializer, so it is null on a new instance until set, unlike the optional
        /// strings below it.
        /// </summary>
        private string _Name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Number is left off the wire at 0, so a sender that sets 0 and one that never sets it
        /// produce the same bytes.
        /// </summary>
        private int _Number = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int Number
        {
            get { return _Number; }
            set { _Number = value; }
        }

        /// <summary>
        /// Description and PrefabForScene start as empty strings rather than null and match their
        /// DefaultValue of "", so an empty value is not written and an absent one reads back as "".
        /// </summary>
        private string _Description = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Description", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private string _PrefabForScene = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"PrefabForScene", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string PrefabForScene
        {
            get { return _PrefabForScene; }
            set { _PrefabForScene = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
