// Stand-in for the game server: the PLAYER_DATA answers. A tutorial stage done moves the player to
// the stage after it in the admin data's sequence of stages.
using Assets.Entities;

namespace GameServer
{
    public partial class ClientSession
    {
        private void AnswerPlayerData(PlayerDataMessage_Proto message)
        {
            if (message.Function == PlayerDataFunction.PLAYER_DATA_TUTORIAL_STAGE_UP)
            {
                int index = _server.AdminData.TutorialStages.FindIndex(x => (int)x.Id == message.TutorialStageName);
                if (index >= 0 && index + 1 < _server.AdminData.TutorialStages.Count)
                {
                    message.TutorialStageName = (int)_server.AdminData.TutorialStages[index + 1].Id;
                }
            }
        }
    }
}
