/*
 * The player's own record: ids, level, nickname and avatar, tutorial progress, flags of things
 * done for the first time, analytics counters, the community the player belongs to, and the
 * timers that the player's data drives (bot visits, daily chests, garbage, suggested friends).
 */
using System;
using System.Collections.Generic;
using Assets.Common;
using Message;

namespace Assets.Entities
{
    public class PlayerData
    {
        public const int MaxNicknameLength = 16;

        /// <summary>
        /// Wrapped, not copied: Level, TutorialStage, the nickname and the other setters below
        /// write straight into this proto, and Clone shares it.
        /// </summary>
        private PlayerDataItem_Proto _proto;
        private CommunityItem _currentCommunity;
        /// <summary>
        /// Listeners registered with the timer dispatcher, kept so a recalculation can remove the
        /// pending one before adding the next.
        /// </summary>
        private Assets.Arch.Interop.Timers.TimerListener _garbageGenerationTimer;
        private Assets.Arch.Interop.Timers.TimerListener _dailyChestGenerationTimer;

        public event Action<CommunityItem> OnCurrentCommunityWasSet;
        public event Action OnAvatarWasSet;

        public PlayerData(PlayerDataItem_Proto proto)
        {
            _proto = proto;
            // A missing timers proto is replaced by an empty one, so Timers is never null after
            // construction.
            Timers = new PlayerDataItemTimers(proto.Timers ?? new PlayerDataTimers_Proto());
            StartTimeForRefreshSujestingFriends = proto.StartTimeForRefreshSujestingFriends;

            CommunityMessages = new List<CommunityMessageItem>();
            // Membership is optional: without it the player has no community, the default role and
            // an empty message list.
            if (proto.Membership != null)
            {
                CommunityRole = proto.Membership.Role;
                _currentCommunity = proto.Membership.CommunityItem == null ? null : new CommunityItem(proto.Membership.CommunityItem);
                if (proto.Membership.Messages != null)
                {
                    for (int i = 0; i < proto.Membership.Messages.Count; i++)
                    {
                        CommunityMessages.Add(new CommunityMessageItem(proto.Membership.Messages[i]));
                    }
                }
            }
        }

        #region Properties

        public string Id { get { return _proto.Id; } }

        public UserId_Proto UserId
        {
            // A new proto holding the internal id is built on each read.
            get { return new UserId_Proto { Type = UserIdType.USER_INTERNAL_ID, Value = _proto.Id }; }
        }

        public int Level
        {
            get { return _proto.Level; }
            // Written into the wrapped proto, so a clone sharing it sees the change.
            set { _proto.Level = value; }
        }

        public string Nickname { get { return _proto.PlayerNickName; } }

        public string AvatarName { get { return _proto.AvatarName; } }

        public PlayerDataFlags_Proto Flags { get { return _proto.Flags; } }

        public PlayerDataAnalytics Analytics { get { return _proto.Analytics; } }

        public PlayerDataItemTimers Timers { get; private set; }

        public int CountOfCallHelpForRestorePlant
        {
            get { return _proto.CountOfCallHelpForRestorePlant; }
            set { _proto.CountOfCallHelpForRestorePlant = value; }
        }

        /// <summary>
        /// The tutorial stage the player is at, from the admin data's sequence of stages.
        /// </summary>
        public AdminData.TutorialStage TutorialStageData
        {
            get
            {
                var sequence = MonoSingleton<Toolbox>.Instance.AdminData.TutorialStageSequence;
                // Null when the admin data has no stage sequence or when no stage's Id matches the
                // stored stage number.
                return sequence == null ? null : sequence.Find(x => (int)x.Id == _proto.TutorialStage);
            }
        }

        public int TutorialStage
        {
            get { return _proto.TutorialStage; }
            set { _proto.TutorialStage = value; }
        }

        public CommunityItem CurrentCommunity
        {
            get { return _currentCommunity; }
            set
            {
                // The event is raised on every set, also when the value is the same or null.
                _currentCommunity = value;
                if (OnCurrentCommunityWasSet != null)
                {
                    OnCurrentCommunityWasSet(value);
                }
            }
        }

        public CommunityRole CommunityRole { get; set; }
        public List<CommunityMessageItem> CommunityMessages { get; set; }

