/*
 * Opens the translate-languages wizard in the project view.
 */
using System.Threading.Tasks;
using Ixvetia.Standalone.Component.TranslateLanguages;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionTranslations : BaseRibbonAction
    {
		public async Task DoAction(ProjectViewModel viewModel, TranslateLanguagesWizard wizard)
		{
			// A cancelled wizard is initialised and activated again even while it is still the
			// active item; Initialise always runs before Opened.
			if (viewModel.ActiveItem == null || viewModel.ActiveItem != wizard || wizard.IsCancled)
			{
				SendNewRibbonActionDone(viewModel.EventAggregator);

				wizard.Initialise(viewModel);
				wizard.Opened();
				
				viewModel.ActivateItemAsync(null);
				viewModel.ActivateItemAsync(wizard);

				viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
				viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
			}
		}
	}
}
