/*
 * Carries out the cleanup chosen earlier in the wizard state while the shared log control shows
 * progress. On opening, it resets the log control with CleanUp as its action. CleanUp branches on
 * the cleanup type. The service types delete the selected service, with TestLayerAndClean first
 * deleting the orphaned layers. The project types gather only the orphaned maps, map views, layers
 * and tables flagged UseForCleanUp and delete them in one call, and any other type throws.
 * Exceptions are caught, shown through the notification service and turned into a false result.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Assistant.Service;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.UserManagementCleanupWizard.Model;
using Ixvetia.Standalone.Shared.Assistant;
using Ixvetia.Standalone.Shared.Controls.LogFeedbackControl;
using Ixvetia.Standalone.Shared.Wizard;
using System.Collections.Generic;
using Ixvetia.UmDb;
using Ixvetia.UmDb.GeoProjectAdapter;
using Ixvetia.UmDb.ProjectAdapter;
using System.Collections.ObjectModel;

namespace Ixvetia.Standalone.Component.UserManagementCleanupWizard
{

    public class ViewLiveLogViewModel : WizardPageViewModel<WizardViewModel<UserManagementStagingCleanUpWizardState>, UserManagementStagingCleanUpWizardState>
    {
        [GlobalisationUpdateScreenProperty]
        public override string PageName => GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_VIEW_LIVE_LOG");

        /// <summary>
        /// Starts true and is never changed here, so Next is always allowed on this page.
        /// </summary>
        private bool NextPageAllowed { get; set; } = true;

        #region constructor / destructor

        /// <summary>
        /// These dependencies are used only by CleanUp, for deletion, configuration and
        /// notifications.
        /// </summary>
        public ViewLiveLogViewModel(UserManagementService userManagementService, INotificationService notificationService, ConfigurationProfile configurationProfile)
        {
            UserManagementService = userManagementService;
            NotificationService = notificationService;
            ConfigurationProfile = configurationProfile;
        }

        #endregion

        #region properties

        public virtual INotificationService NotificationService { get; set; }
        public UserManagementService UserManagementService { get; set; }
        public ConfigurationProfile ConfigurationProfile { get; set; }

        /// <summary>
        /// Every read hides the button on the log control instance shared with the project service.
        /// </summary>
        public LogFeedbackControlViewModel LogFeedbackControlViewModel
        {
            get {
                var logFeedbackControlViewModel = (Wizard as UserManagementStagingCleanUpWizardViewModel).ProjectViewModel.ProjectService.LogFeedbackControlViewModel;
                logFeedbackControlViewModel.ShowButton = false;
                return logFeedbackControlViewModel;
            }
        }

        public bool IsProjectLoaded { get { return (Wizard as UserManagementStagingCleanUpWizardViewModel).XmlTreeViewModel != null; } }

        #endregion

        public override bool IsNextPageAllowed()
        {
            return NextPageAllowed;
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            return false;
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            var projectViewModel = (Wizard as UserManagementStagingCleanUpWizardViewModel).ProjectViewModel;

            // CleanUp also clears the busy flag itself on both its success and error paths.
            Wizard.IsBusy = true;
            LogFeedbackControlViewModel.Reset(new AssistantFunctionService(projectViewModel), projectViewModel.LoadingTreeview?.ProjectConfig,
                CleanUp,
                GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_VIEW_LIVE_LOG"),
                baseRibbonAction => false,
                closeOnExit: false);

            Wizard.IsBusy = false;
        }

        public override void UpdatePage()
        {
            NotifyOfPropertyChange(() => IsProjectLoaded);
            base.UpdatePage();
        }

        #region clean up

        /// <summary>
        /// Returns true after a completed cleanup. It returns false when a project-level cleanup
        /// finds all four orphan collections empty, or when any exception is raised.
        /// </summary>
        private bool CleanUp()
        {
            try
            {
                if (WizardState.UserManagementCleanUpType == UserManagementCleanUpType.CleanComplete 
                    || WizardState.UserManagementCleanUpType == UserManagementCleanUpType.TestLayerAndClean)
                {
                    // The selected service's Guid is resolved once and reused for both the layer
                    // and service deletions.
                    var selectedServiceGuid = new UserManagementProjectAdapter().GetServiceGuid(UserManagementService, WizardState.SelectedService);
                    var messages = new List<string>();

                    // Taking one snapshot means DeleteLayers and DeleteService receive the same
                    // list of orphaned layers.
                    List<string> orphanedLayers = WizardState.OrphanedLayers.ToList();
                    // Only TestLayerAndClean deletes orphaned layers first; CleanComplete goes
                    // straight to deleting the service.
                    if (WizardState.UserManagementCleanUpType == UserManagementCleanUpType.TestLayerAndClean)
                    {
                        new UserManagementProjectAdapter().DeleteLayers(ConfigurationProfile, UserManagementService, selectedServiceGuid, 
                            orphanedLayers,
                            message => 
                            {
                                // Each reported message is prefixed with the localised
                                // orphaned-layer label and " - ".
                                messages.Add(GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_SUMMARY_ORPHANED_LAYER") + " - " +  message);
                            }, false);
                    }

                    // The flag argument is true only for TestLayerAndClean, and the same
                    // orphaned-layer snapshot is passed along.
                    new UserManagementProjectAdapter().DeleteService(ConfigurationProfile, selectedServiceGuid,
                        WizardState.UserManagementCleanUpType == UserManagementCleanUpType.TestLayerAndClean,
                        UserManagementService,
                        message =>
                        {
                            messages.Add(message) ;
                        },
                        false,
                        orphanedLayers);
                }
                else if (WizardState.UserManagementCleanUpType == UserManagementCleanUpType.CleanAllProjects 
                    || WizardState.UserManagementCleanUpType == UserManagementCleanUpType.CleanCurrentProject)
                {
                    // Nothing is deleted when all four collections are empty. Example: counts 0,
                    // 0, 0 and 2 services pass this check and continue.
                    if (WizardState.OrphanedReferencesMapViews.Count <= 0 
                        && WizardState.OrphanedReferencesLayers.Count <= 0 
                        && WizardState.OrphanedReferencesTables.Count <= 0
                        && WizardState.OrphanedReferencesServices.Count <= 0)
                    {
                        return false;
                    }

                    var orphanedReferencesMaps = new ObservableCollection<IGeoMap>();
                    // Entries of OrphanedReferencesServices are treated as IGeoMap, and only those
                    // flagged UseForCleanUp are kept. Example: 3 entries with 2 flagged give 2
                    // maps to delete.
                    foreach (IGeoMap map in WizardState.OrphanedReferencesServices)
                    {
                        if (map.UseForCleanUp)
                        {
                            orphanedReferencesMaps.Add(map);
                        }
                    }

                    var orphanedReferencesMapViews = new ObservableCollection<IGeoNamed>();
                    foreach (IGeoNamed mapView in WizardState.OrphanedReferencesMapViews)
                    {
                        if (mapView.UseForCleanUp)
                        {
                            orphanedReferencesMapViews.Add(mapView);
                        }
                    }

                    var orphanedReferencesLayers = new ObservableCollection<IGeoLayer>();
                    foreach (IGeoLayer layer in WizardState.OrphanedReferencesLayers)
                    {
                        if (layer.UseForCleanUp)
                        {
                            orphanedReferencesLayers.Add(layer);
                        }
                    }

                    var orphanedReferencesTables = new ObservableCollection<IGeoTable>();
                    foreach (IGeoTable table in WizardState.OrphanedReferencesTables)
                    {
                        if (table.UseForCleanUp)
                        {
                            orphanedReferencesTables.Add(table);
                        }
                    }

                    // One call deletes all four filtered lists. Its messages appear as
                    // notifications, and its progress goes to the log control through
                    // StatusChanged.
                    new UserManagementProjectAdapter().Delete(UserManagementService, orphanedReferencesMaps, 
                        orphanedReferencesLayers, 
                        orphanedReferencesMapViews, 
                        orphanedReferencesTables,
                        message => NotificationService.ShowNotificationByMessage(NotificationType.Success, message), LogFeedbackControlViewModel.StatusChanged);
                                                    
                }
                else
                {
                    // An unknown cleanup type is raised as UmDbException and handled by the catch
                    // below like any other failure.
                    throw new UmDbException($"Clean umdb action not found: {WizardState.UserManagementCleanUpType}");
                }
            }
            catch (Exception e)
            {
                // The exception is shown, the busy flag is cleared and false is returned so the
                // log control reports the action as failed.
                NotificationService.ShowNotificationByException(NotificationType.Success, e);
                Wizard.IsBusy = false;
                return false;
            }
            // Success path: the busy flag is cleared and true is returned.
            Wizard.IsBusy = false;
            return true;
        }

        private void CleanUp_Failure(string message)
        {
            NotificationService.ShowNotificationByMessage(NotificationType.Success, message);
        }

        #endregion

    }
    
}
