/*
 * Message whose required Function, a DecorationFunction enum value, is the one member always sent.
 * The other members are optional: id, type, position, rotation, TempId and an Error code. When one
 * of them is at its default it is not written. When its tag is absent on read, the reader sees the
 * initializer value: 0, null, false or DECORATION_MISSING_DATA. It mirrors DecorationItem_Proto's
 * members, but with every data member optional a message may carry only part of them.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DecorationMessage_Proto")]
    public class DecorationMessage_Proto : global::ProtoBuf.IExtensible
    {
        public DecorationMessage_Proto() {}

        private Assets.Entities.DecorationFunction _Function;
        /// <summary>
        /// Required, so it is written even when it equals the enum's default, and every serialized
        /// message includes tag 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Assets.Entities.DecorationFunction Function
        {
            get { return _Function; }
            set { _Function = value; }
        }

        private int _Id = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private int _Type = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        private Assets.Common.Vector3_Proto _Position = null;
        /// <summary>
        /// Null by default and skipped while null, so a reader receives null whenever the sender
        /// set no position.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public Assets.Common.Vector3_Proto Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        private bool _Rotated = default(bool);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Rotated", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(default(bool))]
        public bool Rotated
        {
            get { return _Rotated; }
            set { _Rotated = value; }
        }

        private int _TempId = default(int);
        /// <summary>
        /// An integer kept apart from Id. A value of 0 is the default and is not sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"TempId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int TempId
        {
            get { return _TempId; }
            set { _TempId = value; }
        }

        private Assets.Entities.DecorationError _Error = Assets.Entities.DecorationError.DECORATION_MISSING_DATA;
        /// <summary>
        /// The default is DECORATION_MISSING_DATA, so that value is never written. A message
        /// without tag 7 reads back as DECORATION_MISSING_DATA, and a reader cannot tell that from
        /// a sender that set it explicitly.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(Assets.Entities.DecorationError.DECORATION_MISSING_DATA)]
        public Assets.Entities.DecorationError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
