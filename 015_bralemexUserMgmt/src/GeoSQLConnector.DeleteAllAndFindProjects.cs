/*
 * Empties and edits user-management tables through IDbCommand objects, and reads projects back
 * with a filtered SELECT. Each writing method wraps its statements in a named savepoint. It calls
 * CreateSavePoint first and ReleaseSavePoint after the last statement; on an OleDbException it
 * calls RollbackSavePoint with the same name and rethrows the error as a GeoException. Every
 * statement follows one cycle: CreateIDBCommand, optional parameters, LogOLEDBDebug at debug level
 * only, ExecuteNonQuery or ExecuteReader, then Dispose. DeleteAll runs a fixed sequence of
 * whole-table deletes, DeleteAllAccessFlags and the Delete overloads target rows by GUID, and
 * FindGeoProjects builds its WHERE clause from whichever filters are supplied and returns projects
 * keyed by GUID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using log4net;

namespace bralemex.UserMgmt
{
    abstract partial class GeoSQLConnector : GeoConnector
    {
        #region Methode

        /// <summary>
        /// Removes all rows from a fixed list of tables and clears every group's parent link, all
        /// inside one savepoint, so a provider error undoes the statements already run. The order
        /// puts permission and link tables ahead of the tables whose rows they name: base map
        /// permissions before base maps, project maps before projects. Moving a DELETE ahead of the
        /// rows that refer to it can fail where the database enforces those references.
        /// </summary>
        internal override void DeleteAll()
        {
            if (logger.IsInfoEnabled)
                logger.Info("Start DeleteAll");

            try
            {
                // The savepoint name must match the ReleaseSavePoint and RollbackSavePoint calls
                // below. Renaming it here without changing both would leave them naming a
                // savepoint that was never created.
                CreateSavePoint("DeleteAll");

                // GeoBaseMapPermission
                IDbCommand mCommand = this.CreateIDBCommand();
                // A DELETE without a WHERE clause clears the whole table. Each table gets its own
                // command, which is disposed and set to null before the variable is reused for the
                // next one.
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoBaseMapPermission.sqlTable).ToString();
                // The command is passed by ref to LogOLEDBDebug only when debug logging is on, so
                // this work is skipped at other log levels.
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoBaseMap
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoBaseMap.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoMapPermission
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoMapPermission.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoMapViewPermission
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoMapViewPermission.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoTemplateMaps
                mCommand = this.CreateIDBCommand();
                // Template-to-map links and template permissions are cleared before the template
                // rows themselves.
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoTemplate.sqlTableTemplateMaps).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoTemplatePermission
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoTemplatePermission.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoTemplate
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoTemplate.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoGroupProject
                mCommand = this.CreateIDBCommand();
                // The group-project and group-user link tables are emptied here, well before the
                // group and user rows they join are deleted further down.
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoGroup.sqlTableGroupProject).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoGroupUser
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoGroup.sqlTableGroupUser).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoProjectConfiguration
                mCommand = this.CreateIDBCommand();
                // Project configurations, map views and project-map links are removed ahead of the
                // project rows.
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoProjectConfiguration.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoMapView
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoMapView.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoProjectMap
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoProject.sqlTableProjectMaps).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoProject
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoProject.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoLayerPermission
                mCommand = this.CreateIDBCommand();
                // Layer permissions go before layers, and layers go before maps.
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoLayerPermission.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoLayer
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoLayer.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoMap
                mCommand = this.CreateIDBCommand();
                // Maps are deleted only after base maps, map permissions, map views, project maps
                // and layers have been cleared.
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoMap.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoFieldPermission
                mCommand = this.CreateIDBCommand();
                // Field, table and feature class permissions are removed here. Tables follow their
                // permissions at once, as only those rows point at them; the fields and feature
                // classes themselves are deleted later, after filters and print profiles.
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoFieldPermission.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoTablePermission
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoTablePermission.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoTable
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoTable.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoFeatureClassPermission
                mCommand = this.CreateIDBCommand();
                // Only the feature class permissions are removed at this point. The feature class
                // rows wait until fields, filters and print profiles are gone.
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoFeatureClassPermission.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                //remove all Parent Groups from Groups
                mCommand = this.CreateIDBCommand();
                // Groups can point at a parent group in the same table. Setting every parent
                // column to NULL first means no group row still names another when the DELETE
                // below runs, so the deletion does not depend on removing children before parents.
                // For example, if group B has parent A, the UPDATE sets B's parent to NULL, and
                // the next statement then deletes A and B together.
                mCommand.CommandText = new StringBuilder("UPDATE ").Append(GeoGroup.sqlTable).Append(" SET ")
                    .Append(GeoGroup.sqlParentGroup).Append(" = NULL WHERE ")
                    .Append(GeoGroup.sqlParentGroup).Append(" IS NOT NULL").ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoGroup
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoGroup.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoUser
                mCommand = this.CreateIDBCommand();
                // Users are deleted only after the group-user link rows were cleared earlier in
                // this sequence.
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoUser.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoApplicationProfile roles
                mCommand = this.CreateIDBCommand();
                // Application data is cleared from the link rows inward: profile roles, then
                // profiles, then role-flag links, then roles, then access flags, and finally
                // applications.
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoApplicationProfile.sqlTableApplicationRoles).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoApplicationProfile
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoApplicationProfile.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                //GeoApplicationRole_AccessFlag
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoApplicationRole.sqlTableRoleAccessFlag).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoApplicationRole
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoApplicationRole.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoAccessFlag
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoApplicationAccessFlag.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoApplication
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoApplication.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoPrintProfileProperty
                mCommand = this.CreateIDBCommand();
                // Print profile properties are removed before the print profiles they belong to.
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoPrintProfile.sqlTableProperty).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoPrintProfile
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoPrintProfile.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoFilter
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoFilter.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoField
                mCommand = this.CreateIDBCommand();
                // Fields and feature classes come after the filters and print profiles removed
                // just above.
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoField.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoFeatureClass
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoFeatureClass.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoDataSource
                mCommand = this.CreateIDBCommand();
                // Data sources follow the feature classes, and the configuration item and logging
                // tables close the sequence.
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoDataSource.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoConfigurationItem
                mCommand = this.CreateIDBCommand();
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoConfigurationItem.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // GeoLogging
                mCommand = this.CreateIDBCommand();
                // The logging table is emptied too, so nothing stored in it before this call
                // survives a successful run.
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoLogging.sqlTable).ToString();
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // This is reached only when every statement succeeded, and releasing the savepoint
                // keeps all the deletions.
                this.ReleaseSavePoint("DeleteAll");
                if (logger.IsDebugEnabled) logger.Debug("...successful");
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                // Only an OleDbException leads here. The rollback returns to the state at
                // CreateSavePoint, covering every DELETE and the UPDATE that already ran, and the
                // error is then rethrown wrapped. Any other exception type passes through without
                // this rollback.
                RollbackSavePoint("DeleteAll");
                // The detail text joins the provider's ErrorCode and message with a hyphen; code 5
                // and message "Locked" give "5-Locked". The original exception is kept as the
                // inner exception.
                throw new GeoException(GeoException.A_ERROR_DELETING_DATA_FOR_EXPORT, ex.ErrorCode + "-" + ex.Message, ex);
            }

            if (logger.IsInfoEnabled)
                logger.Info("End DeleteAll");
        }

        /// <summary>
        /// Deletes the access flags owned by one application, together with the role links that
        /// point at them, inside one savepoint. The application's GUID is read to bind both
        /// statements.
        /// </summary>
        internal override void DeleteAllAccessFlags(GeoApplication pGeoApplication)
        {
            if (logger.IsInfoEnabled)
                logger.Info("Start DeleteAllAccessFlags:pGeoApplication");

            try
            {
                if (logger.IsDebugEnabled) logger.Debug("Delete GeoApplicationRole_Accessflag");

                this.CreateSavePoint("DeleteGeoApplicationAF");

                IDbCommand mCommand = this.CreateIDBCommand();
                // The link rows are found through a subquery on the flag table filtered by
                // application GUID, so they must be deleted before the flags. Once the flags are
                // gone, the subquery matches nothing and this application's links would stay
                // behind.
                mCommand.CommandText = new StringBuilder("DELETE FROM ").Append(GeoApplicationRole.sqlTableRoleAccessFlag).Append(" WHERE ").Append(GeoApplicationRole.sqlRoleAccessFlag_AccessFlag_ID)
                    .Append(" IN (SELECT ").Append(GeoObject.sqlGUID).Append(" FROM ").Append(GeoApplicationAccessFlag.sqlTable).Append(" WHERE ").Append(GeoApplicationAccessFlag.sqlApplicationGUID)
                    .Append(" = ").Append(this.GetParameterBindingName("P_" + GeoApplicationAccessFlag.sqlApplicationGUID)).Append(")").ToString();

                // The binding name and the parameter name are both built from "P_" plus the same
                // column constant, so they stay in step. The value is sized to
                // Globals.sqlUUID_LengthString.
                mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoApplicationAccessFlag.sqlApplicationGUID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplication.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                if (logger.IsDebugEnabled) logger.Debug("Delete GeoApplicationAccessflag");

                // This command uses the CreateIDBCommand overload that takes the SQL text. It
                // binds the same application GUID under its own name, P_APP_ID, because each
                // command carries its own parameter collection.
                mCommand = this.CreateIDBCommand("DELETE FROM " + GeoApplicationAccessFlag.sqlTable + " WHERE " + GeoApplicationAccessFlag.sqlApplicationGUID + "=" + this.GetParameterBindingName("P_APP_ID"));
                mCommand.Parameters.Add(this.CreateIDBParameter("P_APP_ID", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplication.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                // Releasing here keeps both deletes. An OleDbException from either statement
                // instead rolls back to the savepoint below, so the links are never removed
                // without the flags, or the reverse.
                this.ReleaseSavePoint("DeleteGeoApplicationAF");
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                this.RollbackSavePoint("DeleteGeoApplicationAF");
                throw new GeoException(GeoException.APA_DELETE_ERROR, ex.ErrorCode + "-" + ex.Message, ex);
            }

            // The success message is written after the try block, so it appears only when no
            // exception was thrown.
            if (logger.IsDebugEnabled) logger.Debug("...successful");

            if (logger.IsInfoEnabled)
                logger.Info("End DeleteAllAccessFlags:pGeoApplication");
        }


        /// <summary>
        /// Deletes one configuration item row matched by its GUID. The affected-row count from
        /// ExecuteNonQuery is not checked, so a GUID with no matching row passes without error.
        /// Unlike the field permission overload, the item object's state is left unchanged.
        /// </summary>
        internal override void Delete(GeoConfigurationItem pGeoConfigurationItem)
        {
            if (logger.IsInfoEnabled)
                logger.Info("Start Delete:GeoConfigurationItem");

            try
            {
                CreateSavePoint("DeleteGeoConfigurationItem");

                IDbCommand mCommand = this.CreateIDBCommand("DELETE FROM " + GeoConfigurationItem.sqlTable + " WHERE " + GeoObject.sqlGUID + "=" + this.GetParameterBindingName("P_GUID"));
                mCommand.Parameters.Add(this.CreateIDBParameter("P_GUID", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoConfigurationItem.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                ReleaseSavePoint("DeleteGeoConfigurationItem");
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                RollbackSavePoint("DeleteGeoConfigurationItem");
                throw new GeoException(GeoException.CI_DELETE_ERROR, ex.ErrorCode + "-" + ex.Message, ex);
            }

            if (logger.IsDebugEnabled) logger.Debug("...successful");

            if (logger.IsInfoEnabled)
                logger.Info("End Delete:GeoConfigurationItem");
        }

        /// <summary>
        /// Deletes one field permission row by GUID in its own savepoint, then marks the in-memory
        /// object.
        /// </summary>
        internal override void Delete(GeoFieldPermission pGeoFieldPermission)
        {
            if (logger.IsInfoEnabled)
                logger.Info("Start Delete:GeoFieldPermission");

            try
            {
                CreateSavePoint("DeleteGeoFieldPermission");

                IDbCommand mCommand = this.CreateIDBCommand("DELETE FROM " + GeoFieldPermission.sqlTable + " WHERE " + GeoObject.sqlGUID + "=" + this.GetParameterBindingName("P_GUID"));
                mCommand.Parameters.Add(this.CreateIDBParameter("P_GUID", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoFieldPermission.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref mCommand);
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;

                ReleaseSavePoint("DeleteGeoFieldPermission");
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                RollbackSavePoint("DeleteGeoFieldPermission");
                throw new GeoException(GeoException.GFP_DELETE_ERROR, ex.ErrorCode + "-" + ex.Message, ex);
            }

            if (logger.IsDebugEnabled) logger.Debug("...successful");

            // These two assignments run only after a successful delete, because the catch always
            // rethrows. The object ends up with DBState Unsaved and State Destroyed.
            pGeoFieldPermission.DBState = GeoObject.GeoObjectDBState.Unsaved;
            pGeoFieldPermission.State = GeoObject.GeoObjectState.Destroyed;

            if (logger.IsInfoEnabled)
                logger.Info("End Delete:GeoFieldPermission");
        }

        /// <summary>
        /// Builds and runs a SELECT on the project table whose WHERE clause holds only the filters
        /// that were supplied, joined with AND, and returns the projects found keyed by GUID. Each
        /// filter adds both its condition text and a bound parameter, so caller-supplied strings
        /// never become part of the SQL text. With no filters at all, every project is returned.
        /// </summary>
        internal override IDictionary<string, GeoProject> FindGeoProjects(string pSearchStringName, string pSearchStringDescription, string pGUID, string pMapGUID, string pGroupGUID, bool bHasGroupAssignment, GeoUserMgmt.GeoProjectPermissionType pGeoProjectPermissionType)
        {
            if (logger.IsInfoEnabled)
                logger.Info("Start FindGeoProject");

            // The dictionary is created before the try, so it is returned empty when no row
            // matches.
            IDictionary<string, GeoProject> r_GeoProjects = new Dictionary<string, GeoProject>();

            try
            {
                GeoProject mGeoProject;
                //Build SQLString
                IDbCommand mCommand = this.CreateIDBCommand();
                // The column order here fixes the reader indexes used below: 0 is the GUID, 1 the
                // name, 2 the description, 3 the config location.
                StringBuilder mSQLString = new StringBuilder("SELECT ").Append(GeoObject.sqlGUID).Append(",")
                    .Append(GeoProject.sqlName).Append(",").Append(GeoProject.sqlDescription).Append(",")
                    .Append(GeoProject.sqlConfigLocation).Append(" FROM ").Append(GeoProject.sqlTable);

                // Conditions collect here and are joined to the main text only at the end, so the
                // " AND " separator is added only when a condition already exists.
                StringBuilder mWhereStatements = new StringBuilder("");

                // Null, empty and "*" all mean no name filter. Any other value is matched with
                // LIKE, so the caller supplies wildcards such as "Map%"; the parameter is sized
                // 64.
                if (pSearchStringName != null && !pSearchStringName.Equals("") && !pSearchStringName.Equals("*"))
                {
                    if (mWhereStatements.Length > 0)
                        mWhereStatements.Append(" AND ");
                    mWhereStatements.Append(GeoProject.sqlName).Append(" like ").Append(this.GetParameterBindingName("P_" + GeoProject.sqlName));
                    mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoProject.sqlName, System.Data.OleDb.OleDbType.VarChar, 64, pSearchStringName, true));
                }

                // The description filter follows the same rule with a parameter sized 255.
                if (pSearchStringDescription != null && !pSearchStringDescription.Equals("*") && !pSearchStringDescription.Equals(""))
                {
                    if (mWhereStatements.Length > 0)
                        mWhereStatements.Append(" AND ");
                    mWhereStatements.Append(GeoProject.sqlDescription).Append(" like ").Append(this.GetParameterBindingName("P_" + GeoProject.sqlDescription));
                    mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoProject.sqlDescription, System.Data.OleDb.OleDbType.VarChar, 255, pSearchStringDescription, true));
                }

                // Unlike the text filters, this exact GUID match is skipped only for null or
                // empty; "*" would be compared literally.
                if (pGUID != null && !pGUID.Equals(""))
                {
                    if (mWhereStatements.Length > 0)
                        mWhereStatements.Append(" AND ");
                    mWhereStatements.Append(GeoObject.sqlGUID).Append(" = ").Append(this.GetParameterBindingName("P_" + GeoObject.sqlGUID));
                    mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoObject.sqlGUID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
                }

                // A map filter adds the project-map table to the FROM list as a comma join and
                // ties it to projects inside the WHERE text. For example, name "Ab%" with map GUID
                // M gives FROM the project table and the project-map table, WHERE name LIKE the
                // name binding AND GUID equals the project-map project ID AND the map ID equals
                // the map binding.
                if (pMapGUID != null && !pMapGUID.Equals(""))
                {
                    if (mWhereStatements.Length > 0)
                        mWhereStatements.Append(" AND ");
                    // Appending after the FROM table works because nothing else is added to
                    // mSQLString before the WHERE text is attached at the end.
                    mSQLString.Append(",").Append(GeoProject.sqlTableProjectMaps);
                    mWhereStatements.Append(GeoObject.sqlGUID).Append("=").Append(GeoProject.sqlProjectMap_ProjectID).Append(" AND ").Append(GeoProject.sqlProjectMap_MapID).Append(" = ").Append(this.GetParameterBindingName("P_" + GeoProject.sqlProjectMap_MapID));
                    mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoProject.sqlProjectMap_MapID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pMapGUID));
                }

                // The group filter applies only when a group GUID is given. The permission type
                // chooses which table links projects to the group, and bHasGroupAssignment chooses
                // IN or NOT IN. Each of the four cases binds the group GUID as a parameter sized
                // 255.
                if (!string.IsNullOrEmpty(pGroupGUID))
                {
                    if (mWhereStatements.Length > 0) mWhereStatements.Append(" AND ");

                    switch (pGeoProjectPermissionType)
                    {
                        case GeoUserMgmt.GeoProjectPermissionType.GeoProjectGroup:
                            // Direct assignment: with true, the result is projects that have a
                            // group-project row for this group; with false, projects that have
                            // none.
                            mWhereStatements.Append(GeoObject.sqlGUID).Append(bHasGroupAssignment == true ? " IN " : " NOT IN ")
                                .Append("(SELECT ").Append(GeoGroup.sqlGroupProject_ProjectID).Append(" FROM ")
                                .Append(GeoGroup.sqlTableGroupProject).Append(" WHERE ")
                                .Append(GeoGroup.sqlGroupProject_GroupID).Append(" = ").Append(this.GetParameterBindingName("P_" + GeoGroup.sqlGroupProject_GroupID)).Append(")");

                            mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoGroup.sqlGroupProject_GroupID, System.Data.OleDb.OleDbType.VarChar, 255, pGroupGUID));
                            break;

                        case GeoUserMgmt.GeoProjectPermissionType.GeoProjectPermission:
                            // Same shape as the direct case, matching the group column of the
                            // project configuration table instead.
                            mWhereStatements.Append(GeoObject.sqlGUID).Append(bHasGroupAssignment == true ? " IN " : " NOT IN ")
                                .Append("(SELECT ").Append(GeoProjectConfiguration.sqlProjectGUID).Append(" FROM ")
                                .Append(GeoProjectConfiguration.sqlTable).Append(" WHERE ")
                                .Append(GeoProjectConfiguration.sqlGroup).Append(" = ").Append(this.GetParameterBindingName("P_" + GeoProjectConfiguration.sqlGroup)).Append(")");

                            mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoProjectConfiguration.sqlGroup, System.Data.OleDb.OleDbType.VarChar, 255, pGroupGUID));
                            break;

                        case GeoUserMgmt.GeoProjectPermissionType.GeoBaseMapPermission:
                            // Here the NOT IN sits in the inner query, so the test runs per base
                            // map, not per project. For example, project P has base maps B1,
                            // permitted to group G, and B2, not permitted; with true P matches
                            // through B1, and with false through B2, so P is returned both times.
                            // A project with no base maps matches in neither case.
                            mWhereStatements.Append(GeoObject.sqlGUID).Append(" IN ")
                                .Append("(SELECT ").Append(GeoBaseMap.sqlProjectGUID).Append(" FROM ")
                                .Append(GeoBaseMap.sqlTable).Append(" WHERE ")
                                .Append(GeoObject.sqlGUID).Append(bHasGroupAssignment == true ? " IN " : " NOT IN ")
                                .Append("(SELECT ").Append(GeoBaseMapPermission.sqlBaseMapGUID).Append(" FROM ")
                                .Append(GeoBaseMapPermission.sqlTable).Append(" WHERE ")
                                .Append(GeoBaseMapPermission.sqlGroupID).Append(" = ").Append(this.GetParameterBindingName("P_" + GeoBaseMapPermission.sqlGroupID)).Append("))");

                            mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoBaseMapPermission.sqlGroupID, System.Data.OleDb.OleDbType.VarChar, 255, pGroupGUID));
                            break;

                        case GeoUserMgmt.GeoProjectPermissionType.GeoMapViewPermission:
                            // Map views are tested the same way as base maps, one view at a time,
                            // with the same effect for projects that have some views permitted and
                            // some not.
                            mWhereStatements.Append(GeoObject.sqlGUID).Append(" IN ")
                                .Append("(SELECT ").Append(GeoMapView.sqlProjectGUID).Append(" FROM ")
                                .Append(GeoMapView.sqlTable).Append(" WHERE ")
                                .Append(GeoObject.sqlGUID).Append(bHasGroupAssignment == true ? " IN " : " NOT IN ")
                                .Append("(SELECT ").Append(GeoMapViewPermission.sqlMapViewGUID).Append(" FROM ")
                                .Append(GeoMapViewPermission.sqlTable).Append(" WHERE ")
                                .Append(GeoMapViewPermission.sqlGroupID).Append(" = ").Append(this.GetParameterBindingName("P_" + GeoMapViewPermission.sqlGroupID)).Append("))");

                            mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoMapViewPermission.sqlGroupID, System.Data.OleDb.OleDbType.VarChar, 255, pGroupGUID));
                            break;
                    }
                }

                // Without any condition the plain SELECT runs, so no bare " WHERE " is produced.
                if (mWhereStatements.Length == 0)
                    mCommand.CommandText = mSQLString.ToString();
                else
                    mCommand.CommandText = mSQLString.Append(" WHERE ").Append(mWhereStatements).ToString();

                if (logger.IsDebugEnabled)
                    logger.Debug("SQL: " + mCommand.CommandText);

                // These four strings are overwritten for every row, and a new GeoProject is built
                // from them each time.
                String r_Name = "";
                String r_Description = "";
                String r_Root = "";
                String r_GUID = "";

                IDataReader myReader = mCommand.ExecuteReader();
                while (myReader.Read())
                {
                    if (logger.IsDebugEnabled) logger.Debug("Found another entry");

                    // A NULL in any column becomes an empty string rather than being passed on as
                    // null.
                    r_GUID = myReader.IsDBNull(0) ? "" : myReader.GetString(0);
                    r_Name = myReader.IsDBNull(1) ? "" : myReader.GetString(1);
                    r_Description = myReader.IsDBNull(2) ? "" : myReader.GetString(2);
                    r_Root = myReader.IsDBNull(3) ? "" : myReader.GetString(3);
                    mGeoProject = new GeoProject(mUserMgmt, r_GUID, r_Name, r_Description, r_Root);
                    // Dictionary.Add throws ArgumentException on a repeated key. A GUID appearing
                    // twice in the result therefore ends the search with that exception, which the
                    // catch below does not handle.
                    r_GeoProjects.Add(mGeoProject.GUID, mGeoProject);
                }
                // The reader is closed before the command is disposed. Both happen only when
                // reading completes without an exception.
                myReader.Close();
                myReader.Dispose();
                myReader = null;

                mCommand.Dispose();
                mCommand = null;
            }
            catch (System.Data.OleDb.OleDbException ex)
            {
                // Searches take no savepoint, so a provider error is simply wrapped and rethrown
                // with the same code-and-message text.
                throw new GeoException(GeoException.C_SEARCH_ERROR, ex.ErrorCode + "-" + ex.Message, ex);
            }

            // Both messages go through Debug, so log4net writes them only when debug logging is
            // enabled, even if the check passes on info alone.
            if (logger.IsDebugEnabled || logger.IsInfoEnabled)
            {
                logger.Debug("return Array of " + r_GeoProjects.Count.ToString() + " GeoProject(s)");
                logger.Debug("End FindGeoProjects");
            }

            return r_GeoProjects;
        }
        #endregion
    }
}
