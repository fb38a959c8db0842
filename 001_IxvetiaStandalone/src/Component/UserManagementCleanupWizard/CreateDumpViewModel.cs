/*
 * Exports the user-management database to a file as one page of the user-management cleanup
 * wizard. On opening, it asks for a save path through the project's file dialog service, offering
 * a generated SQLite export file name. If a path is chosen, it resets the shared log feedback
 * control with an export action that writes the file, reports progress and, on the UI thread,
 * unlocks Next and clears the busy flag. If the dialog is cancelled, the page unlocks Next at once
 * without exporting.
 */
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Shared.Assistant;
using Ixvetia.Standalone.Shared.Controls.LogFeedbackControl;
using Ixvetia.Standalone.Shared.Wizard;
using Caliburn.Micro;
using System;
using Ixvetia.Standalone.Component.UserManagementCleanupWizard.Model;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Assistant.Service;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.UmDb.ProjectAdapter;
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Component.UserManagementCleanupWizard
{


    public class CreateDumpViewModel : WizardPageViewModel<WizardViewModel<UserManagementStagingCleanUpWizardState>, UserManagementStagingCleanUpWizardState>
    {
        [GlobalisationUpdateScreenProperty]
        public override string PageName => GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_CREATE_DUMP");

        /// <summary>
        /// Each read hides the control's button on the instance held by the project service;
        /// ViewLiveLogViewModel reads and changes the same instance.
        /// </summary>
        public LogFeedbackControlViewModel LogFeedbackControlViewModel
        {
            get 
            { 
                var logFeedbackControlViewModel = (Wizard as UserManagementStagingCleanUpWizardViewModel).ProjectViewModel.ProjectService.LogFeedbackControlViewModel;
                logFeedbackControlViewModel.ShowButton = false;
                return logFeedbackControlViewModel; 
            }
        }

        /// <summary>
        /// Starts false and becomes true only after the export finishes or the dialog is cancelled,
        /// which is what IsNextPageAllowed returns.
        /// </summary>
        private bool NextPageAllowed { get; set; }

        /// <summary>
        /// True when the wizard holds an XML tree view model; UpdatePage raises its change
        /// notification.
        /// </summary>
        public bool IsProjectLoaded { get { return (Wizard as UserManagementStagingCleanUpWizardViewModel).XmlTreeViewModel != null; } }

        public override bool IsNextPageAllowed()
        {
            return NextPageAllowed;
        }

        /// <summary>
        /// Returning false marks the page invalid after the wizard closes, so the opening logic
        /// with its dialog and export runs again the next time.
        /// </summary>
        public override bool IsPageStillValidAfterWizardClosed()
        {
            return false;
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            var projectViewModel = (Wizard as UserManagementStagingCleanUpWizardViewModel).ProjectViewModel;

            var umService = (Wizard as UserManagementStagingCleanUpWizardViewModel).UserManagementService;

            IFileDialogsService fileDialogsService = projectViewModel.FileDialogsService;
            // A null path is treated as a cancelled dialog in the branch below.
            string filePath = fileDialogsService.SaveDialog(
                Ixvetia.Standalone.Shared.FileDialogs.FileDialogTargetType.XmlDirectory,
                null, null, Ixvetia.UmDb.UserManagementImportExport.GenerateUmdbFileName(string.Empty, true, Ixvetia.UmDb.LogInModeImportExport.ExportSqlite));

            // The busy flag is cleared either in the export's UI-thread callback or directly in
            // the cancel branch.
            Wizard.IsBusy = true;
            if (filePath != null)
            {
                LogFeedbackControlViewModel.Reset(
                    new AssistantFunctionService(projectViewModel),
                    projectViewModel.LoadingTreeview?.ProjectConfig,
                    () => 
                    {
                        // The export runs inside the log control's action and reports progress
                        // through StatusChanged.
                        var dataLayerString = new UserManagementProjectAdapter().ExportToFileThreaded(umService, filePath, LogFeedbackControlViewModel.StatusChanged);
                        DispatcherHelper.ExecuteOnUiThreadAsyncSupportTesting(() =>
                        {
                            // Next is unlocked whatever the export returned, so the user can
                            // continue even without a dump.
                            NextPageAllowed = true;
                            Wizard.IsBusy = false;
                        }
                        );

                        // Success is reported to the log control as a non-empty result string from
                        // the export.
                        return !String.IsNullOrEmpty(dataLayerString);
                    },
                    GlobalisationHelper.LocaliseString("RIBBONBAR_STAGING_TAB_STAGING_GROUP_UMDATABASE_EXPORT"),
                    baseRibbonAction => false,
                    closeOnExit: false);
            }
            else
            {
                // With no path chosen, nothing is exported and the page counts as done.
                NextPageAllowed = true;
                Wizard.IsBusy = false;
            }
        }

        public override void UpdatePage()
        {
            NotifyOfPropertyChange(() => IsProjectLoaded);
            base.UpdatePage();
        }
    }
    
}
