/*
 * Reads JSON text into JSONClass, JSONArray and JSONData nodes (the tokens come from
 * Newtonsoft.Json). Text that is not JSON throws.
 */
using System;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ELVONO.FIZZJSON
{
    public static class JSON
    {
        /// <summary>
        /// The whole text is read into one token tree before any node is built, so a syntax error
        /// throws before conversion starts.
        /// </summary>
        public static JSONNode Parse(string aJSON)
        {
            using (var reader = new JsonTextReader(new StringReader(aJSON)))
            {
                // Dates stay the text they were sent as.
                reader.DateParseHandling = DateParseHandling.None;
                return FromToken(JToken.ReadFrom(reader));
            }
        }

        /// <summary>
        /// Objects and arrays recurse into their children, so the nesting depth of the text is the
        /// recursion depth here.
        /// </summary>
        private static JSONNode FromToken(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var obj = new JSONClass();
                    foreach (JProperty property in ((JObject)token).Properties())
                    {
                        obj.Add(property.Name, FromToken(property.Value));
                    }
                    return obj;
                case JTokenType.Array:
                    var array = new JSONArray();
                    foreach (JToken item in (JArray)token)
                    {
                        array.Add(FromToken(item));
                    }
                    return array;
                case JTokenType.Integer:
                    // Integers keep their exact digits as invariant text tagged IntValue, so a
                    // value beyond int range still reads back whole through AsLong.
                    return new JSONData(Convert.ToString(((JValue)token).Value, CultureInfo.InvariantCulture), JSONBinaryTag.IntValue);
                case JTokenType.Float:
                    // The round-trip "R" text parses back to the same double, e.g. 0.1 gives
                    // "0.1", and the DoubleValue tag writes it unquoted.
                    return new JSONData(((double)token).ToString("R", CultureInfo.InvariantCulture), JSONBinaryTag.DoubleValue);
                case JTokenType.Boolean:
                    return new JSONData((bool)token);
                case JTokenType.Null:
                case JTokenType.Undefined:
                    // A JSON null becomes a value node whose text is null, not a missing node: it
                    // converts to a null string and is written back as null.
                    return new JSONData((string)null);
                default:
                    // Strings, dates kept as text and other scalar kinds are stored as text tagged
                    // as plain values, so they are written back quoted.
                    return new JSONData((string)token);
            }
        }
    }
}
