/*
 * Keeps the player's quests keyed by id and in step with the server. Built with the observer-data
 * flag, an instance subscribes to zone, character, temple, altar, tea house, manufacture and
 * quest-timer events, and each of them calls Fetch. Fetch sends a quest fetch request unless one
 * is already waiting for its answer. FetchQuestsServerAnswer drops quests absent from the reply
 * and merges or adds the rest. It then either raises OnUpdated or sends the next queued request.
 */
namespace Assets.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Message;

    public class QuestItems
    {
        /// <summary>
        /// True from sending a request until FetchQuestsServerAnswer handles its reply, so only one
        /// request is out at a time.
        /// </summary>
        private bool _currentlyFetching;
        /// <summary>
        /// Fetch calls not yet served; each answer takes one off, so calls made while a request is
        /// pending each get a later request.
        /// </summary>
        private int _fetchesLeft;
        /// <summary>
        /// Reused buffer handed out by GetActiveQuests rather than a new list per call.
        /// </summary>
        private readonly List<QuestItem> _lastActiveQuestsCash = new List<QuestItem>(3);

        /// <summary>
        /// With isInPlayerObserverData true, quests go through FeedActiveQuestsWith, so their tasks
        /// get linked and a repeated id is merged into the first. Otherwise quests are stored
        /// without linking, and a later duplicate id replaces the earlier one.
        /// </summary>
        public QuestItems(List<QuestItem_Proto> questItems, bool isInPlayerObserverData)
        {
            Rows = new Dictionary<long, QuestItem>();
            if(questItems != null
                && questItems.Count > 0)
            {
                for(int x = 0; x < questItems.Count; x++)
                {
                    QuestItem_Proto proto = questItems[x];
                    QuestItem quest = new QuestItem(proto);
                    
                    if(isInPlayerObserverData)
                    {
                        FeedActiveQuestsWith(quest);
                    }
                    else
                    {
                        Rows[proto.Id] = quest;
                    }
                }
            }

            if(isInPlayerObserverData)
            {
                Toolbox toolbox = Toolbox.Instance;
                toolbox.DynamicData.ZoneItems.OnOpenedZone += HandleOnZoneOpened;
                toolbox.DynamicData.CharacterItems.OnCharacterOpened += HandleOnCharacterOpened;
                toolbox.DynamicData.LibraryItem.TempleRestored += HandleOnTempleRestored;

                // LaboratoryItem can be null here, unlike the other temple sources, so it is
                // subscribed only when present.
                if(toolbox.DynamicData.LaboratoryItem != null)
                {
                    toolbox.DynamicData.LaboratoryItem.TempleRestored += HandleOnTempleRestored;
                }

                toolbox.DynamicData.LightTempleItem.TempleRestored += HandleOnTempleRestored;
                toolbox.DynamicData.AirTempleItem.OnTempleRestored += HandleOnTempleRestored;
                toolbox.DynamicData.AltarItem.ItemRestored += HandleOnEmptyRestoredEvent;

                // QuestItem.OnTimeLeftUpdated and ManufactureItem.OnManufactureStateCompleted are
                // static events, so every observer instance adds its own handler.
                QuestItem.OnTimeLeftUpdated += HandleOnTimeLeftUpdated;

                for(int i = 0; i < toolbox.DynamicData.TeaHouseItems.Rows.Count; i++)
                {
                    toolbox.DynamicData.TeaHouseItems.Rows.ElementAt(i).Value.ItemRestored += HandleOnEmptyRestoredEvent;
                }

                ManufactureItem.OnManufactureStateCompleted += HandleOnManufactureStateCompleted;
            }
        }

        public event Action OnUpdated;

        public Dictionary<long, QuestItem> Rows
        {
            get;
            private set;
        }

        public QuestItem TryGetQuestById(long id)
        {
            // Gives null when no quest has this id.
            QuestItem result = null;
            Rows.TryGetValue(id, out result);

            return result;
        }

        /// <summary>
        /// The same list object is cleared and refilled on every call, so a list kept from an
        /// earlier call changes too. With no quests the result is null, not an empty list.
        /// </summary>
        public List<QuestItem> GetActiveQuests()
        {
            _lastActiveQuestsCash.Clear();
            _lastActiveQuestsCash.AddRange(Rows.Values);
            return _lastActiveQuestsCash.Count > 0 ? _lastActiveQuestsCash : null;
        }
        
        public void Fetch()
        {
            _fetchesLeft++;
            HardFetch();
        }

        private void HardFetch()
        {
            if(!_currentlyFetching)
            {
                _currentlyFetching = true;
                FetchQuestsServerQuery();
            }
        }

        private void FetchQuestsServerQuery()
        {
            QuestMessage_Proto proto = new QuestMessage_Proto();
            proto.Function = QuestFunction.QUEST_FETCH_QUESTS;
            RPCDispatcher.Instance.SendDataMessage(MessageModule.QUEST, proto);
        }
        
        public void FetchQuestsServerAnswer(List<QuestItem> fetchedQuests)
        {
            // Replies over three quests are only logged; all of them are still processed.
            if(fetchedQuests.Count > 3)
            {
                SystemInformationController.Debug("Quest Fetch returns " + fetchedQuests.Count + " quests", false);
            }

            // Walks backwards by position and re-reads with ElementAt each step, so removing the
            // current entry doesn't skip entries not yet visited.
            for(int i = Rows.Count - 1; i >= 0; i--)
            {
                QuestItem oldQuest = Rows.ElementAt(i).Value;

                bool hasQuest = false;
                for(int j = 0; j < fetchedQuests.Count; j++)
                {
                    if(oldQuest.Id == fetchedQuests[j].Id)
                    {
                        hasQuest = true;
                        break;
                    }
                }

                if(!hasQuest)
                {
                    RemoveQuest(oldQuest.Id);
                }
            }

            for(int i = 0; i < fetchedQuests.Count; i++)
            {
                FeedActiveQuestsWith(fetchedQuests[i]);
            }

            // The flag must be cleared before HardFetch below, or HardFetch would send nothing.
            _currentlyFetching = false;
            _fetchesLeft--;

            // Example: Fetch runs twice before the first answer, making the count 2 with one
            // request sent. The first answer drops it to 1 and sends a second request. The second
            // answer drops it to 0 and raises OnUpdated.
            if(_fetchesLeft <= 0)
            {
                if(OnUpdated != null)
                {
                    OnUpdated();
                }
            }
            else
            {
                HardFetch();
            }
        }
        
        private void RemoveQuest(long id)
        {
            QuestItem quest = null;
            Rows.TryGetValue(id, out quest);

            if(quest != null)
            {
                // Tasks are unlinked before the quest leaves Rows, undoing the LinkTasks done when
                // it was added.
                quest.UnlinkTasks();
                Rows.Remove(quest.Id);
                quest = null;
            }
        }

        private void FeedActiveQuestsWith(QuestItem quest)
        {
            QuestItem currenQuest = null;
            // A known id is updated in place, so QuestItem references held elsewhere stay current.
            // An unknown id is stored as given and its tasks are linked.
            if(Rows.TryGetValue(quest.Id, out currenQuest))
            {
                currenQuest.FeedFetchedData(quest);
            }
            else
            {
                Rows.Add(quest.Id, quest);
                quest.LinkTasks();
            }
        }
        
        /// <summary>
        /// Copies each quest into a proto, including reward and current task protos, and builds a
        /// new QuestItems from them. Missing reward or task lists become empty lists. With the flag
        /// true, the copy also links tasks and subscribes to every event.
        /// </summary>
        public QuestItems Clone(bool cloneWillBeStroredInPlayerObserverData)
        {
            List<QuestItem_Proto> protoList = new List<QuestItem_Proto>();
            for(int x = 0; x < Rows.Count; x++)
            {
                QuestItem oldQuest = Rows.ElementAt(x).Value;
                QuestItem_Proto newProto = new QuestItem_Proto() 
                {
                    Id = oldQuest.Id,
                    Type = oldQuest.QuestType.Id,
                    CharacterPhrase = oldQuest.CharTopPhrase,
                    IsCompleted = oldQuest.IsCompleted,
                    IsReviewed = oldQuest.IsReviewed,
                    StartTime = oldQuest.StartTime,
                    AvailableInSeconds = oldQuest.AvailableInSeconds
                };

                newProto.Reward = new List<Requirement_Proto>();
                for(int y = 0; oldQuest.Reward != null && y < oldQuest.Reward.Count; y++)
                {
                    newProto.Reward.Add(oldQuest.Reward[y].ToProto());
                }

                newProto.Tasks = new List<QuestTask_Proto>();
                List<QuestTask> tasks = oldQuest.GetActualTasks();
                for(int y = 0; tasks != null && y < tasks.Count; y++)
                {
                    newProto.Tasks.Add(tasks[y].ToProto());
                }
                protoList.Add(newProto);
            }

            QuestItems result = new QuestItems(protoList, cloneWillBeStroredInPlayerObserverData);

            return result;
        }

        /// <summary>
        /// The event arguments are not used; any of these events simply triggers a fetch.
        /// </summary>
        private void HandleOnZoneOpened(ZoneItem zone)
        {
            Fetch();
        }

        private void HandleOnCharacterOpened(CharacterItem character)
        {
            Fetch();
        }

        private void HandleOnTempleRestored(int totemStartTime)
        {
            Fetch();
        }

        private void HandleOnManufactureStateCompleted(ManufactureItem manufacture)
        {
            Fetch();
        }

        private void HandleOnEmptyRestoredEvent()
        {
            Fetch();
        }

        private void HandleOnTimeLeftUpdated(QuestItem quest, int timeLeft)
        {
            // Only a limited quest whose time has run out triggers a fetch; other timer updates
            // are ignored.
            if(quest.IsLimited && timeLeft <= 0)
            {
                Fetch();
            }
        }
    }
}
