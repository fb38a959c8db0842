/*
 * Each test gets a freshly built set of containers in test mode, with the schema written into a
 * temporary project folder and loaded into the project database. Projects are written as files
 * into that folder and opened from there. The order in BuildWindow matters: test mode is switched
 * on before Configuration.Init and the container factory run, and the window manager mock goes
 * into the application container before the shell container is built from it. TearDown switches
 * test mode off again because the flag is static and would otherwise leak into later tests.
 */
using System.IO;
using System.IO.Abstractions;
using Caliburn.Micro;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.DI;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Moq;
using NUnit.Framework;
using Unity;

namespace Ixvetia.Standalone.Tests.Jobs
{
    /// <summary>
    /// A program window as IxvetiaBootstrapperCaliburn builds it in test mode (TestContainerFactory; a mock window
    /// manager in place of the WPF one), whose profile's project folder holds the test's own small schema, loaded as
    /// ShellManagerService.UpdateXsdFile loads it (a test class may give its own, ProjectSchema); projects are opened as
    /// XmlTreeViewModel opens them.
    /// </summary>
    public abstract class ProjectWindowFixture : AppDirectoryFixture
    {
        /// <summary>
        /// The key mapserviceKey makes each id-mapservice unique within a map-collection, and the
        /// keyref makes an overview-map's ref-mapservice name one of those services. An
        /// overview-map pointing at an absent service therefore fails validation. The internal
        /// section is optional and may hold zero or more layerid-mapping elements, so a test can
        /// add mapped layers to Project without breaking it.
        /// </summary>
        protected const string Schema = @"<?xml version=""1.0"" encoding=""utf-8""?>
<xs:schema xmlns:xs=""http://www.w3.org/2001/XMLSchema"">
  <xs:element name=""synxml"">
    <xs:complexType>
      <xs:sequence>
        <xs:element name=""common""><xs:complexType><xs:sequence>
          <xs:element name=""project""><xs:complexType><xs:sequence>
            <xs:element name=""name""><xs:complexType><xs:sequence>
              <xs:element name=""resource"" maxOccurs=""unbounded""><xs:complexType>
                <xs:attribute name=""ref-locale"" type=""textType"" /><xs:attribute name=""value"" type=""textType"" />
              </xs:complexType></xs:element>
            </xs:sequence></xs:complexType></xs:element>
          </xs:sequence>
            <xs:attribute name=""templatepath"" type=""textType"" /><xs:attribute name=""homepage"" type=""textType"" />
            <xs:attribute name=""legend-href"" type=""textType"" />
          </xs:complexType></xs:element>
        </xs:sequence></xs:complexType></xs:element>
        <xs:element name=""webgis""><xs:complexType><xs:sequence>
          <xs:element name=""tools""><xs:complexType><xs:sequence>
            <xs:element name=""tool-search""><xs:complexType /></xs:element><xs:element name=""tool-print"" minOccurs=""0""><xs:complexType /></xs:element>
          </xs:sequence></xs:complexType></xs:element>
          <xs:element name=""map-collection""><xs:complexType><xs:sequence>
            <xs:element name=""ags-onpremise-service"" maxOccurs=""unbounded""><xs:complexType>
              <xs:attribute name=""id-mapservice"" type=""textType"" /><xs:attribute name=""server"" type=""textType"" />
              <xs:attribute name=""username"" type=""textType"" /><xs:attribute name=""pwd"" type=""textType"" />
            </xs:complexType></xs:element>
            <xs:element name=""overview-map"" minOccurs=""0""><xs:complexType><xs:attribute name=""ref-mapservice"" type=""textType"" /></xs:complexType></xs:element>
          </xs:sequence><xs:attribute name=""ref-mapservice"" type=""textType"" /></xs:complexType>
            <xs:key name=""mapserviceKey""><xs:selector xpath=""ags-onpremise-service"" /><xs:field xpath=""@id-mapservice"" /></xs:key>
            <xs:keyref name=""overviewMapserviceRef"" refer=""mapserviceKey""><xs:selector xpath=""overview-map"" /><xs:field xpath=""@ref-mapservice"" /></xs:keyref>
          </xs:element>
        </xs:sequence></xs:complexType></xs:element>
        <xs:element name=""internal"" minOccurs=""0""><xs:complexType><xs:sequence>
          <xs:element name=""layerid-list""><xs:complexType><xs:sequence>
            <xs:element name=""layerid-mapping"" minOccurs=""0"" maxOccurs=""unbounded""><xs:complexType>
              <xs:attribute name=""layerid-mapping"" type=""textType"" /><xs:attribute name=""layer-identifier"" type=""textType"" />
              <xs:attribute name=""ref-mapservice"" type=""textType"" /><xs:attribute name=""is-feature"" type=""textType"" />
              <xs:attribute name=""is-table"" type=""textType"" /><xs:attribute name=""is-group"" type=""textType"" />
              <xs:attribute name=""is-annotation"" type=""textType"" />
            </xs:complexType></xs:element>
          </xs:sequence></xs:complexType></xs:element>
        </xs:sequence></xs:complexType></xs:element>
      </xs:sequence>
    </xs:complexType>
  </xs:element>
  <xs:simpleType name=""textType""><xs:restriction base=""xs:string"" /></xs:simpleType>
  <xs:simpleType name=""export-output-filetype-list""><xs:restriction base=""xs:string""><xs:enumeration value=""pdf"" /><xs:enumeration value=""png"" /></xs:restriction></xs:simpleType>
</xs:schema>";

