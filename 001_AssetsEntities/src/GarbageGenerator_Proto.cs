/*
 * Holds two required int fields as a protobuf-net message, tagged 1 and 2, and is written in full
 * on every save. Only the tag numbers go on the wire, so they must stay fixed while the property
 * names can change. Any unrecognised tags read in are kept in the extension bag.
 */
using System;
using ProtoBuf;

namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GarbageGenerator_Proto")]
    public class GarbageGenerator_Proto : global::ProtoBuf.IExtensible
    {
        private int _Garbage;
        private int _TimeOfLastGenerate;
        private global::ProtoBuf.IExtension extensionObject;
        
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Garbage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Garbage
        {
            get { return _Garbage; }
            set { _Garbage = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"TimeOfLastGenerate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TimeOfLastGenerate
        {
            get { return _TimeOfLastGenerate; }
            set { _TimeOfLastGenerate = value; }
        }

        /// <summary>
        /// Lets protobuf-net keep tags it does not recognise, so they are written back out again.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
