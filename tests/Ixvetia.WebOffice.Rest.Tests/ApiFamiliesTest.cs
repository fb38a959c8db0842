/*
 * Calls one method of each generated REST client against a LocalWebOffice whose handler answers
 * every request with _ReplyBody. Each test then checks the path, method, query or body that the
 * server recorded and the parsed DTO. SetUp starts a fresh server that replies with an empty JSON
 * object, a test may set its own body before calling, and TearDown disposes the server. Each read
 * of Configuration builds a new ApiClient on the server's base URL.
 */
using System.Linq;
using System.Threading.Tasks;
using NUnit.Framework;
using Ixvetia.WebOffice.Rest.Api;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.WebOffice.Rest.Tests
{
    /// <summary>
    /// One call of each API family against a local WebOffice: the request path and the parsed DTO.
    /// </summary>
    [TestFixture]
    public class ApiFamiliesTest
    {
        private LocalWebOffice _WebOffice;
        /// <summary>
        /// The handler reads this when the request arrives, not when the server is built, so
        /// assigning it before a call changes that call's reply.
        /// </summary>
        private string _ReplyBody;

        private Configuration Configuration => new Configuration(new ApiClient(null, _WebOffice.BaseUrl, 0, 0));

        /// <summary>
        /// Single fails unless exactly one request reached the server, so any test that reads Sent
        /// also checks for a single call.
        /// </summary>
        private LocalWebOffice.Request Sent => _WebOffice.Requests.Single();

        [SetUp]
        public void SetUp()
        {
            _ReplyBody = "{}";
            _WebOffice = new LocalWebOffice(r => new LocalWebOffice.Reply { Body = _ReplyBody });
        }

        [TearDown]
        public void TearDown() => _WebOffice.Dispose();

        [Test]
        public async Task ArcgisServicesReadsTheServiceWithItsLayerFields()
        {
            // The field type esriFieldTypeOID in the reply has to parse to Field.TypeEnum.OID.
            _ReplyBody = "{\"name\":\"roads\",\"layers\":[{\"name\":\"axis\",\"fields\":[{\"name\":\"OBJECTID\",\"type\":\"esriFieldTypeOID\"}]}]}";
            var dto = await new WebauthorArcgisServicesApi(Configuration).CheckServiceAvailabilityAsync("srv", "user", null, "de", 90);
            // The service id srv becomes the last path segment.
            Assert.AreEqual("/rest/webauthor/arcgis-services/srv", Sent.Path);
            Assert.AreEqual(Field.TypeEnum.OID, dto.Layers.Single().Fields.Single().Type);
        }

        [Test]
        public async Task ArcgisServicesListsTheServicesOfAHost()
        {
            _ReplyBody = "{\"services\":[{\"name\":\"roads\",\"syn_soe_gateway_capable\":true}]}";
            var dto = await new WebauthorArcgisServicesApi(Configuration).GetAllByHostAsync("host", querySynSoeCapability: true);
            // StartsWith leaves room for whatever follows the host/host segments.
            StringAssert.StartsWith("/rest/webauthor/arcgis-services/host/host", Sent.Path);
            Assert.IsTrue(dto.Services.Single().SynSoeGatewayCapable);
        }

        [Test]
        public async Task BingChecksTheAerialMap()
        {
            // The default empty reply still yields status 200. Only the path and the status are
            // checked.
            var response = await new WebauthorBingServicesApi(Configuration).CheckAvailabilityAerialAsyncWithHttpInfoAsync("tok", "agent", "de", 60);
            Assert.AreEqual("/rest/webauthor/bing-services/aerial", Sent.Path);
            Assert.AreEqual(200, response.StatusCode);
        }

        [Test]
        public void OsmSendsItsTileQuery()
        {
            // Only the timeout is checked, and it appears in the query as timeout_sec=60.
            new WebauthorOsmServicesApi(Configuration).CheckAvailabilityWithHttpInfo(Url: "osm", SubDomains: "a|b", Checktile: "0/0/0", connectionTimeout: 60);
            Assert.AreEqual("/rest/webauthor/osm-services/osm", Sent.Path);
            StringAssert.Contains("timeout_sec=60", Sent.Query);
        }

        [Test]
        public async Task WfsReadsTheFeatureTypes()
        {
            // The reply key namespace is read into the _Namespace property.
            _ReplyBody = "{\"version\":\"2.0.0\",\"feature_types\":[{\"name\":\"ns:roads\",\"namespace\":{\"uri\":\"http://ns\"},\"fields\":[{\"name\":\"geom\",\"type\":\"gml_\"}]}]}";
            var response = await new WebauthorWfsServicesApi(Configuration).CheckAvailabilityAsyncWithHttpInfo("wfs", null, null, null, "de", null, null, 90);
            Assert.AreEqual("/rest/webauthor/wfs-services/wfs", Sent.Path);
            Assert.AreEqual("http://ns", response.Data.FeatureTypes.Single()._Namespace.Uri);
        }

        [Test]
        public void WmsAndWmtsCheckTheirService()
        {
            new WebauthorWmsServicesApi(Configuration).CheckAvailability(Url: "wms", Lang: "de", connectionTimeout: 90);
            new WebauthorWmtsServicesApi(Configuration).CheckAvailability(Url: "wmts", Lang: "de", connectionTimeout: 90);
            // Two requests were made, so the paths are compared in order instead of through Sent.
            CollectionAssert.AreEqual(new[] { "/rest/webauthor/wms-services/wms", "/rest/webauthor/wmts-services/wmts" }, _WebOffice.Requests.Select(r => r.Path));
        }

        [Test]
        public async Task JdbcReadsTablesWithColumnsAndChecksConnections()
        {
            _ReplyBody = "{\"schemas\":[{\"name\":\"s\",\"tables\":[{\"full_name\":\"s.t\",\"columns\":[{\"name\":\"ROWID\",\"type\":\"ROWID\"}]}]}]}";
            // The table name is sent with its double quotes as given, and the column type ROWID
            // parses to TypeEnum.Rowid.
            var dto = await new WebauthorJdbcTablesApi(Configuration).GetTablesWithColumnsAsync(Url: "db", Tables: "\"t\"", timeout: 90);
            Assert.AreEqual(ColumnDto.TypeEnum.Rowid, dto.Schemas.Single().Tables.Single().Columns.Single().Type);
            new WebauthorJdbcConnectionsApi(Configuration).CheckAvailabilityWithHttpInfo(Url: "db");
            CollectionAssert.AreEqual(new[] { "/rest/webauthor/jdbc-tables/db", "/rest/webauthor/jdbc-connections/db" }, _WebOffice.Requests.Select(r => r.Path));
        }

        [Test]
        public async Task PrintingReadsTheGpTemplates()
        {
            // element_id in the reply is read into ElementId.
            _ReplyBody = "{\"templates\":[{\"name\":\"A4\"}],\"warnings\":[{\"type\":\"T\",\"element_id\":\"e\"}]}";
            var dto = await new WebauthorPrintingApi(Configuration).GetGpTemplatesAsync("print", null, null, "de");
            Assert.AreEqual("/rest/webauthor/printing/gp-templates/print", Sent.Path);
            Assert.AreEqual("A4", dto.Templates.Single().Name);
            Assert.AreEqual("e", dto.Warnings.Single().ElementId);
        }

        [Test]
        public async Task AgolWebMapsReadsTheMapsOfAUser()
        {
            _ReplyBody = "{\"webmaps\":[{\"id\":\"m1\",\"link\":{\"href\":\"http://portal/m1\"}}]}";
            var dto = await new WebauthorAgolWebMapsApi(Configuration).GetWebMapsByUserAsync("http://portal", "user", null);
            Assert.AreEqual("/rest/webauthor/agol/webmaps", Sent.Path);
            Assert.AreEqual("http://portal/m1", dto.Webmaps.Single().Link.Href);
        }

        [Test]
        public async Task AgolWebmapsToProjectsPostsTheWebMap()
        {
            _ReplyBody = "{\"id\":\"p1\",\"config_xml\":\"<project/>\"}";
            var dto = await new WebauthorAgolWebmapsToProjectsApi(Configuration).CreateFromWebMapAsync("m1", "http://portal");
            // The web map id is the last path segment, and the request is a POST.
            Assert.AreEqual("POST /rest/webauthor/agol/webmaps-to-projects/m1", Sent.Method + " " + Sent.Path);
            Assert.AreEqual("<project/>", dto.ConfigXml);
        }

        [Test]
        public async Task AgolItemsAndFoldersReadTheUsersContent()
        {
            // One reply body serves both calls: the item reads id and type from it, and the
            // folders call reads its folders array.
            _ReplyBody = "{\"id\":\"i1\",\"type\":\"Web Map\",\"folders\":[{\"id\":\"f1\"}]}";
            var item = await new WebauthorAgolItemsApi(Configuration).GetItemByIdAsync("i1", "http://portal");
            var folders = await new WebauthorAgolFoldersApi(Configuration).GetFoldersByUserAsync("http://portal");
            CollectionAssert.AreEqual(new[] { "/rest/webauthor/agol/items/i1", "/rest/webauthor/agol/folders" }, _WebOffice.Requests.Select(r => r.Path));
            Assert.AreEqual("Web Map", item.Type);
            Assert.AreEqual("f1", folders.Folders.Single().Id);
        }

        [Test]
        public void AuthorizationRequestsABearerToken()
        {
            _ReplyBody = "{\"access_token\":\"tok\",\"token_type\":\"Bearer\"}";
            // The request body contains grant_type=client_credentials, and access_token in the
            // reply is read into AccessToken.
            var dto = new AuthorizationApi(Configuration).RequestBearerToken("Basic x", "client_credentials", "author_rest_api", "jwt");
            Assert.AreEqual("POST /rest/oauth2/token", Sent.Method + " " + Sent.Path);
            StringAssert.Contains("grant_type=client_credentials", Sent.Body);
            Assert.AreEqual("tok", dto.AccessToken);
        }
    }
}
