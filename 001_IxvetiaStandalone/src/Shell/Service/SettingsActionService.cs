/*
 * Exports a named configuration profile to a JSON file the user picks. The method checks the name,
 * asks the injected file dialog service for a target path, calls the static Configuration export
 * and reports the outcome through the injected notification service.
 */
using System;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.Shared;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.NotificationService;
using Unity;
using Ixvetia.Shared.Exceptions;

namespace Ixvetia.Standalone.Shell.Service
{
    public class SettingsActionService
    {
        #region ServiceProperties

        [Dependency]
        public IFileDialogsService FileDialogsService { get; set; }

        [Dependency]
        public INotificationService NotificationService { get; set; }
        #endregion ServiceProperties

        public void ApplicationSettingsExportProfile(string selectedConfigurationProfileName)
        {
            // A null or empty profile name stops here with an info message, and no dialog is
            // shown.
            if (string.IsNullOrEmpty(selectedConfigurationProfileName))
            {
                NotificationService.ShowNotificationByMessageKey(NotificationType.Info, "APPLICATION_SETTINGS_LOADPROFILE_NOT_SELECTED");
                return;
            }

            // The suggested name is the current time in GlobalConstants.DATE_PATH format, a dash,
            // the profile name and .json, so profile Default becomes <date>-Default.json.
            string file = FileDialogsService.SaveDialog(FileDialogTargetType.ApplicationConfigurationToJson, fileName: DateTime.Now.ToString(GlobalConstants.DATE_PATH) + "-" + selectedConfigurationProfileName + ".json");
            if (file != null)
            {
                try
                {
                    Configuration.ExportConfigurationProfile(selectedConfigurationProfileName, file);
                    NotificationService.ShowNotificationByMessageKey(NotificationType.Success, "APPLICATION_SETTINGS_LOADPROFILE_EXPORT_SUCCESSFULLY");
                }
                catch (Exception ex)
                {
                    // Any exception from the export is caught here and its message is put into the
                    // localised failure text, so it does not propagate.
                    NotificationService.ShowNotificationByMessage(NotificationType.Info, string.Format(GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_LOADPROFILE_EXPORT_FAILED"), ex.Message));
                }
            }
        }
    }
}
