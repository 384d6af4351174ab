/*
 * Pairs a key with a value. The virtual accessors let subclasses store them in serializable
 * fields, and the parameterless constructor stores default values.
 */
using System;

namespace Assets.Arch.Interop
{
    [Serializable]
    public class UnityKeyValuePair<K, V>
    {
        public UnityKeyValuePair()
            : this(default(K), default(V))
        {
        }

        public UnityKeyValuePair(K key, V value)
        {
            Key = key;
            Value = value;
        }

        public virtual K Key { get; set; }

        public virtual V Value { get; set; }
    }
}
