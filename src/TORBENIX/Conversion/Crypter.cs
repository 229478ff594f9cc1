/*
 * Reverses the stored form of a password. The text is decoded from Base64, and each byte is XORed
 * with the key's UTF-8 bytes, which repeat as often as needed. The result is read back as UTF-8.
 */
using System;
using System.Text;

namespace TORBENIX.Conversion
{
    /// <summary>Keeps stored passwords unreadable: XOR with the key, as Base64.</summary>
    public static class Crypter
    {
        public static string Decrypt(string text, string key)
        {
            // A null or empty text gives "" without touching the key.
            if (string.IsNullOrEmpty(text))
                return "";
            // Text that is not valid Base64 throws FormatException here.
            byte[] data = Convert.FromBase64String(text);
            byte[] k = Encoding.UTF8.GetBytes(key);
            for (int i = 0; i < data.Length; i++)
                data[i] ^= k[i % k.Length];
            return Encoding.UTF8.GetString(data);
        }
    }
}
