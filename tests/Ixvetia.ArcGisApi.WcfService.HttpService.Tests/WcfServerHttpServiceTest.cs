using System.Collections.Generic;
using Moq;
using NUnit.Framework;
using Unity;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.Services;
using Ixvetia.Shared.Enums;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Tests
{
    /// <summary>
    /// The Standalone's own HTTP connector after RegisterModel(handler), as the project view model calls it before Start().
    /// (Start itself opens the hosts; Mono has no MetadataExporter.PolicyVersion setter, so it is not run here.)
    /// </summary>
    [TestFixture]
    public class WcfServerHttpServiceTest
    {
        private class Server : WcfServerHttpService
        {
            public IUnityContainer Container => UnityServiceHostFactory.UnityContainer;
        }

        [Test]
        public void RegisterModelGivesTheHostedServicesOneHttpApi()
        {
            var server = new Server();
            server.RegisterModel(new Mock<IMessageHandler>().Object);

            // the host resolves its services from the container: the service list set through the
            // ServiceManagerService is the one the MapService (IApi) synchronises
            server.Container.Resolve<ServiceManagerService>().RenewServiceList(null,
                new List<BaseServiceInfo> { new ArcGisServiceInfo("http://127.0.0.1/arcgis/rest/services/A/MapServer", null, null) }, false);

            Assert.AreSame(server.ApiInstance, server.Container.Resolve<IApi>());
            Assert.AreEqual(1, server.ApiInstance.Services.Count);
            Assert.AreEqual(ConnectorType.HTTP, server.Container.Resolve<IApi>().ConnectorType);
            Assert.AreEqual(server.InstanceID, server.Container.Resolve<IApi>().InstanceID);
        }
    }
}
