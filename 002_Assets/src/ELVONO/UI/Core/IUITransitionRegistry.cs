/*
 * Abstract registry that maps a Type to its UITransition, with register and unregister operations.
 */
using System;

namespace ELVONO.UI.Core
{
	public abstract class IUITransitionRegistry
	{
		public abstract bool RegisterTransition (Type type);
		public abstract void UnregisterTransition (Type type);
		public abstract UITransition this [Type type] { get; }
	}
}
