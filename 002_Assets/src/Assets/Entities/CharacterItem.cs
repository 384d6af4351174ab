/*
 * Holds one character's game state: its type from admin data, worn craft, grid position,
 * availability, event permissions, outfit slots and behaviours. Most changes are announced through
 * events rather than direct calls, so setting Position, equipping outfit elements or asking for an
 * animation shows nothing unless a field or dialog controller has subscribed. CalculateDynamicData
 * has to run before any behaviour change, because it builds the behaviour map, and it creates and
 * instantiates a field controller only for FREE characters. Outfits keep three slot maps keyed by
 * element type: the equipped set, a preview layered over it, and a temporary fast preview of a
 * whole style.
 */
using Assets.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine;
using Assets.Arch.Interop;
using Assets.Arch.Mvc;
using Vector3 = Assets.Common.Vector3;

namespace Assets.Entities
{
    public class CharacterItem : Item
    {
        #region Fields
        private bool _isCeremonyCharacter;
        /// <summary>
        /// Bit flags; a permission is allowed only while all of its bits are set. The constructor
        /// sets All.
        /// </summary>
        private CharacterEventPermission _eventPermissions;
        /// <summary>
        /// Maps each behaviour type listed by the character type to its instance; it stays null
        /// until CalculateDynamicData builds it.
        /// </summary>
        private Dictionary<CharacterBehaviour, ICharacterBehaviour> _states;
        private Vector3 _position;
        private CharacterBehaviour _currentBehaviourType;

        public ICharacterBehaviour CurrentBehaviour;
        public CharacterCommonAnimationType CurrentGoalForTraveler;

        /// <summary>
        /// Raw element ids from the saved proto, turned into _equippedSetElements by
        /// ConvertItemsIdsToTypeDictionary.
        /// </summary>
        private List<int> _equippedSetElementIds;
        private Dictionary<ElementType, SetElementType> _equippedSetElements;
        /// <summary>
        /// Preview slots override equipped slots of the same element type when the outfit is shown.
        /// </summary>
        private Dictionary<ElementType, SetElementType> _previewingSetElements;
        /// <summary>
        /// Scratch map used only by FastPreviewStyle: a copy of the preview with a style's elements
        /// laid over it.
        /// </summary>
        private Dictionary<ElementType, SetElementType> _fastPreviewingSetElements;
        #endregion
        #region Events
        public event Action PositionChanged;
        public event Action DestroyController;

        public event Action ForceCharacterToTakeControllerPosition;
        public event Action<string, Action> MakeControllerPlayAnimation;
        public event Action<CharacterEmotion> PlayEmotionSound;
        public event Action<string[]> AddAnimationEffects;
        public event Action<List<Vector3>, Action> SendCharacterToPointUsingPath;
        public event Action<bool> ShowHideSignAboveHead;
        public event Action<List<SetElementType>> UpdateCustomizeView;

        public event Action Update;

        #endregion
        #region Properties

        public bool IsCeremonyCharacter
        {
            get
            {
                return _isCeremonyCharacter;
            }
            set
            {
                // Marking a character as ceremony forces it FREE and resets its behaviour type to
                // Simple; clearing the flag changes neither.
                if (value)
                {
                    Avaliability = CharacterState.FREE;
                    _currentBehaviourType = CharacterBehaviour.Simple;
                }
                _isCeremonyCharacter = value;
            }
        }
        public CraftType WearedCraft
        {
            get;
            set;
        }

        public bool EquipmentChanged
        {
            get
            {
                bool changed = false;

                // Compares the shown outfit with the equipped one: any shown element whose slot is
                // empty in the equipped map, or holds a different Id, reports a change.
                if (_equippedSetElements != null && _previewingSetElements != null)
                {
                    List<SetElementType> viewingElements = GetCurrnetlyViewingSetElements();

                    for (int i = 0; i < viewingElements.Count; i++)
                    {
                        SetElementType equippedElement;
                        if (!_equippedSetElements.TryGetValue(viewingElements[i].ElementType, out equippedElement) || equippedElement.Id != viewingElements[i].Id)
                        {
                            return true;
                        }
                    }
                }

                return changed;
            }
        }

        public CharacterState Avaliability
        {
            get;
            set;
        }

