/*
 * Removes and links rows in the SQL store for print profile properties, projects, project
 * configurations, maps, application profiles, groups and application roles. Every method runs the
 * same sequence: create a named savepoint, build SQL text with placeholders from
 * GetParameterBindingName, add matching values through CreateIDBParameter, log the command when
 * debug logging is on, execute it, then release the savepoint under the same name. An
 * OleDbException calls RollbackSavePoint with that name and is rethrown as a GeoException carrying
 * an operation-specific code plus the provider's error code and message. The multi-statement
 * deletes clear link and dependent rows before the rows they point at. The project, project
 * configuration and map deletes then mark the passed object as Unsaved and Destroyed.
 */
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Diagnostics;

namespace bralemex.UserMgmt
{
    internal abstract partial class GeoSQLConnector : GeoConnector
    {
        #region SaveMethods
        #region Property: Delete
        /// <summary>
        /// Deletes the property rows of one print profile whose key equals pKey, and both
        /// conditions must match. The row count from ExecuteNonQuery is ignored, so a profile and
        /// key pair with no row finishes normally, removes nothing and still releases the
        /// savepoint.
        /// </summary>
        internal override void DeleteProperty(string pPrintProfileID, string pKey)
        {
            if(logger.IsInfoEnabled) logger.Info("Start DeleteProperty");
            if(logger.IsDebugEnabled)
            {
                logger.Debug("Printprofile-ID: " + pPrintProfileID);
                logger.Debug("Key: " + pKey);
            }
            if(logger.IsDebugEnabled) logger.Debug("Delete Entry");
            try
            {
                // CreateSavePoint, ReleaseSavePoint and RollbackSavePoint are paired only by this
                // string, so all three must use exactly the same name.
                CreateSavePoint("DeleteProperty");
                StringBuilder mSQL = new StringBuilder("DELETE FROM  ").Append(GeoPrintProfile.sqlTableProperty);
                mSQL.Append(" WHERE ").Append(GeoPrintProfile.sqlPrintProfileID).Append("= ").Append(GetParameterBindingName("P1"));
                mSQL.Append(" AND ").Append(GeoPrintProfile.sqlKey).Append(" = ").Append(GetParameterBindingName("P2"));

                // The command text is complete before the command is created, and the parameters
                // are added afterwards in the order their placeholders appear (P1, then P2). That
                // order keeps values bound correctly whether the provider matches by name or by
                // position.
                IDbCommand mCommand = CreateIDBCommand(mSQL.ToString());

                mCommand.Parameters.Add(CreateIDBParameter("P1", OleDbType.VarChar, Globals.sqlUUID_LengthString, pPrintProfileID));
                // The key is bound as VarChar of size 64, while the print profile identifier uses
                // Globals.sqlUUID_LengthString like every other GUID in this class.
                mCommand.Parameters.Add(CreateIDBParameter("P2", OleDbType.VarChar, 64, pKey));
                if (logger.IsDebugEnabled)
                {
                    // LogOLEDBDebug takes the command by reference and runs only when debug
                    // logging is on, so formatting the SQL and its values costs nothing otherwise.
                    LogOLEDBDebug(ref mCommand);
                }
                mCommand.ExecuteNonQuery();
                mCommand.Dispose();
                mCommand = null;
                // Reached only after the statement succeeded. On an OleDbException, control jumps
                // to the catch block, which rolls back to the savepoint instead.
                ReleaseSavePoint("DeleteProperty");
            }
            catch(OleDbException e)
            {
                RollbackSavePoint("DeleteProperty");
                // The message is the OLE DB error code, a dash and the provider text. For example,
                // ErrorCode 42 with message Locked gives "42-Locked". The original exception stays
                // attached as the inner exception, and PRO_DELETE_ERROR identifies the operation.
                throw new GeoException(GeoException.PRO_DELETE_ERROR, e.ErrorCode.ToString() + "-" + e.Message, e);
            }

            // Runs only when no exception left the try block, so "successful" is never logged
            // after a rollback.
            if(logger.IsDebugEnabled)logger.Debug("...successful");
            if(logger.IsInfoEnabled)logger.Info("End DeleteProperty");
        }
        #endregion Property: Delete
        #region Project: Delete
        /// <summary>
        /// Löscht einen GeoProject objekt aus der Datenbank
        /// </summary>
        /// <param name="pGeoProject">
        /// Zu löschendens GeoProject
        /// </param>
        internal override void Delete(GeoProject pGeoProject)
        {
            // Eight deletes run under one savepoint in this order: group links, project-map links,
            // project configurations, map view permissions, map views, base map permissions, base
            // maps, and finally the project row. Maps are not deleted, only their link rows to
            // this project. If any statement throws an OleDbException, RollbackSavePoint is called
            // for the savepoint covering all earlier statements of this call.
            if(logger.IsInfoEnabled)logger.Info("Start Delete:GeoProject");
            try
            {
                if(logger.IsDebugEnabled)logger.Debug("Delete Group_Project");

                //Savepoint
                CreateSavePoint("DeleteGeoProject");

                IDbCommand cmd = CreateIDBCommand();
                // Removes every group-project link row whose project column equals this project's
                // GUID, so no group is left pointing at the project row deleted at the end.
                cmd.CommandText = new StringBuilder("DELETE FROM ").Append(GeoGroup.sqlTableGroupProject).Append(" WHERE ").Append(GeoGroup.sqlGroupProject_ProjectID).Append(" = ")
                    .Append(GetParameterBindingName("P_" + GeoGroup.sqlGroupUser_GroupID)).ToString();
                cmd.Parameters.Add(CreateIDBParameter("P_" + GeoGroup.sqlGroupUser_GroupID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoProject.GUID));
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                if(logger.IsDebugEnabled)logger.Debug("Delete ProjectService");
                cmd = CreateIDBCommand();
                // Removes the link rows between this project and its maps. The map rows they point
                // at stay untouched, so a map shared with other projects keeps its other links.
                cmd.CommandText = new StringBuilder("DELETE FROM ").Append(GeoProject.sqlTableProjectMaps).Append(" WHERE ").Append(GeoProject.sqlProjectMap_ProjectID).Append(" = ")
                    .Append(GetParameterBindingName("P_1")).ToString();
                cmd.Parameters.Add(CreateIDBParameter("P_1", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoProject.GUID));
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                if(logger.IsDebugEnabled)logger.Debug("Delete ProjectConfiguration");
                // Deletes every configuration whose project GUID column matches.
                // Delete(GeoProjectConfiguration) differs: it removes a single configuration
                // selected by its own GUID.
                cmd = CreateIDBCommand("DELETE FROM " + GeoProjectConfiguration.sqlTable + " WHERE " + GeoProjectConfiguration.sqlProjectGUID +
                    "=" + GetParameterBindingName("P_GUID"));
                cmd.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoProject.GUID));
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                if(logger.IsDebugEnabled)logger.Debug("Delete GeoMapViewPermissions");
                // These permissions must go before the map views. The subquery finds the
                // permission rows through the views of this project, so once the views are deleted
                // it would match nothing and the permission rows would remain.
                cmd = CreateIDBCommand("DELETE FROM " + GeoMapViewPermission.sqlTable + " WHERE " + GeoMapViewPermission.sqlMapViewGUID +
                    " IN (SELECT " + GeoObject.sqlGUID + " FROM " + GeoMapView.sqlTable + " WHERE " + GeoMapView.sqlProjectGUID + " = " + GetParameterBindingName("P_GUID") + ")");
                // Each command has its own parameter collection, so reusing the name P_GUID across
                // these commands causes no clash. The single placeholder here sits inside the
                // subquery.
                cmd.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoProject.GUID));
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                if(logger.IsDebugEnabled)logger.Debug("Delete GeoMapView");
                // Runs only after the view permissions above, which needed these rows for their
                // subquery.
                cmd = CreateIDBCommand("DELETE FROM " + GeoMapView.sqlTable + " WHERE " + GeoMapView.sqlProjectGUID + "=" + GetParameterBindingName("P_GUID"));
                cmd.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoProject.GUID));
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                if(logger.IsDebugEnabled)logger.Debug("Delete GeoBaseMapPermissions");
                // Uses the same ordering rule as the map view permissions: the base map
                // permissions are located through the project's base maps, so they are deleted
                // first.
                cmd = CreateIDBCommand("DELETE FROM " + GeoBaseMapPermission.sqlTable + " WHERE " +GeoBaseMapPermission.sqlBaseMapGUID + " IN (" +
                    "SELECT " + GeoObject.sqlGUID + " FROM " + GeoBaseMap.sqlTable + " WHERE " + GeoBaseMap.sqlProjectGUID + "=" + GetParameterBindingName("P_GUID") + ")");
                cmd.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoProject.GUID));
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                if(logger.IsDebugEnabled)logger.Debug("Delete GeoBaseMap");
                cmd = CreateIDBCommand("DELETE FROM " + GeoBaseMap.sqlTable + " WHERE " + GeoBaseMap.sqlProjectGUID + "=" + GetParameterBindingName("P_GUID"));
                cmd.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoProject.GUID));
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                if(logger.IsDebugEnabled)logger.Debug("Delete GeoProject");
                // The project row is deleted last, after every table that refers to it by project
                // GUID has been cleared.
                cmd = CreateIDBCommand("DELETE FROM " + GeoProject.sqlTable + " WHERE " + GeoObject.sqlGUID + "=" + GetParameterBindingName("P_GUID"));
                cmd.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoProject.GUID));
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                // savepoint
                ReleaseSavePoint("DeleteGeoProject");
            }
            catch(OleDbException e)
            {
                RollbackSavePoint("DeleteGeoProject");
                throw new GeoException(GeoException.P_DELETE_ERROR, e.ErrorCode.ToString() + "-" + e.Message, e);
            }
            if(logger.IsDebugEnabled)logger.Debug("...successful");
            // These state changes happen only on success. A thrown GeoException leaves the method
            // before this point, so a failed delete leaves the object's DBState and State as they
            // were.
            pGeoProject.DBState = GeoObject.GeoObjectDBState.Unsaved;
            pGeoProject.State = GeoObject.GeoObjectState.Destroyed;
            if(logger.IsInfoEnabled)logger.Info("End Delete:GeoProject");
        }
        #endregion Project: Delete
        #region ProjectConfiguration: Delete
        /// <summary>
        /// Löscht das GeoProjectConfiguration Objekt aus der DB
        /// </summary>
        /// <param name="pGeoProjectConfiguration"></param>
        internal override void Delete(GeoProjectConfiguration pGeoProjectConfiguration)
        {
            // Deletes exactly one configuration, selected by its own GUID, with no dependent
            // tables to clear first. A GUID with no matching row is not an error.
            if(logger.IsInfoEnabled)logger.Info("Start Delete:GeoProjectConfiguration");
            try
            {
                //Savepoint
                CreateSavePoint("DeleteGeoProjectConfiguration");

                IDbCommand cmd = CreateIDBCommand("DELETE FROM " + GeoProjectConfiguration.sqlTable + " WHERE " + GeoObject.sqlGUID + "=" + GetParameterBindingName("P_GUID"));
                cmd.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoProjectConfiguration.GUID));
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                // savepoint
                ReleaseSavePoint("DeleteGeoProjectConfiguration");
            }
            catch(OleDbException e)
            {
                RollbackSavePoint("DeleteGeoProjectConfiguration");
                // PC_DELETE_ERROR distinguishes this failure from the project delete, which also
                // touches the configuration table but reports P_DELETE_ERROR.
                throw new GeoException(GeoException.PC_DELETE_ERROR, e.ErrorCode.ToString() + "-" + e.Message, e);
            }

            if(logger.IsDebugEnabled)logger.Debug("...successful");
            // Like the project delete, the object is marked only after the savepoint was released.
            pGeoProjectConfiguration.DBState = GeoObject.GeoObjectDBState.Unsaved;
            pGeoProjectConfiguration.State = GeoObject.GeoObjectState.Destroyed;
            if(logger.IsInfoEnabled)logger.Info("End Delete:GeoProjectConfiguration");
        }
        #endregion ProjectConfiguration: Delete
        #region Map: Delete
        /// <summary>
        /// Löscht die GeoMap
        /// </summary>
        /// <param name="pGeoMap"></param>
        internal override void Delete(GeoMap pGeoMap)
        {
            // Five deletes run under one savepoint: project links referencing this map, layer
            // permissions found through the map's layers, the layers, the map permissions, and the
            // map row last.
            if(logger.IsInfoEnabled)logger.Info("Start Delete:GeoMap");
            try
            {
                if(logger.IsDebugEnabled)logger.Debug("Delete ProjectService");
                //Savepoint
                CreateSavePoint("DeleteGeoMap");

                IDbCommand cmd = CreateIDBCommand();
                // Filters on the map column of the project-map table, the opposite side from the
                // project delete, which filters on the project column. Every project loses its
                // link to this map.
                cmd.CommandText = new StringBuilder("DELETE FROM " ).Append(GeoProject.sqlTableProjectMaps).Append(" WHERE ").Append(GeoProject.sqlProjectMap_MapID).Append(" = " )
                    .Append(GetParameterBindingName("P_1")).ToString();
                cmd.Parameters.Add(CreateIDBParameter("P_1", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMap.GUID));
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                if(logger.IsDebugEnabled)logger.Debug("Delete GeoLayerPermission");

                // Layer permissions must be removed before the layers. The subquery selects layer
                // GUIDs by this map's GUID, and after the layers are deleted it would find none.
                cmd = CreateIDBCommand(
                    new StringBuilder("DELETE FROM ").Append(GeoLayerPermission.sqlTable).Append(" WHERE ")
                    .Append(GeoLayerPermission.sqlLayerGUID).Append("  IN (SELECT ").Append(GeoObject.sqlGUID).Append(" FROM ")
                    .Append(GeoLayer.sqlTable).Append(" WHERE ").Append(GeoLayer.sqlMapGUID).Append(" = ")
                    .Append(GetParameterBindingName("P_GUID")).Append(")").ToString());
                cmd.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMap.GUID));
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();

                if(logger.IsDebugEnabled)logger.Debug("Delete GeoLayer");
                // Deletes all layers of the map, now that nothing in the layer permission table
                // refers to them through this map.
                cmd = CreateIDBCommand(
                    new StringBuilder("DELETE FROM ").Append(GeoLayer.sqlTable).Append(" WHERE ").Append(GeoLayer.sqlMapGUID).Append(" = ")
                    .Append(GetParameterBindingName("P_GUID")).ToString());
                cmd.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMap.GUID));
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd = null;

                if(logger.IsDebugEnabled)logger.Debug("Delete GeoMapPermission");
                // Map permissions store the map GUID directly, so a plain equality filter is
                // enough and no subquery is needed.
                cmd = CreateIDBCommand(new StringBuilder("DELETE FROM ").Append(GeoMapPermission.sqlTable).Append(" WHERE ").Append(GeoMapPermission.sqlMapGUID).Append(" = ").Append(GetParameterBindingName("P_GUID")).ToString());
                cmd.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMap.GUID));
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd = null;

                if(logger.IsDebugEnabled)logger.Debug("Delete GeoMap");
                // The map row goes last, once the link, layer and permission tables no longer
                // refer to it.
                cmd = CreateIDBCommand("DELETE FROM " + GeoMap.sqlTable + " WHERE " + GeoObject.sqlGUID + "=" + GetParameterBindingName("P_GUID"));
                cmd.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMap.GUID));
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;
                //Savepoint
                ReleaseSavePoint("DeleteGeoMap");
            }
            catch(OleDbException e)
            {
                //Savepoint
                RollbackSavePoint("DeleteGeoMap");

                // M_DELETE_ERROR marks a failure in any of the five statements. The provider's
                // code and message show which one failed.
                throw new GeoException(GeoException.M_DELETE_ERROR, e.ErrorCode.ToString() + "-" + e.Message, e);
            }

            if(logger.IsDebugEnabled)logger.Debug("...successful");
            // The object is marked as deleted only after every statement succeeded and the
            // savepoint was released.
            pGeoMap.DBState = GeoObject.GeoObjectDBState.Unsaved;
            pGeoMap.State = GeoObject.GeoObjectState.Destroyed;
            if(logger.IsInfoEnabled)logger.Info("End Delete:GeoMap");
        }
        #endregion Map: Delete
        #region ApplicationProfile: Delete
        /// <summary>
        /// Removes the profile's role assignments first and then the profile row, both under one
        /// savepoint. Unlike the project, configuration and map deletes, this method leaves the
        /// object's DBState and State unchanged afterwards.
        /// </summary>
        internal override void Delete(GeoApplicationProfile pGeoApplicationProfile)
        {
            if(logger.IsInfoEnabled)logger.Info("Start Delete:GeoApplicationProfile");
            try
            {
                if(logger.IsDebugEnabled)logger.Debug("Delete GeoApplicationProfile_Role");
                //Savepoint
                CreateSavePoint("DeleteGeoApplicationProfile");

                IDbCommand cmd = CreateIDBCommand();
                // The binding name is "P_" followed by the column constant, and the parameter
                // added below uses the same composed string, so the placeholder and the value
                // share one name.
                cmd.CommandText = new StringBuilder("DELETE FROM ").Append(GeoApplicationProfile.sqlTableApplicationRoles).Append(" WHERE ").Append(GeoApplicationProfile.sqlApplicationRoles_ProfileID)
                    .Append("=").Append(GetParameterBindingName("P_" + GeoApplicationProfile.sqlApplicationRoles_ProfileID)).ToString();
                cmd.Parameters.Add(CreateIDBParameter("P_" + GeoApplicationProfile.sqlApplicationRoles_ProfileID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplicationProfile.GUID));
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                if(logger.IsDebugEnabled)logger.Debug("Delete GeoApplicationProfile");
                // The profile row is deleted only after its role links are gone, so no role
                // assignment row keeps pointing at a missing profile.
                cmd = CreateIDBCommand("DELETE FROM " + GeoApplicationProfile.sqlTable + " WHERE " + GeoObject.sqlGUID + "=" + GetParameterBindingName("P_GUID"));
                cmd.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplicationProfile.GUID));
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();

                cmd = null;

                //Savepoint
                ReleaseSavePoint("DeleteGeoApplicationProfile");
            }
            catch(OleDbException e)
            {
                //Savepoint
                RollbackSavePoint("DeleteGeoApplicationProfile");
                // APP_DELETE_ERROR is used for this whole-profile delete. Removing a single role
                // assignment reports AP_DELETE_ERROR instead.
                throw new GeoException(GeoException.APP_DELETE_ERROR, e.ErrorCode.ToString() + "-" + e.Message, e);
            }

            if(logger.IsInfoEnabled)logger.Info("End Delete:GeoApplicationProfile");
        }
        #endregion ApplicationProfile: Delete
        #region Group: RemoveGeoGroupUser
        /// <summary>
        /// Deletes group-user link rows for one group. If pGeoUserGUID is null or empty, the user
        /// clause is left out and every membership of the group is removed. Otherwise only the one
        /// pair goes. For example, group G with user "" clears all members of G, while group G with
        /// user U removes only the row (G, U).
        /// </summary>
        internal override void RemoveGeoGroupUser(string pGeoGroupGUID, string pGeoUserGUID)
        {
            if(logger.IsInfoEnabled)logger.Info("Start RemoveGeoGroupUser:GeoGroup");
            try
            {
                if(logger.IsDebugEnabled)logger.Debug("Delete Group_Project");
                //Savepoint
                CreateSavePoint("RemoveGeoGroupUser");

                // The command is created first because its parameters are collected while the SQL
                // grows. CommandText is assigned only after the optional clause is settled.
                IDbCommand cmd = CreateIDBCommand();
                StringBuilder sql = new StringBuilder("DELETE FROM ").Append(GeoGroup.sqlTableGroupUser).Append(" WHERE ").Append(GeoGroup.sqlGroupUser_GroupID)
                    .Append(" = ").Append(GetParameterBindingName("P_" + GeoGroup.sqlGroupUser_GroupID));
                cmd.Parameters.Add(CreateIDBParameter("P_"+ GeoGroup.sqlGroupUser_GroupID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoGroupGUID));
                // string.IsNullOrEmpty treats null and "" alike, so both widen the delete to the
                // whole group.
                if(!string.IsNullOrEmpty(pGeoUserGUID))
                {
                    sql.Append(" AND ").Append(GeoGroup.sqlGroupUser_UserID).Append(" = ").Append(GetParameterBindingName("P_" + GeoGroup.sqlGroupUser_UserID));
                    cmd.Parameters.Add(CreateIDBParameter("P_" + GeoGroup.sqlGroupUser_UserID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoUserGUID));
                }
                // Assigned after the branch so the text contains the second placeholder exactly
                // when the second parameter was added.
                cmd.CommandText = sql.ToString();
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();

                //Savepoint
                ReleaseSavePoint("RemoveGeoGroupUser");
            }
             catch(OleDbException e)
            {
                RollbackSavePoint("RemoveGeoGroupUser");
                // G_DELETE_ERROR is shared with RemoveGeoGroupProject, so the code alone does not
                // tell which kind of link failed.
                throw new GeoException(GeoException.G_DELETE_ERROR, e.ErrorCode.ToString() + "-" + e.Message, e);
            }
            if(logger.IsInfoEnabled)logger.Info("End RemoveGeoGroupUser:GeoGroup");
        }
        #endregion Group: RemoveGeoGroupUser
        #region Group: AppendGeoGroupUser
        /// <summary>
        /// Inserts one group-user link row holding both GUIDs. Nothing here checks for an existing
        /// pair, so whether a repeated call fails or adds a duplicate depends on the table's
        /// constraints. A failing insert surfaces as GeoException with G_SAVE_ERROR.
        /// </summary>
        internal override void AppendGeoGroupUser(string pGeoGroupGUID, string pGeoUserGUID)
        {
            if(logger.IsInfoEnabled)logger.Info("Start AppendGeoGroupUser:GeoGroup");
            try
            {
                //Savepoint
                CreateSavePoint("AppendGeoGroupUser");

                IDbCommand cmd = CreateIDBCommand();
                // The column list, the VALUES list and the parameter additions below all use the
                // same order, group then user, so each value lands in its intended column.
                cmd.CommandText = new StringBuilder("INSERT INTO ").Append(GeoGroup.sqlTableGroupUser).Append("(").Append(GeoGroup.sqlGroupUser_GroupID).Append(",")
                    .Append(GeoGroup.sqlGroupUser_UserID).Append(")VALUES (").Append(GetParameterBindingName("P_" + GeoGroup.sqlGroupUser_GroupID)).Append(",")
                    .Append(GetParameterBindingName("P_" + GeoGroup.sqlGroupUser_UserID)).Append(")").ToString();
                cmd.Parameters.Add(CreateIDBParameter("P_" + GeoGroup.sqlGroupUser_GroupID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoGroupGUID));
                cmd.Parameters.Add(CreateIDBParameter("P_" + GeoGroup.sqlGroupUser_UserID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoUserGUID));
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                ReleaseSavePoint("AppendGeoGroupUser");
            }
            catch(OleDbException e)
            {
                RollbackSavePoint("AppendGeoGroupUser");
                // Both append methods for groups report G_SAVE_ERROR, so callers distinguish them
                // only by which method they called.
                throw new GeoException(GeoException.G_SAVE_ERROR, e.ErrorCode.ToString() + "-" + e.Message, e);
            }
            if(logger.IsInfoEnabled)logger.Info("End AppendGeoGroupUser:GeoGroup");
        }
        #endregion Group: AppendGeoGroupUser
        #region Project: AppendGeoGroupProject
        /// <summary>
        /// fügt dem GeoGroup GeoProject hinzu
        /// </summary>
        /// <param name="pGeoGroupGUID"></param>
        /// <param name="pGeoProjectGUID"></param>
        internal override void AppendGeoGroupProject(string pGeoGroupGUID, string pGeoProjectGUID)
        {
            // Inserts one group-project link row, group GUID first and project GUID second. As
            // with group users, duplicate handling is left to the table's constraints.
            if(logger.IsInfoEnabled)logger.Info("Start AppendGeoGroupProject:GeoGroup");
            try
            {
                //Savepoint
                CreateSavePoint("AppendGeoGroupProject");

                IDbCommand cmd = CreateIDBCommand();
                // The placeholder names are built from the group-project column constants, and the
                // two parameter additions below use the same composed names in the same order.
                cmd.CommandText = new StringBuilder("INSERT INTO ").Append(GeoGroup.sqlTableGroupProject).Append("(").Append(GeoGroup.sqlGroupProject_GroupID).Append(",")
                    .Append(GeoGroup.sqlGroupProject_ProjectID).Append(")VALUES (")
                    .Append(GetParameterBindingName("P_" + GeoGroup.sqlGroupProject_GroupID)).Append(",")
                    .Append(GetParameterBindingName("P_" + GeoGroup.sqlGroupProject_ProjectID)).Append(")").ToString();
                cmd.Parameters.Add(CreateIDBParameter("P_" + GeoGroup.sqlGroupProject_GroupID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoGroupGUID));
                cmd.Parameters.Add(CreateIDBParameter("P_" + GeoGroup.sqlGroupProject_ProjectID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoProjectGUID));
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                ReleaseSavePoint("AppendGeoGroupProject");
            }
            catch(OleDbException e)
            {
                RollbackSavePoint("AppendGeoGroupProject");
                throw new GeoException(GeoException.G_SAVE_ERROR, e.ErrorCode.ToString() + "-" + e.Message, e);
            }
            if(logger.IsInfoEnabled)logger.Info("End AppendGeoGroupUser:GeoGroup");
        }
        #endregion Project: AppendGeoGroupProject
        #region Project: RemoveGeoGroupProject
        /// <summary>
        /// Löst die Zuweisung des Projectes zur Gruppe auf
        /// </summary>
        /// <param name="pGeoGroupGUID"></param>
        /// <param name="pGeoProjectGUID"></param>
        internal override void RemoveGeoGroupProject(string pGeoGroupGUID, string pGeoProjectGUID)
        {
            // Deletes group-project link rows for one group. With pGeoProjectGUID null or empty,
            // every project link of the group is removed. With a GUID, only that single pairing
            // goes.
            if(logger.IsInfoEnabled)logger.Info("Start RemoveGeoGroupProject:GeoGroup");
            try
            {
                //Savepoint
                CreateSavePoint("RemoveGeoGroupProject");

                IDbCommand cmd = CreateIDBCommand();
                StringBuilder sql = new StringBuilder("DELETE FROM ").Append(GeoGroup.sqlTableGroupProject).Append(" WHERE ").Append(GeoGroup.sqlGroupProject_GroupID)
                    .Append(" = ").Append(GetParameterBindingName("P_" + GeoGroup.sqlGroupProject_GroupID));
                cmd.Parameters.Add(CreateIDBParameter("P_" + GeoGroup.sqlGroupUser_GroupID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoGroupGUID));
                // Adds the project clause and its parameter together, so the placeholder count in
                // the text always matches the number of parameters added.
                if(!string.IsNullOrEmpty(pGeoProjectGUID))
                {
                    sql.Append(" AND ").Append(GeoGroup.sqlGroupProject_ProjectID).Append(" = ").Append(GetParameterBindingName("P_" + GeoGroup.sqlGroupProject_ProjectID));
                    cmd.Parameters.Add(CreateIDBParameter("P_" + GeoGroup.sqlGroupProject_ProjectID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoProjectGUID));
                }
                // Assigned only once the WHERE clause is final, as in RemoveGeoGroupUser.
                cmd.CommandText = sql.ToString();
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();

                //Savepoint
                ReleaseSavePoint("RemoveGeoGroupProject");
            }
            catch(OleDbException e)
            {
                RollbackSavePoint("RemoveGeoGroupProject");
                throw new GeoException(GeoException.G_DELETE_ERROR, e.ErrorCode.ToString() + "-" + e.Message, e);
            }
            if(logger.IsInfoEnabled)logger.Info("End RemoveGeoGroupProject:GeoGroup");
        }
        #endregion Project: RemoveGeoGroupProject
        #region ApplicationProfile: AppendGeoApplicationProfileApplicationRole
        /// <summary>
        /// Inserts one profile-role link row, profile GUID first and role GUID second. Any
        /// OleDbException, including one raised by a constraint on an existing pair, becomes
        /// GeoException with AP_SAVE_ERROR.
        /// </summary>
        internal override void AppendGeoApplicationProfileApplicationRole(string pGeoApplicationProfileGUID, string pGeoApplicationRoleGUID)
        {
            if(logger.IsInfoEnabled)logger.Info("Start AppendGeoApplicationProfileApplicationRole:GeoGroup");
            try
            {
                //Savepoint
                CreateSavePoint("AppendGeoApplicationPAR");

                IDbCommand cmd = CreateIDBCommand();
                // The column order (profile, role) matches the order of the VALUES placeholders
                // and of the two parameter additions.
                cmd.CommandText = new StringBuilder("INSERT INTO ").Append(GeoApplicationProfile.sqlTableApplicationRoles).Append("(")
                    .Append(GeoApplicationProfile.sqlApplicationRoles_ProfileID).Append(",").Append(GeoApplicationProfile.sqlApplicationRoles_RoleID).Append(") VALUES (")
                    .Append(GetParameterBindingName("P_" + GeoApplicationProfile.sqlApplicationRoles_ProfileID)).Append(",")
                    .Append(GetParameterBindingName("P_" + GeoApplicationProfile.sqlApplicationRoles_RoleID)).Append(")").ToString();
                cmd.Parameters.Add(CreateIDBParameter("P_" + GeoApplicationProfile.sqlApplicationRoles_ProfileID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplicationProfileGUID));
                cmd.Parameters.Add(CreateIDBParameter("P_" + GeoApplicationProfile.sqlApplicationRoles_RoleID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplicationRoleGUID));
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                ReleaseSavePoint("AppendGeoApplicationPAR");
            }
            catch(OleDbException e)
            {
                RollbackSavePoint("AppendGeoApplicationPAR");
                throw new GeoException(GeoException.AP_SAVE_ERROR, e.ErrorCode.ToString() + "-" + e.Message, e);
            }
            if(logger.IsInfoEnabled)logger.Info("End AppendGeoApplicationProfileApplicationRole:GeoGroup");
        }
        #endregion ApplicationProfile: AppendGeoApplicationProfileApplicationRole
        #region ApplicationProfile: RemoveGeoApplicationProfileApplicationRole
        /// <summary>
        /// Deletes profile-role link rows. A null or empty role GUID removes every role of the
        /// profile, the same effect as the first step of Delete(GeoApplicationProfile). A role GUID
        /// removes only that one assignment.
        /// </summary>
        internal override void RemoveGeoApplicationProfileApplicationRole(string pGeoApplicationProfileGUID, string pGeoApplicationRoleGUID)
        {
            if(logger.IsInfoEnabled)logger.Info("Start RemoveGeoApplicationProfileApplicationRole:GeoGroup");
            try
            {
                //Savepoint
                CreateSavePoint("RemoveGeoApplicationPAR");

                IDbCommand cmd = CreateIDBCommand();
                StringBuilder sql = new StringBuilder("DELETE FROM ").Append(GeoApplicationProfile.sqlTableApplicationRoles).Append(" WHERE ")
                    .Append(GeoApplicationProfile.sqlApplicationRoles_ProfileID).Append("=").Append(GetParameterBindingName("P_" + GeoApplicationProfile.sqlApplicationRoles_ProfileID));
                cmd.Parameters.Add(CreateIDBParameter("P_" + GeoApplicationProfile.sqlApplicationRoles_ProfileID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplicationProfileGUID));
                // When this branch is skipped, only the profile parameter is added, matching the
                // single placeholder in the text.
                if(!string.IsNullOrEmpty(pGeoApplicationRoleGUID))
                {
                    sql.Append(" AND ").Append(GeoApplicationProfile.sqlApplicationRoles_RoleID).Append(" = ").Append(GetParameterBindingName("P_" + GeoApplicationProfile.sqlApplicationRoles_RoleID));
                    cmd.Parameters.Add(CreateIDBParameter("P_" + GeoApplicationProfile.sqlApplicationRoles_RoleID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplicationRoleGUID));
                }
                cmd.CommandText = sql.ToString();
                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();

                //Savepoint
                ReleaseSavePoint("RemoveGeoApplicationPAR");
            }
             catch(OleDbException e)
            {
                RollbackSavePoint("RemoveGeoApplicationPAR");
                // AP_DELETE_ERROR marks a failed role removal and differs from APP_DELETE_ERROR
                // used by the whole-profile delete.
                throw new GeoException(GeoException.AP_DELETE_ERROR, e.ErrorCode.ToString() + "-" + e.Message, e);
            }
            if(logger.IsInfoEnabled)logger.Info("End RemoveGeoApplicationProfileApplicationRole:GeoGroup");
        }
        #endregion ApplicationProfile: RemoveGeoApplicationProfileApplicationRole
        #region ApplicationRole: AppendGeoApplicationRoleApplicationAccessFlag
        /// <summary>
        /// Inserts one link row between an application role and an access flag. It takes the flag
        /// object but stores only its GUID, next to the role GUID passed as a string.
        /// </summary>
        internal override void AppendGeoApplicationRoleApplicationAccessFlag(string pGeoApplicationRoleGUID, GeoApplicationAccessFlag pGeoApplicationAccessFlag)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start AppendGeoApplicationRoleApplicationAccessFlag:GeoApplicationRole");
            }
            try
            {
                // The savepoint name is paired with the Release and Rollback calls below by this
                // exact string.
                CreateSavePoint("AppendGeoApplicationRoleAAF");

                IDbCommand cmd = CreateIDBCommand();
                // The ")" and "VALUES (" literals are joined into one string before appending,
                // which yields ")VALUES (" between the column list and the placeholders.
                cmd.CommandText = new StringBuilder("INSERT INTO ").Append(GeoApplicationRole.sqlTableRoleAccessFlag).Append(
                    "(").Append(GeoApplicationRole.sqlRoleAccessFlag_Role_ID).Append(",").Append(GeoApplicationRole.sqlRoleAccessFlag_AccessFlag_ID).Append(")"
                    + "VALUES (").Append(GetParameterBindingName("P_" + GeoApplicationRole.sqlRoleAccessFlag_Role_ID)).Append(",")
                    .Append(GetParameterBindingName("P_" + GeoApplicationRole.sqlRoleAccessFlag_AccessFlag_ID)).Append(")").ToString();
                cmd.Parameters.Add(CreateIDBParameter("P_" + GeoApplicationRole.sqlRoleAccessFlag_Role_ID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplicationRoleGUID));
                // The flag's GUID is bound with the same UUID length as the role GUID, in the same
                // position as its column in the insert.
                cmd.Parameters.Add(CreateIDBParameter("P_" + GeoApplicationRole.sqlRoleAccessFlag_AccessFlag_ID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplicationAccessFlag.GUID));

                if (logger.IsDebugEnabled)
                {
                    LogOLEDBDebug(ref cmd);
                }
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                cmd = null;

                ReleaseSavePoint("AppendGeoApplicationRoleAAF");
            }
            catch (OleDbException e)
            {
                RollbackSavePoint("AppendGeoApplicationRoleAAF");
                // This reuses AP_SAVE_ERROR from the profile-role append, so the error code alone
                // does not say which link table failed.
                throw new GeoException(GeoException.AP_SAVE_ERROR, e.ErrorCode.ToString() + "-" + e.Message, e);
            }
            if (logger.IsInfoEnabled)
            {
                logger.Info("End AppendGeoApplicationRoleApplicationAccessFlag:GeoApplicationRole");
            }
        }
        #endregion ApplicationRole: AppendGeoApplicationRoleApplicationAccessFlag

        #endregion
    }
}
