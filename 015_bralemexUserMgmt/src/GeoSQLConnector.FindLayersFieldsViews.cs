using System;
using System.Data;
using System.Data.OleDb;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using log4net;
namespace bralemex.UserMgmt
{
	/// <summary>
	/// GeoSQLConnector is an abstract class for ADO.NET specific connection Providers
	/// </summary>
	internal abstract partial class GeoSQLConnector : GeoConnector
	{
		#region FindGeoFilters
		/// <summary>
		/// Search for GeoFilters maintained in the database
		/// </summary>
		/// <param name="pFilterName">The GeoFilter Name to search for.</param>
		/// <param name="pFilterType">The GeoFilter type to search for.</param>
		/// <param name="pGUID">The GeoFilter GUID to search for.</param>
		/// <returns>Dictionary of GeoFilter objects</returns>
		internal override IDictionary<string, GeoFilter> FindGeoFilter(string pFilterName, GeoFilterType pFilterType, string pGUID)
		{
         if (logger.IsInfoEnabled) logger.Info("Start FindGeoFilters");
         // The result is keyed by filter GUID. Add throws ArgumentException if two rows share a
         // GUID, and the OleDbException handler below does not catch that.
         IDictionary<string, GeoFilter> filters = new System.Collections.Generic.Dictionary<String, GeoFilter>(5);
			try
			{
            IDbCommand cmd = this.CreateIDBCommand();
            // The column order here fixes the reader ordinals used below: 0 GUID, 1 name, 2 type,
            // 3 to 6 the extent columns, 7 the where clause. Changing this order means changing
            // every GetXxx index in the loop.
            StringBuilder statement = new StringBuilder("SELECT ").Append(GeoObject.sqlGUID).Append(",").Append(GeoFilter.sqlFilterName).Append(",").Append(GeoFilter.sqlFilterType).Append(",");
            statement.Append(GeoExtentFilter.sqlMinX).Append( ",").Append(GeoExtentFilter.sqlMaxX).Append(",").Append(GeoExtentFilter.sqlMinY).Append(",").Append(GeoExtentFilter.sqlMaxY).Append(",");
            statement.Append(GeoQueryFilter.sqlWhereClause);
            statement.Append(" FROM ").Append(GeoFilter.sqlTable);

            // Conditions are collected without a leading keyword so that " WHERE " is added only
            // when at least one condition exists. With all defaults the whole table is read.
            StringBuilder whereClause = new StringBuilder("");

				//--filter codition: GeoFilter.FilterType
				if    (pFilterType!=GeoFilterType.All)
            {
               switch (pFilterType)
               {
                  case GeoFilterType.QueryFilter: 
                  {
                     // Each condition starts with a space, and " AND" is put before it only when a
                     // condition already exists. That keeps the first condition free of a leading
                     // AND.
                     if (whereClause.Length > 0) whereClause.Append(" AND");
                     whereClause.Append(" ").Append(GeoFilter.sqlFilterType).Append(" = ").Append(GetParameterBindingName("P_" + GeoFilter.sqlFilterType));
                     // The type column holds a one-character code: "Q" for query, "E" for extent
                     // and "S" for spatial. The same codes are checked when rows are turned into
                     // objects.
                     cmd.Parameters.Add(CreateIDBParameter("P_" + GeoFilter.sqlFilterType, OleDbType.VarChar, 1,"Q")); 
                     break;
                  }
                  case GeoFilterType.ExtentFilter: 
                  {
                     if (whereClause.Length > 0) whereClause.Append(" AND");
                     whereClause.Append(" ").Append(GeoFilter.sqlFilterType).Append(" = ").Append(GetParameterBindingName("P_" + GeoFilter.sqlFilterType));
                     cmd.Parameters.Add(CreateIDBParameter("P_" + GeoFilter.sqlFilterType, OleDbType.VarChar, 1, "E")); 
                     break;
                  }
                  case GeoFilterType.SpatialFilter: 
                  {
                     if (whereClause.Length > 0) whereClause.Append(" AND");
                     whereClause.Append(" ").Append(GeoFilter.sqlFilterType).Append(" = ").Append(GetParameterBindingName("P_" + GeoFilter.sqlFilterType));
                     cmd.Parameters.Add(CreateIDBParameter("P_" + GeoFilter.sqlFilterType, OleDbType.VarChar, 1, "S")); 
                     break;
                  }
               }
            }

				//--filter condition: GeoFilter.FilterName
				if (pFilterName != null && !pFilterName.Equals("") && !pFilterName.Equals("*"))
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoFilter.sqlFilterName).Append(" like ").Append(GetParameterBindingName("P_" + GeoFilter.sqlFilterName));
               // The placeholder and its parameter are added in the same step, so the order in the
               // text and the order in the collection stay aligned. Providers that bind by
               // position depend on this.
               cmd.Parameters.Add(CreateIDBParameter("P_" + GeoFilter.sqlFilterName, OleDbType.VarChar, 64, pFilterName, true));
            }
				//--filter condition: GeoFilter.GUID
				if (pGUID != null && !pGUID.Equals("") && !pGUID.Equals("*"))
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoObject.sqlGUID).Append(" = ").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
               // 36 is the length of a GUID in its hyphenated text form, for example 8-4-4-4-12
               // characters plus 4 hyphens.
               cmd.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
            }

            if (whereClause.Length > 0)
               cmd.CommandText = statement.Append(" WHERE ").Append(whereClause).ToString();
            else
               cmd.CommandText = statement.ToString();
            
            if (logger.IsDebugEnabled) logger.Debug("SQL: " + cmd.CommandText);

				//-- get the GeoFilters from database
				string tFilterGUID = "";
				string tFilterName   = "";
				string tFilterType = "";
				string tWhereClause = "";
				double minX = 0;
				double maxX = 0;
				double minY = 0;
				double maxY = 0;
				// The reader is closed only after the loop ends normally.
				IDataReader resultSet = cmd.ExecuteReader();
				GeoFilter filter;
				while (resultSet.Read())
				{	
					// Null text columns become "", so the filter constructors never receive null
					// strings.
					tFilterGUID = resultSet.IsDBNull(0) ? "" : resultSet.GetString(0);		//returns the column as String
					tFilterName	= resultSet.IsDBNull(1) ? "" : resultSet.GetString(1);
               tFilterType = resultSet.IsDBNull(2) ? "" : resultSet.GetString(2);
               tWhereClause = resultSet.IsDBNull(7) ? "" : resultSet.GetString(7);
               // The provider may return numeric columns either as Double or as Decimal, so the
               // runtime type is tested before reading. A null value comes back as DBNull, which
               // is not Double, so it reaches the else branch, where IsDBNull yields 0.
               if (resultSet.GetValue(3).GetType() == System.Type.GetType("System.Double"))
						minX = resultSet.IsDBNull(3) ? 0 : resultSet.GetDouble(3);
					else
                  minX = resultSet.IsDBNull(3) ? 0 : (double)resultSet.GetDecimal(3);
               if (resultSet.GetValue(5).GetType() == System.Type.GetType("System.Double"))
						maxX = resultSet.IsDBNull(5) ? 0 : resultSet.GetDouble(5);
					else
                  maxX = resultSet.IsDBNull(5) ? 0 : (double)resultSet.GetDecimal(5);
               if (resultSet.GetValue(4).GetType() == System.Type.GetType("System.Double"))
						minY = resultSet.IsDBNull(4) ? 0 : resultSet.GetDouble(4);
					else
                  minY = resultSet.IsDBNull(4) ? 0 : (double)resultSet.GetDecimal(4);
               if (resultSet.GetValue(6).GetType() == System.Type.GetType("System.Double"))
						maxY = resultSet.IsDBNull(6) ? 0 : resultSet.GetDouble(6);
					else
                  maxY = resultSet.IsDBNull(6) ? 0 : (double)resultSet.GetDecimal(6);

					// Only query and extent filters become objects. A query filter also carries
					// the where-clause text, while an extent filter uses only the four bounds.
					if(tFilterType.Equals("Q"))
					{
                  GeoQueryFilter queryFilter = new GeoQueryFilter(this.mUserMgmt,tFilterGUID, tFilterName,tWhereClause,minX, minY, maxX, maxY);
                  filters.Add(tFilterGUID, queryFilter);
					}
					else if(tFilterType.Equals("E"))
					{
                  GeoExtentFilter extentFilter = new GeoExtentFilter(this.mUserMgmt,tFilterGUID, tFilterName, minX, minY, maxX, maxY);
                  filters.Add(tFilterGUID, extentFilter);
					}
               else if (!tFilterType.Equals("S") && logger.IsErrorEnabled) logger.Error("Unknown FilterType");
				}
				//-- Clean up
				resultSet.Close();
				resultSet.Dispose();
				resultSet = null;
				cmd.Dispose();
				cmd = null;
			}
			catch (OleDbException E)
			{
            // Only OleDbException is wrapped, with its error code added before the message. Other
            // exceptions, including duplicate-key errors from the dictionary, pass through
            // unchanged.
            throw new GeoException(GeoException.F_SEARCH_ERROR, E.ErrorCode.ToString() + "-" + E.Message, E);
			}
            // Both summary lines are written through Debug, so with only Info enabled the check
            // passes but log4net drops the lines.
            if (logger.IsDebugEnabled || logger.IsInfoEnabled)
            {
               logger.Debug("return Array of " + filters.Count.ToString() + " GeoFilter(s)");
               logger.Debug("End FindGeoFilters");
            }
            return filters;
		}//FindGeoFilters()
		#endregion

		#region FindGeoMapViews
		/// <summary>
		/// Searches for GeoMapViews maintained in the database.
		/// </summary>
		/// <param name="pGeoProject">The GeoProject reference to search for.</param>
		/// <param name="pSearchName">The GeoMapView Name to search for. Search allows wilcards "*" and "?" (no regular expressions).</param>
		/// <param name="pSearchDescription">The GeoMapView Description to search for. Search allows wilcards "*" and "?" (no regular expressions).</param>
		/// <param name="pGUID">The GeoMapView GUID to search for.</param>
		/// <param name="pGroup">The GeoGroup that has permission on GeoMapViews to search for.</param>
		/// <param name="pWhereGeoPermissionforGroupExists">true: search for GeoMapViews that belongs to GeoGroup. false: search for GeoMapViews that do not belong to GeoGroup.</param>
		/// <returns>
		/// Dictionary of GeoMapViews matching the search condition
		/// </returns>
		internal override IDictionary<string, GeoMapView> FindGeoMapViews(GeoProject pGeoProject, string pSearchName, string pSearchDescription, string pGUID, GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)
		{
         if (logger.IsInfoEnabled) logger.Info("Start FindGeoMapViews");
         // Map views are keyed by GUID. A duplicate GUID in the rows makes Add throw
         // ArgumentException.
         IDictionary<string,GeoMapView> tRC = new System.Collections.Generic.Dictionary<string,GeoMapView>();

			if(logger.IsDebugEnabled) 
			{
				if(pGeoProject == null)
					logger.Debug("pGeoProject: <null>");
				else
					logger.Debug("pGeoProject: " + pGeoProject.GUID + "/" + pGeoProject.Name);
				logger.Debug("SearchName: " + pSearchName);
				logger.Debug("SearchDescription: " + pSearchDescription);
				logger.Debug("GUID: " + pGUID);
			}
			
			try
			{	
            //--Get the database connection that this method will use to obtain the results from.
				IDbCommand dbCommand = this.CreateIDBCommand();
            // Reader ordinals used below: 0 GUID, 1 name, 2 description, 3 project GUID.
            StringBuilder cmdText = new StringBuilder("SELECT ").Append(GeoObject.sqlGUID).Append(",").Append(GeoMapView.sqlName).Append(",").Append(GeoMapView.sqlDescription).Append(",").Append(GeoMapView.sqlProjectGUID).Append(" FROM ").Append(GeoMapView.sqlTable);

            StringBuilder whereClause = new StringBuilder("");
            //--Set the Search Name.
				if(pSearchName != null && !pSearchName.Equals("") && !pSearchName.Equals("*"))
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoMapView.sqlName).Append(" like ").Append(GetParameterBindingName("P1"));
               dbCommand.Parameters.Add(CreateIDBParameter("P1", OleDbType.VarChar, 256, pSearchName, true));
            }
				//--Set the Search Description.
				if(pSearchDescription != null && !pSearchDescription.Equals("") && !pSearchDescription.Equals("*"))
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoMapView.sqlDescription).Append(" like ").Append(GetParameterBindingName("P2"));
               dbCommand.Parameters.Add(CreateIDBParameter("P2", OleDbType.VarChar, 255, pSearchDescription, true));
            }
				//-- Set the GeoMapView's GUID.
				if(pGUID != null && !pGUID.Equals(""))
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoObject.sqlGUID).Append(" = ").Append(GetParameterBindingName("P3"));
               dbCommand.Parameters.Add(CreateIDBParameter("P3", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
            }
				//-- Set the GeoProject whose GeoMapViews need to be searched.
				if(pGeoProject != null)
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoMapView.sqlProjectGUID).Append(" = ").Append(GetParameterBindingName("P5"));
               dbCommand.Parameters.Add(CreateIDBParameter("P5", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoProject.GUID));
            }
				//-- GeoGroup will be searched for GeoMapViews
				if(pGroup != null)
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoObject.sqlGUID).Append(pWhereGeoPermissionforGroupExists ? " IN " : " NOT IN ")
               .Append("(SELECT ").Append(GeoMapViewPermission.sqlMapViewGUID).Append(" FROM ").Append(GeoMapViewPermission.sqlTable)
               .Append(" WHERE ").Append(GeoMapViewPermission.sqlGroupID).Append(" = ").Append(GetParameterBindingName("P6"))
               .Append(")");
               // The group parameter is added after all other parameters, in the same order its
               // placeholder appears in the text.
               dbCommand.Parameters.Add(CreateIDBParameter("P6", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGroup.GUID));
            }

            // Without any condition every map view in the table is returned.
            if (whereClause.Length == 0)
               dbCommand.CommandText = cmdText.ToString();
            else
               dbCommand.CommandText = cmdText.Append(" WHERE ").Append(whereClause).ToString();

            if (logger.IsDebugEnabled) logger.Debug("SQL: " + dbCommand.CommandText);

				//-- Get the GeoMapViews from Database
				//-------------------------------------
				string tGUID = "";
				string tName = "";
				string tDescription = "";
				string tAssocGUID = "";
				IDataReader resultSet = dbCommand.ExecuteReader();
				while(resultSet.Read())
				{	
               if (logger.IsDebugEnabled) logger.Debug("found another GeoMapView");
					// Null columns become "", so a view with a null project GUID is built with an
					// empty project reference.
					tGUID				= resultSet.IsDBNull(0) ? "" : resultSet.GetString(0);		//returns the column as String
					tName				= resultSet.IsDBNull(1) ? "" : resultSet.GetString(1);
					tDescription = resultSet.IsDBNull(2) ? "" : resultSet.GetString(2);
					tAssocGUID	= resultSet.IsDBNull(3) ? "" : resultSet.GetString(3);
					// The project GUID comes before the view's own GUID in this constructor's
					// argument order.
					GeoMapView tMapView = new GeoMapView(this.mUserMgmt, tAssocGUID, tGUID, tName, tDescription);
					//-- Add GeoMapView to list ----
               tRC.Add( tMapView.GUID ,tMapView);
					//------------------------------
				}//while(resultSet.read()... 
				//-- Clean up
				resultSet.Close();
				resultSet.Dispose();
				resultSet = null;
				dbCommand.Dispose();
				dbCommand = null;
			}
			catch (OleDbException E)
			{
            // Only provider errors are mapped to MV_SEARCH_ERROR. Other exceptions pass through
            // unchanged.
            throw new GeoException(GeoException.MV_SEARCH_ERROR, E.ErrorCode.ToString() + "-" + E.Message, E);
			}
         if (logger.IsDebugEnabled || logger.IsInfoEnabled)
         {
            logger.Debug("return Array of " + tRC.Count.ToString() + " GeoMapView(s)");
            logger.Debug("End FindGeoMapViews");
         }
         return tRC;
		}//FindGeoMapViews()
		#endregion

		#region FindGeoBaseMaps
		/// <summary>
		/// Searches for GeoBaseMaps maintained in the database. 
		/// </summary>
		/// <param name="pGeoProject">The GeoProject reference to search for.</param>
		/// <param name="pSearchName">The GeoBaseMap Name to search for. Search allows wilcards "*" and "?" (no regular expressions).</param>
		/// <param name="pSearchDescription">The GeoBaseMap Description to search for. Search allows wilcards "*" and "?" (no regular expressions).</param>
		/// <param name="pGUID">The GeoBaseMap GUID to search for.</param>
		/// <param name="pGroup">The GeoGroup that has permission on GeoBaseMaps to search for.</param>
		/// <param name="pWhereGeoPermissionforGroupExists">true: search for GeoBaseMaps that belongs to GeoGroup. false: search for GeoBaseMaps that do not belong to GeoGroup.</param>
		/// <returns>
		/// Dictionary of GeoBaseMaps matching the search condition
		/// </returns>
		internal override IDictionary<string, GeoBaseMap> FindGeoBaseMaps(GeoProject pGeoProject, string pSearchName, string pSearchDescription, string pGUID, GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)
		{
         if (logger.IsInfoEnabled) logger.Info("Start FindGeoBaseMaps");
         // The capacity of 5 is only the starting size, and the dictionary grows as rows are
         // added.
         IDictionary<string,GeoBaseMap> tRC = new System.Collections.Generic.Dictionary<string,GeoBaseMap>(5);

			if(logger.IsDebugEnabled) 
			{
				if(pGeoProject == null)
					logger.Debug("pGeoProject: <null>");
				else
					logger.Debug("pGeoProject: " + pGeoProject.GUID + "/" + pGeoProject.Name);
				logger.Debug("SearchName: " + pSearchName);
				logger.Debug("SearchDescription: " + pSearchDescription);
				logger.Debug("GUID: " + pGUID);
			}
			
			try
			{	
				//--Get the database connection that this method will use to obtain the results from.
				IDbCommand dbCommand = this.CreateIDBCommand();
            // Reader ordinals used below: 0 GUID, 1 name, 2 description, 3 project GUID.
            StringBuilder cmdText = new StringBuilder("SELECT ").Append(GeoObject.sqlGUID).Append(",").Append(GeoBaseMap.sqlName).Append(",").Append(GeoBaseMap.sqlDescription).Append(",")
               .Append(GeoBaseMap.sqlProjectGUID).Append(" FROM ").Append(GeoBaseMap.sqlTable);

            StringBuilder whereClause = new StringBuilder("");
				//--Set the Search Name.
				if(pSearchName != null && !pSearchName.Equals("") && !pSearchName.Equals("*"))
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoBaseMap.sqlName).Append(" like ").Append(GetParameterBindingName("P1"));
               dbCommand.Parameters.Add(CreateIDBParameter("P1", OleDbType.VarChar, 256, pSearchName, true));
            }
				//--Set the Search Description.
				if(pSearchDescription != null && !pSearchDescription.Equals("") && !pSearchDescription.Equals("*"))
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoBaseMap.sqlDescription).Append(" like ").Append(GetParameterBindingName("P2"));
               dbCommand.Parameters.Add(CreateIDBParameter("P2", OleDbType.VarChar, 255, pSearchDescription, true));
            }
				//-- Set the GeoBaseMap's GUID.
				if(pGUID != null && !pGUID.Equals(""))
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoObject.sqlGUID).Append(" = ").Append(GetParameterBindingName("P3"));
               dbCommand.Parameters.Add(CreateIDBParameter("P3", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
            }
				//-- Set the GeoProject whose GeoBaseMaps need to be searched.
				if(pGeoProject != null)
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoBaseMap.sqlProjectGUID).Append(" = ").Append(GetParameterBindingName("P5"));
               dbCommand.Parameters.Add(CreateIDBParameter("P5", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoProject.GUID));
            }
				//-- GeoGroup will be searched for GeoBaseMaps
				if(pGroup != null)
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoObject.sqlGUID).Append(pWhereGeoPermissionforGroupExists ? " IN " : " NOT IN ")
               .Append("(SELECT ").Append(GeoBaseMapPermission.sqlBaseMapGUID).Append(" FROM ").Append(GeoBaseMapPermission.sqlTable)
               .Append(" WHERE ").Append(GeoBaseMapPermission.sqlGroupID).Append(" = ").Append(GetParameterBindingName("P6"))
               .Append(")");
               dbCommand.Parameters.Add(CreateIDBParameter("P6", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGroup.GUID));
            }

            if (whereClause.Length == 0)
               dbCommand.CommandText = cmdText.ToString();
            else
               dbCommand.CommandText = cmdText.Append(" WHERE ").Append(whereClause).ToString();

            if (logger.IsDebugEnabled) logger.Debug("SQL: " + dbCommand.CommandText);

				//-- Get the GeoBaseMaps from Database
				//-------------------------------------
				string tGUID = "";
				string tName = "";
				string tDescription = "";
				string tAssocGUID = "";
				IDataReader resultSet = dbCommand.ExecuteReader();
				while(resultSet.Read())
				{	
              if (logger.IsDebugEnabled) logger.Debug("found another GeoMapView");
					tGUID				= resultSet.IsDBNull(0) ? "" : resultSet.GetString(0);		//returns the column as String
					tName				= resultSet.IsDBNull(1) ? "" : resultSet.GetString(1);
					tDescription = resultSet.IsDBNull(2) ? "" : resultSet.GetString(2);
					tAssocGUID	= resultSet.IsDBNull(3) ? "" : resultSet.GetString(3);
					// The project GUID is passed before the base map's own GUID.
					GeoBaseMap tMapView = new GeoBaseMap(this.mUserMgmt, tAssocGUID, tGUID, tName, tDescription);
					//-- Add GeoBaseMap to list ----
               tRC.Add( tMapView.GUID ,tMapView);
					//------------------------------
				}//while(resultSet.read()... 
				//-- Clean up
				resultSet.Close();
				resultSet.Dispose();
				resultSet = null;
				dbCommand.Dispose();
				dbCommand = null;
			}
			catch (OleDbException E)
			{
            // Provider errors become BM_SEARCH_ERROR, carrying the provider error code and
            // message.
            throw new GeoException(GeoException.BM_SEARCH_ERROR, E.ErrorCode.ToString() + "-" + E.Message, E);
			}
         if (logger.IsDebugEnabled || logger.IsInfoEnabled)
         {
            logger.Debug("return Array of " + tRC.Count.ToString() + " GeoBaseMap(s)");
            logger.Debug("End FindGeoBaseMaps");
         }
         return tRC;
		}//FindGeoBaseMaps()
		#endregion

		#region FindGeoLayers
		/// <summary>
		/// Searches for GeoLayers maintained in the database. 
		/// </summary>
		/// <param name="pGeoMap">The GeoMap reference to search for.</param>
		/// <param name="pSearchName">The GeoLayer Name to search for. Search allows wilcards "*" and "?" (no regular expressions).</param>
		/// <param name="pSearchDescription">The GeoLayer Description to search for. Search allows wilcards "*" and "?" (no regular expressions).</param>
		/// <param name="pGUID">The GeoLayer GUID to search for.</param>
		/// <param name="pFeatureClassGUID">The GeoLayer's source FeatureClass GUID to search for.</param>
		/// <param name="pSearchIndex">The GeoLayer Index to search for.</param>
		/// <param name="pGeoGroup">The GeoGroup that has permission on GeoLayers to search for.</param>
		/// <param name="pWhereGeoPermissionforGroupExists">
		/// true: search for GeoLayers that belongs to GeoGroup. 
		/// false: search for GeoLayers that do not belong to GeoGroup.
		///</param>
		/// <returns>
		/// Dictionary of GeoLayers matching the search condition
		/// </returns>
		internal override IDictionary<string, GeoLayer> FindGeoLayers( GeoMap pGeoMap, string pSearchName, string pSearchDescription,
                                                                     string pGUID, string pFeatureClassGUID, string pSearchIndex, 
                                                                     GeoGroup pGeoGroup, bool pWhereGeoPermissionforGroupExists)
		{
         if (logger.IsInfoEnabled) logger.Info("Start FindGeoLayers");
         IDictionary<string, GeoLayer> tRC = new System.Collections.Generic.Dictionary<string, GeoLayer>();
			if(logger.IsDebugEnabled) 
			{
				if(pGeoMap == null)
					logger.Debug("GeoMap: <null>");
				else
					logger.Debug("GeoMap: " + pGeoMap.GUID + "/" + pGeoMap.Name);
				logger.Debug("SearchName: " + pSearchName);
				logger.Debug("SearchDescription: " + pSearchDescription);
				logger.Debug("GUID: " + pGUID);
				logger.Debug("FeatureClassGUID: " + pFeatureClassGUID);
			}
			
			try
			{	
            //--Get the database connection that this method will use to obtain the results from.
				IDbCommand dbCommand = this.CreateIDBCommand();
            // Reader ordinals used below: 0 GUID, 1 name, 2 description, 3 index, 4 filter flag, 5
            // map GUID, 6 feature class GUID, 7 group-layer flag.
            StringBuilder cmdText = new StringBuilder("SELECT ").Append(GeoObject.sqlGUID).Append(",").Append(GeoLayer.sqlName).Append(",")
               .Append(GeoLayer.sqlDescription).Append(",").Append(GeoLayer.sqlIndex).Append(",").Append(GeoLayer.sqlIsFilter).Append(",")
               .Append(GeoLayer.sqlMapGUID).Append(",").Append(GeoLayer.sqlFeatureClass).Append(",").Append(GeoLayer.sqlIsGroupLayer)
					.Append(" FROM ").Append(GeoLayer.sqlTable);

            StringBuilder whereClause = new StringBuilder("");
				//-- Set the SearchName.
				if(pSearchName != null && pSearchName != "" && pSearchName != "*")
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoLayer.sqlName).Append(" like ").Append(GetParameterBindingName("P1"));
               dbCommand.Parameters.Add(CreateIDBParameter("P1", OleDbType.VarChar, 256, pSearchName, true));
            }
				//-- Set the SearchDescription
            if (pSearchDescription != null && pSearchDescription != "" && pSearchDescription != "*")
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoLayer.sqlDescription).Append(" like ").Append(GetParameterBindingName("P2"));
               dbCommand.Parameters.Add(CreateIDBParameter("P2", OleDbType.VarChar, 255, pSearchDescription, true));
            }
				//--Set GeoLayer's GUID
				if (pGUID != null && pGUID != "")
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoObject.sqlGUID).Append(" = ").Append(GetParameterBindingName("P3"));
               dbCommand.Parameters.Add(CreateIDBParameter("P3", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
            }
				//-- Set the FeatureClass GUID
				if(pFeatureClassGUID != null && pFeatureClassGUID != "")
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoLayer.sqlFeatureClass).Append(" = ").Append(GetParameterBindingName("P4"));
               dbCommand.Parameters.Add(CreateIDBParameter("P4", OleDbType.VarChar, Globals.sqlUUID_LengthString, pFeatureClassGUID));
            }
				//--Set the GeoMap whose layers will be searched.
				if ( pGeoMap != null)
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoLayer.sqlMapGUID).Append(" = ").Append(GetParameterBindingName("P5"));
               dbCommand.Parameters.Add(CreateIDBParameter("P5", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMap.GUID));
            }
				//-- Set optionally the index
				if (pSearchIndex != null && pSearchIndex != "" && pSearchIndex!= "*")
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoLayer.sqlIndex).Append(" like ").Append(GetParameterBindingName("P6"));
               dbCommand.Parameters.Add(CreateIDBParameter("P6", OleDbType.VarChar, 255, pSearchIndex, true));
            }
				//--GeoGroup will be searched for Layers
				if ( pGeoGroup != null)
            {
               // The group parameter name is built from the permission column name rather than
               // P-numbered, which keeps it distinct from P1 to P6 in this command.
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoObject.sqlGUID).Append(pWhereGeoPermissionforGroupExists ? " IN " : " NOT IN ")
               .Append("(SELECT ").Append(GeoLayerPermission.sqlLayerGUID).Append(" FROM ").Append(GeoLayerPermission.sqlTable)
               .Append(" WHERE ").Append(GeoLayerPermission.sqlGroupID).Append(" = ").Append(GetParameterBindingName("P_" + GeoLayerPermission.sqlGroupID))
               .Append(")");
               dbCommand.Parameters.Add(CreateIDBParameter("P_" + GeoLayerPermission.sqlGroupID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoGroup.GUID));
            }

            if (whereClause.Length == 0)
               dbCommand.CommandText = cmdText.ToString();
            else
               dbCommand.CommandText = cmdText.Append(" WHERE ").Append(whereClause).ToString();
            if (logger.IsDebugEnabled) logger.Debug("SQL: " + dbCommand.CommandText);

				string tGUID = "";
				string tName = "";
				string tDescription = "";
				string tIndex = "";
				bool tIsFilter = false;
				string tGeoMapGUID = "";
				string tFeatureClassGUID = "";
				bool tIsGroupLayer = false;
				IDataReader resultSet = dbCommand.ExecuteReader();
				while(resultSet.Read())
				{
              if (logger.IsDebugEnabled) logger.Debug("found another GeoLayer");
					tGUID	= resultSet.IsDBNull(0) ? "" : resultSet.GetString(0);		//returns the column as String
					tName	= resultSet.IsDBNull(1) ? "" : resultSet.GetString(1);
					tDescription	= resultSet.IsDBNull(2) ? "" : resultSet.GetString(2);
					tIndex	= resultSet.IsDBNull(3) ? "" : resultSet.GetString(3);
					// A null flag means false. Otherwise the flag is true only when the stored
					// number equals exactly 1, and any other value, such as 2 or -1, gives false.
					if( resultSet.IsDBNull(4) )
						tIsFilter = false;
					else
					{
						// The number may arrive as Double or as Decimal depending on the provider,
						// so the runtime type chooses the getter.
						if( resultSet.GetValue(4).GetType() == System.Type.GetType("System.Double") )
							tIsFilter = (resultSet.GetDouble(4) == 1);
						else
							tIsFilter = (resultSet.GetDecimal(4) == Decimal.One);
					}
					
					tGeoMapGUID = resultSet.IsDBNull(5) ? "" : resultSet.GetString(5);
					tFeatureClassGUID = resultSet.IsDBNull(6) ? "" : resultSet.GetString(6);
					// The group-layer flag follows the same rule: null or any value other than 1
					// gives false.
					if( resultSet.IsDBNull(7) )
						tIsGroupLayer = false;
					else
					{
						if( resultSet.GetValue(7).GetType() == System.Type.GetType("System.Double") )
							tIsGroupLayer = (resultSet.GetDouble(7) == 1);
						else
							tIsGroupLayer = (resultSet.GetDecimal(7) == decimal.One);
					}
					// The map GUID is passed before the layer GUID, and the index before the name.
					GeoLayer tLayer = new GeoLayer(this.mUserMgmt, tGeoMapGUID, tGUID, tIndex, tName, tDescription, tIsFilter, tFeatureClassGUID, tIsGroupLayer);
					//-- Add GeoLayer to list ----
               tRC.Add( tLayer.GUID ,tLayer);
					//------------------------------
				}//while(resultSet.read()... 
				//-- Clean up
				resultSet.Close();
				resultSet.Dispose();
				resultSet = null;
				dbCommand.Dispose();
				dbCommand = null;
			}
			catch (OleDbException E)
			{
            // Provider errors become L_SEARCH_ERROR, and other exceptions pass through.
            throw new GeoException(GeoException.L_SEARCH_ERROR, E.ErrorCode.ToString() + "-" + E.Message, E);
			}
         if (logger.IsDebugEnabled || logger.IsInfoEnabled)
         {
            logger.Debug("return Array of " + tRC.Count.ToString() + " GeoLayers(s)");
            logger.Debug("End FindGeoLayers");
         }
         return tRC;
		}
		#endregion

		#region FindGeoFields(GeoFeatureClass pGeoFeatureclass, string pSearchName , string pSearchDescription , string pGUID)
		/// <summary>
		/// Searches for GeoFields maintained in the database. 
		/// </summary>
		/// <param name="pGeoFeatureclass">The GeoFeatureClass reference to search for.</param>
		/// <param name="pSearchName">The GeoField Name to search for. Search allows wilcards "*" and "?" (no regular expressions).</param>
		/// <param name="pSearchDescription">The GeoField Description to search for. Search allows wilcards "*" and "?" (no regular expressions).</param>
		/// <param name="pGUID">The GeoField GUID to search for.</param>
		/// <param name="pGroup">The GeoGroup that has permission on GeoField to search for.</param>
		/// <param name="pWhereGeoPermissionforGroupExists">
		/// true: search for GeoFields that belongs to GeoGroup.
		/// false: search for GeoFields that do not belong to GeoGroup.
		/// </param>
		/// <returns>
		/// Dictionary of GeoFields matching the search condition
		/// </returns>
		internal override IDictionary<string, GeoField> FindGeoFields(GeoFeatureClass pGeoFeatureclass, string pSearchName, string pSearchDescription, string pGUID, GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)
		{
         if (logger.IsInfoEnabled) logger.Info("Start FindGeoFields");
         IDictionary<string, GeoField> tRC = new System.Collections.Generic.Dictionary<string, GeoField>();

			if(logger.IsDebugEnabled) 
			{
				if(pGeoFeatureclass == null)
					logger.Debug("pGeoFeatureclass: <null>");
				else
					logger.Debug("pGeoFeatureclass: " + pGeoFeatureclass.GUID + "/" + pGeoFeatureclass.Name);
				logger.Debug("SearchName: " + pSearchName);
				logger.Debug("SearchDescription: " + pSearchDescription);
				logger.Debug("GUID: " + pGUID);
			}
			
			try
			{	
				//--Get the database connection that this method will use to obtain the results from.
				IDbCommand dbCommand = this.CreateIDBCommand();
            // Reader ordinals used below: 0 GUID, 1 name, 2 description, 3 feature class GUID.
            StringBuilder cmdText = new StringBuilder("SELECT ").Append(GeoObject.sqlGUID).Append(",").Append(GeoField.sqlName).Append(",").Append(GeoField.sqlDescription)
               .Append(",").Append(GeoField.sqlFeatureClass).Append(" FROM ").Append(GeoField.sqlTable);
            StringBuilder whereClause = new StringBuilder("");

				//-- Set the SearchName.
				if(pSearchName != null && !pSearchName.Equals("") && !pSearchName.Equals("*"))
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoField.sqlName).Append(" like ").Append(GetParameterBindingName("P1"));
               dbCommand.Parameters.Add(CreateIDBParameter("P1", OleDbType.VarChar, 255, pSearchName, true));
            }
				//-- Set the SearchDescription.
				if(pSearchDescription != null && !pSearchDescription.Equals("") && !pSearchDescription.Equals("*"))
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoField.sqlDescription).Append(" like ").Append(GetParameterBindingName("P2"));
               dbCommand.Parameters.Add(CreateIDBParameter("P2", OleDbType.VarChar, 255, pSearchDescription, true));
            }
				//-- Set the GeoFields's GUID
				if(pGUID != null && !pGUID.Equals(""))
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoObject.sqlGUID).Append(" = ").Append(GetParameterBindingName("P3"));
               dbCommand.Parameters.Add(CreateIDBParameter("P3", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
            }
				//--Set the GeoFeatureClass whose fields will be searched.
				if  (pGeoFeatureclass != null)
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoField.sqlFeatureClass).Append(" = ").Append(GetParameterBindingName("P5"));
               dbCommand.Parameters.Add(CreateIDBParameter("P5", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoFeatureclass.GUID));
            }
				//-- GeoGroup will be searched for Fields
				if( pGroup != null)
            {
               if (whereClause.Length > 0) whereClause.Append(" AND");
               whereClause.Append(" ").Append(GeoObject.sqlGUID).Append(pWhereGeoPermissionforGroupExists ? " IN " : " NOT IN ")
               .Append("(SELECT ").Append(GeoFieldPermission.sqlFieldGUID).Append(" FROM ").Append(GeoFieldPermission.sqlTable)
               .Append(" WHERE ").Append(GeoFieldPermission.sqlGroupID).Append(" = ").Append(GetParameterBindingName("P_" + GeoFieldPermission.sqlGroupID))
               .Append(")");
               dbCommand.Parameters.Add(CreateIDBParameter("P_" + GeoFieldPermission.sqlGroupID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGroup.GUID));
            }

            if (whereClause.Length == 0)
               dbCommand.CommandText = cmdText.ToString();
            else
               dbCommand.CommandText = cmdText.Append(" WHERE ").Append(whereClause).ToString();

            if (logger.IsDebugEnabled) logger.Debug("SQL: " + dbCommand.CommandText);

				//-- Get the GeoFields from Database
				//-------------------------------------
				string tGUID = "";
				string tName = "";
				string tDescription = "";
				string tFeatureClassGUID = "";

				IDataReader resultSet = dbCommand.ExecuteReader();
				while(resultSet.Read())
				{	
               if (logger.IsDebugEnabled) logger.Debug("found another GeoField");
					tGUID				= resultSet.IsDBNull(0) ? "" : resultSet.GetString(0);		
					tName				= resultSet.IsDBNull(1) ? "" : resultSet.GetString(1);
					tDescription = resultSet.IsDBNull(2) ? "" : resultSet.GetString(2);
					tFeatureClassGUID	= resultSet.IsDBNull(3) ? "" : resultSet.GetString(3);
					// The feature class GUID is passed before the field's own GUID.
					GeoField tGeoField = new GeoField(this.mUserMgmt, tFeatureClassGUID, tGUID, tName, tDescription);
					//-- Add GeoField to list ----
               tRC.Add(tGeoField.GUID, tGeoField);
					//------------------------------
				}//while(resultSet.read()... 
				//-- Clean up
				resultSet.Close();
				resultSet.Dispose();
				resultSet = null;
				dbCommand.Dispose();
				dbCommand = null;
			}
			catch (OleDbException E)
			{
            // Provider errors become GF_SEARCH_ERROR, and other exceptions pass through unchanged.
            throw new GeoException(GeoException.GF_SEARCH_ERROR, E.ErrorCode.ToString() + "-" + E.Message, E);
			}
         if (logger.IsDebugEnabled || logger.IsInfoEnabled)
         {
            logger.Debug("return Array of " + tRC.Count.ToString() + " GeoField(s)");
            logger.Debug("End FindGeoFields");
         }
            return tRC;
		}//FindGeoFields
		#endregion      

   }//class GeoSQLConnector
}//namespace
