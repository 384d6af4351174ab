/*
 * Drives the scene object of a barn or silo from its ResourceStorageItem model. Instantiate builds
 * the object and picks one visual state from the model's Level. Inside that state it picks one
 * fill substate from the occupancy fraction. The InputListener of the active state receives the
 * push, move and dialog handlers, and ChangeOccupacySubstate moves those handlers to the new
 * listener whenever the active state changes. After LinkEvents, model events (upgrade, occupancy
 * change, block, restore request) call back into this controller. A push opens the main dialog for
 * a built storage or the restore toolbar at Level 0. Animations are played on the Animator of the
 * substate chosen by level and fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Arch.Events;
using Assets.Arch.Interop;
using Assets.Arch.Mvc;
using Assets.Common;
using UnityEngine;
using Vector3 = UnityEngine.Vector3;
using Type = System.Type;

namespace Assets.Entities
{
    /// <summary>
    /// Описывает поведение любого амбара/силоса
    /// </summary>
    public class BarnStockController : MovableController, IAnimation {
        /// <summary>
        /// Signature of the OpenMainDialog event; it carries no data because LinkEvents subscribes
        /// the model's parameterless OpenMainDialog to it.
        /// </summary>
        public delegate void OpenBarnStockDialogEvent();

        /// <summary>
        /// Raised by OpenBarnStockDialog only when Level is above zero; it is invoked without a
        /// null check, so it relies on the subscription made in LinkEvents.
        /// </summary>
        public event OpenBarnStockDialogEvent OpenMainDialog;

        /// <summary>
        /// Хэш для текущей анимации
        /// </summary>
        private int _animationHash;

        /// <summary>
        /// Подслушка текущего состояния
        /// </summary>
        private InputListener _lastSubstateListener;

        /// <summary>
        /// Функции, выбранные для смены подлкючения на смену подсостояний
        /// </summary>
        private Dictionary<Type, List<Action<InputEvent>>> _functionsToReassign;

        /// <summary>
        /// Границы занятости, которые влияют на выбор подсостояния
        /// </summary>
        private List<float> _occupacyBorders;

        /// <summary>
        /// Аимация улучшения
        /// </summary>
        private GameObject _upgradeEffectPrefab;

        /// <summary>
        /// Эффект улучшения
        /// </summary>
        private GameObject _upgradeEffect;

        /// <summary>
        /// Вид
        /// </summary>
        private BarnStockViewStates _view;

        /// <summary>
        /// Анимация бездействия
        /// </summary>
        private const string AnimationNameIdle = "stand";

        /// <summary>
        /// Анимация стука
        /// </summary>
        private const string AnimationNameBump = "bump";

        /// <summary>
        /// Анимация улучшения
        /// </summary>
        private const string AnimationNameGrade = "grade";

        /// <summary>
        /// Индекс текущего состояния внешнего вида
        /// </summary>
        private int CurrentVisualStateIndex
        {
            // Caps Level at the last view state: with 3 view states, Level 1 gives 1 and Level 5
            // gives 2. Returns -1 when the scene object does not exist, and throws when the
            // BarnStockViewStates component was never found.
            get
            {
                if (GameObject != null)
                {
                    var item = (ResourceStorageItem)Item;
                    var viewStates = _view;
                    if (viewStates != null)
                    {
                        return viewStates.ViewStates.Count > item.Level ? item.Level : viewStates.ViewStates.Count - 1;
                    }
                    else
                        throw new Exception("Prefab is broken!");
                }
                else
                    return -1;
            }
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="item">Модель</param>
        /// <param name="parent"></param>
        public BarnStockController(ResourceStorageItem item, Controller parent):
            base(item, parent)
        {
            // The scene prefab is chosen per storage type; the upgrade effect prefab is shared and
            // only instantiated in UpgradeBarnStock.
            Prefab = Resources.Load<GameObject>(item.ResourceStorageType.PrefabForSceneName);
            _upgradeEffectPrefab = Resources.Load<GameObject>("BarnStockUpgradeEffect");
            // Lower bounds of the fill fraction for substates 0 to 3, read in order by
            // GetIndexOfActiveSubstate; a fraction of 0.6 reaches 0, 0.2 and 0.5, so it selects
            // substate 2.
            _occupacyBorders = new List<float>
            {
                0f,
                0.2f,
                0.5f,
                0.8f
            };
        }

        /// <summary>
        /// Создает все частицы системы и отображает их
        /// </summary>
        public override bool Instantiate()
        {
            // Everything below needs the created GameObject, so it runs only when the base call
            // reports success.
            var result = base.Instantiate();
            if (result)
            {
                // InstantiateController builds the handler table and already applies the level
                // state, and ChangeLevelState looks up _view itself when the object exists; the
                // check below only fills _view if that lookup did not happen.
                InstantiateController();
                if (_view == null)
                {
                    _view = GameObject.GetComponent<BarnStockViewStates>();
                }
                //обновляем позицию на сцене
                OccupyPlace();
                // LinkEvents needs _view to find the active state's listener, so it runs after the
                // view lookup; the final ChangeLevelState reapplies the level once handlers are
                // linked.
                LinkEvents();
                ChangeLevelState((Item as ResourceStorageItem).Level);
            }
            return result;
        }

        /// <summary>
        /// Создает контроллеры для всех составных частей объекта
        /// </summary>
        public override void InstantiateController()
        {
            base.InstantiateController();
            var storageItem = (ResourceStorageItem)Item;
            // Handlers keyed by input event type that ChangeOccupacySubstate passes to
            // ReassignListeners when the active state's listener changes.
            _functionsToReassign = new Dictionary<Type, List<Action<InputEvent>>>
            {
                { typeof(SmallPushEvent), new List<Action<InputEvent>> { StartMovableArrow } },
                { typeof(LongPushEvent), new List<Action<InputEvent>> { StartMovingObject } },
                { typeof(PositionChangingEvent), new List<Action<InputEvent>> { MoveObject } },
                { typeof(EndPushEvent), new List<Action<InputEvent>> { FinishMovingObject } },
                { typeof(PushEvent), new List<Action<InputEvent>> { OpenBarnStockDialog } }
            };

            // Runs while _lastSubstateListener is still null, so this first occupancy update only
            // records the listener and reassigns nothing.
            ChangeLevelState(storageItem.Level);
        }
        
        /// <summary>
        /// Подключает необходимые обработчики событий
        /// </summary>
        public override void LinkEvents() {
            //Переносить можно только на своей фарме
            if (!Toolbox.Instance.isTlenFarmModeActive) {
                // All subscriptions, including base.LinkEvents, are skipped while
                // isTlenFarmModeActive is set, so in that mode the object gets no model events and
                // no push handler.
                var resourceStorageItem = (ResourceStorageItem)Item;
                //привязка действия по улучшению амбара
                resourceStorageItem.Upgrade += UpgradeBarnStock;
                //привязка действия на смену подсостояния интерфейса
                resourceStorageItem.ChangeOccupacySubstate += ChangeOccupacySubstate;
                //привязка действия блокировки/разблокировки амбара на время открытия/закрытия диалогов
                resourceStorageItem.Block += BlockPlaceableController;

                //если амбар/силос не отстроен до первого себя
                if (resourceStorageItem.Level == 0) {
                    // The restore request is wired only for an unbuilt storage (Level 0), while
                    // UnLinkEvents removes it in every case.
                    resourceStorageItem.MoveToAndShowRestoreToolbar += ShowPlayerTheNeedToRestoreBarnStock;
                }
                OpenMainDialog += resourceStorageItem.OpenMainDialog;
                ItemMoved += ThisThingMoved;

                //событие открытия диалога
                _mainInputListener = GetActiveStateListener();   
                // The push handler goes on the listener of the state active now; because PushEvent
                // is in _functionsToReassign, ChangeOccupacySubstate moves it along with the
                // state.
                _mainInputListener.AddListener<PushEvent>(OpenBarnStockDialog);
                base.LinkEvents();
            }
        }

        /// <summary>
        /// Событие открытия диаголога
        /// </summary>
        public void OpenBarnStockDialog(InputEvent e) {
            // A Level above zero raises OpenMainDialog, Level 0 opens the restore toolbar, and a
            // negative Level does nothing.
            var i = Item as ResourceStorageItem;
            if (i.Level > 0) {
                OpenMainDialog();
            }
            else if (i.Level == 0) {
                OpenRestoreToolbar();
            }
        }
        
        /// <summary>
        /// Обработчик перемещения на нужный для отстройки амбара объекта
        /// </summary>
        private void ShowPlayerTheNeedToRestoreBarnStock()
        {
            // Clears every popup and dialog before the restore toolbar is opened.
            Toolbox.Instance.UserInterfacesManager.ClosePopupPanel();
            Toolbox.Instance.UserInterfacesManager.CloseAllDialogs();
            OpenRestoreToolbar();
        }

        /// <summary>
        /// Открывает тулбар отстройки амбара
        /// </summary>
        private void OpenRestoreToolbar()
        {
            var item = Item as ResourceStorageItem;
            // Closes the current toolbar and plays the bump animation on every call, even when the
            // restore toolbar for this controller is already open.
            Toolbox.Instance.UserInterfacesManager.CloseToolbar(false);
            BumpIt();
            // The restore toolbar is built only when none is open for this controller, and only
            // after the camera has finished moving to the object, inside the MoveToObject
            // callback.
            if (Toolbox.Instance.UserInterfacesManager.ToolbarNotOpenedNow(typeof(BarnStockRestoreToolbarController), this, false))
            {
                Toolbox.Instance.UserInterfacesManager.CloseToolbar(false);
                CameraUtils.MoveToObject(GameObject, Vector3.zero, () =>
                {
                    var toolbar = BarnStockRestoreToolbarController.CreateToolbar(item, this);
                    toolbar.Instantiate();
                });
            }
        }

        /// <summary>
        /// Обработчик улучшения амбара
        /// </summary>
        public void UpgradeBarnStock() {
                // The visual state switches to the new Level at once; the effect, sound, dialog
                // and reward wait for the camera callback.
                var item = Item as ResourceStorageItem;
                ChangeLevelState(item.Level);
                CameraUtils.MoveToObject(GameObject, Vector3.zero, () =>
                {
                    // A previous effect is destroyed immediately, so repeated upgrades do not
                    // leave two effect objects under the storage.
                    if (_upgradeEffect != null)
                    {
                        UnityEngine.Object.DestroyImmediate(_upgradeEffect);
                    }
                    // The level change may have activated another view state, so the cached main
                    // listener is refreshed to that state's listener.
                    _mainInputListener = GetActiveStateListener();
                    //Show effect
                    _upgradeEffect = UnityEngine.Object.Instantiate(_upgradeEffectPrefab);
                    _upgradeEffect.transform.position = GameObject.transform.position;
                    _upgradeEffect.transform.parent = GameObject.transform;
                    _upgradeEffect.PlaceAbove(GameObject, 1);

                    StopActiveAnimation();
                    Toolbox.Instance.MusicManager.AudioController.PlaySound("Sound_of_grade");
                    SwitchAnimation(AnimationNameGrade);
                    // Level 1 means the storage was just restored from Level 0. It then drops the
                    // first restore reward at the object's position and, during a tutorial stage,
                    // tells the model it was restored. Higher levels show the upgrade dialog
                    // instead.
                    if(item.Level  > 1) {
                        Toolbox.Instance.RequirementsManager.ShowDialogResourceStorageUpgraded(item);
                    } else {
                        Toolbox.Instance.MusicManager.AudioController.PlaySound("Toolbox");
                        Toolbox.Instance.RequirementsManager.DropAndCollect(item.ResourceStorageType.RewardForRestore.First(),
                        GameObject.transform.position, true);
                        //Если амбар/силос восстановили во время туториала то пускаем туториал дальше
                        if (Toolbox.Instance.TutorialManager.IsTutorialStageNow)
                        {
                            item.BarnStockWasRestored();
                        }

                    }
                });
        }
        

        /// <summary>
        /// Changes apperance of Barnstock by level
        /// </summary>
        /// <param name="stateIndex">New level of BarnStock</param>
        public void ChangeLevelState(int stateIndex) {
            // Does nothing without a scene object, and throws when the prefab lacks
            // BarnStockViewStates.
            if(GameObject != null) {
                if (_view == null && GameObject != null)
                {
                    _view = GameObject.GetComponent<BarnStockViewStates>();
                }
                var viewStates = _view;
                if (viewStates != null) {
                    var substates = viewStates.ViewStates;
                    for (int i = 0; i < substates.Count; i++) {
                            // At most one state is shown: the one at stateIndex, or the last one
                            // when stateIndex is past the end; with 3 states and stateIndex 4,
                            // only state 2 is active.
                            bool isIthStateActive = i == stateIndex ||
                                (substates.Count <= stateIndex && i == substates.Count - 1);
                            
                            substates[i].gameObject.SetActive(isIthStateActive);
                            if (isIthStateActive)
                            {
                                // The occupancy substate and listener are refreshed when the loop
                                // reaches the active state; the StopActiveAnimation after the loop
                                // resets the newly active substate's animator to idle.
                                ChangeOccupacySubstate();
                            }
                    }
                    StopActiveAnimation();
                }
                else
                    throw new Exception("BarnStock script wasn't found on prefab!");
            }

        }

        /// <summary>
        /// Меняет подсостояние заполненности амбара/силоса
        /// </summary>
        public void ChangeOccupacySubstate() {
            // Repeats the level-capping rule of ChangeLevelState to find the state in use, shows
            // its occupancy substate and takes its InputListener.
            if (GameObject != null) {
                var resourceStorageItem = (ResourceStorageItem)this.Item;
                var viewStates = _view;
                if (viewStates != null) {
                    InputListener listener = null;
                    var index = 0;
                    foreach (var state in viewStates.ViewStates) {
                        var isItStateUsingNow = index == resourceStorageItem.Level || 
                            (viewStates.ViewStates.Count <= resourceStorageItem.Level && 
                            index == viewStates.ViewStates.Count - 1);
                        if (isItStateUsingNow) {
                            var indexOfSubstate = GetIndexOfActiveSubstate(state);
                            var substateIndex = 0;
                            foreach (var substate in state.Substates) {
                                substate.SetActive(substateIndex == indexOfSubstate);
                                substateIndex++;
                            }
                            listener = state.GetComponent<InputListener>();
                            listener.FinishRemoving();
                        }
                        index++;
                    }
                    // Handlers move only when both listeners exist and differ; on the first call
                    // _lastSubstateListener is null, so the current listener is only stored for
                    // the next change.
                    if (_lastSubstateListener != null && listener != null && _lastSubstateListener != listener)
                    {
                        ReassignListeners(_lastSubstateListener, listener, _functionsToReassign);
                    }
                    _lastSubstateListener = listener;

                } else {
                    throw new Exception("BarnStock script wasn't found on prefab!");
                }
            }
        }

        /// <summary>
        /// Вычисляет индекс активного подсостояния вида
        /// </summary>
        /// <param name="stateScript">Скрипт стадии</param>
        public int GetIndexOfActiveSubstate(BarnStockViewSubstates stateScript) {
            // Counts how many leading borders the fill fraction reaches, capped by the number of
            // substates and by the four borders. With four substates and fraction 0.6 the result
            // goes -1, 0, 1, 2 and stops at 0.8. With two substates and fraction 0.9 it stops at
            // 1. With no substates it stays -1.
            var resourceStorageItem = (ResourceStorageItem)Item;
            var occupacyFraction = resourceStorageItem.CurrentOccupationAsFraction;
            var result = -1;
            foreach (GameObject substate in stateScript.Substates) {
                if (result + 1 < _occupacyBorders.Count)
                {
                    // Once a border is not reached, the result stops growing, because every later
                    // iteration tests that same border again.
                    if (occupacyFraction >= _occupacyBorders[result + 1])
                    {       //текущее состояние завершается
                        result++;
                    }
                }
            }
            return result;
        }
        
        #region Частицы
        /// <summary>
        /// Bump animation of placed grain
        /// </summary>
        /// <param name="e">Произошедшее событие, не важно</param>
        private void BumpIt(InputEvent e = null) {
            // Plays the grain sack sound and the bump clip on the current substate's animator; the
            // optional InputEvent parameter gives it the Action<InputEvent> handler shape and is
            // ignored.
            StopActiveAnimation();
            Toolbox.Instance.MusicManager.AudioController.PlaySound("A_sack_of_grain");
            SwitchAnimation(AnimationNameBump);
        }

        /// <summary>
        /// Switch current animation
        /// </summary>
        /// <param name="animationName">Animation name</param>
        public void SwitchAnimation(string animationName) {
            StopActiveAnimation();
            // The hash stays in _animationHash, so PlayActiveAnimation replays the last chosen
            // clip until another one is switched in.
            _animationHash = Animator.StringToHash(animationName);
            PlayActiveAnimation();

        }

        /// <summary>
        /// Play current animation
        /// </summary>
        public void PlayActiveAnimation() {
            // Nothing plays if the active substate has no Animator.
            var animator = GetAnimatorOfCurrentState();
            if (animator != null) {
                animator.Play(_animationHash);
            }
        }

        /// <summary>
        /// Stop current animation
        /// </summary>
        public void StopActiveAnimation() {
            var animator = GetAnimatorOfCurrentState();
            if (animator != null) {
                // StopPlayback is followed by the idle trigger, which is set only on animators
                // that declare parameters.
                var hash = Animator.StringToHash(AnimationNameIdle);
                animator.StopPlayback();
                if (animator.parameters.Length > 0) {
                    animator.SetTrigger(hash);
                }
            }
        }

        /// <summary>
        /// Getting animator of current state
        /// </summary>
        private Animator GetAnimatorOfCurrentState() {
            Animator animator = null;
            if (GameObject != null) {
                var viewStates = _view;
                if (viewStates != null) {
                    // Level picks the view state and the fill fraction picks its substate,
                    // matching the substate that ChangeOccupacySubstate activates.
                    var storage = viewStates.ViewStates[CurrentVisualStateIndex];
                    var index = GetIndexOfActiveSubstate(storage);
                    var currentState = storage.Substates[index];
                    animator = currentState.GetComponent<Animator>();
                }
            }
            return animator;
        }
        #endregion
       
        #region Получение данных из модели
        /// <summary>
        /// Gets listener of current state
        /// </summary>
        /// <returns></returns>
        private InputListener GetActiveStateListener() {
            // Uses only the view state chosen by level, not the substate; returns null when _view
            // is not yet set.
            InputListener listener = null;
            var viewStates = _view;
            if (viewStates != null) {
                var storage = viewStates.ViewStates[CurrentVisualStateIndex];
                listener = storage.GetComponent<InputListener>();
            }
            return listener;
        }
        #endregion
        private void ThisThingMoved() {
            // After a move, the model sends the last saved position and rotation flag to the
            // server, then the storage is blocked with MakeBlock(true).
            var item = (ResourceStorageItem)Item;
            item.FinishMovingQueryToServer(_lastSavedPosition, IsRotated);
            item.MakeBlock(true);
        }

        /// <summary>
        /// Отключает обработчики событий
        /// </summary>
        public override void UnLinkEvents() {
            // Removes the model and ItemMoved subscriptions made in LinkEvents, then lets the base
            // class unlink its own.
            var resourceStorageItem = (ResourceStorageItem)Item;
            ItemMoved -= ThisThingMoved;
            resourceStorageItem.Upgrade -= UpgradeBarnStock;
            resourceStorageItem.ChangeOccupacySubstate -= ChangeOccupacySubstate;
            resourceStorageItem.MoveToAndShowRestoreToolbar -= ShowPlayerTheNeedToRestoreBarnStock;
            OpenMainDialog -= resourceStorageItem.OpenMainDialog;
            resourceStorageItem.Block -= BlockPlaceableController;
            base.UnLinkEvents();
        }

        /// <summary>
        /// Удаляет ресурс
        /// </summary>
        public override void Destroy(Item item = null) {
            // Handlers are detached before the base destroys the object, so model events stop
            // reaching this controller.
            UnLinkEvents();
            base.Destroy(item);
        }
    }
}
