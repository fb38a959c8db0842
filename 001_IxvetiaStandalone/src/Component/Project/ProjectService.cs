using Caliburn.Micro;
using log4net;
using ILog = log4net.ILog;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Shared.Exceptions;
using Unity.Resolution;
using Unity.Injection;
using Unity.Lifetime;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.Shared.NotificationService;
using Ixvetia.XmlModel;
using Ixvetia.WebOffice;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.UserManagementStaging;
using Ixvetia.Standalone.Component.MissingSearchfieldIndices;
using Ixvetia.Standalone.Component.CheckAllProjects;
using Ixvetia.Standalone.Component.UserManagementCleanupWizard;
using Ixvetia.Standalone.Component.UmdbInformation;
using Ixvetia.Standalone.Component.PasswordEncryptionTool;
using Ixvetia.Standalone.Component.DeveloperPlayground;
using Ixvetia.Standalone.Shared.Controls.LogFeedbackControl;
using Ixvetia.Standalone.Component.ShowElementAttributeLocation;
using Ixvetia.Standalone.Component.SelectIdentifyLayerWizard;
using Ixvetia.Standalone.Component.PortalWebMaps;
using Ixvetia.Standalone.Component.PrintTemplateWizard;
using Ixvetia.Standalone.Component.FullTextSearchWizard;
using Ixvetia.Standalone.Component.EditLayersWizard;
using Ixvetia.Standalone.Component.SelectQueryLayerWizard;
using Ixvetia.Standalone.Component.TranslateLanguages;
using Ixvetia.Standalone.Component.SetWebOfficeTexts;
using Ixvetia.Standalone.Component.CreateServiceAssistant;
using Ixvetia.Standalone.Component.ProjectConfiguration.DeleteReferences;
using System.Threading.Tasks;
using Ixvetia.UmDb;
using Ixvetia.Standalone.Component.IntegrationWizard;
using Unity;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using System.Windows;
using Ixvetia.XmlModel.Model;
using Ixvetia.Standalone.Assistant.Service;
using System.Xml.Linq;
using Ixvetia.Standalone.Component.Project.SpecialConfiguration;
using Ixvetia.Standalone.Component.AddLayerAssistant;

namespace Ixvetia.Standalone.Component.Project
{
    /// <summary>
    /// Keeps the loaded project configuration of every window, keyed by window id, together with
    /// its load error and a loaded flag.
    /// </summary>
    public class ProjectService : IDisposable
    {
        public delegate void ProjectLoaded(bool autoMapOnLoad, bool autoSaveOnLoaded);
        /// <summary>
        /// These three dictionaries share their keys by window id; a window is loaded only when its
        /// flag is true, not just when it has a tree view.
        /// </summary>
        private Dictionary<int, XmlTreeViewModel> _LoadingTreeView = new Dictionary<int, XmlTreeViewModel>();
        private Dictionary<int, XmlSchemaException> _LoadingException = new Dictionary<int, XmlSchemaException>();
        private Dictionary<int, bool> _IsProjectLoaded = new Dictionary<int, bool>();

        private static readonly ILog _Logger = new Ixvetia.Shared.LoggerAdapter.DefaultLoggerAdapter<ProjectService>();

        /// <summary>@[De]: Dependency Injection mit dem EsriConnectorProjectConnectionManager; ermöglicht indirekte Verwendung der Klasse.</summary>
        [Dependency]
        public EsriConnectorProjectConnectionManager EsriProjectConnectionManager { get; set; }

        /// <summary>@[De]: Dependency Injection mit dem UnityContainer; ermöglicht indirekte Verwendung der Klasse.</summary>
        [Dependency]
        public UnityContainer Container { get; set; }

        /// <summary>@[De]: Globaler EventAggregator.</summary>
        [Dependency]
        public IEventAggregator EventAggregator { get; set; }

        /// <summary>@[De]: Dependency Injection mit dem NotificationService-Interface; ermöglicht indirekte Verwendung der Klasse.</summary>
        [Dependency]
        public INotificationService NotificationService { get; set; }

