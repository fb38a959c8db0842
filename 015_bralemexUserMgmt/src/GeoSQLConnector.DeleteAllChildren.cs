/*
 * Deletes, for one parent object, its child rows and the permission or link rows that point at
 * them, with one method for each kind of child. Each method opens a named savepoint, runs one to
 * three parameterized DELETE commands, and releases the savepoint on success. The table and column
 * names come from static fields on the entity classes. Where children have dependent rows, those
 * rows are removed first through an IN subquery on the child table, and the children are removed
 * last. An OleDbException rolls back to the savepoint and is rethrown as a GeoException carrying a
 * code for that kind of delete, plus the provider's error code and message.
 */
using System.Data;
using System.Text;
using System.Data.OleDb;
using System.Diagnostics;
using Npgsql;
using System.Data.SQLite;


namespace bralemex.UserMgmt
{
internal abstract partial class GeoSQLConnector : GeoConnector
{
	/// <summary>
	/// Clears every role of the given application together with the two kinds of rows that
	/// reference those roles, all under one savepoint that is rolled back if any of the three
	/// statements raises an OleDbException.
	/// </summary>
	internal override void DeleteAllApplicationRoles(GeoApplication pGeoApplication)
	{
		if (logger.IsInfoEnabled)
			logger.Info("Start DeleteAllApplicationRoles:GeoApplicationRole");
		try
		{	// delete GeoApplicationProfile_Role
			if (logger.IsDebugEnabled) logger.Debug("Delete GeoApplicationProfile_Role");
			// The savepoint name must match the ReleaseSavePoint and RollbackSavePoint calls
			// further down, and each method in this class uses its own name.
			CreateSavePoint("DeleteGeoApplicationAR");
			IDbCommand cmd = CreateIDBCommand();
			// Removes the profile-to-role links of every role whose application GUID matches. This
			// has to run before the role rows are deleted, because the subquery finds the roles by
			// reading the role table itself.
			cmd.CommandText = new StringBuilder("DELETE FROM ")
				.Append(GeoApplicationProfile.sqlTableApplicationRoles).Append(" WHERE ")
				.Append(GeoApplicationProfile.sqlApplicationRoles_RoleID)
				.Append(" IN ").Append("(SELECT ")
				.Append(GeoObject.sqlGUID).Append(" FROM ")
				.Append(GeoApplicationRole.sqlTable).Append(" WHERE ")
				.Append(GeoApplicationRole.sqlApplicationGUID).Append("=")
				.Append(GetParameterBindingName("P_" + GeoApplicationRole.sqlApplicationGUID)).Append(")")
				.ToString();
			// The parameter name repeats the one passed to GetParameterBindingName above, so the
			// placeholder in the text and the bound value match. The GUID is bound as VarChar with
			// the UUID string length. A null application fails on the GUID read with an exception
			// the OleDbException catch below does not handle.
			cmd.Parameters.Add(CreateIDBParameter("P_" + GeoApplicationRole.sqlApplicationGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplication.GUID));
			if (logger.IsDebugEnabled)
				LogOLEDBDebug(ref cmd);
			cmd.ExecuteNonQuery();
			cmd.Dispose();
			// delete GeoApplicationRole_Accessflag
			if (logger.IsDebugEnabled) logger.Debug("Delete GeoApplicationRole_Accessflag");
			// A new command is made for each statement so the earlier parameter is not carried
			// over. This one removes the access-flag rows of the same roles, again while the roles
			// still exist.
			cmd = CreateIDBCommand();
			cmd.CommandText = new StringBuilder("DELETE FROM ")
				.Append(GeoApplicationRole.sqlTableRoleAccessFlag).Append(" WHERE ")
				.Append(GeoApplicationRole.sqlRoleAccessFlag_Role_ID)
				.Append(" IN ").Append("(SELECT ")
				.Append(GeoObject.sqlGUID).Append(" FROM ")
				.Append(GeoApplicationRole.sqlTable).Append(" WHERE ")
				.Append(GeoApplicationRole.sqlApplicationGUID).Append("=")
				.Append(GetParameterBindingName("P_" + GeoApplicationRole.sqlApplicationGUID)).Append(")")
				.ToString();
			cmd.Parameters.Add(CreateIDBParameter("P_" + GeoApplicationRole.sqlApplicationGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplication.GUID));
			if (logger.IsDebugEnabled)
				LogOLEDBDebug(ref cmd);
			cmd.ExecuteNonQuery();
			cmd.Dispose(); cmd = null;
			// delete GeoApplicationRole
			if (logger.IsDebugEnabled) logger.Debug("Delete GeoApplicationRole");
			// Roles are deleted last. Here the placeholder is named P_GUID, so the parameter added
			// on the next line must use that same name.
			cmd = CreateIDBCommand("DELETE FROM " + GeoApplicationRole.sqlTable + " WHERE " + GeoApplicationRole.sqlApplicationGUID + "=" + GetParameterBindingName("P_GUID"));
			cmd.Parameters.Add(CreateIDBParameter("P_GUID", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplication.GUID));
			if (logger.IsDebugEnabled)
				LogOLEDBDebug(ref cmd);
			cmd.ExecuteNonQuery();
			cmd.Dispose(); cmd = null;
			// Reached only when all three deletes succeeded, and it closes the savepoint opened at
			// the start.
			ReleaseSavePoint("DeleteGeoApplicationAR");
		}
		catch (System.Data.OleDb.OleDbException oleErr) {
			// Undoes the work done since this method's savepoint, then wraps the provider error
			// and keeps the original as the inner exception. Other exception types pass up
			// unchanged without this rollback.
			RollbackSavePoint("DeleteGeoApplicationAR");
			throw new GeoException( GeoException.APR_DELETE_ERROR, 
				oleErr.ErrorCode.ToString() + "-" + oleErr.Message, oleErr);
		} // catch
		// Runs only on success, since the catch always rethrows.
		if (logger.IsDebugEnabled)
			logger.Debug("...successful");
		if (logger.IsInfoEnabled)
			logger.Info("End DeleteAllApplicationRoles:GeoApplicationRole");
	} // DeleteAllApplicationRoles


