namespace ELVONO.Models
{
    /// <summary>
    /// This class represents a Pending Join Room Request object.
    /// </summary>
    public abstract class ELVONOPendingJoinRoomRequestInfo : ELVONOObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ELVONOPendingJoinRoomRequestInfo"/> class.
        /// </summary>
        protected ELVONOPendingJoinRoomRequestInfo()
        {
        }

        /// <summary>
        /// Gets if the request is pending.
        /// </summary>
        public bool IsRequestPending
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the room Id of the request.
        /// </summary>
        public string RoomId
        {
            get;
            internal set;
        }

        /// <summary>
        /// Gets the user id of the request.
        /// </summary>
        public string UserId
        {
            get;
            internal set;
        }
    }
}
