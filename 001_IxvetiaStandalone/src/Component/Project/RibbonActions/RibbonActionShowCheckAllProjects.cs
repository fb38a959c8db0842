using Caliburn.Micro;
using Ixvetia.Standalone.Component.CheckAllProjects;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using System.Threading.Tasks;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    /// <summary>
    /// Ribbon action for button <see cref="ProjectRibbonButtons.ButtonOpenQualityChecker"/>
    /// </summary>
    public class RibbonActionShowCheckAllProjects : BaseRibbonAction
    {
        #region Methods
        /// <summary>
        /// Manages the Ribbon connection to <see cref="CheckAllProjectsViewModel"/>
        /// </summary>
        /// <param name="viewModel">Shared instance of <see cref="ProjectViewModel"/></param>
        public async Task DoAction(ProjectViewModel viewModel)
        {
            // Reset runs on every click, even when this view is already active and is therefore
            // not reactivated.
            viewModel.ProjectService.CheckAllProjectsViewModel.Reset(viewModel);
            // only force open, if it is not in use
            if (viewModel.ActiveItem == null ||
                viewModel.ActiveItem.GetType() != typeof(CheckAllProjectsViewModel)
                )
            {
                // reset active item
                SendNewRibbonActionDone(viewModel.EventAggregator);
                viewModel.ActivateItemAsync(null);
                viewModel.ActivateItemAsync(viewModel.ProjectService.CheckAllProjectsViewModel);
                viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);
            }
        }
        #endregion
    }
}
