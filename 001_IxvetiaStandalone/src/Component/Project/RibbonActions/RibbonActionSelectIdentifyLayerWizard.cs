using Caliburn.Micro;
using Ixvetia.Standalone.Component.EditLayersWizard;
using Ixvetia.Standalone.Component.FullTextSearchWizard;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.SelectIdentifyLayerWizard;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;
using System.Threading.Tasks;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    /// <summary>
    /// Ribbon action for button <see cref="ProjectRibbonButtons.ButtonOpenSelectIdentifyLayerWizard"/>
    /// </summary>    
    public class RibbonActionSelectIdentifyLayerWizard : BaseRibbonAction
    {
        #region Methods
        /// <summary>
        /// Manages the Ribbon connection to <see cref="SelectIdentifyLayerWizard"/>
        /// </summary>
        /// <param name="ProjectService">Shared instance of <see cref="ProjectService"/></param>
        /// <param name="projectConfiguration">The opened project configuration of the current window</param>
        /// <param name="viewModel">The shared instance of <seealso cref="ProjectViewModel"/></param>
        public async Task DoAction(ProjectService projectService, IProjectConfiguration projectConfiguration, ProjectViewModel viewModel)
        {
            // The wizard is a single instance held by ProjectService and reused for every opening.
            SelectIdentifyLayerWizard.SelectIdentifyLayerWizard selectIdentifyLayerWizard = viewModel.ProjectService.SelectIdentifyLayerWizard;
            // only force open, if it is not in use
            if (viewModel.ActiveItem == null ||
                viewModel.ActiveItem != selectIdentifyLayerWizard ||
                selectIdentifyLayerWizard.IsCancled)
            {
                // reset active item
                SendNewRibbonActionDone(viewModel.EventAggregator);
                viewModel.ActivateItemAsync(null);
                // Unlike the other wizards, Initialise here takes no view model.
                selectIdentifyLayerWizard.Initialise(projectService, projectConfiguration);
                selectIdentifyLayerWizard.Opened();
                viewModel.ActivateItemAsync(selectIdentifyLayerWizard);
                selectIdentifyLayerWizard.UpdateWizard();
                // The view model is told to refresh these two properties after the active item
                // changes.
                viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
            }
        }
        #endregion
    }
}
