/*
 * Contract that declares no members, so serializing it writes only unknown fields that its
 * extension store captured while reading.
 */
namespace Assets.Common
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Row_Proto")]
    public class Row_Proto : global::ProtoBuf.IExtensible
    {
        public Row_Proto() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
