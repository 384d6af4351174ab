/*
 * Declares a protobuf-net message carrying a required function code, a list of MarketCell_Proto
 * entries and an optional error code, with no logic of its own.
 */
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;

namespace Assets.Entities
{
    
    [global::System.SerializableAttribute, global::ProtoBuf.ProtoContract(Name = @"MarketMessage_Proto")]
    public class MarketMessage_Proto : global::ProtoBuf.IExtensible
    {

        private MarketFunction _Function;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public MarketFunction Function
        {
            get { return _Function;  }
            set { _Function = value; }
        }

        /// <summary>
        /// Starts empty, so a message without tag 2 entries still gives callers a non-null list to
        /// iterate.
        /// </summary>
        private global::System.Collections.Generic.List<MarketCell_Proto> _MarketCellItems = new global::System.Collections.Generic.List<MarketCell_Proto>();
        [global::ProtoBuf.ProtoMember(2, Name = @"MarketCellItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MarketCell_Proto> MarketCellItems
        {
            get { return _MarketCellItems;  }
            set { this._MarketCellItems = value; }
        }

        /// <summary>
        /// Because the initializer equals the DefaultValue, an Error left at MARKET_MISSING_DATA is
        /// not written, and a received message with no tag 3 reads as MARKET_MISSING_DATA; any
        /// other code must be assigned before sending.
        /// </summary>
        private MarketError _Error = MarketError.MARKET_MISSING_DATA;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(MarketError.MARKET_MISSING_DATA)]
        public MarketError Error
        {
            get { return _Error;  }
            set { _Error = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
