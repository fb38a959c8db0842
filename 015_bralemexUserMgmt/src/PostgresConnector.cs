/*
 * Implements the PostgreSQL side of the base connector with Npgsql, keeping up to three
 * connections. The first connection carries a ReadCommitted transaction and every command this
 * class creates. A connection must be opened through Connect or CheckDBConnection before commands
 * are built. OpenConnection retries failed opens with growing pauses and begins the transaction
 * whenever the first connection is (re)opened. The Add*Field methods grow INSERT column/value
 * lists or UPDATE SET lists with ":P_" placeholders, and the CreateIDBParameter overloads turn
 * OleDbType codes into typed Npgsql parameters. CommitTransaction, RollbackTransaction,
 * CloseDBConnection and Dispose end the transaction and the connections.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Threading;
using log4net;
using Npgsql;

namespace bralemex.UserMgmt
{
    /// <summary>
    /// The base field iCURRENT_CONNECTIONS is shared bookkeeping. OpenConnection raises it once for
    /// each connection it actually opens, and CloseDBConnection lowers it once for each non-null
    /// connection it closes. Dispose leaves it unchanged.
    /// </summary>
    class PostgresConnector : GeoSQLConnector
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(PostgresConnector));

        #region Private Fields

        /// <summary>
        /// Primary connection. CreateIDBCommand binds every command to it, and BeginTransaction
        /// acts only on it. It stays null until CheckDBConnection opens it.
        /// </summary>
        private NpgsqlConnection mPostgresConn1;
        /// <summary>
        /// Second connection. It stays null until mConn() finds conn1 in exactly the Open|Fetching
        /// state.
        /// </summary>
        private NpgsqlConnection mPostgresConn2;
        /// <summary>
        /// Third connection. It is created only when both conn1 and conn2 are in exactly the
        /// Open|Fetching state, and is then handed out whatever its own state.
        /// </summary>
        private NpgsqlConnection mPostgresConn3;
        /// <summary>
        /// Transaction on conn1. It is null before conn1 is first opened and after Commit or
        /// Rollback. Every command created by CreateIDBCommand carries its current value.
        /// </summary>
        private NpgsqlTransaction mPostgresTransaction;
        #endregion Private Fields

        #region Properties

        /// <summary>
        /// Returns the field unchanged, so callers see null whenever no transaction is active.
        /// </summary>
        protected override IDbTransaction mTransaction()
        {
            return mPostgresTransaction;
        }

        /// <summary>
        /// Picks the first connection that is not exactly Open|Fetching, trying conn1, then conn2,
        /// then conn3. conn2 and conn3 are opened on demand, but conn1 never is.
        /// </summary>
        protected override IDbConnection mConn()
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start mConn()");
            }

            // Returning the null conn1 means callers get null until Connect or CheckDBConnection
            // has opened it. Casts such as the ones in Connect would then fail.
            if (mPostgresConn1 == null)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("mPostgresConn1 == null return mPostgresConn1");
                }
                return mPostgresConn1; //ggf. nicht öffnen!! hier nur Verbindung anbieten
            }
            else
            {
                // The test compares for exact equality with Open|Fetching. Any other state,
                // including Closed, Broken or Open|Executing, counts as free and returns conn1.
                // For example, a closed conn1 is still returned here.
                if (mPostgresConn1 != null && mPostgresConn1.FullState != (ConnectionState.Open | ConnectionState.Fetching))
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("mPostgresConn1 != null, FullState !=Fetching/Open return mPostgresConn1");
                    }
                    return mPostgresConn1;
                }
            }

            // conn2 is opened lazily, and only after conn1 was found busy. OpenConnection begins
            // no transaction for it, as the transaction belongs to conn1.
            if (mPostgresConn2 == null)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("mPostgresConn2 == null, return mPostgresConn2");
                }
                // If opening fails, the GeoException from OpenConnection leaves this method, and
                // conn3 is never tried.
                this.OpenConnection(ref mPostgresConn2);
            }

            // Uses the same exact-state test as conn1. Only a conn2 that is in Open|Fetching falls
            // through to conn3.
            if (mPostgresConn2 != null && mPostgresConn2.FullState != (ConnectionState.Open | ConnectionState.Fetching))
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("mPostgresConn1 2= null, FullState !=Fetching/Open return mPostgresConn2");
                }
                return mPostgresConn2;
            }

            if (mPostgresConn3 == null)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("mPostgresConn3 = null, return mPostgresConn3");
                }
                // Once conn3 exists it is never replaced here, and it is returned even if it is
                // itself busy.
                OpenConnection(ref mPostgresConn3);
            }

            if (logger.IsDebugEnabled)
            {
                logger.Debug("mPostgresConn3 != null, return mPostgresConn3 anyway");
            }
            return mPostgresConn3;

        }
        #endregion Properties

        /// <summary>
        /// All setup is handed to the base class's Initialize with the three arguments unchanged.
        /// The connection fields keep their default null.
        /// </summary>
        internal PostgresConnector(GeoUserMgmt pUserMgmt, GeoOLEDB pGeoOLEDB, bool pKeepConnectionAlive)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start constructor PostgresConnector");
            }

            Initialize(pUserMgmt, pGeoOLEDB, pKeepConnectionAlive);

            logger.Info("End constructor PostgresConnector");

        }

        /// <summary>
        /// Runs the full release and then suppresses the finalizer, so Dispose(false) does not run
        /// later for this object.
        /// </summary>
        public override void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases each connection on its own. Close, Dispose and the null assignment each sit in
        /// their own try block, so a failing Close still lets Dispose run and does not stop the
        /// other two connections. Unlike CloseDBConnection, this method neither lowers
        /// iCURRENT_CONNECTIONS nor touches mPostgresTransaction. With disposing false only the log
        /// lines run.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Starte Dispose");
            }
            if (disposing)
            {
                // Dispose/free/release childs
                if (mPostgresConn1 != null)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("mPostgresConn1 != null");
                    }
                    try
                    {
                        // Exceptions from Close and Dispose are logged at debug level and
                        // otherwise swallowed, so Dispose never throws for a connection.
                        mPostgresConn1.Close();
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("mPostgresConn1 Close");
                        }

                    }
                    catch (Exception exc)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Exception mPostgresConn1 Close", exc);
                        }
                    }
                    try
                    {
                        mPostgresConn1.Dispose();
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("mPostgresConn1 Dispose");
                        }

                    }
                    catch (Exception exc)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Exception mPostgresConn1 Dispose", exc);
                        }
                    }
                    try
                    {
                        // Setting the field to null makes a later CheckDBConnection treat conn1 as
                        // missing and open a new connection, which also begins a new transaction.
                        mPostgresConn1 = null;
                    }
                    catch (Exception exc)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Exception mPostgresConn1 setting null", exc);
                        }
                    }
                }
                // conn2 and conn3 are released by the same three steps as conn1, in that order.
                if (mPostgresConn2 != null)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("mPostgresConn2 != null");
                    }
                    try
                    {
                        mPostgresConn2.Close();
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("mPostgresConn2 Close");
                        }

                    }
                    catch (Exception exc)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Exception mPostgresConn2 Close", exc);
                        }
                    }
                    try
                    {
                        mPostgresConn2.Dispose();
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("mPostgresConn2 Dispose");
                        }

                    }
                    catch (Exception exc)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Exception mPostgresConn2 Dispose", exc);
                        }
                    }
                    try
                    {
                        mPostgresConn2 = null;
                    }
                    catch (Exception exc)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Exception mPostgresConn2 setting null", exc);
                        }
                    }
                }
                if (mPostgresConn3 != null)
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("mPostgresConn3 != null");
                    }
                    try
                    {
                        mPostgresConn3.Close();
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("mPostgresConn3 Close");
                        }

                    }
                    catch (Exception exc)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Exception mPostgresConn3 Close", exc);
                        }
                    }
                    try
                    {
                        mPostgresConn3.Dispose();
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("mPostgresConn3 Dispose");
                        }

                    }
                    catch (Exception exc)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Exception mPostgresConn3 Dispose", exc);
                        }
                    }
                    try
                    {
                        mPostgresConn3 = null;
                    }
                    catch (Exception exc)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Exception mPostgresConn3 setting null", exc);
                        }
                    }
                }

            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("End Dispose");
            }
        }

        //Destrutor
        ~PostgresConnector()
        {
            // Passes false, so the finalizer closes nothing and only writes the log lines.
            this.Dispose(false);
        }

        /// <summary>
        /// Always binds to conn1 and the current transaction, whatever mConn() would choose. If
        /// conn1 has not been opened yet, the command carries a null connection.
        /// </summary>
        protected override IDbCommand CreateIDBCommand()
        {
            return new NpgsqlCommand("", mPostgresConn1, mPostgresTransaction);
        }

        /// <summary>
        /// Same binding as the parameterless overload, with the given SQL text.
        /// </summary>
        protected override IDbCommand CreateIDBCommand(string cmdText)
        {
            return new NpgsqlCommand(cmdText, mPostgresConn1, mPostgresTransaction);
        }

        /// <summary>
        /// Passes false for bLikeStatement, so backslashes in the value are left as they are.
        /// </summary>
        protected override object CreateIDBParameter(string pName, OleDbType pType, int pLength, string pValue)
        {
            return this.CreateIDBParameter(pName, pType, pLength, pValue, false);
        }

        /// <summary>
        /// Maps the OleDbType to a DbType and passes pLength as the parameter size. Only VarChar,
        /// Double, Integer and BigInt are accepted. Any other type, for example DBTimeStamp, throws
        /// a plain Exception before a parameter is created.
        /// </summary>
        protected override object CreateIDBParameter(string pName, OleDbType pType, int pLength, string pValue, bool bLikeStatement)
        {

            DbType sType = DbType.String;

            if (pType.Equals(OleDbType.VarChar))
            {
                sType = DbType.String;
            }
            else if (pType.Equals(OleDbType.Double))
            {
                sType = DbType.Double;
            }
            else if (pType.Equals(OleDbType.Integer))
            {
                sType = DbType.Int32;
            }
            else if (pType.Equals(OleDbType.BigInt))
            {
                sType = DbType.Int64;
            }
            else
            {
                throw new Exception("DBType in CreateIDBParameter not defined: " + pType.ToString());
            }
            NpgsqlParameter mNpgsqlParameter = new NpgsqlParameter(pName, sType, pLength);

            // In a PostgreSQL LIKE pattern the backslash is the default escape character, so each
            // one is doubled to match itself literally; for example, C:\temp becomes C:\\temp.
            // pValue must not be null in this branch, because Replace is called on it.
            if (bLikeStatement)
            {
                mNpgsqlParameter.Value = pValue.Replace ("\\","\\\\");
            }
            else
            {
                mNpgsqlParameter.Value = pValue;
            }

            return mNpgsqlParameter;
        }

        /// <summary>
        /// Builds a typed parameter whose value is NULL. The Add*Field methods use it to store an
        /// empty string as NULL while keeping the declared VarChar type and length.
        /// </summary>
        protected override object CreateIDBParameter(string pName, OleDbType pType, int pLength, System.DBNull pValue)
        {
            DbType sType = DbType.String;

            if (pType.Equals(OleDbType.VarChar))
            {
                sType = DbType.String;
            }
            else if (pType.Equals(OleDbType.Double))
            {
                sType = DbType.Double;
            }
            else if (pType.Equals(OleDbType.Integer))
            {
                sType = DbType.Int32;
            }
            else if (pType.Equals(OleDbType.BigInt))
            {
                sType = DbType.Int64;
            }
            else
            {
                throw new Exception("DBType in CreateIDBParameter not defined: " + pType.ToString());
            }
            NpgsqlParameter mNpgsqlParameter = new NpgsqlParameter(pName, sType, pLength);

            mNpgsqlParameter.Value = pValue;

            return mNpgsqlParameter;
        }

        /// <summary>
        /// Takes no length. AddInsertField for long also lands here through its double cast, where
        /// BigInt maps to Int64 while the stored value stays a double.
        /// </summary>
        protected override object CreateIDBParameter(string pName, OleDbType pType, double pValue)
        {
            DbType sType = DbType.String;

            if (pType.Equals(OleDbType.VarChar))
            {
                sType = DbType.String;
            }
            else if (pType.Equals(OleDbType.Double))
            {
                sType = DbType.Double;
            }
            else if (pType.Equals(OleDbType.Integer))
            {
                sType = DbType.Int32;
            }
            else if (pType.Equals(OleDbType.BigInt))
            {
                sType = DbType.Int64;
            }
            else
            {
                throw new Exception("DBType in CreateIDBParameter not defined: " + pType.ToString());

            }

            NpgsqlParameter mNpgsqlParameter = new NpgsqlParameter(pName, sType);
            mNpgsqlParameter.Value = pValue;

            return mNpgsqlParameter;
        }

        /// <summary>
        /// This is the only overload that maps DBTimeStamp to DateTime. It receives boxed ints,
        /// longs and DateTimes, or DBNull, from the field builders, so the same mapping covers both
        /// real values and NULL.
        /// </summary>
        protected override object CreateIDBParameter(string pName, OleDbType pType, object pValue)
        {
            DbType sType = DbType.String;

            if (pType.Equals(OleDbType.VarChar))
            {
                sType = DbType.String;
            }
            else if (pType.Equals(OleDbType.Double))
            {
                sType = DbType.Double;
            }
            else if (pType.Equals(OleDbType.Integer))
            {
                sType = DbType.Int32;
            }
            else if (pType.Equals(OleDbType.BigInt))
            {
                sType = DbType.Int64;
            }
            else if (pType.Equals(OleDbType.DBTimeStamp))
            {
                sType = DbType.DateTime;
            }
            else
            {
                throw new Exception("DBType in CreateIDBParameter not defined: " + pType.ToString());

            }
            NpgsqlParameter mNpgsqlParameter = new NpgsqlParameter(pName, sType);
            mNpgsqlParameter.Value = pValue;

            return mNpgsqlParameter;
        }

        /// <summary>
        /// This overload has no BigInt branch, so BigInt throws here. It serves Integer values,
        /// including the 1/0 written for booleans.
        /// </summary>
        protected override object CreateIDBParameter(string pName, OleDbType pType, int pValue)
        {
            DbType sType = DbType.String;

            if (pType.Equals(OleDbType.VarChar))
            {
                sType = DbType.String;
            }
            else if (pType.Equals(OleDbType.Double))
            {
                sType = DbType.Double;
            }
            else if (pType.Equals(OleDbType.Integer))
            {
                sType = DbType.Int32;
            }
            else
            {
                throw new Exception("DBType in CreateIDBParameter not defined: " + pType.ToString());

            }

            NpgsqlParameter mNpgsqlParameter = new NpgsqlParameter(pName, sType);
            mNpgsqlParameter.Value = pValue;

            return mNpgsqlParameter;
        }

        /// <summary>
        /// Writes the SQL text and then one line per parameter: its name, NpgsqlDbType, DbType in
        /// parentheses, and its value. A null value prints as empty. The foreach casts each
        /// parameter to NpgsqlParameter, so a command holding any other parameter type throws
        /// InvalidCastException here.
        /// </summary>
        protected override void LogOLEDBDebug(ref IDbCommand mCommand)
        {
            if (logger.IsDebugEnabled && mCommand != null)
            {
                logger.Debug("SQL:" + mCommand.CommandText);
                foreach (NpgsqlParameter p in mCommand.Parameters)
                {
                    logger.Debug(p.ParameterName + " " + p.NpgsqlDbType.ToString() + " (" + p.DbType.ToString() + "): " + (p.Value == null ? "" : p.Value.ToString()));
                }

            }
        }

        /// <summary>
        /// The ref parameter lets the method replace whichever field was passed. That is also why
        /// ReferenceEquals with mPostgresConn1 is true only when conn1 itself is being opened.
        /// </summary>
        private void OpenConnection(ref NpgsqlConnection mPostgresConn)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start OpenConnection");
            }

            if (!this.KeepConnectionAlive)
            {
                // Makes at most five attempts. After the nth failure it sleeps 100·n ms, so 100,
                // 200, 300, 400 and 500 ms, about 1.5 s in total, before the fifth failure is
                // thrown. The loop bound of 5 would allow a sixth pass, but the throw at 5 stops
                // it.
                int iLoopCount = 0;
                bool endLoop = false;
                try
                {
                    while ((!endLoop) && (iLoopCount <= 5))
                    {
                        try
                        {
                            iLoopCount++;
                            if (logger.IsDebugEnabled)
                            {
                                logger.Debug(iLoopCount.ToString() + ". time to connect to " + this.strConnectionStringWithoutLogonCredentials + " ...");
                            }
                            if (!endLoop)
                            {
                                //Verbindungsaufbau zur Datenbank:
                                mPostgresConn = new NpgsqlConnection(this.strConnectionString);
                                // A new connection object is created on every attempt. The
                                // transaction is begun only when conn1 itself was just
                                // opened. The counter is raised only after Open and
                                // BeginTransaction have both succeeded.
                                mPostgresConn.Open();
                                //Transaction immer von DBConn1 holen!
                                if (ReferenceEquals(mPostgresConn, mPostgresConn1)) this.BeginTransaction();
                                this.iCURRENT_CONNECTIONS++;
                                endLoop = true;

                            }
                            if (logger.IsDebugEnabled)
                            {
                                logger.Debug("Connect to '" + this.strConnectionStringWithoutLogonCredentials + "' successful");
                            }

                        }
                        catch (NpgsqlException ex)
                        {

                            // The pause comes before the throw check, so even the final failure
                            // waits 500 ms before the exception leaves.
                            System.Threading.Thread.Sleep(100 * iLoopCount);
                            // An exception is built on every failure but thrown only on the fifth.
                            // It carries the connection string without credentials and the
                            // driver's message.
                            GeoException eGeo = new GeoException(GeoException.A_NPGSQL_CONNECTION_ERROR, this.strConnectionStringWithoutLogonCredentials, ex.Message);
                            if (iLoopCount == 5)
                            {
                                throw eGeo;
                            }
                        }
                    }

                }
                catch (InvalidOperationException e)
                {
                    // An InvalidOperationException is not caught by the inner NpgsqlException
                    // handler. It ends the retries at once and is rethrown under the connection
                    // error code.
                    GeoException eGeo = new GeoException(GeoException.A_NPGSQL_CONNECTION_ERROR, this.strConnectionStringWithoutLogonCredentials, e.Message);
                    throw eGeo;
                }

            }
            else //if (!KeepConnectionAlive) == if (KeepConnectionAlive)
            {
                // Keep-alive mode reuses a connection that is already Open. It creates no new
                // object and does not count it again.
                int iLoopCount = 0;
                bool endLoop = false;
                try
                {
                    while ((!endLoop) && (iLoopCount <= 5))
                    {
                        try
                        {
                            iLoopCount++;
                            if (logger.IsDebugEnabled)
                            {
                                logger.Debug(iLoopCount.ToString() + ". time ...");
                            }

                            if (mPostgresConn != null)
                            {
                                if (logger.IsDebugEnabled)
                                {
                                    logger.Debug("Connection still available...");
                                }

                                // Only exactly Open counts. Any other state of an existing
                                // connection falls through to creating a new one.
                                if (mPostgresConn.State == ConnectionState.Open)
                                {
                                    if (logger.IsDebugEnabled)
                                    {
                                        logger.Debug("State: Open");
                                    }
                                    endLoop = true;
                                }
                                else
                                {
                                    if (logger.IsDebugEnabled)
                                    {
                                        // The logged state is the one of the connection mConn()
                                        // selects, which need not be the connection being opened
                                        // here.
                                        logger.Debug("State: " + this.mConn().State.ToString());
                                    }
                                }
                            }

                            if (!endLoop)
                            {
                                //Verbindungsaufbau zur Datenbank:
                                mPostgresConn = new NpgsqlConnection(this.strConnectionString);
                                // If Open throws, the new object stays in the field and the next
                                // pass replaces it with another new connection.
                                mPostgresConn.Open();

                                //Transaction immer von DBConn1 holen!
                                if (ReferenceEquals(mPostgresConn, mPostgresConn1)) this.BeginTransaction();

                                // As in the other branch, the counter is raised only after Open
                                // and any BeginTransaction have both succeeded.
                                this.iCURRENT_CONNECTIONS++;

                                endLoop = true;
                            }
                            if (logger.IsDebugEnabled)
                            {
                                logger.Debug("Connect to '" + this.strConnectionStringWithoutLogonCredentials + "' successful");
                            }

                        }
                        catch (NpgsqlException ex)
                        {
                            System.Threading.Thread.Sleep(100 * iLoopCount);


                            // Keep-alive failures use the OLEDB connection error code and keep the
                            // driver exception as the inner exception. The other branch puts the
                            // connection string into its error.
                            GeoException eGeo = new GeoException(GeoException.A_OLEDB_CONNECTION_ERROR, ex.Message, ex);
                            if (iLoopCount == 5)
                            {
                                throw eGeo;
                            }
                        }
                    }

                }
                catch (InvalidOperationException e)
                {
                    // In keep-alive mode an InvalidOperationException is reported under the
                    // not-installed code rather than a connection error.
                    GeoException eGeo = new GeoException(GeoException.A_OLEDB_NOT_INSTALLED, this.strConnectionStringWithoutLogonCredentials, e.Message);
                    throw eGeo;
                }

            }

            if (logger.IsDebugEnabled)
            {
                // Logs the running total of opened connections after either branch.
                logger.Debug("Anzahl Connections: " + this.iCURRENT_CONNECTIONS.ToString());
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End OpenConnection");
            }

        }

        /// <summary>
        /// For Npgsql errors, the numeric ErrorCode is put before the message with a hyphen, as in
        /// code-message. Any other exception yields its plain message.
        /// </summary>
        protected override string GetFormattedExcelptionMessage(Exception exc)
        {
            if (exc is NpgsqlException)
            {
                return ((NpgsqlException)exc).ErrorCode.ToString() + "-" + exc.Message;
            }
            else
            {
                return exc.Message;
            }
        }


        /// <summary>
        /// SQLSTATE 23505 is PostgreSQL's unique_violation. Any exception that is not a
        /// PostgresException returns false.
        /// </summary>
        protected override bool isUniqueConstraintError(Exception mEx)
        {
            if (mEx is PostgresException && ((PostgresException)mEx).SqlState.Equals("23505"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// SQLSTATE 23503 is PostgreSQL's foreign_key_violation. Other exception types return
        /// false.
        /// </summary>
        protected override bool isForeignKeyConstraintError(Exception mEx)
        {
            if (mEx is PostgresException && ((PostgresException)mEx).SqlState.Equals("23503"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// conn1 is always made available: it is opened when null, Closed or Broken. conn2 and
        /// conn3 are only reopened if they already exist, and states such as Open, Connecting or
        /// Fetching are left alone. Reopening conn1 also begins a new transaction, and the field is
        /// overwritten even if it still held the old one.
        /// </summary>
        internal override void CheckDBConnection()
        {
            if (mPostgresConn1 == null)
            {
                OpenConnection(ref mPostgresConn1);
            }
            else
            {
                if (mPostgresConn1.State == ConnectionState.Closed || mPostgresConn1.State == ConnectionState.Broken)
                {
                    OpenConnection(ref mPostgresConn1);
                }
            }

            if (mPostgresConn2 != null)
            {
                if (mPostgresConn2.State == ConnectionState.Closed || mPostgresConn2.State == ConnectionState.Broken)
                {
                    OpenConnection(ref mPostgresConn2);
                }
            }

            if (mPostgresConn3 != null)
            {
                if (mPostgresConn3.State == ConnectionState.Closed || mPostgresConn3.State == ConnectionState.Broken)
                {
                    OpenConnection(ref mPostgresConn3);
                }
            }

        }


        /// <summary>
        /// This unforced variant closes nothing while KeepConnectionAlive is set.
        /// </summary>
        internal override void CloseDBConnection()
        {
            this.CloseDBConnection(false);
        }
        /// <summary>
        /// The condition amounts to either KeepConnectionAlive being off or bForceClosingConnection
        /// being true. Unlike Dispose(bool), the fields keep their references after Close and
        /// Dispose, so CheckDBConnection later decides on reopening by their State.
        /// </summary>
        internal override void CloseDBConnection(bool bForceClosingConnection)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start CloseDBConnection");
            }

            if (!this.KeepConnectionAlive || ((this.KeepConnectionAlive) && bForceClosingConnection))
            {
                try
                {
                    // Each non-null connection lowers the counter by one. For example, with conn1
                    // and conn2 open the count drops by 2.
                    if (mPostgresConn1 != null)
                    {
                        mPostgresConn1.Close();
                        this.iCURRENT_CONNECTIONS--;
                        mPostgresConn1.Dispose();
                    }

                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Disconnect mPostgresConn1 successful");
                    }
                }
                catch (Exception exc)
                {

                    // A failure is wrapped as C_DISCONNECT_FAILED and ends the method at once.
                    // Connections later in the order conn1, conn2, conn3 are then left as they
                    // are, and the log lines at the end do not run. mPostgresTransaction is not
                    // cleared here.
                    GeoException eGeo = new GeoException(GeoException.C_DISCONNECT_FAILED, exc);
                    throw eGeo;
                }
                try
                {
                    if (mPostgresConn2 != null)
                    {
                        mPostgresConn2.Close();
                        this.iCURRENT_CONNECTIONS--;
                        mPostgresConn2.Dispose();
                    }

                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Disconnect mPostgresConn2 successful");
                    }
                }
                catch (Exception exc)
                {

                    GeoException eGeo = new GeoException(GeoException.C_DISCONNECT_FAILED, exc);
                    throw eGeo;
                }

                try
                {
                    if (mPostgresConn3 != null)
                    {
                        mPostgresConn3.Close();
                        this.iCURRENT_CONNECTIONS--;
                        mPostgresConn3.Dispose();
                    }

                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Disconnect mPostgresConn3 successful");
                    }
                }
                catch (Exception exc)
                {

                    GeoException eGeo = new GeoException(GeoException.C_DISCONNECT_FAILED, exc);
                    throw eGeo;
                }

            }
            else
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("nothing closed because of Parameter KeepConnectionAlive");
                }
            }

            // The forced garbage collection runs only when strGeoOLEDBType equals "MSACCESS"
            // exactly, with case sensitivity.
            if (this.strGeoOLEDBType.Equals("MSACCESS"))
            {
                System.GC.Collect();
            }
                        
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Anzahl Connections: " + this.iCURRENT_CONNECTIONS.ToString());
            }
            if (logger.IsInfoEnabled)
            {
                logger.Info("End CloseDBConnection");
            }
        }

        /// <summary>
        /// Opens conn1 through CheckDBConnection, which also starts its transaction. The debug
        /// lines read every property through mConn(), which returns conn1 unless it is exactly
        /// Open|Fetching. If CheckDBConnection throws, nothing is logged.
        /// </summary>
        internal override void Connect()
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Connect");
            }
            //Bei PostgreSQL ist das OpenConnection

            this.CheckDBConnection(); //öffnet Connection mPostgresConn1
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Host: " + ((NpgsqlConnection)this.mConn()).Host);
                logger.Debug("ConnectionString: " + this.strConnectionStringWithoutLogonCredentials);
                logger.Debug("ConnectionTimeOut: " + this.mConn().ConnectionTimeout.ToString());
                logger.Debug("Database: " + this.mConn().Database);
                logger.Debug("DataSource: " + ((NpgsqlConnection)this.mConn()).DataSource);
                logger.Debug("ServerVersion: " + ((NpgsqlConnection)this.mConn()).ServerVersion);
                logger.Debug("State: " + this.mConn().State.ToString());
            }
            if (logger.IsInfoEnabled)
            {
                logger.Info("End Connect");
            }
        }

        /// <summary>
        /// Appends to a SET list only when the value changed. pFieldValue must not be null, because
        /// Equals is called on it. For example, with an empty builder, NAME changed to x gives
        /// NAME= :P_NAME, and a changed CITY then adds ,CITY= :P_CITY. An empty string is stored as
        /// NULL.
        /// </summary>
        protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName, int iLength, string pFieldValue, string pFieldValueOrig)
        {
            if (pFieldValue.Equals(pFieldValueOrig))
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("AddUpdateField: " + pFieldName + " nothing done because Value not changed");
                }
            }
            else
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("AddUpdateField: " + pFieldName + " - " + pFieldValue);
                }
                if (strSQL.Length > 0)
                {
                    strSQL.Append(",");
                }
                strSQL.Append(pFieldName).Append("= :P_" + pFieldName);

                if (pFieldValue.Equals(""))
                {
                    mCommand.Parameters.Add(this.CreateIDBParameter("P_" + pFieldName, OleDbType.VarChar, iLength, System.DBNull.Value));
                }
                else
                {
                    mCommand.Parameters.Add(this.CreateIDBParameter("P_" + pFieldName, OleDbType.VarChar, iLength, pFieldValue));
                }
            }
        }

        /// <summary>
        /// double.Equals treats NaN as equal to NaN, so NaN → NaN writes nothing. Any other
        /// difference adds the field.
        /// </summary>
        protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName, double pFieldValue, double pFieldValueOrig)
        {

            if (!pFieldValue.Equals(pFieldValueOrig))
            {
                if (strSQL.Length > 0)
                {
                    strSQL.Append(",");
                }
                strSQL.Append(pFieldName).Append("= :P_" + pFieldName);
                mCommand.Parameters.Add(this.CreateIDBParameter("P_" + pFieldName, OleDbType.Double, pFieldValue));
            }
        }

        /// <summary>
        /// Passes false for b0IsNull, so a changed value of 0 is written as 0, not NULL.
        /// </summary>
        protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName, int pFieldValue, int pFieldValueOrig)
        {
            AddUpdateField(mCommand, ref strSQL, pFieldName, pFieldValue, pFieldValueOrig, false);
        }

        /// <summary>
        /// With b0IsNull, a change to 0 is written as NULL; for example, 5 → 0 gives NULL, while 0
        /// → 0 writes nothing because the value is unchanged. The conditional expression has type
        /// object, so the object overload is chosen.
        /// </summary>
        protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName, int pFieldValue, int pFieldValueOrig, bool b0IsNull)
        {

            if (!pFieldValue.Equals(pFieldValueOrig))
            {
                if (strSQL.Length > 0)
                {
                    strSQL.Append(",");
                }
                strSQL.Append(pFieldName).Append("= :P_" + pFieldName);
                mCommand.Parameters.Add(this.CreateIDBParameter("P_" + pFieldName, OleDbType.Integer, (pFieldValue == 0 & b0IsNull ? System.DBNull.Value : (object)pFieldValue)));
            }

        }

        /// <summary>
        /// The value stays a boxed long in the object overload, where BigInt maps to Int64.
        /// </summary>
        protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName, long pFieldValue, long pFieldValueOrig, bool b0IsNull)
        {

            if (!pFieldValue.Equals(pFieldValueOrig))
            {
                if (strSQL.Length > 0)
                {
                    strSQL.Append(",");
                }
                strSQL.Append(pFieldName).Append("= :P_" + pFieldName);
                mCommand.Parameters.Add(this.CreateIDBParameter("P_" + pFieldName, OleDbType.BigInt, (pFieldValue == 0 & b0IsNull ? System.DBNull.Value : (object)pFieldValue)));
            }
        }

        /// <summary>
        /// DateTime.Equals compares ticks only. The object cast selects the only overload that maps
        /// DBTimeStamp.
        /// </summary>
        protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName, System.DateTime pFieldValue, System.DateTime pFieldValueOrig)
        {

            if (!pFieldValue.Equals(pFieldValueOrig))
            {
                if (strSQL.Length > 0)
                {
                    strSQL.Append(",");
                }
                strSQL.Append(pFieldName).Append("= :P_" + pFieldName);

                mCommand.Parameters.Add(this.CreateIDBParameter("P_" + pFieldName, OleDbType.DBTimeStamp, (object)pFieldValue));
            }


        }

        /// <summary>
        /// Booleans are stored as Integer 1 or 0 through the int overload.
        /// </summary>
        protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName, bool pFieldValue, bool pFieldValueOrig)
        {
            if (!pFieldValue.Equals(pFieldValueOrig))
            {
                if (strSQL.Length > 0)
                {
                    strSQL.Append(",");
                }
                strSQL.Append(pFieldName).Append("= :P_" + pFieldName);
                mCommand.Parameters.Add(this.CreateIDBParameter("P_" + pFieldName, OleDbType.Integer, (pFieldValue) == true ? 1 : 0));
            }

        }

        /// <summary>
        /// Grows the column list and the value list in step and adds the field unconditionally. The
        /// comma goes into both builders only when strSQLFields is non-empty, so both must start
        /// empty or start equally filled. For example, after ID and NAME the lists read ID,NAME and
        /// :P_ID,:P_NAME.
        /// </summary>
        protected override void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields, ref StringBuilder strSQLValues, string pFieldName, int iLength, string pFieldValue)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue);
            }

            if (strSQLFields.Length > 0)
            {
                strSQLFields.Append(",");
                strSQLValues.Append(",");
            }
            strSQLFields.Append(pFieldName);
            strSQLValues.Append(":P_" + pFieldName);
            if (pFieldValue.Equals(""))
            {
                mCommand.Parameters.Add(this.CreateIDBParameter("P_" + pFieldName, OleDbType.VarChar, iLength, System.DBNull.Value));
            }
            else
            {
                mCommand.Parameters.Add(this.CreateIDBParameter("P_" + pFieldName, OleDbType.VarChar, iLength, pFieldValue));
            }
        }

        /// <summary>
        /// The double goes straight to the double overload, with no length and no NULL case.
        /// </summary>
        protected override void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields, ref StringBuilder strSQLValues, string pFieldName, double pFieldValue)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue.ToString());
            }

            if (strSQLFields.Length > 0)
            {
                strSQLFields.Append(",");
                strSQLValues.Append(",");
            }
            strSQLFields.Append(pFieldName);
            strSQLValues.Append(":P_" + pFieldName);
            mCommand.Parameters.Add(this.CreateIDBParameter("P_" + pFieldName, OleDbType.Double, pFieldValue));
        }

        /// <summary>
        /// The object cast selects the overload that maps DBTimeStamp to DateTime.
        /// </summary>
        protected override void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields, ref StringBuilder strSQLValues, string pFieldName, DateTime pFieldValue)
        {

            if (logger.IsDebugEnabled)
            {
                logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue.ToString());
            }

            if (strSQLFields.Length > 0)
            {
                strSQLFields.Append(",");
                strSQLValues.Append(",");
            }
            strSQLFields.Append(pFieldName);
            strSQLValues.Append(":P_" + pFieldName);
            mCommand.Parameters.Add(this.CreateIDBParameter("P_" + pFieldName, OleDbType.DBTimeStamp, (object)pFieldValue));


        }

        /// <summary>
        /// With b0IsNull, 0 is inserted as NULL through the object overload. Every other value goes
        /// through the int overload as Integer.
        /// </summary>
        protected override void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields, ref StringBuilder strSQLValues, string pFieldName, int pFieldValue, bool b0IsNull)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue.ToString());
            }

            if (strSQLFields.Length > 0)
            {
                strSQLFields.Append(",");
                strSQLValues.Append(",");
            }
            strSQLFields.Append(pFieldName);
            strSQLValues.Append(":P_" + pFieldName);

            if (pFieldValue == 0 && b0IsNull)
            {
                mCommand.Parameters.Add(this.CreateIDBParameter("P_" + pFieldName, OleDbType.Integer, (object)System.DBNull.Value));
            }
            else
            {
                mCommand.Parameters.Add(this.CreateIDBParameter("P_" + pFieldName, OleDbType.Integer, pFieldValue));
            }
        }

        /// <summary>
        /// The NULL case uses the object overload. Otherwise the cast to double selects the double
        /// overload, which maps BigInt to Int64 while holding a double value.
        /// </summary>
        protected override void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields, ref StringBuilder strSQLValues, string pFieldName, long pFieldValue, bool b0IsNull)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue.ToString());
            }

            if (strSQLFields.Length > 0)
            {
                strSQLFields.Append(",");
                strSQLValues.Append(",");
            }
            strSQLFields.Append(pFieldName);
            strSQLValues.Append(":P_" + pFieldName);

            if (pFieldValue == 0 && b0IsNull)
            {
                mCommand.Parameters.Add(this.CreateIDBParameter("P_" + pFieldName, OleDbType.BigInt, (object)System.DBNull.Value));
            }
            else
            {
                mCommand.Parameters.Add(this.CreateIDBParameter("P_" + pFieldName, OleDbType.BigInt, (double)pFieldValue));
            }
        }

        /// <summary>
        /// As in the update variant, true is written as 1 and false as 0.
        /// </summary>
        protected override void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields, ref StringBuilder strSQLValues, string pFieldName, bool pFieldValue)
        {

            if (logger.IsDebugEnabled)
            {
                logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue.ToString());
            }

            if (strSQLFields.Length > 0)
            {
                strSQLFields.Append(",");
                strSQLValues.Append(",");
            }
            strSQLFields.Append(pFieldName);
            strSQLValues.Append(":P_" + pFieldName);
            mCommand.Parameters.Add(this.CreateIDBParameter("P_" + pFieldName, OleDbType.Integer, (pFieldValue) == true ? 1 : 0));
        }
        /// <summary>
        /// The colon prefix matches the :P_ placeholders that the Add*Field methods write into the
        /// SQL.
        /// </summary>
        protected override string GetParameterBindingName(string pParameterName)
        {
            return ":" + pParameterName;
        }

        /// <summary>
        /// conn1 must be open. The new transaction replaces the field without ending any previous
        /// one. OpenConnection calls this each time conn1 is opened.
        /// </summary>
        internal override void BeginTransaction()
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start BeginTransaction");
            }

            mPostgresTransaction = mPostgresConn1.BeginTransaction(IsolationLevel.ReadCommitted);

            if (logger.IsDebugEnabled)
            {
                logger.Debug("End BeginTransaction");
            }
        }

        /// <summary>
        /// Does nothing when no transaction is active. Afterwards the field is null, so commands
        /// created later carry no transaction until BeginTransaction runs again.
        /// </summary>
        internal override void CommitTransaction()
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start CommitTransaction");
            }

            if (mPostgresTransaction != null)
            {
                mPostgresTransaction.Commit();
                mPostgresTransaction.Dispose();
                mPostgresTransaction = null;
            }

            if (logger.IsDebugEnabled)
            {
                logger.Debug("End CommitTransaction");
            }
        }

        /// <summary>
        /// Follows the same rules as CommitTransaction: it does nothing without a transaction and
        /// leaves the field null afterwards.
        /// </summary>
        internal override void RollbackTransaction()
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start RollbackTransaction");
            }

            if (mPostgresTransaction != null)
            {
                mPostgresTransaction.Rollback();
                mPostgresTransaction.Dispose();
                mPostgresTransaction = null;
            }

            if (logger.IsDebugEnabled)
            {
                logger.Debug("End RollbackTransaction");
            }
        }


        /// <summary>
        /// Skipped silently when no transaction is active.
        /// </summary>
        protected override void ReleaseSavePoint(string pSavePointName)
        {
            if (mPostgresTransaction != null)
            {
                mPostgresTransaction.Release(pSavePointName);
            }
        }

        /// <summary>
        /// Skipped silently when no transaction is active, so later savepoint calls may refer to a
        /// savepoint that was never created.
        /// </summary>
        protected override void CreateSavePoint(string pSavePointName)
        {
            if (mPostgresTransaction != null)
            {
                mPostgresTransaction.Save(pSavePointName);
            }
        }

        /// <summary>
        /// Unlike the other savepoint methods this one has no null check, so it needs an active
        /// transaction and throws NullReferenceException otherwise. PostgreSQL also raises an error
        /// if the named savepoint does not exist in the current transaction.
        /// </summary>
        protected override void RollbackSavePoint(string pSavePointName)
        {
            mPostgresTransaction.Rollback(pSavePointName);
        }

    }
}
