/*
 * Reloads the application through the IBribeRoService while the window is marked busy, showing
 * each message the service reports as a notification.
 */
using System;
using System.Threading.Tasks;
using Ixvetia.Shared.NotificationService;
using Ixvetia.WebOffice;
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionReloadWebOffice : BaseRibbonAction
    {
        /// <summary>
        /// Static, so it is shared by all instances; a second call during a running reload returns
        /// at once.
        /// </summary>
        private static bool _WoReloadRunning = false;

        public async Task DoAction(INotificationService notificationService, IBribeRoService bribeRoService)
        {
            if (_WoReloadRunning) return;

            _WoReloadRunning = true;

            DispatcherHelper.SetWindowBusyState(true, false);

            try
            {
                await bribeRoService.ReloadApplication(
                    (message, error) =>
                    {
                        // Messages flagged as errors are shown at Info level, and all others only
                        // at Debug level.
                        notificationService.ShowNotificationByMessage(
                             error ? NotificationType.Info : NotificationType.Debug,
                            message,
                             false,
                             false,
                            (Exception)null);
                    });
            }
            catch (Exception ex)
            {
                // An exception from the reload is shown as an Info notification and not rethrown,
                // so the flag and busy state below are still reset.
                notificationService.ShowNotificationByException(
                             NotificationType.Info,
                             ex,
                             false,
                            false);
            }

            _WoReloadRunning = false;

            DispatcherHelper.SetWindowBusyState(false, false);
        }
    }
}
