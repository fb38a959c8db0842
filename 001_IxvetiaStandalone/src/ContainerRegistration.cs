/*
 * Sets up Unity dependency injection for the standalone Caliburn.Micro application at two levels.
 * RegisterApplication fills one shared container with application-wide services such as the window
 * manager, notifications, dialogs, the WCF connection manager and the common-ground configuration.
 * RegisterWindow fills a second container with the services, view models and wizards resolved from
 * it, and copies several objects out of the shared container as instances. Because of that
 * copying, RegisterApplication must run on the shared container first. Every registration is
 * guarded by IsRegistered, so anything already present, such as a test double registered
 * beforehand, is kept, and calling either method again adds nothing new. The isMockTesting flag
 * swaps interactive services for test mock types.
 */
using System;
using System.IO.Abstractions;
using Caliburn.Micro;
using Unity;
using Unity.Lifetime;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.ArcGisApi.WcfService.HttpService;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.NotificationService.Services;
using Ixvetia.Standalone.Component.ArcGISServerManager;
using Ixvetia.Standalone.Component.AddLayerAssistant;
using Ixvetia.Standalone.Component.CheckAllProjects;
using Ixvetia.Standalone.Component.CreateApplicationProfileWizard;
using Ixvetia.Standalone.Component.CreateProjectWizard;
using Ixvetia.Standalone.Component.CreateServiceAssistant;
using Ixvetia.Standalone.Component.CreateSupportPackage;
using Ixvetia.Standalone.Component.DeveloperPlayground;
using Ixvetia.Standalone.Component.EditAllCommonGroundProjectList;
using Ixvetia.Standalone.Component.EditLayersWizard;
using Ixvetia.Standalone.Component.ExtentDialog;
using Ixvetia.Standalone.Component.FullTextSearchWizard;
using Ixvetia.Standalone.Component.IntegrationWizard;
using Ixvetia.Standalone.Component.LayerTableMapping;
using Ixvetia.Standalone.Component.MapServiceConnectionReplacement;
using Ixvetia.Standalone.Component.MissingSearchfieldIndices;
using Ixvetia.Standalone.Component.PasswordEncryptionTool;
using Ixvetia.Standalone.Component.Portal;
using Ixvetia.Standalone.Component.Portal.Service;
using Ixvetia.Standalone.Component.PortalWebMaps;
using Ixvetia.Standalone.Component.PrintTemplateWizard;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Component.ProjectConfiguration.AddArcGisServiceByWizard;
using Ixvetia.Standalone.Component.ProjectConfiguration.DeleteReferences;
using Ixvetia.Standalone.Component.ProjectConfiguration.Models;
using Ixvetia.Standalone.Component.ProjectConfiguration.Service;
using Ixvetia.Standalone.Component.ProjectConfiguration.TakeTocFromService;
using Ixvetia.Standalone.Component.ProjectPublished;
using Ixvetia.Standalone.Component.SelectIdentifyLayerWizard;
using Ixvetia.Standalone.Component.SelectQueryLayerWizard;
using Ixvetia.Standalone.Component.SetWebOfficeTexts;
using Ixvetia.Standalone.Component.ShowElementAttributeLocation;
using Ixvetia.Standalone.Component.TranslateLanguages;
using Ixvetia.Standalone.Component.UmdbInformation;
using Ixvetia.Standalone.Component.UmdbSettings;
using Ixvetia.Standalone.Component.UserManagementCleanupWizard;
using Ixvetia.Standalone.Component.UserManagementStaging;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Controls.LogFeedbackControl;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.Standalone.Shared.Keyboard;
using Ixvetia.Standalone.Shell;
using Ixvetia.Standalone.Shell.Service;
using Ixvetia.Translator;
using Ixvetia.UmDb;
using Ixvetia.WebOffice;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.XmlCommonGround;

