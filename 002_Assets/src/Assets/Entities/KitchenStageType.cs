using Assets.Arch.Mvc;
using Assets.Common;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Entities
{
    public class KitchenStageType : Type
    {
        public KitchenStageType(KitchenStageType_Proto proto)
        {
            Id = proto.Id;
            Name = proto.Name;
            TimeDuration = proto.TimeDuration;
        }

        public int Id { get; private set; }
        public int TimeDuration { get; private set; }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            var item = obj as KitchenStageType;
            if (item == null)
            {
                return false;
            }

            return item.Id == Id;
        }
        public override int GetHashCode()
        {
            return Id;
        }



        List<KitchenRecipeType> _kitchenRecipeTypes;
        public List<KitchenRecipeType> GetStageRecipes()
        {
            if (_kitchenRecipeTypes == null)
            {
                _kitchenRecipeTypes = new List<KitchenRecipeType>();

                var krt = MonoSingleton<Toolbox>.Instance.AdminData.KitchenRecipeTypes;
                var items = from k in krt.Rows.Values
                            where k.StageId == Id
                            select k as KitchenRecipeType;
                if (items != null && items.Count() > 0)
                {
                    _kitchenRecipeTypes.AddRange(items);
                }
            }
            return _kitchenRecipeTypes;
        }

        public KitchenRecipeType FindClosestRecipeTypeByIngredients(List<KitchenRecipeCellType> ingredientResources)
        {
            // Подразделить ингредиенты 
            // в отдельные списки
            List<KitchenRecipeCellType> elementCells = ingredientResources.FindAll(c => c.Toll.ResourceType.IsElementType());
            List<KitchenRecipeCellType> ingredients = ingredientResources.FindAll(c => !c.Toll.ResourceType.IsElementType());

            if (elementCells == null || ingredients == null)
            {
                SystemInformationController.Error(Message.MessageModule.KITCHEN, "NO elements or ingredients in recipe");
                return null;
            }

            // Скорее всего, маловероятно, что будет передаваться порядок отличный от Element -> Salad
            // Поэтому не сортируем Element, как Ingredient
            // Ingredient сортируем, потому что там не важно, в каком порядке их бросают в миску
            ingredients.Sort((a, b) => a.Number - b.Number);


            // Переменные для определения наиболее подходящего рецепта среди листа в стадии
            int         maxMatchCount = 0; // Количество совпадений
            KitchenRecipeType recipeType = null; // Тип рецепта с наибольшим количеством совпадений

            // Идем по рецептам в стадии и отсчитываем, сколько значений совпадает
            List<KitchenRecipeType> stageRecipes = GetStageRecipes();
            for (int i = 0; i < stageRecipes.Count; i++)
            {
                KitchenRecipeType kitchenRecipeType = stageRecipes[i];

                // Подразделить CellTypes рецепта на Element и Ingredient
                List<KitchenRecipeCellType> recipeElementCells = kitchenRecipeType.CellTypes.FindAll(c => c.Toll.ResourceType.IsElementType());
                List<KitchenRecipeCellType> recipeIngredients = kitchenRecipeType.CellTypes.FindAll(c => !c.Toll.ResourceType.IsElementType());

                if (recipeElementCells == null || recipeIngredients == null)
                {
                    SystemInformationController.Error(Message.MessageModule.KITCHEN, "NO elements or ingredients in recipe with type id: " + kitchenRecipeType.Id);
                    return null;
                }
                recipeIngredients.Sort((a, b) => a.Number - b.Number);


                // Количество совпадений для рецепта 
                int matchCount = 0;
                
                // Идем по элементам и вычитаем, пока не кончатся элементы из входного списка
                List<KitchenRecipeCellType> remainingElementCells = new List<KitchenRecipeCellType>(elementCells);
                for (int j = remainingElementCells.Count - 1; j >= 0; j--)
                {
                    var indexFound = recipeElementCells.FindIndex(r => r.Toll.IsTypeAndElementEqual(remainingElementCells[j].Toll));
                    if (indexFound >= 0)
                    {
                        matchCount++;

                        remainingElementCells.RemoveAt(j);
                        recipeElementCells.RemoveAt(indexFound);
                    }
                }

                // Если количество ингредиентов сходится
                // Идем по рецепту и ищем, сколько ингредиентов питают с тем же самым порядком
                if (ingredients.Count == recipeIngredients.Count)
                {
                    for (var j = 0; j < recipeIngredients.Count; j++)
                    {
                        var recipeIngredient = recipeIngredients[j];
                        var recipeResourceType = recipeIngredient.Toll.ResourceType;
                        if (recipeResourceType != null && recipeResourceType.Equals(ingredients[j].Toll.ResourceType))
                        {
                            matchCount++;
                        }
                    }
                }

                // Если у нас количество совпадений не меньше предыдущего
                // совпадения
                if (matchCount >= maxMatchCount)
                {
                    maxMatchCount   = matchCount;
                    recipeType      = kitchenRecipeType;
                }
            }

            return recipeType;
        }
    }
}
