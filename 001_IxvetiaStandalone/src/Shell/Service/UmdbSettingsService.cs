/*
 * Links the user-management database settings of a base settings service to the shell's current
 * configuration profile. The settings properties read from and write to
 * ShellViewModel.ConfigurationProfile, and every write to the profile is followed by
 * ApplicationSettingsChanged. Connection work goes to the base class overloads, together with the
 * shell's user-management connection service. That service's StatusChanged event feeds
 * IsUserManagementRunning. ShellViewModel and its profile must be present before any settings
 * property is used.
 */
using System;
using System.Windows;
using System.Linq.Expressions;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Shell.Service;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.Standalone.Shared.Control;
using Ixvetia.UmDb;
using Unity;
using Ixvetia.Standalone.Component.UmdbSettings.Service;

namespace Ixvetia.Standalone.Shell.Service
{
    public class UmdbSettingsService : UmdbSettingsBaseService, IUmdbSettingsService
    {
        public IShellViewModel ShellViewModel { get; set; }

        /// <summary>
        /// Turning synchronisation on opens a connection with no mouse icon and no duplicate-name
        /// warning, and turning it off stops the connection. The profile is updated first because
        /// the branch reads the value back from it.
        /// </summary>
        public override bool IsApplicationSettingsUmSynchronise
        {
            get { return ShellViewModel.ConfigurationProfile.IsUMSynchronised; }
            set
            {
                ShellViewModel.ConfigurationProfile.IsUMSynchronised = value;
                if (ShellViewModel.ConfigurationProfile.IsUMSynchronised)
                {
                    CreateUMDBConnection(showMouseIcon: false, showWarningWhenMultipleServicesWithSameName: false);
                }
                else
                {
                    ApplicationSettingsStopUMDBConnection();
                }
                ShellViewModel.ApplicationSettingsChanged();
            }
        }

        public override bool IsApplicationSettingsUMSynchroniseAlsoLayersFromHttpOnSave
        {
            get { return ShellViewModel.ConfigurationProfile.IsUMSynchroniseAlsoLayersFromHttpOnSave; }
            set
            {
                ShellViewModel.ConfigurationProfile.IsUMSynchroniseAlsoLayersFromHttpOnSave = value;
                ShellViewModel.ApplicationSettingsChanged();
            }
        }

        public override string ApplicationSettingsSelectedUMDBType => ShellViewModel.ConfigurationProfile.UMDBTypeString;


        /// <summary>
        /// In this class only the status handler writes this flag.
        /// </summary>
        public override bool IsUserManagementRunning { get; protected set; }

        public override string UmdbVersion { get; set; }

        public override UmDbType? ApplicationSettingsSelectedUMDBTypeEnum => ShellViewModel.ConfigurationProfile.UMDBType;

        public override string ApplicationSettingsUMUsername
        {
            get { return ShellViewModel.ConfigurationProfile.UMUsername; }
            set
            {
                // The value is trimmed before it is stored, so " admin " is kept as "admin"; null
                // stays null through the null-conditional call.
                ShellViewModel.ConfigurationProfile.UMUsername = value?.Trim();
                ShellViewModel.ApplicationSettingsChanged();
            }
        }

        public override string ApplicationSettingsUMDatabase
        {
            get { return ShellViewModel.ConfigurationProfile.UMNameOrSchemaName; }
            set
            {
                ShellViewModel.ConfigurationProfile.UMNameOrSchemaName = value?.Trim();
                ShellViewModel.ApplicationSettingsChanged();
            }
        }

        public override string ApplicationSettingsUMServerFileOrTNS
        {
            get { return ShellViewModel.ConfigurationProfile.UMServerFileOrTNS; }
            set
            {
                ShellViewModel.ConfigurationProfile.UMServerFileOrTNS = value?.Trim();                
                ShellViewModel.ApplicationSettingsChanged();
            }
        }

        /// <summary>
        /// Read-only here; the password is written through SetApplicationSettingsUMPassword.
        /// </summary>
        public override string ApplicationSettingsUMPassword => ShellViewModel.ConfigurationProfile.UMPassword;

