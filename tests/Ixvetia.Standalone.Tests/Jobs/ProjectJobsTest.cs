using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using Caliburn.Micro;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.ArcGisApi.WcfService.HttpService;
using Ixvetia.ArcGisApi.WcfService.HttpService.Services;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.EditAllCommonGroundProjectList;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Component.ProjectConfiguration.Models;
using Ixvetia.Standalone.DI;
using Ixvetia.Standalone.Shared.Wizard.MapService.Model;
using Ixvetia.UmDb;
using Ixvetia.WebOffice.Rest.Tests;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Validation;
using Ixvetia.XmlModel.XmlCommonGround;
using Moq;
using NUnit.Framework;
using Unity;

namespace Ixvetia.Standalone.Tests.Jobs
{
    /// <summary>
    /// The project jobs of a program window, in the window's containers as IxvetiaBootstrapperCaliburn builds them in
    /// test mode: a project opened, edited and validated; the common ground of two projects; the window's HTTP
    /// connector. The window's project view model, its tree (XmlTreeViewModel) and the attribute list load WPF types
    /// under Mono, so each job starts at what they call: the project opened and loaded as the tree opens it, its nodes
    /// built by the window's tree service, attributes written as the attribute list writes them.
    /// </summary>
    [TestFixture]
    public class ProjectJobsTest : AppDirectoryFixture
    {
        private const string Schema = @"<?xml version=""1.0"" encoding=""utf-8""?>
<xs:schema xmlns:xs=""http://www.w3.org/2001/XMLSchema"">
  <xs:element name=""synxml""><xs:complexType><xs:sequence>
    <xs:element name=""webgis""><xs:complexType><xs:sequence>
      <xs:element name=""map-collection""><xs:complexType><xs:choice maxOccurs=""unbounded"">
        <xs:element name=""ags-onpremise-service""><xs:complexType>
          <xs:attribute name=""id-mapservice"" type=""text"" /><xs:attribute name=""server"" type=""text"" />
        </xs:complexType></xs:element>
      </xs:choice><xs:attribute name=""ref-mapservice"" type=""text"" /></xs:complexType></xs:element>
    </xs:sequence></xs:complexType></xs:element>
    <xs:element name=""internal""><xs:complexType><xs:sequence>
      <xs:element name=""layerid-list""><xs:complexType><xs:choice minOccurs=""0"" maxOccurs=""unbounded"">
        <xs:element name=""layerid-mapping""><xs:complexType>
          <xs:attribute name=""layerid-mapping"" type=""text"" /><xs:attribute name=""layer-identifier"" type=""text"" />
          <xs:attribute name=""ref-mapservice"" type=""text"" />
        </xs:complexType></xs:element>
      </xs:choice></xs:complexType></xs:element>
    </xs:sequence></xs:complexType></xs:element>
  </xs:sequence><xs:attribute name=""version"" type=""text"" default=""108.1"" /></xs:complexType></xs:element>
  <xs:simpleType name=""text""><xs:restriction base=""xs:string"" /></xs:simpleType>
</xs:schema>";

        private const string Project = @"<?xml version=""1.0"" encoding=""utf-8""?>
<synxml xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xsi:noNamespaceSchemaLocation=""project-configuration"" version=""108.1"">
  <webgis><map-collection ref-mapservice=""m1"">
    <ags-onpremise-service id-mapservice=""m1"" server=""https://gis.example/arcgis/rest/services/roads/MapServer"" />
  </map-collection></webgis>
  <internal><layerid-list>
    <layerid-mapping layerid-mapping=""l1"" layer-identifier=""axis"" ref-mapservice=""m1"" />
    <layerid-mapping layerid-mapping=""l2"" layer-identifier=""bridge"" ref-mapservice=""m1"" />
  </layerid-list></internal>
</synxml>";

        private IUnityContainer _shell;
        private ConfigurationProfile _profile;
        private ProjectConfigurationDatabase _database;

