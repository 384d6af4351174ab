/*
 * Message contract with no fields of its own; an instance serializes to nothing except unknown
 * fields kept from an earlier read, which the extension object holds so they can be written back.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ExchangeMove_Proto")]
    public class ExchangeMove_Proto : global::ProtoBuf.IExtensible
    {
        public ExchangeMove_Proto() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
