/*
 * Dialog model for announcing a newly unlocked tea recipe or craft element. The constructor wraps
 * the display name, the icon sprite and the action to run when the dialog finishes into a Data
 * object. A switch on the type inside Data picks the localization keys and ribbon colours.
 */
using Assets.Arch.Mvc;
using System;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// Item нужный для того, что бы показать игроку новый элемент библиотеки, с
    /// простой информацией по нему и кнопкой, ведущей на библиотеку.
    /// Хранит модель.
    /// </summary>
    public class NewItemOpenedItem : DialogItem
    {
        /// <summary>
        /// Данные для окна.
        /// </summary>
        public Data ViewData;

        /// <summary>
        /// Data takes the icon before the name, the reverse of this constructor's parameter order.
        /// </summary>
        public NewItemOpenedItem(Type type, string itemName, string iconSpriteName, Action finishAction) : base(true, Background.GeneralWhite)
        {
            ViewData = new Data(type, iconSpriteName, itemName, finishAction);
        }

        /// <summary>
        /// Данные для заполнения окна.
        /// </summary>
        public class Data
        {
            public Data(Type type, string iconSpriteName, string itemName, Action finishAction)
            {
                IconName = iconSpriteName;
                ItemName = itemName;
                FinishAction = finishAction;
                // Only the two enum values are handled. Any other value leaves both keys null and
                // both colours at their default.
                switch (type)
                {
                    case Type.TeaRecipe:
                        TitleKey = "Title_txt_library_new_tea_discovered";
                        DoActionButtonKey = "Title_txt_library_make_tea";
                        MainRibbonColor = default(Color).FromHex("7bad16ff");
                        // Both types use the same colour for the title ribbon and the main ribbon.
                        TitleRibbonColor = MainRibbonColor;
                        break;
                    case Type.CratElement:
                        TitleKey = "Title_txt_laboratory_new_craft_made";
                        DoActionButtonKey = "Laboratory_12";
                        MainRibbonColor = default(Color).FromHex("08b6b8ff");
                        TitleRibbonColor = MainRibbonColor;
                        break;
                }
            }            
            public string TitleKey { get; private set; }
            public string DoActionButtonKey { get; private set; }            
            public Color MainRibbonColor { get; private set; }
            public Color TitleRibbonColor { get; private set; }
            public string IconName { get; private set; }
            public string ItemName { get; private set; }
            public Action FinishAction { get; private set; }
        }

        public enum Type
        {
            TeaRecipe,
            CratElement
        }
    }
}
