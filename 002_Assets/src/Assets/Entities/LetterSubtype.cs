/*
 * Letter kinds. Each one picks which controls a mailbox letter row shows.
 */
namespace Assets.Entities
{
    public enum LetterSubtype
    {
        FriendGift = 1,
        LandRequest = 2,
        Info = 4,
        Message = 3,

    }
}
