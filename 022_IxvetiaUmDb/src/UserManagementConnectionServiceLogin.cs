/*
 * Turns profile settings into an IGeoOLEDB connection, each one wrapped in a GeoOLEDBAdapter.
 * CreateConnection first posts an info notification with the settings, then dispatches on UMDBType
 * to one private builder per database type. The SQLite builder checks that the file exists and is
 * writable, the MSSQL and PostgreSQL builders require a schema name, and the Oracle builder picks
 * a constructor by whether a schema is given. CreateInputExportConnection opens a SQLite file for
 * import or export without these checks, using UmdbResources.Empty as the password.
 */
using System;
using System.IO;

using bralemex.UserMgmt;

using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.UmDb.GeoProjectAdapter;

using Ixvetia.Globalisation.Helper;

namespace Ixvetia.UmDb
{
    public class UserManagementConnectionServiceLogin : IUserManagementConnectionLogin
    {
        /// <summary>
        /// Shows which settings are used, but says only whether a password is set, never its value.
        /// The PostgreSQL port is UmdbConstants.DefaultServerPostgreSqlPort.
        /// </summary>
        public IGeoOLEDB CreateConnection(INotificationService notificationService, IConfigurationProfileUmdbSettings configuration)
        {
            notificationService.ShowNotificationByMessage(
                NotificationType.Info,
                string.Format(
                    UmdbResources.LoadUmProjectWith,
                    configuration.UMDBType,
                    configuration.UMServerFileOrTNS,
                    configuration.UMNameOrSchemaName,
                    configuration.UMUsername,
                    string.IsNullOrEmpty(configuration.UMPasswordDecrypted) ? UmdbResources.NoPasswordSet : UmdbResources.PasswordIsSet),
                false,
                configuration?.IsDebugMode ?? false
            );

            // Any other type, including an undefined enum value, throws UmDbException with the
            // type in its text; Login's first catch turns this into a notification.
            switch (configuration.UMDBType)
            {
                case UmDbType.SQLite:
                    return this.CreateConnectionFGDB(notificationService, configuration.UMServerFileOrTNS, configuration.UMPasswordDecrypted);

                case UmDbType.Oracle:
                    return this.CreateConnectionOracle(notificationService, configuration.UMServerFileOrTNS, configuration.UMNameOrSchemaName, configuration.UMUsername, configuration.UMPasswordDecrypted);

                case UmDbType.MSSQL:
                    return this.CreateConnectionMSSQL(notificationService, configuration.UMServerFileOrTNS, configuration.UMNameOrSchemaName, configuration.UMUsername, configuration.UMPasswordDecrypted);

                case UmDbType.PostgreSQL:
                    // The port setting is parsed on every call, so a changed value applies to the
                    // next PostgreSQL login.
                    return this.CreateConnectionPostgreSQL(notificationService, configuration.UMServerFileOrTNS, Convert.ToInt32(UmdbConstants.DefaultServerPostgreSqlPort), configuration.UMNameOrSchemaName, configuration.UMUsername, configuration.UMPasswordDecrypted);

                default:
                    throw new UmDbException(string.Format(UmdbResources.UMSUpportedDBTypes, configuration.UMDBType));
            }
        }

        /// <summary>
        /// Both supported modes build the same SQLite connection. CheckPath is not called, so
        /// neither the file's existence nor write access is checked here.
        /// </summary>
        public IGeoOLEDB CreateInputExportConnection(LogInModeImportExport logInMode, string path)
        {
            if (logInMode == LogInModeImportExport.ExportSqlite)
            {
                return new GeoOLEDBAdapter(new GeoOLEDBSQLite(path, UmdbResources.Empty));
            }

            if (logInMode == LogInModeImportExport.ImportSqlite)
            {
                return new GeoOLEDBAdapter(new GeoOLEDBSQLite(path, UmdbResources.Empty));
            }
            
            throw new NotImplementedException(string.Format(UmdbResources.DbMethodNotImplemented, GetType(), logInMode));
        }

        /// <summary>
        /// Throws UmDbException when the file is missing. Otherwise it first tries to clear the
        /// read-only flag and only then tests write access, so a file that is merely marked
        /// read-only can still pass.
        /// </summary>
        private void CheckPath(string path)
        {
            if (!File.Exists(path))
            {
                throw new UmDbException(GlobalisationHelper.LocaliseString(UmdbResources.FileNotExist));
            }

            FileHelper.TrySetFileNotReadOnly(path);

            if (!FileHelper.CheckFileAccessWrite(path))
            {
                throw new UmDbException(string.Format(UmdbResources.CannotOpenWriteableFgdb, GlobalisationHelper.LocaliseString(UmdbResources.ErrorAccessDeniedDb), path));
            }
        }

        /// <summary>
        /// Despite the parameter name, the MSSQL and PostgreSQL builders pass their schema name
        /// here, so an empty schema fails with the file-not-exist message.
        /// </summary>
        private void CheckFileOrTns(string fileOrTns)
        {
            if (string.IsNullOrEmpty(fileOrTns))
            {
                throw new UmDbException(GlobalisationHelper.LocaliseString(UmdbResources.FileNotExist));
            }
        }

        private IGeoOLEDB CreateConnectionFGDB(INotificationService notificationService, string fileOrTns, string dbPassWord)
        {
            // Only the SQLite path checks the file before opening it. The decrypted password goes
            // to GeoOLEDBSQLite unchanged.
            this.CheckPath(fileOrTns);
            return new GeoOLEDBAdapter(new GeoOLEDBSQLite(fileOrTns, dbPassWord));
        }

        private IGeoOLEDB CreateConnectionMSSQL(INotificationService notificationService, string fileOrTns, string schema, string username, string passWord)
        {
            this.CheckFileOrTns(schema);
            // A null or empty username is replaced by UmdbResources.Empty; the password is passed
            // as given.
            return new GeoOLEDBAdapter(new GeoOLEDBMSSQL(fileOrTns, schema, string.IsNullOrEmpty(username) ? UmdbResources.Empty : username, passWord));
        }

        private IGeoOLEDB CreateConnectionPostgreSQL(INotificationService notificationService, string fileOrTns, int port, string schema, string username, string passWord)
        {
            this.CheckFileOrTns(schema);
            return new GeoOLEDBAdapter(new GeoOLEDBPostgreSQL(fileOrTns, port, schema, string.IsNullOrEmpty(username) ? UmdbResources.Empty : username, passWord));
        }

        /// <summary>
        /// Oracle has no schema check. With no schema the three-argument constructor is used;
        /// otherwise the six-argument one is used, with null for the two middle values and the
        /// schema last.
        /// </summary>
        private IGeoOLEDB CreateConnectionOracle(INotificationService notificationService, string fileOrTns, string schema, string username, string passWord)
        {
            if (string.IsNullOrEmpty(schema))
            {
                return new GeoOLEDBAdapter(new GeoOLEDBOracle(fileOrTns, string.IsNullOrEmpty(username) ? UmdbResources.Empty : username, passWord));
            }
            else
            {
                return new GeoOLEDBAdapter(new GeoOLEDBOracle(fileOrTns, string.IsNullOrEmpty(username) ? UmdbResources.Empty : username, passWord, null, null, schema));
            }
        }
    }
}
