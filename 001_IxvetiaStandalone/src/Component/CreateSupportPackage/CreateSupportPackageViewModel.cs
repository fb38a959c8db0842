/*
 * Collects the user's issue description, chosen files and settings and writes them, together with
 * version, system, log and configuration data, into a zip support package saved at a path the user
 * picks. Refresh resets the form and builds the request id that names both the package and its
 * root folder, so it must run before Export or RequestIdWithMantis are used. The Add…File methods
 * fill the two bound file lists from file dialogs. Export confirms the settings, asks for a target
 * path, lets AddData fill an in-memory ZipArchive and then writes it to disk. When IsAnonymiseData
 * is set, one SupportPackageSanitizer instance is passed to every step that rewrites content, and
 * its report is added last. A file that cannot be read is reported through NotificationService and
 * skipped, while any other failure inside AddData ends the export.
 */
using log4net;
namespace Ixvetia.Standalone.Component.CreateSupportPackage
{
    using System;
    using ILog = log4net.ILog;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Text;
    using Caliburn.Micro;
    using System.Collections.ObjectModel;
    using System.Threading.Tasks;
    using Unity;
    using Ixvetia.Shared;
    using Ixvetia.Shared.Helper;
    using Ixvetia.Shared.LoggerAdapter;
    using Ixvetia.Shared.NotificationService;
    using Ixvetia.Shared.Version;
    using Ixvetia.Standalone.Shared.Caliburn;
    using Ixvetia.Standalone.Shared.FileDialogs;
    using Ixvetia.XmlModel;

    using Ixvetia.Standalone.Shared.Dialogs;
    using Ixvetia.Standalone.Component.CreateSupportPackage.Model;
    using Ixvetia.UmDb;

    /// <summary>
    /// This class represents the view model for the CreateSupportPackageView view.
    /// <para>it can be used for bindinsgs in the GUI.</para>
    /// </summary>
    public class CreateSupportPackageViewModel : GlobalisedScreen
    {
        /// <summary>
        /// Logger for this class
        /// </summary>
        private static ILog _Logger = new DefaultLoggerAdapter(typeof(CreateSupportPackageViewModel));
        /// <summary>
        /// reference to ProjectConfiguration
        /// </summary>
        private IProjectConfiguration _ProjectConfiguration;
        /// <summary>
        /// reference to ProjectConfigurationDatabase
        /// </summary>
        private ProjectConfigurationDatabase _ProjectConfigurationDatabase;

        /// <summary>
        /// Dependency injection of the filedialog service
        /// </summary>
        [Dependency]
        public IFileDialogsService FileDialogsService
        {
            // Filled by Unity through the Dependency attribute; every Add…File method and Export
            // call it, so it must be set before any of them run.
            get;
            set;
        }

        /// <summary>
        /// Dependency injection of the window manager service
        /// </summary>
        [Dependency]
        public IWindowManager WindowManager
        {
            get;
            set;
        }

        /// <summary>
        /// Dependency injection of the notification service
        /// </summary>
        [Dependency]
        public INotificationService NotificationService
        {
            get;
            set;
        }

        /// <summary>
        /// Dependency injection of the message dialog service
        /// </summary>
        [Dependency]
        public IMessageDialogService MessageDialogService
        {
            get;
            set;
        }

        /// <summary>
        /// Dependency injection of the user management service
        /// </summary>
        [Dependency]
        public UserManagementService UserManagementService
        {
            // AddData reads this with null-conditional access, so a null service or a null
            // ConnectionService is handled like a stopped connection and the user management
            // export is skipped.
            get; set; 
        }

