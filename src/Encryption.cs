/*
 * Symmetric AES helpers that turn UTF-8 text into Base64 or hex ciphertext and back, using one
 * built-in passphrase. Every path derives a 16-byte key from the passphrase with
 * PasswordDeriveBytes and uses a fixed 16-byte IV of zeros. Decryption therefore works only while
 * both sides keep these same steps. The public methods choose the output form, and the private
 * overloads do the cipher work.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;


namespace CysaVex
{
    internal static class Encryption
    {
        static readonly string encryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";

        public static string Encrypt(string plainText)
        {
            return Encrypt(plainText, encryptionKey);
        }

        public static string Decrypt(string cipherText)
        {
            // Null or empty ciphertext yields an empty string and never reaches Base64 decoding.
            if (string.IsNullOrEmpty(cipherText)) return string.Empty;
            return Decrypt(cipherText, encryptionKey);
        }

        static string Encrypt(string data, string password)
        {
            return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(data), password));
        }

        static byte[] Encrypt(byte[] data, string password)
        {
            using (var ms = new MemoryStream())
            using (var alg = Aes.Create())
            {
                alg.Key = new PasswordDeriveBytes(password, null).GetBytes(16);
                alg.IV = new byte[16];

                // The CryptoStream must be disposed before ToArray so the final padded block is
                // written; reading the array inside its using block would lose that block.
                using (var cs = new CryptoStream(ms, alg.CreateEncryptor(), CryptoStreamMode.Write))
                    cs.Write(data, 0, data.Length);
                return ms.ToArray();
            }
        }

        static string Decrypt(string data, string password)
        {
            return (new StreamReader(InternalDecrypt(Convert.FromBase64String(data), password))).ReadToEnd();
        }

        public static string DecryptFromByteArray(byte[] bytes)
        {
            return (new StreamReader(InternalDecrypt(bytes, encryptionKey))).ReadToEnd();
        }

        /// <summary>
        /// Returns an open stream that decrypts as it is read; the caller reads it to the end.
        /// </summary>
        static CryptoStream InternalDecrypt(byte[] data, string password)
        {
            var ms = new MemoryStream(data);
            var alg = Aes.Create();
            alg.IV = new byte[16];
            alg.Key = new PasswordDeriveBytes(password, null).GetBytes(16);

            return new CryptoStream(ms, alg.CreateDecryptor(), CryptoStreamMode.Read);
        }

        public static string EncryptToStringByteArray(string password)
        {
            var bytes = Encrypt(Encoding.UTF8.GetBytes(password), encryptionKey);
            // BitConverter gives pairs like "0A-FF"; removing the dashes leaves "0AFF", two
            // uppercase hex digits per byte.
            return BitConverter.ToString(bytes).Replace("-", "");
        }
    }
}