        public int Id
        {
            get;
            set;
        }
        public CharacterType CharacterType
        {
            get;
            private set;
        }

        public Vector3 Position
        {
            get
            {
                return _position;
            }
            set
            {
                // Every assignment fires PositionChanged, even when the value is unchanged;
                // CalculateDynamicData relies on this to push the stored position to a controller.
                _position = value;
                if (PositionChanged != null)
                {
                    PositionChanged();
                }
            }
        }

        public override Vector3 TryGetPosition()
        {
            return Position;
        }

        public List<SetElementType> GetEquippedSetElements()
        {
            List<SetElementType> elements = new List<SetElementType>();

            for (int i = 0; i < _equippedSetElements.Count; i++)
            {
                KeyValuePair<ElementType, SetElementType> pair = _equippedSetElements.ElementAt(i);
                elements.Add(pair.Value);
            }

            return elements;
        }
        /// <summary>
        /// Builds the outfit as shown: preview elements first, then equipped elements whose slot
        /// has no preview. E.g. equipped {Hat: A, Shoes: B} with preview {Hat: C} gives [C, B].
        /// </summary>
        public List<SetElementType> GetCurrnetlyViewingSetElements()
        {
            List<SetElementType> elements = new List<SetElementType>();

            for (int i = 0; i < _previewingSetElements.Count; i++)
            {
                elements.Add(_previewingSetElements.ElementAt(i).Value);
            }

            for (int i = 0; i < _equippedSetElements.Count; i++)
            {
                KeyValuePair<ElementType, SetElementType> pair = _equippedSetElements.ElementAt(i);
                if (!_previewingSetElements.ContainsKey(pair.Key))
                {
                    elements.Add(pair.Value);
                }
            }

            return elements;
        }

        public List<QuestItem> CorrespondingActiveQuests
        {
            // Returns the active quests whose owner is this character's type, or null, never an
            // empty list, when none match or quest data is absent.
            get
            {
                List<QuestItem> quests = null;
                QuestItems items = Toolbox.Instance.PlayerObserverData.QuestItems;
                if(items != null)
                {
                    List<QuestItem> active = items.GetActiveQuests();
                    if(active != null)
                        for (int i = 0; i < active.Count; i++)
                        {
                            if (active[i].QuestType.CharacterOwnerId == CharacterType.Id)
                            {
                                if (quests == null) quests = new List<QuestItem>(1);
                                quests.Add(active[i]);
                            }
                        }
                }
                return quests;
            }
        }

        /// <summary>
        /// Returns the shared traveling-place list from dynamic data, or a new empty list if there
        /// are no character items.
        /// </summary>
        public List<Vector3> AvailablePlaces
        {
            get
            {
                var availablePlaces = new List<Vector3>();
                if (Toolbox.Instance.DynamicData.CharacterItems != null)
                {
                    availablePlaces = Toolbox.Instance.DynamicData.CharacterItems.AvailablePlacesForTraveling;
                }
                return availablePlaces;
            }
        }

        #endregion

        /// <summary>
        /// A new character takes the next free Id, one above the largest existing row key, e.g.
        /// keys {1, 2, 5} give 6, or 1 when there are no rows; Craft -1 is looked up like any other
        /// craft id in the other constructor.
        /// </summary>
        public CharacterItem(CharacterType type) : this(new CharacterItem_Proto()
        {
            Id = Toolbox.Instance.DynamicData.CharacterItems.Rows.Count > 0 ? Toolbox.Instance.DynamicData.CharacterItems.Rows.Keys.Max() + 1 : 1,
            Craft = -1,
            State = CharacterState.FREE,
            Type = type.Id
        })
        { }

