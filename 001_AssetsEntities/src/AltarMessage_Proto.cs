/*
 * Declares a protobuf-net message for altar operations: a required AltarFunction, followed by an
 * optional id, a requirement list, a progress percentage, a minigame cell list with a cell id, and
 * an AltarError. Only Function is required, so the smallest message carries just that tag and
 * every other member falls back to its initializer on read. Error starts at ALTAR_MISSING_DATA
 * rather than the enum's zero, so a message built without setting Error reads as that value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Assets.Common;
using ProtoBuf;

namespace Assets.Entities
{   
    [ProtoContract(Name = @"AltarMessage_Proto")]
    [Serializable]
    public partial class AltarMessage_Proto : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public AltarFunction Function
        {
            get { return _Function; }
            set { _Function = value; }
        }
        private AltarFunction _Function;
        
        
        /// <summary>
        /// An Id of 0 is not sent, so the receiver sees 0 whether the sender set 0 or nothing at
        /// all.
        /// </summary>
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = "Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private int _Id = default(int);
        
        
        /// <summary>
        /// Requirement elements are appended in wire order to the initializer's empty list.
        /// </summary>
        [ProtoMember(3, Name = "Requirements", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<Requirement_Proto> Requirements
        {
            get { return _Requirements; }
            set { _Requirements = value; }
        }
        private List<Requirement_Proto> _Requirements = new List<Requirement_Proto>();
        
        
        [DefaultValue(default(double))]
        [ProtoMember(4, IsRequired = false, Name = "ProgressPercents", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double ProgressPercents
        {
            get { return _ProgressPercents; }
            set { _ProgressPercents = value; }
        }
        private double _ProgressPercents = default(double);
        
        
        /// <summary>
        /// Tags jump from 4 to 6. Tag 5 is not declared here, so a tag 5 in incoming data lands in
        /// the extension object instead of in a property.
        /// </summary>
        [ProtoMember(6, Name = "MinigameData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<AltarMinigameCell_Proto> MinigameData
        {
            get { return _MinigameData; }
            set { _MinigameData = value; }
        }
        private List<AltarMinigameCell_Proto> _MinigameData = new List<AltarMinigameCell_Proto>();
        
        
        [DefaultValue("")]
        [ProtoMember(7, IsRequired = false, Name = "MinigameCellId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string MinigameCellId
        {
            get { return _MinigameCellId; }
            set { _MinigameCellId = value; }
        }
        private string _MinigameCellId = "";
        
        
        /// <summary>
        /// Example: a sender sets Error to ALTAR_MISSING_DATA, which equals the DefaultValue, so it
        /// is omitted and the receiver's initializer restores the same value. If the attribute
        /// alone changed to another value, a message carrying that value would be omitted and would
        /// then read back as ALTAR_MISSING_DATA.
        /// </summary>
        [DefaultValue(AltarError.ALTAR_MISSING_DATA)]
        [ProtoMember(8, IsRequired = false, Name = "Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public AltarError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }
        private AltarError _Error = AltarError.ALTAR_MISSING_DATA;
        
        /// <summary>
        /// Keeps unrecognized fields, such as any tag 5, so they survive re-serialization.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
