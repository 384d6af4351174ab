/*
 * Holds a friend or player entry, built from a FriendableItem_Proto or copied from another entry.
 * It turns its status proto into a simpler enum and resolves its avatar texture. Each constructor
 * ends with ReloadAvatar. Kongregate and Facebook avatars are handed to those managers. Other
 * avatars load from asset bundles with fallbacks, and then the OnUpdate callbacks run. Equality
 * and hashing go by Id.
 */
using Assets.Arch.Mvc;
using UnityEngine;
using System;
using Assets.Managers.SocialNetworks.KongregateNetwork;
using System.Collections.Generic;

namespace Assets.Entities
{

    public class FriendableItem : Item
    {
        #region Fields

        /// <summary>
        /// Simplified status that the Friendship property works out from FriendshipStatus.
        /// </summary>
        public enum FriendshipStatusType
        {
            Friend,
            InvitedByActiveUser,
            InvitedByOtherUser,
            Unknown
        }

        /// <summary>
        /// Backing field for Id, whose setter may also change FriendshipStatus.
        /// </summary>
        private UserId_Proto _id;

        public int Level;

        public string Name;

        public bool NeedsHelp;

        public CommunityIconItem CommunityIcon;

        public CommunityRole CommunityRole;

        public int LastActivity;

        public FriendFriendshipStatus_Proto FriendshipStatus;

        /// <summary>
        /// Raised only through MakeBlock.
        /// </summary>
        public event Action<bool> Block;

        /// <summary>
        /// The first two names select a platform in GetPlatformForSelectedAvatar. The last two are
        /// asset names used as fallbacks in ReloadAvatar and Avatar.
        /// </summary>
        public const string AvatarFacebook = "external_facebook";
        public const string AvatarKongregate = "external_kongregate";
        public const string AvatarInnerDefault = "internal_user_avatar_default";
        public const string AvatarInnerBot_001_001 = "internal_user_avatar_bot_001_001";

        /// <summary>
        /// Stays null until ReloadAvatar or a social network manager assigns a texture.
        /// </summary>
        Texture _avatarTexture;

        /// <summary>
        /// Taken from Id.Type by the proto constructor and carried over by the copy constructor.
        /// </summary>
        public UserIdType MaskedByType;

        /// <summary>
        /// Callbacks that MakeUpdate runs in list order. The copy constructor may share the same
        /// delegates with its source.
        /// </summary>
        public List<Action> OnUpdate;

        #endregion

        #region Properties
        public UserId_Proto Id
        {
            get
            {
                return _id;
            }
            // When a status already exists, a Kongregate or Facebook id forces it to
            // FRIEND_FRIEND. The status must be set before Id for this to happen.
            set
            {
                _id = value;

                if (FriendshipStatus != null)
                {
                    if (_id.Type == UserIdType.USER_KONGREGATE_ID || _id.Type == UserIdType.USER_FACEBOOK_ID)
                    {
                        FriendshipStatus.Type = FriendFriendshipStatusType.FRIEND_FRIEND;
                    }
                }
            }
        }

        public string AvatarName { get; private set; }

        public Texture Avatar
        {
            get
            {
                // Falls back to the default asset on each read without storing it, so Avatar is
                // non-null whenever that asset loads.
                return _avatarTexture != null ? _avatarTexture : AssetBundleLoader.GetAsset<Texture>(AvatarInnerDefault);
            }
            set
            {
                _avatarTexture = value;
            }
        }

        public FriendshipStatusType Friendship
        {
            get
            {
                FriendshipStatusType status = FriendshipStatusType.Unknown;

                // Creates an unknown status on first read, so the getter changes state and later
                // reads never see null.
                if (FriendshipStatus == null)
                {
                    FriendshipStatus = new FriendFriendshipStatus_Proto()
                    {
                        Type = FriendFriendshipStatusType.FRIEND_UNKNOWN
                    };
                }
                if(FriendshipStatus.Type == FriendFriendshipStatusType.FRIEND_FRIEND)
                {
                    status = FriendshipStatusType.Friend;
                }
                else if (FriendshipStatus.Type == FriendFriendshipStatusType.FRIEND_INVITED)
                {
                    // The invitation's id is the active player's own id, so the player sent it.
                    if (FriendshipStatus.Id.IsEqual(MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData.AsFriendableItem().Id))
                    {
                        status = FriendshipStatusType.InvitedByActiveUser;
                    }
                    else
                    {
                        status = FriendshipStatusType.InvitedByOtherUser;
                    }
                }

                return status;
            }
        }

        public bool IsBot
        {
            get
            {
                // Builds a fresh bot id from FriendsManager on every access and compares it by
                // value.
                return Id.IsEqual(MonoSingleton<Toolbox>.Instance.FriendsManager.CreateBotId());
            }
        }
        #endregion
        /// <summary>
        /// FriendshipStatus is set before Id so that the Id setter can promote social network users
        /// to friends. MaskedByType reads Id, so it comes after. OnUpdate must exist before
        /// ReloadAvatar, which may call MakeUpdate.
        /// </summary>
        public FriendableItem(FriendableItem_Proto proto)
        {
            FriendshipStatus = proto.FriendshipStatus;
            Id = proto.Id;
            Level = proto.Level;
            Name = proto.Name;
            NeedsHelp = proto.NeedsHelp;
            AvatarName = proto.AvatarSprite;
            CommunityIcon = new CommunityIconItem(proto.CommunityIcon);
            CommunityRole = proto.CommunityRole;
            LastActivity = proto.LastActivity;
            MaskedByType = Id.Type;
            OnUpdate = new List<Action>();
            ReloadAvatar();
        }

