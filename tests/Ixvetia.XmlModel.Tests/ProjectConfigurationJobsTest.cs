using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Model.RibbonSets;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Transformer;
using Ixvetia.XmlModel.Validation;
using Ixvetia.XmlModel.XmlDifference;
using Ixvetia.XmlModel.XmlDifference.Model;
using Moq;
using NUnit.Framework;
using XmlDocument = Ixvetia.Shared.XmlAdapter.XmlDocument;

namespace Ixvetia.XmlModel.Tests
{
    /// <summary>
    /// The jobs of the project configuration as 001 calls them, on a small schema and projects of
    /// the test's own: load the XSD, open, validate, save, upgrade, XML difference and a new project
    /// (the common ground: Ixvetia.Standalone.Tests, ProjectJobsTest).
    /// </summary>
    [TestFixture]
    public class ProjectConfigurationJobsTest : AppDirectoryFixture
    {
        private const string Schema = @"<?xml version=""1.0"" encoding=""utf-8""?>
<xs:schema xmlns:xs=""http://www.w3.org/2001/XMLSchema"">
  <xs:element name=""synxml"">
    <xs:complexType>
      <xs:sequence>
        <xs:element name=""webgis"">
          <xs:complexType>
            <xs:sequence>
              <xs:element name=""layerconfig"">
                <xs:complexType>
                  <xs:sequence>
                    <xs:element name=""repmodels"">
                      <xs:complexType>
                        <xs:sequence>
                          <xs:element name=""repmodel"" minOccurs=""0"" maxOccurs=""unbounded"">
                            <xs:annotation><xs:appinfo>Darstellungsmodell</xs:appinfo><xs:appinfo>Rep model</xs:appinfo></xs:annotation>
                            <xs:complexType>
                              <xs:sequence>
                                <xs:element name=""mapservice-reference-wms"" minOccurs=""0"">
                                  <xs:annotation><xs:appinfo>WMS-Referenz</xs:appinfo><xs:appinfo>WMS reference</xs:appinfo></xs:annotation>
                                </xs:element>
                              </xs:sequence>
                              <xs:attribute name=""id-repmodel"" type=""nameType"" />
                              <xs:attribute name=""rowid"" type=""nameType"" />
                            </xs:complexType>
                          </xs:element>
                        </xs:sequence>
                        <xs:attribute name=""rowid"" type=""nameType"" />
                      </xs:complexType>
                    </xs:element>
                  </xs:sequence>
                </xs:complexType>
              </xs:element>
              <xs:element name=""map-elements"" minOccurs=""0""><xs:complexType><xs:choice maxOccurs=""unbounded"">
                <xs:element name=""map-collection""><xs:complexType><xs:choice maxOccurs=""unbounded"">
                  <xs:element name=""ags-onpremise-service"" type=""service"" />
                  <xs:element name=""ogc-mapservice"" type=""service"" />
                </xs:choice><xs:attribute name=""ref-mapservice"" type=""nameType"" /></xs:complexType></xs:element>
                <xs:element name=""overview""><xs:complexType><xs:choice maxOccurs=""unbounded"">
                  <xs:element name=""ov-displayextent"" /><xs:element name=""ags-onpremise-service"" type=""service"" />
                </xs:choice></xs:complexType></xs:element>
                <xs:element name=""ags-rest-geometryservice"" type=""service"" />
              </xs:choice></xs:complexType></xs:element>
              <xs:element name=""tools"" minOccurs=""0""><xs:complexType><xs:sequence>
                <xs:element name=""tool-mapexport""><xs:complexType><xs:choice minOccurs=""0""><xs:element name=""ags-rest-gpservice"" type=""service"" /></xs:choice></xs:complexType></xs:element>
              </xs:sequence></xs:complexType></xs:element>
              <xs:element name=""project-infos"" minOccurs=""0""><xs:complexType><xs:choice maxOccurs=""unbounded"">
                <xs:element name=""project-info""><xs:complexType><xs:attribute name=""id-project-info"" type=""nameType"" /></xs:complexType></xs:element>
              </xs:choice></xs:complexType></xs:element>
              <xs:element name=""landing-page-project-tiles"" minOccurs=""0""><xs:complexType><xs:choice minOccurs=""0"" maxOccurs=""unbounded"">
                <xs:element name=""landing-page-project-tile""><xs:complexType><xs:attribute name=""ref-project-info"" type=""nameType"" /></xs:complexType></xs:element>
              </xs:choice></xs:complexType></xs:element>
            </xs:sequence>
          </xs:complexType>
        </xs:element>
      </xs:sequence>
      <xs:attribute name=""version"" type=""nameType"" default=""{0}"" />
      <xs:attribute name=""projecttype"" type=""nameType"" />
    </xs:complexType>
  </xs:element>
  <xs:complexType name=""service"">
    <xs:choice minOccurs=""0"" maxOccurs=""unbounded""><xs:element name=""servicename""><xs:complexType><xs:choice minOccurs=""0"" maxOccurs=""unbounded""><xs:element ref=""resource"" /></xs:choice></xs:complexType></xs:element></xs:choice>
    <xs:attribute name=""id-mapservice"" type=""nameType"" /><xs:attribute name=""server"" type=""nameType"" /><xs:attribute name=""username"" type=""nameType"" />
  </xs:complexType>
  <xs:element name=""resource""><xs:complexType><xs:attribute name=""ref-locale"" type=""nameType"" /><xs:attribute name=""value"" type=""nameType"" /></xs:complexType></xs:element>
  <xs:simpleType name=""nameType"">
    <xs:restriction base=""xs:string"" />
  </xs:simpleType>
</xs:schema>";

