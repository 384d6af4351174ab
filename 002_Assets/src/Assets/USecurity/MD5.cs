/*
 * Hashes the UTF-8 bytes of a string with MD5 and returns the digest as uppercase hex.
 */
using System.Security.Cryptography;
using System.Text;

namespace Assets.USecurity {
    public static class Md5 {
        public static string ComputeHash(string input) {
            byte[] data = Encoding.UTF8.GetBytes(input);
            byte[] hash = MD5.Create().ComputeHash(data);

            var stringBuilder = new StringBuilder();
            for (int i = 0; i < hash.Length; i++) {
                // "X2" gives two uppercase hex digits per byte, so the 16-byte digest becomes 32
                // characters.
                stringBuilder.Append(hash[i].ToString("X2"));
            }

            return stringBuilder.ToString();
        }
    }
}
