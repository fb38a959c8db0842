/*
 * Copies user-management data between the live user-management connection and a file, in either
 * direction. Export checks the target path or generates one in the backup directory, writes an
 * SQLite template for SQLite targets, opens a second connection on the file and calls Export from
 * the live connection into it. Import opens a connection on the file and runs the same Export call
 * with source and target swapped, then records an action log. Both pass progress events through
 * ExportUsermanagement_GeoProcessing to the caller's callback, and report failures as
 * notifications and null or false return values rather than exceptions.
 */
using bralemex.UserMgmt;
using static bralemex.UserMgmt.GeoUserMgmt;
using Unity;
using Unity.Lifetime;
using Ixvetia.Shared;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.NotificationService;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Ixvetia.Globalisation.Helper;
using static Ixvetia.Shared.GlobalConstants;

namespace Ixvetia.UmDb
{
    public class UserManagementImportExport : IUserManagementImportExport
    {
        /// <summary>
        /// Static, so the static progress handler can log as well as the instance methods.
        /// </summary>
        private static log4net.ILog log = new DefaultLoggerAdapter<UserManagementConnection>();

        /// <summary>
        /// Unity fills these properties on resolve or BuildUp; the instance methods dereference
        /// them without null checks, so they must be set before any call.
        /// </summary>
        [Dependency]
        public INotificationService NotificationService { get; set; }

        /// <summary>
        /// Used to BuildUp each extra file connection so it gets its own injected dependencies.
        /// </summary>
        [Dependency]
        public IUnityContainer UnityContainer { get; set; }

        /// <summary>
        /// The live database: the export source, the import target and the connection rolled back
        /// on import failures.
        /// </summary>
        [Dependency]
        public IUserManagementConnection UserManagementConnectionService { get; set; }

        /// <summary>
        /// Builds prefix + selected configuration name + date delimiter + local time formatted with
        /// TIME_PATH + type extension, plus the dump extension when backup is true. Two calls
        /// within the same formatted time give the same name.
        /// </summary>
        public static string GenerateUmdbFileName(string path, bool backup, LogInModeImportExport type)
        {
            string filename = VerwaltungsdatenbankDumpPrefix + Configuration.ApplicationUserConfiguration.SelectedUserConfigurationName + VerwaltungsdatenbankDumpDateDelimiter + DateTime.Now.ToString(GlobalConstants.TIME_PATH) + GetFileTypeExtension(type) + (backup ? VerwaltungsdatenbankDumpExtension : string.Empty);
            return Path.Combine(path, filename);
        }

        /// <summary>
        /// Returns a file type extension for a specific <see cref="LogInModeImportExport"/>
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        private static string GetFileTypeExtension(LogInModeImportExport type)
        {
            // Import and export of a format share one extension; any other enum value throws.
            switch (type)
            {
                case LogInModeImportExport.ExportSqlite:
                    return SqliteExtension;
                case LogInModeImportExport.ImportSqlite:
                    return SqliteExtension;
                case LogInModeImportExport.ExportXml:
                    return XmlExtension;
                case LogInModeImportExport.ImportXml:
                    return XmlExtension;
                default: throw new Exception($"{type} lässt sich keiner Dateiendung zuweisen");
            }
        }

        /// <summary>
        /// Asynchronous wrapper for <see cref="ExportToFile"/>
        ///
        /// Use in combination with <see cref="Task.Wait"/> or <see cref="Task.Result"/> to avoid blocking the main thread due to time-consuming operations
        /// All references to UI elements must happen in the <paramref name="statusChanged"/> method, as it is required to run on the main thread
        /// </summary>
        /// <param name="filePath">Path and filename to the source file</param>
        /// <param name="statusChanged">Callback method to return the actual progress</param>
        /// <returns></returns>
        public async Task<string> ExportToFileThreadedAsync(string filePath, Action<string> statusChanged)
        {
            // ExportToFile runs on a thread-pool thread, so statusChanged is called from that
            // thread (including from its error handlers), not from the caller's thread.
            return await Task<string>.Run(() => ExportToFile(filePath, statusChanged));
        }

        /// <summary>
        /// Synchronous blocking method call to start the export process
        /// </summary>
        /// <param name="filePath">Path and filename to the source file</param>
        /// <param name="statusChanged">Callback method to return the actual progress</param>
        /// <returns></returns>
        public string ExportToFileThreaded(string filePath, Action<string> statusChanged)
        {
            // Despite the name, this runs synchronously on the calling thread and exports from the
            // live connection, because targetDb is left null.
            return ExportToFile(filePath, statusChanged);
        }

