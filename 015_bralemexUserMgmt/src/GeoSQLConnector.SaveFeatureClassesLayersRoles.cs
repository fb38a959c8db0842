/*
 * Writes print profiles, feature classes, tables, application roles, application access flags,
 * layers and query filters to the database, one Save overload per kind of object, all following
 * the same pattern. Each overload opens a named savepoint, then asks ObjectExists whether a row
 * with the object's GUID is already stored. If one is, it builds an UPDATE from the fields that
 * AddUpdateField appends. If not, it builds an INSERT from the column and value lists that
 * AddInsertField fills. On success the savepoint is released. On any exception it is rolled back
 * and the error is rethrown as a GeoException, with unique-constraint violations on the relevant
 * index reported as duplicate errors.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using log4net;


namespace bralemex.UserMgmt
{
    /// <summary>
    /// Abstract implementation for a SQL connector class
    /// </summary>
    internal abstract partial class GeoSQLConnector : GeoConnector  
    {
        #region Extensions - Save methode

        /// <summary>
        /// Save the GeoPrintProfile in the database
        /// </summary>
        /// <param name="pGeoPrintProfile">GeoPrintProfile to save</param>
        internal override void Save(GeoPrintProfile pGeoPrintProfile)
        {
            // The Info entries bracket the whole call, but the closing "End Save" entry is written
            // only on success, because the catch block below always throws.
            if (logger.IsInfoEnabled)
                logger.Info("Start Save:GeoPrintProfile");

            try
            {
                // The named savepoint lets the catch block undo just this save through
                // RollbackSavePoint, while ReleaseSavePoint at the end of the try keeps the work.
                // All three calls must use the same name string, or the rollback or release would
                // target a different savepoint.
                CreateSavePoint("SaveGeoPrintProfile");
                // In this overload this command is used only by the update branch; the insert
                // branch replaces it with a fresh one before adding any parameters.
                IDbCommand Command = this.CreateIDBCommand();
                StringBuilder sb = new StringBuilder();

                // ObjectExists selects UPDATE or INSERT. In both cases the GUID is the key: it is
                // the WHERE criterion in an update and an ordinary column in an insert.
                if (ObjectExists(pGeoPrintProfile))
                {
                    if (logger.IsDebugEnabled)
                        logger.Debug("Update GeoPrintProfile");

                    // Each call gets the column, a maximum length (64 for the name, 255 for the
                    // description), the current value and the value it had when loaded. The UPDATE
                    // below is built only if these calls left text in sb, so when nothing was
                    // appended no statement is sent.
                    AddUpdateField(Command, ref sb, GeoPrintProfile.sqlName, 64, pGeoPrintProfile.Name, pGeoPrintProfile.NameOrig);
                    AddUpdateField(Command, ref sb, GeoPrintProfile.sqlDescription, 255, pGeoPrintProfile.Description, pGeoPrintProfile.DescriptionOrig);

                    // Example: if only the description was appended, the statement becomes "UPDATE
                    // <table> SET <description assignment> WHERE <GUID column>=<binding name>",
                    // with the GUID bound as a VarChar of the UUID string length.
                    if (sb.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("Update necessary");
                        // Add search for primary key
                        sb.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
                        // The GUID parameter is added after any parameters the AddUpdateField
                        // calls added, and its placeholder is the last one in the text. That keeps
                        // parameter order and placeholder order in step, which positional
                        // providers such as OLE DB depend on.
                        Command.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoPrintProfile.GUID));

                        //try to update the print profile
                        Command.CommandText = "UPDATE " + GeoPrintProfile.sqlTable + " SET " + sb.ToString();
                        // The SQL is logged only at debug level. The call comes after CommandText
                        // is set, so the logged statement is the one that is executed.
                        if (logger.IsDebugEnabled)
                            LogOLEDBDebug(ref Command);
                        // The affected row count is discarded, so an UPDATE that matches no row
                        // completes here without an error.
                        Command.ExecuteNonQuery();
                        Command.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("no Update necessary");
                    }
                    // The reference is cleared in both sub-branches, whether or not a statement
                    // was executed.
                    Command = null;
                }
                else
                {
                    if (logger.IsDebugEnabled)
                        logger.Debug("Insert GeoPrintProfile");

                    // The insert branch replaces the command created at the top of the try with a
                    // new one, so only parameters added below belong to the INSERT.
                    Command = this.CreateIDBCommand();
                    StringBuilder sbValueField = new StringBuilder();
                    StringBuilder sbValueData = new StringBuilder();

                    // Unlike the update path, the insert passes only current values, with no
                    // originals to compare against. The GUID column name comes from GeoObject and
                    // is the same for every table in this file.
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoPrintProfile.sqlName, 64, pGeoPrintProfile.Name);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoPrintProfile.GUID);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoPrintProfile.sqlDescription, 255, pGeoPrintProfile.Description);

                    // The statement is built only if the insert helpers produced a column list;
                    // with an empty list, nothing is written and the method still ends
                    // successfully.
                    if (sbValueField.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("Insert necessary");

                        // Example of the result: "INSERT INTO <table>(<name col>,<guid col>,<desc
                        // col>) values (<p1>,<p2>,<p3>)". The column order follows the
                        // AddInsertField calls above.
                        sb = new StringBuilder("INSERT INTO ").Append(GeoPrintProfile.sqlTable).Append("(").Append(sbValueField).Append(") values (").Append(sbValueData).Append(")");

                        Command.CommandText = sb.ToString();
                        if (logger.IsDebugEnabled)
                            LogOLEDBDebug(ref Command);

                        // Insert print profile
                        Command.ExecuteNonQuery();
                        // Dispose is reached only after ExecuteNonQuery returns normally.
                        Command.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("no Insert necessary");
                    }

                    Command = null;

                    if (logger.IsDebugEnabled)
                        logger.Debug("...successful");
                }
                // The release is inside the try, so a failure while releasing still leads to the
                // rollback and exception translation below.
                ReleaseSavePoint("SaveGeoPrintProfile");
            }
            catch (Exception e)
            {
                // The rollback happens before the exception is translated, so the database state
                // is restored whichever GeoException is then thrown.
                this.RollbackSavePoint("SaveGeoPrintProfile");
                // The constraint is recognised by a case-insensitive substring search for its name
                // in the provider's message. Only a unique-constraint error whose message contains
                // UM_PRINTPROFILE_UI1 becomes a duplicate-name error carrying the profile name.
                if (isUniqueConstraintError(e) && e.Message.IndexOf("UM_PRINTPROFILE_UI1", 0, StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    throw new GeoException(GeoException.PP_DUPLICATE_NAME_FOUND, pGeoPrintProfile.Name);
                }
                // Every other failure becomes PP_SAVE_ERROR with the formatted message text; the
                // original exception is not passed on as an inner exception here.
                throw new GeoException(GeoException.PP_SAVE_ERROR, GetFormattedExcelptionMessage(e));
            }
            if (logger.IsInfoEnabled)
                logger.Info("End Save:GeoPrintProfile");
        }

        /// <summary>
        /// Save the GeoFeatureClass in the database
        /// </summary>
        /// <param name="pGeoFeatureClass">GeoGeoFeatureClass to save</param>
        internal override void Save(GeoFeatureClass pGeoFeatureClass)
        {
            // The feature class overload differs from the print profile one in its 255-character
            // name limit, the data source column and a duplicate message that also names the data
            // source.
            if (logger.IsInfoEnabled)
                logger.Info("Start Save:GeoFeatureClass");

            try
            {
                CreateSavePoint("SaveGeoFeatureClass");
                // In this overload the same command object serves whichever branch runs, so each
                // branch adds its parameters to a command with none yet.
                IDbCommand Command = this.CreateIDBCommand();
                StringBuilder sb = new StringBuilder();

                if (ObjectExists(pGeoFeatureClass))
                {
                    if (logger.IsDebugEnabled)
                        logger.Debug("Update GeoFeatureClass");

                    // Feature class names may be up to 255 characters here, unlike the
                    // 64-character limit used for print profiles, roles, flags and filters.
                    AddUpdateField(Command, ref sb, GeoFeatureClass.sqlFeatureClassName, 255, pGeoFeatureClass.Name, pGeoFeatureClass.NameOrig);
                    AddUpdateField(Command, ref sb, GeoFeatureClass.sqlDesc, 255, pGeoFeatureClass.Description, pGeoFeatureClass.DescriptionOrig);
                    // The data source GUID is part of the update, so a stored feature class can be
                    // reassigned to another data source when DataSourceGUID differs from
                    // DataSourceGUIDOrig.
                    AddUpdateField(Command, ref sb, GeoFeatureClass.sqlDataSourceID, Globals.sqlUUID_LengthString, pGeoFeatureClass.DataSourceGUID, pGeoFeatureClass.DataSourceGUIDOrig);

                    if (sb.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("Update necessary");
                        // Add search for primary key
                        sb.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
                        // As in the other overloads, the key parameter goes last to match the
                        // trailing WHERE placeholder.
                        Command.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoFeatureClass.GUID));

                        //try to update the feature class
                        Command.CommandText = "UPDATE " + GeoFeatureClass.sqlTable + " SET " + sb.ToString();
                        if (logger.IsDebugEnabled)
                            LogOLEDBDebug(ref Command);
                        // As above, the row count is not checked.
                        Command.ExecuteNonQuery();
                        Command.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("no Update necessary");
                    }

                    Command = null;
                }
                else
                {
                    if (logger.IsDebugEnabled)
                        logger.Debug("Insert GeoFeatureClass");

                    StringBuilder sbValueField = new StringBuilder();
                    StringBuilder sbValueData = new StringBuilder();

                    // Name, GUID, description and data source GUID are all written on insert, with
                    // the same lengths used by the update path.
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoFeatureClass.sqlFeatureClassName, 255, pGeoFeatureClass.Name);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoFeatureClass.GUID);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoFeatureClass.sqlDesc, 255, pGeoFeatureClass.Description);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoFeatureClass.sqlDataSourceID, Globals.sqlUUID_LengthString, pGeoFeatureClass.DataSourceGUID);
                    // The INSERT runs only when the field list is non-empty.
                    if (sbValueField.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("Insert necessary");

                        sb = new StringBuilder("INSERT INTO ").Append(GeoFeatureClass.sqlTable).Append("(").Append(sbValueField).Append(") values (").Append(sbValueData).Append(")");

                        Command.CommandText = sb.ToString();
                        if (logger.IsDebugEnabled)
                            LogOLEDBDebug(ref Command);

                        // Insert feature class
                        Command.ExecuteNonQuery();
                        Command.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("no Insert necessary");
                    }
                    Command = null;
                    if (logger.IsDebugEnabled)
                        logger.Debug("...successful");
                }
                // The savepoint is released only after whichever branch ran has completed without
                // throwing.
                ReleaseSavePoint("SaveGeoFeatureClass");
            }
            catch (Exception e)
            {
                this.RollbackSavePoint("SaveGeoFeatureClass");
                // Only a message containing UM_FEATURECLASS_UI2, in any letter case, is treated as
                // a duplicate.
                if (isUniqueConstraintError(e) && e.Message.IndexOf("UM_FEATURECLASS_UI2", 0, StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    // The duplicate error reports both the feature class name and the name of its
                    // DataSource, which is read from the object inside the catch block.
                    throw new GeoException(GeoException.FC_DUPLICATE_NAME_FOUND, pGeoFeatureClass.Name, pGeoFeatureClass.DataSource.Name);
                }
                // All other errors, including non-unique constraint failures, surface as
                // FC_SAVE_ERROR.
                throw new GeoException(GeoException.FC_SAVE_ERROR, GetFormattedExcelptionMessage(e));
            }
            if (logger.IsInfoEnabled)
                logger.Info("End Save:GeoFeatureClass");
        }

        /// <summary>
        /// Save the GeoTable in the database
        /// </summary>
        /// <param name="pGeoTable">GeoTable to save</param>
        internal override void Save(GeoTable pGeoTable)
        {
            // The table overload mirrors the feature class one, with its own table name, column
            // constants and constraint name.
            if (logger.IsInfoEnabled)
                logger.Info("Start Save:GeoTable");

            try
            {
                CreateSavePoint("SaveGeoTable");
                // One command is shared by the update and insert branches, as in the feature class
                // overload.
                IDbCommand Command = this.CreateIDBCommand();
                StringBuilder sb = new StringBuilder();

                if (ObjectExists(pGeoTable))
                {
                    if (logger.IsDebugEnabled)
                        logger.Debug("Update GeoTable");

                    // The table name column allows 255 characters; the description also uses 255.
                    AddUpdateField(Command, ref sb, GeoTable.sqlTableName, 255, pGeoTable.Name, pGeoTable.NameOrig);
                    AddUpdateField(Command, ref sb, GeoTable.sqlDesc, 255, pGeoTable.Description, pGeoTable.DescriptionOrig);
                    // As with feature classes, the data source link can change through an update
                    // when the current and original GUIDs differ.
                    AddUpdateField(Command, ref sb, GeoTable.sqlDataSourceID, Globals.sqlUUID_LengthString, pGeoTable.DataSourceGUID, pGeoTable.DataSourceGUIDOrig);

                    if (sb.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("Update necessary");
                        // Add search for primary key
                        sb.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
                        // The GUID is bound as a VarChar of Globals.sqlUUID_LengthString
                        // characters, the same length used for every GUID column in this file.
                        Command.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoTable.GUID));

                        //try to update the table
                        Command.CommandText = "UPDATE " + GeoTable.sqlTable + " SET " + sb.ToString();
                        if (logger.IsDebugEnabled)
                            LogOLEDBDebug(ref Command);
                        Command.ExecuteNonQuery();
                        Command.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("no Update necessary");
                    }
                    Command = null;
                }
                else
                {
                    if (logger.IsDebugEnabled)
                        logger.Debug("Insert GeoTable");

                    StringBuilder sbValueField = new StringBuilder();
                    StringBuilder sbValueData = new StringBuilder();

                    // On insert, all four columns are sent from current values; no original values
                    // are consulted.
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoTable.sqlTableName, 255, pGeoTable.Name);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoTable.GUID);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoTable.sqlDesc, 255, pGeoTable.Description);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoTable.sqlDataSourceID, Globals.sqlUUID_LengthString, pGeoTable.DataSourceGUID);

                    // An empty column list skips the INSERT but still counts as a successful save.
                    if (sbValueField.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("Insert necessary");

                        sb = new StringBuilder("INSERT INTO ").Append(GeoTable.sqlTable).Append("(").Append(sbValueField).Append(") values (").Append(sbValueData).Append(")");

                        Command.CommandText = sb.ToString();
                        if (logger.IsDebugEnabled)
                            LogOLEDBDebug(ref Command);

                        // Insert table
                        Command.ExecuteNonQuery();
                        Command.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("no Insert necessary");
                    }

                    Command = null;

                    if (logger.IsDebugEnabled)
                        logger.Debug("...successful");
                }
                // The savepoint is kept only when the code reaches this point without an
                // exception.
                ReleaseSavePoint("SaveGeoTable");
            }
            catch (Exception e)
            {
                this.RollbackSavePoint("SaveGeoTable");
                // The match is a substring test, so any constraint name that contains UM_TABLE_UI,
                // in any letter case, leads to the duplicate-name error with the table name.
                if (isUniqueConstraintError(e) && e.Message.IndexOf("UM_TABLE_UI", 0, StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    throw new GeoException(GeoException.T_DUPLICATE_NAME_FOUND, pGeoTable.Name);
                }
                // Any other failure is wrapped as T_SAVE_ERROR.
                throw new GeoException(GeoException.T_SAVE_ERROR, GetFormattedExcelptionMessage(e));
            }
            if (logger.IsInfoEnabled)
                logger.Info("End Save:GeoTable");
        }

        /// <summary>
        /// Save the GeoApplicationRole in the database
        /// </summary>
        /// <param name="pGeoApplicationRole">GeoApplicationRole to save</param>
        internal override void Save(GeoApplicationRole pGeoApplicationRole)
        {
            // The application role overload creates its savepoint before the try block, unlike the
            // other overloads.
            if (logger.IsInfoEnabled)
                logger.Info("Start Save:GeoApplicationRole");

            // The savepoint, command and builder are created outside the try, so an exception from
            // CreateSavePoint or CreateIDBCommand reaches the caller as it is, without a rollback
            // or a GeoException wrapper.
            CreateSavePoint("SaveGeoApplicationRole");
            IDbCommand Command = this.CreateIDBCommand();
            StringBuilder sb = new StringBuilder();

            try
            {
                // Update or insert is again decided by ObjectExists.
                if (ObjectExists(pGeoApplicationRole))
                {
                    if (logger.IsDebugEnabled)
                        logger.Debug("Update GeoApplicationRole");

                    // Only the name (64 characters) and description are updatable; the application
                    // GUID is written only on insert, so an existing role keeps its application
                    // link through this method.
                    AddUpdateField(Command, ref sb, GeoApplicationRole.sqlName, 64, pGeoApplicationRole.Name, pGeoApplicationRole.NameOrig);
                    AddUpdateField(Command, ref sb, GeoApplicationRole.sqlDescription, 255, pGeoApplicationRole.Description, pGeoApplicationRole.DescriptionOrig);

                    if (sb.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("Update necessary");
                        // Add search for primary key
                        sb.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
                        // The WHERE parameter is appended after the SET parameters, keeping the
                        // positional order.
                        Command.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplicationRole.GUID));

                        //try to update the application role
                        Command.CommandText = "UPDATE " + GeoApplicationRole.sqlTable + " SET " + sb.ToString();
                        if (logger.IsDebugEnabled)
                            LogOLEDBDebug(ref Command);
                        Command.ExecuteNonQuery();
                        Command.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("no Update necessary");
                    }
                    Command = null;
                }
                else
                {
                    if (logger.IsDebugEnabled)
                        logger.Debug("Insert GeoApplicationRole");

                    StringBuilder sbValueField = new StringBuilder();
                    StringBuilder sbValueData = new StringBuilder();

                    // The GUID comes first in this column list; the order differs from other
                    // overloads but does not matter, since the columns are named explicitly.
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoApplicationRole.GUID);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoApplicationRole.sqlName, 64, pGeoApplicationRole.Name);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoApplicationRole.sqlDescription, 255, pGeoApplicationRole.Description);
                    // The application GUID is read through the role's Application object at insert
                    // time.
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoApplicationRole.sqlApplicationGUID, Globals.sqlUUID_LengthString, pGeoApplicationRole.Application.GUID);

                    if (sbValueField.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("Insert necessary");

                        sb = new StringBuilder("INSERT INTO ").Append(GeoApplicationRole.sqlTable).Append("(").Append(sbValueField).Append(") values (").Append(sbValueData).Append(")");

                        Command.CommandText = sb.ToString();
                        if (logger.IsDebugEnabled)
                            LogOLEDBDebug(ref Command);

                        // Insert application role
                        Command.ExecuteNonQuery();
                        Command.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("no Insert necessary");
                    }
                    Command = null;
                }
                // The savepoint is released on both branches after the statement, if any, has run.
                ReleaseSavePoint("SaveGeoApplicationRole");
            }
            catch (Exception e)
            {
                // The rollback uses the savepoint name created before the try.
                this.RollbackSavePoint("SaveGeoApplicationRole");
                // A unique violation naming UM_APP_ROLE_UI becomes APR_DUPLICATE_NAME_FOUND with
                // the role name.
                if (isUniqueConstraintError(e) && e.Message.IndexOf("UM_APP_ROLE_UI", 0, StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    throw new GeoException(GeoException.APR_DUPLICATE_NAME_FOUND, pGeoApplicationRole.Name);
                }
                // All other errors become APR_SAVE_ERROR.
                throw new GeoException(GeoException.APR_SAVE_ERROR, GetFormattedExcelptionMessage(e));
            }
            // This success entry is written after the try, so it is logged for both update and
            // insert.
            if (logger.IsDebugEnabled)
                logger.Debug("...successful");

            if (logger.IsInfoEnabled)
                logger.Info("End Save:GeoApplicationRole");
        }

        /// <summary>
        /// Save the GeoApplicationAccessFlag in the database
        /// </summary>
        /// <param name="pGeoApplicationAccessFlag">GeoApplicationAccessFlag to save</param>
        internal override void Save(GeoApplicationAccessFlag pGeoApplicationAccessFlag)
        {
            // The access flag overload follows the same steps, but reports no duplicate-specific
            // error.
            if (logger.IsInfoEnabled)
                logger.Info("Start Save:GeoApplicationAccessFlag");
            // The GUID is logged before anything is written, which ties the later debug entries to
            // one object.
            if (logger.IsDebugEnabled)
                logger.Debug("GUID:" + pGeoApplicationAccessFlag.GUID);

            try
            {
                CreateSavePoint("SaveGeoApplicationAccessFlag");
                // This command is shared by both branches.
                IDbCommand Command = this.CreateIDBCommand();
                StringBuilder sb = new StringBuilder();

                if (ObjectExists(pGeoApplicationAccessFlag))
                {
                    if (logger.IsDebugEnabled)
                        logger.Debug("Update GeoApplicationAccessFlag");

                    // As with roles, only the name and description are compared and updated; the
                    // application link is set solely on insert.
                    AddUpdateField(Command, ref sb, GeoApplicationAccessFlag.sqlName, 64, pGeoApplicationAccessFlag.Name, pGeoApplicationAccessFlag.NameOrig);
                    AddUpdateField(Command, ref sb, GeoApplicationAccessFlag.sqlDescription, 255, pGeoApplicationAccessFlag.Description, pGeoApplicationAccessFlag.DescriptionOrig);

                    if (sb.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("Update necessary");
                        // Add search for primary key
                        sb.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
                        // The GUID parameter is added last, matching the final placeholder.
                        Command.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplicationAccessFlag.GUID));

                        //try to update the access flag
                        Command.CommandText = "UPDATE " + GeoApplicationAccessFlag.sqlTable + " SET " + sb.ToString();
                        if (logger.IsDebugEnabled)
                            LogOLEDBDebug(ref Command);
                        Command.ExecuteNonQuery();
                        Command.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("no Update necessary");
                    }
                    Command = null;
                }
                else
                {
                    if (logger.IsDebugEnabled)
                        logger.Debug("Insert GeoApplication");

                    StringBuilder sbValueField = new StringBuilder();
                    StringBuilder sbValueData = new StringBuilder();

                    // The insert writes name, GUID, description and the owning application's GUID.
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoApplicationAccessFlag.sqlName, 64, pGeoApplicationAccessFlag.Name);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoApplicationAccessFlag.GUID);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoApplicationAccessFlag.sqlDescription, 255, pGeoApplicationAccessFlag.Description);
                    // Unlike the role overload, the application GUID is taken from the flag's
                    // mGeoApplicationGUID member rather than through an application object.
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoApplicationAccessFlag.sqlApplicationGUID, Globals.sqlUUID_LengthString, pGeoApplicationAccessFlag.mGeoApplicationGUID);

                    // The INSERT is executed only if the helpers produced at least one column.
                    if (sbValueField.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("Insert necessary");

                        sb = new StringBuilder("INSERT INTO ").Append(GeoApplicationAccessFlag.sqlTable).Append("(").Append(sbValueField).Append(") values (").Append(sbValueData).Append(")");

                        Command.CommandText = sb.ToString();
                        if (logger.IsDebugEnabled)
                            LogOLEDBDebug(ref Command);

                        // Insert access flag
                        Command.ExecuteNonQuery();
                        Command.Dispose();
                        if (logger.IsDebugEnabled)
                            logger.Debug("...successful");
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("no Insert necessary");
                    }
                    Command = null;
                }
                // Release only on success.
                ReleaseSavePoint("SaveGeoApplicationAccessFlag");
            }
            catch (Exception e)
            {
                // After the rollback, every failure, including any unique-constraint violation, is
                // reported as APA_SAVE_ERROR; no duplicate mapping exists for access flags.
                this.RollbackSavePoint("SaveGeoApplicationAccessFlag");
                throw new GeoException(GeoException.APA_SAVE_ERROR, GetFormattedExcelptionMessage(e));
            }
            // This entry runs after both branches; on the insert path a debug "...successful"
            // entry has already been written inside the branch as well.
            if (logger.IsDebugEnabled)
                logger.Debug("...successful");

            if (logger.IsInfoEnabled)
                logger.Info("End Save:GeoApplicationAccessFlag");
        }

        /// <summary>
        /// Save the GeoLayer in the database
        /// </summary>
        /// <param name="pGeoLayer">GeoLayer to save</param>
        internal override void Save(GeoLayer pGeoLayer)
        {
            // The layer overload covers six updatable columns, two of them booleans, plus a map
            // link that is written only on insert.
            if (logger.IsInfoEnabled)
                logger.Info("Start Save:GeoLayer");
            // Logging the GUID first identifies which layer the following entries belong to.
            if (logger.IsDebugEnabled)
                logger.Debug("GUID:" + pGeoLayer.GUID);

            try
            {
                CreateSavePoint("SaveGeoLayer");
                // A single command serves both branches.
                IDbCommand Command = this.CreateIDBCommand();
                StringBuilder sb = new StringBuilder();

                if (ObjectExists(pGeoLayer))
                {
                    if (logger.IsDebugEnabled)
                        logger.Debug("Update GeoLayer");

                    // Layer names allow 255 characters.
                    AddUpdateField(Command, ref sb, GeoLayer.sqlName, 255, pGeoLayer.Name, pGeoLayer.NameOrig);
                    AddUpdateField(Command, ref sb, GeoLayer.sqlDescription, 255, pGeoLayer.Description, pGeoLayer.DescriptionOrig);
                    // The index is passed with a 255 length, the same length as the text columns,
                    // using the overload that takes a length.
                    AddUpdateField(Command, ref sb, GeoLayer.sqlIndex, 255, pGeoLayer.Index, pGeoLayer.IndexOrig);
                    // The boolean flags use the AddUpdateField overload without a length argument.
                    AddUpdateField(Command, ref sb, GeoLayer.sqlIsFilter, pGeoLayer.IsFilterLayer, pGeoLayer.IsFilterLayerOrig);
                    // The feature class link is updatable; its original value comes from
                    // FeatureClassOrigGUID.
                    AddUpdateField(Command, ref sb, GeoLayer.sqlFeatureClass, Globals.sqlUUID_LengthString, pGeoLayer.FeatureClassGUID, pGeoLayer.FeatureClassOrigGUID);
                    AddUpdateField(Command, ref sb, GeoLayer.sqlIsGroupLayer, pGeoLayer.IsGroupLayer, pGeoLayer.IsGroupLayerOrig);

                    if (sb.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("Update necessary");
                        // Add search for primary key
                        sb.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
                        // The key parameter is added after all SET parameters, keeping placeholder
                        // order.
                        Command.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoLayer.GUID));

                        //try to update the layer
                        Command.CommandText = "UPDATE " + GeoLayer.sqlTable + " SET " + sb.ToString();
                        if (logger.IsDebugEnabled)
                            LogOLEDBDebug(ref Command);
                        Command.ExecuteNonQuery();
                        Command.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("no Update necessary");
                    }
                    Command = null;
                }
                else
                {
                    if (logger.IsDebugEnabled)
                        logger.Debug("Insert GeoLayer");

                    StringBuilder sbValueField = new StringBuilder();
                    StringBuilder sbValueData = new StringBuilder();

                    // The insert writes eight columns, including the map GUID, which the update
                    // path never touches, so a stored layer stays with the map it was inserted
                    // for.
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoLayer.sqlName, 255, pGeoLayer.Name);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoLayer.GUID);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoLayer.sqlDescription, 255, pGeoLayer.Description);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoLayer.sqlFeatureClass, Globals.sqlUUID_LengthString, pGeoLayer.FeatureClassGUID);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoLayer.sqlIndex, 255, pGeoLayer.Index);
                    // The map GUID is read from the layer's mGeoMapGUID member.
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoLayer.sqlMapGUID, Globals.sqlUUID_LengthString, pGeoLayer.mGeoMapGUID);
                    // The booleans use the AddInsertField overload without a length.
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoLayer.sqlIsFilter, pGeoLayer.IsFilterLayer);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoLayer.sqlIsGroupLayer, pGeoLayer.IsGroupLayer);

                    if (sbValueField.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("Insert necessary");

                        sb = new StringBuilder("INSERT INTO ").Append(GeoLayer.sqlTable).Append("(").Append(sbValueField).Append(") values (").Append(sbValueData).Append(")");

                        Command.CommandText = sb.ToString();
                        if (logger.IsDebugEnabled)
                            LogOLEDBDebug(ref Command);

                        // Insert layer
                        Command.ExecuteNonQuery();
                        Command.Dispose();
                        if (logger.IsDebugEnabled)
                            logger.Debug("...successful");
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("no Insert necessary");
                    }
                    Command = null;
                }
                // The savepoint is released once the chosen branch finishes.
                ReleaseSavePoint("SaveGeoLayer");
            }
            catch (Exception e)
            {
                this.RollbackSavePoint("SaveGeoLayer");
                // Here the unique constraint UM_LAYER_UI is mapped to a duplicate index error
                // reporting the layer's Index, not its name.
                if (isUniqueConstraintError(e) && e.Message.IndexOf("UM_LAYER_UI", 0, StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    throw new GeoException(GeoException.L_DUPLICATE_INDEX_FOUND, pGeoLayer.Index);
                }
                // This is the one overload in the file that passes the original exception as the
                // inner exception of the GeoException.
                throw new GeoException(GeoException.L_SAVE_ERROR, GetFormattedExcelptionMessage(e), e);
            }
            if (logger.IsInfoEnabled)
                logger.Info("End Save:GeoLayer");
        }

        /// <summary>
        /// Save the GeoQueryFilter in the database
        /// </summary>
        /// <param name="pGeoFilter">GeoQueryFilter to save</param>
        internal override void Save(GeoQueryFilter pGeoFilter)
        {
            // Query filters are written to the shared filter table, which carries a type marker
            // that is set only on insert.
            if (logger.IsInfoEnabled)
                logger.Info("Start Save:GeoQueryFilter");

            try
            {
                // The GUID is logged inside the try in this overload.
                if (logger.IsDebugEnabled)
                    logger.Debug("GUID:" + pGeoFilter.GUID);

                // The builder is created before the savepoint; the command is created separately
                // inside each branch, so each statement gets its own command.
                StringBuilder sb = new StringBuilder();
                CreateSavePoint("SaveGeoQueryFilter");

                if (ObjectExists(pGeoFilter))
                {
                    if (logger.IsDebugEnabled)
                        logger.Debug("Update GeoQueryFilter");

                    IDbCommand Command = this.CreateIDBCommand();

                    // The name column and the table come from GeoFilter, while the extent and
                    // where-clause columns come from GeoQueryFilter. Query filters are stored in
                    // the general filter table.
                    AddUpdateField(Command, ref sb, GeoFilter.sqlFilterName, 64, pGeoFilter.Name, pGeoFilter.NameOrig);
                    // The four extent values use the overload without a length; each is compared
                    // with its original value like the other fields.
                    AddUpdateField(Command, ref sb, GeoQueryFilter.sqlMinX, pGeoFilter.MinX, pGeoFilter.MinXOrig);
                    AddUpdateField(Command, ref sb, GeoQueryFilter.sqlMaxX, pGeoFilter.MaxX, pGeoFilter.MaxXOrig);
                    AddUpdateField(Command, ref sb, GeoQueryFilter.sqlMinY, pGeoFilter.MinY, pGeoFilter.MinYOrig);
                    AddUpdateField(Command, ref sb, GeoQueryFilter.sqlMaxY, pGeoFilter.MaxY, pGeoFilter.MaxYOrig);
                    // The where clause may be up to 4000 characters.
                    AddUpdateField(Command, ref sb, GeoQueryFilter.sqlWhereClause, 4000, pGeoFilter.WhereClause, pGeoFilter.WhereClauseOrig);

                    if (sb.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("Update necessary");
                        // Add search for primary key
                        sb.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
                        // The GUID key is appended last, as in every update in this file.
                        Command.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoFilter.GUID));
                        //try to update the query filter
                        Command.CommandText = "UPDATE " + GeoFilter.sqlTable + " SET " + sb.ToString();
                        if (logger.IsDebugEnabled)
                            LogOLEDBDebug(ref Command);
                        // As elsewhere, the number of affected rows is not examined.
                        Command.ExecuteNonQuery();
                        Command.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("no Update necessary");
                    }
                    Command = null;
                }
                else
                {
                    if (logger.IsDebugEnabled)
                        logger.Debug("Insert GeoQueryFilter");

                    // The insert branch builds its own command, independent of the update branch.
                    IDbCommand Command = this.CreateIDBCommand();
                    StringBuilder sbValueField = new StringBuilder();
                    StringBuilder sbValueData = new StringBuilder();

                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoFilter.sqlFilterName, 64, pGeoFilter.Name);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoFilter.GUID);
                    // The filter type is always the literal "Q" with length 1, and only the insert
                    // sets it; an update leaves the stored type unchanged.
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoFilter.sqlFilterType, 1, "Q");
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoQueryFilter.sqlWhereClause, 4000, pGeoFilter.WhereClause);
                    // All four extent columns are inserted from current values.
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoQueryFilter.sqlMinX, pGeoFilter.MinX);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoQueryFilter.sqlMaxX, pGeoFilter.MaxX);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoQueryFilter.sqlMinY, pGeoFilter.MinY);
                    AddInsertField(Command, ref sbValueField, ref sbValueData, GeoQueryFilter.sqlMaxY, pGeoFilter.MaxY);

                    // If the helpers appended no columns, no INSERT is sent and the save ends
                    // normally.
                    if (sbValueField.Length > 0)
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("Insert necessary");

                        sb = new StringBuilder("INSERT INTO ").Append(GeoFilter.sqlTable).Append("(").Append(sbValueField).Append(") values (").Append(sbValueData).Append(")");

                        Command.CommandText = sb.ToString();
                        if (logger.IsDebugEnabled)
                            LogOLEDBDebug(ref Command);

                        // Insert query filter
                        Command.ExecuteNonQuery();
                        Command.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled)
                            logger.Debug("no Insert necessary");
                    }

                    Command = null;
                    if (logger.IsDebugEnabled)
                        logger.Debug("...successful");
                }
                // The savepoint is released only after the chosen branch completes.
                ReleaseSavePoint("SaveGeoQueryFilter");
            }
            catch (Exception e)
            {
                // After the rollback the exception is translated exactly as in the other
                // overloads.
                this.RollbackSavePoint("SaveGeoQueryFilter");
                // Only a unique violation whose message contains UM_FILTER_UI maps to
                // F_DUPLICATE_NAME_FOUND with the filter's name.
                if (isUniqueConstraintError(e) && e.Message.IndexOf("UM_FILTER_UI", 0, StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    throw new GeoException(GeoException.F_DUPLICATE_NAME_FOUND, pGeoFilter.Name);
                }
                // Any other error is reported as F_SAVE_ERROR with the formatted message.
                throw new GeoException(GeoException.F_SAVE_ERROR, GetFormattedExcelptionMessage(e));
            }
            // As in the other overloads, this closing Info entry is logged only when the save did
            // not throw.
            if (logger.IsInfoEnabled)
                logger.Info("End Save:QueryFilter");
        }
        #endregion

    }
}
