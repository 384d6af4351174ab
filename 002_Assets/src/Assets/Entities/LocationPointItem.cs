/*
 * Models one point on a location that the player first restores and then sends characters to
 * research. Each action runs in two steps: a public method spends the cost through
 * RequirementsManager, marks the point blocked and sends a LocationMessage_Proto through
 * RPCDispatcher. The matching ServerAnswer method then applies the result, unblocks the point and
 * raises events for controllers, achievements, the tutorial and analytics. Restore and research
 * progress is stored as start times, which TimeUtils turns into time left. A TIME buff gathered
 * from the selected characters can change the research duration, and PosibleRewardsDescription is
 * rebuilt from the type's drop table for display.
 */
using Assets.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Assets.Arch.Mvc;
using Assets.Arch.Interop;
using Assets.Arch.Interop.Timers;

namespace Assets.Entities
{
    public class LocationPointItem : Item, ICalculate
    {
        public event Action Update;
        public event Action OpenPointDialog;
        public event Action MoveToAndShowRestoreToolbar;
        public event Action PointRestored;
        public static event Action<LocationPointItem> OnPointRestored;
        public event Action<bool> OnLocationBlocked;
        public static event Action<LocationPointItem, List<int>> OnResearchStartConfirmedDetailed;
        public event Action OnResearchStartConfirmed;
        public event Action OnResearchBoosted;
        public event Action OnResearchRewardCollected;
        public static event Action<LocationPointItem, List<Requirement>> OnResearchRewardCollectedDetailed;
        public event Action OnPlayRestoreEffect;
        /// <summary>
        /// Listener registered with TimerDispatcher for the running research.
        /// CalculateResearchTimer replaces it and CompleteResearchTimer removes it.
        /// </summary>
        private TimerListener _locationTimer;
        /// <summary>
        /// Merged buffs of SelectedCharacters, with one entry for each buff that IndexOf finds
        /// equal. UpdateSelectedCharactersInfluence rebuilds it, and collecting rewards clears it.
        /// </summary>
        public List<BuffType> CurrentChances;

        public int Id { get; private set; }
        public StructureState State { get; set; }
        public LocationPointType LocationPointType { get; private set; }
        public List<CharacterItem> SendedCharactersForResearching { get; private set; }
        public List<CharacterItem> SelectedCharacters { get; private set; }
        public List<Requirement> Rewards { get; private set; }
        /// <summary>
        /// A negative start time means no research is running, and the TimeLeft properties then
        /// return -1. CalculateResearchTimer only acts when the value is above 0.
        /// </summary>
        public int StartTimeForResearch {get; set;}
        public int StartTimeForRestore {get; set;}
        public int RealResearchTime { get; set; }
        public bool IsBlocked { get; private set; }
        public RewardPrefabDescription[] PosibleRewardsDescription { get; private set; }

        /// <summary>
        /// Rebuilds a saved point from its proto, resolving the type and each sent character by id
        /// through the Toolbox tables.
        /// </summary>
        public LocationPointItem(LocationPointItem_Proto proto)
        {
            this.Id = proto.Id;
            this.State = proto.State;
            this.StartTimeForResearch = proto.StartTimeForResearch;
            this.StartTimeForRestore = proto.StartTimeForRestore;
            // proto.Type is used as a key into a Dictionary, so an unknown type id throws
            // KeyNotFoundException.
            LocationPointType = Toolbox.Instance.AdminData.LocationPointTypes.Rows[proto.Type];

            SendedCharactersForResearching = new List<CharacterItem>();

            List<int> idsOfCharacters = new List<int>(proto.Characters.Count);
            for (int i = 0; i < proto.Characters.Count; i++)
            {
                CharacterItem item = Toolbox.Instance.DynamicData.CharacterItems.Rows[proto.Characters[i]];
                SendedCharactersForResearching.Add(item);
                idsOfCharacters.Add(item.Id);
            }

            CurrentChances = new List<BuffType>();
            SelectedCharacters = new List<CharacterItem>();

            Rewards = new List<Requirement>();
            for (int i = 0; i < proto.RewardForResearch.Count; i++)
            {
                Rewards.Add(new Requirement(proto.RewardForResearch[i]));
            }

            // CurrentChances is still empty here, so RealResearchTime starts equal to the type's
            // BaseResearchTime.
            RealResearchTimeCalculate();
        }

