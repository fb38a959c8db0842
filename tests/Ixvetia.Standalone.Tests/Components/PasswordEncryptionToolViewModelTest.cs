/*
 * Checks that one encryption gives a line per environment (Admin, User and Umdb), and that the
 * User cipher, fed back in, decrypts for that environment.
 */
using System.Linq;
using Ixvetia.Standalone.Component.PasswordEncryptionTool;
using NUnit.Framework;

namespace Ixvetia.Standalone.Tests.Components
{
    /// <summary>
    /// Job: the password tool encrypts a text for each environment and decrypts a stored value.
    /// </summary>
    [TestFixture]
    public class PasswordEncryptionToolViewModelTest
    {
        [Test]
        public void AValueEncryptedForAnEnvironmentDecryptsBackForThatEnvironment()
        {
            var tool = new PasswordEncryptionToolViewModel { PlainTextPassword = "geheim" };
            // Each line splits at its first colon. The +2 skips the colon and the following space,
            // so for a line "User: x" the value is x.
            var encrypted = tool.PlainTextPasswordAesResult.Split('\n')
                .ToDictionary(l => l.Substring(0, l.IndexOf(':')), l => l.Substring(l.IndexOf(':') + 2));

            tool.AesPassword = encrypted["User"];

            Assert.That(encrypted.Keys, Is.EquivalentTo(new[] { "Admin", "User", "Umdb" }));
            Assert.That(tool.AesPasswordPlaintextResult, Does.Contain("User: geheim"));
        }
    }
}