        public CharacterItem(CharacterItem_Proto characterItem)
        {
            this.Id = characterItem.Id;
            this.Avaliability = characterItem.State;

            CharacterType type = null;
            // An unknown type or craft id leaves the property null; only a missing type is logged.
            Toolbox.Instance.AdminData.CharacterTypes.Rows.TryGetValue(characterItem.Type, out type);
            CharacterType = type;

            CraftType craft = null;
            Toolbox.Instance.AdminData.CraftTypes.Rows.TryGetValue(characterItem.Craft, out craft);
            WearedCraft = craft;

            if (CharacterType != null)
            {
                // Characters start at their type's fixed position, which may be null.
                Position = CharacterType.CharacterFixedPosition != null ? CharacterType.CharacterFixedPosition : null;
            }
            else
            {
                SystemInformationController.Debug("No CharacterType with Id: " + characterItem.Type);
            }

            _equippedSetElementIds = characterItem.EquippedSetElements;

            _equippedSetElements = new Dictionary<ElementType, SetElementType>();
            _previewingSetElements = new Dictionary<ElementType, SetElementType>();
            _fastPreviewingSetElements = new Dictionary<ElementType, SetElementType>();

            // With no saved ids the equipped map stays empty.
            if (characterItem.EquippedSetElements != null)
            {
                ConvertItemsIdsToTypeDictionary();
            }

            ChangeEventPermissions(CharacterEventPermission.All, true);
        }

        /// <summary>
        /// Rebuilds the equipped map from the saved ids. The player's observer customize data is
        /// used when present, otherwise the dynamic one. Dictionary.Add throws if two ids resolve
        /// to the same element type.
        /// </summary>
        public void ConvertItemsIdsToTypeDictionary()
        {
            _equippedSetElements.Clear();

            CustomizeManagerItem customizeManagerItem;

			if (Toolbox.Instance.PlayerObserverData != null)
				customizeManagerItem = Toolbox.Instance.PlayerObserverData.CustomizeManagerItem;
			else
				customizeManagerItem = Toolbox.Instance.DynamicData.CustomizeManagerItem;

            for (int i = 0; i < _equippedSetElementIds.Count; i++)
            {
                SetElementItem element = customizeManagerItem.GetSetElementItem(_equippedSetElementIds[i]);

                _equippedSetElements.Add(element.SetElementType.ElementType, element.SetElementType);
            }
        }

        /// <summary>
        /// Sets up runtime state and, for a FREE character, returns a freshly instantiated field
        /// controller; GONE and other states return null, though non-GONE ones still get their
        /// behaviour map.
        /// </summary>
        public CharacterFieldController CalculateDynamicData(bool generateRandomPosition = true, Transform alterParent = null)
        {
            if (Avaliability != CharacterState.GONE)
            {
                _states = new Dictionary<CharacterBehaviour, ICharacterBehaviour>();

                List<ICharacterBehaviour> behaviours = CharacterBehavioursFactory.InitializeBehaviours(CharacterType.Behaviours);
                for (int i = 0; i < behaviours.Count; i++)
                {
                    // Pairs behaviours with types by index, so the factory must return them in the
                    // same order as CharacterType.Behaviours.
                    _states.Add(CharacterType.Behaviours[i], behaviours[i]);
                }

                if (Avaliability == CharacterState.FREE)
                {
                    if (CharacterType.Role == CharacterRole.GUEST)
                    {
                        // Guests keep their stored fixed position; reassigning it fires
                        // PositionChanged again.
                        if (Position != null)
                        {
                            Position = Position;
                        }
                        else
                        {
                            SystemInformationController.Debug("Can't set position for " + CharacterType.Role + " character with Id = " + Id);
                        }
                    }
                    else if (generateRandomPosition)
                    {
                        // Non-guests pick a uniformly random traveling place when asked; e.g. five
                        // places give an index from 0 to 4. With generateRandomPosition false they
                        // keep whatever position they had.
                        if (AvailablePlaces != null && AvailablePlaces.Count > 0)
                        {
                            int randomIndex = UnityEngine.Random.Range(0, AvailablePlaces.Count);

                            Position = AvailablePlaces[randomIndex];
                        }
                        else
                        {
                            SystemInformationController.Debug("Can't generate random position for " + CharacterType.Role + " character with Id = " + Id);
                        }
                    }

                    // The Simple behaviour starts before the controller exists, so animation
                    // events it raises reach no field view yet.
                    ChangeCharacterBehaviour(CharacterBehaviour.Simple);

                    CharacterFieldController controller = CreateFieldController(alterParent);
                    controller.Instantiate();

                    return controller;
                }
            }

            return null;
        }

