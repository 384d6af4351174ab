namespace ELVONO.ELVONOEnum
{
    /// <summary>
    /// The kind of a pending request a request row shows. The values are the request list modes of
    /// UIRequestsView (friend requests 1, room requests 2, one room's join requests 3), which hands
    /// its mode to each row.
    /// </summary>
    public enum RequestEventType
    {
        RequestTypeReceivedFriendRequest = 1,
        RequestTypeReceivedRoomRequest = 2,
        RequestTypeSentRoomRequest = 3
    }
}
