/*
 * Switches the content area to the password encryption tool held by the project service.
 */
using System.Threading.Tasks;
using Ixvetia.Standalone.Component.PasswordEncryptionTool;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Event;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionShowPasswordTool : BaseRibbonAction
    {
        public async Task DoAction(ProjectViewModel viewModel)
        {
            // A click while the tool is already active does nothing, so its contents are kept.
            // Otherwise the tool is reset between deactivating the old view and activating the
            // tool.
            if (viewModel.ActiveItem == null || viewModel.ActiveItem.GetType() != typeof(PasswordEncryptionToolViewModel))
            {
                SendNewRibbonActionDone(viewModel.EventAggregator);

                viewModel.ActivateItemAsync(null);

                viewModel.ProjectService.PasswordEncryptionToolViewModel.Reset();

                viewModel.ActivateItemAsync(viewModel.ProjectService.PasswordEncryptionToolViewModel);

                viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
            }
        }
    }
}
