/*
 * Tests ArcGisService through the generic base fixture, which is typed by service info, service
 * and REST API. GetNewServiceInfo supplies the MapServer URL, and the tests check the map URI,
 * name, type and id taken from it, plus a timeout ordering.
 */
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService;
using Ixvetia.Shared;
using Ixvetia.WebOffice.Rest.Api;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Tests.HttpService
{
    [TestFixture]
    public class ArcGisServiceUTest : BaseServiceTest<ArcGisServiceInfo, ArcGisService, IWebauthorArcgisServicesApi>
    {
        public override ArcGisServiceInfo GetNewServiceInfo()
        {
            return new ArcGisServiceInfo("http://gis-server.example:6080/arcgis/rest/services/SampleWorldCities/MapServer", null, null);
        }

        [Test]
        public void TestUri()
        {
            var map = this.ServiceMock.Object.GetMapBasics(null);
            Assert.AreEqual("http://gis-server.example:6080/arcgis/rest/services/SampleWorldCities/MapServer", map.Uri);
        }

        [Test]
        public void TimeoutTest()
        {
            var diff =  Configuration.TimeOutWCFClientServerManager;
            // TimeSpan subtraction: 60 s minus 30 s gives 30 and passes, while 40 s minus 30 s
            // gives 10 and fails. The server-manager timeout must therefore exceed the REST API
            // timeout by more than 15 seconds.
            diff = diff.Subtract(Configuration.TimeOutWCFClientRestApi);
            Assert.IsTrue(diff.TotalSeconds > 15);
        }

        [Test]
        public void TestGuidConsistence()
        {
            // Two calls with the same key must give equal ids, so the id cannot be made anew on
            // each call.
            Assert.AreEqual(this.ServiceMock.Object.GetMapId(this.ServiceInfo.HttpKey), this.ServiceMock.Object.GetMapId(this.ServiceInfo.HttpKey));
        }

        [Test]
        public void GetMapServiceName()
        {
            // The expected name is the path segment just before MapServer in the URL from
            // GetNewServiceInfo.
            Assert.AreEqual("SampleWorldCities", this.ServiceMock.Object.GetMapServiceName());
        }

        [Test]
        public void TestBasicMap()
        {
            var expected = this.ServiceMock.Object.GetMapBasics(null);
            Assert.AreEqual(Shared.Enums.MapType.ArcGisRestMap, expected.MapType);
            Assert.AreEqual("SampleWorldCities", expected.Name);
            Assert.IsNotNull(expected.Id);
        }
    }
}
