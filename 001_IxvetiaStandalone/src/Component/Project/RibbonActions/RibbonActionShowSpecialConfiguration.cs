/*
 * Shows a given XML configuration tree in the project view's content area after locking its file,
 * or shows an error notification when no tree is given.
 */
using System.Threading.Tasks;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionShowSpecialConfiguration : BaseRibbonAction
    {
        public async Task DoAction(ProjectViewModel viewModel, XmlTreeViewModel model)
        {
            if (model != null)
            {
                // If the file lock cannot be taken, nothing changes and no message is shown here.
                if (!model.TryLockFile()) return;

                // There is no active-item check, so the given tree is reactivated on every call.
                SendNewRibbonActionDone(viewModel.EventAggregator);

                viewModel.ActivateItemAsync(null);
                viewModel.ActivateItemAsync(model);

                viewModel.NotifyOfPropertyChange(() => viewModel.IsApplicationConfigOrEsriResourceProxyConfigOpen);
                viewModel.NotifyOfPropertyChange(() => viewModel.IsConfigurationOpen);

                // After the switch, an event of type ProjectViewModelUpdateMenu is published
                // through the event aggregator on the UI thread.
                DispatcherHelper.PublishOnUiThreadSupportTesting(viewModel.EventAggregator, new Event(Shared.Event.EventType.ProjectViewModelUpdateMenu));
            }
            else
            {
                viewModel.NotificationService.ShowNotificationByMessage(NotificationType.Error, "Configuration not available.");
            }
        }
    }
}
