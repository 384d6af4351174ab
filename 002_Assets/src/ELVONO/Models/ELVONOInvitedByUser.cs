namespace ELVONO.Models
{
    /// <summary>
    /// This class represents a INVITED BY USER object.
    /// </summary>
    public abstract class ELVONOInvitedByUser : ELVONOObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ELVONOInvitedByUser"/> class.
        /// </summary>
        protected ELVONOInvitedByUser()
        {
        }

        /// <summary>
        /// Gets the avatar image's detail Info.
        /// </summary>
        public ELVONOAvatarInfo Avatar { get; protected set; }

        /// <summary>
        /// Gets the userId of the user.
        /// </summary>
        public string UserId { get; protected set; }

        /// <summary>
        /// Gets the private nick that is accessible for the owner and the user.
        /// </summary>
        public string Nick { get; protected set; }
    }
}
