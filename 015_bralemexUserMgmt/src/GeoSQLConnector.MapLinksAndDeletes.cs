/*
 * Adds and removes link rows and deletes entities for the abstract GeoSQLConnector. It covers role
 * access flags, map links of projects and templates, and groups, fields, log entries, layers, map
 * views, base maps and four kinds of permission. Every method opens a named savepoint, builds SQL
 * from the entity classes' table and column constants with bound parameters whose names start with
 * "P_", runs each statement with ExecuteNonQuery and releases the savepoint. An OleDbException
 * rolls back to that savepoint and is rethrown as a GeoException with a method-specific code and
 * the text "ErrorCode-Message". Multi-statement deletes clear dependent rows or references before
 * the target row, and the Delete overloads mark the object Unsaved and Destroyed only after the
 * database work succeeded.
 */
using System.Data;
using System.Data.SQLite;
using log4net;

namespace bralemex.UserMgmt
{
	internal abstract partial class GeoSQLConnector:GeoConnector
	{
		/// <summary>
		/// Deletes rows of the role/access-flag link table for one role. With a null flag the WHERE
		/// clause holds only the role condition, so all of the role's flags are removed. With a
		/// flag, an AND on the flag column is appended and only that pairing goes. Example: role
		/// "R1" with a null flag removes every R1 row; role "R1" with flag F removes only the row
		/// (R1, F.GUID).
		/// </summary>
		internal override void RemoveGeoApplicationRoleApplicationAccessFlag(
					string pGeoApplicationRoleGUID, GeoApplicationAccessFlag pGeoApplicationAccessFlag)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start RemoveGeoApplicationRoleApplicationAccessFlag:eGeoApplicationRole");}

			try
			{
				// The same savepoint name must be passed to CreateSavePoint, ReleaseSavePoint and
				// RollbackSavePoint; renaming one of the three makes it refer to a different
				// savepoint.
				this.CreateSavePoint("RemoveGeoApplicationRoleAAF");

				IDbCommand mCommand = this.CreateIDBCommand();
					
				// The role condition is always present, so this statement cannot remove rows that
				// belong to other roles.
				System.Text.StringBuilder strbSQL = new System.Text.StringBuilder("DELETE FROM ").Append(GeoApplicationRole.sqlTableRoleAccessFlag)
					.Append(" WHERE ").Append(GeoApplicationRole.sqlRoleAccessFlag_Role_ID)
					.Append("=").Append(this.GetParameterBindingName("P_" + GeoApplicationRole.sqlRoleAccessFlag_Role_ID));

				// The role parameter is added before the optional flag parameter, which is the
				// order their placeholders appear in the SQL.
				mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoApplicationRole.sqlRoleAccessFlag_Role_ID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplicationRoleGUID));

