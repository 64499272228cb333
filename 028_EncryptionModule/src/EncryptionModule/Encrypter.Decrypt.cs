/*
 * The counterpart of Encrypt: FIPSCompliantEncrypter.GetData with the shared static key. Unlike
 * Encrypt it lets errors through, to DecryptSMTPPass's outer handler.
 */
namespace EncryptionModule
{
    public partial class Encrypter
    {
        public static string Decrypt(string @string)
        {
            return FIPSCompliantEncrypter.GetData(@string);
        }
    }
}
