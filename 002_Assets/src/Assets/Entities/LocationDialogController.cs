/*
 * Drives the location research dialog. It loads its cell prefabs and fills grids with characters
 * that can be dragged into a fixed number of slots, the resources that research needs, and the
 * possible rewards. It keeps reward chances and research time in step with the characters that are
 * selected. Instantiate runs the fill, wires the buttons through LinkEvents and then animates the
 * reward chances, while ClearDialog and Destroy take the grids and the tutorial hands down again.
 * Dropping a character goes through SelectedCharacterChanged, which edits the location point
 * item's SelectedCharacters list and has that item recompute its chance buffs before rewards and
 * timer are redrawn. When resources fall short, a two-click buy button pays for the shortfall in
 * crystals; otherwise the start button launches research and closes the dialog.
 */
namespace Assets.Entities
{
    using System.Collections.Generic;
    using System.Linq;

    using UnityEngine;

    using DG.Tweening;
    using DG.Tweening.Core;

    using Assets.Arch.Mvc;
    using Assets.Arch.Events;
    using Assets.Common;
    using Assets.NGUIUtils;
    using Vector3 = UnityEngine.Vector3;

    public class LocationDialogController : DialogController
    {
        /// <summary>
        /// Length of the DOTween animation in SetChance that moves a reward's chance circle to its
        /// new value; DOTween reads it in seconds.
        /// </summary>
        private const float _timeToAnimateChangeChance = 1f;

        private static string CharacterCellPrefabName = "CharacterGridItemLocationResearch";
        private static string SelectedCharacterCellPrefabName = "SelectedCharacterGridItemLocationResearch";
        private static string RewardCellPrefabName = "RewardGridItemLocation";
        private static string RequirementPrefabName = "RequirementGridItemLocationResearch";
        /// <summary>
        /// Prefabs are loaded once in the constructor and instantiated for every grid cell on each
        /// fill, so a missing resource name leaves the matching field null.
        /// </summary>
        private GameObject _characterPrefab = null;
        private GameObject _selectedCharacterPrefab = null;
        private GameObject _rewardPrefab = null;
        private GameObject _requirementPrefab = null;

        private LocationResearchDialogView _locationDiallogView = null;
        private BuyMissingButtonLocation _startResearchButtonScript = null;
        private BuyMissingButtonLocation _buyMissingButtonScript = null;
        /// <summary>
        /// Maps a character's availability to the sprite shown over its head. FillCharacters reads
        /// it only for states other than FREE, so the FREE entry is never looked up.
        /// </summary>
        private Dictionary<CharacterState, string> _avaliabilityIcons = null;

        private List<LocationRequirementView> _requirementsViewScripts = null;
        /// <summary>
        /// Each reward cell's view script is the key, so one entry is added per instantiated reward
        /// container. UpdateAllRewards walks the keys by position to pair them with reward
        /// descriptions.
        /// </summary>
        private Dictionary<LocationRewardView, RequirementType> _rewardsViewScripts = null;
        /// <summary>
        /// Reward slot types by position: the first three are experience, point and recrystalls,
        /// and every later slot is craft. InstantiateRewards reads it with the reward index.
        /// </summary>
        private RequirementType[] _rewardsTypesOrder = null;
        private List<LocationSelectedCharacterView> _containersForCharacters = null;

        /// <summary>
        /// Tutorial hand that moves from the first character to the selected-character slots. It is
        /// created in FillCharacters and removed by DestroyHandle once a character is dropped.
        /// </summary>
        private MovingHandleDynamic _handleWhatToDo = null;
        /// <summary>
        /// Tutorial hand that points at the start research button after a drop. It is replaced on
        /// every tutorial drop and destroyed in ClearDialog.
        /// </summary>
        private TouchingHandleStatic _shopButtonTouchHandle = null;

        /// <summary>
        /// Private, so instances come only from CreateDialog. Besides loading prefabs and building
        /// the lookup tables, it empties the location point's selection, so a fresh dialog never
        /// starts with characters left over from an earlier one.
        /// </summary>
        private LocationDialogController(LocationDialogItem item, Controller parent) : base(item, parent)
        {
            Prefab = Resources.Load<GameObject>("DialogLocationResearch");
            _characterPrefab = Resources.Load<GameObject>(CharacterCellPrefabName);
            _selectedCharacterPrefab = Resources.Load<GameObject>(SelectedCharacterCellPrefabName);
            _rewardPrefab = Resources.Load<GameObject>(RewardCellPrefabName);
            _requirementPrefab = Resources.Load<GameObject>(RequirementPrefabName);

            _avaliabilityIcons = new Dictionary<CharacterState, string> 
            {
                { CharacterState.FREE, string.Empty }, 
                { CharacterState.CAN_BE_BOUGHT, "Anticipation" }, 
                { CharacterState.BLOCKED, "Locked" }, 
            };

            // Fills the eight-entry order table. After the three fixed types, index is 3, and the
            // loop writes CRAFT into slots 3 to 7 by advancing index on each pass.
            var index = 0;
            _rewardsTypesOrder = new RequirementType[8];

            // Experiance
            _rewardsTypesOrder[index] = RequirementType.EXPERIENCE;
            index++;
            // Points
            _rewardsTypesOrder[index] = RequirementType.POINT;
            index++;
            // Recrystalls
            _rewardsTypesOrder[index] = RequirementType.RECRYSTALLS;
            index++;
            for (int i = index; i < 8; i++)
            {
                _rewardsTypesOrder[index] = RequirementType.CRAFT;
                index++;
            }
            item.LocationPointItem.SelectedCharacters.Clear();

            _requirementsViewScripts = new List<LocationRequirementView>();
            _rewardsViewScripts = new Dictionary<LocationRewardView, RequirementType>();
            _containersForCharacters = new List<LocationSelectedCharacterView>();
        }

