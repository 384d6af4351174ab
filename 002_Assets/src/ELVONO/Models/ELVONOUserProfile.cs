/*
 * Profile model of a chat user; rooms and requests name a user by UserId.
 */
namespace ELVONO.Models
{
    public abstract class ELVONOUserProfile : ELVONOObject
    {
        protected ELVONOUserProfile()
        {
        }

        public string UserId { get; protected set; }

        public string Nick { get; protected set; }

        public string UserMood { get; protected set; }

        /// <summary>
        /// A separate avatar model, so a request can name the picture by the avatar's own ObjectId.
        /// </summary>
        public ELVONOAvatarInfo Avatar { get; protected set; }

        /// <summary>
        /// False for an anonymous (guest) user.
        /// </summary>
        public bool IsPrivileged { get; protected set; }
    }
}