        public int StartTimeForRefreshSujestingFriends { get; set; }

        public int TimeToUpdateSujestingFriends
        {
            // Time left until friend suggestions are refreshed, counted from the stored start time
            // and the admin-defined refresh period.
            get { return TimeUtils.CalculateTimeToFinish(StartTimeForRefreshSujestingFriends, MonoSingleton<Toolbox>.Instance.AdminData.PlayerDataType.TimeForRefreshSujestingFriends); }
        }

        #endregion

        public PlayerData Clone()
        {
            // The clone wraps the same proto, so changes to Level, flags or timer data show in
            // both. The community and role are carried over as they are now, and the message list
            // is a new list holding the same message objects. Subscribers to the events are not
            // carried over.
            var clone = new PlayerData(_proto);
            clone._currentCommunity = _currentCommunity;
            clone.CommunityRole = CommunityRole;
            clone.CommunityMessages = new List<CommunityMessageItem>(CommunityMessages);
            return clone;
        }

        public FriendableItem AsFriendableItem()
        {
            // Values are copied at the moment of the call, so later changes to the player data do
            // not reach the returned item.
            return new FriendableItem(new FriendableItem_Proto
            {
                Id = UserId,
                Level = Level,
                Name = Nickname,
                AvatarSprite = AvatarName,
                CommunityRole = CommunityRole
            });
        }

        /// <summary>
        /// Experience needed for the level that lies the given number of levels above the player's.
        /// </summary>
        public int GetExpirienceForLevel(int levelsAbove)
        {
            // Example: at level 5, levelsAbove 1 asks for the experience of level 6, and 0 asks
            // for level 5.
            return MonoSingleton<Toolbox>.Instance.AdminData.PlayerDataType.GetExpirienceForLevel(Level + levelsAbove);
        }

        public static string TrimPlayerNickname(string nickname)
        {
            // Null becomes an empty string, and whitespace is trimmed before cutting, so a
            // 20-character name keeps its first 16 characters.
            nickname = (nickname ?? string.Empty).Trim();
            return nickname.Length > MaxNicknameLength ? nickname.Substring(0, MaxNicknameLength) : nickname;
        }

        public bool HaveInvitationFromCommunity(long communityId)
        {
            // True only for an invitation message whose community is set and has the given id.
            return CommunityMessages.Exists(x => x.MessageType == CommunityMessageType.WE_HAVE_BEEN_INVITED &&
                                                 x.Community != null && x.Community.Id == communityId);
        }

        public void SetFirstTimeBuyCurrencyVisited()
        {
            // Sets the flag in the proto's flags object, which Clone shares.
            Flags.FirstTimeVisitedBuyCurrencyDialog = true;
        }

        #region Timers

        public void CalculateTimers()
        {
            // Order: the timer data first, then the friend suggestion, garbage and daily chest
            // listeners; the garbage timer is not restarted here.
            Timers.CalculateTimers();
            CalculateUpdateSujestingFriendsTimer();
            CalculateGarbageGenerationTimer(false);
            CalculateDailyChestGenerationTimer();
        }

        public void CalculateUpdateSujestingFriendsTimer()
        {
            var friendsManager = MonoSingleton<Toolbox>.Instance.FriendsManager;
            var timeLeft = TimeToUpdateSujestingFriends;
            // Without a friends manager no refresh is scheduled. The delay is at least 1, so an
            // overdue refresh fires on the next dispatch.
            if (friendsManager != null)
            {
                Assets.Arch.Interop.Timers.TimerDispatcher.Instance.AddListner(Math.Max(timeLeft, 1), friendsManager.GetSujestingFriends);
            }
        }