        /// <summary>
        /// At most one location dialog exists at a time. If one is already open it is reused and
        /// pointed at the new location point; only otherwise is a new controller built.
        /// </summary>
        public static LocationDialogController CreateDialog(LocationDialogItem item, Controller parent)
        {
            LocationDialogController dialog = null;

            if (Toolbox.Instance.UserInterfacesManager.IsAlreadyOpenSelectedDialog(typeof(LocationDialogController)))
            {
                dialog = Toolbox.Instance.UserInterfacesManager.FindAlreadyOpenDialog(typeof(LocationDialogController)) as LocationDialogController;
                var dialogItem = dialog.Item as LocationDialogItem;
                // Unsubscribes Block from the old location point before swapping in the new one.
                // Without this, blocking events from the previous location would keep enabling or
                // disabling this dialog's start button.
                dialogItem.LocationPointItem.OnLocationBlocked -= dialog.Block;
                dialogItem.LocationPointItem = item.LocationPointItem;
            }
            else
            {
                dialog = new LocationDialogController(item, parent);
            }


            return dialog;
        }

        /// <summary>
        /// Attaches button handlers only once the view has been fetched in FillDialog. That is why
        /// Instantiate calls this after FillDialog and not before.
        /// </summary>
        public override void LinkEvents()
        {
            base.LinkEvents();

            if (_locationDiallogView != null)
            {

                _locationDiallogView.CloseButton.onClick.Add(new EventDelegate(() =>
                {
                    (this.Item as DialogItem).Close();
                }));

                _startResearchButtonScript.DoActionButton.onClick.Add(new EventDelegate(() =>
                {
                    StartResearch();
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                }));

                // The buy-missing button needs two clicks. The first click hides DoActionButton
                // and reveals AcceptActionButton, and only AcceptActionButton actually buys.
                // ClearDialog shows DoActionButton again for the next fill.
                _buyMissingButtonScript.AcceptActionButton.gameObject.SetActive(false);
                _buyMissingButtonScript.DoActionButton.onClick.Add(new EventDelegate(() =>
                {
                    _buyMissingButtonScript.AcceptActionButton.gameObject.SetActive(true);
                    _buyMissingButtonScript.DoActionButton.gameObject.SetActive(false);
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                }));

                _buyMissingButtonScript.AcceptActionButton.onClick.Add(new EventDelegate(() =>
                {
                    BuyNoEnoughElements();
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                }));
                // The close button stays disabled during a tutorial stage, so the player cannot
                // leave the dialog mid-tutorial.
                _locationDiallogView.CloseButton.EnableButton(!Toolbox.Instance.TutorialManager.IsTutorialStageNow, true);
                var locationPointItem = (this.Item as LocationDialogItem).LocationPointItem;
                // Subscribes to the location point's blocking event. UnLinkEvents and CreateDialog
                // remove the same handler, so each location point carries at most one subscription
                // from this dialog.
                locationPointItem.OnLocationBlocked += Block;
            }
        }

        /// <summary>
        /// Clears every onClick list filled in LinkEvents. The Block unsubscription runs even when
        /// the view was never fetched, because removing a delegate that was never added has no
        /// effect.
        /// </summary>
        public override void UnLinkEvents()
        {
            if (_locationDiallogView != null)
            {
                _locationDiallogView.CloseButton.onClick.Clear();
                _startResearchButtonScript.DoActionButton.onClick.Clear();
                _buyMissingButtonScript.DoActionButton.onClick.Clear();
                _buyMissingButtonScript.AcceptActionButton.onClick.Clear();
            }

            var locationPointItem = (this.Item as LocationDialogItem).LocationPointItem;
            locationPointItem.OnLocationBlocked -= Block;

            base.UnLinkEvents();
        }

        /// <summary>
        /// Enables the start button when shouldBeBlocked is false and disables it when true. It
        /// covers both the Do and the Accept button of that script, and it checks each for null
        /// because it can fire from the location point before the dialog is filled.
        /// </summary>
        private void Block(bool shouldBeBlocked)
        {
            if (_startResearchButtonScript != null)
            {
                if (_startResearchButtonScript.DoActionButton != null)
                {
                    _startResearchButtonScript.DoActionButton.EnableButton(!shouldBeBlocked, true);
                }

                if (_startResearchButtonScript.AcceptActionButton != null)
                {
                    _startResearchButtonScript.AcceptActionButton.EnableButton(!shouldBeBlocked, true);
                }
            }
        }

        /// <summary>
        /// Order matters here. Chances are cleared first so the timer and rewards start from base
        /// values; FillDialog creates the cells; LinkEvents needs the view that FillDialog fetched;
        /// UpdateAllRewards tweens from the raw chances toward the computed ones; and Block applies
        /// the point's current blocked state.
        /// </summary>
        public override bool Instantiate()
        {
            bool done = base.Instantiate();

            if (done)
            {
                (Item as LocationDialogItem).LocationPointItem.CurrentChances.Clear();

                FillDialog();
                LinkEvents();

                UpdateAllRewards();

                Block((Item as LocationDialogItem).LocationPointItem.IsBlocked);
            }

            return done;
        }

