/*
 * The password-derived symmetric decrypt that DecryptSMTPPass tries first: the key is derived
 * from the pass phrase and salt (PasswordDeriveBytes with the named hash and iteration count),
 * and the Base64 cipher text is decrypted with Rijndael in CBC mode under the given IV.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace EncryptionModule
{
    internal static class RijndaelPasswordDecrypter
    {
        public static string Decrypt(string cipherText, string passPhrase, string saltValue, string hashAlgorithm,
            int passwordIterations, string initVector, int keySize)
        {
            byte[] ivBytes = Encoding.ASCII.GetBytes(initVector);
            byte[] saltBytes = Encoding.ASCII.GetBytes(saltValue);
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            byte[] keyBytes = new PasswordDeriveBytes(passPhrase, saltBytes, hashAlgorithm, passwordIterations).GetBytes(keySize / 8);
            using (var rijndael = new RijndaelManaged { Mode = CipherMode.CBC })
            using (var decryptor = rijndael.CreateDecryptor(keyBytes, ivBytes))
            using (var stream = new CryptoStream(new MemoryStream(cipherBytes), decryptor, CryptoStreamMode.Read))
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
