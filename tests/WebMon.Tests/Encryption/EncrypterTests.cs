/*
 * Round-trips a short string through Encrypter's static Encrypt and Decrypt, requiring a non-empty
 * cipher text that differs from the input.
 */
using EncryptionModule;
using Xunit;

namespace WebMon.Tests.Encryption
{
    public class EncrypterTests
    {
        [Fact]
        public void EncryptedValueDecryptsBackWithTheSharedKey()
        {
            var cipher = Encrypter.Encrypt("smtp-password");

            Assert.False(string.IsNullOrEmpty(cipher));
            Assert.NotEqual("smtp-password", cipher);
            Assert.Equal("smtp-password", Encrypter.Decrypt(cipher));
        }
    }
}
