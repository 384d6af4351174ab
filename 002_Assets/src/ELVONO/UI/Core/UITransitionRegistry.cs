/*
 * Holds one instance of each registered transition type.
 */
using System;
using System.Collections.Generic;

namespace ELVONO.UI.Core
{
    /// <summary>
    /// Shared by the router, which looks up a transition per config type and plays the same
    /// instance for every panel.
    /// </summary>
    public class UITransitionRegistry : IUITransitionRegistry
    {
        /// <summary>
        /// One instance per type, reused for every panel that plays it.
        /// </summary>
        private readonly Dictionary<Type, UITransition> transitions = new Dictionary<Type, UITransition>();

        /// <summary>
        /// False when the type is already registered or is no UITransition.
        /// </summary>
        public override bool RegisterTransition(Type type)
        {
            // Null, duplicate, abstract and non-transition types are refused, so the indexer only
            // ever returns a playable UITransition.
            if (type == null || transitions.ContainsKey(type) || !typeof(UITransition).IsAssignableFrom(type) || type.IsAbstract)
            {
                return false;
            }
            // Uses the type's parameterless constructor. A type without one makes Activator throw.
            transitions[type] = (UITransition)Activator.CreateInstance(type);
            return true;
        }

        public override void UnregisterTransition(Type type)
        {
            if (type != null)
            {
                // Removing a type that was never registered does nothing.
                transitions.Remove(type);
            }
        }

        public override UITransition this[Type type]
        {
            get
            {
                // Null when the type is null or not registered.
                UITransition transition = null;
                if (type != null)
                {
                    transitions.TryGetValue(type, out transition);
                }
                return transition;
            }
        }
    }
}
