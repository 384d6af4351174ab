/*
 * Declares the protobuf-net contract for one placed bed: an id, a type number, a position, a
 * rotation flag, and two optional ints, Planterable and StartTimeForGrowth, that both default to
 * -1. The first four tags are required and always written; the last two are written only when they
 * differ from -1. Because both the DefaultValue attributes and the field initializers use -1, a
 * bed saved with nothing in either slot reads back with -1, not 0.
 */
using System;
using System.ComponentModel;
using Assets.Common;
using ProtoBuf;

namespace Assets.Entities
{   
    [ProtoContract(Name = @"BedItem_Proto")]
    [Serializable]
    public partial class BedItem_Proto : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private int _Id;
        
        
        [ProtoMember(2, IsRequired = true, Name = "Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        private int _Type;
        
        
        [ProtoMember(3, IsRequired = true, Name = "Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::Assets.Common.Vector3_Proto Position
        {
            get { return _Position; }
            set { _Position = value; }
        }
        private global::Assets.Common.Vector3_Proto _Position;
        
        
        /// <summary>
        /// Required bool, so false is still written.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name = "Rotated", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Rotated
        {
            get { return _Rotated; }
            set { _Rotated = value; }
        }
        private bool _Rotated;
        
        
        /// <summary>
        /// Example: Planterable = -1 is not written, so the reader never sees tag 5 and keeps the
        /// initializer's -1. Planterable = 0 differs from the default, so it is written and read
        /// back as 0. If only the initializer changed to 0, a stored -1 would read back as 0.
        /// </summary>
        [DefaultValue(-1)]
        [ProtoMember(5, IsRequired = false, Name = "Planterable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Planterable
        {
            get { return _Planterable; }
            set { _Planterable = value; }
        }
        private int _Planterable = -1;
        
        
        /// <summary>
        /// Uses the same -1 default scheme as Planterable, under tag 6.
        /// </summary>
        [DefaultValue(-1)]
        [ProtoMember(6, IsRequired = false, Name = "StartTimeForGrowth", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int StartTimeForGrowth
        {
            get { return _StartTimeForGrowth; }
            set { _StartTimeForGrowth = value; }
        }
        private int _StartTimeForGrowth = -1;
        
        /// <summary>
        /// Keeps tags not declared above so they are written back out on re-serialization.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
