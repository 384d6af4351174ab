/*
 * Holds six optional boolean flags as a protobuf-net message, tagged 1 to 6. None of the fields
 * has an initializer, so each starts false, which matches its DefaultValue(false). Because of
 * this, protobuf-net writes only the flags that are true, and any flag absent from the data reads
 * back as false. A message with every flag false serializes to zero bytes apart from any extension
 * data. Adding a flag needs a new tag number; reusing an old one would reinterpret saved values.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerDataFlags_Proto")]
    public class PlayerDataFlags_Proto : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Each backing field starts false by language default, which is exactly the DefaultValue
        /// the serializer compares against.
        /// </summary>
        private bool _FirstTimeOpenedDailyChest;
        private bool _FirstTimeVisitedFortuneWheel;
        private bool _FirstTimeVisitedBuyCurrencyDialog;
        private bool _FirstTimeAuthorisedInFacebook;
        private bool _FirstTimeAuthorisedInKongregate;
        private bool _FirstTimeBoughtCurrency;
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// A true value costs two bytes on the wire: one for the tag and one for the varint 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"FirstTimeOpenedDailyChest", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool FirstTimeOpenedDailyChest
        {
            get { return _FirstTimeOpenedDailyChest; }
            set { _FirstTimeOpenedDailyChest = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"FirstTimeVisitedFortuneWheel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool FirstTimeVisitedFortuneWheel
        {
            get { return _FirstTimeVisitedFortuneWheel; }
            set { _FirstTimeVisitedFortuneWheel = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"FirstTimeVisitedBuyCurrencyDialog", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool FirstTimeVisitedBuyCurrencyDialog
        {
            get { return _FirstTimeVisitedBuyCurrencyDialog; }
            set { _FirstTimeVisitedBuyCurrencyDialog = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"FirstTimeAuthorisedInFacebook", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool FirstTimeAuthorisedInFacebook
        {
            get { return _FirstTimeAuthorisedInFacebook; }
            set { _FirstTimeAuthorisedInFacebook = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"FirstTimeAuthorisedInKongregate", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool FirstTimeAuthorisedInKongregate
        {
            get { return _FirstTimeAuthorisedInKongregate; }
            set { _FirstTimeAuthorisedInKongregate = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"FirstTimeBoughtCurrency", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool FirstTimeBoughtCurrency
        {
            get { return _FirstTimeBoughtCurrency; }
            set { _FirstTimeBoughtCurrency = value; }
        }

        /// <summary>
        /// Unrecognised tags read from stored data are kept here and written back, so they are not
        /// lost on resave.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
