/*
 * Exports the user-management database to a file the user chooses and shows progress in the shared
 * log feedback view. DoAction stops early when the service is not running, and it turns any
 * exception from the dialog step into an error notification. StartDialog asks for a save path and
 * switches the content area to the log view. ExecuteAction resets that view with a work delegate.
 * The delegate runs the threaded export and reports status through the view's StatusChanged
 * callback.
 */
using System;
using System.Threading.Tasks;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Assistant.Service;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Controls.LogFeedbackControl;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.UmDb;
using Ixvetia.UmDb.ProjectAdapter;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionExportUmdb : BaseRibbonAction
    {
        public async Task DoAction(ProjectViewModel viewModel, UserManagementService userManagementService, IFileDialogsService fileDialogsService)
        {
            UserManagementProjectAdapter userManagementProjectAdapter = new UserManagementProjectAdapter();
            if (!userManagementProjectAdapter.IsRunning(userManagementService))
            {
                return;
            }

            try
            {
                await StartDialog(viewModel, userManagementService, fileDialogsService);
            }
            catch (Exception ex)
            {
                viewModel.NotificationService.ShowNotificationByException(NotificationType.Error, ex);
            }
        }

        private async Task StartDialog(ProjectViewModel viewModel, UserManagementService userManagementService, IFileDialogsService fileDialogsService)
        {
            // The suggested file name is generated by UserManagementImportExport for the ExportXml
            // mode.
            string filePath = fileDialogsService.SaveDialog(FileDialogTargetType.HTMLDocument, fileName: UserManagementImportExport.GenerateUmdbFileName("", false, LogInModeImportExport.ExportXml));
            // When no path comes back, the content area is left untouched.
            if (filePath != null)
            {
                // There is no active-item check here: each export switches to the log view, even
                // when the log view is already showing.
                LogFeedbackControlViewModel viewModelToUse = viewModel.ProjectService.LogFeedbackControlViewModel;

                SendNewRibbonActionDone(viewModel.EventAggregator);

                viewModel.ActivateItemAsync(null);

                // The log view is reset with the export job before it is activated.
                ExecuteAction(viewModel, userManagementService, filePath, viewModelToUse);

                viewModel.ActivateItemAsync(viewModelToUse);

                viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
            }
        }

        private static async Task ExecuteAction(ProjectViewModel viewModel, UserManagementService userManagementService, string filePath, LogFeedbackControlViewModel viewModelToUse)
        {
            // When there is no loading tree view, the null-conditional access passes a null
            // project configuration.
            await viewModelToUse.ResetAsync(new AssistantFunctionService(viewModel), viewModel.LoadingTreeview?.ProjectConfig, () =>
            {
                // The busy state covers only the export call inside the delegate.
                DispatcherHelper.SetWindowBusyState(true);
                var successful = new UserManagementProjectAdapter().ExportToFileThreaded(userManagementService, filePath, viewModelToUse.StatusChanged);
                DispatcherHelper.SetWindowBusyState(false);
                // The adapter returns a string; a null or empty string counts as failure and any
                // other value counts as success, and that becomes the delegate's bool result.
                return !string.IsNullOrEmpty(successful);
            }
            , GlobalisationHelper.LocaliseString("RIBBONBAR_STAGING_TAB_STAGING_GROUP_UMDATABASE_EXPORT"), (baseRibbonAction) => baseRibbonAction is RibbonActionExportUmdb);
        }
    }
}
