/*
 * Shows the support-package view in the project view's content area. The supplied view model is
 * refreshed with the configuration database and the project configuration on every call. Views are
 * switched only when a view of another type, or no view, is active.
 */
using System.Threading.Tasks;
using Ixvetia.Standalone.Component.CreateSupportPackage;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionCreateSupportPackage : BaseRibbonAction
    {
        public async Task DoAction(ProjectViewModel viewModel, CreateSupportPackageViewModel createSupportPackageViewModel, ProjectConfigurationDatabase projectConfigDatabase, IProjectConfiguration projectConfig)
        {
            // The refresh comes before the check, so a repeated click updates an already open view
            // with current data without reactivating it.
            createSupportPackageViewModel.Refresh(projectConfigDatabase, projectConfig);

            if (viewModel.ActiveItem == null || viewModel.ActiveItem.GetType() != typeof(CreateSupportPackageViewModel))
            {
                // Otherwise the done event is sent, the current view is deactivated by activating
                // null, and the support view is activated.
                SendNewRibbonActionDone(viewModel.EventAggregator);

                viewModel.ActivateItemAsync(null);
                viewModel.ActivateItemAsync(createSupportPackageViewModel);

                viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
            }
        }
    }
}
