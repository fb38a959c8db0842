using System;
using System.IO;
using System.Threading.Tasks;
using System.Web;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.HttpService.Authentification;
using Ixvetia.Support;
using Moq;
using NUnit.Framework;

namespace Ixvetia.WebOffice.Tests
{
    /// <summary>
    /// Publish, reload and the online check talk to the WebOffice servlet through IHttpService (007's HTTP
    /// implementation is left out of the build); the servlet's answers are given here as the server sends them.
    /// </summary>
    [TestFixture]
    public class BribeRoServiceTest
    {
        private const string WebOffice = "http://127.0.0.1:8080/weboffice/";
        private const string Ns = "xmlns=\"http://schema.arbortext.com/SynergyTransactionResult/1.0\"";
        private const string Login = "<SYN_CS session_id=\"in-42\" server_id=\"\" server_version=\"9.3\"/>";
        private const string Projects = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><RES " + Ns + " version=\"1.0\"><RESOURCES><RESOURCE id=\"ROADS\"/><RESOURCE id=\"PARCELS\"/></RESOURCES></RES>";
        private const string Reloaded = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><RES " + Ns + " version=\"1.0\"><RESOURCES><RESOURCE id=\"ROADS\"/></RESOURCES></RES>";
        private const string Fatal = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><RES " + Ns + " version=\"1.0\"><META><STATUS level=\"FATAL\"><description code=\"501\"/><diagnostics>Illegal request</diagnostics></STATUS></META></RES>";

        private Mock<IHttpService> _http;
        private BribeRoService _service;

        [SetUp]
        public void CreateService()
        {
            _http = new Mock<IHttpService>();
            _service = new BribeRoService
            {
                HttpService = _http.Object,
                ConfigurationProfile = new ConfigurationProfile { WOUrl = WebOffice, WOAdminPassword = "s&cret" },
                Timeout = 0
            };
        }

        private void Answer(string urlPart, string body, bool succeeded = true)
        {
            _http.Setup(h => h.GetHttpResponseAsync(HTTPMethod.GET, It.Is<string>(u => Uri.UnescapeDataString(u).Contains(urlPart)), It.IsAny<DefaultHttpAuthentification>(),
                    It.IsAny<bool>(), It.IsAny<bool>(), It.IsAny<string>(), It.IsAny<Action<string, bool>>(), It.IsAny<int?>()))
                .ReturnsAsync(new HttpResult(succeeded, body));
        }

        [Test]
        public async Task PublishLogsInAndReloadsTheProjectWithTheSession()
        {
            Answer("password=s&cret", Login);
            Answer("|type=PROJECT", Projects);
            Answer("subaction=reload|type=PROJECT|id=ROADS", Reloaded);

            var result = await _service.PublishApplication("ROADS");

            Assert.IsTrue(result.Succeeded, result.Message);
            _http.Verify(h => h.GetHttpResponseAsync(HTTPMethod.GET, It.Is<string>(u => u.StartsWith(WebOffice + "bribero?query=") && Uri.UnescapeDataString(u).Contains("session_id=in-42|subaction=reload|type=PROJECT|id=ROADS")),
                It.IsAny<DefaultHttpAuthentification>(), false, false, It.IsAny<string>(), It.IsAny<Action<string, bool>>(), It.IsAny<int?>()));
        }

        [Test]
        public async Task ReloadRefusedByTheServerFails()
        {
            Answer("password=", Login);
            Answer("type=APPLICATION", Fatal);
            string reported = null;

            var result = await _service.ReloadApplication((message, isError) => { if (isError) reported = message; });

            Assert.IsFalse(result.Succeeded);
            Assert.IsNotNull(reported);
        }

        [Test]
        public async Task ApplicationReloadSucceedsOnResources()
        {
            Answer("password=", Login);
            Answer("type=APPLICATION", Reloaded);

            Assert.IsTrue((await _service.ReloadApplication()).Succeeded);
        }

        [Test]
        public void OnlineCheckReportsOfflineWhenTheLoginHasNoSession()
        {
            _http.Setup(h => h.GetHttpResponse(HTTPMethod.GET, It.IsAny<string>(), It.IsAny<DefaultHttpAuthentification>(),
                    It.IsAny<bool>(), It.IsAny<bool>(), It.IsAny<string>(), It.IsAny<Action<string, bool>>(), It.IsAny<int?>()))
                .Returns(new HttpResult(true, "<SYN_CS session_id=\"\"/>"));
            bool? online = null;
            _service.StatusChangedEvent += (isOnline, changed) => online = isOnline;

            Assert.IsFalse(_service.TestIsOnline(0));
            Assert.AreEqual(false, online);
        }

        [Test]
        public void PreviewUrlCarriesTheServiceAndTheEncryptedCredentials()
        {
            KeyMaterial.KeyFile = Path.Combine(Path.GetTempPath(), "Ixvetia.WebOffice.Tests", "keymaterial.bin");

            string url = _service.GetPreviewUrl("http://gis.example/arcgis/rest/services/Roads/MapServer", "http://gis.example/arcgis", "u", "p");

            StringAssert.StartsWith(WebOffice + "pub/admin_pages/jsapi_service_preview.jsp?service=http%3a%2f%2fgis.example%2farcgis%2frest%2fservices%2fRoads%2fMapServer&server=http%3a%2f%2fgis.example%2farcgis%2frest%2fservices&credentials=", url);
            string credentials = new CFacade().DP(HttpUtility.UrlDecode(url.Substring(url.IndexOf("&credentials=") + 13)), Ixvetia.Shared.CLib.Environment.WO_ADMIN, false, "");
            StringAssert.IsMatch("^u:username@(\\d+)&p:password@\\1$", credentials);
        }

        [Test]
        public void OnlineCheckWithoutUrlDoesNotCallTheServer()
        {
            _service.ConfigurationProfile.WOUrl = null;

            Assert.IsFalse(_service.TestIsOnline(2));
            _http.VerifyNoOtherCalls();
        }
    }
}