        [SetUp]
        public void BuildWindow()
        {
            Configuration.IsTestMode = true;
            Configuration.Init(Configuration.ProgramType.IxvetiaStandalone);
            var factory = new TestContainerFactory();
            var application = factory.CreateApplicationContainer();
            application.RegisterInstance(new Mock<IWindowManager>().Object);
            _shell = factory.CreateShellContainer(application);

            // the profile's project folder with its schema, loaded as ShellManagerService.UpdateXsdFile loads it
            _profile = _shell.Resolve<ConfigurationProfile>();
            _profile.WOProjectPath = Path.Combine(TempDirectory, "projects");
            Directory.CreateDirectory(_profile.WOProjectPath);
            File.WriteAllText(Path.Combine(_profile.WOProjectPath, BralemexSchemaConstants.SCHEMA_PROJECT_CONFIGURATION), Schema);
            _database = _shell.Resolve<ProjectConfigurationDatabase>();
            Assert.IsTrue(_database.SetXsdDirectory(_shell.Resolve<IFileSystem>(), _profile.WOProjectPath, e => Assert.Fail(e.Message), null, false));
        }

        [TearDown]
        public void NoTestMode() => Configuration.IsTestMode = false;

        private string WriteProject(string name)
        {
            var path = Path.Combine(_profile.WOProjectPath, name + ".xml");
            File.WriteAllText(path, Project);
            return path;
        }

        /// <summary>
        /// Opened and loaded as XmlTreeViewModel opens a file (the common ground by its fixed name).
        /// </summary>
        private IProjectConfiguration Open(string path)
        {
            var project = _database.OpenProjectConfiguration(path, _shell.Resolve<CommonGroundProjectConfigurationContainer>().CommonGroundProjectConfiguration);
            project.Load(_database.XsdModelBase, _shell.Resolve<IXmlCache>(), (file, e) => Assert.Fail(e.Message), () => { });
            return project;
        }

        /// <summary>
        /// Job: open a project, edit an attribute, and the validation that the edit requests reports, through the
        /// custom validators, the mapped layer that the project's connected map lacks. Saving and closing go through
        /// XmlTreeViewModel (WPF under Mono) and are followed through the code.
        /// </summary>
        [Test]
        public void AnEditedProjectIsValidatedAndTheCustomValidatorsReportAMappedLayerItsConnectedMapLacks()
        {
            var project = Open(WriteProject("p1"));
            var root = _shell.Resolve<XmlTreeViewService>().CreateXmlTreeModelElementRootElement(project);
            // a map connected to the project's service m1 by the window's connection manager, as a connector's map is;
            // the connection serves no table of contents, so none of m1's mapped layers is in the map
            var connection = new Mock<IWcfConnection>();
            connection.Setup(c => c.ConnectorType).Returns(ConnectorType.ArcMap);
            var mapping = new EsriConnectorProjectConnectionServiceMapping(_shell.Resolve<IEventAggregator>(), _profile, _shell.Resolve<UserManagementService>(),
                project, _shell.Resolve<BralemexSchemaGisServicesService>(), "m1", null, null, true, false, new Map { Id = Guid.NewGuid(), Name = "roads" }, connection.Object);
            _shell.Resolve<EsriConnectorProjectConnectionManager>().ConnectService(project, project.AbsolutePath, "m1", mapping);

            // the attribute list writes the value into the element and has the node request the validation
            var service = project.XmlModel.XMLDocument.EvaluateXPathSingleElement("//ags-onpremise-service");
            service.SetAttribute("server", "https://gis.example/arcgis/rest/services/roads2/MapServer");
            root.SearchXmlTreeModelElementByXmlElement(service).ValidateXmlAndReloadNamesInTree();

            // one warning for each of m1's two mapped layers
            Assert.That(() => project.XmlModel.Warnings.Count, Is.EqualTo(2).After(10000, 200));
            Assert.That(project.XmlModel.Warnings.Select(w => w.Category), Is.All.EqualTo(CategoryType.VALIDATION_WARNING_CATEGORY_MISSING_LAYER));
            Assert.IsEmpty(project.XmlModel.Errors);
        }

