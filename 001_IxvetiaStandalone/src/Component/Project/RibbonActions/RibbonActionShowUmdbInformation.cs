/*
 * Shows the user-management database information view held by the project service. This happens
 * only while the user-management service reports that it is running, and only when the active view
 * is of another type or nothing is active.
 */
using System.Threading.Tasks;
using Ixvetia.Standalone.Component.UmdbInformation;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.UmDb.ProjectAdapter;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionShowUmdbInformation : BaseRibbonAction
    {
        public async Task DoAction(ProjectViewModel viewModel)
        {
            UserManagementProjectAdapter userManagementProjectAdapter = new UserManagementProjectAdapter();
            // When the service is not running, the action ends silently here, before any view
            // changes.
            if (!userManagementProjectAdapter.IsRunning(viewModel.ProjectService.UserManagementService))
            {
                return;
            }

            if (viewModel.ActiveItem == null || viewModel.ActiveItem.GetType() != typeof(UmdbInformationViewModel))
            {
                SendNewRibbonActionDone(viewModel.EventAggregator);

                viewModel.ActivateItemAsync(null);

                // The view is reset after the old view is deactivated and before it is activated
                // itself, so it opens with current data; a click while it is already showing
                // leaves it as it is.
                viewModel.ProjectService.UmdbInformationViewModel.Reset();

                viewModel.ActivateItemAsync(viewModel.ProjectService.UmdbInformationViewModel);

                viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
            }
        }
    }
}
