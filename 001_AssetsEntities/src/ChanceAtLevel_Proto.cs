/*
 * Pairs an integer level (tag 1, varint) with a double chance (tag 2, fixed 64-bit). Both are
 * required and so always written. The class stores both values as given and enforces no range on
 * either.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChanceAtLevel_Proto")]
    public class ChanceAtLevel_Proto : global::ProtoBuf.IExtensible
    {
        public ChanceAtLevel_Proto() {}

        private int _Level;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        /// <summary>
        /// Written as eight fixed bytes after a one-byte tag, so a chance of 0.25 costs nine bytes
        /// regardless of its value.
        /// </summary>
        private double _Chance;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Chance", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public double Chance
        {
            get { return _Chance; }
            set { _Chance = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