        /// <summary>
        /// The file dialog and notification services come from the shell view model, not from
        /// injection, so they are whatever the shell holds when they are read.
        /// </summary>
        public override IFileDialogsService FileDialogsService => ShellViewModel.FileDialogsService;

        public override INotificationService NotificationService => ShellViewModel.NotificationService;

        public UmdbSettingsService(IShellViewModel shellViewModel)
        {
            ShellViewModel = shellViewModel;
            // Without a shell or a connection service, no status subscription is made and no
            // connection is tried at construction.
            if (ShellViewModel?.UserManagementService?.ConnectionService != null)
            {
                // WeakEventManager holds the handler weakly, so this subscription alone does not
                // keep the service alive for as long as the connection service lives. The first
                // connection is then tried at once, with the same quiet options as turning
                // synchronisation on.
                WeakEventManager<UserManagementConnection, EventArgs>.AddHandler(ShellViewModel.UserManagementService.ConnectionService, nameof(UserManagementConnection.StatusChanged), UserManagement_StatusChanged);
                CreateUMDBConnection(showMouseIcon: false, showWarningWhenMultipleServicesWithSameName: false);
            }

        }

        public override void UMDBTypeChanged(string type)
        {
            ShellViewModel.ConfigurationProfile.UMDBTypeString = type;
            ShellViewModel.ApplicationSettingsChanged();
        }

        private void UserManagement_StatusChanged(object sender, EventArgs e)
        {
            // Events whose args are not UserManagementConnectionServiceEventArgs are ignored.
            // Otherwise the running flag is copied and a change notification is raised, because
            // the auto-property raises none itself.
            if (e is UserManagementConnectionServiceEventArgs args)
            {
                IsUserManagementRunning = args.IsRunning;
                NotifyOfPropertyChange(() => IsUserManagementRunning);
            }
        }

        public override void CreateUMDBConnection(bool showMouseIcon, bool showWarningWhenMultipleServicesWithSameName)
        {
            // When the shell has no connection service, null is passed on to the base overload.
            this.CreateUMDBConnection(
                userManagementService: ShellViewModel?.UserManagementService?.ConnectionService,
                showMouseIcon: showMouseIcon,
                showWarningWhenMultipleServicesWithSameName: showWarningWhenMultipleServicesWithSameName
            );
        }

        public override void ApplicationSettingsStopUMDBConnection()
        {
            this.ApplicationSettingsStopUMDBConnection(service: ShellViewModel?.UserManagementService?.ConnectionService);
        }

        public override void SetApplicationSettingsUMPassword(PasswordChangedEventArgs e)
        {
            // The new password is trimmed like the other text fields before it is stored in the
            // profile.
            ShellViewModel.ConfigurationProfile.UMPassword = e.NewPassword?.Trim();
            ShellViewModel.ApplicationSettingsChanged();
        }

        /// <summary>
        /// Raises change notifications for every bound settings property so views read them again
        /// from the current profile, for example after the profile behind ShellViewModel has
        /// changed.
        /// </summary>
        public override void UpdateProperties()
        {
            NotifyOfPropertyChange(() => IsApplicationSettingsUMPasswordEmpty);

            NotifyOfPropertyChange(() => ApplicationSettingsUMDBTypes);
            NotifyOfPropertyChange(() => ApplicationSettingsSelectedUMDBType);
            NotifyOfPropertyChange(() => ApplicationSettingsSelectedUMDBTypeEnum);
            NotifyOfPropertyChange(() => ApplicationSettingsUMUsername);
            NotifyOfPropertyChange(() => ApplicationSettingsUMDatabase);
            NotifyOfPropertyChange(() => IsApplicationSettingsUMSynchroniseAlsoLayersFromHttpOnSave);
            NotifyOfPropertyChange(() => ApplicationSettingsUMServerFileOrTNS);
            NotifyOfPropertyChange(() => IsApplicationSettingsUmSynchronise);
        }
    }
}
