/*
 * Sets up user management on one of several database backends, checks that the stored schema is at
 * least the required version, and fixes the logged-in identity. Every constructor runs
 * CreateGeoUserMgmt, which picks a connector from the GeoOLEDB type through GetNewGeoConnector,
 * connects, checks the schema and reads the database account's credentials; the constructor then
 * fills strLogin. DBVersion and DeleteAll call CheckDBConnection before their work and
 * CloseDBConnection after it. Progress goes to GeoProcessing listeners on the thread pool as a
 * percentage of iAnzahl2Process. Group export switches mDBConnector between a source and a target
 * connector, so that shared field decides where calls made through GeoConnector go.
 */
using System;
using System.Collections.Generic;
using log4net;
using DTG.Spreadsheet;
using System.Reflection;
using System.Linq;
using System.Runtime.CompilerServices;

namespace bralemex.UserMgmt
{
    // usermanagement-class, that is necessary to maintain database independence and to provide
    // accessrights for the usage of geoprocessing
    public partial class GeoUserMgmt
    {
        // schema version - defined as internal, because the schemaversion is extracted directy from the current database
        internal const double SCHEMA_VERSION = 10.95;

        /// <summary>
        /// Read and written only through KeepLoggingEntriesPeriode, which does no range check, so
        /// any int, including zero or a negative value, is kept as given.
        /// </summary>
        private int iKeepLoggingEntriesPeriode;

        //Funktionen fuer die Fortschrittsanzeige
        //Anzahl der zu verarbeitenden Fälle pro Schritt.
        private int iAnzahl2Process;  // in Prozent umzurechnen

        /// || Property
        /// get/set: iKeepLoggingEntriesPeriode
        /// value: int
        public int KeepLoggingEntriesPeriode
        {
            get { return iKeepLoggingEntriesPeriode; }
            set { iKeepLoggingEntriesPeriode = value; }
        }

        /// <summary>
        /// The connector used by every call through the GeoConnector property. CreateGeoUserMgmt
        /// sets it first, and Export_Internal_Group later points it at a source or target
        /// connector, where it stays after that method returns.
        /// </summary>
        private GeoConnector mDBConnector;

        // direkter zugriff auf den db-Konnektor
        internal GeoConnector GeoConnector
        {
            get { return (mDBConnector); }
        }

        // Haben sich Daten geändert, die automatisch in die Protokoll-DB geschrieben werden
        // nur intern wahr schalten sonst kommt bDataChanged durcheinander
        internal bool bDataChanged;

        /// || Property
        /// get/set: DataChanged
        /// value: bool (read-only)
        public bool DataChanged
        {
            get { return bDataChanged; }
        }

        /// <summary>
        /// Empty until a constructor succeeds. The login/password constructor stores the caller's
        /// spelling, and the others copy strDBLogin.
        /// </summary>
        private string strLogin = "";

        /// || Property
        /// get: Login
        /// value: string (read-only)
        public string Login
        {
            get { return strLogin; }
        }

        private string strDBLogin = "";
        private string strDBPassword = "";

        /// || Property
        /// get: DBLogin
        /// value: string (read-only)
        public string DBLogin
        {
            get { return strDBLogin; }
        }

        /// || Property
        /// get: IsSuperAdmin
        /// value: bool (read-only)
        public bool IsSuperAdmin
        {
            // String.Equals here is ordinal and case-sensitive. It is true after the constructors
            // that copy strDBLogin. After the login/password constructor it is true only if pLogin
            // had the same case as the database account, because that constructor compares the two
            // ignoring case.
            get { return (strLogin.Equals(strDBLogin)); }
        }

        public event GeoProcessingHandler GeoProcessing;

