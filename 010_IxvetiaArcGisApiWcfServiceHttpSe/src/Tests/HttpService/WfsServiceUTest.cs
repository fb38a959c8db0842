/*
 * Tests how the WFS HTTP service turns the REST availability response into its map model. The base
 * fixture supplies ServiceMock, ServiceInfo and RestApiMock, and GetNewServiceInfo provides the
 * service info they are built from. Most tests stub CheckAvailabilityAsyncWithHttpInfo to return a
 * hand-built WfsDto in a 200 ApiResponse, await UpdateMapAsync, and then read the resulting Map
 * property. The stub must be in place before UpdateMapAsync runs, and Map is only inspected
 * afterwards. The remaining tests call GetMapId, GetMapServiceName and GetMapBasics directly, with
 * no stubbed response.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Moq;
using NUnit.Framework;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Exceptions;
using Ixvetia.WebOffice.Rest.Api;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.Tests.HttpService
{
    /// <summary>
    /// The base class takes three type arguments: the service info type, the WfsService under test
    /// and the REST API interface it calls. global:: starts the name lookup at the root namespace,
    /// so the HttpService segments are not resolved against the enclosing Tests.HttpService
    /// namespace.
    /// </summary>
    [TestFixture()]
    public class WfsServiceUTest :
        BaseServiceTest<WfsServiceInfo, global::Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.WfsService, IWebauthorWfsServicesApi>
    {
        /// <summary>
        /// The base fixture uses this to build its service info. The first argument, the URL,
        /// reappears in every expected map name and Uri below, so changing it here means changing
        /// those expected strings too.
        /// </summary>
        public override WfsServiceInfo GetNewServiceInfo() => 
            new WfsServiceInfo("http://test.de/", "testUser", "testpassword", "testHeader", "testReferer", "UTF-8");

        [Test]
        public void TestGuidConsistence()
        {
            // Calling GetMapId twice with the same HttpKey must give equal ids. This shows the id
            // is derived from the key each time, not newly created on every call.
            Assert.AreEqual(ServiceMock.Object.GetMapId(ServiceInfo.HttpKey),
                            ServiceMock.Object.GetMapId(ServiceInfo.HttpKey));
        }

        [Test]
        public void GetMapServiceName()
        {
            // The expected name is the prefix "WfsService." followed by the URL from
            // GetNewServiceInfo, including its trailing slash.
            Assert.AreEqual("WfsService.http://test.de/", ServiceMock.Object.GetMapServiceName());
        }

        [Test]
        public void TestBasicMap()
        {
            // GetMapBasics accepts null here and still fills in type, name and id from the service
            // info alone, without any REST call being stubbed.
            Map result = ServiceMock.Object.GetMapBasics(null);
            Assert.AreEqual(MapType.WfsMap, result.MapType);
            Assert.AreEqual("WfsService.http://test.de/", result.Name);
            // Only the presence of the id is checked, because its value is not fixed by anything
            // in this test.
            Assert.IsNotNull(result.Id);
        }

        [Test]
        public void TestUri()
        {
            Map result = ServiceMock.Object.GetMapBasics(null);
            // The map's Uri is the service-info URL exactly as given, trailing slash included.
            Assert.AreEqual("http://test.de/", result.Uri);
        }

        [Test()]
        public void TestMapEmpty()
        {
            // This is the empty case: a 200 status with null data. The eight It.IsAny matchers
            // make the stub apply whatever argument values the service passes, so the test does
            // not depend on how those arguments are built.
            RestApiMock.Setup(m => 
                m.CheckAvailabilityAsyncWithHttpInfo(
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<int>()))
                .Returns(Task.FromResult(new ApiResponse<WfsDto>(200,
                                                                 new System.Collections.Generic.Dictionary<string, string>(),
                                                                 (WfsDto)null)));

            // The expected type is the project's own ApiException from Ixvetia.Shared.Exceptions,
            // written out in full so it is not confused with an ApiException from the REST client
            // namespace. ThrowsAsync is needed because the exception surfaces from the awaited
            // task.
            Assert.ThrowsAsync<Ixvetia.Shared.Exceptions.ApiException>(async () => await ServiceMock.Object.UpdateMapAsync());
        }

        [Test]
        public async Task TestMap()
        {
            // Every part of the DTO is filled in at once. The only assertion is that
            // UpdateMapAsync returns true, so this checks that a complete response is processed
            // without throwing. The tests that follow each fill in one part and check it in
            // detail.
            var wfsDto = new WfsDto()
            {
                Version = "5.0",
                Operations = new System.Collections.Generic.List<string> { "TestOP" },
                FeatureTypes = new System.Collections.Generic.List<WfsFeatureTypeDto> {
                    new WfsFeatureTypeDto(){ Name = "testFT",
                        Title= "testFTTitle",
                        _Namespace = new NamespaceDto("prefix", "http://url"),
                        Fields = new System.Collections.Generic.List<WfsFeatureTypeFieldDto> {
                            new WfsFeatureTypeFieldDto("testfieldName", "xsd_string")
                        }
                    }
                },
                FeatureTypeOperations = new System.Collections.Generic.List<string> { "featureTypeOperation" }
            };
            // The same catch-all stub as the other tests, here returning the fully populated DTO
            // with status 200.
            RestApiMock.Setup(m =>
                m.CheckAvailabilityAsyncWithHttpInfo(
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<int>()))
                .Returns(Task.FromResult(new ApiResponse<WfsDto>(200,
                                                                 new System.Collections.Generic.Dictionary<string, string>(),
                                                                 wfsDto)));

            // A non-null payload makes UpdateMapAsync report success, in contrast to the null
            // payload in TestMapEmpty, which throws.
            Assert.IsTrue(await ServiceMock.Object.UpdateMapAsync());
            Map result = ServiceMock.Object.Map;
        }

        [Test]
        public async Task TestMapVersion()
        {
            // Only Version is set, so this isolates the version mapping from the list members,
            // which stay unset.
            var wfsDto = new WfsDto()
            {
                Version = "5.0"
            };
            RestApiMock.Setup(m =>
                m.CheckAvailabilityAsyncWithHttpInfo(
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<int>()))
                .Returns(Task.FromResult(new ApiResponse<WfsDto>(200,
                                                                 new System.Collections.Generic.Dictionary<string, string>(),
                                                                 wfsDto)));

            Assert.IsTrue(await ServiceMock.Object.UpdateMapAsync());
            Map result = ServiceMock.Object.Map;
            // The DTO's version string is copied to the map unchanged.
            Assert.AreEqual("5.0", result.Version);
        }

        [Test]
        public async Task TestMapFeatureTypeOperations()
        {
            // Only FeatureTypeOperations is set, so the capabilities asserted below can come only
            // from this list.
            var wfsDto = new WfsDto()
            {
                FeatureTypeOperations = new System.Collections.Generic.List<string> { "featureTypeOperation" }
            };
            RestApiMock.Setup(m =>
                m.CheckAvailabilityAsyncWithHttpInfo(
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<int>()))
                .Returns(Task.FromResult(new ApiResponse<WfsDto>(200,
                                                                 new System.Collections.Generic.Dictionary<string, string>(),
                                                                 wfsDto)));

            Assert.IsTrue(await ServiceMock.Object.UpdateMapAsync());
            Map result = ServiceMock.Object.Map;
            // One operation in gives one entry out. The WFS feature-type operations end up in the
            // map's HttpCapabilities array, not under a WFS-specific name.
            Assert.AreEqual(1, result.HttpCapabilities.Length);
            Assert.AreEqual("featureTypeOperation", result.HttpCapabilities.FirstOrDefault());
        }

        [Test]
        public async Task TestMapWfsOperations()
        {
            // Only the top-level Operations list is set, keeping it apart from
            // FeatureTypeOperations in the previous test.
            var wfsDto = new WfsDto()
            {
                Operations = new System.Collections.Generic.List<string> { "TestOP" }
            };
            RestApiMock.Setup(m =>
                m.CheckAvailabilityAsyncWithHttpInfo(
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<int>()))
                .Returns(Task.FromResult(new ApiResponse<WfsDto>(200,
                                                                 new System.Collections.Generic.Dictionary<string, string>(),
                                                                 wfsDto)));

            Assert.IsTrue(await ServiceMock.Object.UpdateMapAsync());
            Map result = ServiceMock.Object.Map;
            // Operations maps to WfsOperations, one entry for one input, with the value "TestOP"
            // kept as given.
            Assert.AreEqual(1, result.WfsOperations.Length);
            Assert.AreEqual("TestOP", result.WfsOperations.FirstOrDefault());
        }

        [Test]
        public async Task TestMapNamespaces()
        {
            // A single feature type carries the namespace. The map's namespace list is expected to
            // be built from the feature types' namespaces.
            var wfsDto = new WfsDto()
            {
                FeatureTypes = new System.Collections.Generic.List<WfsFeatureTypeDto> {
                    new WfsFeatureTypeDto(){ Name = "testFT",
                        Title= "testFTTitle",
                        _Namespace = new NamespaceDto("prefix", "http://url"),
                        Fields = new System.Collections.Generic.List<WfsFeatureTypeFieldDto> {
                            new WfsFeatureTypeFieldDto("testfieldName", "xsd_string")
                        }
                    }
                }
            };
            RestApiMock.Setup(m =>
                m.CheckAvailabilityAsyncWithHttpInfo(
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<int>()))
                .Returns(Task.FromResult(new ApiResponse<WfsDto>(200,
                                                                 new System.Collections.Generic.Dictionary<string, string>(),
                                                                 wfsDto)));

            Assert.IsTrue(await ServiceMock.Object.UpdateMapAsync());
            Map result = ServiceMock.Object.Map;
            Assert.AreEqual(1, result.Namespaces.Length);
            Assert.AreEqual("http://url", result.Namespaces.FirstOrDefault());
        }

        [Test]
        public async Task TestMapMapName()
        {
            // An empty DTO is still non-null, so the update succeeds, and the name must come from
            // the service info alone.
            var wfsDto = new WfsDto();
            RestApiMock.Setup(m =>
                m.CheckAvailabilityAsyncWithHttpInfo(
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<int>()))
                .Returns(Task.FromResult(new ApiResponse<WfsDto>(200,
                                                                 new System.Collections.Generic.Dictionary<string, string>(),
                                                                 wfsDto)));

            Assert.IsTrue(await ServiceMock.Object.UpdateMapAsync());
            Map result = ServiceMock.Object.Map;
            // The map name stays "WfsService." plus the URL after an update, because nothing in
            // the DTO replaces it.
            Assert.AreEqual("WfsService.http://test.de/", result.Name);
        }


        [Test]
        public async Task TestMapFeatureTypes()
        {
            // One feature type should produce exactly one layer. Its name, title and namespace are
            // distinct strings, so each can be traced to the layer property it feeds.
            var wfsDto = new WfsDto
            {
                FeatureTypes = new System.Collections.Generic.List<WfsFeatureTypeDto> {
                    new WfsFeatureTypeDto(){ Name = "testFT",
                        Title= "testFTTitle",
                        _Namespace = new NamespaceDto("prefix", "http://url"),
                        Fields = new System.Collections.Generic.List<WfsFeatureTypeFieldDto> {
                            new WfsFeatureTypeFieldDto("testfieldName", "xsd_string")
                        }
                    }
                }
            };
            RestApiMock.Setup(m =>
                m.CheckAvailabilityAsyncWithHttpInfo(
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<int>()))
                .Returns(Task.FromResult(new ApiResponse<WfsDto>(200,
                                                                 new System.Collections.Generic.Dictionary<string, string>(),
                                                                 wfsDto)));

            Assert.IsTrue(await ServiceMock.Object.UpdateMapAsync());
            Map result = ServiceMock.Object.Map;
            // Both counts are 1, so the single layer in the map is the WfsLayer.
            Assert.AreEqual(1, result.Layers.Count);
            Assert.AreEqual(1, result.Layers.OfType<WfsLayer>().Count());
            var layer = result.Layers.OfType<WfsLayer>().FirstOrDefault();
            // Name and LayerIdentifier both take the feature type's Name, and DisplayName takes
            // its Title.
            Assert.AreEqual("testFT", layer.Name);
            Assert.AreEqual("testFTTitle", layer.DisplayName);
            // The layer's MapName repeats the map name built from the service info, not anything
            // in the feature type.
            Assert.AreEqual("WfsService.http://test.de/", layer.MapName);
            // The layer's Namespace holds the namespace URL. The prefix is not used for this
            // property.
            Assert.AreEqual("http://url", layer.Namespace);
            Assert.AreEqual("testFT", layer.LayerIdentifier);
            // ServiceLayerId is 0 for the first feature type. Uri and ErrorMessage stay null
            // because the DTO supplies neither.
            Assert.AreEqual(0, layer.ServiceLayerId);
            Assert.IsTrue(layer.Visibility);
            Assert.IsNull(layer.Uri);
            Assert.IsNull(layer.ErrorMessage);
            // The layer's defaults: DirectoryPath is empty, the layer is visible and expanded, it
            // is not a group layer and its legend is collapsed.
            Assert.AreEqual(0, layer.DirectoryPath.Count);
            Assert.IsTrue(layer.Expanded);
            Assert.IsFalse(layer.IsGroupLayer);
            // NameWithNamespace is just "testFT" even though the namespace has the prefix
            // "prefix", so the prefix is not prepended.
            Assert.AreEqual("testFT", layer.NameWithNamespace);
            // Type is the literal string "WfsLayer".
            Assert.AreEqual("WfsLayer", layer.Type);
            Assert.IsFalse(layer.IsLegendExpanded);
            Assert.IsFalse(layer.IsGroupLayer);
        }

        [Test]
        public async Task TestMapFeatureTypeFields()
        {
            // The feature type has one field of type "xsd_string", which is used as the baseline
            // for the field flags. The next two tests change only this type string.
            var wfsDto = new WfsDto
            {
                FeatureTypes = new System.Collections.Generic.List<WfsFeatureTypeDto> {
                    new WfsFeatureTypeDto{ Name = "testFT",
                        Title= "testFTTitle",
                        _Namespace = new NamespaceDto("prefix", "http://url"),
                        Fields = new System.Collections.Generic.List<WfsFeatureTypeFieldDto> {
                            new WfsFeatureTypeFieldDto("testfieldName", "xsd_string")
                        }
                    }
                }
            };
            RestApiMock.Setup(m =>
                m.CheckAvailabilityAsyncWithHttpInfo(
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<int>()))
                .Returns(Task.FromResult(new ApiResponse<WfsDto>(200,
                                                                 new System.Collections.Generic.Dictionary<string, string>(),
                                                                 wfsDto)));

            Assert.IsTrue(await ServiceMock.Object.UpdateMapAsync());
            Map result = ServiceMock.Object.Map;
            Assert.AreEqual(1, result.Layers.Count);
            // The single layer also counts as an IFieldLayer, so the WFS layer exposes the feature
            // type's fields through that interface.
            Assert.AreEqual(1, result.Layers.OfType<IFieldLayer>().Count());
            IFieldLayer layer = result.Layers.OfType<IFieldLayer>().FirstOrDefault();
            // A null FieldsError with one field shows the field list was built from the DTO
            // without error.
            Assert.IsNull(layer.FieldsError);
            Assert.AreEqual(1, layer.Fields.Count);
            var field = layer.Fields.FirstOrDefault();
            // The DTO field gives only a name and a type, and Alias is set to the same value as
            // Name.
            Assert.AreEqual("testfieldName", field.Alias);
            Assert.AreEqual("testfieldName", field.Name);
            // The type string is kept verbatim, "xsd_string", with no conversion to another type
            // name.
            Assert.AreEqual("xsd_string", field.Type);
            // For a string type every flag is false except IsEnabled. The next two tests show
            // which type strings turn IsNumType and the shape flags on.
            Assert.IsFalse(field.HasIndex);
            Assert.IsFalse(field.IsAnyShapeField);
            Assert.IsTrue(field.IsEnabled);
            Assert.IsFalse(field.IsJoinedField);
            Assert.IsFalse(field.IsNumType);
            Assert.IsFalse(field.IsObjectIdField);
            Assert.IsFalse(field.IsShapeField);
        }

        [Test]
        public async Task TestMapFeatureTypeFieldNumType()
        {
            var wfsDto = new WfsDto
            {
                FeatureTypes = new System.Collections.Generic.List<WfsFeatureTypeDto> {
                    new WfsFeatureTypeDto{
                        // The same setup as the previous test, except the field type is "xsd_int".
                        Name = "testFT",
                        Title= "testFTTitle",
                        _Namespace = new NamespaceDto("prefix", "http://url"),
                        Fields = new System.Collections.Generic.List<WfsFeatureTypeFieldDto> {
                            new WfsFeatureTypeFieldDto("testfieldName", "xsd_int")
                        }
                    }
                }
            };
            RestApiMock.Setup(m =>
                m.CheckAvailabilityAsyncWithHttpInfo(
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<int>()))
                .Returns(Task.FromResult(new ApiResponse<WfsDto>(200,
                                                                 new System.Collections.Generic.Dictionary<string, string>(),
                                                                 wfsDto)));

            Assert.IsTrue(await ServiceMock.Object.UpdateMapAsync());
            Map result = ServiceMock.Object.Map;
            Assert.AreEqual(1, result.Layers.Count);
            Assert.AreEqual(1, result.Layers.OfType<IFieldLayer>().Count());
            IFieldLayer layer = result.Layers.OfType<IFieldLayer>().FirstOrDefault();
            Assert.IsNull(layer.FieldsError);
            Assert.AreEqual(1, layer.Fields.Count);
            // "xsd_int" sets IsNumType, where "xsd_string" did not, so the numeric flag depends on
            // the type string.
            Assert.IsTrue(layer.Fields.FirstOrDefault().IsNumType);
        }

        [Test]
        public async Task TestMapFeatureTypeFieldShape()
        {
            var wfsDto = new WfsDto
            {
                FeatureTypes = new System.Collections.Generic.List<WfsFeatureTypeDto> {
                    new WfsFeatureTypeDto{
                        // The same setup again, now with the field type "gml_".
                        Name = "testFT",
                        Title= "testFTTitle",
                        _Namespace = new NamespaceDto("prefix", "http://url"),
                        Fields = new System.Collections.Generic.List<WfsFeatureTypeFieldDto> {
                            new WfsFeatureTypeFieldDto("testfieldName", "gml_")
                        }
                    }
                }
            };
            RestApiMock.Setup(m =>
                m.CheckAvailabilityAsyncWithHttpInfo(
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<string>(),
                    It.IsAny<int>()))
                .Returns(Task.FromResult(new ApiResponse<WfsDto>(200,
                                                                 new System.Collections.Generic.Dictionary<string, string>(),
                                                                 wfsDto)));

            // UpdateMapAsync still succeeds with a geometry-typed field, and the layer count is
            // unchanged.
            Assert.IsTrue(await ServiceMock.Object.UpdateMapAsync());
            Map result = ServiceMock.Object.Map;
            Assert.AreEqual(1, result.Layers.Count);
            Assert.AreEqual(1, result.Layers.OfType<IFieldLayer>().Count());
            IFieldLayer layer = result.Layers.OfType<IFieldLayer>().FirstOrDefault();
            Assert.IsNull(layer.FieldsError);
            Assert.AreEqual(1, layer.Fields.Count);
            var field = layer.Fields.FirstOrDefault();
            // A type of just "gml_" is enough to set both IsShapeField and IsAnyShapeField,
            // whereas "xsd_string" left both false.
            Assert.IsTrue(field.IsShapeField);
            Assert.IsTrue(field.IsAnyShapeField);
        }
    }
}