				// Only null is tested here, whereas the map methods also treat an empty GUID as
				// absent; a flag object whose GUID is empty still adds the AND clause.
				if (pGeoApplicationAccessFlag != null)
				{
					strbSQL.Append(" AND ")
						.Append(GeoApplicationRole.sqlRoleAccessFlag_AccessFlag_ID)
						.Append(" = ").Append(this.GetParameterBindingName("P_" + GeoApplicationRole.sqlRoleAccessFlag_AccessFlag_ID));

					mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoApplicationRole.sqlRoleAccessFlag_AccessFlag_ID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplicationAccessFlag.GUID));

				}
				
				// CommandText is assigned only after the optional clause has been appended, so it
				// receives the finished statement.
				mCommand.CommandText = strbSQL.ToString();

				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref mCommand);}
				
				// The affected-row count is ignored, so removing a link that does not exist
				// completes without error.
				mCommand.ExecuteNonQuery();
				
				mCommand.Dispose();

				this.ReleaseSavePoint("RemoveGeoApplicationRoleAAF");
			}
			catch(System.Data.OleDb.OleDbException oleExcp)
			{
				// Rolling back to the named savepoint undoes only this method's statement. The
				// wrapped message joins ErrorCode and Message with a hyphen, so code 5 and message
				// "locked" give "5-locked". Only OleDbException is caught; other exception types
				// leave the method without this rollback.
				this.RollbackSavePoint("RemoveGeoApplicationRoleAAF");
				throw new GeoException(GeoException.APR_DELETE_ERROR,oleExcp.ErrorCode.ToString() + "-" +oleExcp.Message,oleExcp);
			}

			if (logger.IsInfoEnabled) {logger.Info("End RemoveGeoApplicationRoleApplicationAccessFlag:eGeoApplicationRole");}
		}

		/// <summary>
		/// Removes links between one project and its maps. A null or empty map GUID leaves only the
		/// project condition, so every map link of the project is deleted. Otherwise only the
		/// single project/map row is deleted. Example: project P with "" removes all P rows; P with
		/// "M1" removes only (P, M1).
		/// </summary>
		internal override void RemoveGeoProjectMaps(
					string pGeoProjectGUID, string pGeoMapGUID)	
		{
			if (logger.IsInfoEnabled) {logger.Info("Start RemoveGeoProjectMaps");}

			try
			{
				this.CreateSavePoint("RemoveGeoProjectMaps");

				IDbCommand mCommand = this.CreateIDBCommand();
				System.Text.StringBuilder strbSQL = new System.Text.StringBuilder("DELETE FROM ").Append(GeoProject.sqlTableProjectMaps)
					.Append(" WHERE ").Append(GeoProject.sqlProjectMap_ProjectID)
					.Append("=").Append(this.GetParameterBindingName("P_" + GeoProject.sqlProjectMap_ProjectID));

				// The project parameter is added first because its placeholder comes first in the
				// WHERE clause.
				mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoProject.sqlProjectMap_ProjectID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString,
					pGeoProjectGUID));
					
				// Null and the empty string both mean "all maps of the project".
				if (!string.IsNullOrEmpty(pGeoMapGUID))
				{
					strbSQL.Append(" AND ")
						.Append(GeoProject.sqlProjectMap_MapID)
						.Append(" = ").Append(this.GetParameterBindingName("P_" + GeoProject.sqlProjectMap_MapID));

					mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoProject.sqlProjectMap_MapID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMapGUID));
				}

				mCommand.CommandText = strbSQL.ToString();

				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref mCommand);}
				
				// No row count is checked, so a project with no map links is not an error.
				mCommand.ExecuteNonQuery();
				mCommand.Dispose();
				this.ReleaseSavePoint("RemoveGeoProjectMaps");
			}
			catch(System.Data.OleDb.OleDbException oleExcp)
			{
				this.RollbackSavePoint("RemoveGeoProjectMaps");
				// Delete failures on project links are reported with P_DELETE_ERROR, while
				// AppendGeoProjectMaps uses P_SAVE_ERROR.
				throw new GeoException(GeoException.P_DELETE_ERROR,oleExcp.ErrorCode.ToString() + "-" +oleExcp.Message,oleExcp);
			}

			if (logger.IsInfoEnabled) {logger.Info("End RemoveGeoProjectMaps");}
		}

		/// <summary>
		/// Inserts one project/map link row. No existence check is made first, so a duplicate pair
		/// is accepted or rejected only by the table's own constraints; a rejection surfaces as the
		/// GeoException below.
		/// </summary>
		internal override void AppendGeoProjectMaps(
					string pGeoProjectGUID, string pGeoMapGUID)	
		{
			if (logger.IsInfoEnabled) {logger.Info("Start AppendGeoProjectMaps");}

			try
			{
				this.CreateSavePoint("AppendGeoProjectMaps");

				IDbCommand mCommand = this.CreateIDBCommand();
				// The column list names the map before the project, and the placeholders follow
				// the same order.
				mCommand.CommandText = new System.Text.StringBuilder("INSERT INTO ")
					.Append(GeoProject.sqlTableProjectMaps)
					.Append("(").Append(GeoProject.sqlProjectMap_MapID).Append(",").Append(GeoProject.sqlProjectMap_ProjectID)
					.Append(")VALUES (").Append(this.GetParameterBindingName("P_" + GeoProject.sqlProjectMap_MapID))
					.Append(",").Append(this.GetParameterBindingName("P_" + GeoProject.sqlProjectMap_ProjectID))
					.Append(")").ToString();

				// Parameters are added map first, then project, matching the placeholder order.
				// Swapping them would mismatch values if the binding names are positional.
				mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoProject.sqlProjectMap_MapID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMapGUID));
				mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoProject.sqlProjectMap_ProjectID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoProjectGUID));

				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref mCommand);}
				
				mCommand.ExecuteNonQuery();
				mCommand.Dispose();
				mCommand = null;
				this.ReleaseSavePoint("AppendGeoProjectMaps");
			}
			catch(System.Data.OleDb.OleDbException oleExcp)
			{
				this.RollbackSavePoint("AppendGeoProjectMaps");
				// An insert failure maps to P_SAVE_ERROR, not a delete code.
				throw new GeoException(GeoException.P_SAVE_ERROR,oleExcp.ErrorCode.ToString() + "-" +oleExcp.Message,oleExcp);
			}
			if (logger.IsInfoEnabled) {logger.Info("End AppendGeoProjectMaps");}
		}

		/// <summary>
		/// Same shape as RemoveGeoProjectMaps, applied to the template/map link table. A null or
		/// empty map GUID removes every map link of the template; otherwise only that one pair is
		/// removed.
		/// </summary>
		internal override void RemoveGeoTemplateMaps(
					string pGeoTemplateGUID, string pGeoMapGUID)	
		{
			if (logger.IsInfoEnabled) {logger.Info("Start RemoveGeoTemplateMaps");}

			try
			{
				this.CreateSavePoint("RemoveGeoTemplateMaps");

				IDbCommand mCommand = this.CreateIDBCommand();
				System.Text.StringBuilder strbSQL = new System.Text.StringBuilder("DELETE FROM ").Append(GeoTemplate.sqlTableTemplateMaps)
					.Append(" WHERE ").Append(GeoTemplate.sqlTemplateMap_TemplateID)
					.Append("=").Append(this.GetParameterBindingName("P_" + GeoTemplate.sqlTemplateMap_TemplateID));

				// The template parameter comes first, matching the first placeholder in the WHERE
				// clause.
				mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoTemplate.sqlTemplateMap_TemplateID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoTemplateGUID));
					
				// Null and empty both widen the delete to all maps of the template.
				if (!string.IsNullOrEmpty(pGeoMapGUID))
				{
					strbSQL.Append(" AND ")
						.Append(GeoTemplate.sqlTemplateMap_MapID)
						.Append(" = ").Append(this.GetParameterBindingName("P_" + GeoTemplate.sqlTemplateMap_MapID));

					mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoTemplate.sqlTemplateMap_MapID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMapGUID));
				}

				mCommand.CommandText = strbSQL.ToString();

				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref mCommand);}
				
				mCommand.ExecuteNonQuery();
				mCommand.Dispose();
				this.ReleaseSavePoint("RemoveGeoTemplateMaps");
			}
			catch(System.Data.OleDb.OleDbException oleExcp)
			{
				this.RollbackSavePoint("RemoveGeoTemplateMaps");
				// Template link failures use TE_DELETE_ERROR.
				throw new GeoException(GeoException.TE_DELETE_ERROR,oleExcp.ErrorCode.ToString() + "-" +oleExcp.Message,oleExcp);
			}

			if (logger.IsInfoEnabled) {logger.Info("End RemoveGeoTemplateMaps");}
		}

		/// <summary>
		/// Inserts one template/map link row. Like AppendGeoProjectMaps, it adds the map column and
		/// parameter before the template ones and does not check for an existing pair.
		/// </summary>
		internal override void AppendGeoTemplateMaps(
			string pGeoTemplateGUID, string pGeoMapGUID)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start AppendGeoTemplateMaps");}

			try
			{
				this.CreateSavePoint("AppendGeoTemplateMaps");

				IDbCommand mCommand = this.CreateIDBCommand();
				mCommand.CommandText = new System.Text.StringBuilder("INSERT INTO ")
					.Append(GeoTemplate.sqlTableTemplateMaps)
					.Append("(").Append(GeoTemplate.sqlTemplateMap_MapID).Append(",").Append(GeoTemplate.sqlTemplateMap_TemplateID)
					.Append(")VALUES (").Append(this.GetParameterBindingName("P_" + GeoTemplate.sqlTemplateMap_MapID))
					.Append(",").Append(this.GetParameterBindingName("P_" + GeoTemplate.sqlTemplateMap_TemplateID))
					.Append(")").ToString();

				// The parameter order mirrors the column and placeholder order of the INSERT
				// above: map, then template.
				mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoTemplate.sqlTemplateMap_MapID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMapGUID));
				mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoTemplate.sqlTemplateMap_TemplateID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoTemplateGUID));

				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref mCommand);}
				
				mCommand.ExecuteNonQuery();
				mCommand.Dispose();
				mCommand = null;
				this.ReleaseSavePoint("AppendGeoTemplateMaps");
			}
			catch(System.Data.OleDb.OleDbException oleExcp)
			{
				this.RollbackSavePoint("AppendGeoTemplateMaps");
				// An insert failure maps to TE_SAVE_ERROR.
				throw new GeoException(GeoException.TE_SAVE_ERROR,oleExcp.ErrorCode.ToString() + "-" +oleExcp.Message,oleExcp);
			}
			if (logger.IsInfoEnabled) {logger.Info("End AppendGeoTemplateMaps");}
		}

		/// <summary>
		/// Deletes a group with four statements under one savepoint: its project links, its user
		/// links, the parent reference held by its child groups, and finally the group row itself.
		/// References are cleared first so no row is left pointing at the removed group; if the
		/// schema enforces these references, deleting the group row first would fail. Child groups
		/// are kept, with a null parent.
		/// </summary>
		internal override void Delete(GeoGroup pGeoGroup)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start Delete:GeoGroup");}

			try
			{
				if (logger.IsDebugEnabled){logger.Debug("Delete Group_Project");}
				this.CreateSavePoint("DeleteGeoGroup");
				
				//delete the relations in the Group_Project table
				IDbCommand mCommand = this.CreateIDBCommand();
				// The binding name is built from the group-user column constant even though the
				// WHERE column is the group-project one. Only the name and its value matter, and
				// this command owns that parameter.
				mCommand.CommandText = new System.Text.StringBuilder("DELETE FROM ")
					.Append(GeoGroup.sqlTableGroupProject)
					.Append(" WHERE ").Append(GeoGroup.sqlGroupProject_GroupID)
					.Append(" = ").Append(this.GetParameterBindingName("P_" + GeoGroup.sqlGroupUser_GroupID)).ToString();

				mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoGroup.sqlGroupUser_GroupID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoGroup.GUID));

				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref mCommand);}

				mCommand.ExecuteNonQuery();
				mCommand.Dispose();

				//delete the relations in the Group_User table
				if (logger.IsDebugEnabled){logger.Debug("Delete Group_User");}
				// A fresh command is created for each statement, so parameters from the previous
				// statement do not carry over.
				mCommand = this.CreateIDBCommand();
				mCommand.CommandText = new System.Text.StringBuilder("DELETE FROM ")
					.Append(GeoGroup.sqlTableGroupUser)
					.Append(" WHERE ").Append(GeoGroup.sqlGroupUser_GroupID)
					.Append(" = ").Append(this.GetParameterBindingName("P_" + GeoGroup.sqlGroupUser_GroupID)).ToString();

				mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoGroup.sqlGroupUser_GroupID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoGroup.GUID));

				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref mCommand);}

				mCommand.ExecuteNonQuery();
				mCommand.Dispose();

				//update all groups which have this group as its parent
				if (logger.IsDebugEnabled){logger.Debug("Update Parent_Group to null");}
				mCommand = this.CreateIDBCommand();
				// This sets the parent-group column to null for every row whose parent group is the
				// deleted group. It runs before that row is deleted.
				mCommand.CommandText = new System.Text.StringBuilder("UPDATE ")
					.Append(GeoGroup.sqlTable)
					.Append(" SET ").Append(GeoGroup.sqlParentGroup)
					.Append("=null WHERE ").Append(GeoGroup.sqlParentGroup)
					.Append(" = ").Append(this.GetParameterBindingName("P_" + GeoGroup.sqlGroupUser_GroupID)).ToString();

				mCommand.Parameters.Add(this.CreateIDBParameter("P_" + GeoGroup.sqlGroupUser_GroupID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoGroup.GUID));

				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref mCommand);}
				
				mCommand.ExecuteNonQuery();
				mCommand.Dispose();
				mCommand = null;

				//delete the group
				if (logger.IsDebugEnabled){logger.Debug("Delete Group");}
				// The last delete matches the group table's GUID column rather than a
				// group-specific id column, and all four statements bind the same pGeoGroup.GUID.
				IDbCommand cmd = this.CreateIDBCommand("DELETE FROM " + GeoGroup.sqlTable + " WHERE " + GeoObject.sqlGUID + "=" +
							this.GetParameterBindingName("P_" + GeoObject.sqlGUID));
				
				cmd.Parameters.Add(this.CreateIDBParameter("P_" + GeoObject.sqlGUID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoGroup.GUID));
				
				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref cmd);}

				cmd.ExecuteNonQuery();
				cmd.Dispose();
				cmd = null;
			
				this.ReleaseSavePoint("DeleteGeoGroup");

			}
			catch(System.Data.OleDb.OleDbException oleExcp)
			{
				// A failure in any of the four statements rolls back all earlier ones too. For
				// example, if the group-user delete fails, the removed project links are restored.
				this.RollbackSavePoint("DeleteGeoGroup");
				throw new GeoException(GeoException.G_DELETE_ERROR,oleExcp.ErrorCode.ToString() + "-" +oleExcp.Message,oleExcp);
			}

			// The state changes below run only if the try block finished, so a failed delete
			// leaves the object's DBState and State unchanged.
			if (logger.IsDebugEnabled){logger.Debug("...successful");}
			
			//set the state to new
			pGeoGroup.DBState=GeoObject.GeoObjectDBState.Unsaved;
			//set the state to destroyed
			pGeoGroup.State=GeoObject.GeoObjectState.Destroyed;

			if (logger.IsInfoEnabled) {logger.Info("End Delete:GeoGroup");}
		}


		/// <summary>
		/// Deletes a field by first removing every field-permission row whose field column holds
		/// the field's GUID, then the field row itself, all under one savepoint.
		/// </summary>
		internal override void Delete(GeoField pGeoField)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start Delete:GeoField");}

			try
			{
				this.CreateSavePoint("DeleteGeoField");

				// Permission rows go first so none is left referring to the removed field.
				IDbCommand pCommand = this.CreateIDBCommand("DELETE FROM " + GeoFieldPermission.sqlTable +" WHERE " + GeoFieldPermission.sqlFieldGUID +
					"=" + this.GetParameterBindingName("P_GUID"));
				pCommand.Parameters.Add(this.CreateIDBParameter("P_GUID", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoField.GUID));
				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref pCommand);}
				pCommand.ExecuteNonQuery();

				// The second command reuses the parameter name "P_GUID". It is a new command, so
				// the name does not clash with the first one.
				pCommand = this.CreateIDBCommand("DELETE FROM " + GeoField.sqlTable +" WHERE " + GeoObject.sqlGUID +
					"=" + this.GetParameterBindingName("P_GUID"));
				pCommand.Parameters.Add(this.CreateIDBParameter("P_GUID", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoField.GUID));
				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref pCommand);}
				pCommand.ExecuteNonQuery();
				pCommand.Dispose();
				pCommand = null;
			
				this.ReleaseSavePoint("DeleteGeoField");

			}
			catch(System.Data.OleDb.OleDbException oleExcp)
			{
				this.RollbackSavePoint("DeleteGeoField");
				// Either statement failing rolls back both and reports GF_DELETE_ERROR.
				throw new GeoException(GeoException.GF_DELETE_ERROR,oleExcp.ErrorCode.ToString() + "-" +oleExcp.Message,oleExcp);
			}

			if (logger.IsDebugEnabled){logger.Debug("...successful");}

			//set the state to new
			pGeoField.DBState=GeoObject.GeoObjectDBState.Unsaved;
			//set the state to destroyed
			pGeoField.State=GeoObject.GeoObjectState.Destroyed;

			if (logger.IsInfoEnabled) {logger.Info("End Delete:GeoField");}
		}

		/// <summary>
		/// Deletes a single log row by its GUID. No other table is touched here.
		/// </summary>
		internal override void Delete(GeoLogging pGeoLogging)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start Delete:GeoLogging");}

			try
			{
				this.CreateSavePoint("DeleteGeoLogging");

				IDbCommand cmd = this.CreateIDBCommand("DELETE FROM " + GeoLogging.sqlTable +" WHERE " + GeoObject.sqlGUID +
					"=" + this.GetParameterBindingName("P_GUID"));

				cmd.Parameters.Add(this.CreateIDBParameter("P_GUID", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoLogging.GUID));
				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref cmd);}
				cmd.ExecuteNonQuery();
				cmd.Dispose();
				cmd = null;
			
				this.ReleaseSavePoint("DeleteGeoLogging");

			}
			catch(System.Data.OleDb.OleDbException oleExcp)
			{
				this.RollbackSavePoint("DeleteGeoLogging");
				// Failures are reported with LOG_DELETE_ERROR.
				throw new GeoException(GeoException.LOG_DELETE_ERROR,oleExcp.ErrorCode.ToString() + "-" +oleExcp.Message,oleExcp);
			}

			// As in the other Delete overloads, the object is marked Unsaved and Destroyed only
			// after the delete committed its savepoint.
			if (logger.IsDebugEnabled){logger.Debug("...successful");}

			//set the state to new
			pGeoLogging.DBState=GeoObject.GeoObjectDBState.Unsaved;
			//set the state to destroyed
			pGeoLogging.State=GeoObject.GeoObjectState.Destroyed;

			if (logger.IsInfoEnabled) {logger.Info("End Delete:pGeoLogging");}
		}

		/// <summary>
		/// Deletes a layer by removing its layer-permission rows, matched on the layer column, and
		/// then the layer row.
		/// </summary>
		internal override void Delete(GeoLayer pGeoLayer)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start Delete:GeoLayer");}

			try
			{
				this.CreateSavePoint("DeleteGeoLayer");

				// This removes all permissions of the layer. Delete(GeoLayerPermission) instead
				// removes one permission by its own GUID.
				IDbCommand pCommand = this.CreateIDBCommand("DELETE FROM " + GeoLayerPermission.sqlTable +" WHERE " + GeoLayerPermission.sqlLayerGUID +
					"=" + this.GetParameterBindingName("P_GUID"));
				pCommand.Parameters.Add(this.CreateIDBParameter("P_GUID", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoLayer.GUID));
				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref pCommand);}
				pCommand.ExecuteNonQuery();
				pCommand.Dispose();
				pCommand = null;
			
				pCommand = this.CreateIDBCommand("DELETE FROM " + GeoLayer.sqlTable + " WHERE " + GeoObject.sqlGUID +
					"=" + this.GetParameterBindingName("P_GUID"));
				pCommand.Parameters.Add(this.CreateIDBParameter("P_GUID", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoLayer.GUID));
				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref pCommand);}
				pCommand.ExecuteNonQuery();
				pCommand.Dispose();
				pCommand = null;
			
				this.ReleaseSavePoint("DeleteGeoLayer");

			}
			catch(System.Data.OleDb.OleDbException oleExcp)
			{
				this.RollbackSavePoint("DeleteGeoLayer");
				// Failures in either step roll back both and raise L_DELETE_ERROR.
				throw new GeoException(GeoException.L_DELETE_ERROR,oleExcp.ErrorCode.ToString() + "-" +oleExcp.Message,oleExcp);
			}

			if (logger.IsDebugEnabled){logger.Debug("...successful");}

			//set the state to new
			pGeoLayer.DBState=GeoObject.GeoObjectDBState.Unsaved;
			//set the state to destroyed
			pGeoLayer.State=GeoObject.GeoObjectState.Destroyed;

			if (logger.IsInfoEnabled) {logger.Info("End Delete:GeoLayer");}
		}

		/// <summary>
		/// Deletes a map view in three ordered steps: project configurations that reference it get
		/// a NULL map view, its permissions are deleted, then the view row is deleted. The
		/// configurations are kept and only lose their reference.
		/// </summary>
		internal override void Delete(GeoMapView pGeoMapView)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start Delete:pGeoMapView");}

			try
			{
				this.CreateSavePoint("DeleteGeoMapView");

				// This runs before the view row is deleted so that no project configuration still
				// points at the removed view.
				IDbCommand pCommand = this.CreateIDBCommand("UPDATE " + GeoProjectConfiguration.sqlTable + " SET " + GeoProjectConfiguration.sqlMapViewGUID +
					" = NULL WHERE " + GeoProjectConfiguration.sqlMapViewGUID + "=" + this.GetParameterBindingName("P_GUID"));

				pCommand.Parameters.Add(this.CreateIDBParameter("P_GUID", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMapView.GUID));
				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref pCommand);}
				pCommand.ExecuteNonQuery();
				pCommand.Dispose();
				pCommand = null;

				// Permission rows are matched on their map-view column, so every permission of the
				// view is removed.
				pCommand = this.CreateIDBCommand("DELETE FROM " + GeoMapViewPermission.sqlTable +" WHERE " + GeoMapViewPermission.sqlMapViewGUID +
					"=" + this.GetParameterBindingName("P_GUID"));
				pCommand.Parameters.Add(this.CreateIDBParameter("P_GUID", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMapView.GUID));
				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref pCommand);}
				pCommand.ExecuteNonQuery();
				pCommand.Dispose();
				pCommand = null;

				pCommand = this.CreateIDBCommand("DELETE FROM " + GeoMapView.sqlTable +" WHERE " + GeoObject.sqlGUID +
					"=" + this.GetParameterBindingName("P_GUID"));
				pCommand.Parameters.Add(this.CreateIDBParameter("P_GUID", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMapView.GUID));
				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref pCommand);}
				pCommand.ExecuteNonQuery();
				pCommand.Dispose();
				pCommand = null;

				this.ReleaseSavePoint("DeleteGeoMapView");

			}
			catch(System.Data.OleDb.OleDbException oleExcp)
			{
				this.RollbackSavePoint("DeleteGeoMapView");
				// A failure in any of the three steps restores the configuration references and
				// permissions through the savepoint rollback.
				throw new GeoException(GeoException.MV_DELETE_ERROR,oleExcp.ErrorCode.ToString() + "-" +oleExcp.Message,oleExcp);
			}

			if (logger.IsDebugEnabled){logger.Debug("...successful");}

			//set the state to new
			pGeoMapView.DBState=GeoObject.GeoObjectDBState.Unsaved;
			//set the state to destroyed
			pGeoMapView.State=GeoObject.GeoObjectState.Destroyed;

			if (logger.IsInfoEnabled) {logger.Info("End Delete:GeoMapView");}
		}

		/// <summary>
		/// Deletes a base map by removing its base-map permission rows, then the base-map row.
		/// </summary>
		internal override void Delete(GeoBaseMap pGeoBaseMap)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start Delete:pGeoBaseMap");}

			try
			{
				this.CreateSavePoint("DeleteGeoBaseMap");
				// The permission delete is marked only by Info messages; unlike the second
				// command, its SQL is not passed to LogOLEDBDebug.
				if (logger.IsInfoEnabled) {logger.Info("Start Delete Permissions");}
				// Permissions are matched on the base-map column, so all permissions of this base
				// map are removed.
				IDbCommand pCommand = this.CreateIDBCommand("DELETE FROM " + GeoBaseMapPermission.sqlTable +" WHERE " + GeoBaseMapPermission.sqlBaseMapGUID +
					"=" + this.GetParameterBindingName("P_GUID"));

				pCommand.Parameters.Add(this.CreateIDBParameter("P_GUID", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoBaseMap.GUID));
				pCommand.ExecuteNonQuery();
				pCommand.Dispose();
				pCommand = null;

				if (logger.IsInfoEnabled) {logger.Info("Start Delete Basemap");}
				
				pCommand = this.CreateIDBCommand("DELETE FROM " + GeoBaseMap.sqlTable +" WHERE " + GeoObject.sqlGUID +
					"=" + this.GetParameterBindingName("P_GUID"));
				pCommand.Parameters.Add(this.CreateIDBParameter("P_GUID", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoBaseMap.GUID));
				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref pCommand);}
				pCommand.ExecuteNonQuery();
				pCommand.Dispose();
				pCommand = null;

				this.ReleaseSavePoint("DeleteGeoBaseMap");

			}
			catch(System.Data.OleDb.OleDbException oleExcp)
			{
				this.RollbackSavePoint("DeleteGeoBaseMap");
				// Failures use BM_DELETE_ERROR, and both deletes are undone together.
				throw new GeoException(GeoException.BM_DELETE_ERROR,oleExcp.ErrorCode.ToString() + "-" +oleExcp.Message,oleExcp);
			}

			if (logger.IsDebugEnabled){logger.Debug("...successful");}

			//set the state to new
			pGeoBaseMap.DBState=GeoObject.GeoObjectDBState.Unsaved;
			//set the state to destroyed
			pGeoBaseMap.State=GeoObject.GeoObjectState.Destroyed;

			if (logger.IsInfoEnabled) {logger.Info("End Delete:GeoBaseMap");}
		}

		/// <summary>
		/// Deletes exactly one layer-permission row, matched on the permission's own GUID rather
		/// than on the layer.
		/// </summary>
		internal override void Delete(GeoLayerPermission pGeoLayerPermission)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start Delete:GeoLayerPermission");}

			try
			{
				this.CreateSavePoint("DeleteGeoLayerPermission");

				IDbCommand pCommand = this.CreateIDBCommand("DELETE FROM " + GeoLayerPermission.sqlTable + " WHERE " + GeoObject.sqlGUID +
					"=" + this.GetParameterBindingName("P_GUID"));
				pCommand.Parameters.Add(this.CreateIDBParameter("P_GUID", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoLayerPermission.GUID));
				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref pCommand);}
				pCommand.ExecuteNonQuery();
				pCommand.Dispose();
				pCommand = null;
			
				this.ReleaseSavePoint("DeleteGeoLayerPermission");

			}
			catch(System.Data.OleDb.OleDbException oleExcp)
			{
				this.RollbackSavePoint("DeleteGeoLayerPermission");
				// Failures are reported as LP_DELETE_ERROR.
				throw new GeoException(GeoException.LP_DELETE_ERROR,oleExcp.ErrorCode.ToString() + "-" +oleExcp.Message,oleExcp);
			}

			if (logger.IsDebugEnabled){logger.Debug("...successful");}

			//set the state to new
			pGeoLayerPermission.DBState=GeoObject.GeoObjectDBState.Unsaved;
			//set the state to destroyed
			pGeoLayerPermission.State=GeoObject.GeoObjectState.Destroyed;

			if (logger.IsInfoEnabled) {logger.Info("End Delete:GeoLayerPermission");}
		}

		/// <summary>
		/// Deletes one table-permission row by its own GUID; no related rows are touched.
		/// </summary>
		internal override void Delete(GeoTablePermission pGeoTablePermission)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start Delete:GeoTablePermission");}

			try
			{
				this.CreateSavePoint("DeleteGeoTablePermission");

				IDbCommand pCommand = this.CreateIDBCommand("DELETE FROM " + GeoTablePermission.sqlTable + " WHERE " + GeoObject.sqlGUID +
					"=" + this.GetParameterBindingName("P_GUID"));
				pCommand.Parameters.Add(this.CreateIDBParameter("P_GUID", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoTablePermission.GUID));
				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref pCommand);}
				pCommand.ExecuteNonQuery();
				pCommand.Dispose();
				pCommand = null;
			
				this.ReleaseSavePoint("DeleteGeoTablePermission");

			}
			catch(System.Data.OleDb.OleDbException oleExcp)
			{
				this.RollbackSavePoint("DeleteGeoTablePermission");
				// Failures are reported as TP_DELETE_ERROR.
				throw new GeoException(GeoException.TP_DELETE_ERROR,oleExcp.ErrorCode.ToString() + "-" +oleExcp.Message,oleExcp);
			}

			if (logger.IsDebugEnabled){logger.Debug("...successful");}

			//set the state to new
			pGeoTablePermission.DBState=GeoObject.GeoObjectDBState.Unsaved;
			//set the state to destroyed
			pGeoTablePermission.State=GeoObject.GeoObjectState.Destroyed;

			if (logger.IsInfoEnabled) {logger.Info("End Delete:pGeoTablePermission");}
		}

		/// <summary>
		/// Deletes one template-permission row by its own GUID.
		/// </summary>
		internal override void Delete(GeoTemplatePermission pGeoTemplatePermission)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start Delete:GeoTemplatePermission");}

			try
			{
				this.CreateSavePoint("DeleteGeoTemplatePermission");

				IDbCommand pCommand = this.CreateIDBCommand("DELETE FROM " + GeoTemplatePermission.sqlTable + " WHERE " + GeoObject.sqlGUID +
					"=" + this.GetParameterBindingName("P_GUID"));
				pCommand.Parameters.Add(this.CreateIDBParameter("P_GUID", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoTemplatePermission.GUID));
				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref pCommand);}
				pCommand.ExecuteNonQuery();
				pCommand.Dispose();
				pCommand = null;
			
				this.ReleaseSavePoint("DeleteGeoTemplatePermission");

			}
			catch(System.Data.OleDb.OleDbException oleExcp)
			{
				this.RollbackSavePoint("DeleteGeoTemplatePermission");
				// Failures are reported as TEP_DELETE_ERROR.
				throw new GeoException(GeoException.TEP_DELETE_ERROR,oleExcp.ErrorCode.ToString() + "-" +oleExcp.Message,oleExcp);
			}

			if (logger.IsDebugEnabled){logger.Debug("...successful");}

			//set the state to new
			pGeoTemplatePermission.DBState=GeoObject.GeoObjectDBState.Unsaved;
			//set the state to destroyed
			pGeoTemplatePermission.State=GeoObject.GeoObjectState.Destroyed;

			if (logger.IsInfoEnabled) {logger.Info("End Delete:pGeoTemplatePermission");}
		}

		/// <summary>
		/// Deletes one feature-class permission row by its own GUID.
		/// </summary>
		internal override void Delete(GeoFeatureClassPermission pGeoFeatureClassPermission)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start Delete:GeoFeatureClassPermission");}

			try
			{
				// The savepoint name here is a shortened form of the method name; whatever string
				// is used must stay identical in the create, release and rollback calls.
				this.CreateSavePoint("DeleteGeoFeatureClassPM");

				IDbCommand pCommand = this.CreateIDBCommand("DELETE FROM " + GeoFeatureClassPermission.sqlTable +
					" WHERE " + GeoObject.sqlGUID + "=" + this.GetParameterBindingName("P_GUID"));
				pCommand.Parameters.Add(this.CreateIDBParameter("P_GUID", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoFeatureClassPermission.GUID));
				if (logger.IsDebugEnabled){this.LogOLEDBDebug(ref pCommand);}
				pCommand.ExecuteNonQuery();
				pCommand.Dispose();
				pCommand = null;
			
				this.ReleaseSavePoint("DeleteGeoFeatureClassPM");

			}
			catch(System.Data.OleDb.OleDbException oleExcp)
			{
				this.RollbackSavePoint("DeleteGeoFeatureClassPM");
				// Failures are reported as FCP_DELETE_ERROR with the same "ErrorCode-Message" text
				// as every other method here.
				throw new GeoException(GeoException.FCP_DELETE_ERROR,oleExcp.ErrorCode.ToString() + "-" +oleExcp.Message,oleExcp);
			}

			// Reached only after a successful delete; the caller still holds the object, now
			// marked Unsaved and Destroyed.
			if (logger.IsDebugEnabled){logger.Debug("...successful");}

			//set the state to new
			pGeoFeatureClassPermission.DBState=GeoObject.GeoObjectDBState.Unsaved;
			//set the state to destroyed
			pGeoFeatureClassPermission.State=GeoObject.GeoObjectState.Destroyed;

			if (logger.IsInfoEnabled) {logger.Info("End Delete:pGeoFeatureClassPermission");}
		}
	}
}