        /// <summary>
        /// Linear scan over the drop containers under the selected-characters grid, comparing local
        /// positions. It returns null when the grid has no containers. For example, containers at
        /// local x of 0 and 200 with a position at x of 150 give 150 and 50, so the second one
        /// wins.
        /// </summary>
        public LocationCharacterDropContainer GetNearestCharacterDropContainer(Vector3 localPosition)
        {
            var selectedCharacters = _locationDiallogView.SelectedCharacters.GetComponentsInChildren<LocationCharacterDropContainer>();

            var nearestDistance = float.MaxValue;
            LocationCharacterDropContainer nearestContainer = null;
            for (int i = 0; i < selectedCharacters.Length; i++)
            {
                var container = selectedCharacters[i];
                var tempDifference = container.transform.localPosition - localPosition;
                var tempMagnitude = tempDifference.magnitude;

                if (tempMagnitude < nearestDistance)
                {
                    nearestDistance = tempMagnitude;
                    nearestContainer = container;
                }
            }

            return nearestContainer;
        }

        /// <summary>
        /// Refreshes the parent location point controller before teardown. It then destroys the
        /// character controllers of every dragged character still sitting in a selected slot,
        /// because those objects were placed there by dragging and are not ordinary grid cells.
        /// </summary>
        public override void Destroy(Assets.Arch.Mvc.Item item = null)
        {
            var parentController = this.Parent as LocationPointController;
            parentController.Update();

            if (_locationDiallogView != null)
            {
                var selectedCharacters = _locationDiallogView.SelectedCharacters.GetComponentsInChildren<LocationDragData>();
                for (int i = 0; i < selectedCharacters.Length; i++)
                {
                    selectedCharacters[i].CharacterController.Destroy();
                }
            }

            base.Destroy(item);
        }

        /// <summary>
        /// Returns the dialog to an empty state so a later fill starts clean. The scroll view goes
        /// back to its start, every grid loses its cells, the buy button's first-click state
        /// returns, the cached view lists and the selection are emptied, and the tutorial shop hand
        /// is destroyed.
        /// </summary>
        protected override void ClearDialog()
        {
            _locationDiallogView.Charaсters.transform.parent.GetComponent<UIScrollView>().ResetPosition();

            RemoveGridChildren(_locationDiallogView.Charaсters);
            RemoveGridChildren(_locationDiallogView.Requirements);
            RemoveGridChildren(_locationDiallogView.Rewards);
            RemoveGridChildren(_locationDiallogView.SelectedCharacters);

            _locationDiallogView.BuyMissingResources.GetComponent<BuyMissingButtonLocation>().DoActionButton.gameObject.SetActive(true);
            _requirementsViewScripts.Clear();
            _rewardsViewScripts.Clear();

            var locationDialogItem = (this.Item as LocationDialogItem);
            locationDialogItem.LocationPointItem.SelectedCharacters.Clear();

            _containersForCharacters.Clear();

            if (_shopButtonTouchHandle != null)
            {
                _shopButtonTouchHandle.Destroy();
                _shopButtonTouchHandle = null;
            }

            base.ClearDialog();
        }

        void DestroyHandle ()
        {
            if (_handleWhatToDo != null)
            {
                _handleWhatToDo.Destroy();
                _handleWhatToDo = null;
            }
        }

        /// <summary>
        /// GetComponentsInChildren yields every descendant transform and the grid's own transform
        /// as well. The parent check keeps only direct children, so each cell is destroyed once
        /// along with its subtree.
        /// </summary>
        private void RemoveGridChildren(UIGrid grid)
        {
            Transform[] gridItems = grid.gameObject.GetComponentsInChildren<Transform>();

            foreach (Transform item in gridItems)
            {
                if (item.parent == grid.transform)
                {
                    NGUITools.Destroy(item.gameObject);
                }
            }
        }

        /// <summary>
        /// Fetches the view and both button scripts before anything is filled. FillRequirements
        /// ends in UpdateBottomButtonsGrid, which writes into the buy button script. A missing
        /// button script is only reported through the debug output; filling still continues.
        /// </summary>
        private void FillDialog()
        {
            _locationDiallogView = GameObject.GetComponent<LocationResearchDialogView>();
            _startResearchButtonScript = _locationDiallogView.StartResearch.GetComponent<BuyMissingButtonLocation>();
            _buyMissingButtonScript = _locationDiallogView.BuyMissingResources.GetComponent<BuyMissingButtonLocation>();
            
            if (_startResearchButtonScript == null || _buyMissingButtonScript == null)
            {
                SystemInformationController.Debug("Button script lost!");
            }

            if (_locationDiallogView != null)
            {
                FillCharacters();
                FillSelectedCharacters();
                FillRequirements();
                InstantiateRewards();
                UpdateTimer();
                FillStaticParts();
            }
        }

