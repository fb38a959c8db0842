/*
 * Pins two credential helpers to fixed outputs, so any change in their hashing or encoding fails
 * these tests. One is a SHA-1 password digest; the other is a Base64 authorisation string built
 * from a password and a second value.
 */
using NUnit.Framework;
using System.Text;
using Ixvetia.Shared;
using Ixvetia.WebOffice.Rest.Authentification.Service;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Tests.HttpService
{
    [TestFixture]
    public class AuthorisationUTest
    {
        [Test]
        public void TestSha1Password()
        {
            CryptoFacade facade = new CryptoFacade();
            // The expected digest is 40 lowercase hex characters, so its letter case and format
            // are fixed as well.
            Assert.AreEqual("d0b8843a315ba107dd2edcd47a66013be028ab0f", facade.EncryptWebOfficeSha1Password(Encoding.UTF8, "admin"));
        }

        [Test]
        public void TestEncryptPasswordToAuthorisationString()
        {
            string actual = AuthentificationCrypto.EncryptPasswordToAuthorisationString(Encoding.UTF8,
                "admin", "eyJhbGciOiJ9.eyJzdWIiOiJhZG1pb0dHA6L.wq9sCgxfyV-_TCxbgRv_G3t5IzVrl_KB9vw==");
            Assert.AreEqual("YXV0aG9yOjFkNjFmNDc1ZGQyNTMwNDdhNjE3NTk5Nzc1ODIxZjBmMWNjZjZmNGE4ZWZiNzRkMmUwZjZhYWNjMjJlODA3MWU=", actual);
        }
    }
}
