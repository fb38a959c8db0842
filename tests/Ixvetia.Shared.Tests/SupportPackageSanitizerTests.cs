/*
 * Serialises a user configuration holding one portal connection and sanitises the JSON. It checks
 * that the password is removed, the portal URL is kept and HasReplacements reports that something
 * changed.
 */
using System.Collections.Generic;
using Ixvetia.Shared.Helper;
using Ixvetia.Standalone.Portal;
using Newtonsoft.Json;
using NUnit.Framework;

namespace Ixvetia.Shared.Tests
{
    [TestFixture]
    public class SupportPackageSanitizerTests
    {
        [Test]
        public void PortalPasswordsAreReplacedInTheUserConfiguration()
        {
            var configuration = new ApplicationUserConfiguration
            {
                PortalConnections = new List<PortalConnection>
                {
                    new PortalConnection { PortalUrl = "http://127.0.0.1/portal", Username = "u", Password = "c2RnfuG9XC0yuCWy" }
                }
            };
            var sanitizer = new SupportPackageSanitizer();

            // The JSON goes in as text together with a file name.
            string result = sanitizer.SanitizeConfigurationProfileJson(JsonConvert.SerializeObject(configuration), "user.json");

            StringAssert.DoesNotContain("c2RnfuG9XC0yuCWy", result);
            StringAssert.Contains("http://127.0.0.1/portal", result);
            Assert.IsTrue(sanitizer.HasReplacements);
        }
    }
}
