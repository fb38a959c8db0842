/*
 * Fits the shared user-management database settings to a profile that is still being created:
 * every setting reads and writes a field of the wizard state. The constructor stores the change
 * and page-update callbacks, connects to the connection's status events, and resets the state's
 * user-management fields to defaults. The setters and setter methods follow one order: call
 * HasChanges when the value differs, store it (trimmed, for strings), then call the page callback
 * if one was given, else UpdateProperties. Starting and stopping the connection are passed on to
 * the base overloads that take the connection object.
 */
using System;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.UmdbSettings.Service;
using Ixvetia.Standalone.Shared.Control;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.UmDb;

namespace Ixvetia.Standalone.Component.CreateApplicationProfileWizard.Services
{
    public class CreateApplicationProfileUmdbSettingsService : UmdbSettingsBaseService, IUmdbSettingsService
    {
        /// <summary>
        /// Optional; when it is null, each setter refreshes this service's own bindings through
        /// UpdateProperties instead.
        /// </summary>
        private readonly Action _UpdatePage;

        public IFileDialogsService _FileDialogsService;
        public INotificationService _NotificationService;

        /// <summary>
        /// Invoked with no null check, so the callback passed in must not be null once any setting
        /// changes.
        /// </summary>
        public Action HasChanges { get; private set; }
        public CreateApplicationProfileUmdbSettingsService(IUserManagementConnection connection, INotificationService notificationService, IFileDialogsService fileDialogsService, CreateApplicationProfileWizardState state, Action hasChanges, Action updatePage)
        {
            _UpdatePage = updatePage;

            HasChanges = hasChanges;
            State = state;
            _NotificationService = notificationService;
            _FileDialogsService = fileDialogsService;

            // Relies on _NotificationService being assigned just above, because the
            // NotificationService property reads that field.
            UserManagementConnectionService = connection ?? new UserManagementConnection
            {
                NotificationService = NotificationService
            };
            // Status events are the only source for IsUserManagementRunning.
            UserManagementConnectionService.StatusChanged += UserManagement_StatusChanged;

            // Every new instance overwrites these state fields, so values entered under an earlier
            // instance are reset: synchronise on, text fields empty, no database type.
            state.NewProfileUMIsSynchronise = true;
            state.NewProfileUMServerFileOrTNS = "";
            state.NewProfileUMUsername = "";
            state.NewProfileUMIsSynchroniseAlsoLayersFromHttpOnSave = false;
            state.NewProfileUMDatabase = "";
            state.NewProfileSelectedUMDBTypeEnum = null;
        }

        public CreateApplicationProfileWizardState State { get; private set; }

        /// <summary>
        /// Derived from the selected enum on each read; UpdateProperties raises its change notice
        /// together with the enum's.
        /// </summary>
        public override string ApplicationSettingsSelectedUMDBType =>
            UmDbTypeHelper.UmDbTypeToString(State.NewProfileSelectedUMDBTypeEnum);

        public override string ApplicationSettingsUMDatabase
        {
            get => State.NewProfileUMDatabase;
            set
            {
                // The comparison uses the untrimmed input, so typing "db " over a stored "db"
                // calls HasChanges even though the stored value stays "db".
                if (!string.Equals(State.NewProfileUMDatabase, value))
                {
                    HasChanges();
                }
                
                // A null input is stored as null rather than as an empty string.
                State.NewProfileUMDatabase = value?.Trim();

                if (_UpdatePage != null)
                {
                    _UpdatePage();
                }
                else
                {
                    UpdateProperties();
                }
            }
        }

        public override string ApplicationSettingsUMServerFileOrTNS
        {
            get => State.NewProfileUMServerFileOrTNS;
            set
            {
                if (!string.Equals(State.NewProfileUMServerFileOrTNS, value))
                {
                    HasChanges();
                }
                
                State.NewProfileUMServerFileOrTNS = value?.Trim();

                if (_UpdatePage != null)
                {
                    _UpdatePage();
                }
                else
                {
                    UpdateProperties();
                }
            }
        }

        public override string ApplicationSettingsUMUsername
        {
            get => State.NewProfileUMUsername;
            set
            {
                if (!string.Equals(State.NewProfileUMUsername, value))
                {
                    HasChanges();
                }
                
                State.NewProfileUMUsername = value?.Trim();

                if (_UpdatePage != null)
                {
                    _UpdatePage();
                }
                else
                {
                    UpdateProperties();
                }
            }
        }

        public override bool IsApplicationSettingsUmSynchronise
        {
            get => State.NewProfileUMIsSynchronise;
            set
            {
                // Unlike the text settings, a boolean is stored as given, with no trimming.
                if (State.NewProfileUMIsSynchronise != value)
                {
                    HasChanges();
                }
                
                State.NewProfileUMIsSynchronise = value;

                // Changing the synchronise setting stops any current connection, even when the
                // value is unchanged.
                ApplicationSettingsStopUMDBConnection();

                if (_UpdatePage != null)
                {
                    _UpdatePage();
                }
                else
                {
                    UpdateProperties();
                }
            }
        }

