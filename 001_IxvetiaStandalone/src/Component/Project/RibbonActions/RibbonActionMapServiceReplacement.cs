/*
 * Switches the project view to the map-service connection replacement screen when that screen is
 * not already the active item.
 */
using System.Threading.Tasks;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Component.MapServiceConnectionReplacement;
using Ixvetia.Shared;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionMapServiceReplacement : BaseRibbonAction
    {
		public async Task DoAction(ProjectViewModel viewModel, XmlTreeViewModel loadingTreeViewApplicationConfiguration, INotificationService notificationService, ConfigurationProfile configurationProfile, MapServiceConnectionReplacementViewModel mapServiceConnectionReplacementViewModel)
		{ 		
			if (viewModel.ActiveItem == null || viewModel.ActiveItem.GetType() != typeof(MapServiceConnectionReplacementViewModel))
			{
				SendNewRibbonActionDone(viewModel.EventAggregator);

				// Reset receives the loading tree, the application-configuration tree and the XSD
				// version; if that leaves IsClosedByCancel set, nothing is activated and the
				// current item stays.
				mapServiceConnectionReplacementViewModel.Reset(viewModel.LoadingTreeview, loadingTreeViewApplicationConfiguration, viewModel.XsdVersionNumber);
				if(!mapServiceConnectionReplacementViewModel.IsClosedByCancel)
                {
					viewModel.ActivateItemAsync(null);
					viewModel.ActivateItemAsync(mapServiceConnectionReplacementViewModel);

					viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
					viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
				}
			}
		}
	}
}
