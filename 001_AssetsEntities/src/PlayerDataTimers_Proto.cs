/*
 * Holds three optional int fields as a protobuf-net message, tagged 1 to 3. Each backing field
 * starts at zero by language default, which matches its DefaultValue(0). A zero value is therefore
 * never written and reads back as zero. For example, an instance with only the second field set to
 * 500 serializes just tag 2 and its varint.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerDataTimers_Proto")]
    public class PlayerDataTimers_Proto : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// No initializers are needed here, because int's default of zero already matches the
        /// DefaultValue on each property.
        /// </summary>
        private int _BotBuysUsersRoadsideshopItemStartTime;
        private int _BotRestoresUsersPlantStartTime;
        private int _BotUpdatesHisRoadsideshopStartTime;
        private global::ProtoBuf.IExtension extensionObject;
        
        /// <summary>
        /// Written as a plain varint. A negative value would take ten bytes on the wire, while a
        /// non-zero positive value takes between one and five bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"BotBuysUsersRoadsideshopItemStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int BotBuysUsersRoadsideshopItemStartTime
        {
            get { return _BotBuysUsersRoadsideshopItemStartTime; }
            set { _BotBuysUsersRoadsideshopItemStartTime = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"BotRestoresUsersPlantStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int BotRestoresUsersPlantStartTime
        {
            get { return _BotRestoresUsersPlantStartTime; }
            set { _BotRestoresUsersPlantStartTime = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"BotUpdatesHisRoadsideshopStartTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int BotUpdatesHisRoadsideshopStartTime
        {
            get { return _BotUpdatesHisRoadsideshopStartTime; }
            set { _BotUpdatesHisRoadsideshopStartTime = value; }
        }

        /// <summary>
        /// Returns the store protobuf-net uses for undeclared tags, creating it only when asked.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
