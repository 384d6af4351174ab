// Stand-in for the game server: the CHAT answer. Authorising hands out the chat service's token
// and application id, with which the client starts the chat SDK.
using Assets.Entities;

namespace GameServer
{
    public partial class ClientSession
    {
        private void AnswerChat(ChatMessage_Proto message)
        {
            if (message.Function == ChatFunction.CHAT_AUTHORISE)
            {
                message.Tocken = System.Guid.NewGuid().ToString("N");
                message.AppId = "farm-chat";
            }
        }
    }
}
