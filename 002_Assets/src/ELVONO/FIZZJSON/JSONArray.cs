/*
 * A JSON array: nodes in order. An index outside it reads as null; Add appends whatever the key.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ELVONO.FIZZJSON
{
    public class JSONArray : JSONNode
    {
        /// <summary>
        /// Entries may be null; WriteTo writes those as JSON null.
        /// </summary>
        private readonly List<JSONNode> _list = new List<JSONNode>();

        public override JSONNode this[int index]
        {
            // e.g. with two items, both [-1] and [2] read as null.
            get { return index >= 0 && index < _list.Count ? _list[index] : null; }
            set
            {
                if (index >= 0 && index < _list.Count)
                {
                    _list[index] = value;
                }
                else
                {
                    // An index that is out of range appends instead of placing the node at that
                    // index: with two items, arr[5] = x puts x at index 2 and Count becomes 3.
                    _list.Add(value);
                }
            }
        }

        public override int Count
        {
            get { return _list.Count; }
        }

        public override IEnumerable<JSONNode> Children
        {
            get { return _list; }
        }

        /// <summary>
        /// The key is ignored, so JSONNode.Add(item) and Add("k", item) both append.
        /// </summary>
        public override void Add(string key, JSONNode item)
        {
            _list.Add(item);
        }

        internal override void WriteTo(JsonTextWriter writer)
        {
            writer.WriteStartArray();
            // Nodes are written in list order, which is the order they were added or set.
            foreach (JSONNode node in _list)
            {
                if (node == null)
                {
                    writer.WriteNull();
                }
                else
                {
                    node.WriteTo(writer);
                }
            }
            writer.WriteEndArray();
        }
    }
}
