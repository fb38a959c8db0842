/*
 * Pins ArcGisServerUrlHelper's handling of ArcGIS Server and OGC urls by input and expected
 * output. The cases cover normalisation, splitting a service url into its parts, syntax checks of
 * server urls, and matching a connector service against a UMDB entry. Most cases use ServiceUrl:
 * host with port, instance arcgis, rest/services, folder Folder, service Roads, type MapServer.
 */
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.Shared.Enums;
using NUnit.Framework;

namespace Ixvetia.HttpClient.ArcGisServer.Tests
{
	[TestFixture]
	public class ArcGisServerUrlHelperTests
	{
		private const string ServiceUrl = "http://gis.example:8080/arcgis/rest/services/Folder/Roads/MapServer";

		[Test]
		public void NormaliseUrlAddsProtocolDropsStandardParametersAndSortsTheRest()
		{
			// Adds the missing http, lowercases the host, drops REQUEST and SERVICE, and sorts a
			// before b. The second case lowercases the path and drops the trailing slash.
			Assert.AreEqual("http://gis.example/wms?a=1&b=2",
				ArcGisServerUrlHelper.NormaliseUrl("Gis.Example/wms?REQUEST=GetCapabilities&b=2&SERVICE=WMS&a=1", false, false));
			Assert.AreEqual("http://gis.example/arcgis/rest/services/roads/mapserver",
				ArcGisServerUrlHelper.NormaliseUrl("http://gis.example/arcgis/rest/services/Roads/MapServer/", false, false));
		}

		[Test]
		public void NormaliseUrlForWmtsKeepsTileParametersAndOgcEscapesAt()
		{
			// With both flags true, FORMAT stays as format=image/png while SERVICE goes. With only
			// the first flag true, FORMAT goes too. An @ in the authority becomes %40.
			Assert.AreEqual("http://gis.example/wmts?format=image/png",
				ArcGisServerUrlHelper.NormaliseUrl("http://gis.example/wmts?FORMAT=image/png&SERVICE=WMTS", true, true));
			Assert.AreEqual("http://gis.example/wms",
				ArcGisServerUrlHelper.NormaliseUrl("http://gis.example/wms?FORMAT=image/png&SERVICE=WMS", true, false));
			Assert.AreEqual("http://user%40gis.example/wms",
				ArcGisServerUrlHelper.NormaliseUrl("http://user@gis.example/wms", true, false));
		}

		[Test]
		public void ExtractServerCutsRestServicesOrTheLastTwoSegments()
		{
			// Without the flag the cut falls before rest/services. With it, the last two segments
			// are cut; where that would leave rest/services, the bare server is expected.
			Assert.AreEqual("http://gis.example:8080/arcgis", ArcGisServerUrlHelper.ExtractServer(ServiceUrl));
			Assert.AreEqual("http://gis.example:8080/arcgis/rest/services/Folder", ArcGisServerUrlHelper.ExtractServer(ServiceUrl, true));
			Assert.AreEqual("http://gis.example:8080/arcgis",
				ArcGisServerUrlHelper.ExtractServer("http://gis.example:8080/arcgis/rest/services/Roads/MapServer", true));
		}

		[Test]
		public void ExtractArcGisServerPartsOfAServiceUrl()
		{
			Assert.AreEqual("http://gis.example:8080/arcgis", ArcGisServerUrlHelper.ExtractArcGisServer(ServiceUrl + "/", false));
			Assert.AreEqual("http://gis.example:8080/arcgis/rest/services/Folder", ArcGisServerUrlHelper.ExtractArcGisServer(ServiceUrl + "/1", true));
			Assert.AreEqual("arcgis", ArcGisServerUrlHelper.ExtractArcGisInstance(ServiceUrl));
			Assert.AreEqual("http://gis.example:8080", ArcGisServerUrlHelper.ExtractArcGisServerNameUrl(ServiceUrl));
			Assert.AreEqual("gis.example", ArcGisServerUrlHelper.ExtractArcGisServerName(ServiceUrl));
			Assert.AreEqual("http://gis.example:8080", ArcGisServerUrlHelper.ExtractArcGisProtocolHostPort(ServiceUrl));
			Assert.AreEqual("", ArcGisServerUrlHelper.ExtractArcGisProtocolHostPort("ftp://gis.example/arcgis/rest/services/Roads/MapServer"));
		}

