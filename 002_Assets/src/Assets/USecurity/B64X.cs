/*
 * Repeating-key XOR over UTF-8 bytes, with Base64 text as ciphertext. Encrypt and Decrypt share
 * Encode because XOR with the same key undoes itself.
 */
using System;
using System.Text;

namespace Assets.USecurity {
    public class B64X {
        public static string Encrypt(string value, string key) {
            return Convert.ToBase64String(Encode(Encoding.UTF8.GetBytes(value), Encoding.UTF8.GetBytes(key)));
        }

        public static string Decrypt(string value, string key) {
            return Encoding.UTF8.GetString(Encode(Convert.FromBase64String(value), Encoding.UTF8.GetBytes(key)));
        }

        /// <summary>
        /// Overwrites bytes in place and returns the same array. The key cycles, so a 3-byte key
        /// over 5 bytes uses key indexes 0, 1, 2, 0, 1.
        /// </summary>
        private static byte[] Encode(byte[] bytes, byte[] key) {
            int keyIndex = 0;
            for (int i = 0; i < bytes.Length; i++) {
                bytes[i] = (byte)(bytes[i] ^ key[keyIndex]);

                keyIndex++;
                if (keyIndex == key.Length) {
                    keyIndex = 0;
                }
            }

            return bytes;
        }
    }
}
