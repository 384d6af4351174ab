/*
 * Tea house request and reply message: Function picks the operation from TeaHouseFunction, Id and
 * Tea are optional integers, and Error carries a TeaHouseError code.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeaHouseMessage_Proto")]
    public class TeaHouseMessage_Proto : global::ProtoBuf.IExtensible
    {
        public TeaHouseMessage_Proto() {}

        private Assets.Entities.TeaHouseFunction _Function;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Assets.Entities.TeaHouseFunction Function
        {
            get { return _Function; }
            set { _Function = value; }
        }

        /// <summary>
        /// Id, like Tea below, is skipped on the wire at 0, so an explicit 0 and a missing value
        /// read back the same.
        /// </summary>
        private int _Id = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private int _Tea = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Tea", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int Tea
        {
            get { return _Tea; }
            set { _Tea = value; }
        }

        /// <summary>
        /// Error's initializer and DefaultValue are both TEA_HOUSE_MISSING_DATA, so that code is
        /// never written and is what a reader sees when the field is absent; TeaHouseError has no
        /// member meaning none, so Error alone cannot show whether the sender set it.
        /// </summary>
        private Assets.Entities.TeaHouseError _Error = Assets.Entities.TeaHouseError.TEA_HOUSE_MISSING_DATA;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(Assets.Entities.TeaHouseError.TEA_HOUSE_MISSING_DATA)]
        public Assets.Entities.TeaHouseError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
