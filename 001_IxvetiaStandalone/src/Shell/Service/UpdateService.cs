/*
 * Fetches the newest setup package from a build server and removes the installed product through
 * the Windows Installer, reporting each step through notifications. UninstallProduct asks the user
 * to confirm first. For an update, it calls InstallByTeamCity before uninstalling.
 * InstallByTeamCity downloads the package into a new temporary folder and opens that folder, so
 * the user runs the setup by hand. Both methods block the caller until their download or process
 * work has ended.
 */
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Shared.Dialogs;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using Ixvetia.Shared;

namespace Ixvetia.Standalone.Shell.Service
{
    public class UpdateService
    {
        /// <summary>
        /// Build server that serves the newest setup: a setting, this machine unless set otherwise.
        /// </summary>
        public static string BuildServerUrl = "http://127.0.0.1:9000/";

        /// <summary>
        /// Returns false only when the download throws. A failure to open the folder is reported,
        /// but the method still returns true.
        /// </summary>
        public bool InstallByTeamCity(INotificationService notificationService)
        {
            // The current time in the query string makes each request URL different, so a cache
            // between here and the server cannot answer with an older stored file.
            string url = BuildServerUrl + @"guestAuth/repository/download/WebOffice_WebOfficeAuthorNext_WebOfficeAuthorStandaloneMastercodebaseReleaseSetu/.lastSuccessful/de-DE/SetupWebOfficeAuthorStandalone.msi?anti_proxy_time=" + DateTime.Now.ToString(GlobalConstants.XML_TIME);
            // The millisecond timestamp gives each call its own folder, although two calls in the
            // same millisecond would share one.
            string directory = Path.Combine(Path.GetTempPath(), $"WebOfficeAuthorInstaller_{TimeHelper.ToUnixTimestampMs(DateTime.Now)}");
            Directory.CreateDirectory(directory);
            string file = Path.Combine(directory, "WebOfficeAuthorInstaller.msi");
            try
            {
                new WebClient().DownloadFile(url, file);
            }
            catch (Exception e)
            {
                notificationService.ShowNotificationByMessage(NotificationType.Error, $"InstallByTeamCity(): Unable to download teamcity file {url} to {file}: {e.Message}");
                return false;
            }

            notificationService.ShowNotificationByMessage(NotificationType.Info, $"File {url} downloaded to {file}. Please open the installer.");
            try
            {
                // Opens the folder rather than the package, which leaves starting the installer to
                // the user.
                UrlHelper.OpenFile(directory);
            }
            catch (Exception e)
            {
                notificationService.ShowNotificationByMessage(NotificationType.Error, $"InstallByTeamCity(): Unable to start teamcity file {file}: {e.Message}");
            }

            notificationService.ShowNotificationByMessage(NotificationType.Info, $"Setup done.");
            return true;
        }

        /// <summary>
        /// The alsoOpenUrl flag turns the operation into an update: download first, then uninstall.
        /// Returns true only after msiexec has exited.
        /// </summary>
        public bool UninstallProduct(INotificationService notificationService, IMessageDialogService messageDialogService, bool hasChanges, bool alsoOpenUrl)
        {
            try
            {
                // Only a result equal to true goes on; any other answer falls through to return
                // false.
                if (messageDialogService.ShowDialogByMessage(MessageDialogType.YesNo, hasChanges
                    ? $"Do you really want to {(alsoOpenUrl ? "update" : "deinstall")} this product? The opened configuration has changes that will be discarded."
                    : $"Do you really want to {(alsoOpenUrl ? "update" : "deinstall")} this product?") == true)
                {
                    if (alsoOpenUrl)
                    {
                        messageDialogService.ShowDialogByMessage(MessageDialogType.Info, $"The project will be closed without saving and a directory with the newest setup (MASTER) will be opened. You can install it.");
                        // The download runs before the removal, so a failed download leaves the
                        // installed product untouched.
                        if (!InstallByTeamCity(notificationService))
                        {
                            return false;
                        }
                    }

                    notificationService.ShowNotificationByMessage(NotificationType.Info, $"Uninstalling the product...");
                    const string UPGRADE_CODE = "589b4bb3-21aa-419e-b2a2-7c1f2d396231";
                    const string PARAMETER = "/passive /quiet";
                    // The /x switch removes the package, and the passive and quiet switches
                    // suppress the installer's prompts.
                    string arguments = "/x {" + UPGRADE_CODE + "} " + PARAMETER;
                    var startInfo = new ProcessStartInfo
                    {
                        FileName = "msiexec",
                        Arguments = arguments,
                        UseShellExecute = false
                    };
                    Process p = new Process { StartInfo = startInfo };
                    p.Start();
                    p.WaitForExit();
                    notificationService.ShowNotificationByMessage(NotificationType.Info, $"Uninstalling done.");
                    return true;
                }
            }
            catch (Exception e)
            {
                // Exceptions from the dialog, from the download step or from starting msiexec all
                // end here, and the method returns false.
                notificationService.ShowNotificationByMessage(NotificationType.Error, $"UninstallProduct(): {e.Message}");
            }

            return false;
        }
    }
}
