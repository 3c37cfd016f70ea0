/*
 * Encrypts text with DES under a fixed key, using the key bytes as the IV as well, and returns
 * uppercase hex with no separators, so equal input always gives equal output.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Maticsoft.DBUtility
{
    /// <summary>DES encryption of stored passwords with the project's own key; hex output.</summary>
    public static class DESEncrypt
    {
        private const string Key = "NPD.2026";

        public static string Encrypt(string text)
        {
            // DES takes an 8-byte key, so Key must stay 8 ASCII characters, and any change alters
            // every value produced from then on.
            byte[] key = Encoding.ASCII.GetBytes(Key);
            using (var des = new DESCryptoServiceProvider { Key = key, IV = key })
            using (var ms = new MemoryStream())
            {
                using (var cs = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] data = Encoding.UTF8.GetBytes(text);
                    cs.Write(data, 0, data.Length);
                }
                // The inner using has already disposed the CryptoStream, which flushes the final
                // padded block into ms before ToArray reads it.
                return BitConverter.ToString(ms.ToArray()).Replace("-", "");
            }
        }
    }
}