        /// <summary>
        /// Starts counting the garbage generation anew from now when asked to restart; when the
        /// next generation's time comes the server is asked for the garbage generated.
        /// </summary>
        public void CalculateGarbageGenerationTimer(bool isRestarting)
        {
            // An empty or missing generator list schedules nothing and leaves any earlier listener
            // in place.
            if (_proto.GarbageGenerator != null && _proto.GarbageGenerator.Count > 0)
            {
                var timeLeft = int.MaxValue;
                for (int i = 0; i < _proto.GarbageGenerator.Count; i++)
                {
                    if (isRestarting)
                    {
                        // Restarting stamps each generator with the current time, so every one
                        // waits the full generation time again.
                        _proto.GarbageGenerator[i].TimeOfLastGenerate = TimeUtils.CalculateNowTime();
                    }
                    // The timer waits for the generator that finishes first: with 30 and 120 left,
                    // it is set to 30.
                    timeLeft = Math.Min(timeLeft, TimeUtils.CalculateTimeToFinish(_proto.GarbageGenerator[i].TimeOfLastGenerate, MonoSingleton<Toolbox>.Instance.AdminData.GameConstant.GarbageGenerationTime));
                }
                // The old listener is removed first so that only one garbage query is pending; the
                // delay of at least 1 keeps an overdue generation from scheduling zero or less.
                Assets.Arch.Interop.Timers.TimerDispatcher.Instance.RemoveListener(_garbageGenerationTimer);
                _garbageGenerationTimer = Assets.Arch.Interop.Timers.TimerDispatcher.Instance.AddListner(Math.Max(timeLeft, 1), MonoSingleton<Toolbox>.Instance.DynamicData.GarbageItems.GetGarbagesGeneratedByTimeServerQuery);
            }
        }

        /// <summary>
        /// Starts counting the daily chest generation anew from now when asked to restart; when the
        /// next generation's time comes the server is asked for the daily chests.
        /// </summary>
        public void CalculateDailyChestGenerationTimer(bool isRestarting = false)
        {
            // Works like the garbage timer: restarting stamps every generator with the current
            // time, the earliest remaining time wins, and the previous listener is replaced.
            if (_proto.DailyChestGenerator != null && _proto.DailyChestGenerator.Count > 0)
            {
                var timeLeft = int.MaxValue;
                for (int i = 0; i < _proto.DailyChestGenerator.Count; i++)
                {
                    if (isRestarting)
                    {
                        _proto.DailyChestGenerator[i].TimeOfLastGenerate = TimeUtils.CalculateNowTime();
                    }
                    timeLeft = Math.Min(timeLeft, TimeUtils.CalculateTimeToFinish(_proto.DailyChestGenerator[i].TimeOfLastGenerate, MonoSingleton<Toolbox>.Instance.AdminData.GameConstant.DailyChestGenerationTime));
                }
                Assets.Arch.Interop.Timers.TimerDispatcher.Instance.RemoveListener(_dailyChestGenerationTimer);
                _dailyChestGenerationTimer = Assets.Arch.Interop.Timers.TimerDispatcher.Instance.AddListner(Math.Max(timeLeft, 1), MonoSingleton<Toolbox>.Instance.DynamicData.ChestItems.GetDailyChestsServerQuery);
            }
        }

        #endregion

        #region Server queries

        public void ChangeNicknameServerQuery(string nickname)
        {
            // Only sends the request; the local nickname changes when the server answer arrives.
            var proto = new PlayerDataMessage_Proto();
            proto.Function = PlayerDataFunction.PLAYER_DATA_SET_USERNAME;
            proto.Username = nickname;
            RPCDispatcher.Instance.SendDataMessage(MessageModule.PLAYER_DATA, proto);
        }

        #endregion

        #region Server answers

        public void ChangeNicknameServerAnswer(string nickname)
        {
            _proto.PlayerNickName = nickname;
            MonoSingleton<Toolbox>.Instance.ChatManager.SyncNickname();
        }

        public void SetAvatarServerAnswer(string avatarName)
        {
            _proto.AvatarName = avatarName;
            // Subscribers are told only after the proto holds the new avatar name, so AvatarName
            // already returns it.
            if (OnAvatarWasSet != null)
            {
                OnAvatarWasSet();
            }
        }

        public void RestorePlantCallHelpAttemptsCountServerAnswer(int restoreTime)
        {
            _proto.StartTimeForRefreshCallHelpForPlant = restoreTime;
            // The call-help count is reset to the admin-defined number of attempts, along with the
            // stored refresh start time.
            _proto.CountOfCallHelpForRestorePlant = MonoSingleton<Toolbox>.Instance.AdminData.PlayerDataType.CountOfCallHelpForRestoringTree;
        }

        #endregion
    }
}
