/*
 * Opens the integration wizard held by the project service in the project view's content area. The
 * wizard is initialised with the current loading tree view before it is opened, activated and
 * updated.
 */
using System.Threading.Tasks;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionIntegrationWizard : BaseRibbonAction
    {
        public async Task DoAction(IProjectConfiguration projectConfiguration, ProjectViewModel viewModel)
        {
            var integrationWizard = viewModel.ProjectService.IntegrationWizard;

            // This check compares the instance itself, not its type. The wizard is set up again
            // when nothing is active, another view is active, or it was cancelled; an open wizard
            // that was not cancelled is left as it is.
            if (viewModel.ActiveItem == null || viewModel.ActiveItem != integrationWizard || integrationWizard.IsCancled)
            {
                SendNewRibbonActionDone(viewModel.EventAggregator);

                viewModel.ActivateItemAsync(null);
                integrationWizard.Initialise(viewModel.LoadingTreeview);
                integrationWizard.Opened();
                viewModel.ActivateItemAsync(integrationWizard);
                integrationWizard.UpdateWizard();

                viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
            }
        }
    }
}
