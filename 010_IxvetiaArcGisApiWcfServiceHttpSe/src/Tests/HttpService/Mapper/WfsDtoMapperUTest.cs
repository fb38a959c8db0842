using System;
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.Mapper;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Tests.HttpService.Mapper
{
    /// <summary>
    /// Unit test fixture for the <see cref="WfsDtoMapper"/>.
    /// </summary>
    [TestFixture]
    public class WfsDtoMapperUTest
    {
        /// <summary>
        /// Fixed value so every uri-to-Guid resolver passed to the mapper is deterministic; the
        /// lambdas ignore their uri argument and always return this Guid.
        /// </summary>
        private Guid TestUuid { get; } = new Guid("99740d5e-ab1a-4356-8e42-a5e889427a40");

        #region IsFieldTypeNumeric

        /// <summary>
        /// Tests the external IsFieldTypeNumeric method of the mapper with a random field type as input.
        /// Expectation: the result is false.
        /// </summary>
        [Test]
        public void TestIsFieldTypeNumericRandom()
        {
            // A type that matches none of the known constants is not numeric; the default for
            // unknown input is false.
            Assert.IsFalse(new WfsDtoMapper().IsFieldTypeNumeric("test"));
        }
        /// <summary>
        /// Tests the external IsFieldTypeNumeric method of the mapper with null as input.
        /// Expectation: the result is false.
        /// </summary>
        [Test]
        public void TestIsFieldTypeNumericNull()
        {
            // A null field type must yield false rather than throw, because a field description
            // may arrive without a type.
            Assert.IsFalse(new WfsDtoMapper().IsFieldTypeNumeric(null));
        }
        /// <summary>
        /// Tests the external IsFieldTypeNumeric method of the mapper with decimal as input.
        /// Expectation: the result is true.
        /// </summary>
        [Test]
        public void TestIsFieldTypeNumericDecimal()
        {
            Assert.IsTrue(new WfsDtoMapper().IsFieldTypeNumeric(WfsDtoMapper.FEATURETYPE_XSD_DECIMAL));
        }
        /// <summary>
        /// Tests the external IsFieldTypeNumeric method of the mapper with float as input.
        /// Expectation: the result is true.
        /// </summary>
        [Test]
        public void TestIsFieldTypeNumericFloat()
        {
            Assert.IsTrue(new WfsDtoMapper().IsFieldTypeNumeric(WfsDtoMapper.FEATURETYPE_XSD_FLOAT));
        }
        /// <summary>
        /// Tests the external IsFieldTypeNumeric method of the mapper with double as input.
        /// Expectation: the result is true.
        /// </summary>
        [Test]
        public void TestIsFieldTypeNumericDouble()
        {
            Assert.IsTrue(new WfsDtoMapper().IsFieldTypeNumeric(WfsDtoMapper.FEATURETYPE_XSD_DOUBLE));
        }
        /// <summary>
        /// Tests the external IsFieldTypeNumeric method of the mapper with int as input.
        /// Expectation: the result is true.
        /// </summary>
        [Test]
        public void TestIsFieldTypeNumericInt()
        {
            Assert.IsTrue(new WfsDtoMapper().IsFieldTypeNumeric(WfsDtoMapper.FEATURETYPE_XSD_INT));
        }
        /// <summary>
        /// Tests the external IsFieldTypeNumeric method of the mapper with integer as input.
        /// Expectation: the result is true.
        /// </summary>
        [Test]
        public void TestIsFieldTypeNumericInteger()
        {
            Assert.IsTrue(new WfsDtoMapper().IsFieldTypeNumeric(WfsDtoMapper.FEATURETYPE_XSD_INTEGER));
        }
        /// <summary>
        /// Tests the external IsFieldTypeNumeric method of the mapper with integer with prefix as input.
        /// Expectation: the result is true.
        /// </summary>
        [Test]
        public void TestIsFieldTypeNumericIntegerExtended()
        {
            // Text appended after the integer constant still counts as numeric, so matching is not
            // an exact string comparison. Changing it to equality would break this test and the
            // MapFeatureTypeField numeric tests below, which append a suffix too.
            Assert.IsTrue(new WfsDtoMapper().IsFieldTypeNumeric(WfsDtoMapper.FEATURETYPE_XSD_INTEGER + " test"));
        }
        #endregion

        #region IsFieldShapeField

        /// <summary>
        /// Tests the external IsFieldShapeField method of the mapper with glm with prefix as input.
        /// Expectation: the result is true.
        /// </summary>
        [Test]
        public void TestIsFieldShapeFieldGlmExtended()
        {
            // Shape detection also tolerates text after the geometry constant, just as numeric
            // detection does; a field type only has to carry the constant, not equal it.
            Assert.IsTrue(new WfsDtoMapper().IsFieldShapeField(WfsDtoMapper.FEATURETYPE_GLM + " test"));
        }
        /// <summary>
        /// Tests the external IsFieldShapeField method of the mapper with null as input.
        /// Expectation: the result is false.
        /// </summary>
        [Test]
        public void TestIsFieldShapeFieldNull()
        {
            // Null has to be handled here too, separately from numeric detection, and must give
            // false.
            Assert.IsFalse(new WfsDtoMapper().IsFieldShapeField(null));
        }
        /// <summary>
        /// Tests the external IsFieldShapeField method of the mapper with float as input.
        /// Expectation: the result is false.
        /// </summary>
        [Test]
        public void TestIsFieldShapeFieldFloat()
        {
            // Numeric and shape detection are exclusive for this input: a float type must not be
            // taken as geometry.
            Assert.IsFalse(new WfsDtoMapper().IsFieldShapeField(WfsDtoMapper.FEATURETYPE_XSD_FLOAT));
        }
        /// <summary>
        /// Tests the external IsFieldShapeField method of the mapper with glm as input.
        /// Expectation: the result is true.
        /// </summary>
        [Test]
        public void TestIsFieldTypeNumericGlm()
        {
            Assert.IsTrue(new WfsDtoMapper().IsFieldShapeField(WfsDtoMapper.FEATURETYPE_GLM));
        }
        #endregion

        #region MapFeatureTypeField

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeField"/> method of the mapper.
        /// Expectation: the resulting model name and alias are correct.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeFieldName()
        {
            // The field alias is filled from the field name, so both assertions expect the same
            // string; no separate alias is taken from the DTO.
            Assert.AreEqual("testname", new WfsDtoMapper().MapFeatureTypeField(0, new WfsFeatureTypeFieldDto("testname", "testtype")).Name);
            Assert.AreEqual("testname", new WfsDtoMapper().MapFeatureTypeField(0, new WfsFeatureTypeFieldDto("testname", "testtype")).Alias);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeField"/> method of the mapper.
        /// Expectation: the resulting model type is correct.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeFieldType()
        {
            Assert.AreEqual("testtype", new WfsDtoMapper().MapFeatureTypeField(0, new WfsFeatureTypeFieldDto("testname", "testtype")).Type);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeField"/> method of the mapper.
        /// Expectation: the resulting model IsEnabled is correct.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeFieldEnabled()
        {
            // A mapped field is enabled by default.
            Assert.IsTrue(new WfsDtoMapper().MapFeatureTypeField(0, new WfsFeatureTypeFieldDto("testname", "testtype")).IsEnabled);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeField"/> method of the mapper.
        /// Expectation: the resulting model IsJoindedField is false.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeFieldIsJoinedField()
        {
            // Fields built from a feature type description are never marked as joined.
            Assert.IsFalse(new WfsDtoMapper().MapFeatureTypeField(0, new WfsFeatureTypeFieldDto("testname", "testtype")).IsJoinedField);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeField"/> method of the mapper.
        /// Expectation: the resulting model IsObjectIdField is false.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeFieldIsObjectIdField()
        {
            // No field is chosen as the object id field by this mapping, whatever its name or
            // type.
            Assert.IsFalse(new WfsDtoMapper().MapFeatureTypeField(0, new WfsFeatureTypeFieldDto("testname", "testtype")).IsObjectIdField);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeField"/> method of the mapper.
        /// Expectation: the resulting model IsShapeField is false.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeFieldIsShapeFieldNot()
        {
            Assert.IsFalse(new WfsDtoMapper().MapFeatureTypeField(0, new WfsFeatureTypeFieldDto("testname", "testtype")).IsShapeField);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeField"/> method of the mapper.
        /// Expectation: the resulting model IsShapeField is true.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeFieldIsShapeField()
        {
            // The shape flag on the mapped field comes from the same tolerant check, so a type
            // made of the geometry constant plus a suffix is flagged.
            Assert.IsTrue(new WfsDtoMapper().MapFeatureTypeField(0, new WfsFeatureTypeFieldDto("testname", WfsDtoMapper.FEATURETYPE_GLM + "testtype")).IsShapeField);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeField"/> method of the mapper.
        /// Expectation: the resulting model IsNumType is false.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeFieldIsNumTypeNot()
        {
            // A type that carries no numeric constant leaves IsNumType false.
            Assert.IsFalse(new WfsDtoMapper().MapFeatureTypeField(0, new WfsFeatureTypeFieldDto("testname", "testtype")).IsNumType);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeField"/> method of the mapper with decimal as type.
        /// Expectation: the resulting model IsNumType is true.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeFieldIsNumTypeDecimal()
        {
            // Each numeric constant is tested with a suffix attached, so the mapped IsNumType must
            // follow the same non-exact matching as IsFieldTypeNumeric.
            Assert.IsTrue(new WfsDtoMapper().MapFeatureTypeField(0, new WfsFeatureTypeFieldDto("testname", WfsDtoMapper.FEATURETYPE_XSD_DECIMAL + "testtype")).IsNumType);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeField"/> method of the mapper with float as type.
        /// Expectation: the resulting model IsNumType is true.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeFieldIsNumTypeFloat()
        {
            Assert.IsTrue(new WfsDtoMapper().MapFeatureTypeField(0, new WfsFeatureTypeFieldDto("testname", WfsDtoMapper.FEATURETYPE_XSD_FLOAT + "testtype")).IsNumType);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeField"/> method of the mapper with double as type.
        /// Expectation: the resulting model IsNumType is true.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeFieldIsNumTypeDouble()
        {
            Assert.IsTrue(new WfsDtoMapper().MapFeatureTypeField(0, new WfsFeatureTypeFieldDto("testname", WfsDtoMapper.FEATURETYPE_XSD_DOUBLE + "testtype")).IsNumType);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeField"/> method of the mapper with int as type.
        /// Expectation: the resulting model IsNumType is true.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeFieldIsNumTypeInt()
        {
            Assert.IsTrue(new WfsDtoMapper().MapFeatureTypeField(0, new WfsFeatureTypeFieldDto("testname", WfsDtoMapper.FEATURETYPE_XSD_INT + "testtype")).IsNumType);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeField"/> method of the mapper with integer as type.
        /// Expectation: the resulting model IsNumType is true.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeFieldIsNumTypeInteger()
        {
            Assert.IsTrue(new WfsDtoMapper().MapFeatureTypeField(0, new WfsFeatureTypeFieldDto("testname", WfsDtoMapper.FEATURETYPE_XSD_INTEGER + "testtype")).IsNumType);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeField"/> method of the mapper with long as type.
        /// Expectation: the resulting model IsNumType is true.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeFieldIsNumTypeLong()
        {
            // Long is treated as numeric when a field is mapped, in addition to decimal, float,
            // double, int and integer.
            Assert.IsTrue(new WfsDtoMapper().MapFeatureTypeField(0, new WfsFeatureTypeFieldDto("testname", WfsDtoMapper.FEATURETYPE_XSD_LONG + "testtype")).IsNumType);
        }
        #endregion

        #region MapFeatureTypeToLayer

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeToLayer"/> method of the mapper with mapName as parameter.
        /// Expectation: the resulting model name is correct.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeToLayerMapName()
        {
            Assert.AreEqual("testmapName", new WfsDtoMapper().MapFeatureTypeToLayer(GetWfsFeatureTypeDtoStub(), "testmapName", uri => TestUuid).MapName);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeToLayer"/> method of the mapper with featureName as parameter.
        /// Expectation: the resulting model name is correct.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeToLayerName()
        {
            Assert.AreEqual("testFT", new WfsDtoMapper().MapFeatureTypeToLayer(GetWfsFeatureTypeDtoStub(), "testmapName", uri => TestUuid).Name);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeToLayer"/> method of the mapper with featureTitle as parameter.
        /// Expectation: the resulting model display name is correct.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeToLayerDisplayName()
        {
            Assert.AreEqual("testFTTitle", new WfsDtoMapper().MapFeatureTypeToLayer(GetWfsFeatureTypeDtoStub(), "testmapName", uri => TestUuid).DisplayName);
        }

        /// <summary>
        /// Tests the MapFeatureTypeToLayer method of the mapper with featureName and mapname as parameter.
        /// Expectation: the resulting model layerpath is correct.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeToLayerLayerPath()
        {
            // The layer path holds only the feature type name. The map name is not part of it, and
            // the directory part stays empty because feature types are not nested.
            Assert.AreEqual(1, new WfsDtoMapper().MapFeatureTypeToLayer(GetWfsFeatureTypeDtoStub(), "testmapName", uri => TestUuid).TotalPath.Count);
            Assert.AreEqual("testFT", new WfsDtoMapper().MapFeatureTypeToLayer(GetWfsFeatureTypeDtoStub(), "testmapName", uri => TestUuid).TotalPath.FirstOrDefault());
            Assert.AreEqual(0, new WfsDtoMapper().MapFeatureTypeToLayer(GetWfsFeatureTypeDtoStub(), "testmapName", uri => TestUuid).DirectoryPath.Count);
        }

        /// <summary>
        /// Tests the MapFeatureTypeToLayer method of the mapper with featureName and mapname as parameter.
        /// Expectation: the resulting model LayerIdentifier is correct.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeToLayerLayerIdentifier()
        {
            // The layer identifier is the feature type name itself, not the title and not combined
            // with the map name.
            Assert.AreEqual("testFT", new WfsDtoMapper().MapFeatureTypeToLayer(GetWfsFeatureTypeDtoStub(), "testmapName", uri => TestUuid).LayerIdentifier);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeToLayer"/> method of the mapper with namespace as parameter.
        /// Expectation: the resulting model namespace is correct.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeToLayerNamespace()
        {
            // The layer namespace is the URI of the feature type namespace, not its prefix.
            Assert.AreEqual("http://url", new WfsDtoMapper().MapFeatureTypeToLayer(GetWfsFeatureTypeDtoStub(), "testmapName", uri => TestUuid).Namespace);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeToLayer"/> method of the mapper with the DTO as parameter.
        /// Expectation: the resulting model ServiceLayerId is correct.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeToLayerServiceLayerId()
        {
            // The stub is the only and first feature type, and its layer gets service id 0.
            Assert.AreEqual(0, new WfsDtoMapper().MapFeatureTypeToLayer(GetWfsFeatureTypeDtoStub(), "testmapName", uri => TestUuid).ServiceLayerId);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeToLayer"/> method of the mapper with the DTO as parameter.
        /// Expectation: the resulting model visibility is correct.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeToLayerVisibility()
        {
            // New WFS layers start visible.
            Assert.IsTrue(new WfsDtoMapper().MapFeatureTypeToLayer(GetWfsFeatureTypeDtoStub(), "testmapName", uri => TestUuid).Visibility);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeToLayer"/> method of the mapper with the DTO as parameter.
        /// Expectation: the resulting model Uri is null.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeToLayerUriAlwaysNull()
        {
            // Uri stays null although a Guid resolver is supplied; the resolver result is not
            // stored in this property.
            Assert.IsNull(new WfsDtoMapper().MapFeatureTypeToLayer(GetWfsFeatureTypeDtoStub(), "testmapName", uri => TestUuid).Uri);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeToLayer"/> method of the mapper with the DTO as parameter.
        /// Expectation: the resulting model ErrorMessage is null.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeToLayerErrorMessageNull()
        {
            // A successful mapping leaves ErrorMessage null; callers can treat null as no error.
            Assert.IsNull(new WfsDtoMapper().MapFeatureTypeToLayer(GetWfsFeatureTypeDtoStub(), "testmapName", uri => TestUuid).ErrorMessage);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeToLayer"/> method of the mapper with the DTO as parameter.
        /// Expectation: the resulting model Expanded is true.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeToLayerIsExpanded()
        {
            // Layers start expanded, while their legend starts collapsed.
            Assert.IsTrue(new WfsDtoMapper().MapFeatureTypeToLayer(GetWfsFeatureTypeDtoStub(), "testmapName", uri => TestUuid).Expanded);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeToLayer"/> method of the mapper with the DTO as parameter.
        /// Expectation: the resulting model IsGroupLayer is false.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeToLayerIsGroupLayer()
        {
            // A feature type always maps to a plain layer, never to a group layer.
            Assert.IsFalse(new WfsDtoMapper().MapFeatureTypeToLayer(GetWfsFeatureTypeDtoStub(), "testmapName", uri => TestUuid).IsGroupLayer);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeToLayer"/> method of the mapper with the DTO as parameter.
        /// Expectation: the resulting model IsLegendExpanded is false.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeToLayerIsLegendExpanded()
        {
            Assert.IsFalse(new WfsDtoMapper().MapFeatureTypeToLayer(GetWfsFeatureTypeDtoStub(), "testmapName", uri => TestUuid).IsLegendExpanded);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapFeatureTypeToLayer"/> method of the mapper with the DTO as parameter.
        /// Expectation: the resulting model Type is correct.
        /// </summary>
        [Test]
        public void TestMapFeatureTypeToLayerType()
        {
            // The layer type is the fixed string "WfsLayer"; anything that compares against this
            // text must change with it.
            Assert.AreEqual("WfsLayer", new WfsDtoMapper().MapFeatureTypeToLayer(GetWfsFeatureTypeDtoStub(), "testmapName", uri => TestUuid).Type);
        }
        #endregion

        #region MapWfsToMap

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapWfsToMap"/> method of the mapper with the DTO as parameter.
        /// Expectation: the resulting model Version is correct.
        /// </summary>
        [Test]
        public void TestMapWfsToMapVersion()
        {
            // MapWfsToMap fills the map instance it is given rather than returning a new one, so
            // each test inspects the map after the call.
            var map = new Map();
            new WfsDtoMapper().MapWfsToMap(map, GetWfsDtoStub(), uri => TestUuid);
            // The map version is copied from the version argument of the WFS DTO.
            Assert.AreEqual("1.0", map.Version);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapWfsToMap"/> method of the mapper with the DTO as parameter.
        /// Expectation: the resulting model FeatureTypeOperations are correct.
        /// </summary>
        [Test]
        public void TestMapWfsToMapFeatureTypeOperations()
        {
            var map = new Map();
            new WfsDtoMapper().MapWfsToMap(map, GetWfsDtoStub(), uri => TestUuid);
            // HttpCapabilities is filled from the feature type operations list, the fifth
            // constructor argument, not from the general operation list.
            Assert.AreEqual(1, map.HttpCapabilities.Length);
            Assert.AreEqual("ftop1", map.HttpCapabilities.FirstOrDefault());
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapWfsToMap"/> method of the mapper with the DTO as parameter.
        /// Expectation: the resulting model Namespaces are correct.
        /// </summary>
        [Test]
        public void TestMapWfsToMapNamespace()
        {
            var map = new Map();
            new WfsDtoMapper().MapWfsToMap(map, GetWfsDtoStub(), uri => TestUuid);
            // Namespaces are collected from the feature types, so one feature type with a
            // namespace gives one entry holding its URI.
            Assert.AreEqual(1, map.Namespaces.Length);
            Assert.AreEqual("http://url", map.Namespaces[0]);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapWfsToMap"/> method of the mapper with the DTO as parameter where the namespace of the FeatureType is null.
        /// Expectation: the resulting model Namespaces are correct.
        /// </summary>
        [Test]
        public void TestMapWfsToMapNamespaceNull()
        {
            var map = new Map();
            var dto = GetWfsDtoStub();
            // A feature type without a namespace adds nothing to Namespaces; no null or empty
            // entry is stored.
            dto.FeatureTypes.FirstOrDefault()._Namespace = null;
            new WfsDtoMapper().MapWfsToMap(map, dto, uri => TestUuid);
            Assert.AreEqual(0, map.Namespaces.Length);
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapWfsToMap"/> method of the mapper with the DTO as parameter.
        /// Expectation: the resulting model WfsOperations are correct.
        /// </summary>
        [Test]
        public void TestMapWfsToMapOperations()
        {
            var map = new Map();
            new WfsDtoMapper().MapWfsToMap(map, GetWfsDtoStub(), uri => TestUuid);
            // WfsOperations is filled from the general operation list, the fourth constructor
            // argument.
            Assert.AreEqual(1, map.WfsOperations.Length);
            Assert.AreEqual("op1", map.WfsOperations.FirstOrDefault());
        }

        /// <summary>
        /// Tests the <see cref="WfsDtoMapper.MapWfsToMap"/> method of the mapper with the DTO as parameter.
        /// Expectation: the resulting model Layers are correct.
        /// </summary>
        [Test]
        public void TestMapWfsToMapOperationsFeatureTypes()
        {
            var map = new Map();
            new WfsDtoMapper().MapWfsToMap(map, GetWfsDtoStub(), uri => TestUuid);
            // Each feature type in the DTO becomes exactly one layer on the map.
            Assert.AreEqual(1, map.Layers.Count);
        }
        #endregion

        private WfsDto GetWfsDtoStub()
        {
            // The two leading nulls leave those constructor values unset; the mapping tests above
            // do not depend on them. The arguments that follow are the version, the operations and
            // the feature type operations, in that order.
            return new WfsDto(null, null, "1.0", new List<string> { "op1" }, new List<string> { "ftop1" },
                new List<WfsFeatureTypeDto>
                {
                    GetWfsFeatureTypeDtoStub()
                });
        }

        private WfsFeatureTypeDto GetWfsFeatureTypeDtoStub()
        {
            // The constructor gets only nulls, and the properties the tests check are then set by
            // the object initializer, so those values come from the initializer alone.
            return new WfsFeatureTypeDto(null, null, null, null)
            {
                Name = "testFT",
                Title = "testFTTitle",
                _Namespace = new NamespaceDto("prefix", "http://url"),
                Fields = new List<WfsFeatureTypeFieldDto>
                {
                    new WfsFeatureTypeFieldDto("testfieldName", "gml_")
                }
            };
        }

    }


}