        /// <summary>
        /// Id is set while the status is still null, so no promotion happens here. FriendshipStatus
        /// and CommunityIcon are the source's own references. With copyEvents false the callback
        /// list starts empty. The avatar is loaded again rather than copied.
        /// </summary>
        public FriendableItem(FriendableItem itemToCopy, bool copyEvents = true)
        {
            Id = itemToCopy.Id;
            Level = itemToCopy.Level;
            Name = itemToCopy.Name;
            NeedsHelp = itemToCopy.NeedsHelp;
            AvatarName = itemToCopy.AvatarName;
            CommunityIcon = itemToCopy.CommunityIcon;
            CommunityRole = itemToCopy.CommunityRole;
            LastActivity = itemToCopy.LastActivity;
            FriendshipStatus = itemToCopy.FriendshipStatus;
            MaskedByType = itemToCopy.MaskedByType;

            OnUpdate = new List<Action>();
            if (copyEvents)
            {
                OnUpdate.AddRange(itemToCopy.OnUpdate);
            }
            ReloadAvatar();
        }

        /// <summary>
        /// Leaves FriendshipStatus unset, sets CommunityIcon to null and drops MaskedByType.
        /// </summary>
        public FriendableItem_Proto AsProto()
        {
            return new FriendableItem_Proto()
            {
                Id = this.Id,
                Level = this.Level,
                Name = this.Name,
                AvatarSprite = this.AvatarName,
                NeedsHelp = this.NeedsHelp,
                LastActivity = this.LastActivity,
                CommunityRole = this.CommunityRole,
                CommunityIcon = null
            };
        }

        /// <summary>
        /// Skips null entries and invokes the others one at a time in index order.
        /// </summary>
        public void MakeUpdate()
        {
            if (OnUpdate != null)
            {
                for (int i = 0; i < OnUpdate.Count; i++)
                {
                    if (OnUpdate[i] != null)
                    {
                        OnUpdate[i].Invoke();
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when no one subscribes.
        /// </summary>
        public void MakeBlock(bool willBeBlocked)
        {
            if (Block != null)
            {
                Block.Invoke(willBeBlocked);
            }
        }

        #region Static

        /// <summary>
        /// For example, "external_facebook" gives USER_FACEBOOK_ID. Any other name, null included,
        /// gives USER_NICKNAME.
        /// </summary>
        public static UserIdType GetPlatformForSelectedAvatar(string avatarName)
        {
            switch (avatarName)
            {
                case AvatarKongregate:

                    return UserIdType.USER_KONGREGATE_ID;

                case AvatarFacebook:

                    return UserIdType.USER_FACEBOOK_ID;

                default:

                    return UserIdType.USER_NICKNAME;
            }
        }

        /// <summary>
        /// The social network branches pass this item to their manager and do not call MakeUpdate
        /// here. Otherwise the named asset is used, or a bot or default texture when none exists,
        /// and the callbacks then run.
        /// </summary>
        public void ReloadAvatar()
        {
            switch (GetPlatformForSelectedAvatar(AvatarName))
            {
                case UserIdType.USER_KONGREGATE_ID:
                    MonoSingleton<Toolbox>.Instance.AllSocialNetworksManager.KongregateManager.GetAvatar(this);
                    break;

                case UserIdType.USER_FACEBOOK_ID:
                    MonoSingleton<Toolbox>.Instance.AllSocialNetworksManager.FacebookManager.GetAvatar(this);
                    break;

                default:
                    Texture texture = AssetBundleLoader.GetAsset<Texture>(AvatarName);

                    if (texture != null)
                    {
                        Avatar = texture;
                    }
                    else
                    {
                        if (IsBot)
                        {
                            Avatar = AssetBundleLoader.GetAsset<Texture>(AvatarInnerBot_001_001);
                        }
                        else
                        {
                            Avatar = AssetBundleLoader.GetAsset<Texture>(AvatarInnerDefault);
                        }
                    }
                    MakeUpdate();
                    break;
            }
        }
        /// <summary>
        /// True only when both Ids are non-null and their Type and Value match. A null Id makes
        /// even the same instance unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            FriendableItem item;
            bool result = false;

            if (obj != null && obj is FriendableItem)
            {
                item = obj as FriendableItem;

                if (Id != null && item.Id != null)
                {
                    result = (Id.Type == item.Id.Type && Id.Value == item.Id.Value);
                }
            }

            return result;
        }

        /// <summary>
        /// Hashes Value alone, which is consistent with Equals because equal items share a Value.
        /// Ids that differ only in Type collide. Id must be non-null.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.Value.GetHashCode();
        }

        #endregion
    }
}
