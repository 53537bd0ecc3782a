/*
 * Encrypts and decrypts messages with one key derived from a string. SetKey must run before
 * Encrypt or Decrypt. Encrypt puts the random 16-byte IV first, and Decrypt reads it back from
 * that position.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Jallalin.ZalnoZa.Security
{
    /// <summary>
    /// AES-256-CBC with the framework's Aes. The key string is hashed to 32 bytes; each message gets
    /// a fresh IV, sent in front of the cipher text.
    /// </summary>
    internal class AesSymmetricKeyCypher : ISymmetricKeyCypher
    {
        private byte[] key;

        public void SetKey(string key)
        {
            using (var sha = SHA256.Create())
            {
                // SHA-256 of the UTF-8 text always yields 32 bytes, which selects AES-256 whatever
                // the length of the string.
                this.key = sha.ComputeHash(Encoding.UTF8.GetBytes(key));
            }
        }

        public byte[] Encrypt(byte[] decryptedBytes)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = key;
                aes.GenerateIV();
                using (var encryptor = aes.CreateEncryptor())
                {
                    var body = encryptor.TransformFinalBlock(decryptedBytes, 0, decryptedBytes.Length);
                    // For example, 20 plaintext bytes pad to 32 cipher bytes under the default
                    // PKCS7 padding, so the result is 16 + 32 = 48 bytes.
                    var result = new byte[aes.IV.Length + body.Length];
                    Buffer.BlockCopy(aes.IV, 0, result, 0, aes.IV.Length);
                    Buffer.BlockCopy(body, 0, result, aes.IV.Length, body.Length);
                    return result;
                }
            }
        }

        public byte[] Decrypt(byte[] encryptedBytes)
        {
            using (var aes = Aes.Create())
            {
                aes.Key = key;
                var iv = new byte[16];
                // Input shorter than 16 bytes has no room for the IV, and this copy throws.
                Buffer.BlockCopy(encryptedBytes, 0, iv, 0, 16);
                aes.IV = iv;
                using (var decryptor = aes.CreateDecryptor())
                {
                    return decryptor.TransformFinalBlock(encryptedBytes, 16, encryptedBytes.Length - 16);
                }
            }
        }
    }
}
