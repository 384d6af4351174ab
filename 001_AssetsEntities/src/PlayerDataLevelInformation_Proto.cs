/*
 * Holds one level's data as a protobuf-net message: a required int at tag 1 and two optional int
 * rewards at tags 2 and 3. The required field is always written, even when it is zero. Each reward
 * is written only when it is non-zero, and reads back as zero when absent.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace Assets.Entities
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerDataLevelInformation_Proto")]
	public class PlayerDataLevelInformation_Proto : global::ProtoBuf.IExtensible
	{
        /// <summary>
        /// Has no initializer, so it starts at zero; being required, it is written even when it
        /// holds that zero.
        /// </summary>
        private int _Experience;
        private int _SoftCurrencyReward = default(int);
        private int _HardCurrencyReward = default(int);
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Experience", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Experience
        {
            get { return _Experience; }
            set { _Experience = value; }
        }

        /// <summary>
        /// A zero reward is skipped on write because it equals the DefaultValue, so a level with no
        /// rewards costs only the Experience field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"SoftCurrencyReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int SoftCurrencyReward
        {
            get { return _SoftCurrencyReward; }
            set { _SoftCurrencyReward = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"HardCurrencyReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int HardCurrencyReward
        {
            get { return _HardCurrencyReward; }
            set { _HardCurrencyReward = value; }
        }

        /// <summary>
        /// Keeps tags this class does not declare, so they are written back unchanged.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
