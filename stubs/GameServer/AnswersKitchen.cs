// Stand-in for the game server: the KITCHEN answers. The server keeps the player's kitchen (from the
// player's data) for the session and hands back its stage, the dish an experiment cooked (the dish of
// the stage's recipe made of the pasted resources, else the kitchen's salad), the recipes of the day
// as they now stand (a card cooked, sped up, helped or thanked; a new card for one collected or
// removed; new cards on refresh) and a new bonus quest for one collected.
using System.Collections.Generic;
using System.Linq;
using Assets.Common;
using Assets.Entities;

namespace GameServer
{
    public partial class ClientSession
    {
        private KitchenItem_Proto _kitchen;

        private void AnswerKitchen(KitchenMessage_Proto message)
        {
            if (_kitchen == null)
            {
                _kitchen = _server.ReadPlayerData().KitchenItem;
            }
            KitchenType_Proto type = _server.AdminData.KitchenType;
            KitchenRecipeItem_Proto recipe = _kitchen.RecipesOfDay.Find(x => x.Id == message.RecipeId);
            KitchenRecipeCellItem_Proto cell = recipe != null ? recipe.CellItems.Find(x => x.Number == message.RecipeCellNumber) : null;
            switch (message.Function)
            {
                case KitchenFunction.KITCHEN_EXPERIMENTAL_MAKE:
                    _kitchen.PastedExperimentalCellsToBeCooked = new List<KitchenRecipeCellType_Proto>(message.ExperimentalCells);
                    break;
                case KitchenFunction.KITCHEN_EXPERIMENTAL_ACCELERATE:
                    message.NewStartTime = Now() - type.ExperimentRecipeDelayTime;
                    message.Dish = CookedDish(type);
                    break;
                case KitchenFunction.KITCHEN_EXPERIMENTAL_DISH_READY:
                    message.Dish = CookedDish(type);
                    break;
                case KitchenFunction.KITCHEN_EXPERIMENTAL_READ_NEW_STAGE_MESSAGE:
                    _kitchen.CurrentStageItem.PlayerHaveReadNewStageText = true;
                    break;
                case KitchenFunction.KITCHEN_EXPERIMENTAL_NEW_STAGE:
                    {
                        List<KitchenStageType_Proto> stages = _server.AdminData.KitchenStageTypes;
                        int index = stages.FindIndex(x => x.Id == _kitchen.CurrentStageItem.TypeId);
                        _kitchen.CurrentStageItem = new KitchenStageItem_Proto { TypeId = stages[(index + 1) % stages.Count].Id, StartTime = Now() };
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
                case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_CANCEL:
                    _kitchen.RecipesOfDay[_kitchen.RecipesOfDay.IndexOf(recipe)] = NewRecipeOfTheDay(recipe);
                    break;
                case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_REFRESH:
                    _kitchen.StartTimeForRefresh = Now();
                    message.NewStartTime = _kitchen.StartTimeForRefresh;
                    _kitchen.RecipesOfDay = _kitchen.RecipesOfDay.Select(NewRecipeOfTheDay).ToList();
                    break;
                case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_CLAIM_QUEST:
                    _kitchen.Quest = new KitchenBonusQuestItem_Proto { Type = _kitchen.Quest.Type };
                    _kitchen.Quest.Reward.AddRange(_server.ReadPlayerData().KitchenItem.Quest.Reward);
                    message.Quest = _kitchen.Quest;
                    break;
                case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_CALL_HELP:
                    cell.CalledForHelp = true;
                    break;
                case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_THANK_LETTER:
                    cell.ThankedForHelp = true;
                    break;
                case KitchenFunction.KITCHEN_RECIPE_OF_THE_DAY_PUT_INGREDIENT_TO_FRIEND_RECIPE_CELL:
                    {
                        PlayerDataItem_Proto player = _server.ReadPlayerData().PlayerDataItem;
                        cell.Helper = new FriendableItem_Proto { Id = new UserId_Proto { Type = UserIdType.USER_INTERNAL_ID, Value = message.Friend }, Name = player.PlayerNickName, Level = player.Level };
                        break;
                    }
            }
            message.CurrentStageItem = _kitchen.CurrentStageItem;
            message.Recipes = _kitchen.RecipesOfDay;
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
            KitchenRecipeItem_Proto recipe = new KitchenRecipeItem_Proto { Id = _server.NextId(), Type = old.Type, State = StructureState.COMPLETE };
            recipe.CellItems.AddRange(old.CellItems.Select(x => new KitchenRecipeCellItem_Proto { Number = x.Number }));
            recipe.RewardForHelp.AddRange(old.RewardForHelp);
            return recipe;
        }
    }
}