        /// <summary>
        /// Sets the given bits when willBeActive is true and clears only those bits otherwise,
        /// leaving other permissions as they were.
        /// </summary>
        public void ChangeEventPermissions(CharacterEventPermission permissionsToSet, bool willBeActive)
        {
            if (willBeActive)
            {
                _eventPermissions |= permissionsToSet;
            }
            else
            {
                _eventPermissions &= ~permissionsToSet;
            }
        }

        public bool IsEventAllowed(CharacterEventPermission eventToCheck)
        {
            // Passing several flags at once returns true only when every one of them is allowed.
            return (_eventPermissions & eventToCheck) == eventToCheck;
        }

        public List<BuffType> CharacterInfluence
        {
            get
            {
                // Merges type abilities and worn-craft buffs into one list: a buff equal to one
                // already collected, as BuffType's equality decides, is folded in through
                // AffectOn; otherwise a copy is added, so the source buffs are not shared with the
                // result.
                List<BuffType> buffs = new List<BuffType>();
                List<BuffType> baseBuffs = new List<BuffType>();
                baseBuffs.AddRange(CharacterType.Abilities);
                if (WearedCraft != null)
                {
                    baseBuffs.AddRange(WearedCraft.Buffs);
                }

                for (int i = 0; i < baseBuffs.Count; i ++)
                {
                    BuffType newBuff = baseBuffs[i];
                    int index = buffs.IndexOf(newBuff);

                    if(index >= 0)
                    {
                        buffs[index] = newBuff.AffectOn(buffs[index]);
                    }
                    else
                    {
                        buffs.Add(new BuffType(newBuff));
                    }
                }

                return buffs;
            }
        }

        public void RemoveCurrentCraft(bool returnElementToStorage)
        {
            // Exactly one craft item is returned to storage or reported as spent.
            int craftCount = 1;

            if (WearedCraft != null)
            {
                if (returnElementToStorage)
                {
                    Toolbox.Instance.RequirementsManager.Add(new Requirement(new Requirement_Proto() { Type = RequirementType.CRAFT, Element = WearedCraft.Id, Count = craftCount }));
                }
                else
                {
                    int hardCurrencyChange;
                    int softCurrencyChange;

                    List<KeyValuePair<string, int>> allChanges = new List<KeyValuePair<string, int>>();
                    allChanges.Add(new KeyValuePair<string, int>(WearedCraft.Name, -craftCount));

                    // Spending is only reported to analytics here; the delta lists the craft's
                    // name with -1.
                    string[] delta = AnalyticManager.GetDeltaResources(allChanges, out hardCurrencyChange, out softCurrencyChange);

                    AnalyticManager.SendEvent(AnalyticEventTable.task_completes,
                        new KeyValuePair<string, object>(AnalyticEventParamNames.task_type.ToString(), AnalyticEventType.SpentCraftElement.ToString()),
                        new KeyValuePair<string, object>(AnalyticEventParamNames.task_description.ToString(), null),
                        new KeyValuePair<string, object>(AnalyticEventParamNames.resources_summary.ToString(), delta),
                        new KeyValuePair<string, object>(AnalyticEventParamNames.hard_currency_change.ToString(), hardCurrencyChange),
                        new KeyValuePair<string, object>(AnalyticEventParamNames.soft_currency_change.ToString(), softCurrencyChange));
                }
            }

            // The craft is cleared in every case, including when none was worn.
            WearedCraft = null;
        }

        public void EquipSetElements(List<SetElementType> elements, bool previewing = false)
        {
            if (previewing)
            {
                // Previewing replaces the whole preview map; slots missing from the list fall back
                // to the equipped element when shown.
                _previewingSetElements.Clear();

                for (int i = 0; i < elements.Count; i++)
                {
                    // Later elements of the same type overwrite earlier ones, so the last one in
                    // the list wins.
                    _previewingSetElements[elements[i].ElementType] = elements[i];
                }
            }
            else
            {
                _equippedSetElements.Clear();

                for (int i = 0; i < elements.Count; i++)
                {
                    _equippedSetElements[elements[i].ElementType] = elements[i];
                }
            }
            // Subscribers always receive the merged shown outfit, not just the list passed in.
            if (UpdateCustomizeView != null)
            {
                UpdateCustomizeView(GetCurrnetlyViewingSetElements());
            }
        }
        public void EquipSetElements(List<int> elements, bool previewing = false)
        {
            List<SetElementType> setElementTypes;

            // Ids are resolved through the admin customize data, then handled like the list
            // overload.
            setElementTypes = Toolbox.Instance.AdminData.CustomizeManagerType.FindSetElementsByIds(elements);


            EquipSetElements(setElementTypes, previewing);
        }
        /// <summary>
        /// Replaces a single slot and leaves the others, unlike the list overload, which clears the
        /// map first.
        /// </summary>
        public void EquipSetElement(SetElementType setElement, bool previewing = false)
        {
            if (previewing)
            {
                _previewingSetElements[setElement.ElementType] = setElement;
            }
            else
            {
                _equippedSetElements[setElement.ElementType] = setElement;
            }
            if (UpdateCustomizeView != null)
            {
                UpdateCustomizeView(GetCurrnetlyViewingSetElements());
            }
        }

