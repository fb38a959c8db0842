/*
 * Checks MapService against a mocked IApi. Opened maps come from GetSynchronisedMapModelAsync, and
 * an id lookup returns the matching map or null. The selected map is the first map, and a null
 * collection becomes an empty list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Moq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.WcfService.Services;

namespace Ixvetia.ArcGisApi.WcfService.Tests
{
    /// <summary>
    /// MapService called in-process: the maps it serves are the connector's synchronised maps (IApi).
    /// </summary>
    [TestFixture]
    public class MapServiceTest
    {
        [Test]
        public void OpenedMapByIdIsPickedFromTheSynchronisedMapsWithTheTocSynchronisedFirstWhenAsked()
        {
            Map first = new Map { Id = Guid.NewGuid() }, second = new Map { Id = Guid.NewGuid() };
            var api = new Mock<IApi>();
            // Every flag combination returns the same two maps, so the flags actually passed are
            // checked separately with Verify.
            api.Setup(a => a.GetSynchronisedMapModelAsync(It.IsAny<bool>(), It.IsAny<bool>()))
                .Returns(Task.FromResult(new SynchronizedCollection<Map> { first, second }));
            var service = new MapService(api.Object);

            Assert.AreSame(second, service.GetOpenedMapById(second.Id, true).Result);
            // The flag given to GetOpenedMapById arrives as the second argument, with the first
            // argument false.
            api.Verify(a => a.GetSynchronisedMapModelAsync(false, true));
            Assert.IsNull(service.GetOpenedMapById(Guid.NewGuid(), false).Result);
            Assert.AreSame(first, service.GetSelectedMap().Result);
        }

        [Test]
        public void NoSynchronisedMapsGiveAnEmptyListOfOpenedMaps()
        {
            var api = new Mock<IApi>();
            // Only the (true, false) call is set up, and it returns a null collection, which
            // GetOpenedMap must turn into an empty list.
            api.Setup(a => a.GetSynchronisedMapModelAsync(true, false)).Returns(Task.FromResult<SynchronizedCollection<Map>>(null));

            Assert.IsEmpty(new MapService(api.Object).GetOpenedMap().Result);
        }
    }
}
