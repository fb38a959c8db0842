/*
 * Exports a named profile, then an empty name, through one service with mocked dialogs and
 * notifications. The expected result is the profile file copied unchanged to the picked target,
 * with a success notice. The empty name gets an info notice and opens no save dialog.
 */
using System.IO;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.Standalone.Shell.Service;
using Moq;
using NUnit.Framework;

namespace Ixvetia.Standalone.Tests.Components
{
    /// <summary>
    /// Job: the settings menu exports the selected application profile to a file the user picks.
    /// </summary>
    [TestFixture]
    public class SettingsActionServiceTest : AppDirectoryFixture
    {
        [Test]
        public void TheSelectedProfileIsCopiedToThePickedFileWithoutASelectionNothingIsAsked()
        {
            // The profile directory may not exist yet, so it is created first. CreateDirectory
            // does nothing if the directory already exists.
            Directory.CreateDirectory(Configuration.ConfigurationProfileDirectory);
            File.WriteAllText(Path.Combine(Configuration.ConfigurationProfileDirectory, "Office.json"), "{\"Name\":\"Office\"}");
            var target = Path.Combine(TempDirectory, "export.json");
            var dialogs = new Mock<IFileDialogsService>();
            // The matcher pins the suggested file name. If the name did not end in -Office.json,
            // the loose mock would return null instead of the target.
            dialogs.Setup(d => d.SaveDialog(FileDialogTargetType.ApplicationConfigurationToJson, null, null, It.Is<string>(n => n.EndsWith("-Office.json"))))
                .Returns(target);
            var notifications = new Mock<INotificationService>();
            var service = new SettingsActionService { FileDialogsService = dialogs.Object, NotificationService = notifications.Object };

            service.ApplicationSettingsExportProfile("Office");
            // An empty name is the no-selection case.
            service.ApplicationSettingsExportProfile("");

            Assert.That(File.ReadAllText(target), Is.EqualTo("{\"Name\":\"Office\"}"));
            notifications.Verify(n => n.ShowNotificationByMessageKey(NotificationType.Success, "APPLICATION_SETTINGS_LOADPROFILE_EXPORT_SUCCESSFULLY", false, false, null));
            notifications.Verify(n => n.ShowNotificationByMessageKey(NotificationType.Info, "APPLICATION_SETTINGS_LOADPROFILE_NOT_SELECTED", false, false, null));
            // Two export calls but only one dialog, which shows that the empty name never reaches
            // the dialog.
            dialogs.Verify(d => d.SaveDialog(It.IsAny<FileDialogTargetType>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>()), Times.Once);
        }
    }
}
