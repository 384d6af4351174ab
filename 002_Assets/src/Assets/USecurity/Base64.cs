/*
 * Converts strings to and from standard Base64 through their UTF-8 bytes; B64R builds on it.
 */
using System;
using System.Text;

namespace Assets.USecurity {
    public static class Base64 {
        public static string Encode(string plainText) {
            byte[] plainTextBytes = Encoding.UTF8.GetBytes(plainText);

            return Convert.ToBase64String(plainTextBytes);
        }

        public static string Decode(string base64EncodedString) {
            // Convert.FromBase64String throws FormatException when the text is not valid Base64.
            byte[] base64Bytes = Convert.FromBase64String(base64EncodedString);

            return Encoding.UTF8.GetString(base64Bytes);
        }
    }
}
