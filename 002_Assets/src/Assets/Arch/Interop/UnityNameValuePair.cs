/*
 * Keeps the key in the public field name, which Unity serializes, instead of in an auto-property.
 * The base constructor assigns Key through this override, so the key lands in name.
 */
using System;

namespace Assets.Arch.Interop
{
    [Serializable]
    public class UnityNameValuePair<K, V> : UnityKeyValuePair<K, V>
    {
        public K name;

        public UnityNameValuePair()
        {
        }

        public UnityNameValuePair(K key, V value)
            : base(key, value)
        {
        }

        public override K Key
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }
    }
}
