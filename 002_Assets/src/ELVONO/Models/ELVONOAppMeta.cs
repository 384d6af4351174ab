namespace ELVONO.Models
{
    /// <summary>
    /// Settings of the chat app for the current user.
    /// </summary>
    public abstract class ELVONOAppMeta : ELVONOObject
    {
        protected ELVONOAppMeta()
        {
        }

        public bool IsTranslationEnabled { get; protected set; }

        /// <summary>
        /// Highest member count a room may be set to.
        /// </summary>
        public int RoomUserLimit { get; protected set; }
    }
}