        /// <summary>
        /// Builds one cell for each character type whose role is CRAFT or CLICK_MACHINE. The state
        /// comes from the player's matching character item, and a type the player does not have
        /// counts as BLOCKED. Only FREE characters can be dragged: others lose their drag script
        /// and are shown faded when blocked or dimmed with a dark overlay when they can be bought.
        /// </summary>
        private void FillCharacters()
        {
            var locationPointItem = (this.Item as LocationDialogItem).LocationPointItem;
            for (int i = 0; i < Toolbox.Instance.AdminData.CharacterTypes.Rows.Count; i++)
            {
                var data = Toolbox.Instance.AdminData.CharacterTypes.Rows.ElementAt(i).Value;
                if (data.Role == CharacterRole.CRAFT || data.Role == CharacterRole.CLICK_MACHINE)
                {
                    // Create container
                    var character = NGUITools.AddChild(_locationDiallogView.Charaсters.gameObject, _characterPrefab);

                    // Get view script
                    var characterViewScript = character.GetComponent<LocationCharacterView>();
                    if (characterViewScript == null)
                    {
                        SystemInformationController.Debug("Character view missed!");
                    }

                    // Set character sprites
                    characterViewScript.CharacterHead.spriteName = data.PrefabForUIName;
                    var characterItem = Toolbox.Instance.DynamicData.CharacterItems.FindCharacter(data);
                    var state = (characterItem != null) ? characterItem.Avaliability : CharacterState.BLOCKED;
                    var isOpened = (state == CharacterState.FREE);

                    bool isHolding = false;

                    if (isOpened)
                    {
                        // An open character shows the craft it wears, if any. Both icon objects
                        // are switched on or off below, so a cell never shows the craft icon and
                        // the availability icon together.
                        if (characterItem.WearedCraft != null)
                        {
                            characterViewScript.WearedCraftIcon.SetSprite(characterItem.WearedCraft.PrefabForUIName);
                            isHolding = true;
                        }
                    }
                    else
                    {
                        var iconSpriteName = _avaliabilityIcons[state];
                        characterViewScript.AvaliabilityIcon.SetSprite(iconSpriteName);
                    }

                    characterViewScript.WearedCraftIcon.gameObject.SetActive(isOpened && isHolding);
                    characterViewScript.AvaliabilityIcon.gameObject.SetActive(!isOpened);

                    characterViewScript.CharacterHead.SetSprite(data.PrefabForUIName);

                    // Link drag data
                    var dragData = character.GetComponentInChildren<LocationDragData>();
                    if (dragData == null)
                    {
                        SystemInformationController.Debug("Drag data missed!");
                    }

                    // Add tooltip behind touch pad
                    if (state == CharacterState.BLOCKED)
                    {
                        var tooltipScript = character.GetComponentInChildren<TooltipParentObject>();
                        if (tooltipScript == null)
                        {
                            SystemInformationController.Debug("Manufacture producing cell MUST contains tooltip script, but it doesn't");
                        }

                        tooltipScript.DataForFilling = data;
                        tooltipScript.TooltipVisibility += ShowHideCharacterUnblockTooltip;
                    }

                    // i counts every character type row, so the tutorial hand appears only when
                    // the very first row is a craft or click-machine type. The hand starts on that
                    // character's head and moves to the selected-characters grid over 2.5 units of
                    // time.
                    if (i == 0 && Toolbox.Instance.TutorialManager.IsTutorialStageNow && _handleWhatToDo == null)
                    {
                        _handleWhatToDo = new MovingHandleDynamic("HandleHand", this);
                        _handleWhatToDo.Instantiate();
                        _handleWhatToDo.SetPosition(characterViewScript.CharacterHead.transform.position);
                        _handleWhatToDo.SetSequence(new List<HandleMovingData> ()
                        {
                            new HandleMovingData()
                            {
                                Point = _locationDiallogView.SelectedCharacters.transform.localPosition,
                                Time = 2.5f
                            }
                        });
                    }

                    if (state == CharacterState.FREE)
                    {
                        var draggable = character.GetComponentInChildren<LocationDragDropItem>();
                        if (draggable == null)
                        {
                            SystemInformationController.Debug("Character button script missed!");
                        }

                        draggable.CharacterSelected += SelectedCharacterChanged;
                    }

                    // The drag data keeps the character item, which is null for blocked types, and
                    // the cell's own object, so ReturnCharacter has a place to send the character
                    // back to.
                    dragData.CharacterData = characterItem;
                    dragData.OriginalInGrid = dragData.gameObject;

                    if (state != CharacterState.FREE)
                    {
                        var script = dragData.GetComponentInChildren<LocationDragDropItem>();
                        var sprite = dragData.GetComponentInChildren<UISprite>();
                        script.enabled = false;

                        if (state == CharacterState.BLOCKED)
                        {
                            sprite.alpha = 0.4f;
                        }
                        else if (state == CharacterState.CAN_BE_BOUGHT)
                        {
                            // The overlay is a copy of the character sprite, tinted black at 0.4
                            // alpha and drawn one depth above it, so the character looks shaded
                            // rather than faded.
                            var shadowSprite = NGUITools.AddChild<UISprite>(sprite.gameObject, sprite);
                            shadowSprite.CopyData(sprite);
                            shadowSprite.color = new Color(0f, 0f, 0f, 0.4f);
                            shadowSprite.depth = sprite.depth + 1;
                        }
                    }
                }
            }

            _locationDiallogView.Charaсters.repositionNow = true;
        }

