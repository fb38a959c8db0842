/*
 * Adapts a shared connector base to SQLite. It opens and closes a System.Data.SQLite connection,
 * turns OleDbType codes into SQLite parameters, and builds the column and value lists for
 * parameterized UPDATE and INSERT statements. Callers reach the database through CheckDBConnection
 * or Connect, which open on demand with up to five attempts, switch on foreign-key enforcement and
 * count open connections in the shared iCURRENT_CONNECTIONS. The AddUpdateField and AddInsertField
 * helpers append SQL fragments to caller-owned StringBuilders and add the matching parameter in
 * the same call, so text and parameters stay in step. The transaction and savepoint hooks here
 * only log or do nothing.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Data.OleDb;
using System.Reflection;

using log4net;



namespace bralemex.UserMgmt
{
    /// <summary>
    /// Holds one SQLite connection per instance; whether that connection survives CloseDBConnection
    /// depends on the base's KeepConnectionAlive flag.
    /// </summary>
    internal class SQLiteConnector : GeoSQLConnector
    {
        /// <summary>
        /// One log4net logger per class, named after the declaring type found by reflection; most
        /// calls test the level first, so message strings are only built when that level is on.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The live connection, or null before the first open and after CloseDBConnection or
        /// Dispose; every mConn() call reads this field.
        /// </summary>
        private SQLiteConnection mSQLiteConn;
        /// <summary>
        /// Returned by mTransaction and passed into every new command; nothing in this class
        /// assigns it, so it holds null here.
        /// </summary>
        private SQLiteTransaction mSQLiteTransaction;


        protected override IDbTransaction mTransaction()
        {
            return mSQLiteTransaction;
        }

        protected override IDbConnection mConn()
        {
            return mSQLiteConn;
        }

        internal SQLiteConnector(GeoUserMgmt pUserMgmt, GeoOLEDB pGeoOLEDB, bool pKeepConnectionAlive)
        {
            if (logger.IsInfoEnabled) logger.Info("Start constructor SQLiteConnector");

            //Parameter für die Connection belegen
            Initialize(pUserMgmt, pGeoOLEDB, pKeepConnectionAlive);

            logger.Info("End constructor SQLiteConnector");
        }

        /// <summary>
        /// Standard dispose pattern: releases the connection now and tells the garbage collector
        /// the finalizer has nothing left to do.
        /// </summary>
        public override void Dispose()
        {
            Dispose(true); //I am calling you from Dispose, it's safe
            GC.SuppressFinalize(this); //Hey, GC: don't bother calling finalize later
        }

        /// <summary>
        /// With disposing true, closes, disposes and drops the connection, each step in its own
        /// try, so a failure is only logged at debug level and the next step still runs.
        /// iCURRENT_CONNECTIONS is not decremented here, unlike in CloseDBConnection. With false
        /// nothing happens, since the connection is a managed object that may already have been
        /// finalized.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && mConn() != null)
            {
                try
                {
                    mConn().Close();
                }
                catch (Exception ex)
                {
                    if (logger.IsDebugEnabled) logger.Debug("Error in Dispose->close", ex);
                }

                try
                {
                    mConn().Dispose();
                }
                catch (Exception ex)
                {
                    if (logger.IsDebugEnabled) logger.Debug("Error in Dispose->Dispose", ex);
                }

                try
                {
                    mSQLiteConn = null;
                }
                catch (Exception ex)
                {
                    if (logger.IsDebugEnabled) logger.Debug("Error in Dispose->null", ex);
                }
            }
        }

        ~SQLiteConnector()
        {
            Dispose(false); //I'm being called from the finalizer: do not take part in any destruction
        }

        /// <summary>
        /// The command is tied to whatever connection and transaction the fields hold at creation
        /// time, so a command created before a reconnect keeps the old connection.
        /// </summary>
        protected override IDbCommand CreateIDBCommand()
        {
            return new SQLiteCommand("", mSQLiteConn, mSQLiteTransaction);
        }

        protected override IDbCommand CreateIDBCommand(string cmdText)
        {
            return new SQLiteCommand(cmdText, mSQLiteConn, mSQLiteTransaction);
        }

        /// <summary>
        /// Forwards with bLikeStatement set to false.
        /// </summary>
        protected override object CreateIDBParameter(string pName, OleDbType pType, int pLength, string pValue)
        {
            return CreateIDBParameter(pName, pType, pLength, pValue, false);
        }

        /// <summary>
        /// Maps VarChar to String, Double to Double, Integer to Int32 and BigInt to Int64, and
        /// throws a plain Exception for any other OleDbType. pLength becomes the parameter size.
        /// The value stays the string passed in; the DbType only declares how it is typed.
        /// </summary>
        protected override object CreateIDBParameter(string pName, OleDbType pType, int pLength, string pValue, Boolean bLikeStatement)
        {
            DbType DBType = DbType.String;

            if (pType == OleDbType.VarChar)
            {
                //nothing because default is DbType.String! DBType = DbType.String
            }
            else if (pType == OleDbType.Double)
            {
                DBType = DbType.Double;
            }
            else if (pType == OleDbType.Integer)
            {
                DBType = DbType.Int32;
            }
            else if (pType == OleDbType.BigInt)
            {
                DBType = DbType.Int64;
            }
            else
            {
                throw new Exception("DBType in CreateIDBParameter not defined: " + pType.ToString());
            }
            return new SQLiteParameter(pName, DBType, pLength) { Value = pValue };
        }

        /// <summary>
        /// Same mapping as the string overload; the add-field helpers use it to bind DBNull.Value
        /// when a text value is empty.
        /// </summary>
        protected override object CreateIDBParameter(string pName, OleDbType pType, int pLength, DBNull pValue)
        {
            DbType DBType = DbType.String;

            if (pType == OleDbType.VarChar)
            {
                //nothing because default is DbType.String! DBType = DbType.String
            }
            else if (pType == OleDbType.Double)
            {
                DBType = DbType.Double;
            }
            else if (pType == OleDbType.Integer)
            {
                DBType = DbType.Int32;
            }
            else if (pType == OleDbType.BigInt)
            {
                DBType = DbType.Int64;
            }
            else
            {
                throw new Exception("DBType in CreateIDBParameter not defined: " + pType.ToString());
            }
            return new SQLiteParameter(pName, DBType, pLength) { Value = pValue };
        }

        /// <summary>
        /// Same mapping without a size; the double is bound as given.
        /// </summary>
        protected override object CreateIDBParameter(string pName, OleDbType pType, double pValue)
        {
            DbType DBType = DbType.String;

            if (pType == OleDbType.VarChar)
            {
                //nothing because default is DbType.String! DBType = DbType.String
            }
            else if (pType == OleDbType.Double)
            {
                DBType = DbType.Double;
            }
            else if (pType == OleDbType.Integer)
            {
                DBType = DbType.Int32;
            }
            else if (pType == OleDbType.BigInt)
            {
                DBType = DbType.Int64;
            }
            else
            {
                throw new Exception("DBType in CreateIDBParameter not defined: " + pType.ToString());
            }
            return new SQLiteParameter(pName, DBType) { Value = pValue };
        }

        /// <summary>
        /// Receives every call whose value is boxed or null, including DBNull.Value and the null
        /// from the update helpers. DBTimeStamp is the one extra case here. A non-null value must
        /// then be a DateTime, or the cast throws, and it is replaced by the result of
        /// GeoUser.DateTimeToUnixTimestamp, bound as Int64; null stays null.
        /// </summary>
        protected override object CreateIDBParameter(string pName, OleDbType pType, object pValue)
        {
            DbType DBType = DbType.String;

            if (pType == OleDbType.VarChar)
            {
               //nothing because default is DbType.String! DBType = DbType.String
            }
            else if (pType == OleDbType.Double)
            {
                DBType = DbType.Double;
            }
            else if (pType == OleDbType.Integer)
            {
                DBType = DbType.Int32;
            }
            else if (pType == OleDbType.BigInt)
            {
                DBType = DbType.Int64;
            }
            else if (pType == OleDbType.DBTimeStamp)
            {
                if (pValue != null)
                    pValue = GeoUser.DateTimeToUnixTimestamp((DateTime?)pValue);

                DBType = DbType.Int64;
            }
            else
            {
                throw new Exception("DBType in CreateIDBParameter not defined: " + pType.ToString());
            }
            return new SQLiteParameter(pName, DBType) { Value = pValue };
        }

        /// <summary>
        /// Accepts only VarChar, Double and Integer; BigInt throws here, unlike in the other
        /// overloads. The Boolean add-field helpers land here with 1 or 0 and OleDbType.Double, so
        /// true is bound as 1 with DbType.Double.
        /// </summary>
        protected override object CreateIDBParameter(string pName, OleDbType pType, int pValue)
        {
            DbType DBType = DbType.String;

            if (pType == OleDbType.VarChar)
            {
                //nothing because default is DbType.String! DBType = DbType.String
            }
            else if (pType == OleDbType.Double)
            {
                DBType = DbType.Double;
            }
            else if (pType == OleDbType.Integer)
            {
                DBType = DbType.Int32;
            }
            else
            {
                throw new Exception("DBType in CreateIDBParameter not defined: " + pType.ToString());
            }
            return new SQLiteParameter(pName, DBType) { Value = pValue };
        }

        /// <summary>
        /// Logs the SQL text and each parameter's name, DbType and value, with a null value shown
        /// as empty text. The loop casts every parameter to SQLiteParameter, so a command holding
        /// another parameter type throws InvalidCastException while debug logging is on.
        /// </summary>
        protected override void LogOLEDBDebug(ref IDbCommand mCommand)
        {
            if (logger.IsDebugEnabled)
            {
                if (mCommand != null)
                {
                    logger.Debug("SQL:" + mCommand.CommandText);
                    foreach (SQLiteParameter p in mCommand.Parameters)
                    {
                        logger.Debug(p.ParameterName + "  (" + p.DbType + "): " + (p.Value == null ? "" : p.Value.ToString()));
                    }
                }
            }
        }

        /// <summary>
        /// Called by CheckDBConnection. Each successful attempt creates a connection, opens it,
        /// turns on foreign keys and increments iCURRENT_CONNECTIONS. In keep-alive mode an
        /// existing connection whose state is Open is reused, and then nothing is opened or
        /// counted.
        /// </summary>
        private void OpenConnection()
        {
            if (logger.IsInfoEnabled) logger.Info("Start OpenConnection");

            // Without keep-alive, every call builds a new connection from strConnectionString.
            if (KeepConnectionAlive == false)
            {
                int iCount1 = 0;
                Boolean bok = false;
                try
                {
                    // At most five attempts: iCount1 runs from 1 to 5, and the fifth failure
                    // throws before the loop condition could allow a sixth.
                    while (!bok && iCount1 <= 5)
                    {
                        try
                        {
                            iCount1++;

                            if (logger.IsDebugEnabled) logger.Debug(iCount1 + ". time to connect to " + strConnectionStringWithoutLogonCredentials + " ...");

                            if (!bok)
                            {
                                mSQLiteConn = new SQLiteConnection(strConnectionString);

                                mConn().Open();

                                // BeginTransaction only logs in this class, so this call opens no
                                // transaction.
                                BeginTransaction();

                                //Forign key constraints müssen für jede Session aktiviert werden.
                                //siehe https://www.sqlite.org/pragma.html#pragma_foreign_keys  
                                IDbCommand CmdF = CreateIDBCommand("PRAGMA foreign_keys = ON");  //safely hard coded, no changing variables within
                                CmdF.Connection = mConn();
                                CmdF.ExecuteNonQuery();

                                // Counts successful opens; CloseDBConnection only closes while
                                // this count is above zero.
                                iCURRENT_CONNECTIONS++;

                                bok = true;
                            }

                            if (logger.IsDebugEnabled) logger.Debug("Connect to '" + strConnectionStringWithoutLogonCredentials + "' successful");

                        }
                        catch (SQLiteException e1)
                        {
                            //warte für einen kurzen Moment, damit die mit zunehmenden Anzahl der Versuche steigende 
                            // Fehlermeldung die Datenbank nicht überlasten
                            System.Threading.Thread.Sleep(100 * iCount1);

                            // The wait grows by 100 ms per attempt: 100, 200, 300, 400 and 500 ms,
                            // 1.5 s in total by the time the fifth failure is thrown. The
                            // exception object is built on each failure but thrown only on the
                            // fifth, with the credential-free connection string and the last
                            // SQLite message.
                            GeoException ge = new GeoException(GeoException.A_SQLITE_CONNECTION_ERROR, strConnectionStringWithoutLogonCredentials, e1.Message);
                            if (iCount1 == 5)
                            {
                                throw ge;
                            }
                        }
                    }
                }
                catch (System.InvalidOperationException e)
                {
                    // An InvalidOperationException is not retried; it is reported at once as a
                    // SQLite connection error.
                    throw new GeoException(
                        GeoException.A_SQLITE_CONNECTION_ERROR,
                        strConnectionStringWithoutLogonCredentials,
                        e.Message);
                }
            }
            else
            {
                // Keep-alive branch: same retry scheme, but an already open connection ends the
                // loop without reconnecting.
                int iCount2 = 0;
                Boolean bok = false;
                try
                {
                    while (!bok && iCount2 <= 5)
                    {
                        try
                        {
                            iCount2++;

                            if (logger.IsDebugEnabled) logger.Debug(iCount2 + ". time ...");

                            // A connection that exists but is not Open, for example Closed or
                            // Broken, is replaced by a new one below.
                            if (mConn() != null)
                            {
                                if (logger.IsDebugEnabled) logger.Debug("Connection still available...");
                                if (mConn().State == ConnectionState.Open)
                                {
                                    if (logger.IsDebugEnabled) logger.Debug("State: Open");
                                    bok = true;
                                }
                                else
                                {
                                    if (logger.IsDebugEnabled) logger.Debug("State: " + mConn().State);
                                }
                            }

                            if (bok == false)
                            {
                                mSQLiteConn = new SQLiteConnection(strConnectionString);

                                mConn().Open();

                                BeginTransaction();

                                //Forign key constraints müssen für jede Session aktiviert werden.
                                //siehe https://www.sqlite.org/pragma.html#pragma_foreign_keys  
                                IDbCommand CmdF = CreateIDBCommand("PRAGMA foreign_keys = ON");  //safely hard coded, no changing variables within
                                CmdF.Connection = mConn();
                                CmdF.ExecuteNonQuery();

                                iCURRENT_CONNECTIONS++;

                                bok = true;
                            }

                            if (logger.IsDebugEnabled) logger.Debug("Connect to '" + strConnectionStringWithoutLogonCredentials + "' successful");

                        }
                        catch (SQLiteException e1)
                        {
                            //warte für einen kurzen Moment, damit die mit zunehmenden Anzahl der Versuche steigende 
                            // Fehlermeldung die Datenbank nicht überlasten
                            System.Threading.Thread.Sleep(100 * iCount2);

                            // Unlike in the first branch, this exception carries the SQLite
                            // message and the original exception instead of the connection string;
                            // the back-off of 100 to 500 ms and the five attempts are the same.
                            GeoException ge = new GeoException(GeoException.A_SQLITE_CONNECTION_ERROR, e1.Message, e1);
                            if (iCount2 == 5)
                            {
                                throw ge;
                            }
                        }
                    }
                }
                catch (System.InvalidOperationException e)
                {
                    // Here an InvalidOperationException is reported with the A_OLEDB_NOT_INSTALLED
                    // code, not the connection-error code used in the other branch.
                    throw new GeoException(
                        GeoException.A_OLEDB_NOT_INSTALLED,
                        strConnectionStringWithoutLogonCredentials,
                        e.Message);
                }
            }
            if (logger.IsDebugEnabled) logger.Debug("Anzahl Connections: " + iCURRENT_CONNECTIONS.ToString());

            if (logger.IsInfoEnabled) logger.Info("End OpenConnection");
        }


        /// <summary>
        /// A SQLiteException yields its numeric ErrorCode, a hyphen, then its Message; any other
        /// exception yields its Message alone.
        /// </summary>
        protected override String GetFormattedExcelptionMessage(Exception exc)
        {
            if (exc is SQLiteException)
            {
                return ((SQLiteException)exc).ErrorCode + "-" + exc.Message;
            }

            return exc.Message; //in this case there should be no exceptionMessage beyond this exception
        }

        /// <summary>
        /// Returns false for every exception, so no SQLite error is classed as a unique-constraint
        /// violation by this method.
        /// </summary>
        protected override Boolean isUniqueConstraintError(Exception mEx)
        {
            return false;
        }

        /// <summary>
        /// Returns false for every exception, so no SQLite error is classed as a foreign-key
        /// violation by this method.
        /// </summary>
        protected override Boolean isForeignKeyConstraintError(Exception mEx)
        {
            return false;
        }

        /// <summary>
        /// Opens only when there is no connection or its state is Closed or Broken; Open and the
        /// busy states Connecting, Executing and Fetching leave it untouched.
        /// </summary>
        internal override void CheckDBConnection()
        {
            if (mConn() == null)
            {
                OpenConnection();
            }
            else if (mConn().State == ConnectionState.Closed ||
                     mConn().State == ConnectionState.Broken)
            {
                OpenConnection();
            }
        }

        /// <summary>
        /// Closes according to KeepConnectionAlive, without forcing.
        /// </summary>
        internal override void CloseDBConnection()
        {
            CloseDBConnection(false);        
        }

        /// <summary>
        /// Closes when keep-alive is off, or when it is on and closing is forced; otherwise only an
        /// info line is written.
        /// </summary>
        internal override void CloseDBConnection(Boolean bForceClosingConnection)
        {
            if (logger.IsInfoEnabled) logger.Info("Start CloseDBConnection");

            // CloseConnection kann wie folgt gesteutert werden:
            //
            // KeepConnectionAlive |  bForceClosingConnection  | Ergebnis
            // --------------------+---------------------------+----------
            //         true        |            false          |   nothing
            //         true        |            true           |     close
            //         false       |            xxx            |     close

            if (KeepConnectionAlive == false ||
                (KeepConnectionAlive == true & bForceClosingConnection == true))
            {
                try
                {
                    // With a count of zero the close path is skipped, even if a connection object
                    // exists. Close and the decrement come first. A failure in Close skips the
                    // decrement and surfaces as GeoException C_DISCONNECT_FAILED, whether it was a
                    // SQLiteException or any other exception; failures in Dispose are only logged.
                    if (iCURRENT_CONNECTIONS > 0)
                    {
                        mConn().Close();

                        iCURRENT_CONNECTIONS--;
                      
                        try
                        {
                            mConn().Dispose();
                        }
                        catch (Exception exp)
                        {
                            if (logger.IsDebugEnabled) logger.Debug("Disposing in CloseDBConnection with " , exp);
                        }
                        
                        try
                        {
                            mSQLiteConn = null;
                        }
                        catch (Exception exp)
                        {
                            if (logger.IsDebugEnabled) logger.Debug("Nullin in CloseDBConnection with " ,exp);
                        }

                        if (logger.IsDebugEnabled) logger.Debug("Disconnect successful");
                    }
                }
                catch (SQLiteException e)
                {
                    throw new GeoException(
                        GeoException.C_DISCONNECT_FAILED,
                        e);
                }
                catch (Exception e1)
                {
                    throw new GeoException(
                        GeoException.C_DISCONNECT_FAILED,
                        e1);
                }
            }
            else if (logger.IsInfoEnabled)
            {
                logger.Info("nothing closed because of Parameter KeepConnectionAlive");
            }

            // When the base's strGeoOLEDBType is "MSACCESS", a full garbage collection is forced
            // on every call, whether or not anything was closed.
            if (strGeoOLEDBType.Equals("MSACCESS"))
            {
                GC.Collect();
            }

            if (logger.IsDebugEnabled) logger.Debug("Anzahl Connections: " + iCURRENT_CONNECTIONS.ToString());

            if (logger.IsInfoEnabled) logger.Info("End CloseDBConnection");
        }

        /// <summary>
        /// Ensures a connection through CheckDBConnection, then logs its settings at debug level.
        /// Those lines read mConn() and cast it to SQLiteConnection, so they rely on
        /// CheckDBConnection having left a connection in place.
        /// </summary>
        internal override void Connect()
        {
            if (logger.IsInfoEnabled) logger.Info("Start Connect");

            CheckDBConnection();
            if (logger.IsDebugEnabled)
            {
                logger.Debug("ConnectionString: " + strConnectionStringWithoutLogonCredentials);
                logger.Debug("ConnectionTimeOut: " + mConn().ConnectionTimeout.ToString());
                logger.Debug("Database: " + mConn().Database);
                logger.Debug("DataSource: " + ((SQLiteConnection)mConn()).DataSource);
                logger.Debug("DefaultTimeout: " + ((SQLiteConnection)mConn()).DefaultTimeout.ToString());
                logger.Debug("ServerVersion: " + ((SQLiteConnection)mConn()).ServerVersion);
                logger.Debug("State: " + mConn().State);
            }            

            if (logger.IsInfoEnabled) logger.Info("End Connect");
        }

        /// <summary>
        /// Adds the field only when the new text differs from the original, using ordinal,
        /// case-sensitive Equals. Fragments are comma-joined into the SET list: after NAME and then
        /// EMAIL the builder holds "NAME= :P_NAME,EMAIL= :P_EMAIL", with the parameters added in
        /// the same order. An empty string is written as NULL, not as empty text.
        /// </summary>
        protected override void AddUpdateField(IDbCommand mCommand, ref System.Text.StringBuilder strSQL, String pFieldName, int iLength, string pFieldValue, string pFieldValueOrig)
        {
            if (pFieldValue.Equals(pFieldValueOrig))
            {
                if (logger.IsDebugEnabled) logger.Debug("AddUpdateField: " + pFieldName + " nothing done because Value not changed");
            }
            else
            {
                if (logger.IsDebugEnabled) logger.Debug("AddUpdateField: " + pFieldName + " - " + pFieldValue);

                if (strSQL.Length > 0)
                {
                    strSQL.Append(",");
                }
                strSQL.Append(pFieldName).Append("= :P_" + pFieldName);

                if (pFieldValue.Equals(""))
                {
                    mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.VarChar, iLength, DBNull.Value)); //DB-Parameter
                }                
                else
                {
                    mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.VarChar, iLength, pFieldValue)); //DB-Parameter
                }
            }
        }

        /// <summary>
        /// Exact double comparison: any difference, even a rounding difference, writes the field.
        /// </summary>
        protected override void AddUpdateField(IDbCommand mCommand, ref System.Text.StringBuilder strSQL, String pFieldName, double pFieldValue, double pFieldValueOrig)
        {
            if (pFieldValue != pFieldValueOrig)
            {
                if (strSQL.Length > 0)
                {
                    strSQL.Append(",");
                }
                strSQL.Append(pFieldName).Append("= :P_" + pFieldName);
                mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Double, pFieldValue)); //DB-Parameter
            }
        }

        protected override void AddUpdateField(IDbCommand mCommand, ref System.Text.StringBuilder strSQL, String pFieldName, int pFieldValue, int pFieldValueOrig)
        {
            AddUpdateField(mCommand, ref strSQL, pFieldName, pFieldValue, pFieldValueOrig, false);
        }

        /// <summary>
        /// With b0IsNull true, a changed value of 0 is written as NULL; with false, 0 is written as
        /// a number. The cast to object routes both cases to the object overload of
        /// CreateIDBParameter.
        /// </summary>
        protected override void AddUpdateField(IDbCommand mCommand, ref System.Text.StringBuilder strSQL, String pFieldName, int pFieldValue, int pFieldValueOrig, Boolean b0IsNull)
        {
            if (pFieldValue != pFieldValueOrig)
            {
                if (strSQL.Length > 0)
                {
                    strSQL.Append(",");
                }
                strSQL.Append(pFieldName).Append("= :P_" + pFieldName);

                if (pFieldValue == 0 & b0IsNull == true)
                    mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Integer, (object)null)); //DB-Parameter
                else
                    mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Integer, (object)pFieldValue)); //DB-Parameter
            }
        }

        /// <summary>
        /// Same rules as the int version, with the value typed as Int64.
        /// </summary>
        protected override void AddUpdateField(IDbCommand mCommand, ref System.Text.StringBuilder strSQL, String pFieldName, Int64 pFieldValue, Int64 pFieldValueOrig, Boolean b0IsNull)
        {
            if (pFieldValue != pFieldValueOrig)
            {
                if (strSQL.Length > 0)
                {
                    strSQL.Append(",");
                }
                strSQL.Append(pFieldName).Append("= :P_" + pFieldName);

                if (pFieldValue == 0 & b0IsNull == true)
                    mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.BigInt, (object)null)); //DB-Parameter
                else
                    mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.BigInt, (object)pFieldValue)); //DB-Parameter
            }
        }

        /// <summary>
        /// Goes to the object overload, which stores the DateTime as a Unix timestamp in an Int64
        /// parameter.
        /// </summary>
        protected override void AddUpdateField(IDbCommand mCommand, ref System.Text.StringBuilder strSQL, String pFieldName, DateTime pFieldValue, DateTime pFieldValueOrig)
        {
            if (pFieldValue != pFieldValueOrig)
            {
                if (strSQL.Length > 0)
                {
                    strSQL.Append(",");
                }
                strSQL.Append(pFieldName).Append("= :P_" + pFieldName);
                mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.DBTimeStamp, pFieldValue)); //DB-Parameter
            }
        }

        /// <summary>
        /// The Boolean is written as 1 or 0 and bound with DbType.Double.
        /// </summary>
        protected override void AddUpdateField(IDbCommand mCommand, ref System.Text.StringBuilder strSQL, String pFieldName, Boolean pFieldValue, Boolean pFieldValueOrig)
        {
            if (pFieldValue != pFieldValueOrig)
            {
                if (strSQL.Length > 0)
                {
                    strSQL.Append(",");
                }
                strSQL.Append(pFieldName).Append("= :P_" + pFieldName);
                mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Double, pFieldValue == true ? 1 : 0)); //DB-Parameter
            }
        }


        /// <summary>
        /// The field and value lists grow in parallel: after ID and NAME the builders hold
        /// "ID,NAME" and ":P_ID,:P_NAME". Only strSQLFields is checked before adding a comma, so
        /// both builders must start empty or in step. Empty text is inserted as NULL.
        /// </summary>
        protected override void AddInsertField(IDbCommand mCommand,
                                               ref System.Text.StringBuilder strSQLFields, ref System.Text.StringBuilder strSQLValues,
                                               String pFieldName, int iLength, string pFieldValue)
        {
            if (logger.IsDebugEnabled) logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue);

            if (strSQLFields.Length > 0)
            {
                strSQLFields.Append(",");
                strSQLValues.Append(",");
            }
            strSQLFields.Append(pFieldName);
            strSQLValues.Append(":P_" + pFieldName);

            if (pFieldValue.Equals(""))
            {
                mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.VarChar, iLength, DBNull.Value)); //DB-Parameter
            }  
            else
            {
                mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.VarChar, iLength, pFieldValue)); //DB-Parameter
            }
        }

        /// <summary>
        /// The value is always written; unlike in the update helpers, there is no original to
        /// compare with.
        /// </summary>
        protected override void AddInsertField(IDbCommand mCommand,
                                               ref System.Text.StringBuilder strSQLFields, ref System.Text.StringBuilder strSQLValues,
                                               String pFieldName, double pFieldValue)
        {
            if (logger.IsDebugEnabled) logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue.ToString());

            if (strSQLFields.Length > 0)
            {
                strSQLFields.Append(",");
                strSQLValues.Append(",");
            }
            strSQLFields.Append(pFieldName);
            strSQLValues.Append(":P_" + pFieldName);
            mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Double, pFieldValue)); //DB-Parameter
        }

        /// <summary>
        /// A zero is inserted as NULL through DBNull.Value; any other value goes to the int
        /// overload as Int32.
        /// </summary>
        protected override void AddInsertField(IDbCommand mCommand,
                                               ref System.Text.StringBuilder strSQLFields, ref System.Text.StringBuilder strSQLValues,
                                               String pFieldName, int pFieldValue, Boolean b0IsNull)
        {
            if (logger.IsDebugEnabled) logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue.ToString());

            if (strSQLFields.Length > 0)
            {
                strSQLFields.Append(",");
                strSQLValues.Append(",");
            }
            strSQLFields.Append(pFieldName);
            strSQLValues.Append(":P_" + pFieldName);

            if (pFieldValue == 0)
                mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Integer, DBNull.Value)); //DB-Parameter
            else
                mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Integer, pFieldValue)); //DB-Parameter
        }

        /// <summary>
        /// A zero is inserted as NULL; any other value is bound with DbType.Int64.
        /// </summary>
        protected override void AddInsertField(IDbCommand mCommand,
                                               ref System.Text.StringBuilder strSQLFields, ref System.Text.StringBuilder strSQLValues,
                                               String pFieldName, long pFieldValue, Boolean b0IsNull)
        {
            if (logger.IsDebugEnabled) logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue.ToString());

            if (strSQLFields.Length > 0)
            {
                strSQLFields.Append(",");
                strSQLValues.Append(",");
            }
            strSQLFields.Append(pFieldName);
            strSQLValues.Append(":P_" + pFieldName);

            if (pFieldValue == 0)
                mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.BigInt, DBNull.Value)); //DB-Parameter
            else
                mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.BigInt, pFieldValue)); //DB-Parameter
        }

        /// <summary>
        /// Stored as a Unix timestamp in an Int64 parameter through the object overload.
        /// </summary>
        protected override void AddInsertField(IDbCommand mCommand,
                                               ref System.Text.StringBuilder strSQLFields, ref System.Text.StringBuilder strSQLValues,
                                               String pFieldName, DateTime pFieldValue)
        {
            if (logger.IsDebugEnabled) logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue.ToString());

            if (strSQLFields.Length > 0)
            {
                strSQLFields.Append(",");
                strSQLValues.Append(",");
            }
            strSQLFields.Append(pFieldName);
            strSQLValues.Append(":P_" + pFieldName);
            mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.DBTimeStamp, pFieldValue)); //DB-Parameter
        }

        /// <summary>
        /// The Boolean is inserted as 1 or 0, bound with DbType.Double.
        /// </summary>
        protected override void AddInsertField(IDbCommand mCommand,
                                               ref System.Text.StringBuilder strSQLFields, ref System.Text.StringBuilder strSQLValues,
                                               String pFieldName, Boolean pFieldValue)
        {
            if (logger.IsDebugEnabled) logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue.ToString());

            if (strSQLFields.Length > 0)
            {
                strSQLFields.Append(",");
                strSQLValues.Append(",");
            }
            strSQLFields.Append(pFieldName);
            strSQLValues.Append(":P_" + pFieldName);
            mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Double, pFieldValue == true ? 1 : 0)); //DB-Parameter
        }

        /// <summary>
        /// Builds the ":name" placeholder form, which matches the ":P_" fragments written by the
        /// add-field helpers.
        /// </summary>
        protected override String GetParameterBindingName(string pParameterName)
        {
            return(":" + pParameterName);
        }

        /// <summary>
        /// Only writes start and end debug lines; this method begins no SQLite transaction.
        /// </summary>
        internal override void BeginTransaction()
        {
            if (logger.IsDebugEnabled) logger.Debug("Start BeginTransaction");

            if (logger.IsDebugEnabled) logger.Debug("End BeginTransaction");
        }

        /// <summary>
        /// Only logs; this method commits nothing.
        /// </summary>
        internal override void CommitTransaction()
        {
            if (logger.IsDebugEnabled) logger.Debug("Start CommitTransaction");

            if (logger.IsDebugEnabled) logger.Debug("End CommitTransaction");
        }

        /// <summary>
        /// Only logs; this method rolls nothing back.
        /// </summary>
        internal override void RollbackTransaction()
        {
            if (logger.IsDebugEnabled) logger.Debug("Start RollbackTransaction");

            if (logger.IsDebugEnabled) logger.Debug("End RollbackTransaction");
        }


        /// <summary>
        /// Does nothing.
        /// </summary>
        protected override void ReleaseSavePoint(string pSavePointName)
        {
            //Eine SavePoint Transaktion existiert bei SQLite leider nicht.
            //Aus Kompatibilitätsgründen wird aber die Möglichkeit in der Methode DBService.SavePoint eingebettet
        }
        
        /// <summary>
        /// Delegates to BeginTransaction, which only logs.
        /// </summary>
        protected override void CreateSavePoint(string pSavePointName)
        {
            //Eine SavePoint Transaktion existiert bei SQLite leider nicht.
            //Aus Kompatibilitätsgründen wird aber die Möglichkeit in der Methode DBService.SavePoint eingebettet

            BeginTransaction();
        }
        
        /// <summary>
        /// Does nothing; changes made since CreateSavePoint are not undone by this method.
        /// </summary>
        protected override void RollbackSavePoint(string pSavePointName)
        {
            //Eine SavePoint Transaktion existiert bei SQLite leider nicht.
            //Aus Kompatibilitätsgründen wird aber die Möglichkeit in der Methode DBService.SavePoint eingebettet
        }
    }
}