	/// <summary>
	/// Deletes all permission rows of one template in a single statement of the form DELETE FROM
	/// &lt;permission table&gt; WHERE &lt;template column&gt; = &lt;placeholder&gt;, with the
	/// template GUID bound.
	/// </summary>
	internal override void DeleteAllTemplatePermissions(GeoTemplate pGeoTemplate)
	{
		if (logger.IsInfoEnabled)
			logger.Info("Start DeleteTemplatePermissions:pGeoTemplate");
		try
		{
			CreateSavePoint("DeleteTemplatePermissions");
			IDbCommand cmd = CreateIDBCommand();
			cmd.CommandText = new StringBuilder("DELETE FROM ")
				.Append(GeoTemplatePermission.sqlTable).Append(" WHERE ")
				.Append(GeoTemplatePermission.sqlTemplateGUID)
				.Append(" = ").Append(GetParameterBindingName("P_" + GeoTemplatePermission.sqlTemplateGUID))
				.ToString();
			cmd.Parameters.Add(CreateIDBParameter("P_" + GeoTemplatePermission.sqlTemplateGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoTemplate.GUID));
			if (logger.IsDebugEnabled)
				LogOLEDBDebug(ref cmd);
			cmd.ExecuteNonQuery();
			cmd.Dispose(); cmd = null;
			ReleaseSavePoint("DeleteTemplatePermissions");
		} catch (System.Data.OleDb.OleDbException oleErr) {
			RollbackSavePoint("DeleteTemplatePermissions");
			throw new GeoException( GeoException.TEP_DELETE_ERROR, 
				oleErr.ErrorCode.ToString() + "-" + oleErr.Message, oleErr);
		} // catch
		if (logger.IsDebugEnabled)
			logger.Debug("...successful");
		if (logger.IsInfoEnabled)
 			logger.Info("End DeleteTemplatePermissions:pGeoTemplate");
	} // DeleteAllTemplatePermissions
	