        /// <summary>
        /// Runs when a draggable character is dropped on a slot; a null container does nothing. If
        /// the slot now holds several characters, every one other than the dropped character
        /// returns to the grid and leaves the selection. Among copies of the dropped character,
        /// only the last one found stays.
        /// </summary>
        private void SelectedCharacterChanged(LocationCharacterDropContainer changedContainer, CharacterItem characterItemToChange)
        {
            if (changedContainer != null)
            {
                LocationDragData thereCanBeOnlyOneDraggingCharacterData = null;
                var characters = changedContainer.GetComponentsInChildren<LocationDragData>();

                var locationPointItem = (this.Item as LocationDialogItem).LocationPointItem;

                if (characters.Length > 1)
                {
                    // return all others to places
                    for (int i = 0; i < characters.Length; i++)
                    {
                        var character = characters[i];

                        if (character.CharacterData != characterItemToChange)
                        {
                            character.ReturnCharacter();
                            locationPointItem.SelectedCharacters.Remove(character.CharacterData);
                        }
                        else
                        {
                            if (thereCanBeOnlyOneDraggingCharacterData != null)
                            {
                                thereCanBeOnlyOneDraggingCharacterData.ReturnCharacter();
                                thereCanBeOnlyOneDraggingCharacterData = null;
                            }

                            thereCanBeOnlyOneDraggingCharacterData = character;
                        }
                    }
                }
                else if (characters.Length == 1)
                {
                    thereCanBeOnlyOneDraggingCharacterData = characters[0];
                }

                if (thereCanBeOnlyOneDraggingCharacterData != null)
                {
                    // The kept character's item is removed first so that the Add below does not
                    // leave it in SelectedCharacters twice after a re-drop.
                    locationPointItem.SelectedCharacters.Remove(thereCanBeOnlyOneDraggingCharacterData.CharacterData);
                }

                // Finally setting data
                if (characterItemToChange != null)
                {
                    // Snaps the dragged character onto the slot's pivot and turns off its 2D
                    // collider. The slot's unselect button is rebuilt: its onClick is cleared and
                    // refilled on every drop, so one click removes only the current occupant and
                    // recomputes influence before the character is sent back.
                    var characterView = changedContainer.GetComponentInChildren<LocationSelectedCharacterView>();

                    locationPointItem.SelectedCharacters.Add(characterItemToChange);
                    var locationCharacterItem = characterItemToChange;
                    thereCanBeOnlyOneDraggingCharacterData.CharacterController.GameObject.transform.position = characterView.CharacterPivotPoint.position;
                    thereCanBeOnlyOneDraggingCharacterData.CharacterController.GameObject.GetComponent<Collider2D>().enabled = false;
                    characterView.UnselectButton.gameObject.SetActive(true);
                    characterView.UnselectButton.onClick.Clear();
                    characterView.UnselectButton.onClick.Add(new EventDelegate(() =>
                    {
                        Toolbox.Instance.MusicManager.AudioController.PlaySound("Click");
                        locationPointItem.SelectedCharacters.Remove(locationCharacterItem);
                        UpdateSelectedCharactersInfluence();
                        thereCanBeOnlyOneDraggingCharacterData.ReturnCharacter();
                        characterView.UnselectButton.gameObject.SetActive(false);
                    }));
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Put_Character_on_Location_01");
                }

                // In a tutorial stage, the first hand is removed after a drop and a fresh static
                // hand is attached under the start research button, pointing at it from the bottom
                // right.
                if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                {
                    DestroyHandle();
                    if (_shopButtonTouchHandle != null)
                    {
                        _shopButtonTouchHandle.Destroy();
                    }
                    _shopButtonTouchHandle = new TouchingHandleStatic(0.2f, TouchingHandleStatic.HandOrientation.RightBottom, 1f);
                    _shopButtonTouchHandle.Instantiate();
                    _shopButtonTouchHandle.GameObject.transform.parent = _startResearchButtonScript.DoActionButton.transform;
                    _shopButtonTouchHandle.SetPosition(_startResearchButtonScript.DoActionButton.transform.position);
                }

                // Every drop, including one that only returns characters, recomputes the buffs,
                // reward chances and timer.
                UpdateSelectedCharactersInfluence();
            }
        }

        /// <summary>
        /// Creates as many empty slots as the location type allows, named by their index. Each slot
        /// starts with its unselect button hidden until a character is dropped into it.
        /// </summary>
        private void FillSelectedCharacters()
        {
            var locationPointItem = (this.Item as LocationDialogItem).LocationPointItem;
            for (int i = 0; i < locationPointItem.LocationPointType.MaxCountOfCharacters; i++)
            {
                var character = NGUITools.AddChild(_locationDiallogView.SelectedCharacters.gameObject, _selectedCharacterPrefab);
                character.name = i.ToString();

                var characterViewScript = character.GetComponent<LocationSelectedCharacterView>();
                if (characterViewScript == null)
                {
                    SystemInformationController.Debug("Selected character view lost!");
                }

                characterViewScript.UnselectButton.gameObject.SetActive(false);

                _containersForCharacters.Add(characterViewScript);
            }

            _locationDiallogView.SelectedCharacters.repositionNow = true;
        }

