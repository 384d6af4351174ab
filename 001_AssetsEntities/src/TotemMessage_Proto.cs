/*
 * Protobuf-net message for totem requests and replies. The TotemFunction at tag 1 is required,
 * while Id and Error are optional. The optional fields are written only when they differ from
 * their declared defaults, and they take those defaults when absent.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TotemMessage_Proto")]
    public class TotemMessage_Proto : global::ProtoBuf.IExtensible
    {
        public TotemMessage_Proto() {}

        private Assets.Entities.TotemFunction _Function;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Assets.Entities.TotemFunction Function
        {
            get { return _Function; }
            set { _Function = value; }
        }

        private int _Id = default(int);
        /// <summary>
        /// An Id of 0 equals the default, so it is left off the wire and reads back as 0 either
        /// way.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// An absent Error reads as TOTEM_MISSING_DATA, not as the enum's zero value. Setting Error
        /// to TOTEM_MISSING_DATA leaves tag 3 off the wire.
        /// </summary>
        private Assets.Entities.TotemError _Error = Assets.Entities.TotemError.TOTEM_MISSING_DATA;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(Assets.Entities.TotemError.TOTEM_MISSING_DATA)]
        public Assets.Entities.TotemError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