	/// <summary>
	/// Deletes map permission rows matching whichever of map and group are given. A null argument
	/// drops that filter: passing only a group clears that group's permissions on all maps, and
	/// passing two nulls leaves no WHERE clause, so every row of the table is deleted.
	/// </summary>
	internal override void DeleteAllGeoMapPermissions(GeoMap pGeoMap, GeoGroup pGeoGroup)
	{
		if (logger.IsInfoEnabled)
			logger.Info("Start DeleteAllGeoMapPermissions:pGeoMap:pGeoGroup");
		try
		{
			CreateSavePoint("DeleteAllGeoMapPermissions");
			IDbCommand cmd = CreateIDBCommand();
			// The builder collects only the conditions. The DELETE FROM prefix is put in front of
			// them once it is known which filters apply.
			StringBuilder strBld = new StringBuilder();
			if (pGeoMap != null) {
				// The first condition opens the clause with WHERE and a later one is joined with
				// AND. With both set, the text reads WHERE <map column> = <p1> AND <group column>
				// = <p2>.
				if (strBld.Length == 0)	strBld.Append(" WHERE ");
				else strBld.Append(" AND ");
				strBld.Append(GeoMapPermission.sqlMapGUID).Append(" = ")
					.Append(GetParameterBindingName("P_" + GeoMapPermission.sqlMapGUID));
				cmd.Parameters.Add(CreateIDBParameter("P_" + GeoMapPermission.sqlMapGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMap.GUID));
			}
			if (pGeoGroup != null) {
				if (strBld.Length == 0)	strBld.Append(" WHERE ");
				else strBld.Append(" AND ");
				strBld.Append(GeoMapPermission.sqlGroupID).Append(" = ")
					.Append(GetParameterBindingName("P_" + GeoMapPermission.sqlGroupID));
				// The group is matched by its GUID against the group column, under its own
				// parameter name, so both values can be bound to one command.
				cmd.Parameters.Add(CreateIDBParameter("P_" + GeoMapPermission.sqlGroupID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoGroup.GUID));
			}	
			if (logger.IsDebugEnabled)
				LogOLEDBDebug(ref cmd);	
			// Inserts DELETE FROM and the table name at index 0, which yields the full statement.
			// With no filters the statement is just DELETE FROM <table>.
			cmd.CommandText = strBld.Insert(0, "DELETE FROM " + GeoMapPermission.sqlTable).ToString();
			cmd.ExecuteNonQuery();
			cmd.Dispose(); cmd = null;
			ReleaseSavePoint("DeleteAllGeoMapPermissions");
		} catch (System.Data.OleDb.OleDbException oleErr) {
			RollbackSavePoint("DeleteAllGeoMapPermissions");
			throw new GeoException( GeoException.MP_DELETE_ERROR, 
				oleErr.ErrorCode.ToString() + "-" + oleErr.Message, oleErr);
		} // catch
		if (logger.IsDebugEnabled)
			logger.Debug("...successful");
		if (logger.IsInfoEnabled)
 			logger.Info("End DeleteAllGeoMapPermissions:pGeoMap:pGeoGroup");
	} // DeleteAllGeoMapPermissions
	
	/// <summary>
	/// Follows the same scheme as DeleteAllGeoMapPermissions, but on the layer permission table,
	/// filtering by layer GUID, group GUID or both. Two nulls delete all layer permission rows.
	/// </summary>
	internal override void DeleteAllLayerPermissions(GeoLayer pGeoLayer, GeoGroup pGeoGroup)
	{
		if (logger.IsInfoEnabled)
			logger.Info("Start DeleteTemplatePermissions:pGeoLayer:pGeoGroup");
		try
		{
			CreateSavePoint("DeleteAllLayerPermissions");
			IDbCommand cmd = CreateIDBCommand();
			StringBuilder strBld = new StringBuilder();
			if (pGeoLayer != null) {
				// The layer condition is always the first one added, so it always starts the
				// clause with WHERE.
				if (strBld.Length == 0)	strBld.Append(" WHERE ");
				else strBld.Append(" AND ");
				strBld.Append(GeoLayerPermission.sqlLayerGUID).Append(" = ")
					.Append(GetParameterBindingName("P_" + GeoLayerPermission.sqlLayerGUID));
				cmd.Parameters.Add(CreateIDBParameter("P_" + GeoLayerPermission.sqlLayerGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoLayer.GUID));
			}
			if (pGeoGroup != null) {
				if (strBld.Length == 0)	strBld.Append(" WHERE ");
				else strBld.Append(" AND ");
				strBld.Append(GeoLayerPermission.sqlGroupID).Append(" = ")
					.Append(GetParameterBindingName("P_" + GeoLayerPermission.sqlGroupID));
				cmd.Parameters.Add(CreateIDBParameter("P_" + GeoLayerPermission.sqlGroupID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoGroup.GUID));
			}	
			if (logger.IsDebugEnabled)
				LogOLEDBDebug(ref cmd);		
			// Prefixes DELETE FROM and the layer permission table, so a layer-and-group call
			// becomes DELETE FROM <table> WHERE <layer column> = <p1> AND <group column> = <p2>.
			cmd.CommandText = strBld.Insert(0, "DELETE FROM " + GeoLayerPermission.sqlTable).ToString();
			cmd.ExecuteNonQuery();
			cmd.Dispose(); cmd = null;
			ReleaseSavePoint("DeleteAllLayerPermissions");
		} catch (System.Data.OleDb.OleDbException oleErr) {
			RollbackSavePoint("DeleteAllLayerPermissions");
			throw new GeoException( GeoException.LP_DELETE_ERROR, 
				oleErr.ErrorCode.ToString() + "-" + oleErr.Message, oleErr);
		} // catch
		if (logger.IsDebugEnabled)
			logger.Debug("...successful");
		if (logger.IsInfoEnabled)
 			logger.Info("End DeleteAllLayerPermissions:pGeoLayer:pGeoGroup");
	} // DeleteAllLayerPermissions
	
