/*
 * Places a manufacture structure in the scene, covers it with an animated tent while it is
 * unbuilt, and switches its animator between work and idle as its production queue changes.
 * Instantiate runs InstantiateController, OccupyPlace, LinkEvents and UpdateAnimation, then
 * branches on IsBuilded. A built structure gets bump input and its produced display; an unbuilt
 * one gets a tent whose animation a coroutine picks from the item state and remaining build time.
 * When the item raises BuildingTentPulledOff, build rewards drop, the tent plays its finishing
 * animation, the structure reappears and the built listeners are linked. Item events are attached
 * in LinkEvents and detached in UnLinkEvents, and coroutines run on Toolbox.Instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Events;
using Assets.Arch.Interop;
using Assets.Arch.Mvc;
using Assets.Common;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;

namespace Assets.Entities
{
    public class ManufactureController : MovableController, IAnimation
    {
        /// <summary>
        /// Bump effect prefab, loaded by name in the constructor and instantiated again on every
        /// bump.
        /// </summary>
        private GameObject _prefabBumpEffects; 
        private GameObject _prefabTent;
        private GameObject _sleepPrefab;

        /// <summary>
        /// Found in InstantiateController; supplies MainAnimator, SleepPivot and the three lists of
        /// extra objects toggled per animation.
        /// </summary>
        private ManufactureMainState _view;
        /// <summary>
        /// Last requested animation; PlayActiveAnimation reads it to decide which extra objects are
        /// visible.
        /// </summary>
        private string _currentAnimationName;

        /// <summary>
        /// Only one bump effect exists at a time, because BumpIt destroys the previous one before
        /// spawning a new one.
        /// </summary>
        private GameObject _spawnedBumpEffects;

        /// <summary>
        /// Animator state names for the structure, hashed with Animator.StringToHash when played.
        /// </summary>
        private const string AnimationNameWork = "work";
        private const string AnimationNameIdle = "idle";
        private const string AnimationNameBump = "bump";

        /// <summary>
        /// Tent states: "in" when building starts, "work" while build time remains, "ready" once it
        /// reaches zero, "out" while the tent is pulled off.
        /// </summary>
        private const string AnimationTentNameStarting = "in";
        private const string AnimationTentNameFinishing = "out";
        private const string AnimationTentNameInProcess = "work";
        private const string AnimationTentNameReady = "ready";

        /// <summary>
        /// Created lazily by UpdateProducedNVTs and destroyed in Destroy.
        /// </summary>
        private ManufactureProducedNVTController _producedNVTController;
        /// <summary>
        /// Set by InstantiateTent; while null, no tent exists, and several branches test it before
        /// touching the tent.
        /// </summary>
        private ManufactureTentView _tentScript;

        /// <summary>
        /// Maps an input event type to handlers; the constructor registers Interact under
        /// PushEvent.
        /// </summary>
        private Dictionary<System.Type, List<Action<InputEvent>>> _functionsToReassign;


        public delegate void WearTentEvent();

        public event WearTentEvent StartBuildingUnderTent;


        /// <summary>
        /// Both the main listener and the tent listener can route PushEvent to
        /// FinishBuildManufacture, so this flag lets FinishBuilding run once per tent;
        /// InstantiateTent resets it.
        /// </summary>
        bool isAlreadyFinishedBuild = false;

        /// <summary>
        /// Static, so it is shared by every instance; LinkEvents sets it once and this class never
        /// clears it.
        /// </summary>
        private static bool _heartPacksCounterLinked;

        /// <summary>
        /// Loads the scene prefab named by the item's ManufactureType plus the shared bump, tent
        /// and sleep prefabs.
        /// </summary>
        public ManufactureController(ManufactureItem item, Controller parent) : base(item, parent)
        {
            Prefab = AssetBundleLoader.GetAsset<GameObject>(item.ManufactureType.PrefabForSceneName);
            _prefabBumpEffects = AssetBundleLoader.GetAsset<GameObject>("ManufactureBumpEffect");
            _prefabTent = AssetBundleLoader.GetAsset<GameObject>("ManufactureTent");
            _sleepPrefab = AssetBundleLoader.GetAsset<GameObject>("sleep_effect");

            _functionsToReassign = new Dictionary<System.Type, List<Action<InputEvent>>>
            {
                { typeof(PushEvent), new List<Action<InputEvent>> { Interact }},
            };
        }
	
        /// <summary>
        /// Needs the GameObject created by the base call; the sleep effect goes under SleepPivot
        /// and into the idle extra objects, so it shows and hides with the idle animation.
        /// </summary>
        public override void InstantiateController()
        {
            base.InstantiateController();

            _view = GameObject.GetComponentInChildren<ManufactureMainState>();
            if (_view == null)
                SystemInformationController.Debug("ManufactureMainState not found!");

            var additionalIdleSleep = GameObject.Instantiate(_sleepPrefab, _view.SleepPivot);
            additionalIdleSleep.PlaceAbove(GameObject); //add sleep effect above structure
            _view.AdditionalIdleObjects.Add(additionalIdleSleep);

            _allRenderers = GameObject.GetComponentsInChildren<Renderer>().ToList();
        }

        /// <summary>
        /// LinkEvents must run before LinkBuildedListeners or LinkNoBuildedListeners, since both
        /// use the _mainInputListener it assigns. A tent is made only for an unbuilt item whose
        /// state is neither COMPLETE nor BOUGHT; for example, a loaded item in BUILDING gets a
        /// tent, and ChangeTentState then starts the tent coroutine.
        /// </summary>
        public override bool Instantiate()
        {
            bool result = base.Instantiate();

            if (result)
            {
                InstantiateController();
                OccupyPlace();
                LinkEvents();
                UpdateAnimation();

                var manufactureItem = Item as ManufactureItem;
                if (manufactureItem.IsBuilded == true)
                {
                    LinkBuildedListeners();
                    UpdateProducedNVTs();

                }
                else
                {
                    LinkNoBuildedListeners();

                    if (manufactureItem.State != StructureState.COMPLETE && manufactureItem.State != StructureState.BOUGHT)
                    {
                        if (_tentScript == null && !manufactureItem.IsBuilded)
                        {
                            InstantiateTent();

                        }
                        ChangeTentState();
                    }

                }

            }

            return result;
        }

        public override void LinkEvents()
        {
            var manufactureItem = (ManufactureItem) Item;

            _mainInputListener = GameObject.GetComponentInChildren<InputListener>();
            // The listener is stored either way, but Interact is bound only when the type can
            // produce at least one producible.
            if (_mainInputListener != null && manufactureItem.ManufactureType.ProducibleTypes.Count > 0)
            {
                _mainInputListener.AddListener<PushEvent>(Interact);
            }

            manufactureItem.OnCollectProducedItem += DropBoostedReward;
            manufactureItem.OnUpdate += UpdateAnimation;
            OnItemToBeBought += ThisThingBuyed;
            ItemMoved += ThisThingMoved;
            manufactureItem.BlockPlaceableController += BlockPlaceableController;
            
            // Attaches one static handler for all instances, summing heart part resources per
            // collection. Example: requirements of 2 and 3 heart parts plus one other resource add
            // 5 to the achievement; a sum of zero reports nothing.
            if (!_heartPacksCounterLinked)
            {
            _heartPacksCounterLinked = true;
            ManufactureItem.OnItemCollected += delegate(List<Requirement> requirements) {
                var heartPacksFromManufacture = 0;
                                
                for (int i = 0; i < requirements.Count; i++)
			     {
                     var req = requirements[i];
				     if (req.Type == RequirementType.RESOURCE && req.ResourceType.GenesisType == ResourceSubtypes.HEART_PART_RESOURCE)
                     {
					    heartPacksFromManufacture += req.Count;
				     }
				}

				if (heartPacksFromManufacture > 0)
				{
				    Toolbox.Instance.AchievementManager.ChangeAchievementProgress(
				        Toolbox.Instance.AchievementManager.AchievementId_ProduceInManufacture,
				        heartPacksFromManufacture);
				}
			};
            
            }
            base.LinkEvents();
        }

        /// <summary>
        /// Called from Instantiate for built items and again after the tent is pulled off; in
        /// normal mode it drops the build-phase handlers so a built structure stops reacting to
        /// them.
        /// </summary>
        public void LinkBuildedListeners()
        {
            var manufactureItem = (ManufactureItem) Item;
            _mainInputListener.AddListener<PushEvent>(BumpIt);

            if (Toolbox.Instance.isNormalModeActive)
            {
                manufactureItem.BuildingBuilded -= ChangeTentState;
                manufactureItem.BuildingTentPulledOff -= TentPulledOff;
            }
        }

        /// <summary>
        /// In normal mode only, a push on the structure tries to finish building, and the item's
        /// build events drive the tent.
        /// </summary>
        public void LinkNoBuildedListeners()
        {
            var manufactureItem = (ManufactureItem)Item;

            if (Toolbox.Instance.isNormalModeActive )
            {
                _mainInputListener.AddListener<PushEvent>(FinishBuildManufacture);
                manufactureItem.BuildingBuilded += ChangeTentState;
                manufactureItem.BuildingTentPulledOff += TentPulledOff;
            }
        }

        /// <summary>
        /// ChangeTentState can reach the ready branch more than once, so HasListener keeps
        /// FinishBuildManufacture from being added twice to the tent input.
        /// </summary>
        public void LinkTentListeners()
        {
            if (Toolbox.Instance.isNormalModeActive )
            {
                if (_tentScript == null)
                    SystemInformationController.Debug("You should instantiate tent before using it!");

                InputListener tentinput = _tentScript.gameObject.GetComponentInChildren<InputListener>();
                if (!tentinput.HasListener<PushEvent>(FinishBuildManufacture))
                {
                    tentinput.AddListener<PushEvent>(FinishBuildManufacture);
                }
               
            }   
        }

        /// <summary>
        /// Это метод, который вызывают, когда загружен этот юнит
        /// </summary>
        public void ChangeTentState()
        {
            // Starts the coroutine on the Toolbox instance and returns at once; the tent work
            // happens over later frames.
            Toolbox.Instance.StartCoroutine(ChangeTentStateWithStartAnimation());

        }

        /// <summary>
        /// Acts only while the item is BUILDING. It hides the structure, and on the first start
        /// stores the start time, plays "in" and waits its clip length plus 0.1 s; for a 1.5 s clip
        /// that is 1.6 s. It then plays "work" if build time remains, or "ready" and enables
        /// tapping the tent when the time is zero.
        /// </summary>
        public IEnumerator ChangeTentStateWithStartAnimation()
        {
            var item = Item as ManufactureItem;
            if (item.State == StructureState.BUILDING || item.State == StructureState.BUILDING )
            {

                ShowHideManufactureDuringBuildProcess(false);

                if (!item.IsAlreadyStartedBuild)
                {
                    item.State = StructureState.BUILDING;
                    item.StartTimeForBuild = TimeUtils.CalculateNowTime();
                    PlayTentAnimation(AnimationTentNameStarting);

                    var foundClipLength = AnimationUtils.GetAnimationStateLength(_tentScript.MainAnimator, AnimationTentNameStarting);
                    yield return new UnityEngine.WaitForSeconds(foundClipLength + 0.1f);
                }
               
                // The tent may be gone by the time the wait ends, so it is checked again before
                // choosing its state.
                if (_tentScript != null)
                {
                    if (item.TimeToFinishBuild > 0)
                    {
                        PlayTentAnimation(AnimationTentNameInProcess);
                    }
                    else if (item.TimeToFinishBuild == 0)
                    {
                        PlayTentAnimation(AnimationTentNameReady);
                        LinkTentListeners();
                    }
                }
            }
        }

        /// <summary>
        /// Creates the tent at the structure origin, then recollects every renderer, inactive ones
        /// included, so a blocked placement tints the tent as well. Sprites are tinted through
        /// their color, other renderers through their material color. Sparrow stays hidden until
        /// the ready state.
        /// </summary>
        void InstantiateTent()
        {
            var instantiatedObject = (GameObject) GameObject.Instantiate(_prefabTent, GameObject.transform);
            instantiatedObject.transform.localPosition = Vector3.zero;
            isAlreadyFinishedBuild = false;

            Toolbox.Instance.MusicManager.AudioController.PlaySound("Tent_in");


            instantiatedObject.PlaceAbove(GameObject);
            _tentScript = instantiatedObject.GetComponent<ManufactureTentView>();

            if (_tentScript == null)
                SystemInformationController.Debug("Tent view script lost!");


            // Reuses the cached list when present; GetComponentsInChildren fills it in place.
            if (_allRenderers != null)
            {
                _allRenderers.Clear();

            }
            else
            {
                _allRenderers = new List<Renderer>();
            }
            
            GameObject.GetComponentsInChildren(true, _allRenderers);

            _tentScript.Sparrow.gameObject.SetActive(false);

            if (IsPlaceableControllerBlocked)
            {
                for (int i = 0; i < _allRenderers.Count; i++)
                {
                    var view = _allRenderers[i];

                    if (view is SpriteRenderer)
                    {
                        (view as SpriteRenderer).color = UnityColorExt.BlockedColor;
                    }
                    else
                    {
                        view.material.color = UnityColorExt.BlockedColor;
                    }
                }

            }
        }

        /// <summary>
        /// Toggles the structure's own 2D collider and every child returned by GetChildren except
        /// the tent, so the tent stays visible while the structure is hidden.
        /// </summary>
        void ShowHideManufactureDuringBuildProcess(bool isActive)
        {
            if (_tentScript == null)
                SystemInformationController.Debug("Tent script lost!");

            if (GameObject != null)
            {
                var manufactureCollider = GameObject.GetComponent<Collider2D>();
                if (manufactureCollider != null)
                {
                    manufactureCollider.enabled = isActive;
                }

                
                List<GameObject> children = GameObject.GetChildren();

                for (int i = 0; i < children.Count; i++)
                {
                    GameObject child = children[i];
                    if (child.gameObject != _tentScript.gameObject)
                    {
                        child.SetActive(isActive);
                    }
                }
            }
        }

        /// <summary>
        /// Работает только для палатки
        /// </summary>
        private void PlayTentAnimation(string state)
        {
            if (_tentScript != null)
            {
                var nameHash = Animator.StringToHash(state);
                _tentScript.MainAnimator.Play(nameHash);

                _tentScript.WorkDustEffects.ForEach(delegate (ParticleSystem elem)
                {
                    elem.gameObject.SetActive(false);
                });
                _tentScript.ReadyEffect.gameObject.SetActive(false);
                _tentScript.WowEffect.gameObject.SetActive(false);

                switch (state)
                {
                    case AnimationTentNameInProcess:
                        _tentScript.WorkDustEffects.ForEach(delegate (ParticleSystem elem)
                        {
                            elem.gameObject.SetActive(true);
                            elem.Play();
                        });
                        break;
                    case AnimationTentNameReady:
                        _tentScript.ReadyEffect.gameObject.SetActive(true);
                        _tentScript.ReadyEffect.Play();
                        _tentScript.Sparrow.gameObject.SetActive(true);
                        break;
                    case AnimationTentNameFinishing:
                        _tentScript.WowEffect.gameObject.SetActive(true);
                        _tentScript.WowEffect.Play();
                        GameObject.Destroy(_tentScript.Sparrow.gameObject);
                        break;
                    default:
                        break;
                }


            }
        }

        /// <summary>
        /// Finishes only when no build time is left and this tent has not been finished yet;
        /// otherwise the push is ignored.
        /// </summary>
        public void FinishBuildManufacture(InputEvent obj)
        {
            
            var manufactureItem = Item as ManufactureItem;
            if (manufactureItem.TimeToFinishBuild == 0 && !isAlreadyFinishedBuild)
            {
                isAlreadyFinishedBuild = true;
                manufactureItem.FinishBuilding();
            }
        }

        /// <summary>
        /// Keeps the tent's x and z angles and sets its y angle to 180 or 0 to match IsRotated.
        /// </summary>
        public override void SetRotation(bool reset = false)
        {
            base.SetRotation(reset);

            if (_tentScript != null)
            {
                _tentScript.gameObject.transform.localEulerAngles = new Vector3(
                    _tentScript.gameObject.transform.localEulerAngles.x, IsRotated ? 180 : 0,
                    _tentScript.gameObject.transform.localEulerAngles.z);
            }
        }

        /// <summary>
        /// Вызывается после того как палатка построена
        /// </summary>
        void TentPulledOff()
        {
            var manufactureItem = Item as ManufactureItem;

            Toolbox.Instance.MusicManager.AudioController.PlaySound("Tent_out");

            for (int i = 0; i < manufactureItem.ManufactureType.RewardForBuild.Count; i++)
            {
                var requirement = (manufactureItem).ManufactureType.RewardForBuild[i];
                Toolbox.Instance.RequirementsManager.DropAndCollect(requirement, GameObject.transform.position, true);
            }

            Toolbox.Instance.StartCoroutine(AnimatedTentPullOff());
        }

        /// <summary>
        /// Takes the shorter and longer of the "out" clip and the WowEffect particle length. The
        /// structure reappears halfway through the shorter one, and the tent is destroyed when the
        /// longer one ends. Example: clip 2 s, effect 1 s: show after 0.5 s, wait 2 − 0.5 = 1.5 s
        /// more, destroy at 2 s.
        /// </summary>
        IEnumerator AnimatedTentPullOff()
        {
            PlayTentAnimation(AnimationTentNameFinishing);

            var animationLength = AnimationUtils.GetAnimationStateLength(_tentScript.MainAnimator,AnimationTentNameFinishing);
            var effectsLength = AnimationUtils.GetParticlesAnimationLength(_tentScript.WowEffect);

            float minTime;
            float maxTime;

            if (animationLength > effectsLength)
            {
                minTime = effectsLength;
                maxTime = animationLength;
            }
            else
            {
                minTime = animationLength;
                maxTime = effectsLength;
            }

            var item = Item as ManufactureItem;

            yield return new UnityEngine.WaitForSeconds(minTime/2);
            ShowHideManufactureDuringBuildProcess(true);
            yield return new UnityEngine.WaitForSeconds(maxTime - minTime / 2);

            GameObject.Destroy(_tentScript.gameObject);

            // After the tent is destroyed, built listeners and the produced display are set up,
            // and the renderer cache is rebuilt without the tent.
            LinkBuildedListeners();
            UpdateProducedNVTs();

            _allRenderers = GameObject.GetComponentsInChildren<Renderer>(true).ToList();
        }


        /// <summary>
        /// In normal mode, an unbuilt item with time remaining opens the boost toolbar after the
        /// camera moves to the structure, unless that toolbar is already open for this controller.
        /// A built item opens the manufacture dialog. An unbuilt item with zero time does nothing
        /// here.
        /// </summary>
        public override void Interact(InputEvent e)
        {
            base.Interact(e);

            var manufactureItem = Item as ManufactureItem;
            if (Toolbox.Instance.isNormalModeActive )
            {
                if (!manufactureItem.IsBuilded)
                {
                    if (manufactureItem.TimeToFinishBuild > 0 )
                    {
                        Toolbox.Instance.UserInterfacesManager.CloseToolbar();

                        Toolbox.Instance.MusicManager.AudioController.PlaySound("Tent_work");

                        if (Toolbox.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(ManufactureBoostBuildController), this))
                        {
                            Toolbox.Instance.UserInterfacesManager.CloseToolbar();

                            CameraUtils.MoveToObject(GameObject, Vector3.zero, () =>
                            {
                                var _boostBuild = ManufactureBoostBuildController.CreateToolbar(Item as ManufactureItem, this);
                                _boostBuild.Instantiate();
                            });
                        }
                    }
                }
                else
                {
                    var _dialog = ManufactureDialogController.CreateDialog(manufactureItem, this);
                    _dialog.Instantiate();
                }
            }
        }

        /// <summary>
        /// Frees the old position in OSPSystem. An unbuilt item without a tent gets one, is set to
        /// BUILDING and has its build timer calculated. Unity runs a coroutine up to its first
        /// yield at once, so the build start time is stored before CalculateBuildingTimer.
        /// </summary>
        public override void FinishMovingObject(Assets.Arch.Events.Event e)
        {
            Toolbox.Instance.OSPSystem.RemovePosition(_oldPosition);

            var item = Item as ManufactureItem;

            if (_tentScript == null && !item.IsBuilded)
            {
                InstantiateTent();

                item.State = StructureState.BUILDING;
                ChangeTentState();
                item.CalculateBuildingTimer();
            }

            // The position is re-added only while finished producibles are waiting.
            if (item.CompletedProducibles.Count > 0)
            {
                Toolbox.Instance.OSPSystem.AddPosition(item.Position);
            }
            
            base.FinishMovingObject(e);
        }

        /// <summary>
        /// Plays the busy sound if the queue has entries, otherwise the free sound. The effect is
        /// parented to the animator at z −1, and its renderers sort one above the first renderer
        /// found; a main sorting order of 5 gives the effect 6.
        /// </summary>
        void BumpIt(InputEvent e)
        {
            var manufactureItem = Item as ManufactureItem;
            Toolbox.Instance.MusicManager.AudioController.PlaySound(manufactureItem.ProduciblesQueue.Count > 0 ? manufactureItem.ManufactureType.MusicBumpBusySound : manufactureItem.ManufactureType.MusicBumpFreeSound);

            
            if(_spawnedBumpEffects != null)
                GameObject.Destroy(_spawnedBumpEffects);

            _spawnedBumpEffects = GameObject.Instantiate(_prefabBumpEffects);
            _spawnedBumpEffects.transform.parent = _view.MainAnimator.transform;
            _spawnedBumpEffects.transform.localPosition = new Vector3(0, 0, -1);

            Renderer mainRenderer = GameObject.GetComponentInChildren<Renderer>();
            Renderer[] rendArray = _spawnedBumpEffects.GetComponentsInChildren<Renderer>(true);
            foreach (Renderer rend in rendArray)
            {
                rend.sortingOrder = mainRenderer.sortingOrder + 1;
            }
            
        }

        /// <summary>
        /// Bound to the item's OnUpdate, so the animation follows the queue: work while anything is
        /// queued, idle when it is empty.
        /// </summary>
        void UpdateAnimation()
        {
            var manufactureItem = (ManufactureItem)Item;
            if (manufactureItem.ProduciblesQueue.Count > 0)
            {
                SwitchAnimation(AnimationNameWork);
            }
            else
            {
                SwitchAnimation(AnimationNameIdle);
            }
        }

        /// <summary>
        /// Creates and instantiates the display on first use; later calls only refill it.
        /// </summary>
        public void UpdateProducedNVTs ()
        {
            if (_producedNVTController == null)
            {
                _producedNVTController = new ManufactureProducedNVTController(this);
                _producedNVTController.Instantiate();
            }
            _producedNVTController.Fill();
        }

        #region Animation control
        /// <summary>
        /// Rewards drop onto the scene only while the manufacture dialog is closed.
        /// </summary>
        void DropBoostedReward(ProducibleType boostedProducible, int index)
        {
            if (Toolbox.Instance.UserInterfacesManager.IsSpecialDialogOpened(typeof(ManufactureDialogController)) == false)
            {
                for (int i = 0; i < boostedProducible.ProducingResources.Count; i++)
                {
                    Requirement requirement = boostedProducible.ProducingResources[i];

                    Toolbox.Instance.RequirementsManager.DropAndCollect(requirement, GameObject.transform.position, true);
                }
            }
        }

        /// <summary>
        /// The name is stored only when an animator exists, so without one the previous name stays
        /// current.
        /// </summary>
        public void SwitchAnimation(string animationName)
        {
            if (_view.MainAnimator != null)
            {
                _currentAnimationName = animationName;
                
                PlayActiveAnimation();
            }
        }
        
        /// <summary>
        /// Each group of extra objects is visible only when its animation is current and the item
        /// is built; for example, idle on a built item shows the sleep effect, while on an unbuilt
        /// item every group is hidden.
        /// </summary>
        public void PlayActiveAnimation()
        {
            ManufactureItem manufactureItem = Item as ManufactureItem;
            if (_view.MainAnimator != null)
            {
                _view.MainAnimator.Play(Animator.StringToHash(_currentAnimationName));

                if (!string.IsNullOrEmpty(_currentAnimationName))
                {
                    for (int i = 0; i < _view.AdditionalIdleObjects.Count; i++)
                    {
                        _view.AdditionalIdleObjects[i].gameObject.SetActive((_currentAnimationName == AnimationNameIdle && manufactureItem.IsBuilded));
                    }
                    for (int i = 0; i < _view.AdditionalBumpObjects.Count; i++)
                    {
                        _view.AdditionalBumpObjects[i].gameObject.SetActive((_currentAnimationName == AnimationNameBump && manufactureItem.IsBuilded));
                    }
                    for (int i = 0; i < _view.AdditionalWorkObjects.Count; i++)
                    {
                        _view.AdditionalWorkObjects[i].gameObject.SetActive((_currentAnimationName == AnimationNameWork && manufactureItem.IsBuilded));
                    }
                }
            }
            else
            {
                SystemInformationController.Debug("Manufacture " + GameObject.name + "has not animator!");
            }
        }

        public void StopActiveAnimation()
        {
            SwitchAnimation(AnimationNameIdle);
        }

        /// <summary>
        /// Buys at the last saved position with the current rotation, then blocks the placeable
        /// controller.
        /// </summary>
        void ThisThingBuyed()
        {
            var manufactureItem = Item as ManufactureItem;
            manufactureItem.BuyNewItem(_lastSavedPosition, IsRotated);
            BlockPlaceableController(true);
        }

        /// <summary>
        /// Commits the move with the last saved position and rotation, then blocks the placeable
        /// controller in the same way as a purchase.
        /// </summary>
        void ThisThingMoved()
        {
            var manufactureItem = Item as ManufactureItem;
            manufactureItem.FinishMoving(_lastSavedPosition, IsRotated);
            BlockPlaceableController(true);
        }
        
        

        #endregion

        /// <summary>
        /// Mirrors the item and base subscriptions made in LinkEvents; the static heart pack
        /// handler and the input listeners stay attached.
        /// </summary>
        public override void UnLinkEvents()
        {
            base.UnLinkEvents();

            var manufactureItem = Item as ManufactureItem;
            manufactureItem.OnCollectProducedItem -= DropBoostedReward;
            manufactureItem.OnUpdate -= UpdateAnimation;
            manufactureItem.BlockPlaceableController -= BlockPlaceableController;
            OnItemToBeBought -= ThisThingBuyed;
            ItemMoved -= ThisThingMoved;
        }

        /// <summary>
        /// Does nothing until UpdateProducedNVTs has created the display.
        /// </summary>
        public void FillTutorialNVT()
        {
            if (_producedNVTController != null)
            {
                _producedNVTController.CreateTouchTutorialHandle();
            }
        }

        /// <summary>
        /// The produced display is destroyed before the base teardown.
        /// </summary>
        public override void Destroy(Assets.Arch.Mvc.Item item = null)
        {
            if (_producedNVTController != null)
            {
                _producedNVTController.Destroy();
            }

            base.Destroy(item);
        }
    }
}
