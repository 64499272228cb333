/*
 * Keeps exceptions away from callers. Encrypt passes text to FIPSCompliantEncrypter.SetData.
 * DecryptSMTPPass tries RijndaelPasswordDecrypter.Decrypt with fixed arguments, then
 * Encrypter.Decrypt, and returns an empty string if both throw.
 */
using System;

namespace EncryptionModule
{
    public partial class Encrypter
    {
        public static string Encrypt(string @string)
        {
            string result;
            try
            {
                // Null or empty input comes back unchanged, and any thrown error, such as text too
                // long for the key, becomes an empty string.
                result = FIPSCompliantEncrypter.SetData(@string);
            }
            catch (Exception)
            {
                result = "";
            }
            return result;
        }

        public static string DecryptSMTPPass(string @string)
        {
            string result;
            try
            {
                string passPhrase = "PASSPHRASE_PLACEHOLDER";
                string saltValue = "SALT_PLACEHOLDER";
                string hashName = "SHA1";
                string iv = "0123456789012345";
                try
                {
                    result = RijndaelPasswordDecrypter.Decrypt(@string, passPhrase, saltValue, hashName, 5, iv, 256);
                }
                catch (Exception)
                {
                    // Runs only when the first attempt throws; a failure here reaches the outer
                    // handler.
                    result = Encrypter.Decrypt(@string);
                }
            }
            catch (Exception)
            {
                result = "";
            }
            return result;
        }

        private static void CheckCaller()
        {
        }
    }
}
