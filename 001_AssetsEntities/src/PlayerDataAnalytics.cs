/*
 * Holds a set of counters and two strings as a protobuf-net message in which every field is
 * optional. Each field pairs an initializer with a matching DefaultValue attribute. protobuf-net
 * skips writing a field whose value equals its DefaultValue, and on read a missing field keeps its
 * initializer. As a result, values left at their defaults cost no bytes and still read back
 * unchanged. The extension bag carries any tags that are not declared here.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace Assets.Entities
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerDataAnalytics")]
	public class PlayerDataAnalytics : global::ProtoBuf.IExtensible
	{
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The initializer must match the DefaultValue below. For example, if the initializer
        /// became 1 while DefaultValue stayed 0, a saved 0 would be skipped on write and read back
        /// as 1.
        /// </summary>
        private int _SessionsCounter = default(int);
        /// <summary>
        /// Starts as an empty string rather than null so that it equals its DefaultValue. An unset
        /// value is then omitted on write and restored on read.
        /// </summary>
        private string _CohortDay = "";
        /// <summary>
        /// These four counters are 64-bit and start at zero. A zero total is not written at all,
        /// and any other value is written as a varint.
        /// </summary>
        private long _HardCurrencySpent = default(long);
        private long _HardCurrencyEarned = default(long);
        private long _SoftCurrencySpent = default(long);
        private long _SoftCurrencyEarned = default(long);
        private string _FirstClientVersion = "";

        /// <summary>
        /// With TwosComplement a negative value is written as a ten-byte varint, while small
        /// positive counts take one or two bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"SessionsCounter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int SessionsCounter
        {
            get { return _SessionsCounter; }
            set { _SessionsCounter = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"CohortDay", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string CohortDay
        {
            get { return _CohortDay; }
            set { _CohortDay = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"HardCurrencySpent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long HardCurrencySpent
        {
            get { return _HardCurrencySpent; }
            set { _HardCurrencySpent = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"HardCurrencyEarned", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long HardCurrencyEarned
        {
            get { return _HardCurrencyEarned; }
            set { _HardCurrencyEarned = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"SoftCurrencySpent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long SoftCurrencySpent
        {
            get { return _SoftCurrencySpent; }
            set { _SoftCurrencySpent = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"SoftCurrencyEarned", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long SoftCurrencyEarned
        {
            get { return _SoftCurrencyEarned; }
            set { _SoftCurrencyEarned = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"FirstClientVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string FirstClientVersion
        {
            get { return _FirstClientVersion; }
            set { _FirstClientVersion = value; }
        }

        /// <summary>
        /// Returns the lazily created store of undeclared tags, so those values are written back
        /// unchanged.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
