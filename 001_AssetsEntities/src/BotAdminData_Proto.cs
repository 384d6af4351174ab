/*
 * Declares the protobuf-net contract for bot settings. It holds three required int timings, for
 * buying roadside shop items, restoring plants and refreshing the roadside shop, plus a list of
 * Drop_Proto entries for roadside shop slots. The timings are written even when zero. The drop
 * list starts empty and is filled in wire order on read.
 */
using System;
using System.Collections.Generic;
using Assets.Common;
using ProtoBuf;

namespace Assets.Entities
{   
    [ProtoContract(Name = @"BotAdminData_Proto")]
    [Serializable]
    public partial class BotAdminData_Proto : IExtensible
    {
        /// <summary>
        /// None of the three timing ints carries a unit or a range in this class. Because they are
        /// required, zero is still written.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = "BuysUsersRoadsideshopItemTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int BuysUsersRoadsideshopItemTime
        {
            get { return _BuysUsersRoadsideshopItemTime; }
            set { _BuysUsersRoadsideshopItemTime = value; }
        }
        private int _BuysUsersRoadsideshopItemTime;
        
        
        [ProtoMember(2, IsRequired = true, Name = "RestoresUsersPlantTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int RestoresUsersPlantTime
        {
            get { return _RestoresUsersPlantTime; }
            set { _RestoresUsersPlantTime = value; }
        }
        private int _RestoresUsersPlantTime;
        
        
        [ProtoMember(3, IsRequired = true, Name = "UpdatesRoadsideshopTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int UpdatesRoadsideshopTime
        {
            get { return _UpdatesRoadsideshopTime; }
            set { _UpdatesRoadsideshopTime = value; }
        }
        private int _UpdatesRoadsideshopTime;
        
        
        /// <summary>
        /// Tag 4 list, appended to the initializer's empty list on read. Its element count is not
        /// tied to any slot count in this class.
        /// </summary>
        [ProtoMember(4, Name = "RoasideshopSlotDrop", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Drop_Proto> RoasideshopSlotDrop
        {
            get { return _RoasideshopSlotDrop; }
            set { _RoasideshopSlotDrop = value; }
        }
        private List<Drop_Proto> _RoasideshopSlotDrop = new List<Drop_Proto>();
        
        /// <summary>
        /// Keeps tags not declared above so they survive re-serialization.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
