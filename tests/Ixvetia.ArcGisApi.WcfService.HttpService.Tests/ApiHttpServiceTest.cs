using System;
using System.Linq;
using Moq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.WebOffice.Rest.Tests;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Tests
{
    /// <summary>
    /// The HTTP connector's map synchronisation: the configured services are first served as "still initialising"
    /// placeholders, then replaced, in the background, by the map the WebOffice REST backend (here on 127.0.0.1) reports.
    /// </summary>
    [TestFixture]
    public class ApiHttpServiceTest
    {
        [Test]
        public void ConfiguredServiceIsServedAsPlaceholderThenAsTheMapTheWebOfficeReports()
        {
            // The reply does not depend on the request, so whatever path the service asks for
            // returns this body.
            using (var webOffice = new LocalWebOffice(r => new LocalWebOffice.Reply
                       { Body = "{\"name\":\"roads\",\"layers\":[{\"name\":\"axis\",\"fields\":[{\"name\":\"OBJECTID\",\"type\":\"esriFieldTypeOID\"}]}]}" }))
            {
                var server = new WcfServerHttpService();
                server.RegisterModel(new Mock<IMessageHandler>().Object);
                var api = server.ApiInstance;
                api.ConfigurationProfile = Mock.Of<IConfigurationProfileServiceSettings>(p => p.WORestUrl == webOffice.BaseUrl && p.Language == "de-DE");
                api.LastServiceRefreshTimestampMs = TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);
                api.Services.Add(new ArcGisServiceInfo("http://127.0.0.1/arcgis/rest/services/roads/MapServer", null, null));

                var maps = api.GetSynchronisedMapModelAsync(false).Result;

                // Right after the call, the single map is the placeholder marked
                // ServiceStillInitialising.
                Assert.AreEqual(MapErrorType.ServiceStillInitialising, maps.Single().Error);
                // The test polls the same maps object for up to 10 s, so the background update
                // changes the returned map in place instead of handing out a new list.
                Assert.That(() => maps.Single().Layers.Select(l => l.DisplayName).FirstOrDefault(), Is.EqualTo("axis").After(10000, 100));
                Assert.AreNotEqual(MapErrorType.ServiceStillInitialising, maps.Single().Error);
                // The request path checked here shows the service asked the arcgis-services
                // endpoint under webauthor.
                StringAssert.Contains("/webauthor/arcgis-services/", webOffice.Requests.First().Path);
            }
        }
    }
}
