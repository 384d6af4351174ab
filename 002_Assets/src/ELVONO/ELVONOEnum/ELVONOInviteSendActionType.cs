namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// Request list modes of the groups screen, as UIRequestsView.SetRequestsType takes them.
    /// </summary>
    public static class ELVONOInviteSendActionType
    {
        /// <summary>
        /// Room invites and join requests of the user (UIRequestsView.TYPE_ROOM_REQUESTS).
        /// </summary>
        public const int ActionTypeTypeUserRoomRequest = 2;
    }
}
