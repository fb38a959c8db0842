/*
 * Stores permission and metadata objects (field, map view, base map and map permissions, fields
 * and configuration items) and print-profile properties by building SQL at run time. Each Save
 * overload opens a named savepoint and asks ObjectExists whether the row is already stored. It
 * then builds either an UPDATE from AddUpdateField calls, given current and original values and
 * keyed on the GUID, or an INSERT from AddInsertField calls that fill matching column and value
 * builders. A statement runs only when its builder is non-empty. Caught provider errors roll the
 * savepoint back and are rethrown as a GeoException with a code for the object type.
 */
using log4net;
using Npgsql;
using System;
using System.Data;
using System.Data.OleDb;
using System.Text;
using System.Runtime.ExceptionServices;
using System.Security;
using Microsoft.Win32;

namespace bralemex.UserMgmt
{
  internal abstract partial class GeoSQLConnector: GeoConnector
  {
    #region Implementation
    #region Action objects
    #region Privilege field access
    /// <summary>
    /// store an instance of GeoFieldPermission in the database. If the specified
    /// instance already shows an existing database object the database row is updated
    /// otherwise a new databasw row is inserted into the underlying database table
    /// </summary>
    /// <param name="pGeoFieldPermission"></param>
    internal override void Save(GeoFieldPermission pGeoFieldPermission)
    {
      #region logging
      // The info line marks the start of the whole save. With debug enabled the GUID is logged
      // next, so the SQL debug output that follows can be tied to one object.
      if (logger.IsInfoEnabled) { logger.Info("Start Save:GeoFieldPermission"); }
      if (logger.IsDebugEnabled) { logger.Debug("GUID:" + pGeoFieldPermission.GUID); }
      #endregion

      #region function code
      try
      {
        // Opens a savepoint named "SaveGeoFieldPermission". The release at the end of the try and
        // the rollback in the catch use the same string, so renaming one of the three without the
        // others leaves them unmatched.
        CreateSavePoint("SaveGeoFieldPermission");
        // One command object serves both branches. Whichever path runs adds its parameters to it
        // first, then sets its text and executes it.
        IDbCommand dbCommand = CreateIDBCommand();
        // Collects the SET fragments appended by the AddUpdateField calls. In the insert branch
        // the same variable is reused to hold the full INSERT text.
        StringBuilder sbUpdateSQL = new StringBuilder();
        // ObjectExists picks the branch. A stored row is changed in place and selected by its
        // GUID; otherwise a new row carrying this object's GUID is written.
        if (ObjectExists(pGeoFieldPermission))
        {
          #region update (object exists)
          #region logging
          if (logger.IsDebugEnabled) { logger.Debug("Update GeoFieldPermission"); }
          #endregion
          #region add values to update statement
          #region Field.GUID
          AddUpdateField(dbCommand, ref sbUpdateSQL, GeoFieldPermission.sqlFieldGUID, Globals.sqlUUID_LengthString, pGeoFieldPermission.Field.GUID, pGeoFieldPermission.GroupIDOrig);
          #endregion
          #region GroupID
          // Each AddUpdateField call gets the column name, the current value and the value
          // recorded as original, plus a parameter size for text columns. The boolean overloads
          // used for CanRead and CanWrite take no size.
          AddUpdateField(dbCommand, ref sbUpdateSQL, GeoFieldPermission.sqlGroupID, Globals.sqlUUID_LengthString, pGeoFieldPermission.GroupID, pGeoFieldPermission.GroupIDOrig);
          #endregion
          #region CanRead
          AddUpdateField(dbCommand, ref sbUpdateSQL, GeoFieldPermission.sqlCanRead, pGeoFieldPermission.CanRead, pGeoFieldPermission.CanReadOrig);
          #endregion
          #region CanWrite
          AddUpdateField(dbCommand, ref sbUpdateSQL, GeoFieldPermission.sqlCanWrite, pGeoFieldPermission.CanWrite, pGeoFieldPermission.CanWriteOrig);
          #endregion
          #endregion
          // An empty builder means no AddUpdateField call added a fragment. Then no statement is
          // sent, and control still reaches the savepoint release below.
          if (sbUpdateSQL.Length > 0)
          {
            #region add where clause for object selection
            if (logger.IsDebugEnabled) { logger.Debug("Update necessary"); }
            // The WHERE clause keys on the object's GUID. The placeholder text comes from
            // GetParameterBindingName("P_" + GeoObject.sqlGUID), and the parameter added next uses
            // the same logical name, so the two must change together.
            sbUpdateSQL.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
            dbCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoFieldPermission.GUID));
            #endregion
            #region execute sql command and close cursor
            // Example: if only CanWrite added a fragment, the text reads UPDATE <table> SET
            // <CanWrite fragment> WHERE <GUID column>=<placeholder>. The command then carries two
            // parameters, the CanWrite value and the GUID.
            dbCommand.CommandText = "UPDATE " + GeoFieldPermission.sqlTable + " SET " + sbUpdateSQL.ToString();
            if (logger.IsDebugEnabled) { LogOLEDBDebug(ref dbCommand); }
            // The affected-row count is not read. The branch was already chosen by ObjectExists,
            // not by the result of this statement.
            dbCommand.ExecuteNonQuery();
            dbCommand.Dispose();
            #endregion
          }
          else
          {
            if (logger.IsDebugEnabled) { logger.Debug("no Update necessary"); }
          }
          dbCommand = null;
          #endregion
        }
        else
        {
          #region insert (object does not exist)
          #region logging
          if (logger.IsDebugEnabled) { logger.Debug("Insert GeoFieldPermission"); }
          #endregion
          // The column list and the value list grow together. Every AddInsertField call receives
          // both builders by reference, so the n-th column always lines up with the n-th value.
          StringBuilder sbInsertSQLFieldClause = new StringBuilder();
          StringBuilder sbInsertSQLValueClause = new StringBuilder();
          #region add GUID field and value to sql string
          // The GUID column is written only on insert. In the update branch the GUID appears only
          // in the WHERE clause and is never changed.
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoFieldPermission.GUID);
          #endregion
          #region add GroupID field and value to sql string
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoFieldPermission.sqlGroupID, Globals.sqlUUID_LengthString, pGeoFieldPermission.GroupID);
          #endregion
          #region add Field field and value to sql string
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoFieldPermission.sqlFieldGUID, Globals.sqlUUID_LengthString, pGeoFieldPermission.Field.GUID);
          #endregion
          #region add CanRead field and value to sql string
          // Boolean columns use the AddInsertField overload without a size, while the GUID columns
          // above pass Globals.sqlUUID_LengthString.
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoFieldPermission.sqlCanRead, pGeoFieldPermission.CanRead);
          #endregion
          #region add CanWrite field and value to sql string
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoFieldPermission.sqlCanWrite, pGeoFieldPermission.CanWrite);
          #endregion
          if (sbInsertSQLFieldClause.Length > 0)
          {
            #region construct sql string, execute command and close cursor
            if (logger.IsDebugEnabled) { logger.Debug("Insert necessary"); }
            const string opening_bracket = "(";
            const string closing_bracket = ")";
            sbUpdateSQL = new StringBuilder("INSERT INTO ");
            // Example: with all five calls contributing, the text is INSERT INTO
            // <table>(<GUID>,<group>,<field>,<read>,<write>) values (<five values>). The opening
            // bracket follows the table name directly, and the literal ") values (" joins the two
            // lists.
            sbUpdateSQL.Append(GeoFieldPermission.sqlTable).Append(opening_bracket).Append(sbInsertSQLFieldClause).Append(") values (").Append(sbInsertSQLValueClause).Append(closing_bracket);
            dbCommand.CommandText = sbUpdateSQL.ToString();
            if (logger.IsDebugEnabled) { LogOLEDBDebug(ref dbCommand); }
            dbCommand.ExecuteNonQuery();
            dbCommand.Dispose();
            if (logger.IsDebugEnabled) { logger.Debug("...successful"); }
            #endregion
          }
          else
          {
            if (logger.IsDebugEnabled) { logger.Debug("no Insert necessary"); }
          }
          dbCommand = null;
          #region logging
          if (logger.IsDebugEnabled) { logger.Debug("...successful"); }
          #endregion
          #endregion
        }
        // Reached only when neither branch threw. A skipped update or skipped insert ends here as
        // well.
        ReleaseSavePoint("SaveGeoFieldPermission");
      }
      catch (OleDbException x)
      {
        // Only OleDbException is handled here; other exception types pass through unchanged. The
        // rollback call comes before the new exception is built.
        RollbackSavePoint("SaveGeoFieldPermission");
        // The message joins the provider error code and its text with a hyphen. For example,
        // ErrorCode 42 and message "x" give "42-x". The provider exception is kept as the inner
        // exception.
        throw new GeoException(GeoException.GFP_SAVE_ERROR, x.ErrorCode.ToString() + "-" + x.Message, x);
      }
      #endregion
      #region logging
      // Logged only on normal completion; a wrapped exception leaves the method before this line.
      if (logger.IsInfoEnabled) { logger.Info("End Save:GeoFieldPermission"); }
      #endregion
    }
    /// <summary>
    /// store an instance of GeoMapViewPermission in the database. If the specified
    /// instance already shows an existing database object the database row is updated
    /// otherwise a new databasw row is inserted into the underlying database table
    /// </summary>
    /// <param name="pGeoMapViewPermission"></param>
    internal override void Save(GeoMapViewPermission pGeoMapViewPermission)
    {
      #region logging
      if (logger.IsInfoEnabled) { logger.Info("Start Save:GeoMapViewPermission"); }
      if (logger.IsDebugEnabled) { logger.Debug("GUID:" + pGeoMapViewPermission.GUID); }
      #endregion

      #region function code
      try
      {
        // The savepoint name "SaveGeoMapViewPermission" is shared by the create, release and
        // rollback calls of this method.
        CreateSavePoint("SaveGeoMapViewPermission");
        IDbCommand dbCommand = CreateIDBCommand();
        StringBuilder sbUpdateSQL = new StringBuilder();
        // Existing rows are updated through the GroupID, map-view GUID and Restrict columns. New
        // rows get those plus the permission's own GUID.
        if (ObjectExists(pGeoMapViewPermission))
        {
          #region update (object exists)
          #region logging
          if (logger.IsDebugEnabled) { logger.Debug("Update GeoMapViewPermission"); }
          #endregion
          #region add values to update statement
          #region MapView.GroupID
          // GUID columns pass Globals.sqlUUID_LengthString as the parameter size. Restrict below
          // uses the overload without a size.
          AddUpdateField(dbCommand, ref sbUpdateSQL, GeoMapViewPermission.sqlGroupID, Globals.sqlUUID_LengthString, pGeoMapViewPermission.GroupID, pGeoMapViewPermission.GroupIDOrig);
          #endregion
          #region MapView.GUID
          AddUpdateField(dbCommand, ref sbUpdateSQL, GeoMapViewPermission.sqlMapViewGUID, Globals.sqlUUID_LengthString, pGeoMapViewPermission.MapView.GUID, pGeoMapViewPermission.MapView.GUID);
          #endregion
          #region MapView.Restrict
          AddUpdateField(dbCommand, ref sbUpdateSQL, GeoMapViewPermission.sqlRestrict, pGeoMapViewPermission.Restrict, pGeoMapViewPermission.RestrictOrig);
          #endregion
          #endregion
          // No fragment means no UPDATE is sent and the command is simply dropped.
          if (sbUpdateSQL.Length > 0)
          {
            #region add where clause for object selection
            if (logger.IsDebugEnabled) { logger.Debug("Update necessary"); }
            // The permission row's own GUID selects the row here, not the GUID of the map view it
            // refers to.
            sbUpdateSQL.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
            dbCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMapViewPermission.GUID));
            #endregion
            #region execute sql command and close cursor
            // The text is assigned only after all parameters are in place, so the debug call and
            // the execution both see the finished command.
            dbCommand.CommandText = "UPDATE " + GeoMapViewPermission.sqlTable + " SET " + sbUpdateSQL.ToString();
            if (logger.IsDebugEnabled) { LogOLEDBDebug(ref dbCommand); }
            dbCommand.ExecuteNonQuery();
            dbCommand.Dispose();
            #endregion
          }
          else
          {
            if (logger.IsDebugEnabled) { logger.Debug("no Update necessary"); }
          }
          dbCommand = null;
          #endregion
        }
        else
        {
          #region insert (object does not exist)
          #region logging
          if (logger.IsDebugEnabled) { logger.Debug("Insert GeoFieldPermission"); }
          #endregion
          StringBuilder sbInsertSQLFieldClause = new StringBuilder();
          StringBuilder sbInsertSQLValueClause = new StringBuilder();
          #region add GUID field and value to sql string
          // On insert, the columns are added in this order: the row GUID, the group, the
          // referenced map view's GUID and Restrict. The value builder is filled in the same
          // order.
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoMapViewPermission.GUID);
          #endregion
          #region add GroupID field and value to sql string
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoMapViewPermission.sqlGroupID, Globals.sqlUUID_LengthString, pGeoMapViewPermission.GroupID);
          #endregion
          #region add MapView field and value to sql string
          // MapView must be non-null in both branches because its GUID is read directly. A null
          // would throw a NullReferenceException, which the OleDbException handler does not catch.
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoMapViewPermission.sqlMapViewGUID, Globals.sqlUUID_LengthString, pGeoMapViewPermission.MapView.GUID);
          #endregion
          #region add Restrict field and value to sql string
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoMapViewPermission.sqlRestrict, pGeoMapViewPermission.Restrict);
          #endregion
          if (sbInsertSQLFieldClause.Length > 0)
          {
            #region construct sql string, execute command and close cursor
            if (logger.IsDebugEnabled) { logger.Debug("Insert necessary"); }
            const string opening_bracket = "(";
            const string closing_bracket = ")";
            sbUpdateSQL = new StringBuilder("INSERT INTO ");
            // Produces INSERT INTO <table>(<columns>) values (<values>). The brackets around the
            // value list come from the ") values (" literal and the closing_bracket constant.
            sbUpdateSQL.Append(GeoMapViewPermission.sqlTable).Append(opening_bracket).Append(sbInsertSQLFieldClause).Append(") values (").Append(sbInsertSQLValueClause).Append(closing_bracket);
            dbCommand.CommandText = sbUpdateSQL.ToString();
            if (logger.IsDebugEnabled) { LogOLEDBDebug(ref dbCommand); }
            dbCommand.ExecuteNonQuery();
            dbCommand.Dispose();
            if (logger.IsDebugEnabled) { logger.Debug("...successful"); }
            #endregion
          }
          else
          {
            if (logger.IsDebugEnabled) { logger.Debug("no Insert necessary"); }
          }
          dbCommand = null;
          #region logging
          if (logger.IsDebugEnabled) { logger.Debug("...successful"); }
          #endregion
          #endregion
        }
        // Released only after the chosen statement, if any, ran without throwing.
        ReleaseSavePoint("SaveGeoMapViewPermission");
      }
      catch (OleDbException x)
      {
        RollbackSavePoint("SaveGeoMapViewPermission");
        // Provider failures are reported under MVP_SAVE_ERROR with "code-message" text and the
        // provider exception as inner exception.
        throw new GeoException(GeoException.MVP_SAVE_ERROR, x.ErrorCode.ToString() + "-" + x.Message, x);
      }
      #endregion
      #region logging
      if (logger.IsInfoEnabled) { logger.Info("End Save:GeoMapViewPermission"); }
      #endregion
    }
    /// <summary>
    /// store an instance of GeoBaseMapPermission in the database. If the specified
    /// instance already shows an existing database object the database row is updated
    /// otherwise a new databasw row is inserted into the underlying database table
    /// </summary>
    /// <param name="pGeoBaseMapPermission"></param>
    internal override void Save(GeoBaseMapPermission pGeoBaseMapPermission)
    {
      #region logging
      if (logger.IsInfoEnabled) { logger.Info("Start Save:GeoBaseMapPermission"); }
      if (logger.IsDebugEnabled) { logger.Debug("GUID:" + pGeoBaseMapPermission.GUID); }
      #endregion

      #region function code
      try
      {
        // The savepoint name "SaveGeoBaseMapPermission" ties together the create, release and
        // rollback calls of this method.
        CreateSavePoint("SaveGeoBaseMapPermission");
        IDbCommand dbCommand = CreateIDBCommand();
        StringBuilder sbUpdateSQL = new StringBuilder();
        // An update covers GroupID, the base-map GUID and Restrict. An insert also writes the
        // permission's own GUID.
        if (ObjectExists(pGeoBaseMapPermission))
        {
          #region update (object exists)
          #region logging
          if (logger.IsDebugEnabled) { logger.Debug("Update GeoBaseMapPermission"); }
          #endregion
          #region add values to update statement
          #region GroupID
          // GroupID is bound with the UUID size, like every GUID-valued column in this method.
          AddUpdateField(dbCommand, ref sbUpdateSQL, GeoBaseMapPermission.sqlGroupID, Globals.sqlUUID_LengthString, pGeoBaseMapPermission.GroupID, pGeoBaseMapPermission.GroupIDOrig);
          #endregion
          #region GeoBaseMapGUID
          AddUpdateField(dbCommand, ref sbUpdateSQL, GeoBaseMapPermission.sqlBaseMapGUID, Globals.sqlUUID_LengthString, pGeoBaseMapPermission.GeoBaseMapGUID, pGeoBaseMapPermission.GeoBaseMapGUID);
          #endregion
          #region Restrict
          AddUpdateField(dbCommand, ref sbUpdateSQL, GeoBaseMapPermission.sqlRestrict, pGeoBaseMapPermission.Restrict, pGeoBaseMapPermission.RestrictOrig);
          #endregion
          #endregion
          if (sbUpdateSQL.Length > 0)
          {
            #region add where clause for object selection
            if (logger.IsDebugEnabled) { logger.Debug("Update necessary"); }
            // The row is selected by the permission's GUID, bound under the logical name "P_" +
            // GeoObject.sqlGUID.
            sbUpdateSQL.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
            dbCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoBaseMapPermission.GUID));
            #endregion
            #region execute sql command and close cursor
            dbCommand.CommandText = "UPDATE " + GeoBaseMapPermission.sqlTable + " SET " + sbUpdateSQL.ToString();
            if (logger.IsDebugEnabled) { LogOLEDBDebug(ref dbCommand); }
            dbCommand.ExecuteNonQuery();
            dbCommand.Dispose();
            #endregion
          }
          else
          {
            if (logger.IsDebugEnabled) { logger.Debug("no Update necessary"); }
          }
          dbCommand = null;
          #endregion
        }
        else
        {
          #region insert (object does not exist)
          #region logging
          if (logger.IsDebugEnabled) { logger.Debug("Insert GeoBaseMapPermission"); }
          #endregion
          StringBuilder sbInsertSQLFieldClause = new StringBuilder();
          StringBuilder sbInsertSQLValueClause = new StringBuilder();
          #region add GUID field and value to sql string
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoBaseMapPermission.GUID);
          #endregion
          #region add GroupID field and value to sql string
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoBaseMapPermission.sqlGroupID, Globals.sqlUUID_LengthString, pGeoBaseMapPermission.GroupID);
          #endregion
          #region add GeoBaseMap.GeoBaseMapGUID field and value to sql string
          // The base map is referenced by the GeoBaseMapGUID value held on the permission itself,
          // not through a child object as in the map-view variant.
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoBaseMapPermission.sqlBaseMapGUID, Globals.sqlUUID_LengthString, pGeoBaseMapPermission.GeoBaseMapGUID);
          #endregion
          #region add GeoBaseMapPermission.Restrict field and value to sql string
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoBaseMapPermission.sqlRestrict, pGeoBaseMapPermission.Restrict);
          #endregion
          if (sbInsertSQLFieldClause.Length > 0)
          {
            #region construct sql string, execute command and close cursor
            if (logger.IsDebugEnabled) { logger.Debug("Insert necessary"); }
            const string opening_bracket = "(";
            const string closing_bracket = ")";
            sbUpdateSQL = new StringBuilder("INSERT INTO ");
            // Same INSERT shape as the other overloads: the table name, the bracketed column list,
            // then the bracketed value list.
            sbUpdateSQL.Append(GeoBaseMapPermission.sqlTable).Append(opening_bracket).Append(sbInsertSQLFieldClause).Append(") values (").Append(sbInsertSQLValueClause).Append(closing_bracket);
            dbCommand.CommandText = sbUpdateSQL.ToString();
            if (logger.IsDebugEnabled) { LogOLEDBDebug(ref dbCommand); }
            dbCommand.ExecuteNonQuery();
            dbCommand.Dispose();
            if (logger.IsDebugEnabled) { logger.Debug("...successful"); }
            #endregion
          }
          else
          {
            if (logger.IsDebugEnabled) { logger.Debug("no Insert necessary"); }
          }
          dbCommand = null;
          #region logging
          if (logger.IsDebugEnabled) { logger.Debug("...successful"); }
          #endregion
          #endregion
        }
        ReleaseSavePoint("SaveGeoBaseMapPermission");
      }
      catch (OleDbException x)
      {
        // The rollback runs first, so both exception paths below leave the method after it.
        RollbackSavePoint("SaveGeoBaseMapPermission");
        // A unique-constraint violation whose message contains UM_BASEMAP_UI1 (case-insensitive,
        // current culture) becomes a duplicate-entry error. Any other OleDbException, including
        // other unique violations, falls through to the generic save error.
        if (isUniqueConstraintError(x))
        {
          if (x.Message.IndexOf("UM_BASEMAP_UI1", 0, StringComparison.CurrentCultureIgnoreCase) != -1)
          {
            // Example: a violation text containing "um_basemap_ui1" still matches because case is
            // ignored. This exception carries only the GroupID, not the provider exception.
            throw new GeoException(GeoException.BMP_DUPLICATE_ENTRY_FOUND, pGeoBaseMapPermission.GroupID);
          }
        }
        // The general path keeps the "code-message" text and the provider exception as inner
        // exception.
        throw new GeoException(GeoException.BMP_SAVE_ERROR, x.ErrorCode.ToString() + "-" + x.Message, x);
      }
      #endregion
      #region logging
      if (logger.IsInfoEnabled) { logger.Info("End Save:GeoBaseMapPermission"); }
      #endregion
    }
    /// <summary>
    /// store an instance of GeoMapPermission in the database. If the specified
    /// instance already shows an existing database object the database row is updated
    /// otherwise a new databasw row is inserted into the underlying database table
    /// </summary>
    /// <param name="pGeoMapPermission"></param>
    internal override void Save(GeoMapPermission pGeoMapPermission)
    {
      #region logging
      if (logger.IsInfoEnabled) { logger.Info("Start Save:GeoMapPermission"); }
      if (logger.IsDebugEnabled) { logger.Debug("GUID:" + pGeoMapPermission.GUID); }
      #endregion

      #region function code
      try
      {
        // The savepoint name "SaveGeoMapPermission" is used by the release and rollback calls
        // below.
        CreateSavePoint("SaveGeoMapPermission");
        IDbCommand dbCommand = CreateIDBCommand();
        StringBuilder sbUpdateSQL = new StringBuilder();
        // An update compares GroupID, Restrict and FilterID. The map GUID is written only on
        // insert and is never changed by this update.
        if (ObjectExists(pGeoMapPermission))
        {
          #region update (object exists)
          #region logging
          if (logger.IsDebugEnabled) { logger.Debug("Update GeoMapPermission"); }
          #endregion
          #region add values to update statement
          #region GroupID
          AddUpdateField(dbCommand, ref sbUpdateSQL, GeoMapPermission.sqlGroupID, Globals.sqlUUID_LengthString, pGeoMapPermission.GroupID, pGeoMapPermission.GroupIDOrig);
          #endregion
          #region Restrict
          AddUpdateField(dbCommand, ref sbUpdateSQL, GeoMapPermission.sqlRestrict, pGeoMapPermission.Restrict, pGeoMapPermission.RestrictOrig);
          #endregion
          #region FilterGUID
          // FilterID is stored in the FilterGUID column and bound with the UUID size.
          AddUpdateField(dbCommand, ref sbUpdateSQL, GeoMapPermission.sqlFilterGUID, Globals.sqlUUID_LengthString, pGeoMapPermission.FilterID, pGeoMapPermission.FilterIDOrig);
          #endregion
          #endregion
          if (sbUpdateSQL.Length > 0)
          {
            #region add where clause for object selection
            if (logger.IsDebugEnabled) { logger.Debug("Update necessary"); }
            sbUpdateSQL.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
            // The permission's GUID is bound as VarChar with the UUID size, matching how GUIDs are
            // bound throughout this file.
            dbCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMapPermission.GUID));
            #endregion
            #region execute sql command and close cursor
            dbCommand.CommandText = "UPDATE " + GeoMapPermission.sqlTable + " SET " + sbUpdateSQL.ToString();
            if (logger.IsDebugEnabled) { LogOLEDBDebug(ref dbCommand); }
            dbCommand.ExecuteNonQuery();
            dbCommand.Dispose();
            #endregion
          }
          else
          {
            if (logger.IsDebugEnabled) { logger.Debug("no Update necessary"); }
          }
          dbCommand = null;
          #endregion
        }
        else
        {
          #region insert (object does not exist)
          #region logging
          if (logger.IsDebugEnabled) { logger.Debug("Insert GeoFieldPermission"); }
          #endregion
          StringBuilder sbInsertSQLFieldClause = new StringBuilder();
          StringBuilder sbInsertSQLValueClause = new StringBuilder();
          #region add GUID field and value to sql string
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoMapPermission.GUID);
          #endregion
          #region add GroupID field and value to sql string
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoMapPermission.sqlGroupID, Globals.sqlUUID_LengthString, pGeoMapPermission.GroupID);
          #endregion
          #region add MapGUID field and value to sql string
          // mGeoMapGUID is read as a field of the permission, not through a property. It links the
          // new row to its map.
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoMapPermission.sqlMapGUID, Globals.sqlUUID_LengthString, pGeoMapPermission.mGeoMapGUID);
          #endregion
          #region add Restrict field and value to sql string
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoMapPermission.sqlRestrict, pGeoMapPermission.Restrict);
          #endregion
          #region add FilterGUID field and value to sql string
          // The filter GUID is written on insert too, with the same size as the other GUID
          // columns.
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoMapPermission.sqlFilterGUID, Globals.sqlUUID_LengthString, pGeoMapPermission.FilterID);
          #endregion
          if (sbInsertSQLFieldClause.Length > 0)
          {
            #region construct sql string, execute command and close cursor
            if (logger.IsDebugEnabled) { logger.Debug("Insert necessary"); }
            const string opening_bracket = "(";
            const string closing_bracket = ")";
            sbUpdateSQL = new StringBuilder("INSERT INTO ");
            sbUpdateSQL.Append(GeoMapPermission.sqlTable).Append(opening_bracket).Append(sbInsertSQLFieldClause).Append(") values (").Append(sbInsertSQLValueClause).Append(closing_bracket);
            dbCommand.CommandText = sbUpdateSQL.ToString();
            if (logger.IsDebugEnabled) { LogOLEDBDebug(ref dbCommand); }
            dbCommand.ExecuteNonQuery();
            dbCommand.Dispose();
            if (logger.IsDebugEnabled) { logger.Debug("...successful"); }
            #endregion
          }
          else
          {
            if (logger.IsDebugEnabled) { logger.Debug("no Insert necessary"); }
          }
          dbCommand = null;
          #region logging
          if (logger.IsDebugEnabled) { logger.Debug("...successful"); }
          #endregion
          #endregion
        }
        // Reached after a successful update, insert or skipped statement.
        ReleaseSavePoint("SaveGeoMapPermission");
      }
      catch (OleDbException x)
      {
        RollbackSavePoint("SaveGeoMapPermission");
        // Provider failures map to MP_SAVE_ERROR with "code-message" text.
        throw new GeoException(GeoException.MP_SAVE_ERROR, x.ErrorCode.ToString() + "-" + x.Message, x);
      }
      #endregion
      #region logging
      if (logger.IsInfoEnabled) { logger.Info("End Save:GeoMapPermission"); }
      #endregion
    }
    /// <summary>
    /// store an instance of GeoField in the database. If the specified
    /// instance already shows an existing database object the database row is updated
    /// otherwise a new databasw row is inserted into the underlying database table
    /// </summary>
    /// <param name="pGeoField"></param>
    internal override void Save(GeoField pGeoField)
    {
      #region logging
      if (logger.IsInfoEnabled) { logger.Info("Start Save:GeoField"); }
      if (logger.IsDebugEnabled) { logger.Debug("GUID:" + pGeoField.GUID); }
      #endregion

      #region function code
      try
      {
        // The savepoint name "SaveGeoField" must match the release and rollback calls below.
        CreateSavePoint("SaveGeoField");
        IDbCommand dbCommand = CreateIDBCommand();
        StringBuilder sbUpdateSQL = new StringBuilder();
        // An update covers only Name and Description, each bound with size 255. The feature-class
        // link is set once, on insert.
        if (ObjectExists(pGeoField))
        {
          #region update (object exists)
          #region logging
          if (logger.IsDebugEnabled) { logger.Debug("Update GeoField"); }
          #endregion
          #region add values to update statement
          #region Name
          // Name is compared with NameOrig; only the AddUpdateField calls decide whether any
          // fragment is added.
          AddUpdateField(dbCommand, ref sbUpdateSQL, GeoField.sqlName, 255, pGeoField.Name, pGeoField.NameOrig);
          #endregion
          #region Description
          AddUpdateField(dbCommand, ref sbUpdateSQL, GeoField.sqlDescription, 255, pGeoField.Description, pGeoField.DescriptionOrig);
          #endregion
          #endregion
          if (sbUpdateSQL.Length > 0)
          {
            #region add where clause for object selection
            if (logger.IsDebugEnabled) { logger.Debug("Update necessary"); }
            // The field row is selected by its GUID, as in every other Save overload here.
            sbUpdateSQL.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
            dbCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoField.GUID));
            #endregion
            #region execute sql command and close cursor
            dbCommand.CommandText = "UPDATE " + GeoField.sqlTable + " SET " + sbUpdateSQL.ToString();
            if (logger.IsDebugEnabled) { LogOLEDBDebug(ref dbCommand); }
            dbCommand.ExecuteNonQuery();
            dbCommand.Dispose();
            #endregion
          }
          else
          {
            if (logger.IsDebugEnabled) { logger.Debug("no Update necessary"); }
          }
          dbCommand = null;
          #endregion
        }
        else
        {
          #region insert (object does not exist)
          #region logging
          if (logger.IsDebugEnabled) { logger.Debug("Insert GeoField"); }
          #endregion
          StringBuilder sbInsertSQLFieldClause = new StringBuilder();
          StringBuilder sbInsertSQLValueClause = new StringBuilder();
          #region add GUID field and value to sql string
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoField.GUID);
          #endregion
          #region add Name field and value to sql string
          // Name and Description use size 255 on insert as well, so both paths bind them the same
          // way.
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoField.sqlName, 255, pGeoField.Name);
          #endregion
          #region add Description field and value to sql string
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoField.sqlDescription, 255, pGeoField.Description);
          #endregion
          #region add FeatureClass field and value to sql string
          // mGeoFeatureClassGUID ties the field to its feature class and is bound with the UUID
          // size.
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoField.sqlFeatureClass, Globals.sqlUUID_LengthString, pGeoField.mGeoFeatureClassGUID);
          #endregion
          if (sbInsertSQLFieldClause.Length > 0)
          {
            #region construct sql string, execute command and close cursor
            if (logger.IsDebugEnabled) { logger.Debug("Insert necessary"); }
            const string opening_bracket = "(";
            const string closing_bracket = ")";
            sbUpdateSQL = new StringBuilder("INSERT INTO ");
            sbUpdateSQL.Append(GeoField.sqlTable).Append(opening_bracket).Append(sbInsertSQLFieldClause).Append(") values (").Append(sbInsertSQLValueClause).Append(closing_bracket);
            dbCommand.CommandText = sbUpdateSQL.ToString();
            if (logger.IsDebugEnabled) { LogOLEDBDebug(ref dbCommand); }
            dbCommand.ExecuteNonQuery();
            dbCommand.Dispose();
            if (logger.IsDebugEnabled) { logger.Debug("...successful"); }
            #endregion
          }
          else
          {
            if (logger.IsDebugEnabled) { logger.Debug("no Insert necessary"); }
          }
          dbCommand = null;
          #endregion
        }
        // Released only when neither branch threw.
        ReleaseSavePoint("SaveGeoField");
      }
      catch (Exception x)
      {
        // This handler catches every exception type, unlike the other Save overloads. Any failure
        // here therefore leads to the rollback call and a wrapped GeoException.
        RollbackSavePoint("SaveGeoField");
        // A unique violation naming UM_FIELD_UI1, in any letter case, is reported as a duplicate
        // name together with the field's Name. All other failures go to the generic error below.
        if (isUniqueConstraintError(x))
        {
          if (x.Message.IndexOf("UM_FIELD_UI1", 0, StringComparison.CurrentCultureIgnoreCase) != -1)
          {
            throw new GeoException(GeoException.GF_DUPLICATE_NAME, pGeoField.Name);
          }
        }
        // GetFormattedExcelptionMessage builds the text here instead of the code-message
        // concatenation. x need not be an OleDbException, so it may have no ErrorCode.
        throw new GeoException(GeoException.GF_SAVE_ERROR, this.GetFormattedExcelptionMessage(x), x);
      }
      #endregion
      #region logging
      if (logger.IsInfoEnabled) { logger.Info("End Save:GeoField"); }
      #endregion
    }
    /// <summary>
    /// store an instance of GeoConfigurationItem in the database. If the specified
    /// instance already shows an existing database object the database row is updated
    /// otherwise a new databasw row is inserted into the underlying database table
    /// </summary>
    /// <param name="pGeoConfigurationItem"></param>
    internal override void Save(GeoConfigurationItem pGeoConfigurationItem)
    {
      #region logging
      if (logger.IsInfoEnabled) { logger.Info("Start Save:GeoConfigurationItem"); }
      if (logger.IsDebugEnabled) { logger.Debug("GUID:" + pGeoConfigurationItem.GUID); }
      if (logger.IsDebugEnabled) { logger.Debug("Start Save\t:GeoConfigurationItem"); }
      #endregion
      #region function code
      try
      {
        // The savepoint name "SaveGeoConfigurationItem" must match the release and rollback calls
        // below.
        CreateSavePoint("SaveGeoConfigurationItem");
        IDbCommand dbCommand = CreateIDBCommand();
        StringBuilder sbUpdateSQL = new StringBuilder();
        // An update compares Category, Key and Value. An insert writes the GUID plus Key, Value
        // and Category.
        if (ObjectExists(pGeoConfigurationItem))
        {
          #region update (object exists)
          #region add values to update statement
          #region Category
          // Category and Key are bound with size 64 and Value with 255, the same sizes the insert
          // branch uses.
          AddUpdateField(dbCommand, ref sbUpdateSQL, GeoConfigurationItem.sqlCategory, 64, pGeoConfigurationItem.Category, pGeoConfigurationItem.CategoryOrig);
          #endregion
          #region Key
          AddUpdateField(dbCommand, ref sbUpdateSQL, GeoConfigurationItem.sqlKey, 64, pGeoConfigurationItem.Key, pGeoConfigurationItem.KeyOrig);
          #endregion
          #region Value
          AddUpdateField(dbCommand, ref sbUpdateSQL, GeoConfigurationItem.sqlValue, 255, pGeoConfigurationItem.Value, pGeoConfigurationItem.ValueOrig);
          #endregion
          #endregion
          if (sbUpdateSQL.Length > 0)
          {
            #region add where clause for object selection
            if (logger.IsDebugEnabled) { logger.Debug("Update necessary"); }
            // The item's GUID selects the row; Category and Key are not part of the WHERE clause.
            sbUpdateSQL.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
            dbCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoConfigurationItem.GUID));
            #endregion
            #region execute sql command and close cursor
            dbCommand.CommandText = "UPDATE " + GeoConfigurationItem.sqlTable + " SET " + sbUpdateSQL.ToString();
            if (logger.IsDebugEnabled) { LogOLEDBDebug(ref dbCommand); }
            dbCommand.ExecuteNonQuery();
            dbCommand.Dispose();
            #endregion
          }
          else
          {
            if (logger.IsDebugEnabled) { logger.Debug("no Update necessary"); }
          }
          dbCommand = null;
          #endregion
        }
        else
        {
          #region insert (object does not exist)
          #region logging
          if (logger.IsDebugEnabled) { logger.Debug("Insert GeoConfigurationItem"); }
          #endregion
          StringBuilder sbInsertSQLFieldClause = new StringBuilder();
          StringBuilder sbInsertSQLValueClause = new StringBuilder();
          #region add GUID field and value to sql string
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoConfigurationItem.GUID);
          #endregion
          #region add Key field and value to sql string
          // The insert adds columns in a different order from the update. Only the pairing of
          // column and value inside each call matters, because each call extends both lists
          // together.
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoConfigurationItem.sqlKey, 64, pGeoConfigurationItem.Key);
          #endregion
          #region add Value field and value to sql string
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoConfigurationItem.sqlValue, 255, pGeoConfigurationItem.Value);
          #endregion
          #region add Category field and value to sql string
          AddInsertField(dbCommand, ref sbInsertSQLFieldClause, ref sbInsertSQLValueClause, GeoConfigurationItem.sqlCategory, 64, pGeoConfigurationItem.Category);
          #endregion
          if (sbInsertSQLFieldClause.Length > 0)
          {
            #region construct sql string, execute command and close cursor
            if (logger.IsDebugEnabled) { logger.Debug("Insert necessary"); }
            const string opening_bracket = "(";
            const string closing_bracket = ")";
            sbUpdateSQL = new StringBuilder("INSERT INTO ");
            // Example: INSERT INTO <table>(<GUID>,<key>,<value>,<category>) values (<four
            // values>).
            sbUpdateSQL.Append(GeoConfigurationItem.sqlTable).Append(opening_bracket).Append(sbInsertSQLFieldClause).Append(") values (").Append(sbInsertSQLValueClause).Append(closing_bracket);
            dbCommand.CommandText = sbUpdateSQL.ToString();
            if (logger.IsDebugEnabled) { LogOLEDBDebug(ref dbCommand); }
            dbCommand.ExecuteNonQuery();
            dbCommand.Dispose();
            if (logger.IsDebugEnabled) { logger.Debug("...successful"); }
            #endregion
          }
          else
          {
            if (logger.IsDebugEnabled) { logger.Debug("no Insert necessary"); }
          }
          dbCommand = null;
          #endregion
        }
        ReleaseSavePoint("SaveGeoConfigurationItem");
      }
      catch (OleDbException x)
      {
        RollbackSavePoint("SaveGeoConfigurationItem");
        // Provider failures map to CI_SAVE_ERROR with "code-message" text and the provider
        // exception as inner exception.
        throw new GeoException(GeoException.CI_SAVE_ERROR, x.ErrorCode.ToString() + "-" + x.Message, x);
      }
      #endregion
      #region logging
      if (logger.IsDebugEnabled) { logger.Debug("...successful"); }
      #endregion
      #region logging
      if (logger.IsInfoEnabled) { logger.Info("End Save:GeoConfigurationItem"); }
      #endregion
    }
    /// <summary>
    /// Poststgres: update the specified printprofile-parameter 
    /// report/printprofiles and derived data from GeoPrintProfile.mSettings
    /// </summary>
    /// <param name="pPrintProfileID"></param>
    /// <param name="pKey"></param>
    /// <param name="pValue"></param>
    internal override void UpdateProperty(string pPrintProfileID, string pKey, string pValue)
    {
      #region logging
      if (logger.IsInfoEnabled) { logger.Info("Start UpdateProperty"); }
      if (logger.IsDebugEnabled) { logger.Debug("Printprofile-ID: " + pPrintProfileID); }
      if (logger.IsDebugEnabled) { logger.Debug("Key: " + pKey); }
      if (logger.IsDebugEnabled) { logger.Debug("Value: " + pValue); }
      #endregion
      #region function code
      #region logging
      if (logger.IsDebugEnabled) { logger.Debug("Update Entry"); }
      #endregion
      try
      {
        // The savepoint name "SetUpdateProperty" is shared with the release and rollback calls of
        // this method.
        CreateSavePoint("SetUpdateProperty");
        StringBuilder sbPP = new StringBuilder("UPDATE ");
        // Builds UPDATE <property table> SET <value column> = P1 WHERE <profile id column> = P2
        // AND <key column> = P3. The pair of profile ID and key selects the row whose value is
        // replaced.
        sbPP.Append(GeoPrintProfile.sqlTableProperty).Append(
          " SET ").Append(GeoPrintProfile.sqlValue).Append(" = ").Append(GetParameterBindingName("P1")).Append(
          " WHERE ").Append(GeoPrintProfile.sqlPrintProfileID).Append(" = ").Append(GetParameterBindingName("P2")).Append(
          " AND ").Append(GeoPrintProfile.sqlKey).Append(" = ").Append(GetParameterBindingName("P3"));
        IDbCommand dbPPCommand = CreateIDBCommand(sbPP.ToString());
        // Parameters are added in the order P1, P2, P3, matching their order in the text.
        // Providers that bind by position, as OLE DB does, depend on this order.
        dbPPCommand.Parameters.Add(this.CreateIDBParameter("P1", OleDbType.VarChar, 255, pValue));
        // The profile ID uses the UUID size, the key 64 and the value 255. InsertProperty uses the
        // same sizes, but there the names P1 to P3 stand for different columns.
        dbPPCommand.Parameters.Add(this.CreateIDBParameter("P2", OleDbType.VarChar, Globals.sqlUUID_LengthString, pPrintProfileID));
        dbPPCommand.Parameters.Add(this.CreateIDBParameter("P3", OleDbType.VarChar, 64, pKey));
        if (logger.IsDebugEnabled) { LogOLEDBDebug(ref dbPPCommand); }
        // The affected-row count is not checked. When no row has this profile ID and key, nothing
        // changes and no exception is raised.
        dbPPCommand.ExecuteNonQuery();
        dbPPCommand.Dispose();
        dbPPCommand = null;
        // Released only after the statement ran without throwing.
        ReleaseSavePoint("SetUpdateProperty");
      }
      catch (OleDbException x)
      {
        RollbackSavePoint("SetUpdateProperty");
        // Provider failures map to PRO_UPDATE_ERROR after the rollback, with "code-message" text
        // and the provider exception as inner exception.
        throw new GeoException(GeoException.PRO_UPDATE_ERROR, x.ErrorCode.ToString() + "-" + x.Message, x);
      }
      #endregion
      #region logging
      if (logger.IsDebugEnabled) { logger.Debug("...successful"); }
      #endregion
      #region logging
      if (logger.IsInfoEnabled) { logger.Info("End SaveProperty"); }
      #endregion
    }
    /// <summary>
    /// Postgres: insert the specified printprofile-parameter 
    /// report/printprofiles and derived data from GeoPrintProfile.mSettings
    /// </summary>
    /// <param name="pPrintProfileID"></param>
    /// <param name="pKey"></param>
    /// <param name="pValue"></param>
    internal override void InsertProperty(string pPrintProfileID, string pKey, string pValue)
    {
      #region logging
      if (logger.IsInfoEnabled) { logger.Info("Start InsertProperty"); }
      if (logger.IsDebugEnabled) { logger.Debug("Printprofile-ID: " + pPrintProfileID); }
      if (logger.IsDebugEnabled) { logger.Debug("Key: " + pKey); }
      if (logger.IsDebugEnabled) { logger.Debug("Value: " + pValue); }
      #endregion
      #region function code
      #region logging
      if (logger.IsDebugEnabled) { logger.Debug("Insert Entry"); }
      #endregion
      try
      {
        // The savepoint name "SetInsertProperty" is shared with the release and rollback calls of
        // this method.
        CreateSavePoint("SetInsertProperty");
        const string comma = ",";
        const string opening_bracket = "(";
        const string closing_bracket = ")";
        StringBuilder sbPP = new StringBuilder("INSERT INTO ");
        // Builds INSERT INTO <property table>(<profile id column>,<key column>,<value column>)
        // values (P1,P2,P3). Here P1 is the profile ID and P3 the value.
        sbPP.Append(GeoPrintProfile.sqlTableProperty).Append(opening_bracket).Append(
          GeoPrintProfile.sqlPrintProfileID).Append(comma).Append(
          GeoPrintProfile.sqlKey).Append(comma).Append(
          GeoPrintProfile.sqlValue).Append(") values (").Append(
          GetParameterBindingName("P1")).Append(comma).Append(
          GetParameterBindingName("P2")).Append(comma).Append(
          GetParameterBindingName("P3")).Append(closing_bracket);
        IDbCommand dbPPCommand = CreateIDBCommand(sbPP.ToString());
        // Parameters follow the column order of the text: profile ID with the UUID size, key with
        // 64, value with 255.
        dbPPCommand.Parameters.Add(this.CreateIDBParameter("P1", OleDbType.VarChar, Globals.sqlUUID_LengthString, pPrintProfileID));
        dbPPCommand.Parameters.Add(this.CreateIDBParameter("P2", OleDbType.VarChar, 64, pKey));
        dbPPCommand.Parameters.Add(this.CreateIDBParameter("P3", OleDbType.VarChar, 255, pValue));
        if (logger.IsDebugEnabled) { LogOLEDBDebug(ref dbPPCommand); }
        // Each call adds one row and does not look for an existing row with the same profile ID
        // and key first.
        dbPPCommand.ExecuteNonQuery();
        dbPPCommand.Dispose();
        dbPPCommand = null;
        ReleaseSavePoint("SetInsertProperty");
      }
      catch (OleDbException x)
      {
        RollbackSavePoint("SetInsertProperty");
        // Failures map to PRO_SAVE_ERROR, separate from the PRO_UPDATE_ERROR code used by
        // UpdateProperty.
        throw new GeoException(GeoException.PRO_SAVE_ERROR, x.ErrorCode.ToString() + "-" + x.Message, x);
      }
      #endregion
      #region logging
      if (logger.IsDebugEnabled) { logger.Debug("...successful"); }
      #endregion
    }
    #endregion
    #endregion
    #endregion
  }
}
