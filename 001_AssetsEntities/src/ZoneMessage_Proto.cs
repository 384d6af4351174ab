/*
 * Defines the protobuf-net zone message: a required ZoneFunction (tag 1), an optional zone Id,
 * lists of garbage and chest items, and an optional ZoneError. Each optional field pairs a
 * DefaultValue with an equal field initializer. A value equal to that default is left off the
 * wire, and a reader that finds it missing keeps the same initial value.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using ProtoBuf;
using Assets.Common;

namespace Assets.Entities
{
    [Serializable, ProtoContract(Name = @"ZoneMessage_Proto")]
    public class ZoneMessage_Proto : IExtensible
    {
        private ZoneFunction _Function;
        private IExtension extensionObject;
        /// <summary>
        /// This initializer must equal DefaultValue(0): an Id of 0 is not serialized, and the
        /// reader gets 0 back only because the field starts at 0.
        /// </summary>
        private int _Id = (int)0;
        /// <summary>
        /// Both lists start empty, so the getters return a list rather than null, and an empty list
        /// adds nothing to the stream.
        /// </summary>
        private List<GarbageItem_Proto> _Garbage = new List<GarbageItem_Proto>();
        private List<ChestItem_Proto> _Chests = new List<ChestItem_Proto>();
        /// <summary>
        /// Error defaults to ZONE_MISSING_DATA on both sides, so a message carrying that error
        /// omits tag 5 and still reads back as ZONE_MISSING_DATA. A message that never sets Error
        /// therefore looks the same as one reporting it.
        /// </summary>
        private ZoneError _Error = ZoneError.ZONE_MISSING_DATA;

        public ZoneMessage_Proto() { }


        [ProtoMember(1, IsRequired = true, Name = @"Function", DataFormat = DataFormat.ZigZag)]
        public ZoneFunction Function
        {
            get { return _Function; }
            set { _Function = value; }
        }

        [ProtoMember(2, IsRequired = false, Name = @"Id", DataFormat = DataFormat.ZigZag), DefaultValue(0)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        [ProtoMember(3, Name = @"Garbage", DataFormat = DataFormat.Default)]
        public List<GarbageItem_Proto> Garbage
        {
            get { return _Garbage; }
            set { _Garbage = value; }
        }

        [ProtoMember(4, Name = @"Chests", DataFormat = DataFormat.Default)]
        public List<ChestItem_Proto> Chests
        {
            get { return _Chests; }
            set { _Chests = value; }
        }

        [ProtoMember(5, IsRequired = false, Name = @"Error", DataFormat = DataFormat.ZigZag), DefaultValue(ZoneError.ZONE_MISSING_DATA)]
        public ZoneError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }
}
