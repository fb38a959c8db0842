/*
 * Registers the services of one shell container. Container-controlled types live once per
 * container, and because this runs on each shell child container, every shell gets its own
 * instances, while transient types are built anew on each resolve. The configuration profile is
 * loaded and registered first, then file system, event, dispatch, HTTP, schema, project and tree
 * services, the XML cache and history, the user management group wired by property injection, and
 * last a factory exposing one property of the connection manager.
 */
using System.IO.Abstractions;
using Caliburn.Micro;
using Unity;
using Unity.Extension;
using Unity.Injection;
using Unity.Lifetime;
using Ixvetia.ArcGisApi.WcfService.HttpService;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Shared.XmlAdapter.History.Service;
using Ixvetia.Standalone.Component.ProjectConfiguration.Service;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.Standalone.Shared.Keyboard;
using Ixvetia.UmDb;
using Ixvetia.WebOffice;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shell.Service;
using Ixvetia.Standalone.Shell.Services;
using Ixvetia.Standalone.Component.ProjectConfiguration;

namespace Ixvetia.Standalone.DI.Modules.Shell
{
    /// <summary>
    /// Registers services used by the shell.
    /// </summary>
    internal class ShellServiceModule : UnityContainerExtension
    {
        protected override void Initialize()
        {
            // Loads the configuration profile once, while this shell container is being set up,
            // not on each resolve.
            RegisterConfig();

            Container.RegisterType<IFileSystem, FileSystem>(new ContainerControlledLifetimeManager());
            // Transient, so every consumer gets its own keyboard and mouse service instance.
            Container.RegisterType<IKeyboardMouseService, KeyboardMouseService>(new TransientLifetimeManager());
            Container.RegisterType<IEventAggregator, EventAggregator>(new ContainerControlledLifetimeManager());
            // the window's one aggregator also under its class (TakeTocFromServiceViewModel takes the class)
            Container.RegisterType<EventAggregator>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IUIThreadDispatcher, UIThreadDispatcher>(new ContainerControlledLifetimeManager());

            // The services from here to ShellManagerService are one instance per shell, apart from
            // the transient HTTP and file dialog services.
            Container.RegisterType<WcfServerHttpService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ReloadElementNamePropertiesService>(new ContainerControlledLifetimeManager());
            // Transient, so each consumer gets a separate HTTP service, while the WCF server HTTP
            // service above is shared within the shell.
            Container.RegisterType<IHttpService, HttpService>(new TransientLifetimeManager());
            Container.RegisterType<IBribeRoService, BribeRoService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<BralemexSchemaGisServicesService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<BralemexSchemaLayerLayerGroupService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<EsriConnectorProjectEventServiceToc>(new ContainerControlledLifetimeManager());
            Container.RegisterType<EsriConnectorProjectEventServiceCommon>(new ContainerControlledLifetimeManager());
            Container.RegisterType<EsriConnectorProjectConnectionManager>(new ContainerControlledLifetimeManager());
            // Transient like the keyboard service; ShellTestModule replaces it with a single mock
            // instance.
            Container.RegisterType<IFileDialogsService, FileDialogs>(new TransientLifetimeManager());
            Container.RegisterType<ProjectService>(new ContainerControlledLifetimeManager());
            Container.RegisterType<ShellManagerService>(new ContainerControlledLifetimeManager());

            // Each resolve of these tree view helpers builds a new object.
            Container.RegisterType<XmlTreeViewCommonGroundService>(new TransientLifetimeManager());
            Container.RegisterType<XmlTreeViewSelectionService>(new TransientLifetimeManager());
            Container.RegisterType<SettingsActionService>(new TransientLifetimeManager());
            Container.RegisterType<XmlTreeViewService>(new TransientLifetimeManager());

            // The XML cache and the element history are one instance per shell, shared by every
            // service that takes the interface.
            Container.RegisterType<IXmlCache, XmlCache>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IXmlElementHistoryService, XmlElementHistoryService>(new ContainerControlledLifetimeManager());
            // the tree's delete and move group their changes on the window's history (XmlTreeViewService takes the class)
            Container.RegisterType<XmlElementHistoryService>(new ContainerControlledLifetimeManager());

            // the service's concrete properties are the registered (interface) services, not new instances
            Container.RegisterType<UserManagementService>(new ContainerControlledLifetimeManager(),
                new InjectionProperty(nameof(UserManagementService.ConnectionService), new ResolvedParameter<IUserManagementConnection>()),
                new InjectionProperty(nameof(UserManagementService.ImportExportService), new ResolvedParameter<IUserManagementImportExport>()),
                new InjectionProperty(nameof(UserManagementService.UserManagementLayerService), new ResolvedParameter<IUserManagementLayer>()),
                new InjectionProperty(nameof(UserManagementService.UserManagementInformationService), new ResolvedParameter<IUserManagementInformation>()),
                new InjectionProperty(nameof(UserManagementService.UserManagementStagingService), new ResolvedParameter<IUserManagementStaging>()));
            // The interfaces injected into UserManagementService are singletons in this container,
            // so its properties and any other consumer of those interfaces share one instance
            // each.
            Container.RegisterType<IUserManagementLayer, UserManagementLayer>(new ContainerControlledLifetimeManager());
            // Registered only under its class, not under an interface.
            Container.RegisterType<UserManagementSynchronisation>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IUserManagementStaging, UserManagementStaging>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IUserManagementInformation, UserManagementInformation>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IUserManagementImportExport, UserManagementImportExport>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IUserManagementConnection, UserManagementConnection>(new ContainerControlledLifetimeManager());

            // Resolving the decorator first resolves or creates the connection manager singleton
            // and returns its EsriConnectorProjectConnectionManagerConnectorInformation value; the
            // container-controlled lifetime then caches that first value, so a later change to the
            // property is not seen by new resolves.
            Container.RegisterFactory<IConnectorInformationDecorator>(
                c => c.Resolve<EsriConnectorProjectConnectionManager>().EsriConnectorProjectConnectionManagerConnectorInformation,
                new ContainerControlledLifetimeManager());
        }

        /// <summary>
        /// Registers the profile under the declared return type of
        /// Configuration.LoadConfigurationProfile, plus the project configuration database as a
        /// shell singleton.
        /// </summary>
        private void RegisterConfig()
        {
            Container.RegisterInstance(Configuration.LoadConfigurationProfile(), new ContainerControlledLifetimeManager());
            Container.RegisterType<ProjectConfigurationDatabase>(new ContainerControlledLifetimeManager());
        }
    }
}