namespace Ixvetia.Standalone
{
    /// <summary>
    /// Holds no state of its own; all effects land in the containers passed to its two methods.
    /// </summary>
    public class ContainerRegistration : IContainerRegistration
    {
        /// <summary>
        /// Registers window-level types into container, takes shared objects from sharedContainer,
        /// and registers the bootstrapper passed in. Only a few steps create objects right away:
        /// the configuration profile load, the resolves from sharedContainer and the connector
        /// information lookup. Everything else is built lazily on first resolve.
        /// ContainerControlledLifetimeManager returns one instance per container for the
        /// container's life. TransientLifetimeManager builds a new instance on every resolve.
        /// </summary>
        public void RegisterWindow(UnityContainer container, UnityContainer sharedContainer, IxvetiaBootstrapperCaliburn bootstrapper, bool isMockTesting)
        {
            // Registers the container as an instance of itself, so any type taking UnityContainer
            // as a constructor dependency receives this container. The externally controlled
            // lifetime keeps the container from treating itself as an owned instance it would
            // dispose.
            container.RegisterInstance(container, new ExternallyControlledLifetimeManager());
            if (!container.IsRegistered<IFileSystem>())
            {
                // One file-system abstraction per container. Registering it only when absent lets
                // a mock file system put in beforehand stay in place.
                container.RegisterType<IFileSystem, System.IO.Abstractions.FileSystem>(new ContainerControlledLifetimeManager());
            }
            if (!(container.IsRegistered<ConfigurationProfile>()))
            {
                // The profile is loaded eagerly, once per container, when RegisterWindow runs
                // rather than on first resolve, so any failure while loading surfaces from this
                // call.
                container.RegisterInstance(Configuration.LoadConfigurationProfile(null), new ContainerControlledLifetimeManager());
            }
            if (!(container.IsRegistered<ProjectPublishedViewModel>()))
            {
                // Transient: every resolve builds a fresh view model, so nothing carries over
                // between uses, unlike the singleton view models registered further down.
                container.RegisterType<ProjectPublishedViewModel, ProjectPublishedViewModel>(new TransientLifetimeManager());
            }
            if (!container.IsRegistered<LayerTableMappingViewModel>())
            {
                container.RegisterType<LayerTableMappingViewModel, LayerTableMappingViewModel>(new TransientLifetimeManager());
            }
            if (!(container.IsRegistered<IKeyboardMouseService>()))
            {
                // A real run gets a new KeyboardMouseService on each resolve. In mock testing one
                // TestMockKeyboard is shared per container, so code that resolves it twice sees
                // the same mock instance.
                if (!isMockTesting)
                {
                    container.RegisterType<IKeyboardMouseService, KeyboardMouseService>(new TransientLifetimeManager());
                }
                else
                {
                    container.RegisterType<IKeyboardMouseService, TestMockKeyboard>(new ContainerControlledLifetimeManager());
                }
            }
            if (!(container.IsRegistered<IEventAggregator>()))
            {
                // The aggregator is a singleton of this container, so every type resolved from it
                // publishes and subscribes through the same EventAggregator.
                container.RegisterType<IEventAggregator, EventAggregator>(new ContainerControlledLifetimeManager());
            }

            // Shared services from here on are resolved from sharedContainer and pinned into this
            // container as instances, so types resolved here receive the objects the shared
            // container holds. These resolves run immediately, so each type must be resolvable
            // from sharedContainer at this point.
            if (!(container.IsRegistered<IWindowManager>()))
            {
                // IxvetiaWindowManager is a singleton in the shared container, so every window
                // container set up here receives that same window manager.
                var windowManager = sharedContainer.Resolve<IWindowManager>();
                container.RegisterInstance(windowManager, new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<INotificationService>()))
            {
                // Receives the notification object created in RegisterApplication, either the
                // ToastNotificationService or the TestMockNotificationService.
                var windowManager = sharedContainer.Resolve<INotificationService>();
                container.RegisterInstance(windowManager, new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<IFileDialogsService>()))
            {
                // In a real run the shared container maps file dialogs as transient, so this
                // resolve creates a fresh FileDialogs, which then acts as this container's single
                // instance. In mock testing the shared TestMockFileDialogs singleton is reused.
                var fileDialogsionService = sharedContainer.Resolve<IFileDialogsService>();
                container.RegisterInstance(fileDialogsionService, new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<IMessageDialogService>()))
            {
                // Works like the file dialogs. A real run gets a new MessageDialogViewModel from
                // the shared container, which becomes this container's single instance; mock
                // testing reuses the shared TestMockMessageDialogService.
                var messageDialogService = sharedContainer.Resolve<IMessageDialogService>();
                container.RegisterInstance(messageDialogService, new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<IWcfConnectionManager>()))
            {
                // The WCF connection manager, the portals manager and the two common-ground
                // configuration objects below are singletons in the shared container, so every
                // window container receives the same instance of each.
                var wcfConnectionManager = sharedContainer.Resolve<IWcfConnectionManager>();
                container.RegisterInstance(wcfConnectionManager, new ContainerControlledLifetimeManager());
            }
            if (!(container.IsRegistered<PortalsManagerService>()))
            {
                var portalsManagerService = sharedContainer.Resolve<PortalsManagerService>();
                container.RegisterInstance(portalsManagerService, new ContainerControlledLifetimeManager());
            }
            if (!(container.IsRegistered<CommonGroundProjectConfiguration>()))
            {
                var configuration = sharedContainer.Resolve<CommonGroundProjectConfiguration>();
                container.RegisterInstance(configuration, new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<CommonGroundProjectConfigurationContainer>()))
            {
                var configuration = sharedContainer.Resolve<CommonGroundProjectConfigurationContainer>();
                container.RegisterInstance(configuration, new ContainerControlledLifetimeManager());
            }
            if (!container.IsRegistered<WcfServerHttpService>())
            {
                // With only a concrete type given, RegisterType maps the type to itself; here that
                // makes one lazily built instance per container.
                container.RegisterType<WcfServerHttpService>(new ContainerControlledLifetimeManager());
            }
            if (!container.IsRegistered<IUIThreadDispatcher>())
            {
                // One UIThreadDispatcher per container, created on first resolve.
                container.RegisterType<IUIThreadDispatcher, UIThreadDispatcher>(new ContainerControlledLifetimeManager());
            }
            if (!container.IsRegistered<MSTranslatorService>())
            {
                // RegisterApplication does not register MSTranslatorService, so this resolve
                // relies on Unity building the concrete class itself or on another registration in
                // sharedContainer. Whatever object comes back is held as this container's
                // instance.
                var msTranslatorService = sharedContainer.Resolve<MSTranslatorService>();
                container.RegisterInstance(msTranslatorService, new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<ReloadElementNamePropertiesService>()))
            {
                // Singleton per container, built lazily on first resolve.
                container.RegisterType<ReloadElementNamePropertiesService>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<IHttpService>()))
            {
                // Transient, so each consumer gets its own HttpService instance.
                container.RegisterType<IHttpService, HttpService>(new TransientLifetimeManager());
            }