        private static readonly string[] Tools =
        {
            "tool-zoom-in", "tool-zoom-out", "tool-pan", "tool-zoom-last", "tool-zoom-full", "tool-select-rectangle", "tool-select-clear",
            "tool-identify-layer", "tool-measure-point", "tool-measure-line", "tool-measure-area", "tool-markup", "tool-print",
            "tool-mapexport", "tool-favorites", "tool-emailmap", "tool-help", "tool-identify-maptip",
        };

        /// <summary>
        /// What a new project needs: locales, project, project settings, layer settings, tools and
        /// ribbons. Where the service adds children itself the content is a choice or a repeated
        /// sequence: the positions in a plain sequence come from a heuristic that rests on hidden
        /// strings (see README).
        /// </summary>
        private static readonly string NewProjectSchema = @"<?xml version=""1.0"" encoding=""utf-8""?>
<xs:schema xmlns:xs=""http://www.w3.org/2001/XMLSchema"">
  <xs:complexType name=""named""><xs:choice minOccurs=""0"" maxOccurs=""unbounded""><xs:element ref=""resource"" /></xs:choice></xs:complexType>
  <xs:element name=""resource""><xs:complexType><xs:attribute name=""ref-locale"" type=""nameType"" /><xs:attribute name=""value"" type=""nameType"" /></xs:complexType></xs:element>
  <xs:element name=""synxml"">
    <xs:complexType>
      <xs:sequence maxOccurs=""unbounded"">
        <xs:element name=""common"" minOccurs=""0"">
          <xs:complexType>
            <xs:sequence>
              <xs:element name=""locales""><xs:complexType><xs:sequence>
                <xs:element name=""locale"" maxOccurs=""unbounded""><xs:complexType><xs:attribute name=""id-locale"" type=""nameType"" /></xs:complexType></xs:element>
              </xs:sequence></xs:complexType></xs:element>
              <xs:element name=""project""><xs:complexType><xs:sequence>
                <xs:element name=""name"" type=""named"" />
              </xs:sequence><xs:attribute name=""username"" type=""nameType"" /><xs:attribute name=""pwd"" type=""nameType"" /></xs:complexType></xs:element>
            </xs:sequence>
          </xs:complexType>
        </xs:element>
        <xs:element name=""webgis"" minOccurs=""0"">
          <xs:complexType>
            <xs:sequence maxOccurs=""unbounded"">
              <xs:element name=""projectconfig""><xs:complexType><xs:choice minOccurs=""0"" maxOccurs=""unbounded"">
                <xs:element name=""dynamic-selection"" />
                <xs:element name=""metadata-display""><xs:complexType><xs:attribute name=""popupwidth"" type=""nameType"" /><xs:attribute name=""popupheight"" type=""nameType"" /></xs:complexType></xs:element>
              </xs:choice></xs:complexType></xs:element>
              <xs:element name=""layerconfig"" minOccurs=""0""><xs:complexType><xs:choice minOccurs=""0"" maxOccurs=""unbounded"">
                <xs:element name=""toc-config"" />
                <xs:element name=""three-dimensional-view""><xs:complexType><xs:attribute name=""use"" type=""nameType"" /></xs:complexType></xs:element>
              </xs:choice></xs:complexType></xs:element>
              <xs:element name=""tools""><xs:complexType><xs:choice minOccurs=""0"" maxOccurs=""unbounded"">{0}</xs:choice></xs:complexType></xs:element>
              <xs:element name=""ribbons"" minOccurs=""0""><xs:complexType><xs:choice minOccurs=""0"" maxOccurs=""unbounded"">
                <xs:element name=""ribbon-main""><xs:complexType><xs:choice minOccurs=""0"" maxOccurs=""unbounded"">
                  <xs:element name=""ribbon-main-alias"" type=""named"" />
                  <xs:element name=""ribbon-section""><xs:complexType><xs:choice minOccurs=""0"" maxOccurs=""unbounded"">
                    <xs:element name=""ribbon-section-alias"" type=""named"" />
                    <xs:element name=""ribbon-tool""><xs:complexType><xs:attribute name=""ref-tool-base"" type=""nameType"" /></xs:complexType></xs:element>
                  </xs:choice></xs:complexType></xs:element>
                </xs:choice></xs:complexType></xs:element>
              </xs:choice></xs:complexType></xs:element>
            </xs:sequence>
          </xs:complexType>
        </xs:element>
      </xs:sequence>
      <xs:attribute name=""version"" type=""nameType"" default=""108.1"" />
      <xs:attribute name=""projecttype"" type=""nameType"" />
      <xs:attribute name=""bralemex-desktop-client"" type=""nameType"" />
    </xs:complexType>
  </xs:element>
  <xs:simpleType name=""nameType""><xs:restriction base=""xs:string"" /></xs:simpleType>
</xs:schema>".Replace("{0}", string.Concat(Tools.Select(t => $@"<xs:element name=""{t}""><xs:complexType><xs:attribute name=""tool"" type=""nameType"" /></xs:complexType></xs:element>")));

