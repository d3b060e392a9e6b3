/*
 * Checks the hashing and password-based encryption helpers. One test compares the digest of a
 * fixed input with an expected lowercase hex string. The other encrypts a byte buffer under one
 * password and decrypts it under the right one and a wrong one.
 */
using System.Security.Cryptography;
using System.Text;
using Rage;
using Xunit;

namespace RagePluginHook.Tests
{
    public class CryptographyHelperTests
    {
        [Fact]
        public void Sha256OfAKnownText()
        {
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", CryptographyHelper.GenerateSHA256Hash("abc"));
        }

        [Fact]
        public void RijndaelRoundTripsAndRefusesAWrongPassword()
        {
            byte[] plain = Encoding.UTF8.GetBytes("a plugin's secret settings");
            byte[] encrypted = CryptographyHelper.EncryptRijndael(plain, "right password");

            Assert.Equal(plain, CryptographyHelper.DecryptRijndael(encrypted, "right password"));
            // A wrong password must fail with a CryptographicException or a subclass of it, since
            // ThrowsAny accepts both, instead of returning other bytes.
            Assert.ThrowsAny<CryptographicException>(() => CryptographyHelper.DecryptRijndael(encrypted, "wrong password"));
        }
    }
}
