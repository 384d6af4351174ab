/*
 * Builds one leaderboard row from its server message, copying the points and position index and
 * wrapping the player data in a FriendableItem.
 */
namespace Assets.Entities
{
    /// <summary>
    /// Строка таблицы лидеров: игрок, его очки и место.
    /// </summary>
    public class LeaderboardPlayerPlank
    {
        public LeaderboardPlayerPlank(LeaderboardPlayerPlank_Proto proto)
        {
            // A row with no player data keeps FriendableItem null, so readers must check it.
            FriendableItem = proto.FriendableItem == null ? null : new FriendableItem(proto.FriendableItem);
            PointsCount = proto.PointsCount;
            PlayerPositionIndex = proto.PlayerPositionIndex;
        }

        public FriendableItem FriendableItem { get; private set; }
        public long PointsCount { get; private set; }
        public long PlayerPositionIndex { get; private set; }
    }
}
