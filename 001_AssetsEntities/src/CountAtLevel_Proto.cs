/*
 * Pairs an integer level with an integer count under tags 1 and 2. Both are required varints
 * written even at zero. It has the same shape as ChanceAtLevel_Proto, but with an integer in place
 * of the double.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CountAtLevel_Proto")]
    public class CountAtLevel_Proto : global::ProtoBuf.IExtensible
    {
        public CountAtLevel_Proto() {}

        private int _Level;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        private int _Count;
        /// <summary>
        /// A count of 300 needs nine bits, more than the seven one varint byte carries, so it
        /// encodes as two bytes and with the tag the field takes three.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Count
        {
            get { return _Count; }
            set { _Count = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