        /// <summary>
        /// Asynchronous wrapper for <see cref="ImportXml"/>
        ///
        /// Use in combination with <see cref="Task.Wait"/> or <see cref="Task.Result"/> to avoid blocking the main thread due to time-consuming operations
        /// All references to UI elements must happen in the <paramref name="statusChanged"/> method, as it is required to run on the main thread
        /// </summary>
        /// <param name="file">Path and filename to the source file</param>
        /// <param name="statusChanged">Callback method to return the actual progress</param>
        /// <returns>true for success</returns>
        public async Task<bool?> ImportXmlThreadedAsync(string file, Action<string> statusChanged)
        {
            // ImportXml runs on a thread-pool thread, so statusChanged is invoked from there.
            return await Task<bool?>.Run(() => ImportXml(file, statusChanged));
        }

        /// <summary>
        /// Synchronous blocking method call to start the import process
        /// </summary>
        /// <param name="file">Path and filename to the source file</param>
        /// <param name="statusChanged">Callback method to return the actual progress</param>
        /// <returns></returns>
        public bool? ImportXmlThreaded(string file, Action<string> statusChanged)
        {
            // Runs synchronously on the calling thread.
            return ImportXml(file, statusChanged);
        }

        /// <summary>
        /// Performs a export process from the local user management database to a file
        /// </summary>
        /// <param name="filePath">Path and filename to the source file</param>
        /// <param name="statusChanged">Callback method to return the actual progress</param>
        /// <returns>returns the file path of the exported file</returns>
        public string ExportToFile(string filePath, Action<string> statusChanged, IUserManagementConnection targetDb = null)
        {
            // Every exception below, including those from template creation and the Export call,
            // is caught and turned into a notification and a null result.
            try
            {
                // A caller-supplied path must carry one of the accepted extensions; a null path
                // skips this check and gets a generated name.
                if (filePath != null)
                {
                    if (!IsValueUmdbFileCheck(filePath))
                    {
                        NotificationService.ShowNotificationByMessageKey(NotificationType.Error, "DumpNotValid");
                        return null;
                    }
                }

                if (filePath == null)
                {
                    // Only the final extension counts for the SQLite check and GetFileLogInMode,
                    // and with backup true that is the dump extension.
                    filePath = GenerateUmdbFileName(Configuration.ConfigurationUMDBBackupDirectory, true, LogInModeImportExport.ExportSqlite);
                }

                // create an SQLite file
                if (IsSqliteFileCheck(filePath))
                {
                    // Replaces any existing file with a template matching the live database
                    // version. This happens before the connection check below, so the file may be
                    // written even if the export then stops.
                    CreateSqliteTemplateFile(filePath);
                }

                // start export process
                if (!(targetDb ?? UserManagementConnectionService).IsRunning)
                {
                    NotificationService.ShowNotificationByMessageKey(NotificationType.Error, "NoConnectionNotConnected");
                    return null;
                }

                // A fresh connection on the file; BuildUp injects its dependencies before
                // LoginByPath opens the file in the mode chosen from its extension.
                var connection = new UserManagementConnection();
                UnityContainer.BuildUp(connection);
                if (!connection.LoginByPath(GetFileLogInMode(filePath), filePath))
                {
                    // On login failure only the file connection is rolled back; the source is left
                    // untouched.
                    NotificationService.ShowNotificationByMessage(NotificationType.Error, $"Die User-Konfiguration kann nicht exportiert werden. {"Error02".LocaliseString()}", false, false);
                    connection.Rollback();
                    return null;
                }

                // A successful login without a Connection ends the export with null and no
                // notification.
                if (connection.Connection == null)
                {
                    return null;
                }

                // The next call gets a new connection instance from the source and exports from
                // the source connection into the file connection, sending each processing event to
                // the progress handler.
                NotificationService.ShowNotificationByMessageKey(NotificationType.Info, "ExportUserConfigurationStart");
                (targetDb ?? UserManagementConnectionService).Connection.GetNewConnectionInstance().Export((targetDb ?? UserManagementConnectionService).Connection, connection.Connection, (e) => ExportUsermanagement_GeoProcessing(e, statusChanged));

                // The localised success text receives the file path as its {0} placeholder.
                NotificationService.ShowNotificationByMessage(NotificationType.Success, string.Format("ExportUserConfigurationSuccessful".LocaliseString(), filePath), false, false);

                return filePath;
            }
            catch (GeoException ex)
            {
                // Geo errors are shown and passed to the callback but not logged; both catch
                // blocks fall through to the null return at the end.
                string msg = string.Format("{0}: Geo-Fehler \"{1}\" beim Export der User-Konfiguration.", "Error02".LocaliseString(), ex.Message);
                if (statusChanged != null)
                {
                    statusChanged(msg);
                }
                NotificationService.ShowNotificationByMessage(NotificationType.Error, msg, false, false);
            }
            catch (Exception ex)
            {
                string msg = string.Format("{0}: \"{1}\" beim Export der User-Konfiguration.", "Error02".LocaliseString(), ex.Message);
                // Only general exceptions reach the log, with the exception attached.
                log.Error(msg, ex);
                if (statusChanged != null)
                {
                    statusChanged(msg);
                }
                NotificationService.ShowNotificationByMessage(NotificationType.Error, msg, false, false);
            }
            return null;
        }

