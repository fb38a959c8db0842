/*
 * Opens the user synchronisation view for the user-management staging area, but only while the
 * user-management service reports that it is running. The view model is obtained from the project
 * service at the moment of the switch, not taken from a held property.
 */
using System.Threading.Tasks;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.UmDb.ProjectAdapter;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionSynchroniseUserUmdb : BaseRibbonAction
    {
        public async Task DoAction(ProjectViewModel viewModel)
        {
            UserManagementProjectAdapter userManagementProjectAdapter = new UserManagementProjectAdapter();
            if (!userManagementProjectAdapter.IsRunning(viewModel.ProjectService.UserManagementService))
            {
                return;
            }

            // The type check means a click while a synchronisation view is already active does
            // nothing and keeps that view's state.
            if (viewModel.ActiveItem == null || viewModel.ActiveItem.GetType() != typeof(UserManagementStaging.UserManagementStagingSynchronizeUserViewModel))
            {
                // GetNewUMSynchroniseUserViewModel is called with the project view each time the
                // switch happens, before the done event is sent and the old view is deactivated.
                var userManagementSynchroniseUserViewModel = viewModel.ProjectService.GetNewUMSynchroniseUserViewModel(viewModel);

                SendNewRibbonActionDone(viewModel.EventAggregator);

                viewModel.ActivateItemAsync(null);
                viewModel.ActivateItemAsync(userManagementSynchroniseUserViewModel);

                viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
            }
        }
    }
}
