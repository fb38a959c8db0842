using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.MessageHandler;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.ArcGisApi.WcfService.HttpService;
using Ixvetia.ArcGisApi.WcfService.HttpService.Services;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.EditAllCommonGroundProjectList;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Component.ProjectConfiguration.Models;
using Ixvetia.Standalone.Shared.Wizard.MapService.Model;
using Ixvetia.UmDb;
using Ixvetia.WebOffice.Rest.Tests;
using Ixvetia.XmlModel;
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
    public class ProjectJobsTest : ProjectWindowFixture
    {
        /// <summary>
        /// The window fixture's project with two layers mapped to its service m1.
        /// </summary>
        private static readonly string MappedProject = Project.Replace("</synxml>", @"<internal><layerid-list>
    <layerid-mapping layerid-mapping=""l1"" layer-identifier=""axis"" ref-mapservice=""m1"" />
    <layerid-mapping layerid-mapping=""l2"" layer-identifier=""bridge"" ref-mapservice=""m1"" />
  </layerid-list></internal>
</synxml>");

        /// <summary>
        /// Job: open a project, edit an attribute, and the validation that the edit requests reports, through the
        /// custom validators, the mapped layer that the project's connected map lacks. Saving and closing go through
        /// XmlTreeViewModel (WPF under Mono) and are followed through the code.
        /// </summary>
        [Test]
        public void AnEditedProjectIsValidatedAndTheCustomValidatorsReportAMappedLayerItsConnectedMapLacks()
        {
            var project = OpenProject("p1", MappedProject);
            var root = Shell.Resolve<XmlTreeViewService>().CreateXmlTreeModelElementRootElement(project);
            // a map connected to the project's service m1 by the window's connection manager, as a connector's map is;
            // the connection serves no table of contents, so none of m1's mapped layers is in the map
            var connection = new Mock<IWcfConnection>();
            connection.Setup(c => c.ConnectorType).Returns(ConnectorType.ArcMap);
            var mapping = new EsriConnectorProjectConnectionServiceMapping(Shell.Resolve<IEventAggregator>(), Profile, Shell.Resolve<UserManagementService>(),
                project, Shell.Resolve<BralemexSchemaGisServicesService>(), "m1", null, null, true, false, new Map { Id = Guid.NewGuid(), Name = "roads" }, connection.Object);
            Shell.Resolve<EsriConnectorProjectConnectionManager>().ConnectService(project, project.AbsolutePath, "m1", mapping);

            // the attribute list writes the value into the element and has the node request the validation
            var service = project.XmlModel.XMLDocument.EvaluateXPathSingleElement("//ags-onpremise-service[@id-mapservice='m1']");
            service.SetAttribute("server", "http://gis.example/arcgis/rest/services/roads2/MapServer");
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
            var container = Shell.Resolve<CommonGroundProjectConfigurationContainer>();
            var commonGround = (CommonGroundProjectConfiguration)Database.OpenProjectConfiguration(CommonGroundProjectConfiguration.COMMON_GROUND_PROJECT, container.CommonGroundProjectConfiguration);
            commonGround.Load(Database.XsdModelBase, Shell.Resolve<IXmlCache>(), (file, e) => Assert.Fail(e.Message), () => { });
            container.CommonGroundEventAggregator = Shell.Resolve<IEventAggregator>();
            Assert.IsTrue(container.CommonGroundProjectConfiguration.LoadProjects(Database.BralemexSchema.XsdModel, paths, Shell.Resolve<INotificationService>(), Profile));
            var list = Shell.Resolve<EditAllCommonGroundProjectListViewModel>();
            list.Reset();
            Assert.That(() => list.OpenedProjects.Count, Is.EqualTo(2).After(10000, 100));
            Assert.IsFalse(list.HasChanges);

            var server = "http://gis.example/arcgis/rest/services/roads2/MapServer";
            commonGround.XmlModel.XMLDocument.EvaluateXPathSingleElement("//ags-onpremise-service[@id-mapservice='m1']").SetAttribute("server", server);
            commonGround.SynchroniseToCommonGround().Wait();

            Assert.AreEqual(new[] { server, server }, commonGround.XmlCommonGroundService.OpenedProjects
                .Select(p => p.XmlModel.XMLDocument.EvaluateXPathSingleElement("//ags-onpremise-service[@id-mapservice='m1']").GetAttribute("server")).ToArray());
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
                var project = OpenProject("p1");
                Profile.WOUrl = webOffice.BaseUrl.Substring(0, webOffice.BaseUrl.Length - "rest/".Length);
                var connector = Shell.Resolve<WcfServerHttpService>();
                connector.RegisterModel(new Mock<IMessageHandler>().Object);
                var manager = Shell.Resolve<EsriConnectorProjectConnectionManager>();
                Assert.AreSame(connector, manager.WcfServerHttpService);

                var services = manager.BralemexSchemaGisServicesService.GetServices(Profile.ProjectLanguage, project.XsdModel, project.XmlModel.XMLDocument, false, false, null, false, false)
                    .Select(s => new EsriHttpServiceInfoFactory().GetHttpService(s.Value)).OfType<BaseServiceInfo>().ToList();
                new ServiceManagerService(manager.WcfServerHttpService.ApiInstance).RenewServiceList(Profile, services, false);

                var maps = connector.ApiInstance.GetSynchronisedMapModelAsync(false).Result;
                // the project's two services, each asked of the WebOffice and served as the map it reports
                Assert.That(() => { lock (maps.SyncRoot) return maps.Select(m => m.Layers.FirstOrDefault()?.DisplayName).ToList(); },
                    Is.EqualTo(new[] { "axis", "axis" }).After(10000, 100));
                lock (webOffice.Requests)
                {
                    CollectionAssert.AreEquivalent(new[] { "roads", "rivers" }.Select(n => $"/rest/webauthor/arcgis-services/http://gis.example/arcgis/rest/services/{n}/MapServer"),
                        webOffice.Requests.Select(r => r.Path).Distinct());
                }
            }
        }
    }
}
