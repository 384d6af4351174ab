/*
 * Protobuf message pairing a string under tag 1 with a signed integer under tag 2. Both are
 * required, so they are written even when the string is empty or the number is zero.
 */
namespace Assets.Common
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PairStringInt_Proto")]
    public class PairStringInt_Proto : global::ProtoBuf.IExtensible
    {
        public PairStringInt_Proto() {}

        /// <summary>
        /// Has no initializer, so it is null on a new instance, unlike the optional strings in
        /// other contracts here that start as "". When set, it goes on the wire as length-prefixed
        /// UTF-8.
        /// </summary>
        private string _First;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"First", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string First
        {
            get { return _First; }
            set { _First = value; }
        }

        private int _Second;
        /// <summary>
        /// Uses the same varint encoding as PairIntInt_Proto: 5 costs one byte after the tag, and
        /// -1 costs ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Second", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Second
        {
            get { return _Second; }
            set { _Second = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