        //um die Anzahl und Beschreibung der Bearbeitung in den
        //höher liegenden Layern zu bekommen.
        private void Initiate_Processing(int iAnzahlProcessed, int iMainTopicCode, string strMainTopic, int iSubTopicCode, string strSubTopic)
        {
            // With no subscriber, no percentage is computed and nothing is queued.
            if (GeoProcessing != null)
            {
                // The queued work calls the handlers copied here, so subscribing or unsubscribing
                // afterwards does not change which listeners get this report.
                GeoProcessingHandler mHandler = GeoProcessing;
                // A total of zero would divide by zero, so the report is sent as 100 percent.
                if (iAnzahl2Process == 0)
                {
                    // Listeners are called asynchronously on the thread pool.
                    GeoProcessingArgs mArgs = new GeoProcessingArgs(100, iMainTopicCode, strMainTopic, iSubTopicCode, strSubTopic);
                    // Each report is a separate thread-pool item, so listeners run off the
                    // caller's thread and may see reports in a different order than they were
                    // sent.
                    System.Threading.ThreadPool.QueueUserWorkItem(delegate { mHandler(this, mArgs); });
                }
                else
                {
                    // Computed in double and truncated by the cast. For example, 7 of 9 gives
                    // 77.77 and reports 77. Nothing clamps the value, so a count above the total
                    // reports more than 100.
                    GeoProcessingArgs mArgs = new GeoProcessingArgs((int)((double)iAnzahlProcessed * 100 / (double)iAnzahl2Process), iMainTopicCode, strMainTopic, iSubTopicCode, strSubTopic);
                    System.Threading.ThreadPool.QueueUserWorkItem(delegate { mHandler(this, mArgs); });
                }
            }

        }

        private void Processing_Completed(System.IAsyncResult ar)
        {
            if (GeoProcessing != null)
            {
                GeoProcessing.EndInvoke(ar);
            }
        }

        /// <summary>
        /// Uses the database account itself as the logged-in user, so no credentials are compared.
        /// </summary>
        public GeoUserMgmt(GeoOLEDB pGeoOLEDB)
        {
            try
            {
                CreateGeoUserMgmt(pGeoOLEDB, false);
                strLogin = strDBLogin;
            }
            catch (Exception ex)
            {
                // The caller gets no object to close, so the connection is closed here before the
                // exception leaves the constructor.
                CloseDBConnection();
                throw ex;
            }
        }

        /// <summary>
        /// Same as the one-argument constructor, but passes bKeepConnectionAlive on to the
        /// connector.
        /// </summary>
        public GeoUserMgmt(GeoOLEDB pGeoOLEDB, bool bKeepConnectionAlive)
        {
            try
            {
                CreateGeoUserMgmt(pGeoOLEDB, bKeepConnectionAlive);
                strLogin = strDBLogin;
            }
            catch (Exception ex)
            {
                CloseDBConnection();
                throw ex;
            }
        }

        /// <summary>
        /// PostgreSQL and SQLite each get their own connector. MSSQL gets the native connector
        /// unless ForceUseOLEDB is set, and every other type falls back to the OLE DB connector.
        /// The casts require the type tag from Type() to match the actual subclass of pGeoOLEDB.
        /// </summary>
        private static GeoConnector GetNewGeoConnector(GeoUserMgmt pUsermanagement, GeoOLEDB pGeoOLEDB, bool bKeepConnectionAlive, bool bDataFileFirst)
        {
            switch (pGeoOLEDB.Type())
            {
                case GeoOLEDB.GeoOLEDBType.Postgresql:
                    return new PostgresConnector(pUsermanagement, (GeoOLEDBPostgreSQL)pGeoOLEDB, pKeepConnectionAlive: bKeepConnectionAlive);
                case GeoOLEDB.GeoOLEDBType.SQLite:
                    return new SQLiteConnector(pUsermanagement, (GeoOLEDBSQLite)pGeoOLEDB, bKeepConnectionAlive);
                case GeoOLEDB.GeoOLEDBType.MSSQL:
                    if (((GeoOLEDBMSSQL)pGeoOLEDB).ForceUseOLEDB)
                        return new OleDBConnector(pUsermanagement, pGeoOLEDB, bKeepConnectionAlive);
                    else
                        return new MSSQLConnector(pUsermanagement, (GeoOLEDBMSSQL)pGeoOLEDB, pKeepConnectionAlive: bKeepConnectionAlive);
                default:
                    return new OleDBConnector(pUsermanagement, pGeoOLEDB, bKeepConnectionAlive);
            }
        }


