#pragma warning disable CS1591, CS0612
#region Designer generated code

using ProtoBuf;
using System;

namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LightTempleMessage_Proto")]
    public class LightTempleMessage_Proto : global::ProtoBuf.IExtensible
    {
        private LightTempleFunction _Function;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public LightTempleFunction Function
        {
            get { return _Function; }
            set { _Function = value; }
        }
        /// <summary>
        /// Zero is both the initializer and the DefaultValue, so an unset Id writes no tag 2.
        /// </summary>
        private int _Id = (int)0;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
        public int Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// Matches the DefaultValue on Error, so a message that is never given an error decodes
        /// with this value on the receiving side too.
        /// </summary>
        private LightTempleError _Error = LightTempleError.LIGHT_TEMPLE_MISSING_DATA;

        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(LightTempleError.LIGHT_TEMPLE_MISSING_DATA)]
        public LightTempleError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// protobuf-net stores fields with unknown tags here and writes them back out when the
        /// message is encoded again.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#endregion