        /// <summary>
        /// Job: two projects opened together: their common ground is opened as the window's tree opens it, the
        /// projects are loaded into it as ShellManagerService.SetCommonGroundProjects loads them, and the list of the
        /// opened projects is set up as the shell sets it up once the tree is loaded; an attribute written into the
        /// common ground is synchronised back, as its tree synchronises an attribute written in the attribute list,
        /// to both projects, which the list then counts as changed. Their saving goes through XmlTreeViewProjectService,
        /// which names XmlTreeViewModel (WPF under Mono), and is followed through the code.
        /// </summary>
        [Test]
        public void AnEditOfTheCommonGroundOfTwoProjectsIsSynchronisedBackToBothAndMarksThemChanged()
        {
            var paths = new List<string> { WriteProject("p1"), WriteProject("p2") };
            var container = _shell.Resolve<CommonGroundProjectConfigurationContainer>();
            var commonGround = (CommonGroundProjectConfiguration)Open(CommonGroundProjectConfiguration.COMMON_GROUND_PROJECT);
            container.CommonGroundEventAggregator = _shell.Resolve<IEventAggregator>();
            Assert.IsTrue(container.CommonGroundProjectConfiguration.LoadProjects(_database.BralemexSchema.XsdModel, paths, _shell.Resolve<INotificationService>(), _profile));
            var list = _shell.Resolve<EditAllCommonGroundProjectListViewModel>();
            list.Reset();
            Assert.That(() => list.OpenedProjects.Count, Is.EqualTo(2).After(10000, 100));
            Assert.IsFalse(list.HasChanges);

            var server = "https://gis.example/arcgis/rest/services/roads2/MapServer";
            commonGround.XmlModel.XMLDocument.EvaluateXPathSingleElement("//ags-onpremise-service").SetAttribute("server", server);
            commonGround.SynchroniseToCommonGround().Wait();

            Assert.AreEqual(new[] { server, server }, commonGround.XmlCommonGroundService.OpenedProjects
                .Select(p => p.XmlModel.XMLDocument.EvaluateXPathSingleElement("//ags-onpremise-service").GetAttribute("server")).ToArray());
            Assert.IsTrue(list.OpenedProjects.All(p => p.HasChanges));
            Assert.IsTrue(list.HasChanges);
        }

        /// <summary>
        /// Job: the window's HTTP connector, which ShellManagerService.LoadNewProject resolves from the window's
        /// container and the window's ProjectViewModel registers itself with (a mock message handler stands in for the
        /// WPF view model), is the one the window's connection manager synchronises the project's maps with: it takes
        /// the project's services as the manager hands them over (its RefreshHttpServices, over a WCF client; under Mono
        /// the connector's host does not open, so the test hands them to the connector's service manager itself) and
        /// synchronises their maps through the profile's WebOffice REST endpoint (here on 127.0.0.1).
        /// </summary>
        [Test]
        public void TheWindowsHttpConnectorIsTheOneItsConnectionManagerSynchronisesTheProjectsMapsWith()
        {
            using (var webOffice = new LocalWebOffice(r => new LocalWebOffice.Reply
                       { Body = "{\"name\":\"roads\",\"layers\":[{\"name\":\"axis\",\"fields\":[{\"name\":\"OBJECTID\",\"type\":\"esriFieldTypeOID\"}]}]}" }))
            {
                var project = Open(WriteProject("p1"));
                _profile.WOUrl = webOffice.BaseUrl.Substring(0, webOffice.BaseUrl.Length - "rest/".Length);
                var connector = _shell.Resolve<WcfServerHttpService>();
                connector.RegisterModel(new Mock<IMessageHandler>().Object);
                var manager = _shell.Resolve<EsriConnectorProjectConnectionManager>();
                Assert.AreSame(connector, manager.WcfServerHttpService);

                var services = manager.BralemexSchemaGisServicesService.GetServices(_profile.ProjectLanguage, project.XsdModel, project.XmlModel.XMLDocument, false, false, null, false, false)
                    .Select(s => new EsriHttpServiceInfoFactory().GetHttpService(s.Value)).OfType<BaseServiceInfo>().ToList();
                new ServiceManagerService(manager.WcfServerHttpService.ApiInstance).RenewServiceList(_profile, services, false);

                var maps = connector.ApiInstance.GetSynchronisedMapModelAsync(false).Result;
                Assert.That(() => maps.Single().Layers.Select(l => l.DisplayName).FirstOrDefault(), Is.EqualTo("axis").After(10000, 100));
                // the project's service m1, asked of the WebOffice
                Assert.AreEqual("/rest/webauthor/arcgis-services/https://gis.example/arcgis/rest/services/roads/MapServer", webOffice.Requests.First().Path);
            }
        }
    }
}
