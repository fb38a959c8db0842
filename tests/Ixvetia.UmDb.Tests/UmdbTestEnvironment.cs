/*
 * Supplies the database-backed test setup: connection settings read from environment variables
 * with fallbacks, login profiles, a direct connection for checking results, raw SQL inserts of
 * legacy rows and unique names. UmdbServices wires the user-management services into a Unity
 * container with container-controlled lifetimes, so within one instance every resolve of a type
 * returns the same object, and the service, the staging and the tests share one connection.
 * RecordingNotificationService keeps error and warning messages in lists that the tests assert on.
 * Disposing UmdbServices logs out, disposes the container and removes the per-instance temp
 * directory.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using bralemex.UserMgmt;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Shared.Dialogs;
using Moq;
using Npgsql;
using NUnit.Framework;
using Unity;
using Unity.Injection;
using Unity.Lifetime;

namespace Ixvetia.UmDb.Tests
{
    /// <summary>
    /// The UMDBs on PostgreSQL as .ci/postgres.sh creates them: UMDB_PG_DATABASE (default umdb, shared with the 015 tests,
    /// only added to here), UMDB_PG_DATABASE2 (default umdb2, the 022 tests' own: import, go-live and user
    /// synchronisation replace its content) and UMDB_PG_DATABASE3 (default umdb3, which 001's recover test replaces).
    /// Host, port, user and password from UMDB_PG_HOST/PORT/USER/PASSWORD (defaults 127.0.0.1, 55432, umdb, umdb);
    /// UMDB_PG_DISABLED=1 skips the tests.
    /// </summary>
    internal static class UmdbTestEnvironment
    {
        /// <summary>
        /// An unset variable and an empty one are treated alike and both yield the fallback, so
        /// UMDB_PG_PORT set to nothing still gives 55432.
        /// </summary>
        private static string Setting(string name, string fallback)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        /// <summary>
        /// Each property reads the environment on every access, so a variable changed during a run
        /// takes effect on the next read.
        /// </summary>
        internal static string Host => Setting("UMDB_PG_HOST", "127.0.0.1");
        internal static string Port => Setting("UMDB_PG_PORT", "55432");
        internal static string User => Setting("UMDB_PG_USER", "umdb");
        internal static string Password => Setting("UMDB_PG_PASSWORD", "umdb");
        internal static string Database => Setting("UMDB_PG_DATABASE", "umdb");
        internal static string Database2 => Setting("UMDB_PG_DATABASE2", "umdb2");
        internal static string Database3 => Setting("UMDB_PG_DATABASE3", "umdb3");

        /// <summary>
        /// A settings profile of the kind the Standalone keeps, pointing at a PostgreSQL UMDB.
        /// </summary>
        internal static ConfigurationProfile Profile(string name, string database, string password = null)
        {
            // Only the exact value 1 skips. Assert.Ignore throws, so no profile is built and the
            // calling test is reported as ignored.
            if (Setting("UMDB_PG_DISABLED", "") == "1")
                Assert.Ignore("UMDB_PG_DISABLED=1: no PostgreSQL UMDB");
            // the login always uses UmdbConstants.DefaultServerPostgreSqlPort
            UmdbConstants.DefaultServerPostgreSqlPort = Port;
            var profile = new ConfigurationProfile { Name = name, UMDBTypeString = "PostgreSQL", ProjectLanguage = "en" };
            profile.UMServerFileOrTNS = Host;
            profile.UMNameOrSchemaName = database;
            profile.UMUsername = User;
            // The password goes through CFacade.EP with WO_UMDB before it is stored. A null
            // argument falls back to the environment's password, and a non-null one is how
            // WrongPasswordIsRefused passes a bad password.
            profile.UMPassword = new Ixvetia.Shared.CFacade().EP(password ?? Password, Ixvetia.Shared.CLib.Environment.WO_UMDB);
            return profile;
        }

        /// <summary>
        /// Opens a UMDB with 015 directly, runs the check and closes it again.
        /// </summary>
        internal static void With(string database, Action<GeoUserMgmt> job)
        {
            // Connects with the plain password and the parsed port, apart from the profile and the
            // services, so checks read through a connection separate from the one under test. A
            // non-numeric port makes int.Parse throw.
            var umdb = new GeoUserMgmt(new GeoOLEDBPostgreSQL(Host, int.Parse(Port), database, User, Password));
            // Dispose runs even when an assertion inside the job throws, so a failing check still
            // closes the connection.
            try { job(umdb); }
            finally { umdb.Dispose(); }
        }

        /// <summary>
        /// A map row as UMDBs written before 6.2.10 hold them (015 lower-cases every new map name).
        /// </summary>
        internal static void InsertLegacyMap(string database, string name)
        {
            // Writes through plain SQL so the name is stored exactly as given, with its mixed case
            // kept.
            using (var connection = new NpgsqlConnection($"Server={Host};Port={Port};Database={database};User Id={User};Password={Password}"))
            {
                connection.Open();
                // The name is bound as a parameter, so quotes in it cannot break the statement.
                // The description is written as an empty string.
                using (var command = new NpgsqlCommand("INSERT INTO UM_SERVICE (ID, NAME, DESCRIPTION) VALUES (@id, @name, '')", connection))
                {
                    // The id is a fresh GUID in its default hyphenated text form.
                    command.Parameters.AddWithValue("id", Guid.NewGuid().ToString());
                    command.Parameters.AddWithValue("name", name);
                    command.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Keeps the first twelve hex digits of a new GUID. For example, Unique("map") gives map_
        /// followed by twelve characters from 0-9a-f, which keeps rows from different tests and
        /// runs in a shared database apart.
        /// </summary>
        internal static string Unique(string prefix) => prefix + "_" + Guid.NewGuid().ToString("N").Substring(0, 12);
    }

    /// <summary>
    /// The UMDB services wired as the Standalone registers them (001 ShellServiceModule), with a recording notification
    /// service and a dialog service that answers OK.
    /// </summary>
    internal class UmdbServices : IDisposable
    {
        internal readonly UnityContainer Container = new UnityContainer();
        internal readonly RecordingNotificationService Notifications = new RecordingNotificationService();
        internal readonly string Directory;

        internal UmdbServices(ConfigurationProfile profile)
        {
            // Each instance gets its own temp directory, and the static WOAuthorAppDirectory is
            // pointed at it. The static keeps that value after Dispose until the next instance
            // replaces it.
            Directory = Path.Combine(Path.GetTempPath(), UmdbTestEnvironment.Unique("umdbtest"));
            System.IO.Directory.CreateDirectory(Directory);
            Configuration.WOAuthorAppDirectory = Directory;

            var dialogs = new Mock<IMessageDialogService>();
            // Every message-key dialog answers true whatever its type and key, so confirmation
            // prompts raised during a test go ahead without a user.
            dialogs.Setup(d => d.ShowDialogByMessageKey(It.IsAny<MessageDialogType>(), It.IsAny<string>())).Returns(true);
            Container.RegisterInstance<INotificationService>(Notifications);
            Container.RegisterInstance(dialogs.Object);
            // Registered as a singleton instance, so anything that resolves ConfigurationProfile
            // receives the profile passed in here.
            Container.RegisterInstance(profile, new ContainerControlledLifetimeManager());

            // The five service properties are injected from the interface registrations below.
            // Their order does not matter, because Unity resolves them only when Resolve is
            // called.
            Container.RegisterType<UserManagementService>(new ContainerControlledLifetimeManager(),
                new InjectionProperty(nameof(UserManagementService.ConnectionService), new ResolvedParameter<IUserManagementConnection>()),
                new InjectionProperty(nameof(UserManagementService.ImportExportService), new ResolvedParameter<IUserManagementImportExport>()),
                new InjectionProperty(nameof(UserManagementService.UserManagementLayerService), new ResolvedParameter<IUserManagementLayer>()),
                new InjectionProperty(nameof(UserManagementService.UserManagementInformationService), new ResolvedParameter<IUserManagementInformation>()),
                new InjectionProperty(nameof(UserManagementService.UserManagementStagingService), new ResolvedParameter<IUserManagementStaging>()));
            Container.RegisterType<IUserManagementLayer, UserManagementLayer>(new ContainerControlledLifetimeManager());
            Container.RegisterType<UserManagementSynchronisation>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IUserManagementStaging, UserManagementStaging>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IUserManagementInformation, UserManagementInformation>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IUserManagementImportExport, UserManagementImportExport>(new ContainerControlledLifetimeManager());
            Container.RegisterType<IUserManagementConnection, UserManagementConnection>(new ContainerControlledLifetimeManager());
        }

        /// <summary>
        /// Each property resolves on access. Because every registration is container-controlled,
        /// repeated reads return the same instances, so Connection and Service.ConnectionService
        /// are one object.
        /// </summary>
        internal UserManagementService Service => Container.Resolve<UserManagementService>();
        internal UserManagementConnection Connection => (UserManagementConnection)Container.Resolve<IUserManagementConnection>();
        internal IUserManagementLayer Layers => Container.Resolve<IUserManagementLayer>();
        internal IUserManagementImportExport ImportExport => Container.Resolve<IUserManagementImportExport>();
        internal UserManagementStaging Staging => (UserManagementStaging)Container.Resolve<IUserManagementStaging>();

        public void Dispose()
        {
            // Logout runs before the container is disposed, because it needs the resolved
            // connection. It is called even when no login took place.
            Connection.Logout(true);
            Container.Dispose();
            // Only IOException is swallowed, so a directory that is still in use is left behind
            // while other exceptions propagate.
            try { System.IO.Directory.Delete(Directory, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Keeps only the message text of Error and Warning notifications. Other types, export and
    /// clipboard requests are dropped, and the Notifications collection stays empty.
    /// </summary>
    internal class RecordingNotificationService : INotificationService
    {
        internal readonly List<string> Errors = new List<string>();
        internal readonly List<string> Warnings = new List<string>();

        public event SelectedNotificationHandler NotificationSelected;
        public event SelectedNotificationHandler NotificationAdded;

        public ObservableCollection<INotification> Notifications { get; } = new ObservableCollection<INotification>();

        /// <summary>
        /// Message keys are recorded as they are, untranslated, so keys and messages end up in the
        /// same lists.
        /// </summary>
        public void ShowNotificationByMessageKey(NotificationType type, string messageKey, bool onlyLog = false, bool isDebugMode = false, Exception exception = null)
            => ShowNotificationByMessage(type, messageKey, onlyLog, isDebugMode, exception);

        public void ShowNotificationByMessage(NotificationType type, string message, bool onlyLog = false, bool isDebugMode = false, Exception exception = null)
        {
            if (type == NotificationType.Error)
                Errors.Add(message);
            if (type == NotificationType.Warning)
                Warnings.Add(message);
        }

        /// <summary>
        /// Only the exception's Message text is kept, not its type or stack trace.
        /// </summary>
        public void ShowNotificationByException(NotificationType type, Exception exception, bool onlyLog = false, bool isDebugMode = false)
            => ShowNotificationByMessage(type, exception.Message, onlyLog, isDebugMode, exception);

        public void ExportNotifications(string path, List<INotification> notifications) { }

        public void CopyNotificationsToClipboard(List<INotification> notifications) { }
    }
}
