using UnityEngine;

namespace Assets.Entities
{
    public class TeaRecipeDialogItemView : MonoBehaviour
    {
        // Кнопка
        public UIButton ButtonSprite;
        // Плашка об открытости рецепта
        public UISprite CheckSprite;
        // Иконка, показывающая количество чая
        public UISprite AmountSprite;
        // Надпись с количеством чая
        public UILabel AmountLabel;
        // Иконка чая
        public UISprite TeaSprite;

        public GameObject NewItemMarkObject;

        // Ссылка на контроллер/данные для кнопи
        [HideInInspector]
        public Assets.Entities.TeaItem Tea;
    }
}
