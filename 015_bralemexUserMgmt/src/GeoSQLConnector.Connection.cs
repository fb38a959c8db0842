/*
 * Holds the connection settings of the abstract SQL connector and two read-only probes of the
 * connected database. ObjectExists maps a GeoObject's runtime type to its table and runs a
 * parameterized SELECT 1 on its ID. SchemaVersion first tries to parse a stored version value. If
 * that fails, it runs a series of zero-row queries against objects added in successive schema
 * versions. Both methods get commands from CreateIDBCommand and dispose their own readers and
 * commands. SchemaVersion works inside a savepoint named SchemaVersion, which is rolled back
 * before every return and before its one throw.
 */
using System;
using System.Data;
using System.Collections.Generic; // 2014-01-28: Added because of List
using System.Text;
using System.Data.OleDb;
using log4net;
namespace bralemex.UserMgmt
{
    abstract partial class GeoSQLConnector : GeoConnector
    {
        /// <summary>
        /// Shared class-level logger; every Info and Debug call below is guarded by the matching
        /// IsXxxEnabled check, so message strings are only built when that level is on.
        /// </summary>
        private static readonly ILog logger = log4net.LogManager.GetLogger(typeof(GeoSQLConnector));
        /// <summary>
        /// Connection string, empty by default; the next field holds the same string without login
        /// data.
        /// </summary>
        protected string strConnectionString = "";
        /// <summary>
        /// Connection string with the logon credentials left out, empty by default.
        /// </summary>
        protected string strConnectionStringWithoutLogonCredentials = "";
        /// <summary>
        /// Retry limit that defaults to 3; it is protected and not readonly, so a subclass can
        /// change it.
        /// </summary>
        protected int MAX_RETRY_SAVE_UNIQUE_CONSTRAINT = 3;

        // 2013-05-02: Added because of Firebird and COALESCE -> This can't be used easily with positioned parameter bindung!
        protected IList<string> arrPostOpenConnectionStatements = new List<string>();

        // 2013-09-24: Swapped to String and not moved up into GeoConnector to be Java Syntax save aswell
        protected string strDBLogin = "";
        /// <summary>
        /// Password returned by DBPassword and an empty string until assigned; DBLogin reads
        /// strDBLogin the same way.
        /// </summary>
        protected string strDBPassword = "";

        /// <summary>
        /// OLE DB type value, an empty string by default.
        /// </summary>
        protected string strGeoOLEDBType = "";

        /// <summary>
        /// Protected and empty, so only subclasses construct this type, and every field keeps its
        /// declared default until they set it.
        /// </summary>
        protected GeoSQLConnector()
        {
        }

