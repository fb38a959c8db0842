using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Globalisation.Helper;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Component.UserManagementCleanupWizard.Model;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.UmDb.GeoProjectAdapter;
using Ixvetia.UmDb.ProjectAdapter;
using Ixvetia.XmlModel.FastProjectLoader;
using Ixvetia.XmlModel.Bralemex.Model;

namespace Ixvetia.Standalone.Component.UserManagementCleanupWizard
{
    /// <summary>
    /// Wizard page that loads the projects using the selected service and, for the layer test,
    /// works out which layers of that service are orphaned.
    /// </summary>
    public class UserManagementStagingCleanUpInformationViewModel : WizardPageViewModel<WizardViewModel<UserManagementStagingCleanUpWizardState>,
        UserManagementStagingCleanUpWizardState>
    {
        [GlobalisationUpdateScreenProperty]
        public override string PageName
        {
            get { return GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_INFORMATION"); }
        }

        /// <summary>
        /// Current used cleanup type
        /// </summary>
        public UserManagementCleanUpType UserManagementCleanUpType
        {
            get { return Wizard.State.UserManagementCleanUpType; }
        }

        /// <summary>
        /// [Null => Not loaded yet, True => Service is reachable, False => Service is not reachable and orphaned layers cannot be determined]
        /// </summary>
        public bool? IsServiceReachable { get; set; }

        public bool IsRemovedByCleanupTest { get; set; }

        private string _CachedUsername;
        private string _CachedPassword;
        private string _CacheUrl;

        /// <summary>
        /// Reads every project configuration to collect the projects that use the selected service
        /// and the credentials stored for it. onLoaded runs after the background work and may be
        /// null.
        /// </summary>
        private void LoadReferencingProject(Action onLoaded)
        {
            BackgroundOperation(
                (state, isWizardActive) =>
                {
                    // lock to prevent access while load project and also prevent double access
                    lock (Wizard)
                    {
                        // load the pages because of the new projects
                        Execute.BeginOnUIThread(() => Wizard.UpdateWizard());
                        // Changes to the projects collection are posted to the UI thread because
                        // it is bound to the view; clearing is queued before any Add from the
                        // callback below.
                        Execute.BeginOnUIThread(() => Wizard.State.Projects.Clear());

                        var pwAlreadyFound = false;
                        var pwMultiple = false;

                        // read all configuration files in parallel
                        var multiProjectLoader = new MultiProjectLoader();
                        multiProjectLoader.LoadServicesFromProjectConfigurationsParallel(
                            (Wizard as UserManagementStagingCleanUpWizardViewModel).ProjectConfigurationDatabase,
                            (Wizard as UserManagementStagingCleanUpWizardViewModel).ConfigurationProfile.WOProjectPath,
                            (path, exception) => { },
                            (path, service) =>
                            {
                                if (Equals(Wizard.State.SelectedService, service.ServiceNameUmdb))
                                {
                                    // Different passwords for the same service across projects are
                                    // flagged, and the last one read is the one used for the HTTP
                                    // query.
                                    if (pwAlreadyFound && !Equals(_CachedPassword, service.ServicePassword))
                                        pwMultiple = true;
                                    _CachedUsername = service.ServiceUsername;
                                    _CachedPassword = service.ServicePassword;
                                    _CacheUrl = service.RestUrl;
                                    pwAlreadyFound = true;
                                }

                                // slow operation, only update project when necessary
                                if (!Wizard.State.Projects.Any(s => Equals(s, path)) &&
                                    Equals(Wizard.State.SelectedService, service.ServiceNameUmdb))
                                    Execute.BeginOnUIThread(() => Wizard.State.Projects.Add(path));
                            }
                        );

                        // determine whether the service password was found and whether it is unique
                        Wizard.State.IsSelectedServicePasswordNotFound = !pwAlreadyFound;
                        Wizard.State.IsSelectedServicePasswordMultiple = pwMultiple;
                        // Missing or conflicting passwords matter only for the layer test, which
                        // must log in to the service; the complete cleanup does not query it.
                        if (UserManagementCleanUpType == UserManagementCleanUpType.TestLayerAndClean)
                        {
                            if (Wizard.State.IsSelectedServicePasswordNotFound)
                                Wizard.NotificationService.ShowNotificationByMessageKey(NotificationType.Error,
                                    "USERMANAGMENT_CLEANUP_INFORMATION_SERVICE_SERVICE_NOT_FOUND");

                            if (Wizard.State.IsSelectedServicePasswordMultiple)
                                Wizard.NotificationService.ShowNotificationByMessageKey(NotificationType.Warning,
                                    "USERMANAGMENT_CLEANUP_INFORMATION_SERVICE_SERVICE_MULTIPLE_PASSWORDS");
                        }
                    }
                },
                onLoaded);
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            Wizard.State.OrphanedLayers.Clear();
            IsRemovedByCleanupTest = false;

            switch (UserManagementCleanUpType)
            {
                // This is a complex operation, read everything All project and all maps to determine which service layers are referenced/Orphaned
                case UserManagementCleanUpType.CleanComplete:
                    // All services need to be loaded to work
                    LoadReferencingProject(null);
                    break;
                case UserManagementCleanUpType.TestLayerAndClean:
                    // lock to prevent access while load project and also prevent double access
                    BackgroundOperation((state, isWizardActive) =>
                    {
                        lock (Wizard)
                        {
                            // Null puts the view back into the loading state until the test result
                            // is known.
                            IsServiceReachable = null;
                            Execute.BeginOnUIThread(UpdatePage);

                            var startTime = TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);
                            LoadReferencingProject(() =>
                            {
                                var orphanedLayers = GetOrpahendLayers();
                                if (orphanedLayers != null)
                                    Execute.BeginOnUIThread(() =>
                                        orphanedLayers.Item1.ForEach(o => Wizard.State.OrphanedLayers.Add(o)));

                                // fake load a little bit, because of response times
                                // is minimal 200ms delay between loading of the page and response
                                var sleeping = 200 - (int)(TimeHelper.ToUnixTimestampMs(DateTime.UtcNow) - startTime);
                                if (sleeping > 0)
                                    System.Threading.Thread.Sleep(sleeping);

                                // A null result means the credentials were missing, the service
                                // could not be queried or it returned an error.
                                IsServiceReachable = orphanedLayers != null;
                                if (orphanedLayers?.Item2 ?? false)
                                    IsRemovedByCleanupTest = true;

                                Execute.BeginOnUIThread(() => Wizard.UpdateWizard());
                            });
                        }
                    });
                    break;
                default:
                    // Any other cleanup type has no information page.
                    throw new UmDbException($"Clean umdb action not found: {Wizard.State.UserManagementCleanUpType}");
            }
        }

        public void ReloadService()
        {
            HasChanges = true;
            OpenedFirstTimeOrPageNotValidAfterWizardClosedCatchException();
        }

        // Item1 list of orphaned layers
        // Item2 True => url is reachable and no layers are orphaned
        public Tuple<List<string>, bool> GetOrpahendLayers()
        {
            if (Wizard.State.IsSelectedServicePasswordNotFound)
                return null;

            // fast operation, all map definitions are read at start of the wizard
            var connectionSevice = (Wizard as UserManagementStagingCleanUpWizardViewModel).EsriConnectorProjectConnectionManager.EsriConnectionsThreadSafeCopy
                .FirstOrDefault(c => ArcGisServerUrlHelper.IsConnectorServiceSameAsUmdbService(c.MapName, c.MapType, c.MapUri, Wizard.State.SelectedService));

            // A map loaded from an existing connector connection is preferred; the service is
            // queried over HTTP only when none matches the selected service.
            Map map = connectionSevice?.Map;
            if (map == null)
                // query the service over http
                map = (Wizard as UserManagementStagingCleanUpWizardViewModel).EsriConnectorProjectConnectionManager.WcfConnectionManager.WcfConnectionManagerCommands
                    .QueryHttpServices(Wizard.ConfigurationProfile, (Wizard as UserManagementStagingCleanUpWizardViewModel).WcfServerHttpService.InstanceID,
                        Wizard.State.SelectedService, _CacheUrl, _CachedUsername, _CachedPassword);

            if (map != null)
            {
                // Http query has returned actual errors
                if (map.Error != null)
                {
                    Wizard.NotificationService.ShowNotificationByMessage(NotificationType.Error,
                        string.Format(GlobalisationHelper.LocaliseString("HTTP_REQUEST_FAILED"), map.Error, map.ErrorMessage));
                    return null;
                }

                // read all layers of the service from the user management database
                var userManagementLayers = new UserManagementProjectAdapter().GetLayersByService((Wizard as UserManagementStagingCleanUpWizardViewModel).UserManagementService, Wizard.State.SelectedService);
                var dbLayers = userManagementLayers.Select(l => l.Index).ToList();

                if (dbLayers == null)
                    throw new UmDbException(GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_INFORMATION_SERVICE_NOT_VALID_ANYMORE") + ": " +
                           Wizard.State.SelectedService);

                // get orphaned layers
                var orphanedServiceLayers = dbLayers.Where(l => !map.Layers.Any(cl => Equals(cl.LayerIdentifier, l))).ToList();

                // Item2 is true when every database layer is orphaned, e.g. 3 layers in the
                // database and 3 orphaned gives 3 - 3 = 0, so nothing of the service is still
                // published.
                return new Tuple<List<string>, bool>(orphanedServiceLayers.ToList(), dbLayers.Count - orphanedServiceLayers.Count == 0);
            }

            return null;
        }

        /// <summary>
        /// The possible actions from the "Can Not Delete Anymore" section
        /// </summary>
        public void RemoveCompletly()
        {
            // Just change the cleanup type.
            // A server connection is not possible anymore so not possible to test or to load layers, so just remove the service from the umdb.
            Wizard.State.UserManagementCleanUpType = UserManagementCleanUpType.CleanComplete;
            OpenedFirstTimeOrPageNotValidAfterWizardClosedCatchException();
        }

        public override void UpdatePage()
        {
            NotifyOfPropertyChange(() => IsRemovedByCleanupTest);
            NotifyOfPropertyChange(() => IsServiceReachable);
            NotifyOfPropertyChange(() => Wizard.State.IsSelectedServicePasswordMultiple);
            NotifyOfPropertyChange(() => Wizard.State.IsSelectedServicePasswordNotFound);
            NotifyOfPropertyChange(() => Wizard.State.Projects);
            NotifyOfPropertyChange(() => Wizard.State.Services);
            NotifyOfPropertyChange(() => Wizard.State.OrphanedLayers);
            NotifyOfPropertyChange(() => UserManagementCleanUpType);
            base.UpdatePage();
        }

        public override bool IsNextPageAllowed()
        {
            // The layer test can only go on once the service has answered; the complete cleanup
            // never waits for it.
            return UserManagementCleanUpType == UserManagementCleanUpType.CleanComplete || IsServiceReachable == true;
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            // Only the layer test depends on the live service; every other type stays valid after
            // the wizard is closed.
            if (Wizard.State.UserManagementCleanUpType == UserManagementCleanUpType.TestLayerAndClean)
            {
                var orphanedLayers = GetOrpahendLayers()?.Item1;
                // When null, it does not work anymore, return as is
                if (orphanedLayers == null)
                    return Wizard.State.OrphanedLayers.IsEmpty();

                // when the number of layers does not match return invalid
                if (orphanedLayers.Count != Wizard.State.OrphanedLayers.Count)
                    return false;

                // check content of orphaned layers hashset, should be the same content
                return !orphanedLayers.Any(l => !Wizard.State.OrphanedLayers.Contains(l));
            }

            return true;
        }
    }
}