        /// <summary>
        /// The order matters here: the connector must exist before Connect, and the schema check
        /// comes before the credentials are read. An empty or outdated database therefore fails
        /// with a GeoException before any login data is taken.
        /// </summary>
        private void CreateGeoUserMgmt(GeoOLEDB pGeoOLEDB, bool bKeepConnectionAlive)
        {
            // Configures log4net from the application's configuration on each construction, before
            // the first log call below.
            log4net.Config.DOMConfigurator.Configure();

            logger.Info("Start Constructor GeoUserMgmt (GeoOLEDB)");
            ExcelWorkbook.SetLicenseCode("YOUR-LICENSE-CODE");
            mDBConnector = GetNewGeoConnector(this, pGeoOLEDB, bKeepConnectionAlive, false);

            // Wildcard comparison is case-insensitive only for MSSQL, and case-sensitive for every
            // other backend.
            if (pGeoOLEDB.Type() == GeoOLEDB.GeoOLEDBType.MSSQL)
            {
                bWildCmpCaseSensitive = false;
            }
            else
            {
                bWildCmpCaseSensitive = true;
            }

            GeoConnector.Connect(); // connect to DataBase

            // check the SchemaVersion
            double SchemaVersion = GeoConnector.SchemaVersion();
            // A schema version of 0 is taken to mean the database holds no user-management
            // objects.
            if (SchemaVersion == 0)
            {
                throw new GeoException(GeoException.A_NO_DATABASEOBJECTS_FOUND);
            }

            if (logger.IsDebugEnabled)
            {
                logger.Debug("necessary SCHEMA_VERSION: " + SCHEMA_VERSION.ToString());
                logger.Debug("current Version: " + SchemaVersion.ToString());
            }

            // Only an older schema is rejected, and a newer one is accepted. For example, the
            // required 10.95 against a stored 10.9 throws, while against 11.0 it passes.
            if (SCHEMA_VERSION > SchemaVersion)
            {
                // Convert.ToString formats with the current culture, so a decimal comma is turned
                // into a dot and the message reads "10.95" under every culture.
                throw new GeoException
                    (GeoException.A_INCOMPATIBLE_VERSION, Convert.ToString(SCHEMA_VERSION).Replace(",", "."), Convert.ToString(SchemaVersion).Replace(",", "."));
            }
            // Kept for the credential check in the login/password constructor and for
            // IsSuperAdmin.
            strDBLogin = GeoConnector.DBLogin();
            strDBPassword = GeoConnector.DBPassword();

            logger.Info("End Constructor GeoUserMgmt");
        }

        /// <summary>
        /// Same as the four-argument constructor with bKeepConnectionAlive set to false.
        /// </summary>
        public GeoUserMgmt(GeoOLEDB pGeoOLEDB, string pLogin, string pPassword) :
            this(pGeoOLEDB, pLogin, pPassword, false)
        {
        }

