/*
 * Carries a location request or reply as a protobuf-net message. A required Function enum selects
 * the action, and the point, character-list, error and reward members are optional. Tag numbers,
 * not declaration order, fix each member on the wire, so declaring Error (tag 5) before
 * RewardForResearch (tag 4) does not change the encoding. Each non-required scalar is left off the
 * wire while it equals its declared default, and the matching field initializer supplies that
 * value again on read.
 */
#pragma warning disable CS1591, CS0612
#region Designer generated code

using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LocationMessage_Proto")]
    public class LocationMessage_Proto : global::ProtoBuf.IExtensible
    {
        private LocationFunction _Function;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Function", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public LocationFunction Function
        {
            get { return _Function; }
            set { _Function = value; }
        }
        /// <summary>
        /// A PointId of 0 is not written, so a receiver cannot tell an explicit 0 from an unset
        /// value.
        /// </summary>
        private int _PointId = (int)0;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"PointId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue((int)0)]
        public int PointId
        {
            get { return _PointId; }
            set { _PointId = value; }
        }
        /// <summary>
        /// Each id is a separate tag 3 entry and order is kept. An empty list sends nothing and
        /// reads back as the empty list created here.
        /// </summary>
        private global::System.Collections.Generic.List<int> _CharaterIds = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(3, Name = @"CharaterIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> CharaterIds
        {
            get { return _CharaterIds; }
            set { _CharaterIds = value; }
        }

        /// <summary>
        /// The default is LOCATION_MISSING_DATA on both the initializer and the attribute. A
        /// message that omits tag 5 therefore reads as LOCATION_MISSING_DATA, and setting Error to
        /// that value also sends no tag 5. Any other enum value is written as its integer.
        /// </summary>
        private LocationError _Error = LocationError.LOCATION_MISSING_DATA;

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"Error", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(LocationError.LOCATION_MISSING_DATA)]
        public LocationError Error
        {
            get { return _Error; }
            set { _Error = value; }
        }
        /// <summary>
        /// A repeated Requirement_Proto field. Each entry is written as a full nested message under
        /// tag 4.
        /// </summary>
        private global::System.Collections.Generic.List<Requirement_Proto> _RewardForResearch = new global::System.Collections.Generic.List<Requirement_Proto>();
        [global::ProtoBuf.ProtoMember(4, Name = @"RewardForResearch", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Requirement_Proto> RewardForResearch
        {
            get { return _RewardForResearch; }
            set { _RewardForResearch = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Keeps fields with undeclared tags so they round-trip through this message.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#endregion
