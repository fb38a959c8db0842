/*
 * Shows the element and attribute location view in the project view's content area, unless a view
 * of that type is already active.
 */
using System.Threading.Tasks;
using Ixvetia.Standalone.Component.ShowElementAttributeLocation;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Event;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionShowElementAttributLocation : BaseRibbonAction
    {
        public async Task DoAction(ProjectViewModel viewModel)
        {
            if (viewModel.ActiveItem == null || viewModel.ActiveItem.GetType() != typeof(ShowElementAttributeLocationViewModel))
            {
                SendNewRibbonActionDone(viewModel.EventAggregator);

                viewModel.ActivateItemAsync(null);

                // Reset receives the current configuration profile and the XSD model base from the
                // project configuration database. It runs after the old view is deactivated and
                // before this view is activated, so the view opens with the current schema.
                viewModel.ProjectService.ShowElementAttributeLocationViewModel.Reset(viewModel.ConfigurationProfile, viewModel.ProjectService.ProjectConfigurationDatabase.XsdModelBase);

                viewModel.ActivateItemAsync(viewModel.ProjectService.ShowElementAttributeLocationViewModel);

                viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
            }
        }
    }
}