        public void FastPreviewStyle(CustomizeStyle style, bool enableMode)
        {
            if (enableMode)
            {
                _fastPreviewingSetElements.Clear();
                // Fast preview starts from the current preview only; equipped elements for slots
                // not previewed are not copied.
                foreach (KeyValuePair<ElementType, SetElementType> pair in _previewingSetElements)
                {
                    _fastPreviewingSetElements.Add(pair.Key, pair.Value);
                }

                for (int i = 0; i < style.Sets.Count; i++)
                {
                    if (style.Sets[i].CharacterTypeId == CharacterType.Id)
                    {
                        for (int j = 0; j < style.Sets[i].SetElements.Count; j++)
                        {
                            // Only sets belonging to this character's type are applied, and the
                            // view is refreshed after each element rather than once at the end.
                            _fastPreviewingSetElements[style.Sets[i].SetElements[j].ElementType] = style.Sets[i].SetElements[j];
                            if (UpdateCustomizeView != null)
                            {
                                UpdateCustomizeView(_fastPreviewingSetElements.Values.ToList());
                            }
                        }
                    }
                }
            }
            else
            {
                // Turning fast preview off re-applies the shown outfit as the preview. The list is
                // built before EquipSetElements clears the preview map, so afterwards the preview
                // holds every shown slot, including equipped ones.
                EquipSetElements(GetCurrnetlyViewingSetElements(), true);
            }
        }

        /// <summary>
        /// Passing false clears the preview silently, for callers that refresh the view themselves.
        /// </summary>
        public void ResetOutfitPreview(bool raiseUpdateEvent = true)
        {
            _previewingSetElements.Clear();

            if (raiseUpdateEvent && UpdateCustomizeView != null)
            {
                UpdateCustomizeView(GetCurrnetlyViewingSetElements());
            }
        }

        public SetElementType GetElement(ElementType elementType, bool usePreviewingData = false)
        {
            SetElementType element = null;

            // Without usePreviewingData, or when that slot has no preview, the equipped element is
            // returned; null when neither map has the slot.
            if (usePreviewingData)
            {
                _previewingSetElements.TryGetValue(elementType, out element);
            }

            if (element == null)
            {
                _equippedSetElements.TryGetValue(elementType, out element);
            }

            return element;
        }

        #region Behaviours

        public void ChangeCharacterBehaviour(CharacterBehaviour newBehaviourType, params object[] additionalParametersForBehaviours)
        {
            // Only FREE characters change behaviour; other states ignore the request entirely.
            if (Avaliability == CharacterState.FREE)
            {
                object additionalParameters;
                // HintClosingWindow needs an OrderItem as the first extra parameter and receives
                // it with this item; every other behaviour receives this item itself.
                if (newBehaviourType == CharacterBehaviour.HintClosingWindow)
                {
                    additionalParameters = new CharacterExecutingOrderBehaviour.Data
                    {
                        Item = this,
                        CompletedOrder = (OrderItem)additionalParametersForBehaviours[0]
                    };
                }
                else
                {
                    additionalParameters = this;
                }

                // The Stand animation plays and the old behaviour is broken before the new one
                // starts, so the new behaviour begins from a standing pose.
                PlayAnimation(CharacterCommonAnimationType.Stand);

                if (CurrentBehaviour != null)
                {
                    CurrentBehaviour.Break();
                }
                ICharacterBehaviour behaviour = null;

                // If the type is not in _states, the old behaviour has already been broken yet
                // stays CurrentBehaviour. _states must have been built by CalculateDynamicData
                // first.
                if (_states.TryGetValue(newBehaviourType, out behaviour))
                {
                    _currentBehaviourType = newBehaviourType;
                    CurrentBehaviour = behaviour;
                    CurrentBehaviour.Execute(additionalParameters);
                }
            }
        }

