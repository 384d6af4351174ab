// Stand-in for the game server: the LIKE answers. A like counts the visited farm's players that
// liked it (from the player's data) and this like; the player's own likes of this connection answer
// whether the player already liked a target.
using System.Collections.Generic;
using Assets.Entities;

namespace GameServer
{
    public partial class ClientSession
    {
        private readonly HashSet<string> _likedPlayers = new HashSet<string>();

        private void AnswerLikes(PlayerLikesDataMessage_Proto message)
        {
            switch (message.Function)
            {
                case PlayerLikesDataFunction.LIKE_LIKE_TARGET_PLAYER:
                    _likedPlayers.Add(message.TargetPlayerId);
                    message.LikesCount = _server.ReadPlayerData().PlayersThatLikedMe.Count + 1;
                    break;
                case PlayerLikesDataFunction.LIKE_GET_IF_I_LIKED_TARGET_PLAYER:
                    message.LikesCount = _likedPlayers.Contains(message.TargetPlayerId) ? 1 : 0;
                    break;
            }
        }
    }
}