        /// <summary>
        /// Returns true on success, false when a precondition fails or a general exception occurs,
        /// and null on login failure, a missing Connection or a GeoException. The mode comes from
        /// the extension, so SQLite files are handled as well as XML.
        /// </summary>
        public bool? ImportXml(string filePath, Action<string> statusChanged)
        {
            try
            {
                // The live connection must be running, because it receives the imported data.
                if (!UserManagementConnectionService.IsRunning)
                {
                    NotificationService.ShowNotificationByMessageKey(NotificationType.Error, "NoConnectionNotConnected");
                    return false;
                }

                // Unlike export, the source file must already exist.
                if (!File.Exists(filePath))
                {
                    NotificationService.ShowNotificationByMessage(NotificationType.Error, $"Der User kann nicht importiert werden.\r\n Die Datei {filePath} wurde nicht gefunden.");
                    return false;
                }

                if (!IsValueUmdbFileCheck(filePath))
                {
                    NotificationService.ShowNotificationByMessageKey(NotificationType.Error, "DumpNotValid");
                    return false;
                }

                // start import process
                NotificationService.ShowNotificationByMessageKey(NotificationType.Info, "ImportUserConfigotionStart");
                var db = new UserManagementConnection();
                UnityContainer.BuildUp(db);
                // If the file login fails, the live connection is rolled back, not the file
                // connection db.
                if (!db.LoginByPath(GetImportFileLogInMode(filePath), filePath))
                {
                    NotificationService.ShowNotificationByMessage(NotificationType.Error, $"Der User kann nicht importiert werden. {"Error02".LocaliseString()}");
                    UserManagementConnectionService.Rollback();
                    return null;
                }

                // A successful login without a Connection returns null with no notification.
                if (db.Connection == null)
                {
                    return null;
                }

                // Data flows from the file connection db into the live connection: the same Export
                // call as in ExportToFile with the arguments reversed.
                db.Connection.GetNewConnectionInstance().Export(db.Connection, UserManagementConnectionService.Connection, (e) => ExportUsermanagement_GeoProcessing(e, statusChanged));

                NotificationService.ShowNotificationByMessage(NotificationType.Success, string.Format("ImportUserConfigotionSuccessful".LocaliseString(), filePath));

                // The import action log is written only after a successful Export.
                UserManagementConnectionService.AddActionLog(new ActionLog.ImportActionLog());

                return true;
            }
            catch (GeoException ex)
            {
                string msg = string.Format("{0}: Geo-Fehler \"{1}\" beim Import der User-Konfiguration.", "Error02".LocaliseString(), ex.Message);
                NotificationService.ShowNotificationByMessage(NotificationType.Error, msg);
                statusChanged?.Invoke(msg);
                // The live connection is rolled back before returning null, so changes from a
                // partly applied import are undone by Rollback.
                UserManagementConnectionService.Rollback();
                return null;
            }
            catch (Exception ex)
            {
                string msg = string.Format("{0}: \"{1}\" beim Import der User-Konfiguration.", "Error02".LocaliseString(), ex.Message);
                log.Error(msg, ex);
                NotificationService.ShowNotificationByMessage(NotificationType.Error, msg);
                statusChanged?.Invoke(msg);
                // Rolls back as in the GeoException handler, then falls through to return false.
                UserManagementConnectionService.Rollback();
            }
            return false;
        }

