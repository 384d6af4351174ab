// Stand-in for the game server (a host these machines lack): the leaderboard's answer. A fetch
// hands the other players as planks, in the order the server keeps them, up to the count asked.
using Assets.Entities;

namespace GameServer
{
    public partial class ClientSession
    {
        private void AnswerLeaderboard(LeaderboardMessage_Proto message)
        {
            if (message.Function != LeaderboardFunction.LEADERBOARD_FETCH)
            {
                return;
            }

            for (int i = 0; i < _server.OtherPlayers.Count && i < message.PlanksCountToFetch; i++)
            {
                LeaderboardPlayerPlank_Proto plank = new LeaderboardPlayerPlank_Proto();
                plank.FriendableItem = _server.OtherPlayers[i];
                plank.PlayerPositionIndex = i + 1;
                message.Planks.Add(plank);
            }
        }
    }
}
