/*
 * Shows the missing search-field indices view held by the project service in the content area. The
 * switch happens only when nothing is active or a view of another type is active.
 */
using System.Threading.Tasks;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Event;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionShowMissingSearchIndices : BaseRibbonAction
    {
        public async Task DoAction(ProjectViewModel viewModel)
        {
            // The reset runs on every click and before the check, so an already open view is reset
            // too, though it is not reactivated.
            viewModel.ProjectService.MissingSearchfieldIndicesViewModel.Reset();

            if (viewModel.ActiveItem == null || viewModel.ActiveItem.GetType() != typeof(MissingSearchfieldIndices.MissingSearchfieldIndicesViewModel))
            {
                SendNewRibbonActionDone(viewModel.EventAggregator);

                viewModel.ActivateItemAsync(null);
                viewModel.ActivateItemAsync(viewModel.ProjectService.MissingSearchfieldIndicesViewModel);

                viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
            }
        }
    }
}
