/*
 * Level-and-range triple in which all three ints are required, so Level, Min and Max are written
 * on every serialization, even when 0.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RangeAtLevel_Proto")]
    public class RangeAtLevel_Proto : global::ProtoBuf.IExtensible
    {
        public RangeAtLevel_Proto() {}

        private int _Level;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        private int _Min;
        /// <summary>
        /// TwosComplement writes plain varints, so a negative Min or Max takes ten bytes; nothing
        /// in this class keeps Min no greater than Max.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Min", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Min
        {
            get { return _Min; }
            set { _Min = value; }
        }

        private int _Max;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Max", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Max
        {
            get { return _Max; }
            set { _Max = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
