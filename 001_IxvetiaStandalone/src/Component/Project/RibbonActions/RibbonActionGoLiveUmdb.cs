/*
 * Opens the user-management go-live screen from the ribbon, but only while the user-management
 * service reports that it is running.
 */
using System.Threading.Tasks;
using Ixvetia.UmDb;
using Ixvetia.UmDb.ProjectAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Component.UserManagementStaging;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
	public class RibbonActionGoLiveUmdb : BaseRibbonAction
    {
		public async Task DoAction(ProjectViewModel viewModel)
		{
			UserManagementProjectAdapter userManagementProjectAdapter = new UserManagementProjectAdapter();
            if (!userManagementProjectAdapter.IsRunning(viewModel.ProjectService.UserManagementService)) return;

            // Only opens when the go-live screen is not the active item; any other item or
            // none is replaced.
            if (viewModel.ActiveItem == null || viewModel.ActiveItem.GetType() != typeof(UserManagementStagingGoLiveViewModel))
            {
                // The base class notifies through the event aggregator before the active item
                // changes.
                SendNewRibbonActionDone(viewModel.EventAggregator);

                viewModel.ActivateItemAsync(null);
                // The shared go-live view model is reset with this project view model only after
                // the current item is cleared and before it is activated.
                viewModel.ProjectService.UserManagementStagingGoLiveViewModel.Reset(viewModel, true);
                viewModel.ActivateItemAsync(viewModel.ProjectService.UserManagementStagingGoLiveViewModel);

                // Bindings to these two properties are told to re-read them after the switch.
                viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
            }
		}
    }
}
