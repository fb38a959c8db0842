/*
 * Shows the developer playground view held by the project service in the content area, resetting
 * it each time it is switched to.
 */
using System.Threading.Tasks;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Event;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonExtrasMenuShowDeveloperPlayground : BaseRibbonAction
    {
        public async Task DoAction(ProjectViewModel viewModel)
        {
            // This check compares the instance itself, so a click while the playground is already
            // active leaves its state untouched.
            if (viewModel.ActiveItem == null || viewModel.ActiveItem != viewModel.ProjectService.DeveloperPlaygroundViewModel)
            {
                SendNewRibbonActionDone(viewModel.EventAggregator);

                viewModel.ActivateItemAsync(null);

                // The reset falls between deactivating the previous view and activating the
                // playground.
                viewModel.ProjectService.DeveloperPlaygroundViewModel.Reset();

                viewModel.ActivateItemAsync(viewModel.ProjectService.DeveloperPlaygroundViewModel);

                viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
            }
        }
    }
}
