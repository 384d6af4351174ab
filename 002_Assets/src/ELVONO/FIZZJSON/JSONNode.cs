/*
 * A node of a parsed or built JSON document: an object (JSONClass), an array (JSONArray) or a
 * single value (JSONData). Reading a value that is not there gives null; the As... getters turn
 * the value text into a number or a flag, the setters store one. ToString() gives the JSON text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace ELVONO.FIZZJSON
{
    public abstract class JSONNode : IEnumerable
    {
        #region Access

        public virtual JSONNode this[string key]
        {
            // On a value node, key and index reads give null and writes are dropped.
            get { return null; }
            set { }
        }

        public virtual JSONNode this[int index]
        {
            get { return null; }
            set { }
        }

        public virtual string Value
        {
            // JSONClass and JSONArray do not override Value, so their value is the empty string
            // and the As getters give 0 or false for them.
            get { return string.Empty; }
            set { }
        }

        public virtual int Count
        {
            get { return 0; }
        }

        public virtual IEnumerable<JSONNode> Children
        {
            get { yield break; }
        }

        public virtual void Add(string key, JSONNode item)
        {
        }

        public void Add(JSONNode item)
        {
            // For an array this appends. For an object it stores the node under the empty key.
            Add(string.Empty, item);
        }

        public virtual JSONNode Remove(string key)
        {
            return null;
        }

        public IEnumerator GetEnumerator()
        {
            // This enumeration is not generic; foreach (JSONNode n in node) casts each child.
            foreach (JSONNode node in Children)
            {
                yield return node;
            }
        }

        #endregion

        #region Typed values

        public virtual int AsInt
        {
            // The integer parse is tried first; otherwise the double value is cut toward zero,
            // e.g. "3.9" gives 3, "-3.9" gives -3 and "abc" gives 0.
            get { int v; return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (int)AsDouble; }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public virtual long AsLong
        {
            // Long text such as "12345678901234" parses directly, with no precision lost through
            // double.
            get { long v; return long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (long)AsDouble; }
            set { Value = value.ToString(CultureInfo.InvariantCulture); }
        }

        public virtual float AsFloat
        {
            // The text is parsed as a double and then narrowed, so it may lose digits.
            get { return (float)AsDouble; }
            set { Value = value.ToString("R", CultureInfo.InvariantCulture); }
        }

        public virtual double AsDouble
        {
            // The invariant culture with NumberStyles.Float accepts a sign and an exponent, e.g.
            // "1e3" gives 1000. A comma decimal such as "1,5", null or other text gives 0.0.
            get { double v; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0; }
            set { Value = value.ToString("R", CultureInfo.InvariantCulture); }
        }

        public virtual bool AsBool
        {
            get
            {
                bool v;
                if (bool.TryParse(Value, out v))
                {
                    return v;
                }
                // When the text is not true or false in any case, it counts as true only if it is
                // a nonzero number: "1" gives true, while "0" and "yes" give false.
                return !string.IsNullOrEmpty(Value) && AsDouble != 0.0;
            }
            // The setter stores the lowercase JSON literals, so bool.TryParse reads them back.
            set { Value = value ? "true" : "false"; }
        }

        public JSONArray AsArray
        {
            // The as cast gives null for any other kind of node.
            get { return this as JSONArray; }
        }

        public JSONClass AsObject
        {
            get { return this as JSONClass; }
        }

        #endregion

        #region Conversions

        public static implicit operator JSONNode(string s)
        {
            // A plain string becomes a value tagged as text, so obj["k"] = "5" is written quoted.
            return new JSONData(s);
        }

        /// A value gives its text, an object or array its JSON text.
        public static implicit operator string(JSONNode d)
        {
            if (d == null)
            {
                return null;
            }
            return d is JSONData ? d.Value : d.ToString();
        }

        #endregion

        #region Writing

        public override string ToString()
        {
            // With default settings the writer produces compact JSON, and the invariant culture
            // keeps numbers culture-free.
            using (var text = new StringWriter(CultureInfo.InvariantCulture))
            {
                using (var writer = new JsonTextWriter(text))
                {
                    // The writer is disposed before the text is read, so everything it wrote is in
                    // the StringWriter.
                    WriteTo(writer);
                }
                return text.ToString();
            }
        }

        /// <summary>
        /// Each kind writes itself; objects and arrays write null children as JSON null.
        /// </summary>
        internal abstract void WriteTo(JsonTextWriter writer);

        #endregion
    }
}