        /// <summary>@[De]: Datenbank aller Projektkonfigurationen.</summary>
        [Dependency]
        public ProjectConfigurationDatabase ProjectConfigurationDatabase { get; set; }

        /// <summary>@[De]: Datenbank aller UserManagement-Referenzdaten.</summary>
        [Dependency]
        public UserManagementService UserManagementService { get; set; }

        /// <summary>@[De]: Dependency Injection mit dem IBribeRoService-Interface; ermöglicht indirekte Verwendung der Klasse.</summary>
        [Dependency]
        public IBribeRoService BribeRoService { get; set; }

        /// <summary>@[De]: Dependency Injection mit dem UserManagementStagingGoLiveViewModel; ermöglicht indirekte Verwendung der Klasse.</summary>
        [Dependency]
        public UserManagementStagingGoLiveViewModel UserManagementStagingGoLiveViewModel { get; set; }

        /// <summary>@[De]: Dependency Injection mit dem MissingSearchfieldIndicesViewModel-Interface; ermöglicht indirekte Verwendung der Klasse.</summary>
        [Dependency]
        public MissingSearchfieldIndicesViewModel MissingSearchfieldIndicesViewModel { get; set; }

        /// <summary>@[De]: Dependency Injection mit dem CheckAllProjectsViewModel-Interface; ermöglicht indirekte Verwendung der Klasse.</summary>
        [Dependency]
        public CheckAllProjectsViewModel CheckAllProjectsViewModel { get; set; }

        /// <summary>@[De]: Dependency Injection mit dem UserManagementStagingCleanUpWizardViewModel; ermöglicht indirekte Verwendung der Klasse.</summary>
        [Dependency]
        public UserManagementStagingCleanUpWizardViewModel UserManagementStagingCleanUpWizardViewModel { get; set; }

        /// <summary>@[De]: Dependency Injection mit dem UmdbInformationViewModel-Interface; ermöglicht indirekte Verwendung der Klasse.</summary>
        [Dependency]
        public UmdbInformationViewModel UmdbInformationViewModel { get; set; }

        /// <summary>@[De]: Dependency Injection mit dem PasswordEncryptionToolViewModel-Interface; ermöglicht indirekte Verwendung der Klasse.</summary>
        [Dependency]
        public PasswordEncryptionToolViewModel PasswordEncryptionToolViewModel { get; set; }

        /// <summary>@[De]: Dependency Injection mit dem DeveloperPlaygroundViewModel-Interface; ermöglicht indirekte Verwendung der Klasse.</summary>
        [Dependency]
        public DeveloperPlaygroundViewModel DeveloperPlaygroundViewModel { get; set; }

        /// <summary>@[De]: Dependency Injection mit dem LogFeedbackControlViewModel-Interface; ermöglicht indirekte Verwendung der Klasse.</summary>
        [Dependency]
        public LogFeedbackControlViewModel LogFeedbackControlViewModel { get; set; }

        /// <summary>@[De]: Dependency Injection mit dem ShowElementAttributeLocationViewModel-Interface; ermöglicht indirekte Verwendung der Klasse.</summary>
        [Dependency]
        public ShowElementAttributeLocationViewModel ShowElementAttributeLocationViewModel { get; set; }

        [Dependency]
        public SelectIdentifyLayerWizard.SelectIdentifyLayerWizard SelectIdentifyLayerWizard { get; set; }

        /// <summary>@[De]: Dependency Injection mit dem SaveWebMapViewModel-Interface; ermöglicht indirekte Verwendung der Klasse.</summary>
        [Dependency]
        public SaveWebMapViewModel SaveWebMapViewModel { get; set; }

        /// <summary>@[De]: Dependency Injection mit dem OverwriteWebMapViewModel-Interface; ermöglicht indirekte Verwendung der Klasse.</summary>
        [Dependency]
        public OverwriteWebMapViewModel OverwriteWebMapViewModel { get; set; }

        /// <summary>@[De]: Dependency Injection mit dem PrintTemplateWizard; ermöglicht indirekte Verwendung der Klasse.</summary>
        [Dependency]
        public PrintTemplateWizard.PrintTemplateWizard PrintTemplateWizard { get; set; }

