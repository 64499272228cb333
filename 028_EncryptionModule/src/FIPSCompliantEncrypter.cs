/*
 * Turns text into UTF-8 bytes, RSA-encrypts them with the shared static key and returns Base64,
 * and GetData reverses these steps; both return null or empty input unchanged.
 */
using System;
using System.Security.Cryptography;
using System.Text;

internal class FIPSCompliantEncrypter
{
    public static string SetData(string plainText)
    {
        string result;
        if (string.IsNullOrEmpty(plainText))
        {
            result = plainText;
        }
        else
        {
            byte[] bytes = Encoding.UTF8.GetBytes(plainText);
            // Passing false selects PKCS#1 v1.5 padding, which limits input to the key size in
            // bytes minus 11, for example 117 bytes with a 1024-bit key.
            result = Convert.ToBase64String(m_rsa.Encrypt(bytes, false));
        }

        return result;
    }

    public static string GetData(string cipherText)
    {
        string result;
        if (string.IsNullOrEmpty(cipherText))
        {
            result = cipherText;
        }
        else
        {
            byte[] rgb = Convert.FromBase64String(cipherText);
            byte[] bytes = m_rsa.Decrypt(rgb, false);
            result = Encoding.UTF8.GetString(bytes);
        }

        return result;
    }

    private static string m_lockVar;
    // The shared static key: a 1024-bit RSA key pair kept in the machine key store under a fixed
    // container name, created on first use, so every process of the product on this machine that
    // opens the same container decrypts what another encrypted.
    private static RSACryptoServiceProvider m_rsa = new RSACryptoServiceProvider(1024,
        new CspParameters { KeyContainerName = "EncryptionModule", Flags = CspProviderFlags.UseMachineKeyStore });
}
