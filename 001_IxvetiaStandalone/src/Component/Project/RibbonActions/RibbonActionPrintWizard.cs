using Caliburn.Micro;
using Ixvetia.Standalone.Component.EditLayersWizard;
using Ixvetia.Standalone.Component.FullTextSearchWizard;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;
using System.Threading.Tasks;
using Ixvetia.Standalone.Component.PrintTemplateWizard;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    /// <summary>
    /// Ribbon action for button <see cref="ProjectRibbonButtons.ButtonOpenPrintWizard"/>
    /// </summary>    
    public class RibbonActionPrintWizard : BaseRibbonAction
    {
        #region Methods
        /// <summary>
        /// Manages the Ribbon connection to <see cref="PrintTemplateWizard"/>
        /// </summary>
        /// <param name="ProjectService">Shared instance of <see cref="ProjectService"/></param>
        /// <param name="projectConfiguration">The opened project configuration of the current window</param>
        /// <param name="viewModel">The shared instance of <seealso cref="ProjectViewModel"/></param>
        public async Task DoAction(ProjectService projectService, IProjectConfiguration projectConfiguration, ProjectViewModel viewModel)
        {
            // The wizard is a single instance held by ProjectService and reused for every opening.
            PrintTemplateWizard.PrintTemplateWizard printTemplateWizard = viewModel.ProjectService.PrintTemplateWizard;
            // only force open, if it is not in use
            if (viewModel.ActiveItem == null ||
                viewModel.ActiveItem != printTemplateWizard ||
                printTemplateWizard.IsCancled)
            {
                // reset active item
                SendNewRibbonActionDone(viewModel.EventAggregator);
                // The wizard is reopened when another item is active or when it was cancelled; an
                // active, running wizard is left alone. Deactivating first makes the reactivation
                // fresh.
                viewModel.ActivateItemAsync(null);
                printTemplateWizard.Initialise(projectService, projectConfiguration, viewModel);
                printTemplateWizard.Opened();
                viewModel.ActivateItemAsync(printTemplateWizard);
                printTemplateWizard.UpdateWizard();
                // The view model is told to refresh these two properties after the active item
                // changes.
                viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
            }
        }
        #endregion
    }
}
