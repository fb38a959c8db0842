/*
 * Writes timestamped XML backups of a project configuration into an AutoBackup folder and prunes
 * old automatic ones. After RefreshTimer, a dispatcher timer ticks every ten minutes. The tick and
 * CreateBackupFilePath both go through CreateProjectBackup, which either copies the file on disk
 * or saves an in-memory document, then trims surplus autobackups. The tree view model given to
 * Init supplies the path, document, notification service and profile, so Init must run before the
 * first tick.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Service
{
    public class BackupService
    {
        /// <summary>
        /// Stays null when no WPF Application is running, and the timer methods then do nothing;
        /// otherwise ticks run on the UI thread at Background priority.
        /// </summary>
        private DispatcherTimer _BackupTimer =
            Application.Current == null ? null : new DispatcherTimer(
                DispatcherPriority.Background,
                Application.Current.Dispatcher);

        private XmlTreeViewModel _TreeViewModel;

        /// <summary>
        /// Throws until Init has set the view model.
        /// </summary>
        private ConfigurationProfile ConfigurationProfile => _TreeViewModel.ConfigurationProfile;

        public void Init(XmlTreeViewModel treeViewModel)
        {
            _TreeViewModel = treeViewModel;
        }

        /// <summary>
        /// Attaches the tick handler, sets a ten-minute interval and starts the timer.
        /// </summary>
        public void RefreshTimer()
        {
            if (_BackupTimer != null)
            {
                _BackupTimer.Tick += BackupTimer_Tick;
                _BackupTimer.Interval = new TimeSpan(0, 10, 0);
                _BackupTimer.Start();
            }
        }

        /// <summary>
        /// Creates a backup of the selected file (given by its path). Also deletes old backups
        /// </summary>
        /// <param name="notificationService"></param>
        /// <param name="path"></param>
        /// <param name="backupname">if null then "autobackup"</param>
        /// <param name="document">if not null the file is saved with this</param>
        /// <param name="showNotification"></param>
        /// <returns></returns>
        public string CreateProjectBackup(
            INotificationService notificationService,
            string path,
            string backupname = null,
            IXmlDocument document = null,
            bool showNotification = false)
        {
            // if its the project configuration folder then AutoBackup folder is this folder, else a subfolder of the input
            if (string.IsNullOrEmpty(backupname))
            {
                // Pruning matches only "_autobackup_", so backups made under another name are
                // normally kept.
                backupname = "autobackup";
            }

            // The test ignores case but needs backslashes; a bare file name yields an empty
            // directory and so a null result.
            var fullFolder = path.ToLower().Contains(@"configuration\projects")
                ? path.CutAfterStarts(@"configuration\projects", true)
                : Path.GetDirectoryName(path);
            if (string.IsNullOrEmpty(fullFolder))
            {
                return null;
            }
            var backupDirectory = Path.Combine(fullFolder, "AutoBackup");

            if (!Directory.Exists(backupDirectory))
            {
                Directory.CreateDirectory(backupDirectory);
            }
            // Example: D:\Plant\Site.xml with no name gives
            // D:\Plant\AutoBackup\Site_autobackup_<time>.xml, with the time in
            // GlobalConstants.TIME_PATH format. The extension is always .xml, and backupFolder
            // holds this file path, not a folder.
            var name = Path.GetFileNameWithoutExtension(path) + "_" + backupname + "_" +
                       DateTime.Now.ToString(GlobalConstants.TIME_PATH) + ".xml";
            var backupFolder = Path.Combine(backupDirectory, name);
            // Copying takes the saved file, so unsaved edits are left out. A document writes its
            // in-memory state instead and gets no success message here.
            if (document == null)
            {
                backupFolder.TrySetFileNotReadOnly();
                // A refused write is reported, yet the method still goes on to prune old backups.
                if (!backupFolder.CheckFileAccessWrite())
                {
                    notificationService?.ShowNotificationByMessage(
                        NotificationType.Error,
                        $"{GlobalisationHelper.LocaliseString("FILE_NO_WRITEACCESS")} {backupFolder}");
                }
                else
                {
                    try
                    {
                        // Overwriting lets a second backup with the same timestamp replace the
                        // first.
                        File.Copy(path, backupFolder, true);
                        if (showNotification && notificationService != null)
                        {
                            notificationService.ShowNotificationByMessage(
                                NotificationType.Info,
                                string.Format(GlobalisationHelper.LocaliseString("XML_PROJECT_BACKUP_CREATED"), backupFolder),
                                true);
                        }
                    }
                    catch (Exception exception)
                    {
                        // the copy failed, so there is no backup to report
                        notificationService?.ShowNotificationByMessage(
                            NotificationType.Error,
                            string.Format(GlobalisationHelper.LocaliseString("XML_PROJECT_BACKUP_ERROR"), exception.Message),
                            true,
                            false,
                            exception);
                        // Returning here skips pruning after a failed copy.
                        return null;
                    }
                }
            }
            else
            {
                // Save errors are not caught here; the tick handler reports them.
                document.Save(backupFolder);
            }
            // delete old backups
            new BackupService().DeleteOldBackups(notificationService, backupDirectory);

            // The path is returned even when write access was refused, so
            // callers cannot tell success from the return value alone.
            return backupFolder;
        }

        /// <summary>
        /// Creates a backup file path. Used by BackupProject-command, called by BackupService for internal use.
        /// </summary>
        public void CreateBackupFilePath(string backupName = null, bool saveCurrentXml = false, string filePath = null)
        {
            if (filePath == null)
            {
                filePath = _TreeViewModel?.FilePath;
            }
            if (filePath == null)
            {
                return;
            }
            // If saveCurrentXml finds no document, the file is copied instead. The message below
            // follows any non-null path, including one returned after a refused write.
            var notification = CreateProjectBackup(
                _TreeViewModel?.NotificationService,
                filePath,
                backupName,
                saveCurrentXml ? _TreeViewModel?.ProjectConfig?.XmlModel?.XMLDocument : null);

            if (notification != null)
            {
                _TreeViewModel?.NotificationService?.ShowNotificationByMessage(
                    NotificationType.Info,
                    string.Format(GlobalisationHelper.LocaliseString("XML_PROJECT_BACKUP_CREATED"), notification),
                    true);
            }
        }

        /// <summary>
        /// Stops ticks; RefreshTimer can start them again.
        /// </summary>
        internal void StopTimer()
        {
            _BackupTimer?.Stop();
        }

        private void BackupTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // The tick does nothing unless backups are enabled in the profile and the loaded
                // project has an XML model and is of a type other than Basic or Repmodel.
                if (ConfigurationProfile.IsProjectConfigurationCreateBackupEnabled && _TreeViewModel.ProjectConfig != null)
                {
                    if (_TreeViewModel.ProjectConfig.ProjectconfigurationType != XmlModel.ProjectconfigurationType.Basic &&
                        _TreeViewModel.ProjectConfig.ProjectconfigurationType != XmlModel.ProjectconfigurationType.Repmodel)
                    {
                        if (_TreeViewModel.ProjectConfig.XmlModel != null)
                        {
                            // Passing the in-memory document captures unsaved edits, and the
                            // default name keeps these files subject to pruning.
                            var notification = CreateProjectBackup(
                                _TreeViewModel.NotificationService,
                                _TreeViewModel.FilePath,
                                null,
                                _TreeViewModel.ProjectConfig?.XmlModel?.XMLDocument);

                            // Backups taken while the application is not activated stay silent.
                            if (notification != null && WindowHelper.ApplicationIsActivated())
                            {
                                _TreeViewModel.NotificationService.ShowNotificationByMessage(
                                    NotificationType.Info,
                                    string.Format(GlobalisationHelper.LocaliseString("XML_PROJECT_BACKUP_CREATED"), notification),
                                    true);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures, including those from Save, become an error notification instead of
                // leaving the timer callback.
                _TreeViewModel.NotificationService.ShowNotificationByMessage(
                    NotificationType.Error,
                    string.Format(GlobalisationHelper.LocaliseString("XML_PROJECT_BACKUP_ERROR"), exception.Message),
                    true,
                    false,
                    exception);
            }
        }

        /// <summary>
        /// Keeps the five newest autobackups per source file name in the folder and deletes older
        /// ones.
        /// </summary>
        private void DeleteOldBackups(INotificationService notificationService, string backupDirectory)
        {
            var searchString = "_autobackup_";
            var files = Directory
                .GetFiles(backupDirectory)
                .Where(f => f.Contains(searchString) && f.EndsWith(".xml"))
                .ToList();
            // Each group key is the full path up to and including the first marker.
            var files2 = files.Select(f => f.Substring(0, f.IndexOf(searchString) + searchString.Length)).Distinct().ToList();

            foreach (var projectFileStart in files2)
            {
                // Sorting uses the text from the marker onward, so oldest-first order holds only
                // if TIME_PATH text sorts chronologically.
                var files3 =
                    files.Where(f => f.Contains(projectFileStart)).OrderBy(f => Path.GetFileNameWithoutExtension(f.Substring(f.IndexOf("_autobackup_")))).ToList();

                if (files3.Count > 5)
                {
                    // Example: seven matching files give a count of 2, so the first two in sorted
                    // order are deleted and five remain.
                    var count = files3.Count - 5;
                    for (var i = 0; i < count; i++)
                    {
                        files3[i].TrySetFileNotReadOnly();
                        if (!files3[i].CheckFileAccessWrite())
                        {
                            notificationService.ShowNotificationByMessage(
                                NotificationType.Error,
                                $"{GlobalisationHelper.LocaliseString("FILE_NO_WRITEACCESS")} {files3[i]}");
                            // One file that cannot be made writable ends the whole cleanup, later
                            // groups included.
                            return;
                        }

                        try
                        {
                            // Delete failures are ignored and the loop continues.
                            File.Delete(files3[i]);
                        }
                        catch (Exception)
                        {
                            // macht nicht dramatisch
                        }
                    }
                }
            }
        }
    }
}
