/*
 * Contract with no members of its own; its wire name is DifficultyDrop, without the _Proto suffix
 * the other contracts here carry. Only unknown fields captured while reading are ever written
 * back.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DifficultyDrop")]
    public class DifficultyDrop : global::ProtoBuf.IExtensible
    {
        public DifficultyDrop() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
