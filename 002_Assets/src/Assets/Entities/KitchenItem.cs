/*
 * Models a player's kitchen on the client: the experimental desk where pasted resources cook into
 * a dish, the recipe-of-the-day cards that friends can help fill, a bonus quest and the current
 * season stage. User actions follow one round trip: a public method may first pay a cost through
 * RequirementsManager.Spend, then calls MakeBlock(true) and sends a KitchenMessage_Proto through
 * SendKitchenMessage. The matching ...ServerAnswer method writes the server's data into the
 * properties, calls MakeBlock(false) and raises Update through MakeUpdate. Three TimerDispatcher
 * listeners track the desk, the daily refresh and the stage, and each is rebuilt by its Calculate
 * method when its start time or stage changes. Timer callbacks and the rewarded-ad handler act
 * only for the player's own loaded kitchen, so a friend's kitchen opened in friend mode sends none
 * of these queries.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Interop.Timers;
using Assets.Arch.Mvc;
using Assets.Common;

namespace Assets.Entities
{
    /// <summary>
    /// Кухня: экспериментальный стол, рецепты дня, бонусный квест.
    /// </summary>
    public class KitchenItem : Item
    {
        /// <summary>
        /// Listener handles for the desk, refresh and stage timers; null means no timer is pending.
        /// They are replaced only through RemoveTimer and the Calculate methods, so at most one
        /// listener of each kind is registered at a time.
        /// </summary>
        private TimerListener _experimentTimer;
        private TimerListener _refreshTimer;
        private TimerListener _stageTimer;

        /// <summary>
        /// Raised by MakeUpdate after every server answer has been applied, so views can redraw
        /// from the properties.
        /// </summary>
        public event Action Update;
        /// <summary>
        /// Both block events are raised together by MakeBlock, true while a query is in flight and
        /// false once its answer arrives.
        /// </summary>
        public event Action<bool> BlockPlaceableController;
        public event Action<bool> BlockDialogController;
        public event Action OnExperimentDeskBoosted;
        public event Action<Requirement> OnRecipeOfTheDayCollected;
        public event Action<Requirement> OnBonusQuestCollected;
        public event Action<Requirement, int> OnFriendRewardCollected;
        public event Action OnDailyTimerFinishedRefreshing;

        /// <summary>
        /// Builds the kitchen from its saved proto. RecipeOfTheDayItems is still null here, so
        /// SetRecipes creates a list even when the proto holds no recipes, and later Find calls
        /// never meet a null list.
        /// </summary>
        public KitchenItem(KitchenItem_Proto proto)
        {
            Id = proto.Id;
            Position = new Vector3(proto.Position);
            State = proto.State;
            StartTimeForRefresh = proto.StartTimeForRefresh;

            SetRecipes(proto.RecipesOfDay);
            BonusQuest = proto.Quest == null ? null : new KitchenBonusQuestItem(proto.Quest);
            OpenedRecipeTypeIds = proto.OpenRecipeTypes == null ? new List<int>() : new List<int>(proto.OpenRecipeTypes);
            CurrentStageItem = new KitchenStageItem(proto.CurrentStageItem);

            // The pending cells stay null unless the proto has at least one;
            // CalculateExperimentTimer and the boost answer treat null as "nothing cooking".
            if (proto.PastedExperimentalCellsToBeCooked != null && proto.PastedExperimentalCellsToBeCooked.Count > 0)
            {
                PastedExperimentalCellsToBeCooked = new List<KitchenRecipeCellType>();
                for (int i = 0; i < proto.PastedExperimentalCellsToBeCooked.Count; i++)
                {
                    PastedExperimentalCellsToBeCooked.Add(new KitchenRecipeCellType(proto.PastedExperimentalCellsToBeCooked[i]));
                }
            }

            // The start time of the experimental cook is stored in the same proto as the dish to
            // claim, so with no such proto StartTimeForCookExperiment keeps its default of 0.
            if (proto.ExperimentalDishToClaim != null)
            {
                StartTimeForCookExperiment = proto.ExperimentalDishToClaim.StartTimeForExperimentalCook;
                ExperimentalDishToClaim = proto.ExperimentalDishToClaim.Dish == null ? null : new Requirement(proto.ExperimentalDishToClaim.Dish);
            }

            // Every kitchen instance subscribes to the ad event; HandleOnAdsWatchEnded filters by
            // place type and by IsPlayersActiveKitchen so only the loaded own kitchen reacts.
            Toolbox.Instance.ADsManager.OnRewardedVideoAdEndedEvent += HandleOnAdsWatchEnded;

            // Timers are started only after all fields above are set, because each Calculate
            // method reads them to decide whether a timer is needed.
            CalculateExperimentTimer();
            CalculateRefreshTimer();
            CalculateStageTimer();
        }

        public long Id { get; private set; }
        public Vector3 Position { get; set; }
        public StructureState State { get; private set; }
        public int StartTimeForRefresh { get; private set; }
        public int StartTimeForCookExperiment { get; private set; }
        public List<KitchenRecipeItem> RecipeOfTheDayItems { get; private set; }
        public KitchenBonusQuestItem BonusQuest { get; private set; }
        public List<int> OpenedRecipeTypeIds { get; private set; }
        public KitchenStageItem CurrentStageItem { get; private set; }
        public List<KitchenRecipeCellType> PastedExperimentalCellsToBeCooked { get; private set; }
        public Requirement ExperimentalDishToClaim { get; private set; }
        public bool IsDialogControllerBlocked { get; private set; }

        /// <summary>
        /// Read from shared admin data on each access, so all kitchens use the same cook time,
        /// refresh time, card removal cost and ad reward.
        /// </summary>
        public KitchenType KitchenType
        {
            get { return Toolbox.Instance.AdminData.KitchenType; }
        }

        /// <summary>
        /// Remaining cook time on the desk, derived from StartTimeForCookExperiment and the admin
        /// cook time; values of 0 or less mean the cooking time is over.
        /// </summary>
        public int TimeLeftToCookOnExperimentalDesk
        {
            get { return TimeUtils.CalculateTimeToFinish(StartTimeForCookExperiment, KitchenType.ExperimentRecipeCookTime); }
        }

        /// <summary>
        /// Remaining time until the recipes of the day can be refreshed, derived from
        /// StartTimeForRefresh and the admin refresh time.
        /// </summary>
        public int TimeLeftToRefresh
        {
            get { return TimeUtils.CalculateTimeToFinish(StartTimeForRefresh, KitchenType.TimeForRefresh); }
        }

        /// <summary>
        /// Пока блюдо готовится, ждёт получения или не прочитано сообщение о новом сезоне, класть ресурсы на стол нельзя.
        /// </summary>
        public bool ElementAndResourceButtonsAtExpKitchenShouldBeBlocked
        {
            get
            {
                return TimeLeftToCookOnExperimentalDesk > 0
                    || ExperimentalDishToClaim != null
                    || (CurrentStageItem != null && !CurrentStageItem.PlayerHaveReadNewStageText);
            }
        }

        /// <summary>
        /// Returns a new controller bound to this kitchen on every call.
        /// </summary>
        public KitchenController GetController()
        {
            return new KitchenController(this);
        }

        /// <summary>
        /// Prices a boost in crystals from the time still left of a timer given by start and
        /// duration; GameConstant turns that time into the count. Callers skip Spend when the count
        /// is 0 and send the boost at once.
        /// </summary>
        public Requirement GetCurrentBoostCost(int startTime, int duration)
        {
            int timeLeft = TimeUtils.CalculateTimeToFinish(startTime, duration);
            return new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType,
                Toolbox.Instance.AdminData.GameConstant.CalculateBoostCost(timeLeft));
        }

        /// <summary>
        /// Gathers the toll of every cell of the recipe and asks RequirementsManager.Has whether
        /// the player holds all of them together; friend help is not taken into account here.
        /// </summary>
        public bool CanMakeDishByRecipe(KitchenRecipeType recipe)
        {
            List<Requirement> tolls = new List<Requirement>();
            for (int i = 0; i < recipe.CellTypes.Count; i++)
            {
                tolls.Add(recipe.CellTypes[i].Toll);
            }
            return Toolbox.Instance.RequirementsManager.Has(tolls);
        }

        /// <summary>
        /// Для каждого положенного на стол ресурса: угадан ли он в рецепте блюда (или в ближайшем рецепте сезона).
        /// </summary>
        public List<KeyValuePair<ResourceType, bool>> GetRecourcesAndSucces(List<KitchenRecipeCellType> cells, int stageId, Requirement dish)
        {
            // A null cells list yields an empty result instead of failing.
            List<KeyValuePair<ResourceType, bool>> result = new List<KeyValuePair<ResourceType, bool>>();
            if (cells == null)
            {
                return result;
            }

            // The recipe to compare against is the one producing the given dish in this stage;
            // with no dish, or none found, the stage's recipe closest to the pasted cells is used;
            // if the stage is not found, recipe stays null.
            KitchenRecipeType recipe = null;
            if (dish != null && dish.ResourceType != null)
            {
                recipe = Toolbox.Instance.AdminData.KitchenRecipeTypes.FindRecipeByResult(dish.ResourceType, stageId);
            }
            if (recipe == null)
            {
                KitchenStageType stageType = Toolbox.Instance.AdminData.KitchenStageTypes.Find(s => s.Id == stageId);
                if (stageType != null)
                {
                    recipe = stageType.FindClosestRecipeTypeByIngredients(cells);
                }
            }

            List<KitchenRecipeCellType> recipeElements = new List<KitchenRecipeCellType>();
            List<KitchenRecipeCellType> recipeIngredients = new List<KitchenRecipeCellType>();
            // Recipe cells are split into elements and ingredients. Ingredients are sorted by cell
            // Number so they can be compared by position; elements are matched without regard to
            // order.
            if (recipe != null)
            {
                recipeElements = recipe.CellTypes.FindAll(c => c.Toll.ResourceType.IsElementType());
                recipeIngredients = recipe.CellTypes.FindAll(c => !c.Toll.ResourceType.IsElementType());
                recipeIngredients.Sort((a, b) => a.Number - b.Number);
            }

            // The pasted ingredients get the same sort by Number. With no recipe the recipe
            // ingredient list is empty, so positional matching happens only when no ingredients
            // were pasted, and every element is marked as not guessed.
            List<KitchenRecipeCellType> ingredients = cells.FindAll(c => !c.Toll.ResourceType.IsElementType());
            ingredients.Sort((a, b) => a.Number - b.Number);
            // Ingredients are judged by position only when both sides hold the same number of
            // them; otherwise every pasted ingredient is reported as not guessed.
            bool sameIngredientsCount = ingredients.Count == recipeIngredients.Count;

            // The result keeps the order of the cells argument. Example: pasted cells 1=A,
            // 2=element E, 3=B against recipe cells 1=B, 2=A, 3=E. Sorted ingredients are [A,B]
            // and [B,A], counts match, so A compares with B and is false, E finds its element and
            // is true, B compares with A and is false: (A,false),(E,true),(B,false).
            for (int i = 0; i < cells.Count; i++)
            {
                ResourceType resourceType = cells[i].Toll.ResourceType;
                bool guessed = false;
                if (resourceType.IsElementType())
                {
                    // A matched recipe element is removed from the list, so two equal pasted
                    // elements count as guessed only if the recipe also holds two.
                    int index = recipeElements.FindIndex(r => r.Toll.IsTypeAndElementEqual(cells[i].Toll));
                    if (index >= 0)
                    {
                        guessed = true;
                        recipeElements.RemoveAt(index);
                    }
                }
                else if (sameIngredientsCount)
                {
                    // ingredients was built by FindAll over cells, so IndexOf finds this cell's
                    // position in the sorted order, and that position picks the recipe ingredient
                    // to compare with.
                    int index = ingredients.IndexOf(cells[i]);
                    ResourceType recipeResourceType = recipeIngredients[index].Toll.ResourceType;
                    guessed = recipeResourceType != null && recipeResourceType.Equals(resourceType);
                }
                result.Add(new KeyValuePair<ResourceType, bool>(resourceType, guessed));
            }
            return result;
        }

        #region Experimental desk

        /// <summary>
        /// An empty or null list does nothing. Each pasted resource costs one unit and becomes a
        /// cell numbered from 1 in list order; for [A,B,A] the cells are 1=A, 2=B, 3=A and three
        /// separate one-unit tolls are passed to Spend, not merged.
        /// </summary>
        public void ExperimentMakeDish(List<ResourceType> pastedResources)
        {
            if (pastedResources == null || pastedResources.Count == 0)
            {
                return;
            }

            List<Requirement> tolls = new List<Requirement>();
            List<KitchenRecipeCellType_Proto> cells = new List<KitchenRecipeCellType_Proto>();
            for (int i = 0; i < pastedResources.Count; i++)
            {
                Requirement toll = new Requirement(pastedResources[i], 1);
                tolls.Add(toll);
                cells.Add(new KitchenRecipeCellType_Proto
                {
                    Number = i + 1,
                    Toll = toll.ToProto()
                });
            }

            // Blocking and the query happen inside the callback handed to Spend, after the payment
            // step.
            Toolbox.Instance.RequirementsManager.Spend(tolls, null, () =>
            {
                MakeBlock(true);
                ExperimentMakeDishServerQuery(cells);
            }, null);
        }

        /// <summary>
        /// The pending cells and start time must be stored and the old dish cleared before
        /// CalculateExperimentTimer runs, because it sets a timer only while cells are pending and
        /// no dish waits to be claimed.
        /// </summary>
        public void ExperimentMakeDishServerAnswer(int startTime, List<KitchenRecipeCellType> cells, KitchenStageItem stage)
        {
            StartTimeForCookExperiment = startTime;
            PastedExperimentalCellsToBeCooked = cells;
            ExperimentalDishToClaim = null;
            SetStage(stage);
            CalculateExperimentTimer();
            MakeBlock(false);
            MakeUpdate();
        }

        /// <summary>
        /// Answer to the query sent when the desk timer fires; a dish without a resource type
        /// counts as no dish. It does not unblock because that query is not preceded by
        /// MakeBlock(true).
        /// </summary>
        public void KitchenExperimentalDishReadyServerAnswer(Requirement dish, KitchenStageItem stage)
        {
            ExperimentalDishToClaim = dish != null && dish.ResourceType != null ? dish : null;
            SetStage(stage);
            MakeUpdate();
        }

        public void KitchenExperimentalClaimDish()
        {
            MakeBlock(true);
            KitchenExperimentalClaimDishServerQuery();
        }

        /// <summary>
        /// Claiming adds the recipe that produces the dish to the opened recipes, searched without
        /// a stage id, and never adds the same id twice; then the desk is cleared of both the dish
        /// and the pasted cells.
        /// </summary>
        public void KitchenExperimentalClaimDishServerAnswer()
        {
            if (ExperimentalDishToClaim != null && ExperimentalDishToClaim.ResourceType != null)
            {
                KitchenRecipeType recipe = Toolbox.Instance.AdminData.KitchenRecipeTypes.FindRecipeByResult(ExperimentalDishToClaim.ResourceType);
                if (recipe != null && !OpenedRecipeTypeIds.Contains(recipe.Id))
                {
                    OpenedRecipeTypeIds.Add(recipe.Id);
                }
            }
            ExperimentalDishToClaim = null;
            PastedExperimentalCellsToBeCooked = null;
            MakeBlock(false);
            MakeUpdate();
        }

        /// <summary>
        /// Does nothing when the cook time is already over; otherwise pays the crystal price from
        /// GetCurrentBoostCost, or boosts for free when that price is 0.
        /// </summary>
        public void BoostExperimentRestoring()
        {
            if (TimeLeftToCookOnExperimentalDesk <= 0)
            {
                return;
            }
            Requirement cost = GetCurrentBoostCost(StartTimeForCookExperiment, KitchenType.ExperimentRecipeCookTime);
            Action boostAction = () =>
            {
                MakeBlock(true);
                BoostExperimentRestoringServerQuery();
            };
            if (cost.Count > 0)
            {
                Toolbox.Instance.RequirementsManager.Spend(cost, null, boostAction, null);
            }
            else
            {
                boostAction();
            }
        }

        public void ExperimentBoostRestoringServerAnswer(int newStartTime, Requirement dish, KitchenStageItem stage)
        {
            // The remaining time is read before the start time is replaced, so the analytics event
            // below reports how much time the boost skipped.
            int timeBoosted = TimeLeftToCookOnExperimentalDesk;
            StartTimeForCookExperiment = newStartTime;
            ExperimentalDishToClaim = dish != null && dish.ResourceType != null ? dish : null;
            SetStage(stage);
            // The desk timer is removed rather than rebuilt, since after a boost the cooking is
            // treated as done.
            RemoveTimer(ref _experimentTimer);
            // If the server sent no dish while cells are still pending, the dish is asked for at
            // once instead of waiting for a timer.
            if (ExperimentalDishToClaim == null && PastedExperimentalCellsToBeCooked != null)
            {
                ExperimentalDishReadyServerQuery();
            }
            // Controllers are unblocked before OnExperimentDeskBoosted and Update are raised, so
            // listeners already see an unblocked kitchen.
            MakeBlock(false);
            if (OnExperimentDeskBoosted != null)
            {
                OnExperimentDeskBoosted();
            }
            MakeUpdate();
            AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_KitchenExperiment, timeBoosted, "Kitchen");
        }

        public void RewardForWatchAdsExperimentalOrderBoostServerAnswer()
        {
            // Moving the start back by the ad reward shortens the time left; for example a start
            // of 1000 with a reward of 300 becomes 700. The unblock pairs with MakeBlock(true) in
            // HandleOnAdsWatchEnded.
            StartTimeForCookExperiment -= KitchenType.RewardTimeWathingAdsExperimental;
            CalculateExperimentTimer();
            MakeBlock(false);
            MakeUpdate();
        }

        /// <summary>
        /// Marks the new-season message as read on the server; until that answer sets a stage whose
        /// text is read, ElementAndResourceButtonsAtExpKitchenShouldBeBlocked stays true.
        /// </summary>
        public void CloseStageMessageWindow()
        {
            MakeBlock(true);
            CloseStageMessageWindowServerQuery();
        }

        public void ExperimentMarkStageMessageAsReadServerAnswer(KitchenStageItem stage)
        {
            SetStage(stage);
            MakeBlock(false);
            MakeUpdate();
        }

        /// <summary>
        /// Answer to the query sent by the stage timer; no unblock because that query is sent
        /// without blocking.
        /// </summary>
        public void RefreshCurrentStageServerAnswer(KitchenStageItem stage)
        {
            SetStage(stage);
            MakeUpdate();
        }

        /// <summary>
        /// Only the rewarded ad shown for the experimental desk boost counts, and only for the
        /// loaded own kitchen; the answer arrives in
        /// RewardForWatchAdsExperimentalOrderBoostServerAnswer.
        /// </summary>
        private void HandleOnAdsWatchEnded(ADsManager.PlaceType placeType)
        {
            if (placeType == ADsManager.PlaceType.KitchenBoostExperimentalOrderRestoring && IsPlayersActiveKitchen)
            {
                MakeBlock(true);
                WatchAdsExperimentalServerQuery();
            }
        }

        #endregion

        #region Recipe of the day

        /// <summary>
        /// An unknown recipe id is logged and ignored. A cell whose number has no cell type in the
        /// recipe type adds no toll.
        /// </summary>
        public void MakeRecipeOfTheDay(long recipeId)
        {
            KitchenRecipeItem recipe = RecipeOfTheDayItems.Find(r => r.Id == recipeId);
            if (recipe == null)
            {
                SystemInformationController.Debug("Recipe of the day Id " + recipeId + " not found");
                return;
            }

            // Ячейки, в которые друзья уже положили ингредиент, не оплачиваются
            List<Requirement> tolls = new List<Requirement>();
            for (int i = 0; i < recipe.CellItems.Count; i++)
            {
                if (recipe.CellItems[i].Helper == null)
                {
                    KitchenRecipeCellType cellType = recipe.KitchenRecipeType.GetCellTypeByNumber(recipe.CellItems[i].Number);
                    if (cellType != null)
                    {
                        tolls.Add(cellType.Toll);
                    }
                }
            }

            Toolbox.Instance.RequirementsManager.Spend(tolls, null, () =>
            {
                MakeBlock(true);
                MakeRecipeOfTheDayServerQuery(recipeId);
            }, null);
        }

        public void MakeRecipeOfTheDayServerAnswer(List<KitchenRecipeItem_Proto> recipes)
        {
            // The server sends the whole recipe list, which replaces the local one.
            SetRecipes(recipes);
            MakeBlock(false);
            MakeUpdate();
        }

        public void CollectRecipeOfTheDay(long recipeId)
        {
            MakeBlock(true);
            CollectRecipeOfTheDayServerQuery(recipeId);
        }

        public void CollectRecipeOfTheDayServerAnswer(long recipeId, List<KitchenRecipeItem_Proto> recipes)
        {
            // The recipe is looked up in the current list before SetRecipes replaces it, since its
            // rewards and difficulty come from the old entry.
            KitchenRecipeItem recipe = RecipeOfTheDayItems.Find(r => r.Id == recipeId);
            if (recipe != null)
            {
                List<Requirement> rewards = recipe.KitchenRecipeType.Reward;
                for (int i = 0; i < rewards.Count; i++)
                {
                    if (OnRecipeOfTheDayCollected != null)
                    {
                        OnRecipeOfTheDayCollected(rewards[i]);
                    }
                }

                // A stars-type bonus quest gains the recipe difficulty as points, for example 3
                // points for difficulty 3; any other type gains one point per collected recipe.
                if (BonusQuest != null && BonusQuest.KitchenBonusQuestType != null)
                {
                    if (BonusQuest.KitchenBonusQuestType.Type == KitchenBonusQuest.KITCHEN_BONUS_QUEST_STARS)
                    {
                        BonusQuest.AddPoint((int)recipe.KitchenRecipeType.Difficulty);
                    }
                    else
                    {
                        BonusQuest.AddPoint(1);
                    }
                }
            }
            SetRecipes(recipes);
            MakeBlock(false);
            MakeUpdate();
        }

        public void BoostRecipeOfTheDayCooking(KitchenRecipeItem recipe)
        {
            // Only a card that is still cooking can be boosted; null or any other state is
            // ignored.
            if (recipe == null || recipe.State != StructureState.PRODUCING)
            {
                return;
            }
            Requirement cost = GetCurrentBoostCost(recipe.StartTimeForMaking, recipe.KitchenRecipeType.TimeForMaking);
            Action boostAction = () =>
            {
                MakeBlock(true);
                BoostRecipeOfTheDayCookingServerQuery(recipe.Id);
            };
            if (cost.Count > 0)
            {
                Toolbox.Instance.RequirementsManager.Spend(cost, null, boostAction, null);
            }
            else
            {
                boostAction();
            }
        }

        public void BoostRecipeOfTheDayCookingServerAnswer(long recipeId)
        {
            // The remaining time is read before the state is set to PRODUCED, so analytics gets
            // the skipped time; the card is marked produced locally, not replaced from server
            // data.
            KitchenRecipeItem recipe = RecipeOfTheDayItems.Find(r => r.Id == recipeId);
            if (recipe != null)
            {
                int timeBoosted = recipe.TimeToFinish;
                recipe.SetState(StructureState.PRODUCED);
                AnalyticManager.SendAccelerateAnalytic(AnalyticEventSubtype.Accelerate_KitchenRecipeDayCooking, timeBoosted, "Kitchen");
            }
            MakeBlock(false);
            MakeUpdate();
        }

        public void RemoveRecipeOfTheDayCard(long recipeId)
        {
            // Removing a card first pays the fixed RemovingCardCost from admin data.
            Toolbox.Instance.RequirementsManager.Spend(KitchenType.RemovingCardCost, null, () =>
            {
                MakeBlock(true);
                RemoveRecipeOfTheDayCardServerQuery(recipeId);
            }, null);
        }

        public void RemoveRecipeOfTheDayCardServerAnswer(long recipeId, List<KitchenRecipeItem_Proto> recipes)
        {
            SetRecipes(recipes);
            MakeBlock(false);
            MakeUpdate();
        }

        public void RefreshRecipeOfTheDay()
        {
            MakeBlock(true);
            RefreshRecipeOfTheDayServerQuery();
        }

        public void RefreshRecipeOfTheDayServerAnswer(int newStartTime, List<KitchenRecipeItem_Proto> recipes)
        {
            // The new refresh start time is stored before CalculateRefreshTimer, which derives the
            // next timer from it.
            StartTimeForRefresh = newStartTime;
            SetRecipes(recipes);
            CalculateRefreshTimer();
            MakeBlock(false);
            MakeUpdate();
        }

        public void CollectBonusQuest()
        {
            // Nothing is sent when there is no bonus quest.
            if (BonusQuest == null)
            {
                return;
            }
            MakeBlock(true);
            CollectBonusQuestServerQuery();
        }

        public void CollectBonusQuestServerAnswer(KitchenBonusQuestItem_Proto quest)
        {
            // The rewards of the finished quest are raised before it is replaced by the next quest
            // from the answer, or by null when the answer has none.
            if (BonusQuest != null)
            {
                for (int i = 0; i < BonusQuest.Reward.Count; i++)
                {
                    if (OnBonusQuestCollected != null)
                    {
                        OnBonusQuestCollected(BonusQuest.Reward[i]);
                    }
                }
            }
            BonusQuest = quest == null ? null : new KitchenBonusQuestItem(quest);
            MakeBlock(false);
            MakeUpdate();
        }

        public void CallHelpRecipeOfTheDay(long recipeId, int cellNumber)
        {
            MakeBlock(true);
            CallHelpRecipeOfTheDayServerQuery(recipeId, cellNumber);
        }

        public void CallHelpRecipeOfTheDayServerAnswer(List<KitchenRecipeItem_Proto> recipes)
        {
            SetRecipes(recipes);
            MakeBlock(false);
            MakeUpdate();
        }

        public void ThankRecipeOfTheDay(long recipeId, int cellNumber)
        {
            MakeBlock(true);
            ThankRecipeOfTheDayServerQuery(recipeId, cellNumber);
        }

        public void ThankRecipeOfTheDayServerAnswer(List<KitchenRecipeItem_Proto> recipes)
        {
            SetRecipes(recipes);
            MakeBlock(false);
            MakeUpdate();
        }

        /// <summary>
        /// Answer telling that a friend filled a cell; it replaces the cards but does not unblock,
        /// as no local action blocked for it.
        /// </summary>
        public void HasBeenPuttedIngredientRecipeOfTheDayServerAnswer(List<KitchenRecipeItem_Proto> recipes)
        {
            SetRecipes(recipes);
            MakeUpdate();
        }

        /// <summary>
        /// Положить ингредиент в рецепт дня друга (на ферме друга).
        /// </summary>
        public void GiveIngredientToFriend(long recipeId, int cellNumber)
        {
            // Unknown recipe ids and cell numbers are ignored; the giver pays the toll of that one
            // cell.
            KitchenRecipeItem recipe = RecipeOfTheDayItems.Find(r => r.Id == recipeId);
            if (recipe == null)
            {
                return;
            }
            KitchenRecipeCellType cellType = recipe.KitchenRecipeType.GetCellTypeByNumber(cellNumber);
            if (cellType == null)
            {
                return;
            }
            Toolbox.Instance.RequirementsManager.Spend(cellType.Toll, null, () =>
            {
                MakeBlock(true);
                GiveIngredientToFriendServerQuery(recipeId, cellNumber);
            }, null);
        }

        public void GiveIngredientToFriendServerAnswer(string friend, long recipeId, int cellNumber, List<KitchenRecipeItem_Proto> recipes)
        {
            // The card's index in the current list is sent to the reward listeners along with each
            // help reward, and it is read before SetRecipes replaces the list.
            int recipeIndex = RecipeOfTheDayItems.FindIndex(r => r.Id == recipeId);
            if (recipeIndex >= 0)
            {
                List<Requirement> rewards = RecipeOfTheDayItems[recipeIndex].RewardForHelp;
                for (int i = 0; i < rewards.Count; i++)
                {
                    if (OnFriendRewardCollected != null)
                    {
                        OnFriendRewardCollected(rewards[i], recipeIndex);
                    }
                }
            }
            SetRecipes(recipes);
            MakeBlock(false);
            MakeUpdate();
            // Each help counts one step toward the help-on-friend-field achievement.
            Toolbox.Instance.AchievementManager.ChangeAchievementProgress(
                Toolbox.Instance.AchievementManager.AchievementId_HelpOnFriendField, 1);
        }

        #endregion

        #region Timers

        /// <summary>
        /// A desk timer is set only while time is left, cells are pending and no dish waits; when
        /// it fires it asks the server whether the dish is ready.
        /// </summary>
        private void CalculateExperimentTimer()
        {
            RemoveTimer(ref _experimentTimer);
            int timeToFinish = TimeLeftToCookOnExperimentalDesk;
            if (timeToFinish > 0 && PastedExperimentalCellsToBeCooked != null && ExperimentalDishToClaim == null)
            {
                _experimentTimer = TimerDispatcher.Instance.AddListner(timeToFinish, () =>
                {
                    // The handle is cleared first so a later RemoveTimer does not try to remove a
                    // listener that has already fired.
                    _experimentTimer = null;
                    if (IsPlayersActiveKitchen)
                    {
                        ExperimentalDishReadyServerQuery();
                    }
                });
            }
        }

        /// <summary>
        /// Unlike the other timers, this one sends no query; it only raises
        /// OnDailyTimerFinishedRefreshing so the view can offer a refresh.
        /// </summary>
        private void CalculateRefreshTimer()
        {
            RemoveTimer(ref _refreshTimer);
            int timeToFinish = TimeLeftToRefresh;
            if (timeToFinish > 0)
            {
                _refreshTimer = TimerDispatcher.Instance.AddListner(timeToFinish, () =>
                {
                    _refreshTimer = null;
                    if (IsPlayersActiveKitchen && OnDailyTimerFinishedRefreshing != null)
                    {
                        OnDailyTimerFinishedRefreshing();
                    }
                });
            }
        }

        /// <summary>
        /// Without a stage or stage type there is no duration to count down, so no timer is set; on
        /// expiry the server is asked for the next stage.
        /// </summary>
        private void CalculateStageTimer()
        {
            RemoveTimer(ref _stageTimer);
            if (CurrentStageItem == null || CurrentStageItem.KitchenStageType == null)
            {
                return;
            }
            int timeToFinish = TimeUtils.CalculateTimeToFinish(CurrentStageItem.StartTime, CurrentStageItem.KitchenStageType.TimeDuration);
            if (timeToFinish > 0)
            {
                _stageTimer = TimerDispatcher.Instance.AddListner(timeToFinish, () =>
                {
                    _stageTimer = null;
                    if (IsPlayersActiveKitchen)
                    {
                        RefreshCurrentStageServerQuery();
                    }
                });
            }
        }

        /// <summary>
        /// Таймеры шлют запросы только для кухни самого игрока, пока она загружена (не у друга в гостях).
        /// </summary>
        private bool IsPlayersActiveKitchen
        {
            get { return !Toolbox.Instance.isFriendModeActive && Toolbox.Instance.DynamicData.KitchenItem == this; }
        }

        /// <summary>
        /// Taking the field by ref lets this both unregister the listener and null the caller's own
        /// field.
        /// </summary>
        private void RemoveTimer(ref TimerListener timer)
        {
            if (timer != null)
            {
                TimerDispatcher.Instance.RemoveListener(timer);
                timer = null;
            }
        }

        #endregion

        /// <summary>
        /// Ответ без данных сезона сезон не меняет.
        /// </summary>
        private void SetStage(KitchenStageItem stage)
        {
            // A valid stage also restarts the stage timer from its own start time.
            if (stage != null && stage.KitchenStageType != null)
            {
                CurrentStageItem = stage;
                CalculateStageTimer();
            }
        }

        /// <summary>
        /// Ответ без списка рецептов дня список не меняет (карточек всегда три).
        /// </summary>
        private void SetRecipes(List<KitchenRecipeItem_Proto> recipes)
        {
            // On the first call the list is always created, empty when no protos are given; after
            // that a null or empty answer keeps the current cards.
            if (RecipeOfTheDayItems != null && (recipes == null || recipes.Count == 0))
            {
                return;
            }
            RecipeOfTheDayItems = new List<KitchenRecipeItem>();
            if (recipes != null)
            {
                for (int i = 0; i < recipes.Count; i++)
                {
                    RecipeOfTheDayItems.Add(new KitchenRecipeItem(recipes[i]));
                }
            }
        }

        /// <summary>
        /// IsDialogControllerBlocked mirrors the last value sent, so code that attaches later can
        /// read the current block state.
        /// </summary>
        public void MakeBlock(bool shouldBeBlocked)
        {
            IsDialogControllerBlocked = shouldBeBlocked;

            if (BlockPlaceableController != null)
            {
                BlockPlaceableController(shouldBeBlocked);
            }

            if (BlockDialogController != null)
            {
                BlockDialogController(shouldBeBlocked);
            }
        }

        public void MakeUpdate()
        {
            if (Update != null)
            {
                Update();
            }
        }

        #region ServerQueries

        private void SendKitchenMessage(KitchenMessage_Proto message)
        {
            // Every query is stamped with this kitchen's Id before being sent on the KITCHEN
            // module.
            message.Id = Id;
            UnityEngine.Debug.Log("Start send message KITCHEN " + message.Function);
            RPCDispatcher.Instance.SendDataMessage(Message.MessageModule.KITCHEN, message);
        }

        private void ExperimentMakeDishServerQuery(List<KitchenRecipeCellType_Proto> cells)
        {
            KitchenMessage_Proto message = new KitchenMessage_Proto
            {
                Function = KitchenFunction.KITCHEN_EXPERIMENTAL_MAKE
            };
            // The pasted cells travel as the message's ExperimentalCells list, numbered as built
            // in ExperimentMakeDish.
            message.ExperimentalCells.AddRange(cells);
            SendKitchenMessage(message);
        }

        private void ExperimentalDishReadyServerQuery()
        {
            SendKitchenMessage(new KitchenMessage_Proto { Function = KitchenFunction.KITCHEN_EXPERIMENTAL_DISH_READY });
        }

        private void KitchenExperimentalClaimDishServerQuery()
        {
            SendKitchenMessage(new KitchenMessage_Proto { Function = KitchenFunction.KITCHEN_EXPERIMENTAL_DISH_CLAIM });
        }

        private void BoostExperimentRestoringServerQuery()
        {
            SendKitchenMessage(new KitchenMessage_Proto { Function = KitchenFunction.KITCHEN_EXPERIMENTAL_ACCELERATE });
        }

        private void WatchAdsExperimentalServerQuery()
        {
            SendKitchenMessage(new KitchenMessage_Proto { Function = KitchenFunction.KITCHEN_WATCH_ADS_EXPERIMENTAL });
        }

        private void CloseStageMessageWindowServerQuery()
        {
            SendKitchenMessage(new KitchenMessage_Proto { Function = KitchenFunction.KITCHEN_EXPERIMENTAL_READ_NEW_STAGE_MESSAGE });
        }

        private void RefreshCurrentStageServerQuery()
        {
            SendKitchenMessage(new KitchenMessage_Proto { Function = KitchenFunction.KITCHEN_EXPERIMENTAL_NEW_STAGE });
        }

        private void MakeRecipeOfTheDayServerQuery(long recipeId)
        {
            SendKitchenMessage(new KitchenMessage_Proto { Function = KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_COOK, RecipeId = recipeId });
        }

        private void CollectRecipeOfTheDayServerQuery(long recipeId)
        {
            SendKitchenMessage(new KitchenMessage_Proto { Function = KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_CLAIM, RecipeId = recipeId });
        }

        private void BoostRecipeOfTheDayCookingServerQuery(long recipeId)
        {
            SendKitchenMessage(new KitchenMessage_Proto { Function = KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_ACCELERATE, RecipeId = recipeId });
        }

        private void RemoveRecipeOfTheDayCardServerQuery(long recipeId)
        {
            SendKitchenMessage(new KitchenMessage_Proto { Function = KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_CANCEL, RecipeId = recipeId });
        }

        private void RefreshRecipeOfTheDayServerQuery()
        {
            SendKitchenMessage(new KitchenMessage_Proto { Function = KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_REFRESH });
        }

        private void CollectBonusQuestServerQuery()
        {
            SendKitchenMessage(new KitchenMessage_Proto { Function = KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_CLAIM_QUEST });
        }

        private void CallHelpRecipeOfTheDayServerQuery(long recipeId, int cellNumber)
        {
            SendKitchenMessage(new KitchenMessage_Proto
            {
                Function = KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_CALL_HELP,
                RecipeId = recipeId,
                RecipeCellNumber = cellNumber
            });
        }

        private void ThankRecipeOfTheDayServerQuery(long recipeId, int cellNumber)
        {
            SendKitchenMessage(new KitchenMessage_Proto
            {
                Function = KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_THANK_LETTER,
                RecipeId = recipeId,
                RecipeCellNumber = cellNumber
            });
        }

        private void GiveIngredientToFriendServerQuery(long recipeId, int cellNumber)
        {
            // Friend carries the current player's own id, the one giving the ingredient, while
            // RecipeId and RecipeCellNumber name the friend's card and cell.
            SendKitchenMessage(new KitchenMessage_Proto
            {
                Function = KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_PUT_INGREDIENT_TO_FRIEND_RECIPE_CELL,
                RecipeId = recipeId,
                RecipeCellNumber = cellNumber,
                Friend = Toolbox.Instance.DynamicData.PlayerData.Id
            });
        }

        #endregion
    }
}
