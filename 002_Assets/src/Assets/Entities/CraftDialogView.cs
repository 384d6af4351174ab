/*
 * Holds the inspector-assigned references of the craft dialog, grouped by Header attributes into
 * common controls, the characters panel and the crafts panel. It has no logic of its own, so
 * whatever drives the dialog reads and wires these fields. The array fields, such as Tabs,
 * CharacterBuffs and SpellsGrid, take their lengths from what is assigned in the editor.
 */
using UnityEngine;

namespace Assets.Entities
{
    public class CraftDialogView : MonoBehaviour
    {
        [Header("Common")]
        public UIButton CloseButton;
        public UIButton[] Tabs;
        public GameObject CharactersPanel;
        public GameObject CraftsPanel;

        [Header("Characters")]
        public UIButton LeftButton;
        public UIButton RightButton;
        public Transform ParentOfCharacter;
        public CharacterForCraftView[] ViewSprites;
        public CharacterForCraftView InvisibleSprite;
        public GameObject Container;
        public UISprite CraftIcon;
        public GameObject GoldenBorder;
        public UIButton DeleteCraftFromCharacterButton;
        public UISlider[] CharacterBuffs;
        public UISlider[] CharacterBuffsAdditional;

        [Header("Crafts")]
        public UIGrid[] SpellsGrid;
        public UILocalize Name;
        public UISprite Icon;
        public UILocalize Description;
        public UILabel[] Buffs;
        public GameObject[] GoldenBorders;
        public UIGrid GraftsForCollect;
        public UIButton Claim;
    }
}
