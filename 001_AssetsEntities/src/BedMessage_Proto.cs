/*
 * Declares the protobuf-net message for bed operations: a required BedFunction, followed by an
 * optional id, type, position, rotation flag, Planterable, TempId and BedError. Unlike
 * BedItem_Proto, every field other than Function is optional. Planterable here defaults to 0
 * instead of -1, so the two classes treat an unset Planterable differently.
 */
using System;
using System.ComponentModel;
using Assets.Common;
using ProtoBuf;

namespace Assets.Entities
{   
    [ProtoContract(Name = @"BedMessage_Proto")]
    [Serializable]
    public partial class BedMessage_Proto : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public BedFunction Function
        {
            get { return _Function; }
            set { _Function = value; }
        }
        private BedFunction _Function;
        
        
        /// <summary>
        /// Id and Type each default to 0. A 0 is omitted on send and restored by the initializer on
        /// receipt.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = "Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private int _Id = default(int);
        
        
        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name = "Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        private int _Type = default(int);
        
        
        /// <summary>
        /// Null by default. When unset, tag 4 is omitted and the receiver's Position stays null, so
        /// it needs a null check before its coordinates are read.
        /// </summary>
        [DefaultValue(null)]
        [ProtoMember(4, IsRequired = false, Name = "Position", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::Assets.Common.Vector3_Proto Position
        {
            get { return _Position; }
            set { _Position = value; }
        }
        private global::Assets.Common.Vector3_Proto _Position = null;
        
        
        /// <summary>
        /// A Rotated value of false is not written, unlike the required Rotated in BedItem_Proto.
        /// </summary>
        [DefaultValue(default(bool))]
        [ProtoMember(5, IsRequired = false, Name = "Rotated", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool Rotated
        {
            get { return _Rotated; }
            set { _Rotated = value; }
        }
        private bool _Rotated = default(bool);
        
        
        /// <summary>
        /// Defaults to 0 here, while BedItem_Proto uses -1 for the same name. A 0 is omitted here
        /// and -1 is sent, and neither class converts values between the two defaults.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(6, IsRequired = false, Name = "Planterable", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Planterable
        {
            get { return _Planterable; }
            set { _Planterable = value; }
        }
        private int _Planterable = default(int);
        
        
        /// <summary>
        /// TempId defaults to 0 and is omitted when 0. This class does not relate it to Id.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(7, IsRequired = false, Name = "TempId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int TempId
        {
            get { return _TempId; }
            set { _TempId = value; }
        }
        private int _TempId = default(int);
        
        
        /// <summary>
        /// BED_MISSING_DATA is both the initializer and the DefaultValue. A message whose sender
        /// never sets Error therefore arrives carrying that value.
        /// </summary>
        [DefaultValue(BedError.BED_MISSING_DATA)]
        [ProtoMember(8, IsRequired = false, Name = "Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public BedError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }
        private BedError _Error = BedError.BED_MISSING_DATA;
        
        /// <summary>
        /// Keeps tags not declared above so they survive re-serialization.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
