/*
 * Tests for the services that pick project XML elements by their schema names. Most tests parse a
 * literal XML string into an XmlDocument, hand one element to a service and check the returned
 * values or the attributes it writes. The row-id and warning tests also need the schema model from
 * LoadModel, which writes the schema into the temporary folder the fixture's SetUp makes for each
 * test. A non-public method of the GIS service is reached through reflection and its result is
 * read back by the TOC test in the same key form.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Helper;
using NUnit.Framework;
using XmlDocument = Ixvetia.Shared.XmlAdapter.XmlDocument;

namespace Ixvetia.XmlModel.Tests
{
    /// <summary>
    /// The services that match project XML elements by their schema names: url normalisation,
    /// DbConnects, row ids and the schema's ref-attribute warnings.
    /// </summary>
    [TestFixture]
    public class BralemexSchemaNamesTest : AppDirectoryFixture
    {
        /// <summary>
        /// Each level of group, layer and resource has a rowid attribute; ref-locale on group is
        /// the one ref- attribute, and the schema has no keyref at all, which the warning test
        /// counts on.
        /// </summary>
        private const string Schema = @"<?xml version=""1.0"" encoding=""utf-8""?>
<xs:schema xmlns:xs=""http://www.w3.org/2001/XMLSchema"">
  <xs:element name=""synxml"">
    <xs:complexType>
      <xs:sequence>
        <xs:element name=""group"">
          <xs:complexType>
            <xs:sequence>
              <xs:element name=""layer"" maxOccurs=""unbounded"">
                <xs:complexType>
                  <xs:sequence>
                    <xs:element name=""resource"" minOccurs=""0"" maxOccurs=""unbounded"">
                      <xs:complexType>
                        <xs:attribute name=""rowid"" type=""nameType"" />
                      </xs:complexType>
                    </xs:element>
                  </xs:sequence>
                  <xs:attribute name=""rowid"" type=""nameType"" />
                </xs:complexType>
              </xs:element>
            </xs:sequence>
            <xs:attribute name=""rowid"" type=""nameType"" />
            <xs:attribute name=""ref-locale"" type=""nameType"" />
          </xs:complexType>
        </xs:element>
      </xs:sequence>
    </xs:complexType>
  </xs:element>
  <xs:simpleType name=""nameType"">
    <xs:restriction base=""xs:string"" />
  </xs:simpleType>
</xs:schema>";

        /// <summary>
        /// Call only inside a test, after the fixture's SetUp has made the directory and pointed
        /// the application directory at it; the schema file is written fresh for each test.
        /// </summary>
        private XsdModel.XsdModel LoadModel()
        {
            var path = Path.Combine(directory, "project-configuration.xsd");
            File.WriteAllText(path, Schema);
            return XsdModel.XsdModel.CreateNewXsdModelCached(XsdModel.XsdModel.LoadSchema(path), null, null, false);
        }

        [Test]
        public void ServiceElementsAreNormalisedByName()
        {
            Assert.IsTrue(UrlNormaliser.IsUrlNormaliseElement("wfs-service"));
            Assert.IsFalse(UrlNormaliser.IsUrlNormaliseElement("layer"));
        }

        [Test]
        public void DbConnectsAreReadFromTheCommonElement()
        {
            var document = new XmlDocument(@"<synxml><common><dbconnects><dbconnect id=""db1"" user=""u1"" database=""jdbc:x"" /></dbconnects></common></synxml>");
            var service = new BralemexSchemaDbConnectService();

            var dataSource = service.GetXmlDataSourceList(document).Single();

            // The connection's Url comes from its database attribute, so the literal "jdbc:x" must
            // come back as Url next to the id "db1" and user "u1".
            Assert.AreEqual(new[] { "db1", "u1", "jdbc:x" }, new[] { dataSource.Id, dataSource.User, dataSource.Url });
            var dbConnect = document.EvaluateXPathSingleElement("//dbconnect");
            // Checks both the connection element and its dbconnects parent, so each of the two
            // element checks is tested.
            Assert.IsTrue(service.IsDbConnectElement(dbConnect));
            Assert.IsTrue(service.IsDbConnectsElement(dbConnect.Parent));
        }

        [Test]
        public void ATableTakesTheUrlOfTheConnectionItReferences()
        {
            var document = new XmlDocument(@"<synxml><common><dbconnects><dbconnect id-dbconnect=""db1"" url=""jdbc:one"" /><dbconnect id-dbconnect=""db2"" url=""jdbc:two"" /></dbconnects>
  <tables><table ref-dbconnect=""db2"" /></tables></common></synxml>");

            // The table refers to "db2", so a match by key value gives "jdbc:two"; taking the
            // first connection would give "jdbc:one" and fail.
            var url = new BralemexSchemaJdbcService().GetJdbcTableConnectionUrl(document.EvaluateXPathSingleElement("//table"));

            Assert.AreEqual("jdbc:two", url);
        }

        [Test]
        public void AnImageServiceElementIsAnImageServiceAndAFeatureServiceElementIsNot()
        {
            var document = new XmlDocument("<synxml><ags-onpremise-image-service /><ags-feature-service /></synxml>");

            var image = new ArcGisServiceInformation { ServiceElement = document.EvaluateXPathSingleElement("//ags-onpremise-image-service") };
            var feature = new ArcGisServiceInformation { ServiceElement = document.EvaluateXPathSingleElement("//ags-feature-service") };

            // An image service element counts as an image service but not as a map service, and a
            // feature service element is not an image service.
            Assert.IsTrue(image.IsImageService);
            Assert.IsFalse(image.IsMapService);
            Assert.IsFalse(feature.IsImageService);
        }

        [Test]
        public void LayerAttributesReachTheLayersNestedInALayerGroup()
        {
            var document = new XmlDocument(@"<synxml><mapservice-reference><layergrouping><layergroup ref-layerid-mapping=""g1""><groupedlayer ref-layerid-mapping=""l1"" /></layergroup></layergrouping></mapservice-reference></synxml>");
            // Resource keys take the form reference id, tilde, attribute name: "g1~visible" is
            // meant for the layer group and "l1~visible" for the layer nested inside it.
            var resources = new Dictionary<string, string> { { "g1~visible", "false" }, { "l1~visible", "false" } };

            // The method is non-public, so it is found by name through reflection; the null first
            // argument and the true last one are passed unchanged.
            typeof(BralemexSchemaGisServicesService).GetMethod("SetLayerGroupAttributes", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new BralemexSchemaGisServicesService(), new object[] { null, resources, document.EvaluateXPathSingleElement("//mapservice-reference"), true });

            Assert.AreEqual("false", document.EvaluateXPathSingleElement("//layergroup").GetAttribute("visible"));
            Assert.AreEqual("false", document.EvaluateXPathSingleElement("//groupedlayer").GetAttribute("visible"));
        }

        [Test]
        public void TheTocConfigurationHoldsTheAttributesOfTheGroupedLayers()
        {
            var document = new XmlDocument(@"<synxml><mapservice-reference><layergrouping><layergroup ref-layerid-mapping=""g1"" visible=""false""><groupedlayer ref-layerid-mapping=""l1"" visible=""true"" /></layergroup></layergrouping></mapservice-reference></synxml>");

            // Works in the opposite direction: the element's attributes are read back into the
            // same "id~attribute" keys, taken from the group and from the layer nested in it.
            var config = new BralemexSchemaLayerLayerGroupService().GetCurrentTocConfig(null, document.EvaluateXPathSingleElement("//mapservice-reference"), false);

            Assert.AreEqual("false", config["g1~visible"]);
            Assert.AreEqual("true", config["l1~visible"]);
        }

        [Test]
        public void ResourcesTakeTheRowIdOfTheirGrandparent()
        {
            var document = new XmlDocument("<synxml><group><layer><resource /></layer><layer /></group></synxml>");

            // The returned value is the counter after the last id handed out: ids "0" and "1" are
            // assigned, so it is 2.
            var next = new BralemexSchemaRowIdService().GenerateRowIdsRecursive(LoadModel(), document.DocumentElement);

            var layers = document.EvaluateXPath("//layer");
            Assert.AreEqual(2, next);
            // The first layer holds a resource, gets no rowid of its own, and its resource takes
            // "0"; the second, childless layer then takes "1".
            Assert.IsFalse(layers[0].HasAttribute("rowid"));
            Assert.AreEqual("0", layers[0].Children.Single().GetAttribute("rowid"));
            Assert.AreEqual("1", layers[1].GetAttribute("rowid"));
        }

        [Test]
        public void RefAttributeWithoutKeyrefIsWarnedAbout()
        {
            var model = LoadModel();

            model.AddAttributeRefsWithoutReferenceWarnings();

            // Exactly one warning may name ref-locale; zero or a duplicate warning fails the test.
            Assert.AreEqual(1, model.SchemaWarnings.Count(w => w.Contains("ref-locale")));
        }
    }
}
