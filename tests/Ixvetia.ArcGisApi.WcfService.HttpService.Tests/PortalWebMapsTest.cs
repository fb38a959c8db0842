/*
 * Checks ServiceManagerService's portal calls against a LocalWebOffice whose answer is one shared
 * Reply object. Each test sets the body, status or headers first, calls a service method, blocks
 * on Result, and then reads the single recorded request. The profile's WOUrl is derived from the
 * local server's address, so every call lands there. The server is disposed after each test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.ArcGisApi.WcfService.HttpService.Api;
using Ixvetia.ArcGisApi.WcfService.HttpService.Services;
using Ixvetia.Shared;
using Ixvetia.WebOffice.Rest.Tests;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Tests
{
    /// <summary>
    /// The portal web-map operations of the HTTP connector, through the WebOffice REST API (here on 127.0.0.1): the
    /// user's web maps and portal folders are listed, a project is made from a web map, and a new web map's id is read
    /// from the Location the WebOffice answers with.
    /// </summary>
    [TestFixture]
    public class PortalWebMapsTest
    {
        private const string Portal = "https://127.0.0.1/portal";
        private LocalWebOffice _WebOffice;
        private LocalWebOffice.Reply _Reply;
        private ServiceManagerService _Service;
        private ConfigurationProfile _Profile;

        [SetUp]
        public void SetUp()
        {
            _Reply = new LocalWebOffice.Reply();
            // The lambda reads the _Reply field each time a request arrives, so changes a test
            // makes to it later still take effect.
            _WebOffice = new LocalWebOffice(r => _Reply);
            // The last five characters of BaseUrl are cut off, which assumes it ends in "rest/"; a
            // BaseUrl ending in "/rest/" becomes the same url ending in "/".
            _Profile = new ConfigurationProfile { WOUrl = _WebOffice.BaseUrl.Substring(0, _WebOffice.BaseUrl.Length - "rest/".Length) };
            _Service = new ServiceManagerService(new Mock<IApiHttpService>().Object);
        }

        [TearDown]
        public void TearDown() => _WebOffice.Dispose();

        [Test]
        public void WebMapsOfTheUserAreListed()
        {
            _Reply.Body = "{\"webmaps\":[{\"id\":\"m1\",\"title\":\"Roads\",\"link\":{\"href\":\"https://127.0.0.1/portal/m1\"}}," +
                "{\"id\":\"m2\",\"title\":\"Parcels\",\"link\":{\"href\":\"https://127.0.0.1/portal/m2\"}}]}";

            var maps = _Service.GetWebMapsOfUser(_Profile, Portal, "editor", null).Result;

            // The webmaps array keeps its order, and id and title are taken from each entry.
            Assert.AreEqual(new[] { "m1", "m2" }, maps.WebMaps.Select(m => m.Id));
            Assert.AreEqual("Roads", maps.WebMaps[0].Title);
            // Exactly one request is made, to the agol webmaps path.
            StringAssert.EndsWith("/webauthor/agol/webmaps", _WebOffice.Requests.Single().Path);
        }

        [Test]
        public void PortalFoldersOfTheUserAreListed()
        {
            _Reply.Body = "{\"folders\":[{\"id\":\"f1\",\"title\":\"Town\"}]}";

            var folders = _Service.GetAgolFoldersOfUser(_Profile, Portal, "editor", null).Result;

            Assert.AreEqual("Town", folders.Folders.Single().Title);
            StringAssert.EndsWith("/webauthor/agol/folders", _WebOffice.Requests.Single().Path);
        }

        [Test]
        public void ProjectIsCreatedFromAWebMap()
        {
            _Reply.Body = "{\"id\":\"p1\",\"config_xml\":\"<project/>\"}";

            var project = _Service.CreateProjectFromWebMap(_Profile, Portal, "editor", null, "m1").Result;

            // The config_xml value of the reply becomes ProjectXml, and the request is a POST
            // whose path ends with the web map id.
            Assert.AreEqual("<project/>", project.ProjectXml);
            Assert.AreEqual("POST", _WebOffice.Requests.Single().Method);
            StringAssert.EndsWith("/webauthor/agol/webmaps-to-projects/m1", _WebOffice.Requests.Single().Path);
        }

        [Test]
        public void NewWebMapGetsTheIdOfItsLocationOrAnErrorWithoutOne()
        {
            // Status 201 with a Location header: the new id is the last path segment of that url,
            // "abc123".
            _Reply.Status = 201;
            _Reply.Headers = new Dictionary<string, string> { { "Location", _WebOffice.BaseUrl + "webauthor/agol/webmaps/abc123" } };

            var created = _Service.CreateWebMap(_Profile, Portal, "editor", null, "Roads", "d", "f", "t", "s", "{}", "{}").Result;

            Assert.AreEqual("abc123", created.Id);
            Assert.AreEqual("POST", _WebOffice.Requests.Single().Method);

            // When the Location header is missing, the call still returns a result instead of
            // throwing, with no id and an InternalServerError error.
            _Reply.Headers = new Dictionary<string, string>();
            var withoutLocation = _Service.CreateWebMap(_Profile, Portal, "editor", null, "Roads", "d", "f", "t", "s", "{}", "{}").Result;

            Assert.IsNull(withoutLocation.Id);
            Assert.AreEqual(MapErrorType.InternalServerError, withoutLocation.Error);
        }
    }
}
