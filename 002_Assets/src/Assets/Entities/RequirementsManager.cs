/*
 * Routes requirements, which are typed rewards and costs, to the per-type collections in
 * PlayerObserverData, and runs the drop-and-collect animation and several shop and storage dialogs
 * around them. Add, Spend and the storage check first group a list by RequirementType, then hand
 * each group to the matching collection; Spend, the storage check and Has act on only some types.
 * DropAndCollect keeps a queued copy of a reward in _dropQueue while its icon flies to a panel,
 * then removes that amount and calls Add. This lets CalculateOwnedCount and GetMissingResources
 * count in-flight amounts as already owned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.Entities
{
    public class RequirementsManager
    {
        /// <summary>
        /// This list need for preventing rewards from collected without dropping animation and for blocking player from buying new requirement
        /// when he has it in queue
        /// </summary>
        private List<Requirement> _dropQueue;
        /// <summary>
        /// Reused grouping buffer: Add and the list form of CheckIsRequirementFitsInStorage both
        /// clear and refill it, so its contents are only meaningful inside one of those calls.
        /// </summary>
        private Dictionary<RequirementType, List<Requirement>> _sortedRequirements = new Dictionary<RequirementType, List<Requirement>>();
        /// <summary>
        /// Reused one-slot list so that Add(Requirement) can call the list overload without
        /// allocating a new list each time.
        /// </summary>
        private List<Requirement> _singleElementList = new List<Requirement>(1);

        /// <summary>
        /// Grants requirements by grouping them by type, passing each group to the matching
        /// PlayerObserverData collection and then registering every requirement with the
        /// AchievementManager, including CROPS ones, which no collection receives.
        /// </summary>
        public void Add(List<Requirement> requirements)
        {
            // Clearing first matters because the dictionary is a field: groups left over from an
            // earlier call would otherwise be granted again.
            _sortedRequirements.Clear();
            for (int index = 0; index < requirements.Count; index++)
            {
                Requirement requirement = requirements[index];

                // Groups keep input order, so [wood, coins-craft, stone] with wood and stone both
                // RESOURCE yields one RESOURCE group [wood, stone] and one CRAFT group.
                if (_sortedRequirements.ContainsKey(requirement.Type) == false)
                {
                    _sortedRequirements.Add(requirement.Type, new List<Requirement>());
                }

                _sortedRequirements[requirement.Type].Add(requirement);
            }

            // ElementAt walks the dictionary by position; the loop reads the dictionary but does
            // not change it, so positions stay stable.
            for (int index = 0; index < _sortedRequirements.Count; index++)
            {
                KeyValuePair<RequirementType, List<Requirement>> pair = _sortedRequirements.ElementAt(index);

                switch (pair.Key)
                {
                    case RequirementType.RESOURCE:
                        MonoSingleton<Toolbox>.Instance.PlayerObserverData.ResourceItems.Add(pair.Value);
                        break;
                    case RequirementType.CRAFT:
                        MonoSingleton<Toolbox>.Instance.PlayerObserverData.CraftItems.Add(pair.Value);
                        break;
                    case RequirementType.TEA_CHIP:
                        MonoSingleton<Toolbox>.Instance.PlayerObserverData.TeaChipItems.Add(pair.Value);
                        break;
                    case RequirementType.DECORATION:
                        MonoSingleton<Toolbox>.Instance.PlayerObserverData.DecorationItems.Add(pair.Value);
                        break;
                    case RequirementType.LIGHT_TEMPLE_PUZZLE_PIECE:
                        MonoSingleton<Toolbox>.Instance.PlayerObserverData.LightTemplePuzzlePieceItems.Add(pair.Value);
                        break;
                    // CROPS requirements are never handed to a player collection here; they only
                    // reach the achievement loop below.
                    case RequirementType.CROPS:
                        break;
                    case RequirementType.TARSI_CHEST:
                        MonoSingleton<Toolbox>.Instance.PlayerObserverData.TarsiChestItems.Add(pair.Value);
                        break;
                    case RequirementType.CUSTOMIZE_SET_ELEMENT:
                        MonoSingleton<Toolbox>.Instance.PlayerObserverData.CustomizeManagerItem.Add(pair.Value);
                        break;
                }

                // Achievements receive each requirement separately, after the type's collection
                // has received the whole group.
                for (int j = 0; j < pair.Value.Count; j++)
                {
                    MonoSingleton<Toolbox>.Instance.AchievementManager.AddRequirement(pair.Value[j]);
                }
            }
        }

        /// <summary>
        /// Takes the shared one-slot buffer, so the requirement is routed exactly as a one-element
        /// list would be.
        /// </summary>
        public void Add(Requirement requirement)
        {
            _singleElementList.Clear();
            _singleElementList.Add(requirement);
            Add(_singleElementList);
        }

        /// <summary>
        /// Merges req into list in place: if an entry with equal type and element exists, its Count
        /// grows by req.Count, otherwise req itself is appended. For example, adding 3 wood to a
        /// list holding 5 wood leaves one entry of 8. The same list is returned for chaining.
        /// </summary>
        public List<Requirement> AddToSameInList(Requirement req, List<Requirement> list)
        {
            int index = list.FindIndex(x => x.IsTypeAndElementEqual(req));
            
            // This changes the existing Requirement object, so every other holder of that object
            // sees the new count.
            if (index >= 0)
                list[index].Count += req.Count;
            else
                list.Add(req);
            
            return list;
        }
        
        /// <summary>
        /// Spends requirements grouped by type, but only the RESOURCE group does anything: it goes
        /// to ResourceItems.Spend with both callbacks and the dialog mode from the flags. Groups of
        /// every other type are dropped, and their callbacks never run from here.
        /// </summary>
        public void Spend(List<Requirement> requirements, SpendFlag flags = null, Action actionIfSuccess = null, Action actionAfterBuyingMissedResources = null)
        {
            // Unlike Add, this uses a local dictionary, so it leaves _sortedRequirements
            // untouched.
            Dictionary<RequirementType, List<Requirement>> sortedRequirements = new Dictionary<RequirementType, List<Requirement>>();
            // With no flags, the default SpendFlag selects the Classic not-enough-resources
            // dialog.
            var spendFlags = flags ?? new SpendFlag();
            
            
            for (int index = 0; index < requirements.Count; index++)
            {
                Requirement requirement = requirements[index];

                if (sortedRequirements.ContainsKey(requirement.Type) == false)
                {
                    sortedRequirements.Add(requirement.Type, new List<Requirement>());
                }

                sortedRequirements[requirement.Type].Add(requirement);
            }

            for (int index = 0; index < sortedRequirements.Count; index++)
            {
                KeyValuePair<RequirementType, List<Requirement>> pair = sortedRequirements.ElementAt(index);

                switch (pair.Key)
                {
                    case RequirementType.RESOURCE:
                        MonoSingleton<Toolbox>.Instance.PlayerObserverData.ResourceItems.Spend(pair.Value,actionIfSuccess, actionAfterBuyingMissedResources, spendFlags.NotEnoughResourcesDialogType);
                        break;
                    case RequirementType.CRAFT:
                        break;
                    case RequirementType.TEA_CHIP:
                        break;
                    case RequirementType.DECORATION:
                        break;
                    case RequirementType.LIGHT_TEMPLE_PUZZLE_PIECE:
                        break;
                    case RequirementType.CROPS:
                        break;
                    case RequirementType.TARSI_CHEST:
                        break;
                    case RequirementType.CUSTOMIZE_SET_ELEMENT:
                        break;
                    default:
                        break;
                }
            }
        }
        
        /// <summary>
        /// Wraps the single requirement in a new list and defers entirely to the list overload.
        /// </summary>
        public void Spend(Requirement requirement, SpendFlag flags = null, Action actionIfSuccess = null, Action actionAfterBuyingMissedResources = null)
        {
            Spend(new List<Requirement>(){requirement}, flags, actionIfSuccess, actionAfterBuyingMissedResources);
        }

        /// <summary>
        /// Wraps the requirement in a one-element list; the shared grouping buffer is refilled by
        /// the list overload.
        /// </summary>
        public bool CheckIsRequirementFitsInStorage(Requirement requirement, bool allowOverflow = false)
        {
            return CheckIsRequirementFitsInStorage(new List<Requirement>(){requirement},allowOverflow);
        }

        /// <summary>
        /// allowOverflow allow to fills resources exceessively and then dialog about limit exceeded will be shown (maximum storage will expand)
        /// if we don't allow overflow dialog about resource that can`t be fully fit will shown, and player will be able to add as many resources as he can
        /// </summary>
        public bool CheckIsRequirementFitsInStorage(List<Requirement> requirements, bool allowOverflow = false)
        {
            // Starts as true, so an empty list, or one with no RESOURCE entries, counts as
            // fitting.
            bool result = true;
            _sortedRequirements.Clear();
            for (int index = 0; index < requirements.Count; index++)
            {
                Requirement requirement = requirements[index];

                if (_sortedRequirements.ContainsKey(requirement.Type) == false)
                {
                    _sortedRequirements.Add(requirement.Type, new List<Requirement>());
                }

                _sortedRequirements[requirement.Type].Add(requirement);
            }
            
            for (int index = 0; index < _sortedRequirements.Count; index++)
            {
                KeyValuePair<RequirementType, List<Requirement>> pair = _sortedRequirements.ElementAt(index);
                
                switch (pair.Key)
                {
                    case RequirementType.RESOURCE:
                        // Only RESOURCE groups are checked; &= keeps the result false once any
                        // resource group does not fit.
                        result &= MonoSingleton<Toolbox>.Instance.PlayerObserverData.ResourceItems.CheckIsRequirementFitsInStorage(pair.Value, allowOverflow);
                        break;
                    case RequirementType.CRAFT:
                        break;
                    case RequirementType.TEA_CHIP:
                        break;
                    case RequirementType.DECORATION:
                        break;
                    case RequirementType.LIGHT_TEMPLE_PUZZLE_PIECE:
                        break;
                    case RequirementType.CROPS:
                        break;
                    case RequirementType.TARSI_CHEST:
                        break;
                    case RequirementType.CUSTOMIZE_SET_ELEMENT:
                        break;
                    default:
                        break;
                }
            }

            // During a tutorial stage the answer is always true, whatever the storage check
            // returned.
            return result || MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow;
        }

        /// <summary>
        /// Returns true only if every RESOURCE and CUSTOMIZE_SET_ELEMENT requirement is held; other
        /// types are not checked and count as held, and an empty list returns true.
        /// </summary>
        public bool Has(List<Requirement> requirements)
        {
            bool result = true;
            for (int index = 0; index < requirements.Count; index++)
            {
                Requirement requirement = requirements[index];
                
                switch (requirement.Type)
                {
                    case RequirementType.RESOURCE:
                        result &= MonoSingleton<Toolbox>.Instance.PlayerObserverData.ResourceItems.Has(requirement);
                        break;
                    case RequirementType.CRAFT:
                        break;
                    case RequirementType.TEA_CHIP:
                        break;
                    case RequirementType.DECORATION:
                        break;
                    case RequirementType.LIGHT_TEMPLE_PUZZLE_PIECE:
                        break;
                    case RequirementType.CROPS:
                        break;
                    case RequirementType.TARSI_CHEST:
                        break;
                    case RequirementType.CUSTOMIZE_SET_ELEMENT:
                        result &= MonoSingleton<Toolbox>.Instance.PlayerObserverData.CustomizeManagerItem.Has(requirement);
                        break;
                }
            }

            return result;
        }

        public bool Has(Requirement requirement)
        {
            return Has(new List<Requirement>(){requirement});
        }

        /// <summary>
        /// Returns how much of the requirement's element the player holds, counted per type; if
        /// asked, it then adds the amount still waiting in the drop queue. For example, owning 30
        /// coins with 20 more in flight gives 50 when usingAdditionalQueue is true and 30 when it
        /// is false.
        /// </summary>
        public int CalculateOwnedCount(Requirement requirement, bool usingAdditionalQueue)
        {
            int ownedCount = 0;
            
            switch (requirement.Type)
            {
                case RequirementType.RESOURCE:
                    ResourceItem resourceItem = MonoSingleton<Toolbox>.Instance.PlayerObserverData.ResourceItems.Find(requirement.ResourceType);
                    if (resourceItem != null)
                    {
                        ownedCount += resourceItem.Count;
                    }
                    break;
                case RequirementType.CRAFT:
                    CraftItem craftItem = MonoSingleton<Toolbox>.Instance.PlayerObserverData.CraftItems.Find(requirement.CraftType);
                    if (craftItem != null)
                    {
                        ownedCount += craftItem.Count;
                    }
                    break;
                // Tea chips and puzzle pieces count as presence only: a found item adds 1,
                // whatever its own count.
                case RequirementType.TEA_CHIP:
                    TeaChipItem teaChipItem = MonoSingleton<Toolbox>.Instance.PlayerObserverData.TeaChipItems.Find(requirement.TeaChipType);
                    if (teaChipItem != null)
                    {
                        ownedCount++;
                    }
                    break;
                case RequirementType.DECORATION:
                    // Decorations and tarsi chests add the number of matching items found, not a
                    // Count field.
                    var decorationItems = MonoSingleton<Toolbox>.Instance.PlayerObserverData.DecorationItems.FindAll(requirement.DecorationType);
                    if (decorationItems != null)
                    {
                        ownedCount += decorationItems.Count;
                    }
                    break;
                case RequirementType.LIGHT_TEMPLE_PUZZLE_PIECE:
                    LightTemplePuzzlePieceItem puzzlePieceItem = MonoSingleton<Toolbox>.Instance.PlayerObserverData.LightTemplePuzzlePieceItems.Find(requirement.PuzzlePieceType);
                    if (puzzlePieceItem != null)
                    {
                        ownedCount++;
                    }
                    break;
                // CROPS always reports 0 owned, apart from any queued amount added below.
                case RequirementType.CROPS:
                    break;
                case RequirementType.TARSI_CHEST:
                    var tarsiChestItems = MonoSingleton<Toolbox>.Instance.PlayerObserverData.TarsiChestItems.FindAll(requirement.TarsiChestType);
                    if (tarsiChestItems != null)
                    {
                        ownedCount += tarsiChestItems.Count;
                    }
                    break;
                case RequirementType.CUSTOMIZE_SET_ELEMENT:
                    // A customize-set element is either owned (1) or not (0).
                    bool has = MonoSingleton<Toolbox>.Instance.PlayerObserverData.CustomizeManagerItem.Has(requirement);
                    ownedCount += has ? 1 : 0;
                    break;
            }

            // A queue entry whose count has dropped to zero after collection adds nothing here.
            if (usingAdditionalQueue && _dropQueue != null)
            {
                Requirement requirementFromAddQueue = _dropQueue.Find(x => x.IsTypeAndElementEqual(requirement));
                if (requirementFromAddQueue != null)
                {
                    ownedCount += requirementFromAddQueue.Count;
                }
            }
            
            return ownedCount;
        }

        /// <summary>
        /// Drop and collect prefab with sprite and count it will move and collect to player
        /// and will call callback when collection is end
        /// </summary>
        public void DropAndCollect(Requirement requirement, Vector3 position, bool isPositionRelativeToMainCamera = false, Action callback = null)
        {
            // The check allows overflow, so only the tutorial bypass or a true result from
            // ResourceItems proceeds; otherwise nothing is shown, nothing is added and the
            // callback never runs.
            if (CheckIsRequirementFitsInStorage(requirement, true))
            {
                // Runs once the animation ends, or at once if there is no target: it takes the
                // amount back out of the drop queue before Add grants it, so it is not counted
                // twice, then calls the caller's callback.
                Action onCompleteCallback = () =>
                {
                    RemoveFromDroppingQueue(requirement);
                    Add(requirement);

                    if (callback != null)
                    {
                        callback();
                    }
                };

                // The amount enters the drop queue before the animation starts, so owned-count
                // checks made while the icon is still flying already include it.
                OpenSpecialMainPanelMenu(requirement);
                AddToDroppingQueue(requirement);

                RequirementDropController dropController = CreateDroppingController(position, isPositionRelativeToMainCamera);
                // The label shows a sign and the absolute value: a Count of 5 reads "+5" and a
                // Count of -3 reads "-3".
                dropController.Fill(requirement.GetPrefabForUIName(), (requirement.Count < 0 ? "-" : "+") + Math.Abs(requirement.Count));

                // Resources fly to the collecting panel keyed by their GenesisType; every other
                // type flies to the experience panel.
                GameObject target = null;
                if (requirement.Type == RequirementType.RESOURCE)
                {
                    MonoSingleton<Toolbox>.Instance.OverlayMainPanel.CollectingResourcesPanels.TryGetValue(requirement.ResourceType.GenesisType, out target);
                }
                else
                {
                    target = MonoSingleton<Toolbox>.Instance.OverlayMainPanel.ExpiriencePanel.GameObject;
                }
                // TryGetValue leaves target null when no panel exists for the resource, and that
                // case falls through to the immediate completion below.
                if (target != null)
                {
                    // The delay depends on the resource, see GetDroppingDelay; sound and the
                    // panel's add animation only play for RESOURCE before completion.
                    dropController.DropComponent.BeginDropping(target.transform, GetDroppingDelay(requirement), () =>
                    {
                        switch (requirement.Type)
                        {
                            case RequirementType.RESOURCE:
                                requirement.ResourceType.PlayGetResource();
                                MonoSingleton<Toolbox>.Instance.OverlayMainPanel.AnimateAddResource(requirement.ResourceType);
                                break;
                            case RequirementType.CRAFT:
                                break;
                            case RequirementType.TEA_CHIP:
                                break;
                            case RequirementType.DECORATION:
                                break;
                            case RequirementType.LIGHT_TEMPLE_PUZZLE_PIECE:
                                break;
                            case RequirementType.CROPS:
                                break;
                            case RequirementType.TARSI_CHEST:
                                break;
                            case RequirementType.CUSTOMIZE_SET_ELEMENT:
                                break;
                        }

                        onCompleteCallback();
                    });
                }
                else
                {
                    // Without a target there is no flight: the reward is granted and the callback
                    // runs at once, though the drop controller has already been created and
                    // filled.
                    onCompleteCallback();
                }
            }
        }
        

        /// <summary>
        /// Builds the drop controller at the given position and instantiates it before returning,
        /// so the caller can call Fill on it straight away.
        /// </summary>
        public RequirementDropController CreateDroppingController(Vector3 position, bool isPositionRelativeToMainCamera)
        {
            RequirementDropController result = new RequirementDropController(position, isPositionRelativeToMainCamera);
            result.Instantiate();

            return result;
        }

        /// <summary>
        /// Returns the flight start delay in seconds: 0.2 for coins, 0.5 for experience, and 0 for
        /// other resources and every other type.
        /// </summary>
        private float GetDroppingDelay(Requirement requirement)
        {
            float delay = 0f;
            switch (requirement.Type)
            {
                case RequirementType.RESOURCE:
                    // The casts to object make this a reference comparison with the configured
                    // coin type instead of any overloaded equality.
                    if ((object)requirement.ResourceType == (object)MonoSingleton<Toolbox>.Instance.AdminData.ResourceTypes.CoinsType)
                    {
                        delay = 0.2f;
                    }
                    else if ((object)requirement.ResourceType == (object)MonoSingleton<Toolbox>.Instance.AdminData.ResourceTypes.ExpirienceType)
                    {
                        delay = 0.5f;
                    }
                    break;
                case RequirementType.CRAFT:
                    break;
                case RequirementType.TEA_CHIP:
                    break;
                case RequirementType.DECORATION:
                    break;
                case RequirementType.LIGHT_TEMPLE_PUZZLE_PIECE:
                    break;
                case RequirementType.CROPS:
                    break;
                case RequirementType.TARSI_CHEST:
                    break;
                case RequirementType.CUSTOMIZE_SET_ELEMENT:
                    break;
            }

            return delay;
        }

        /// <summary>
        /// For a resource stored in a silo or barn, shows that panel above the main panel so the
        /// player sees where it lands; nothing happens for other resources or other types.
        /// </summary>
        private void OpenSpecialMainPanelMenu(Requirement linkedRequirement)
        {
            switch (linkedRequirement.Type)
            {
                case RequirementType.RESOURCE:
                    ResourceStorageType resourceStorage = linkedRequirement.ResourceType.FindStorageType();
                    // FindStorageType may return null, and then no panel is shown.
                    if (resourceStorage != null)
                    {
                        if (resourceStorage.StorageType == ResourceStorageSubtype.Silo)
                        {
                            MonoSingleton<Toolbox>.Instance.OverlayMainPanel.ShowAbovePanel(MonoSingleton<Toolbox>.Instance.OverlayMainPanel.SiloPanel);
                        }
                        else if (resourceStorage.StorageType == ResourceStorageSubtype.Barn)
                        {
                            MonoSingleton<Toolbox>.Instance.OverlayMainPanel.ShowAbovePanel(MonoSingleton<Toolbox>.Instance.OverlayMainPanel.BarnPanel);
                        }
                    }
                    break;
                case RequirementType.CRAFT:
                    break;
                case RequirementType.TEA_CHIP:
                    break;
                case RequirementType.DECORATION:
                    break;
                case RequirementType.LIGHT_TEMPLE_PUZZLE_PIECE:
                    break;
                case RequirementType.CROPS:
                    break;
                case RequirementType.TARSI_CHEST:
                    break;
                case RequirementType.CUSTOMIZE_SET_ELEMENT:
                    break;
            }
        }

        /// <summary>
        /// Creates the queue on first use and merges the requirement into any entry with equal type
        /// and element, so several drops of the same resource share one running total.
        /// </summary>
        private void AddToDroppingQueue(Requirement requirement)
        {
            if (_dropQueue == null)
            {
                _dropQueue = new List<Requirement>();
            }

            Requirement requirementFromAddQueue = _dropQueue.Find(x => x.IsTypeAndElementEqual(requirement));
            if (requirementFromAddQueue != null)
            {
                requirementFromAddQueue.Count += requirement.Count;
            }
            else
            {
                // A clone is stored because the entry's count is changed later, and changing the
                // caller's requirement would corrupt its label and the amount Add grants.
                _dropQueue.Add(requirement.Clone());
            }

            // For experience, if owned plus queued experience reaches the value returned by
            // GetExpirienceForLevel(0), the interface is hard-blocked through
            // UserInterfacesManagerController.
            if ((object)requirement.ResourceType == (object)MonoSingleton<Toolbox>.Instance.AdminData.ResourceTypes.ExpirienceType && CalculateOwnedCount(requirement, true) >= MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData.GetExpirienceForLevel(0))
            {
                MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController.BlockHard(true);
            }
        }

        /// <summary>
        /// Subtracts the collected amount from the matching entry. It relies on AddToDroppingQueue
        /// having already created the queue, which DropAndCollect guarantees by calling it first.
        /// </summary>
        private void RemoveFromDroppingQueue(Requirement requirement)
        {
            Requirement requirementFromAddQueue = _dropQueue.Find(x => x.IsTypeAndElementEqual(requirement));
            if (requirementFromAddQueue != null)
            {
                // The entry stays in the list with its count reduced, often to zero, rather than
                // being removed.
                requirementFromAddQueue.Count -= requirement.Count;
            }
        }

        /// <summary>
        /// Returns true if any RESOURCE entry still in flight has one of the given GenesisTypes and
        /// a positive count; entries reduced to zero are ignored, and a missing queue or empty type
        /// list gives false.
        /// </summary>
        public bool IsAdditionalQueueContainsResourceOfType(List<ResourceSubtypes> resourceTypes)
        {
            bool result = false;

            if (_dropQueue != null)
            {
                // Every type is paired with every queue entry and the matches are ORed, so there
                // is no early exit once a match is found.
                resourceTypes.ForEach(itemResourceType =>
                    _dropQueue.ForEach(itemAdditionalQueue =>
                        result |= itemAdditionalQueue.Type == RequirementType.RESOURCE && itemAdditionalQueue.ResourceType.GenesisType == itemResourceType && itemAdditionalQueue.Count > 0));
            }
            return result;
        }

        /// <summary>
        /// Creates the reward dialog from the rewards, optional special data and callback,
        /// instantiates it and then lifts the interface above dialogs so it sits on top.
        /// </summary>
        public void ShowDialogRewardWindow(List<Requirement> rewards, RequirementRewardWindowDialogItem.RewardsData rewardsSpecialData = null, Action callback = null)
        {
            RequirementRewardWindowDialogController dialogController = RequirementRewardWindowDialogController.CreateDialog(new RequirementRewardWindowDialogItem(rewards, rewardsSpecialData, callback), MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController);
            dialogController.Instantiate();

            MonoSingleton<Toolbox>.Instance.UserInterfacesManager.PlaceUIAboveDialogs(dialogController);
        }

        /// <summary>
        /// Non-coin modes always open the buy-currency dialog. Coin mode opens it only once the
        /// first-visit flag is set; on the first visit the flag is set, a talk dialog is shown
        /// instead, and closing that dialog calls this method again, which then opens the shop.
        /// </summary>
        public void ShowDialogBuyCurrency(BuyCurrencyDialogItem.Mode mode, Action callback = null)
        {
            bool isCoins = mode == BuyCurrencyDialogItem.Mode.Coins;

            // With isCoins true the right side reduces to the flag, so this reads as: not coins,
            // or coins already visited.
            if (isCoins == false || isCoins && MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData.Flags.FirstTimeVisitedBuyCurrencyDialog)
            {
                BuyCurrencyDialogItem dialogItem = new BuyCurrencyDialogItem(mode);
                BuyCurrencyDialogController dialogController = BuyCurrencyDialogController.CreateDialog(dialogItem, MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController);
                dialogController.SetSuccessBuyingCallback(callback);
                dialogController.Instantiate();
            }
            else
            {
                // The flag is set before the talk dialog appears, so the recursive call from its
                // close callback takes the first branch and cannot loop.
                MonoSingleton<Toolbox>.Instance.PlayerObserverData.PlayerData.SetFirstTimeBuyCurrencyVisited();
                TalkItem talkItem = new TalkItem(new TalkItem_Proto()
                {
                    IdCharacters = new List<int>() {1},
                    Phrase = "Text_no_money_first_time",
                    Emotion = Common.CharacterEmotion.Sad,
                    IndexActiveCharacter = 0,
                });

                TalkController talkController = TalkController.CreateDialog(new TalkDialogItem(new []{talkItem}));
                // mode and callback are captured, so the shop opened after the talk keeps the
                // original success callback.
                talkController.AddCloseCallback(() =>
                {
                    ShowDialogBuyCurrency(mode, callback);
                });
                talkController.Instantiate();
            
                MonoSingleton<Toolbox>.Instance.UserInterfacesManager.PlaceUIAboveDialogs(talkController);
            }
        }

        /// <summary>
        /// Opens the not-enough-resources dialog, switching to Totem mode if any missing resource
        /// has one of six listed GenesisTypes, then instantiates it with onSuccess and lifts it
        /// above other dialogs.
        /// </summary>
        public void ShowDialogNotEnoughResources(List<Requirement> resourcesThatNotEnough, Action onSuccess = null, NotEnoughResourcesDialogItem.NERDialogMode dialogMode = NotEnoughResourcesDialogItem.NERDialogMode.Classic)
        {
            // The loop stops as soon as the mode becomes Totem and is skipped entirely when Totem
            // is passed in.
            for (int i = 0; i < resourcesThatNotEnough.Count && dialogMode!=NotEnoughResourcesDialogItem.NERDialogMode.Totem; i++)
            {
                var res = resourcesThatNotEnough[i];
                 
                if (res.ResourceType.GenesisType == ResourceSubtypes.PETSTEPS_RESOURCE ||
                    res.ResourceType.GenesisType == ResourceSubtypes.SAND_RESOURCE ||
                    res.ResourceType.GenesisType == ResourceSubtypes.CRYSTAL_RESOURCE ||
                    res.ResourceType.GenesisType == ResourceSubtypes.CHIPS_RESOURCE ||
                    res.ResourceType.GenesisType == ResourceSubtypes.GOLEM_RESOURCE ||
                    res.ResourceType.GenesisType == ResourceSubtypes.DUST_RESOURCE)
                {
                    dialogMode = NotEnoughResourcesDialogItem.NERDialogMode.Totem;
                }
            }
            // The dialog always receives the full list, whichever mode was chosen.
            var dialogController = NotEnoughResourcesDialogController.CreateDialog(new NotEnoughResourcesDialogItem(resourcesThatNotEnough,dialogMode));
            dialogController.InstantiateWithCallback(onSuccess);

            MonoSingleton<Toolbox>.Instance.UserInterfacesManager.PlaceUIAboveDialogs(dialogController);
        }

        /// <summary>
        /// Looks up the storage item that holds the given resource, then defers to the overload
        /// that takes a storage item.
        /// </summary>
        public void ShowDialogResourceStorageIsFull(ResourceType resourceThatCantBeAdded)
        {
            // Closes every open interface first; the overload it calls closes them again before
            // creating the dialog.
            MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseAll();
            
            ResourceStorageItem storageItem = MonoSingleton<Toolbox>.Instance.PlayerObserverData.ResourceItems.GetResourceHoldingStorageItem(resourceThatCantBeAdded);
            ShowDialogResourceStorageIsFull(storageItem);
        }

        /// <summary>
        /// Closes all open interfaces and then shows the full-storage dialog for that storage item.
        /// </summary>
        public void ShowDialogResourceStorageIsFull(ResourceStorageItem resourceStorageItem)
        {
            MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseAll();
            
            BarnStockNotEnoughResources dialog = new BarnStockNotEnoughResources(resourceStorageItem, MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController);
            dialog.Instantiate();
        }

        /// <summary>
        /// Closes all open interfaces, then shows the dialog that says the storage must be
        /// restored.
        /// </summary>
        public void ShowDialogResourceStorageNotRestored(ResourceStorageItem barnStockItem)
        {
            MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseAll();
            
            UserInterfacesManagerController uiController = MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController;
            BarnStockNeedToBeRestored dialog = new BarnStockNeedToBeRestored(barnStockItem, uiController);
            dialog.Instantiate();
        }

        /// <summary>
        /// Closes all open interfaces, then shows the storage-upgraded dialog.
        /// </summary>
        public void ShowDialogResourceStorageUpgraded(ResourceStorageItem barnStockItem)
        {
            MonoSingleton<Toolbox>.Instance.UserInterfacesManager.CloseAll();
            
            UserInterfacesManagerController uiController = MonoSingleton<Toolbox>.Instance.UserInterfacesManagerController;
            BarnStockUpgraded dialog = new BarnStockUpgraded(barnStockItem, uiController);
            dialog.Instantiate();
        }

        /// <summary>
        /// Returns one clone per requirement that is short, with Count set to the shortfall. Owned
        /// amounts come from CalculateOwnedCount, so queued drops count by default.
        /// </summary>
        public List<Requirement> GetMissingResources(List<Requirement> neededResources, bool usingAdditionalQueue = true)
        {
            // Stays null when the input is null or nothing is short, so callers get null and never
            // an empty list.
            List<Requirement> result = null;

            if (neededResources != null)
            {
                foreach (Requirement neededResource in neededResources)
                {
                    int ownedResourceCount = CalculateOwnedCount(neededResource, usingAdditionalQueue);

                    if (ownedResourceCount < neededResource.Count)
                    {
                        if (result == null)
                        {
                            result = new List<Requirement>();
                        }

                        Requirement cloned = neededResource.Clone();
                        // For example, needing 10 stone while owning 4 gives a clone with Count 6;
                        // owning 10 or more adds nothing.
                        cloned.Count = neededResource.Count - ownedResourceCount;
                        result.Add(cloned);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null for a null requirement; otherwise it behaves like the list overload on a
        /// one-element list.
        /// </summary>
        public List<Requirement> GetMissingResources(Requirement neededResource, bool usingAdditionalQueue = true)
        {
            List<Requirement> result = null;

            if (neededResource != null)
            {
                result = GetMissingResources(new List<Requirement>(){neededResource}, usingAdditionalQueue);
            }

            return result;
        }
        
        /// <summary>
        /// Options for Spend; today it carries only which not-enough-resources dialog mode to use.
        /// </summary>
        public class SpendFlag
        {
            public NotEnoughResourcesDialogItem.NERDialogMode NotEnoughResourcesDialogType;

            public SpendFlag()
            {
                // Classic is the default, matching what Spend uses when no flags are passed.
                NotEnoughResourcesDialogType = NotEnoughResourcesDialogItem.NERDialogMode.Classic;
            }
        }
    }
}