        /// <summary>
        /// Dependency injection for the global configuration profile
        /// settings
        /// </summary>
        [Dependency]
        public ConfigurationProfile ConfigurationProfile
        {
            // AddData serialises this profile into the package and derives every log, schema and
            // project path from its WOProjectPath, so it must be set before Export.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the user's own addtonial commments
        /// </summary>
        public string AdditionalText
        {
            // Together with DescriptionText this decides whether information.txt is written: the
            // file appears only if at least one of the two is non-blank after trimming.
            get; set;
        }

        /// <summary>
        /// Gets or sets the user's own issue description
        /// </summary>
        public string DescriptionText
        {
            get; set;
        }

        /// <summary>
        /// Gets or sets the user's portal collection
        /// </summary>
        public string PortalUrlsText
        {
            // Written trimmed to web_shared.txt only when non-blank; Refresh resets it to an empty
            // string.
            get;
            set;
        }

        /// <summary>
        /// Gets the list of the selected esri project and package files
        /// </summary>
        public ObservableCollection<SupportPackageFile> EsriProjectFiles { get; } = new ObservableCollection<SupportPackageFile>();

        /// <summary>
        /// Gets the list of the selected paths to screenshots, referencing to a file
        /// </summary>
        public ObservableCollection<SupportPackageFile> ScreenshotFiles { get; } = new ObservableCollection<SupportPackageFile>();

        /// <summary>
        /// Gets or sets whether to add all project configurations
        /// </summary>
        public bool IsAddAllProjectConfigurations
        {
            // When true, AddData copies every .xml file directly inside WOProjectPath into
            // configuration/projects; Refresh sets it to false.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets whether to add the current project configuration
        /// </summary>
        public bool IsAddCurrentProjectConfiguration
        {
            // When true, AddData adds the in-memory project document as current_ plus its file
            // name; Refresh sets it to true.
            get;
            set;
        }

        /// <summary>
        /// Backing field of the Mantis id
        /// </summary>
        public string _MantisId = "";
        
        /// <summary>
        /// Gets or sets wheter to export the usermanagement file
        /// </summary>
        public bool IsExportUsermanagement
        {
            // Takes effect only when the user management connection is running; Refresh sets it to
            // false.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets whether relevant personal data should be removed before export.
        /// </summary>
        public bool IsAnonymiseData
        {
            // Refresh sets it to true; when false, Export asks for confirmation first and AddData
            // works without a sanitizer, so every entry goes into the package unchanged.
            get;
            set;
        }
        
        /// <summary>
        /// Gets or sets the raw request id without mantis id
        /// </summary>
        private string RequestId { get; set; }

        /// <summary>
        /// Gets or sets the mantis id
        /// </summary>
        public string MantisId
        {
            get
            {
                return this._MantisId;
            }
            // The value goes through ReplaceInvalidFileNameCharacters and CutAfterLength(30)
            // because it becomes part of the zip file name and root folder; RequestIdWithMantis is
            // notified as well because it is derived from this value.
            set
            {
               
                this._MantisId = value.ReplaceInvalidFileNameCharacters().CutAfterLength(30);
                NotifyOfPropertyChange(() => this.MantisId);
                NotifyOfPropertyChange(() => this.RequestIdWithMantis);
            }
        }

        /// <summary>
        /// Gets the request id with mantis id
        /// </summary>
        public string RequestIdWithMantis
        {
            // RequestId holds a {0} placeholder right after the machine name, and string.Format
            // fills it with an underscore plus MantisId, or with nothing when MantisId is empty.
            // For example, RequestId "U_M{0}_D_T_3" with MantisId "123" gives "U_M_123_D_T_3".
            // RequestId is set only in Refresh, so Refresh must run before this is read.
            get
            {
                return string.Format(this.RequestId, string.IsNullOrEmpty(this.MantisId) ? "" : "_" + this.MantisId);
            }
            // The setter stores nothing; the value is always rebuilt from RequestId and MantisId.
            set
            {

            }
        }

        /// <summary>
        /// Action refresh
        /// </summary>
        /// <param name="projectConfigurationDatabase">project configuration database object</param>
        /// <param name="projectConfiguration">project configuration object</param>
        public void Refresh(ProjectConfigurationDatabase projectConfigurationDatabase, IProjectConfiguration projectConfiguration)
        {
            // Resets the form to its defaults: only the current project is included, user
            // management is left out and anonymisation is on.
            this.IsAddAllProjectConfigurations = false;
            this.IsAddCurrentProjectConfiguration = true;
            this.IsExportUsermanagement = false;
            this.IsAnonymiseData = true;
            this.AdditionalText = "";
            this.DescriptionText = "";
            this.PortalUrlsText = "";
            // The backing field is cleared directly, bypassing the MantisId setter; its change
            // notification is raised further down, once RequestId has been rebuilt.
            this._MantisId = "";

            this.NotifyOfPropertyChange(() => this.AdditionalText);
            this.NotifyOfPropertyChange(() => this.DescriptionText);
            this.NotifyOfPropertyChange(() => this.PortalUrlsText);
            this.NotifyOfPropertyChange(() => this.IsAddAllProjectConfigurations);
            this.NotifyOfPropertyChange(() => this.IsAddCurrentProjectConfiguration);
            this.NotifyOfPropertyChange(() => this.IsExportUsermanagement);
            this.NotifyOfPropertyChange(() => this.IsAnonymiseData);

            // Stored for AddData, which checks the configuration for null before using it; the
            // database must not be null, because its XsdVersionNumber is read below.
            this._ProjectConfigurationDatabase = projectConfigurationDatabase;
            this._ProjectConfiguration = projectConfiguration;
            // Clearing the bound collections drops any files chosen in an earlier session.
            this.EsriProjectFiles.Clear();
            this.ScreenshotFiles.Clear();
            
            // Builds the id as user_machine{0}_date_time_version, passing each part through
            // ReplaceInvalidFileNameCharacters because the id ends up in the file name and in the
            // entry paths. The {0} slot is filled later by RequestIdWithMantis. Date and time come
            // from UtcNow in the current culture's short formats.
            this.RequestId = Environment.UserName.ReplaceInvalidFileNameCharacters() + "_" + Environment.MachineName.ReplaceInvalidFileNameCharacters() + "{0}_" + DateTime.UtcNow.ToShortDateString().ReplaceInvalidFileNameCharacters() + "_" + DateTime.UtcNow.ToShortTimeString().ReplaceInvalidFileNameCharacters() + "_" + VersionUtil.GetXsdVersionNumberMajor(this._ProjectConfigurationDatabase.XsdVersionNumber, true).ToString().ReplaceInvalidFileNameCharacters();
            // Raised after RequestId is set, so bound views read the new id.
            NotifyOfPropertyChange(() => this.MantisId);
            NotifyOfPropertyChange(() => this.RequestIdWithMantis);
        }

        /// <summary>
        /// Collect the file and append to the esri project list
        /// </summary>
        public void AddEsriProjectFile()
        {

            // The dialog result is used as the full path of the chosen file; a null or empty
            // result adds nothing.
            var res = this.FileDialogsService.OpenDialog(FileDialogTargetType.WebPage, null, null);
            // A path already in EsriProjectFiles, found by an exact ordinal match of TotalPath
            // against the trimmed result, is not added a second time.
            if (!string.IsNullOrEmpty(res)
                && !this.EsriProjectFiles.Any(p => string.Equals(p.TotalPath, res.Trim())))
            {
                // Filename becomes the entry name under EsriProjects in the zip, and TotalPath is
                // the path AddData reads from; SupportPackage links the entry back to this view
                // model.
                this.EsriProjectFiles.Add(new SupportPackageFile()
                {
                    Filename = Path.GetFileName(res),
                    TotalPath = res,
                    SupportPackage = this
                });
            }
        }

        /// <summary>
        /// Collect the file and append to the esri project list
        /// </summary>
        public void AddEsriPackageFile()
        {
            // Uses the package file dialog but shares the EsriProjectFiles list and the same
            // duplicate check as AddEsriProjectFile.
            var res = this.FileDialogsService.OpenDialog(FileDialogTargetType.OpenEsriPackageFile, null, null);
            if (!string.IsNullOrEmpty(res)
                &&  !this.EsriProjectFiles.Any(p => string.Equals(p.TotalPath, res.Trim())))
            {
                this.EsriProjectFiles.Add(new SupportPackageFile()
                {
                    Filename = Path.GetFileName(res),
                    TotalPath = res,
                    SupportPackage = this
                });
            }
        }

        /// <summary>
        /// Dialog for adding a screenshot
        /// </summary>
        public void AddScreenshotFile()
        {
            // Screenshots have their own list and go under Screenshots in the zip; the duplicate
            // check only looks at that list.
            var res = this.FileDialogsService.OpenDialog(FileDialogTargetType.Image, null, null);
            if (!string.IsNullOrEmpty(res)
                && !this.ScreenshotFiles.Any(p => string.Equals(p.TotalPath, res.Trim())))
            {
                this.ScreenshotFiles.Add(new SupportPackageFile()
                {
                    Filename = Path.GetFileName(res),
                    TotalPath = res,
                    SupportPackage = this
                });
            }
        }

        /// <summary>
        /// Write the selected files and informations into a zip file
        /// </summary>
        /// <param name="archive">The abstract archive object to manipulate</param>
        /// <param name="requestID">The id of the archive (will be the root directory)</param>
        private async Task AddData(ZipArchive archive, string requestID)
        {
            try
            {
                // Creates the root folder entry named by the request id; every later entry is
                // placed under this prefix.
                archive.CreateEntry(requestID + "/");

                // One sanitizer instance serves the whole run, so CreateReport at the end is
                // called on the same instance that processed every sanitised entry; null means
                // content is copied unchanged.
                SupportPackageSanitizer sanitizer = this.IsAnonymiseData ? new SupportPackageSanitizer() : null;

                // add user management
                if (this.IsExportUsermanagement)
                {
                    // get db if running
                    if (this.UserManagementService?.ConnectionService?.IsRunning ?? false)
                    {
                        // Reached only when both services are non-null and the connection reports
                        // IsRunning, because ?? false turns a null chain into not running.
                        Ixvetia.UmDb.ProjectAdapter.UserManagementProjectAdapter umdbAdapter = 
                            new Ixvetia.UmDb.ProjectAdapter.UserManagementProjectAdapter();
                        // Exports the database to a temporary SQLite file named by
                        // GenerateUmdbFileName under the temp path, and the empty lambda discards
                        // the callback values; AddUserManagement deletes this file again
                        // afterwards.
                        var umfile = await umdbAdapter.ExportToFileThreadedAsync(
                            this.UserManagementService, 
                            UserManagementImportExport.GenerateUmdbFileName(Path.GetTempPath(), false, Ixvetia.UmDb.LogInModeImportExport.ExportSqlite), _ => { });

                        // A null or empty result skips the user management entry.
                        if (!string.IsNullOrEmpty(umfile))
                        {
                            this.AddUserManagement(archive, requestID + "/usermanagement.sqlite", umfile, sanitizer);
                        }
                    }
                }

                if (!string.IsNullOrEmpty(this.DescriptionText?.Trim())
                    || !string.IsNullOrEmpty(this.AdditionalText?.Trim()))
                {
                    // The single line holds the trimmed description, MantisId and additional text,
                    // each between single quotes.
                    var descriptionFile = archive.CreateEntry(requestID + "/information.txt");
                    using (Stream descriptionEntryStream = descriptionFile.Open())
                    {
                        using (StreamWriter sw = new StreamWriter(descriptionEntryStream))
                        {
                            sw.WriteLine("{Description:'" + this.DescriptionText?.Trim() + "', MantisId:'" + this.MantisId?.Trim() + "', Additional:'" + this.AdditionalText?.Trim() + "'}");
                        }
                    }
                }

                // add portal urls
                if (!string.IsNullOrEmpty(this.PortalUrlsText?.Trim()))
                {
                    // The trimmed PortalUrlsText is written as one line between single quotes and
                    // does not go through the sanitizer.
                    var portalFile = archive.CreateEntry(requestID + "/web_shared.txt");
                    using (Stream portalEntryStream = portalFile.Open())
                    {
                        using (StreamWriter sw = new StreamWriter(portalEntryStream))
                        {
                            sw.WriteLine("{PortalUrls:'" + this.PortalUrlsText.Trim() + "'}");
                        }
                    }
                }

                // add weboffice versions
                var woVersionFile = archive.CreateEntry(requestID + "/version.txt");
                using (Stream woVersionEntryStream = woVersionFile.Open())
                {
                    using (StreamWriter sw = new StreamWriter(woVersionEntryStream))
                    {
                        // Always written: Configuration.VersionNumber and the current UTC time,
                        // formatted with the current culture's default DateTime format.
                        sw.Write("{WOVersion:'" + Configuration.VersionNumber + "', Date:'" + DateTime.UtcNow + "'}");
                    }
                }

                // add system versions
                var sysInfoFile = archive.CreateEntry(requestID + "/system.txt");
                using (Stream sysInfoEntryStream = sysInfoFile.Open())
                {
                    using (StreamWriter sw = new StreamWriter(sysInfoEntryStream))
                    {
                        // A snapshot of process and machine: GC.GetTotalMemory(false) reports
                        // managed heap bytes without forcing a collection, followed by user,
                        // machine, OS, processor count and CLR version; this entry is written
                        // without the sanitizer.
                        sw.Write("{TotalUsedMemory:'" + GC.GetTotalMemory(false) + "', UserName:'" + Environment.UserName + "', " +
                            "MachineName:'" + Environment.MachineName + "', Is64BitOperatingSystem:'" + Environment.Is64BitOperatingSystem + "', " +
                            "OsVersion:'" + Environment.OSVersion + "', ProcessorCount:'" + Environment.ProcessorCount + "', CLR-Version:'" + Environment.Version + "'}");
                    }
                }

                // add ConfigurationProfile
                archive.CreateEntry(requestID + "/ConfigurationProfiles/");
                // The profile JSON is named after the request id and placed under
                // ConfigurationProfiles.
                string configurationProfileEntryName = requestID + "/ConfigurationProfiles/" + requestID + ".json";
                // Serialised to a string first, so the sanitizer can rewrite it before the entry
                // is created.
                string configurationProfileJson = SerialisationHelper.JsonDataContractSerializeObjectToString<ConfigurationProfile>(this.ConfigurationProfile);
                if (sanitizer != null)
                {
                    configurationProfileJson = sanitizer.SanitizeConfigurationProfileJson(configurationProfileJson, configurationProfileEntryName);
                }

                var configurationProfileFile = archive.CreateEntry(configurationProfileEntryName);
                using (Stream screenshotEntryStream = configurationProfileFile.Open())
                {
                    using (StreamWriter sw = new StreamWriter(screenshotEntryStream))
                    {
                        sw.Write(configurationProfileJson);
                    }
                }

                // add esri project files
                archive.CreateEntry(requestID + "/EsriProjects/");
                if (this.EsriProjectFiles.Count > 0)
                {
                    // Each file has its own try, so one unreadable file only triggers an error
                    // notification and the remaining files are still added.
                    this.EsriProjectFiles.ToList().ForEach(f =>
                    {
                        try
                        {
                            // The entry is named by Filename alone, so the source folder is not
                            // kept; ReadAllBytes loads the whole file into memory and it is
                            // written unchanged, even when anonymising.
                            var esriProjectFile = archive.CreateEntry(requestID + "/EsriProjects/" + f.Filename); // get it from base path or choose
                            using (Stream screenshotEntryStream = esriProjectFile.Open())
                            {
                                using (BinaryWriter sw = new BinaryWriter(screenshotEntryStream))
                                {
                                    sw.Write(File.ReadAllBytes(f.TotalPath));
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // add error message to logs
                            this.NotificationService.ShowNotificationByMessage(
                                NotificationType.Error,
                                $"Create support package: EsriProjects file {f} can not be read. The package will be created without this file.\n{ex.Message}");
                        }
                    });
                }

                // add screenshots
                archive.CreateEntry(requestID + "/Screenshots/");
                if (this.ScreenshotFiles.Count > 0)
                {
                    // Screenshots follow the same per-file pattern as EsriProjectFiles and are
                    // copied unchanged into Screenshots.
                    this.ScreenshotFiles.ToList().ForEach(f =>
                    {
                        try
                        {
                            var screenShotFile = archive.CreateEntry(requestID + "/Screenshots/" + f.Filename); // get it from base path or choose
                            using (Stream screenshotEntryStream = screenShotFile.Open())
                            {
                                using (BinaryWriter sw = new BinaryWriter(screenshotEntryStream))
                                {
                                    sw.Write(File.ReadAllBytes(f.TotalPath));
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // add error message to logs
                            this.NotificationService.ShowNotificationByMessage(
                                NotificationType.Error,
                                $"Create support package: Screenshot file {f} can not be read. The package will be created without this file.\n{ex.Message}");
                        }
                    });
                }

                // add weboffice log
                List<string> logFile = new List<string>();
                // WebOffice.log and WebOffice.log.1 are looked up in work, three folders above
                // WOProjectPath; a file that does not exist is skipped by the File.Exists check
                // below without any notification.
                logFile.Add(this.ConfigurationProfile.WOProjectPath + @"\..\..\..\work\WebOffice.log");
                logFile.Add(this.ConfigurationProfile.WOProjectPath + @"\..\..\..\work\WebOffice.log.1");

                foreach (string singlelogFile in logFile)
                {
                    try
                    {
                        if (File.Exists(singlelogFile))
                        {
                            // Log entries sit directly in the root folder, named after the source
                            // file.
                            string woLogEntryName = requestID + "/" + Path.GetFileName(singlelogFile); // get it from base path or choose
                            var woLogFile = archive.CreateEntry(woLogEntryName);
                            using (Stream woLogEntryStream = woLogFile.Open())
                            {
                                if (sanitizer == null)
                                {
                                    // Without a sanitizer the log is streamed straight into the
                                    // entry through FileHelper.CopySharedReadWrite.
                                    FileHelper.CopySharedReadWrite(singlelogFile, woLogEntryStream);
                                }
                                else
                                {
                                    // With a sanitizer the whole log is first buffered in memory,
                                    // because SanitizeLogBytes takes the complete byte array and
                                    // returns a new one, which is then written.
                                    using (MemoryStream sourceStream = new MemoryStream())
                                    {
                                        FileHelper.CopySharedReadWrite(singlelogFile, sourceStream);
                                        byte[] sanitizedLogBytes = sanitizer.SanitizeLogBytes(sourceStream.ToArray(), woLogEntryName);
                                        woLogEntryStream.Write(sanitizedLogBytes, 0, sanitizedLogBytes.Length);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // add error message to logs
                        this.NotificationService.ShowNotificationByMessage(
                            NotificationType.Error,
                            $"Create support package: WebOffice logfile {singlelogFile} can not be read. The package will be created without this file.\n{ex.Message}");
                    }
                }

                // add author logs
                archive.CreateEntry(requestID + "/Author_Logs/");
                // When the author log folder is missing, only the empty Author_Logs folder entry
                // remains.
                if (Directory.Exists(Configuration.WOAuthorAppDirectoryLogs))
                {
                    // Every file directly in Configuration.WOAuthorAppDirectoryLogs is a candidate
                    // once it has passed Distinct and FileHelper.FilterDeletePendingFile;
                    // subfolders are not searched.
                    foreach (string authorLogfile in 
                        FileHelper.FilterDeletePendingFile(
                            Directory.GetFiles(Configuration.WOAuthorAppDirectoryLogs).Distinct()))
                    {
                        try
                        {
                            string fileName = Path.GetFileName(authorLogfile);
                            string authorLogEntryName = requestID + "/author_logs/" + fileName;
                            // Read as text through FileHelper.ReadAllTextWaitUntilNoWrite, so
                            // SanitizeText can rewrite it before the entry is created.
                            string authorLogContent = FileHelper.ReadAllTextWaitUntilNoWrite(authorLogfile);
                            if (sanitizer != null)
                            {
                                authorLogContent = sanitizer.SanitizeText(authorLogContent, authorLogEntryName);
                            }

                            var refServicesLogFile = archive.CreateEntry(authorLogEntryName); // get it from base path or choose
                            using (Stream refServicesLogEntryStream = refServicesLogFile.Open())
                            {
                                using (StreamWriter sw = new StreamWriter(refServicesLogEntryStream))
                                {
                                    sw.Write(authorLogContent);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // add error message to logs
                            this.NotificationService.ShowNotificationByMessage(
                                NotificationType.Error,
                                $"Create support package: author log file {authorLogfile} can not be read. The package will be created without this file.\n{ex.Message}");
                        }
                    }
                }


                // add configuration schemas
                archive.CreateEntry(requestID + "/configuration/");
                // The application configuration schema is expected one folder above WOProjectPath,
                // with its file name taken from BralemexSchemaConstants, and it is copied as text
                // without the sanitizer.
                string bralemexsScheamFilePath = this.ConfigurationProfile.WOProjectPath + @"\..\" + Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.SCHEMA_APPLICATION_CONFIGURATION;
                if (File.Exists(bralemexsScheamFilePath))
                {
                    try
                    {
                        var bralemexSchemaFile = archive.CreateEntry(requestID + "/configuration/" + Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.SCHEMA_APPLICATION_CONFIGURATION);
                        using (Stream bralemexSchemaEntryStream = bralemexSchemaFile.Open())
                        {
                            using (StreamWriter sw = new StreamWriter(bralemexSchemaEntryStream))
                            {
                                sw.Write(File.ReadAllText(bralemexsScheamFilePath));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // add error message to logs
                        this.NotificationService.ShowNotificationByMessage(
                            NotificationType.Error,
                            $"Create support package: Application configuration schema {bralemexsScheamFilePath} can not be read. The package will be created without this file.\n{ex.Message}");
                    }
                }


                // application_config.xml also sits one folder above WOProjectPath, but unlike the
                // schema it goes through SanitizeConfigurationXml when anonymising.
                string applicationConfigurationFilePath = this.ConfigurationProfile.WOProjectPath + @"\..\application_config.xml";

                if (File.Exists(applicationConfigurationFilePath))
                {
                    try
                    {
                        string applicationConfigurationEntryName = requestID + "/configuration/application_config.xml";
                        string applicationConfigurationContent = File.ReadAllText(applicationConfigurationFilePath);
                        if (sanitizer != null)
                        {
                            applicationConfigurationContent = sanitizer.SanitizeConfigurationXml(applicationConfigurationContent, applicationConfigurationEntryName);
                        }

                        var applicationConfigurationFile = archive.CreateEntry(applicationConfigurationEntryName);
                        using (Stream applicationConfigurationEntryStream = applicationConfigurationFile.Open())
                        {
                            using (StreamWriter sw = new StreamWriter(applicationConfigurationEntryStream))
                            {
                                sw.Write(applicationConfigurationContent);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // add error message to logs
                        this.NotificationService.ShowNotificationByMessage(
                            NotificationType.Error,
                            $"Create support package: application configuration {applicationConfigurationFilePath} can not be read. The package will be created without this file.\n{ex.Message}");
                    }
                }

                // Folder for the project schema and for the project XML files added below.
                archive.CreateEntry(requestID + "/configuration/projects/");
                // Prefers the schema file of the loaded project. File.Exists returns false for
                // null, so a missing configuration, model or file name falls back to
                // webgis_querycenter_config.xsd inside WOProjectPath.
                string configurationSchemaFilePath = this._ProjectConfiguration?.XsdModel?.SchemaFileName;
                if (!File.Exists(configurationSchemaFilePath))
                {
                    configurationSchemaFilePath = this.ConfigurationProfile.WOProjectPath + @"\webgis_querycenter_config.xsd";
                }

                if (File.Exists(configurationSchemaFilePath))
                {
                    try
                    {
                        // Whichever source was chosen, the entry always gets the fixed name
                        // webgis_querycenter_config.xsd.
                        var configurationSchemaFile = archive.CreateEntry(requestID + "/configuration/projects/webgis_querycenter_config.xsd");
                        using (Stream configurationSchemaEntryStream = configurationSchemaFile.Open())
                        {
                            using (StreamWriter sw = new StreamWriter(configurationSchemaEntryStream))
                            {
                                sw.Write(File.ReadAllText(configurationSchemaFilePath));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // add error message to logs
                        this.NotificationService.ShowNotificationByMessage(
                            NotificationType.Error,
                            $"Create support package: project configuration schema {configurationSchemaFilePath} can not be read. The package will be created without this file.\n{ex.Message}");
                    }
                }


                // add current project configuration
                if (this.IsAddCurrentProjectConfiguration && this._ProjectConfiguration != null && this._ProjectConfiguration.XmlModel != null && this._ProjectConfiguration.XmlModel.XMLDocument != null)
                {
                    // Without a DocumentPath the document is stored as unnamed.xml. The current_
                    // prefix keeps this entry apart from the same file copied from disk when all
                    // project configurations are added too.
                    string currentProjectName = string.IsNullOrEmpty(this._ProjectConfiguration.XmlModel.DocumentPath) ? "unnamed.xml" : Path.GetFileName(this._ProjectConfiguration.XmlModel.DocumentPath);
                    try
                    {
                        string currentProjectEntryName = requestID + "/configuration/projects/current_" + currentProjectName;
                        var currrenttProjectFile = archive.CreateEntry(currentProjectEntryName);
                        using (Stream currenttProjectEntryStream = currrenttProjectFile.Open())
                        {
                            using (TextWriter textWriter = new StreamWriter(currenttProjectEntryStream))
                            {
                                if (sanitizer == null)
                                {
                                    // Without a sanitizer the in-memory document is saved straight
                                    // into the entry's writer, so it reflects the state held by
                                    // the loaded configuration rather than the file on disk.
                                    this._ProjectConfiguration.XmlModel.XMLDocument.Save(textWriter);
                                }
                                else
                                {
                                    using (MemoryStream memoryStream = new MemoryStream())
                                    {
                                        // Saves into a memory buffer as UTF-8 without a byte order
                                        // mark; the last argument keeps memoryStream open after
                                        // this writer is disposed, and disposing it flushes, so
                                        // ToArray below sees the whole document.
                                        using (StreamWriter utf8Writer = new StreamWriter(memoryStream, new UTF8Encoding(false), 1024, true))
                                        {
                                            this._ProjectConfiguration.XmlModel.XMLDocument.Save(utf8Writer);
                                        }

                                        // The buffer is decoded with the same encoding, so the
                                        // sanitizer receives the XML as a string, and its result
                                        // is written to the entry.
                                        textWriter.Write(
                                            sanitizer.SanitizeConfigurationXml(
                                                new UTF8Encoding(false).GetString(memoryStream.ToArray()),
                                                currentProjectEntryName));
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // add error message to logs
                        this.NotificationService.ShowNotificationByMessage(
                            NotificationType.Error,
                            $"Create support package: Current project {currentProjectName} can not be read. The package will be created without this file.\n{ex.Message}");
                    }
                }

                // add project configurations
                if (this.IsAddAllProjectConfigurations && !string.IsNullOrEmpty(this.ConfigurationProfile.WOProjectPath) && Directory.Exists(this.ConfigurationProfile.WOProjectPath))
                {
                    // Takes only files directly in WOProjectPath whose paths end in .xml in any
                    // letter case; each is read as text, sanitised when needed and added under its
                    // own name.
                    foreach (string srcFilePath in Directory.GetFiles(this.ConfigurationProfile.WOProjectPath).Where(f => f.ToLower().EndsWith(".xml")))
                    {
                        try
                        {
                            string fileName = Path.GetFileName(srcFilePath);
                            string projectFileEntryName = requestID + "/configuration/projects/" + fileName;
                            string projectFileContent = File.ReadAllText(srcFilePath);
                            if (sanitizer != null)
                            {
                                projectFileContent = sanitizer.SanitizeConfigurationXml(projectFileContent, projectFileEntryName);
                            }

                            var projectFile = archive.CreateEntry(projectFileEntryName);
                            using (Stream projectFileEntryStream = projectFile.Open())
                            {
                                using (StreamWriter sw = new StreamWriter(projectFileEntryStream))
                                {
                                    sw.Write(projectFileContent);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // add error message to logs
                            this.NotificationService.ShowNotificationByMessage(
                                NotificationType.Error,
                                $"Create support package: Project {srcFilePath} can not be read. The package will be created without this file.\n{ex.Message}");
                        }
                    }
                }

                if (sanitizer != null)
                {
                    // The report comes last, so it is created after every sanitize call of this
                    // run has been made on the same instance.
                    var sanitizerReport = archive.CreateEntry(requestID + "/sanitize_report.txt");
                    using (Stream sanitizerReportEntryStream = sanitizerReport.Open())
                    {
                        using (StreamWriter sw = new StreamWriter(sanitizerReportEntryStream))
                        {
                            sw.Write(sanitizer.CreateReport());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logs the failure and rethrows, so Export reports it and no package file is
                // written.
                _Logger.Error($"AddData(): Error - {ex.Message}\n{ex.StackTrace}");
                throw ex;
            }
        }

        /// <summary>
        /// Adds the exported user management database to the archive and anonymises a copy first
        /// when a sanitizer is given. Failures are reported and swallowed, so the package is still
        /// created, and the temporary files are deleted in every case.
        /// </summary>
        private void AddUserManagement(ZipArchive archive, string entryName, string exportFile, SupportPackageSanitizer sanitizer)
        {
            string fileToAdd = exportFile;
            try
            {
                if (sanitizer != null)
                {
                    // The anonymised copy gets its own path, so the export file itself is left
                    // unchanged; fileToAdd is switched before copying, so the finally block also
                    // removes a partial copy.
                    fileToAdd = exportFile + ".anonymised.sqlite";
                    using (FileStream sourceStream = new FileStream(fileToAdd, FileMode.Create, FileAccess.Write))
                    {
                        FileHelper.CopySharedReadWrite(exportFile, sourceStream);
                    }

                    // SupportPackageUserManagementAnonymiser works on the copied database file and
                    // receives the shared sanitizer and the entry name.
                    SupportPackageUserManagementAnonymiser.Anonymise(fileToAdd, sanitizer, entryName);
                }

                var umdbFile = archive.CreateEntry(entryName);
                using (Stream umdbEntryStream = umdbFile.Open())
                {
                    // Anonymised or not, the chosen file is streamed into the entry through
                    // FileHelper.CopySharedReadWrite.
                    FileHelper.CopySharedReadWrite(fileToAdd, umdbEntryStream);
                }
            }
            catch (Exception ex)
            {
                _Logger.Error($"AddUserManagement(): Error - {ex.Message}\n{ex.StackTrace}");
                this.NotificationService.ShowNotificationByMessage(
                    NotificationType.Error,
                    $"Create support package: the user management can not be added. The package will be created without it.\n{ex.Message}");
            }
            finally
            {
                // Both temporary files are removed whatever happened above; the second one differs
                // from the export file only when a sanitizer was used.
                TryDeleteFile(exportFile);
                if (fileToAdd != exportFile)
                {
                    TryDeleteFile(fileToAdd);
                }
            }
        }

        /// <summary>
        /// Deletion failures are logged as warnings and never thrown, so cleanup in a finally block
        /// cannot replace the outcome of the work before it.
        /// </summary>
        private static void TryDeleteFile(string file)
        {
            try
            {
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
            }
            catch (Exception ex)
            {
                _Logger.Warn($"Create support package: temporary file {file} can not be deleted - {ex.Message}");
            }
        }

        /// <summary>
        /// export button clicked
        /// </summary>
        public async Task Export()
        {
            // Exporting without anonymisation needs explicit confirmation; only a true dialog
            // result continues, so false or null returns before any file dialog opens.
            if (!this.IsAnonymiseData)
            {
                if (this.MessageDialogService.ShowDialogByMessageKey(MessageDialogType.OkCancel, "CREATE_SUPPORT_PACKAGE_ANONYMISE_DISABLED_QUESTION") != true)
                {
                    return;
                }
            }

            // The suggested file name embeds RequestIdWithMantis, the same id that is used as the
            // root folder inside the zip.
            var suggestedSavePath = "weboffice_support_request_" + this.RequestIdWithMantis + ".zip";
            var resultPath = this.FileDialogsService.SaveDialog(FileDialogTargetType.ZipXml, null, null, suggestedSavePath);
            // A null path ends the export without writing anything.
            if (resultPath == null)
            {
                return;
            }

            // create zip file in memory and save to path
            DispatcherHelper.SetWindowBusyState(true, false);
            try
            {
                // The zip is built entirely in memory, and the target file is opened only after
                // AddData has succeeded, so a failure leaves no partial package on disk.
                using (var memoryStream = new MemoryStream())
                {
                    // leaveOpen is true, so disposing the archive, which writes the zip's central
                    // directory, does not close memoryStream; the archive must be disposed before
                    // the copy below, or the saved file would be incomplete.
                    using (var zip = new ZipArchive(memoryStream, ZipArchiveMode.Create, true))
                    {
                        await this.AddData(zip, this.RequestIdWithMantis);
                    }

                    // FileMode.Create overwrites any existing file at the chosen path.
                    using (FileStream fs = new FileStream(resultPath, FileMode.Create))
                    {
                        // Rewinds to the start, because writing the archive left the stream
                        // position at its end.
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        memoryStream.CopyTo(fs);
                    }
                }

                // Busy state is cleared before the success notification; the call after the catch
                // also covers the error path.
                DispatcherHelper.SetWindowBusyState(false, false);
                this.NotificationService.ShowNotificationByMessageKey(NotificationType.Info, "CREATE_SUPPORT_PACKAGE_SUCCESS");
                // Closes only after success, so after an error the form stays open with its inputs
                // for another attempt.
                this.TryCloseAsync(true);
            }
            catch (Exception e)
            {
                // Any error from AddData or from writing the file is shown to the user.
                this.NotificationService.ShowNotificationByException(NotificationType.Error, e);
            }

            DispatcherHelper.SetWindowBusyState(false, false);
        }

        /// <summary>
        /// cancel clicked
        /// </summary>
        public void CancelClicked()
        {
            // Closes without creating a package; chosen files stay in the lists until the next
            // Refresh clears them.
            this.TryCloseAsync(true);
        }
    }
}
