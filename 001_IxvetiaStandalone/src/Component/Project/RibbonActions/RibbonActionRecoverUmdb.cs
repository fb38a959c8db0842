/*
 * Restores the user-management database from an XML file the user opens and reports progress in
 * the shared log feedback view. DoAction stops early when the service is not running, and it turns
 * any exception from the dialog step into an error notification. StartDialog picks the file and,
 * unless the log view is already active, switches to it. ExecuteAction resets that view with a
 * work delegate that imports the file through the adapter and forwards status to the view's
 * StatusChanged callback.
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
    public class RibbonActionRecoverUmdb : BaseRibbonAction
    {
        public async Task DoAction(ProjectViewModel viewModel, UserManagementService userManagementService, IMessageDialogService messageDialogService, IFileDialogsService fileDialogsService)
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
            // The open dialog uses the same HTMLDocument target type as the export's save dialog.
            string file = fileDialogsService.OpenDialog(FileDialogTargetType.HTMLDocument);
            // When no file comes back, nothing happens.
            if (file != null)
            {
                LogFeedbackControlViewModel viewModelToUse = viewModel.ProjectService.LogFeedbackControlViewModel;
                // Unlike the export, the restore is skipped altogether while the log view is
                // already showing, so a second click during an open log starts no import.
                if ((viewModel.ActiveItem == null) || (viewModel.ActiveItem != viewModelToUse))
                {
                    SendNewRibbonActionDone(viewModel.EventAggregator);

                    viewModel.ActivateItemAsync(null);

                    // The log view is reset with the import job before it is activated.
                    ExecuteAction(viewModel, userManagementService, file, viewModelToUse);

                    viewModel.ActivateItemAsync(viewModelToUse);

                    viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                    viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
                }
            }
        }

        /// <summary>
        /// The project configuration handed over is null when there is no loading tree view,
        /// because of the null-conditional access.
        /// </summary>
        private static async Task ExecuteAction(ProjectViewModel viewModel, UserManagementService userManagementService, string file, LogFeedbackControlViewModel viewModelToUse)
        {
            await viewModelToUse.ResetAsync(new AssistantFunctionService(viewModel), viewModel.LoadingTreeview?.ProjectConfig, () =>
            {
                // The window is marked busy only around the import call.
                DispatcherHelper.SetWindowBusyState(true);
                var successful = new UserManagementProjectAdapter().ImportXml(userManagementService, file, viewModelToUse.StatusChanged);
                DispatcherHelper.SetWindowBusyState(false);
                // Only a true result counts as success; any other result is reported as failure.
                return successful == true;
            }
            , GlobalisationHelper.LocaliseString("RIBBONBAR_STAGING_TAB_STAGING_GROUP_UMDATABASE_RECOVER"), (baseRibbonAction) => baseRibbonAction is RibbonActionRecoverUmdb);
        }
    }
}
