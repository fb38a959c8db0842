/*
 * Opens the user-management staging clean-up wizard from the ribbon, but only while the
 * user-management service reports that it is running. The wizard view model held by the project
 * service is reset, opened, activated in the project view's content area and then refreshed.
 * Before any of this, a ribbon-action-done event is sent through the event aggregator.
 */
using System.Threading.Tasks;
using Ixvetia.Standalone.Component.UserManagementCleanupWizard;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.UmDb.ProjectAdapter;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionCleanupUmdbWizard : BaseRibbonAction
    {
        public async Task DoAction(ProjectViewModel viewModel)
        {
            UserManagementProjectAdapter userManagementProjectAdapter = new UserManagementProjectAdapter();
            if (!userManagementProjectAdapter.IsRunning(viewModel.ProjectService.UserManagementService))
            {
                return;
            }

            // The wizard is rebuilt when nothing is shown, when a view of another type is shown,
            // or when the wizard was cancelled; a click while the wizard is open and not cancelled
            // does nothing, so its progress is kept.
            if (viewModel.ActiveItem == null || viewModel.ActiveItem.GetType() != typeof(UserManagementStagingCleanUpWizardViewModel) || viewModel.ProjectService.UserManagementStagingCleanUpWizardViewModel.IsCancled)
            {
                viewModel.ProjectService.UserManagementStagingCleanUpWizardViewModel.Reset(viewModel);
                SendNewRibbonActionDone(viewModel.EventAggregator);

                // Activating null deactivates the current view first; Opened then runs before the
                // wizard is activated, and UpdateWizard runs after it.
                viewModel.ActivateItemAsync(null);
                viewModel.ProjectService.UserManagementStagingCleanUpWizardViewModel.Opened();
                viewModel.ActivateItemAsync(viewModel.ProjectService.UserManagementStagingCleanUpWizardViewModel);
                viewModel.ProjectService.UserManagementStagingCleanUpWizardViewModel.UpdateWizard();

                // Both properties depend on the active item, so the bindings are told to re-read
                // them after the switch.
                viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
            }
        }
    }
}
