namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// Request list modes of the friends screen, as UIRequestsView.SetRequestsType takes them.
    /// </summary>
    public static class ELVONOFriendRequestsType
    {
        /// <summary>
        /// Every pending friend request (UIRequestsView.TYPE_FRIEND_REQUESTS).
        /// </summary>
        public const int ELVONOFriendRequestsTypeAll = 1;
    }
}
