/*
 * Declares one protobuf-net contract pairing a numeric Id with a required nested Lot message and
 * an optional nested Seller message; it has no behaviour of its own and is serialized through its
 * properties by tag number.
 */
using ProtoBuf;
using System.ComponentModel;

namespace Assets.Entities
{
    
    [global::System.SerializableAttribute]
    [global::ProtoBuf.ProtoContract(Name = @"MarketCell_Proto")]
    public class MarketCell_Proto : global::ProtoBuf.IExtensible
    {

        private int _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id;  }
            set { _Id = value; }
        }

        /// <summary>
        /// A null Seller is omitted on write and reads back as null, so code using it must check
        /// for null.
        /// </summary>
        private FriendableItem_Proto _Seller = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Seller", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public FriendableItem_Proto Seller
        {
            get { return _Seller;  }
            set { _Seller = value; }
        }
        
        /// <summary>
        /// Lot is required, so it is always written, unlike Seller.
        /// </summary>
        private RoadsideShopCell_Proto _Lot;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"Lot", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RoadsideShopCell_Proto Lot
        {
            get { return _Lot;  }
            set { _Lot = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
