/*
 * Unity container extension that registers the shell view model, the view models of the tool
 * dialogs and the wizards, so they are resolved from the container rather than built by hand.
 * Initialize registers the view models and then the wizards, and no instance is built at that
 * point. The lifetime chosen for each type decides its behaviour. A
 * ContainerControlledLifetimeManager keeps the first instance for the life of the container, so
 * reopening that screen returns the same object with its earlier state. A TransientLifetimeManager
 * builds a fresh object on each resolve.
 */
using Caliburn.Micro;
using Unity;
using Unity.Extension;
using Unity.Lifetime;
using Ixvetia.Shared.NotificationService.Services;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.AddLayerAssistant;
using Ixvetia.Standalone.Component.ArcGISServerManager;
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
using Ixvetia.Standalone.Component.ProjectConfiguration.AddArcGisServiceByWizard;
using Ixvetia.Standalone.Component.ProjectConfiguration.DeleteReferences;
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
using Ixvetia.Standalone.Shared.Controls.LogFeedbackControl;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.Standalone.Shell;

namespace Ixvetia.Standalone.DI.Modules.Shell;

internal class ShellViewModelModule : UnityContainerExtension
{
  protected override void Initialize()
  {
    RegisterViewModels();
    RegisterWizards();
  }

  /// <summary>
  /// Each wizard is a per-container singleton keyed by its concrete type, so resolving it a second
  /// time returns the instance from the first resolve, with whatever state it holds then.
  /// </summary>
  private void RegisterWizards()
  {
    Container.RegisterType<TranslateLanguagesWizard>(new ContainerControlledLifetimeManager());
    Container.RegisterType<IntegrationWizard>(new ContainerControlledLifetimeManager());
    Container.RegisterType<SelectIdentifyLayerWizard>(new ContainerControlledLifetimeManager());
    Container.RegisterType<PrintTemplateWizard>(new ContainerControlledLifetimeManager());
    Container.RegisterType<FullTextSearchWizard>(new ContainerControlledLifetimeManager());
    Container.RegisterType<EditLayersWizard>(new ContainerControlledLifetimeManager());
    Container.RegisterType<SelectQueryLayerWizard>(new ContainerControlledLifetimeManager());
    Container.RegisterType<CreateProjectWizard>(new ContainerControlledLifetimeManager());
    Container.RegisterType<CreateApplicationProfileWizard>(new ContainerControlledLifetimeManager());
  }

  private void RegisterViewModels()
  {

    // Every resolve of IShellViewModel yields the same ShellViewModel instance for the life of the
    // container.
    Container.RegisterType<IShellViewModel, ShellViewModel>(new ContainerControlledLifetimeManager());
    // Transient: each resolve of the published-project or layer-table-mapping view model is a new
    // object, so nothing carries over between openings.
    Container.RegisterType<ProjectPublishedViewModel>(new TransientLifetimeManager());
    Container.RegisterType<LayerTableMappingViewModel>(new TransientLifetimeManager());
    // ExtentDialogViewModel is a singleton, so each resolve returns the object made on the first
    // one, with its earlier values.
    Container.RegisterType<ExtentDialogViewModel>(new ContainerControlledLifetimeManager());
    Container.RegisterType<AddArcGisServiceByWizardViewModel>(new ContainerControlledLifetimeManager());
    Container.RegisterType<EditAllCommonGroundProjectListViewModel>(new ContainerControlledLifetimeManager());
    Container.RegisterType<ProjectViewModel>(new ContainerControlledLifetimeManager());
    // Mapped through IDeleteReferencesViewModel and transient, so each request for the interface
    // gets a new DeleteReferencesViewModel.
    Container.RegisterType<IDeleteReferencesViewModel, DeleteReferencesViewModel>(new TransientLifetimeManager());
    // The staging go-live view model is shared, but the synchronize-user and clean-up view models
    // below are transient, so the three staging screens differ in whether their state survives.
    Container.RegisterType<UserManagementStagingGoLiveViewModel>(new ContainerControlledLifetimeManager());
    Container.RegisterType<MissingSearchfieldIndicesViewModel>(new ContainerControlledLifetimeManager());
    Container.RegisterType<CheckAllProjectsViewModel>(new ContainerControlledLifetimeManager());
    Container.RegisterType<UserManagementStagingSynchronizeUserViewModel>(new TransientLifetimeManager());
    Container.RegisterType<UserManagementStagingCleanUpWizardViewModel>(new TransientLifetimeManager());
    // The TakeTocFromService and UmdbSettings view models are rebuilt on each resolve, while
    // UmdbInformationViewModel below is a singleton.
    Container.RegisterType<TakeTocFromServiceViewModel>(new TransientLifetimeManager());
    Container.RegisterType<UmdbSettingsViewModel>(new TransientLifetimeManager());
    // Both translate-languages view models are singletons like TranslateLanguagesWizard, so each
    // keeps one instance for the container's life.
    Container.RegisterType<TranslateLanguagesChooseConfigurationViewModel>(new ContainerControlledLifetimeManager());
    Container.RegisterType<TranslateLanguagesViewModel>(new ContainerControlledLifetimeManager());
    Container.RegisterType<UmdbInformationViewModel>(new ContainerControlledLifetimeManager());
    Container.RegisterType<PasswordEncryptionToolViewModel>(new ContainerControlledLifetimeManager());
    Container.RegisterType<DeveloperPlaygroundViewModel>(new ContainerControlledLifetimeManager());
    // There is one LogFeedbackControlViewModel per container, so every view that resolves it
    // shares the same object and the state it holds.
    Container.RegisterType<LogFeedbackControlViewModel>(new ContainerControlledLifetimeManager());
    Container.RegisterType<ShowElementAttributeLocationViewModel>(new ContainerControlledLifetimeManager());
    Container.RegisterType<SetWebOfficeTextsViewModel>(new ContainerControlledLifetimeManager());
    Container.RegisterType<CreateServiceAssistantViewModel>(new ContainerControlledLifetimeManager());
    Container.RegisterType<AddLayerAssistantViewModel>(new ContainerControlledLifetimeManager());
    Container.RegisterType<MapServiceConnectionReplacementViewModel>(new ContainerControlledLifetimeManager());
    // SaveWebMapViewModel and OverwriteWebMapViewModel are separate singletons, so each keeps its
    // own state between uses.
    Container.RegisterType<SaveWebMapViewModel>(new ContainerControlledLifetimeManager());
    Container.RegisterType<OverwriteWebMapViewModel>(new ContainerControlledLifetimeManager());
    Container.RegisterType<PortalManagementViewModel>(new ContainerControlledLifetimeManager());
    Container.RegisterType<ArcGISServerManagerViewModel>(new ContainerControlledLifetimeManager());
    // CreateSupportPackageViewModel, the last singleton, is created on its first resolve like the
    // others, not when this module runs.
    Container.RegisterType<CreateSupportPackageViewModel>(new ContainerControlledLifetimeManager());

  }
}
