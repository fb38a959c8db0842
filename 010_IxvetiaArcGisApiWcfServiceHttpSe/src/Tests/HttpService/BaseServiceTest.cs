/*
 * Before every test, SetUp builds a mocked HTTP API whose profile language returns the German
 * culture setting, a mock of the REST accessor type, and a fresh service info from the subclass.
 * It then builds a partial mock of the service under test from those three objects.
 */
using Moq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.Services;
using Ixvetia.Globalisation.Settings;
using Ixvetia.WebOffice.Rest.Client;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Tests.HttpService
{

    /// <summary>
    /// General test implementation of wfs services 
    /// </summary>
    [TestFixture]
    public abstract class BaseServiceTest<I, T, Z> where I : BaseServiceInfo where T : BaseService<I> where Z : class, IApiAccessor
    {

        public Mock<T> ServiceMock { get; private set; }
        /// <summary>
        /// Called once per SetUp, before ServiceMock is built, so each test gets its own info
        /// object.
        /// </summary>
        abstract public I GetNewServiceInfo();
        public I ServiceInfo { get; private set; }

        public Mock<ApiHttpService> WcfApiMock { get; private set; }

        public Mock<Z> RestApiMock { get; private set; }

        [SetUp]
        public void SetUp()
        {
            WcfApiMock = new Mock<ApiHttpService>();
            // Moq mocks the ConfigurationProfile chain itself, so the language comes back without
            // a real profile.
            WcfApiMock.Setup
                     (m => m.ConfigurationProfile.Language)
                     .Returns(GlobalisationSettings.CULTURE_DE);

            RestApiMock = new Mock<Z>();

            ServiceInfo = GetNewServiceInfo();
            // The arguments go to a constructor of T in this order. CallBase runs real members
            // unless a test sets them up.
            ServiceMock = new Mock<T>(WcfApiMock.Object, ServiceInfo, RestApiMock.Object)
            {
                CallBase = true
            };
        }
    }
}
