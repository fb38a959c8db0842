/*
 * Opens the URL path replacement screen, resetting it with the project's loading tree before
 * activating it.
 */
using System.Threading.Tasks;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Shared.Helper;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.XmlModel;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.UrlPathReplacement;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionUrlPathReplacement : BaseRibbonAction
    {
		public async Task DoAction(ProjectViewModel viewModel, INotificationService notificationService, ConfigurationProfile configurationProfile, UrlPathReplacementViewModel urlPathReplacementViewModel, IProjectConfiguration projectConfig)
		{ 		
			// The check is by type, so any active UrlPathReplacementViewModel instance counts as
			// already open and the call does nothing.
			if (viewModel.ActiveItem == null || viewModel.ActiveItem.GetType() != typeof(UrlPathReplacementViewModel))
			{
				SendNewRibbonActionDone(viewModel.EventAggregator);

				urlPathReplacementViewModel.Reset(viewModel.LoadingTreeview);
				
				viewModel.ActivateItemAsync(null);
				viewModel.ActivateItemAsync(urlPathReplacementViewModel);

				// Bindings to these two properties are told to re-read them once the replacement
				// screen is active.
				viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
				viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
			}
		}
	}
}
