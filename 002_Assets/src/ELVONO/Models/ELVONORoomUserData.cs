using ELVONO.ELVONOEnum;

namespace ELVONO.Models
{
    /// <summary>
    /// This class represents a Room User object.
    /// </summary>
    public abstract class ELVONORoomUserData : ELVONOObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ELVONORoomUserData"/> class.
        /// </summary>
        protected ELVONORoomUserData()
        {
        }

        /// <summary>
        /// Gets the userId in this room.
        /// </summary>
        public string UserId { get; protected set; }

        /// <summary>
        /// Gets the user's nick in this room.
        /// </summary>
        public string UserNick { get; protected set; }

        /// <summary>
        /// Gets the join method of the user.
        /// </summary>
        public ELVONORoomJoinMethod JoinMethod { get; protected set; }
    }
}
