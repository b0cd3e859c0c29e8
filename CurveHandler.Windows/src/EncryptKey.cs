/*
 * Encrypts and decrypts strings with AES, deriving the key and IV from a shared passphrase and a
 * random salt through PBKDF2 (Rfc2898DeriveBytes). Encrypt puts the Base64 salt in front of the
 * Base64 ciphertext, and Decrypt splits that prefix off again. The two methods therefore have to
 * keep the same salt length, derivation order and text encoding to work together.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace CurveHandler.Windows
{
    public class EncryptKey
    {
        protected static string Key = @"";

        public string Encrypt(string clearText)
        {
            byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
            using (var encryption = Aes.Create())
            {
                // Fifteen salt bytes encode to exactly 20 Base64 characters with no padding, which
                // is the fixed prefix length that Decrypt cuts off.
                var bytes = new byte[15];
                using (var rng = new RNGCryptoServiceProvider())
                {
                    rng.GetBytes(bytes);
                }
                var pdb = new Rfc2898DeriveBytes(EncryptionKey, bytes);
                // The key (32 bytes, so AES-256) and the IV come from consecutive reads of one
                // deriver; Decrypt must request them in the same order and sizes to get the same
                // values.
                encryption.Key = pdb.GetBytes(32);
                encryption.IV = pdb.GetBytes(16);
                using (var ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, encryption.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(clearBytes, 0, clearBytes.Length);
                        cs.Close();
                    }
                    // Two separately encoded Base64 strings are joined; no separator is needed
                    // because the first one is always 20 characters long.
                    clearText = Convert.ToBase64String(bytes) + Convert.ToBase64String(ms.ToArray());
                }
            }
            return clearText;
        }

        public string Decrypt(string cipherText)
        {
            // Input shorter than 20 characters makes Substring throw ArgumentOutOfRangeException.
            byte[] salt = Convert.FromBase64String(cipherText.Substring(0, 20));
            // Spaces are turned into '+', which is a Base64 character, before decoding.
            cipherText = cipherText.Substring(20).Replace(" ", "+");
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            using (var encryption = Aes.Create()) 
            {
                var pdb = new Rfc2898DeriveBytes(EncryptionKey, salt);
                encryption.Key = pdb.GetBytes(32);
                encryption.IV = pdb.GetBytes(16);
                using (var ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, encryption.CreateDecryptor(), CryptoStreamMode.Write))
                    {
                        cs.Write(cipherBytes, 0, cipherBytes.Length);
                        cs.Close();
                    }
                    // Decoded as UTF-16 to match the encoding that Encrypt used.
                    cipherText = System.Text.Encoding.Unicode.GetString(ms.ToArray());
                }
            }
            return cipherText;
        }

        /// <summary>
        /// Fills Key the first time it is read while null or empty; after that the stored value is
        /// returned.
        /// </summary>
        protected static string EncryptionKey
        {
            get
            {
                if (string.IsNullOrEmpty(Key))
                {
                    Key = "<ENCRYPTION_KEY_PLACEHOLDER>";
                }
                return Key;
            }
        }
    }
}