        /// <summary>
        /// Logs every event at debug level. Events with MainTopicCode 400 stop there and never
        /// reach the callback.
        /// </summary>
        public static void ExportUsermanagement_GeoProcessing(GeoProcessingArgs e, Action<string> statusChanged)
        {
            log.Debug("ExportUsermanagement_GeoProcessing: " + e.MainTopic + " -> " + e.SubTopic);

            if (e.MainTopicCode == 400)
            {
                return;
            }

            if (statusChanged != null)
            {
                // Keeps the text after the last '-' in SubTopic, trimmed. For example, "A - B -
                // Exported Users" splits into "A ", " B ", " Exported Users", so the status
                // becomes "Exported Users".
                string status = e.SubTopic.Split(new[] { '-' }).Skip(1).LastOrDefault().Trim();
                // The word replacements act anywhere in the string, not only at its start.
                status = status.Replace("Update", "Update".LocaliseString());
                status = status.Replace("Insert", "Insert".LocaliseString());
                // The prefix word is removed and the rest becomes {0} of the localised format:
                // "Exported Users" passes " Users". The checks are separate ifs, so later checks
                // test the rewritten text.
                if (status.StartsWith("Exported"))
                {
                    status = string.Format("exportiert".LocaliseString(), status.Replace("Exported", string.Empty));
                }
                if (status.StartsWith("Imported"))
                {
                    status = string.Format("importiert".LocaliseString(), status.Replace("Imported", string.Empty));
                }
                // "Saved" and "Backup" share one localised format, and both words are removed from
                // the whole string.
                if (status.StartsWith("Saved") || status.StartsWith("Backup"))
                {
                    status = string.Format("gespeichert".LocaliseString(), status.Replace("Saved", string.Empty).Replace("Backup", string.Empty));
                }
                // A finished event replaces the whole status with the localised "fertig" text.
                if (status.StartsWith("Finished"))
                {
                    status = "fertig".LocaliseString();
                }
                statusChanged(status ?? string.Empty);
            }
        }

        /// <summary>
        /// A null path gives false. Only the path is lower-cased, so a match also needs the
        /// extension constants to be lower case.
        /// </summary>
        private bool IsValueUmdbFileCheck(string filePath) => filePath != null && (IsSqliteFileCheck(filePath) || filePath.ToLower().EndsWith(VerwaltungsdatenbankDumpExtension) || filePath.ToLower().EndsWith(XmlExtension));

        /// <summary>
        /// No null check; callers reach this only with a non-null path. Both SQLite extensions
        /// count.
        /// </summary>
        private bool IsSqliteFileCheck(string filePath) => filePath.ToLower().EndsWith(SqliteExtension) || filePath.ToLower().EndsWith(SqlitePhoningExtension);

        /// <summary>
        /// Deletion errors are ignored; the FileMode.Create open below then overwrites the file or
        /// throws, and the exception reaches the caller.
        /// </summary>
        public void CreateSqliteTemplateFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                // remove existing file, if exists
                try
                {
                    File.Delete(filePath);
                }
                catch (Exception)
                {
                    // ignore if we struggle to remove existing file
                }
            }

            Assembly a = Assembly.GetAssembly(GetType());

            // The template version always comes from the live connection, even when ExportToFile
            // was given a targetDb.
            string version = UserManagementConnectionService.GetVersion();
            if (version == null)
            {
                throw new InvalidOperationException("Fehler beim Importieren: Unableto find version number on source data base.");
            }

            // The name is assembly name + ".Resources." + the first two version parts joined +
            // SQLite extension. For example, version "3.12.0" gives "312" before the extension.
            string resourceName = GetType().Assembly.GetName().Name + ".Resources." + version.Split(new[] { '.' }).FirstOrDefault() + version.Split(new[] { '.' }).Skip(1).FirstOrDefault() + SqliteExtension;
            using (var resource = a.GetManifestResourceStream(resourceName))
            {
                if (resource == null)
                {
                    throw new InvalidOperationException($"Fehler beim Importieren: Unable to resource dump for database version info stored version {version} using the file resource {resourceName}.");
                }

                using (var file = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                {
                    resource.CopyTo(file);
                }
            }
        }

        /// <summary>
        /// Any extension other than the two SQLite ones, including the dump extension, selects the
        /// XML export mode.
        /// </summary>
        private LogInModeImportExport GetFileLogInMode(string filePath)
        {
            if (!IsSqliteFileCheck(filePath))
            {
                return LogInModeImportExport.ExportXml;
            }

            return LogInModeImportExport.ExportSqlite;
        }

        /// <summary>
        /// Same extension rule as GetFileLogInMode, mapped to the import modes.
        /// </summary>
        private LogInModeImportExport GetImportFileLogInMode(string filePath)
        {
            if (!IsSqliteFileCheck(filePath))
            {
                return LogInModeImportExport.ImportXml;
            }

            return LogInModeImportExport.ImportSqlite;
        }
    }
}
