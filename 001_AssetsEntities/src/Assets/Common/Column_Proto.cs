/*
 * Message contract with no data members of its own, so it writes nothing except unknown fields it
 * kept in its extension store during an earlier read.
 */
namespace Assets.Common
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Column_Proto")]
    public class Column_Proto : global::ProtoBuf.IExtensible
    {
        public Column_Proto() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