	/// <summary>
	/// Removes every field of a feature class together with the fields' permissions. The
	/// permissions go first, because their subquery selects the field GUIDs from the field table.
	/// </summary>
	internal override void DeleteAllFields(GeoFeatureClass pGeoFeatureClass)
	{
		if (logger.IsInfoEnabled)
			logger.Info("Start DeleteAllFields:pGeoFeatureClass");
		try
		{
			CreateSavePoint("DeleteAllFields");
			IDbCommand cmd = CreateIDBCommand();
			// Selects the permission rows through the GUIDs of all fields whose feature-class
			// column equals the bound feature class GUID.
			cmd.CommandText = new StringBuilder("DELETE FROM ")
				.Append(GeoFieldPermission.sqlTable).Append(" WHERE ")
				.Append(GeoFieldPermission.sqlFieldGUID)
				.Append(" IN ").Append("(SELECT ")
				.Append(GeoObject.sqlGUID).Append(" FROM ")
				.Append(GeoField.sqlTable).Append(" WHERE ")
				.Append(GeoField.sqlFeatureClass).Append(" = ")
				.Append(GetParameterBindingName("P_" + GeoField.sqlFeatureClass)).Append(")")
				.ToString();
			cmd.Parameters.Add(CreateIDBParameter("P_" + GeoField.sqlFeatureClass, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoFeatureClass.GUID));
			if (logger.IsDebugEnabled)
				LogOLEDBDebug(ref cmd);		
			cmd.ExecuteNonQuery();
			// The second statement gets a new command with a parameter of the same name, and the
			// feature class GUID is bound again.
			cmd = CreateIDBCommand();
			cmd.CommandText = new StringBuilder("DELETE FROM ")
				.Append(GeoField.sqlTable).Append(" WHERE ")
				.Append(GeoField.sqlFeatureClass)
				.Append(" = ").Append(GetParameterBindingName("P_" + GeoField.sqlFeatureClass))
				.ToString();
			cmd.Parameters.Add(CreateIDBParameter("P_" + GeoField.sqlFeatureClass, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoFeatureClass.GUID));
			if (logger.IsDebugEnabled)
				LogOLEDBDebug(ref cmd);		
			cmd.ExecuteNonQuery();
			cmd.Dispose(); cmd = null;
			ReleaseSavePoint("DeleteAllFields");
		} catch (System.Data.OleDb.OleDbException oleErr) {
			RollbackSavePoint("DeleteAllFields");
			throw new GeoException( GeoException.TEP_DELETE_ERROR, 
				oleErr.ErrorCode.ToString() + "-" + oleErr.Message, oleErr);
		} // catch
		if (logger.IsDebugEnabled)
			logger.Debug("...successful");
		if (logger.IsInfoEnabled)
 			logger.Info("End DeleteAllFields:pGeoFeatureClass");
	} // DeleteAllFields

