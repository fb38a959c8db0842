/*
 * Persists project, template and three kinds of data-source records through the ADO.NET
 * interfaces, and leaves every provider-specific detail to abstract members that a concrete
 * subclass supplies: the connection, savepoints, parameter objects, placeholder spelling, error
 * classification and command logging. Each Save method opens a named savepoint and asks
 * ObjectExists whether the record is already stored. It then builds either an UPDATE that holds
 * only changed fields or an INSERT of every field, and the AddUpdateField and AddInsertField hooks
 * add SQL text and parameters to one command in step. Any failure rolls back to the savepoint and
 * is rethrown as a GeoException, and a unique-constraint violation on a known constraint name
 * becomes a duplicate-name error. Initialize fills the connection fields and calls Connect, so it
 * has to run before any Save; the two private readers turn a column of uncertain numeric or date
 * type into a long or a DateTime by trying one accessor after another.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Text;
using log4net;

namespace bralemex.UserMgmt
{
    /// <summary>
    /// Class definition for a DAO Connector
    /// </summary>
    internal abstract partial class GeoSQLConnector:GeoConnector
    {
        /// <summary>
        /// mConn
        /// </summary>
        protected abstract IDbConnection mConn();

        /// <summary>
        /// mTransaction
        /// </summary>
        protected abstract IDbTransaction mTransaction();

        /// <summary>
        /// mUserMgmt
        /// </summary>
        protected GeoUserMgmt mUserMgmt;

        /// <summary>
        /// iCURRENT_CONNECTIONS
        /// </summary>
        protected int iCURRENT_CONNECTIONS;

        /// <summary>
        /// getInt
        /// </summary>
        /// <param name="mRS"></param>
        /// <param name="iColumnIndex"></param>
        /// <returns></returns>
        private long getInt(IDataReader mRS, int iColumnIndex)
        {
            // The result starts at 0, and a NULL column also yields 0, so callers of getInt cannot
            // tell a NULL from a stored zero.
            long iRet = 0;
            // Each nested try is reached only when the accessor before it threw, so the first
            // accessor that accepts the provider's column type wins; an exception from the last
            // one, GetInt16, is not caught and leaves getInt.
            try
            {
                // A NULL column is answered here with 0 and no exception, so the fallbacks below
                // see only non-NULL values whose type GetInt64 rejects, or a reader whose IsDBNull
                // call itself threw.
                iRet = mRS.IsDBNull(iColumnIndex) ? 0 : mRS.GetInt64(iColumnIndex);
            }
            catch (Exception)
            {
                // Second attempt, for providers that return exact numeric columns as decimal
                // rather than as a 64-bit integer.
                try
                {
                    // The explicit decimal-to-long cast drops the fraction toward zero, e.g. 12.9m
                    // becomes 12 and -3.7m becomes -3; a decimal beyond the range of long throws
                    // OverflowException, which passes control on to the double attempt.
                    iRet = mRS.IsDBNull(iColumnIndex) ? 0 : (long) mRS.GetDecimal(iColumnIndex);
                }
                catch (Exception)
                {
                    // Third attempt, for floating-point columns; no IsDBNull check is repeated
                    // here because a NULL was already turned into 0 by the first attempt.
                    try
                    {
                        // The cast to long also truncates toward zero, so a stored 7.99 comes back
                        // as 7.
                        iRet = (long) mRS.GetDouble(iColumnIndex);
                    }
                    catch (Exception)
                    {
                        // Fourth attempt, for 32-bit integer columns.
                        try
                        {
                            // An int widens to long implicitly, so no value is lost on this path.
                            iRet = mRS.GetInt32(iColumnIndex);
                        }
                        catch (Exception)
                        {
                            // Last resort for 16-bit columns; this call sits outside any try, so a
                            // column of yet another type makes getInt throw to its caller.
                            iRet = mRS.GetInt16(iColumnIndex);
                        }
                    }
                }
            }
            // Whichever attempt succeeded has stored its value in iRet; the initial 0 is returned
            // only for a NULL column.
            return iRet;
        }

        /// <summary>
        /// getDate
        /// </summary>
        /// <param name="mRS"></param>
        /// <param name="iColumnIndex"></param>
        /// <returns></returns>
        private DateTime getDate(IDataReader mRS, int iColumnIndex)
        {
            // DateTime.Now is taken once on entry as the default, so a read that falls through
            // every attempt without assigning returns the time of the call, not DateTime.MinValue.
            DateTime dRet = DateTime.Now;
            // Same cascade as getInt, except that native date columns are tried first and every
            // numeric column is treated as a Unix timestamp and converted by
            // GeoUser.UnixTimeStampToDateTime.
            try
            {
                // A NULL date reads as the current local time from this second DateTime.Now call,
                // which can differ slightly from the value taken on entry.
                dRet = mRS.IsDBNull(iColumnIndex) ? DateTime.Now : mRS.GetDateTime(iColumnIndex);
            }
            catch (Exception)
            {
                // Second attempt, for timestamps stored as decimal numbers.
                try
                {
                    // The decimal is truncated to a long before conversion, so any fraction is
                    // lost, and a NULL here passes 0 to the converter; if the converter yields no
                    // value, .Value throws InvalidOperationException and control moves on to the
                    // double attempt.
                    dRet =
                        // ReSharper disable once PossibleInvalidOperationException
                        GeoUser.UnixTimeStampToDateTime(mRS.IsDBNull(iColumnIndex) ? 0 : (long) mRS.GetDecimal(iColumnIndex))
                            .Value;
                }
                catch (Exception)
                {
                    // Third attempt, for timestamps stored as floating point; the cast truncates
                    // toward zero before the converter sees the value, e.g. 1.9 is passed as 1.
                    try
                    {
                        // ReSharper disable once PossibleInvalidOperationException
                        dRet = GeoUser.UnixTimeStampToDateTime((long) mRS.GetDouble(iColumnIndex)).Value;
                    }
                    catch (Exception)
                    {
                        // Fourth attempt, for timestamps stored as 32-bit integers, which widen to
                        // long for the converter.
                        try
                        {
                            // ReSharper disable once PossibleInvalidOperationException
                            dRet = GeoUser.UnixTimeStampToDateTime(mRS.GetInt32(iColumnIndex)).Value;
                        }
                        catch (Exception)
                        {
                            mRS.GetInt16(iColumnIndex);
                        }
                    }
                }
            }
            // dRet holds either the native date, a converted timestamp, or the DateTime.Now
            // default taken on entry.
            return dRet;
        }

        /// <summary>
        /// CreateIDBCommand
        /// </summary>
        /// <returns></returns>
        protected abstract IDbCommand CreateIDBCommand();

        /// <summary>
        /// CreateIDBCommand
        /// </summary>
        /// <param name="cmdText"></param>
        /// <returns></returns>
        protected abstract IDbCommand CreateIDBCommand(string cmdText);

        /// <summary>
        /// ReleaseSavePoint
        /// </summary>
        /// <param name="pSavePointName"></param>
        protected abstract void ReleaseSavePoint(string pSavePointName);

        /// <summary>
        /// CreateSavePoint
        /// </summary>
        /// <param name="pSavePointName"></param>
        protected abstract void CreateSavePoint(string pSavePointName);

        /// <summary>
        /// RollbackSavePoint
        /// </summary>
        /// <param name="pSavePointName"></param>
        protected abstract void RollbackSavePoint(string pSavePointName);

        /// <summary>
        /// CreateIDBParameter
        /// </summary>
        /// <param name="pName"></param>
        /// <param name="pType"></param>
        /// <param name="pLength"></param>
        /// <param name="pValue"></param>
        /// <returns></returns>
        protected abstract Object CreateIDBParameter(string pName, OleDbType pType, int pLength, string pValue);

        /// <summary>
        /// CreateIDBParameter
        /// </summary>
        /// <param name="pName"></param>
        /// <param name="pType"></param>
        /// <param name="pLength"></param>
        /// <param name="pValue"></param>
        /// <param name="bLikeStatement"></param>
        /// <returns></returns>
        protected abstract Object CreateIDBParameter(string pName, OleDbType pType, int pLength, string pValue,
            bool bLikeStatement);

        /// <summary>
        /// CreateIDBParameter
        /// </summary>
        /// <param name="pName"></param>
        /// <param name="pType"></param>
        /// <param name="pLength"></param>
        /// <param name="pValue"></param>
        /// <returns></returns>
        protected abstract Object CreateIDBParameter(string pName, OleDbType pType, int pLength, DBNull pValue);

        /// <summary>
        /// CreateIDBParameter
        /// </summary>
        /// <param name="pName"></param>
        /// <param name="pType"></param>
        /// <param name="pValue"></param>
        /// <returns></returns>
        protected abstract Object CreateIDBParameter(string pName, OleDbType pType, double pValue);

        /// <summary>
        /// CreateIDBParameter
        /// </summary>
        /// <param name="pName"></param>
        /// <param name="pType"></param>
        /// <param name="pValue"></param>
        /// <returns></returns>
        protected abstract Object CreateIDBParameter(string pName, OleDbType pType, int pValue);

        /// <summary>
        /// CreateIDBParameter
        /// </summary>
        /// <param name="pName"></param>
        /// <param name="pType"></param>
        /// <param name="pValue"></param>
        /// <returns></returns>
        protected abstract Object CreateIDBParameter(string pName, OleDbType pType, Object pValue);

        /// <summary>
        /// Initialize
        /// </summary>
        /// <param name="pUserMgmt"></param>
        /// <param name="pGeoOLEDB"></param>
        /// <param name="pKeepConnectionAlive"></param>
        protected void Initialize(GeoUserMgmt pUserMgmt, GeoOLEDB pGeoOLEDB, bool pKeepConnectionAlive)
        {
            // pGeoOLEDB is asked for its debug output only when this class's logger has debug
            // enabled.
            if (logger.IsDebugEnabled)
            {
                pGeoOLEDB.DebugInformation();
            }
            KeepConnectionAlive = true;
            // A null pUserMgmt is accepted here and also decides which variants of the connection
            // strings are requested below.
            mUserMgmt = pUserMgmt;
            // The flag passed is true exactly when no GeoUserMgmt was given, and the same flag is
            // passed to both connection-string calls, so the two strings always belong to the same
            // variant.
            strConnectionString = pGeoOLEDB.ConnectionString(pUserMgmt == null);
            // A second copy of the connection string without logon credentials is kept next to the
            // full one.
            strConnectionStringWithoutLogonCredentials = pGeoOLEDB.ConnectionStringWithoutLogonCredentials(pUserMgmt == null);
            // The provider type name is stored upper-cased, so any comparison against
            // strGeoOLEDBType has to use upper-case text.
            strGeoOLEDBType = pGeoOLEDB.Type().ToString().ToUpper();
            // The post-open statements are taken as the array pGeoOLEDB exposes, stored by
            // reference alongside the other connection settings.
            arrPostOpenConnectionStatements = pGeoOLEDB.PostOpenStatements;
            // Connect runs only after the connection strings, type and post-open statements above
            // are assigned, and before strDBLogin and strDBPassword are, so during this call those
            // two still hold whatever they held before.
            Connect();
            // Login and password are read from pGeoOLEDB after Connect has returned.
            strDBLogin = pGeoOLEDB.DBLogin();
            strDBPassword = pGeoOLEDB.DBPassword();
        }

        /// <summary>
        /// GetFormattedExcelptionMessage
        /// </summary>
        /// <param name="exc"></param>
        /// <returns></returns>
        protected abstract string GetFormattedExcelptionMessage(Exception exc);

        /// <summary>
        /// isUniqueConstraintError
        /// </summary>
        /// <param name="exc"></param>
        /// <returns></returns>
        protected abstract bool isUniqueConstraintError(Exception exc);

        /// <summary>
        /// isForeignKeyConstraintError
        /// </summary>
        /// <param name="exc"></param>
        /// <returns></returns>
        protected abstract bool isForeignKeyConstraintError(Exception exc);

        /// <summary>
        /// LogOLEDBDebug
        /// </summary>
        /// <param name="mCommand"></param>
        protected abstract void LogOLEDBDebug(ref IDbCommand mCommand);

        /// <summary>
        /// GetParameterBindingName
        /// </summary>
        /// <param name="pParameterName"></param>
        /// <returns></returns>
        protected abstract string GetParameterBindingName(string pParameterName);

        /// <summary>
        /// AddUpdateField
        ///   Adds a field to the update statement only if the current value is different to the original value
        /// </summary>
        /// <param name="mCommand"></param>
        /// <param name="strSQL"></param>
        /// <param name="pFieldName"></param>
        /// <param name="iLength"></param>
        /// <param name="pFieldValue"></param>
        /// <param name="pFieldValueOrig"></param>
        protected abstract void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName,
            int iLength,
            string pFieldValue, string pFieldValueOrig);

        /// <summary>
        /// AddUpdateField
        ///   Adds a field to the update statement only if the current value is different to the original value
        /// </summary>
        /// <param name="mCommand"></param>
        /// <param name="strSQL"></param>
        /// <param name="pFieldName"></param>
        /// <param name="pFieldValue"></param>
        /// <param name="pFieldValueOrig"></param>
        protected abstract void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName,
            double pFieldValue, double pFieldValueOrig);

        /// <summary>
        /// AddUpdateField
        ///   Adds a field to the update statement only if the current value is different to the original value
        /// </summary>
        /// <param name="mCommand"></param>
        /// <param name="strSQL"></param>
        /// <param name="pFieldName"></param>
        /// <param name="pFieldValue"></param>
        /// <param name="pFieldValueOrig"></param>
        protected abstract void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName,
            int pFieldValue, int pFieldValueOrig);

        /// <summary>
        /// AddUpdateField
        ///   Adds a field to the update statement only if the current value is different to the original value
        /// </summary>
        /// <param name="mCommand"></param>
        /// <param name="strSQL"></param>
        /// <param name="pFieldName"></param>
        /// <param name="pFieldValue"></param>
        /// <param name="pFieldValueOrig"></param>
        /// <param name="b0IsNull"></param>
        protected abstract void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName,
            int pFieldValue, int pFieldValueOrig, bool b0IsNull);

        /// <summary>
        /// AddUpdateField
        ///   Adds a field to the update statement only if the current value is different to the original value
        /// </summary>
        /// <param name="mCommand"></param>
        /// <param name="strSQL"></param>
        /// <param name="pFieldName"></param>
        /// <param name="pFieldValue"></param>
        /// <param name="pFieldValueOrig"></param>
        /// <param name="b0IsNull"></param>
        protected abstract void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName,
            long pFieldValue, long pFieldValueOrig, bool b0IsNull);

        /// <summary>
        /// AddUpdateField
        ///   Adds a field to the update statement only if the current value is different to the original value
        /// </summary>
        /// <param name="mCommand"></param>
        /// <param name="strSQL"></param>
        /// <param name="pFieldName"></param>
        /// <param name="pFieldValue"></param>
        /// <param name="pFieldValueOrig"></param>
        protected abstract void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName,
            bool pFieldValue, bool pFieldValueOrig);

        /// <summary>
        /// AddUpdateField
        ///   Adds a field to the update statement only if the current value is different to the original value
        /// </summary>
        /// <param name="mCommand"></param>
        /// <param name="strSQL"></param>
        /// <param name="pFieldName"></param>
        /// <param name="pFieldValue"></param>
        /// <param name="pFieldValueOrig"></param>
        protected abstract void AddUpdateField(IDbCommand mCommand, ref StringBuilder strSQL, string pFieldName,
            DateTime pFieldValue,
            DateTime pFieldValueOrig);

        /// <summary>
        /// AddInsertField
        ///   Adds a field to the insert statement
        /// </summary>
        /// <param name="mCommand"></param>
        /// <param name="strSQLFields"></param>
        /// <param name="strSQLValues"></param>
        /// <param name="pFieldName"></param>
        /// <param name="iLength"></param>
        /// <param name="pFieldValue"></param>
        protected abstract void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields,
            ref StringBuilder strSQLValues,
            string pFieldName, int iLength, string pFieldValue);

        /// <summary>
        /// AddInsertField
        /// </summary>
        /// <param name="mCommand"></param>
        /// <param name="strSQLFields"></param>
        /// <param name="strSQLValues"></param>
        /// <param name="pFieldName"></param>
        /// <param name="pFieldValue"></param>
        protected abstract void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields,
            ref StringBuilder strSQLValues,
            string pFieldName, double pFieldValue);

        /// <summary>
        /// AddInsertField
        /// </summary>
        /// <param name="mCommand"></param>
        /// <param name="strSQLFields"></param>
        /// <param name="strSQLValues"></param>
        /// <param name="pFieldName"></param>
        /// <param name="pFieldValue"></param>
        /// <param name="b0IsNull"></param>
        protected abstract void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields,
            ref StringBuilder strSQLValues,
            string pFieldName, int pFieldValue, bool b0IsNull);

        /// <summary>
        /// AddInsertField
        /// </summary>
        /// <param name="mCommand"></param>
        /// <param name="strSQLFields"></param>
        /// <param name="strSQLValues"></param>
        /// <param name="pFieldName"></param>
        /// <param name="pFieldValue"></param>
        /// <param name="b0IsNull"></param>
        protected abstract void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields,
            ref StringBuilder strSQLValues,
            string pFieldName, long pFieldValue, bool b0IsNull);

        /// <summary>
        /// AddInsertField
        /// </summary>
        /// <param name="mCommand"></param>
        /// <param name="strSQLFields"></param>
        /// <param name="strSQLValues"></param>
        /// <param name="pFieldName"></param>
        /// <param name="pFieldValue"></param>
        protected abstract void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields,
            ref StringBuilder strSQLValues,
            string pFieldName, bool pFieldValue);

        /// <summary>
        /// AddInsertField.
        /// </summary>
        /// <param name="mCommand"></param>
        /// <param name="strSQLFields"></param>
        /// <param name="strSQLValues"></param>
        /// <param name="pFieldName"></param>
        /// <param name="pFieldValue"></param>
        protected abstract void AddInsertField(IDbCommand mCommand, ref StringBuilder strSQLFields,
            ref StringBuilder strSQLValues,
            string pFieldName, DateTime pFieldValue);
        /// <summary>
        /// Save
        /// </summary>
        /// <param name="pGeoProject"></param>
        internal override void Save(GeoProject pGeoProject)
        {
            // Info logging brackets the whole save; the closing "End Save" message is reached only
            // on success, because the catch block always throws.
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Save:GeoProject");
            }
            if (logger.IsDebugEnabled)
            {
                // The GUID is logged before anything else so that debug output can be matched to
                // the record being saved.
                logger.Debug("GUID:" + pGeoProject.GUID);
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start Save	:GeoProject");
            }
            try
            {
                // The savepoint name "SaveGeoProject" is used three times, for create, release and
                // rollback; renaming one of them without the others would release or roll back a
                // savepoint that was never created.
                CreateSavePoint("SaveGeoProject");

                // One command collects every parameter that AddUpdateField adds; its text is set
                // only after all fields and the WHERE clause are known.
                var mCommand = CreateIDBCommand();
                // This builder receives the SET fragments of an UPDATE; in the insert branch it is
                // reused to hold the full INSERT text.
                var strUpdateFields = new StringBuilder();
                // ObjectExists chooses between UPDATE and INSERT; in both branches the record is
                // keyed by its GUID column.
                if (ObjectExists(pGeoProject))
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Update GeoLayer");
                    }
                    // The Orig properties hold the values as they were last loaded, so a name
                    // edited and then changed back produces no SET item; 64 is the parameter
                    // length passed for the name.
                    AddUpdateField(mCommand, ref strUpdateFields, GeoProject.sqlName, 64, pGeoProject.Name,
                        pGeoProject.NameOrig);
                    // Description and config location are passed with length 255.
                    AddUpdateField(mCommand, ref strUpdateFields, GeoProject.sqlDescription, 255,
                        pGeoProject.Description,
                        pGeoProject.DescriptionOrig);
                    AddUpdateField(mCommand, ref strUpdateFields, GeoProject.sqlConfigLocation, 255,
                        pGeoProject.ConfigLocation,
                        pGeoProject.ConfigLocationOrig);


                    // An empty builder means no field differs from its original, so no statement
                    // is sent; the savepoint is still created and released around the empty
                    // change.
                    if (strUpdateFields.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Update necessary");
                        }
                        // The WHERE clause is appended to the same builder after the SET items,
                        // and GetParameterBindingName supplies the provider's placeholder spelling
                        // for the name "P_" plus the GUID column name.
                        strUpdateFields.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=")
                            .Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
                        // The GUID parameter is added after every parameter from AddUpdateField,
                        // matching its placeholder at the end of the text; OLE DB binds parameters
                        // by position, so this order must be kept.
                        mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString,
                            pGeoProject.GUID));
                        // The table name and "SET" are prefixed only now, because the SET list and
                        // WHERE clause had to be complete first.
                        mCommand.CommandText = "UPDATE " + GeoProject.sqlTable + " SET " + strUpdateFields;
                        if (logger.IsDebugEnabled)
                        {
                            // LogOLEDBDebug receives the command by reference just before
                            // execution, so the logged text and parameters are the ones actually
                            // sent.
                            LogOLEDBDebug(ref mCommand);
                        }
                        // The affected-row count is not checked, so an UPDATE whose GUID matches
                        // no row ends without error.
                        mCommand.ExecuteNonQuery();
                        mCommand.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("no Update necessary");
                        }
                    }
                    mCommand = null;
                }
                else
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Insert GeoProject");
                    }
                    // A fresh command replaces the one created before the ObjectExists check, so
                    // the INSERT carries only the parameters that AddInsertField adds below.
                    mCommand = CreateIDBCommand();
                    // Column names go into one builder and their value placeholders into the
                    // other; every AddInsertField call appends to both, which keeps the two lists
                    // aligned.
                    var strInsertFields = new StringBuilder();
                    var strInsertData = new StringBuilder();
                    // The GUID is written as a column like any other, which gives later UPDATEs
                    // their key; the order of these calls fixes the order of columns, placeholders
                    // and parameters alike.
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoProject.GUID);
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoProject.sqlName, 64,
                        pGeoProject.Name);
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoProject.sqlDescription, 255,
                        pGeoProject.Description);
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoProject.sqlConfigLocation, 255,
                        pGeoProject.ConfigLocation);


                    // Whether the column list can be empty here depends on AddInsertField; if it
                    // is, no statement is sent and the save still ends normally.
                    if (strInsertFields.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Insert necessary");
                        }
                        // strUpdateFields is reused to build "INSERT INTO table(columns) values
                        // (placeholders)" from the two aligned builders.
                        strUpdateFields = new StringBuilder("INSERT INTO ").Append(GeoProject.sqlTable)
                            .Append("(").Append(strInsertFields).Append(") values (").Append(strInsertData).Append(")");
                        mCommand.CommandText = strUpdateFields.ToString();
                        if (logger.IsDebugEnabled)
                        {
                            LogOLEDBDebug(ref mCommand);
                        }
                        // An INSERT that breaks a unique constraint throws here and lands in the
                        // catch block, where a clash on the project-name constraint is recognised.
                        mCommand.ExecuteNonQuery();
                        mCommand.Dispose();
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("...successful");
                        }
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("no Insert necessary");
                        }
                    }
                    mCommand = null;
                }
                // The savepoint is released only after every step succeeded; if the release itself
                // throws, the catch block rolls back to the same savepoint.
                ReleaseSavePoint("SaveGeoProject");
            }
            catch (Exception exc)
            {
                // The rollback comes first, so any partial write of this save is undone before the
                // error is classified and rethrown.
                RollbackSavePoint("SaveGeoProject");
                // A duplicate name is reported only when the provider calls the error a unique
                // violation and the message contains UM_PROJECT_UI1, compared case-insensitively
                // under the current culture; other unique violations fall through to the generic
                // save error.
                if (isUniqueConstraintError(exc) && exc.Message.IndexOf("UM_PROJECT_UI1", 0,
                        StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    // A Project with this name already exists
                    throw new GeoException(GeoException.P_DUPLICATE_PROJECT_NAME_FOUND, pGeoProject.Name);
                }
                // Every other failure is wrapped with the provider-formatted message and keeps the
                // original exception as its inner exception.
                throw new GeoException(GeoException.P_SAVE_ERROR, GetFormattedExcelptionMessage(exc), exc);
            }
            if (logger.IsInfoEnabled)
            {
                // Reached only when the try block finished, since both exits from the catch block
                // throw.
                logger.Info("End Save:GeoProject");
            }
        }

        /// <summary>
        /// Save
        /// </summary>
        /// <param name="pGeoTemplate"></param>
        internal override void Save(GeoTemplate pGeoTemplate)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Save:GeoTemplate");
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("GUID:" + pGeoTemplate.GUID);
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start Save	:pGeoTemplate");
            }
            try
            {
                // Like the project save, "SaveGeoTemplate" has to match in the create, release and
                // rollback calls of this method.
                CreateSavePoint("SaveGeoTemplate");
                var mCommand = CreateIDBCommand();
                var strUpdateFields = new StringBuilder();
                // An existing template gets a field-by-field UPDATE, a new one a full INSERT.
                if (ObjectExists(pGeoTemplate))
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Update GeoTemplate");
                    }
                    // Template names are passed with length 255, unlike project names, which use
                    // 64.
                    AddUpdateField(mCommand, ref strUpdateFields, GeoTemplate.sqlTemplateName, 255,
                        pGeoTemplate.Name,
                        pGeoTemplate.NameOrig);
                    // The Type values are compared and stored as their ToString text, so renaming
                    // a member of that type changes what is written and what counts as changed.
                    AddUpdateField(mCommand, ref strUpdateFields, GeoTemplate.sqlTemplateType, 32,
                        pGeoTemplate.Type.ToString(), pGeoTemplate.TypeOrig.ToString());
                    // With neither name nor type changed, no UPDATE is sent.
                    if (strUpdateFields.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Update necessary");
                        }
                        // Same WHERE construction as the project save: the GUID placeholder comes
                        // last in the text.
                        strUpdateFields.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=")
                            .Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
                        // The GUID parameter follows the SET parameters, matching the positional
                        // order of the placeholders.
                        mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString,
                            pGeoTemplate.GUID));
                        // The UPDATE targets GeoTemplate.sqlTable, a different table from the
                        // project save.
                        mCommand.CommandText = "UPDATE " + GeoTemplate.sqlTable + " SET " + strUpdateFields;
                        if (logger.IsDebugEnabled)
                        {
                            LogOLEDBDebug(ref mCommand);
                        }
                        mCommand.ExecuteNonQuery();
                        mCommand.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("no Update necessary");
                        }
                    }
                    mCommand = null;
                }
                else
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Insert GeoTemplate");
                    }
                    // A fresh command ensures the INSERT carries no parameters left over from the
                    // first one.
                    mCommand = CreateIDBCommand();
                    var strInsertFields = new StringBuilder();
                    var strInsertData = new StringBuilder();
                    // GUID, name and type text are inserted in this order, and AddInsertField
                    // keeps columns, placeholders and parameters in the same order.
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoTemplate.GUID);
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoTemplate.sqlTemplateName, 255,
                        pGeoTemplate.Name);
                    // The type is stored as its ToString text with length 32, the same form the
                    // UPDATE branch compares.
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoTemplate.sqlTemplateType, 32,
                        pGeoTemplate.Type.ToString());
                    if (strInsertFields.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Insert necessary");
                        }
                        // The INSERT text joins the column list and the placeholder list built
                        // above into one statement.
                        strUpdateFields = new StringBuilder("INSERT INTO ").Append(GeoTemplate.sqlTable)
                            .Append("(")
                            .Append(strInsertFields).Append(") values (")
                            .Append(strInsertData).Append(")");
                        mCommand.CommandText = strUpdateFields.ToString();
                        if (logger.IsDebugEnabled)
                        {
                            LogOLEDBDebug(ref mCommand);
                        }
                        // A name clash on insert throws here and is turned into a duplicate-name
                        // error in the catch block.
                        mCommand.ExecuteNonQuery();
                        mCommand.Dispose();
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("...successful");
                        }
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("no Insert necessary");
                        }
                    }
                    mCommand = null;
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("...successful");
                    }
                }
                // Released only after success; on any exception control goes to the rollback below
                // instead.
                ReleaseSavePoint("SaveGeoTemplate");
            }
            catch (Exception exc)
            {
                // The savepoint is rolled back before classifying the error, undoing this save's
                // partial work.
                RollbackSavePoint("SaveGeoTemplate");
                // Only a unique violation whose message contains UM_TEMPLATE_UI1 becomes the
                // template duplicate-name error carrying the template's name.
                if (isUniqueConstraintError(exc) && exc.Message.IndexOf("UM_TEMPLATE_UI1", 0,
                        StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    // A Template with this name already exists
                    throw new GeoException(GeoException.TE_DUPLICATE_NAME_FOUND, pGeoTemplate.Name);
                }
                // All other errors, including other unique violations, become the generic template
                // save error with the original as inner exception.
                throw new GeoException(GeoException.TE_SAVE_ERROR, GetFormattedExcelptionMessage(exc), exc);
            }
            if (logger.IsInfoEnabled)
            {
                logger.Info("End Save:GeoTemplate");
            }
        }

        /// <summary>
        /// Save
        /// </summary>
        /// <param name="pGeoDataSource"></param>
        internal override void Save(GeoDataSourceSDE pGeoDataSource)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Save:GeoDataSourceSDE");
            }
            // Unlike the project and template saves, the GUID debug log sits inside the try block.
            try
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("GUID:" + pGeoDataSource.GUID);
                }
                // "SaveGeoDataSourceSDE" is the savepoint for this method's create, release and
                // rollback calls.
                CreateSavePoint("SaveGeoDataSourceSDE");
                var mCommand = CreateIDBCommand();
                var strUpdateFields = new StringBuilder();
                // The SDE, JDBC and PGDB saves all write GeoDataSource.sqlTable, so ObjectExists
                // decides here whether a row with this GUID is already in that shared table.
                if (ObjectExists(pGeoDataSource))
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Update GeoDataSourceFGDB");
                    }
                    // The name column is passed with length 255; the SDE-specific columns below
                    // use 64.
                    AddUpdateField(mCommand, ref strUpdateFields, GeoDataSource.sqlDataSourceName, 255,
                        pGeoDataSource.Name,
                        pGeoDataSource.NameOrig);

                    // Dataset, database, username, password, server and instance are each added
                    // only when changed; the data-source type column is not part of the UPDATE, so
                    // a stored row keeps the type letter it was inserted with.
                    AddUpdateField(mCommand, ref strUpdateFields, GeoDataSourceSDE.sqlDataSet, 64,
                        pGeoDataSource.Dataset,
                        pGeoDataSource.DatasetOrig);
                    AddUpdateField(mCommand, ref strUpdateFields, GeoDataSourceSDE.sqlDatabase, 64,
                        pGeoDataSource.Database,
                        pGeoDataSource.DatabaseOrig);
                    AddUpdateField(mCommand, ref strUpdateFields, GeoDataSourceSDE.sqlDSUsername, 64,
                        pGeoDataSource.Username,
                        pGeoDataSource.UsernameOrig);
                    AddUpdateField(mCommand, ref strUpdateFields, GeoDataSourceSDE.sqlDSPassword, 64,
                        pGeoDataSource.Password,
                        pGeoDataSource.PasswordEncodedOrig);
                    AddUpdateField(mCommand, ref strUpdateFields, GeoDataSourceSDE.sqlServer, 64, pGeoDataSource.Server,
                        pGeoDataSource.ServerOrig);
                    AddUpdateField(mCommand, ref strUpdateFields, GeoDataSourceSDE.sqlInstance, 64,
                        pGeoDataSource.Instance,
                        pGeoDataSource.InstanceOrig);
                    // No SET items means nothing changed and no statement runs.
                    if (strUpdateFields.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Update necessary");
                        }
                        // The WHERE clause keyed on the GUID placeholder is appended after all SET
                        // items.
                        strUpdateFields.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=")
                            .Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
                        // The GUID parameter is added last to match the placeholder's position at
                        // the end of the text.
                        mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString,
                            pGeoDataSource.GUID));
                        // The UPDATE goes to the shared data-source table, not a table specific to
                        // SDE.
                        mCommand.CommandText = "UPDATE " + GeoDataSource.sqlTable + " SET " + strUpdateFields;
                        if (logger.IsDebugEnabled)
                        {
                            LogOLEDBDebug(ref mCommand);
                        }
                        mCommand.ExecuteNonQuery();
                        mCommand.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("no Update necessary");
                        }
                    }
                    mCommand = null;
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("...successful");
                    }
                }
                else
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Insert GeoDataSourceSDE");
                    }
                    // A fresh command is used for the INSERT so that it holds only the parameters
                    // added below.
                    mCommand = CreateIDBCommand();
                    var strInsertFields = new StringBuilder();
                    var strInsertData = new StringBuilder();
                    // Here the name is inserted before the GUID; the order only has to agree
                    // between columns, placeholders and parameters, which each AddInsertField call
                    // keeps.
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoDataSource.sqlDataSourceName,
                        255,
                        pGeoDataSource.Name);
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoDataSource.GUID);
                    // The literal "S" with length 1 goes into the type column; the JDBC and PGDB
                    // saves write "J" and "P" into the same table, so this letter is what tells
                    // the rows apart.
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoDataSource.sqlDataSourceType, 1,
                        "S"); // SDE
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoDataSourceSDE.sqlDatabase, 64,
                        pGeoDataSource.Database);
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoDataSourceSDE.sqlDataSet, 64,
                        pGeoDataSource.Dataset);
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoDataSourceSDE.sqlInstance, 64,
                        pGeoDataSource.Instance);
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoDataSourceSDE.sqlServer, 64,
                        pGeoDataSource.Server);
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoDataSourceSDE.sqlDSUsername, 64,
                        pGeoDataSource.Username);
                    // The INSERT stores PasswordEncoded rather than Password.
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoDataSourceSDE.sqlDSPassword, 64,
                        pGeoDataSource.PasswordEncoded);

                    if (strInsertFields.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Insert necessary");
                        }
                        // The INSERT statement is assembled from the two aligned builders and
                        // targets the shared data-source table.
                        strUpdateFields = new StringBuilder("INSERT INTO ").Append(GeoDataSource.sqlTable)
                            .Append("(")
                            .Append(strInsertFields)
                            .Append(") values (")
                            .Append(strInsertData)
                            .Append(")");
                        mCommand.CommandText = strUpdateFields.ToString();
                        if (logger.IsDebugEnabled)
                        {
                            LogOLEDBDebug(ref mCommand);
                        }
                        // A clash on a unique constraint of the data-source table throws here and
                        // is classified in the catch block.
                        mCommand.ExecuteNonQuery();
                        mCommand.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("no Insert necessary");
                        }
                    }
                    mCommand = null;
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("...successful");
                    }
                }
                // The savepoint is released only when every step above succeeded.
                ReleaseSavePoint("SaveGeoDataSourceSDE");
            }
            catch (Exception exc)
            {
                // The rollback undoes this save's partial writes before the error is examined.
                RollbackSavePoint("SaveGeoDataSourceSDE");
                // The check is a substring match, so any constraint whose name contains
                // UM_DATASOURCE_UI, such as one ending in 1 or 2, is reported as a duplicate
                // data-source name.
                if (isUniqueConstraintError(exc) && exc.Message.IndexOf("UM_DATASOURCE_UI", 0,
                        StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    // A data source with this name already exists
                    throw new GeoException(GeoException.DS_DUPLICATE_NAME_FOUND, pGeoDataSource.Name);
                }
                // Data-source saves log the original exception at error level before wrapping it,
                // which the project and template saves do not.
                if (logger.IsErrorEnabled)
                {
                    logger.Error("OLEDB-Exception in GeoDataSourceSDE.Save", exc);
                }
                // The wrapped error carries the provider-formatted message and the original
                // exception as inner exception.
                throw new GeoException(GeoException.DS_SAVE_ERROR, GetFormattedExcelptionMessage(exc), exc);
            }
            if (logger.IsInfoEnabled)
            {
                logger.Info("End Save:GeoDataSourceSDE");
            }
        }

        /// <summary>
        /// Save
        /// </summary>
        /// <param name="pGeoDataSource"></param>
        internal override void Save(GeoDataSourceJDBC pGeoDataSource)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Save:GeoDataSourceJDBC");
            }
            try
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("GUID:" + pGeoDataSource.GUID);
                }
                // "SaveGeoDataSourceJDBC" pairs this method's create, release and rollback calls.
                CreateSavePoint("SaveGeoDataSourceJDBC");
                var mCommand = CreateIDBCommand();
                var strUpdateFields = new StringBuilder();
                // The existence check is again against the shared data-source table, keyed by
                // GUID.
                if (ObjectExists(pGeoDataSource))
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Update GeoDataSourceJDBC");
                    }
                    // The name uses length 255, like the other data-source saves.
                    AddUpdateField(mCommand, ref strUpdateFields, GeoDataSource.sqlDataSourceName, 255,
                        pGeoDataSource.Name,
                        pGeoDataSource.NameOrig);

                    // The URL is passed with length 255; username and password use 64.
                    AddUpdateField(mCommand, ref strUpdateFields, GeoDataSourceJDBC.sqlDSURL, 255, pGeoDataSource.URL,
                        pGeoDataSource.URLOrig);
                    AddUpdateField(mCommand, ref strUpdateFields, GeoDataSourceJDBC.sqlDSUsername, 64,
                        pGeoDataSource.Username,
                        pGeoDataSource.UsernameOrig);
                    // The password is compared and written in the same way as in the SDE save.
                    AddUpdateField(mCommand, ref strUpdateFields, GeoDataSourceJDBC.sqlDSPassword, 64,
                        pGeoDataSource.Password,
                        pGeoDataSource.PasswordEncodedOrig);

                    // An unchanged JDBC data source sends no UPDATE but still passes through the
                    // savepoint.
                    if (strUpdateFields.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Update necessary");
                        }
                        // The WHERE clause on the GUID is appended after the SET items, as in the
                        // other saves.
                        strUpdateFields.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=")
                            .Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
                        // The GUID parameter has to come last to line up with its positional
                        // placeholder.
                        mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString,
                            pGeoDataSource.GUID));
                        mCommand.CommandText = "UPDATE " + GeoDataSource.sqlTable + " SET " + strUpdateFields;
                        if (logger.IsDebugEnabled)
                        {
                            LogOLEDBDebug(ref mCommand);
                        }
                        mCommand.ExecuteNonQuery();
                        mCommand.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("no Update necessary");
                        }
                    }
                    mCommand = null;
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("...successful");
                    }
                }
                else
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Insert GeoDataSourceJDBC");
                    }
                    // A new command is created so that the INSERT parameters start empty.
                    mCommand = CreateIDBCommand();
                    var strInsertFields = new StringBuilder();
                    var strInsertData = new StringBuilder();
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoDataSource.sqlDataSourceName,
                        255,
                        pGeoDataSource.Name);
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoDataSource.GUID);
                    // "J" marks the row as a JDBC data source in the shared table; it is written
                    // only on insert.
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoDataSource.sqlDataSourceType, 1,
                        "J"); // JDBC
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoDataSourceJDBC.sqlDSURL, 255,
                        pGeoDataSource.URL);
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoDataSourceJDBC.sqlDSUsername,
                        64,
                        pGeoDataSource.Username);
                    // As with SDE, the encoded password is the one inserted.
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoDataSourceJDBC.sqlDSPassword,
                        64,
                        pGeoDataSource.PasswordEncoded);
                    if (strInsertFields.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Insert necessary");
                        }
                        // INSERT text is built from the column and placeholder builders in the
                        // order of the calls above.
                        strUpdateFields = new StringBuilder("INSERT INTO ").Append(GeoDataSource.sqlTable)
                            .Append("(")
                            .Append(strInsertFields).Append(") values (")
                            .Append(strInsertData).Append(")");
                        mCommand.CommandText = strUpdateFields.ToString();
                        if (logger.IsDebugEnabled)
                        {
                            LogOLEDBDebug(ref mCommand);
                        }
                        mCommand.ExecuteNonQuery();
                        mCommand.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("no Insert necessary");
                        }
                    }
                    mCommand = null;
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("...successful");
                    }
                }
                // Released only after success; an exception skips this and triggers the rollback
                // instead.
                ReleaseSavePoint("SaveGeoDataSourceJDBC");
            }
            catch (Exception exc)
            {
                // Rolling back first undoes any partial write before the error is rethrown.
                RollbackSavePoint("SaveGeoDataSourceJDBC");
                // The same substring test as the SDE save maps a name clash on the shared
                // data-source constraint to the duplicate-name error.
                if (isUniqueConstraintError(exc) && exc.Message.IndexOf("UM_DATASOURCE_UI", 0,
                        StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    // A data source with this name already exists
                    throw new GeoException(GeoException.DS_DUPLICATE_NAME_FOUND, pGeoDataSource.Name);
                }
                // The original exception is logged at error level before being wrapped.
                if (logger.IsErrorEnabled)
                {
                    logger.Error("OLEDB-Exception in GeoDataSourceJDBC.Save", exc);
                }
                // Anything that is not a recognised name clash becomes the generic data-source
                // save error.
                throw new GeoException(GeoException.DS_SAVE_ERROR, GetFormattedExcelptionMessage(exc), exc);
            }
            if (logger.IsInfoEnabled)
            {
                logger.Info("End Save:GeoDataSourceJDBC");
            }
        }

        /// <summary>
        /// Save
        /// </summary>
        /// <param name="pGeoDataSource"></param>
        internal override void Save(GeoDataSourcePGDB pGeoDataSource)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Save:GeoDataSourcePGDB");
            }
            try
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("GUID:" + pGeoDataSource.GUID);
                }
                // "SaveGeoDataSourcePGDB" must match in this method's create, release and rollback
                // calls.
                CreateSavePoint("SaveGeoDataSourcePGDB");
                var mCommand = CreateIDBCommand();
                var strUpdateFields = new StringBuilder();
                // Update or insert is chosen by whether this GUID already has a row in the shared
                // data-source table.
                if (ObjectExists(pGeoDataSource))
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Update GeoDataSourceFGDB");
                    }
                    AddUpdateField(mCommand, ref strUpdateFields, GeoDataSource.sqlDataSourceName, 255,
                        pGeoDataSource.Name,
                        pGeoDataSource.NameOrig);

                    // Dataset, username and password are passed with length 64.
                    AddUpdateField(mCommand, ref strUpdateFields, GeoDataSourcePGDB.sqlDataSet, 64, pGeoDataSource.Dataset,
                        pGeoDataSource.DatasetOrig);
                    AddUpdateField(mCommand, ref strUpdateFields, GeoDataSourcePGDB.sqlDSUsername, 64,
                        pGeoDataSource.Username,
                        pGeoDataSource.UsernameOrig);
                    AddUpdateField(mCommand, ref strUpdateFields, GeoDataSourcePGDB.sqlDSPassword, 64,
                        pGeoDataSource.Password,
                        pGeoDataSource.PasswordEncodedOrig);
                    // The file column is passed with length 255, the same as the name.
                    AddUpdateField(mCommand, ref strUpdateFields, GeoDataSourcePGDB.sqlFile, 255,
                        pGeoDataSource.File,
                        pGeoDataSource.FileOrig);
                    // If none of the five fields changed, no UPDATE is sent.
                    if (strUpdateFields.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Update necessary");
                        }
                        // The GUID placeholder is appended last, after all SET fragments.
                        strUpdateFields.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=")
                            .Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
                        // Its parameter is added after all others to keep positional binding in
                        // step with the text.
                        mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString,
                            pGeoDataSource.GUID));
                        mCommand.CommandText = "UPDATE " + GeoDataSource.sqlTable + " SET " + strUpdateFields;
                        if (logger.IsDebugEnabled)
                        {
                            LogOLEDBDebug(ref mCommand);
                        }
                        mCommand.ExecuteNonQuery();
                        mCommand.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("no Update necessary");
                        }
                    }
                    mCommand = null;
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("...successful");
                    }
                }
                else
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Insert GeoDataSourceFGDB");
                    }
                    // A fresh command keeps the INSERT parameters separate from the first command.
                    mCommand = CreateIDBCommand();
                    var strInsertFields = new StringBuilder();
                    var strInsertData = new StringBuilder();
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoDataSource.sqlDataSourceName,
                        255,
                        pGeoDataSource.Name);
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoDataSource.GUID);
                    // "P" marks the row as a PGDB data source in the shared table, alongside the
                    // "S" and "J" rows written by the other saves.
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoDataSource.sqlDataSourceType, 1,
                        "P"); // PGDB
                    // The file path is inserted right after the type letter; column order in the
                    // INSERT follows these calls.
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoDataSourcePGDB.sqlFile,
                        255,
                        pGeoDataSource.File);
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoDataSourcePGDB.sqlDataSet,
                        64,
                        pGeoDataSource.Dataset);
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoDataSourcePGDB.sqlDSUsername,
                        64,
                        pGeoDataSource.Username);
                    // The encoded password is what the INSERT writes, as in the SDE and JDBC
                    // saves.
                    AddInsertField(mCommand, ref strInsertFields, ref strInsertData, GeoDataSourcePGDB.sqlDSPassword,
                        64,
                        pGeoDataSource.PasswordEncoded);
                    if (strInsertFields.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("Insert necessary");
                        }
                        // The INSERT statement is assembled from the two aligned builders for the
                        // shared data-source table.
                        strUpdateFields = new StringBuilder("INSERT INTO ").Append(GeoDataSource.sqlTable)
                            .Append("(")
                            .Append(strInsertFields).Append(") values (")
                            .Append(strInsertData).Append(")");
                        mCommand.CommandText = strUpdateFields.ToString();
                        if (logger.IsDebugEnabled)
                        {
                            LogOLEDBDebug(ref mCommand);
                        }
                        mCommand.ExecuteNonQuery();
                        mCommand.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug("no Insert necessary");
                        }
                    }
                    mCommand = null;
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("...successful");
                    }
                }
                // The savepoint is released only when every step succeeded.
                ReleaseSavePoint("SaveGeoDataSourcePGDB");
            }
            catch (Exception exc)
            {
                // The rollback restores the state from before this save, then the error is
                // classified.
                RollbackSavePoint("SaveGeoDataSourcePGDB");
                // A unique violation mentioning UM_DATASOURCE_UI anywhere in its message becomes
                // the duplicate-name error with the data source's name.
                if (isUniqueConstraintError(exc) && exc.Message.IndexOf("UM_DATASOURCE_UI", 0,
                        StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    // A data source with this name already exists
                    throw new GeoException(GeoException.DS_DUPLICATE_NAME_FOUND, pGeoDataSource.Name);
                }
                // Error-level logging of the original exception happens before the wrap, as in the
                // other data-source saves.
                if (logger.IsErrorEnabled)
                {
                    logger.Error("OLEDB-Exception in GeoDataSourcePGDB.Save", exc);
                }
                // Other failures become the generic data-source save error, keeping the original
                // as inner exception.
                throw new GeoException(GeoException.DS_SAVE_ERROR, GetFormattedExcelptionMessage(exc), exc);
            }
            if (logger.IsInfoEnabled)
            {
                // Reached only after a successful save, because the catch block always throws.
                logger.Info("End Save:GeoDataSourcePGDB");
            }
        }
    }
}
