/*
 * Reversible scrambling of text: UTF-8 Base64 encoding, then swapping each adjacent character
 * pair. Decode applies the same swap first, then decodes.
 */
using System.Collections.Generic;

namespace Assets.USecurity {
    public class B64R {
        public static string Encode(string value) {
            string encoded64 = Base64.Encode(value);

            char[] chars = encoded64.ToCharArray();
            Reverse(chars);

            return new string(chars);
        }

        public static string Decode(string value) {
            char[] chars = value.ToCharArray();
            Reverse(chars);

            string encoded64 = new string(chars);

            return Base64.Decode(encoded64);
        }

        /// <summary>
        /// Swaps positions 0 with 1, 2 with 3, and so on, in place; an odd last character stays
        /// put, so "abcde" becomes "badce". Running it twice restores the input.
        /// </summary>
        private static void Reverse(IList<char> chars) {
            for (int index = 1; index < chars.Count; index += 2) {
                char temp = chars[index];
                chars[index] = chars[index - 1];
                chars[index - 1] = temp;
            }
        }
    }
}
