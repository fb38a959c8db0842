using Caliburn.Micro;
using Ixvetia.Standalone.Component.EditLayersWizard;
using Ixvetia.Standalone.Component.FullTextSearchWizard;
using Ixvetia.Standalone.Component.PortalWebMaps;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;
using System.Threading.Tasks;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    /// <summary>
    /// Ribbon action for button <see cref="ProjectRibbonButtons.ButtonOpenOverwriteWebMap"/>
    /// </summary>
    public class RibbonActionOverwriteWebMap : BaseRibbonAction
    {
        #region Methods
        /// <summary>
        /// Manages the Ribbon connection to <see cref="OverwriteWebMapViewModel"/>
        /// </summary>
        /// <param name="ProjectService">Shared instance of <see cref="ProjectService"/></param>
        /// <param name="projectConfiguration">The opened project configuration of the current window</param>
        /// <param name="viewModel">The shared instance of <seealso cref="ProjectViewModel"/></param>
        public async Task DoAction(ProjectService projectService, IProjectConfiguration projectConfiguration, ProjectViewModel viewModel)
        {
            // The view model is reopened if it was cancelled or ended, and left alone while it is
            // active and running.
            OverwriteWebMapViewModel overwriteWebMapViewModel = viewModel.ProjectService.OverwriteWebMapViewModel;
            // only force open, if it is not in use or has finished
            if (viewModel.ActiveItem == null ||
                viewModel.ActiveItem != overwriteWebMapViewModel ||
                overwriteWebMapViewModel.IsCancled ||
                overwriteWebMapViewModel.IsEnded)
            {
                // reset active item
                SendNewRibbonActionDone(viewModel.EventAggregator);
                viewModel.ActivateItemAsync(null);
                // Reset replaces the Initialise, Opened and UpdateWizard steps the wizards use,
                // and it runs before activation.
                overwriteWebMapViewModel.Reset(projectService, projectConfiguration);
                viewModel.ActivateItemAsync(overwriteWebMapViewModel);
                // The view model is told to refresh these two properties after the active item
                // changes.
                viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
            }
        }
        #endregion
    }
}
