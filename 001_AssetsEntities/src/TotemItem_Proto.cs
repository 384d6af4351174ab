/*
 * Protobuf-net message contract for a placed totem. Id, Type, a nested Vector3_Proto Position and
 * StartProducingTime sit at tags 1 to 4, and all are marked required, so each is written even when
 * it is zero. Fields are identified on the wire by these tag numbers, not by property names, so
 * renumbering a tag breaks reading of data written with the old numbers.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TotemItem_Proto")]
    public class TotemItem_Proto : global::ProtoBuf.IExtensible
    {
        public TotemItem_Proto() {}

        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private int _Type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        private Assets.Common.Vector3_Proto _Position;
        /// <summary>
        /// Position is a sub-message serialized with its own contract under tag 3.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Assets.Common.Vector3_Proto Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        private int _StartProducingTime;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"StartProducingTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int StartProducingTime
        {
            get { return _StartProducingTime; }
            set { _StartProducingTime = value; }
        }

        /// <summary>
        /// Holds unknown fields so they survive a read and write; Extensible.GetExtensionObject
        /// creates it only on request.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