        /// <summary>
        /// Valid against Schema: its overview-map names m2, which exists, and there is no internal
        /// section. Tests build variants with string.Replace on "&lt;/synxml&gt;" or
        /// "&lt;tools&gt;", and each of these appears exactly once here.
        /// </summary>
        protected const string Project = @"<?xml version=""1.0"" encoding=""utf-8""?>
<synxml xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xsi:noNamespaceSchemaLocation=""project-configuration"">
  <common><project templatepath=""D:\print\templates"" homepage=""https://www.example.org/roads"" legend-href=""legend/roads.html""><name><resource ref-locale=""en"" value=""Roads and rivers"" /></name></project></common>
  <webgis>
    <tools><tool-search /><tool-print /></tools>
    <map-collection ref-mapservice=""m1"">
      <ags-onpremise-service id-mapservice=""m1"" server=""http://gis.example/arcgis/rest/services/roads/MapServer"" />
      <ags-onpremise-service id-mapservice=""m2"" server=""http://gis.example/arcgis/rest/services/rivers/MapServer"" username=""viewer"" />
      <overview-map ref-mapservice=""m2"" />
    </map-collection>
  </webgis>
</synxml>";

        /// <summary>
        /// Whatever this returns is written into the project folder in BuildWindow before
        /// SetXsdDirectory reads it, so an override changes the schema for every project the test
        /// opens.
        /// </summary>
        protected virtual string ProjectSchema => Schema;

        /// <summary>
        /// The shell container is created from the application container and is where every test
        /// resolves its services; it is rebuilt for each test.
        /// </summary>
        protected IUnityContainer Shell { get; private set; }
        protected Mock<IWindowManager> WindowManager { get; private set; }
        protected ConfigurationProfile Profile { get; private set; }
        protected ProjectConfigurationDatabase Database { get; private set; }

        /// <summary>
        /// Runs before each test, so no profile, database or container state carries over from one
        /// test to the next.
        /// </summary>
        [SetUp]
        public void BuildWindow()
        {
            // Set before Init and the factory so both see test mode.
            Configuration.IsTestMode = true;
            Configuration.Init(Configuration.ProgramType.IxvetiaStandalone);
            var factory = new TestContainerFactory();
            var application = factory.CreateApplicationContainer();
            WindowManager = new Mock<IWindowManager>();
            // Registered in the application container before CreateShellContainer is called with
            // it, so the mock is already in place when the shell container is built.
            application.RegisterInstance(WindowManager.Object);
            Shell = factory.CreateShellContainer(application);

            Profile = Shell.Resolve<ConfigurationProfile>();
            // The same folder WriteProject writes into and
            // ProjectConfigurationDatabase.GetProjectsToOpen lists; it lives under the fixture's
            // TempDirectory.
            Profile.WOProjectPath = Path.Combine(TempDirectory, "projects");
            Directory.CreateDirectory(Profile.WOProjectPath);
            File.WriteAllText(Path.Combine(Profile.WOProjectPath, BralemexSchemaConstants.SCHEMA_PROJECT_CONFIGURATION), ProjectSchema);
            Database = Shell.Resolve<ProjectConfigurationDatabase>();
            // SetXsdDirectory's result is asserted, and its error callback fails the test on any
            // reported error, so a schema that does not load stops the test here.
            Assert.IsTrue(Database.SetXsdDirectory(Shell.Resolve<IFileSystem>(), Profile.WOProjectPath, e => Assert.Fail(e.Message), null, false));
        }

        /// <summary>
        /// Configuration.IsTestMode is static, so it must be cleared after each test.
        /// </summary>
        [TearDown]
        public void NoTestMode() => Configuration.IsTestMode = false;

        /// <summary>
        /// Writes name + ".xml" into the project folder, overwriting any earlier file of that name,
        /// and returns the full path; the content defaults to Project.
        /// </summary>
        protected string WriteProject(string name, string xml = Project)
        {
            string path = Path.Combine(Profile.WOProjectPath, name + ".xml");
            File.WriteAllText(path, xml);
            return path;
        }

        /// <summary>
        /// Opens and loads the project as XmlTreeViewModel.LoadProjectConfiguration does.
        /// </summary>
        protected IProjectConfiguration OpenProject(string name, string xml = Project)
        {
            // The file is written first and then opened by its path; any load error fails the test
            // through Assert.Fail, and the last callback does nothing.
            var project = Database.OpenProjectConfiguration(WriteProject(name, xml));
            project.Load(Database.XsdModelBase, Shell.Resolve<IXmlCache>(), (file, e) => Assert.Fail(e.Message), () => { });
            return project;
        }
    }
}
