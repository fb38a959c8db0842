/*
 * Opens the web office texts wizard and initialises it again each time it is opened.
 */
using System.Threading.Tasks;
using Ixvetia.Standalone.Component.SetWebOfficeTexts;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionSetWebOfficeTexts : BaseRibbonAction
    {
		public async Task DoAction(ProjectViewModel viewModel, SetWebOfficeTextsViewModel wizard)
		{		
			// Compares by reference, so the wizard is initialised and activated only when this
			// instance is not already the active item.
			if (viewModel.ActiveItem == null || viewModel.ActiveItem != wizard)
			{
				SendNewRibbonActionDone(viewModel.EventAggregator);

				wizard.Initialise();
				
				viewModel.ActivateItemAsync(null);
				viewModel.ActivateItemAsync(wizard);

				viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
				viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
			}
		}
	}
}
