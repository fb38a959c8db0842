/*
 * Checks that a failed setup download stops the update before it uninstalls anything. The static
 * build server URL is pointed at a local port with no listener, and the confirmation dialog is
 * mocked to answer yes. The notification mock must then show the download error and never the
 * uninstall message.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Standalone.Shell.Service;
using Moq;
using NUnit.Framework;

namespace Ixvetia.Standalone.Tests.Components
{
    /// <summary>
    /// Job: the update downloads the newest setup from the build server and then uninstalls the product.
    /// </summary>
    [TestFixture]
    public class UpdateServiceTest
    {
        [Test]
        public void AnUpdateWhoseSetupCannotBeDownloadedDoesNotUninstallTheProduct()
        {
            // a port on this machine that nothing listens on
            var listener = new TcpListener(IPAddress.Loopback, 0);
            // Binding to port 0 lets the system pick a free port, and stopping the listener
            // releases it, so a connection to that port is refused.
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // BuildServerUrl is static and shared by every test, so its value is kept here and put
            // back in the finally block even when the assertion fails.
            var buildServerUrl = UpdateService.BuildServerUrl;
            UpdateService.BuildServerUrl = $"http://127.0.0.1:{port}/";
            var notifications = new Mock<INotificationService>();
            var dialogs = new Mock<IMessageDialogService>();
            dialogs.Setup(d => d.ShowDialogByMessage(MessageDialogType.YesNo, It.IsAny<string>())).Returns(true);
            // Installer folders that already exist are listed first, so the cleanup deletes only
            // the ones this run added.
            var installerFolders = Directory.GetDirectories(Path.GetTempPath(), "WebOfficeAuthorInstaller_*");

            try
            {
                Assert.IsFalse(new UpdateService().UninstallProduct(notifications.Object, dialogs.Object, false, true));
            }
            finally
            {
                UpdateService.BuildServerUrl = buildServerUrl;
                // the empty folder the download was to go into
                Directory.GetDirectories(Path.GetTempPath(), "WebOfficeAuthorInstaller_*").Except(installerFolders).ToList().ForEach(f => Directory.Delete(f, true));
            }

            notifications.Verify(n => n.ShowNotificationByMessage(NotificationType.Error, It.Is<string>(m => m.StartsWith("InstallByTeamCity(): Unable to download")), false, false, null));
            notifications.Verify(n => n.ShowNotificationByMessage(It.IsAny<NotificationType>(), "Uninstalling the product...", false, false, null), Times.Never);
        }
    }
}
