/*
 * Shared logic for connecting to the user-management database; subclasses supply the setting
 * values, the notification and file-dialog services, and their own stop and connect overloads. A
 * connect request first stops any existing connection, returns if synchronisation is off or
 * validation fails, and then logs in on a background task. The login result is reported through
 * notifications and through UmdbVersion, which is cleared on failure or stop and filled on
 * success.
 */
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Control;
using Ixvetia.Standalone.Shared.FileDialogs;
using System;
using System.Collections.Generic;


using Ixvetia.UmDb;
using System.ComponentModel;
using Ixvetia.UmDb.ProjectAdapter;
using Ixvetia.Standalone.Shared.Resource;
using Caliburn.Micro;
using System.Linq;
using System.Threading.Tasks;

namespace Ixvetia.Standalone.Component.UmdbSettings.Service
{
    public abstract class UmdbSettingsBaseService : GlobalisedScreen , IUmdbSettingsService
    {
        /// <summary>
        /// Built anew on each read from every UmDbType value, skipping any whose helper string is
        /// "UNKNOWN" in any letter case.
        /// </summary>
        public List<String> ApplicationSettingsUMDBTypes
        {
            get
            {
                List<String> types = new List<String>();
                foreach (UmDbType type in Enum.GetValues(typeof(UmDbType)).OfType<UmDbType>())
                {
                    if (UmDbTypeHelper.UmDbTypeToString(type).ToUpper() != "UNKNOWN")
                    {
                        types.Add(UmDbTypeHelper.UmDbTypeToString(type));
                    }
                }
                return types;
            }
        }

        /// <summary>
        /// True for both null and "".
        /// </summary>
        public bool IsApplicationSettingsUMPasswordEmpty
        {
            get
            {
                return String.IsNullOrEmpty(ApplicationSettingsUMPassword);
            }
        }

        public abstract bool IsApplicationSettingsUmSynchronise { get; set; }

        /// <summary>
        /// Turns the busy cursor on and the duplicate-name warning off; the subclass overload
        /// decides which connection is used.
        /// </summary>
        public void ApplicationSettingsCreateUMDBConnection()
        {
            this.CreateUMDBConnection(true, false);
        }

        /// <summary>
        /// Logs out only a non-null service, but always clears UmdbVersion and raises its change
        /// notice.
        /// </summary>
        public void ApplicationSettingsStopUMDBConnection(IUserManagementConnection service)
        {
            if (service != null)
            {
                new UserManagementProjectAdapter().Logout(service);
            }
            this.UmdbVersion = "";
            this.NotifyOfPropertyChange(() => this.UmdbVersion);
        }
        public abstract void ApplicationSettingsStopUMDBConnection();

        public abstract void CreateUMDBConnection(bool showMouseIcon, bool showWarningWhenMultipleServicesWithSameName);

        protected UmdbSettingsBaseService()
        {
            
        }

        /// <summary>
        /// Login decides the branch. On success the version is stored only when non-empty, so an
        /// empty reply leaves the earlier value; the duplicate-name check then runs. On failure the
        /// version is cleared and an error is shown.
        /// </summary>
        public void CreateUMDBConnectionIntern(IConfigurationProfileUmdbSettings configurationProfile, IUserManagementConnection userManagementService)
        {
            if (new UserManagementProjectAdapter().Login(configurationProfile, userManagementService))
            {
                this.NotificationService.ShowNotificationByMessageKey(NotificationType.INFORMATION, "APPLICATION_SETTINGS_UM_CONNECT_SUCCESSFUL");
                string db = new UserManagementProjectAdapter().GetVersion(userManagementService);
                if (!String.IsNullOrEmpty(db))
                {
                    this.UmdbVersion = db;
                    this.NotifyOfPropertyChange(() => this.UmdbVersion);
                }
                new UserManagementProjectAdapter().ShowInitialWarningWhenMultipleServicesWithSameName(this.NotificationService, userManagementService);
            }
            else
            {
                this.UmdbVersion = "";
                this.NotifyOfPropertyChange(() => this.UmdbVersion);
                this.NotificationService.ShowNotificationByMessageKey(NotificationType.ERROR, "APPLICATION_SETTINGS_UM_CONNECTION_FAILED");
            }
        }

        /// <summary>
        /// Stopping comes first, so a request that then fails the sync or validation check leaves
        /// no earlier connection open.
        /// </summary>
        public void CreateUMDBConnection(IUserManagementConnection userManagementService, bool showMouseIcon, bool showWarningWhenMultipleServicesWithSameName = false)
        {
            this.ApplicationSettingsStopUMDBConnection();
            if (!this.IsApplicationSettingsUmSynchronise)
            {
                return;
            }
            if (!this.ValidateUMDBSettings(true))
            {
                return;
            }

            // Returns before the login finishes; the setting values are read inside the task when
            // the profile object is built.
            Task.Run(() =>
            {

                if (showMouseIcon)
                {
                    DispatcherHelper.SetWindowBusyState(true);
                }
                // The catch swallows the exception and reports its message, so the busy state
                // below is reset even when login throws.
                try
                {
                    // Snapshot of the current settings, with debug mode off and XsdVersionNumber
                    // left unset.
                    this.CreateUMDBConnectionIntern(new Model.ConfigurationProfileUmdbSettings()
                    {
                        IsUMSynchroniseAlsoLayersFromHttpOnSave = IsApplicationSettingsUMSynchroniseAlsoLayersFromHttpOnSave,
                        IsUMSynchronised = IsApplicationSettingsUmSynchronise,
                        UMNameOrSchemaName = ApplicationSettingsUMDatabase,
                        UMPassword = ApplicationSettingsUMPassword,
                        UMServerFileOrTNS = ApplicationSettingsUMServerFileOrTNS,
                        UMDBTypeString = ApplicationSettingsSelectedUMDBType,
                        UMUsername = ApplicationSettingsUMUsername,
                        IsDebugMode = false
                    }, userManagementService);
                }
                catch (Exception es)
                {
                    NotificationService.ShowNotificationByMessage(NotificationType.ERROR, "CreateUMDBConnection(): " + es.Message);
                }
                if (showMouseIcon)
                {
                    DispatcherHelper.SetWindowBusyState(false);
                }
            });


        }

