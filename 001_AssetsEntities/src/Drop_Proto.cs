/*
 * Describes a drop: a required Chance double, an optional InfluenceType enum, and a repeated list
 * of DropElement_Proto entries. A default InfluenceType of TIME is not written and is restored
 * from the initializer when absent. Elements start as an empty list, and incoming entries are
 * appended to it on read.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Drop_Proto")]
    public class Drop_Proto : global::ProtoBuf.IExtensible
    {
        public Drop_Proto() {}

        private double _Chance;
        /// <summary>
        /// Required and written as fixed 64 bits, so it is sent even at 0.0. The class keeps
        /// whatever value it is given and checks no range.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Chance", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public double Chance
        {
            get { return _Chance; }
            set { _Chance = value; }
        }

        private Assets.Entities.BuffInfluence _InfluenceType = Assets.Entities.BuffInfluence.TIME;
        /// <summary>
        /// TIME is both initializer and DefaultValue, so drops influenced by TIME omit tag 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"InfluenceType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(Assets.Entities.BuffInfluence.TIME)]
        public Assets.Entities.BuffInfluence InfluenceType
        {
            get { return _InfluenceType; }
            set { _InfluenceType = value; }
        }

        private global::System.Collections.Generic.List<Assets.Entities.DropElement_Proto> _Elements = new global::System.Collections.Generic.List<Assets.Entities.DropElement_Proto>();
        /// <summary>
        /// Each element is written as its own tag-3 submessage in list order. Deserializing into an
        /// instance that already has elements adds to them rather than replacing them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name=@"Elements", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Assets.Entities.DropElement_Proto> Elements
        {
            get { return _Elements; }
            set { _Elements = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
