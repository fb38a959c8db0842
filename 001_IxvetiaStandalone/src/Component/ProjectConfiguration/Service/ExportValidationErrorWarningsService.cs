/*
 * Exports a model's validation errors and warnings to a CSV file that the user picks, and reports
 * an error instead when there is nothing to export. ExportToFile writes the header and one line
 * per entry, and any write failure is shown as a notification.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.XmlModel.Validation;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Service
{
    public class ExportValidationErrorWarningsService
    {
        internal void ExportValidationErrorWarnings(
            IFileDialogsService fileDialogsService,
            INotificationService notificationService,
            XmlModel.XmlModel.IXmlModel xmlModel)
        {
            // Both lists are counted, so warnings alone are enough to allow an export.
            if (xmlModel.Warnings.Count + xmlModel.Errors.Count <= 0)
            {
                notificationService.ShowNotificationByMessage(
                    NotificationType.Error,
                    GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_VALIDATIONERRORS_NO_EXPORT"));
                return;
            }

            // The suggested name combines the document's file name and the current time in
            // GlobalConstants.TIME_PATH format; the user may change it in the dialog.
            var fileString = $"WebOffice_author_Validation_{Path.GetFileNameWithoutExtension(xmlModel.DocumentPath)}_" +
                             $"{DateTime.Now.ToString(GlobalConstants.TIME_PATH)}" + ".csv";

            var file = fileDialogsService.SaveDialog(
                FileDialogTargetType.CSVFileValidationErrors,
                null,
                null,
                fileString);

            // A null result ends the export without writing or notifying.
            if (file == null)
            {
                return;
            }

            try
            {
                ExportToFile(
                    file,
                    xmlModel.Errors.ToList(),
                    xmlModel.Warnings.ToList());

                notificationService.ShowNotificationByMessage(
                    NotificationType.Info,
                    string.Format(GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_VALIDATIONERRORS_EXPORT_SUCCESS"), file));
            }
            catch (Exception ex)
            {
                notificationService.ShowNotificationByException(NotificationType.Error, ex);
            }

        }

        private void ExportToFile(string filePath, List<ValidationError> errors, List<ValidationError> warnings)
        {
            // Errors come first, then warnings, each group sorted by Category, with OrderBy
            // keeping the original order within a category.
            var validationErrorsCsv = string.Join(
                System.Environment.NewLine,
                errors.OrderBy(n => n.Category)
                    .Concat(warnings.OrderBy(n => n.Category))
                    .Select(n => n.CsvText)
            );

            // Encoding.UTF8 writes a byte order mark, and an existing file is overwritten.
            System.IO.File.WriteAllText(
                filePath,
                ValidationError.CsvHeader +
                System.Environment.NewLine +
                validationErrorsCsv,
                System.Text.Encoding.UTF8);
        }
    }
}
