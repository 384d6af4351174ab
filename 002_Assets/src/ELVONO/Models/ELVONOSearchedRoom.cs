using ELVONO.ELVONOEnum;

namespace ELVONO.Models
{
    /// <summary>
    /// This class represents a Searched Rooms object.
    /// </summary>
    public abstract class ELVONOSearchedRoom : ELVONOObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ELVONOSearchedRoom"/> class.
        /// </summary>
        protected ELVONOSearchedRoom()
        {
        }

        /// <summary>
        /// Gets the roomId of the room.
        /// </summary>
        public string RoomId { get; protected set; }

        /// <summary>
        /// Gets the name of the room.
        /// </summary>
        public string Name { get; protected set; }

        /// <summary>
        /// Gets an avatar of the room.
        /// </summary>
        public ELVONOAvatarInfo Avatar { get; protected set; }

        /// <summary>
        /// Gets the type of the room.
        /// </summary>
        public ELVONORoomType Type { get; protected set; }

        /// <summary>
        /// Gets the number of users allowed in the room.
        /// </summary>
        public int UserLimit { get; protected set; }

        /// <summary>
        /// Gets the current number of users in the room.
        /// </summary>
        public int UserCount { get; protected set; }

        /// <summary>
        /// Gets the Private Setting of this room.
        /// </summary>
        /// <returns> A <see cref="ELVONORoomPrivacySetting"/> the Privacy Setting of this room.</returns>
        public ELVONORoomPrivacySetting RoomSettings { get; protected set; }
    }
}