        [Dependency]
        public FullTextSearchWizard.FullTextSearchWizard FullTextSearchWizard { get; set; }

        // Edit Layers over WO commands
        [Dependency]
        public EditLayersWizard.EditLayersWizard EditLayersWizard { get; set; }

        // Query Layer over WO commands
        [Dependency]
        public SelectQueryLayerWizard.SelectQueryLayerWizard SelectQueryLayerWizard { get; set; }

        [Dependency]
        public TranslateLanguagesWizard TranslateLanguagesWizard { get; set; }

        [Dependency]
        public SetWebOfficeTextsViewModel SetWebOfficeTextsViewModel { get; set; }

        /// <summary>@[De]: Dependency Injection mit dem CreateServiceAssistantViewModel-Interface; ermöglicht indirekte Verwendung der Klasse.</summary>
        [Dependency]
        public CreateServiceAssistantViewModel CreateServiceAssistantViewModel { get; set; }

        [Dependency]
        public IntegrationWizard.IntegrationWizard IntegrationWizard { get; set; }

        /// <summary>@[De]: Dependency Injection mit dem AddLayerAssistantViewModel; ermöglicht indirekte Verwendung der Klasse.</summary>
        [Dependency]
        public AddLayerAssistantViewModel AddLayerAssistantViewModel { get; set; }

        /// <summary>@[De]: Dependency Injection mit dem ConfigurationProfile; ermöglicht indirekte Verwendung der Klasse.</summary>
        [Dependency]
        public ConfigurationProfile ConfigurationProfile { get; set; }

        /// <summary>@[De]: Dependency Injection mit dem IXmlCache-Interface; ermöglicht indirekte Verwendung der Klasse.</summary>
        [Dependency]
        public IXmlCache XmlCache { get; set; }

        public string XsdVersionNumber
        {
            get
            {
                return ProjectConfigurationDatabase.XsdVersionNumber;
            }
        }

        public bool IsSchema105OrNewer
        {
            get
            {
                return ProjectConfigurationDatabase.IsSchema105OrNewer;
            }
        }

        public SpecialConfigurationManager SpecialConfigurationManager { get; private set; }

        // Flag to avoid running the publish twice
        private bool _WOPublishRunning;

        public ProjectService()
        {
            SpecialConfigurationManager = new SpecialConfigurationManager(this);
        }

        /// <summary>
        /// Returns false for window ids never loaded, so callers need no key check of their own.
        /// </summary>
        public bool IsProjectLoaded(int windowId)
        {
            return _IsProjectLoaded.ContainsKey(windowId) && _IsProjectLoaded[windowId];
        }

        /// <summary>@[De]: Schließt das Projekt mit dem übergebenen windowId.</summary>
        /// <param name="windowId">Id des Windows, das geschlossen werden soll .</param>
        public void CloseProject(int windowId, bool sendCloseEvent)
        {
            _Logger.Debug($"WindowId {windowId} closed.");

            // The lock on _LoadingTreeView also guards the other two dictionaries, because loading
            // runs on a worker thread.
            lock (_LoadingTreeView)
            {
                // Falls die windowId in der Liste vorhanden ist, wird das Projekt für diese windowId aus der Liste entfernt.
                if (_LoadingTreeView.ContainsKey(windowId))
                {
                    // The flag is removed before the closing event, so handlers of that event
                    // already see the window as not loaded.
                    _IsProjectLoaded.Remove(windowId);


                    if (sendCloseEvent)
                    {
                        // The event is published before the tree view is removed, since it reads
                        // the project configuration from that entry.
                        DispatcherHelper.PublishOnUiThreadSupportTesting(EventAggregator, new Event(EventType.ProjectConfigurationClosing, _LoadingTreeView[windowId].ProjectConfig, null));
                    }

                    // The cache and server connections are reset for every closed project, not
                    // only for this window's, so other open windows lose them too.
                    _LoadingTreeView.Remove(windowId);
                    // @[De]: Die XmlCache wird gelöscht.
                    XmlCache.Clear();

                    // @[De]: Schließt alle Verbindungen zum Server.
                    EsriProjectConnectionManager.ResetConnections();
                }

                // Falls vorhanden, wird der Ladefehler für diese windowId aus der Liste entfernt.
                if (_LoadingException.ContainsKey(windowId))
                {
                    _LoadingException.Remove(windowId);
                }

                // Also covers a window whose load failed, which has a flag and an error but no
                // tree view entry.
                if (_IsProjectLoaded.ContainsKey(windowId))
                {
                    _IsProjectLoaded.Remove(windowId);
                }
            }
        }

