/*
 * Runs the library dialog, where the player picks a tea recipe, sees its chips, drags owned chips
 * from the right panel into the central recipe grid, and learns the tea once every chip is in
 * place. CreateDialog reuses an open library dialog or builds a new one, and the constructor fills
 * a client-side record of chips already on the central panel, grouped by tea type id. After a
 * successful Instantiate, LinkEvents wires the buttons and events, and FillDialog builds the
 * bottom recipe tabs and the panels for the first tea. Picking a recipe rebuilds the right,
 * central and description panels and the main button. Dropped chips pass through
 * AddTeaChipToTeaRecipe, which updates that record, LibraryItem and the button. LibraryItem's
 * assembled event marks the recipe as done and opens a new-item dialog that leads on to the tea
 * house.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Mvc;
using UnityEngine;
using Assets.Arch.Events;
using Assets.Common;
using Assets.Kongregate;
using Assets.NGUIUtils;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities
{
	public class LibraryDialogController : DialogController
	{
        /// <summary>
        /// Localization key shown as the description of a central cell whose chip is not on the
        /// central panel yet.
        /// </summary>
        private const string _noTeaCheapText = "Library_notea_cheap_text";
		/// <summary>
		/// FillCentralPanel alternates this prefab and the odd one by chip index, so cells 0, 2, 4
		/// use this one.
		/// </summary>
		private const string _teaChipWithDescriptionEven = "LibraryDialogCentralItemEven";
        private const string _teaChipWithDescriptionOdd = "LibraryDialogCentralItemOdd";
        private const string _teaChipPrefab = "LibraryDialogRightItem";
        private const string _spriteActiveButton = "Button_big_bg_green";
        private const string _spriteInactiveButton = "Button_big_bg_inactive";
        private const string _teaRecipeItem = "TeaRecipeDialogItem";
        /// <summary>
        /// Applied to the selected recipe button in the bottom panel; the inactive sprite goes on
        /// every other recipe button.
        /// </summary>
        private const string _spriteActiveTeaRecipe = "library_scroll_recipte";
        private const string _spriteInactiveTeaRecipe = "library_scroll_recipte_selected";

        #region Private fields
        /// <summary>
        /// Tea whose recipe the right, central and description panels show, and which the main
        /// button, chip drops and assembly checks act on.
        /// </summary>
        private TeaItem _currentTea;
        /// <summary>
        /// Bottom-panel button currently wearing the active sprite; ChangeCurrentTea switches it
        /// back to inactive before selecting another one.
        /// </summary>
        private GameObject _currentTeaButton;
        /// <summary>
        /// Tutorial hand hints; DestroyHandles destroys them and sets them to null, so at most one
        /// of each exists.
        /// </summary>
        private MovingHandleDynamic _movingHandle;
        private TouchingHandleStatic _pressingHandle;
        /// <summary>
        /// Chip background per tea subtype. Every subtype indexed later must be a key here, or the
        /// dictionary indexer throws.
        /// </summary>
        private Dictionary<TeaSubtype, Color> _backgroundColors;
        /// <summary>
        /// Keyed by TeaType.Id. UpdateMainButtonState compares a list's count to the tea's required
        /// chip count to decide between Learn and Find recipe.
        /// </summary>
        private Dictionary<int, List<TeaChipItem>> _clientDataOfPastedChips;
        /// <summary>
        /// Maps each listed tea to its bottom-panel button. It is rebuilt by FillTeaInBottonPanel
        /// and read by OnTeaAssebledHandler to mark a tea as done.
        /// </summary>
        private Dictionary<TeaItem, GameObject> _clientTeaButtons;
		// view
		private LibraryDialogLabels _view;
		/// <summary>
		/// Background for central cells whose chip is not on the central panel.
		/// </summary>
		readonly Color _defaultChipBackgroundColor = new Color().FromHex("999999ff");
        #endregion

        #region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="item">entity in central sense</param>
		/// <param name="parent">dialog's controller parent (null default for dialogs)</param>
        private LibraryDialogController(LibraryItem item, Controller parent)
			: base(item.AsDialogItem, parent)
        {
			// The dialog prefab comes from the library's room type, not from a fixed name.
			Prefab = Resources.Load<GameObject>(item.LibraryRoomType.PrefabForUIName);

        	_backgroundColors = new Dictionary<TeaSubtype, Color>()
			{	{ TeaSubtype.GREEN_TEA, new Color().FromHex("9bcb40ff") },
				{ TeaSubtype.RED_TEA, new Color().FromHex("c64e32ff") },
				{ TeaSubtype.YELLOW_TEA, new Color().FromHex("c3a92dff") },
				{ TeaSubtype.WHITE_TEA, new Color().FromHex("86e7ffff") },
				{ TeaSubtype.OOLONG_TEA, new Color().FromHex("27b7a1ff") },
				{ TeaSubtype.BLACK_TEA, new Color().FromHex("8877c7ff") }
        	};

            // Must exist before the loop below, which adds to it through
            // MarkTeaChipOfTeaAsPastedAtClient.
            _clientDataOfPastedChips = new Dictionary<int, List<TeaChipItem>>();
			
            // at start marked as pasted chips that are on central panel
            var pastedChips = Toolbox.Instance.PlayerObserverData.TeaChipItems
				.Rows.Values.ToList().FindAll(chip => chip.OnCentralPanel);
            
			if (pastedChips != null && pastedChips.Count > 0)
            {
                for (var index = 0; index < pastedChips.Count; index++)
                {
                    // Finds the tea type that owns this chip type, so the chip is grouped under
                    // that tea's id.
                    var type = Toolbox.Instance.AdminData.TeaTypes
                                      .FindTeaTypeByTeaChipTypeId(pastedChips[index].TeaChipType.Id);
                    MarkTeaChipOfTeaAsPastedAtClient(type, pastedChips[index]);
				}
            }
        }
        #endregion

		#region Properties
		public LibraryItem LibraryItem
		{
			get
			{
				// Item is expected to be a TempleDialogItem. The result is null when its
				// TempleItem is not a LibraryItem.
				var library = (Item as TempleDialogItem).TempleItem as LibraryItem;
				return library;
			}
		}
		#endregion


		/// <summary>
		/// Creates the dialog.
		/// </summary>
		/// <returns>The dialog.</returns>
		/// <param name="item">Item that dialog is connected to.</param>
		/// <param name="parent">Parent of dialog.</param>
		public static LibraryDialogController CreateDialog(LibraryItem item, Controller parent)
		{
			// Only one library dialog exists at a time. When one is already open it is returned as
			// is, and item and parent are ignored.
			LibraryDialogController _controller = null;
			if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(LibraryDialogController)))
			{
				_controller = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(LibraryDialogController)) as LibraryDialogController;
			}
			else
			{
				_controller = new LibraryDialogController(item, parent);
			}
			return _controller;
		}

		/// <summary>
		/// Instantiates the dialog gameObject and its items.
		/// </summary>
		public override bool Instantiate()
        {
            // Events and content are added only when the base created the GameObject, because both
            // read components from it.
            bool isInstanatiated = base.Instantiate();

			if (isInstanatiated)
            {
                LinkEvents();
                FillDialog();
            }
			return isInstanatiated;
        }

        public override void LinkEvents()
        {
            base.LinkEvents();

            // The view holds every label, grid and button this controller touches, and it is
            // cached for the other methods.
            _view = GameObject.GetComponent<LibraryDialogLabels>();
			// During the tutorial the close button gets no handler, and FillDialog also disables
			// it.
			if (!Toolbox.Instance.TutorialManager.IsTutorialStageNow)
			{
				_view.CloseButton.onClick.Add(new EventDelegate(Close));
			}
			_view.MakeTeaButton.onClick.Add(new EventDelegate(() => {
                MoveToTeaHouse(null);
			}));
            // Clearing every listener of this event type first keeps repeated LinkEvents calls
            // from stacking drop handlers. It also drops any other listener of that type.
            GlobalEventDispatcher.Instance.RemoveEventListeners<TeaChipDroppedIntoEvent>();
            GlobalEventDispatcher.Instance.AddEventListener<TeaChipDroppedIntoEvent>(AddTeaChipToTeaRecipe);
            _view.GreenTeaButton.onClick.Add(new EventDelegate(ClickOnTeaChipsTab(TeaSubtype.GREEN_TEA)));
            _view.RedTeaButton.onClick.Add(new EventDelegate(ClickOnTeaChipsTab(TeaSubtype.RED_TEA)));
            _view.YellowTeaButton.onClick.Add(new EventDelegate(ClickOnTeaChipsTab(TeaSubtype.YELLOW_TEA)));
            _view.WhiteTeaButton.onClick.Add(new EventDelegate(ClickOnTeaChipsTab(TeaSubtype.WHITE_TEA)));
            _view.BlackTeaButton.onClick.Add(new EventDelegate(ClickOnTeaChipsTab(TeaSubtype.BLACK_TEA)));
            _view.OolongTeaButton.onClick.Add(new EventDelegate(ClickOnTeaChipsTab(TeaSubtype.OOLONG_TEA)));
            // Both subscriptions are removed in UnLinkEvents. Destroy removes only the assembled
            // handler.
            LibraryItem.OnTeaChipPastedToRecepie += OnTeaChipPastedToRecepieHandler;
            LibraryItem.OnTeaAssebled += OnTeaAssebledHandler;
        }

        /// <summary>
        /// Builds one tab handler per subtype. A click clears that subtype's set of newly gotten
        /// tea ids in the shared dynamic data, so the tab badge goes off and the recipe marks stay
        /// off on the next rebuild.
        /// </summary>
        private EventDelegate.Callback ClickOnTeaChipsTab(TeaSubtype teaSubtype)
        {
            return delegate {
                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                var data = Toolbox.Instance.DynamicData.LibraryItem.NewTeasGotten;
                if (data.ContainsKey(teaSubtype))
                {
                    data[teaSubtype].Clear();
                }
                FillNewItems();
            };
        }

		/// <summary>
		/// Fills the dialog.
		/// </summary>
		private void FillDialog()
		{
			if (_view == null)
			{
				_view = GameObject.GetComponent<LibraryDialogLabels>();
			}

            // The first row of TeaItems becomes the selected tea. Rows must not be empty, or First
            // throws.
            _currentTea = Toolbox.Instance.DynamicData.TeaItems.Rows.First().Value;
		    // The three panels and the main button depend on _currentTea being set above. The
		    // bottom panel marks the row-0 button as the current one to match.
		    FillRightPanel(_currentTea);
            FillCentralPanel(_currentTea);            
            FillDescriptionPanel(_currentTea);
		    FillTeaInBottonPanel();
            FillNewItems();
            UpdateMainButtonState(_currentTea);
            // In the tutorial, closing the dialog and jumping to the tea house are both blocked.
            var isTutorial = Toolbox.Instance.TutorialManager.IsTutorialStageNow;
            _view.CloseButton.EnableButton(!isTutorial);
            _view.MakeTeaButton.EnableButton(!isTutorial);
        }

        private void FillTeaInBottonPanel()
        {
            if (_view == null)
            {
                _view = GameObject.GetComponent<LibraryDialogLabels>();
            }
            // clear dictionary
            if (_clientTeaButtons == null)
            {
                // Created lazily and cleared on each rebuild, so it holds only buttons made by the
                // latest call.
                _clientTeaButtons = new Dictionary<TeaItem, GameObject>();
            }
            else
            {
                _clientTeaButtons.Clear();
            }
            // Ids of teas gotten since the player last looked at each subtype's tab, grouped by
            // subtype.
            var data = Toolbox.Instance.DynamicData.LibraryItem.NewTeasGotten;
            // For each subtype, [0] counts all teas and [1] counts available ones. For example, 5
            // green teas with 2 available give the tab text "2/5".
            var teas = new Dictionary<TeaSubtype, int[]>();
            for (var i = 0; i < Toolbox.Instance.DynamicData.TeaItems.Rows.Count; i++)
            {
                var teaItem = Toolbox.Instance.DynamicData.TeaItems.Rows.ElementAt(i).Value;
                var openedChips = teaItem.GetChips(TeaItem.ChipSortingType.Opened);
                var allChips = teaItem.GetChips(TeaItem.ChipSortingType.All);
                // A tea is listed once it is opened or once any of its chips has been opened.
                // Other teas count only toward the total.
                var isAvaliable = teaItem.IsOpened || openedChips.Count > 0;
                if (!teas.ContainsKey(teaItem.TeaType.TeaSubtype))
                {
                    teas.Add(teaItem.TeaType.TeaSubtype, new int[] { 0, 0 });
                }
                teas[teaItem.TeaType.TeaSubtype][0]++;
                if (isAvaliable) teas[teaItem.TeaType.TeaSubtype][1]++;
                if (isAvaliable)
                {
                    GameObject teaGridItem = null;
                    GameObject teaGrid = null;
                    switch (teaItem.TeaType.TeaSubtype)
                    {
                        case TeaSubtype.GREEN_TEA:
                            teaGrid = _view.GreenTeaGrid.gameObject;
                            break;

                        case TeaSubtype.RED_TEA:
                            teaGrid = _view.RedTeaGrid.gameObject;
                            break;

                        case TeaSubtype.YELLOW_TEA:
                            teaGrid = _view.YellowTeaGrid.gameObject;
                            break;

                        case TeaSubtype.WHITE_TEA:
                            teaGrid = _view.WhiteTeaGrid.gameObject;
                            break;

                        case TeaSubtype.OOLONG_TEA:
                            teaGrid = _view.OolongTeaGrid.gameObject;
                            break;

                        case TeaSubtype.BLACK_TEA:
                            teaGrid = _view.BlackTeaGrid.gameObject;
                            break;
                    }
                    // Left null for a subtype the switch does not handle, and then no button is
                    // made.
                    if (teaGrid != null)
                    {
                        teaGridItem = NGUITools.AddChild(teaGrid, Resources.Load<GameObject>(_teaRecipeItem));
                        // The row index is zero-padded, so row 7 gives the prefix "0007_".
                        teaGridItem.name = (i.ToString("D4") + "_" + teaGridItem.name);
                        var teaRecipeView = teaGridItem.GetComponent<TeaRecipeDialogItemView>();
                        // Shows the new mark when this tea's id is in its subtype's new-tea set.
                        var isNewItem = data.ContainsKey(teaItem.TeaType.TeaSubtype) && data[teaItem.TeaType.TeaSubtype].Contains(teaItem.TeaType.Id);
                        teaRecipeView.NewItemMarkObject.gameObject.SetActive(isNewItem);
                        teaRecipeView.Tea = teaItem;
                        var uiButton = teaGridItem.GetComponentInChildren<UIButton>();
                        _clientTeaButtons.Add(teaRecipeView.Tea, teaGridItem);
                        // neccessary tooltip's scripts                            
                        var tooltip = teaGridItem.GetComponentInChildren<TooltipParentObject>();
                        if (tooltip == null)
                        {
                            SystemInformationController.Debug("Tea cards MUST contains tooltip script, but it doesn't");
                        }
                        // The tooltip receives the TeaItem as the data object that
                        // ShowHideAwaliableRecipeTooltip casts back.
                        tooltip.DataForFilling = teaItem;
                        // go names on start (for organizer purpose)
                        var levelPrefix = teaItem.TeaType.AvailableOnLevel().ToString("D3") + "_";
                        var openedPrefix = (teaItem.IsOpened ? "aaa" : "bbb") + "_";
                        // The name ends up as opened flag, then level, then row index, for example
                        // "aaa_005_0007_" followed by the prefab name. Sorted alphabetically,
                        // opened teas ("aaa") come before the rest ("bbb"), then lower levels,
                        // then row order.
                        teaGridItem.name = (openedPrefix + levelPrefix + teaGridItem.name);
                        // teaGridItem and teaRecipeView are declared inside the loop, so each
                        // closure keeps its own button rather than the last one.
                        uiButton.onClick.Add(new EventDelegate(
                            () => {
                                Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                                ChangeCurrentTea(teaGridItem.GetComponent<TeaRecipeDialogItemView>().Tea, teaGridItem);
                                // remove new mark
                                teaRecipeView.NewItemMarkObject.SetActive(false);
                            }
                        ));                        
                        tooltip.TooltipVisibility += ShowHideAwaliableRecipeTooltip;                        
                        teaRecipeView.TeaSprite.SetSprite(teaItem.TeaType.PrefabForUIName);

                        teaRecipeView.AmountSprite.gameObject.SetActive(!teaItem.IsOpened);
                        teaRecipeView.CheckSprite.gameObject.SetActive(teaItem.IsOpened);

                        // The progress label appears only for teas not opened yet. For example, 2
                        // of 5 chips opened shows "2/5".
                        if (!teaItem.IsOpened)
                        {
                            teaRecipeView.AmountLabel.text = openedChips.Count + "/" + allChips.Count;
                        }

                        // Row 0 matches the _currentTea chosen in FillDialog. If that tea is not
                        // available, no button is made for it and _currentTeaButton is not set
                        // here.
                        if (i == 0)
                        {
                            _currentTeaButton = teaGridItem;
                            Toolbox.Instance.UserInterfacesManagerController.ChangeSpriteForButton(teaRecipeView.ButtonSprite, _spriteActiveTeaRecipe);
                        }
                        else
                        {
                            Toolbox.Instance.UserInterfacesManagerController.ChangeSpriteForButton(teaRecipeView.ButtonSprite, _spriteInactiveTeaRecipe);
                        }
                        // Tutorial
                        if ((i != 0) && Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                        {
                            // Disable all except first
                            uiButton.EnableButton(false);
                        }
                    }
                }
            }


            // Every grid is repositioned because children were added above.
            _view.GreenTeaGrid.repositionNow = true;
            _view.RedTeaGrid.repositionNow = true;
            _view.YellowTeaGrid.repositionNow = true;
            _view.WhiteTeaGrid.repositionNow = true;
            _view.OolongTeaGrid.repositionNow = true;
            _view.BlackTeaGrid.repositionNow = true;
            // A subtype with no teas gets an empty count string.
            Func<TeaSubtype, string> GetTeaString = subtype => teas.ContainsKey(subtype) ? (teas[subtype][1] + "/" + teas[subtype][0]) : string.Empty;

            _view.GreenTeaTabLabel.text = string.Format(Localization.Get("Title_txt_green"), GetTeaString(TeaSubtype.GREEN_TEA));
            _view.RedTeaTabLabel.text = string.Format(Localization.Get("Title_txt_red"), GetTeaString(TeaSubtype.RED_TEA));
            _view.YellowTeaTabLabel.text = string.Format(Localization.Get("Title_txt_yellow"), GetTeaString(TeaSubtype.YELLOW_TEA));
            _view.WhiteTeaTabLabel.text = string.Format(Localization.Get("Title_txt_white"), GetTeaString(TeaSubtype.WHITE_TEA));
            _view.OolongTeaTabLabel.text = string.Format(Localization.Get("Title_txt_oolong"), GetTeaString(TeaSubtype.OOLONG_TEA));
            _view.BlackTeaTabLabel.text = string.Format(Localization.Get("Title_txt_black"), GetTeaString(TeaSubtype.BLACK_TEA));
            // A tab is clickable only when its grid received at least one recipe button.
            _view.GreenTeaButton.EnableButton(_view.GreenTeaGrid.gameObject.GetChildren().Count > 0);
            _view.RedTeaButton.EnableButton(_view.RedTeaGrid.gameObject.GetChildren().Count > 0);
            _view.YellowTeaButton.EnableButton(_view.YellowTeaGrid.gameObject.GetChildren().Count > 0);
            _view.WhiteTeaButton.EnableButton(_view.WhiteTeaGrid.gameObject.GetChildren().Count > 0);
            _view.OolongTeaButton.EnableButton(_view.OolongTeaGrid.gameObject.GetChildren().Count > 0);
            _view.BlackTeaButton.EnableButton(_view.BlackTeaGrid.gameObject.GetChildren().Count > 0);
        }

        private void FillNewItems()
        {
            var data = Toolbox.Instance.DynamicData.LibraryItem.NewTeasGotten;
            // A tab's new-item badge is shown only when that subtype's set exists and is
            // non-empty.
            _view.GreenTeaTabNewItem.SetActive(data.ContainsKey(TeaSubtype.GREEN_TEA) ? data[TeaSubtype.GREEN_TEA].Count > 0 : false);
            _view.RedTeaTabNewItem.SetActive(data.ContainsKey(TeaSubtype.RED_TEA) ? data[TeaSubtype.RED_TEA].Count > 0 : false);
            _view.YellowTeaTabNewItem.SetActive(data.ContainsKey(TeaSubtype.YELLOW_TEA) ? data[TeaSubtype.YELLOW_TEA].Count > 0 : false);
            _view.WhiteTeaTabNewItem.SetActive(data.ContainsKey(TeaSubtype.WHITE_TEA) ? data[TeaSubtype.WHITE_TEA].Count > 0 : false);
            _view.OolongTeaTabNewItem.SetActive(data.ContainsKey(TeaSubtype.OOLONG_TEA) ? data[TeaSubtype.OOLONG_TEA].Count > 0 : false);
            _view.BlackTeaTabNewItem.SetActive(data.ContainsKey(TeaSubtype.BLACK_TEA) ? data[TeaSubtype.BLACK_TEA].Count > 0 : false);
        }

        /// <summary>
        /// On show, builds a tooltip with the tea name and a fixed localization key and attaches it
        /// to the hovered object. On hide, closes the tooltip through the interface manager.
        /// </summary>
        private void ShowHideClosedRecipeTooltip(GameObject objectToLinkWith, object data, bool isShow)
        {
            if (isShow)
            {
                var teaItem = data as TeaItem;

                var temp = new SimpleTextTooltipController(
                    new TooltipInputTextData(teaItem.TeaType.Name, true),
                    new TooltipInputTextData("Text_will_be_avaliable_next_level", true),
                    Toolbox.Instance.UserInterfacesManagerController);
                temp.Instantiate();                
                temp.SetParent(objectToLinkWith);
                temp.SetPositionUsingPivotScripts();
            }
            else
            {
                Toolbox.Instance.UserInterfacesManager.CloseTooltip(); 
            }
        }

        private void ShowHideAwaliableRecipeTooltip(GameObject objectToLinkWith, object data, bool isShow)
        {
            if (isShow)
            {
                var teaItem = data as TeaItem;

                // The second line depends on the tea: opened teas get the teahouse text and the
                // others get the location text.
                var temp = new SimpleTextTooltipController(
                    new TooltipInputTextData(teaItem.TeaType.Name, true),
                    new TooltipInputTextData(teaItem.IsOpened ? "Text_cook_inside_teahouse" : "Text_get_location", true),
                    Toolbox.Instance.UserInterfacesManagerController);
                temp.Instantiate();
                temp.SetParent(objectToLinkWith);
                temp.SetPositionUsingPivotScripts();
            }
            else
            {
                Toolbox.Instance.UserInterfacesManager.CloseTooltip();
            }
        }

        /// <summary>
        /// Puts the tea's localization keys and icon into the description area.
        /// </summary>
        private void FillDescriptionPanel(TeaItem currentTea)
        {
            if (_view == null)
            {
                _view = GameObject.GetComponent<LibraryDialogLabels>();
            }

            var uiLabel = _view.CurrentTeaRecipeDescription.GetComponent<UILocalize>();
            uiLabel.key = currentTea.TeaType.Description;
            // Turning the UILocalize off and on makes the label re-read the key just assigned.
            uiLabel.enabled = false;
            uiLabel.enabled = true;
            _view.CurrentTeaRecipeIcon.spriteName = currentTea.TeaType.PrefabForUIName;
            uiLabel = _view.CurrentTeaRecipeName.GetComponent<UILocalize>();
            uiLabel.key = currentTea.TeaType.Name;
            uiLabel.enabled = false;
            uiLabel.enabled = true;
        }

        /// <summary>
        /// Changes the selection without rebuilding the bottom panel: the previous button gets the
        /// inactive sprite and the new one the active sprite, then the panels and main button are
        /// refilled for the new tea.
        /// </summary>
        private void ChangeCurrentTea(TeaItem teaItem, GameObject newCurrentButton)
        {
            _currentTea = teaItem;
            if (_currentTeaButton != null)
            {
                Toolbox.Instance.UserInterfacesManagerController.ChangeSpriteForButton(_currentTeaButton.GetComponentInChildren<UIButton>(), _spriteInactiveTeaRecipe);
            }
            _currentTeaButton = newCurrentButton;
            Toolbox.Instance.UserInterfacesManagerController.ChangeSpriteForButton(_currentTeaButton.GetComponentInChildren<UIButton>(), _spriteActiveTeaRecipe);
            FillRightPanel(_currentTea);
            FillCentralPanel(_currentTea);
            FillDescriptionPanel(_currentTea);
            UpdateMainButtonState(_currentTea);
        }

        /// <summary>
        /// Decides between Learn and Find recipe. For example, a tea that needs 4 chips with 4
        /// recorded in _clientDataOfPastedChips shows Learn, enabled only when
        /// IsAlreadyCanBeCollect is true. With 3 recorded it shows Find recipe, which is disabled
        /// in the tutorial.
        /// </summary>
        private void UpdateMainButtonState(TeaItem currentTea)
        {
            var isEnabled = true;
            var dialogButton = _view.ClaimButton;
            // Handlers are cleared on every call because this runs after each selection and drop,
            // and they would otherwise pile up.
            dialogButton.onClick.Clear();
			var localSprite = dialogButton.GetComponentInChildren<UILocalize>(true);
            var currentButtonLocalKey = string.Empty;
            if (_clientDataOfPastedChips.ContainsKey(currentTea.TeaType.Id) &&
                _clientDataOfPastedChips[currentTea.TeaType.Id].Count == currentTea.TeaType.TeaChipsId.Count)
            {
				currentButtonLocalKey = "Buttons_learn";
                isEnabled = currentTea.IsAlreadyCanBeCollect;
                if (isEnabled)
                {
					dialogButton.onClick.Add(new EventDelegate(LearnTea));
                }
            }
            else
            {
				currentButtonLocalKey = "Buttons_find_recipe";
                isEnabled &= !Toolbox.Instance.TutorialManager.IsTutorialStageNow;
				dialogButton.onClick.Add(new EventDelegate(FindRecipe));
            }
            localSprite.SetKey(currentButtonLocalKey);
			dialogButton.EnableButton(isEnabled);
			// not show if recipe alredy open
			dialogButton.gameObject.SetActive(!currentTea.IsOpened);
        }

		/// <summary>
		/// Outside the tutorial, closes the dialog and then moves the camera to a location for the
		/// current tea. In the tutorial a click does nothing.
		/// </summary>
		private void FindRecipe()
		{
			if (!Toolbox.Instance.TutorialManager.IsTutorialStageNow)
			{
                AddCloseCallback(MoveToLocationPoint);
				Close();
			}
		}

		private void MoveToLocationPoint()
		{
			// Asks the current tea for a location point where one of its chips can be found.
			var point = _currentTea.FindLocationPointForTeaChip();
			Controller locationController = Assets.Arch.Mvc.Item.FindExistingController(point, typeof(LocationPointController));
			if (locationController != null)
			{
				// Once the camera arrives at the point's controller, that point's main dialog is
				// opened.
				CameraUtils.MoveToObject(locationController.GameObject, Vector3.zero, () =>
					{
						(locationController as LocationPointController).OpenMainDialog();
					});
			}
			else
			{
				// When no controller exists for the point, a text popup is shown instead.
				var dialog = new TextPopupPanel();
				dialog.SetData(new TextPopupPanel.Data("cant_find_location_title", "cant_find_location_text", "NVTExclamation", string.Empty));
				dialog.Instantiate();
			}

		}

        /// <summary>
        /// Builds one central cell per required chip, in TeaType.TeaChips order.
        /// AddTeaChipToTeaRecipe relies on that order when it fills the cell at a chip's position.
        /// </summary>
        private void FillCentralPanel(TeaItem currentTea)
        {
            // no UI object, first instantiate
            if (_view == null)
            {
                _view = GameObject.GetComponent<LibraryDialogLabels>();
            }
            RemoveGridChildren(_view.CentralGrid);  
            var localPosition = _view.CentralGrid.transform.parent.localPosition;
            // Resets the scroll content's local y to 0 and keeps x, so a new recipe starts at the
            // top. The two-argument constructor also sets z to 0.
            localPosition = new Vector3(_view.CentralGrid.transform.parent.localPosition.x, 0f);
            _view.CentralGrid.transform.parent.localPosition = localPosition;
            var chips = currentTea.TeaType.TeaChips;
            for (var index = 0; index < chips.Count; index++)
            {
                var prefabName = string.Empty;
                if(index % 2 == 0)
                {
                    prefabName = _teaChipWithDescriptionEven;

                }
                else
                {
                    prefabName = _teaChipWithDescriptionOdd;
                }
                var chipItem = NGUITools.AddChild(_view.CentralGrid.gameObject, Resources.Load<GameObject>(prefabName));
                var chipItemView = chipItem.GetComponent<TeaChipView>();
                if (chipItemView == null)
                {
                    // Every central prefab must carry TeaChipView, or building the panel stops
                    // here.
                    throw new Exception("Producible Item View not found");

                }
                // The player's chip of this type, or null when the player does not have it.
                var playerTeaChip = Toolbox.Instance.PlayerObserverData.TeaChipItems.Find(chips[index]);
                var visibleOnTeaChipsPile = playerTeaChip != null && playerTeaChip.OnCentralPanel;
                // A chip on the central panel shows its number, subtype color and description. Any
                // other cell gets -1, the default color and the placeholder key.
                chipItemView.Fill(visibleOnTeaChipsPile ? playerTeaChip.TeaChipType.Number : -1, visibleOnTeaChipsPile ? _backgroundColors[currentTea.TeaType.TeaSubtype] : _defaultChipBackgroundColor,
                                  playerTeaChip != null && playerTeaChip.OnCentralPanel ? chips[index].Description : _noTeaCheapText, false);

            }
            _view.CentralGrid.repositionNow = true;
        }

        /// <summary>
        /// For an opened tea, hides the chip list and shows the learned panel. Otherwise it lists
        /// every chip of the tea that is not yet on the central panel.
        /// </summary>
        private void FillRightPanel(TeaItem currentTea)
        {
            var libraryItem = LibraryItem;
            if (_view == null)
            {
                _view = GameObject.GetComponent<LibraryDialogLabels>();
            }
            _view.RightGrid.transform.parent.parent.gameObject.SetActive(!currentTea.IsOpened);
            _view.OpenTeaPanel.gameObject.SetActive(currentTea.IsOpened);
            RemoveGridChildren(_view.RightGrid);
            var localPosition = _view.RightGrid.transform.parent.localPosition;
            localPosition = new Vector3(_view.RightGrid.transform.parent.localPosition.x, 0f);
            _view.RightGrid.transform.parent.localPosition = localPosition;
            if (currentTea.IsOpened)
            {
                // When the tea is not available, the level it opens on is formatted into the text.
                _view.LearnedTeaTitleLabel.SetKey(currentTea.TeaType.IsAvaliable ? "Library_tea_available_in_teahouse_title" : "Library_tea_not_enough_level_title");
                _view.LearnedTeaDescriptionLabel.text = currentTea.TeaType.IsAvaliable ?
                    Localization.Get("Library_tea_available_in_teahouse") :
                    string.Format(Localization.Get("Library_tea_not_enough_level"), currentTea.TeaType.AvailableOnLevel());
                // Make tea is offered only when the tea is available in the teahouse.
                _view.MakeTeaButton.gameObject.SetActive(currentTea.TeaType.IsAvaliable);
            }
            else
            {
                var chips = currentTea.GetChips(TeaItem.ChipSortingType.All);
                for (var index = 0; index < chips.Count; index++)
                {
                    var chip = chips[index];
                    // A chip counts as received when the pair has a player TeaChipItem as its
                    // value.
                    var isReceived = chip.Value != null;
                    if (!isReceived || (isReceived && !chip.Value.OnCentralPanel))
                    {
                        var chipItem = NGUITools.AddChild(_view.RightGrid.gameObject, Resources.Load<GameObject>(_teaChipPrefab));
                        // A zero-padded index keeps the chips in the tea's order.
                        chipItem.name = index.ToString("D4");
                        var chipItemView = chipItem.GetComponent<TeaChipView>();
						chipItemView.Fill(chip.Key.Number, _backgroundColors[currentTea.TeaType.TeaSubtype], null, true);
                        // Chips not received are still shown, but in the disabled state.
                        chipItemView.Enable(isReceived);                     
                        if (isReceived)
                        {
                            // add data for drop purpose
                            var dragDropDataItem = chipItem.GetComponentInChildren<TeaChipDragDropItemData>();
                            // The drag-drop data carries the player's chip, so the drop event can
                            // report which chip was dropped.
                            dragDropDataItem.TeaChip = chip.Value;
                        }
                        // The tutorial hand is made only when the first chip is still off the
                        // central panel. It moves from the right grid toward the central grid over
                        // 2.5 seconds.
                        if (index == 0 && Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                        {
                            DestroyHandles();
                            _movingHandle = new MovingHandleDynamic("HandleHand", this);
                            _movingHandle.Instantiate();
                            _movingHandle.SetPosition(_view.RightGrid.transform.position);
                            _movingHandle.SetSequence(new List<HandleMovingData>()
                            {
                                new HandleMovingData()
                                {
                                    Point = _view.CentralGrid.transform.localPosition,
                                    Time = 2.5f
                                }
                            });
                        }
                    }
                }
                _view.RightGrid.repositionNow = true;
            }
        }

        /// <summary>
        /// Destroys the tutorial hands and nulls them, so calling it again does nothing.
        /// </summary>
        private void DestroyHandles()
        {
            if (_movingHandle != null)
            {
                _movingHandle.Destroy();
                _movingHandle = null;
            }
            if (_pressingHandle != null)
            {
                _pressingHandle.Destroy();
                _pressingHandle = null;
            }
        }

        /// <summary>
        /// Moves the camera to the current tea's tea house after the dialog has closed, then runs
        /// callback. Both callers pass null.
        /// </summary>
        private void MoveToTeaHouse(Action callback)
        {
            AddCloseCallback(() => {
                var teaHouse = _currentTea.FindTeaHouse();
                var teaHouseController = Assets.Arch.Mvc.Item.FindExistingController(teaHouse, null);
                CameraUtils.MoveToObject(teaHouseController.GameObject, Vector3.zero, callback);
            });
            Close();
        }

        private void LearnTea()
        {
            // Repeats the button's condition, since the button can still be clicked while this
            // state changes.
            if (!_currentTea.IsAlreadyCanBeCollect)
            {
                return;
            }
            // instantiate if it's nessesary
            if (_view == null)
            {
                _view = GameObject.GetComponent<LibraryDialogLabels>();
            }
            // The claim button is hidden before AssembleTea so it cannot be pressed twice.
            _view.ClaimButton.gameObject.SetActive(false);
            LibraryItem.AssembleTea(_currentTea.Id);
        }

        /// <summary>
        /// After LibraryItem reports a pasted chip: if the current tea can now be collected during
        /// the tutorial, a pressing hand is parented to the claim button. The button state is
        /// refreshed in every case.
        /// </summary>
        private void OnTeaChipPastedToRecepieHandler(TeaChipItem item)
        {
            var teaItem = _currentTea;
            if (teaItem.IsAlreadyCanBeCollect)
            {
                if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                {
                    DestroyHandles();
                    _pressingHandle = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightBottom, 1f);
                    _pressingHandle.Instantiate();
                    _pressingHandle.GameObject.transform.parent = _view.ClaimButton.transform;
                    _pressingHandle.SetPosition(_view.ClaimButton.transform.position);
                }
            }
            UpdateMainButtonState(_currentTea);
        }

        /// <summary>
        /// Shows that a tea was assembled: its bottom button switches from the amount sprite to the
        /// check sprite. The right panel is rebuilt only when the assembled tea is the same object
        /// as the current one.
        /// </summary>
        private void OnTeaAssebledHandler(TeaItem teaItem)
        {
            GameObject teaButton = null;
            // show that tea is asseled
            if (_clientTeaButtons != null &&_clientTeaButtons.TryGetValue(teaItem, out teaButton) &&
                teaButton != null)
            {
                var teaRecipeView = teaButton.GetComponentInChildren<TeaRecipeDialogItemView>();

                teaRecipeView.AmountSprite.gameObject.SetActive(false);
                teaRecipeView.CheckSprite.gameObject.SetActive(true);
            }
            if (ReferenceEquals(_currentTea, teaItem))
            {
                FillRightPanel(teaItem);
            }
            // In the tutorial, the goal event is sent and the next tutorial stage is queued to run
            // after this dialog closes.
            if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
            {
                DestroyHandles();
                GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
                AddCloseCallback(() => {
                    Toolbox.Instance.TutorialManager.ExecuteCurrentStage();
                });
            }
            // The new-recipe dialog's callback either goes to the tea house or, in the tutorial,
            // closes this dialog, which runs the queued stage.
            var dialog = NewItemOpenedDialogController.CreateDialog(new NewItemOpenedItem(NewItemOpenedItem.Type.TeaRecipe, teaItem.TeaType.Name, teaItem.TeaType.PrefabForUIName, () =>
                {
                    if (!Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                    {
                        MoveToTeaHouse(null);   // move to tea house after get tea recipe
                    }
                    else
                    {
                        Close();
                    }
                }), this);
            dialog.Instantiate();
        }

        /// <summary>
        /// Records a chip under its tea type id, creating the list on first use. The Learn state
        /// depends on the size of that list.
        /// </summary>
        private void MarkTeaChipOfTeaAsPastedAtClient(TeaType teaType, TeaChipItem teaChipItem)
        {
            // add chip to client dictionary
            if (!_clientDataOfPastedChips.ContainsKey(teaType.Id))
            {
                _clientDataOfPastedChips[teaType.Id] = new List<TeaChipItem>(1);
            }
            _clientDataOfPastedChips[teaType.Id].Add(teaChipItem);
        }

        /// <summary>
        /// Handles a chip dropped into the recipe. It fills the matching central cell, records the
        /// chip under the current tea, tells LibraryItem to place it, scrolls the central list and
        /// refreshes the main button.
        /// </summary>
        private void AddTeaChipToTeaRecipe(Assets.Arch.Events.Event obj)
        {
            var message = obj as TeaChipDroppedIntoEvent;
            if (_view == null)
            {
                _view = GameObject.GetComponent<LibraryDialogLabels>();
            }
            Toolbox.Instance.MusicManager.AudioController.PlaySound("Put_the_product_in_cell");
            var teaItem = _currentTea;
            var isFind = false;
            var index = 0;
            // The loop increments index before it tests !isFind, so index ends one past the
            // matched position, or at the chip count when nothing matched.
            for (index = 0; index < teaItem.TeaType.TeaChips.Count && !isFind; index++)
            {
                var teaChipType = teaItem.TeaType.TeaChips[index];
                if (ReferenceEquals(message.TeaChip.TeaChipType, teaChipType))
                {
                    // Relies on the central grid keeping the same order as TeaChips, as built in
                    // FillCentralPanel.
                    var cell = _view.CentralGrid.GetChild(index);
                    var chipView = cell.GetComponentInChildren<TeaChipView>();
                    chipView.Fill(teaChipType.Number, _backgroundColors[teaItem.TeaType.TeaSubtype], teaChipType.Description);
                    isFind = true;
                }
            }
            MarkTeaChipOfTeaAsPastedAtClient(_currentTea.TeaType, message.TeaChip);
            LibraryItem.PlaceTeaChip(message.TeaChip.Id);
            // With the content at y 0 and a match at position 2 (index 3), position = 298 - 483 =
            // -185. Since 483 > 298 it is scaled by 0.08 to -14.8. A match at position 0 gives
            // 137, scaled by 0.1 to 13.7.
            float position = _view.CentralGrid.transform.parent.localPosition.y + 298 - index * 161;
            if (index * 161 > _view.CentralGrid.transform.parent.localPosition.y + 298)
            {
                position *= 0.08f;
            }
            else
            {
                position *= 0.1f; 
            }
            _view.CentralGrid.transform.parent.GetComponent<UIScrollView>().Scroll(position);
            UpdateMainButtonState(teaItem);
        }

        /// <summary>
        /// GetComponentsInChildren also returns the grid's own Transform and deeper descendants, so
        /// only direct children of the grid are destroyed.
        /// </summary>
        private void RemoveGridChildren(UIGrid grid)
		{
			var children = grid.gameObject.GetComponentsInChildren<Transform>();
			foreach (var child in children)
			{
				if (ReferenceEquals(child.parent, grid.transform))
				{
					NGUITools.Destroy(child.gameObject);
				}
			}
		}

		/// <summary>
		/// Removes the handlers that LinkEvents added, including every global drop listener, before
		/// the base unlinks its own.
		/// </summary>
		public override void UnLinkEvents()
		{
			if (_view == null)
			{
				_view = GameObject.GetComponent<LibraryDialogLabels>();
			}
			_view.CloseButton.onClick.Clear();
 			_view.MakeTeaButton.onClick.Clear();
            GlobalEventDispatcher.Instance.RemoveEventListeners<TeaChipDroppedIntoEvent>();
			_view.GreenTeaButton.onClick.Clear();
            _view.RedTeaButton.onClick.Clear();
            _view.YellowTeaButton.onClick.Clear();
            _view.WhiteTeaButton.onClick.Clear();
            _view.BlackTeaButton.onClick.Clear();
            _view.OolongTeaButton.onClick.Clear();
            LibraryItem.OnTeaAssebled -= OnTeaAssebledHandler;
            LibraryItem.OnTeaChipPastedToRecepie -= OnTeaChipPastedToRecepieHandler;
			base.UnLinkEvents();
		}

		/// <summary>
		/// Empties all six recipe grids and resets the tabs so green is selected, ready for the
		/// next FillDialog, and removes any tutorial hands.
		/// </summary>
		protected override void ClearDialog()
		{
			RemoveGridChildren(_view.GreenTeaGrid);
			RemoveGridChildren(_view.RedTeaGrid);
			RemoveGridChildren(_view.YellowTeaGrid);
			RemoveGridChildren(_view.OolongTeaGrid);
			RemoveGridChildren(_view.BlackTeaGrid);
            RemoveGridChildren(_view.WhiteTeaGrid);
			_view.GreenTeaGrid.hideInactive = false;
			_view.RedTeaGrid.hideInactive = false;
			_view.YellowTeaGrid.hideInactive = false;
			_view.OolongTeaGrid.hideInactive = false;
			_view.BlackTeaGrid.hideInactive = false;
			_view.WhiteTeaGrid.hideInactive = false;
            _view.GreenTeaButton.GetComponent<UIToggle>().value = true;
            _view.RedTeaButton.GetComponent<UIToggle>().value = false;
            _view.YellowTeaButton.GetComponent<UIToggle>().value = false;
            _view.WhiteTeaButton.GetComponent<UIToggle>().value = false;
            _view.BlackTeaButton.GetComponent<UIToggle>().value = false;
            _view.OolongTeaButton.GetComponent<UIToggle>().value = false;
            DestroyHandles();
			base.ClearDialog();
		}

        /// <summary>
        /// The assembled handler is removed here as well, so a destroyed dialog stops reacting to
        /// LibraryItem assembly even if UnLinkEvents was not called.
        /// </summary>
        public override void Destroy(Item item = null)
        {
            var libraryItem = LibraryItem;

            if (libraryItem != null)
            {
                libraryItem.OnTeaAssebled -= OnTeaAssebledHandler;
            }

            base.Destroy(item);
        }
    }
}
