using System.Collections.Generic;
using System.Linq;
using Moq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.Api;
using Ixvetia.ArcGisApi.WcfService.HttpService.Services;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Tests
{
    /// <summary>
    /// The Standalone hands the HTTP connector the services of its project: the list is replaced, the result names
    /// the added and the removed entries, and a service still waiting for a forced reload keeps that mark.
    /// </summary>
    [TestFixture]
    public class RenewServiceListTest
    {
        private static ArcGisServiceInfo Service(string name) => new ArcGisServiceInfo($"http://127.0.0.1/arcgis/rest/services/{name}/MapServer", null, null);

        [Test]
        public void ServiceListIsReplacedAndAPendingForcedReloadIsKept()
        {
            var api = new Mock<IApiHttpService>();
            var services = new SynchronizedCollection<BaseServiceInfo>();
            api.Setup(a => a.Services).Returns(services);
            var manager = new ServiceManagerService(api.Object);
            ArcGisServiceInfo a1 = Service("A"), b = Service("B"), a2 = Service("A"), c = Service("C");
            manager.RenewServiceList(null, new List<BaseServiceInfo> { a1, b }, false);
            a1.IsForceReload = true;

            var addedRemoved = manager.RenewServiceList(null, new List<BaseServiceInfo> { a2, c }, false);

            Assert.AreEqual(new[] { a2, c }, addedRemoved.Item1);
            Assert.AreEqual(new[] { a1, b }, addedRemoved.Item2);
            CollectionAssert.AreEqual(new[] { a2, c }, services.ToList());
            Assert.IsTrue(a2.IsForceReload);
            Assert.IsFalse(c.IsForceReload);
            api.Verify(x => x.TocOrMapsOrContentChanged(), Times.Exactly(2));

            manager.ClearServiceList();
            Assert.IsEmpty(services);
        }
    }
}
