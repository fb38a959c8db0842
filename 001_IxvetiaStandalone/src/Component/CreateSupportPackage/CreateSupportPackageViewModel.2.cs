/*
 * Gathers the user's description, a Mantis id, chosen map and screenshot files and three option
 * flags, then writes them with version, system, log and configuration data into one zip support
 * package. Refresh must run first: it resets the form and builds the RequestId format string,
 * which RequestIdWithMantis, the suggested file name and every archive entry path depend on. The
 * Add methods fill the two observable file lists through file dialogs. Export asks for a target
 * path, lets AddData fill an in-memory archive, then copies it to disk. Per-file read failures
 * inside AddData are reported as notifications and skipped, while any other failure is logged and
 * rethrown to Export.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Collections.ObjectModel;
using System.Text;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ixvetia.Standalone.Component.CreateSupportPackage.Model;
using Ixvetia.Standalone.Component.DragDrop;
using Ixvetia.Standalone.Component.Global;
using Ixvetia.Standalone.Module;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.Version;
using Ixvetia.UmDb.ProjectAdapter;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Microsoft.Win32;
using Newtonsoft.Json;
using log4net;
using System.Windows;
using Ixvetia.UmDb;
using Unity;
using System.Diagnostics;
using System.Windows.Media.Animation;

namespace Ixvetia.Standalone.Component.CreateSupportPackage
{
    public class CreateSupportPackageViewModel : GlobalisedScreen
    {
        /// <summary>
        /// Static logger shared by all instances; used only when AddData fails outside its per-file
        /// handlers.
        /// </summary>
        private static ILog _Logger = new DefaultLoggerAdapter(typeof(CreateSupportPackageViewModel));
        /// <summary>
        /// Public backing field of MantisId. Refresh writes it directly, so that reset skips the
        /// setter's sanitising and notifications.
        /// </summary>
        public string _MantisId = "";

        #region --- Dependencies ---

        /// <summary>
        /// Unity property injection: these dependencies are assigned by the container after
        /// construction and are null before that.
        /// </summary>
        [Dependency]
        protected IFileDialogsService FileDialogsService { get; set; }

        [Dependency]
        public IWindowManager WindowManager { get; set; }

        [Dependency]
        public INotificationService NotificationService { get; set; }

        [Dependency]
        public UserManagementService UserManagementService { get; set; }

        [Dependency]
        public ConfigurationProfile ConfigurationProfile { get; set; }

        /// <summary>
        /// The text properties raise no change notifications themselves, so Refresh notifies the
        /// view explicitly after resetting them. AdditionalText and DescriptionText feed
        /// information.txt; PortalUrlsText feeds web_shared.txt.
        /// </summary>
        public string AdditionalText { get; set; }

        public string DescriptionText { get; set; }

        public string PortalUrlsText { get; set; }


        // Checkbox configurations
        public bool IsAddAllProjectConfigurations { get; set; }
        /// <summary>
        /// Set to true by Refresh, so the open project is included by default.
        /// </summary>
        public bool IsAddCurrentProjectConfiguration { get; set; }
        /// <summary>
        /// Honoured in AddData only when the user management connection service reports it is
        /// running.
        /// </summary>
        public bool IsExportUsermanagement { get; set; }

        // RequestID
        private string RequestId { get; set; }
        /// <summary>
        /// Part of the request id and so of the zip file name and every entry path.
        /// </summary>
        public string MantisId
        {
            get
            {
                return _MantisId;
            }
            set
            {
                // Invalid file name characters are replaced first, then the result is cut to 30
                // characters, so the id is always usable inside a path.
                _MantisId = StringHelper.CutAfterLength(StringHelper.ReplaceInvalidFileNameCharacters(value), 30);
                this.NotifyOfPropertyChange(() => MantisId);
                // RequestIdWithMantis is derived from this value, so its bindings must be
                // refreshed as well.
                this.NotifyOfPropertyChange(() => RequestIdWithMantis);
            }
        }
        /// <summary>
        /// Fills the {0} slot of RequestId. With a RequestId of "user_HOST{0}_rest" and MantisId
        /// "123", the result is "user_HOST_123_rest"; with an empty MantisId it is
        /// "user_HOST_rest". string.Format throws if RequestId is still null, that is, before
        /// Refresh has run.
        /// </summary>
        public string RequestIdWithMantis
        {
            get
            {
                return string.Format(RequestId, String.IsNullOrEmpty(MantisId) ? "" : "_" + MantisId);
            }

            // Only necessary for notifyer
            set
            {
            }
        }


        #endregion

        /// <summary>
        /// Captured by Refresh. The database supplies only the XSD version for the request id. The
        /// configuration supplies the schema path and the in-memory XML document used by AddData.
        /// </summary>
        ProjectConfigurationDatabase _ProjectConfigurationDatabase;

        IProjectConfiguration _ProjectConfiguration;


        #region --- Control Events ---

        /// <summary>
        /// Resets the form to its defaults, adopts the database and configuration given, and
        /// rebuilds the request id. projectConfigurationDatabase must not be null, because its
        /// XsdVersionNumber is read below.
        /// </summary>
        public void Refresh(ProjectConfigurationDatabase projectConfigurationDatabase, IProjectConfiguration projectConfiguration)
        {
            this.IsAddAllProjectConfigurations = false;
            this.IsAddCurrentProjectConfiguration = true;
            this.IsExportUsermanagement = false;

            this.AdditionalText = "";
            this.DescriptionText = "";
            this.PortalUrlsText = "";
            this._MantisId = "";
            this.NotifyOfPropertyChange(() => AdditionalText);
            this.NotifyOfPropertyChange(() => DescriptionText);
            this.NotifyOfPropertyChange(() => PortalUrlsText);
            this.NotifyOfPropertyChange(() => IsAddAllProjectConfigurations);
            this.NotifyOfPropertyChange(() => IsAddCurrentProjectConfiguration);
            this.NotifyOfPropertyChange(() => IsExportUsermanagement);

            _ProjectConfigurationDatabase = projectConfigurationDatabase;
            _ProjectConfiguration = projectConfiguration;

            // Cleanup
            EsriProjectFiles.Clear();
            // Files chosen in an earlier session are dropped from both lists, so the dialog starts
            // empty.
            ScreenshotFiles.Clear();

            // REQUESTID
            this.RequestId = StringHelper.ReplaceInvalidFileNameCharacters(Environment.UserName) + "_" + StringHelper.ReplaceInvalidFileNameCharacters(Environment.MachineName) + "{0}_" +
                StringHelper.ReplaceInvalidFileNameCharacters(DateTime.UtcNow.ToShortDateString()) + "_" + StringHelper.ReplaceInvalidFileNameCharacters(DateTime.UtcNow.ToShortTimeString()) + "_" + StringHelper.ReplaceInvalidFileNameCharacters(VersionUtil.GetXsdVersionNumberMajor(_ProjectConfigurationDatabase.XsdVersionNumber, true).ToString());
            // RequestId, built above, is a format string: user name, machine name, a {0} slot for
            // the Mantis id, then the UTC short date, the UTC short time and the major XSD
            // version, each passed through ReplaceInvalidFileNameCharacters. The notifications let
            // bound views re-read the new id.
            this.NotifyOfPropertyChange(() => MantisId);
            this.NotifyOfPropertyChange(() => RequestIdWithMantis);
        }


        /// <summary>
        /// Opens the map document dialog. An empty result, as on cancel, adds nothing. A path
        /// already in the list, compared by exact case-sensitive string equality, is not added
        /// again.
        /// </summary>
        public void AddEsriProjectFile()
        {
            var result = FileDialogsService.OpenDialog(FileDialogTargetType.MapDocumentOpen, null, null);
            if (!string.IsNullOrEmpty(result) && !EsriProjectFiles.Any(p => string.Equals(p.TotalPath, result.Trim())))
            {
                EsriProjectFiles.Add(new SupportPackageFile()
                {
                    Filename = Path.GetFileName(result),
                    TotalPath = result, 
                    SupportPackage = this
                });
            }
        }

        /// <summary>
        /// Same as AddEsriProjectFile, but uses the map package dialog; both kinds of file share
        /// the EsriProjectFiles list and its duplicate check.
        /// </summary>
        public void AddEsriPackageFile()
        {
            var result = FileDialogsService.OpenDialog(FileDialogTargetType.MapPackageOpen, null, null);
            if (!string.IsNullOrEmpty(result) && !EsriProjectFiles.Any(p => string.Equals(p.TotalPath, result.Trim())))
            {
                EsriProjectFiles.Add(new SupportPackageFile()
                {
                    Filename = Path.GetFileName(result),
                    TotalPath = result,
                    SupportPackage = this
                });
            }
        }

        /// <summary>
        /// Adds a screenshot to its own list, with the same empty-result and duplicate-path checks
        /// as the map file methods.
        /// </summary>
        public void AddScreenshotFile()
        {
            var result = FileDialogsService.OpenDialog(FileDialogTargetType.Screenshot, null, null);
            if (!string.IsNullOrEmpty(result) && !ScreenshotFiles.Any(p => string.Equals(p.TotalPath, result.Trim())))
            {
                ScreenshotFiles.Add(new SupportPackageFile()
                {
                    Filename = Path.GetFileName(result),
                    TotalPath = result,
                    SupportPackage = this
                });
            }
        }


        /// <summary>
        /// Writes every package entry under a top-level folder named after requestID. Optional
        /// sections depend on the flags and on non-blank text. Each file that cannot be read is
        /// reported to the user and left out, without stopping the rest of the package.
        /// </summary>
        private async Task AddData(ZipArchive archive, string requestID)
        {
            try
            {
                // A name ending in "/" creates an empty directory entry, so the root folder exists
                // even if later sections add nothing.
                archive.CreateEntry(requestID + "/");

                ///////////////////////////
                // UserManagement export //
                ///////////////////////////
                if (IsExportUsermanagement && UserManagementService?.ConnectionService?.IsRunning == true)
                {
                    // The user management data is exported to a generated file in the temp folder.
                    // That file is then read back whole and stored as usermanagement.xml; a null
                    // or empty returned name skips the entry.
                    var umdbFileName = await new UserManagementProjectAdapter().ExportToFileThreadedAsync(
                        UserManagementService,
                        UserManagementImportExport.GenerateUmdbFileName(Path.GetTempPath()));
                    if (!string.IsNullOrEmpty(umdbFileName))
                    {
                        using (Stream s = archive.CreateEntry(requestID + "/usermanagement.xml").Open())
                        using (StreamWriter writer = new StreamWriter(s))
                        {
                            writer.Write(File.ReadAllText(umdbFileName));
                        }
                    }
                }


                //////////////////////
                // General Stuff    //
                //////////////////////
                if (!string.IsNullOrEmpty(DescriptionText?.Trim()) || !string.IsNullOrEmpty(AdditionalText?.Trim()))
                {
                    // The file is written when either the description or the additional text is
                    // non-blank. The Mantis id is included but does not trigger it. The values are
                    // concatenated into a JSON-like line as they are.
                    using (Stream s = archive.CreateEntry(requestID + "/information.txt").Open())
                    using (StreamWriter writer = new StreamWriter(s))
                    {
                        writer.WriteLine("{Description:'" + DescriptionText?.Trim() + "', MantisId:'" + MantisId?.Trim() + "', Additional:'" + AdditionalText?.Trim() + "'}");
                    }
                }

                // The portal URLs are written only when non-blank after trimming.
                if (!string.IsNullOrEmpty(PortalUrlsText?.Trim()))
                {
                    using (Stream s = archive.CreateEntry(requestID + "/web_shared.txt").Open())
                    using (StreamWriter writer = new StreamWriter(s))
                    {
                        writer.WriteLine("{PortalUrls:'" + PortalUrlsText.Trim() + "'}");
                    }
                }

                // Version
                using (Stream s = archive.CreateEntry(requestID + "/version.txt").Open())
                using (StreamWriter writer = new StreamWriter(s))
                {
                    // Always written. The date is the current UTC time, formatted with the current
                    // culture.
                    writer.Write("{WOVersion:'" + Ixvetia.Shared.Configuration.VersionNumber + "', Date:'" + DateTime.UtcNow.ToString() + "'}");
                }

                // System
                using (Stream s = archive.CreateEntry(requestID + "/system.txt").Open())
                using (StreamWriter writer = new StreamWriter(s))
                {
                    // GC.GetTotalMemory(false) reports the managed heap bytes without forcing a
                    // collection first.
                    writer.Write("{TotalUsedMemory:'" + GC.GetTotalMemory(false) + "', UserName:'" + Environment.UserName + "', MachineName:'" + Environment.MachineName + 
                        "', Is64BitOperatingSystem:'" + Environment.Is64BitOperatingSystem + "', OsVersion:'" + Environment.OSVersion + 
                        "', ProcessorCount:'" + Environment.ProcessorCount + "', CLR-Version:'" + Environment.Version + "'}");
                }

                // Profile
                archive.CreateEntry(requestID + "/ConfigurationProfiles/");
                // The injected profile is serialised with the data contract JSON helper and named
                // after the request id.
                using (Stream s = archive.CreateEntry(requestID + "/ConfigurationProfiles/" + requestID + ".json").Open())
                using (StreamWriter writer = new StreamWriter(s))
                {
                    writer.Write(SerialisationHelper.JsonDataContractSerializeObjectToString(ConfigurationProfile));
                }

                // ESRI Projects
                archive.CreateEntry(requestID + "/EsriProjects/");
                // The folder entry is created even with no files, so the package layout stays the
                // same. ToList takes a snapshot, and each file has its own try block, so one
                // unreadable file drops only itself.
                if (EsriProjectFiles.Count > 0)
                {
                    EsriProjectFiles.ToList().ForEach(f =>
                    {
                        try
                        {
                            using (Stream s = archive.CreateEntry(requestID + "/EsriProjects/" + f.Filename).Open())
                            using (BinaryWriter writer = new BinaryWriter(s))
                            {
                                writer.Write(File.ReadAllBytes(f.TotalPath));
                            }
                        }
                        catch (Exception e)
                        {
                            // The message formats the SupportPackageFile object itself with {0},
                            // so its text comes from that type's ToString.
                            NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format("Create support package: EsriProjects file {0} can not be read. The package will be created without this file.\n{1}", f, e.Message));
                        }
                    });
                }

                // Screenshots
                archive.CreateEntry(requestID + "/Screenshots/");
                // Handled the same way as the map files, under Screenshots/.
                if (ScreenshotFiles.Count > 0)
                {
                    ScreenshotFiles.ToList().ForEach(f =>
                    {
                        try
                        {
                            using (Stream s = archive.CreateEntry(requestID + "/Screenshots/" + f.Filename).Open())
                            using (BinaryWriter writer = new BinaryWriter(s))
                            {
                                writer.Write(File.ReadAllBytes(f.TotalPath));
                            }
                        }
                        catch (Exception e)
                        {
                            NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format("Create support package: Screenshot file {0} can not be read. The package will be created without this file.\n{1}", f, e.Message));
                        }
                    });
                }

                // WebOffice log files
                foreach (string logfile in new List<string>() { ConfigurationProfile.WOProjectPath + "\\..\\..\\..\\work\\WebOffice.log", ConfigurationProfile.WOProjectPath + "\\..\\..\\..\\work\\WebOffice.log.1" })
                {
                    // Both log paths point three levels above WOProjectPath into a work folder:
                    // the current log and its ".1" rollover file. Missing files are skipped
                    // silently. FileShare.ReadWrite allows reading a log that is still open for
                    // writing, and Encoding.Default decodes it before the StreamWriter re-encodes
                    // it.
                    try
                    {
                        if (File.Exists(logfile))
                        {
                            using (Stream s = archive.CreateEntry(requestID + "/" + Path.GetFileName(logfile)).Open())
                            using (StreamWriter writer = new StreamWriter(s))
                            using (FileStream sourceStream = new FileStream(logfile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            using (var logReader = new StreamReader(sourceStream, Encoding.Default))
                            {
                                writer.Write(logReader.ReadToEnd());
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format("Create support package: WebOffice logfile {0} can not be read. The package will be created without this file.\n{1}", logfile, e.Message));
                    }
                }

                // Author log files
                archive.CreateEntry(requestID + "/Author_Logs/");
                // The author log directory is optional. Distinct removes repeated paths, and each
                // file is read through FileHelper in its own try block.
                if (Directory.Exists(Ixvetia.Shared.Configuration.WOAuthorAppDirectoryLogs))
                {
                    foreach (var logfile in FileHelper.FilterDeletePendingFile(Directory.GetFiles(Ixvetia.Shared.Configuration.WOAuthorAppDirectoryLogs).Distinct()))
                    {
                        try
                        {
                            string filename = Path.GetFileName(logfile);
                            using (Stream s = archive.CreateEntry(requestID + "/author_logs/" + filename).Open())
                            using (StreamWriter writer = new StreamWriter(s))
                            {
                                writer.Write(FileHelper.ReadAllTextWaitUntilNoWrite(logfile));
                            }
                        }
                        catch (Exception e)
                        {
                            NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format("Create support package: author log file {0} can not be read. The package will be created without this file.\n{1}", logfile, e.Message));
                        }
                    }
                }

                // application configuration schema
                archive.CreateEntry(requestID + "/configuration/");
                // The application configuration schema is looked up one folder above the project
                // folder.
                var settingsXsdPath = ConfigurationProfile.WOProjectPath + "\\..\\" + BralemexSchemaConstants.SCHEMA_APPLICATION_CONFIGURATION;
                if (File.Exists(settingsXsdPath))
                {
                    try
                    {
                        using (Stream s = archive.CreateEntry(requestID + "/configuration/" + BralemexSchemaConstants.SCHEMA_APPLICATION_CONFIGURATION).Open())
                        using (StreamWriter writer = new StreamWriter(s))
                        {
                            writer.Write(File.ReadAllText(settingsXsdPath));
                        }
                    }
                    catch (Exception e)
                    {
                        NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format("Create support package: Application configuration schema {0} can not be read. The package will be created without this file.\n{1}", settingsXsdPath, e.Message));
                    }
                }

                // application configuration file
                var settingsXmlPath = ConfigurationProfile.WOProjectPath + "\\..\\application_config.xml";
                // application_config.xml is read from the same parent folder as the schema.
                if (File.Exists(settingsXmlPath))
                {
                    try
                    {
                        using (Stream s = archive.CreateEntry(requestID + "/configuration/application_config.xml").Open())
                        using (StreamWriter writer = new StreamWriter(s))
                        {
                            writer.Write(File.ReadAllText(settingsXmlPath));
                        }
                    }
                    catch (Exception e)
                    {
                        NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format("Create support package: application configuration {0} can not be read. The package will be created without this file.\n{1}", settingsXmlPath, e.Message));
                    }
                }

                // project configuration xml schema
                archive.CreateEntry(requestID + "/configuration/projects/");
                // The current project's schema is preferred. File.Exists returns false for null,
                // so with no configuration or model, the fallback in the project folder is used.
                // Either source is stored under the fixed name webgis_querycenter_config.xsd.
                string schemaFilePath = _ProjectConfiguration?.XsdModel?.SchemaFileName;
                if (!File.Exists(schemaFilePath))
                {
                    schemaFilePath = ConfigurationProfile.WOProjectPath + "\\webgis_querycenter_config.xsd";
                }
                if (File.Exists(schemaFilePath))
                {
                    try
                    {
                        using (Stream s = archive.CreateEntry(requestID + "/configuration/projects/webgis_querycenter_config.xsd").Open())
                        using (StreamWriter writer = new StreamWriter(s))
                        {
                            writer.Write(File.ReadAllText(schemaFilePath));
                        }
                    }
                    catch (Exception e)
                    {
                        NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format("Create support package: project configuration schema {0} can not be read. The package will be created without this file.\n{1}", schemaFilePath, e.Message));
                    }
                }

                // Current project configuration xml
                if (IsAddCurrentProjectConfiguration && _ProjectConfiguration != null && _ProjectConfiguration.XmlModel != null && _ProjectConfiguration.XmlModel.XMLDocument != null)
                {
                    // The in-memory document is saved rather than the file on disk, so unsaved
                    // edits are included. The entry gets a "current_" prefix, and a document
                    // without a path is named unnamed.xml.
                    string configName = string.IsNullOrEmpty(_ProjectConfiguration.XmlModel.DocumentPath) ? "unnamed.xml" : Path.GetFileName(_ProjectConfiguration.XmlModel.DocumentPath);
                    try
                    {
                        using (Stream s = archive.CreateEntry(requestID + "/configuration/projects/current_" + configName).Open())
                        using (TextWriter writer = new StreamWriter(s))
                        {
                            _ProjectConfiguration.XmlModel.XMLDocument.Save(writer);
                        }
                    }
                    catch (Exception e)
                    {
                        NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format("Create support package: Current project {0} can not be read. The package will be created without this file.\n{1}", configName, e.Message));
                    }
                }

                // project configuration xml
                if (IsAddAllProjectConfigurations && !string.IsNullOrEmpty(ConfigurationProfile.WOProjectPath) && Directory.Exists(ConfigurationProfile.WOProjectPath))
                {
                    // Only files directly in the project folder are taken, and the ".xml" match
                    // ignores case through ToLower.
                    foreach (var projectFile in Directory.GetFiles(ConfigurationProfile.WOProjectPath).Where(f => f.ToLower().EndsWith(".xml")))
                    {
                        try
                        {
                            string configName = Path.GetFileName(projectFile);
                            using (Stream s = archive.CreateEntry(requestID + "/configuration/projects/" + configName).Open())
                            using (StreamWriter writer = new StreamWriter(s))
                            {
                                writer.Write(File.ReadAllText(projectFile));
                            }
                        }
                        catch (Exception e)
                        {
                            NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format("Create support package: Project {0} can not be read. The package will be created without this file.\n{1}", projectFile, e.Message));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The message and stack trace are logged before rethrowing, so Export's handler
                // can show the error to the user.
                _Logger.Error("AddData(): Error - " + e.Message + "\n" + e.StackTrace);
                throw e;
            }
        }


        /// <summary>
        /// The save dialog proposes a name built from RequestIdWithMantis. On success the zip is
        /// written, an info notification is shown and the screen closes; on failure the error is
        /// shown and the screen stays open.
        /// </summary>
        public async Task Export()
        {
            string suggestedFileName = "weboffice_support_request_" + RequestIdWithMantis + ".zip";
            var resultPath = FileDialogsService.SaveDialog(FileDialogTargetType.SupportPackage, null, null, suggestedFileName);
            // A null path means the user cancelled. The method returns before the busy state is
            // set, so nothing needs resetting.
            if (resultPath == null)
            {
                return;
            }
            DispatcherHelper.SetWindowBusyState(true, false);

            ////////////////////////////////////////////////////////////////////////
            // Create a memory stream containing a ZIP file with all WO project
            // files

            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    // leaveOpen is true so the MemoryStream survives the archive's disposal. The
                    // archive must be disposed before copying, because disposal writes the zip's
                    // central directory.
                    using (var archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
                    {
                        await AddData(archive, RequestIdWithMantis);
                    }

                    // Save the MemoryStream to disc
                    using (FileStream file = new FileStream(resultPath, FileMode.Create))
                    {
                        // Writing the archive leaves the position at the end, so the stream is
                        // rewound before copying it to the file.
                        stream.Seek(0, SeekOrigin.Begin);
                        stream.CopyTo(file);
                    }
                }

                // The busy state is cleared before the notification and close. The call after the
                // try block also clears it after a failure.
                DispatcherHelper.SetWindowBusyState(false, false);
                NotificationService.ShowNotificationByMessageKey(NotificationType.Info, "CREATE_SUPPORT_PACKAGE_SUCCESS");
                this.TryCloseAsync(true);
            }
            catch (Exception e)
            {
                NotificationService.ShowNotificationByException(NotificationType.Error, e);
            }
            // Runs on both paths, so a failed export never leaves the window busy.
            DispatcherHelper.SetWindowBusyState(false, false);
        }


        /// <summary>
        /// Closes the screen without writing anything. The lists and text stay as they are until
        /// the next Refresh.
        /// </summary>
        public void CancelClicked()
        {
            this.TryCloseAsync(true);
        }

        #endregion


        #region --- Properties ---

        /// <summary>
        /// Bound to the view and filled by AddEsriProjectFile and AddEsriPackageFile; cleared by
        /// Refresh.
        /// </summary>
        public ObservableCollection<SupportPackageFile> EsriProjectFiles { get; } = new ObservableCollection<SupportPackageFile>();

        /// <summary>
        /// Filled by AddScreenshotFile and cleared by Refresh. Its items are copied into the
        /// Screenshots folder of the package.
        /// </summary>
        public ObservableCollection<SupportPackageFile> ScreenshotFiles { get; } = new ObservableCollection<SupportPackageFile>();

        #endregion

    }
}