        /// <summary>
        /// Accepts only the database account itself. The name is compared ignoring case and the
        /// password exactly. Any mismatch throws: A_USERNAME_REQIRED for an empty name,
        /// U_INVALID_PASSWORD otherwise. The finally block closes the connection on success and
        /// failure alike.
        /// </summary>
        public GeoUserMgmt(GeoOLEDB pGeoOLEDB, string pLogin, string pPassword, bool bKeepConnectionAlive)
        {
            try
            {
                CreateGeoUserMgmt(pGeoOLEDB, bKeepConnectionAlive);
                logger.Debug("DBLogin: " + strDBLogin);
                logger.Debug("pLogin: " + pLogin);
                logger.Debug("DBPassword: ********");
                logger.Debug("pPassword: ********");
                // The login matches the database account ignoring case. The password check
                // is case-sensitive.
                if ((strDBLogin.ToUpper().Equals(pLogin.ToUpper()))
                    && (strDBPassword.Equals(pPassword)))
                {
                    // Stores the name as the caller typed it rather than strDBLogin, which affects
                    // the case-sensitive IsSuperAdmin.
                    strLogin = pLogin;
                    if (logger.IsDebugEnabled)   // only do this if necessary!!!
                    {
                        logger.Debug("User identified by equal username/pwd as DB-User");
                    }
                    // Returning from inside try still runs the finally block, so the connection is
                    // closed on this path too.
                    return;
                }
                else
                {
                    // Reached when either the name or the password differs. An empty name is
                    // reported apart from a wrong one.
                    if (pLogin.Equals(""))
                    {
                        if (logger.IsErrorEnabled)
                        {
                            logger.Error("no Username entered for Subadmin");
                        }
                        throw new GeoException(GeoException.A_USERNAME_REQIRED);
                    }
                    else
                    {
                        if (logger.IsErrorEnabled)
                        {
                            logger.Error("tried to login via obsolete internal user-Tables");
                        }
                        // Ends here both for a non-empty name that does not match and for a
                        // matching name with a wrong password.
                        throw new GeoException(GeoException.U_INVALID_PASSWORD, pLogin);
                    }
                }
            }
            finally
            {
                CloseDBConnection();
            }
        }


        // ====================== start of "configuration" commands =============================

        // get Version number
        public static string GetVersion()
        {
            // Static, so the version can be read without any database connection.
            return Assembly.GetExecutingAssembly().GetName().Version.ToString().Replace(",", ".");
        }

        // get DLL-Version (read-only)
        public string Version
        {
            // GetType() gives the runtime type, so for a subclass in another assembly this reports
            // that assembly's version, unlike the static GetVersion.
            get { return GetType().Assembly.GetName().Version.ToString().Replace(",", "."); }
        }

        // reads Version-Info out of the database (read-only)
        public string DBVersion
        {
            get
            {
                try
                {
                    // open database, if it is not already opened
                    CheckDBConnection();

                    double SchemaVersion = GeoConnector.SchemaVersion();
                    // "##.000" always gives three decimals, so 10.95 becomes "10.950". Cultures
                    // with a decimal comma produce "10,950", which Replace turns back into a dot.
                    return SchemaVersion.ToString("##.000").Replace(",", ".");
                }
                finally
                {
                    // Runs whether or not the schema read threw.
                    CloseDBConnection();
                }
            }
        }

        public void Export(GeoOLEDB pGeoOLEDB, GeoOLEDB pTargetOleDB)
        {
            Export_Internal(pTargetOleDB, true, null);
        }

        public void Export(GeoOLEDB pTargetOleDB, GeoExportReplacements pExportReplacements)
        {
            Export_Internal(pTargetOleDB, true, pExportReplacements);
        }

        /// <summary>
        /// Works in two modes. With ReplaceSubstrings, every occurrence is replaced: original "dev"
        /// with target "prod" turns "devdb_dev" into "proddb_prod". Without it, the whole value
        /// must equal OriginalString exactly, case included, before it is swapped. In substring
        /// mode, an empty OriginalString makes String.Replace throw ArgumentException.
        /// </summary>
        private string GetReplaceString(string strContent, GeoExportReplacementItem mItem)
        {
            if (mItem.ReplaceSubstrings)
            {
                return strContent.Replace(mItem.OriginalString, mItem.TargetString);
            }
            else
            {
                if (strContent.Equals(mItem.OriginalString))
                {
                    return mItem.TargetString;
                }
                else
                {
                    return strContent;
                }
            }
        }

