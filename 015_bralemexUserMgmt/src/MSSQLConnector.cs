/*
 * Adapts the shared database layer of its base class to SQL Server through SqlClient: it opens a
 * connection, starts a transaction on it, builds typed SqlParameter objects and appends "@P_"
 * placeholders to caller-supplied SQL fragments for INSERT and UPDATE statements. A connection and
 * its current transaction live in two fields, and every command created here is bound to both, so
 * work runs inside that transaction until it is committed or rolled back. CheckDBConnection
 * (called by Connect) must run before commands are built, because OpenConnection is what creates
 * the connection and calls BeginTransaction. The KeepConnectionAlive setting decides whether
 * CloseDBConnection really closes the connection or leaves it open for reuse. The shared
 * iCURRENT_CONNECTIONS counter is raised on each successful open and lowered on each close.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Text;
using log4net;

namespace bralemex.UserMgmt
{
    // Connector for MS SQL Server
    internal class MSSQLConnector : GeoSQLConnector
    {
        /// <summary>
        /// One log4net logger for all instances; most log calls check IsDebugEnabled or
        /// IsInfoEnabled first, so message strings are only built when that level is on.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(MSSQLConnector));

        /// <summary>
        /// The live SQL Server connection; null before the first open and again after Dispose or a
        /// real CloseDBConnection.
        /// </summary>
        private SqlConnection mSQLConn;
        /// <summary>
        /// Transaction started on mSQLConn by BeginTransaction; commit or rollback sets it back to
        /// null, after which new commands run without a transaction.
        /// </summary>
        private SqlTransaction mSQLTransaction;

        /// <summary>
        /// Exposes the connection as IDbConnection so provider-neutral code can test State and call
        /// Open, Close and Dispose without knowing the SqlClient type.
        /// </summary>
        protected override IDbConnection mConn()
        {
            return mSQLConn;
        }

        /// <summary>
        /// Exposes the current transaction, or null when none is active, through the
        /// provider-neutral interface.
        /// </summary>
        protected override IDbTransaction mTransaction()
        {
            return mSQLTransaction;
        }


        /// <summary>
        /// Only stores the settings through Initialize; no connection is opened here, which happens
        /// later in CheckDBConnection or Connect.
        /// </summary>
        internal MSSQLConnector(GeoUserMgmt pUserMgmt, GeoOLEDB pGeoOLEDB, bool pKeepConnectionAlive)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start constructor SQLiteConnector");
            }

            Initialize(pUserMgmt, pGeoOLEDB, pKeepConnectionAlive);

            logger.Info("End constructor SQLiteConnector");
        }

        #region "Public Shared Functions"

        /// <summary>
        /// Releases the connection and suppresses finalization, so the finalizer below never runs
        /// for an already disposed object.
        /// </summary>
        public override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Each step has its own try/catch, so a failing Close still lets Dispose and the nulling
        /// run, and errors are only logged at debug level, never rethrown. With disposing false
        /// (finalizer path) nothing is touched. Only the connection is released here;
        /// mSQLTransaction is left as it is.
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
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Error in Dispose->close", ex);
                    }
                }
                try
                {
                     mConn().Dispose();
                }
                catch (Exception ex)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Error in Dispose->Dispose", ex);
                    }
                }
                try
                {
                    mSQLConn = null;
                }
                catch (Exception ex)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Error in Dispose->null", ex);
                    }
                }
            }
        }

        /// <summary>
        /// Finalizer path: passes false, so the managed connection is not touched from the
        /// finalizer thread.
        /// </summary>
        ~MSSQLConnector()
        {
            Dispose(false);
        }

        #endregion

        #region Funktionen für DB Operationen

        /// <summary>
        /// The command carries the current connection and transaction; if no transaction is active,
        /// the null transaction makes it run on its own.
        /// </summary>
        protected override IDbCommand CreateIDBCommand()
        {
            return new SqlCommand("", mSQLConn, mSQLTransaction);
        }

        /// <summary>
        /// Same binding as the parameterless overload, with the SQL text set up front.
        /// </summary>
        protected override IDbCommand CreateIDBCommand(string cmdText)
        {
            return new SqlCommand(cmdText, mSQLConn, mSQLTransaction);
        }

        #region CreateIDBParameter

        /// <summary>
        /// Delegates to the five-argument overload with bLikeStatement set to false.
        /// </summary>
        protected override object CreateIDBParameter(string pName, OleDbType pType, int pLength, string pValue)
        {
            return CreateIDBParameter(pName, pType, pLength, pValue, false);
        }

        /// <summary>
        /// Maps the OleDbType to SqlDbType: VarChar to VarChar, Double to Decimal, Integer to Int
        /// and BigInt to BigInt; any other type throws. The length becomes the parameter Size, so a
        /// string value longer than it is cut to that size when sent.
        /// </summary>
        protected override object CreateIDBParameter(string pName, OleDbType pType, int pLength, string pValue, bool bLikeStatement)
        {
            SqlDbType _dbType = SqlDbType.VarChar;

            if (pType == OleDbType.VarChar)
            {
                _dbType = SqlDbType.VarChar;
            }
            else if (pType == OleDbType.Double)
            {
                _dbType = SqlDbType.Decimal;
            }
            else if (pType == OleDbType.Integer)
            {
                _dbType = SqlDbType.Int;
            }
            else if (pType == OleDbType.BigInt)
            {
                _dbType = SqlDbType.BigInt;
            }
            else
            {
                throw (new Exception("DBType in CreateIDBParameter not defined: " + pType.ToString()));
            }

            return new SqlParameter(pName, _dbType, pLength) { Value = pValue };
        }

        /// <summary>
        /// Same mapping as the string overload, used to send a sized NULL; AddUpdateField and
        /// AddInsertField call it when a string field is empty.
        /// </summary>
        protected override object CreateIDBParameter(string pName, OleDbType pType, int pLength, DBNull pValue)
        {
            SqlDbType _dbType = SqlDbType.VarChar;

            if (pType == OleDbType.VarChar)
            {
                _dbType = SqlDbType.VarChar;
            }
            else if (pType == OleDbType.Double)
            {
                _dbType = SqlDbType.Decimal;
            }
            else if (pType == OleDbType.Integer)
            {
                _dbType = SqlDbType.Int;
            }
            else if (pType == OleDbType.BigInt)
            {
                _dbType = SqlDbType.BigInt;
            }
            else
            {
                throw (new Exception("DBType in CreateIDBParameter not defined: " + pType.ToString()));
            }

            return new SqlParameter(pName, _dbType, pLength) { Value = pValue };
        }

        /// <summary>
        /// No size is given, so the size follows the value. Callers also reach this overload with
        /// OleDbType.BigInt and a long cast to double, so the value is double while the declared
        /// SqlDbType is BigInt.
        /// </summary>
        protected override object CreateIDBParameter(string pName, OleDbType pType, double pValue)
        {
            SqlDbType _dbType = SqlDbType.VarChar;

            if (pType == OleDbType.VarChar)
            {
                _dbType = SqlDbType.VarChar;
            }
            else if (pType == OleDbType.Double)
            {
                _dbType = SqlDbType.Decimal;
            }
            else if (pType == OleDbType.Integer)
            {
                _dbType = SqlDbType.Int;
            }
            else if (pType == OleDbType.BigInt)
            {
                _dbType = SqlDbType.BigInt;
            }
            else
            {
                throw (new Exception("DBType in CreateIDBParameter not defined: " + pType.ToString()));
            }

            return new SqlParameter(pName, _dbType) { Value = pValue };
        }

        /// <summary>
        /// This is the only overload that also accepts DBTimeStamp, mapped to SqlDbType.DateTime.
        /// Callers pass DateTime values and DBNull.Value here as object.
        /// </summary>
        protected override object CreateIDBParameter(string pName, OleDbType pType, object pValue)
        {
            SqlDbType _dbType = SqlDbType.VarChar;

            if (pType == OleDbType.VarChar)
            {
                _dbType = SqlDbType.VarChar;
            }
            else if (pType == OleDbType.Double)
            {
                _dbType = SqlDbType.Decimal;
            }
            else if (pType == OleDbType.Integer)
            {
                _dbType = SqlDbType.Int;
            }
            else if (pType == OleDbType.BigInt)
            {
                _dbType = SqlDbType.BigInt;
            }
            else if (pType == OleDbType.DBTimeStamp)
            {
                _dbType = SqlDbType.DateTime;
            }
            else
            {
                throw (new Exception("DBType in CreateIDBParameter not defined: " + pType.ToString()));
            }

            return new SqlParameter(pName, _dbType) { Value = pValue };
        }

        /// <summary>
        /// Int overload; the bool field helpers land here with 1 or 0 and OleDbType.Double, giving
        /// a Decimal parameter.
        /// </summary>
        protected override object CreateIDBParameter(string pName, OleDbType pType, int pValue)
        {
            SqlDbType _dbType = SqlDbType.VarChar;

            if (pType == OleDbType.VarChar)
            {
                _dbType = SqlDbType.VarChar;
            }
            else if (pType == OleDbType.Double)
            {
                _dbType = SqlDbType.Decimal;
            }
            else if (pType == OleDbType.Integer)
            {
                _dbType = SqlDbType.Int;
            }
            else if (pType == OleDbType.BigInt)
            {
                _dbType = SqlDbType.BigInt;
            }
            else
            {
                throw (new Exception("DBType in CreateIDBParameter not defined: " + pType.ToString()));
            }

            return new SqlParameter(pName, _dbType) { Value = pValue };
        }

        #endregion

        /// <summary>
        /// Writes the SQL text and then one line per parameter with name, DbType and value, a null
        /// value shown as empty. The foreach casts each entry to SqlParameter, so a parameter of
        /// another type in the collection would throw InvalidCastException while debug logging is
        /// on.
        /// </summary>
        protected override void LogOLEDBDebug(ref IDbCommand mCommand)
        {
            if (logger.IsDebugEnabled && mCommand != null)
            {
                logger.Debug("SQL:" + mCommand.CommandText);
                foreach (SqlParameter parameter in mCommand.Parameters)
                {
                    logger.Debug(parameter.ParameterName + "  (" + parameter.DbType.ToString() + "): " + (parameter.Value == null ? "" : parameter.Value.ToString()));
                }
            }
        }

        #region Connection Functions

        /// <summary>
        /// Two paths: without KeepConnectionAlive a new connection is always created; with it, an
        /// existing open connection is reused and no new transaction is started. On each path a
        /// fresh connection gets BeginTransaction right after Open, and the counter is raised only
        /// after both succeed.
        /// </summary>
        private void OpenConnection()
        {
            if (logger.IsInfoEnabled){ logger.Info("Start OpenConnection");}
            if (!KeepConnectionAlive)
            {
                // Counts attempts; it is raised at the start of every try, so the first attempt is
                // 1.
                Int32 _Counter = 0;
                bool _Connected = false;
                try
                {
                    // loop for connections that are not successful because of a aleady open connection
                    while (_Connected == false && _Counter <= 5)
                    {
                        try
                        {
                            _Counter = _Counter + 1;
                            if (logger.IsDebugEnabled) { logger.Debug(_Counter.ToString() + ". time to connect to " + strConnectionStringWithoutLogonCredentials + " ..."); }
                            // Always true here, since the loop only runs while _Connected is
                            // false.
                            if (_Connected == false)
                            {
                                mSQLConn = new SqlConnection(strConnectionString);
                                mConn().Open();

                                BeginTransaction();

                                iCURRENT_CONNECTIONS++;
                                _Connected = true;
                            }
                            if (logger.IsDebugEnabled) { logger.Debug("Connect to '" + strConnectionStringWithoutLogonCredentials + "' successful"); }
                        }
                        catch (SqlException Ex)
                        {
                            // Wait given time and try again (linear increasing wait time), waiting 0,1s, 0,2s, 0,3s, 0,4s, 0,5s
                            System.Threading.Thread.Sleep(100 * _Counter);
                            // Store the error in a GeoException otherwise it will Overlapped with the next DB connection error
                            GeoException _geoException = new GeoException(GeoException.A_MSSQL_CONNECTION_ERROR, strConnectionStringWithoutLogonCredentials, Ex.Message);

                            // The fifth SqlException ends the loop by throwing. Worked wait:
                            // failures 1 to 5 sleep 100, 200, 300, 400 and 500 ms, 1500 ms in all,
                            // and the last sleep comes before the throw. The loop condition allows
                            // a counter of 5, but the throw stops any sixth attempt.
                            if (_Counter == 5)
                            {
                                throw (_geoException);
                            }
                        }
                    }
                }
                catch (InvalidOperationException Ex)
                {
                    // An InvalidOperationException is not caught by the inner SqlException
                    // handler, so it stops retrying at once and is wrapped here as a connection
                    // error.
                    throw (new GeoException(GeoException.A_MSSQL_CONNECTION_ERROR, strConnectionStringWithoutLogonCredentials, Ex.Message));
                }
            }
            else
            {
                // Same retry scheme as above, with a reuse check in front of each attempt.
                Int32 _Counter = 0;
                bool _Connected = false;
                try
                {
                    // Connection should be kept alive
                    // Check if active connection exists and if no new one will be set up and logged in
                    // loop for connections that are not successful because of a aleady open connection
                    while (_Connected == false && _Counter <= 5)
                    {
                        try
                        {
                            _Counter = _Counter + 1;
                            if (logger.IsDebugEnabled) { logger.Debug(_Counter.ToString() + ". time ..."); }
                            // A connection that exists and is Open is reused as it is; any other
                            // state (for example Closed or Broken) falls through and is replaced
                            // by a new connection.
                            if (mConn() != null)
                            {
                                if (logger.IsDebugEnabled) { logger.Debug("Connection still available..."); }
                                if (mConn().State == ConnectionState.Open)
                                {
                                    if(logger.IsDebugEnabled){logger.Debug("State: Open");}
                                    _Connected = true;
                                }
                                else
                                {
                                    if (logger.IsDebugEnabled) { logger.Debug("State: " + mConn().State.ToString()); }
                                }
                            }
                            if (_Connected == false)
                            {
                                // Replaces the old object in mSQLConn; only this new connection
                                // gets a transaction.
                                mSQLConn = new SqlConnection(strConnectionString);
                                mConn().Open();

                                BeginTransaction();

                                iCURRENT_CONNECTIONS++;
                                _Connected = true;
                            }
                            if (logger.IsDebugEnabled) { logger.Debug("Connect to '" + strConnectionStringWithoutLogonCredentials + "' successful"); }
                        }
                        catch (SqlException Ex)
                        {
                            // Wait given time and try again (linear increasing wait time), waiting 0,1s, 0,2s, 0,3s, 0,4s, 0,5s
                            System.Threading.Thread.Sleep(100 * _Counter);
                            //Store the error in a GeoException otherwise it will Overlapped with the next DB connection error
                            GeoException _geoException = new GeoException(GeoException.A_MSSQL_CONNECTION_ERROR, Ex.Message, Ex);

                            // As in the other path, the fifth failed attempt throws after its 500
                            // ms sleep; here the GeoException carries the message and the original
                            // SqlException.
                            if (_Counter == 5)
                            {
                                throw (_geoException);
                            }
                        }
                    }
                }
                catch (InvalidOperationException Ex)
                {
                    // In the keep-alive path an InvalidOperationException is reported under the
                    // A_OLEDB_NOT_INSTALLED code rather than the connection error code.
                    throw (new GeoException(GeoException.A_OLEDB_NOT_INSTALLED, strConnectionStringWithoutLogonCredentials, Ex.Message));
                }
            }
            if (logger.IsDebugEnabled) { logger.Debug("Anzahl Connections: " + iCURRENT_CONNECTIONS.ToString());}
            if (logger.IsInfoEnabled){ logger.Info("End OpenConnection");}
        }

        // Returns a formatted string of a given exception
        protected override string GetFormattedExcelptionMessage(System.Exception exc)
        {
            // For a SqlException the text is "ErrorCode-Message", for example an ErrorCode of E
            // and message M give "E-M"; any other exception gives only its Message.
            if (exc is SqlException)
                return ((SqlException)exc).ErrorCode.ToString() + "-" + exc.Message;
            else
                return exc.Message;
        }

        /// <summary>
        /// Returns false for every exception, so no exception is classed as a unique-constraint
        /// violation here.
        /// </summary>
        protected override bool isUniqueConstraintError(Exception mEx)
        {
            return false;
        }

        /// <summary>
        /// Likewise returns false for every exception, so none is classed as a foreign-key
        /// violation.
        /// </summary>
        protected override bool isForeignKeyConstraintError(Exception mEx)
        {
            return false;
        }

        /// <summary>
        /// Opens only when there is no connection or it is Closed or Broken; in Open or any busy
        /// state (Connecting, Executing, Fetching) it returns without change, so calling it before
        /// each operation is cheap.
        /// </summary>
        internal override void CheckDBConnection()
        {
            // open connection
            if (mConn() == null)
            {
                OpenConnection();
            }
            else
            {
                if (mConn().State == ConnectionState.Closed || mConn().State == ConnectionState.Broken)
                {
                    OpenConnection();
                }
            }
        }

        /// <summary>
        /// Ordinary close that respects KeepConnectionAlive.
        /// </summary>
        internal override void CloseDBConnection()
        {
            CloseDBConnection(false);
        }

        /// <summary>
        /// Closes when KeepConnectionAlive is off, or when it is on and bForceClosingConnection is
        /// true; otherwise only logs. Since == binds tighter than &amp;, the second half reads as
        /// KeepConnectionAlive &amp; (bForceClosingConnection == true).
        /// </summary>
        internal override void CloseDBConnection(bool bForceClosingConnection)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start CloseDBConnection"); }
            // close connection if necessary
            if (!KeepConnectionAlive || KeepConnectionAlive & bForceClosingConnection == true)
            {
                try
                {
                    // Nothing is closed while the shared counter is 0. If the counter is above 0
                    // but the connection is null, the resulting NullReferenceException is caught
                    // below and rethrown as C_DISCONNECT_FAILED.
                    if (iCURRENT_CONNECTIONS > 0)
                    {
                        // A transaction still open at this point is not committed; SqlClient rolls
                        // back pending work when the connection is closed. The counter is lowered
                        // only after Close succeeds.
                        mConn().Close();
                        iCURRENT_CONNECTIONS--;
                        try
                        {
                            // Dispose and the nulling below are each guarded and only logged, so
                            // once Close has worked their failures never reach the caller.
                            mConn().Dispose();
                        }
                        catch (Exception ex)
                        {
                            if (logger.IsDebugEnabled)
                            {
                                logger.Debug("Disposing in CloseDBConnection with ", ex);
                            }
                        }
                        try
                        {
                            mSQLConn = null;
                        }
                        catch (Exception ex)
                        {
                            if (logger.IsDebugEnabled)
                            {
                                logger.Debug("Nullin in CloseDBConnection with ", ex);
                            }
                        }
                        if (logger.IsDebugEnabled) { logger.Debug("Disconnect successful"); }
                    }
                }
                catch (SqlException Ex)
                {
                    // Close errors of any type are wrapped in a GeoException with the
                    // C_DISCONNECT_FAILED code, the SqlException case and the general case alike.
                    throw (new GeoException(GeoException.C_DISCONNECT_FAILED, Ex));
                }
                catch (Exception ex)
                {
                    throw (new GeoException(GeoException.C_DISCONNECT_FAILED, ex));
                }
            }
            else
            {
                if (logger.IsInfoEnabled) { logger.Info("nothing closed because of Parameter KeepConnectionAlive"); }
            }
            if (logger.IsDebugEnabled) { logger.Debug("Anzahl Connections: " + iCURRENT_CONNECTIONS.ToString()); }
            if (logger.IsInfoEnabled) { logger.Info("End CloseDBConnection"); }
        }

        /// <summary>
        /// Makes sure a usable connection exists and, at debug level, logs its properties; this
        /// needs CheckDBConnection to have left mSQLConn set, since the SqlConnection members are
        /// read directly.
        /// </summary>
        internal override void Connect()
        {
            if (logger.IsInfoEnabled) { logger.Info("Start Connect"); }
            CheckDBConnection();

            if (logger.IsDebugEnabled)
            {
                logger.Debug("ConnectionString: " + strConnectionStringWithoutLogonCredentials);
                logger.Debug("ConnectionTimeOut: " + mConn().ConnectionTimeout.ToString());
                logger.Debug("Database: " + mConn().Database);

                logger.Debug("DataSource: " + mSQLConn.DataSource);
                logger.Debug("ClientConnectionId: " + mSQLConn.ClientConnectionId.ToString());
                // Credential is null when the login is not given as a SqlCredential, hence the
                // check before reading UserId.
                logger.Debug("Credential.UserId: " + (mSQLConn.Credential != null ? mSQLConn.Credential.UserId : ""));
                logger.Debug("PacketSize: " + mSQLConn.PacketSize.ToString());
                logger.Debug("ServerVersion: " + mSQLConn.ServerVersion);
                logger.Debug("Site: " + (mSQLConn.Site == null ? null : mSQLConn.Site.ToString()));

                logger.Debug("State: " + mConn().State.ToString());
                logger.Debug("StatisticsEnabled: " + mSQLConn.StatisticsEnabled.ToString());
                logger.Debug("WorkstationId: " + mSQLConn.WorkstationId);
            }
            if (logger.IsInfoEnabled) { logger.Info("End Connect"); }
        }

        #endregion

        #region Query Be/Erstellung

        protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName, int iLength, string pFieldValue, string pFieldValueOrig)
        {
            if (pFieldValue.Equals(pFieldValueOrig))
            {
                if (logger.IsDebugEnabled) { logger.Debug("AddUpdateField: " + pFieldName + " nothing done because Value not changed"); }
                return;
            }
            else
            {
                if (logger.IsDebugEnabled) { logger.Debug("AddUpdateField: " + pFieldName + " - " + pFieldValue); }
                if (strSQL.Length > 0)
                {
                    strSQL.Append(",");
                }
                strSQL.Append(pFieldName).Append("= @P_" + pFieldName);
                if (pFieldValue.Equals(""))
                {
                    mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.VarChar, iLength, DBNull.Value));
                }
                else
                {
                    mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.VarChar, iLength, pFieldValue));
                }
                return;
            }
        }

        /// <summary>
        /// Double fields compare with !=, so an unchanged value adds nothing; a changed one becomes
        /// a Decimal parameter through the double overload.
        /// </summary>
        protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName, double pFieldValue, double pFieldValueOrig)
        {
            if (pFieldValue != pFieldValueOrig)
            {
                if (strSQL.Length > 0) { strSQL.Append(","); }
                strSQL.Append(pFieldName).Append("= @P_" + pFieldName);
                mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Double, pFieldValue));
            }
        }
        /// <summary>
        /// Int fields without the NULL rule: delegates with b0IsNull false, so 0 is written as 0.
        /// </summary>
        protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName, int pFieldValue, int pFieldValueOrig)
        {
            AddUpdateField(mCommand, ref strSQL, pFieldName, pFieldValue, pFieldValueOrig, false);
        }
        /// <summary>
        /// When b0IsNull is set, a new value of 0 is written as NULL. Example: 5 changed to 0 with
        /// b0IsNull true gives P_Field = DBNull; with false it gives 0. The conditional yields
        /// object, so the object overload builds the Int parameter.
        /// </summary>
        protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName, int pFieldValue, int pFieldValueOrig, bool b0IsNull)
        {
            if (pFieldValue != pFieldValueOrig)
            {
                if (strSQL.Length > 0) { strSQL.Append(","); }
                strSQL.Append(pFieldName).Append("= @P_" + pFieldName);
                mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Integer, pFieldValue == 0 & b0IsNull == true ? DBNull.Value : (object)pFieldValue));
            }
        }
        /// <summary>
        /// Same rule as the int version for long values, typed as BigInt.
        /// </summary>
        protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName, long pFieldValue, long pFieldValueOrig, bool b0IsNull)
        {
            if (pFieldValue != pFieldValueOrig)
            {
                if (strSQL.Length > 0) { strSQL.Append(","); }
                strSQL.Append(pFieldName).Append("= @P_" + pFieldName);
                mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.BigInt, pFieldValue == 0 & b0IsNull == true ? DBNull.Value : (object)pFieldValue));
            }
        }
        /// <summary>
        /// A changed DateTime is passed as object with DBTimeStamp, which maps to
        /// SqlDbType.DateTime.
        /// </summary>
        protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName, DateTime pFieldValue, DateTime pFieldValueOrig)
        {
            if (pFieldValue != pFieldValueOrig)
            {
                if (strSQL.Length > 0) { strSQL.Append(","); }
                strSQL.Append(pFieldName).Append("= @P_" + pFieldName);
                mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.DBTimeStamp, (object)pFieldValue));
            }
        }
        /// <summary>
        /// A changed bool is stored as the number 1 or 0 in a parameter typed Double, which maps to
        /// Decimal.
        /// </summary>
        protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName, bool pFieldValue, bool pFieldValueOrig)
        {
            if (pFieldValue != pFieldValueOrig)
            {
                if (strSQL.Length > 0) { strSQL.Append(","); }
                strSQL.Append(pFieldName).Append("= @P_" + pFieldName);
                mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Double, (Boolean)pFieldValue == true ? 1 : 0));
            }
        }

        protected override void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields, ref StringBuilder strSQLValues, string pFieldName, int iLength, string pFieldValue)
        {
            if (logger.IsDebugEnabled) { logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue); }
            if (strSQLFields.Length > 0)
            {
                strSQLFields.Append(",");
                strSQLValues.Append(",");
            }
            strSQLFields.Append(pFieldName);
            strSQLValues.Append("@P_" + pFieldName);
            // Füllen des NullableFeldes
            if (pFieldValue.Equals(""))
            {
                mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.VarChar, iLength, DBNull.Value));
            }
            else
            {
                mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.VarChar, iLength, pFieldValue));
            }
        }
        /// <summary>
        /// Double values always become a Decimal parameter; there is no NULL rule here.
        /// </summary>
        protected override void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields, ref StringBuilder strSQLValues, string pFieldName, double pFieldValue)
        {
            if (logger.IsDebugEnabled) { logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue.ToString()); }
            if (strSQLFields.Length > 0)
            {
                strSQLFields.Append(",");
                strSQLValues.Append(",");
            }
            strSQLFields.Append(pFieldName);
            strSQLValues.Append("@P_" + pFieldName);
            mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Double, pFieldValue));
        }
        protected override void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields, ref StringBuilder strSQLValues, string pFieldName, int pFieldValue, bool b0IsNull)
        {
            if (logger.IsDebugEnabled) { logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue.ToString()); }

            if (strSQLFields.Length > 0)
            {
                strSQLFields.Append(",");
                strSQLValues.Append(",");
            }
            strSQLFields.Append(pFieldName);
            strSQLValues.Append("@P_" + pFieldName);
            // Füllen des NullableFeldes
            if (pFieldValue == 0 && b0IsNull)
            {
                // On insert, 0 is written as NULL only when b0IsNull is set, as in
                // AddUpdateField.
                mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Integer, (object)DBNull.Value));
            }
            else
            {
                // Non-zero values, and 0 when b0IsNull is false, go through the int overload as an
                // Int parameter.
                mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Integer, pFieldValue));
            }
        }
        protected override void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields, ref StringBuilder strSQLValues, string pFieldName, long pFieldValue, bool b0IsNull)
        {
            if (logger.IsDebugEnabled) { logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue.ToString()); }

            if (strSQLFields.Length > 0)
            {
                strSQLFields.Append(",");
                strSQLValues.Append(",");
            }
            strSQLFields.Append(pFieldName);
            strSQLValues.Append("@P_" + pFieldName);
            // Füllen des NullableFeldes
            if (pFieldValue == 0 && b0IsNull)
            {
                // As with int, a long value of 0 is inserted as NULL when b0IsNull is set.
                mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.BigInt, (object)DBNull.Value));
            }
            else
            {
                // The long is cast to double and goes through the double overload, which still
                // declares BigInt; a long above 2^53 loses precision in that cast.
                mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.BigInt, (double) pFieldValue));
            }
        }
        /// <summary>
        /// DateTime values always go through the object overload as SqlDbType.DateTime; there is no
        /// NULL rule.
        /// </summary>
        protected override void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields, ref StringBuilder strSQLValues, string pFieldName, DateTime pFieldValue)
        {
            if (logger.IsDebugEnabled) { logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue.ToString()); }
            if (strSQLFields.Length > 0)
            {
                strSQLFields.Append(",");
                strSQLValues.Append(",");
            }
            strSQLFields.Append(pFieldName);
            strSQLValues.Append("@P_" + pFieldName);
            mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.DBTimeStamp, (object)pFieldValue));
        }
        /// <summary>
        /// As in AddUpdateField, the bool becomes 1 or 0 in a parameter typed Double, which maps to
        /// Decimal.
        /// </summary>
        protected override void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields, ref StringBuilder strSQLValues, string pFieldName, bool pFieldValue)
        {
            if (logger.IsDebugEnabled) { logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue.ToString()); }
            if (strSQLFields.Length > 0)
            {
                strSQLFields.Append(",");
                strSQLValues.Append(",");
            }
            strSQLFields.Append(pFieldName);
            strSQLValues.Append("@P_" + pFieldName);
            mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Double, pFieldValue == true ? 1 : 0));
        }

        protected override string GetParameterBindingName(string pParameterName)
        {
            return "@" + pParameterName;
        }

        #endregion

        #region Transaktionshandling
        /// <summary>
        /// Needs an open mSQLConn; OpenConnection calls it right after Open. A second call replaces
        /// the stored transaction object.
        /// </summary>
        internal override void BeginTransaction()
        {
            if (logger.IsDebugEnabled) { logger.Debug("Start BeginTransaction"); }

            mSQLTransaction = mSQLConn.BeginTransaction();
            if (logger.IsDebugEnabled) { logger.Debug("End BeginTransaction"); }
        }

        /// <summary>
        /// With no active transaction this does nothing. After commit the field is null, so later
        /// commands run without a transaction until BeginTransaction is called again.
        /// </summary>
        internal override void CommitTransaction()
        {
            if (logger.IsDebugEnabled) { logger.Debug("Start CommitTransaction"); }
            if (mSQLTransaction != null)
            {
                mSQLTransaction.Commit();
                mSQLTransaction.Dispose();
                mSQLTransaction = null;
            }
            if (logger.IsDebugEnabled) { logger.Debug("End CommitTransaction"); }
        }

        /// <summary>
        /// Mirror of CommitTransaction: rolls back, disposes and clears the field, and does nothing
        /// when there is no transaction.
        /// </summary>
        internal override void RollbackTransaction()
        {
            if (logger.IsDebugEnabled) { logger.Debug("Start RollbackTransaction"); }
            if (mSQLTransaction != null)
            {
                mSQLTransaction.Rollback();
                mSQLTransaction.Dispose();
                mSQLTransaction = null;
            }
            if (logger.IsDebugEnabled) { logger.Debug("End RollbackTransaction"); }
        }

        /// <summary>
        /// The body is empty; a SQL Server savepoint stays defined until its transaction is
        /// committed or rolled back.
        /// </summary>
        protected override void ReleaseSavePoint(String pSavePointName)
        {
        }

        /// <summary>
        /// Marks a named savepoint in the current transaction; without a transaction the call is
        /// ignored.
        /// </summary>
        protected override void CreateSavePoint(String pSavePointName)
        {
            if (mSQLTransaction != null)
            {
                mSQLTransaction.Save(pSavePointName);
            }
        }

        /// <summary>
        /// Undoes work back to the named savepoint while keeping the transaction open; without a
        /// transaction the call is ignored.
        /// </summary>
        protected override void RollbackSavePoint(String pSavePointName)
        {
            if (mSQLTransaction != null)
            {
                mSQLTransaction.Rollback(pSavePointName);
            }
        }
        #endregion

        #endregion

    }
}
