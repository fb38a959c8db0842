/*
 * Removes rows of the user-management model from the database, and trims old entries from the
 * logging table. Every Delete overload follows the same pattern: it opens a named savepoint and
 * runs one or more parameterized DELETE statements bound to the object's GUID. On success it
 * releases the savepoint; on an OleDbException it rolls back to that savepoint and rethrows a
 * GeoException carrying a type-specific error code. Where several statements run, dependent tables
 * are cleared before the row they reference, all under one savepoint. Only after a successful
 * release is the in-memory object marked Unsaved and Destroyed, so a failed delete leaves its
 * state as it was.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;


using log4net;

namespace bralemex.UserMgmt
{
    #region SQL

    internal abstract partial class GeoSQLConnector : GeoConnector
    {
        #region Methods

        #region internal Methods


        /// <summary>
        /// Removes an exitisting GeoMapViewPermission
        /// 
        /// </summary>
        /// <param name="pGeoMapViewPermission">Object of the GeoMapViewPermission</param>
        internal override void Delete(GeoMapViewPermission pGeoMapViewPermission)
        {
            // Info logging brackets the whole call. The matching End message is written only when
            // the delete succeeded, because the catch block always rethrows.
            if (logger.IsInfoEnabled)
                logger.Info("Start Delete:GeoMapViewPermission");

            // The try also covers savepoint creation, so an OleDbException raised while creating
            // the savepoint also leads to RollbackSavePoint and the wrapped error.
            try
            {
                // The savepoint name must be spelled identically here, in ReleaseSavePoint and in
                // RollbackSavePoint. Each Delete method in this class uses its own name, so
                // changing one of the three strings pairs the calls with a different savepoint.
                CreateSavePoint("DeleteGeoMapViewPermission");
                // The GUID is passed as a bound parameter rather than concatenated into the SQL.
                // GetParameterBindingName produces the placeholder text for the name P_GUID, and
                // the parameter added next must use the same name so the two are matched.
                IDbCommand command = CreateIDBCommand("DELETE FROM " + GeoMapViewPermission.sqlTable
                                                                      + " WHERE " + GeoObject.sqlGUID + "=" + GetParameterBindingName("P_GUID"));
                // The GUID is bound as VarChar with the length Globals.sqlUUID_LengthString, the
                // same type and size that every GUID parameter in this class uses.
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMapViewPermission.GUID));

                // The statement is logged only when debug output is on, so the SQL text reaches
                // the log at debug level only.
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                // The affected row count is discarded. A GUID that matches no row still runs to
                // the end, and the object is still marked as destroyed.
                command.ExecuteNonQuery();
                command.Dispose(); command = null;

                // Reached only when the statement raised no exception; it closes the savepoint
                // opened at the top of this block.
                ReleaseSavePoint("DeleteGeoMapViewPermission");
            }
            catch (OleDbException exc)
            {
                // Only OleDbException is caught. The savepoint is rolled back before the
                // GeoException is thrown; the original exception is kept as the inner exception,
                // and its ErrorCode and Message are joined with a hyphen into the detail text.
                RollbackSavePoint("DeleteGeoMapViewPermission");
                throw new GeoException(GeoException.MVP_DELETE_ERROR, exc.ErrorCode.ToString() + "-" + exc.Message, exc);
            }

            if (logger.IsDebugEnabled)
                logger.Debug("...successful");


            // These assignments sit after the try/catch, so they run only when the delete released
            // its savepoint without error; a failed delete leaves DBState and State unchanged.
            pGeoMapViewPermission.DBState = GeoObject.GeoObjectDBState.Unsaved;
            pGeoMapViewPermission.State = GeoObject.GeoObjectState.Destroyed;

            if (logger.IsInfoEnabled)
                logger.Info("End Delete:pGeoMapViewPermission");
        }


        /// <summary>
        /// Removes an exitisting GeoBaseMapPermission
        /// 
        /// </summary>
        /// <param name="pGeoBaseMapPermission">Object of the GeoBaseMapPermission</param>
        internal override void Delete(GeoBaseMapPermission pGeoBaseMapPermission)
        {
            if (logger.IsInfoEnabled)
                logger.Info("Start Delete:GeoBaseMapPermission");

            try
            {
                CreateSavePoint("DeleteGeoBaseMapPermission");
                // This is the same single-row delete by GUID as the map view permission, but
                // against the base map permission table. No dependent table is cleared first.
                IDbCommand command = CreateIDBCommand("DELETE FROM " + GeoBaseMapPermission.sqlTable
                                                                      + " WHERE " + GeoObject.sqlGUID + "=" + GetParameterBindingName("P_GUID"));
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoBaseMapPermission.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose(); command = null;

                ReleaseSavePoint("DeleteGeoBaseMapPermission");
            }
            catch (OleDbException exc)
            {
                RollbackSavePoint("DeleteGeoBaseMapPermission");
                // Failures are reported under BMP_DELETE_ERROR, so callers can tell a base map
                // permission failure from a failure in the other overloads by its code.
                throw new GeoException(GeoException.BMP_DELETE_ERROR, exc.ErrorCode.ToString() + "-" + exc.Message, exc);
            }

            if (logger.IsDebugEnabled)
                logger.Debug("...successful");

            pGeoBaseMapPermission.DBState = GeoObject.GeoObjectDBState.Unsaved;
            pGeoBaseMapPermission.State = GeoObject.GeoObjectState.Destroyed;

            if (logger.IsInfoEnabled)
                logger.Info("End Delete:pGeoBaseMapPermission");
        }


        /// <summary>
        /// Removes an exitisting GeoMapPermission
        /// 
        /// </summary>
        /// <param name="pGeoMapPermission">Object of the GeoMapPermission</param>
        internal override void Delete(GeoMapPermission pGeoMapPermission)
        {
            if (logger.IsInfoEnabled)
                logger.Info("Start Delete:GeoMapPermission");

            try
            {
                CreateSavePoint("DeleteGeoMapPermission");
                // Only the row whose GUID column equals the object's GUID is deleted. Rows in
                // other tables that refer to this permission are not touched by this method.
                IDbCommand command = CreateIDBCommand("DELETE FROM " + GeoMapPermission.sqlTable
                                                                      + " WHERE " + GeoObject.sqlGUID + "=" + GetParameterBindingName("P_GUID"));
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMapPermission.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose(); command = null;

                ReleaseSavePoint("DeleteGeoMapPermission");
            }
            catch (OleDbException exc)
            {
                RollbackSavePoint("DeleteGeoMapPermission");
                // Failures are reported under MP_DELETE_ERROR, with the OLE DB code and message as
                // detail.
                throw new GeoException(GeoException.MP_DELETE_ERROR, exc.ErrorCode.ToString() + "-" + exc.Message, exc);
            }

            if (logger.IsDebugEnabled)
                logger.Debug("...successful");

            pGeoMapPermission.DBState = GeoObject.GeoObjectDBState.Unsaved;
            pGeoMapPermission.State = GeoObject.GeoObjectState.Destroyed;

            if (logger.IsInfoEnabled)
                logger.Info("End Delete:pGeoMapPermission");
        }


        /// <summary>
        /// Removes an exitisting GeoFilter
        /// 
        /// </summary>
        /// <param name="pGeoFilter">Object of the GeoFilter</param>
        internal override void Delete(GeoFilter pGeoFilter)
        {
            if (logger.IsInfoEnabled)
                logger.Info("Start Delete:GeoFilter");

            try
            {
                CreateSavePoint("DeleteGeoFilter");
                // Deletes exactly the filter row selected by its own GUID; nothing else is removed
                // under this savepoint.
                IDbCommand command = CreateIDBCommand("DELETE FROM " + GeoFilter.sqlTable
                                                                      + " WHERE " + GeoObject.sqlGUID + "=" + GetParameterBindingName("P_GUID"));
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoFilter.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose(); command = null;

                ReleaseSavePoint("DeleteGeoFilter");
            }
            catch (OleDbException exc)
            {
                RollbackSavePoint("DeleteGeoFilter");
                // Failures are reported under F_DELETE_ERROR.
                throw new GeoException(GeoException.F_DELETE_ERROR, exc.ErrorCode.ToString() + "-" + exc.Message, exc);
            }

            if (logger.IsDebugEnabled)
                logger.Debug("...successful");


            pGeoFilter.DBState = GeoObject.GeoObjectDBState.Unsaved;
            pGeoFilter.State = GeoObject.GeoObjectState.Destroyed;

            if (logger.IsInfoEnabled)
                logger.Info("End Delete:GeoFilter");
        }


        /// <summary>
        /// Removes all Logging Messages older then iAmountDays from the logging table
        /// </summary>
        /// <param name="iAmountDays"></param>
        internal override void DeleteLogging(int iAmountDays)
        {
            // The day count is appended to the message with no separator, so a call with 30 logs
            // "Start DeleteLogging30".
            if (logger.IsInfoEnabled)
                logger.Info("Start DeleteLogging" + iAmountDays);
            try
            {
                // The savepoint name "DeleteDeleteLogging" is repeated in the release and rollback
                // calls below and must stay identical in all three.
                CreateSavePoint("DeleteDeleteLogging");
                // The action date is compared with a strict less-than, so a row stamped exactly at
                // the cutoff is kept.
                IDbCommand command = CreateIDBCommand("DELETE FROM " + GeoLogging.sqlTable
                                                                      + " WHERE " + GeoLogging.sqlActionDate + "<" + GetParameterBindingName("P_DATE"));
                // The cutoff is the current local time minus iAmountDays. With 30 it is this
                // moment thirty days back; with 0 it is now, so every row dated before the call is
                // removed; a negative count moves the cutoff into the future. The value is bound
                // as DBTimeStamp without a size argument.
                command.Parameters.Add(CreateIDBParameter("P_DATE", OleDbType.DBTimeStamp, (object)DateTime.Now.AddDays(-iAmountDays)));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose(); command = null;

                ReleaseSavePoint("DeleteDeleteLogging");
            }
            catch (OleDbException exc)
            {
                RollbackSavePoint("DeleteDeleteLogging");
                // Failures here are reported under APP_DELETE_ERROR, the same code the
                // GeoApplication overload uses.
                throw new GeoException(GeoException.APP_DELETE_ERROR, exc.ErrorCode.ToString() + "-" + exc.Message, exc);
            }

            // No object state is changed afterwards, because this method deletes by date and has
            // no object to mark.
            if (logger.IsInfoEnabled)
                logger.Info("End DeleteLogging");
        }


        /// <summary>
        /// Removes an exitisting GeoApplication
        /// 
        /// </summary>
        /// <param name="pGeoApplication">Object of the GeoApplication</param>
        internal override void Delete(GeoApplication pGeoApplication)
        {
            if (logger.IsInfoEnabled)
                logger.Info("Start Delete:GeoApplication");

            try
            {
                // Four statements share this one savepoint and the same GUID value: role access
                // flags, roles, application access flags, and finally the application row itself.
                CreateSavePoint("DeleteGeoApplication");
                //delete all GeoApplicationRole_AccessFlag entries
                IDbCommand command = CreateIDBCommand("DELETE FROM " + GeoApplicationRole.sqlTableRoleAccessFlag
                                                                      + " WHERE " + GeoApplicationRole.sqlRoleAccessFlag_Role_ID + " IN (SELECT " + GeoObject.sqlGUID
                                                                                    + " FROM " + GeoApplicationRole.sqlTable + " WHERE " + GeoApplicationRole.sqlApplicationGUID + "=" + GetParameterBindingName("P_GUID") + ")");
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplication.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                // This runs before the role delete below because its subquery finds role GUIDs
                // through the role table. If the roles were deleted first, the subquery would
                // match nothing and these access flag rows would remain.
                command.ExecuteNonQuery();

                //delete all GeoApplicationRole entries
                command = CreateIDBCommand("DELETE FROM " + GeoApplicationRole.sqlTable
                                                            + " WHERE " + GeoApplicationRole.sqlApplicationGUID + "=" + GetParameterBindingName("P_GUID"));
                // Each reassigned command gets its own P_GUID parameter, because parameters belong
                // to the command they were added to and do not carry over.
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplication.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                // Roles pointing at the application are removed before the application row, so no
                // role row is left referring to a GUID that no longer exists.
                command.ExecuteNonQuery();

                //delete all GeoApplication_AccessFlag entries
                command = CreateIDBCommand("DELETE FROM " + GeoApplicationAccessFlag.sqlTable + " WHERE " + GeoApplicationAccessFlag.sqlApplicationGUID + "=" + GetParameterBindingName("P_GUID"));
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplication.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                // Application access flags are matched on their application-GUID column and
                // removed before the application row for the same reason.
                command.ExecuteNonQuery();


                //delete all GeOApplication
                command = CreateIDBCommand("DELETE FROM " + GeoApplication.sqlTable
                                                            + " WHERE " + GeoObject.sqlGUID + "=" + GetParameterBindingName("P_GUID"));
                // The application row goes last. It is selected by its own GUID column rather than
                // by the application-GUID columns the earlier statements filter on.
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplication.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose(); command = null;

                ReleaseSavePoint("DeleteGeoApplication");
            }
            catch (OleDbException exc)
            {
                RollbackSavePoint("DeleteGeoApplication");
                // A failure in any of the four statements leads to one rollback to the shared
                // savepoint, which covers whichever earlier statements had already run.
                throw new GeoException(GeoException.APP_DELETE_ERROR, exc.ErrorCode.ToString() + "-" + exc.Message, exc);
            }

            if (logger.IsDebugEnabled)
                logger.Debug("...successful");


            // The application object is marked destroyed only after all four deletes and the
            // savepoint release have completed.
            pGeoApplication.DBState = GeoObject.GeoObjectDBState.Unsaved;
            pGeoApplication.State = GeoObject.GeoObjectState.Destroyed;

            if (logger.IsInfoEnabled)
                logger.Info("End Delete:GeoApplication");
        }



        /// <summary>
        /// Removes an exitisting GeoDataSource
        /// 
        /// </summary>
        /// <param name="pGeoDataSource">Object of the GeoDataSource</param>
        internal override void Delete(GeoDataSource pGeoDataSource)
        {
            if (logger.IsInfoEnabled)
                logger.Info("Start Delete:GeoDataSource");

            try
            {
                CreateSavePoint("DeleteGeoDataSource");
                // Deletes the single data source row selected by its GUID; no dependent table is
                // cleared under this savepoint.
                IDbCommand command = CreateIDBCommand("DELETE FROM " + GeoDataSource.sqlTable
                                                                      + " WHERE " + GeoObject.sqlGUID + "=" + GetParameterBindingName("P_GUID"));
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoDataSource.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose(); command = null;

                ReleaseSavePoint("DeleteGeoDataSource");
            }
            catch (OleDbException exc)
            {
                RollbackSavePoint("DeleteGeoDataSource");
                // Failures are reported under DS_DELETE_ERROR.
                throw new GeoException(GeoException.DS_DELETE_ERROR, exc.ErrorCode.ToString() + "-" + exc.Message, exc);
            }

            if (logger.IsDebugEnabled)
                logger.Debug("...successful");


            pGeoDataSource.DBState = GeoObject.GeoObjectDBState.Unsaved;
            pGeoDataSource.State = GeoObject.GeoObjectState.Destroyed;

            if (logger.IsInfoEnabled)
                logger.Info("End Delete:GeoDataSource");
        }


        /// <summary>
        /// Removes an exitisting GeoPrintProfile
        /// 
        /// </summary>
        /// <param name="pGeoPrintProfile">Object of the GeoPrintProfile</param>
        internal override void Delete(GeoPrintProfile pGeoPrintProfile)
        {
            if (logger.IsInfoEnabled)
                logger.Info("Start Delete:GeoPrintProfile");

            try
            {
                if (logger.IsDebugEnabled)
                    logger.Debug("Delete Properties of GeoPrintProfile");
                // The savepoint is opened after the debug message but before any statement, so
                // both deletes below fall under it.
                CreateSavePoint("DeleteGeoPrintProfile");
                // Property rows are matched by their print profile id column, not by their own
                // GUID, so all properties of the profile go in one statement. This runs before the
                // profile row is deleted.
                IDbCommand command = CreateIDBCommand("DELETE FROM " + GeoPrintProfile.sqlTableProperty
                                                                      + " WHERE " + GeoPrintProfile.sqlPrintProfileID + "=" + GetParameterBindingName("P_GUID"));
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoPrintProfile.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose();

                if (logger.IsDebugEnabled)
                    logger.Debug("Delete GeoPrintProfile");
                // The profile row is removed only after its properties, so no property row is left
                // referring to the deleted GUID.
                command = CreateIDBCommand("DELETE FROM " + GeoPrintProfile.sqlTable
                                                                      + " WHERE " + GeoObject.sqlGUID + "=" + GetParameterBindingName("P_GUID"));
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoPrintProfile.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose(); command = null;
                ReleaseSavePoint("DeleteGeoPrintProfile");
            }
            catch (OleDbException exc)
            {
                RollbackSavePoint("DeleteGeoPrintProfile");
                // Failures are reported under PP_DELETE_ERROR, after the rollback has run.
                throw new GeoException(GeoException.PP_DELETE_ERROR, exc.ErrorCode.ToString() + "-" + exc.Message, exc);
            }

            if (logger.IsDebugEnabled)
                logger.Debug("...successful");


            pGeoPrintProfile.DBState = GeoObject.GeoObjectDBState.Unsaved;
            pGeoPrintProfile.State = GeoObject.GeoObjectState.Destroyed;

            if (logger.IsInfoEnabled)
                logger.Info("End Delete:GeoPrintProfile");
        }


        /// <summary>
        /// Removes an exitisting GeoFeatureClass
        /// 
        /// </summary>
        /// <param name="pGeoFeatureClass">Object of the GeoFeatureClass</param>
        internal override void Delete(GeoFeatureClass pGeoFeatureClass)
        {
            if (logger.IsInfoEnabled)
                logger.Info("Start Delete:GeoFeatureClass");

            try
            {
                if (logger.IsDebugEnabled)
                    logger.Debug("Delete of GeoFeatureClass");
                // All four statements below share this savepoint and bind the same feature class
                // GUID.
                CreateSavePoint("DeleteGeoFeatureClass");

                // Field permissions are reached in two hops: the subquery picks the GUIDs of all
                // fields that belong to this feature class, and permissions on those fields are
                // deleted. If the fields were removed first, the subquery would return nothing and
                // those permissions would remain.
                IDbCommand command = CreateIDBCommand("DELETE FROM " + GeoFieldPermission.sqlTable
                                                                   + " WHERE " + GeoFieldPermission.sqlFieldGUID
                                                                   + "  IN (SELECT " + GeoObject.sqlGUID + " FROM " + GeoField.sqlTable
                                                                                    + " WHERE " + GeoField.sqlFeatureClass + "=" + GetParameterBindingName("P_GUID") + ")");
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoFeatureClass.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();

                // Fields are deleted by their feature class column once their permissions are
                // gone.
                command = CreateIDBCommand("DELETE FROM " + GeoField.sqlTable + " WHERE " + GeoField.sqlFeatureClass + "=" + GetParameterBindingName("P_GUID"));
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoFeatureClass.GUID));
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();

                // Permissions on the feature class itself are matched by a separate feature class
                // GUID column in the feature class permission table.
                command = CreateIDBCommand("DELETE FROM " + GeoFeatureClassPermission.sqlTable
                                                          + " WHERE " + GeoFeatureClassPermission.sqlFeatureClassGUID + "=" + GetParameterBindingName("P_GUID"));
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoFeatureClass.GUID));
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();


                // The feature class row goes last, matched on its own GUID, after the three
                // dependent tables have been cleared.
                command = CreateIDBCommand("DELETE FROM " + GeoFeatureClass.sqlTable
                                                          + " WHERE " + GeoObject.sqlGUID + "=" + GetParameterBindingName("P_GUID"));
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoFeatureClass.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose(); command = null;

                ReleaseSavePoint("DeleteGeoFeatureClass");
            }
            catch (OleDbException exc)
            {
                RollbackSavePoint("DeleteGeoFeatureClass");
                // Failures are reported under FC_DELETE_ERROR.
                throw new GeoException(GeoException.FC_DELETE_ERROR, exc.ErrorCode.ToString() + "-" + exc.Message, exc);
            }

            if (logger.IsDebugEnabled)
                logger.Debug("...successful");


            pGeoFeatureClass.DBState = GeoObject.GeoObjectDBState.Unsaved;
            pGeoFeatureClass.State = GeoObject.GeoObjectState.Destroyed;

            if (logger.IsInfoEnabled)
                logger.Info("End Delete:GeoFeatureClass");
        }


        /// <summary>
        /// Removes an exitising GeoTable
        /// 
        /// </summary>
        /// <param name="pGeoTable">Object of the GeoTable</param>
        internal override void Delete(GeoTable pGeoTable)
        {
            if (logger.IsInfoEnabled)
                logger.Info("Start Delete:GeoTable");

            try
            {
                if (logger.IsDebugEnabled)
                    logger.Debug("Delete of GeoTable");
                // Both statements below run under this savepoint, so a failure in the second one
                // is rolled back together with the first.
                CreateSavePoint("DeleteGeoTable");

                // Table permissions are matched by the table GUID column and deleted before the
                // table row, the same child-first order the other multi-table deletes use.
                IDbCommand command = CreateIDBCommand("DELETE FROM " + GeoTablePermission.sqlTable
                                                                   + " WHERE " + GeoTablePermission.sqlTableGUID + "=" + GetParameterBindingName("P_GUID"));
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoTable.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose(); command = null;

                // The table row itself is deleted by its own GUID once no permission row refers to
                // it.
                command = CreateIDBCommand("DELETE FROM " + GeoTable.sqlTable + " WHERE " + GeoObject.sqlGUID + "=" + GetParameterBindingName("P_GUID"));
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoTable.GUID));
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose(); command = null;

                ReleaseSavePoint("DeleteGeoTable");
            }
            catch (OleDbException exc)
            {
                RollbackSavePoint("DeleteGeoTable");
                // Failures are reported under T_DELETE_ERROR.
                throw new GeoException(GeoException.T_DELETE_ERROR, exc.ErrorCode.ToString() + "-" + exc.Message, exc);
            }

            if (logger.IsDebugEnabled)
                logger.Debug("...successful");


            pGeoTable.DBState = GeoObject.GeoObjectDBState.Unsaved;
            pGeoTable.State = GeoObject.GeoObjectState.Destroyed;

            if (logger.IsInfoEnabled)
                logger.Info("End Delete:GeoTable");
        }


        /// <summary>
        /// Removes an exitising GeoTemplate
        /// 
        /// </summary>
        /// <param name="pGeoTemplate">Object of the GeoTemplate</param>
        internal override void Delete(GeoTemplate pGeoTemplate)
        {
            if (logger.IsInfoEnabled)
                logger.Info("Start Delete:GeoTemplate");

            try
            {
                if (logger.IsDebugEnabled)
                    logger.Debug("Delete of GeoTemplate");
                // Template maps, template permissions and the template row are deleted in that
                // order under this one savepoint.
                CreateSavePoint("DeleteGeoTemplate");

                //Delete TemplateMaps

                IDbCommand command = CreateIDBCommand("DELETE FROM " + GeoTemplate.sqlTableTemplateMaps
                                                                    + " WHERE " + GeoTemplate.sqlTemplateMap_TemplateID + "=" + GetParameterBindingName("P_GUID"));
                // Template map rows are keyed by the template id column, and the value bound to it
                // is the template's GUID.
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoTemplate.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose();

                //Delete TemplatePermission

                command = CreateIDBCommand("DELETE FROM " + GeoTemplatePermission.sqlTable
                                                                   + " WHERE " + GeoTemplatePermission.sqlTemplateGUID + "=" + GetParameterBindingName("P_GUID"));
                // Template permissions are cleared second, still ahead of the template row that
                // they reference through the template GUID column.
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoTemplate.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose();

                //Delete Template

                command = CreateIDBCommand("DELETE FROM " + GeoTemplate.sqlTable + " WHERE " + GeoObject.sqlGUID + "=" + GetParameterBindingName("P_GUID"));
                // The template row is deleted by its own GUID only after its maps and permissions
                // are gone.
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoTemplate.GUID));
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose(); command = null;

                ReleaseSavePoint("DeleteGeoTemplate");
            }
            catch (OleDbException exc)
            {
                RollbackSavePoint("DeleteGeoTemplate");
                // Failures are reported under TE_DELETE_ERROR.
                throw new GeoException(GeoException.TE_DELETE_ERROR, exc.ErrorCode.ToString() + "-" + exc.Message, exc);
            }

            if (logger.IsDebugEnabled)
                logger.Debug("...successful");


            pGeoTemplate.DBState = GeoObject.GeoObjectDBState.Unsaved;
            pGeoTemplate.State = GeoObject.GeoObjectState.Destroyed;

            if (logger.IsInfoEnabled)
                logger.Info("End Delete:GeoTemplate");
        }


        /// <summary>
        /// Removes an exitisting GeoUser
        /// 
        /// </summary>
        /// <param name="pGeoUser">Object of the GeoUser</param>
        internal override void Delete(GeoUser pGeoUser)
        {
            if (logger.IsInfoEnabled)
                logger.Info("Start Delete:GeoUser");

            try
            {
                // delete entries in UM_GROUP_USER first
                if (logger.IsDebugEnabled)
                    logger.Debug("Delete Group_User");
                // The savepoint is created after the debug message, so the membership delete and
                // the user delete both fall under it.
                CreateSavePoint("DeleteGeoUser");

                // The command is created without text; the text is assigned next from a
                // StringBuilder and reads "DELETE FROM <group-user table> WHERE <user id column> =
                // <placeholder>".
                IDbCommand command = CreateIDBCommand();

                command.CommandText = (new StringBuilder("DELETE FROM ")
                                                    .Append(GeoGroup.sqlTableGroupUser)
                                                    .Append(" WHERE ")
                                                    .Append(GeoGroup.sqlGroupUser_UserID)
                                                    .Append(" = ")
                                                    .Append(GetParameterBindingName("P_" + GeoGroup.sqlGroupUser_GroupID))
                                                    .ToString());

                // The parameter name is built from the group-id column name, but the bound value
                // is the user's GUID and the compared column is the user-id column. The name only
                // has to match the one passed to GetParameterBindingName above.
                command.Parameters.Add(CreateIDBParameter("P_" + GeoGroup.sqlGroupUser_GroupID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoUser.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose(); command = null;

                if (logger.IsDebugEnabled)
                    logger.Debug("Delete User");

                // The user row is deleted after its group memberships, so no membership row refers
                // to the removed GUID.
                command = CreateIDBCommand("DELETE FROM " + GeoUser.sqlTable + " WHERE " + GeoObject.sqlGUID + "=" + GetParameterBindingName("P_GUID"));
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoUser.GUID));
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose(); command = null;

                ReleaseSavePoint("DeleteGeoUser");
            }
            catch (OleDbException exc)
            {
                // The rollback runs before the error is classified, so the group lookup below
                // happens after RollbackSavePoint has completed.
                RollbackSavePoint("DeleteGeoUser");

                // A foreign key error whose message contains UM_GROUP_USER_FK1, compared ignoring
                // case, becomes a consistency error. Any other OleDbException falls through to the
                // generic U_DELETE_ERROR.
                if (isForeignKeyConstraintError(exc) && exc.Message.IndexOf("UM_GROUP_USER_FK1", 0, StringComparison.CurrentCultureIgnoreCase) != -1)
                {
                    // Groups are looked up with only the user's GUID supplied, in the fifth
                    // argument; every other filter is passed as an empty string.
                    IDictionary<string, GeoGroup> mGeoGroups = FindGeoGroups("", "", "", "", pGeoUser.GUID, "", "", "");
                    // The consistency error carries the number of groups found, as a string, plus
                    // the name and GUID of the first entry the dictionary enumerates. IDictionary
                    // does not define an order, so which group that is is not fixed.
                    throw new GeoException(GeoException.U_DELETE_CONSISTENCY_ERROR_G, Convert.ToString(mGeoGroups.Count), mGeoGroups.First().Value.Name, mGeoGroups.First().Value.GUID);
                }
                else
                    throw new GeoException(GeoException.U_DELETE_ERROR, exc.ErrorCode.ToString() + "-" + exc.Message, exc);
            }

            if (logger.IsDebugEnabled)
                logger.Debug("...successful");


            // Reached only on success; the user object is then marked Unsaved and Destroyed like
            // every other deleted object.
            pGeoUser.DBState = GeoObject.GeoObjectDBState.Unsaved;
            pGeoUser.State = GeoObject.GeoObjectState.Destroyed;

            if (logger.IsInfoEnabled)
                logger.Info("End Delete:GeoUser");
        }

        /// <summary>
        /// Removes an exitising GeoApplicationRole
        /// 
        /// </summary>
        /// <param name="pGeoApplicationRole">Object of the GeoApplicationRole</param>
        internal override void Delete(GeoApplicationRole pGeoApplicationRole)
        {
            if (logger.IsInfoEnabled)
                logger.Info("Start Delete:GeoApplicationRole");

            try
            {
                // delete entries in UM_GEOAPPLICATION_ROLE first
                if (logger.IsDebugEnabled)
                    logger.Debug("Delete GeoApplicationProfile_Role");
                // Profile links, role access flags and the role row are deleted in that order
                // under this savepoint.
                CreateSavePoint("DeleteGeoApplicationRole");

                IDbCommand command = CreateIDBCommand();

                // Link rows between application profiles and this role are removed first, matched
                // on the role id column of the profile-role table.
                command.CommandText = (new StringBuilder("DELETE FROM ")
                                                    .Append(GeoApplicationProfile.sqlTableApplicationRoles)
                                                    .Append(" WHERE ")
                                                    .Append(GeoApplicationProfile.sqlApplicationRoles_RoleID)
                                                    .Append("=")
                                                    .Append(GetParameterBindingName("P_" + GeoApplicationProfile.sqlApplicationRoles_ProfileID))
                                                    .ToString());
                // The placeholder name is built from the profile-id column name, but the bound
                // value is the role's GUID. The same name is reused in the next statement with a
                // fresh parameter on a new command.
                command.Parameters.Add(CreateIDBParameter("P_" + GeoApplicationProfile.sqlApplicationRoles_ProfileID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplicationRole.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose();

                if (logger.IsDebugEnabled)
                    logger.Debug("Delete GeoApplicationRole_Accessflag");
                // A second command removes the role's access flag rows, again matched by role id,
                // before the role row itself.
                command = CreateIDBCommand();

                command.CommandText = (new StringBuilder("DELETE FROM ")
                                                    .Append(GeoApplicationRole.sqlTableRoleAccessFlag)
                                                    .Append(" WHERE ")
                                                    .Append(GeoApplicationRole.sqlRoleAccessFlag_Role_ID)
                                                    .Append("=")
                                                    .Append(GetParameterBindingName("P_" + GeoApplicationProfile.sqlApplicationRoles_ProfileID))
                                                    .ToString());
                command.Parameters.Add(CreateIDBParameter("P_" + GeoApplicationProfile.sqlApplicationRoles_ProfileID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplicationRole.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose(); command = null;

                if (logger.IsDebugEnabled)
                    logger.Debug("Delete GeoApplicationRole");

                // The role row goes last, once no profile link or access flag row refers to it.
                command = CreateIDBCommand("DELETE FROM " + GeoApplicationRole.sqlTable + " WHERE " + GeoObject.sqlGUID + "=" + GetParameterBindingName("P_GUID"));
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplicationRole.GUID));
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose(); command = null;

                ReleaseSavePoint("DeleteGeoApplicationRole");
            }
            catch (OleDbException exc)
            {
                RollbackSavePoint("DeleteGeoApplicationRole");
                // Failures in any of the three statements are reported under APR_DELETE_ERROR.
                throw new GeoException(GeoException.APR_DELETE_ERROR, exc.ErrorCode.ToString() + "-" + exc.Message, exc);
            }

            if (logger.IsDebugEnabled)
                logger.Debug("...successful");


            pGeoApplicationRole.DBState = GeoObject.GeoObjectDBState.Unsaved;
            pGeoApplicationRole.State = GeoObject.GeoObjectState.Destroyed;

            if (logger.IsInfoEnabled)
                logger.Info("End Delete:GeoApplicationRole");
        }


        /// <summary>
        /// Removes an exitising GeoApplicationAccessFlag
        /// 
        /// </summary>
        /// <param name="pGeoApplicationAccessFlag">Object of the GeoApplicationAccessFlag</param>
        internal override void Delete(GeoApplicationAccessFlag pGeoApplicationAccessFlag)
        {
            if (logger.IsInfoEnabled)
                logger.Info("Start Delete:GeoApplicationAccessFlag");

            try
            {
                // delete role access flag entries first
                if (logger.IsDebugEnabled)
                    logger.Debug("Delete GeoApplicationRole_Accessflag");
                // Both statements below share this savepoint; the role assignments go first and
                // the access flag row second.
                CreateSavePoint("DeleteGeoApplicationAccessFlag");

                IDbCommand command = CreateIDBCommand();

                // The role access flag table is filtered here by its access flag column, the
                // counterpart of the role column that the role delete uses, so the flag is taken
                // away from every role that holds it.
                command.CommandText = (new StringBuilder("DELETE FROM ")
                                                    .Append(GeoApplicationRole.sqlTableRoleAccessFlag)
                                                    .Append(" WHERE ")
                                                    .Append(GeoApplicationRole.sqlRoleAccessFlag_AccessFlag_ID)
                                                    .Append("=")
                                                    .Append(GetParameterBindingName("P_" + GeoApplicationProfile.sqlApplicationRoles_ProfileID))
                                                    .ToString());
                // As in the role delete, the placeholder name reuses the profile-id column name;
                // the bound value is the access flag's GUID.
                command.Parameters.Add(CreateIDBParameter("P_" + GeoApplicationProfile.sqlApplicationRoles_ProfileID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplicationAccessFlag.GUID));

                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose(); command = null;

                if (logger.IsDebugEnabled)
                    logger.Debug("Delete GeoApplicationAccessflag");

                // The access flag row is deleted only after no role assignment still refers to it.
                command = CreateIDBCommand("DELETE FROM " + GeoApplicationAccessFlag.sqlTable + " WHERE " + GeoObject.sqlGUID + "=" + GetParameterBindingName("P_GUID"));
                command.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplicationAccessFlag.GUID));
                if (logger.IsDebugEnabled)
                    LogOLEDBDebug(ref command);

                command.ExecuteNonQuery();
                command.Dispose(); command = null;

                ReleaseSavePoint("DeleteGeoApplicationAccessFlag");
            }
            catch (OleDbException exc)
            {
                RollbackSavePoint("DeleteGeoApplicationAccessFlag");
                // Failures are reported under APA_DELETE_ERROR.
                throw new GeoException(GeoException.APA_DELETE_ERROR, exc.ErrorCode.ToString() + "-" + exc.Message, exc);
            }

            if (logger.IsDebugEnabled)
                logger.Debug("...successful");


            // The flag object is marked Unsaved and Destroyed only after both deletes and the
            // savepoint release have completed.
            pGeoApplicationAccessFlag.DBState = GeoObject.GeoObjectDBState.Unsaved;
            pGeoApplicationAccessFlag.State = GeoObject.GeoObjectState.Destroyed;

            if (logger.IsInfoEnabled)
                logger.Info("End Delete:GeoApplicationAccessFlag");
        }

        #endregion

        #endregion
    }

    #endregion
}
