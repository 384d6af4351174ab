/*
 * Holds three required fields as a protobuf-net message: an int at tag 1, a string at tag 2 and an
 * int at tag 3. Because all three are required, every one is written on each save even when it
 * holds zero. The extension bag keeps any undeclared tags across a round trip.
 */
using System;
using ProtoBuf;

namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FriendChestGenerator_Proto")]
    public class FriendChestGenerator_Proto : global::ProtoBuf.IExtensible
    {
        private int _Chest;
        private string _Friend;
        private int _TimeOfLastGenerate;
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Chest", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Chest
        {
            get { return _Chest; }
            set { _Chest = value; }
        }

        /// <summary>
        /// Unlike the ints, this field has no initializer, so a freshly constructed instance holds
        /// null here until it is set or read from data.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Friend", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Friend
        {
            get { return _Friend; }
            set { _Friend = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"TimeOfLastGenerate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TimeOfLastGenerate
        {
            get { return _TimeOfLastGenerate; }
            set { _TimeOfLastGenerate = value; }
        }

        /// <summary>
        /// Returns the shared extension store, creating it on first use only when createIfMissing
        /// is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