        public LocationPointController GetController(LocationController parent)
        {
            return new LocationPointController(this, parent);
        }

        /// <summary>
        /// Folds every buff of every selected character into CurrentChances. The first occurrence
        /// of a buff is stored as a new BuffType built from it. A later equal buff replaces that
        /// entry with buff.AffectOn(existing), so two characters with the same buff combine into
        /// one entry. This does not touch RealResearchTime; RealResearchTimeCalculate must run
        /// afterwards for the time to reflect the new buffs.
        /// </summary>
        public void UpdateSelectedCharactersInfluence()
        {
            CurrentChances.Clear();
            for (int i = 0; i < SelectedCharacters.Count; i++)
            {
                CharacterItem item = SelectedCharacters[i];
                List<BuffType> list = item.CharacterInfluence;
                for (int j = 0; j < list.Count; j++)
                {
                    BuffType buff = list[j];
                    int index = CurrentChances.IndexOf(buff);
                    if (index >= 0)
                    {
                        CurrentChances[index] = buff.AffectOn(CurrentChances[index]);
                    }
                    else
                    {
                        CurrentChances.Add(new BuffType(buff));
                    }
                }
            }
        }

        public int RestoreTimeLeft
        {
            get
            {
                // Returns -1 when no restore has started; otherwise it returns the time remaining
                // of TimeForRestore counted from StartTimeForRestore.
                return StartTimeForRestore >= 0 ? TimeUtils.CalculateTimeToFinish(StartTimeForRestore, LocationPointType.TimeForRestore) : -1;
            }
        }

        /// <summary>
        /// Only the first buff with TIME influence is used, applied to the base time and floored.
        /// For example, if AffectOn returns 2700.6 for a base of 3600, RealResearchTime becomes
        /// 2700.
        /// </summary>
        public void RealResearchTimeCalculate()
        {
            BuffType timeBuff = CurrentChances.Find(elem => elem.Influence == BuffInfluence.TIME);
            if (timeBuff != null)
            {
                RealResearchTime = Convert.ToInt32(Math.Floor(timeBuff.AffectOn(LocationPointType.BaseResearchTime)));
            }
            else
            {
                RealResearchTime = LocationPointType.BaseResearchTime;
            }
        }

        public int ResearchTimeLeft
        {
            get
            {
                // Uses RealResearchTime rather than the base time, so it follows the latest
                // RealResearchTimeCalculate.
                return StartTimeForResearch >= 0 ? TimeUtils.CalculateTimeToFinish(StartTimeForResearch, RealResearchTime) : -1;
            }
        }


        /// <summary>
        /// The timer is set up before the description is rebuilt, and both depend on the current
        /// LocationPointType.
        /// </summary>
        public void CalculateData()
        {
            this.CalculateResearchTimer();
            this.CalculateDescription();
        }

        public void CalculateDescription()
        {
            PosibleRewardsDescription = GetPossibleRewardsToFill();
        }

        /// <summary>
        /// Recomputes the research duration and, for a started research, drops any existing
        /// listener so that the old and new timers cannot both fire. If time remains, it registers
        /// CompleteResearchTimer for the remaining seconds. If the research has already elapsed, no
        /// timer is added, but controllers are still told to refresh.
        /// </summary>
        private void CalculateResearchTimer()
        {
            RealResearchTimeCalculate();
            if (StartTimeForResearch > 0)
            {
                if (this._locationTimer != null)
                {
                    TimerDispatcher.Instance.RemoveListener(_locationTimer);
                }
                if (ResearchTimeLeft > 0)
                {
                    _locationTimer = TimerDispatcher.Instance.AddListner(ResearchTimeLeft, CompleteResearchTimer);
                }

                TriggerOnUpdateControllerEvent();
            }
        }

