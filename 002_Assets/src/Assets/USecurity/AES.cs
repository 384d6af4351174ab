/*
 * Password-based symmetric encryption of text to Base64 and back. Both methods derive the key from
 * the password with Rfc2898DeriveBytes and a fixed salt, and run Rijndael in CBC mode with a fixed
 * IV. Text encrypted with one password and KeyLength decrypts only with that same pair. Encrypt
 * pads with zero bytes; Decrypt turns padding off and instead trims trailing NUL characters from
 * the decoded text.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Assets.USecurity {
    public static class AES {
        private const string SaltKey = "SALT_PLACEHOLDER";
        private const string VIKey = "IV_PLACEHOLDER16";

        /// <summary>
        /// Key size in bits, read on each call: KeyLength / 8 bytes are derived, so 128 gives a
        /// 16-byte key. Changing it between Encrypt and Decrypt breaks decryption.
        /// </summary>
        public static int KeyLength = 128;

        public static string Encrypt(string value, string password) {
            return Encrypt(Encoding.UTF8.GetBytes(value), password);
        }

        public static string Encrypt(byte[] value, string password) {
            byte[] saltKeyBytes = Encoding.UTF8.GetBytes(SaltKey);
            byte[] key = new Rfc2898DeriveBytes(password, saltKeyBytes).GetBytes(KeyLength / 8);

            RijndaelManaged symmetricKey = new RijndaelManaged {
                Mode = CipherMode.CBC,
                Padding = PaddingMode.Zeros
            };

            byte[] VIKeyBytes = Encoding.UTF8.GetBytes(VIKey);
            var encryptor = symmetricKey.CreateEncryptor(key, VIKeyBytes);

            using (var memoryStream = new MemoryStream()) {
                using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write)) {
                    cryptoStream.Write(value, 0, value.Length);
                    // FlushFinalBlock writes the last zero-padded block before the bytes are read;
                    // MemoryStream.ToArray still returns the data after Close.
                    cryptoStream.FlushFinalBlock();
                    cryptoStream.Close();
                    memoryStream.Close();
                    return System.Convert.ToBase64String(memoryStream.ToArray());
                }
            }
        }

        public static string Decrypt(string value, string password) {
            byte[] ciphertextBytes = System.Convert.FromBase64String(value);
            byte[] saltKeyBytes = Encoding.UTF8.GetBytes(SaltKey);
            byte[] key = new Rfc2898DeriveBytes(password, saltKeyBytes).GetBytes(KeyLength / 8);

            RijndaelManaged symmetricKey = new RijndaelManaged {
                Mode = CipherMode.CBC,
                Padding = PaddingMode.None
            };

            byte[] VIKeyBytes = Encoding.UTF8.GetBytes(VIKey);
            var decryptor = symmetricKey.CreateDecryptor(key, VIKeyBytes);

            using (var memoryStream = new MemoryStream(ciphertextBytes)) {
                using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read)) {
                    // With no padding, the plaintext is no longer than the ciphertext, so a buffer
                    // of that length is enough; decryptedByteCount limits how much is decoded.
                    byte[] plainTextBytes = new byte[ciphertextBytes.Length];
                    int decryptedByteCount = cryptoStream.Read(plainTextBytes, 0, plainTextBytes.Length);
                    memoryStream.Close();
                    cryptoStream.Close();
                    // Strips the zero padding Encrypt added; text that itself ended in NUL
                    // characters comes back without them.
                    return Encoding.UTF8.GetString(plainTextBytes, 0, decryptedByteCount).TrimEnd("\0".ToCharArray());
                }
            }
        }
    }
}