        private const string Project = @"<?xml version=""1.0"" encoding=""utf-8""?>
<synxml xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xsi:noNamespaceSchemaLocation=""project-configuration"">
  <webgis><layerconfig><repmodels><repmodel id-repmodel=""r1"">{0}</repmodel></repmodels></layerconfig>{1}</webgis>
</synxml>";

        private const string Reference = "<mapservice-reference-wms />";

        private readonly ConfigurationProfile profile = new ConfigurationProfile { ProjectLanguage = "de" };

        private readonly INotificationService notifications = new Mock<INotificationService>().Object;

        private ProjectConfigurationDatabase LoadXsd(string version, string schema = Schema)
        {
            File.WriteAllText(Path.Combine(directory, BralemexSchemaConstants.SCHEMA_PROJECT_CONFIGURATION), schema.Replace("{0}", version));
            var database = new ProjectConfigurationDatabase(new EmptyConnectorInformationDecorator());
            Exception error = null;
            var loaded = false;
            Assert.IsTrue(database.SetXsdDirectory(new FileSystem(), directory, e => error = e, () => loaded = true, false));
            Assert.IsNull(error);
            Assert.IsTrue(loaded);
            return database;
        }

        private IProjectConfiguration Open(ProjectConfigurationDatabase database, string name, string content, string webgis = "")
        {
            var path = Path.Combine(directory, name + ".xml");
            File.WriteAllText(path, Project.Replace("{0}", content).Replace("{1}", webgis));
            var project = database.OpenProjectConfiguration(path);
            Exception error = null;
            ((ProjectConfiguration)project).Load(database.XsdModelBase, null, (f, e) => error = e, () => { });
            Assert.IsNull(error);
            return project;
        }

        private static IUIThreadDispatcher Dispatcher()
        {
            var dispatcher = new Mock<IUIThreadDispatcher>();
            dispatcher.Setup(d => d.ExecuteOnUiThreadSupportTesting(It.IsAny<Action>())).Callback<Action>(a => a());
            return dispatcher.Object;
        }

