/*
 * Drives BribeRoService with a real HttpService against a fresh LocalWebOffice whose base URL is
 * the profile's WOUrl. The listener hands each request's URL-decoded query to _answer, which each
 * test sets, so replies are chosen by matching query text. Login is a reply carrying session id
 * "in-42"; Fatal is a result whose status level is FATAL. The listener is disposed after each
 * test. The last test swaps in a mocked IHttpService to show that no request is made.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Support;
using Ixvetia.WebOffice.Rest.Tests;
using Moq;
using NUnit.Framework;

namespace Ixvetia.WebOffice.Tests
{
    /// <summary>
    /// A refused reload and the online check talk to the WebOffice servlet through 007's HttpService, as the program
    /// registers it; the servlet is a local HTTP listener on 127.0.0.1 (the profile's WebOffice URL) that answers as
    /// the server does. Publish and reload as the ribbon runs them: Ixvetia.Standalone.Tests, RibbonWebOfficeJobsTest.
    /// </summary>
    [TestFixture]
    public class BribeRoServiceTest
    {
        private const string Ns = "xmlns=\"http://schema.arbortext.com/SynergyTransactionResult/1.0\"";
        private const string Login = "<SYN_CS session_id=\"in-42\" server_id=\"\" server_version=\"9.3\"/>";
        private const string Fatal = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><RES " + Ns + " version=\"1.0\"><META><STATUS level=\"FATAL\"><description code=\"501\"/><diagnostics>Illegal request</diagnostics></STATUS></META></RES>";

        private LocalWebOffice _webOffice;
        private Func<string, LocalWebOffice.Reply> _answer;
        private BribeRoService _service;

        [SetUp]
        public void CreateService()
        {
            // The lambda reads _answer at request time, so a test can change the server's
            // behaviour between calls.
            _webOffice = new LocalWebOffice(r => _answer(HttpUtility.UrlDecode(r.Query)));
            _service = new BribeRoService
            {
                HttpService = new HttpService(),
                ConfigurationProfile = new ConfigurationProfile { WOUrl = _webOffice.BaseUrl, WOAdminPassword = "s&cret" },
                Timeout = 0
            };
        }

        [TearDown]
        public void StopWebOffice() => _webOffice.Dispose();

        private static LocalWebOffice.Reply Xml(string body) => new LocalWebOffice.Reply { Body = body };

        private string[] Queries() => _webOffice.Requests.Select(r => HttpUtility.UrlDecode(r.Query)).ToArray();

        [Test]
        public async Task ReloadRefusedByTheServerFails()
        {
            // Requests with client=webauthor get the login, and everything else gets Fatal. So the
            // login succeeds and the reload itself is refused.
            _answer = q => Xml(q.Contains("client=webauthor") ? Login : Fatal);
            string reported = null;

            // Only messages flagged as errors are kept, so reported stays null unless an error is
            // reported.
            var result = await _service.ReloadApplication((message, isError) => { if (isError) reported = message; });

            Assert.IsFalse(result.Succeeded);
            Assert.IsNotNull(reported);
            // The reload request reuses the session id the login returned and asks for subaction
            // reload of type APPLICATION.
            StringAssert.Contains("session_id=in-42|subaction=reload|type=APPLICATION", Queries().Last());
        }

        [Test]
        public void OnlineCheckFollowsTheServer()
        {
            bool? online = null, changed = null;
            // The handler keeps only the last values it received, so each assertion sees the
            // latest status change.
            _service.StatusChangedEvent += (isOnline, isChanged) => { online = isOnline; changed = isChanged; };

            _answer = q => Xml(Login);
            Assert.IsTrue(_service.TestIsOnline(0));
            Assert.AreEqual(true, online);
            Assert.AreEqual(true, changed);

            // a login without a session and an error status both count as offline
            _answer = q => Xml("<SYN_CS session_id=\"\"/>");
            // A login reply with an empty session_id turns the state offline, which counts as a
            // change.
            Assert.IsFalse(_service.TestIsOnline(0));
            Assert.AreEqual(false, online);
            Assert.AreEqual(true, changed);

            _answer = q => new LocalWebOffice.Reply { Status = 503, Body = "" };
            Assert.IsFalse(_service.TestIsOnline(0));
            // A 503 with an empty body while already offline leaves the state offline, so changed
            // is false.
            Assert.AreEqual(false, changed);
        }

        [Test]
        public void PreviewUrlCarriesTheServiceAndTheEncryptedCredentials()
        {
            // The key file is set to a temporary path before GetPreviewUrl encrypts the
            // credentials.
            KeyMaterial.KeyFile = Path.Combine(Path.GetTempPath(), "Ixvetia.WebOffice.Tests", "keymaterial.bin");

            string url = _service.GetPreviewUrl("http://gis.example/arcgis/rest/services/Roads/MapServer", "http://gis.example/arcgis", "u", "p");

            StringAssert.StartsWith(_webOffice.BaseUrl + "pub/admin_pages/jsapi_service_preview.jsp?service=http%3a%2f%2fgis.example%2farcgis%2frest%2fservices%2fRoads%2fMapServer&server=http%3a%2f%2fgis.example%2farcgis%2frest%2fservices&credentials=", url);
            // 13 is the length of "&credentials=", so Substring takes exactly the encrypted value
            // after it. The value is URL-decoded, then decrypted.
            string credentials = new CFacade().DP(HttpUtility.UrlDecode(url.Substring(url.IndexOf("&credentials=") + 13)), Ixvetia.Shared.CLib.Environment.WO_ADMIN, false, "");
            // The backreference \1 requires the number after the user and the number after the
            // password to be the same.
            StringAssert.IsMatch("^u:username@(\\d+)&p:password@\\1$", credentials);
        }

        [Test]
        public void OnlineCheckWithoutUrlDoesNotCallTheServer()
        {
            var http = new Mock<IHttpService>();
            _service.HttpService = http.Object;
            _service.ConfigurationProfile.WOUrl = null;

            // With WOUrl null, the check returns false before any HttpService call, as
            // VerifyNoOtherCalls confirms on the setup-free mock.
            Assert.IsFalse(_service.TestIsOnline(2));
            http.VerifyNoOtherCalls();
        }
    }
}
