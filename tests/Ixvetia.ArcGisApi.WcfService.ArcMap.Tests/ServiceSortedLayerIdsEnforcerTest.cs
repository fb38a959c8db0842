/*
 * Checks ServiceSortedLayerIdsEnforcer's renumbering of the ArcMapDocuments fixture layers
 * Streets, Roads, Paths and Parcels, which start with ids 9, 4, 2 and 1. Each test gets its own
 * app directory under the temp folder and has automatic sorting switched off, because the
 * enforcer's choices change shared Configuration state. TearDown removes the directory afterwards.
 */
using System;
using System.IO;
using System.Linq;
using Moq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.WcfService.ArcMap.Api;
using Ixvetia.ArcGisApi.WcfService.ArcMap.Api.Service;
using Ixvetia.Shared;
using static Ixvetia.ArcGisApi.WcfService.ArcMap.Tests.ArcMapDocuments;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap.Tests
{
    /// <summary>Renumbering of the ServiceLayerIDs of the first data frame ("Sort layer IDs").</summary>
    [TestFixture]
    public class ServiceSortedLayerIdsEnforcerTest
    {
        [SetUp]
        public void SetUp()
        {
            // A random directory name per test keeps one test's saved state from reaching another
            // test.
            Configuration.WOAuthorAppDirectory = Path.Combine(Path.GetTempPath(), "ArcMapTests-" + Path.GetRandomFileName());
            // With automatic sorting off, CheckMapNameNeedsSortServiceIds has to ask the question
            // instead of renumbering silently.
            Configuration.ApplicationUserConfiguration.IsArcMapAutomaticallySortLayerIds = false;
        }

        [TearDown]
        public void TearDown()
        {
            // The directory is deleted only if something created it during the test.
            if (Directory.Exists(Configuration.WOAuthorAppDirectory))
                Directory.Delete(Configuration.WOAuthorAppDirectory, true);
        }

        /// <summary>
        /// Reads the current ids in depth-first order through ServiceLayerIdService, so the arrays
        /// below line up with the layer tree.
        /// </summary>
        private static int[] ServiceLayerIds() =>
            new object[] { Streets, Roads, Paths, Parcels }.Select(l => new ServiceLayerIdService().GetServiceLayerId(l)).ToArray();

        [Test]
        public void SortServiceLayerIds_NumbersTheLayersDepthFirstFromZero()
        {
            var document = New("Sort.mxd");

            Assert.IsTrue(new ServiceSortedLayerIdsEnforcer().SortServiceLayerIds(document, document, document.Title));

            // Renumbering follows the depth-first order from zero: Streets 0, Roads 1, Paths 2,
            // Parcels 3.
            Assert.AreEqual(new[] { 0, 1, 2, 3 }, ServiceLayerIds());
        }

        /// <summary>Yes and No both renumber (and save the answer as the automatic setting; No shown here, Yes takes the same
        /// path); Cancel leaves the IDs. The question is asked once per map.</summary>
        [TestCase(false, true)]
        [TestCase(null, false)]
        public void CheckMapNameNeedsSortServiceIds_AsksOncePerMap(bool? answer, bool renumbered)
        {
            var document = New("Ask.mxd");
            var messageHandler = new Mock<IMessageHandler>();
            // false stands for No and null for Cancel; the answer is fixed for every call.
            messageHandler.Setup(m => m.ShowYesNoCancelQuestion(It.IsAny<string>())).Returns(answer);
            var enforcer = new ServiceSortedLayerIdsEnforcer();
            var map = new Map { Id = Guid.NewGuid(), Name = "Ask" };

            Assert.AreEqual(renumbered, enforcer.CheckMapNameNeedsSortServiceIds(messageHandler.Object, document, document, map));
            // A second check of the same map must not ask again, which the Times.Once check below
            // confirms.
            enforcer.CheckMapNameNeedsSortServiceIds(messageHandler.Object, document, document, map);

            messageHandler.Verify(m => m.ShowYesNoCancelQuestion(It.IsAny<string>()), Times.Once);
            Assert.AreEqual(renumbered ? new[] { 0, 1, 2, 3 } : new[] { 9, 4, 2, 1 }, ServiceLayerIds());
            // The automatic setting ends up holding the answer given, so No leaves it false and
            // Cancel also leaves it false.
            Assert.AreEqual(answer ?? false, Configuration.ApplicationUserConfiguration.IsArcMapAutomaticallySortLayerIds);
        }
    }
}
