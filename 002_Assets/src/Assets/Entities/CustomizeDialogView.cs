/*
 * Runs the customize dialog's screen for one selected character. FillView builds a button per
 * customizable character and selects one. Selecting a character rebuilds the style buttons, and
 * Refresh rebuilds the element buttons, filtered by the chosen style, and then the widgets. Buy,
 * unlock, save, equip and selection requests go out as events, while reward collection and marking
 * elements as seen go straight to the player's CustomizeManagerItem. While the view is enabled,
 * that manager's update and new-item events re-run Refresh, so the grids and widgets follow the
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.NGUIUtils;
using UnityEngine;

namespace Assets.Entities
{
    /// <summary>
    /// View of the customize dialog: characters, styles and set elements to try on, buy or unlock,
    /// the outfit save and the reward of a fully assembled set.
    /// </summary>
    public class CustomizeDialogView : MonoBehaviour
    {
        [Header("Common")]
        public UIButton CloseButton;
        public UIButton SaveOutfitButton;
        public UITexture CharacterTexture;

        [Header("Characters")]
        public UIGrid CharactersGrid;
        public GameObject CharacterButtonPrefab;

        [Header("Styles")]
        public UIGrid StylesGrid;
        public GameObject StyleButtonPrefab;

        [Header("Set elements")]
        public UIGrid ElementsGrid;
        public GameObject ElementButtonPrefab;
        public CustomizeBuyWidgetView BuyWidget;
        public CustomizeUnlockWidgetView UnlockWidget;

        [Header("Full set")]
        public UIButton CollectRewardButton;

        public event Action OnCloseButtonClicked;
        public event Action<CharacterItem> OnSaveOutfitButtonClicked;
        public event Action<CharacterItem> OnCharacterSelected;
        public event Action<CharacterItem, SetElementType> OnEquipCharacterWithElement;
        public event Action<SetElementItem> OnBuyButtonClicked;
        public event Action<SetElementItem> OnUnlockButtonClicked;
        public event Action<CustomizeStyle, CharacterItem> OnStyleSelected;

        /// <summary>
        /// The selection state: _character is null until the first selection, a null _selectedStyle
        /// means elements of every style are listed, and _selectedElement decides which widget
        /// shows.
        /// </summary>
        private CharacterItem _character;
        private CustomizeStyle _selectedStyle;
        private SetElementItem _selectedElement;
        /// <summary>
        /// Buttons created at runtime; this view owns them, destroys them and rebuilds them on each
        /// fill.
        /// </summary>
        private readonly List<CustomizeCharacterButtonView> _characterButtons = new List<CustomizeCharacterButtonView>();
        private readonly List<UIButton> _styleButtons = new List<UIButton>();
        private readonly List<UIButton> _elementButtons = new List<UIButton>();

        private CustomizeManagerItem Manager
        {
            // Read anew on every access, so the view always talks to the manager currently held in
            // the player's observed data.
            get { return Toolbox.Instance.PlayerObserverData.CustomizeManagerItem; }
        }

        private void Awake()
        {
            // Each button plays the click sound before acting.
            CloseButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                if (OnCloseButtonClicked != null)
                {
                    OnCloseButtonClicked();
                }
            }));
            SaveOutfitButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                // Without a selected character the save click does nothing.
                if (_character != null && OnSaveOutfitButtonClicked != null)
                {
                    OnSaveOutfitButtonClicked(_character);
                }
            }));
            CollectRewardButton.onClick.Add(new EventDelegate(() =>
            {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                // The reward is collected directly through the manager, not through an event, and
                // only for the first set found with an unclaimed reward.
                CustomizeSetItem set = FindSetWithUncollectedReward();
                if (set != null)
                {
                    Manager.CollectReward(set);
                }
            }));
            // The widget callbacks are assigned rather than added, so they replace any earlier
            // handler, and they pass on only a selected element.
            BuyWidget.OnBuyButtonClicked = () =>
            {
                if (_selectedElement != null && OnBuyButtonClicked != null)
                {
                    OnBuyButtonClicked(_selectedElement);
                }
            };
            UnlockWidget.OnUnlockButtonClicked = () =>
            {
                if (_selectedElement != null && OnUnlockButtonClicked != null)
                {
                    OnUnlockButtonClicked(_selectedElement);
                }
            };
        }

        private void OnEnable()
        {
            // Paired with OnDisable, so a hidden dialog gets no updates and leaves no handlers on
            // the manager.
            Manager.OnUpdateView += Refresh;
            Manager.OnNewItemAdded += HandleOnNewItemAdded;
        }

        private void OnDisable()
        {
            Manager.OnUpdateView -= Refresh;
            Manager.OnNewItemAdded -= HandleOnNewItemAdded;
        }

        public void FillView(CharacterItem character)
        {
            var typeManager = Toolbox.Instance.AdminData.CustomizeManagerType;
            // A character is listed only when its type is not marked uncustomizable and has at
            // least one set.
            List<CharacterItem> characters = Toolbox.Instance.DynamicData.CharacterItems.Rows.Values
                .Where(x => !typeManager.UncustomizableCharacterTypeIds.Contains(x.CharacterType.Id)
                            && typeManager.GetSetsForCharacter(x.CharacterType.Id).Count > 0)
                .ToList();

            for (int i = 0; i < _characterButtons.Count; i++)
            {
                Destroy(_characterButtons[i].gameObject);
            }
            _characterButtons.Clear();
            for (int i = 0; i < characters.Count; i++)
            {
                var button = NGUITools.AddChild(CharactersGrid.gameObject, CharacterButtonPrefab).GetComponent<CustomizeCharacterButtonView>();
                button.SetView(characters[i]);
                button.SetActive(true);
                button.OnCharacterButtonClicked = SelectCharacter;
                _characterButtons.Add(button);
            }
            CharactersGrid.repositionNow = true;

            // Falls back to the first listed character; with no characters listed, FirstOrDefault
            // gives null and SelectCharacter leaves the previous selection in place.
            SelectCharacter(character != null ? character : characters.FirstOrDefault());
        }

        private void SelectCharacter(CharacterItem character)
        {
            if (character == null)
            {
                return;
            }
            _character = character;
            // A new character starts with no style filter and no element, so elements of all
            // styles are listed and no buy or unlock widget shows.
            _selectedStyle = null;
            _selectedElement = null;
            if (OnCharacterSelected != null)
            {
                // Listeners hear of the selection before the styles and elements are rebuilt.
                OnCharacterSelected(character);
            }
            FillStyles();
            Refresh();
        }

        private void FillStyles()
        {
            ClearButtons(_styleButtons);
            var typeManager = Toolbox.Instance.AdminData.CustomizeManagerType;
            List<CustomizeStyle> styles = typeManager.Styles.Values
                .Where(x => x.Sets.Exists(s => s.CharacterTypeId == _character.CharacterType.Id))
                .ToList();
            for (int i = 0; i < styles.Count; i++)
            {
                // A fresh local per iteration, so each click handler keeps its own style.
                CustomizeStyle style = styles[i];
                UIButton button = NGUITools.AddChild(StylesGrid.gameObject, StyleButtonPrefab).GetComponent<UIButton>();
                button.GetComponentInChildren<UISprite>().SetSprite(style.StyleIconSpriteName);
                button.onClick.Add(new EventDelegate(() =>
                {
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                    _selectedStyle = style;
                    _selectedElement = null;
                    if (OnStyleSelected != null)
                    {
                        OnStyleSelected(style, _character);
                    }
                    Refresh();
                }));
                _styleButtons.Add(button);
            }
            StylesGrid.repositionNow = true;
        }

        private void FillElements()
        {
            ClearButtons(_elementButtons);
            var typeManager = Toolbox.Instance.AdminData.CustomizeManagerType;
            List<SetElementItem> elements = Manager.GetElementsForCharacter(_character);
            for (int i = 0; i < elements.Count; i++)
            {
                SetElementItem element = elements[i];
                CustomizeSetType set = typeManager.FindSetBySetElementId(element.SetElementType.Id);
                // With a style chosen, an element whose set cannot be found or belongs to another
                // style is skipped; with no style chosen, every element of the character is
                // listed.
                if (_selectedStyle != null && (set == null || set.CustomizeStyle.Id != _selectedStyle.Id))
                {
                    continue;
                }
                UIButton button = NGUITools.AddChild(ElementsGrid.gameObject, ElementButtonPrefab).GetComponent<UIButton>();
                button.GetComponentInChildren<UISprite>().SetSprite(element.SetElementType.PrefabForUIName);
                button.onClick.Add(new EventDelegate(() =>
                {
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                    SelectElement(element);
                }));
                _elementButtons.Add(button);
            }
            ElementsGrid.repositionNow = true;
        }

        private void SelectElement(SetElementItem element)
        {
            _selectedElement = element;
            // The manager is asked to mark the element as seen only on its first selection.
            if (!element.Reviewed)
            {
                Manager.ViewNewSetElement(element);
            }
            if (OnEquipCharacterWithElement != null)
            {
                OnEquipCharacterWithElement(_character, element.SetElementType);
            }
            // Only the widgets change; the element grid is not rebuilt.
            UpdateWidgets();
        }

        private void Refresh()
        {
            if (_character == null)
            {
                return;
            }
            // The selected character's button gets the select sprite, and each button shows
            // whether its character has new items.
            for (int i = 0; i < _characterButtons.Count; i++)
            {
                CustomizeCharacterButtonView button = _characterButtons[i];
                if (button.Character != null)
                {
                    button.SetActiveSelectSprite(button.Character == _character);
                    button.SetNewItems(Manager.CheckCharacterHasNewItem(button.Character));
                }
            }
            FillElements();
            UpdateWidgets();
        }

        private void HandleOnNewItemAdded(SetElementItem element)
        {
            // The added element itself is not used; the whole view is refreshed.
            Refresh();
        }

        private void UpdateWidgets()
        {
            SetElementItem element = _selectedElement;
            // needToGet holds when an element is selected and not yet received. A locked element
            // is one the player still needs, has not unlocked, and whose type is locked by level.
            // Four cases follow: no element or a received one shows neither widget, a locked one
            // shows the unlock widget, and any other shows the buy widget.
            bool needToGet = element != null && !element.Received;
            bool isLocked = needToGet && !element.Unlocked
                            && element.SetElementType.IsLockedByLevel;

            UnlockWidget.SetActive(isLocked);
            BuyWidget.SetActive(needToGet && !isLocked);
            if (isLocked)
            {
                UnlockWidget.SetView(element.SetElementType.Id, element.SetElementType.UnlockPrice.Count, element.SetElementType.LevelForAvailable);
            }
            else if (needToGet)
            {
                BuyWidget.SetView(element.SetElementType.Id);
            }

            // The outfit can be saved only when every element being viewed is received. For
            // example, with two elements viewed and one of them not received, the button hides; a
            // null or empty list keeps it shown.
            bool canBeSaved = true;
            List<SetElementType> viewing = _character.GetCurrnetlyViewingSetElements();
            for (int i = 0; viewing != null && i < viewing.Count; i++)
            {
                canBeSaved &= Manager.GetSetElementItem(viewing[i]).Received;
            }
            SaveOutfitButton.gameObject.SetActive(canBeSaved);
            // The collect button shows while the character has a fully assembled set with an
            // unclaimed reward.
            CollectRewardButton.gameObject.SetActive(FindSetWithUncollectedReward() != null);
        }

        private CustomizeSetItem FindSetWithUncollectedReward()
        {
            List<CustomizeSetItem> sets = Manager.GetSetsForCharacter(_character);
            // Returns the first match in the manager's order, or null when there is none.
            return sets.Find(x => !x.RewardForSetReceived && x.CustomizeSetType.IsFullyAssembled);
        }

        private void ClearButtons(List<UIButton> buttons)
        {
            for (int i = 0; i < buttons.Count; i++)
            {
                // Unity destroys the objects at the end of the frame, but the list is emptied now
                // so no stale button is reused.
                Destroy(buttons[i].gameObject);
            }
            buttons.Clear();
        }

        public void Block(bool willBeBlocked)
        {
            // Only the controls present at the time of the call are switched; buttons created
            // later by a refill start in their default state.
            CloseButton.EnableButton(!willBeBlocked);
            SaveOutfitButton.EnableButton(!willBeBlocked);
            CollectRewardButton.EnableButton(!willBeBlocked);
            BuyWidget.Block(willBeBlocked);
            UnlockWidget.Block(willBeBlocked);
            for (int i = 0; i < _characterButtons.Count; i++)
            {
                _characterButtons[i].Block(willBeBlocked);
            }
            for (int i = 0; i < _styleButtons.Count; i++)
            {
                _styleButtons[i].EnableButton(!willBeBlocked);
            }
            for (int i = 0; i < _elementButtons.Count; i++)
            {
                _elementButtons[i].EnableButton(!willBeBlocked);
            }
        }
    }
}
