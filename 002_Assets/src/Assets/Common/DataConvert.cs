/*
 * Converts byte arrays to Base64 text and back; invalid Base64 input throws FormatException.
 */
using System;

namespace Assets.Common
{
    public static class DataConvert
    {
        public static string BytesToString(byte[] array)
        {
            return Convert.ToBase64String(array);
        }

        public static byte[] StringToBytes(this string str)
        {
            return Convert.FromBase64String(str);
        }
    }
}
