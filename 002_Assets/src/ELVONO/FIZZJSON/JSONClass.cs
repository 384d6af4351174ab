/*
 * A JSON object: named nodes in the order they were added. A key that is not there reads as null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ELVONO.FIZZJSON
{
    public class JSONClass : JSONNode
    {
        /// <summary>
        /// _keys gives the insertion order used by Children, the int indexer and WriteTo. Add and
        /// Remove keep the same set of keys in both collections.
        /// </summary>
        private readonly List<string> _keys = new List<string>();
        private readonly Dictionary<string, JSONNode> _nodes = new Dictionary<string, JSONNode>();

        public override JSONNode this[string key]
        {
            get
            {
                JSONNode node;
                // A null key reads as null rather than reaching the dictionary.
                return key != null && _nodes.TryGetValue(key, out node) ? node : null;
            }
            // Setting goes through Add, so a null key is stored under the empty string, even
            // though reading with a null key gives null.
            set { Add(key, value); }
        }

        public override JSONNode this[int index]
        {
            // The position is the insertion position: after Add("a", x) and Add("b", y), [1] is y.
            get { return index >= 0 && index < _keys.Count ? _nodes[_keys[index]] : null; }
            set
            {
                // An index that is out of range is ignored here, while JSONArray appends in that
                // case.
                if (index >= 0 && index < _keys.Count)
                {
                    _nodes[_keys[index]] = value;
                }
            }
        }

        public override int Count
        {
            get { return _keys.Count; }
        }

        public IEnumerable<string> Keys
        {
            get { return _keys; }
        }

        public override IEnumerable<JSONNode> Children
        {
            get
            {
                // This iterates _keys lazily, so adding a new key while enumerating throws;
                // replacing the value of an existing key does not.
                foreach (string key in _keys)
                {
                    yield return _nodes[key];
                }
            }
        }

        public bool HasKey(string key)
        {
            return key != null && _nodes.ContainsKey(key);
        }

        /// A key already there gets the new node in its place.
        public override void Add(string key, JSONNode item)
        {
            if (key == null)
            {
                // JSONNode.Add(item) also arrives here with an empty key, so every keyless add
                // shares one slot and the latest replaces the earlier ones.
                key = string.Empty;
            }
            if (!_nodes.ContainsKey(key))
            {
                // Only a new key is appended; replacing a value keeps the key's first position.
                _keys.Add(key);
            }
            _nodes[key] = item;
        }

        public override JSONNode Remove(string key)
        {
            JSONNode node;
            if (key == null || !_nodes.TryGetValue(key, out node))
            {
                // This returns null for a null key or a key that is not there; a key stored with a
                // null node is removed, but also returns null.
                return null;
            }
            _nodes.Remove(key);
            _keys.Remove(key);
            return node;
        }

        internal override void WriteTo(JsonTextWriter writer)
        {
            writer.WriteStartObject();
            // Properties are written in insertion order, and a null node is written as JSON null.
            foreach (string key in _keys)
            {
                writer.WritePropertyName(key);
                JSONNode node = _nodes[key];
                if (node == null)
                {
                    writer.WriteNull();
                }
                else
                {
                    node.WriteTo(writer);
                }
            }
            writer.WriteEndObject();
        }
    }
}