        /// <summary>
        /// Does nothing when no notification service is available.
        /// </summary>
        public void NotifyErrorKey(string messageKey)
        {
            if (this.NotificationService != null)
            {
                this.NotificationService.ShowNotificationByMessageKey(NotificationType.ERROR, messageKey);
            }
        }

        /// <summary>
        /// Creates a new adapter on each read.
        /// </summary>
        public string UmdbDllVersion
        {
            get
            {
                return new UserManagementProjectAdapter().GetDllVersion();
            }
        }

        /// <summary>
        /// A null dialog result leaves the current server path unchanged.
        /// </summary>
        public void ApplicationSettingsSelectUMDBFile()
        {
            string file = this.FileDialogsService.OpenDialog(FileDialogTargetType.SETTINGS_ORACLE_SETTINGS_FILE);
            if (file != null)
            {
                this.ApplicationSettingsUMServerFileOrTNS = file;
            }
        }

        /// <summary>
        /// Checks run in order and the first failure reports its key when showMessage is set, then
        /// returns false. Each check needs synchronisation on, so with it off the result is always
        /// true. The server is required for any type; the database name and username only for
        /// SQLSERVER and POSTGRESQL; the password for ORACLE, SQLSERVER and POSTGRESQL. For
        /// example, ORACLE with a server and password but no username passes, and a null type enum
        /// only faces the server check.
        /// </summary>
        public virtual bool ValidateUMDBSettings(bool showMessage)
        {
            if (this.IsApplicationSettingsUmSynchronise && String.IsNullOrEmpty(this.ApplicationSettingsUMServerFileOrTNS))
            {
                if (showMessage)
                {
                    NotifyErrorKey("APPLICATION_SETTINGS_UM_SERVER_TOOLTIP");
                }
                return false;
            }
            if (this.IsApplicationSettingsUmSynchronise && String.IsNullOrEmpty(this.ApplicationSettingsUMDatabase)
                && (this.ApplicationSettingsSelectedUMDBTypeEnum == UmDbType.SQLSERVER
                    || this.ApplicationSettingsSelectedUMDBTypeEnum == UmDbType.POSTGRESQL))
            {
                if (showMessage)
                {
                    NotifyErrorKey("APPLICATION_SETTINGS_UM_DATABASE_TOOLTIP");
                }
                return false;
            }
            if (this.IsApplicationSettingsUmSynchronise && String.IsNullOrEmpty(this.ApplicationSettingsUMUsername)
                && (this.ApplicationSettingsSelectedUMDBTypeEnum == UmDbType.SQLSERVER
                    || this.ApplicationSettingsSelectedUMDBTypeEnum == UmDbType.POSTGRESQL))
            {
                if (showMessage)
                {
                    NotifyErrorKey("APPLICATION_SETTINGS_UM_USERNAME_TOOLTIP");
                }
                return false;
            }
            if (this.IsApplicationSettingsUmSynchronise && String.IsNullOrEmpty(this.ApplicationSettingsUMPassword)
                && (this.ApplicationSettingsSelectedUMDBTypeEnum == UmDbType.ORACLE
                    || this.ApplicationSettingsSelectedUMDBTypeEnum == UmDbType.SQLSERVER
                    || this.ApplicationSettingsSelectedUMDBTypeEnum == UmDbType.POSTGRESQL))
            {
                if (showMessage)
                {
                    NotifyErrorKey("APPLICATION_SETTINGS_UM_EXIST_PASSWORD_TOOLTIP");
                }
                return false;
            }


            return true;
        }


        public abstract bool IsUserManagementRunning { get; protected set; }

        /// <summary>
        /// Written by this base class, which raises the change notice itself after each write.
        /// </summary>
        public abstract string UmdbVersion { get; set; }



        public abstract UmDbType? ApplicationSettingsSelectedUMDBTypeEnum { get; }

        public abstract string ApplicationSettingsSelectedUMDBType { get; }

        public abstract string ApplicationSettingsUMDatabase { get; set; }

        public abstract string ApplicationSettingsUMServerFileOrTNS { get; set; }


        public abstract string ApplicationSettingsUMUsername { get; set; }

        public abstract bool IsApplicationSettingsUMSynchroniseAlsoLayersFromHttpOnSave { get; set; }

        /// <summary>
        /// Read-only here; the value changes only through SetApplicationSettingsUMPassword.
        /// </summary>
        public abstract string ApplicationSettingsUMPassword { get; }


        public abstract void SetApplicationSettingsUMPassword(PasswordChangedEventArgs e);

        public abstract INotificationService NotificationService { get; }

        public abstract IFileDialogsService FileDialogsService { get; }

        public abstract void UMDBTypeChanged(string type);

        public abstract void UpdateProperties();
    }
    
}
