using System.Collections.Generic;
using ELVONO.ELVONOEnum;
using ELVONO.Actions;

namespace ELVONO.Models
{
    /// <summary>
    /// This class represents a Room object.
    /// </summary>
    public abstract class ELVONORoom : ELVONOObject
    {
        private string _name;
        /// <summary>
        /// Gets the list of users who are currently in the current room.
        /// </summary>
        public abstract List<ELVONOUserInRoom> MembersList { get; }
        /// <summary>
        /// Gets the list of actions that the room user sent.
        /// </summary>
        public abstract List<IFIZZAction> ActionList { get; }
        /// <summary>
        /// Gets the last action that the room user sent.
        /// </summary>
        public abstract IFIZZAction LatestAction { get; }
        /// <summary>
        /// True if there will be the unread actions in this room.
        /// </summary>
        public abstract bool IsUnreadActionsExist { get; }

        /// <summary>
        /// Purges all actions in the room.
        /// </summary>
        public abstract void Purge();

        /// <summary>
        /// Initializes a new instance of the <see cref="ELVONORoom"/> class.
        /// </summary>
        protected ELVONORoom()
        {
        }

        /// <summary>
        /// Gets the room max user limit.
        /// </summary>
        public int UserLimit { get; protected set; }

        /// <summary>
        /// Gets the room status.
        /// </summary>
        /// <returns> If the room is enabled, return true. Otherwise, return false.</returns>
        public bool IsEnabled { get; protected set; }

        /// <summary>
        /// Gets the room status.
        /// </summary>
        public bool IsDeleted { get; protected set; }

        /// <summary>
        /// Gets the localized room name.
        /// </summary>
        public string Name
        {
            get { return Localization.Get(_name, true); }
            protected set { _name = value; }
        }

        /// <summary>
        /// Gets the roomId for the current room.
        /// </summary>
        public string RoomId { get; protected set; }

        /// <summary>
        /// Gets the owner id of the current room.
        /// </summary>
        public string OwnerId { get; protected set; }

        /// <summary>
        /// Gets the type of the current room.
        /// </summary>
        public ELVONORoomType Type { get; protected set; }

        /// <summary>
        /// Gets the userRole in this room for the current user.
        /// </summary>
        public ELVONORoomUserRole UserRole { get; protected set; }

        /// <summary>
        /// Gets the avatar detail info of the current room.
        /// </summary>
        public ELVONOAvatarInfo Avatar { get; protected set; }

        /// <summary>
        /// Gets the Invited By Data.
        /// </summary>
        public ELVONOInvitedByUser InvitedBy { get; protected set; }

        /// <summary>
        /// Gets the user's status in the room.
        /// </summary>
        public ELVONORoomUserStatus UserStatus { get; protected set; }

        /// <summary>
        /// Gets the Private Setting of this room.
        /// </summary>
        /// <returns> A <see cref="ELVONORoomPrivacySetting"/> the Privacy Setting of this room.</returns>
        public ELVONORoomPrivacySetting RoomSettings { get; protected set; }
    }
}
