/*
 * Carries a community's identifying data, descriptive text, joining rules, icon, a hash string and
 * its member list. Every scalar member is optional, with a DefaultValue equal to its field
 * initializer. protobuf-net therefore skips writing a value equal to that default, and when the
 * tag is absent on read the initializer value remains, so a round trip of 0, "" or OPEN keeps the
 * same value. The icon is a nested CommunityIconItem_Proto, and Members is a repeated field of
 * FriendableItem_Proto. CommunityMessageItem_Proto embeds this type as its Community.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CommunityItem_Proto")]
    public class CommunityItem_Proto : global::ProtoBuf.IExtensible
    {
        public CommunityItem_Proto() {}

        private long _Id = default(long);
        /// <summary>
        /// Written as a 64-bit varint. An id of 0 equals the default and is not written, so on the
        /// wire an unset id and an id of 0 look the same.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(long))]
        public long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private string _Title = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Title", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        private string _Description = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Description", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }

        private Assets.Entities.ClosureDegree _ClosureDegree = Assets.Entities.ClosureDegree.OPEN;
        /// <summary>
        /// The enum travels as its underlying integer in a varint. OPEN is both the initializer and
        /// the DefaultValue, so an OPEN community sends no tag 4 at all and the reader falls back
        /// to OPEN.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ClosureDegree", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(Assets.Entities.ClosureDegree.OPEN)]
        public Assets.Entities.ClosureDegree ClosureDegree
        {
            get { return _ClosureDegree; }
            set { _ClosureDegree = value; }
        }

        private int _Language = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Language", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int Language
        {
            get { return _Language; }
            set { _Language = value; }
        }

        private int _MaxPlayersCount = default(int);
        /// <summary>
        /// A value of 0 matches the default and is omitted, so a reader cannot tell 0 from a count
        /// that was never set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"MaxPlayersCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int MaxPlayersCount
        {
            get { return _MaxPlayersCount; }
            set { _MaxPlayersCount = value; }
        }

        private int _MinLevelToJoin = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"MinLevelToJoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int MinLevelToJoin
        {
            get { return _MinLevelToJoin; }
            set { _MinLevelToJoin = value; }
        }

        private Assets.Entities.CommunityIconItem_Proto _Icon = null;
        /// <summary>
        /// Null by default and not written while null. When set, the icon is written as a nested
        /// message carrying its six required members.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"Icon", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public Assets.Entities.CommunityIconItem_Proto Icon
        {
            get { return _Icon; }
            set { _Icon = value; }
        }

        private string _Hash = "";
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"Hash", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string Hash
        {
            get { return _Hash; }
            set { _Hash = value; }
        }

        private global::System.Collections.Generic.List<Assets.Entities.FriendableItem_Proto> _Members = new global::System.Collections.Generic.List<Assets.Entities.FriendableItem_Proto>();
        /// <summary>
        /// Repeated and not packed: each member is written as its own tag-10 submessage in list
        /// order. On read, entries are appended to the list already held, which the initializer
        /// creates empty. Deserializing into an instance that already has members therefore adds to
        /// them rather than replacing them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, Name=@"Members", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Assets.Entities.FriendableItem_Proto> Members
        {
            get { return _Members; }
            set { _Members = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
