/*
 * Builds a text listing of the schema keys and key references for the project configuration on a
 * worker thread. It then copies that text to the clipboard and shows a success notification on the
 * UI thread. The window is marked busy from the start until that UI step has run.
 */
using System.Threading.Tasks;
using System.Windows;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Shared.NotificationService;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionDebugOutputSchemaKeys : BaseRibbonAction
    {
        public async Task DoAction(INotificationService notificationService, IProjectConfiguration projectConfig)
        {
            DispatcherHelper.SetWindowBusyState(true);

            await Task.Run(() =>
            {
                var keyKeyrefDefinitioin = new BralemexSchemaDebugOutputSchemaKeysService().GetKeyKeyRefString(projectConfig);

                // The clipboard and notification calls are marshalled back to the UI thread, and
                // the busy state is cleared there as well.
                DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
                {
                    Clipboard.SetText(keyKeyrefDefinitioin);

                    notificationService.ShowNotificationByMessage(NotificationType.Success, "Schema keys and key refs has been exported to clipboard.");

                    DispatcherHelper.SetWindowBusyState(false);
                });
            });
        }
    }
}
