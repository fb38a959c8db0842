/*
 * Checks MapMapperService against ArcMap documents in three ways: the layer tree of the
 * ArcMapDocuments "Model.MXD" fixture, a document with two data frames, and spatial bookmarks read
 * from a mocked data frame. Layer ids come from a function the caller supplies. Here that function
 * hands out a new Guid for each new uri and repeats it for a known one, so the test can look up an
 * expected id afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Moq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.WcfService.ArcMap.Api.Service;
using Ixvetia.Shared.Exceptions;
using static Ixvetia.ArcGisApi.WcfService.ArcMap.Tests.ArcMapDocuments;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap.Tests
{
    /// <summary>The map and layer model built from an ArcMap document (MapMapperService with the layer mapper).</summary>
    [TestFixture]
    public class MapMapperServiceTest
    {
        [Test]
        public void GetMap_MapsTheLayerTreeDepthFirst()
        {
            var document = New("Model.MXD");
            var ids = new Dictionary<string, Guid>();
            // The function returns the stored Guid for a known uri, and otherwise stores a new one
            // and returns it. Calling it later with "Streets,Roads" therefore gives back the id
            // the mapper received.
            Func<string, Guid> getIdByUri = uri => ids.TryGetValue(uri, out var id) ? id : ids[uri] = Guid.NewGuid();

            Map map = new MapMapperService().GetMap(new Mock<IMessageHandler>().Object, document, document, document.FocusMap, "10.8", getIdByUri);

            Assert.AreEqual("Model", map.Name);
            // The map Uri is the document's ID value followed directly by the map name, with no
            // separator.
            Assert.AreEqual(document.ID.Value + "Model", map.Uri);
            // Depth-first order: the group layer comes first, then its two children, then the next
            // top-level layer; each TotalPath runs from the top level down.
            Assert.AreEqual(new[] { "GroupLayer Streets", "FeatureLayer Streets/Roads", "FeatureLayer Streets/Paths", "FeatureLayer Parcels" },
                map.Layers.Select(l => $"{l.GetType().Name} {string.Join("/", l.TotalPath)}"));
            var streets = map.Layers[0];
            // Only the children of the group point to its Id as their parent; the top-level layers
            // have no parent.
            Assert.AreEqual(new Guid?[] { null, streets.Id, streets.Id, null }, map.Layers.Select(l => l.ParentLayerId));
            // The service layer ids are reported as stored in the document, not renumbered;
            // ServiceSortedLayerIdsEnforcerTest shows the same 9, 4, 2, 1 before sorting.
            Assert.AreEqual(new[] { 9, 4, 2, 1 }, map.Layers.Select(l => l.ServiceLayerId));
            Assert.AreEqual(new[] { true, true, false, true }, map.Layers.Select(l => l.Visibility));
            // The uri for a layer is its path names joined by a comma.
            Assert.AreEqual(getIdByUri("Streets,Roads"), map.Layers[1].Id);
        }

        /// <summary>Several data frames: an error the first time, then the first frame only for the next 60 s.</summary>
        [Test]
        public void GetArcMapMaps_WithTwoDataFrames_FailsOnceThenTakesTheFirst()
        {
            var document = new ESRI.ArcGIS.ArcMapUI.MxDocumentClass("Two frames " + Guid.NewGuid() + ".mxd",
                new ESRI.ArcGIS.Carto.MapClass { Name = "First" }, new ESRI.ArcGIS.Carto.MapClass { Name = "Second" });

            // Both calls use a fresh MapMapperService, so whatever lets the second call succeed is
            // kept outside any single instance.
            Assert.Throws<ApiException>(() => new MapMapperService().GetArcMapMaps(document, document));
            Assert.AreEqual(new[] { "First" }, new MapMapperService().GetArcMapMaps(document, document).Select(m => m.Name));
        }

        [Test]
        public void GetSpatialBookmarksFromArcMap_SkipsBookmarksOfOtherKinds()
        {
            // The first bookmark is a plain spatial bookmark and the second is an AOI bookmark;
            // the mocked Next dequeues them and then returns null, which ends the enumeration.
            var bookmarks = new Queue<ESRI.ArcGIS.Carto.ISpatialBookmark>(new[] {
                Mock.Of<ESRI.ArcGIS.Carto.ISpatialBookmark>(),
                Mock.Of<ESRI.ArcGIS.Carto.IAOIBookmark>(b => b.Name == "Town" && b.Location == Mock.Of<ESRI.ArcGIS.Geometry.IEnvelope>()) });
            var enumerator = new Mock<ESRI.ArcGIS.Carto.IEnumSpatialBookmark>();
            enumerator.Setup(e => e.Next()).Returns(() => bookmarks.Count > 0 ? bookmarks.Dequeue() : null);
            var dataframe = new Mock<ESRI.ArcGIS.Carto.IMap>();
            dataframe.As<ESRI.ArcGIS.Carto.IMapBookmarks>().Setup(m => m.Bookmarks).Returns(enumerator.Object);

            // Null is passed as the first argument, and the test still passes, so reading
            // bookmarks does not use that argument.
            var result = new MapMapperService().GetSpatialBookmarksFromArcMap(null, dataframe.Object);

            // Only the AOI bookmark is returned; the other kind is skipped without an error.
            Assert.AreEqual(new[] { "Town" }, result.Select(b => b.Name));
        }
    }
}
