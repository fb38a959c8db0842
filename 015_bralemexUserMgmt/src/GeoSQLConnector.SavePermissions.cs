/*
 * Writes five kinds of permission and filter objects to their database tables: geographic extent
 * filters, and layer, template, feature-class and table permissions. Each Save overload follows
 * the same path. It opens a named savepoint and asks ObjectExists whether the row is already
 * stored. It then builds either an UPDATE, keyed by GUID, from current and original field values,
 * or an INSERT listing the columns and values. The statement is executed through a parameterised
 * IDbCommand, and the savepoint is released on success or rolled back before a GeoException is
 * thrown. The command, the StringBuilders and the savepoint name are local to each call.
 */
using System;
using System.Data;
using System.Text;

namespace bralemex.UserMgmt
{
    internal abstract partial class GeoSQLConnector : GeoConnector
    {
        #region save methods

        /// <summary>
        /// Saves an extent filter as a row in GeoFilter.sqlTable. Update or insert is chosen by
        /// ObjectExists, and all work runs inside the "SaveGeoExtentFilter" savepoint. Unlike the
        /// permission overloads below, this one catches every Exception type, not only
        /// OleDbException. A unique-constraint failure on UM_FILTER_UI becomes a duplicate-name
        /// error carrying the filter name. Any other failure becomes a generic save error.
        /// </summary>
        internal override void Save(GeoExtentFilter pGeoFilter)
        {
            // Each log call is guarded by its level check, so the message strings are only built
            // when that level is enabled.
            if (logger.IsInfoEnabled) logger.Info("Start Save:GeoExtentFilter");
            try
            {
                // The same name string must be passed to ReleaseSavePoint and RollbackSavePoint
                // below, so a failure undoes only this filter's statement.
                CreateSavePoint("SaveGeoExtentFilter");
                // Parameters added by AddUpdateField land on this command, so the SQL text and its
                // parameter collection are built together on one object.
                IDbCommand dbCommand = CreateIDBCommand();
                // Collects the SET assignments for the update branch; it stays empty when
                // AddUpdateField adds nothing for any column.
                StringBuilder colBuild = new StringBuilder();
                if (logger.IsDebugEnabled) logger.Debug("GUID:" + pGeoFilter.GUID);
                // If the row already exists, an UPDATE keyed by GUID is built; otherwise the else
                // branch builds an INSERT.
                if (ObjectExists(pGeoFilter))
                {
                    if (logger.IsDebugEnabled) logger.Debug("Update GeoExtentFilter");
                    // Each call receives both the current value and the value held as original, so
                    // AddUpdateField can decide whether to add an assignment and its parameter.
                    // The name column is passed with length 64.
                    AddUpdateField(dbCommand, ref colBuild, GeoFilter.sqlFilterName, 64, pGeoFilter.Name, pGeoFilter.NameOrig);
                    // The four extent coordinates use the overload without a length argument,
                    // which the string columns carry.
                    AddUpdateField(dbCommand, ref colBuild, GeoExtentFilter.sqlMinX, pGeoFilter.MinX, pGeoFilter.MinXOrig);
                    AddUpdateField(dbCommand, ref colBuild, GeoExtentFilter.sqlMaxX, pGeoFilter.MaxX, pGeoFilter.MaxXOrig);
                    AddUpdateField(dbCommand, ref colBuild, GeoExtentFilter.sqlMinY, pGeoFilter.MinY, pGeoFilter.MinYOrig);
                    AddUpdateField(dbCommand, ref colBuild, GeoExtentFilter.sqlMaxY, pGeoFilter.MaxY, pGeoFilter.MaxYOrig);
                    // An empty colBuild means no assignment was added, and then no statement is
                    // sent to the database at all.
                    if (colBuild.Length > 0)
                    {
                        if (logger.IsDebugEnabled) logger.Debug("Update necessary");
                        // The WHERE clause is appended after all SET assignments.
                        // GetParameterBindingName turns "P_" plus the GUID column name into the
                        // placeholder syntax the connector uses.
                        colBuild.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
                        // The GUID parameter is added after every SET parameter. With OLE DB,
                        // whose ? markers bind by position, its place in the collection has to
                        // match its placeholder, which is the last one in the text.
                        dbCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID,
                                                System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoFilter.GUID));
                        // Example: if an assignment is added only for the name, the text becomes
                        // UPDATE <filter table> SET <name assignment> WHERE <GUID column>=<GUID
                        // placeholder>, with two parameters in that same order.
                        dbCommand.CommandText = new StringBuilder("UPDATE ").Append(GeoFilter.sqlTable).Append(" SET ").Append(colBuild.ToString()).ToString();
                        // LogOLEDBDebug receives the command by reference and runs only at debug
                        // level, after the text and parameters are complete.
                        if (logger.IsDebugEnabled) LogOLEDBDebug(ref dbCommand);
                        // The affected-row count is not checked, so an update that matches no GUID
                        // still counts as success here.
                        dbCommand.ExecuteNonQuery();
                        dbCommand.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled) logger.Debug("no Update necessary");
                    }
                    // The reference is cleared in both the updated and the skipped case before the
                    // savepoint is released.
                    dbCommand = null;
                }
                else
                {
                    if (logger.IsDebugEnabled) logger.Debug("Insert GeoExtentFilter");
                    // The insert branch builds its SQL and parameters on a new command object.
                    dbCommand = CreateIDBCommand();
                    // attrBuild gathers the column list and valBuild the matching value list;
                    // AddInsertField appends to both in the same call so they stay aligned.
                    StringBuilder attrBuild = new StringBuilder();
                    StringBuilder valBuild = new StringBuilder();
                    // The name again uses length 64 and the GUID uses
                    // Globals.sqlUUID_LengthString, the same length used for GUID parameters
                    // throughout this file.
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoFilter.sqlFilterName, 64, pGeoFilter.Name);
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoFilter.GUID);
                    // The filter type column is only written on insert, always with the fixed
                    // one-character code "E"; the update branch never changes it.
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoFilter.sqlFilterType, 1, "E");
                    // The insert names its coordinate columns through GeoQueryFilter constants,
                    // while the update branch uses the GeoExtentFilter constants.
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoQueryFilter.sqlMinX, pGeoFilter.MinX);
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoQueryFilter.sqlMaxX, pGeoFilter.MaxX);
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoQueryFilter.sqlMinY, pGeoFilter.MinY);
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoQueryFilter.sqlMaxY, pGeoFilter.MaxY);
                    // The statement is only sent if at least one column was added to attrBuild.
                    if (attrBuild.Length > 0)
                    {
                        if (logger.IsDebugEnabled) logger.Debug("Insert necessary");
                        // The result has the form INSERT INTO <filter table>(<columns>) values
                        // (<values>). When every call above contributes, the column list holds
                        // seven entries in the order of the calls.
                        colBuild = new StringBuilder("INSERT INTO " + GeoFilter.sqlTable + "(").
                                                    Append(attrBuild).
                                                    Append(") values (").
                                                    Append(valBuild).Append(")");
                        dbCommand.CommandText = colBuild.ToString();
                        if (logger.IsDebugEnabled) LogOLEDBDebug(ref dbCommand);
                        dbCommand.ExecuteNonQuery();
                        dbCommand.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled) logger.Debug("no Insert necessary");
                    }
                    dbCommand = null;
                    if (logger.IsDebugEnabled) logger.Debug("...successful");
                }
                // Reached only after the statement ran or was skipped without an exception.
                // Releasing keeps the change within the surrounding transaction.
                ReleaseSavePoint("SaveGeoExtentFilter");
            }
            catch (Exception ex)
            {
                // The savepoint is rolled back before the exception is translated, so a partial
                // statement does not stay in the transaction.
                RollbackSavePoint("SaveGeoExtentFilter");
                // Both tests must hold: the error must be a unique-constraint violation, and its
                // message must mention UM_FILTER_UI, compared case-insensitively with the current
                // culture. A unique violation on any other constraint falls through to the generic
                // error.
                if (isUniqueConstraintError(ex) && ex.Message.IndexOf("UM_FILTER_UI", 0, StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    // The caller receives the filter name, not the database message.
                    throw new GeoException(GeoException.F_DUPLICATE_NAME_FOUND, pGeoFilter.Name);
                }
                else
                {
                    // Every other failure, including ones not raised by the database, is reported
                    // with the message text produced by GetFormattedExcelptionMessage.
                    throw new GeoException(GeoException.F_SAVE_ERROR, GetFormattedExcelptionMessage(ex));
                }
            }
            // Both catch branches rethrow, so this end log appears only after a successful save.
            if (logger.IsInfoEnabled) logger.Info("End Save:ExtentFilter");
        }
        /// <summary>
        /// Saves a layer permission row into GeoLayerPermission.sqlTable with the same
        /// exists-then-update-or-insert pattern. Only OleDbException is translated into
        /// LP_SAVE_ERROR, after rolling back the "GeoLayerPermission" savepoint. Other exception
        /// types propagate unchanged.
        /// </summary>
        internal override void Save(GeoLayerPermission pGeoLayerPermission)
        {
            if (logger.IsInfoEnabled) logger.Info("Start Save:GeoLayerPermission");
            if (logger.IsDebugEnabled) logger.Debug("GUID:" + pGeoLayerPermission.GUID);
            try
            {
                // This savepoint name drops the "Save" prefix the other overloads use; the Release
                // and Rollback calls below repeat the exact same string.
                CreateSavePoint("GeoLayerPermission");

                IDbCommand dbCommand = CreateIDBCommand();
                StringBuilder colBuild = new StringBuilder();
                // When the row exists, only the group, the filter and the eight permission flags
                // are candidates for update; the layer reference is never rewritten.
                if (ObjectExists(pGeoLayerPermission))
                {
                    if (logger.IsDebugEnabled) logger.Debug("Update GeoLayerPermission");
                    // The group and filter references are GUID strings, passed with the UUID
                    // length and compared against their original values.
                    AddUpdateField(dbCommand, ref colBuild, GeoLayerPermission.sqlGroupID, Globals.sqlUUID_LengthString, pGeoLayerPermission.GroupID, pGeoLayerPermission.GroupIDOrig);
                    AddUpdateField(dbCommand, ref colBuild, GeoLayerPermission.sqlFilterGUID, Globals.sqlUUID_LengthString, pGeoLayerPermission.FilterID, pGeoLayerPermission.FilterIDOrig);
                    // Each flag is read through Permission and its original through
                    // PermissionOrig, indexed by the same GeoLayerPermissionType member; a column
                    // and its enum member must be kept paired when a flag is added.
                    AddUpdateField(dbCommand, ref colBuild, GeoLayerPermission.sqlCreateObject, pGeoLayerPermission.Permission(GeoLayerPermissionType.CreateObject), pGeoLayerPermission.PermissionOrig(GeoLayerPermissionType.CreateObject));
                    AddUpdateField(dbCommand, ref colBuild, GeoLayerPermission.sqlDeleteObject, pGeoLayerPermission.Permission(GeoLayerPermissionType.DeleteObject), pGeoLayerPermission.PermissionOrig(GeoLayerPermissionType.DeleteObject));
                    AddUpdateField(dbCommand, ref colBuild, GeoLayerPermission.sqlModifyObject, pGeoLayerPermission.Permission(GeoLayerPermissionType.ModifyObject), pGeoLayerPermission.PermissionOrig(GeoLayerPermissionType.ModifyObject));
                    AddUpdateField(dbCommand, ref colBuild, GeoLayerPermission.sqlQueryAttribute, pGeoLayerPermission.Permission(GeoLayerPermissionType.QueryAttribute), pGeoLayerPermission.PermissionOrig(GeoLayerPermissionType.QueryAttribute));
                    AddUpdateField(dbCommand, ref colBuild, GeoLayerPermission.sqlQueryMetaInfo, pGeoLayerPermission.Permission(GeoLayerPermissionType.QueryMetaInfo), pGeoLayerPermission.PermissionOrig(GeoLayerPermissionType.QueryMetaInfo));
                    AddUpdateField(dbCommand, ref colBuild, GeoLayerPermission.sqlSelect, pGeoLayerPermission.Permission(GeoLayerPermissionType.Select), pGeoLayerPermission.PermissionOrig(GeoLayerPermissionType.Select));
                    AddUpdateField(dbCommand, ref colBuild, GeoLayerPermission.sqlView, pGeoLayerPermission.Permission(GeoLayerPermissionType.View), pGeoLayerPermission.PermissionOrig(GeoLayerPermissionType.View));
                    // ModifyGeometry is the eighth flag and appears only for layer permissions,
                    // not in the feature-class or table overloads.
                    AddUpdateField(dbCommand, ref colBuild, GeoLayerPermission.sqlModifyGeometry, pGeoLayerPermission.Permission(GeoLayerPermissionType.ModifyGeometry), pGeoLayerPermission.PermissionOrig(GeoLayerPermissionType.ModifyGeometry));
                    // When no flag or reference differs enough for AddUpdateField to add an
                    // assignment, nothing is executed.
                    if (colBuild.Length > 0)
                    {
                        if (logger.IsDebugEnabled) logger.Debug("Update necessary");
                        // The WHERE clause and its GUID parameter are added last, matching the
                        // positional order of the SET parameters that precede it.
                        colBuild.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
                        dbCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID,
                                                System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoLayerPermission.GUID));
                        dbCommand.CommandText = new StringBuilder("UPDATE ").Append(GeoLayerPermission.sqlTable).Append(" SET ").Append(colBuild.ToString()).ToString();
                        if (logger.IsDebugEnabled) LogOLEDBDebug(ref dbCommand);
                        dbCommand.ExecuteNonQuery();
                        dbCommand.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled) logger.Debug("no Update necessary");
                    }
                    dbCommand = null;
                }
                else
                {
                    // The insert reuses the command created before the branch, so the inserted
                    // values become its only parameters.
                    if (logger.IsDebugEnabled) logger.Debug("Insert GeoLayerPermission");
                    StringBuilder attrBuild = new StringBuilder();
                    StringBuilder valBuild = new StringBuilder();
                    // The row's own GUID is written first. Together with the group and filter
                    // GUIDs, it determines the first three entries of the column and value lists.
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoLayerPermission.GUID);
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoLayerPermission.sqlGroupID, Globals.sqlUUID_LengthString, pGeoLayerPermission.GroupID);
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoLayerPermission.sqlFilterGUID, Globals.sqlUUID_LengthString, pGeoLayerPermission.FilterID);
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoLayerPermission.sqlCreateObject, pGeoLayerPermission.Permission(GeoLayerPermissionType.CreateObject));
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoLayerPermission.sqlDeleteObject, pGeoLayerPermission.Permission(GeoLayerPermissionType.DeleteObject));
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoLayerPermission.sqlModifyObject, pGeoLayerPermission.Permission(GeoLayerPermissionType.ModifyObject));
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoLayerPermission.sqlQueryAttribute, pGeoLayerPermission.Permission(GeoLayerPermissionType.QueryAttribute));
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoLayerPermission.sqlQueryMetaInfo, pGeoLayerPermission.Permission(GeoLayerPermissionType.QueryMetaInfo));
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoLayerPermission.sqlSelect, pGeoLayerPermission.Permission(GeoLayerPermissionType.Select));
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoLayerPermission.sqlView, pGeoLayerPermission.Permission(GeoLayerPermissionType.View));
                    // The owning layer GUID comes from the mGeoLayerGUID field and is written only
                    // on insert, which ties the permission to its layer once.
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoLayerPermission.sqlLayerGUID, Globals.sqlUUID_LengthString, pGeoLayerPermission.mGeoLayerGUID);
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoLayerPermission.sqlModifyGeometry, pGeoLayerPermission.Permission(GeoLayerPermissionType.ModifyGeometry));
                    if (attrBuild.Length > 0)
                    {
                        if (logger.IsDebugEnabled) logger.Debug("Insert necessary");
                        // Example: with all twelve calls contributing, the statement lists twelve
                        // columns and twelve values, from the GUID through the ModifyGeometry
                        // flag.
                        colBuild = new StringBuilder("INSERT INTO " + GeoLayerPermission.sqlTable + "(").Append(attrBuild).Append(") values (").Append(valBuild).Append(")");
                        dbCommand.CommandText = colBuild.ToString();
                        if (logger.IsDebugEnabled) LogOLEDBDebug(ref dbCommand);
                        dbCommand.ExecuteNonQuery();
                        dbCommand.Dispose();
                        if (logger.IsDebugEnabled) logger.Debug("...successful");
                    }
                    else
                    {
                        if (logger.IsDebugEnabled) logger.Debug("no Insert necessary");
                    }
                    dbCommand = null;
                    if (logger.IsDebugEnabled) logger.Debug("...successful");
                }
                // The savepoint is released only after the statement ran or was skipped without
                // error.
                ReleaseSavePoint("GeoLayerPermission");
            }
            catch (System.Data.OleDb.OleDbException OleDbEx)
            {
                // The OLE DB error code and message are joined with a hyphen and the original
                // exception is kept as the inner exception, so callers can still inspect the
                // provider error.
                RollbackSavePoint("GeoLayerPermission");
                throw new GeoException(GeoException.LP_SAVE_ERROR, OleDbEx.ErrorCode.ToString() + "-" + OleDbEx.Message, OleDbEx);
            }
            if (logger.IsInfoEnabled) logger.Info("End Save:GeoLayerPermission");
        }
        /// <summary>
        /// Saves a template permission, made of a group and a deny-access setting, into
        /// GeoTemplatePermission.sqlTable under the "SaveGeoTemplatePermission" savepoint. There is
        /// no filter column and there are no per-operation flags. OleDbException failures become
        /// TEP_SAVE_ERROR.
        /// </summary>
        internal override void Save(GeoTemplatePermission pGeoTemplatePermission)
        {
            if (logger.IsInfoEnabled) logger.Info("Start Save:GeoTemplatePermission");
            if (logger.IsDebugEnabled) logger.Debug("GUID:" + pGeoTemplatePermission.GUID);
            try
            {
                CreateSavePoint("SaveGeoTemplatePermission");

                IDbCommand dbCommand = CreateIDBCommand();
                StringBuilder colBuild = new StringBuilder();
                // An existing row can change only its group and its DenyAccess value.
                if (ObjectExists(pGeoTemplatePermission))
                {
                    if (logger.IsDebugEnabled) logger.Debug("Update GeoTemplatePermission");
                    AddUpdateField(dbCommand, ref colBuild, GeoTemplatePermission.sqlGroupID, Globals.sqlUUID_LengthString, pGeoTemplatePermission.GroupID, pGeoTemplatePermission.GroupIDOrig);
                    // DenyAccess uses the overload without a length argument, like the permission
                    // flags in the other overloads.
                    AddUpdateField(dbCommand, ref colBuild, GeoTemplatePermission.sqlDenyAccess, pGeoTemplatePermission.DenyAccess, pGeoTemplatePermission.DenyAccessOrig);
                    if (colBuild.Length > 0)
                    {
                        if (logger.IsDebugEnabled) logger.Debug("Update necessary");
                        colBuild.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
                        dbCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID,
                                                System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoTemplatePermission.GUID));
                        dbCommand.CommandText = new StringBuilder("UPDATE ").Append(GeoTemplatePermission.sqlTable).Append(" SET ").Append(colBuild.ToString()).ToString();
                        if (logger.IsDebugEnabled) LogOLEDBDebug(ref dbCommand);
                        dbCommand.ExecuteNonQuery();
                        dbCommand.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled) logger.Debug("no Update necessary");
                    }
                    dbCommand = null;
                }
                else
                {
                    if (logger.IsDebugEnabled) logger.Debug("Insert GeoTemplatePermission");
                    StringBuilder attrBuild = new StringBuilder();
                    StringBuilder valBuild = new StringBuilder();
                    // GUID, group, deny-access and owning template are written in that order,
                    // giving at most four columns.
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoTemplatePermission.GUID);
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoTemplatePermission.sqlGroupID, Globals.sqlUUID_LengthString, pGeoTemplatePermission.GroupID);
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoTemplatePermission.sqlDenyAccess, pGeoTemplatePermission.DenyAccess);
                    // The owning template GUID comes from mGeoTemplateGUID and is set only here;
                    // the update branch leaves it as stored.
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoTemplatePermission.sqlTemplateGUID, Globals.sqlUUID_LengthString, pGeoTemplatePermission.mGeoTemplateGUID);
                    if (attrBuild.Length > 0)
                    {
                        if (logger.IsDebugEnabled) logger.Debug("Insert necessary");
                        colBuild = new StringBuilder("INSERT INTO " + GeoTemplatePermission.sqlTable + "(").Append(attrBuild).Append(") values (").Append(valBuild).Append(")");
                        dbCommand.CommandText = colBuild.ToString();
                        if (logger.IsDebugEnabled) LogOLEDBDebug(ref dbCommand);
                        dbCommand.ExecuteNonQuery();
                        dbCommand.Dispose();
                        if (logger.IsDebugEnabled) logger.Debug("...successful");
                    }
                    else
                    {
                        if (logger.IsDebugEnabled) logger.Debug("no Insert necessary");
                    }
                    dbCommand = null;
                    if (logger.IsDebugEnabled) logger.Debug("...successful");
                }
                // Released only when the insert or update completed or was skipped without an
                // exception.
                ReleaseSavePoint("SaveGeoTemplatePermission");
            }
            catch (System.Data.OleDb.OleDbException OleDbEx)
            {
                // Only OleDbException is caught, so the rollback happens only for errors reported
                // by the OLE DB provider.
                RollbackSavePoint("SaveGeoTemplatePermission");
                throw new GeoException(GeoException.TEP_SAVE_ERROR, OleDbEx.ErrorCode.ToString() + "-" + OleDbEx.Message, OleDbEx);
            }
            if (logger.IsInfoEnabled) logger.Info("End Save:GeoTemplatePermission");
        }

        /// <summary>
        /// Saves a feature-class permission into GeoFeatureClassPermission.sqlTable under the
        /// "SaveGeoFeatureClassPermission" savepoint. It has the same group, filter and seven
        /// operation flags as the table permission, and no ModifyGeometry flag. OleDbException
        /// failures become FCP_SAVE_ERROR.
        /// </summary>
        internal override void Save(GeoFeatureClassPermission pGeoFeatureClassPermission)
        {
            if (logger.IsInfoEnabled) logger.Info("Start Save:pGeoFeatureClassPermission");
            if (logger.IsDebugEnabled) logger.Debug("GUID:" + pGeoFeatureClassPermission.GUID);
            try
            {
                CreateSavePoint("SaveGeoFeatureClassPermission");

                IDbCommand dbCommand = CreateIDBCommand();
                StringBuilder colBuild = new StringBuilder();
                if (ObjectExists(pGeoFeatureClassPermission))
                {
                    if (logger.IsDebugEnabled) logger.Debug("Update GeoFeatureClassPermission");
                    // Group and filter GUIDs are compared with their originals so that only
                    // changed references are considered for the SET list.
                    AddUpdateField(dbCommand, ref colBuild, GeoFeatureClassPermission.sqlGroupID, Globals.sqlUUID_LengthString, pGeoFeatureClassPermission.GroupID, pGeoFeatureClassPermission.GroupIDOrig);
                    AddUpdateField(dbCommand, ref colBuild, GeoFeatureClassPermission.sqlFilterGUID, Globals.sqlUUID_LengthString, pGeoFeatureClassPermission.FilterID, pGeoFeatureClassPermission.FilterIDOrig);
                    // Seven flags follow, each read through Permission and PermissionOrig with the
                    // same GeoFeatureClassPermissionType member.
                    AddUpdateField(dbCommand, ref colBuild, GeoFeatureClassPermission.sqlCreateObject, pGeoFeatureClassPermission.Permission(GeoFeatureClassPermissionType.CreateObject), pGeoFeatureClassPermission.PermissionOrig(GeoFeatureClassPermissionType.CreateObject));
                    AddUpdateField(dbCommand, ref colBuild, GeoFeatureClassPermission.sqlDeleteObject, pGeoFeatureClassPermission.Permission(GeoFeatureClassPermissionType.DeleteObject), pGeoFeatureClassPermission.PermissionOrig(GeoFeatureClassPermissionType.DeleteObject));
                    AddUpdateField(dbCommand, ref colBuild, GeoFeatureClassPermission.sqlModifyObject, pGeoFeatureClassPermission.Permission(GeoFeatureClassPermissionType.ModifyObject), pGeoFeatureClassPermission.PermissionOrig(GeoFeatureClassPermissionType.ModifyObject));
                    AddUpdateField(dbCommand, ref colBuild, GeoFeatureClassPermission.sqlQueryAttribute, pGeoFeatureClassPermission.Permission(GeoFeatureClassPermissionType.QueryAttribute), pGeoFeatureClassPermission.PermissionOrig(GeoFeatureClassPermissionType.QueryAttribute));
                    AddUpdateField(dbCommand, ref colBuild, GeoFeatureClassPermission.sqlQueryMetaInfo, pGeoFeatureClassPermission.Permission(GeoFeatureClassPermissionType.QueryMetaInfo), pGeoFeatureClassPermission.PermissionOrig(GeoFeatureClassPermissionType.QueryMetaInfo));
                    AddUpdateField(dbCommand, ref colBuild, GeoFeatureClassPermission.sqlSelect, pGeoFeatureClassPermission.Permission(GeoFeatureClassPermissionType.Select), pGeoFeatureClassPermission.PermissionOrig(GeoFeatureClassPermissionType.Select));
                    AddUpdateField(dbCommand, ref colBuild, GeoFeatureClassPermission.sqlView, pGeoFeatureClassPermission.Permission(GeoFeatureClassPermissionType.View), pGeoFeatureClassPermission.PermissionOrig(GeoFeatureClassPermissionType.View));

                    // Zero added assignments skip the database round trip entirely.
                    if (colBuild.Length > 0)
                    {
                        if (logger.IsDebugEnabled) logger.Debug("Update necessary");
                        colBuild.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
                        // The GUID parameter is added after the SET parameters, in the same order
                        // as its placeholder in the text.
                        dbCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoFeatureClassPermission.GUID));
                        dbCommand.CommandText = new StringBuilder("UPDATE ").Append(GeoFeatureClassPermission.sqlTable).Append(" SET ").Append(colBuild.ToString()).ToString();
                        if (logger.IsDebugEnabled) LogOLEDBDebug(ref dbCommand);
                        dbCommand.ExecuteNonQuery();
                        dbCommand.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled) logger.Debug("no Update necessary");
                    }
                    dbCommand = null;
                }
                else
                {
                    if (logger.IsDebugEnabled) logger.Debug("Insert GeoFeatureClassPermission");
                    StringBuilder attrBuild = new StringBuilder();
                    StringBuilder valBuild = new StringBuilder();
                    // On insert the column order is GUID, group, feature class, filter, then the
                    // seven flags, so at most eleven columns.
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoFeatureClassPermission.GUID);
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoFeatureClassPermission.sqlGroupID, Globals.sqlUUID_LengthString, pGeoFeatureClassPermission.GroupID);
                    // The owning feature-class GUID is taken from mGeoFeatureClassGUID and only
                    // written when the row is created.
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoFeatureClassPermission.sqlFeatureClassGUID, Globals.sqlUUID_LengthString, pGeoFeatureClassPermission.mGeoFeatureClassGUID);
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoFeatureClassPermission.sqlFilterGUID, Globals.sqlUUID_LengthString, pGeoFeatureClassPermission.FilterID);
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoFeatureClassPermission.sqlCreateObject, pGeoFeatureClassPermission.Permission(GeoFeatureClassPermissionType.CreateObject));
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoFeatureClassPermission.sqlDeleteObject, pGeoFeatureClassPermission.Permission(GeoFeatureClassPermissionType.DeleteObject));
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoFeatureClassPermission.sqlModifyObject, pGeoFeatureClassPermission.Permission(GeoFeatureClassPermissionType.ModifyObject));
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoFeatureClassPermission.sqlQueryAttribute, pGeoFeatureClassPermission.Permission(GeoFeatureClassPermissionType.QueryAttribute));
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoFeatureClassPermission.sqlQueryMetaInfo, pGeoFeatureClassPermission.Permission(GeoFeatureClassPermissionType.QueryMetaInfo));
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoFeatureClassPermission.sqlSelect, pGeoFeatureClassPermission.Permission(GeoFeatureClassPermissionType.Select));
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoFeatureClassPermission.sqlView, pGeoFeatureClassPermission.Permission(GeoFeatureClassPermissionType.View));

                    if (attrBuild.Length > 0)
                    {
                        if (logger.IsDebugEnabled) logger.Debug("Insert necessary");
                        // The column and value lists built above are wrapped into one INSERT INTO
                        // ... values (...) statement for the feature-class permission table.
                        colBuild = new StringBuilder("INSERT INTO " + GeoFeatureClassPermission.sqlTable + "(").Append(attrBuild).Append(") values (").Append(valBuild).Append(")");
                        dbCommand.CommandText = colBuild.ToString();
                        if (logger.IsDebugEnabled) LogOLEDBDebug(ref dbCommand);
                        dbCommand.ExecuteNonQuery();
                        dbCommand.Dispose();
                        if (logger.IsDebugEnabled) logger.Debug("...successful");
                    }
                    else
                    {
                        if (logger.IsDebugEnabled) logger.Debug("no Insert necessary");
                    }
                    dbCommand = null;
                    if (logger.IsDebugEnabled) logger.Debug("...successful");
                }
                // The release is skipped when an exception occurs, because control then goes to
                // the catch block.
                ReleaseSavePoint("SaveGeoFeatureClassPermission");
            }
            catch (System.Data.OleDb.OleDbException OleDbEx)
            {
                RollbackSavePoint("SaveGeoFeatureClassPermission");
                // The code and message of the provider exception are joined as "code-message", and
                // the exception itself is kept as the inner exception.
                throw new GeoException(GeoException.FCP_SAVE_ERROR, OleDbEx.ErrorCode.ToString() + "-" + OleDbEx.Message, OleDbEx);
            }
            if (logger.IsInfoEnabled) logger.Info("End Save:GeoFeatureClassPermission");
        }

        /// <summary>
        /// Saves a table permission into GeoTablePermission.sqlTable under the
        /// "SaveGeoTablePermission" savepoint. The steps mirror the feature-class overload, with
        /// the table GUID in place of the feature-class GUID. OleDbException failures become
        /// TP_SAVE_ERROR.
        /// </summary>
        internal override void Save(GeoTablePermission pGeoTablePermission)
        {
            if (logger.IsInfoEnabled) logger.Info("Start Save:pGeoTablePermission");
            if (logger.IsDebugEnabled) logger.Debug("GUID:" + pGeoTablePermission.GUID);
            try
            {
                CreateSavePoint("SaveGeoTablePermission");

                IDbCommand dbCommand = CreateIDBCommand();
                StringBuilder colBuild = new StringBuilder();
                if (ObjectExists(pGeoTablePermission))
                {
                    if (logger.IsDebugEnabled) logger.Debug("Update GeoTablePermission");
                    // Group and filter references can be changed on an existing row; the table
                    // reference cannot.
                    AddUpdateField(dbCommand, ref colBuild, GeoTablePermission.sqlGroupID, Globals.sqlUUID_LengthString, pGeoTablePermission.GroupID, pGeoTablePermission.GroupIDOrig);
                    AddUpdateField(dbCommand, ref colBuild, GeoTablePermission.sqlFilterGUID, Globals.sqlUUID_LengthString, pGeoTablePermission.FilterID, pGeoTablePermission.FilterIDOrig);
                    // The seven operation flags are paired with GeoTablePermissionType members, in
                    // the same order as in the feature-class overload.
                    AddUpdateField(dbCommand, ref colBuild, GeoTablePermission.sqlCreateObject, pGeoTablePermission.Permission(GeoTablePermissionType.CreateObject), pGeoTablePermission.PermissionOrig(GeoTablePermissionType.CreateObject));
                    AddUpdateField(dbCommand, ref colBuild, GeoTablePermission.sqlDeleteObject, pGeoTablePermission.Permission(GeoTablePermissionType.DeleteObject), pGeoTablePermission.PermissionOrig(GeoTablePermissionType.DeleteObject));
                    AddUpdateField(dbCommand, ref colBuild, GeoTablePermission.sqlModifyObject, pGeoTablePermission.Permission(GeoTablePermissionType.ModifyObject), pGeoTablePermission.PermissionOrig(GeoTablePermissionType.ModifyObject));
                    AddUpdateField(dbCommand, ref colBuild, GeoTablePermission.sqlQueryAttribute, pGeoTablePermission.Permission(GeoTablePermissionType.QueryAttribute), pGeoTablePermission.PermissionOrig(GeoTablePermissionType.QueryAttribute));
                    AddUpdateField(dbCommand, ref colBuild, GeoTablePermission.sqlQueryMetaInfo, pGeoTablePermission.Permission(GeoTablePermissionType.QueryMetaInfo), pGeoTablePermission.PermissionOrig(GeoTablePermissionType.QueryMetaInfo));
                    AddUpdateField(dbCommand, ref colBuild, GeoTablePermission.sqlSelect, pGeoTablePermission.Permission(GeoTablePermissionType.Select), pGeoTablePermission.PermissionOrig(GeoTablePermissionType.Select));
                    AddUpdateField(dbCommand, ref colBuild, GeoTablePermission.sqlView, pGeoTablePermission.Permission(GeoTablePermissionType.View), pGeoTablePermission.PermissionOrig(GeoTablePermissionType.View));
                    if (colBuild.Length > 0)
                    {
                        if (logger.IsDebugEnabled) logger.Debug("Update necessary");
                        // The GUID placeholder ends the text and its parameter is added last,
                        // keeping text and parameter order aligned.
                        colBuild.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
                        dbCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoTablePermission.GUID));
                        dbCommand.CommandText = new StringBuilder("UPDATE ").Append(GeoTablePermission.sqlTable).Append(" SET ").Append(colBuild.ToString()).ToString();
                        if (logger.IsDebugEnabled) LogOLEDBDebug(ref dbCommand);
                        dbCommand.ExecuteNonQuery();
                        dbCommand.Dispose();
                    }
                    else
                    {
                        if (logger.IsDebugEnabled) logger.Debug("no Update necessary");
                    }
                    dbCommand = null;
                }
                else
                {
                    if (logger.IsDebugEnabled) logger.Debug("Insert GeoTablePermission");
                    StringBuilder attrBuild = new StringBuilder();
                    StringBuilder valBuild = new StringBuilder();
                    // The insert writes GUID, group, table, filter and then the seven flags, so at
                    // most eleven columns.
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoTablePermission.GUID);
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoTablePermission.sqlGroupID, Globals.sqlUUID_LengthString, pGeoTablePermission.GroupID);
                    // The owning table GUID comes from mGeoTableGUID and is fixed at creation.
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoTablePermission.sqlTableGUID, Globals.sqlUUID_LengthString, pGeoTablePermission.mGeoTableGUID);
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoTablePermission.sqlFilterGUID, Globals.sqlUUID_LengthString, pGeoTablePermission.FilterID);
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoTablePermission.sqlCreateObject, pGeoTablePermission.Permission(GeoTablePermissionType.CreateObject));
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoTablePermission.sqlDeleteObject, pGeoTablePermission.Permission(GeoTablePermissionType.DeleteObject));
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoTablePermission.sqlModifyObject, pGeoTablePermission.Permission(GeoTablePermissionType.ModifyObject));
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoTablePermission.sqlQueryAttribute, pGeoTablePermission.Permission(GeoTablePermissionType.QueryAttribute));
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoTablePermission.sqlQueryMetaInfo, pGeoTablePermission.Permission(GeoTablePermissionType.QueryMetaInfo));
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoTablePermission.sqlSelect, pGeoTablePermission.Permission(GeoTablePermissionType.Select));
                    AddInsertField(dbCommand, ref attrBuild, ref valBuild, GeoTablePermission.sqlView, pGeoTablePermission.Permission(GeoTablePermissionType.View));
                    if (attrBuild.Length > 0)
                    {
                        if (logger.IsDebugEnabled) logger.Debug("Insert necessary");
                        colBuild = new StringBuilder("INSERT INTO " + GeoTablePermission.sqlTable + "(").Append(attrBuild).Append(") values (").Append(valBuild).Append(")");
                        dbCommand.CommandText = colBuild.ToString();
                        if (logger.IsDebugEnabled) LogOLEDBDebug(ref dbCommand);
                        dbCommand.ExecuteNonQuery();
                        dbCommand.Dispose();
                        if (logger.IsDebugEnabled) logger.Debug("...successful");
                    }
                    else
                    {
                        if (logger.IsDebugEnabled) logger.Debug("no Insert necessary");
                    }
                    dbCommand = null;
                    if (logger.IsDebugEnabled) logger.Debug("...successful");
                }
                // The savepoint is released only on the path without exceptions.
                ReleaseSavePoint("SaveGeoTablePermission");
            }
            catch (System.Data.OleDb.OleDbException OleDbEx)
            {
                // The savepoint is rolled back first, then the provider error is wrapped with the
                // table-permission error code.
                RollbackSavePoint("SaveGeoTablePermission");
                throw new GeoException(GeoException.TP_SAVE_ERROR, OleDbEx.ErrorCode.ToString() + "-" + OleDbEx.Message, OleDbEx);
            }
            // Logged only when the save finished, because the catch block always rethrows.
            if (logger.IsInfoEnabled) logger.Info("End Save:GeoTablePermission");
        }
        #endregion
    }
}
