using Caliburn.Micro;
using Ixvetia.Standalone.Assistant.Service;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;
using System.Threading.Tasks;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    /// <summary>
    /// Ribbon action for button <see cref="ProjectRibbonButtons.ButtonOpenAddServiceAssistant"/>
    /// </summary>
    public class RibbonActionAddServiceAssistant : BaseRibbonAction
    {
        #region Methods
        /// <summary>
        /// Manages the Ribbon connection to <see cref="CreateServiceAssistantViewModel"/>
        /// </summary>
        /// <param name="viewModel">The shared instance of <seealso cref="ProjectViewModel"/></param>
        public async Task DoAction(ProjectViewModel viewModel)
        {
            // The assistant is opened without changing the active item, against the tree view that
            // is being loaded.
            SendNewRibbonActionDone(viewModel.EventAggregator);
            viewModel.ProjectService.CreateServiceAssistantViewModel.Open(viewModel.LoadingTreeview, new AssistantFunctionService(viewModel));
        }
        #endregion
    }
}
