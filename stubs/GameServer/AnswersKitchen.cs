// Stand-in for the game server: the KITCHEN answers. The server keeps the player's kitchen (from the
// player's data) for the session and serves it in the player's farm, brought up to the time (new cards
// for each refresh time passed, the stage after each stage's time passed, its message unread). It
// hands back its stage, the experiment on the desk and the dish it cooked (the dish of the stage's
// recipe made of the pasted resources, else the kitchen's salad; claimed, its recipe opens), the
// recipes of the day as they now stand (a card cooked, sped up, helped or thanked; a new card for one
// collected or removed; new cards on refresh), the bonus quest's points from the cards collected and
// a new bonus quest for one collected. The seconds the settings give (NeighbourActsAfterSeconds; 0:
// never) after the player calls for help on a card's cell, the neighbour puts the ingredient in it
// (KITCHEN_RECIPE_OF_THE_DAY_HAS_BEEN_PUTTED_INGREDIENT, a push), unless the card went meanwhile. A
// friend's kitchen has help called on its first card's first cell; an ingredient given there comes
// back with the player as the cell's helper.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Assets.Common;
using Assets.Entities;
using Message;

namespace GameServer
{
    public partial class ClientSession
    {
        private KitchenItem_Proto _kitchen;
        private readonly object _kitchenLock = new object();

        private void AnswerKitchen(KitchenMessage_Proto message)
        {
            if (message.Function == KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_PUT_INGREDIENT_TO_FRIEND_RECIPE_CELL)
            {
                AnswerIngredientGivenToFriend(message);
                return;
            }
            lock (_kitchenLock)
            {
                AnswerPlayersKitchen(message, PlayersKitchen());
            }
        }

