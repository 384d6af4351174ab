/*
 * Protobuf-net message contract for a tea in production: its Type at tag 1 and its StartTime at
 * tag 2. Both are required ints written as varints, so a negative value takes ten bytes on the
 * wire.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeaProducingItem_Proto")]
    public class TeaProducingItem_Proto : global::ProtoBuf.IExtensible
    {
        public TeaProducingItem_Proto() {}

        private int _Type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        private int _StartTime;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"StartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Fields read from the wire that this contract does not know are kept here and written
        /// back out; the object is created only when createIfMissing asks for it.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
