/*
 * Declares a protobuf-net message with a required BotFunction and an optional BotError that
 * defaults to BOT_MISSING_DATA.
 */
using System;
using System.ComponentModel;
using Assets.Common;
using ProtoBuf;

namespace Assets.Entities
{   
    [ProtoContract(Name = @"BotMessage_Proto")]
    [Serializable]
    public partial class BotMessage_Proto : IExtensible
    {
        [ProtoMember(1, IsRequired = true, Name = "Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public BotFunction Function
        {
            get { return _Function; }
            set { _Function = value; }
        }
        private BotFunction _Function;
        
        
        /// <summary>
        /// BOT_MISSING_DATA is both the initializer and the DefaultValue, so that value is omitted
        /// when sending and restored on read. A sender that never sets Error and one that sets it
        /// to BOT_MISSING_DATA therefore look the same to the receiver.
        /// </summary>
        [DefaultValue(BotError.BOT_MISSING_DATA)]
        [ProtoMember(2, IsRequired = false, Name = "Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public BotError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }
        private BotError _Error = BotError.BOT_MISSING_DATA;
        
        /// <summary>
        /// Keeps tags not declared above so they survive re-serialization.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
