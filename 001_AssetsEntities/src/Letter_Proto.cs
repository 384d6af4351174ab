#pragma warning disable CS1591, CS0612
#region Designer generated code

using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Letter_Proto")]
    public class Letter_Proto : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Required tag 1, written as a 64-bit varint, so an Id of 0 is still sent.
        /// </summary>
        private long _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
        private LetterSubtype _Subtype;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"Subtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public LetterSubtype Subtype
        {
            get { return _Subtype; }
            set { _Subtype = value; }
        }
        /// <summary>
        /// The initializer and the DefaultValue attribute both use 0. A letter whose Date is 0
        /// writes no tag 3, and a reader that finds no tag 3 keeps the initializer's 0. If only one
        /// of the two values were changed, an omitted field would read back differently from what
        /// was sent.
        /// </summary>
        private int _Date = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"Date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int Date
        {
            get { return _Date; }
            set { _Date = value; }
        }
        /// <summary>
        /// An empty Title writes no tag 4. A reader then gets "" from the initializer rather than
        /// null, unless a caller has assigned null through the setter.
        /// </summary>
        private string _Title = "";

        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"Title", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private string _Description = "";

        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"Description", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private string _AtlasIcon = "";

        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"AtlasIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string AtlasIcon
        {
            get { return _AtlasIcon; }
            set { _AtlasIcon = value; }
        }

        /// <summary>
        /// CommunityIcon and Sender default to null, and a null sub-message writes no tag. A reader
        /// that finds no tag 7 or 8 leaves them null, so callers must check for null before
        /// dereferencing them.
        /// </summary>
        private CommunityIconItem_Proto _CommunityIcon = null;

        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"CommunityIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CommunityIconItem_Proto CommunityIcon
        {
            get { return _CommunityIcon; }
            set { _CommunityIcon = value; }
        }

        private FriendableItem_Proto _Sender = null;

        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"Sender", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public FriendableItem_Proto Sender
        {
            get { return _Sender; }
            set { _Sender = value; }
        }
        /// <summary>
        /// Reward is a repeated field with no required flag, so an empty list writes nothing.
        /// protobuf-net adds decoded items to the list it finds on the object, which is why the
        /// list is created here and is never null after construction.
        /// </summary>
        private global::System.Collections.Generic.List<Requirement_Proto> _Reward = new global::System.Collections.Generic.List<Requirement_Proto>();
        [global::ProtoBuf.ProtoMember(9, Name = @"Reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Requirement_Proto> Reward
        {
            get { return _Reward; }
            set { _Reward = value; }
        }

        /// <summary>
        /// A false IsReviewed is omitted and reads back as false from the initializer.
        /// </summary>
        private bool _IsReviewed = false;

        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"IsReviewed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool IsReviewed
        {
            get { return _IsReviewed; }
            set { _IsReviewed = value; }
        }

        /// <summary>
        /// Required tag 11. The enum is written as its integer value even when that value is zero.
        /// </summary>
        private LetterColoration _Coloration;
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"Coloration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public LetterColoration Coloration
        {
            get { return _Coloration; }
            set { _Coloration = value; }
        }

        /// <summary>
        /// AdditionalTitleData and the AdditionalDescriptionData list below follow the same rules
        /// as Reward. Each string is its own tag 12 or tag 13 entry, and element order is kept.
        /// </summary>
        private global::System.Collections.Generic.List<string> _AdditionalTitleData = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(12, Name = @"AdditionalTitleData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> AdditionalTitleData
        {
            get { return _AdditionalTitleData; }
            set { _AdditionalTitleData = value; }
        }

        private global::System.Collections.Generic.List<string> _AdditionalDescriptionData = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(13, Name = @"AdditionalDescriptionData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> AdditionalDescriptionData
        {
            get { return _AdditionalDescriptionData; }
            set { _AdditionalDescriptionData = value; }
        }

        /// <summary>
        /// Holds fields whose tags this class does not declare, so a letter that is read and then
        /// written again still carries them. The holder is created only when GetExtensionObject is
        /// called with createIfMissing set to true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#endregion