        private List<ValidationError> Validate(IProjectConfiguration project)
        {
            List<ValidationError> errors = null;
            project.XmlModel.ValidateDocumentAgainstSchema(Dispatcher(), notifications, profile, project, new BralemexValidationErrorFactory(profile, project), (e, w) => errors = e);
            return errors;
        }

        /// <summary>
        /// The XSD of the project folder gives the schema version (a folder without one is refused); an opened
        /// project is a WebOffice project and its file is locked read-only.
        /// </summary>
        [Test]
        public void AnOpenedProjectIsAWebOfficeProjectAndItsFileIsReadOnly()
        {
            var database = LoadXsd("108.1");
            var project = Open(database, "p1", Reference);

            Assert.AreEqual("108.1", database.XsdVersionNumber);
            Assert.IsFalse(database.SetXsdDirectory(new FileSystem(), Path.Combine(directory, "missing"), null, null, false));
            Assert.AreEqual(ProjectconfigurationType.WOProject, project.ProjectconfigurationType);
            Assert.AreEqual("108.1", project.XsdVersionNumber);
            Assert.AreEqual("p1", project.WOProjectID);
            Assert.IsTrue(new FileInfo(project.AbsolutePath).IsReadOnly);
        }

        [Test]
        public void ARepModelWithoutMapServiceReferenceIsAValidationError()
        {
            var database = LoadXsd("108.1");

            var errors = Validate(Open(database, "p1", string.Empty));

            Assert.AreEqual(CategoryType.VALIDATION_ERROR_CATEGORY_MAPVIEW, errors.Single().Category);
            Assert.IsEmpty(Validate(Open(database, "p2", Reference)));
        }

        [Test]
        public void SaveAsWritesAValidProjectAndRefusesAnInvalidOne()
        {
            var database = LoadXsd("108.1");
            var project = Open(database, "p1", Reference);
            var copy = Path.Combine(directory, "copy.xml");

            project.XmlModel.SaveAs(Dispatcher(), notifications, profile, project, copy, new BralemexValidationErrorFactory(profile, project));

            StringAssert.Contains("id-repmodel=\"r1\"", File.ReadAllText(copy));
            Assert.IsTrue(new FileInfo(copy).IsReadOnly);
            var invalid = Open(database, "p2", string.Empty);
            Assert.Throws<XmlSchemaException>(() => invalid.XmlModel.SaveAs(Dispatcher(), notifications, profile, invalid, copy, new BralemexValidationErrorFactory(profile, invalid)));
        }

        [Test]
        public void BelowVersion105SavingNumbersTheRowsAndFrom106OpeningRemovesUnknownAttributes()
        {
            var old = Open(LoadXsd("104.0"), "p1", Reference);

            old.GetProjectTransformer().TransformToNew(profile, old, TransformTrigger.ON_SAVE);

            Assert.AreEqual("1", old.XmlModel.XMLDocument.EvaluateXPathSingleElement("//repmodel").GetAttribute("rowid"));
            var newer = Open(LoadXsd("106.0"), "p2", Reference);
            newer.XmlModel.XMLDocument.EvaluateXPathSingleElement("//repmodel").SetAttribute("unknown", "x");
            var transformer = newer.GetProjectTransformer();
            Assert.IsFalse(transformer.TransformToNew(profile, newer, TransformTrigger.ON_SAVE).HasChanges);
            Assert.IsTrue(transformer.TransformToNew(profile, newer, TransformTrigger.ON_OPEN).HasChanges);
            Assert.IsFalse(newer.XmlModel.XMLDocument.EvaluateXPathSingleElement("//repmodel").HasAttribute("unknown"));
        }

        [Test]
        public void TheDifferenceOfTwoDocumentsNamesChangedAttributesAndInsertedElements()
        {
            var project = Open(LoadXsd("108.1"), "p1", string.Empty);
            var old = new XmlDocument(project.XmlModel.XMLDocument.DocumentElement);
            var repModel = project.XmlModel.XMLDocument.EvaluateXPathSingleElement("//repmodel");
            repModel.SetAttribute("id-repmodel", "r2");
            repModel.AddChildElement("mapservice-reference-wms");

            var actions = new XmlDifferenceService().CompareXml(old.DocumentElement, project.XmlModel.XMLDocument.DocumentElement);
            actions.ForEach(a => a.UpdateMessage(project, "de"));

            // the schema's default version, written on loading, is a hidden change
            Assert.AreEqual(new[] { "Rep model () -_id-repmodel: r1 -> r2", "WMS reference () - inserted into Rep model () -" }, actions.Where(a => !a.IsHidden).Select(a => a.Message).ToArray());
        }

