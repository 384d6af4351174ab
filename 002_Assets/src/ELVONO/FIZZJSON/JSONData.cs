/*
 * A single JSON value: its text, and the tag of the kind it was made from, so that numbers and
 * flags are written without quotes and strings with them.
 */
using System;
using System.Globalization;
using Newtonsoft.Json;

namespace ELVONO.FIZZJSON
{
    public class JSONData : JSONNode
    {
        /// <summary>
        /// This is the text form of every kind. It is null for a parsed JSON null.
        /// </summary>
        private string _data;

        /// <summary>
        /// WriteTo uses the tag to decide whether the text is written quoted or raw.
        /// </summary>
        public JSONBinaryTag Tag { get; private set; }

        public JSONData(string value)
        {
            _data = value;
            // Text stays a quoted string even when it looks like a number, e.g. "5" is written as
            // "5" and not as 5.
            Tag = JSONBinaryTag.Value;
        }

        public JSONData(int value)
        {
            // The value goes through the AsInt setter, so _data holds invariant text, e.g. -42 is
            // stored as "-42".
            AsInt = value;
            Tag = JSONBinaryTag.IntValue;
        }

        public JSONData(float value)
        {
            AsFloat = value;
            Tag = JSONBinaryTag.FloatValue;
        }

        public JSONData(double value)
        {
            AsDouble = value;
            Tag = JSONBinaryTag.DoubleValue;
        }

        public JSONData(bool value)
        {
            AsBool = value;
            Tag = JSONBinaryTag.BoolValue;
        }

        /// <summary>
        /// JSON.FromToken uses this to keep the parsed text and the kind it came from.
        /// </summary>
        internal JSONData(string value, JSONBinaryTag tag)
        {
            _data = value;
            Tag = tag;
        }

        public override string Value
        {
            get { return _data; }
            set { _data = value; }
        }

        internal override void WriteTo(JsonTextWriter writer)
        {
            switch (Tag)
            {
                case JSONBinaryTag.IntValue:
                case JSONBinaryTag.DoubleValue:
                case JSONBinaryTag.FloatValue:
                case JSONBinaryTag.BoolValue:
                    // These tags write _data unchanged as a raw literal, so the text must already
                    // be valid JSON, as the invariant text from the setters is.
                    writer.WriteRawValue(_data);
                    break;
                default:
                    // Any other tag is written as an escaped JSON string; null text is written as
                    // JSON null.
                    writer.WriteValue(_data);
                    break;
            }
        }
    }
}
