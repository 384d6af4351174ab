/*
 * Describes a friend-related protobuf-net message: a required FriendFunction, an optional
 * UserId_Proto, two repeated lists of friendable items (one plain, one with help details), an
 * optional Nickname and a FriendError. The serializer maps each property by its ProtoMember tag.
 * It writes optional members only when they differ from their DefaultValue. Fields it does not
 * recognise are kept in extensionObject, so they survive a read followed by a re-write.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
using System.Collections.Generic;
namespace Assets.Entities
{
    [ProtoContract(Name="FriendMessage_Proto")]
    [Serializable]
    public class FriendMessage_Proto : IExtensible
    {
        private Assets.Entities.FriendFunction _Function;
        [ProtoMember(1, IsRequired = true, Name=@"Function", DataFormat = DataFormat.TwosComplement)]
        public Assets.Entities.FriendFunction Function
        {
          get { return _Function; }
          set { _Function = value; }
        }
        private Assets.Entities.UserId_Proto _UserId = null;
        [DefaultValue(null)]
        [ProtoMember(2, IsRequired = false, Name=@"UserId", DataFormat = DataFormat.Default)]
        public Assets.Entities.UserId_Proto UserId
        {
          get { return _UserId; }
          set { _UserId = value; }
        }
        /// <summary>
        /// The list starts empty, so a message with no tag-3 entries yields an empty list rather
        /// than null.
        /// </summary>
        private List<Assets.Entities.FriendableItem_Proto> _ListOfFriendableData = new List<Assets.Entities.FriendableItem_Proto>();
        [ProtoMember(3, Name=@"ListOfFriendableData", DataFormat = DataFormat.Default)]
        public List<Assets.Entities.FriendableItem_Proto> ListOfFriendableData
        {
          get { return _ListOfFriendableData; }
          set { _ListOfFriendableData = value; }
        }

        private List<Assets.Entities.ExtendedHelpFriendableItem_Proto> _ListOfExtendedHelpFriendableData = new List<Assets.Entities.ExtendedHelpFriendableItem_Proto>();
        [ProtoMember(4, Name=@"ListOfExtendedHelpFriendableData", DataFormat = DataFormat.Default)]
        public List<Assets.Entities.ExtendedHelpFriendableItem_Proto> ListOfExtendedHelpFriendableData
        {
          get { return _ListOfExtendedHelpFriendableData; }
          set { _ListOfExtendedHelpFriendableData = value; }
        }
        /// <summary>
        /// Tags go from 4 to 6 here. The wire identifies fields only by these numbers, so
        /// renumbering a member breaks existing payloads.
        /// </summary>
        private string _Nickname = "";
        [ProtoMember(6, IsRequired = false, Name=@"Nickname", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string Nickname
        {
          get { return _Nickname; }
          set { _Nickname = value; }
        }
        /// <summary>
        /// An absent Error field reads back as FRIEND_INCORRECT_ID rather than the enum's zero
        /// value, because both the initializer and DefaultValue use that member.
        /// </summary>
        private Assets.Entities.FriendError _Error = FriendError.FRIEND_INCORRECT_ID;
        [ProtoMember(7, IsRequired = false, Name=@"Error", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(FriendError.FRIEND_INCORRECT_ID)]
        public Assets.Entities.FriendError Error
        {
          get { return _Error; }
          set { _Error = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