        [Test]
        public void ANewProjectGetsItsNameLanguageCredentialsSettingsToolsAndRibbons()
        {
            var database = LoadXsd(null, NewProjectSchema);

            var model = new BralemexSchemaProjectService().CreateNewProject(database.BralemexSchema, "Parks", "editor", "secret", null, "108.2",
                new List<ServiceInformationDto>(), new List<ServiceInformationDto>(), null, null, "de", false);

            var document = model.XMLDocument;
            Assert.AreEqual("108.2", document.DocumentElement.GetAttribute("version"));
            Assert.AreEqual("de", document.EvaluateXPathSingleElement("//locale").GetAttribute("id-locale"));
            Assert.AreEqual("Parks", document.EvaluateXPathSingleElement("//project/name/resource[@ref-locale='de']").GetAttribute("value"));
            Assert.AreEqual("editor", document.EvaluateXPathSingleElement("//project").GetAttribute("username"));
            Assert.AreEqual("800", document.EvaluateXPathSingleElement("//metadata-display").GetAttribute("popupwidth"));
            Assert.AreEqual("false", document.EvaluateXPathSingleElement("//three-dimensional-view").GetAttribute("use"));
            CollectionAssert.AreEquivalent(Tools, document.EvaluateXPathSingleElement("//tools").Children.Select(t => t.Name));
            Assert.AreEqual(new RibbonSetStartCreateProject().Ribbons.Count, document.EvaluateXPath("//ribbon-main").Count);
        }

        private const string Geometry = @"<ags-rest-geometryservice id-mapservice=""g1"" server=""https://gis.example/arcgis/rest/services/Utilities/Geometry/GeometryServer"">
  <servicename><resource ref-locale=""de"" value=""Geometrie"" /></servicename></ags-rest-geometryservice>";

