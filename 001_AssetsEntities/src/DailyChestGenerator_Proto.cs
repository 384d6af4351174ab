/*
 * Holds two int fields as a protobuf-net message, tagged 1 and 2. Both are marked required, so
 * protobuf-net writes them on every save, zero included. The wire carries tag numbers rather than
 * names, so a property can be renamed safely, but changing a tag breaks data already stored.
 */
using System;
using ProtoBuf;

namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DailyChestGenerator_Proto")]
    public class DailyChestGenerator_Proto : global::ProtoBuf.IExtensible
    {
        private int _Chest;
        private int _TimeOfLastGenerate;
        private global::ProtoBuf.IExtension extensionObject;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Chest", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Chest
        {
            get { return _Chest; }
            set { _Chest = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"TimeOfLastGenerate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TimeOfLastGenerate
        {
            get { return _TimeOfLastGenerate; }
            set { _TimeOfLastGenerate = value; }
        }

        /// <summary>
        /// Gives protobuf-net lazily created storage for fields whose tags are not declared here,
        /// so they survive a read-then-write round trip.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