        // UM löschen
        public void DeleteAll()
        {
            // write to action log
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start DeleteAll");
            }

            try
            {
                // open database, if it is not already opened
                CheckDBConnection();

                DeleteAllFromDB("");
            }
            finally
            {
                CloseDBConnection();   // if we have a lock on the db - remove it!!
            }

            // write to action log
            if (logger.IsDebugEnabled)
            {
                // Reached only if the deletion did not throw, since an exception passes through
                // the finally block and skips this log.
                logger.Debug("End DeleteAll");
            }
        }

        internal void DeleteAllFromDB(String strDatabase)
        {
            // write to action log
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start DeleteAllFromDB");
            }

            // Runs on whichever connector mDBConnector holds right now, which may be one that
            // Export_Internal_Group switched to.
            mDBConnector.DeleteAll();

            // write to action log
            if (logger.IsDebugEnabled)
            {
                logger.Debug("End DeleteAllFromDB");
            }
        }

        /// <summary>
        /// Applies the items in array order to the entry in place, so a later item sees the text
        /// left by earlier ones. A data source can have its name changed, and an SDE source also
        /// its database, instance, server and username. A map can have only its name changed, and
        /// any other GeoObject is left as it is.
        /// </summary>
        private void DoExportReplacements(GeoExportReplacements pExportReplacements, GeoObject mEntry)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start DoExportReplacements");
            }

            GeoExportReplacementItem[] oExportReplacements = pExportReplacements.Items;

            if (mEntry is GeoDataSource)
            {
                GeoDataSource mGeoDataSource = ((GeoDataSource)mEntry);
                for (Int32 i = 0; i < oExportReplacements.Length; i++)
                {
                    if ((oExportReplacements[i].ReplacementType == GeoExportReplacementItem.GeoExportReplacementType.UM_DATASOURCE_NAME) ||
                        (oExportReplacements[i].ReplacementType == GeoExportReplacementItem.GeoExportReplacementType.ALL))
                    {
                        mGeoDataSource.Name = GetReplaceString(mGeoDataSource.Name, oExportReplacements[i]);
                    }
                    switch (mGeoDataSource.DataSourceType)
                    {
                        // SHAPE and JDBC sources have no field beyond the name that is rewritten
                        // here.
                        case GeoDataSourceType.SHAPE:
                            //kein Passwort
                            break;
                        case GeoDataSourceType.JDBC:
                            //kein Passwort
                            break;
                        case GeoDataSourceType.PGDB:
                            ((GeoDataSourcePGDB)mGeoDataSource).Username = GetReplaceString(((GeoDataSourcePGDB)mGeoDataSource).Username, oExportReplacements[i]);
                            //Passwort gibt es nich
                            break;
                        // Each SDE field has its own ReplacementType, so one item rewrites a
                        // single field, or all four when its type is ALL.
                        case GeoDataSourceType.SDE:
                            if ((oExportReplacements[i].ReplacementType == GeoExportReplacementItem.GeoExportReplacementType.UM_DATASOURCE_DATABASENAME) ||
                                (oExportReplacements[i].ReplacementType == GeoExportReplacementItem.GeoExportReplacementType.ALL))
                            {
                                ((GeoDataSourceSDE)mGeoDataSource).Database = GetReplaceString(((GeoDataSourceSDE)mGeoDataSource).Database, oExportReplacements[i]);
                            }
                            if ((oExportReplacements[i].ReplacementType == GeoExportReplacementItem.GeoExportReplacementType.UM_DATASOURCE_INSTANCE) ||
                                (oExportReplacements[i].ReplacementType == GeoExportReplacementItem.GeoExportReplacementType.ALL))
                            {
                                ((GeoDataSourceSDE)mGeoDataSource).Instance = GetReplaceString(((GeoDataSourceSDE)mGeoDataSource).Instance, oExportReplacements[i]);
                            }
                            if ((oExportReplacements[i].ReplacementType == GeoExportReplacementItem.GeoExportReplacementType.UM_DATASOURCE_SERVER) ||
                                (oExportReplacements[i].ReplacementType == GeoExportReplacementItem.GeoExportReplacementType.ALL))
                            {
                                ((GeoDataSourceSDE)mGeoDataSource).Server = GetReplaceString(((GeoDataSourceSDE)mGeoDataSource).Server, oExportReplacements[i]);
                            }
                            if ((oExportReplacements[i].ReplacementType == GeoExportReplacementItem.GeoExportReplacementType.UM_DATASOURCE_USERNAME) ||
                                (oExportReplacements[i].ReplacementType == GeoExportReplacementItem.GeoExportReplacementType.ALL))
                            {
                                ((GeoDataSourceSDE)mGeoDataSource).Username = GetReplaceString(((GeoDataSourceSDE)mGeoDataSource).Username, oExportReplacements[i]);
                            }
                            break;
                    }
                }
            }
            else if (mEntry is GeoMap)
            {
                // Only items of type UM_SERVICE_NAME or ALL change a map's name.
                for (Int32 i = 0; i < oExportReplacements.Length; i++)
                {
                    if ((oExportReplacements[i].ReplacementType == GeoExportReplacementItem.GeoExportReplacementType.UM_SERVICE_NAME) ||
                        (oExportReplacements[i].ReplacementType == GeoExportReplacementItem.GeoExportReplacementType.ALL))
                    {
                        ((GeoMap)mEntry).Name = GetReplaceString(((GeoMap)mEntry).Name, oExportReplacements[i]);
                    }
                }
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("End DoExportReplacements");
            }
        }

        /// <summary>
        /// Writes a group to the target only after its parent chain, so each parent is written
        /// first. GroupGUIDs holds the GUIDs already written, so a group reached again, as a parent
        /// or directly, is skipped. The ref list is shared across all calls of one export.
        /// </summary>
        private void Export_Internal_Group(GeoGroup mEntry, GeoConnector mSourceConnector, GeoConnector mTargetConnector, ref IList<String> GroupGUIDs)
        {
            if (GroupGUIDs.Contains(mEntry.GUID))
            {
                return;
            }
            // Points the shared connector at the source before the parent and the group's members
            // are looked up.
            mDBConnector = mSourceConnector;
            if (!String.IsNullOrEmpty(mEntry.ParentGroupGUID))
            {
                if (!GroupGUIDs.Contains(mEntry.ParentGroupGUID))
                {
                    // Recursion reaches the root first, so ancestors are written before their
                    // descendants.
                    Export_Internal_Group(mEntry.ParentGroup, mSourceConnector, mTargetConnector, ref GroupGUIDs);
                }
            }
            IDictionary<String, GeoUser> olUsersInGroup = mSourceConnector.FindGeoUsers("", "", "", "", mEntry.GUID, true);
            IDictionary<String, GeoProject> olProjects = mSourceConnector.FindGeoProjects("", "", "", "", mEntry.GUID, true, GeoProjectPermissionType.GeoProjectGroup);
            // From here on the shared connector is the target, and it stays so for the caller
            // after this method returns.
            mDBConnector = mTargetConnector;
            // Marked Changed before DBWrite, whatever state the group had in the source.
            mEntry.State = GeoObject.GeoObjectState.Changed;
            mEntry.DBWrite();
            // Recorded right after the write, so later calls for this group, whether direct or as
            // a parent, return at the first check.
            GroupGUIDs.Add(mEntry.GUID);
            // Users and projects read from the source are attached only after the group itself has
            // been written to the target.
            foreach (GeoUser mUser in olUsersInGroup.Values)
            {
                mEntry.AppendUser(mUser);
            }
            foreach (GeoProject mProject in olProjects.Values)
            {
                mEntry.AppendProject(mProject);
            }
        }


    }
}
