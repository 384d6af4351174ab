/*
 * Message tied to a community, with an id, a CommunityMessageType, an integer date and text, plus
 * two nested messages: the community and the player it concerns. All members are optional, and a
 * value equal to its DefaultValue is not written. On read, an absent tag leaves the initializer
 * value: 0, INFO, "" or null. A full nested CommunityItem_Proto includes its member list, so the
 * message grows with the number of members sent.
 */
namespace Assets.Entities
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CommunityMessageItem_Proto")]
    public class CommunityMessageItem_Proto : global::ProtoBuf.IExtensible
    {
        public CommunityMessageItem_Proto() {}

        private long _Id = default(long);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(long))]
        public long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        private Assets.Entities.CommunityMessageType _MessageType = Assets.Entities.CommunityMessageType.INFO;
        /// <summary>
        /// INFO is both initializer and default, so INFO messages omit tag 2 and readers still see
        /// INFO.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"MessageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(Assets.Entities.CommunityMessageType.INFO)]
        public Assets.Entities.CommunityMessageType MessageType
        {
            get { return _MessageType; }
            set { _MessageType = value; }
        }

        private int _Date = default(int);
        /// <summary>
        /// A 32-bit integer written as a varint. Like the other scalars, 0 is the default and is
        /// not sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
        public int Date
        {
            get { return _Date; }
            set { _Date = value; }
        }

        private string _Message = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"Message", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
        public string Message
        {
            get { return _Message; }
            set { _Message = value; }
        }

        private Assets.Entities.CommunityItem_Proto _Community = null;
        /// <summary>
        /// Null unless set. When present, it is serialized with all of CommunityItem_Proto's
        /// written fields, including every entry in its Members list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Community", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public Assets.Entities.CommunityItem_Proto Community
        {
            get { return _Community; }
            set { _Community = value; }
        }

        private Assets.Entities.FriendableItem_Proto _Player = null;
        /// <summary>
        /// Uses the same FriendableItem_Proto type as the entries of CommunityItem_Proto.Members.
        /// It is null and not written unless assigned.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"Player", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
        public Assets.Entities.FriendableItem_Proto Player
        {
            get { return _Player; }
            set { _Player = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