        public CharacterFieldController CreateFieldController(Transform alterParent = null)
        {
            return new CharacterFieldController(this, CharacterRenderToTexture.PivotType.Legs, alterParent);
        }

        public CharacterBaseController CreateDialogController(Controller parent, bool needToCreateOwnGameObject = false, CharacterRenderToTexture.PivotType pivotType = CharacterRenderToTexture.PivotType.Legs, bool isShadowVisible = true)
        {
            return new CharacterBaseController(this, parent, needToCreateOwnGameObject, pivotType, isShadowVisible);
        }

        /// <summary>
        /// Asks subscribed controllers to tear themselves down; nothing happens if none are linked.
        /// </summary>
        public void RemoveFieldController()
        {
            if (DestroyController != null)
            {
                DestroyController();
            }
        }
        #endregion
        #region Animation & Movement Logic controller calls
        public void PlayAnimation(CharacterEmotion emotion, Action callback = null)
        {
            var _animationAction = CharacterType.BasicAnimation;
            string _emotionAction;
            // Falls back to the type's basic animation when no animation is mapped for the
            // emotion.
            if (CharacterType.AnimationEmotions.TryGetValue(emotion, out _emotionAction))
            {
                _animationAction = _emotionAction;
            }

            if (MakeControllerPlayAnimation != null)
            {
                MakeControllerPlayAnimation(_animationAction, callback);
				// The emotion sound is raised only when an animation subscriber exists; the field
				// controller subscribes to both events together in LinkEvents.
				PlayEmotionSound(emotion);
            }
        }

        public void PlayAnimation(CharacterCommonAnimationType animation, Action callback = null)
        {
            string _animationAction = CharacterType.BasicAnimation;
            string _commonAction;
            if (CharacterType.CommonAnimationActions.TryGetValue(animation, out _commonAction))
            {
                _animationAction = _commonAction;
            }

            string[] animationEffects = null;
            // Extra effects are looked up separately and sent only when there is at least one
            // effect name.
            CharacterType.AdditionalAnimationEffects.TryGetValue(animation, out animationEffects);

            if (MakeControllerPlayAnimation != null)
            {
                MakeControllerPlayAnimation(_animationAction, callback);
            }

            if (AddAnimationEffects != null && animationEffects != null && animationEffects.Length > 0)
            {
                AddAnimationEffects(animationEffects);
            }
        }

        public void MakeCharacterWalk(List<Vector3> path, Action callback)
        {
            // Ceremony characters and null paths never walk; an empty path still starts a move
            // that ends in place.
            if (IsCeremonyCharacter == false && path != null)
            {
                if (SendCharacterToPointUsingPath != null)
                {
                    SendCharacterToPointUsingPath(path, callback);
                    // The walk animation is requested only once a controller has accepted the
                    // path.
                    PlayAnimation(CharacterCommonAnimationType.Walk);
                }
            }
        }

        /// <summary>
        /// Reaching a goal returns the character to the Simple behaviour, which also plays Stand
        /// first.
        /// </summary>
        public void CharacterWentToGoal()
        {
            ChangeCharacterBehaviour(CharacterBehaviour.Simple);
        }

        /// <summary>
        /// Pulls the grid position back from the controller's world position, useful when a walk is
        /// interrupted mid-path.
        /// </summary>
        public void PlaceCharacterToRealPosition()
        {
            if (ForceCharacterToTakeControllerPosition != null)
            {
                ForceCharacterToTakeControllerPosition();
            }
        }

        /// <summary>
        /// Asks linked controllers to refresh their view, e.g. the quest bubble and colliders in
        /// the field controller.
        /// </summary>
        public void MakeUpdate()
        {
            if (Update != null)
            {
                Update();
            }
        }
        #endregion
    }
}
