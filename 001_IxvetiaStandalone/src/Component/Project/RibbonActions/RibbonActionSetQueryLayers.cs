using Caliburn.Micro;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;
using System.Threading.Tasks;
using Ixvetia.Standalone.Component.SelectQueryLayerWizard;
using Ixvetia.Standalone.Component.EditLayersWizard;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    /// <summary>
    /// Ribbon action for button <see cref="ProjectRibbonButtons.ButtonOpenSetQueryLayers"/>
    /// </summary>
    internal class RibbonActionSetQueryLayers : BaseRibbonAction
    {
        #region Methods
        /// <summary>
        /// Manages the Ribbon connection to <see cref="SelectQueryLayerWizard"/>
        /// </summary>
        /// <param name="ProjectService">Shared instance of <see cref="ProjectService"/></param>
        /// <param name="projectConfiguration">The opened project configuration of the current window</param>
        /// <param name="viewModel">The shared instance of <seealso cref="ProjectViewModel"/></param>
        public async Task DoAction(ProjectService projectService, IProjectConfiguration projectConfiguration, ProjectViewModel viewModel)
        {
            // The wizard is a single instance held by ProjectService and reused for every opening.
            SelectQueryLayerWizard.SelectQueryLayerWizard selectQueryLayerWizard = viewModel.ProjectService.SelectQueryLayerWizard;
            // only force open, if it is not in use
            if (viewModel.ActiveItem == null ||
                viewModel.ActiveItem != selectQueryLayerWizard ||
                selectQueryLayerWizard.IsCancled)
            {
                // reset active item
                SendNewRibbonActionDone(viewModel.EventAggregator);
                viewModel.ActivateItemAsync(null);
                // Initialise here takes no view model. Reopening follows the same cancelled or
                // not-active rule as the other wizards.
                selectQueryLayerWizard.Initialise(projectService, projectConfiguration);
                selectQueryLayerWizard.Opened();
                viewModel.ActivateItemAsync(selectQueryLayerWizard);
                selectQueryLayerWizard.UpdateWizard();
                // The view model is told to refresh these two properties after the active item
                // changes.
                viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
            }
        }
        #endregion
    }
}
