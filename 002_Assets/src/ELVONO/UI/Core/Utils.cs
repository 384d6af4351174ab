/*
 * JSON helper of the UI core: the theme and layout files are read through it.
 */
using ELVONO.FIZZJSON;

namespace ELVONO.UI.Core
{
    public static class Utils
    {
        /// <summary>
        /// Null when the text is empty or no JSON object.
        /// </summary>
        public static JSONClass GetJsonClass(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            JSONNode node = JSON.Parse(text);
            return node != null ? node.AsObject : null;
        }
    }
}
