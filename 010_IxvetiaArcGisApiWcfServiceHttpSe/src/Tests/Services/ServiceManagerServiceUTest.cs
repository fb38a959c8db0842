/*
 * Tests ServiceManagerService with mocked IApiHttpService and IServiceFactory. The tests pin how
 * GetMapByUmdbUrl and GetMapByServiceInfo find a map: a map in LastSynchronisedMaps whose Uri
 * matches is expected back as is, and one carrying an ErrorMessage must raise
 * ArcGisServerException. Otherwise the factory's service is asked to update its map; a null
 * service or a false update result must raise ArcGisServerException, while an exception from
 * UpdateMapAsync must yield the service's exception map.
 */
using Moq;
using NUnit.Framework;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.Api;
using Ixvetia.ArcGisApi.WcfService.HttpService.Factory;
using Ixvetia.ArcGisApi.WcfService.HttpService.Services;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Tests.Services
{
    [TestFixture]
    public class ServiceManagerServiceUTest
    {
        /// <summary>
        /// All four fields are rebuilt in Setup before each test, so mock setups never leak from
        /// one test into another.
        /// </summary>
        private Mock<IApiHttpService> _ApiService;
        private Mock<IServiceFactory> _ServiceFactory;
        private ConfigurationProfile _ConfigurationProfile;
        private ServiceManagerService _ServiceManager;

        [SetUp]
        public void Setup()
        {
            _ApiService = new Mock<IApiHttpService>();
            _ServiceFactory = new Mock<IServiceFactory>();
            _ConfigurationProfile = new ConfigurationProfile();
            // The last two constructor arguments are null for this shared instance.
            _ServiceManager = new ServiceManagerService(_ApiService.Object, _ServiceFactory.Object, null, null);
        }

        [Test]
        public void TestPingApiVersion()
        {
            // Built with all four dependencies null, so PingApiVersion is expected to succeed
            // without any of them and return Configuration.WcfApiVersion.
            Assert.AreEqual(Configuration.WcfApiVersion, new ServiceManagerService(null, null, null, null).PingApiVersion());
        }

        [Test]
        public void TestGetMapByUmdbUrlNoServiceFactory()
        {
            _ApiService.Setup(m => m.LastSynchronisedMaps).Returns((SynchronizedCollection<Map>)null);
            // No cached maps and a factory that returns null leave nothing to return, and the test
            // expects this to end in ArcGisServerException.
            _ServiceFactory.Setup(m => m.GetService(It.IsAny<IApiHttpService>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>())).Returns((IBaseService)null);

            Assert.ThrowsAsync<ArcGisServerException>(async () => await _ServiceManager.GetMapByUmdbUrl(_ConfigurationProfile, "htto//test_normalised", "http://test", "username", "password"));
        }

        [Test]
        public async System.Threading.Tasks.Task TestGetMapByUmdbUrlGetSynchronisedMaps()
        {
            // This map's Uri equals the normalised URL passed below, which is what lets the cached
            // lookup match it.
            Map map = new Map()
            {
                MapType = Shared.Enums.MapType.ArcGisRestMap,
                Uri = "http://test_normalised"
            };
            _ApiService.Setup(m => m.LastSynchronisedMaps).Returns(new SynchronizedCollection<Map>() { map });
            // The factory returns null here, so the result can only come from the cache; AreEqual
            // checks that it equals the cached map.
            _ServiceFactory.Setup(m => m.GetService(It.IsAny<IApiHttpService>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>())).Returns((IBaseService)null);

            Map actual = await _ServiceManager.GetMapByUmdbUrl(_ConfigurationProfile, "http://test_normalised", "http://test", "username", "password");
            Assert.AreEqual(map, actual);
        }

        [Test]
        public async System.Threading.Tasks.Task TestGetMapByUmdbUrlGetSynchronisedMapsError()
        {
            Map map = new Map()
            {
                MapType = Shared.Enums.MapType.ArcGisRestMap,
                Uri = "http://test_normalised",
                ErrorMessage = "error"
            };
            // This is the same cached map, but with ErrorMessage set. Instead of returning it, the
            // call must throw ArcGisServerException.
            _ApiService.Setup(m => m.LastSynchronisedMaps).Returns(new SynchronizedCollection<Map>() { map });
            _ServiceFactory.Setup(m => m.GetService(It.IsAny<IApiHttpService>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>())).Returns((IBaseService)null);

            Assert.ThrowsAsync<ArcGisServerException>(async () => await _ServiceManager.GetMapByUmdbUrl(_ConfigurationProfile, "http://test_normalised", "http://test", "username", "password"));
        }

        [Test]
        public async System.Threading.Tasks.Task TestGetMapByUmdbUrlUpdateMap()
        {
            _ApiService.Setup(m => m.LastSynchronisedMaps).Returns((SynchronizedCollection<Map>)null);
            Mock<IBaseService> service = new Mock<IBaseService>();
            // Task.FromResult(true) reports a successful update, after which a non-null map is
            // expected back.
            service.Setup(m => m.UpdateMapAsync()).Returns(System.Threading.Tasks.Task.FromResult(true));
            service.Setup(m => m.Map).Returns(new Map());
            _ServiceFactory.Setup(m => m.GetService(It.IsAny<IApiHttpService>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>())).Returns(service.Object);

            Assert.IsNotNull(await _ServiceManager.GetMapByUmdbUrl(_ConfigurationProfile, "http://test_normalised", "http://test", "username", "password"));
        }

        [Test]
        public async System.Threading.Tasks.Task TestGetMapByUmdbUrlUpdateMapException()
        {
            Map exceptionMap = new Map();
            _ApiService.Setup(m => m.LastSynchronisedMaps).Returns((SynchronizedCollection<Map>)null);
            Mock<IBaseService> service = new Mock<IBaseService>();
            // Throws makes UpdateMapAsync throw at the moment it is called, rather than return a
            // faulted task. The manager must catch this and return exactly the map from
            // GetExceptionMap instead of passing the exception on.
            service.Setup(m => m.UpdateMapAsync()).Throws(new System.Exception("Test"));
            service.Setup(m => m.Map).Returns(new Map());
            service.Setup(m => m.GetExceptionMap(It.IsAny<System.Exception>())).Returns(exceptionMap);
            _ServiceFactory.Setup(m => m.GetService(It.IsAny<IApiHttpService>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>())).Returns(service.Object);

            Map actual = await _ServiceManager.GetMapByUmdbUrl(_ConfigurationProfile, "http://test_normalised", "http://test", "username", "password");
            Assert.AreEqual(exceptionMap, actual);
        }

        [Test]
        public void TestGetMapByUmdbUrlUpdateMapNull()
        {
            _ApiService.Setup(m => m.LastSynchronisedMaps).Returns((SynchronizedCollection<Map>)null);
            Mock<IBaseService> service = new Mock<IBaseService>();
            // A false update result must raise ArcGisServerException, even though the service's
            // Map is set.
            service.Setup(m => m.UpdateMapAsync()).Returns(System.Threading.Tasks.Task.FromResult(false));
            service.Setup(m => m.Map).Returns(new Map());
            _ServiceFactory.Setup(m => m.GetService(It.IsAny<IApiHttpService>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>())).Returns(service.Object);

            Assert.ThrowsAsync<ArcGisServerException>(async () => await _ServiceManager.GetMapByUmdbUrl(_ConfigurationProfile, "http://test_normalised", "http://test", "username", "password"));
        }

        [Test]
        public async System.Threading.Tasks.Task TestGetMapByServiceInfo()
        {
            _ApiService.Setup(m => m.LastSynchronisedMaps).Returns((SynchronizedCollection<Map>)null);
            Mock<IBaseService> service = new Mock<IBaseService>();
            service.Setup(m => m.UpdateMapAsync()).Returns(System.Threading.Tasks.Task.FromResult(true));
            service.Setup(m => m.Map).Returns(new Map());
            // Only the overload taking a BaseServiceInfo is set up, so this checks that
            // GetMapByServiceInfo goes through it. On this loose mock the string overload would
            // return null.
            _ServiceFactory.Setup(m => m.GetService(It.IsAny<IApiHttpService>(), It.IsAny<BaseServiceInfo>())).Returns(service.Object);

            Assert.IsNotNull(await _ServiceManager.GetMapByServiceInfo(_ConfigurationProfile, new ArcGisServiceInfo("http://test_normalised", "username", "password")));
        }

        [Test]
        public void GetMapByServiceInfoGetSynchronisedMapsError()
        {
            Map map = new Map()
            {
                MapType = Shared.Enums.MapType.ArcGisRestMap,
                Uri = "http://test_normalised",
                ErrorMessage = "error"
            };
            _ApiService.Setup(m => m.LastSynchronisedMaps).Returns(new SynchronizedCollection<Map>() { map });
            // A cached map with ErrorMessage is expected to make GetMapByServiceInfo throw
            // ArcGisServerException, just as GetMapByUmdbUrl does.
            _ServiceFactory.Setup(m => m.GetService(It.IsAny<IApiHttpService>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>())).Returns((IBaseService)null);

            Assert.ThrowsAsync<ArcGisServerException>(async () => await _ServiceManager.GetMapByServiceInfo(_ConfigurationProfile, new ArcGisServiceInfo("http://test_normalised", "username", "password")));
        }

        [Test]
        public void TestGetArcGisServices()
        {
        }
    }
}