        /// <summary>@[De]: Gibt das XmlSchemaException einer bestimmten Projektkonfiguration zurück.</summary>
        /// <param name="windowId">Dokumentenansicht mit einer ID im TabControl in der Hauptoberfläche.</param>
        /// <returns>XmlSchemaException einer Projektmappe.</returns>
        public XmlSchemaException GetLoadingException(int windowId)
        {
            if (_LoadingException.ContainsKey(windowId))
            {
                return _LoadingException[windowId];
            }

            return null;
        }

        /// <summary>@[De]: Gibt ein XmlTreeViewModel aus der ProjectService-Liste mit dem übergebenen Schlüssel windowId.</summary>
        /// <param name="windowId">WindowId des Projekts in der _LoadingTreeView-Liste.</param>
        /// <returns>XmlTreeViewModel.</returns>
        public XmlTreeViewModel GetTreeViewModel(int windowId)
        {
            if (_LoadingTreeView.ContainsKey(windowId))
            {
                return _LoadingTreeView[windowId];
            }

            return null;
        }

        /// <summary>@[De]: Prüft, ob die aktuelle geladene Projektkonfiguration geändert wurde.</summary>
        /// <param name="windowId">Gibt die Id des Fensters an.</param>
        /// <returns>True: Das Projekt hat Änderungen am Anwendungskonfigurationen/Resourcenproxy.</returns>
        public bool HasApplicationConfigOrEsriResourceProxyConfigChanges(int windowId)
        {
            return SpecialConfigurationManager.HasApplicationConfigOrEsriResourceProxyConfigChanges(windowId);
        }

        /// <summary>@[De]: Prüft, ob die letzte geladene Anwendungskonfiguration geändert wurde.</summary>
        /// <returns>True, wenn die Anwendungskonfiguration geändert wurden.</returns>
        public bool HasApplicationConfigurationChanges()
        {
            return SpecialConfigurationManager.HasApplicationConfigurationChanges();
        }

        /// <summary>@[De]: Löscht die Change-Flag HasApplicationConfigOrEsriResourceProxyConfigChanges bei einer bestimmten Projektkonfiguration.</summary>
        /// <param name="windowId">ID des Fensters.</param>
        public void ClearApplicationConfigOrEsriResourceProxyConfigChanges(int windowId)
        {
            SpecialConfigurationManager.ClearApplicationConfigOrEsriResourceProxyConfigChanges(windowId);
        }

        /// /// <summary>@[De]: Gibt true zurück, falls der View Anwendungskonfiguration geöffnet ist.</summary>
        /// <returns>true, falls der View Anwendungskonfiguration geöffnet ist.</returns>
        public bool IsApplicationConfigTreeViewLoaded()
        {
            return SpecialConfigurationManager.IsApplicationConfigTreeViewLoaded();
        }

        /// <summary>@[De]: Gibt das ViewModel des Anwendungskonfigurationen zurück, falls es vorhanden ist.</summary>
        /// <param name="windowId">Tab-ID, in der sich das TreeViewModel befindet.</param>
        /// <returns>Falls es das ViewModel der Anwendungskonfigurationen nicht vorhanden, wird null zurückgegeben.</returns>
        public XmlTreeViewModel GetSpecialConfigurationLoaded(int windowId)
        {
            return SpecialConfigurationManager.GetSpecialConfigurationLoaded(windowId);
        }