        private void AnswerPlayersKitchen(KitchenMessage_Proto message, KitchenItem_Proto kitchen)
        {
            KitchenType_Proto type = _server.AdminData.KitchenType;
            KitchenRecipeItem_Proto recipe = kitchen.RecipesOfDay.Find(x => x.Id == message.RecipeId);
            KitchenRecipeCellItem_Proto cell = recipe != null ? recipe.CellItems.Find(x => x.Number == message.RecipeCellNumber) : null;
            if (kitchen.ExperimentalDishToClaim == null)
            {
                kitchen.ExperimentalDishToClaim = new ExperimentalDish_Proto();
            }
            switch (message.Function)
            {
                case KitchenFunction.KITCHEN_EXPERIMENTAL_MAKE:
                    kitchen.PastedExperimentalCellsToBeCooked = new List<KitchenRecipeCellType_Proto>(message.ExperimentalCells);
                    kitchen.ExperimentalDishToClaim = new ExperimentalDish_Proto { StartTimeForExperimentalCook = Now(), StageId = kitchen.CurrentStageItem.TypeId };
                    break;
                case KitchenFunction.KITCHEN_EXPERIMENTAL_ACCELERATE:
                    message.NewStartTime = Now() - type.ExperimentRecipeDelayTime;
                    message.Dish = CookedDish(type);
                    kitchen.ExperimentalDishToClaim.StartTimeForExperimentalCook = message.NewStartTime;
                    kitchen.ExperimentalDishToClaim.Dish = message.Dish;
                    break;
                case KitchenFunction.KITCHEN_WATCH_ADS_EXPERIMENTAL:
                    kitchen.ExperimentalDishToClaim.StartTimeForExperimentalCook -= type.RewardTimeWathingAdsExperimental;
                    break;
                case KitchenFunction.KITCHEN_EXPERIMENTAL_DISH_READY:
                    message.Dish = CookedDish(type);
                    kitchen.ExperimentalDishToClaim.Dish = message.Dish;
                    break;
                case KitchenFunction.KITCHEN_EXPERIMENTAL_DISH_CLAIM:
                    {
                        Requirement_Proto dish = kitchen.ExperimentalDishToClaim.Dish;
                        KitchenRecipeType_Proto opened = dish != null ? _server.AdminData.KitchenRecipeTypes.Find(r => r.Reward.Exists(x => x.Element == dish.Element)) : null;
                        if (opened != null && !kitchen.OpenRecipeTypes.Contains(opened.Id))
                        {
                            kitchen.OpenRecipeTypes.Add(opened.Id);
                        }
                        kitchen.PastedExperimentalCellsToBeCooked = new List<KitchenRecipeCellType_Proto>();
                        kitchen.ExperimentalDishToClaim = new ExperimentalDish_Proto();
                        break;
                    }
                case KitchenFunction.KITCHEN_EXPERIMENTAL_READ_NEW_STAGE_MESSAGE:
                    kitchen.CurrentStageItem.PlayerHaveReadNewStageText = true;
                    break;
                case KitchenFunction.KITCHEN_EXPERIMENTAL_NEW_STAGE:
                    {
                        List<KitchenStageType_Proto> stages = _server.AdminData.KitchenStageTypes;
                        int index = stages.FindIndex(x => x.Id == kitchen.CurrentStageItem.TypeId);
                        kitchen.CurrentStageItem = new KitchenStageItem_Proto { TypeId = stages[(index + 1) % stages.Count].Id, StartTime = Now() };
                        break;
                    }
                case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_COOK:
                    recipe.State = StructureState.PRODUCING;
                    recipe.StartTimeForMaking = Now();
                    break;
                case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_ACCELERATE:
                    recipe.State = StructureState.PRODUCED;
                    break;
                case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_CLAIM:
                    {
                        KitchenBonusQuestType_Proto questType = _server.AdminData.KitchenBonusQuestTypes.Find(x => x.Id == kitchen.Quest.Type);
                        KitchenRecipeType_Proto recipeType = _server.AdminData.KitchenRecipeTypes.Find(x => x.Id == recipe.Type);
                        if (questType != null && recipeType != null)
                        {
                            int points = questType.Type == KitchenBonusQuest.KITCHEN_BONUS_QUEST_STARS ? (int)recipeType.Difficulty : 1;
                            kitchen.Quest.Points = System.Math.Min(kitchen.Quest.Points + points, questType.TotalPoints);
                        }
                        kitchen.RecipesOfDay[kitchen.RecipesOfDay.IndexOf(recipe)] = NewRecipeOfTheDay(recipe);
                        break;
                    }
                case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_CANCEL:
                    kitchen.RecipesOfDay[kitchen.RecipesOfDay.IndexOf(recipe)] = NewRecipeOfTheDay(recipe);
                    break;
                case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_REFRESH:
                    kitchen.StartTimeForRefresh = Now();
                    message.NewStartTime = kitchen.StartTimeForRefresh;
                    kitchen.RecipesOfDay = kitchen.RecipesOfDay.Select(NewRecipeOfTheDay).ToList();
                    break;
                case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_CLAIM_QUEST:
                    kitchen.Quest = new KitchenBonusQuestItem_Proto { Type = kitchen.Quest.Type };
                    kitchen.Quest.Reward.AddRange(_server.ReadPlayerData().KitchenItem.Quest.Reward);
                    message.Quest = kitchen.Quest;
                    break;
                case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_CALL_HELP:
                    cell.CalledForHelp = true;
                    NeighbourPutsIngredient(recipe.Id, cell.Number);
                    break;
                case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_THANK_LETTER:
                    cell.ThankedForHelp = true;
                    break;
            }
            message.CurrentStageItem = kitchen.CurrentStageItem;
            message.Recipes = kitchen.RecipesOfDay;
        }

        /// <summary>
        /// The player's kitchen as the session keeps it, brought up to the time.
        /// </summary>
        private KitchenItem_Proto PlayersKitchen()
        {
            if (_kitchen == null)
            {
                _kitchen = _server.ReadPlayerData().KitchenItem;
            }
            if (_kitchen == null)
            {
                return null;
            }
            KitchenType_Proto type = _server.AdminData.KitchenType;
            int now = Now();
            if (type.TimeForRefresh > 0 && _kitchen.StartTimeForRefresh + type.TimeForRefresh <= now)
            {
                _kitchen.StartTimeForRefresh += (now - _kitchen.StartTimeForRefresh) / type.TimeForRefresh * type.TimeForRefresh;
                _kitchen.RecipesOfDay = _kitchen.RecipesOfDay.Select(NewRecipeOfTheDay).ToList();
            }
            List<KitchenStageType_Proto> stages = _server.AdminData.KitchenStageTypes;
            KitchenStageType_Proto stage = stages.Find(x => x.Id == _kitchen.CurrentStageItem.TypeId);
            while (stage != null && stage.TimeDuration > 0 && _kitchen.CurrentStageItem.StartTime + stage.TimeDuration <= now)
            {
                int start = _kitchen.CurrentStageItem.StartTime + stage.TimeDuration;
                stage = stages[(stages.IndexOf(stage) + 1) % stages.Count];
                _kitchen.CurrentStageItem = new KitchenStageItem_Proto { TypeId = stage.Id, StartTime = start };
            }
            return _kitchen;
        }

