/*
 * Defines a protobuf-net contract whose wire tags 1 to 6 are fixed by the ProtoMember attributes,
 * so renumbering any of them breaks compatibility with data already encoded. Required members are
 * written even when they hold zero.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace Assets.Entities
{
    [Serializable, ProtoContract(Name = @"AirTempleItem_Proto")]
    public class AirTempleItem_Proto : IExtensible
    {
        private int _Id;

        /// <summary>
        /// TwosComplement gives plain varint encoding, so a negative Id costs ten bytes on the
        /// wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private int _Type;

        [ProtoMember(2, IsRequired = true, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        private Assets.Common.Vector3_Proto _Position;

        [ProtoMember(3, IsRequired = true, Name = @"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Assets.Common.Vector3_Proto Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        private Assets.Common.StructureState _State;

        [ProtoMember(4, IsRequired = true, Name = @"State", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Assets.Common.StructureState State
        {
            get { return _State; }
            set { _State = value; }
        }

        /// <summary>
        /// The initializer and DefaultValue must both stay -1: protobuf-net skips writing an
        /// optional field equal to its default, and a missing field then reads back as this
        /// initializer.
        /// </summary>
        private int _StartTimeForRestore = -1;

        [ProtoMember(5, IsRequired = false, Name = @"StartTimeForRestore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(-1)]
        public int StartTimeForRestore
        {
            get { return _StartTimeForRestore; }
            set { _StartTimeForRestore = value; }
        }

        private int _Totem;

        [ProtoMember(6, IsRequired = true, Name = @"Totem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Totem
        {
            get { return _Totem; }
            set { _Totem = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Goes through protobuf-net's Extensible helper, which keeps unknown fields in
        /// extensionObject and creates that store only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