	/// <summary>
	/// Deletes all map views of a project. It first removes the map view permissions found through
	/// the project's map views, then the map views themselves.
	/// </summary>
	internal override void DeleteAllMapViews(GeoProject pGeoProject)
	{
		if (logger.IsInfoEnabled)
			logger.Info("Start DeleteAllMapViews:pGeoProject");
		try
		{
			CreateSavePoint("DeleteAllMapViews");
			IDbCommand cmd = CreateIDBCommand();
			// The subquery reads the map view table, so it must run while those map views still
			// exist.
			cmd.CommandText = new StringBuilder("DELETE FROM ")
				.Append(GeoMapViewPermission.sqlTable).Append(" WHERE ")
				.Append(GeoMapViewPermission.sqlMapViewGUID)
				.Append(" IN ").Append("(SELECT ")
				.Append(GeoObject.sqlGUID).Append(" FROM ")
				.Append(GeoMapView.sqlTable).Append(" WHERE ")
				.Append(GeoMapView.sqlProjectGUID).Append(" = ")
				.Append(GetParameterBindingName("P_" + GeoMapView.sqlProjectGUID)).Append(")")
				.ToString();
			cmd.Parameters.Add(CreateIDBParameter("P_" + GeoMapView.sqlProjectGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoProject.GUID));
			if (logger.IsDebugEnabled)
				LogOLEDBDebug(ref cmd);		
			cmd.ExecuteNonQuery();
			// Deletes the map views themselves by project GUID, which is bound again on the new
			// command.
			cmd = CreateIDBCommand();
			cmd.CommandText = new StringBuilder("DELETE FROM ")
				.Append(GeoMapView.sqlTable).Append(" WHERE ")
				.Append(GeoMapView.sqlProjectGUID)
				.Append(" = ").Append(GetParameterBindingName("P_" + GeoMapView.sqlProjectGUID))
				.ToString();
			cmd.Parameters.Add(CreateIDBParameter("P_" + GeoMapView.sqlProjectGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoProject.GUID));
			if (logger.IsDebugEnabled)
				LogOLEDBDebug(ref cmd);		
			cmd.ExecuteNonQuery();
			cmd.Dispose(); cmd = null;
			ReleaseSavePoint("DeleteAllMapViews");
		} catch (System.Data.OleDb.OleDbException oleErr) {
			RollbackSavePoint("DeleteAllMapViews");
			throw new GeoException( GeoException.MV_DELETE_ERROR, 
				oleErr.ErrorCode.ToString() + "-" + oleErr.Message, oleErr);
		} // catch
		if (logger.IsDebugEnabled)
			logger.Debug("...successful");
		if (logger.IsInfoEnabled)
 			logger.Info("End DeleteAllMapViews:pGeoProject");
	} // DeleteAllMapViews

	/// <summary>
	/// For one map, deletes the permissions of its layers, then the layers. These are the same rows
	/// DeleteAllLayerPermissions removes for a single layer, here selected by map.
	/// </summary>
	internal override void DeleteAllLayers(GeoMap pGeoMap)
	{
		if (logger.IsInfoEnabled)
			logger.Info("Start DeleteAllLayers:pGeoMap");
		try
		{
			CreateSavePoint("DeleteAllLayers");
			IDbCommand cmd = CreateIDBCommand();
			// Picks every layer permission whose layer belongs to the bound map GUID, before the
			// layer rows it depends on are deleted.
			cmd.CommandText = new StringBuilder("DELETE FROM ")
				.Append(GeoLayerPermission.sqlTable).Append(" WHERE ")
				.Append(GeoLayerPermission.sqlLayerGUID)
				.Append(" IN ").Append("(SELECT ")
				.Append(GeoObject.sqlGUID).Append(" FROM ")
				.Append(GeoLayer.sqlTable).Append(" WHERE ")
				.Append(GeoLayer.sqlMapGUID).Append(" = ")
				.Append(GetParameterBindingName("P_" + GeoLayer.sqlMapGUID)).Append(")")
				.ToString();
			cmd.Parameters.Add(CreateIDBParameter("P_" + GeoLayer.sqlMapGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMap.GUID));
			if (logger.IsDebugEnabled)
				LogOLEDBDebug(ref cmd);		
			cmd.ExecuteNonQuery();
			// Removes the map's layers once nothing in the permission table refers to them any
			// more.
			cmd = CreateIDBCommand();
			cmd.CommandText = new StringBuilder("DELETE FROM ")
				.Append(GeoLayer.sqlTable).Append(" WHERE ")
				.Append(GeoLayer.sqlMapGUID)
				.Append(" = ").Append(GetParameterBindingName("P_" + GeoLayer.sqlMapGUID))
				.ToString();
			cmd.Parameters.Add(CreateIDBParameter("P_" + GeoLayer.sqlMapGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMap.GUID));
			if (logger.IsDebugEnabled)
				LogOLEDBDebug(ref cmd);		
			cmd.ExecuteNonQuery();
			cmd.Dispose(); cmd = null;
			ReleaseSavePoint("DeleteAllLayers");
		} catch (System.Data.OleDb.OleDbException oleErr) {
			RollbackSavePoint("DeleteAllLayers");
			throw new GeoException( GeoException.L_DELETE_ERROR, 
				oleErr.ErrorCode.ToString() + "-" + oleErr.Message, oleErr);
		} // catch
		if (logger.IsDebugEnabled)
			logger.Debug("...successful");
		if (logger.IsInfoEnabled)
 			logger.Info("End DeleteAllLayers:pGeoMap");
	} // DeleteAllLayers

