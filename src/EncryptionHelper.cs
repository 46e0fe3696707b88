/*
 * Turns a string and a password into a base64 blob and back again. Both directions build their key
 * through CreateAes, so a blob decrypts only with the same password and the same constants that
 * encrypted it.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Dorrorel
{
    /// <summary>
    /// Encrypts the local cache with AES-256. The key is derived from the password with PBKDF2;
    /// salt and IV are stored in front of the cipher text, all in one base64 string.
    /// </summary>
    public static class EncryptionHelper
    {
        /// <summary>
        /// A fresh random salt for each call makes the same text and password encrypt to different
        /// output every time.
        /// </summary>
        private const int SaltSize = 16;
        /// <summary>
        /// The iteration count must match between encryption and decryption. Changing it leaves
        /// existing blobs unreadable.
        /// </summary>
        private const int Iterations = 10000;

        public static string EncryptString(string plainText, string password)
        {
            byte[] salt = new byte[SaltSize];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(salt);
            }

            using (Aes aes = CreateAes(password, salt))
            using (var output = new MemoryStream())
            {
                // The IV is random for each call and is written unencrypted after the salt, so
                // decryption can read it back.
                aes.GenerateIV();
                output.Write(salt, 0, salt.Length);
                output.Write(aes.IV, 0, aes.IV.Length);
                // Disposing the CryptoStream writes the final padded block. ToArray comes after
                // this block and still works on the closed MemoryStream. A 5-byte text pads to one
                // 16-byte block, giving 16 + 16 + 16 = 48 bytes, or 64 base64 characters.
                using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);
                    crypto.Write(plainBytes, 0, plainBytes.Length);
                }
                return Convert.ToBase64String(output.ToArray());
            }
        }

        public static string DecryptString(string cipherText, string password)
        {
            byte[] data = Convert.FromBase64String(cipherText);
            byte[] salt = new byte[SaltSize];
            // The first 16 bytes are the salt, which rebuilds the same key from the password.
            Array.Copy(data, salt, SaltSize);

            using (Aes aes = CreateAes(password, salt))
            {
                // BlockSize is given in bits, so 128 / 8 = 16 IV bytes, read right after the salt.
                byte[] iv = new byte[aes.BlockSize / 8];
                Array.Copy(data, SaltSize, iv, 0, iv.Length);
                aes.IV = iv;
                int offset = SaltSize + iv.Length;
                using (var decryptor = aes.CreateDecryptor())
                {
                    // Everything after byte 32 is cipher text. TransformFinalBlock removes the
                    // padding, and in most cases a wrong password fails that check with a
                    // CryptographicException.
                    byte[] plainBytes = decryptor.TransformFinalBlock(data, offset, data.Length - offset);
                    return Encoding.UTF8.GetString(plainBytes);
                }
            }
        }

        private static Aes CreateAes(string password, byte[] salt)
        {
            Aes aes = Aes.Create();
            using (var keyDerivation = new Rfc2898DeriveBytes(password, salt, Iterations, HashAlgorithmName.SHA256))
            {
                // Taking 32 derived bytes sets a 256-bit key.
                aes.Key = keyDerivation.GetBytes(32);
            }
            return aes;
        }
    }
}
