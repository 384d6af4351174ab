/*
 * Defines a protobuf-net message that wraps one required FriendableItem_Proto with an optional
 * integer TimeOfHelp and an optional FriendHelpType, and each optional value is left out of the
 * stream when it equals its default.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
namespace Assets.Entities
{
    [ProtoContract(Name="ExtendedHelpFriendableItem_Proto")]
    [Serializable]
    public class ExtendedHelpFriendableItem_Proto : IExtensible
    {
        /// <summary>
        /// This field has no initializer, so it stays null on a fresh instance until it is assigned
        /// or read from a stream.
        /// </summary>
        private Assets.Entities.FriendableItem_Proto _FriendableItem;
        [ProtoMember(1, IsRequired = true, Name=@"FriendableItem", DataFormat = DataFormat.Default)]
        public Assets.Entities.FriendableItem_Proto FriendableItem
        {
          get { return _FriendableItem; }
          set { _FriendableItem = value; }
        }
        private int _TimeOfHelp = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name=@"TimeOfHelp", DataFormat = DataFormat.TwosComplement)]
        public int TimeOfHelp
        {
          get { return _TimeOfHelp; }
          set { _TimeOfHelp = value; }
        }
        /// <summary>
        /// The initializer and the DefaultValue attribute name the same enum member, so a skipped
        /// field reads back exactly as it was written. Changing one without the other would break
        /// that round trip.
        /// </summary>
        private Assets.Entities.FriendHelpType _TypeOfHelp = FriendHelpType.FRIEND_HELP_RESTORE_PLANT;
        [System.ComponentModel.DefaultValue(FriendHelpType.FRIEND_HELP_RESTORE_PLANT)]
        [ProtoMember(3, IsRequired = false, Name=@"TypeOfHelp", DataFormat = DataFormat.TwosComplement)]
        public Assets.Entities.FriendHelpType TypeOfHelp
        {
          get { return _TypeOfHelp; }
          set { _TypeOfHelp = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