	/// <summary>
	/// For one project, deletes the permissions of its base maps, then the base maps themselves,
	/// under one savepoint.
	/// </summary>
	internal override void DeleteAllBaseMaps(GeoProject pGeoProject)
	{
		if (logger.IsInfoEnabled)
			logger.Info("Start DeleteAllBaseMaps:pGeoProject");
		try
		{
			CreateSavePoint("DeleteAllBaseMaps");
			IDbCommand cmd = CreateIDBCommand();
			// The IN subquery collects the GUIDs of the project's base maps, so their permission
			// rows can go first.
			cmd.CommandText = new StringBuilder("DELETE FROM ")
				.Append(GeoBaseMapPermission.sqlTable).Append(" WHERE ")
				.Append(GeoBaseMapPermission.sqlBaseMapGUID)
				.Append(" IN ").Append("(SELECT ")
				.Append(GeoObject.sqlGUID).Append(" FROM ")
				.Append(GeoBaseMap.sqlTable).Append(" WHERE ")
				.Append(GeoBaseMap.sqlProjectGUID).Append(" = ")
				.Append(GetParameterBindingName("P_" + GeoBaseMap.sqlProjectGUID)).Append(")")
				.ToString();
			cmd.Parameters.Add(CreateIDBParameter("P_" + GeoBaseMap.sqlProjectGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoProject.GUID));
			if (logger.IsDebugEnabled)
				LogOLEDBDebug(ref cmd);		
			cmd.ExecuteNonQuery();
			// Deletes the base maps by project GUID, which is bound to a fresh command under the
			// same parameter name.
			cmd = CreateIDBCommand();
			cmd.CommandText = new StringBuilder("DELETE FROM ")
				.Append(GeoBaseMap.sqlTable).Append(" WHERE ")
				.Append(GeoBaseMap.sqlProjectGUID)
				.Append(" = ").Append(GetParameterBindingName("P_" + GeoBaseMap.sqlProjectGUID))
				.ToString();
			cmd.Parameters.Add(CreateIDBParameter("P_" + GeoBaseMap.sqlProjectGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoProject.GUID));
			if (logger.IsDebugEnabled)
				LogOLEDBDebug(ref cmd);		
			cmd.ExecuteNonQuery();
			cmd.Dispose(); cmd = null;
			ReleaseSavePoint("DeleteAllBaseMaps");
		} catch (System.Data.OleDb.OleDbException oleErr) {
			RollbackSavePoint("DeleteAllBaseMaps");
			// A failure in either statement rolls both back to the savepoint and surfaces with the
			// base-map delete code.
			throw new GeoException( GeoException.BM_DELETE_ERROR, 
				oleErr.ErrorCode.ToString() + "-" + oleErr.Message, oleErr);
		} // catch
		if (logger.IsDebugEnabled)
			logger.Debug("...successful");
		if (logger.IsInfoEnabled)
 			logger.Info("End DeleteAllBaseMaps:pGeoProject");
	} // DeleteAllBaseMaps

}
}
