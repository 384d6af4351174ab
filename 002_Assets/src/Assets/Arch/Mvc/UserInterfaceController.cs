/*
 * Base for controllers that show an interface object (dialogs, toolbars, popups, tooltips, NVTs,
 * HUD panels). It plays the interface's open sound when it is instantiated, can be shown and
 * hidden, keeps callbacks to run when it closes, and remembers the depths of its NGUI panels so
 * that a temporary re-sorting above other interfaces can be undone. A tutorial can ask that the
 * next registered interface waits for its goal: such an interface stays open until it dispatches
 * its GoalAccomplishedEvent.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Assets.Arch.Events;
using Assets.Entities;
using UnityEngine;

namespace Assets.Arch.Mvc
{
    public abstract class UserInterfaceController : Controller
    {
        protected string _openInterfaceSoundName;
        protected string _closeInterfaceSoundName;
        protected GameObject _blockingBackground;

        /// <summary>
        /// Null until the first AddCloseCallback. RunCloseCallbacks and ClearCloseCallbacks set it
        /// back to null, so CloseCallbacks can return null.
        /// </summary>
        private List<Action> _closeCallbacks;
        /// <summary>
        /// Non-null only between SaveStartDepths and RestoreSorting, where it holds each panel's
        /// depth from before any re-sorting.
        /// </summary>
        private Dictionary<UIPanel, int> _startDepths;

        /// <summary>
        /// Set when this interface was instantiated while the manager asked for a goal-waiting
        /// interface, and cleared once its own GoalAccomplishedEvent arrives.
        /// </summary>
        public bool IsWaitingCompletingTask { get; protected set; }
        public bool PlayAnimation { get; set; }

        public UserInterfaceController(Item item, Controller parent) : base(item, parent)
        {
            _openInterfaceSoundName = AudioEffectsController.OpenDialog;
            _closeInterfaceSoundName = AudioEffectsController.CloseDialog;
            PlayAnimation = true;
        }

        public List<Action> CloseCallbacks
        {
            get { return _closeCallbacks; }
        }

        /// <summary>
        /// The goal-waiting flag is read only here, after a successful base instantiation. The
        /// listener added here is removed by the goal event or by Destroy.
        /// </summary>
        public override bool Instantiate()
        {
            var result = base.Instantiate();
            if (result)
            {
                var userInterfacesManager = MonoSingleton<Toolbox>.Instance.UserInterfacesManager;
                if (userInterfacesManager != null && userInterfacesManager.NextRegistratedUIWillBeTaskAccomplishWaiting)
                {
                    IsWaitingCompletingTask = true;
                    GlobalEventDispatcher.Instance.AddEventListener<GoalAccomplishedEvent>(HandleGoalAccomplished);
                }
            }
            return result;
        }

        public override void InstantiateController()
        {
            base.InstantiateController();
            // The open sound plays after the base controller has set itself up. Subclasses such as
            // toolbars replace the sound names in their constructors.
            PlaySound(_openInterfaceSoundName);
        }

        public virtual void Show()
        {
            if (GameObject != null)
            {
                GameObject.SetActive(true);
            }
        }

        public virtual void Hide(Item item = null)
        {
            if (GameObject != null)
            {
                GameObject.SetActive(false);
            }
        }

        public virtual void LinkSpecialAbilities()
        {
        }

        #region Close callbacks

        public void AddCloseCallback(Action callback)
        {
            if (_closeCallbacks == null)
            {
                _closeCallbacks = new List<Action>();
            }
            _closeCallbacks.Add(callback);
        }

        public void ClearCloseCallbacks()
        {
            _closeCallbacks = null;
        }

        /// <summary>
        /// The list is detached before any callback runs. A callback that adds new close callbacks
        /// therefore puts them in a fresh list that this pass does not run. Null entries are
        /// skipped.
        /// </summary>
        protected void RunCloseCallbacks()
        {
            var callbacks = _closeCallbacks;
            _closeCallbacks = null;
            if (callbacks != null)
            {
                for (int i = 0; i < callbacks.Count; i++)
                {
                    if (callbacks[i] != null)
                    {
                        callbacks[i]();
                    }
                }
            }
        }

        #endregion

        #region Sorting and colliders

        public void SaveStartDepths()
        {
            // Only the first call records depths, so repeated re-sorting still restores the
            // original values. Inactive child panels are included.
            if (GameObject != null && _startDepths == null)
            {
                _startDepths = new Dictionary<UIPanel, int>();
                var panels = GameObject.GetComponentsInChildren<UIPanel>(true);
                for (int i = 0; i < panels.Length; i++)
                {
                    _startDepths[panels[i]] = panels[i].depth;
                }
            }
        }

        public void RestoreSorting()
        {
            if (_startDepths != null)
            {
                foreach (var startDepth in _startDepths)
                {
                    // Panels destroyed since saving compare equal to null under Unity's equality
                    // and are skipped.
                    if (startDepth.Key != null)
                    {
                        startDepth.Key.depth = startDepth.Value;
                    }
                }
                // Clearing lets the next SaveStartDepths take a fresh snapshot.
                _startDepths = null;
            }
        }

        public void TurnCollidersOn(bool areCollidersOn)
        {
            if (GameObject != null)
            {
                // Includes colliders on inactive children, so they already have the chosen state
                // when those children are shown.
                var colliders2D = GameObject.GetComponentsInChildren<Collider2D>(true);
                for (int i = 0; i < colliders2D.Length; i++)
                {
                    colliders2D[i].enabled = areCollidersOn;
                }
            }
        }

        #endregion

        /// <summary>
        /// The view of the interface's object: the component of the most derived view type that
        /// the controller declares as a field or property (its _view), else of the base view type.
        /// </summary>
        protected Component FindView(System.Type baseViewType)
        {
            // Walks from the runtime type up to, but not including, UserInterfaceController. It
            // narrows viewType whenever a declared field or property type strictly derives from
            // the current one. With baseViewType ToolbarView, a field of a type derived from
            // ToolbarView replaces it, while a field of ToolbarView itself does not, since
            // IsSubclassOf is false for equal types. Types that do not derive from the current
            // viewType are ignored, so a wider type met further up never undoes a narrower one.
            var viewType = baseViewType;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (var type = GetType(); type != null && type != typeof(UserInterfaceController); type = type.BaseType)
            {
                foreach (var property in type.GetProperties(flags | BindingFlags.DeclaredOnly))
                {
                    if (property.PropertyType.IsSubclassOf(viewType))
                    {
                        viewType = property.PropertyType;
                    }
                }
                foreach (var field in type.GetFields(flags | BindingFlags.DeclaredOnly))
                {
                    if (field.FieldType.IsSubclassOf(viewType))
                    {
                        viewType = field.FieldType;
                    }
                }
            }
            // Null when no object exists yet or when it has no component of the chosen type.
            return GameObject != null ? GameObject.GetComponent(viewType) : null;
        }

        protected void PlaySound(string soundName)
        {
            var musicManager = MonoSingleton<Toolbox>.Instance.MusicManager;
            // Nothing plays for a null or empty name, or while the music manager or its audio
            // controller is missing.
            if (!string.IsNullOrEmpty(soundName) && musicManager != null && musicManager.AudioController != null)
            {
                musicManager.AudioController.PlaySound(soundName);
            }
        }

        private void HandleGoalAccomplished(Assets.Arch.Events.Event goalEvent)
        {
            var accomplished = goalEvent as GoalAccomplishedEvent;
            // Events for other interfaces are ignored, so each of several waiting interfaces stays
            // open until its own goal is accomplished.
            if (accomplished != null && accomplished.GoalUI == this)
            {
                IsWaitingCompletingTask = false;
                GlobalEventDispatcher.Instance.RemoveEventListener<GoalAccomplishedEvent>(HandleGoalAccomplished);
            }
        }

        public override void Destroy(Item item = null)
        {
            // The listener is also removed here in case the goal never came. Close callbacks run
            // before the base teardown.
            GlobalEventDispatcher.Instance.RemoveEventListener<GoalAccomplishedEvent>(HandleGoalAccomplished);
            RunCloseCallbacks();
            base.Destroy(item);
        }
    }
}
