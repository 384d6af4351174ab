/*
 * Runs the laboratory dialog, which has two tabs. On the characters tab, owned craft items are
 * dragged onto a selected character. On the crafts tab, every craft type is listed with its
 * requirements and a claim button. The constructor loads prefabs and subscribes to three events of
 * the laboratory item, Instantiate wires the UI and builds both tabs, and Destroy unsubscribes.
 * Wearing, removing and assembling are staged in local collections before the laboratory item is
 * called, and the item's callbacks clear that staging and refresh the panels. A three-slot
 * character carousel slides with a DOTween sequence, and _moveProcess blocks overlapping moves and
 * closing while it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Events;
using Assets.Arch.Mvc;
using Assets.Common;
using Assets.NGUIUtils;
using DG.Tweening;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities
{
    /// <summary>
    /// Представляет собой контроллер диалогового окна "Лаборатория"
    /// </summary>
    public class LaboratoryDialogController : DialogController
    {
        /// <summary>
        /// Tutorial hand that moves from the first owned-craft cell to the character slot. It is
        /// created by FillTutorial part 1 and destroyed in ClearDialog or when a craft is put on a
        /// character during the tutorial.
        /// </summary>
        private MovingHandleDynamic _tapToMakeNewCraft;

        /// <summary> "Сценарий" диалогового окна курфтов </summary>
        private CraftDialogView _craftDialogScriptView;

        /// <summary> Список курфтов, отображаемых во вкладке создания </summary>
        private List<CraftType> _selectedCrafts;

        /// <summary> Выбранный на данный момент курфт </summary>
        private CraftType _currentCraft;

        /// <summary> Префаб ячейки курфта </summary>
        private GameObject _craftCellPrefab;

        /// <summary> Данные текущего персонажа </summary>
        private CharacterData _currentCharacter;

        /// <summary> Флаг начала процесса перемещения между персонажами </summary>
        private bool _moveProcess;

        #region sprites settings

        //сама ячейка крафта
        private const string _craftCell = "SpellGridItem";

        /// <summary> константа количества уровней для определения золотой границы </summary>
        private const int _numberOfEpicLevel = 3;

        #region ribbon senttings

        /// <summary>
        /// Sprite and localization names for the carousel ribbon. FillVisibleSprites picks this set
        /// when a character is BUSY.
        /// </summary>
        private const string _busyBackgroundRibbon = "trade_delete_ribbon_color";
        private const string _busyAngleRibbon = "trade_delete_ribbn";
        private const string _busyLocked = "Anticipation";
        private const string _busyDescription = "Title_txt_laboratory_hero_busy";

        /// <summary>
        /// This set is used for every state other than BUSY, including FREE; for FREE characters
        /// the locked panel holding the ribbon is hidden anyway.
        /// </summary>
        private const string _blockedBackgroundRibbon = "Red_ribbon_bg";
        private const string _blockedAngleRibbon = "Red_ribbon_fin";
        private const string _blockedLocked = "Locked";
        private const string _blockedDescription = "Title_txt_laboratory_hero_opende_soon";

        #endregion ribbon

        #endregion sprites settings

        /// <summary> Список стадированных курфтов  </summary>
        private Dictionary<CharacterItem, CraftType> _charsAndTheirCraftStagedToWear;

        /// <summary> Список стадированных курфтов для создания </summary>
        private List<CraftType> _craftsStagedToBeCrafted;

        /// <summary> Стэйджированный курфт был положен в ячейку занятую другим курфтом (смысл флага в том, чтобы срефрешить отображаемую на персонаже информацию о выбранном курфте лишь когда все курфты были положены/убраны) </summary>
        private bool _otheCraftWasStagedToBeAddedToCharSlot;

        /// <summary> Список всех отображаемых персонажей в диалоге</summary>
        private List<CharacterData> _displayedCharacters = new List<CharacterData>();

        /// <summary> Цвет в который красится полученные курфтами бонусы положительного влияния </summary>
        private Color _goodInfluenceColor = new Color32(144, 224, 18, 255);

        /// <summary> Цвет в который красится полученные курфтами бонусы отрицательного влияния </summary>
        private Color _badInfluenceColor = new Color32(222, 88, 41, 255);

        /// <summary>
        /// Private, so instances come only from CreateDialog. The UI prefab name comes from the
        /// laboratory type, and the handlers added here are removed again in Destroy through the
        /// TempleDialogItem cast.
        /// </summary>
        private LaboratoryDialogController(LaboratoryItem item, Controller parent)
            : base(item.AsDialogItem, parent)
        {
            Prefab = Resources.Load<GameObject>(item.LaboratoryType.PrefabForUIName);
            _craftCellPrefab = Resources.Load<GameObject>(_craftCell);
            _charsAndTheirCraftStagedToWear = new Dictionary<CharacterItem, CraftType>();
            _craftsStagedToBeCrafted = new List<CraftType>();

            // These three callbacks end the staging started by ClearDialog-independent actions:
            // assembling a claimed craft, and putting a craft on or taking it off a character.
            item.OnCraftAssembled += OnCraftAssembledHandler;
            item.OnCraftWasPutOnCharacter += OnCraftWasPutOnCharacterHandler;
            item.OnCraftWasTakenOff += OnCraftWasTakenOffHandler;
        }

        /// <summary>
        /// Создать диалоговое окно "Лаборатория"
        /// </summary>
        /// <param name="item">Айтем лаборатории</param>
        /// <param name="parent">Родительский контроллер</param>
        /// <returns>Диалоговое окно "Лаборатория"</returns>
        public static LaboratoryDialogController CreateDialog(LaboratoryItem item, Controller parent)
        {
            // If a laboratory dialog is already open, that instance is returned and the item and
            // parent arguments are ignored. The result is null if the found dialog is not a
            // LaboratoryDialogController.
            LaboratoryDialogController controller = null;
            bool dialogExist = MonoSingleton<Toolbox>.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(LaboratoryDialogController));
            if (dialogExist)
            {
                controller = MonoSingleton<Toolbox>.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(LaboratoryDialogController)) as LaboratoryDialogController;
            }
            else
            {
                controller = new LaboratoryDialogController(item, parent);
            }
            return controller;
        }

        /// <summary>
        /// Созадать окно курфтов
        /// </summary>
        /// <returns>Создалось ли окно курфтов</returns>
        public override bool Instantiate()
        {
            // The order of these calls matters. LinkEvents fetches the view first.
            // FillCharacterPanel sets _currentCharacter, which FillCraftsToGrid(0) reads.
            // FillCrafts builds _selectedCrafts, which ChangeTab reads when tab 1 is opened.
            bool isCreated = base.Instantiate();
            if (isCreated)
            {
                LinkEvents();
                FillCharacterPanel();
                FillCrafts();
                ChangeTab(0);
            }

            return isCreated;
        }

        #region model

        /// <summary> Убивает диалоговое окно </summary>
        /// <param name="item">item (можно просто null)</param>
        public override void Destroy(Item item = null)
        {
            // Unsubscribes the same three handlers added in the constructor, so the laboratory
            // item no longer calls into a destroyed dialog.
            var temple = (Item as TempleDialogItem).TempleItem as LaboratoryItem;
            if (temple != null)
            {
                temple.OnCraftAssembled -= OnCraftAssembledHandler;
                temple.OnCraftWasPutOnCharacter -= OnCraftWasPutOnCharacterHandler;
                temple.OnCraftWasTakenOff -= OnCraftWasTakenOffHandler;
            }

            base.Destroy(item);
        }

        #endregion

        #region controller

        /// <summary>
        /// Переписывает методы привязки событий
        /// </summary>
        public override void LinkEvents()
        {
            base.LinkEvents();

            // The view component is fetched lazily here and in most methods, so whichever method
            // runs first after instantiation finds it.
            if (_craftDialogScriptView == null)
                _craftDialogScriptView = GameObject.GetComponent<CraftDialogView>();

            _craftDialogScriptView.CloseButton.onClick.Add(new EventDelegate(CloseWindow));
            // Removes every CraftDroppedIntoEvent listener on the global dispatcher, not only this
            // dialog's, before registering AddCraftToCharacter. Exactly one handler of this type
            // stays registered.
            GlobalEventDispatcher.Instance.RemoveEventListeners<CraftDroppedIntoEvent>();
            GlobalEventDispatcher.Instance.AddEventListener<CraftDroppedIntoEvent>(AddCraftToCharacter);

            _craftDialogScriptView.Tabs[0].onClick.Add(new EventDelegate(() => ChangeTab(0)));
            _craftDialogScriptView.Tabs[1].onClick.Add(new EventDelegate(() => ChangeTab(1)));

            // The left arrow passes 1 and MoveCharacter selects index minus direction, so left
            // goes to the previous character and right to the next. The click sound plays even
            // when a move is already running and the call is ignored.
            _craftDialogScriptView.LeftButton.onClick.Add(new EventDelegate(() =>
            {
                MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
                MoveCharacter(1);
            }));

            _craftDialogScriptView.RightButton.onClick.Add(new EventDelegate(() =>
            {
                MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
                MoveCharacter(-1);
            }));

            _craftDialogScriptView.DeleteCraftFromCharacterButton.onClick.Add(new EventDelegate(RemoveCraftFromCharacter));
        }

        /// <summary>
        /// Переписывает методы отвязки событий
        /// </summary>
        public override void UnLinkEvents()
        {
            base.UnLinkEvents();

            if (_craftDialogScriptView == null)
                _craftDialogScriptView = GameObject.GetComponent<CraftDialogView>();

            // Clear empties each button's whole onClick list, so handlers added elsewhere on these
            // buttons are removed too.
            _craftDialogScriptView.CloseButton.onClick.Clear();
            GlobalEventDispatcher.Instance.RemoveEventListeners<CraftDroppedIntoEvent>();
            _craftDialogScriptView.Tabs[0].onClick.Clear();
            _craftDialogScriptView.Tabs[1].onClick.Clear();
            _craftDialogScriptView.LeftButton.onClick.Clear();
            _craftDialogScriptView.RightButton.onClick.Clear();
            _craftDialogScriptView.DeleteCraftFromCharacterButton.onClick.Clear();
        }

        /// <summary>
        /// Скрыть лабаритное окно
        /// </summary>
        /// <param name="item">item (можно просто null)</param>
        public override void Hide(Item item = null)
        {
            (Parent as global::LaboratoryController).DeleteNVT();
            // The parent is expected to be the laboratory controller; its DeleteNVT runs before
            // the base hide.
            base.Hide(item);
        }

        /// <summary>
        /// Закрывает окно и перемещает к точке получения курфта
        /// </summary>
        /// <param name="type"> Тип курфта </param>
        public void MoveToLocation(CraftType type)
        {
            // The destination is resolved later in MoveToLocationPoint from _currentCraft, which
            // is set when the claim handler calls this. CloseWindow does nothing while a character
            // move animates.
            AddCloseCallback(MoveToLocationPoint);
            CloseWindow();
        }

        /// <summary>
        /// Очищает окно
        /// </summary>
        protected override void ClearDialog()
        {
            // Restores the default state: characters tab visible and every button re-enabled,
            // including those FillTutorial disabled. It also destroys the tutorial hand and each
            // character render controller created in FillCharacterPanel, removing from the front
            // until the list is empty.
            _craftDialogScriptView.CharactersPanel.SetActive(true);
            _craftDialogScriptView.CraftsPanel.SetActive(false);
            if (_tapToMakeNewCraft != null)
            {
                NGUITools.Destroy(_tapToMakeNewCraft.GameObject);
            }
            _craftDialogScriptView.CloseButton.EnableButton();
            _craftDialogScriptView.Tabs[0].EnableButton();
            _craftDialogScriptView.Tabs[1].EnableButton();
            _craftDialogScriptView.LeftButton.EnableButton();
            _craftDialogScriptView.RightButton.EnableButton();
            while (_displayedCharacters.Count > 0)
            {
                _displayedCharacters[0].DialogController.Destroy();
                _displayedCharacters.RemoveAt(0);
            }

            base.ClearDialog();
        }

        /// <summary>
        /// Изменить тап
        /// </summary>
        /// <param name="tabNumberToActivate">Номер активируемого тапа</param>
        public void ChangeTab(int tabNumberToActivate)
        {
            // Only 0 (characters) and 1 (crafts) are accepted; any other value is ignored without
            // a sound.
            if (tabNumberToActivate >= 0 && tabNumberToActivate <= 1)
            {
                MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");
                var flag = tabNumberToActivate == 0;
                _craftDialogScriptView.CharactersPanel.SetActive(flag);
                _craftDialogScriptView.CraftsPanel.SetActive(!flag);

                if (!flag)
                {
                    // Opening the crafts tab selects the first craft type. This requires
                    // FillCraftsToGrid(1) to have run and added at least one entry to
                    // _selectedCrafts.
                    ChangeCurrentCraft(_selectedCrafts[0]);
                }

                // Grid index matches tab number, and each grid's visible container sits two levels
                // above it in the hierarchy. repositionNow makes NGUI lay out the cells again on
                // the next update.
                for (int i = 0; i < _craftDialogScriptView.SpellsGrid.Length; i++)
                {
                    var grid = _craftDialogScriptView.SpellsGrid[i];
                    if (i == tabNumberToActivate)
                    {
                        grid.transform.parent.parent.gameObject.SetActive(true);
                        grid.repositionNow = true;
                    }
                    else
                    {
                        grid.transform.parent.parent.gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Снятие курфта с перса
        /// </summary>
        private void RemoveCraftFromCharacter()
        {
            // The character is staged with the craft it currently wears before TakeOffCraft runs.
            // While that entry exists, the slot and the owned-craft grid are drawn blocked.
            // OnCraftWasTakenOffHandler removes the entry unless a swap flag is set.
            LaboratoryItem temple = (Item as TempleDialogItem).TempleItem as LaboratoryItem;

            var workingCraftType = _currentCharacter.Item.WearedCraft;

            MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Click");

            if (_charsAndTheirCraftStagedToWear.ContainsKey(_currentCharacter.Item))
            {
                // Overwrites an existing staged entry instead of calling Add, which would throw on
                // a duplicate key.
                _charsAndTheirCraftStagedToWear[_currentCharacter.Item] = workingCraftType;
            }
            else
            {
                _charsAndTheirCraftStagedToWear.Add(_currentCharacter.Item, workingCraftType);
            }

            temple.TakeOffCraft(_currentCharacter.Item);

            UpdateCraftPanels();
        }

        #endregion

        #region view

        /// <summary>
        /// Заполнить ячейки курфтов
        /// </summary>
        private void FillCrafts()
        {
            // Grid 0 holds the player's owned craft items as draggable cells, and grid 1 holds all
            // craft types as clickable cells.
            FillCraftsToGrid(0);
            FillCraftsToGrid(1, false);
        }

        /// <summary>
        /// Сгенерировать ячейки
        /// </summary>
        /// <param name="index"> Индекс заполняемой сетки </param>
        /// <param name="isItem"> Заполнять ли имеющимися курфтами (иначе - всеми типами курфтов) </param>
        /// <exception cref="Exception"> Не найдены компоненты ячейки курфта </exception>
        private void FillCraftsToGrid(int index = 0, bool isItem = true)
        {
            LaboratoryItem temple = (Item as TempleDialogItem).TempleItem as LaboratoryItem;
            if (_craftDialogScriptView == null)
                _craftDialogScriptView = GameObject.GetComponent<CraftDialogView>();

            // Both grids are rebuilt from scratch on every fill, so cell order always reflects the
            // current data.
            RemoveGridChildren(_craftDialogScriptView.SpellsGrid[index]);

            if (isItem)
            {
                var tempList = MonoSingleton<Toolbox>.Instance.PlayerObserverData.CraftItems.Rows.Values.ToList();
                // Sorts ascending by element level, then walks from the end down, adding only
                // items with a non-zero count. It stops at the first level-1 entry or before index
                // 0. For example, levels [1,1,2,3] visit index 3, then index 2, then stop at index
                // 1, so higher levels appear first.
                tempList.Sort((x, y) => x.CraftType.ElementLevel.CompareTo(y.CraftType.ElementLevel));

                for (int i = tempList.Count - 1; i > 0 && tempList[i].CraftType.ElementLevel != 1; i--)
                {
                    if (tempList[i].Count != 0)
                    {
                        AddCraftToGrid(tempList[i], _craftDialogScriptView.SpellsGrid[index]);
                    }
                }
            }
            else
            {
                var tempList = MonoSingleton<Toolbox>.Instance.AdminData.CraftTypes.Rows.Values.ToList();

                // Orders by item state ascending, and within equal state by element level
                // descending. For example, two types in the same state with levels 2 and 3 give
                // level 3 first.
                tempList.Sort((x, y) =>
                {
                    if (x.FindItem().State == y.FindItem().State)
                    {
                        return -1 * x.ElementLevel.CompareTo(y.ElementLevel);
                    }
                    if (x.FindItem().State > y.FindItem().State)
                    {
                        return 1;
                    }
                    if (x.FindItem().State < y.FindItem().State)
                    {
                        return -1;
                    }
                    return -1;
                });

                // Rebuilt in the same order as the cells are added, and both skip level 1. A
                // cell's position in grid 1 therefore equals its index here, which the click
                // handler in AddCraftToGrid relies on.
                _selectedCrafts = new List<CraftType>();
                
                for (int i = 0; i < tempList.Count; i++)
                {
                    if (tempList[i].ElementLevel != 1)
                    {
                        AddCraftToGrid(tempList[i].FindItem(), _craftDialogScriptView.SpellsGrid[index], false);
                        _selectedCrafts.Add(tempList[i]);
                    }
                }
            }

            if (index == 0)
            {
                // The whole owned-craft grid is tinted and undraggable while the current character
                // has a staged entry. This requires _currentCharacter to be non-null.
                BlockGrid(_charsAndTheirCraftStagedToWear.ContainsKey(_currentCharacter.Item), _craftDialogScriptView.SpellsGrid[0]);
            }

            _craftDialogScriptView.SpellsGrid[index].repositionNow = true;
        }

        /// <summary>
        /// Добавить курфт в ячейку
        /// </summary>
        /// <param name="craftItem">Айтем курфта</param>
        /// <param name="uIGrid">ссылка на грид</param>
        /// <param name="canDrop">Можно ли перетаскивать курфт</param>
        private void AddCraftToGrid(CraftItem craftItem, UIGrid uIGrid, bool canDrop = true)
        {
            // Throws if the cell prefab lacks CraftCellView, and for draggable cells also if it
            // lacks the drag data component.
            GameObject craftCellView = NGUITools.AddChild(uIGrid.gameObject, _craftCellPrefab);
            CraftCellView cell = craftCellView.GetComponent<CraftCellView>();

            if (cell == null)
            {
                throw new Exception("Craft cell view missed!");
            }

            // The gold border is kept only for crafts at level _numberOfEpicLevel (3); all others
            // hide it.
            if (craftItem.CraftType.ElementLevel != _numberOfEpicLevel)
            {
                cell.Border.SetActive(false);
            }

            cell.CraftIcon.spriteName = craftItem.CraftType.PrefabForUIName;

            cell.CraftCount.text = craftItem.Count.ToString();

            if (canDrop)
            {
                // Draggable cells get their collider enabled and the craft type id written to the
                // drag data. This is the id a drop onto the character slot carries.
                CraftDragDropData combatSpell = craftCellView.GetComponentInChildren<CraftDragDropData>();
                if (combatSpell == null)
                    throw new Exception("Data script not found!");
                combatSpell.GetComponent<BoxCollider2D>().enabled = true;
                combatSpell.CraftTypeId = craftItem.CraftType.Id;
            }
            else
            {
                // Catalogue cells are dimmed to alpha 0.4 unless all requirements for that craft
                // are owned.
                if (craftItem.State != CraftItem.StateOfCraft.HAVE_ALL_CRAFTS)
                {
                    cell.CraftIcon.alpha = 0.4f;
                }

                // Outside the tutorial every cell is clickable. During the tutorial only a cell
                // that is the grid's first child right after being added gets a click handler.
                if (
                    !MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow ||
                    (MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow && uIGrid.GetChildList().Count <= 1)) {

                    // The index is looked up at click time from the cell's current place among the
                    // grid's children, and then mapped into _selectedCrafts.
                    craftCellView.GetComponentInChildren<UIButton>().onClick.Add(new EventDelegate(() => ChangeCurrentCraft(_selectedCrafts[uIGrid.GetChildList().IndexOf(craftCellView.transform)])));
                }
            }
        }

        /// <summary>
        /// Изменить выбранный на данный момент курфт
        /// </summary>
        private void ChangeCurrentCraft(CraftType craftType)
        {
            if (_craftDialogScriptView == null)
                _craftDialogScriptView = GameObject.GetComponent<CraftDialogView>();

            _currentCraft = craftType;

            // UILocalize applies its key when enabled, so toggling enabled off and on makes the
            // new key show immediately. The same pattern is used for the other labels below.
            _craftDialogScriptView.Name.key = craftType.Name;
            _craftDialogScriptView.Name.enabled = false;
            _craftDialogScriptView.Name.enabled = true;

            _craftDialogScriptView.Icon.spriteName = craftType.PrefabForUIName;

            // The description and the claim label each switch between two localization keys,
            // depending on whether every required craft is owned.
            _craftDialogScriptView.Description.key =
                craftType.FindItem().State == CraftItem.StateOfCraft.HAVE_ALL_CRAFTS ?
                "Laboratory_9" :
                "Laboratory_8";
            _craftDialogScriptView.Description.enabled = false;
            _craftDialogScriptView.Description.enabled = true;

            // Buffs[0] shows the time buff and Buffs[1] the drop-chance buff as percentages with a
            // plus sign for positive values. The time value is negated first, so -0.2 shows
            // "+20%". A drop value of 0.15 shows "+15%", and zero shows "0%".
            for (int i = 0; i < craftType.Buffs.Count; i++)
            {
                switch (craftType.Buffs[i].Influence)
                {
                    case BuffInfluence.TIME:
                        var value = craftType.Buffs[i].Value * -1;
                        _craftDialogScriptView.Buffs[0].text = ((value > 0 ? "+" : string.Empty) + (value * 100)) + "%";
                        break;
                    case BuffInfluence.DROP_CHANCE:
                        _craftDialogScriptView.Buffs[1].text = ((craftType.Buffs[i].Value > 0 ? "+" : string.Empty) + (craftType.Buffs[i].Value * 100)) + "%";
                        break;
                }
            }

            // All golden borders around the selected craft light up only for level
            // _numberOfEpicLevel.
            for (int i = 0; i < _craftDialogScriptView.GoldenBorders.Length; i++)
            {
                _craftDialogScriptView.GoldenBorders[i].SetActive(craftType.ElementLevel == _numberOfEpicLevel);
            }

            FillCraftsForCollect(craftType);

            var label = _craftDialogScriptView.Claim.GetComponentInChildren<UILocalize>();
            label.key = craftType.FindItem().State == CraftItem.StateOfCraft.HAVE_ALL_CRAFTS ? 
                "Laboratory_11" : 
                "Laboratory_10";
            label.enabled = false;
            label.enabled = true;

            // During the tutorial an unclaimable craft disables Claim. Otherwise Claim is enabled
            // unless this craft is already staged and waiting for OnCraftAssembled.
            if (_currentCraft.FindItem().State != CraftItem.StateOfCraft.HAVE_ALL_CRAFTS
                &&
                MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow
            )
            {
                _craftDialogScriptView.Claim.EnableButton(false);
            }
            else
            {
                _craftDialogScriptView.Claim.EnableButton(!_craftsStagedToBeCrafted.Contains(_currentCraft));
            }

            // Clearing first keeps exactly one claim handler bound to the current selection.
            // FillTutorial therefore inserts its own delegate only after ChangeTab(1) has run this
            // method.
            _craftDialogScriptView.Claim.onClick.Clear();
            _craftDialogScriptView.Claim.onClick.Add(new EventDelegate(() =>
            {
                // When all requirements are owned, the craft is staged, the button is disabled and
                // assembly is requested, and both grids and the requirement list are redrawn.
                // Otherwise the dialog closes and the camera goes to where the craft is obtained.
                if (_currentCraft.FindItem().State == CraftItem.StateOfCraft.HAVE_ALL_CRAFTS)
                {
                    _craftDialogScriptView.Claim.EnableButton(false);

                    LaboratoryItem temple = (Item as TempleDialogItem).TempleItem as LaboratoryItem;
                    _craftsStagedToBeCrafted.Add(_currentCraft);
                    temple.AssembleCraft(_currentCraft);
                    FillCrafts();

                    FillCraftsForCollect(_currentCraft);
                }
                else
                {
                    MoveToLocation(_currentCraft);
                }
            }));
        }

        /// <summary>
        /// Заполняет список требуемых курфтов
        /// </summary>
        /// <param name="craftType">Тип курфта</param>
        private void FillCraftsForCollect(CraftType craftType)
        {
            // One cell per requirement, labelled owned/required, for example "2/5". A cell is
            // dimmed only when none are owned, not when the count is merely below the requirement.
            if (_craftDialogScriptView == null)
                _craftDialogScriptView = GameObject.GetComponent<CraftDialogView>();

            RemoveGridChildren(_craftDialogScriptView.GraftsForCollect);

            for (int i = 0; i < craftType.CraftRequirement.Count; i++)
            {
                GameObject craftCellView = NGUITools.AddChild(_craftDialogScriptView.GraftsForCollect.gameObject, _craftCellPrefab);
                CraftCellView cell = craftCellView.GetComponent<CraftCellView>();

                if (cell == null)
                {
                    throw new Exception("Craft cell view missed!");
                }

                cell.Border.SetActive(false);
                cell.CraftIcon.spriteName = craftType.CraftRequirement[i].CraftType.PrefabForUIName;
                cell.CraftCount.text = craftType.CraftRequirement[i].CraftType.FindItem().Count + "/" + craftType.CraftRequirement[i].Count;
                if (craftType.CraftRequirement[i].CraftType.FindItem().Count == 0)
                {
                    cell.CraftIcon.alpha = 0.4f;
                }
            }

            _craftDialogScriptView.GraftsForCollect.repositionNow = true;
        }

        /// <summary>
        /// Обновляет информацию в сэкшионе с крфтами (а так же в нижней области, где кураты и перса)
        /// </summary>
        private void UpdateCraftPanels()
        {
            // Refreshes the character slot and buff bars, then both craft grids, which also
            // reapplies the grid-0 block state.
            FillCharacterDescription();
            FillCrafts();
        }

        /// <summary> Заполянет информацию в раздел персонажей </summary>
        private void FillCharacterPanel()
        {
            // Only BLOCK and DECOY characters are shown. Each gets its own render controller,
            // animated in the stand pose and instantiated here. Its texture is read later through
            // AsTexture.
            if (_craftDialogScriptView == null)
                _craftDialogScriptView = GameObject.GetComponent<CraftDialogView>();

            _displayedCharacters.Clear();

            for (int i = 0; i < MonoSingleton<Toolbox>.Instance.DynamicData.CharacterItems.Rows.Count; i++)
            {
                var item = MonoSingleton<Toolbox>.Instance.DynamicData.CharacterItems.Rows.ElementAt(i).Value;
                if (item.CharacterType.Role == CharacterRole.BLOCK || item.CharacterType.Role == CharacterRole.DECOY)
                {
                    var ctrl = item.CreateDialogController(this, false, CharacterRenderToTexture.PivotType.Legs, false);
                    ctrl.Instantiate();
                    ctrl.PlayAnimation(CharacterType.AnimationEmotions[CharacterEmotion.Stand]);
                    _displayedCharacters.Add(new CharacterData() { Item = item, DialogController = ctrl });
                }
            }

            // This becomes null when no character qualifies, but FillCharacterDescription and
            // FillCraftsToGrid dereference it, so at least one character is required.
            _currentCharacter = _displayedCharacters.Count > 0 ? _displayedCharacters[0] : null;

            // On open the left slot is empty, the center holds the first character and the right
            // holds the second if there is one.
            FillVisibleSprites(null, _currentCharacter, _displayedCharacters.Count > 1 ? _displayedCharacters[1] : null);

            SetActiveMovableButton();
            FillCharacterDescription();
        }

        /// <summary>
        /// Заполянет информацию о персонаже
        /// </summary>
        private void FillCharacterDescription()
        {
            if (_craftDialogScriptView == null)
                _craftDialogScriptView = GameObject.GetComponent<CraftDialogView>();

            // The craft slot and buff container are shown only for FREE characters.
            _craftDialogScriptView.Container.SetActive(_currentCharacter.Item.Avaliability == CharacterState.FREE);

            if (_currentCharacter.Item.Avaliability == CharacterState.FREE)
            {
                CraftType value;
                bool isCharItemInDict =
                    _charsAndTheirCraftStagedToWear.TryGetValue(_currentCharacter.Item, out value);
                // The slot shows the staged craft when one exists, otherwise the worn craft.
                // BlockCharWearedCraftSlot runs first, so the delete-button visibility set two
                // lines below is the one that stays.
                BlockCharWearedCraftSlot(isCharItemInDict);

                if (isCharItemInDict)
                {
                    _craftDialogScriptView.CraftIcon.spriteName = value.PrefabForUIName;
                }
                else
                {
                    _craftDialogScriptView.CraftIcon.spriteName = _currentCharacter.Item.WearedCraft == null ? string.Empty : _currentCharacter.Item.WearedCraft.PrefabForUIName;
                }

                _craftDialogScriptView.DeleteCraftFromCharacterButton.gameObject.SetActive(_currentCharacter.Item.WearedCraft != null && !isCharItemInDict);

                _craftDialogScriptView.GoldenBorder.SetActive(_currentCharacter.Item.WearedCraft != null && _currentCharacter.Item.WearedCraft.ElementLevel == _numberOfEpicLevel);

                // Tells the drop container which character a dropped craft targets.
                _craftDialogScriptView.CraftIcon.GetComponentInChildren<CraftDragDropContainer>().Character = _currentCharacter.Item;

                for (int i = 0; i < _currentCharacter.Item.CharacterType.Abilities.Count; i++)
                {
                    // The ability's own value is the base, and the matching CharacterInfluence
                    // entry holds the current value. Both map onto a bar as 0.5 + v/2, so -1..1
                    // becomes 0..1. The label reads 100 + v*100 over 200, so v = 0.3 gives
                    // "130/200".
                    var idx = _currentCharacter.Item.CharacterInfluence.IndexOf(_currentCharacter.Item.CharacterType.Abilities[i]);
                    var val = _currentCharacter.Item.CharacterInfluence[idx].Value;

                    switch (_currentCharacter.Item.CharacterType.Abilities[i].Influence)
                    {
                        case BuffInfluence.TIME:
                            _craftDialogScriptView.CharacterBuffs[0].GetComponentInChildren<UILabel>().text = 100 + (float)val * 100f + "/200";
                            // The additional bar always gets the larger of base and current, and
                            // the main bar the smaller, so the difference shows as a coloured
                            // strip. For time an increase is coloured bad, while for drop chance
                            // an increase is coloured good.
                            if (_currentCharacter.Item.CharacterType.Abilities[i].Value < val)
                            {
                                _craftDialogScriptView.CharacterBuffs[0].value = 0.5f + (float)_currentCharacter.Item.CharacterType.Abilities[i].Value / 2;
                                _craftDialogScriptView.CharacterBuffsAdditional[0].value = 0.5f + (float)val / 2;
                                _craftDialogScriptView.CharacterBuffsAdditional[0].GetComponentInChildren<UISprite>().color = _badInfluenceColor;
                            }
                            else
                            {
                                _craftDialogScriptView.CharacterBuffsAdditional[0].value = 0.5f + (float)_currentCharacter.Item.CharacterType.Abilities[i].Value / 2;
                                _craftDialogScriptView.CharacterBuffs[0].value = 0.5f + (float)val / 2;
                                _craftDialogScriptView.CharacterBuffsAdditional[0].GetComponentInChildren<UISprite>().color = _goodInfluenceColor;
                            }
                            break;
                        case BuffInfluence.DROP_CHANCE:
                            _craftDialogScriptView.CharacterBuffs[1].GetComponentInChildren<UILabel>().text = 100 + (float)val * 100f + "/200";
                            if (_currentCharacter.Item.CharacterType.Abilities[i].Value < val)
                            {
                                _craftDialogScriptView.CharacterBuffs[1].value = 0.5f + (float)_currentCharacter.Item.CharacterType.Abilities[i].Value / 2;
                                _craftDialogScriptView.CharacterBuffsAdditional[1].value = 0.5f + (float)val / 2;
                                _craftDialogScriptView.CharacterBuffsAdditional[1].GetComponentInChildren<UISprite>().color = _goodInfluenceColor;
                            }
                            else
                            {
                                _craftDialogScriptView.CharacterBuffsAdditional[1].value = 0.5f + (float)_currentCharacter.Item.CharacterType.Abilities[i].Value / 2;
                                _craftDialogScriptView.CharacterBuffs[1].value = 0.5f + (float)val / 2;
                                _craftDialogScriptView.CharacterBuffsAdditional[1].GetComponentInChildren<UISprite>().color = _badInfluenceColor;
                            }
                            break;
                    }
                }
            }
            else if (_currentCharacter.Item.Avaliability == CharacterState.BUSY)
            {
                // A busy character gets an empty slot. States other than FREE and BUSY leave these
                // widgets unchanged, apart from the container hidden above.
                _craftDialogScriptView.CraftIcon.spriteName = string.Empty;
                _craftDialogScriptView.DeleteCraftFromCharacterButton.gameObject.SetActive(false);
                _craftDialogScriptView.GoldenBorder.SetActive(false);
            }
        }

        /// <summary>
        /// Установить активность кнопок перемещения по персонажам
        /// </summary>
        private void SetActiveMovableButton()
        {
            if (_craftDialogScriptView == null)
                _craftDialogScriptView = GameObject.GetComponent<CraftDialogView>();

            // Arrow colliders are disabled at the ends of the list, the left one at index 0 and
            // the right one at the last index. With a single character both are off, which keeps
            // MoveCharacter from indexing past either end.
            _craftDialogScriptView.LeftButton.GetComponent<BoxCollider2D>().enabled = _displayedCharacters.IndexOf(_currentCharacter) == 0 ? false : true;
            _craftDialogScriptView.RightButton.GetComponent<BoxCollider2D>().enabled = _displayedCharacters.IndexOf(_currentCharacter) == (_displayedCharacters.Count - 1) ? false : true;
        }

        /// <summary>
        /// Заполнить выводимые перса и спрайты
        /// </summary>
        /// <param name="first">Данные первого персонажа</param>
        /// <param name="second">Данные второго персонажа</param>
        /// <param name="third">Данные третьего персонажа</param>
        private void FillVisibleSprites(CharacterData first, CharacterData second, CharacterData third)
        {
            // Slots 0, 1 and 2 are left, center and right, and the side slots are drawn at half
            // alpha. A null entry hides its slot entirely.
            var tempList = new List<CharacterData>();

            tempList.Add(first);
            tempList.Add(second);
            tempList.Add(third);

            if (_craftDialogScriptView == null)
                _craftDialogScriptView = GameObject.GetComponent<CraftDialogView>();

            for (int i = 0; i < tempList.Count; i++)
            {
                var sprite = _craftDialogScriptView.ViewSprites[i];
                if (i == 0 || i == 2)
                {
                    sprite.Character.alpha = 0.5f;
                }

                if (tempList[i] != null)
                {
                    var item = tempList[i].Item;
                    var isThred = item.Avaliability == CharacterState.FREE || item.Avaliability == CharacterState.BUSY;
                    sprite.Character.gameObject.SetActive(isThred);
                    sprite.ClosedCharacter.SetActive(!isThred);
                    sprite.Character.gameObject.SetActive(true);
                    sprite.Character.mainTexture = tempList[i].DialogController.AsTexture();
                    // Only side slots show a worn craft icon, and only for FREE characters; the
                    // center's craft is shown in the separate slot inside Container.
                    sprite.Craft.spriteName = item.WearedCraft != null && i != 1 && item.Avaliability == CharacterState.FREE ? item.WearedCraft.PrefabForUIName : string.Empty;
                    sprite.LockedPanel.SetActive(!(item.Avaliability == CharacterState.FREE));
                    // BUSY characters get the busy ribbon set and every other state gets the
                    // blocked set. The locked panel holding them is visible only for characters
                    // that are not FREE.
                    sprite.BackgroundRibbon.spriteName = item.Avaliability == CharacterState.BUSY ? _busyBackgroundRibbon : _blockedBackgroundRibbon;
                    sprite.RightRibbon.spriteName = item.Avaliability == CharacterState.BUSY ? _busyAngleRibbon : _blockedAngleRibbon;
                    sprite.LeftRibbon.spriteName = item.Avaliability == CharacterState.BUSY ? _busyAngleRibbon : _blockedAngleRibbon;
                    sprite.LockedIcon.spriteName = item.Avaliability == CharacterState.BUSY ? _busyLocked : _blockedLocked;
                    sprite.Description.key = item.Avaliability == CharacterState.BUSY ? _busyDescription : _blockedDescription;
                    sprite.Description.enabled = false;
                    sprite.Description.enabled = true;
                }
                else
                {
                    sprite.Character.gameObject.SetActive(false);
                    sprite.Character.mainTexture = null;
                    sprite.ClosedCharacter.SetActive(false);
                    sprite.Craft.spriteName = string.Empty;
                    sprite.LockedPanel.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Передвижение между персонажами
        /// </summary>
        /// <param name="direction">Направление</param>
        private void MoveCharacter(int direction)
        {
            // Ignores calls while a slide is running; the flag is cleared in EndMoveCharacter. The
            // container is hidden during the slide and shown again by FillCharacterDescription at
            // the end.
            if (!_moveProcess)
            {
                _moveProcess = true;
                
                if (_craftDialogScriptView == null)
                    _craftDialogScriptView = GameObject.GetComponent<CraftDialogView>();

                _craftDialogScriptView.Container.SetActive(false);

                // Must run before _currentCharacter changes, because it measures two steps from
                // the old position.
                FillInvisibleSprite(direction);

                // For example, current index 2 with direction 1 gives new index 1. The invisible
                // sprite then holds index 0 at x -810, and the parent slides +430.
                _currentCharacter = _displayedCharacters[_displayedCharacters.IndexOf(_currentCharacter) - direction];

                Sequence moveSequence = DOTween.Sequence();

                // Slides the character row by 430 units over 0.5 s at linear speed. Arrow
                // colliders are updated for the new character when the tween starts, and
                // EndMoveCharacter runs after it finishes.
                moveSequence.Append(_craftDialogScriptView.ParentOfCharacter.DOLocalMoveX(direction * 430, 0.5f).SetEase(Ease.Linear).OnPlay(() => { SetActiveMovableButton(); }));
                moveSequence.AppendCallback(() => { EndMoveCharacter(direction); });
            }
        }

        /// <summary>
        /// Заполянет невидимый спрайт
        /// </summary>
        /// <param name="direction">Направление</param>
        private void FillInvisibleSprite(int direction)
        {
            // The character two steps away is the one that will become a side slot after the move,
            // so it is drawn off-screen and slides in with the row. An index outside the list
            // leaves the sprite empty.
            var index = _displayedCharacters.IndexOf(_currentCharacter) - direction * 2;
            var charData = (index >= 0 && index < _displayedCharacters.Count) ? _displayedCharacters[index] : null;

            if (direction == 1)
            {
                // The sprite is placed on the side the row moves away from: -810 when moving left
                // (direction 1), +810 when moving right.
                _craftDialogScriptView.InvisibleSprite.transform.localPosition = new Vector3(-810, _craftDialogScriptView.InvisibleSprite.transform.localPosition.y);
            }
            else if (direction == -1)
            {
                _craftDialogScriptView.InvisibleSprite.transform.localPosition = new Vector3(810, _craftDialogScriptView.InvisibleSprite.transform.localPosition.y);
            }

            if (charData != null)
            {
                var item = charData.Item;
                // Unlike the visible slots, this sprite shows the worn craft whatever the
                // character's state, and treats only FREE as not locked.
                var isThred = item.Avaliability == CharacterState.FREE;
                _craftDialogScriptView.InvisibleSprite.Character.gameObject.SetActive(isThred);
                _craftDialogScriptView.InvisibleSprite.ClosedCharacter.SetActive(!isThred);
                _craftDialogScriptView.InvisibleSprite.Character.gameObject.SetActive(true);
                _craftDialogScriptView.InvisibleSprite.Character.mainTexture = charData.DialogController.AsTexture();
                _craftDialogScriptView.InvisibleSprite.Craft.spriteName = item.WearedCraft != null ? item.WearedCraft.PrefabForUIName : string.Empty;
                _craftDialogScriptView.InvisibleSprite.LockedPanel.SetActive(!(item.Avaliability == CharacterState.FREE));
            }
            else
            {
                _craftDialogScriptView.InvisibleSprite.Character.gameObject.SetActive(false);
                _craftDialogScriptView.InvisibleSprite.Character.mainTexture = null;
                _craftDialogScriptView.InvisibleSprite.ClosedCharacter.SetActive(false);
                _craftDialogScriptView.InvisibleSprite.Craft.spriteName = string.Empty;
                _craftDialogScriptView.InvisibleSprite.LockedPanel.SetActive(false);
            }
        }

        /// <summary>
        /// Заканчение процессы перемещения
        /// </summary>
        /// <param name="direction">Направление</param>
        private void EndMoveCharacter(int direction)
        {
            _moveProcess = false;

            if (_craftDialogScriptView == null)
                _craftDialogScriptView = GameObject.GetComponent<CraftDialogView>();

            // Snaps the row back to x 0 and refills the three slots around the new current
            // character, so the shift looks continuous without moving sprites permanently.
            _craftDialogScriptView.ParentOfCharacter.localPosition = new Vector3(0, _craftDialogScriptView.ParentOfCharacter.localPosition.y);
            CharacterData tempLeftData = _displayedCharacters.IndexOf(_currentCharacter) - 1 < 0 ? null : _displayedCharacters[_displayedCharacters.IndexOf(_currentCharacter) - 1];
            CharacterData tempRigthData = _displayedCharacters.IndexOf(_currentCharacter) + 1 >= _displayedCharacters.Count ? null : _displayedCharacters[_displayedCharacters.IndexOf(_currentCharacter) + 1];

            FillVisibleSprites(tempLeftData, _currentCharacter, tempRigthData);
            FillCharacterDescription();
        }

        #endregion

        #region actions

        /// <summary>
        /// Добавляет курфт в ячейку
        /// </summary>
        /// <param name="obj">Объект</param>
        private void AddCraftToCharacter(Assets.Arch.Events.Event obj)
        {
            // Runs when a craft is dropped. It acts only for a FREE character without a pending
            // staged change, so a second drop is ignored until the laboratory item reports back.
            var delegatedData = obj as CraftDroppedIntoEvent;
            LaboratoryItem temple = (Item as TempleDialogItem).TempleItem as LaboratoryItem;

            if (
                delegatedData.Character.Avaliability == CharacterState.FREE &&
                !_charsAndTheirCraftStagedToWear.ContainsKey(delegatedData.Character))
            {
                CraftType craftType = MonoSingleton<Toolbox>.Instance.AdminData.CraftTypes.Rows[delegatedData.CraftId];

                if (_charsAndTheirCraftStagedToWear.ContainsKey(delegatedData.Character))
                {
                    _charsAndTheirCraftStagedToWear[delegatedData.Character] = craftType;
                }
                else
                {
                    _charsAndTheirCraftStagedToWear.Add(delegatedData.Character, craftType);
                }

                // If the character already wears a craft, the swap flag is set.
                // OnCraftWasTakenOffHandler, if raised before the put-on callback, then keeps the
                // staged entry until OnCraftWasPutOnCharacterHandler clears both.
                if (delegatedData.Character.WearedCraft != null)
                {
                    _otheCraftWasStagedToBeAddedToCharSlot = true;
                }

                temple.WearCraft(craftType, delegatedData.Character);
                UpdateCraftPanels();
            }
        }

        /// <summary>
        /// Обратка действий исполняемых при окончании выполнения курфта
        /// </summary>
        /// <param name="craftItem">Айтем курфта</param>
        private void OnCraftAssembledHandler(CraftItem craftItem)
        {
            if (_craftDialogScriptView == null)
                _craftDialogScriptView = GameObject.GetComponent<CraftDialogView>();

            // The finished craft leaves staging by id, and the grids are rebuilt with the new
            // counts.
            _craftsStagedToBeCrafted.RemoveAll(ct => craftItem.CraftType.Id == ct.Id);
            FillCrafts();

            // A popup announces the new craft, and its callback returns the dialog to the
            // characters tab.
            NewItemOpenedDialogController controller =
                NewItemOpenedDialogController.CreateDialog(new NewItemOpenedItem(NewItemOpenedItem.Type.CratElement, craftItem.CraftType.Name,
                craftItem.CraftType.PrefabForUIName, () => { ChangeTab(0); }), this);

            controller.Instantiate();

            _craftDialogScriptView.Claim.EnableButton();
        }

        /// <summary>
        /// Обратка действий исполняемых при положении курфта на персонажа
        /// </summary>
        /// <param name="craftType">Тип курфта</param>
        /// <param name="charItem">Айтем персонажа</param>
        public void OnCraftWasPutOnCharacterHandler(CraftType craftType, CharacterItem charItem)
        {
            // Ends the staging for this character and resets the swap flag.
            _otheCraftWasStagedToBeAddedToCharSlot = false;

            _charsAndTheirCraftStagedToWear.Remove(charItem);

            // In the tutorial, putting on a craft completes the goal: the hand is removed, the
            // goal event is dispatched and the dialog closes.
            if (MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow && _tapToMakeNewCraft != null)
            {
                _tapToMakeNewCraft.Destroy();
                GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
                (Item as DialogItem).Close();
            }

            // The panels are redrawn only while the dialog is active, so callbacks arriving after
            // it is hidden touch no widgets.
            if (DialogNowActive)
            {
                MonoSingleton<Toolbox>.Instance.MusicManager.AudioController.PlaySound("Put_the_product_in_cell");
                UpdateCraftPanels();
            }
        }

        /// <summary>
        /// Обратка действий исполняемых при снятии курфта с персонажа
        /// </summary>
        /// <param name="charItem">Айтем персонажа</param>
        public void OnCraftWasTakenOffHandler(CharacterItem charItem)
        {
            // While a swap is in progress the staged entry is kept, so the slot stays blocked
            // until the new craft is on.
            if (!_otheCraftWasStagedToBeAddedToCharSlot)
            {
                _charsAndTheirCraftStagedToWear.Remove(charItem);
            }

            if (DialogNowActive)
            {
                UpdateCraftPanels();
            }
        }

        #endregion

        /// <summary>
        /// Блокировать ячейку персонажа
        /// </summary>
        /// <param name="shouldBeBlocked">Должна ли ячейка быть заблокирована</param>
        /// <param name="spriteName">Имя спрайта</param>
        private void BlockCharWearedCraftSlot(bool shouldBeBlocked, string spriteName = null)
        {
            if (_craftDialogScriptView == null)
                _craftDialogScriptView = GameObject.GetComponent<CraftDialogView>();

            // A blocked slot is tinted, its delete button hidden and its drop container disabled,
            // so no second craft can be dropped until the pending change completes.
            _craftDialogScriptView.CraftIcon.color = shouldBeBlocked ? UnityColorExt.BlockedColor : Color.white;

            if (spriteName != null)
            {
                _craftDialogScriptView.CraftIcon.spriteName = spriteName;
            }

            _craftDialogScriptView.DeleteCraftFromCharacterButton.gameObject.SetActive(!shouldBeBlocked);
            // The gold border follows the craft actually worn, not the staged one.
            _craftDialogScriptView.GoldenBorder.SetActive(_currentCharacter.Item.WearedCraft != null && _currentCharacter.Item.WearedCraft.ElementLevel == _numberOfEpicLevel);
            _craftDialogScriptView.CraftIcon.GetComponentInChildren<CraftDragDropContainer>().enabled = !shouldBeBlocked;
        }

        /// <summary>
        /// Блокировать сетку
        /// </summary>
        /// <param name="shouldBeBlocked">Должна ли сетка быть заблокирована</param>
        /// <param name="grid">Сетка</param>
        private void BlockGrid(bool shouldBeBlocked, UIGrid grid)
        {
            // Inactive children are included, so cells hidden at the moment are tinted and locked
            // as well.
            var childs = grid.GetComponentsInChildren<UISprite>(true);
            if (childs != null)
            {
                for (int i = 0; i < childs.Length; i++)
                {
                    childs[i].color = shouldBeBlocked ? UnityColorExt.BlockedColor : Color.white;
                }
            }

            var childs2 = grid.GetComponentsInChildren<CraftDragDrop>(true);
            if (childs2 != null)
            {
                for (int i = 0; i < childs2.Length; i++)
                {
                    childs2[i].enabled = !shouldBeBlocked;
                }
            }
        }

        /// <summary>
        /// Убивает все дочерние объекты в сетке
        /// </summary>
        /// <param name="grid"> Сетка </param>
        private void RemoveGridChildren(UIGrid grid)
        {
            // GetComponentsInChildren also returns the grid itself and grandchildren, so only
            // direct children are destroyed, which takes their subtrees with them.
            var childs2 = grid.gameObject.GetComponentsInChildren<Transform>();
            foreach (var child in childs2)
            {
                if (child.parent == grid.transform)
                {
                    NGUITools.Destroy(child.gameObject);
                }
            }
        }

        /// <summary>  Закрыть данное диалоговое окно </summary>
        private void CloseWindow()
        {
            // Closing is ignored during a carousel slide, so the DOTween callbacks never run on a
            // closed dialog.
            if (!_moveProcess)
            {
                (Item as DialogItem).Close();
            }
        }

        /// <summary>
        /// Перемещает камеру в точку требуемого курфта
        /// </summary>
        private void MoveToLocationPoint()
        {
            // Uses _currentCraft to find the location point that supplies it. If that point has a
            // controller, the camera flies there and opens the point's main dialog on arrival;
            // otherwise a popup reports that no location was found.
            LocationPointItem locationPointItem = _currentCraft.FindItem().FindLocationPointForCraft();
            Controller locationController = Item.FindExistingController(locationPointItem, typeof(LocationPointController));
            if (locationController != null)
            {
                CameraUtils.MoveToObject(locationController.GameObject, Vector3.zero, () => (locationController as LocationPointController).OpenMainDialog());
            }
            else
            {
                TextPopupPanel panel = new TextPopupPanel();
                panel.SetData(new TextPopupPanel.Data("cant_find_location_title", "cant_find_location_text", "NVTExclamation", string.Empty));
                panel.Instantiate();
            }
        }

        /// <summary>
        /// Заполняет подсказки обучения
        /// </summary>
        /// <param name="partOfTutorial">Номер части обучения</param>
        public void FillTutorial(int partOfTutorial = 0)
        {
            // Does nothing outside the tutorial. It locks the close button and the characters tab,
            // then switches to the crafts tab before adding any delegate to Claim, because
            // ChangeTab clears Claim's handlers.
            if (MonoSingleton<Toolbox>.Instance.TutorialManager.IsTutorialStageNow)
            {
                _craftDialogScriptView.CloseButton.EnableButton(false);
                ChangeTab(1);
                _craftDialogScriptView.Tabs[0].EnableButton(false);
                _craftDialogScriptView.Tabs[1].EnableButton();
                switch (partOfTutorial)
                {
                    case 0:
                        var tapToMakeNewCraft = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightBottom, 1.0f);
                        tapToMakeNewCraft.Instantiate();
                        tapToMakeNewCraft.SetPosition( _craftDialogScriptView.Claim.transform.position);
                        EventDelegate tapToClaimDelegate = null;
                        tapToClaimDelegate = new EventDelegate(() =>
                        {
                            _craftDialogScriptView.Claim.onClick.Remove(tapToClaimDelegate);
                            tapToMakeNewCraft.Destroy();
                        });
                        // Inserted at index 0 so it runs before the claim handler. It removes
                        // itself on the first click and destroys the pointing hand.
                        _craftDialogScriptView.Claim.onClick.Insert(0, tapToClaimDelegate);
                        break;
                    case 1:
                        // Part 1 unlocks only the characters tab and disables both arrows, so the
                        // tutorial stays on the first character.
                        _craftDialogScriptView.Tabs[0].EnableButton();
                        _craftDialogScriptView.Tabs[1].EnableButton(false);
                        _craftDialogScriptView.LeftButton.EnableButton(false, false);
                        _craftDialogScriptView.RightButton.EnableButton(false, false);
                        var tapToTabBack = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.LeftTop, 2.0f);
                        tapToTabBack.Instantiate();
                        tapToTabBack.SetPosition(_craftDialogScriptView.Tabs[0].transform.position);
                        EventDelegate tapToMakeEventDelegate = null;
                        tapToMakeEventDelegate = new EventDelegate(() =>
                        {
                            tapToTabBack.Destroy();
                            _tapToMakeNewCraft = new MovingHandleDynamic("HandleHand", this);
                            _tapToMakeNewCraft.Instantiate();
                            // The moving hand starts at the first owned-craft cell and travels to
                            // the character's craft slot over 2 s.
                            _tapToMakeNewCraft.SetPosition(_craftDialogScriptView.SpellsGrid[0].gameObject.GetChildren()[0].transform.position);
                            _tapToMakeNewCraft.SetSequence(new List<HandleMovingData>() { new HandleMovingData() { Point = _craftDialogScriptView.CraftIcon.transform.position, Time = 2.0f } });
                        });
                        // oneShot makes NGUI drop this delegate after its first run. If the
                        // characters panel is already visible, it runs at once instead of waiting
                        // for a tab click.
                        tapToMakeEventDelegate.oneShot = true;
                        if (!_craftDialogScriptView.CharactersPanel.activeSelf)
                        {
                            _craftDialogScriptView.Tabs[0].onClick.Add(tapToMakeEventDelegate);
                        }
                        else
                        {
                            tapToMakeEventDelegate.Execute();
                        }
                        break;
                }
            }
        }

        /// <summary> Класса для анимированных данных о персонажах в диалоговом окне </summary>
        private class CharacterData
        {
            /// <summary>
            /// Pairs a shown character with the controller that renders it. FillVisibleSprites
            /// reads its texture, and ClearDialog destroys it.
            /// </summary>
            public CharacterItem Item;
            public CharacterBaseController DialogController;
        }
    }
}
