/*
 * Holds a membership record as a protobuf-net message: an optional nested community object, an
 * optional enum role and a repeated list of message objects. The role's initializer and its
 * DefaultValue are both HEADMASTER. A member with that role therefore writes no role field and
 * reads back as HEADMASTER. The nested object defaults to null and is omitted from the data when
 * unset.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace Assets.Entities
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerDataItem_Membership_Proto")]
	public class PlayerDataItem_Membership_Proto : global::ProtoBuf.IExtensible
	{
        private CommunityItem_Proto _CommunityItem = null;
        /// <summary>
        /// This initializer must stay equal to the DefaultValue on the Role property. If the two
        /// differed, a role equal to the DefaultValue would be dropped on write and replaced by the
        /// initializer on read.
        /// </summary>
        private CommunityRole _Role = CommunityRole.HEADMASTER;
        /// <summary>
        /// The list is created up front, so reads can append to it and callers never see null
        /// unless the setter assigns null.
        /// </summary>
        private global::System.Collections.Generic.List<CommunityMessageItem_Proto> _Messages = new global::System.Collections.Generic.List<CommunityMessageItem_Proto>();
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"CommunityItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CommunityItem_Proto CommunityItem
        {
            get { return _CommunityItem; }
            set { _CommunityItem = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Role", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(CommunityRole.HEADMASTER)]
        public CommunityRole Role
        {
            get { return _Role; }
            set { _Role = value; }
        }

        /// <summary>
        /// Written as one tagged entry per element. An empty list writes nothing and reads back as
        /// the empty initial list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name=@"Messages", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<global::Assets.Entities.CommunityMessageItem_Proto> Messages
        {
            get { return _Messages; }
            set { _Messages = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
