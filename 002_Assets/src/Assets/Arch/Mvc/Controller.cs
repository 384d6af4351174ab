/*
 * Base for controllers that bind an Item to scene objects and form a tree. Each new controller
 * adds itself to its parent's Children, and Destroy removes it again before disposing. Subclasses
 * override the empty hooks for instantiation, per-frame updates and event linking. They can also
 * move input handlers between InputListener objects with ReassignListeners. Disposal only drops
 * the Prefab reference.
 */
using System;
using System.Collections.Generic;
using Assets.Arch.Events;
using Assets.Entities;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Arch.Mvc
{
    public abstract class Controller : IDisposable
    {
        public Controller Parent { get; protected set;}
        public Item Item { get; set;}
        public GameObject GameObject { get; protected set;}
        public GameObject Prefab { get; protected set;}

        #region Hierarchy

        public List<Controller> Children;

        #endregion

        /// <summary>
        /// Registration with the parent happens before this controller's own Children list exists,
        /// so nothing should reach this.Children until the constructor has finished.
        /// </summary>
        public Controller(Item item, Controller parent = null)
        {
            Item = item;
            Parent = parent;
            if (Parent != null)
            {
                Parent.Children.Add(this);
            }

            Children = new List<Controller>();
        }

        public virtual void Update()
        {
        }

        public virtual void Destroy(Item item = null)
        {
            if (this.Parent != null)
            {
                this.Parent.Children.Remove(this);
            }
            this.Dispose(true);

        }

        public virtual void InstantiateController()
        {
        }

        public virtual bool Instantiate()
        {
            return true;
        }

        public virtual void LinkEvents()
        {
        }

        public virtual void UnLinkEvents()
        {
        }

        /// <summary>
        /// For each event type, only handlers currently registered on listenerFrom are moved. A
        /// handler already present on listenerTo is removed from the source but not added twice.
        /// </summary>
        protected void ReassignListeners(InputListener listenerFrom, InputListener listenerTo, Dictionary<System.Type, List<Action<InputEvent>>> functionsToReassign)
        {
            List<Action<InputEvent>> funcs;
            foreach(KeyValuePair<System.Type, List<Action<InputEvent>>> functionsToReassignPair in functionsToReassign)
            {
                if (listenerFrom.Listeners.TryGetValue(functionsToReassignPair.Key, out funcs))
                {
                    foreach(Action<InputEvent> function in functionsToReassignPair.Value)
                    {
                        if (funcs.Contains(function))
                        {
                            listenerFrom.RemoveListener(functionsToReassignPair.Key, function);
                            if (!listenerTo.HasListener(functionsToReassignPair.Key, function))
                            {
                            listenerTo.AddListener(functionsToReassignPair.Key, function);
                            }
                        }

                    }
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        ~Controller()
        {
            Dispose(false);
        }

        /// <summary>
        /// The finalizer passes false, so only an explicit Dispose or Destroy clears Prefab;
        /// GameObject is never touched here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Prefab != null)
                {
                    this.Prefab = null;
                }
            }
        }
    }

}
