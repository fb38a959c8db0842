/*
 * Adapts the shared SQL connector base to OLE DB: it hands the base class its current connection
 * and transaction, builds OleDb commands and typed parameters, and turns provider errors into
 * unique or foreign key checks. Opening a connection retries up to five times, starts a
 * transaction at once and runs the base class's post-open statements inside it, and every command
 * made afterwards carries that transaction. Closing honours KeepConnectionAlive, so a kept
 * connection is reused by CheckDBConnection until a forced close. Update and insert helpers append
 * column names with positional ? markers and add one parameter per marker in the same order;
 * CommitTransaction or RollbackTransaction ends the work.
 */
using System;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Threading;
using log4net;
using System.Data.Common;

namespace bralemex.UserMgmt
{
	internal class OleDBConnector : GeoSQLConnector
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(OleDBConnector));

		/// <summary>
		/// Replaced by a new instance on each open in OpenConnection; after CloseDBConnection the
		/// closed, disposed object stays here, so its State can still be read.
		/// </summary>
		private OleDbConnection mOLEDBConn = null;
		/// <summary>
		/// Begun right after each open and passed to every command by CreateIDBCommand; null after
		/// a commit or rollback.
		/// </summary>
		private OleDbTransaction mOLEDBTransaction = null;

		/// <summary>
		/// Gives the base class access to the connection; returns null before the first open and
		/// after Dispose(true).
		/// </summary>
		protected override IDbConnection mConn()
		{
			return mOLEDBConn;
		}

		#region Init
		protected override IDbTransaction mTransaction()
		{
			return mOLEDBTransaction;
		}
		#endregion Init

		#region IDataAdapter
		protected override IDbCommand CreateIDBCommand()
		{
			// The current transaction is set on each command, as OleDb refuses to run a command on
			// a connection with a pending local transaction unless the command has that
			// transaction.
			return new OleDbCommand("", mOLEDBConn, mOLEDBTransaction);
		}

		protected override IDbCommand CreateIDBCommand(string cmdText)
		{
			return new OleDbCommand(cmdText, mOLEDBConn, mOLEDBTransaction);
		}

		protected override Object CreateIDBParameter(String pName, OleDbType pType, int pLength, String pValue)
		{
			return CreateIDBParameter(pName, pType, pLength, pValue, false);
		}

		protected override Object CreateIDBParameter(String pName, OleDbType pType, int pLength, String pValue, bool bLikeStatement)
		{
			// Strings are bound as given; empty strings reach the database as NULL only through
			// the DBNull overload, which AddUpdateField and AddInsertField choose.
			return new OleDbParameter(pName, pType, pLength) { Value = pValue };
		}

		protected override Object CreateIDBParameter(String pName, OleDbType pType, int pLength, DBNull pValue)
		{
			return new OleDbParameter(pName, pType, pLength) { Value = pValue };
		}

		protected override Object CreateIDBParameter(String pName, OleDbType pType, double pValue)
		{
			return new OleDbParameter(pName, pType) { Value = pValue };
		}

		protected override Object CreateIDBParameter(String pName, OleDbType pType, int pValue)
		{
			return new OleDbParameter(pName, pType) { Value = pValue };
		}
		protected override Object CreateIDBParameter(String pName, OleDbType pType, Object pValue)
		{
			// Takes values already boxed, such as DBNull or an int picked at run time; the
			// OleDbType given here decides how the provider converts them.
			return new OleDbParameter(pName, pType) { Value = pValue };
		}

		protected override String GetFormattedExcelptionMessage(Exception exc)
		{
			if (exc is OleDbException)
			{
				// Example: an OleDbException with ErrorCode -5 and message "x" gives "-5-x"; any
				// other exception gives only its message.
				return ((OleDbException)exc).ErrorCode.ToString() + "-" + exc.Message;
			}
			return exc.Message;
		}

		protected override bool isUniqueConstraintError(System.Exception mEx)
		{
			// Oracle reports a unique key violation as ORA-00001 in the message text, which is
			// checked first; otherwise a fixed ErrorCode together with a fixed NativeError on the
			// first Errors entry counts too, and the Count check keeps Errors[0] from being read
			// on an empty collection.
			if (mEx is OleDbException)
			{
				if (mEx.Message != null && mEx.Message.IndexOf("ORA-00001") >= 0)
				{
					return true;
				}
				else if (((OleDbException)mEx).ErrorCode == -2147467259 && ((OleDbException)mEx).Errors.Count > 0 &&
					((OleDbException)mEx).Errors[0].NativeError == -105121349)
				{
					return true;
				}
			}
			return false;
		}

		protected override bool isForeignKeyConstraintError(System.Exception mEx)
		{
			if (mEx is OleDbException)
			{
				// ORA-02291 (parent key not found) and ORA-02292 (child record found) both count,
				// so violations from inserts as well as deletes are caught; non-OleDb exceptions
				// always give false.
				if (mEx.Message != null && (mEx.Message.IndexOf("ORA-02291") >= 0 || mEx.Message.IndexOf("ORA-02292") >= 0))
				{
					return true;
				}
			}
			return false;
		}
		#endregion IDataAdapter

		#region Local
		#region Constructor
		internal OleDBConnector(GeoUserMgmt pUserMgmt, GeoOLEDB pGeoOLEDB, bool pKeepConnectionAlive)
			: base()
		{
			if (logger.IsInfoEnabled)
				logger.Info("Start constructor ODBCConnector");

			// All three arguments are handed to Initialize in the base class.
			Initialize(pUserMgmt, pGeoOLEDB, pKeepConnectionAlive);

			if (logger.IsInfoEnabled)
				logger.Info("End constructor ODBCConnector");
		}
		#endregion Constructor

		protected override void LogOLEDBDebug(ref IDbCommand mCommand)
		{
			if (logger.IsDebugEnabled && mCommand!=null)
			{
				logger.Debug("SQL:" + mCommand.CommandText);
				// Parameters are logged in the order they bind to the ? markers; a null value
				// prints as empty text.
				foreach (OleDbParameter mParam in mCommand.Parameters)
				{
					logger.Debug(mParam.ParameterName + " " + mParam.OleDbType.ToString() + " (" + mParam.DbType.ToString() + "): " + (mParam.Value == null ? "" : mParam.Value.ToString()));
				}

			}
		}

		#region Dispose

		/// <summary>
		/// Dispose of the Connector.
		/// </summary>
		public override void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose(bool disposing) executes in two distinct scenarios.
		/// If disposing equals true, the method has been called directly
		/// or indirectly by a user's code. Managed and unmanaged resources
		/// can be disposed.
		/// If disposing equals false, the method has been called by the 
		/// runtime from inside the finalizer and you should not reference 
		/// other objects. Only unmanaged resources can be disposed.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// Only the managed path releases anything; the finalizer's Dispose(false) leaves the
			// connection alone. Close, Dispose and clearing the field are each wrapped, so one
			// failure does not stop the rest, and errors are dropped.
			if (disposing)
			{
				if (mConn() != null)
				{
					try
					{
						mConn().Close();
					}
					catch (Exception) { }
					try
					{
						mConn().Dispose();
					}
					catch (Exception ) { }
					try
					{
						mOLEDBConn = null;
					}
					catch (Exception ) { }
				}
			}
		}

		// Use C# destructor syntax for finalization code.
		/// <summary>
		/// Dispose of the Connector and close DB Connection.
		/// </summary>
		~OleDBConnector()
		{
			// Simply call Dispose(false).
			Dispose(false);
		}
		#endregion Dispose

		#region Connections
		protected void ExecutePostConnectionOpenStatements()
		{
			if (logger.IsDebugEnabled)
				logger.Debug("Start ExecutePostConnectionOpenStatements");
			IDbCommand	mCommand= null;

			if (logger.IsInfoEnabled)
				logger.Info("Start/End ExecutePostConnectionOpenStatements");

			// Each statement runs on the freshly opened connection inside the transaction just
			// begun; an OleDbException here escapes to OpenConnection's catch and counts as a
			// failed attempt.
			foreach (String strSQL in arrPostOpenConnectionStatements)
			{
				if (logger.IsDebugEnabled)
					logger.Debug("Execute " + strSQL + " ...");
				mCommand = CreateIDBCommand(strSQL);
				// Connection is set again on the command, while its transaction comes from
				// CreateIDBCommand.
				mCommand.Connection = mConn();
				mCommand.ExecuteNonQuery();
				if (logger.IsDebugEnabled)
					logger.Debug("... done sucessfully");
			}
			if (logger.IsDebugEnabled)
				logger.Debug("End ExecutePostConnectionOpenStatements");
		}

		private void OpenConnection()
		{
			if (logger.IsInfoEnabled)
				logger.Info("Start OpenConnection");
			// Without keep-alive, every call builds a new connection; with it, a connection still
			// Open is reused and only a missing or non-open one is replaced.
			if (!KeepConnectionAlive)
			{
				int iConnectThriesCount = 0; // 5 times
				bool bMaxThriesReached = false;
				try
				{
					// Up to five attempts: each OleDbException sleeps 100 ms times the attempt
					// number (100, 200, 300, 400 ms); the fifth failure sleeps 500 ms and then
					// throws a GeoException wrapping the provider error. bMaxThriesReached is set
					// only on success and ends the loop.
					while (!bMaxThriesReached && iConnectThriesCount <= 5)
					{
						try
						{
							iConnectThriesCount++;
							if (logger.IsDebugEnabled)
								logger.Debug(iConnectThriesCount.ToString() + ". time to connect to " + this.strConnectionStringWithoutLogonCredentials + " ...");
							if (!bMaxThriesReached)
							{
								// Order matters: open, begin the transaction so later commands can
								// enlist, count the connection, then run the post-open statements
								// inside that transaction.
								mOLEDBConn = new OleDbConnection(this.strConnectionString);
								mConn().Open();
								BeginTransaction();
								iCURRENT_CONNECTIONS++;

								ExecutePostConnectionOpenStatements();
								bMaxThriesReached = true;
							}
							if (logger.IsDebugEnabled)
								logger.Debug("Connect to '" + this.strConnectionStringWithoutLogonCredentials + "' successful");
						}
						catch (OleDbException oledbEx)
						{
							// siehe Artikel: http://support.microsoft.com/?scid=kb%3Bde-de%3B316675&x=13&y=17
							Thread.Sleep(100 * iConnectThriesCount);
							GeoException geoEx = new GeoException(GeoException.A_OLEDB_CONNECTION_ERROR, oledbEx.Message, oledbEx);
							if (iConnectThriesCount == 5)
								throw geoEx;
						}
					}
				}
				catch (InvalidOperationException invalidEx)
				{
					// An InvalidOperationException from any attempt stops the retries at once and
					// is rethrown with the A_OLEDB_NOT_INSTALLED code and the connection string
					// without credentials.
					throw new GeoException(GeoException.A_OLEDB_NOT_INSTALLED, this.strConnectionStringWithoutLogonCredentials, invalidEx.Message);
				}
			}
			else
			{
				int iConnectThriesCount = 0; // 5 times
				bool bMaxThriesReached = false;
				try
				{
					while (!bMaxThriesReached && iConnectThriesCount <= 5)
					{
						try
						{
							iConnectThriesCount++;
							if (logger.IsDebugEnabled)
								logger.Debug(iConnectThriesCount.ToString() + ". time ...");

							// A connection still Open ends the loop with no new transaction and no
							// post-open statements; any other state falls through to a fresh
							// connection.
							if (mConn() != null)
							{
								if (logger.IsDebugEnabled)
									logger.Debug("Connection still available...");
								if (mConn().State == ConnectionState.Open)
								{
									if (logger.IsDebugEnabled)
										logger.Debug("State: Open");
									bMaxThriesReached = true;
								}
								else
								{
									if (logger.IsDebugEnabled)
										logger.Debug("State: " + mConn().State.ToString());
								}
							}
							if (!bMaxThriesReached)
							{
								// if ProviderExtension is not correct in web.config, this blocks!
								if (logger.IsDebugEnabled)
									logger.Debug("Try to open OleDbConnection connection: (If this action times out, check web.config whether ProviderExtension is correct: e.g. <ProviderExtension>.1</ProviderExtension> for some Oracle/MSSQL Clients)");
								mOLEDBConn = new OleDbConnection(this.strConnectionString);
								mConn().Open();
								BeginTransaction();
								iCURRENT_CONNECTIONS++;

								ExecutePostConnectionOpenStatements();
								bMaxThriesReached = true;
							}
							if (logger.IsDebugEnabled)
								logger.Debug("Connect to '" + this.strConnectionStringWithoutLogonCredentials + "' successful");
						}
						catch (OleDbException oledbEx)
						{
							// siehe Artikel: http://support.microsoft.com/?scid=kb%3Bde-de%3B316675&x=13&y=17
							Thread.Sleep(100 * iConnectThriesCount);
							GeoException geoEx = new GeoException(GeoException.A_OLEDB_CONNECTION_ERROR, oledbEx.Message, oledbEx);
							if (iConnectThriesCount == 5)
								throw geoEx;
						}
					}
				}
				catch (InvalidOperationException invalidEx)
				{
					throw new GeoException(GeoException.A_OLEDB_NOT_INSTALLED, this.strConnectionStringWithoutLogonCredentials, invalidEx.Message);
				}
			}
			if (logger.IsDebugEnabled)
				logger.Debug("Anzahl Connections: " + iCURRENT_CONNECTIONS.ToString());
			if (logger.IsInfoEnabled)
				logger.Info("End OpenConnection");
		}

		internal override void CheckDBConnection()
		{
			// Reopens only when there is no connection yet or it is Closed or Broken; Open or busy
			// states are left alone. After CloseDBConnection the disposed connection reports
			// Closed, so the next check opens a new one.
			if (mConn() == null)
				OpenConnection();
			else if (mConn().State == ConnectionState.Closed || mConn().State == ConnectionState.Broken)
				OpenConnection();
		}

		internal override void CloseDBConnection()
		{
			CloseDBConnection(false);
		}
		internal override void CloseDBConnection(bool bForceClosingConnection)
		{
			if (logger.IsInfoEnabled)
				logger.Info("Start CloseDBConnection");
			// Closes when keep-alive is off, or when it is on and the close is forced. The counter
			// drops only after Close succeeds; any failure, including a null connection, is
			// rethrown as a C_DISCONNECT_FAILED GeoException.
			if (!KeepConnectionAlive || (KeepConnectionAlive & bForceClosingConnection))
			{
				try
				{
					mConn().Close();
					iCURRENT_CONNECTIONS--;
					mConn().Dispose();


					if (logger.IsDebugEnabled)
						logger.Debug("Disconnect successful");
				}
				catch (Exception exc)
				{
					throw new GeoException(GeoException.C_DISCONNECT_FAILED, exc);
				}
			}
			else
				if (logger.IsInfoEnabled)
					logger.Info("nothing closed because of Parameter KeepConnectionAlive");

			// For MSACCESS the collection runs whether or not the connection was actually closed
			// above.
			if (strGeoOLEDBType.Equals("MSACCESS"))
			{
				// fixing error for Access see: Busy Error 3051: Korrektur/Fix Hinweise in "4_-_Anleitungen/13_-_Diverses_Vorgehen/03_-_Korrektur_Fixes/Access_DB/04_-_Fehler_3051_aber_DB_ist_nicht_busy"
				// c) Opening and Closing a MS Access .mdb file as a DSN using ODBC and ADO.
				// d) Opening and Closing a MS Access .mdb file as a DSN-Less Connection using ODBC and ADO.				
				// f) Opening a MS Access database as a .mdb file using DAO, ODBC, and ADO.
				// g) Opening a MS Access 4.0 database (.mdb) as an MS Excel Data Source using DAO and ODBC.
				// h) Opening a MS Excel 4.0 spreadsheet (.xls) as an MS Access Data Source using DAO and ODBC.
				GC.Collect();
			}

			if (logger.IsDebugEnabled)
				logger.Debug("Anzahl Connections: " + iCURRENT_CONNECTIONS.ToString());
			if (logger.IsInfoEnabled)
				logger.Info("End CloseDBConnection");
		}

		#endregion Connections

		internal override void Connect()
		{
			if (logger.IsInfoEnabled)
				logger.Info("Start Connect");
			// Opens or reopens as needed first, so the debug lines below read a live connection.
			CheckDBConnection();
			if (logger.IsDebugEnabled)
			{
				logger.Debug("Provider: " + ((OleDbConnection)mConn()).Provider);
				logger.Debug("ConnectionString: " + this.strConnectionStringWithoutLogonCredentials);
				logger.Debug("ConnectionTimeOut: " + mConn().ConnectionTimeout.ToString());
				logger.Debug("Database: " + mConn().Database);
				logger.Debug("DataSource: " + ((OleDbConnection)mConn()).DataSource);
				logger.Debug("ServerVersion: " + ((OleDbConnection)mConn()).ServerVersion);
				logger.Debug("State: " + mConn().State.ToString());
			}
			if (logger.IsInfoEnabled)
				logger.Info("End Connect");
		}

		protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, String pFieldName, int iLength, String pFieldValue, String pFieldValueOrig)
		{
			// Unchanged values add nothing, so the SET list holds only changed fields; pFieldValue
			// must not be null, since Equals is called on it. Example: "abc" against "abc" returns
			// at once, while "" against "abc" appends NAME=? (after a comma if strSQL already
			// holds a field) and binds DBNull.
			if (pFieldValue.Equals(pFieldValueOrig))
			{
				if (logger.IsDebugEnabled)
					logger.Debug("AddUpdateField: " + pFieldName + " nothing done because Value not changed");
				return;
			}
			if (logger.IsDebugEnabled)
				logger.Debug("AddUpdateField: " + pFieldName + " - " + pFieldValue);
			if (strSQL.Length > 0)
				strSQL.Append(",");
			// Markers are positional, so each ? here must be matched by exactly one parameter
			// added in the same order; the P_ name is only a label.
			strSQL.Append(pFieldName).Append("=?");
			if (pFieldValue.Equals(""))
				mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.VarChar, iLength, DBNull.Value));
			else
				mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.VarChar, iLength, pFieldValue));
		}

		protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, String pFieldName, double pFieldValue, double pFieldValueOrig)
		{
			// Exact comparison: any difference at all, however small, adds the field.
			if (pFieldValue != pFieldValueOrig)
			{
				if (strSQL.Length > 0)
					strSQL.Append(",");
				strSQL.Append(pFieldName).Append("=?");
				mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Double, pFieldValue));
			}
		}

		protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, String pFieldName, DateTime pFieldValue, DateTime pFieldValueOrig)
		{
			if (pFieldValue != pFieldValueOrig)
			{
				if (strSQL.Length > 0)
					strSQL.Append(",");
				strSQL.Append(pFieldName).Append("=?");
				mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.DBTimeStamp, pFieldValue));
			}
		}

		protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, String pFieldName, int pFieldValue, int pFieldValueOrig)
		{
			AddUpdateField(mCommand, ref strSQL, pFieldName, pFieldValue, pFieldValueOrig, false);
		}

		protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, String pFieldName, int pFieldValue, int pFieldValueOrig, bool b0IsNull)
		{
			if (pFieldValue != pFieldValueOrig)
			{
				if (strSQL.Length > 0)
					strSQL.Append(",");
				strSQL.Append(pFieldName).Append("=?");
				// With b0IsNull a changed value of 0 is written as NULL: 5 changed to 0 binds
				// DBNull, 0 changed to 7 binds 7. Equal values add nothing, so 0 against an
				// original 0 never writes NULL.
				mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Integer, (pFieldValue == 0 && b0IsNull) ? DBNull.Value : (object)pFieldValue));
			}
		}

		protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, String pFieldName, Int64 pFieldValue, Int64 pFieldValueOrig, bool b0IsNull)
		{
			if (pFieldValue != pFieldValueOrig)
			{
				if (strSQL.Length > 0)
					strSQL.Append(",");
				strSQL.Append(pFieldName).Append("=?");
				mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.BigInt, (pFieldValue == 0 && b0IsNull) ? DBNull.Value : (object)pFieldValue));
			}
		}

		protected override void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, String pFieldName, bool pFieldValue, bool pFieldValueOrig)
		{
			if (pFieldValue != pFieldValueOrig)
			{
				if (strSQL.Length > 0)
					strSQL.Append(",");
				strSQL.Append(pFieldName).Append("=?");
				// Booleans go to the database as Double 1 or 0, the same as in AddInsertField.
				mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Double, pFieldValue == true ? 1 : 0));
			}
		}

		protected override void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields, ref StringBuilder strSQLValues, String pFieldName, int iLength, String pFieldValue)
		{
			if (logger.IsDebugEnabled)
				logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue);
			// Fields and values grow in step: the first field adds no comma, later ones add one to
			// both builders, giving e.g. "A,B" and "?,?". Insert fields are always added, with no
			// comparison to an original value.
			if (strSQLFields.Length > 0)
			{
				strSQLFields.Append(",");
				strSQLValues.Append(",");
			}
			strSQLFields.Append(pFieldName);
			strSQLValues.Append("?");
			// Empty strings are stored as NULL, as in the update path; a null value would throw at
			// Equals.
			if (pFieldValue.Equals(""))
				mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.VarChar, iLength, DBNull.Value));
			else
				mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.VarChar, iLength, pFieldValue));
		}

		protected override void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields, ref StringBuilder strSQLValues, String pFieldName, double pFieldValue)
		{
			if (logger.IsDebugEnabled)
				logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue.ToString());
			if (strSQLFields.Length > 0)
			{
				strSQLFields.Append(",");
				strSQLValues.Append(",");
			}
			strSQLFields.Append(pFieldName);
			strSQLValues.Append("?");
			mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Double, pFieldValue));
		}

		protected override void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields, ref StringBuilder strSQLValues, String pFieldName, int pFieldValue, bool b0IsNull)
		{
			if (logger.IsDebugEnabled)
				logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue.ToString());
			if (strSQLFields.Length > 0)
			{
				strSQLFields.Append(",");
				strSQLValues.Append(",");
			}
			strSQLFields.Append(pFieldName);
			strSQLValues.Append("?");
			// Zero is sent as DBNull only when b0IsNull is set, as in AddUpdateField.
			if (pFieldValue == 0 && b0IsNull)
				mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Integer, DBNull.Value));
			else
				mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Integer, pFieldValue));
		}

		protected override void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields, ref StringBuilder strSQLValues, String pFieldName, Int64 pFieldValue, bool b0IsNull)
		{
			if (logger.IsDebugEnabled)
				logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue.ToString());
			if (strSQLFields.Length > 0)
			{
				strSQLFields.Append(",");
				strSQLValues.Append(",");
			}
			strSQLFields.Append(pFieldName);
			strSQLValues.Append("?");
			// Zero is sent as DBNull when b0IsNull is set; other values are passed as double.
			if (pFieldValue == 0 && b0IsNull)
				mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.BigInt, DBNull.Value));
			else
				mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.BigInt, (double)pFieldValue));
		}

		protected override void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields, ref StringBuilder strSQLValues, String pFieldName, DateTime pFieldValue)
		{
			if (logger.IsDebugEnabled)
				logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue.ToString());
			if (strSQLFields.Length > 0)
			{
				strSQLFields.Append(",");
				strSQLValues.Append(",");
			}
			strSQLFields.Append(pFieldName);
			strSQLValues.Append("?");
			mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.DBTimeStamp, pFieldValue));
		}

		protected override void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields, ref StringBuilder strSQLValues, String pFieldName, bool pFieldValue)
		{
			if (logger.IsDebugEnabled)
				logger.Debug("AddInsertField: " + pFieldName + " - " + pFieldValue.ToString());
			if (strSQLFields.Length > 0)
			{
				strSQLFields.Append(",");
				strSQLValues.Append(",");
			}
			strSQLFields.Append(pFieldName);
			strSQLValues.Append("?");
			// True is sent as Double 1 and false as 0.
			mCommand.Parameters.Add(CreateIDBParameter("P_" + pFieldName, OleDbType.Double, pFieldValue == true ? 1 : 0));
		}

		protected override String GetParameterBindingName(String pParameterName)
		{
			// OleDb binds by position, not by name, so every parameter marker is ? whatever name
			// is asked for.
			return "?";
		}

		#region Transaction
		internal override void BeginTransaction()
		{
			if (logger.IsDebugEnabled)
				logger.Debug("Start BeginTransaction");
			// Needs an open connection in mOLEDBConn; OpenConnection calls this right after Open.
			// The new transaction overwrites whatever was held in the field.
			mOLEDBTransaction = mOLEDBConn.BeginTransaction();
			if (logger.IsDebugEnabled)
				logger.Debug("End BeginTransaction");
		}

		internal override void CommitTransaction()
		{
			if (logger.IsDebugEnabled)
				logger.Debug("Start CommitTransaction");
			if (mOLEDBTransaction != null)
			{
				// Commit, dispose and clear, so a second call does nothing and later commands are
				// made without a transaction until BeginTransaction runs again.
				mOLEDBTransaction.Commit();
				mOLEDBTransaction.Dispose();
				mOLEDBTransaction = null;
			}
			if (logger.IsDebugEnabled)
				logger.Debug("End CommitTransaction");
		}

		internal override void RollbackTransaction()
		{
			if (logger.IsDebugEnabled)
				logger.Debug("Start RollbackTransaction");
			if (mOLEDBTransaction != null)
			{
				// Same clearing as CommitTransaction; with no transaction held, the call does
				// nothing.
				mOLEDBTransaction.Rollback();
				mOLEDBTransaction.Dispose();
				mOLEDBTransaction = null;
			}
			if (logger.IsDebugEnabled)
				logger.Debug("End RollbackTransaction");
		}

		/// <summary>
		/// Savepoint calls do nothing for this connector; only the whole transaction is committed
		/// or rolled back.
		/// </summary>
		protected override void ReleaseSavePoint(string pSavePointName)
		{
		}

		protected override void CreateSavePoint(string pSavePointName)
		{
		}

		protected override void RollbackSavePoint(string pSavePointName)
		{
		}

		#endregion Transaction

		#endregion Local
	}
}