		[Test]
		public void ExtractArcGisServiceTypeReturnsTheTypeSegment()
		{
			// Lowercased unless the second argument is false; a url ending at a folder or at
			// rest/services gives null.
			Assert.AreEqual("mapserver", ArcGisServerUrlHelper.ExtractArcGisServiceType(ServiceUrl));
			Assert.AreEqual("MapServer", ArcGisServerUrlHelper.ExtractArcGisServiceType(ServiceUrl, false));
			Assert.AreEqual("featureserver", ArcGisServerUrlHelper.ExtractArcGisServiceType("http://gis.example/arcgis/rest/services/Roads/FeatureServer"));
			Assert.IsNull(ArcGisServerUrlHelper.ExtractArcGisServiceType("http://gis.example/arcgis/rest/services/Folder"));
			Assert.IsNull(ArcGisServerUrlHelper.ExtractArcGisServiceType("http://gis.example/arcgis/rest/services"));
		}

		[Test]
		public void ExtractArcGisSubFolderAndServiceName()
		{
			// Arguments null, true, false keep only the folder; a server url without a services
			// path gives an empty string.
			Assert.AreEqual("Folder/Roads", ArcGisServerUrlHelper.ExtractArcGisSubFolder(ServiceUrl));
			Assert.AreEqual("Folder", ArcGisServerUrlHelper.ExtractArcGisSubFolder(ServiceUrl, null, true, false));
			Assert.AreEqual("", ArcGisServerUrlHelper.ExtractArcGisSubFolder("http://gis.example/arcgis", null, false, true));
			Assert.AreEqual("roads", ArcGisServerUrlHelper.ExtractArcGisServiceName(ServiceUrl + "/"));
			Assert.AreEqual("Roads", ArcGisServerUrlHelper.ExtractArcGisServiceName(ServiceUrl, false));
		}

		[Test]
		public void ExtractArcGisSubFolderOfALayerUrlDropsServiceTypeAndLayer()
		{
			Assert.AreEqual("Folder/Roads", ArcGisServerUrlHelper.ExtractArcGisSubFolder(ServiceUrl + "/1"));
			Assert.AreEqual("roads", ArcGisServerUrlHelper.ExtractArcGisServiceName(ServiceUrl + "/1"));
		}

		[Test]
		public void CheckArcGisUrlSyntaxAcceptsOnlyServerOrFolderUrls()
		{
			// Passes a url with a scheme that ends at the server root or at rest/services. Refuses
			// a service url, a url without scheme, and the services or admin/services paths.
			Assert.IsTrue(ArcGisServerUrlHelper.CheckArcGisUrlSyntax("https://gis.example/arcgis/rest/services/"));
			Assert.IsTrue(ArcGisServerUrlHelper.CheckArcGisUrlSyntax("http://services.example/"));
			Assert.IsFalse(ArcGisServerUrlHelper.CheckArcGisUrlSyntax(ServiceUrl));
			Assert.IsFalse(ArcGisServerUrlHelper.CheckArcGisUrlSyntax("gis.example/arcgis/rest/services"));
			Assert.IsFalse(ArcGisServerUrlHelper.CheckArcGisUrlSyntax("http://gis.example/arcgis/services"));
			Assert.IsFalse(ArcGisServerUrlHelper.CheckArcGisUrlSyntax("http://gis.example/arcgis/admin/services"));
		}

		[Test]
		public void UmdbServiceTypeAndConnectorMatch()
		{
			// For Connectors the name Roads matches although the urls differ. For WebConnectors,
			// Rivers fails despite equal urls, while for ArcGisRestMap equal urls are enough.
			var umdbService = ArcGisServerUrlHelper.ArcGisUrlPrefix + "//gis.example/arcgis/services/roads";
			Assert.AreEqual("rest", ArcGisServerUrlHelper.GetUmdbTypeFromUmdbService(umdbService));
			Assert.IsTrue(ArcGisServerUrlHelper.IsConnectorServiceSameAsUmdbService("Roads", MapType.Connectors, "other", umdbService));
			Assert.IsFalse(ArcGisServerUrlHelper.IsConnectorServiceSameAsUmdbService("Rivers", MapType.WebConnectors, umdbService, umdbService));
			Assert.IsTrue(ArcGisServerUrlHelper.IsConnectorServiceSameAsUmdbService("Rivers", MapType.ArcGisRestMap, umdbService, umdbService));
		}
	}
}