        /// <summary>
        /// Spends the restore toll. On success the point is blocked and the start request is sent.
        /// Passing StartRestore itself as the after-purchase action means that, once missing
        /// resources are bought, the whole spend is retried.
        /// </summary>
        public void StartRestore()
        {
            Toolbox.Instance.RequirementsManager.Spend(LocationPointType.TollForRestore,
                actionIfSuccess: () =>
                {
                    TriggerOnLocationBlockEvent(true);
                    this.StartRestorePointServerQuery();
                },
                actionAfterBuyingMissedResources: StartRestore);
        }

        /// <summary>
        /// The restore clock starts at the local current time when the server confirms; the server
        /// answer carries no time. The point stays DESTROYED until the restore is completed.
        /// </summary>
        public void StartRestorePointServerAnswer()
        {
            this.State = StructureState.DESTROYED;

            StartTimeForRestore = TimeUtils.CalculateNowTime();
            this.TriggerOnUpdateControllerEvent();
            TriggerOnLocationBlockEvent(false);
        }


        /// <summary>
        /// The crystal cost comes from the restore time left. A cost of 0 or less skips spending
        /// and sends the boost request directly.
        /// </summary>
        public void BoostRestore()
        {
            int startRestoreTime = RestoreTimeLeft;
            System.Action onSuccess = () =>
            {
                TriggerOnLocationBlockEvent(true);
                this.BoostRestorePointServerQuery();
            };

            int restoreTimeCost = Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(startRestoreTime);
            if (restoreTimeCost > 0)
            {
                Requirement reqForBoost = new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, restoreTimeCost);
                Toolbox.Instance.RequirementsManager.Spend(reqForBoost, actionIfSuccess: onSuccess);
            }
            else
            {
                onSuccess();
            }
        }