        /// <summary>
        /// The player's farm holds the kitchen the session keeps.
        /// </summary>
        private void ServePlayersKitchen(DynamicData_Proto farm)
        {
            lock (_kitchenLock)
            {
                farm.KitchenItem = PlayersKitchen();
            }
        }

        /// <summary>
        /// A friend's kitchen: help called on its first card's first cell.
        /// </summary>
        private static void CallHelpInFriendsKitchen(KitchenItem_Proto kitchen)
        {
            if (kitchen == null || kitchen.RecipesOfDay.Count == 0)
            {
                return;
            }
            KitchenRecipeItem_Proto recipe = kitchen.RecipesOfDay[0];
            recipe.State = StructureState.LOCKED;
            recipe.CellItems.ForEach(x => x.Helper = null);
            recipe.CellItems[0].CalledForHelp = true;
        }

        private void AnswerIngredientGivenToFriend(KitchenMessage_Proto message)
        {
            PlayerDataItem_Proto player = _server.ReadPlayerData().PlayerDataItem;
            List<KitchenRecipeItem_Proto> recipes = ReadFriendData().KitchenItem.RecipesOfDay;
            KitchenRecipeItem_Proto recipe = recipes.Find(x => x.Id == message.RecipeId);
            KitchenRecipeCellItem_Proto cell = recipe.CellItems.Find(x => x.Number == message.RecipeCellNumber);
            cell.Helper = new FriendableItem_Proto { Id = new UserId_Proto { Type = UserIdType.USER_INTERNAL_ID, Value = player.Id }, Name = player.PlayerNickName, Level = player.Level, AvatarSprite = player.AvatarName };
            message.Recipes = recipes;
        }

        private void NeighbourPutsIngredient(long recipeId, int number)
        {
            int seconds = _server.Settings.NeighbourActsAfterSeconds;
            if (seconds <= 0)
            {
                return;
            }
            Task.Delay(seconds * 1000).ContinueWith(t =>
            {
                lock (_kitchenLock)
                {
                    KitchenRecipeItem_Proto recipe = _kitchen.RecipesOfDay.Find(x => x.Id == recipeId);
                    KitchenRecipeCellItem_Proto cell = recipe != null ? recipe.CellItems.Find(x => x.Number == number) : null;
                    if (cell == null || cell.Helper != null)
                    {
                        return;
                    }
                    cell.Helper = _server.OtherPlayers.Find(x => x.Id.Value == NeighbourId);
                    KitchenMessage_Proto push = new KitchenMessage_Proto { Function = KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_HAS_BEEN_PUTTED_INGREDIENT, Id = _kitchen.Id, RecipeId = recipeId, RecipeCellNumber = number, Friend = NeighbourId };
                    push.Recipes = _kitchen.RecipesOfDay;
                    Push(MessageModule.KITCHEN, push);
                }
            });
        }

        private Requirement_Proto CookedDish(KitchenType_Proto type)
        {
            List<int> pasted = _kitchen.PastedExperimentalCellsToBeCooked.Select(x => x.Toll.Element).OrderBy(x => x).ToList();
            KitchenRecipeType_Proto recipe = _server.AdminData.KitchenRecipeTypes.Find(r => r.StageId == _kitchen.CurrentStageItem.TypeId
                && r.CellTypes.Select(x => x.Toll.Element).OrderBy(x => x).SequenceEqual(pasted));
            Requirement_Proto dish = recipe != null ? recipe.Reward.Find(r => _server.AdminData.ResourceTypes.Exists(t => t.Id == r.Element && t.Subtype == ResourceSubtypes.KITCHEN_DISH)) : null;
            return new Requirement_Proto { Type = RequirementType.RESOURCE, Element = dish != null ? dish.Element : type.SaladResourceType, Count = 1 };
        }

        private KitchenRecipeItem_Proto NewRecipeOfTheDay(KitchenRecipeItem_Proto old)
        {
            KitchenRecipeItem_Proto recipe = new KitchenRecipeItem_Proto { Id = _server.NextId(), Type = old.Type, State = StructureState.LOCKED };
            recipe.CellItems.AddRange(old.CellItems.Select(x => new KitchenRecipeCellItem_Proto { Number = x.Number }));
            recipe.RewardForHelp.AddRange(old.RewardForHelp);
            return recipe;
        }
    }
}