        public override bool IsApplicationSettingsUMSynchroniseAlsoLayersFromHttpOnSave
        {
            get => State.NewProfileUMIsSynchroniseAlsoLayersFromHttpOnSave;
            set
            {
                if (State.NewProfileUMIsSynchroniseAlsoLayersFromHttpOnSave != value)
                {
                    HasChanges();
                }
                
                State.NewProfileUMIsSynchroniseAlsoLayersFromHttpOnSave = value;

                if (_UpdatePage != null)
                {
                    _UpdatePage();
                }
                else
                {
                    UpdateProperties();
                }
            }
        }

        public override string ApplicationSettingsUMPassword => State.NewProfileUMPassword;

        public override UmDbType? ApplicationSettingsSelectedUMDBTypeEnum => State.NewProfileSelectedUMDBTypeEnum;

        public override bool IsUserManagementRunning { get; protected set; }

        public override string UmdbVersion { get; set; }
        public override IFileDialogsService FileDialogsService => _FileDialogsService;
        public override INotificationService NotificationService => _NotificationService;

        public IUserManagementConnection UserManagementConnectionService { get; private set; }

        /// <summary>
        /// Events whose arguments are not UserManagementConnectionServiceEventArgs are ignored and
        /// leave the running flag untouched.
        /// </summary>
        private void UserManagement_StatusChanged(object sender, EventArgs e)
        {
            if (e is UserManagementConnectionServiceEventArgs e2)
            {
                IsUserManagementRunning = e2.IsRunning;

                NotifyOfPropertyChange(() => IsUserManagementRunning);
            }
        }

        public override void ApplicationSettingsStopUMDBConnection()
        {
            // The connection is assigned in the constructor, so this guard matters only if the
            // property is later cleared.
            if (UserManagementConnectionService == null) { return; }
            this.ApplicationSettingsStopUMDBConnection(UserManagementConnectionService);
        }

        public override void CreateUMDBConnection(bool showMouseIcon, bool showWarningWhenMultipleServicesWithSameName)
        {
            if (UserManagementConnectionService == null) { return; }
            this.CreateUMDBConnection(UserManagementConnectionService, showMouseIcon, showWarningWhenMultipleServicesWithSameName);
        }

        public override void SetApplicationSettingsUMPassword(PasswordChangedEventArgs e)
        {
            // The password is trimmed before comparing, so replacing "abc" with "abc " does not
            // call HasChanges.
            var oldVal = State.NewProfileUMPassword;
            State.NewProfileUMPassword = e.NewPassword?.Trim();
            if (!string.Equals(oldVal, State.NewProfileUMPassword))
            {
                HasChanges();
            }

            if (_UpdatePage != null)
            {
                _UpdatePage();
            }
            else
            {
                UpdateProperties();
            }
        }

        public override void UMDBTypeChanged(string type)
        {
            var oldVal = State.NewProfileSelectedUMDBTypeEnum;
            // The type arrives as a string and is converted before comparing, so the change check
            // works on the enum value.
            State.NewProfileSelectedUMDBTypeEnum = UmDbTypeHelper.StringToUmDbType(type);
            if (State.NewProfileSelectedUMDBTypeEnum != oldVal)
            {
                HasChanges();
            }
            
            if (_UpdatePage != null)
            {
                _UpdatePage();
            }
            else
            {
                UpdateProperties();
            }
        }

        public override void UpdateProperties()
        {
            // The list includes base-class properties such as the password-empty flag and the list
            // of database types, which depend on the state fields set above.
            NotifyOfPropertyChange(() => IsApplicationSettingsUMPasswordEmpty);

            NotifyOfPropertyChange(() => ApplicationSettingsSelectedUMDBType);
            NotifyOfPropertyChange(() => ApplicationSettingsSelectedUMDBTypeEnum);
            NotifyOfPropertyChange(() => ApplicationSettingsUMDatabase);
            NotifyOfPropertyChange(() => ApplicationSettingsUMDBTypes);
            NotifyOfPropertyChange(() => ApplicationSettingsUMServerFileOrTNS);
            NotifyOfPropertyChange(() => ApplicationSettingsUMUsername);

            NotifyOfPropertyChange(() => IsApplicationSettingsUmSynchronise);
            NotifyOfPropertyChange(() => IsApplicationSettingsUMSynchroniseAlsoLayersFromHttpOnSave);
            NotifyOfPropertyChange(() => ApplicationSettingsUMPassword);

            NotifyOfPropertyChange(() => ApplicationSettingsSelectedUMDBTypeEnum);
        }
    }
}