        public void BoostRestorePointServerAnswer(int newStartTime)
        {
            // The time left is read before StartTimeForRestore is overwritten, so analytics
            // receives the time the boost skipped.
            int restoreTimeLeft = RestoreTimeLeft;
            StartTimeForRestore = newStartTime;
            this.TriggerOnUpdateControllerEvent();
            TriggerOnLocationBlockEvent(false);
            AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_LocationRestoring, restoreTimeLeft, AnalyticEventTable.Location.ToString());
        }

        /// <summary>
        /// Only sends the completion request; the base Restore runs later in
        /// CompleteRestorePointServerAnswer.
        /// </summary>
        public override void Restore()
        {
            TriggerOnLocationBlockEvent(true);
            this.CompleteRestorePointServerQuery();
        }

        public void CompleteRestorePointServerAnswer()
        {
            // State is set to COMPLETE before any event fires, so listeners already see the point
            // as restored.
            this.State = StructureState.COMPLETE;
            this.TriggerOnUpdateControllerEvent();
            this.PointRestored.Invoke();
            OnPointRestored?.Invoke(this);

            Toolbox.Instance.AchievementManager.RestoreLocation(Id);

            base.Restore();
            this.OnPlayRestoreEffect?.Invoke();
            TriggerOnLocationBlockEvent(false);

            AnalyticManager.SendRestoreAnalytic(AnalyticEventSubtype.Restore_LocationPoint, LocationPointType.TollForRestore, LocationPointType.RewardForRestore, AnalyticEventTable.Location.ToString());

        }

        /// <summary>
        /// Fires only when something listens and the point is not yet restored.
        /// </summary>
        public void MoveToForRestoring()
        {
            if (MoveToAndShowRestoreToolbar != null && State != StructureState.COMPLETE)
            {
                MoveToAndShowRestoreToolbar.Invoke();
            }
        }


        /// <summary>
        /// After the research cost is spent, each selected character is marked BUSY, its field
        /// controller is removed and it moves into SendedCharactersForResearching. State becomes
        /// PRODUCING locally before the server answers, and the request carries the selected
        /// characters' ids.
        /// </summary>
        public void StartResearch()
        {
            Toolbox.Instance.RequirementsManager.Spend(this.LocationPointType.ResearchRequirements,
                actionIfSuccess: () =>
                {
                    SendedCharactersForResearching.Clear();
                    for (int i = 0; i < this.SelectedCharacters.Count; i++)
                    {
                        CharacterItem charItem = this.SelectedCharacters[i];
                        charItem.Avaliability = CharacterState.BUSY;
                        charItem.RemoveFieldController();
                        SendedCharactersForResearching.Add(charItem);
                    }
                    this.State = StructureState.PRODUCING;

                    TriggerOnLocationBlockEvent(true);
                    this.StartResearchServerQuery(this.SelectedCharacters);
                });
        }

        /// <summary>
        /// Replaces Rewards with the list the server rolled and stores the server's start time.
        /// CalculateData then recomputes the duration and, because the start time is now set,
        /// registers the research timer.
        /// </summary>
        public void StartResearchServerAnswer(List<Requirement_Proto> rewards, List<int> charsItemIdsSentForSearch, int startTime)
        {
            RealResearchTimeCalculate();

            Rewards = new List<Requirement>();
            for (int i = 0; i < rewards.Count; i++)
            {
                Rewards.Add(new Requirement(rewards[i]));
            }
            StartTimeForResearch = startTime;

            this.CalculateData();
            this.TriggerOnUpdateControllerEvent();
            TriggerOnLocationBlockEvent(false);
            this.TriggerOnLocationResearchWasStartedEvent();
            if (OnResearchStartConfirmedDetailed != null)
            {
                OnResearchStartConfirmedDetailed(this, charsItemIdsSentForSearch);
            }

            //Achievement
            Toolbox.Instance.AchievementManager.ChangeAchievementProgress(Toolbox.Instance.AchievementManager.AchievementId_ResearchLocation, 1);

            Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_LocationResearchStart);
        }

        /// <summary>
        /// Boosting is free during a tutorial stage or when the computed crystal cost is not above
        /// zero. Otherwise the crystal cost is spent first.
        /// </summary>
        public void BoostResearch()
        {
            int researchTimeLeft = ResearchTimeLeft;

            System.Action onSuccess = () =>
            {
                TriggerOnLocationBlockEvent(true);
                this.BoostResearchServerQuery();
            };

            if (!Toolbox.Instance.TutorialManager.IsTutorialStageNow && Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(ResearchTimeLeft) > 0)
            {
                Requirement reqForBoost = new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(researchTimeLeft));
                Toolbox.Instance.RequirementsManager.Spend(reqForBoost, actionIfSuccess: onSuccess);
            }
            else
            {
                onSuccess();
            }
        }

        public void BoostResearchServerAnswer(int boostStartTime)
        {
            // The time left is captured before StartTimeForResearch changes so that analytics
            // reports the time skipped. CompleteResearchTimer then removes the pending timer.
            int researchTimeLeft = ResearchTimeLeft;
            StartTimeForResearch = boostStartTime;
            this.CompleteResearchTimer();
            TriggerOnLocationResearchWasBoostedEvent();
            TriggerOnLocationBlockEvent(false);
            AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_LocationResearch, researchTimeLeft, AnalyticEventTable.Location.ToString());
        }

        public void ClaimRewards()
        {
            TriggerOnLocationBlockEvent(true);
            this.CollectRewardsServerQuery();
        }

        /// <summary>
        /// Applies the confirmed collection. It first reports analytics in which research costs
        /// count as negative and rewards as positive. It then resets the point to COMPLETE with no
        /// research running, frees every sent character and rebuilds the reward description.
        /// SendedCharactersForResearching itself is left as is until the next StartResearch clears
        /// it.
        /// </summary>
        public void CollectRewardsServerAnswer()
        {
            int hardCurrencyChange;
            int softCurrencyChange;
            List<KeyValuePair<string, int>> analyticCommonItemList = new List<KeyValuePair<string, int>>();
            for (int i = 0; i < LocationPointType.ResearchRequirements.Count; i++)
            {
                Requirement req = LocationPointType.ResearchRequirements[i];
                analyticCommonItemList.Add(new KeyValuePair<string, int>(req.GetName(), -req.Count));
            }
            for (int i = 0; i < Rewards.Count; i++)
            {
                Requirement req = Rewards[i];
                analyticCommonItemList.Add(new KeyValuePair<string, int>(req.GetName(), req.Count));
            }
            string[] deltaResources = AnalyticManager.GetDeltaResources(analyticCommonItemList, out hardCurrencyChange, out softCurrencyChange);
            AnalyticManager.SendEvent(AnalyticEventTable.task_completes, new KeyValuePair<string, object>(AnalyticEventParamNames.task_type.ToString(), AnalyticEventType.ResearchLocation.ToString()),
                                                                         new KeyValuePair<string, object>(AnalyticEventParamNames.task_description.ToString(), null),
                                                                         new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), deltaResources),
                                                                         new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), hardCurrencyChange),
                                                                         new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), softCurrencyChange));

            this.CurrentChances.Clear();
            StartTimeForResearch = -1;
            this.State = StructureState.COMPLETE;
            this.TriggerOnUpdateControllerEvent();

            for (int i = 0; i < this.SendedCharactersForResearching.Count; i++)
            {
                CharacterItem charItem = this.SendedCharactersForResearching[i];
                charItem.Avaliability = CharacterState.FREE;
                charItem.RemoveCurrentCraft(false);
                CharacterFieldController characterFieldController = charItem.CalculateDynamicData(true, null);
            }

            this.CalculateDescription();
            TriggerOnLocationBlockEvent(false);
            this.TriggerOnLocationResearchRewardWasCollectedEvent();
            if (OnResearchRewardCollectedDetailed != null)
            {
                OnResearchRewardCollectedDetailed(this, Rewards);
            }

            // Loot for the achievement counts every reward except heavy and light genesis
            // resources. For example, rewards of 3 crafts, 10 of another resource and 4 of a light
            // genesis resource add 13.
            int totaLootCount = 0;
            for (int i = 0; i < this.Rewards.Count; i++)
            {
                Requirement req = this.Rewards[i];
                if (req.Type != RequirementType.RESOURCE ||
                    req.Type == RequirementType.RESOURCE && (req.ResourceType.GenesisType != ResourceSubtypes.HEAVY_GENESIS_RESOURCE && req.ResourceType.GenesisType != ResourceSubtypes.LIGHT_GENESIS_RESOURCE))
                {
                    totaLootCount += req.Count;
                }
            }

            Toolbox.Instance.AchievementManager.ChangeAchievementProgress(Toolbox.Instance.AchievementManager.AchievementId_GetLocationLoot, totaLootCount);

            Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_LocationResearchComplete);
        }

        /// <summary>
        /// Runs when the research timer fires or a boost is confirmed. It removes the listener,
        /// keeps State at PRODUCING, refreshes controllers and reports the tutorial boost stage on
        /// both paths.
        /// </summary>
        private void CompleteResearchTimer()
        {
            if (_locationTimer != null)
            {
                TimerDispatcher.Instance.RemoveListener(_locationTimer);
            }
            this.State = StructureState.PRODUCING;
            this.TriggerOnUpdateControllerEvent();
            Toolbox.Instance.TutorialManager.ActionConfirmedByServer(TutorialStageName.Tutorial_LocationResearchBoost);
        }

        /// <summary>
        /// Each query method below sends a LocationMessage_Proto on the LOCATION module with the
        /// action's function and this point's id, and is paired with the ServerAnswer method of the
        /// same action.
        /// </summary>
        private void StartRestorePointServerQuery()
        {
            LocationMessage_Proto proto = new LocationMessage_Proto();
            proto.Function = LocationFunction.LOCATION_START_RESTORE;
            proto.PointId = this.Id;
            Debug.Log("Start send message LOCATION POINT START RESTORE");

            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.LOCATION, proto);
        }

        private void BoostRestorePointServerQuery()
        {
            LocationMessage_Proto proto = new LocationMessage_Proto();
            proto.Function = LocationFunction.LOCATION_BOOST_RESTORE;
            proto.PointId = this.Id;
            Debug.Log("Start send message LOCATION POINT BOOST RESTORE");

            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.LOCATION, proto);
        }

        private void CompleteRestorePointServerQuery()
        {
            LocationMessage_Proto proto = new LocationMessage_Proto();
            proto.Function = LocationFunction.LOCATION_COMPLETE_RESTORE;
            proto.PointId = this.Id;
            Debug.Log("Start send message LOCATION POINT COMPLETE RESTORE");

            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.LOCATION, proto);
        }

        /// <summary>
        /// Sends the ids of the given characters in list order along with the point id.
        /// </summary>
        private void StartResearchServerQuery(List<CharacterItem> charactersForResearching)
        {
            LocationMessage_Proto proto = new LocationMessage_Proto();
            proto.Function = LocationFunction.LOCATION_START_RESEARCH;
            proto.PointId = this.Id;
            List<int> ids = new List<int>();

            for (int i = 0; i < charactersForResearching.Count; i++)
            {
                ids.Add(charactersForResearching[i].Id);
            }
            proto.CharaterIds = ids;
            Debug.Log("Start send message LOCATION POINT STARTED RESEARCH");

            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.LOCATION, proto);
        }

        private void BoostResearchServerQuery()
        {
            LocationMessage_Proto proto = new LocationMessage_Proto();
            proto.Function = LocationFunction.LOCATION_ACCELERATE_RESEARCH;
            proto.PointId = this.Id;
            Debug.Log("Start send message LOCATION POINT BOOSTED RESEARCH");

            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.LOCATION, proto);
        }

        private void CollectRewardsServerQuery()
        {
            LocationMessage_Proto proto = new LocationMessage_Proto();
            proto.Function = LocationFunction.LOCATION_COMPLETE_RESEARCH;
            proto.PointId = this.Id;
            Debug.Log("Start send message LOCATION POINT COMPLETE RESEARCH");

            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.LOCATION, proto);
        }

        public void TriggerOnUpdateControllerEvent()
        {
            if (this.Update != null)
            {
                this.Update();
            }
        }

        public void TriggerOnOpenMainDialogEvent()
        {
            if (OpenPointDialog != null)
            {
                this.OpenPointDialog();
            }
        }

        public void TriggerOnLocationResearchWasStartedEvent()
        {
            if (OnResearchStartConfirmed != null)
            {
                OnResearchStartConfirmed();
            }
        }

        public void TriggerOnLocationResearchWasBoostedEvent()
        {
            if (OnResearchBoosted != null)
            {
                OnResearchBoosted();
            }
        }

        public void TriggerOnLocationResearchRewardWasCollectedEvent()
        {
            if (OnResearchRewardCollected != null)
            {
                OnResearchRewardCollected();
            }
        }

        /// <summary>
        /// IsBlocked is set before the event fires, so handlers that read it see the new value.
        /// </summary>
        public void TriggerOnLocationBlockEvent(bool shouldBeBlocked)
        {
            this.IsBlocked = shouldBeBlocked;
            if (OnLocationBlocked != null)
            {
                OnLocationBlocked(shouldBeBlocked);
            }
        }

        /// <summary>
        /// Builds one display entry for each drop whose first element exists, choosing the icon,
        /// amount text and tooltip by the element's type. The amount is the element's Count, or,
        /// when Count is 0 or less, the Max of its first level range. A drop whose type is not
        /// listed in the switch is still added, with an empty prefab name.
        /// </summary>
        public RewardPrefabDescription[] GetPossibleRewardsToFill()
        {
            List<RewardPrefabDescription> desc = new List<RewardPrefabDescription>();
            for (int i = 0; i < LocationPointType.AwaliableDrop.Count; i++)
            {
                Drop d = LocationPointType.AwaliableDrop[i];

                Requirement r = d.Elements.Count > 0 ? d.Elements.First().Element : null;

                if (r != null)
                {
                    string prefabName = string.Empty;
                    bool amountShouldBeShown = false;
                    string amount = string.Empty;
                    LocationPointType.LocationPointTooltipDescription tooltipDescription = null;
                    int value = r.Count <= 0 ? r.RangeAtLevels.First().Max : r.Count;
                    bool couldBeShown = true;

                    switch (r.Type)
                    {
                        case RequirementType.RESOURCE:
                            prefabName = r.ResourceType.PrefabForUIName;
                            amountShouldBeShown = true;
                            amount = value.ToString();

                            // Genesis and vigour resources get no tooltip.
                            if (r.ResourceType.GenesisType != ResourceSubtypes.HEAVY_GENESIS_RESOURCE && r.ResourceType.GenesisType != ResourceSubtypes.LIGHT_GENESIS_RESOURCE && r.ResourceType.GenesisType != ResourceSubtypes.VIGOUR_RESOURCE)
                            {
                                tooltipDescription = new LocationPointType.LocationPointTooltipDescription(r.ResourceType.Name, r.ResourceType.TooltipDescription);
                            }
                            else
                            {
                                tooltipDescription = null;
                            }
                            break;
                        case RequirementType.TEA_CHIP:
                            
                            // Counts the drop elements whose tea chip type the player already
                            // owns. With 2 of 3 owned the text reads "2/3" and the entry is shown;
                            // with 3 of 3 owned it is hidden.
                            int countOfAllowedTeaChips = d.Elements.Count(element => MonoSingleton<Toolbox>.Instance.PlayerObserverData.TeaChipItems.Rows.Values.ToList().Find(teachip => teachip.TeaChipType.Id == element.Element.TeaChipType.Id) != null);
                            couldBeShown = countOfAllowedTeaChips < d.Elements.Count();

                            prefabName = r.GetPrefabForUIName();

                            amountShouldBeShown = true;
                            amount = countOfAllowedTeaChips + "/" + d.Elements.Count();
                            tooltipDescription = new LocationPointType.LocationPointTooltipDescription("Text_common_tea_chip", "Text_use_lib");
                            break;
                        case RequirementType.DECORATION:
                            // Decoration and craft entries set an amount string but leave
                            // AmountShouldBeShown false.
                            prefabName = DecorationType.HiddenPrefabName;
                            amount = value.ToString();
                            tooltipDescription = new LocationPointType.LocationPointTooltipDescription("Text_bonus", "Text_bonus");
                            break;
                        case RequirementType.CRAFT:
                            prefabName = r.CraftType.PrefabForUIName;
                            amount = value.ToString();
                            tooltipDescription = new LocationPointType.LocationPointTooltipDescription(r.CraftType.Name, "Text_use_lab");
                            break;
                        case RequirementType.LIGHT_TEMPLE_PUZZLE_PIECE:
                            // A puzzle drop is shown only while at least one of its pieces can be
                            // collected now.
                            List<DropElement> allNotCollectedPieceElements = d.Elements.FindAll(drElem => drElem.Element.PuzzlePieceType.CanBeCollectedNow());
                            if (allNotCollectedPieceElements != null && allNotCollectedPieceElements.Count > 0)
                            {
                                prefabName = LightTemplePuzzlePieceType.IconForRewardName;
                                tooltipDescription = new LocationPointType.LocationPointTooltipDescription("LightTemple_PuzzlePiece_TooltipTitle", string.Empty);
                            }
                            else
                            {
                                couldBeShown = false;
                            }
                            break;
                        default:
                            break;
                    }
                    if (couldBeShown)
                    {
                        desc.Add(new RewardPrefabDescription()
                        {
                            Chance = d.Chance,
                            AmountShouldBeShown = amountShouldBeShown,
                            Amount = amount,
                            PrefabContentName = prefabName,
                            InfluenceType = d.InfluenceType,
                            TooltipDescription = tooltipDescription,
                        });
                    }
                }
            }
            return desc.ToArray();
        }
    }
}
