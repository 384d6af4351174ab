/*
 * Four-component vector of doubles, X, Y, Z and W under tags 1 to 4. Each component is required,
 * so all four are written even at 0.0. CommunityIconItem_Proto nests three of these for its color
 * members.
 */
namespace Assets.Common
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Vector4_Proto")]
    public class Vector4_Proto : global::ProtoBuf.IExtensible
    {
        public Vector4_Proto() {}

        private double _X;
        /// <summary>
        /// DataFormat.Default on a double gives a fixed 64-bit wire value, not a varint. Each
        /// component therefore costs eight bytes plus a one-byte tag, so a whole vector takes 4 × 9
        /// = 36 bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"X", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public double X
        {
            get { return _X; }
            set { _X = value; }
        }

        private double _Y;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Y", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public double Y
        {
            get { return _Y; }
            set { _Y = value; }
        }

        private double _Z;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Z", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public double Z
        {
            get { return _Z; }
            set { _Z = value; }
        }

        private double _W;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"W", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public double W
        {
            get { return _W; }
            set { _W = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
