using Caliburn.Micro;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;
using System.Threading.Tasks;
using Ixvetia.Standalone.Component.EditLayersWizard;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    /// <summary>
    /// Ribbon action for button <see cref="ProjectRibbonButtons.ButtonOpenEditLayerWizard"/>
    /// </summary>
    public class RibbonActionSetEditLayerWizard : BaseRibbonAction
    {
        #region Methods
        /// <summary>
        /// Manages the Ribbon connection to <see cref="EditLayersWizard"/>
        /// </summary>
        /// <param name="ProjectService">Shared instance of <see cref="ProjectService"/></param>
        /// <param name="projectConfiguration">The opened project configuration of the current window</param>
        /// <param name="viewModel">The shared instance of <seealso cref="ProjectViewModel"/></param>
        public async Task DoAction(ProjectService projectService, IProjectConfiguration projectConfiguration, ProjectViewModel viewModel)
        {
            // The wizard is a single instance held by ProjectService and reused for every opening.
            EditLayersWizard.EditLayersWizard editLayersWizard = viewModel.ProjectService.EditLayersWizard;
            // only force open, if it is not in use
            if (viewModel.ActiveItem == null ||
                viewModel.ActiveItem != editLayersWizard ||
                editLayersWizard.IsCancled)
            {
                // reset active item
                SendNewRibbonActionDone(viewModel.EventAggregator);
                // Deactivating first lets a reopened, cancelled wizard be activated again as a
                // fresh item. Initialise and Opened run before activation, and UpdateWizard runs
                // after it.
                viewModel.ActivateItemAsync(null);
                editLayersWizard.Initialise(projectService, projectConfiguration, viewModel);
                editLayersWizard.Opened();
                viewModel.ActivateItemAsync(editLayersWizard);
                editLayersWizard.UpdateWizard();
                // The view model is told to refresh these two properties after the active item
                // changes.
                viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
            }
        }
        #endregion
    }
}
