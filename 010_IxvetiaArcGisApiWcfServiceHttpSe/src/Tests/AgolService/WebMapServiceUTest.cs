/*
 * Builds a partial mock of WebMapService over a mocked web-map REST API and mocked
 * configuration-profile settings. NUnit runs SetUp again before every test, so each test gets
 * fresh mocks and no setups carry over.
 */
using Moq;
using NUnit.Framework;
using System.Threading.Tasks;
using Ixvetia.ArcGisApi.WcfService.HttpService.AgolService;
using Ixvetia.Shared;
using Ixvetia.WebOffice.Rest.Api;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Tests.AgolService
{
    [TestFixture]
    public class WebMapServiceUTest
    {
        public Mock<WebMapService> ServiceMock { get; private set; }

        public Mock<IWebMapsApi> RestApiMock { get; private set; }

        public Mock<IConfigurationProfileServiceSettings> ConfigurationProfileMock { get; private set; }

        [SetUp]
        public void SetUp()
        {
            this.RestApiMock = new Mock<IWebMapsApi>();
            this.ConfigurationProfileMock = new Mock<IConfigurationProfileServiceSettings>();
            // CallBase = true makes members that no test sets up run WebMapService's own code. The
            // settings and the REST API are passed to its constructor in this order.
            this.ServiceMock = new Mock<WebMapService>(this.ConfigurationProfileMock.Object, this.RestApiMock.Object) { CallBase = true };
        }

        [Test]
        public async Task TestWebMap()
        {

        }
    }
}