        /// <summary>
        /// Shows each research requirement as owned over required, for example "4/10" when the
        /// player holds 4 of 10. isEnoughResources stays true only if the requirements manager
        /// reports every requirement as met. That result picks which bottom button is shown.
        /// </summary>
        private void FillRequirements()
        {
            bool isEnoughResources = true;
            var locationPointItem = (this.Item as LocationDialogItem).LocationPointItem;

            for (int i = 0; i < locationPointItem.LocationPointType.ResearchRequirements.Count; i++)
            {
                var requirement = locationPointItem.LocationPointType.ResearchRequirements[i];
                var requirementContainer = NGUITools.AddChild(_locationDiallogView.Requirements.gameObject, _requirementPrefab);

                var requirementViewScript = requirementContainer.GetComponent<LocationRequirementView>();
                if (requirementViewScript == null)
                {
                    SystemInformationController.Debug("Requirement view missed!");
                }

                // The view list is kept in the same order as ResearchRequirements, because
                // UpdateRequirements pairs the two by index.
                _requirementsViewScripts.Add(requirementViewScript);

                var curentResource = Toolbox.Instance.PlayerObserverData.ResourceItems.Find(requirement.ResourceType);

                requirementViewScript.Icon.SetSprite(requirement.ResourceType.PrefabForUIName);
                requirementViewScript.Count.text = curentResource.Count + "/" + requirement.Count;

                var tooltipScript = requirementContainer.GetComponentInChildren<TooltipParentObject>();
                if (tooltipScript == null)
                {
                    SystemInformationController.Debug("Manufacture producing cell MUST contains tooltip script, but it doesn't");
                }

                tooltipScript.DataForFilling = requirement.ResourceType;
                tooltipScript.TooltipVisibility += ShowHideTooltipRequirement;

                isEnoughResources &= Toolbox.Instance.RequirementsManager.Has(requirement);
            }

            _locationDiallogView.Requirements.repositionNow = true;

            UpdateBottomButtonsGrid(isEnoughResources);
        }

        /// <summary>
        /// Builds one cell for each possible reward description. The amount label and its
        /// background are hidden when the description says not to show an amount, and the tooltip
        /// component is removed when there is no tooltip text, so hovering that cell shows nothing.
        /// </summary>
        private void InstantiateRewards()
        {
            var locationPointItem = (this.Item as LocationDialogItem).LocationPointItem;

            for (int i = 0; i < locationPointItem.PosibleRewardsDescription.Length; i++)
            {
                var rewardDescription = locationPointItem.PosibleRewardsDescription[i];
                var rewardContainer = NGUITools.AddChild(_locationDiallogView.Rewards.gameObject, _rewardPrefab);

                var rewardViewScript = rewardContainer.GetComponent<LocationRewardView>();
                if (rewardViewScript == null)
                {
                    SystemInformationController.Debug("Reward view missed!");
                }

                _rewardsViewScripts.Add(rewardViewScript, _rewardsTypesOrder[i]);

                rewardViewScript.Icon.SetSprite(rewardDescription.PrefabContentName);

                if (rewardDescription.AmountShouldBeShown)
                {
                    rewardViewScript.CountLabel.text = rewardDescription.Amount;
                }
                else
                {
                    rewardViewScript.CountLabel.gameObject.SetActive(false);
                    rewardViewScript.CountLabelBackground.gameObject.SetActive(false);
                }

                // The circle starts at the raw chance without any buffs; UpdateAllRewards later
                // animates it to the buffed value.
                rewardViewScript.Chance.fillAmount = System.Convert.ToSingle(rewardDescription.Chance);
                // Colour pick that treats ChanceCircleColors as ascending borders. It keeps the
                // colour of the last border that is at or below the chance and stops at the first
                // higher border. With borders 0, 0.3 and 0.7 and a chance of 0.5, the second
                // colour is used. If even the first border is higher, the first colour is used
                // anyway.
                var colorToSet = LocationPointType.ChanceCircleColors[0].Color;
                var anyColorDone = false;
                for (int j = 0; j < LocationPointType.ChanceCircleColors.Length && !anyColorDone; j++)
                {
                    if (LocationPointType.ChanceCircleColors[j].Border <= rewardDescription.Chance)
                    {
                        colorToSet = LocationPointType.ChanceCircleColors[j].Color;
                    }
                    else
                    {
                        anyColorDone = true;
                    }
                }
                rewardViewScript.Chance.color = colorToSet;

                var tooltipScript = rewardContainer.GetComponentInChildren<TooltipParentObject>();
                if (tooltipScript == null)
                {
                    SystemInformationController.Debug("Manufacture producing cell MUST contains tooltip script, but it doesn't");
                }

                if (rewardDescription.TooltipDescription != null)
                {
                    tooltipScript.DataForFilling = rewardDescription.TooltipDescription;
                    tooltipScript.TooltipVisibility += ShowHideTooltipReward;
                }
                else
                {
                    Object.Destroy(tooltipScript);
                }
            }

            _locationDiallogView.Rewards.repositionNow = true;
        }
       
        /// <summary>
        /// On show, builds a text tooltip from the reward's title and description and anchors it to
        /// the hovered cell. On hide, the UI manager closes the current tooltip, so one hide call
        /// serves every tooltip kind.
        /// </summary>
        private void ShowHideTooltipReward(GameObject objectToLinkWith, object data, bool isShow)
        {
            if (isShow)
            {
                var tooltip_data = data as LocationPointType.LocationPointTooltipDescription;
                var tooltipController = new SimpleTextTooltipController(new TooltipInputTextData(tooltip_data.TooltipTitleText, true), new TooltipInputTextData(tooltip_data.TooltipDescriptionText, true), Toolbox.Instance.UserInterfacesManagerController);

                tooltipController.Instantiate();
                tooltipController.SetParent(objectToLinkWith);
                tooltipController.SetPositionUsingPivotScripts();
            }
            else
            {
                Toolbox.Instance.UserInterfacesManager.CloseTooltip();
            }
        }