        /// <summary>@[De]: Generiert eine Projektkonfiguration bzw. eine Intranetanwendungen anhand des Dateipfades.</summary>
        /// <param name="path">Vollständiger Dateipfad zur jeweiliger Dateiname und Extension.</param>
        /// <param name="windowId">Fenster ID.</param>
        /// <param name="failedMessageKey">Übersetzungsschlüssel, wird angezeigt, falls ein Fehler auftritt.</param>
        /// <returns>XmlTreeViewModel mit der Projektkonfiguration oder null, falls ein Fehler auftritt.</returns>
        public XmlTreeViewModel GenerateSpecialTreeView(string path, string titleKey, int windowId, string failedMessageKey, int? projectConfigurationWindowId = null, bool reloadChildren = true)
        {
            // A missing or empty path returns null without any notification; only exceptions
            // raised while building the view are reported.
            if (!string.IsNullOrEmpty(path) && File.Exists(path))
            {
                try
                {
                    XmlTreeViewModel result;
                    lock (_LoadingTreeView)
                    {
                        IDeleteReferencesViewModel deleteRef;
                        // Falls back to a new DeleteReferencesViewModel when resolving the
                        // interface fails, then registers whichever instance was used as a
                        // singleton.
                        try
                        {
                            deleteRef = Container.Resolve<IDeleteReferencesViewModel>();
                        }
                        catch (Exception)
                        {
                            deleteRef = new DeleteReferencesViewModel();
                        }

                        Container.RegisterInstance(deleteRef, new ContainerControlledLifetimeManager());
                        // Parameter overrides build a new XmlTreeViewModel for this path; the
                        // special view is never added to _LoadingTreeView.
                        result = Container.Resolve<XmlTreeViewModel>(new ParameterOverride("eventAggregator", EventAggregator), new ParameterOverride("projectService", this), new ParameterOverride("filePath", path), new ParameterOverride("projectConfigurationFromEditAllCommonElementsProject", new InjectionParameter(typeof(IProjectConfiguration), null)));
                    }

                    if (result != null)
                    {
                        result.Title = titleKey;
                        if (reloadChildren)
                        {
                            if (result?.RootElemenFilteredByElementPath?.FirstOrDefault() != null)
                            {
                                result?.RootElemenFilteredByElementPath?.FirstOrDefault().ReloadChildrenRecursive();
                            }
                        }

                        // Only for an application configuration
                        if(projectConfigurationWindowId.HasValue)
                        {
                            if (result?.ProjectConfig?.ProjectconfigurationType == XmlModel.ProjectconfigurationType.ApplicationConfiguration)
                            {
                                TestApplicationConfigurationSchemaVersionIsProjectSchemaVersion(windowId, result?.ProjectConfig, projectConfigurationWindowId.Value);
                            }
                        }
                    }

                    return result;
                }
                catch (Exception exception)
                {
                    NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format(GlobalisationHelper.LocaliseString(failedMessageKey), exception.Message));
                }
            }

            return null;
        }

