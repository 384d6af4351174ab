/*
 * Gates the in-game chat on player level and drives its start-up. TryToInit asks the game server
 * for credentials, and AuthoriseServerAnswer stores them and initialises FIZZSDK. When that
 * succeeds, event handlers are hooked and the chat nickname is synced to the game nickname. Show
 * opens the chat UI and soft-blocks the game UI until the chat's close event lifts the block.
 * Availability is read live from FIZZSDKWrapper's initialisation state rather than stored.
 */
using Assets.Entities;
using ELVONO;
using ELVONO.Events;
using ELVONO.ELVONOEnum;
using ELVONO.Models;
using ELVONO.UI.Core;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Entities
{
    public class ChatManager
    {
        /// <summary>
        /// Minimum player level at which TryToInit starts authorisation: a level 4 player gets
        /// nothing, while level 5 or above proceeds.
        /// </summary>
        public const int AvailabilityLevel = 5;
        private string _appId;
        /// <summary>
        /// Filled only by AuthoriseServerAnswer, so it stays null until the server has replied.
        /// </summary>
        private string _tocken;
        public ChatManager()
        {
            _tocken = null;

        }

        /// <summary>
        /// True only once the SDK reports Initialized; Show and SyncNickname do nothing before
        /// that.
        /// </summary>
        public bool IsAvailable
        {
            get
            {
                var state = FIZZSDKWrapper.GetInitializationState();
                return state == ELVONOInitializationState.Initialized;
            }
        }

        /// <summary>
        /// Requests credentials only when player data is loaded, the level threshold is met and the
        /// SDK is still NotInitialized, so a call during or after initialisation sends no further
        /// request. When player data is missing it only logs, and a later call is needed.
        /// </summary>
        public void TryToInit()
        {
            if (Toolbox.Instance.PlayerObserverData != null && Toolbox.Instance.PlayerObserverData.PlayerData != null)
            {
                if (Toolbox.Instance.PlayerObserverData.PlayerData.Level >= AvailabilityLevel)
                {
                    var state = FIZZSDKWrapper.GetInitializationState();
                    if (state == ELVONOInitializationState.NotInitialized)
                    {
                        Authorise();
                    }
                }
            }
            else
            {
                SystemInformationController.Debug("Init called when playerData has not ready yet");
            }
        }

        private void InitialiseUsingTocken()
        {
            FIZZSDKConfig config = FIZZSDKConfig.CreateWithEnvironment(_tocken, _appId, FIZZSDKEnvironment.FIZZSDKSandboxEnvironment);
            // The callback gets a null error on success; only then are events linked and the
            // nickname pushed, otherwise the error code and message are logged.
            FIZZSDK.Initialize(config, (errorInner) =>
            {
                if (errorInner == null)
                {
                    LinkEvents();
                    SyncNickname();
                }
                else
                {

                    SystemInformationController.Debug(ChatError.CHAT_NOT_PAID_FOR_VOICE_CHANNEL.ToString() + errorInner.ErrorCode + " | " + errorInner.ErrorMessage);
                }
            });
        }

        public void SyncNickname()
        {
            if (IsAvailable)
            {
                string optimumNick = FIZZSDKWrapper.GetUserNick();
                if (Toolbox.Instance.PlayerObserverData != null)
                {
                    string gameClientNick = Toolbox.Instance.PlayerObserverData.PlayerData.Nickname;
                    // An empty game nickname is replaced by "Player" before comparing, so an empty
                    // name is not sent from here.
                    gameClientNick = !string.IsNullOrEmpty(gameClientNick) ? gameClientNick : "Player";
                    // An update is sent only when the names differ, so when OnProfileNickUpdate
                    // brings back a matching name no further request follows.
                    if (optimumNick != gameClientNick)
                    {
                        FIZZSDKWrapper.UpdateProfileNickRequest(gameClientNick);
                    }
                }
            }
        }

        private void LinkEvents()
        {
            // Closing the chat UI lifts the soft block that Show applies, and a profile nickname
            // change re-runs SyncNickname.
            FIZZUISDK.Instance.onElvonoClose.AddListener(OnElvonoClose);
            ELVONOEvents.OnElvonoConnected += OnElvonoConnected;
            ELVONOEvents.OnElvonoDisconnected += OnElvonoDisconnected;
            ELVONOEvents.OnServiceActive += OnServiceActive;
            ELVONOEvents.OnServiceSuspensionImminent += OnServiceSuspensionImminent;
            ELVONOEvents.OnServiceSuspended += OnServiceSuspended;
            ELVONOEvents.OnProfileNickUpdate += OnProfileNickUpdate;
        }

        private void OnElvonoOpen()
        {
            Toolbox.Instance.UserInterfacesManagerController.BlockSoft(true);
        }

        private void OnElvonoClose()
        {
            Toolbox.Instance.UserInterfacesManagerController.BlockSoft(false);
        }
        private void OnElvonoConnected()
        {

        }
        private void OnElvonoDisconnected()
        {

        }
        private void OnServiceActive(ELVONOStatus status)
        {

        }
        private void OnServiceSuspensionImminent(ELVONOStatus status)
        {

        }
        private void OnServiceSuspended(ELVONOStatus status)
        {

        }
        private void OnProfileNickUpdate(string newNickname)
        {
            SyncNickname();
        }
        public void Show()
        {
            if (IsAvailable)
            {
                // The game UI is blocked before launching the chat and stays blocked until
                // onElvonoClose fires.
                OnElvonoOpen();
                FIZZUISDK.Instance.LaunchElvono();
            }
        }

        private void Authorise()
        {
            AuthoriseServerQuery();
        }

        /// <summary>
        /// Stores the credentials from the server's reply and immediately initialises the SDK with
        /// them.
        /// </summary>
        public void AuthoriseServerAnswer(string tocken, string appId)
        {
            _tocken = tocken;
            _appId = appId;
            InitialiseUsingTocken();
        }

        private void AuthoriseServerQuery()
        {
            // The request carries only the function code; no other fields are set.
            var dataMessage = new ChatMessage_Proto();
            dataMessage.Function = ChatFunction.CHAT_AUTHORISE;

            Debug.Log("Start send message CHAT AUTHORISE");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.CHAT, dataMessage);
        }
    }
}
