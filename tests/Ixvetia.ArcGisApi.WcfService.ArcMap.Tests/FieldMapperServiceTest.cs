/*
 * Tests FieldMapperService against Moq-built ArcMap interfaces. One layer mock gets
 * IOrderedLayerFields, ILayerFields and IDisplayTable facets through As<>, and its feature class
 * names the object-id and shape fields. The resulting FeatureLayer model's field list is checked.
 * One test calls the internal mapping directly; the other repeats the public SetFieldInfo call to
 * cover its random choice.
 */
using System.Linq;
using System.Threading;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using Moq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.WcfService.ArcMap.Api.Service;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap.Tests
{
    /// <summary>The fields of an ArcMap feature layer for the clients (FieldMapperService).</summary>
    [TestFixture]
    public class FieldMapperServiceTest
    {
        /// <summary>
        /// FindField gives -1 for every name except the given one, which sits at position 0; Moq
        /// lets the later, more specific setup win for that name, so an index built on these fields
        /// holds exactly that field.
        /// </summary>
        private static IFields FieldsHolding(string name) => Mock.Of<IFields>(f => f.FindField(It.IsAny<string>()) == -1 && f.FindField(name) == 0);

        /// <summary>Fields OBJECTID, SHAPE (geometry, 7; spatial index), NAME (string, 4; hidden, alias "Street name", attribute
        /// index) and Shape_Length.</summary>
        [Test]
        public void SetFieldInfoInternal_FeatureLayer_FlagsObjectIdShapeIndexesAndHiddenFields()
        {
            // Each tuple is name, type, alias and visibility. The same info object is served
            // through FieldInfos and through get_FieldInfo, so both views of a field agree.
            var fields = new[] { ("OBJECTID", esriFieldType.esriFieldTypeInteger, "OBJECTID", true), ("SHAPE", (esriFieldType)7, "SHAPE", true),
                ("NAME", (esriFieldType)4, "Street name", false), ("Shape_Length", esriFieldType.esriFieldTypeDouble, "Shape_Length", true) }
                .Select(f => (Field: Mock.Of<IField>(x => x.Name == f.Item1 && x.Type == f.Item2), Info: Mock.Of<IFieldInfo>(x => x.Alias == f.Item3 && x.Visible == f.Item4)))
                .ToArray();
            var indexes = new Mock<IIndexes>();
            indexes.Setup(i => i.IndexCount).Returns(1);
            // The single attribute index holds NAME, which gives NAME its HasIndex; Shape_Length
            // belongs to no index and stays without one.
            indexes.Setup(i => i.get_Index(0)).Returns(Mock.Of<IIndex>(i => i.Fields == FieldsHolding("NAME")));
            var spatialIndexes = new Mock<IEnumIndex>();
            // For SHAPE, the enumerator's Next returns an index, and that is what gives SHAPE its
            // HasIndex.
            spatialIndexes.Setup(e => e.Next()).Returns(Mock.Of<IIndex>());
            indexes.Setup(i => i.FindIndexesByFieldName("SHAPE")).Returns(spatialIndexes.Object);
            var featureClass = Mock.Of<IFeatureClass>(c => c.Fields == Mock.Of<IFields>() && c.OIDFieldName == "OBJECTID" && c.ShapeFieldName == "SHAPE" && c.Indexes == indexes.Object);

            var layer = new Mock<IFeatureLayer>();
            layer.Setup(l => l.FeatureClass).Returns(featureClass);
            layer.As<IOrderedLayerFields>().Setup(l => l.FieldInfos).Returns(Mock.Of<IFieldInfoSet>(s => s.Count == 4 && s[0] == fields[0].Info && s[1] == fields[1].Info && s[2] == fields[2].Info && s[3] == fields[3].Info));
            var layerFields = layer.As<ILayerFields>();
            layerFields.Setup(l => l.FieldCount).Returns(4);
            for (var i = 0; i < 4; i++)
            {
                var index = i;
                layerFields.Setup(l => l.get_Field(index)).Returns(fields[index].Field);
                layerFields.Setup(l => l.get_FieldInfo(index)).Returns(fields[index].Info);
            }
            // Added with no setups, so that the mock also implements IDisplayTable.
            layer.As<IDisplayTable>();
            var model = new FeatureLayer();

            new FieldMapperService().SetFieldInfoInternal(model, layer.Object);

            Assert.IsNull(model.FieldsError);
            var byName = model.Fields.ToDictionary(f => f.Name);
            Assert.IsTrue(byName["OBJECTID"].IsObjectIdField && byName["OBJECTID"].IsNumType);
            Assert.IsTrue(byName["SHAPE"].IsShapeField && byName["SHAPE"].HasIndex);
            Assert.AreEqual(("Street name", false, true), (byName["NAME"].Alias, byName["NAME"].IsEnabled, byName["NAME"].HasIndex));
            Assert.IsTrue(byName["Shape_Length"].IsAnyShapeField && !byName["Shape_Length"].HasIndex);
        }

        /// <summary>SetFieldInfo picks a background run at random (one call in four); a layer mapped for the first time must
        /// still come back with its field NAME, whichever run was picked.</summary>
        [Test]
        public void ALayerMappedForTheFirstTimeComesBackWithItsFields()
        {
            // With a one-in-four pick, all 60 calls missing the background run has a chance of
            // 0.75^60, about 3 in 100 million, so both runs are exercised.
            for (var call = 0; call < 60; call++)
            {
                var info = Mock.Of<IFieldInfo>(i => i.Alias == "NAME" && i.Visible);
                var layer = new Mock<IFeatureLayer>();
                layer.Setup(l => l.FeatureClass).Returns(Mock.Of<IFeatureClass>(c => c.Fields == Mock.Of<IFields>() && c.OIDFieldName == "OBJECTID" && c.ShapeFieldName == "SHAPE"));
                layer.As<IOrderedLayerFields>().Setup(l => l.FieldInfos).Returns(Mock.Of<IFieldInfoSet>(s => s.Count == 1 && s[0] == info));
                var layerFields = layer.As<ILayerFields>();
                layerFields.Setup(l => l.FieldCount).Returns(1);
                layerFields.Setup(l => l.get_Field(0)).Returns(Mock.Of<IField>(f => f.Name == "NAME" && f.Type == (esriFieldType)4));
                layerFields.Setup(l => l.get_FieldInfo(0)).Returns(info);
                layer.As<IDisplayTable>();
                var model = new FeatureLayer();

                new FieldMapperService().SetFieldInfo(model, layer.Object);

                // Checked right after the call returns, so NAME must already be there even when
                // the background run was picked; the message names the failing call.
                Assert.AreEqual(new[] { "NAME" }, model.Fields.Select(f => f.Name).ToArray(), $"call {call}");
                Thread.Sleep(2);
            }
        }
    }
}
