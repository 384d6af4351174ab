/*
 * Fixes the dictionary key type to string; concrete subclasses choose the value type V.
 */
using UnityEngine;
using System;

namespace Assets.Arch.Interop
{
#region UnityDictionary

/**
	
	Abstract UnityDictionary to be subclassed in to a UnityDictionary with the value type that you'd like

*/
public abstract class UnityDictionary<V> : UnityDictionary<String, V>
{
	protected UnityDictionary()
	{
	}

}
#endregion
}