        /// <summary>
        /// Tooltip for a required resource. It adds the icon of the place that produces the
        /// resource when one is found, and passes null otherwise.
        /// </summary>
        private void ShowHideTooltipRequirement(GameObject objectToLinkWith, object data, bool isShow)
        {
            if (isShow)
            {
                var resource = data as ResourceType;
                var place = resource.FindPlaceToProduceThis();

                var tooltipController = new ResourceProducingByTooltipController(
                    new TooltipInputTextData(resource.Name, true), 
                    new TooltipInputTextData(resource.TooltipDescription, true), 
                    place != null ? place.PrefabForUIName : null, 
                    Toolbox.Instance.UserInterfacesManagerController);

                tooltipController.Instantiate();
                tooltipController.SetParent(objectToLinkWith);
                tooltipController.SetPositionUsingPivotScripts();
            }
            else
            {
                Toolbox.Instance.UserInterfacesManager.CloseTooltip();
            }
        }

        /// <summary>
        /// Picks the explanation by role: CRAFT and CLICK_MACHINE each have their own text key. Any
        /// other role falls back to an empty description.
        /// </summary>
        private void ShowHideCharacterUnblockTooltip(GameObject objectToLinkWith, object data, bool isShow)
        {
            if (isShow)
            {
                var character = data as CharacterType;
                var description = string.Empty;

                switch (character.Role)
                {
                    case CharacterRole.CRAFT:
                        description = "Text_opened_during_story";
                        break;
                    case CharacterRole.CLICK_MACHINE:
                        description = "Text_opened_by_buying";
                        break;
                }

                var tooltipController = new SimpleTextTooltipController(
                    new TooltipInputTextData(character.Name, true),
                    new TooltipInputTextData(description, true),
                    Toolbox.Instance.UserInterfacesManagerController);

                tooltipController.Instantiate();
                tooltipController.SetParent(objectToLinkWith);
                tooltipController.SetPositionUsingPivotScripts();
            }
            else
            {
                Toolbox.Instance.UserInterfacesManager.CloseTooltip();
            }
        }

        /// <summary>
        /// The crystal cost is computed only when resources are short; the list of missing items is
        /// not needed here. Exactly one of the start and buy buttons is active, and the button grid
        /// is repositioned to match. The default of true is what BuyNoEnoughElements uses after a
        /// purchase to show the start button.
        /// </summary>
        private void UpdateBottomButtonsGrid(bool isEnoughResources = true)
        {
            if (!isEnoughResources)
            {
                List<Requirement> missing;

                _buyMissingButtonScript.CrystalsCount.text = this.CalculateMissingResourcesCrystalsCost(out missing).ToString();
            }

            _locationDiallogView.StartResearch.gameObject.SetActive(isEnoughResources);
            _locationDiallogView.BuyMissingResources.gameObject.SetActive(!isEnoughResources);

            _locationDiallogView.ResearchButtons.repositionNow = true;
        }

        /// <summary>
        /// Refreshes only the owned-over-required text, leaving icons and tooltips untouched. It
        /// relies on the view list and ResearchRequirements sharing their order.
        /// </summary>
        private void UpdateRequirements()
        {
            if (_requirementsViewScripts != null)
            {
                var locationPointItem = (this.Item as LocationDialogItem).LocationPointItem;
                for (int i = 0; i < _requirementsViewScripts.Count; i++)
                {
                    var requirement = locationPointItem.LocationPointType.ResearchRequirements[i];
                    var curentResource = Toolbox.Instance.PlayerObserverData.ResourceItems.Find(requirement.ResourceType);

                    _requirementsViewScripts[i].Count.text = curentResource.Count + "/" + requirement.Count;
                }
            }
        }

        /// <summary>
        /// Research time is the base time, or the base time changed by the first TIME buff, floored
        /// and clamped at zero. For example, a base of 120 with a buff that gives 95.7 shows 95; a
        /// buff that gives a negative value shows 0.
        /// </summary>
        private void UpdateTimer()
        {
            var locationPointItem = (this.Item as LocationDialogItem).LocationPointItem;
            var baseTime = locationPointItem.LocationPointType.BaseResearchTime;

            var timeChanceBuff = locationPointItem.CurrentChances.Find(elem => elem.Influence == BuffInfluence.TIME);
            var resultTime = baseTime;
            if (timeChanceBuff != null)
            {
                resultTime = System.Convert.ToInt32(System.Math.Floor(timeChanceBuff.AffectOn(baseTime)));
                resultTime = resultTime < 0 ? 0 : resultTime;
            }
            _locationDiallogView.Timer.text = TimeUtils.FormatTime(resultTime);
        }

        /// <summary>
        /// Sets the localisation key of the title. Disabling and re-enabling the component runs its
        /// enable logic again, so the label picks up the new key straight away.
        /// </summary>
        private void FillStaticParts()
        {
            var locationPointItem = (this.Item as LocationDialogItem).LocationPointItem;

            _locationDiallogView.Title.key = locationPointItem.LocationPointType.Name;
            _locationDiallogView.Title.enabled = false;
            _locationDiallogView.Title.enabled = true;
        }

        /// <summary>
        /// Starts a tween for every reward circle toward its buffed chance, pairing the i-th view
        /// key with the i-th reward description.
        /// </summary>
        private void UpdateAllRewards()
        {
            Debug.Log("UPDATE LOCATIONS");
            var locationPointItem = (this.Item as LocationDialogItem).LocationPointItem;

            for (int i = 0; i < _rewardsViewScripts.Count; i++)
            {
                var rewardScript = _rewardsViewScripts.Keys.ToArray()[i];

                SetChance(rewardScript.Chance, CalculateChances(locationPointItem.PosibleRewardsDescription[i]));
            }
        }

