using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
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
    /// Ribbon action that opens the <see cref="SaveWebMapViewModel"/>
    /// </summary>
    public class RibbonActionSaveWebMap : BaseRibbonAction
    {
        #region Methods
        /// <summary>
        /// Manages the Ribbon connection to <see cref="SaveWebMapViewModel"/>
        /// </summary>
        /// <param name="ProjectService">Shared instance of <see cref="ProjectService"/></param>
        /// <param name="projectConfiguration">The opened project configuration of the current window</param>
        /// <param name="viewModel">The shared instance of <seealso cref="ProjectViewModel"/></param>
        public async Task DoAction(ProjectService projectService, IProjectConfiguration projectConfiguration, ProjectViewModel viewModel)
        {
            // The view model is a single instance held by ProjectService and reused for every
            // opening.
            SaveWebMapViewModel saveWebMapViewModel = viewModel.ProjectService.SaveWebMapViewModel;
            // Without an active portal, only a localised error is shown and the active item is
            // left unchanged.
            if (saveWebMapViewModel?.PortalsManagerService?.ActivePortal == null)
            {
                viewModel.NotificationService.ShowNotificationByMessage
                    (Ixvetia.Shared.NotificationService.NotificationType.Error,
                    
                    GlobalisationHelper.LocaliseString("APPLICATION_PORTALS_NO_ACTIVE_CONNECTION")
                    );
                return;
            }
            // only force open, if it is not in use or has finished
            if (viewModel.ActiveItem == null ||
                viewModel.ActiveItem != saveWebMapViewModel ||
                saveWebMapViewModel.IsCancled ||
                saveWebMapViewModel.IsEnded)
            {
                // reset active item
                SendNewRibbonActionDone(viewModel.EventAggregator);
                // The view model is reopened if it was cancelled or ended, and left alone while it
                // is active and running.
                viewModel.ActivateItemAsync(null);
                // Reset runs before activation.
                saveWebMapViewModel.Reset(projectService, projectConfiguration);
                viewModel.ActivateItemAsync(saveWebMapViewModel);                
                viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
            }
        }
        #endregion
    }
}
