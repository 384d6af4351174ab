/*
 * Keeps the player's achievements keyed by id, answers counting and lookup queries, and exchanges
 * messages with the server about them. Completing a level and collecting a reward are sent as
 * messages through the RPC dispatcher. When the server answers a completion, dependent progress is
 * updated, an analytics event is sent and, outside the tutorial, a popup is shown. Clone rebuilds
 * a separate set through protos so interface code can work on it without touching shared data.
 */
using System.Collections.Generic;
using Assets.Arch.Mvc;
using Assets.Entities;
using UnityEngine;
using System.Linq;
using Assets.Common;

namespace Assets.Entities
{
    /// <summary>
    /// Storage for AchievementItems. It contains server query, functions and other helps methods.
    /// </summary>
    public class AchievementItems
    {
        public AchievementItems(List<AchievementItem_Proto> achievementItems)
        {
            // Ids become keys, so a repeated id in the list makes Dictionary.Add throw; a null
            // list gives an empty set.
            Rows = new Dictionary<int, AchievementItem>();

            if (achievementItems != null)
            {
                for (int i = 0; i < achievementItems.Count; i++)
                {
                    Rows.Add(achievementItems[i].Id, new AchievementItem(achievementItems[i]));
                }
            }
        }

        public Dictionary<int, AchievementItem> Rows { get; private set; }

        /// <summary>
        /// Find achievement in dictionary using type.
        /// </summary>
        public AchievementItem FindItemForType(AchievementType type)
        {
            // ElementAt walks the dictionary from its start on every call; the first entry whose
            // type is the same object is returned, or null when none matches.
            for (int i = 0; i < Rows.Count; i++)
            {
                if (Rows.ElementAt(i).Value.AchievementType == type)
                {
                    return Rows.ElementAt(i).Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Sums claimed levels across all achievements: claims of 1, 3 and 0 give 4.
        /// </summary>
        public int CountCompleteLevelsOfAchievement()
        {
            int count = 0;

            for (int i = 0; i < Rows.Count; i++)
            {
                AchievementItem achievement = Rows.ElementAt(i).Value;
                count += achievement.ClaimedLevel;
            }

            return count;
        }

        /// <summary>
        /// Only sends the request; no local item is changed here.
        /// </summary>
        public void CompleteAchievementQueryToServer(int idAchievement)
        {
            AchievementMessage_Proto message = new AchievementMessage_Proto();
            message.Function = AchievementFunction.ACHIEVEMENT_COMPLETE_LEVEL;
            message.Id = idAchievement;

            Debug.Log("Start send message ACHIEVEMENT COMPLETE LEVEL");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.ACHIEVEMENT, message);
        }

        /// <summary>
        /// Same message shape as the completion request, with only the function differing.
        /// </summary>
        public void CollectRewardAchievementQueryToServer(int idAchievement)
        {
            AchievementMessage_Proto message = new AchievementMessage_Proto();
            message.Function = AchievementFunction.ACHIEVEMENT_COLLECT_REWARD;
            message.Id = idAchievement;

            Debug.Log("Start send message ACHIEVEMENT COLLECT LEVEL REWARD");
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.ACHIEVEMENT, message);
        }

        /// <summary>
        /// Server answer on achievement.
        /// </summary>
        public void CompleteAchievementAnswerFromServer(int id)
        {
            // Throws KeyNotFoundException when the id is not stored, before any other step runs.
            AchievementItem achievementItem = Rows[id];
            Toolbox.Instance.AchievementManager.ChangeProgressDependentOnAchievements(achievementItem.AchievementType.Id);
            AnalyticManager.SendEvent(AnalyticEventTable.task_completes, new KeyValuePair<string, object>(AnalyticEventParamNames.task_type.ToString(), AnalyticEventType.AchievementAction.ToString()),
                new KeyValuePair<string, object>(AnalyticEventParamNames.task_description.ToString(), AnalyticEventSubtype.AchievementReachedLevel.ToString()),
                new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), null),
                new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), 0),
                new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), 0));


            // Progress and analytics above still run during the tutorial; only the popup is
            // skipped.
            if (Toolbox.Instance.TutorialManager.IsTutorialStageNow) return;
            
            UserInterfacesManagerController uimc = Toolbox.Instance.UserInterfacesManagerController;

            // The popup is parented to the interface manager and reads the stored item, not a
            // clone.
            AchievementCompleteController infoPopUp = new AchievementCompleteController(Rows[id], uimc);
            infoPopUp.Instantiate();
        }

        /// <summary>
        /// Clone is necessary for correct work with UI. UI must use Clone() instead data from Toolbox.
        /// </summary>
        public AchievementItems Clone()
        {
            List<AchievementItem_Proto> items = new List<AchievementItem_Proto>();

            for (int i = 0; i < Rows.Count; i++)
            {
                AchievementItem item = Rows.ElementAt(i).Value;
                // The observed list is copied into a new list so the clone does not share it;
                // TimeOfLastUpdate is set to 0 and the type is looked up again by id.
                items.Add(new AchievementItem_Proto()
                {
                    Id = item.Id,
                    Type = item.AchievementType.Id,
                    Level = item.ClaimedLevel,
                    Progress = item.Progress,
                    TimeOfLastUpdate = 0,
                    ObservedLevels = item.ObservedLevels == null ? null : item.ObservedLevels.ToList()
                });
            }

            return new AchievementItems(items);
        }
    }
}
