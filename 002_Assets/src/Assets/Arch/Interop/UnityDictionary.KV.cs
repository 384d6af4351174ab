/*
 * A dictionary that Unity's inspector can hold: the base that UnityDictionary<V> fixes to string keys.
 */
using System.Collections.Generic;

namespace Assets.Arch.Interop
{
public abstract class UnityDictionary<K, V> : Dictionary<K, V>
{
}
}
