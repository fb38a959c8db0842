/*
 * Checks that the output of CFacade.EP differs from the input text and that DP turns it back into
 * that text, for three environment and flag combinations. Also checks that DP throws on input that
 * is not Base64.
 */
using System;
using System.IO;
using Ixvetia.Shared.CLib;
using Ixvetia.Support;
using NUnit.Framework;

namespace Ixvetia.Shared.Tests
{
    [TestFixture]
    public class CFacadeTests
    {
        [OneTimeSetUp]
        public void UseTestKeys()
        {
            // Runs once before the tests, so the key material is read from a file under the temp
            // folder.
            KeyMaterial.KeyFile = Path.Combine(Path.GetTempPath(), "Ixvetia.Shared.Tests", "keymaterial.bin");
        }

        [TestCase(Ixvetia.Shared.CLib.Environment.WO_ADMIN, false)]
        [TestCase(Ixvetia.Shared.CLib.Environment.WO_UMDB, false)]
        [TestCase(Ixvetia.Shared.CLib.Environment.WO_USER, true)]
        public void EncryptedPasswordDecryptsToTheSameText(Ixvetia.Shared.CLib.Environment environment, bool old)
        {
            var facade = new CFacade();

            string encrypted = facade.EP("geheim äöü", environment, old);

            Assert.AreNotEqual("geheim äöü", encrypted);
            Assert.AreEqual("geheim äöü", facade.DP(encrypted, environment, old, ""));
        }

        [Test]
        public void DecryptingTextThatIsNotBase64Fails()
        {
            Assert.Throws(Is.InstanceOf<Exception>(), () => new CFacade().DP("no base64!", Ixvetia.Shared.CLib.Environment.WO_ADMIN, false, ""));
        }
    }
}
