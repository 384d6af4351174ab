using ELVONO.ELVONOEnum;

namespace ELVONO.Models
{
    /// <summary>
    /// This class represents a UserInRoom object for room members.
    /// </summary>
    public abstract class ELVONOUserInRoom : ELVONOObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ELVONOUserInRoom"/> class.
        /// </summary>
        protected ELVONOUserInRoom()
        {
        }

        /// <summary>
        /// Gets the userId who is in the room.
        /// </summary>
        public string ProfileId { get; protected set; }

        /// <summary>
        /// Gets the status(<see cref="ELVONORoomUserStatus"/>) value for the current member.
        /// </summary>
        public ELVONORoomUserStatus UserStatus { get; protected set; }

        /// <summary>
        /// Gets the role(<see cref="ELVONORoomUserRole"/>) value for the current member.
        /// </summary>
        public ELVONORoomUserRole UserRole { get; protected set; }
    }
}