        /// <summary>
        /// Reports whether a row with the object's GUID exists in the table for its runtime type.
        /// Any failure inside the try is rethrown as a GeoException with A_SEARCH_ERROR, keeping
        /// the original as inner exception.
        /// </summary>
        private bool ObjectExists(GeoObject pObject)
        {
            if (logger.IsInfoEnabled) logger.Info("Start ObjectExists");

            // An empty GUID is taken to mean the object was never stored, so false is returned
            // without any database call.
            if (pObject.GUID.Equals(""))
            {
                if (logger.IsDebugEnabled) logger.Debug("GUID is empty -> Object doesn't exist");
                if (logger.IsInfoEnabled) logger.Info("End ObjectExists");
                return false;
            }

            // From here on every database error reaches the caller only as GeoException.
            try
            {
                StringBuilder sb = new StringBuilder("SELECT 1 FROM ");
                // The command's parameter and text are both set below before it is executed.
                IDbCommand cmd = CreateIDBCommand();

                // ID-Field
                // 2013-07-22: ID -> ID. irrelevant on AccessDB, but Firebird is critical about it
                string strTable = "";
                // The key column is named ID for every mapped type.
                string strIDField = "ID";

                // Matching compares the exact full type name, so a subclass not listed here falls
                // to the default branch even if its base type is listed.
                switch (pObject.GetType().ToString())
                {
                    case "bralemex.UserMgmt.GeoProject":
                        strTable = GeoProject.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoMap":
                        strTable = GeoMap.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoProjectConfiguration":
                        strTable = GeoProjectConfiguration.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoLayer":
                        strTable = GeoLayer.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoLayerPermission":
                        strTable = GeoLayerPermission.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoFilter":
                        strTable = GeoFilter.sqlTable;
                        break;
                    // The filter subtypes GeoSpatialFilter, GeoExtentFilter and GeoQueryFilter
                    // share GeoFilter's table with the base type.
                    case "bralemex.UserMgmt.GeoSpatialFilter":
                        strTable = GeoFilter.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoExtentFilter":
                        strTable = GeoFilter.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoQueryFilter":
                        strTable = GeoFilter.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoApplication":
                        strTable = GeoApplication.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoApplicationRole":
                        strTable = GeoApplicationRole.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoApplicationAccessFlag":
                        strTable = GeoApplicationAccessFlag.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoApplicationProfile":
                        strTable = GeoApplicationProfile.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoGroup":
                        strTable = GeoGroup.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoUser":
                        strTable = GeoUser.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoConfigurationItem":
                        strTable = GeoConfigurationItem.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoPrintProfile":
                        strTable = GeoPrintProfile.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoDataSource":
                        strTable = GeoDataSource.sqlTable;
                        break;
                    // All GeoDataSource subtypes (SDE, FGDB, PGDB, Shape, JDBC) map to the single
                    // GeoDataSource table.
                    case "bralemex.UserMgmt.GeoDataSourceSDE":
                        strTable = GeoDataSource.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoDataSourceFGDB":
                        strTable = GeoDataSource.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoDataSourcePGDB":
                        strTable = GeoDataSource.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoDataSourceShape":
                        strTable = GeoDataSource.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoDataSourceJDBC":
                        strTable = GeoDataSource.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoFeatureClass":
                        strTable = GeoFeatureClass.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoField":
                        strTable = GeoField.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoFieldPermission":
                        strTable = GeoFieldPermission.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoFeatureClassPermission":
                        strTable = GeoFeatureClassPermission.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoTable":
                        strTable = GeoTable.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoTablePermission":
                        strTable = GeoTablePermission.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoTemplate":
                        strTable = GeoTemplate.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoTemplatePermission":
                        strTable = GeoTemplatePermission.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoMapView": // 2012-01-31: Added for mapview
                        strTable = GeoMapView.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoMapPermission":
                        strTable = GeoMapPermission.sqlTable;
                        break;
                    // 2012-02-01: Added for mapview permissions
                    case "bralemex.UserMgmt.GeoMapViewPermission":
                        strTable = GeoMapViewPermission.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoBaseMap":
                        strTable = GeoBaseMap.sqlTable;
                        break;
                    case "bralemex.UserMgmt.GeoBaseMapPermission":
                        strTable = GeoBaseMapPermission.sqlTable;
                        break;
                    // 2012-06-21: Added for Logging, so Administration Tool can check if Logging is already done
                    case "bralemex.UserMgmt.GeoLogging":
                        strTable = GeoLogging.sqlTable;
                        break;
                    // An unlisted type does not throw here; a warning is logged and the query runs
                    // against a table literally named GeoObject.
                    default:
                        // Should never be called!
                        strTable = "GeoObject";
                        logger.Warn("Unknown GeoObject-Type");
                        break;
                }
                // Produces for example "SELECT 1 FROM <table> WHERE ID=<placeholder>", where the
                // placeholder text for P_ID comes from GetParameterBindingName, so the same SQL
                // fits each provider's binding syntax.
                sb.Append(strTable).Append(" WHERE ").Append(strIDField).Append("=").Append(GetParameterBindingName("P_ID")); // 2013-07-22: Works well with Access and Firebird
                // The GUID is bound as a VarChar parameter of length Globals.sqlUUID_LengthString
                // instead of being concatenated into the SQL text.
                cmd.Parameters.Add(CreateIDBParameter("P_ID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pObject.GUID));
                cmd.CommandText = sb.ToString();
                IDataReader reader = cmd.ExecuteReader();
                // Only whether a first row exists matters; the selected constant is never read.
                if (reader.Read())
                {
                    // Both branches close and dispose the reader before the command, then return.
                    reader.Close();
                    reader.Dispose();
                    reader = null;
                    cmd.Dispose();
                    cmd = null;
                    if (logger.IsInfoEnabled) logger.Info("End ObjectExists->true");
                    return true;
                }
                else
                {
                    reader.Close();
                    reader.Dispose();
                    reader = null;
                    cmd.Dispose();
                    cmd = null;
                    if (logger.IsInfoEnabled) logger.Info("End ObjectExists->false");
                    return false;
                }
            }
            catch (System.Exception e)
            {
                throw new GeoException(GeoException.A_SEARCH_ERROR, e);// 2013-07-02: Added innerexception
            }
        }

        /// <summary>
        /// Get Version of the current connected Database
        /// This method is not relying on GeoObject!
        /// </summary>
        /// <returns></returns>
        internal override double SchemaVersion()
        {
            // The result comes from the first strategy that works. Either the DBVERSION value in
            // UM_CONFIGURATIONITEM is parsed, or tables are probed oldest first and the version
            // before the first failing probe is returned (0, 1.2, 4.2, 5.0, 5.1, 6.0).
            // CURRENT_VERSION is returned when every probe succeeds.
            if (logger.IsInfoEnabled) logger.Info("Start SchemaVersion");

            // 2013-07-10: Access fails here, so I create a savepoint, which is rolled back afterwards
            CreateSavePoint("SchemaVersion");

            // Each of the three catch blocks lets control fall through to the table probes, except
            // the SQLite not-a-database case, which throws.
            try // 2012-03-04
            {
                string strVersion = "";
                IDbCommand cmd = CreateIDBCommand();
                // The category and key are literals in the SQL, so this command needs no
                // parameters.
                cmd.CommandText = "SELECT CONFIGURATION_VALUE FROM UM_CONFIGURATIONITEM WHERE CATEGORY = 'VERSION' AND CONFIGURATION_KEY = 'DBVERSION'";
                IDataReader rs = cmd.ExecuteReader();
                // If several rows match, the last one read wins; if none match, strVersion stays
                // empty.
                while (rs.Read())
                {
                    // 2012-03-05: NULL-Error sometimes on first access
                    strVersion = rs.IsDBNull(0) ? "" : rs.GetString(0);
                }
                // Reader and command are disposed before parsing, so they are released whether or
                // not the parse succeeds.
                rs.Dispose();
                rs = null;
                cmd.Dispose();
                cmd = null;
                if (logger.IsInfoEnabled) logger.Info("Found Version in DB: " + strVersion);

                // en-US fixes the decimal separator to '.', so parsing does not depend on the
                // machine's culture settings.
                System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("en-US"); // 2013-07-10: Not all OS support this culture...

                // 2013-07-10: Normalization for parsing
                int pos = strVersion.IndexOf(".");
                // pos > 0 requires at least one character before the point; a value without a
                // point, such as "6", is parsed unchanged as 6.
                if (pos > 0)
                {
                    string strBeforePt = strVersion.Substring(0, pos);
                    string strAfterPt = strVersion.Substring(pos + 1);

                    // we have 1.1 und not 1.001 in database -> fill up to length of 3
                    if (strAfterPt.Length < 3)
                    {
                        // Pads the fractional part on the left to three digits. "5.1" becomes
                        // "5.001" and parses to 5.001, and "5.12" becomes "5.012". Fractions with
                        // three or more digits are kept as they are.
                        strAfterPt = strAfterPt.PadLeft(3, '0');
                    }

                    strVersion = strBeforePt + "." + strAfterPt;
                }

                // An empty or non-numeric string throws a FormatException here, which the general
                // catch below handles.
                double dblSchemaVersion = System.Double.Parse(strVersion, ci.NumberFormat);
                // The savepoint is rolled back even on success, so nothing done during detection
                // stays in the transaction.
                RollbackSavePoint("SchemaVersion");
                return dblSchemaVersion;
            }
            catch (OleDbException) // 2012-03-04: Will be thrown if no entry was found (GetString(0) fails then)
            {
                // After the rollback a new savepoint with the same name is created, so the probes
                // below have one to roll back to.
                if (logger.IsInfoEnabled) logger.Info("Version: vor 5.1, da noch kein Eintrag vorhanden ist");
                RollbackSavePoint("SchemaVersion");
                CreateSavePoint("SchemaVersion");
            }
            catch (System.Data.SQLite.SQLiteException sqle)
            {
                RollbackSavePoint("SchemaVersion");
                // A file that SQLite does not recognize as a database is reported as an invalid
                // password for "admin" instead of being probed further.
                if (sqle.ErrorCode == (int)System.Data.SQLite.SQLiteErrorCode.NotADb)
                {
                    if (logger.IsInfoEnabled) logger.Info("Abfrage fehlgeschlagen weil", sqle);
                    throw new GeoException(GeoException.U_INVALID_PASSWORD, "admin"); // Error-Key is used anyway
                }
                else
                {
                    // Any other SQLite error is treated like a missing version entry: a fresh
                    // savepoint is created and the probes run.
                    CreateSavePoint("SchemaVersion");
                    if (logger.IsInfoEnabled) logger.Info("Abfrage fehlgeschlagen weil", sqle);
                }
            }
            catch (System.Exception e) // 2012-03-04: no version could be found-> need to test different tables or fields now
            {
                // Catches the parse failures above as well as any other error, with the same
                // rollback-and-recreate step before probing.
                RollbackSavePoint("SchemaVersion");
                CreateSavePoint("SchemaVersion");
                if (logger.IsInfoEnabled) logger.Info("Fehler beim Konvertieren der Versionsnummer in eine Zahl-> Versuche über Tabellen zu Prüfen", e);
            }

            // 2012-03-04: Some test SQLs for database version (these tests are not relying on geoObjects \o/)
            try
            {
                IDbCommand cmd = CreateIDBCommand();
                // WHERE 1=2 returns no rows, so the probe only tests whether the statement runs,
                // that is, whether UM_LAYER exists and can be read.
                cmd.CommandText = "SELECT 1 FROM UM_LAYER WHERE 1=2";
                // The empty do-while calls Read at least once, so an error the provider raises
                // only when reading still lands inside this try.
                IDataReader rs = cmd.ExecuteReader();
                // 2012-03-09: It must be realized that this test is done, not only first SELECT-Statement
                do
                {
                } while (rs.Read());
                rs.Close();
                rs.Dispose();
                rs = null;
                cmd.Dispose();
                cmd = null;
            }
            catch (System.Exception exc1)
            {
                // Without a readable UM_LAYER the schema version is 0; per the log text, missing
                // permissions give the same result as a missing table.
                if (logger.IsInfoEnabled) logger.Info("Version: 0");
                if (logger.IsInfoEnabled) logger.Info("Table UM_LAYER does not exist or Permissions for current User are missing");
                if (logger.IsDebugEnabled) logger.Debug("Error: " + this.GetFormattedExcelptionMessage(exc1));
                if (logger.IsInfoEnabled) logger.Info("End SchemaVersion");
                RollbackSavePoint("SchemaVersion");
                return 0;
            }
            try
            {
                IDbCommand cmd = CreateIDBCommand();
                // UM_FILTER missing or unreadable yields 1.2.
                cmd.CommandText = "SELECT 1 FROM UM_FILTER WHERE 1=2";
                IDataReader rs = cmd.ExecuteReader();
                // 2012-03-09: It must be realized that this test is done, not only first SELECT-Statement
                do
                {
                } while (rs.Read());
                rs.Close();
                rs.Dispose();
                rs = null;
                cmd.Dispose();
                cmd = null;
            }
            catch (System.Exception exc2)
            {
                if (logger.IsInfoEnabled) logger.Info("Version: 1.2");
                if (logger.IsDebugEnabled) logger.Debug("Error: " + this.GetFormattedExcelptionMessage(exc2));
                if (logger.IsInfoEnabled) logger.Info("End SchemaVersion");
                RollbackSavePoint("SchemaVersion");
                return 1.2;
            }
            try
            {
                IDbCommand cmd = CreateIDBCommand();
                // This probe tests a column rather than a table: UM_GROUP without CLIENT_ID yields
                // 4.2.
                cmd.CommandText = "SELECT CLIENT_ID FROM UM_GROUP WHERE 1=2";
                IDataReader rs = cmd.ExecuteReader();
                // 2012-03-09: It must be realized that this test is done, not only first SELECT-Statement
                do
                {
                } while (rs.Read());
                rs.Close();
                rs.Dispose();
                rs = null;
                cmd.Dispose();
                cmd = null;
            }
            catch (System.Exception exc3)
            {
                if (logger.IsInfoEnabled) logger.Info("Version: 4.2");
                if (logger.IsDebugEnabled) logger.Debug("Error: " + this.GetFormattedExcelptionMessage(exc3));
                if (logger.IsInfoEnabled) logger.Info("End SchemaVersion");
                RollbackSavePoint("SchemaVersion");
                return 4.2;
            }
            try
            {
                IDbCommand cmd = CreateIDBCommand();
                // UM_FIELD missing or unreadable yields 5.0.
                cmd.CommandText = "SELECT 1 FROM UM_FIELD WHERE 1=2";
                IDataReader rs = cmd.ExecuteReader();
                // 2012-03-09: It must be realized that this test is done, not only first SELECT-Statement
                do
                {
                } while (rs.Read());
                rs.Close();
                rs.Dispose();
                rs = null;
                cmd.Dispose();
                cmd = null;
            }
            catch (System.Exception exc4)
            {
                if (logger.IsInfoEnabled) logger.Info("Version: 5.0");
                if (logger.IsDebugEnabled) logger.Debug("Error: " + this.GetFormattedExcelptionMessage(exc4));
                if (logger.IsInfoEnabled) logger.Info("End SchemaVersion");
                RollbackSavePoint("SchemaVersion");
                return 5.0;
            }
            try
            {
                IDbCommand cmd = CreateIDBCommand();
                // UM_TEMPLATE missing or unreadable yields 5.1.
                cmd.CommandText = "SELECT 1 FROM UM_TEMPLATE WHERE 1=2";
                IDataReader rs = cmd.ExecuteReader();
                // 2012-03-09: It must be realized that this test is done, not only first SELECT-Statement
                do
                {
                } while (rs.Read());
                rs.Close();
                rs.Dispose();
                rs = null;
                cmd.Dispose();
                cmd = null;
            }
            catch (System.Exception exc5)
            {
                if (logger.IsInfoEnabled) logger.Info("Version: 5.1");
                if (logger.IsDebugEnabled) logger.Debug("Error: " + this.GetFormattedExcelptionMessage(exc5));
                if (logger.IsInfoEnabled) logger.Info("End SchemaVersion");
                RollbackSavePoint("SchemaVersion");
                return 5.1;
            }
            try
            {
                IDbCommand cmd = CreateIDBCommand();
                // UM_MAPVIEW is the last and newest probe; if it fails, 6.0 is returned.
                cmd.CommandText = "SELECT 1 FROM UM_MAPVIEW WHERE 1=2";
                IDataReader rs = cmd.ExecuteReader();
                // 2012-03-09: It must be realized that this test is done, not only first SELECT-Statement
                do
                {
                } while (rs.Read());
                rs.Close();
                rs.Dispose();
                rs = null;
                cmd.Dispose();
                cmd = null;
            }
            catch (System.Exception exc6)
            {
                if (logger.IsInfoEnabled) logger.Info("Version: 6.0");
                if (logger.IsDebugEnabled) logger.Debug("Error: " + this.GetFormattedExcelptionMessage(exc6));
                if (logger.IsInfoEnabled) logger.Info("End SchemaVersion");
                RollbackSavePoint("SchemaVersion");
                return 6.0;
            }
            // Every probed table and column exists, so the schema is taken to be at
            // CURRENT_VERSION.
            if (logger.IsInfoEnabled) logger.Info("End SchemaVersion");
            RollbackSavePoint("SchemaVersion");
            return CURRENT_VERSION;
        }

        /// <summary>
        /// Returns the stored login as is, an empty string until it is assigned.
        /// </summary>
        internal override string DBLogin()
        {
            return strDBLogin;
        }

        /// <summary>
        /// Returns the stored password as is, an empty string until it is assigned.
        /// </summary>
        internal override string DBPassword()
        {
            return strDBPassword;
        }
    }
}