            if (!(container.IsRegistered<IBribeRoService>()))
            {
                // This service and the user-management types below are each one instance per
                // container, so all classes resolving them from this container share one object of
                // each.
                container.RegisterType<IBribeRoService, BribeRoService>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<IUserManagementConnection>()))
            {
                container.RegisterType<IUserManagementConnection, UserManagementConnection>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<IUserManagementImportExport>()))
            {
                container.RegisterType<IUserManagementImportExport, UserManagementImportExport>(new ContainerControlledLifetimeManager());
            }
            if (!(container.IsRegistered<UserManagementInformation>()))
            {
                container.RegisterType<IUserManagementInformation, UserManagementInformation>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<IUserManagementStaging>()))
            {
                container.RegisterType<IUserManagementStaging, UserManagementStaging>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<UserManagementSynchronisation>()))
            {
                container.RegisterType<UserManagementSynchronisation, UserManagementSynchronisation>(new ContainerControlledLifetimeManager());
            }
            if (!(container.IsRegistered<IUserManagementLayer>()))
            {
                container.RegisterType<IUserManagementLayer, UserManagementLayer>(new ContainerControlledLifetimeManager());
            }
            if (!(container.IsRegistered<UserManagementService>()))
            {
                container.RegisterType<UserManagementService, UserManagementService>(new ContainerControlledLifetimeManager());
            }
            // Singleton view models and wizards from here on keep one object per container, so any
            // state they hold is still there the next time they are resolved from the same
            // container.
            if (!(container.IsRegistered<ExtentDialogViewModel>()))
            {
                container.RegisterType<ExtentDialogViewModel, ExtentDialogViewModel>(new ContainerControlledLifetimeManager());
            }

            // The two schema services are singletons, built on first resolve.
            if (!(container.IsRegistered<BralemexSchemaGisServicesService>()))
            {
                container.RegisterType<BralemexSchemaGisServicesService, BralemexSchemaGisServicesService>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<BralemexSchemaLayerLayerGroupService>()))
            {
                container.RegisterType<BralemexSchemaLayerLayerGroupService, BralemexSchemaLayerLayerGroupService>(new ContainerControlledLifetimeManager());
            }

            // The add-service wizard view model is a singleton of this container.
            if (!(container.IsRegistered<AddArcGisServiceByWizardViewModel>()))
            {
                container.RegisterType<AddArcGisServiceByWizardViewModel, AddArcGisServiceByWizardViewModel>(new ContainerControlledLifetimeManager());
            }


            // Registers the table-of-contents event service as its own concrete type, one instance
            // per container.
            if (!(container.IsRegistered<EsriConnectorProjectEventServiceToc>()))
            {
                container.RegisterType<EsriConnectorProjectEventServiceToc>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<EsriConnectorProjectEventServiceToc>()))
            {
                container.RegisterType<EsriConnectorProjectEventServiceToc>(new ContainerControlledLifetimeManager());
            }

            // The common event service and the connection manager are concrete singletons of this
            // container.
            if (!container.IsRegistered<EsriConnectorProjectEventServiceCommon>())
            {
                container.RegisterType<EsriConnectorProjectEventServiceCommon>(new ContainerControlledLifetimeManager());
            }

            // The connection manager must be registered before the next step, which resolves it.
            if (!container.IsRegistered<EsriConnectorProjectConnectionManager>())
            {
                container.RegisterType<EsriConnectorProjectConnectionManager>(new ContainerControlledLifetimeManager());
            }

            if (!container.IsRegistered<IConnectorInformationDecorator>())
            {
                // Resolves the connection manager now, creating its single instance, and registers
                // the object from its EsriConnectorProjectConnectionManagerConnectorInformation
                // property as IConnectorInformationDecorator. Anything resolving the decorator
                // therefore gets the same object the manager exposes. Because the manager is built
                // at this point, its dependencies must be resolvable from registrations made
                // above.
                container.RegisterInstance<IConnectorInformationDecorator>(container.Resolve<EsriConnectorProjectConnectionManager>().EsriConnectorProjectConnectionManagerConnectorInformation, new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<EditAllCommonGroundProjectListViewModel>()))
            {
                container.RegisterType<EditAllCommonGroundProjectListViewModel, EditAllCommonGroundProjectListViewModel>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<ProjectViewModel>()))
            {
                // One ProjectViewModel per container, so every resolve in this container returns
                // the same instance.
                container.RegisterType<ProjectViewModel, ProjectViewModel>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<ProjectConfigurationDatabase>()))
            {
                // ProjectConfigurationDatabase is a singleton of this container, built lazily.
                container.RegisterType<ProjectConfigurationDatabase, ProjectConfigurationDatabase>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<IFileDialogsService>()))
            {
                if (!isMockTesting)
                {
                    container.RegisterType<IFileDialogsService, FileDialogs>(new TransientLifetimeManager());
                }
                else
                {
                    container.RegisterType<IFileDialogsService, TestMockFileDialogs>(new ContainerControlledLifetimeManager());
                }
            }

            // ProjectService is registered as its own concrete type with one instance per
            // container.
            if (!(container.IsRegistered<ProjectService>()))
            {
                container.RegisterType<ProjectService>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<IDeleteReferencesViewModel>()))
            {
                // Both branches are transient, so each resolve of IDeleteReferencesViewModel is a
                // new object; only the concrete type depends on isMockTesting.
                if (!isMockTesting)
                {
                    container.RegisterType<IDeleteReferencesViewModel, DeleteReferencesViewModel>(new TransientLifetimeManager());
                }
                else
                {
                    container.RegisterType<IDeleteReferencesViewModel, TestMockDeleteReferencesViewModel>(new TransientLifetimeManager());
                }
            }

            if (!container.IsRegistered<XmlTreeViewCommonGroundService>())
            {
                // The three tree-view services are transient: each resolve builds a new one, so
                // consumers never share an instance.
                container.RegisterType<XmlTreeViewCommonGroundService>(new TransientLifetimeManager());
            }
            if (!container.IsRegistered<XmlTreeViewSelectionService>())
            {
                container.RegisterType<XmlTreeViewSelectionService>(new TransientLifetimeManager());
            }
            if (!container.IsRegistered<XmlTreeViewService>())
            {
                container.RegisterType<XmlTreeViewService>(new TransientLifetimeManager());
            }

            // The staging go-live, missing-index and check-all-projects view models are singletons
            // of this container.
            if (!(container.IsRegistered<UserManagementStagingGoLiveViewModel>()))
            {
                container.RegisterType<UserManagementStagingGoLiveViewModel, UserManagementStagingGoLiveViewModel>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<MissingSearchfieldIndicesViewModel>()))
            {
                container.RegisterType<MissingSearchfieldIndicesViewModel, MissingSearchfieldIndicesViewModel>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<CheckAllProjectsViewModel>()))
            {
                container.RegisterType<CheckAllProjectsViewModel, CheckAllProjectsViewModel>(new ContainerControlledLifetimeManager());
            }

            if (!container.IsRegistered<UserManagementStagingSynchronizeUserViewModel>())
            {
                // The synchronize-user and clean-up wizard view models are transient, so each
                // resolve starts from a new instance.
                container.RegisterType<UserManagementStagingSynchronizeUserViewModel>(new TransientLifetimeManager());
            }
            if (!container.IsRegistered<UserManagementStagingCleanUpWizardViewModel>())
            {
                container.RegisterType<UserManagementStagingCleanUpWizardViewModel>(new TransientLifetimeManager());
            }

            if (!container.IsRegistered<TakeTocFromServiceViewModel>())
            {
                // Transient, so each resolve gives a new view model.
                container.RegisterType<TakeTocFromServiceViewModel>(new TransientLifetimeManager());
            }

            if (!(container.IsRegistered<UmdbSettingsViewModel>()))
            {
                // Both the settings view model and SettingsActionService are transient, so each
                // resolve yields a new object.
                container.RegisterType<UmdbSettingsViewModel>(new TransientLifetimeManager());
            }
            if (!(container.IsRegistered<SettingsActionService>()))
            {
                container.RegisterType<SettingsActionService, SettingsActionService>(new TransientLifetimeManager());
            }

            if (!container.IsRegistered<IShellViewModel>())
            {
                // IShellViewModel maps to ShellViewModel as a singleton, so every resolve of the
                // interface in this container returns the same shell.
                container.RegisterType<IShellViewModel, ShellViewModel>(new ContainerControlledLifetimeManager());
            }
            if (!container.IsRegistered<TranslateLanguagesChooseConfigurationViewModel>())
            {
                // The three translation types below are each one instance per container.
                container.RegisterType<TranslateLanguagesChooseConfigurationViewModel>(new ContainerControlledLifetimeManager());
            }
            if (!container.IsRegistered<TranslateLanguagesViewModel>())
            {
                container.RegisterType<TranslateLanguagesViewModel>(new ContainerControlledLifetimeManager());
            }
            if (!container.IsRegistered<TranslateLanguagesWizard>())
            {
                container.RegisterType<TranslateLanguagesWizard>(new ContainerControlledLifetimeManager());
            }
            // The information, password tool, playground, log feedback and attribute location view
            // models below are each one instance per container.
            if (!(container.IsRegistered<UmdbInformationViewModel>()))
            {
                container.RegisterType<UmdbInformationViewModel>(new ContainerControlledLifetimeManager());
            }
            if (!(container.IsRegistered<PasswordEncryptionToolViewModel>()))
            {
                container.RegisterType<PasswordEncryptionToolViewModel>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<DeveloperPlaygroundViewModel>()))
            {
                container.RegisterType<DeveloperPlaygroundViewModel>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<LogFeedbackControlViewModel>()))
            {
                container.RegisterType<LogFeedbackControlViewModel>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<ShowElementAttributeLocationViewModel>()))
            {
                container.RegisterType<ShowElementAttributeLocationViewModel>(new ContainerControlledLifetimeManager());
            }

            // The texts, service assistant, integration, layer assistant, support package, server
            // manager and connection replacement types below are each one instance per container.
            if (!(container.IsRegistered<SetWebOfficeTextsViewModel>()))
            {
                container.RegisterType<SetWebOfficeTextsViewModel>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<CreateServiceAssistantViewModel>()))
            {
                container.RegisterType<CreateServiceAssistantViewModel>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<IntegrationWizard>()))
            {
                container.RegisterType<IntegrationWizard>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<AddLayerAssistantViewModel>()))
            {
                container.RegisterType<AddLayerAssistantViewModel>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<CreateSupportPackageViewModel>()))
            {
                container.RegisterType<CreateSupportPackageViewModel, CreateSupportPackageViewModel>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<ArcGISServerManagerViewModel>()))
            {
                container.RegisterType<ArcGISServerManagerViewModel, ArcGISServerManagerViewModel>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<MapServiceConnectionReplacementViewModel>()))
            {
                container.RegisterType<MapServiceConnectionReplacementViewModel, MapServiceConnectionReplacementViewModel>(new ContainerControlledLifetimeManager());
            }

            if (!container.IsRegistered<IxvetiaBootstrapperCaliburn>())
            {
                // Registers the exact bootstrapper passed in, so window-level types that take
                // IxvetiaBootstrapperCaliburn as a dependency get that object.
                container.RegisterInstance(bootstrapper);
            }

            if (!(container.IsRegistered<SelectIdentifyLayerWizard>()))
            {
                // The wizards below are each one instance per container.
                container.RegisterType<SelectIdentifyLayerWizard, SelectIdentifyLayerWizard>(new ContainerControlledLifetimeManager());
            }
            if (!(container.IsRegistered<PrintTemplateWizard>()))
            {
                container.RegisterType<PrintTemplateWizard, PrintTemplateWizard>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<FullTextSearchWizard>()))
            {
                container.RegisterType<FullTextSearchWizard, FullTextSearchWizard>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<EditLayersWizard>()))
            {
                container.RegisterType<EditLayersWizard, EditLayersWizard>(new ContainerControlledLifetimeManager());
            }
            if (!(container.IsRegistered<SelectQueryLayerWizard>()))
            {
                container.RegisterType<SelectQueryLayerWizard, SelectQueryLayerWizard>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<CreateProjectWizard>()))
            {
                container.RegisterType<CreateProjectWizard, CreateProjectWizard>(new ContainerControlledLifetimeManager());
            }
            if (!(container.IsRegistered<CreateApplicationProfileWizard>()))
            {
                container.RegisterType<CreateApplicationProfileWizard, CreateApplicationProfileWizard>(new ContainerControlledLifetimeManager());
            }

            if (!(container.IsRegistered<SaveWebMapViewModel>()))
            {
                // The portal web map view models and portal management are singletons of this
                // container too.
                container.RegisterType<SaveWebMapViewModel, SaveWebMapViewModel>(new ContainerControlledLifetimeManager());
            }
            if (!(container.IsRegistered<OverwriteWebMapViewModel>()))
            {
                container.RegisterType<OverwriteWebMapViewModel, OverwriteWebMapViewModel>(new ContainerControlledLifetimeManager());
            }
            if (!container.IsRegistered<PortalManagementViewModel>())
            {
                container.RegisterType<PortalManagementViewModel, PortalManagementViewModel>(new ContainerControlledLifetimeManager());
            }
        }

        /// <summary>
        /// Fills the shared container with application-wide services. RegisterWindow later resolves
        /// these from it, so this must run first. Apart from the notification service, which is
        /// created immediately, only type mappings are added.
        /// </summary>
        public void RegisterApplication(UnityContainer sharedContainer, bool isMockTesting)
        {
            if (!(sharedContainer.IsRegistered<INotificationService>()))
            {
                if (!isMockTesting)
                {
                    // Creates the toast notification service now from Configuration.IXVETIAText,
                    // the given null and false arguments, and a delegate that passes its argument
                    // to Caliburn.Micro's Execute.OnUIThreadAsync, which runs it on the UI thread.
                    sharedContainer.RegisterInstance<INotificationService>(new ToastNotificationService(Configuration.IXVETIAText, (IGlobalisationService)null, (ILoggerService)null, false, (Func<string, string>)null, t => Execute.OnUIThreadAsync(t)), new ContainerControlledLifetimeManager());
                }
                else
                {
                    // In mock testing a single TestMockNotificationService instance serves every
                    // resolve.
                    sharedContainer.RegisterInstance<INotificationService>(new TestMockNotificationService(), new ContainerControlledLifetimeManager());
                }
            }

            if (!(sharedContainer.IsRegistered<IFileDialogsService>()))
            {
                if (!isMockTesting)
                {
                    // Real file dialogs are transient. The mock is one shared instance, so every
                    // resolve returns the same mock.
                    sharedContainer.RegisterType<IFileDialogsService, FileDialogs>(new TransientLifetimeManager());
                }
                else
                {
                    sharedContainer.RegisterType<IFileDialogsService, TestMockFileDialogs>(new ContainerControlledLifetimeManager());
                }

            }

            if (!(sharedContainer.IsRegistered<IMessageDialogService>()))
            {
                if (!isMockTesting)
                {
                    // MessageDialogViewModel serves as IMessageDialogService and is transient, so
                    // each resolve gives a new dialog object, while the mock stays one instance.
                    sharedContainer.RegisterType<IMessageDialogService, MessageDialogViewModel>(new TransientLifetimeManager());
                }
                else
                {
                    sharedContainer.RegisterType<IMessageDialogService, TestMockMessageDialogService>(new ContainerControlledLifetimeManager());
                }

            }

            if (!sharedContainer.IsRegistered<Caliburn.Micro.IWindowManager>())
            {
                // IxvetiaWindowManager becomes the single Caliburn.Micro window manager for the
                // shared container; RegisterWindow copies it into each window container.
                sharedContainer.RegisterType<Caliburn.Micro.IWindowManager, IxvetiaWindowManager>(new ContainerControlledLifetimeManager());
            }

            if (!(sharedContainer.IsRegistered<IWcfConnectionManager>()))
            {
                // WcfConnectionManager is a singleton here, so each window container that copies
                // it shares this one connection manager.
                sharedContainer.RegisterType<IWcfConnectionManager, WcfConnectionManager>(new ContainerControlledLifetimeManager());

            }

            if (!(sharedContainer.IsRegistered<PortalsManagerService>()))
            {
                // PortalsManagerService is a singleton here and is handed to window containers by
                // RegisterWindow.
                sharedContainer.RegisterType<PortalsManagerService, PortalsManagerService>(new ContainerControlledLifetimeManager());
            }

            if (!(sharedContainer.IsRegistered<CommonGroundProjectConfiguration>()))
            {
                // A concrete singleton. The first RegisterWindow call creates it by resolving, and
                // later calls receive the same object.
                sharedContainer.RegisterType<CommonGroundProjectConfiguration>(new ContainerControlledLifetimeManager());
            }

            if (!(sharedContainer.IsRegistered<CommonGroundProjectConfigurationContainer>()))
            {
                // Same pattern as the configuration above: one instance, created on the first
                // resolve and shared with every window container.
                sharedContainer.RegisterType<CommonGroundProjectConfigurationContainer>(new ContainerControlledLifetimeManager());
            }
            
        }
    }
}