        /// <summary>@[De]: Testet ob die Anwendungskonfiguration und die Projektkonfiguration die gleiche Version der XML-Schema haben.</summary>
        /// <param name="windowId">Id im TabControl des Hauptfensters.</param>
        /// <param name="applicationConfiguration">Anwendungskonfiguration.</param>
        private void TestApplicationConfigurationSchemaVersionIsProjectSchemaVersion(int windowId, IProjectConfiguration applicationConfiguration, int projectConfigurationWindowId)
        {
            if (applicationConfiguration == null)
            {
                return;
            }

            // Returns quietly when the owning project window has no loaded tree view, so no
            // warning is shown.
            var projectConfiguraton = GetTreeViewModel(projectConfigurationWindowId)?.ProjectConfig;
            if (projectConfiguraton == null)
            {
                return;
            }

            if (applicationConfiguration?.XsdVersionNumber != projectConfiguraton?.XsdVersionNumber)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Warning, $"{string.Format(GlobalisationHelper.LocaliseString("XSD_VERSION_APPLICATION_PROJECT_NOT_EQUAL"), applicationConfiguration?.XsdModel?.SchemaFileNameLocal, applicationConfiguration?.XsdVersionNumber, projectConfiguraton?.XsdModel?.SchemaFileNameLocal, projectConfiguraton?.XsdVersionNumber)}");
            }
        }

        /// <summary>
        /// DoLoadProject runs on a worker thread, so the projectLoaded callback also runs off the
        /// UI thread; the ProjectOpen event is published on the UI thread even when loading failed
        /// or was skipped.
        /// </summary>
        public async Task DoLoadProjectThreaded(int windowId, string absolutePath, ProjectLoaded projectLoaded, bool autoMapOnLoad = false, bool autoSaveOnLoaded = false, IProjectConfiguration projectConfigurationFromEditAllCommonElementsProject = null)
        {
            await Task.Run(() =>
            {
                if (DoLoadProject(windowId, absolutePath, projectConfigurationFromEditAllCommonElementsProject))
                {
                    projectLoaded?.Invoke(autoMapOnLoad, autoSaveOnLoaded);
                }
            }
             );

            DispatcherHelper.PublishOnUiThreadSupportTesting(EventAggregator, new Event(EventType.ProjectOpen, null, null));
        }

        /// <summary>@[De]: Methode um das BribeRo zu öffnen.</summary>
        public void WOShowBribero()
        {
            try
            {
                if (!BribeRoService.ShowBribeRoInBrowser())
                {
                    NotificationService.ShowNotificationByMessage(NotificationType.Error, GlobalisationHelper.LocaliseString("BRIBERO_PUBLISH_NO_URL"));
                }
            }
            catch (Exception exc)
            {
                NotificationService.ShowNotificationByException(NotificationType.Error, exc);
            }
        }

        public async Task WOShowPublish(int windowId, System.Action success)
        {
            // Returns quietly while a publish is still running, so a second click does nothing.
            if (_WOPublishRunning)
            {
                return;
            }

            if (GetTreeViewModel(windowId) == null)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Error, "Project not loaded yet.");
                return;
            }

            var appName = GetTreeViewModel(windowId).WOProjectId;

            // Validation errors stop the publish; warnings below only notify and the publish still
            // goes ahead.
            if (GetTreeViewModel(windowId).XmlTreeViewValidationErrorsWarningsService.FilteredValidationErrors.Count > 0)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Error, $"{GlobalisationHelper.LocaliseString("BRIBERO_PUBLISH_PROJECT_STATUS")} ({appName}) {GlobalisationHelper.LocaliseString("BRIBERO_PUBLISH_PROJECT_VALIDATION_ERRORS")}");
                return;
            }

            if (GetTreeViewModel(windowId).XmlTreeViewValidationErrorsWarningsService.FilteredValidationWarnings.Count > 0)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Warning, String.Format(GlobalisationHelper.LocaliseString("OPEN_PROJECT_SAVE_QUESTION_FAILED_WARNINGS"), appName));
            }

            // If PublishApplication throws, the busy state and the running flag are still reset
            // before the error propagates.
            _WOPublishRunning = true;
            DispatcherHelper.SetWindowBusyState(true);

            HttpResult result;
            try
            {
                result = await BribeRoService.PublishApplication(appName, (message, error) =>
                {
                    // Each progress message from the server is shown as a notification, as a failure
                    // when the error flag is set.
                    NotificationService.ShowNotificationByMessage(error ? NotificationType.Error : NotificationType.Info, message, !error);
                });
            }
            finally
            {
                DispatcherHelper.SetWindowBusyState(false);
                _WOPublishRunning = false;
            }

            if (result.Succeeded)
            {
                success();
            }
        }

        /// <summary>@[De]: Dispose with IDisposable.</summary>
        public void Dispose()
        {
            _LoadingTreeView.Clear();
        }

        /// <summary>@[De]: Falls noch kein Projekt geladen wurde, lädt diese Methode die Projektkonfiguration mit dem übergebenen Dateipfad und dem Fenster-ID in einem XmlTreeViewModel. Das gerenderte ViewModule wird in einer ProjectServices-Liste gespeichert.
        /// Falls für das Fenster ein Projekt bereits geladen wurde, wird die Datei nicht geladen wird und keine Änderungen in der ProjectServices-Liste zu machen.</summary>
        /// <param name="windowId">Id des Fensters.</param>
        /// <param name="absolutePath">Dateipfad der Projektkonfiguration.</param>
        /// <returns>Wird true zurückgegeben, falls das Projekt erfolgreich geladen wurde. Wenn das Projekt nicht geladen wurde (Abgebrochen oder Fehler beim Laden), wird die Funktion mit false zurück.</returns>
        public bool DoLoadProject(int windowId, string absolutePath, IProjectConfiguration projectConfigurationFromEditAllCommonElementsProject = null)
        {
            _Logger.Debug($"DoLoadProject(): Trying to load WindowId {windowId} for project {absolutePath}.");
            // An existing tree view for the window makes this return false, the same result as a
            // failed load.
            if (GetTreeViewModel(windowId) != null)
            {
                return false;
            }

            lock (_LoadingTreeView)
            {
                XmlTreeViewModel loadingTreeView = null;
                try
                {
                    // Important: use absolutePath as identifier otherwise Unity also uses the last known XmlTreeViewModel
                    Container.RegisterType<XmlTreeViewModel>(absolutePath, new ContainerControlledLifetimeManager(), projectConfigurationFromEditAllCommonElementsProject == null ?
                        new InjectionConstructor(EventAggregator, this, absolutePath) :
                        new InjectionConstructor(EventAggregator, this, absolutePath, projectConfigurationFromEditAllCommonElementsProject)
                        );

                    IDeleteReferencesViewModel deleteRef;
                    try
                    {
                        deleteRef = Container.Resolve<IDeleteReferencesViewModel>();
                    }
                    catch (Exception)
                    {
                        deleteRef = new DeleteReferencesViewModel();
                    }

                    Container.RegisterInstance(deleteRef, new ContainerControlledLifetimeManager());
                    loadingTreeView = Container.Resolve<XmlTreeViewModel>(absolutePath);

                    _LoadingTreeView[windowId] = loadingTreeView;
                    _LoadingException[windowId] = null;
                    _Logger.Debug($"WindowId {windowId} resolved for project {absolutePath}.");
                }
                catch (Exception ex)
                {
                    // Every load failure is stored as an XmlSchemaException: the exception itself,
                    // its inner exception, or a new one carrying the message.
                    if(ex is XmlSchemaException)
                    {
                        _LoadingException[windowId] = ex as XmlSchemaException;
                    }
                    else if(ex.InnerException is XmlSchemaException)
                    {
                        _LoadingException[windowId] = ex.InnerException as XmlSchemaException;
                    }
                    else
                    {
                        _LoadingException[windowId] = new XmlSchemaException(ex.Message);
                    }

                    // Assistant functions are unlocked after a failure, so a failed load leaves
                    // nothing locked.
                    AssistantFunctionService.UnlockAll(EventAggregator);
                }
                finally
                {
                    // A null error means the load succeeded; the try block sets it to null, so
                    // this entry always exists here.
                    _IsProjectLoaded[windowId] = _LoadingException[windowId] == null;
                    _Logger.Debug($"WindowId {windowId} project {absolutePath} loaded = {_IsProjectLoaded[windowId]}.");

                    // lädt das TreeView nur, wenn keine Fehler im Konstruktor ausgelöst wurden, das Projekt geladen wurde
                    // und ein Wurzelelement vorhanden ist
                    if (IsProjectLoaded(windowId) && _LoadingTreeView[windowId].RootElemenFilteredByElementPath != null && _LoadingTreeView[windowId].RootElemenFilteredByElementPath.FirstOrDefault() != null)
                    {
                        // The children are reloaded in the background, and the method returns
                        // before that work ends.
                        Task.Run(() => loadingTreeView?.RootElemenFilteredByElementPath?.FirstOrDefault()?.ReloadChildrenRecursive());
                    }
                }
            }

            // Returns true even when loading raised an exception; callers must check
            // IsProjectLoaded or GetLoadingException.
            return true;
        }

        public UserManagementStagingSynchronizeUserViewModel GetNewUMSynchroniseUserViewModel(ProjectViewModel viewModel)
        {
            // Reset binds the resolved view model to the given project before it is returned.
            var umSynchronizeUser = Container.Resolve<UserManagementStagingSynchronizeUserViewModel>();
            umSynchronizeUser.Reset(viewModel);
            return umSynchronizeUser;
        }
    }
}
