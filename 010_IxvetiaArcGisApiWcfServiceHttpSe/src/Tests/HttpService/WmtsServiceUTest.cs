/*
 * Unit tests for the HTTP map services for WMTS, WMS, OSM and Bing, each fixture deriving from
 * BaseServiceTest with the service-info type, the service type and the REST API interface as type
 * arguments. Each fixture overrides GetNewServiceInfo to supply the connection settings; its tests
 * read them back through ServiceInfo, call the service through ServiceMock.Object and stub
 * availability calls on RestApiMock. The checks shared by the fixtures are that GetMapId gives the
 * same id for the same HttpKey on repeated calls, that GetMapBasics reports the configured URL as
 * Uri, and that GetMapServiceName builds the expected display name. The OSM and Bing fixtures also
 * run UpdateMapAsync against a stubbed availability call that either returns status 200 or throws,
 * to check success and that the exception reaches the caller as is.
 */
using System;
using System.Threading.Tasks;
using Moq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService;
using Ixvetia.WebOffice.Rest.Api;
using Ixvetia.WebOffice.Rest.Client;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Tests.HttpService
{
    [TestFixture]
    public class WmtsServiceUTest : BaseServiceTest<WmtsServiceInfo, WmtsService, IWebauthorWmtsServicesApi>
    {
        public override WmtsServiceInfo GetNewServiceInfo()
        {
            return new WmtsServiceInfo("http://test.de/", "testUser", "testpassword", "testHeader", "testReferer");
        }

        [Test]
        public void TestGuidConsistence()
        {
            // Two calls with the same HttpKey must give equal ids, so a map keeps one stable id
            // across calls.
            Assert.AreEqual(ServiceMock.Object.GetMapId(ServiceInfo.HttpKey), ServiceMock.Object.GetMapId(ServiceInfo.HttpKey));
        }

        [Test]
        public void TestUri()
        {
            // GetMapBasics is called with a null argument; Uri must equal the configured URL
            // exactly, trailing slash included.
            var expected = ServiceMock.Object.GetMapBasics(null);
            Assert.AreEqual("http://test.de/", expected.Uri);
        }

        [Test]
        public void GetMapServiceName()
        {
            // The WMTS name is the literal prefix "WmtsService." followed by the configured URL.
            Assert.AreEqual("WmtsService.http://test.de/", ServiceMock.Object.GetMapServiceName());
        }
    }
    
    [TestFixture]
    public class WmsServiceUTest : BaseServiceTest<WmsServiceInfo, WmsService, IWebauthorWmsServicesApi>
    {
        public override WmsServiceInfo GetNewServiceInfo()
        {
            return new WmsServiceInfo("http://test.de/", "testUser", "testpassword", "testHeader", "testReferer");
        }

        [Test]
        public void TestGuidConsistence()
        {
            Assert.AreEqual(ServiceMock.Object.GetMapId(ServiceInfo.HttpKey), ServiceMock.Object.GetMapId(ServiceInfo.HttpKey));
        }

        [Test]
        public void TestUri()
        {
            var expected = ServiceMock.Object.GetMapBasics(null);
            Assert.AreEqual("http://test.de/", expected.Uri);
        }

        [Test]
        public void GetMapServiceName()
        {
            // Same pattern as WMTS, with the prefix "WmsService.".
            Assert.AreEqual("WmsService.http://test.de/", ServiceMock.Object.GetMapServiceName());
        }
    }
    
    [TestFixture]
    public class OsmServiceUTest : BaseServiceTest<OsmServiceInfo, OsmService, IWebauthorOsmServicesApi>
    {
        public override OsmServiceInfo GetNewServiceInfo()
        {
            // Username is empty, while Password and HeaderUserAgent both hold "test"; SubDomains
            // uses '|' separators, which reappear verbatim in the HttpKey checked by
            // TestUpdateMap.
            return new OsmServiceInfo
            {
                Url = "http://test.de/",
                Username = "",
                Password = "test",
                Checktile = "abc",
                SubDomains = "a|b|c",
                HeaderUserAgent = "test"
            };
        }

        [Test]
        public void TestUri()
        {
            var expected = ServiceMock.Object.GetMapBasics(null);
            Assert.AreEqual("http://test.de/", expected.Uri);
        }
        
        [Test]
        public void TestGuidConsistence()
        {
            Assert.AreEqual(ServiceMock.Object.GetMapId(ServiceInfo.HttpKey), ServiceMock.Object.GetMapId(ServiceInfo.HttpKey));
        }
        
        [Test]
        public void GetMapServiceName()
        {
            // Unlike WMTS and WMS, the OSM name is the fixed string "OpenStreetMap" and does not
            // include the URL.
            Assert.AreEqual("OpenStreetMap", ServiceMock.Object.GetMapServiceName());
        }

        [Test]
        public void TestBasicMap()
        {
            var expected = ServiceMock.Object.GetMapBasics(null);
            Assert.AreEqual(Shared.Enums.MapType.OsmMap, expected.MapType);
            Assert.AreEqual("OpenStreetMap", expected.Name);
            Assert.IsNotNull(expected.Id);
        }
        
        [Test]
        public async Task TestUpdateMap()
        {
            // Any arguments to the OSM availability check get a 200 response with empty headers
            // and null data, so UpdateMapAsync sees the service as reachable.
            RestApiMock.Setup(m => m.CheckAvailabilityAsyncWithHttpInfo(It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<int>()))
                .Returns(Task.FromResult(new ApiResponse<WebOffice.Rest.Model.ResponseDto>(200, new System.Collections.Generic.Dictionary<string, string>(), null)));

            // On success UpdateMapAsync returns true and fills Map, which the asserts below read.
            Assert.True(await ServiceMock.Object.UpdateMapAsync());
            var expected = ServiceMock.Object.Map;

            Assert.IsNull(expected.Error);
            Assert.AreEqual("http://test.de/a|b|ctestabc", expected.HttpKey);
            Assert.AreEqual(Shared.Enums.MapType.OsmMap, expected.MapType);
            Assert.AreEqual("http://test.de/", expected.Uri);
        }
        
        [Test]
        public async Task TestUpdateMapFails()
        {
            // Throws makes the stubbed call raise a plain Exception; ThrowsAsync<Exception> passes
            // only for that exact type, so UpdateMapAsync must neither catch nor wrap it.
            RestApiMock.Setup(m => m.CheckAvailabilityAsyncWithHttpInfo(It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<int>())).Throws<Exception>();
            Assert.ThrowsAsync<Exception>(async () => await ServiceMock.Object.UpdateMapAsync());
        }
    }
    
    [TestFixture]
    public class BingServiceUTest : BaseServiceTest<BingServiceInfo, BingService, IWebauthorBingServicesApi>
    {
        public override BingServiceInfo GetNewServiceInfo()
        {
            // Url is the bare string "test", not an absolute URL, and TestUri expects it back
            // unchanged; BingMapType feeds the display name.
            return new BingServiceInfo
            {
                Url = "test",
                Username = "",
                Password = "test",
                Token = "abc",
                BingMapType = "Bing Maps Aerial",
                HeaderUserAgent = "test",
                IsDoCheckContent = true
            };
        }

        [Test]
        public void TestGuidConsistence()
        {
            Assert.AreEqual(ServiceMock.Object.GetMapId(ServiceInfo.HttpKey), ServiceMock.Object.GetMapId(ServiceInfo.HttpKey));
        }

        [Test]
        public void GetMapServiceName()
        {
            // The Bing name is "Bing - " followed by BingMapType.
            Assert.AreEqual("Bing - Bing Maps Aerial", ServiceMock.Object.GetMapServiceName());
        }

        [Test]
        public void TestBasicMap()
        {
            var expected = ServiceMock.Object.GetMapBasics(null);
            Assert.AreEqual(Shared.Enums.MapType.BingMap, expected.MapType);
            Assert.AreEqual("Bing - Bing Maps Aerial", expected.Name);
            Assert.IsNotNull(expected.Id);
        }

        [Test]
        public void TestUri()
        {
            var expected = ServiceMock.Object.GetMapBasics(null);
            Assert.AreEqual("test", expected.Uri);
        }

        [Test]
        public async Task TestUpdateMap()
        {
            // With the default BingMapType "Bing Maps Aerial", the aerial availability check is
            // the one stubbed to return 200.
            RestApiMock
                .Setup(m => m.CheckAvailabilityAerialAsyncWithHttpInfoAsync(It.IsAny<string>(),
                    It.IsAny<string>(), It.IsAny<string>(), It.IsAny<int>()))
                .Returns(Task.FromResult(new ApiResponse<WebOffice.Rest.Model.ResponseDto>(200,
                    new System.Collections.Generic.Dictionary<string, string>(),
                    null)));

            Assert.True(await ServiceMock.Object.UpdateMapAsync());
        }

        [Test]
        public async Task TestMapTypeAerial()
        {
            // Sets the type explicitly, so the test holds even if GetNewServiceInfo changes its
            // default.
            ServiceInfo.BingMapType = "Bing Maps Aerial";
            RestApiMock
                .Setup(m => m.CheckAvailabilityAerialAsyncWithHttpInfoAsync(It.IsAny<string>(),
                    It.IsAny<string>(), It.IsAny<string>(), It.IsAny<int>()))
                .Returns(Task.FromResult(new ApiResponse<WebOffice.Rest.Model.ResponseDto>(200,
                    new System.Collections.Generic.Dictionary<string, string>(),
                    null)));

            Assert.True(await ServiceMock.Object.UpdateMapAsync());
        }

        [Test]
        public async Task TestMapTypeHybrid()
        {
            ServiceInfo.BingMapType = "Bing Maps Aerial";
            // Stubs the hybrid availability check to return 200.
            RestApiMock
                .Setup(m => m.CheckAvailabilityHybridAsyncWithHttpInfoAsync(It.IsAny<string>(),
                    It.IsAny<string>(), It.IsAny<string>(), It.IsAny<int>()))
                .Returns(Task.FromResult(new ApiResponse<WebOffice.Rest.Model.ResponseDto>(200,
                    new System.Collections.Generic.Dictionary<string, string>(),
                    null)));

            Assert.True(await ServiceMock.Object.UpdateMapAsync());
        }

        [Test]
        public async Task TestMapTypeRoads()
        {
            // For the "Bing Maps Roads" type only the roads availability check is stubbed, and
            // UpdateMapAsync must still return true.
            ServiceInfo.BingMapType = "Bing Maps Roads";
            RestApiMock
                .Setup(m => m.CheckAvailabilityRoadsAsyncWithHttpInfoAsync(It.IsAny<string>(),
                    It.IsAny<string>(), It.IsAny<string>(), It.IsAny<int>()))
                .Returns(Task.FromResult(new ApiResponse<WebOffice.Rest.Model.ResponseDto>(200,
                    new System.Collections.Generic.Dictionary<string, string>(),
                    null)));

            Assert.True(await ServiceMock.Object.UpdateMapAsync());
        }

        [Test]
        public async Task TestUpdateMapFails()
        {
            // Only the aerial check throws; with the default aerial type the exception must come
            // out of UpdateMapAsync as a plain Exception.
            RestApiMock.Setup(m => m.CheckAvailabilityAerialAsyncWithHttpInfoAsync(It.IsAny<string>(),It.IsAny<string>(), It.IsAny<string>(), It.IsAny<int>()))
                .Throws<Exception>();
            Assert.ThrowsAsync<Exception>(async () => await ServiceMock.Object.UpdateMapAsync());
        }
    }
}