        [Test]
        public void TheServicesOfAProjectAreReadFromItsXml()
        {
            var project = Open(LoadXsd("108.1"), "p1", Reference, @"<map-elements><map-collection>
  <ags-onpremise-service id-mapservice=""s1"" server=""https://gis.example/arcgis/rest/services/Parks/MapServer"">
    <servicename><resource ref-locale=""de"" value=""Parks"" /></servicename></ags-onpremise-service>
  <ogc-mapservice id-mapservice=""w1"" server=""https://wms.example/wms"" /></map-collection>" + Geometry + "</map-elements>");
            var service = new BralemexSchemaGisServicesService();
            var document = project.XmlModel.XMLDocument;

            // every kind of service, as the layer mapping reads them; the map collection's ArcGIS
            // services, as the add-service wizard lists them
            var all = service.GetServices("de", project.XsdModel, document, false, false);
            var wizard = (ArcGisServiceInformation)service.GetServices("de", project.XsdModel, document, true, true).Values.Single();

            CollectionAssert.AreEquivalent(new[] { "s1", "w1", "g1" }, all.Keys);
            Assert.AreEqual(new[] { "s1", "Parks", "https://gis.example/arcgis/rest/services/Parks/MapServer" }, new[] { wizard.ServiceId, wizard.ServiceNameCurrently, wizard.ServiceUrlRest });
            Assert.AreEqual("https://wms.example/wms", service.GetServiceByServiceId("de", project.XsdModel, document, "w1").ServiceUrlRest);
        }

        [Test]
        public void TheLayersMappedToAServiceAreTakenFromTheLayerList()
        {
            var database = LoadXsd("108.1");
            var document = new XmlDocument(@"<synxml version=""108.1""><webgis><layerconfig><layerlist><layer ref-layerid-mapping=""l1"" /><layer ref-layerid-mapping=""l2"" /></layerlist></layerconfig>
  <map-elements><map-collection><ags-onpremise-service id-mapservice=""s1"" server=""https://gis.example/arcgis/rest/services/Parks/MapServer"" /></map-collection></map-elements></webgis>
  <internal><layerid-list><layerid-mapping ref-mapservice=""s1"" layerid-mapping=""l2"" /></layerid-list></internal></synxml>");
            var project = new Mock<IProjectConfiguration>();
            project.Setup(p => p.XsdModel).Returns(database.XsdModelBase);
            project.Setup(p => p.XmlModel.XMLDocument).Returns(document);

            // as the search-result page of the integration wizard lists them
            var layers = new BralemexSchemaGisServicesService().GetAllLayersInMapping(profile, project.Object, false);

            Assert.AreEqual("l2", layers.Single().Item3.GetAttribute("ref-layerid-mapping"));
        }

        [Test]
        public void TheUserManagementListsTheMainMapServiceFirstAndTheOverviewServices()
        {
            var project = Open(LoadXsd("108.1"), "p1", Reference, @"<map-elements>
  <map-collection ref-mapservice=""s2""><ags-onpremise-service id-mapservice=""s1"" server=""https://gis.example/arcgis/rest/services/Parks/MapServer"" />
    <ags-onpremise-service id-mapservice=""s2"" server=""https://gis.example/arcgis/rest/services/Roads/MapServer"" /></map-collection>
  <overview><ov-displayextent /><ags-onpremise-service id-mapservice=""o1"" server=""https://gis.example/arcgis/rest/services/Overview/MapServer"" /></overview></map-elements>");

            // as the user-management synchronisation and the bulk project loader read them
            var services = new BralemexSchemaGisServicesService().GetXmlServicesListForUmdb(project.BralemexSchema, project.XmlModel.XMLDocument, true, true, true);

            Assert.AreEqual(new[] { "s2", "s1", "o1" }, services.Select(s => s.ServiceId).ToArray());
            Assert.AreEqual("overview/ags-onpremise-service", services.Last().ParentName);
        }

        [Test]
        public void UpgradingAVersion107ProjectGivesTheMapExportToolTheGpServiceOfTheGeometryServer()
        {
            var project = Open(LoadXsd("107.0"), "p1", Reference, "<map-elements>" + Geometry + "</map-elements><tools><tool-mapexport /></tools>");

            Assert.IsTrue(project.GetProjectTransformer().TransformToNew(profile, project, TransformTrigger.ON_OPEN).HasChanges);

            // the service folder of the geometry server, normalised: the normalised url's attribute
            // has the server's name
            var gpService = project.XmlModel.XMLDocument.EvaluateXPathSingleElement("//tool-mapexport/ags-rest-gpservice");
            Assert.AreEqual("https://gis.example/arcgis/rest/services/utilities/geometry", gpService.GetAttribute("server"));
        }

        [Test]
        public void UpgradingAVersion107ProjectGivesThePdfExportToolTheGpServiceOfTheGeometryServer()
        {
            var schema = Schema.Replace(@"name=""tool-mapexport""", @"name=""tool-print""");
            var project = Open(LoadXsd("107.0", schema), "p1", Reference, "<map-elements>" + Geometry + "</map-elements><tools><tool-print /></tools>");

            Assert.IsTrue(project.GetProjectTransformer().TransformToNew(profile, project, TransformTrigger.ON_OPEN).HasChanges);

            var gpService = project.XmlModel.XMLDocument.EvaluateXPathSingleElement("//tool-print/ags-rest-gpservice");
            Assert.AreEqual("https://gis.example/arcgis/rest/services/utilities/geometry", gpService.GetAttribute("server"));
        }

        [Test]
        public void AddAllProjectTilesAddsATileForEachProjectInfoThatHasNone()
        {
            var project = Open(LoadXsd("108.1"), "p1", Reference, @"<project-infos><project-info id-project-info=""a"" /><project-info id-project-info=""b"" /></project-infos>
  <landing-page-project-tiles><landing-page-project-tile ref-project-info=""a"" /></landing-page-project-tiles>");
            var tiles = project.XmlModel.XMLDocument.EvaluateXPathSingleElement("//landing-page-project-tiles");

            var added = new BralemexSchemaProjectService().AddAllProjectTiles(project, tiles, BralemexSchemaConstants.ELEMENT_SEARCH_LANDING_PAGE_PROJECT_TILE, "de", directory);

            Assert.AreEqual(1, added);
            CollectionAssert.AreEquivalent(new[] { "a", "b" }, tiles.Children.Select(t => t.GetAttribute("ref-project-info")));
        }
    }
}