        /// <summary>
        /// Applies the first current buff whose influence matches the reward's influence type. With
        /// no matching buff, the description's own chance is returned unchanged.
        /// </summary>
        private double CalculateChances(RewardPrefabDescription rewardDescription)
        {
            var locationPointItem = (this.Item as LocationDialogItem).LocationPointItem;
            var chanceBuff = locationPointItem.CurrentChances.Find(elem => elem.Influence == rewardDescription.InfluenceType);
            double resultChance = rewardDescription.Chance;

            if (chanceBuff != null)
            {
                resultChance = chanceBuff.AffectOn(resultChance);
            }
            return resultChance;
        }

        /// <summary>
        /// Tweens fillAmount from its current value to the new chance over
        /// _timeToAnimateChangeChance. Each tween step also recolours the sprite with the same
        /// border walk used in InstantiateRewards, so the colour changes as the circle crosses each
        /// border.
        /// </summary>
        private void SetChance(UISprite sprite, double chance)
        {
            DOTween.To(() => sprite.fillAmount, (newValue) =>
            {
                sprite.fillAmount = newValue;

                var colorToSet = LocationPointType.ChanceCircleColors[0].Color;
                var anyColorChanged = false;
                for (int i = 0; i < LocationPointType.ChanceCircleColors.Length && !anyColorChanged; i++)
                {
                    if (LocationPointType.ChanceCircleColors[i].Border <= newValue)
                    {
                        colorToSet = LocationPointType.ChanceCircleColors[i].Color;
                    }
                    else
                    {
                        anyColorChanged = true;
                    }
                }
                sprite.color = colorToSet;
            }, System.Convert.ToSingle(chance), _timeToAnimateChangeChance);
        }

        /// <summary>
        /// The location point item must recompute its buffs first, because UpdateAllRewards and
        /// UpdateTimer both read its CurrentChances.
        /// </summary>
        private void UpdateSelectedCharactersInfluence()
        {
            var locationPointItem = (this.Item as LocationDialogItem).LocationPointItem;

            locationPointItem.UpdateSelectedCharactersInfluence();
            UpdateAllRewards();
            UpdateTimer();
        }

        /// <summary>
        /// Works out the shortfall and its crystal price, hands both to BuyAdditionalResources with
        /// the location analytics subtype, and then spends that many crystals. The callback passed
        /// to Spend grants the missing resources, refreshes the counts, and switches the bottom
        /// grid to the start button.
        /// </summary>
        private void BuyNoEnoughElements()
        {
            List<Requirement> missingResources;

            var totalDiffPriceInCrystals = CalculateMissingResourcesCrystalsCost(out missingResources);

            Toolbox.Instance.PlayerObserverData.ResourceItems.BuyAdditionalResources(missingResources, new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, totalDiffPriceInCrystals), AnalyticEventSubtype.BoughtAdditionalResources_LocationPoint);
            Toolbox.Instance.RequirementsManager.Spend(new Requirement(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, totalDiffPriceInCrystals), null, () =>
            {
                Toolbox.Instance.RequirementsManager.Add(missingResources);
                UpdateRequirements();
                UpdateBottomButtonsGrid();
            });
        }

        /// <summary>
        /// Does nothing unless at least one character is selected. Otherwise it disables the start
        /// button and starts research on the location point. In a tutorial stage it reports the
        /// goal as accomplished, and then it closes the dialog.
        /// </summary>
        private void StartResearch()
        {
            var locationPointItem = (this.Item as LocationDialogItem).LocationPointItem;

            if (locationPointItem.SelectedCharacters.Count > 0)
            {
                _startResearchButtonScript.DoActionButton.EnableButton(false, true);
                locationPointItem.StartResearch();

                if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                {
                    GlobalEventDispatcher.Instance.DispatchEvent(new GoalAccomplishedEvent(this));
                }

                (this.Item as DialogItem).Close();
            }
        }

        /// <summary>
        /// For each requirement, the shortfall is required minus owned; only positive shortfalls
        /// are listed and priced. The price is the crystal value of one unit times the shortfall.
        /// For example, needing 10 while holding 4 at 3 crystals a unit adds 6 units and 18
        /// crystals. With no shortfall the result is 0 and the list is empty.
        /// </summary>
        private int CalculateMissingResourcesCrystalsCost(out List<Requirement> missingResources)
        {
            var locationPointItem = (this.Item as LocationDialogItem).LocationPointItem;
            var totalDiffPriceInCrystals = 0;

            missingResources = new List<Requirement>();
            for (int i = 0; i < locationPointItem.LocationPointType.ResearchRequirements.Count; i++)
            {
                var fRequirement = locationPointItem.LocationPointType.ResearchRequirements[i];
                var difference = fRequirement.Count;
                var resource = Toolbox.Instance.PlayerObserverData.ResourceItems.Find(fRequirement.ResourceType);

                difference -= resource.Count;
                if (difference > 0)
                {
                    missingResources.Add(new Requirement(fRequirement.Type, fRequirement.Element, difference));
                    totalDiffPriceInCrystals += fRequirement.ResourceType.ConvertTo(Toolbox.Instance.AdminData.ResourceTypes.CrystallsType, 1) * difference;
                }
            }

            return totalDiffPriceInCrystals;
        }
    }
}
