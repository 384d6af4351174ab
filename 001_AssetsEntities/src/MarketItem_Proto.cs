/*
 * Declares a protobuf-net contract for one placed item: identity, type, a required position, a
 * start time for its update interval, and the list of MarketCell_Proto cells it holds. It carries
 * no logic; the serializer reads and writes it by tag number, and unknown tags are kept in the
 * extension object.
 */
using Assets.Common;
using ProtoBuf;


namespace Assets.Entities
{
    [global::System.SerializableAttribute]
    [global::ProtoBuf.ProtoContract(Name = @"MarketItem_Proto")]
    public class MarketItem_Proto : global::ProtoBuf.IExtensible
    {

        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id;  }
            set { _Id = value; }
        }

        private int _Type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Type
        {
            get { return _Type;  }
            set { _Type = value; }
        }

        private Vector3_Proto _Position;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Vector3_Proto Position
        {
            get { return _Position;  }
            set { _Position = value; }
        }

        /// <summary>
        /// -1 is both initializer and DefaultValue, so an unset start time is not written, avoiding
        /// the ten-byte varint TwosComplement gives -1, and reads back as -1.
        /// </summary>
        private int _StartTimeBetweenUpdate = (int)-1;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"StartTimeBetweenUpdate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)-1)]
        public int StartTimeBetweenUpdate
        {
            get { return _StartTimeBetweenUpdate;  }
            set { _StartTimeBetweenUpdate = value; }
        }

        /// <summary>
        /// Each cell is a nested message under tag 5 in list order; an empty list writes nothing
        /// and deserializes to an empty list, not null.
        /// </summary>
        private global::System.Collections.Generic.List<MarketCell_Proto> _Cells = new global::System.Collections.Generic.List<MarketCell_Proto>();
        [global::ProtoBuf.ProtoMember(5, Name = @"Cells", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MarketCell_Proto> Cells
        {
            get { return _Cells;  }
            set { this._Cells = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
