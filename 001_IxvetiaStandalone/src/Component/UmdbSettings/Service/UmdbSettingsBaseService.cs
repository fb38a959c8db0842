/*
 * Shared logic behind the settings screen for the user-management database; subclasses store the
 * actual values through abstract members. CreateUMDBConnection first stops any current connection.
 * It returns early unless synchronisation is on and ValidateUMDBSettings passes; otherwise a
 * background task copies the current settings into a ConfigurationProfileUmdbSettings and passes
 * it to CreateUMDBConnectionIntern. That method logs in through a UserManagementProjectAdapter,
 * reports success or failure through NotificationService, and keeps UmdbVersion current, raising
 * change notification each time it sets it. Validation checks the fields in a fixed order and
 * reports at most one error key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.UmdbSettings.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Control;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.UmDb;
using Ixvetia.UmDb.ProjectAdapter;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.UmdbSettings.Service
{
    public abstract class UmdbSettingsBaseService : GlobalisedScreen, IUmdbSettingsService
    {
        /// <summary>
        /// Rebuilt on every read: the string form of each UmDbType value, in enum order, leaving
        /// out any whose string reads UNKNOWN in any letter case.
        /// </summary>
        public List<string> ApplicationSettingsUMDBTypes =>
            Enum.GetValues(typeof(UmDbType))
                .OfType<UmDbType>()
                .Where(type => UmDbTypeHelper.UmDbTypeToString(type).ToUpper() != "UNKNOWN")
                .Select(type => UmDbTypeHelper.UmDbTypeToString(type))
                .ToList();

        /// <summary>
        /// True for null as well as an empty string. It reads the abstract password, so it follows
        /// whatever storage the subclass uses.
        /// </summary>
        public bool IsApplicationSettingsUMPasswordEmpty => string.IsNullOrEmpty(ApplicationSettingsUMPassword);

        public abstract bool IsApplicationSettingsUmSynchronise { get; set; }

        public abstract string ApplicationSettingsSelectedUMDBType { get; }

        public abstract string ApplicationSettingsUMDatabase { get; set; }

        public abstract string ApplicationSettingsUMServerFileOrTNS { get; set; }

        public abstract string ApplicationSettingsUMUsername { get; set; }

        public abstract bool IsApplicationSettingsUMSynchroniseAlsoLayersFromHttpOnSave { get; set; }

        public abstract string ApplicationSettingsUMPassword { get; }

        public void ApplicationSettingsCreateUMDBConnection()
        {
            // Passes showMouseIcon as true, so the window shows as busy while the connection is
            // made.
            CreateUMDBConnection(true);
        }

        public void ApplicationSettingsStopUMDBConnection(IUserManagementConnection service)
        {
            // A null service skips the logout, but the version is cleared either way, so the
            // screen stops showing it whether or not a logout happened.
            if (service != null)
            {
                UserManagementProjectAdapter umProjectAdapter = new UserManagementProjectAdapter();
                umProjectAdapter.Logout(service);
            }

            UmdbVersion = "";
            NotifyOfPropertyChange(() => UmdbVersion);
        }

        public void CreateUMDBConnectionIntern(IConfigurationProfileUmdbSettings configurationProfile, IUserManagementConnection userManagementService)
        {
            UserManagementProjectAdapter umProjectAdapter = new UserManagementProjectAdapter();

            // Login receives the snapshot of the settings and the connection service. When it
            // returns false, the version is cleared and an error is shown.
            if (umProjectAdapter.Login(configurationProfile, userManagementService))
            {
                // Successfully logged in.
                NotificationService.ShowNotificationByMessageKey(NotificationType.Info, "APPLICATION_SETTINGS_UM_CONNECT_SUCCESSFUL");
                string version = umProjectAdapter.GetVersion(userManagementService);

                // An empty version leaves UmdbVersion as it was instead of blanking it.
                if (!string.IsNullOrEmpty(version))
                {
                    UmdbVersion = version;
                    NotifyOfPropertyChange(() => UmdbVersion);
                }

                // Show the warning that there are multiple services with the same name
                umProjectAdapter.ShowInitialWarningWhenMultipleServicesWithSameName(NotificationService, userManagementService);
            }
            else
            {
                UmdbVersion = "";
                NotifyOfPropertyChange(() => UmdbVersion);
                NotificationService.ShowNotificationByMessageKey(NotificationType.Error, "APPLICATION_SETTINGS_UM_CONNECTION_FAILED");
            }
        }

        public void CreateUMDBConnection(IUserManagementConnection userManagementService, bool showMouseIcon, bool showWarningWhenMultipleServicesWithSameName = false)
        {
            // This runs before any check, so an existing connection is dropped even when
            // synchronisation is now off or the settings fail validation.
            ApplicationSettingsStopUMDBConnection();

            // User does not want to connect to an user management database
            if (!IsApplicationSettingsUmSynchronise)
            {
                return;
            }

            // When textboxes for usernames or passwords are empty, do not try to connect to the user management...
            if (!ValidateUMDBSettings(true))
            {
                // Validation was called with showMessage set to true, so the user has already seen
                // which field is missing.
                return;
            }

            // The task is not awaited, so this method returns before the login finishes. The
            // settings properties below are read on the worker thread when the task runs, not when
            // the method is called.
            Task.Run(() =>
            {
                if (showMouseIcon)
                {
                    DispatcherHelper.SetWindowBusyState(true);
                }

                try
                {
                    // A snapshot of the screen's values in the form the adapter takes. IsDebugMode
                    // is fixed to false and XsdVersionNumber stays null.
                    IConfigurationProfileUmdbSettings configurationProfile = new ConfigurationProfileUmdbSettings
                    {
                        IsUMSynchroniseAlsoLayersFromHttpOnSave = IsApplicationSettingsUMSynchroniseAlsoLayersFromHttpOnSave,
                        IsUMSynchronised = IsApplicationSettingsUmSynchronise,
                        UMNameOrSchemaName = ApplicationSettingsUMDatabase,
                        UMPassword = ApplicationSettingsUMPassword,
                        UMServerFileOrTNS = ApplicationSettingsUMServerFileOrTNS,
                        UMDBTypeString = ApplicationSettingsSelectedUMDBType,
                        UMUsername = ApplicationSettingsUMUsername,
                        IsDebugMode = false,
                    };

                    CreateUMDBConnectionIntern(configurationProfile, userManagementService);
                }
                catch (Exception e)
                {
                    // Any exception from building the snapshot or logging in is shown as its raw
                    // message, prefixed with the method name, not as a localised key.
                    NotificationService.ShowNotificationByMessage(NotificationType.Error, "CreateUMDBConnection(): " + e.Message);
                }

                if (showMouseIcon)
                {
                    // Because this follows the catch, the busy state is also reset when the login
                    // threw.
                    DispatcherHelper.SetWindowBusyState(false);
                }
            });
        }

        public void NotifyErrorKey(string messageKey)
        {
            // With no notification service the message is dropped, but the calling validation
            // still returns false.
            NotificationService?.ShowNotificationByMessageKey(NotificationType.Error, messageKey);
        }

        public abstract UmDbType? ApplicationSettingsSelectedUMDBTypeEnum { get; }

        /// <summary>
        /// A new adapter is created on every read.
        /// </summary>
        public string UmdbDllVersion => new UserManagementProjectAdapter().GetDllVersion();

        public void ApplicationSettingsSelectUMDBFile()
        {
            string filename = FileDialogsService.OpenDialog(FileDialogTargetType.SelectFileWhichIsntOpenInESRI, null, null);

            // A null result leaves the current path unchanged; a chosen file replaces it through
            // the abstract setter.
            if (filename != null)
            {
                ApplicationSettingsUMServerFileOrTNS = filename;
            }
        }

        public abstract void ApplicationSettingsStopUMDBConnection();

        public abstract void CreateUMDBConnection(bool showMouseIcon, bool showWarningWhenMultipleServicesWithSameName = false);

        public abstract void SetApplicationSettingsUMPassword(PasswordChangedEventArgs e);

        /// <summary>
        /// Stops at the first failed check, so only one message is shown. Returns true when
        /// synchronisation is off. The server is always required; database, username and password
        /// are required only for SQL Server and Oracle. SQLite passes with just a file.
        /// </summary>
        public virtual bool ValidateUMDBSettings(bool showMessage)
        {
            // Invalid: server is empty
            if (IsApplicationSettingsUmSynchronise && string.IsNullOrEmpty(ApplicationSettingsUMServerFileOrTNS))
            {
                if (showMessage)
                {
                    NotifyErrorKey("APPLICATION_SETTINGS_UM_SERVER_TOOLTIP");
                }

                return false;
            }

            // Invalid: schemaname / username is empty, and the user has selected SQL Server or Oracle
            if (IsApplicationSettingsUmSynchronise && string.IsNullOrEmpty(ApplicationSettingsUMDatabase) && (ApplicationSettingsSelectedUMDBTypeEnum == UmDbType.MSSQL || ApplicationSettingsSelectedUMDBTypeEnum == UmDbType.Oracle))
            {
                if (showMessage)
                {
                    NotifyErrorKey("APPLICATION_SETTINGS_UM_DATABASE_TOOLTIP");
                }

                return false;
            }

            // Invalid: Username is null or empty, but user selected SQL Server or Oracle
            if (IsApplicationSettingsUmSynchronise && string.IsNullOrEmpty(ApplicationSettingsUMUsername) && (ApplicationSettingsSelectedUMDBTypeEnum == UmDbType.MSSQL || ApplicationSettingsSelectedUMDBTypeEnum == UmDbType.Oracle))
            {
                if (showMessage)
                {
                    NotifyErrorKey("APPLICATION_SETTINGS_UM_USERNAME_TOOLTIP");
                }

                return false;
            }

            // Invalid: password is empty, but user selected SQL Server or Oracle
            // Valid: password is empty, and user selected sqlite
            if (IsApplicationSettingsUmSynchronise && string.IsNullOrEmpty(ApplicationSettingsUMPassword) && ApplicationSettingsSelectedUMDBTypeEnum != UmDbType.SQLite && (ApplicationSettingsSelectedUMDBTypeEnum == UmDbType.MSSQL || ApplicationSettingsSelectedUMDBTypeEnum == UmDbType.Oracle))
            {
                if (showMessage)
                {
                    NotifyErrorKey("APPLICATION_SETTINGS_UM_EXIST_PASSWORD_TOOLTIP");
                }

                return false;
            }

            // Reached when synchronisation is off or when every check that applies has passed.
            return true;
        }

        public abstract void UMDBTypeChanged(string type);

        public abstract void UpdateProperties();

        public abstract bool IsUserManagementRunning { get; protected set; }

        public abstract string UmdbVersion { get; set; }

        public abstract INotificationService NotificationService { get; }

        public abstract IFileDialogsService FileDialogsService { get; }
    }
}
