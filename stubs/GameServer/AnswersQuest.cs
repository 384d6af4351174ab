// Stand-in for the game server: the QUEST answers. The session keeps the player's quests as its answers
// change them: a quest watched, a task's resources given, a quest claimed (it leaves the player's quests),
// and a task whose target the session saw done (a zone opened, a temple restored); a fetch answers them
// as they stand.
using System.Collections.Generic;
using System.Reflection;
using Assets.Entities;

namespace GameServer
{
    public partial class ClientSession
    {
        private List<QuestItem_Proto> _quests;

        /// <summary>
        /// The task targets that a message of these functions does.
        /// </summary>
        private static readonly Dictionary<string, QuestTaskTarget> _targetsDoneBy = new Dictionary<string, QuestTaskTarget>
        {
            { "ZONE_OPEN", QuestTaskTarget.ZoneOpen },
            { "LIBRARY_COMPLETE_RESTORE", QuestTaskTarget.LibraryRestore },
            { "LABORATORY_RESTORE", QuestTaskTarget.LaboratoryRestore },
            { "LIGHT_TEMPLE_RESTORE", QuestTaskTarget.LightTempleRestore },
            { "AIR_TEMPLE_RESTORE", QuestTaskTarget.AirTempleRestore }
        };

        private void AnswerQuest(QuestMessage_Proto message)
        {
            List<QuestItem_Proto> quests = ReadPlayerFarm().QuestItems;
            QuestItem_Proto quest = quests.Find(x => x.Id == message.QuestId);
            switch (message.Function)
            {
                case QuestFunction.QUEST_FETCH_QUESTS:
                    message.Quests = quests;
                    break;
                case QuestFunction.QUEST_WATCH:
                    quest.IsReviewed = true;
                    break;
                case QuestFunction.QUEST_TASK_GIVE_RESOURCES:
                    Done(quest.Tasks.Find(x => x.Id == message.TaskId));
                    break;
                case QuestFunction.QUEST_COMPLETE_QUEST:
                    quests.Remove(quest);
                    break;
            }
        }

        private void SeeQuestTargetsDone(object message)
        {
            PropertyInfo function = message.GetType().GetProperty("Function");
            QuestTaskTarget target;
            if (function == null || !_targetsDoneBy.TryGetValue(function.GetValue(message).ToString(), out target))
            {
                return;
            }
            foreach (QuestItem_Proto quest in ReadPlayerFarm().QuestItems)
            {
                quest.Tasks.FindAll(x => x.Type == target).ForEach(Done);
            }
        }

        private static void Done(QuestTask_Proto task)
        {
            task.CanCollectReward = true;
            task.IsCompleted = true;
        }
    }
}
