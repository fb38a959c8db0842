/*
 * Runs the search queries of the SQL connector for maps, applications, groups, application
 * profiles and configuration items, and lists the project ids linked to a group. Each search
 * creates a command and starts a SELECT over the entity table. It collects the optional filters in
 * a separate where-builder, adds any link tables to the FROM list, and binds each filter value as
 * a named parameter before joining the parts and running a reader. Rows become entity objects tied
 * to the shared mUserMgmt instance and are stored keyed by GUID, so a GUID read twice makes Add
 * throw. Most text filters are dropped when empty or '*', and provider exceptions are wrapped in
 * GeoException with a per-entity error code.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Data;
using System.Data.OleDb;
using log4net;
using Npgsql;

namespace bralemex.UserMgmt
{
    internal abstract partial class GeoSQLConnector : GeoConnector
    {
        #region Internal Methods

        #region FindGeoMaps
        /// <summary>
        /// Finds maps by several filters and returns them keyed by GUID. The filters are name and
        /// description patterns, exact GUID, project or template membership, having layers, and
        /// layer or map permissions of a group. Name and description are skipped when null, empty
        /// or '*'. pSearchGUID is skipped only when empty, and Equals is called on it, so callers
        /// pass an empty string, not null, to mean no GUID. Project and template GUIDs are skipped
        /// when null or empty; the group filters are skipped when the group is null.
        /// </summary>
        internal override IDictionary<string, GeoMap> FindGeoMaps(string pSearchName, string pSearchDescription, string pSearchGUID, string pProjectGUID, string pTemplateGUID, bool bOnlyMapsWithLayers, GeoGroup pGroupLayer, bool pWhereGeoLayerPermissionforGroupExists, GeoGroup pGroupMap, bool pWhereGeoMapPermissionforGroupExists)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindGeoMaps");

            // The capacity of 5 is only a starting size; the dictionary grows as rows are added.
            IDictionary<string, GeoMap> result = new Dictionary<string, GeoMap>(5);
            GeoMap geoMap;
            try
            {
                // This one command carries both the SQL text and every bound parameter. Each
                // branch below adds its parameter in the same step that writes its placeholder, so
                // placeholders and parameters stay paired.
                IDbCommand cmd = CreateIDBCommand();
                StringBuilder sb = new StringBuilder("SELECT ");
                // DISTINCT is added when the layer table or the project link table is joined. A
                // map with several layers or project links would otherwise come back once per
                // joined row, and result.Add would throw on the repeated GUID.
                if (pGroupLayer != null || !String.IsNullOrEmpty(pProjectGUID))
                {
                    sb.Append("DISTINCT ");
                }
                // Columns are qualified with the map table name because joined tables may share
                // column names. The reader below reads them by position in the order GUID, name,
                // description.
                sb.Append(GeoMap.sqlTable).Append(".").Append(GeoMap.sqlGUID).Append(",").
                    Append(GeoMap.sqlTable).Append(".").Append(GeoMap.sqlName).Append(",").
                    Append(GeoMap.sqlTable).Append(".").Append(GeoMap.sqlDescription);

                // sb stays open at the FROM list while the filters are built, so a branch that
                // needs a link table can append ',table' to it. The conditions collect in
                // whereClause, which is attached only after every branch has run.
                sb.Append(" FROM ").Append(GeoMap.sqlTable);

                //hier wird der where clause gebaut
                StringBuilder whereClause = new StringBuilder("");
                #region whereClause konstruieren

                // Null, empty and '*' all mean no name filter. Each condition adds AND only if an
                // earlier one exists. With a name and a GUID the clause reads ' <map>.<name> like
                // <P1> AND <map>.<guid> = <P3>', and with the name alone it has no AND.
                if (pSearchName != null && !pSearchName.Equals("") && !pSearchName.Equals("*"))
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND");
                    }
                    whereClause.Append(" ").Append(GeoMap.sqlTable).Append(".").Append(GeoMap.sqlName).Append(" like ").Append(GetParameterBindingName("P1"));
                    // The like-searched values are the only ones passed with the trailing true
                    // argument. The parameter name 'P1' is the same one given to
                    // GetParameterBindingName just above.
                    cmd.Parameters.Add(CreateIDBParameter("P1", OleDbType.VarChar, 255, pSearchName, true));
                }
                if (pSearchDescription != null && !pSearchDescription.Equals("") && !pSearchDescription.Equals("*"))
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND");
                    }
                    whereClause.Append(" ").Append(GeoMap.sqlTable).Append(".").Append(GeoMap.sqlDescription).Append(" like ").Append(GetParameterBindingName("P2"));
                    cmd.Parameters.Add(CreateIDBParameter("P2", OleDbType.VarChar, 255, pSearchDescription, true));
                }
                // The GUID is an exact '=' match sized by Globals.sqlUUID_LengthString instead of
                // the 255-character pattern length. Here '*' is not treated as a wildcard and is
                // bound as it is.
                if (!pSearchGUID.Equals(""))
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND");
                    }
                    whereClause.Append(" ").Append(GeoMap.sqlTable).Append(".").Append(GeoMap.sqlGUID).Append(" = ").Append(GetParameterBindingName("P3"));
                    cmd.Parameters.Add(CreateIDBParameter("P3", OleDbType.VarChar, Globals.sqlUUID_LengthString, pSearchGUID));
                }

                // Project membership is an implicit join. The project-map link table is added to
                // FROM, and the conditions tie its map id to the map GUID and its project id to
                // the bound project GUID.
                if( !String.IsNullOrEmpty( pProjectGUID ) )
                {
                    // wir müssen die Tabellen joinen
                    sb.Append( ",").Append( GeoProject.sqlTableProjectMaps);
                    if( whereClause.Length > 0)
                    {
                        whereClause.Append(" AND ");
                    }
                    whereClause.Append(GeoProject.sqlProjectMap_MapID).Append("=").Append(GeoMap.sqlTable).Append(".").Append(GeoMap.sqlGUID).
                        Append(" AND ").Append(GeoProject.sqlProjectMap_ProjectID).Append(" = ").Append(GetParameterBindingName("P_" + GeoProject.sqlProjectMap_ProjectID)).ToString();
                    // The parameter name is built from the project-id column constant, the same
                    // string passed to GetParameterBindingName for the placeholder above.
                    cmd.Parameters.Add(CreateIDBParameter("P_" + GeoProject.sqlProjectMap_ProjectID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pProjectGUID));
                }

                // Uses the same join pattern as the project filter, with the template-map link
                // table and the template id bound as its own parameter.
                if ( !String.IsNullOrEmpty( pTemplateGUID ) )
                {
                    // wir müssen die Tabellen joinen
                    sb.Append(",").Append( GeoTemplate.sqlTableTemplateMaps);
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND ");
                    }
                    whereClause.Append(GeoTemplate.sqlTemplateMap_MapID).Append("=").Append(GeoMap.sqlGUID).
                        Append(" AND ").Append( GeoTemplate.sqlTemplateMap_TemplateID).Append(" = ").Append(GetParameterBindingName("P_" + GeoTemplate.sqlTemplateMap_TemplateID)).ToString();
                    cmd.Parameters.Add(CreateIDBParameter("P_" + GeoTemplate.sqlTemplateMap_TemplateID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pTemplateGUID));
                }

                // A correlated EXISTS keeps only maps that have at least one row in the layer
                // table. Because the layer table is not joined here, this filter adds no duplicate
                // rows.
                if (bOnlyMapsWithLayers)
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND ");
                    }
                    whereClause.Append(" EXISTS (SELECT 1 FROM ").Append(GeoLayer.sqlTable).Append(" WHERE ").Append(GeoLayer.sqlMapGUID).Append("=").Append(GeoMap.sqlTable).Append(".").Append(GeoMap.sqlGUID).Append(")");
                }

                // The layer table joins the FROM list to filter maps by the layer permissions of
                // pGroupLayer. The flag picks IN to keep rows whose id appears in that group's
                // layer-permission rows, or NOT IN to keep rows whose id does not.
                if (pGroupLayer != null)
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND ");
                    }
                    whereClause.Append(GeoMap.sqlTable).Append(".").Append(GeoMap.sqlGUID).Append("=").Append(GeoLayer.sqlMapGUID);
                    sb.Append(",").Append(GeoLayer.sqlTable);
                    // where layer can see, append layer id in (select sqlLayerGUID from tableGeoLayerPermission where GroupID = pGroupLayer.SqlGUID)
                    whereClause.Append(" AND ").Append(GeoLayer.sqlTable).Append(".").Append(GeoMap.sqlGUID).
                        Append(pWhereGeoLayerPermissionforGroupExists ? " IN " : " NOT IN ").
                        Append("(SELECT ").Append(GeoLayerPermission.sqlLayerGUID).Append(" FROM ").Append(GeoLayerPermission.sqlTable).Append(" WHERE ").Append(GeoLayerPermission.sqlGroupID).
                        Append(" = ").Append(GetParameterBindingName("P_" + GeoLayerPermission.sqlGroupID)).Append(")");
                    // pGroupLayer.GUID is the single value the permission subquery compares its
                    // group column against.
                    cmd.Parameters.Add(CreateIDBParameter("P_" + GeoLayerPermission.sqlGroupID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGroupLayer.GUID));
                }

                // Map permissions are tested on the map GUID through a subquery, so no table is
                // joined and DISTINCT is not needed for this filter. When
                // pWhereGeoMapPermissionforGroupExists is true, only maps the group has a
                // permission row for are kept; when it is false, all other maps are kept.
                if (pGroupMap != null)
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND ");
                    }
                    whereClause.Append(GeoMap.sqlTable).Append(".").Append(GeoMap.sqlGUID).
                        Append(pWhereGeoMapPermissionforGroupExists ? " IN " : " NOT IN ").
                        Append("(SELECT ").Append(GeoMapPermission.sqlMapGUID).Append(" FROM ").Append(GeoMapPermission.sqlTable).Append(" WHERE ").Append(GeoMapPermission.sqlGroupID).
                        Append(" = ").Append(GetParameterBindingName("P_" + GeoMapPermission.sqlGroupID)).Append(")");
                    cmd.Parameters.Add(CreateIDBParameter("P_" + GeoMapPermission.sqlGroupID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGroupMap.GUID));
                }
                #endregion

                // check if whereClause exists, build SQL
                if (whereClause.Length == 0)
                {
                    cmd.CommandText = sb.ToString();
                }
                else
                {
                    // WHERE is written only when at least one condition exists. When every filter
                    // is skipped, the query returns every map in the table.
                    cmd.CommandText = sb.Append(" WHERE ").Append(whereClause).ToString();
                }
                if (logger.IsDebugEnabled) logger.Debug("SQL: " + cmd.CommandText);

                // These locals are overwritten on every row before being passed to the
                // constructor, so no value carries over from the previous row.
                String pGUID = "";
                String pName = "";
                String pDescription = "";
                IDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    if (logger.IsDebugEnabled) logger.Debug("found another GeoProjectConfiguration");
                    // Positions 0 to 2 match the SELECT order, and database nulls become empty
                    // strings, so a map with no description gets "".
                    pGUID = rdr.IsDBNull(0) ? "" : rdr.GetString(0);
                    pName = rdr.IsDBNull(1) ? "" : rdr.GetString(1);
                    pDescription = rdr.IsDBNull(2) ? "" : rdr.GetString(2);
                    geoMap = new GeoMap(mUserMgmt, pGUID, pName, pDescription);
                    // The key is the raw GUID column, and Dictionary.Add throws ArgumentException
                    // if the same key arrives twice.
                    result.Add(pGUID, geoMap);
                }
                rdr.Close();
                rdr.Dispose();
                rdr = null;
                // The reader is closed before the command is disposed, and both are released only
                // after the whole result has been copied into the dictionary.
                cmd.Dispose();
                cmd = null;
            }
            catch (OleDbException Exc)
            {
                // Only OleDbException is translated, into C_SEARCH_ERROR with the error code, a
                // dash, the message and the original as inner exception. Other exception types
                // leave the method unwrapped.
                throw new GeoException(GeoException.C_SEARCH_ERROR, Exc.ErrorCode.ToString() + "-" + Exc.Message, Exc);
            }

            // return the hashmap with GUID as key
            if (logger.IsDebugEnabled || logger.IsInfoEnabled)
            {
                logger.Debug("return Array of " + result.Count.ToString() + " GeoProjectConfigurations(s)");
                logger.Debug("End FindGeoMaps");
            }
            return result;
        }
        #endregion
        #region FindGeoApplications
        /// <summary>
        /// Returns a dictionary including GeoApplication-Objects on the search-criterias.
        /// the dictionary will have the GUID as the key
        /// </summary>
        /// <param name="pSearchName">The application name to search for</param>
        /// <param name="pSearchGUID">The objectID to search for</param>
        /// <returns>a dictionary containing the GeoApplications found</returns>
        internal override IDictionary<string, GeoApplication> FindGeoApplications(string pSearchName, string pSearchGUID)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindGeoApplication");

            IDictionary<string, GeoApplication> result = new Dictionary<string, GeoApplication>();
            GeoApplication geoApplication;
            string pGUID = "";
            string pName = "";
            string pDescription = "";
            try
            {
                IDbCommand cmd = CreateIDBCommand();
                // Column names are not qualified here because the application table is the only
                // table in the query.
                StringBuilder sb = new StringBuilder("SELECT ").
                    Append(GeoApplication.sqlGUID).Append(",").
                    Append(GeoApplication.sqlName).Append(",").
                    Append(GeoApplication.sqlDescription).
                    Append(" FROM ").Append(GeoApplication.sqlTable);

                //hier wird der where clause gebaut
                StringBuilder whereClause = new StringBuilder("");

                #region whereClause konstruieren
                // A filter is skipped when it is null, empty or '*'. Unlike the map search, the
                // GUID filter here also ignores '*'. The name pattern is bound with a size of 64.
                if (!String.IsNullOrEmpty(pSearchName) && !pSearchName.Equals("*"))
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND");
                    }
                    // The leading space before each condition stands in for the trailing space
                    // that " AND" lacks. With both filters given, the clause reads ' <name> like
                    // <P1> AND <guid> = <P2>'.
                    whereClause.Append(" ").Append(GeoApplication.sqlName).Append(" like ").Append(GetParameterBindingName("P1"));
                    cmd.Parameters.Add(CreateIDBParameter("P1", OleDbType.VarChar, 64, pSearchName, true));
                }
                if (!String.IsNullOrEmpty(pSearchGUID) && !pSearchGUID.Equals("*"))
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND");
                    }
                    whereClause.Append(" ").Append(GeoApplication.sqlGUID).Append(" = ").Append(GetParameterBindingName("P2"));
                    cmd.Parameters.Add(CreateIDBParameter("P2", OleDbType.VarChar, Globals.sqlUUID_LengthString, pSearchGUID));
                }
                #endregion

                if (whereClause.Length == 0)
                {
                    cmd.CommandText = sb.ToString();
                }
                else
                {
                    cmd.CommandText = sb.Append(" WHERE ").Append(whereClause).ToString();
                }

                if (logger.IsDebugEnabled) logger.Debug("SQL: " + cmd.CommandText);

                // Abfrageresultat holen
                IDataReader rdr = cmd.ExecuteReader();
                // Each row becomes a GeoApplication keyed by its GUID property. Null columns
                // become empty strings before the constructor runs.
                while (rdr.Read())
                {
                    if (logger.IsDebugEnabled) logger.Debug("found another GeoProjectConfiguration");
                    pGUID = rdr.IsDBNull(0) ? "" : rdr.GetString(0);
                    pName = rdr.IsDBNull(1) ? "" : rdr.GetString(1);
                    pDescription = rdr.IsDBNull(2) ? "" : rdr.GetString(2);
                    geoApplication = new GeoApplication(mUserMgmt, pGUID, pName, pDescription);
                    result.Add(geoApplication.GUID, geoApplication);
                }
                rdr.Close();
                rdr.Dispose();
                rdr = null;
                cmd.Dispose();
                cmd = null;
            }
            catch (NpgsqlException exc)
            {
                // NpgsqlException and every other exception thrown by the query are wrapped the
                // same way: APP_SEARCH_ERROR, a message from GetFormattedExcelptionMessage, and
                // the original as inner exception. Callers therefore see only GeoException from
                // the query part of this method.
                throw new GeoException(GeoException.APP_SEARCH_ERROR, GetFormattedExcelptionMessage(exc), exc);
            }
            catch (Exception exc)
            {
                throw new GeoException(GeoException.APP_SEARCH_ERROR, GetFormattedExcelptionMessage(exc), exc);
            }

            // return the hashmap with GUID as key
            if (logger.IsDebugEnabled || logger.IsInfoEnabled)
            {
                logger.Debug("return Array of " + result.Count.ToString() + " GeoApplication(s)");
                logger.Debug("End FindGeoApplication");
            }
            return result;
        }
        #endregion
        #region FindGeoGroups
        /// <summary>
        /// Finds groups by name or description pattern, exact GUID, project or user membership,
        /// application profile, parent group and filter, and returns them keyed by GUID. Every
        /// argument is skipped when null or empty; all except pGUID are also skipped when '*'.
        /// </summary>
        internal override IDictionary<string, GeoGroup> FindGeoGroups(string pSearchName, string pSearchDescription, string pGUID, string pProjectGUID, string pUserGUID, string pApplicationProfileGUID, string pParentGroupGUID, string pFilterGUID)
        {
            logger.Info("Start FindGeoGroups");
            // The capacity of 10 is only a starting size for the result dictionary.
            IDictionary<string, GeoGroup> arlGeoGroup = new Dictionary<string, GeoGroup>(10);
            GeoGroup geoGroup;
            try
            {
                IDbCommand cmd = CreateIDBCommand();
                // The select list has fifteen columns, from the GUID through the notification
                // column, and the reader below reads them by position 0 to 14. Adding a column
                // here shifts every later index.
                StringBuilder sb = new StringBuilder("SELECT ").
                    Append(GeoGroup.sqlGUID).Append(",").
                    Append(GeoGroup.sqlName).Append(",").
                    Append(GeoGroup.sqlDescription).Append(",").
                    Append(GeoGroup.sqlParentGroup).Append(",").
                    Append(GeoGroup.sqlApplicationProfileID).Append(",").
                    Append(GeoGroup.sqlFilterID).Append(",").
                    Append(GeoGroup.sqlClientID);
                sb.Append(",").Append(GeoGroup.sqlCompany).Append(",").
                    Append(GeoGroup.sqlDivision).Append(",").
                    Append(GeoGroup.sqlDepartment).Append(",").
                    Append(GeoGroup.sqlAddress).Append(",").
                    Append(GeoGroup.sqlPostal_Code).Append(",").
                    Append(GeoGroup.sqlCity).Append(",").
                    Append(GeoGroup.sqlCountry).Append(",").
                    Append(GeoGroup.sqlNotification);
                
                sb.Append(" FROM ").Append(GeoGroup.sqlTable);

                //hier wird der where clause gebaut
                StringBuilder whereClause = new StringBuilder("");
                #region whereClause konstruieren
                // Name and description are matched with like. The name is bound with a size of 64
                // and the description with 255.
                if (pSearchName != null && !pSearchName.Equals("") && !pSearchName.Equals("*"))
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND ");
                    }
                    whereClause.Append(GeoGroup.sqlName).Append(" like ").Append(GetParameterBindingName("P1"));
                    cmd.Parameters.Add(CreateIDBParameter("P1", OleDbType.VarChar, 64, pSearchName, true));
                }
                if (pSearchDescription != null && !pSearchDescription.Equals("") && !pSearchDescription.Equals("*"))
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND ");
                    }
                    whereClause.Append(GeoGroup.sqlDescription).Append(" like ").Append(GetParameterBindingName("P2"));
                    cmd.Parameters.Add(CreateIDBParameter("P2", OleDbType.VarChar, 255, pSearchDescription, true));
                }
                if (pGUID != null && !pGUID.Equals(""))
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND ");
                    }
                    whereClause.Append(GeoGroup.sqlGUID).Append(" = ").Append(GetParameterBindingName("P3"));
                    cmd.Parameters.Add(CreateIDBParameter("P3", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
                }

                if (pProjectGUID != null && !pProjectGUID.Equals("") && !pProjectGUID.Equals("*"))
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND ");
                    }
                    // A project filter adds the group-project link table to FROM. The conditions
                    // match its group id to the group GUID and its project id to P4, so only
                    // groups linked to that project remain.
                    sb.Append(",").Append(GeoGroup.sqlTableGroupProject);
                    whereClause.Append(GeoGroup.sqlTable).Append(".").Append(GeoGroup.sqlGUID).Append("=").Append(GeoGroup.sqlTableGroupProject).Append(".").Append(GeoGroup.sqlGroupProject_GroupID)
                        .Append(" AND ").Append(GeoGroup.sqlTableGroupProject).Append(".").Append(GeoGroup.sqlGroupProject_ProjectID).Append(" = ").Append(GetParameterBindingName("P4"));
                    //parameter hinzufügen
                    cmd.Parameters.Add(CreateIDBParameter("P4", OleDbType.VarChar, Globals.sqlUUID_LengthString, pProjectGUID));
                }

                if (pUserGUID != null && !pUserGUID.Equals("") && !pUserGUID.Equals("*"))
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND ");
                    }
                    // User membership uses the group-user link table in the same way. When both a
                    // project and a user are given, a group must be linked to both to be returned.
                    sb.Append(",").Append(GeoGroup.sqlTableGroupUser);
                    whereClause.Append(GeoGroup.sqlTable).Append(".").Append(GeoGroup.sqlGUID).Append("=").Append(GeoGroup.sqlTableGroupUser).Append(".").Append(GeoGroup.sqlGroupUser_GroupID)
                        .Append(" AND ").Append(GeoGroup.sqlTableGroupUser).Append(".").Append(GeoGroup.sqlGroupUser_UserID).Append(" = ").Append(GetParameterBindingName("P5"));
                    cmd.Parameters.Add(CreateIDBParameter("P5", OleDbType.VarChar, Globals.sqlUUID_LengthString, pUserGUID));
                }
                
                if (pApplicationProfileGUID != null && !pApplicationProfileGUID.Equals("") && !pApplicationProfileGUID.Equals("*"))
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND ");
                    }

                    // Profile, parent group and filter are equality tests on columns of the group
                    // row itself, so none of them needs a join.
                    whereClause.Append(GeoGroup.sqlApplicationProfileID).Append(" = ").Append(GetParameterBindingName("P6"));
                    cmd.Parameters.Add(CreateIDBParameter("P6", OleDbType.VarChar, Globals.sqlUUID_LengthString, pApplicationProfileGUID));
                }

                if (pParentGroupGUID != null && !pParentGroupGUID.Equals("") && !pParentGroupGUID.Equals("*"))
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND ");
                    }

                    whereClause.Append(GeoGroup.sqlParentGroup).Append(" = ").Append(GetParameterBindingName("P7"));
                    cmd.Parameters.Add(CreateIDBParameter("P7", OleDbType.VarChar, Globals.sqlUUID_LengthString, pParentGroupGUID));
                }

                if (pFilterGUID != null && !pFilterGUID.Equals("") && !pFilterGUID.Equals("*"))
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND ");
                    }

                    whereClause.Append(GeoGroup.sqlFilterID).Append(" = ").Append(GetParameterBindingName("P8"));
                    cmd.Parameters.Add(CreateIDBParameter("P8", OleDbType.VarChar, Globals.sqlUUID_LengthString, pFilterGUID));
                }
                #endregion

                // check if whereClause exists, build SQL
                if (whereClause.Length == 0)
                {
                    cmd.CommandText = sb.ToString();
                }
                else
                {
                    cmd.CommandText = sb.Append(" WHERE ").Append(whereClause).ToString();
                }
                // This debug line is not guarded by IsDebugEnabled, so the message string is built
                // on every call.
                logger.Debug("SQL: " + cmd.CommandText);

                String geoGroupGUID = "";
                String geoGroupName = "";
                String geoGroupDescription = "";
                String geoGroupProfileID = "";
                String geoGroupFilterID = "";
                String geoGroupClientID = "";
                String geoGroupComany = "";
                String geoGroupDivision = "";
                String geoGroupDepartment = "";
                String geoGroupAddress = "";
                String geoGroupPostalCode = "";
                String geoGroupCity = "";
                String geoGroupCountry = "";
                String geoGroupNotification = "";
                // notiObj holds the notification flag read from the last column; it is set on
                // every row before the constructor call.
                bool notiObj;
                IDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    geoGroupGUID = rdr.IsDBNull(0) ? "" : rdr.GetString(0);
                    geoGroupName = rdr.IsDBNull(1) ? "" : rdr.GetString(1);
                    geoGroupDescription = rdr.IsDBNull(2) ? "" : rdr.GetString(2);
                    geoGroupProfileID = rdr.IsDBNull(3) ? "" : rdr.GetString(3);
                    geoGroupFilterID = rdr.IsDBNull(4) ? "" : rdr.GetString(4);
                    geoGroupClientID = rdr.IsDBNull(5) ? "" : rdr.GetString(5);
                    geoGroupComany = rdr.IsDBNull(6) ? "" : rdr.GetString(6);
                    geoGroupDivision = rdr.IsDBNull(7) ? "" : rdr.GetString(7);
                    geoGroupDepartment = rdr.IsDBNull(8) ? "" : rdr.GetString(8);
                    geoGroupAddress = rdr.IsDBNull(9) ? "" : rdr.GetString(9);
                    geoGroupPostalCode = rdr.IsDBNull(10) ? "" : rdr.GetString(10);
                    geoGroupCity = rdr.IsDBNull(11) ? "" : rdr.GetString(11);
                    geoGroupCountry = rdr.IsDBNull(12) ? "" : rdr.GetString(12);
                    geoGroupNotification = rdr.IsDBNull(13) ? "" : rdr.GetString(13);
                    
                    // The notification flag in column 14 may come back as a double or as a
                    // decimal, and its runtime type picks the getter. Only a value equal to 1
                    // counts as true. For example, 1 or 1.0 give true, while 0, 2 or a database
                    // null give false.
                    if (rdr.IsDBNull(14))
                    {
                        notiObj = false;
                    }
                    else if (rdr.GetValue(14).GetType() == System.Type.GetType("System.Double"))
                    {
                        notiObj = (rdr.GetDouble(14) == 1);
                    }
                    else
                    {
                        notiObj = (rdr.GetDecimal(14) == Decimal.One);
                    }


                    // Every string column that was null reaches the constructor as an empty
                    // string.
                    geoGroup = new GeoGroup(mUserMgmt, geoGroupGUID, geoGroupName, geoGroupDescription,
                                                        geoGroupProfileID, geoGroupFilterID, geoGroupClientID, geoGroupComany,
                                                        geoGroupDivision, geoGroupDepartment, geoGroupAddress, geoGroupPostalCode,
                                                        geoGroupCity, geoGroupCountry, geoGroupNotification, notiObj);
                    // The key is the group's GUID property, so a group returned twice by the joins
                    // makes Add throw ArgumentException.
                    arlGeoGroup.Add( geoGroup.GUID, geoGroup);
                }
                rdr.Close();
                rdr.Dispose();
                rdr = null;
                cmd.Dispose();
                cmd = null;
            }

            catch (OleDbException exc)
            {
                // OleDbException becomes G_SEARCH_ERROR with the code and the message. Here the
                // original exception is not attached as inner exception.
                throw new GeoException(GeoException.G_SEARCH_ERROR, exc.ErrorCode.ToString() + "-" + exc.Message);
            }

            if (logger.IsDebugEnabled || logger.IsInfoEnabled)
            {
                logger.Debug("return Array of " + arlGeoGroup.Count.ToString() + " GeoGroup(s)");
                logger.Debug("End FindGeoGroup");
            }
            return arlGeoGroup;
        }
        #endregion
        #region FindGeoProjectsForGroup
        /// <summary>
        /// Returns a hashtable whose keys are the GUIDs of the projects assigned to a group
        /// @param pGroupGUID - the group's GUID
        /// </summary>
        internal override Hashtable FindGeoProjectsForGroup(string pGroupGUID)
        {
            // pGroupGUID must not be null, because Equals is called on it before any other test.
            if (logger.IsInfoEnabled) logger.Info("Start FindGeoProjectsForGroup");

            // An empty group GUID ends the method with null instead of an empty table, so callers
            // must handle a null result.
            if (pGroupGUID.Equals(""))
            {
                if (logger.IsInfoEnabled) logger.Info("GroupGUID==null -> End FindGeoProjectsForGroup");
                return null;
            }
            // Only the keys carry meaning. Every value is stored as null, so the table serves as a
            // set of project ids.
            Hashtable hashProjectGUID = new Hashtable();
            try
            {
                IDbCommand cmd = CreateIDBCommand();
                // The project ids are read straight from the group-project link table, without
                // querying the project table itself.
                cmd.CommandText = new StringBuilder("SELECT ").
                    Append(GeoGroup.sqlGroupProject_ProjectID).
                    Append(" FROM ").Append(GeoGroup.sqlTableGroupProject).
                    Append(" WHERE ").Append(GeoGroup.sqlGroupProject_GroupID).Append(" = ").Append(GetParameterBindingName("P1")).ToString();

                cmd.Parameters.Add(CreateIDBParameter("P1", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGroupGUID));
                if (logger.IsDebugEnabled) logger.Debug("SQL: " + cmd.CommandText);

                IDataReader rdr = cmd.ExecuteReader();

                while (rdr.Read())
                {
                    // Column 0 is read with no null check. Hashtable.Add throws ArgumentException
                    // if the same project id comes back twice.
                    hashProjectGUID.Add(rdr.GetString(0), null);
                }
                rdr.Close();
                rdr.Dispose();
                rdr = null;
                cmd.Dispose();
                cmd = null;
            }
            catch (OleDbException exc)
            {
                // OleDbException becomes P_SEARCH_ERROR with the code and the message, and the
                // original is not attached.
                throw new GeoException(GeoException.P_SEARCH_ERROR, exc.ErrorCode.ToString() + "-" + exc.Message);
            }
            if (logger.IsInfoEnabled) logger.Info("End FindGeoGroupsForProject");
            return hashProjectGUID;
        }
        #endregion
        #region FindGeoApplicationProfiles
        /// <summary>
        /// Returns a dictionary of GeoApplicationProfile-objects on the search-criterias
        /// The key of the dictionary will be the GeoApplicationProfile's GUID
        /// </summary>
        internal override IDictionary<string, GeoApplicationProfile> FindGeoApplicationProfiles(string pSearchName, string pGUID, string pApplicationRoleGUID)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindGeoApplicationProfiles");

            IDictionary<string, GeoApplicationProfile> arlGeoApplicationProfile = new Dictionary<string, GeoApplicationProfile>(10);
            GeoApplicationProfile geoApplicationProfile;
            try
            {
                IDbCommand cmd = CreateIDBCommand();
                // GeoObject.sqlGUID supplies the GUID column name, unqualified, alongside the
                // profile's own name and description columns.
                StringBuilder sb = new StringBuilder("SELECT ").
                    Append(GeoObject.sqlGUID).Append(",").
                    Append(GeoApplicationProfile.sqlName).Append(",").
                    Append(GeoApplicationProfile.sqlDescription).
                    Append(" FROM ").Append(GeoApplicationProfile.sqlTable);
                //hier wird der where clause gebaut 
                StringBuilder whereClause = new StringBuilder("");
                #region whereClause konstruieren
                // The name is skipped when null, '*' or empty, and is bound with a size of 64.
                // pGUID and pApplicationRoleGUID have Equals called on them, so callers pass empty
                // strings, not null, to skip them; '*' is not treated as a wildcard for either.
                if (pSearchName != null && !pSearchName.Equals("*") && !pSearchName.Equals(""))
                {
                    if (whereClause.Length > 0) whereClause.Append(" AND ");
                    whereClause.Append(GeoApplicationProfile.sqlName).Append(" like ").Append(GetParameterBindingName("P1"));
                    cmd.Parameters.Add(CreateIDBParameter("P1", OleDbType.VarChar, 64, pSearchName, true));
                }
                if (!pGUID.Equals(""))
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND ");
                    }

                    whereClause.Append(GeoObject.sqlGUID).Append(" = ").Append(GetParameterBindingName("P2"));
                    cmd.Parameters.Add(CreateIDBParameter("P2", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
                }

                if (!pApplicationRoleGUID.Equals(""))
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND ");
                    }

                    // A role filter adds the application-roles link table to FROM. It ties its
                    // profile id to the profile GUID and its role id to P3, so only profiles
                    // linked to that role remain.
                    sb.Append(",").Append(GeoApplicationProfile.sqlTableApplicationRoles);
                    whereClause.Append(GeoApplicationProfile.sqlApplicationRoles_ProfileID).Append("=").Append(GeoObject.sqlGUID).Append(" AND ");
                    whereClause.Append(GeoApplicationProfile.sqlApplicationRoles_RoleID).Append(" = ").Append(GetParameterBindingName("P3"));
                    cmd.Parameters.Add(CreateIDBParameter("P3", OleDbType.VarChar, Globals.sqlUUID_LengthString, pApplicationRoleGUID));
                }
                #endregion

                // The branches are in reverse order compared with the other searches, but the
                // result is the same: WHERE is added only when conditions exist.
                if (whereClause.Length > 0)
                {
                    cmd.CommandText = sb.Append(" WHERE ").Append(whereClause).ToString();
                }
                else
                {
                    cmd.CommandText = sb.ToString();
                }

                if (logger.IsDebugEnabled) logger.Debug("SQL: " + cmd.CommandText);

                String pProfileGUID = "";
                String pProfileName = "";
                String pProfileDescription = "";
                IDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    pProfileGUID = rdr.IsDBNull(0) ? "" : rdr.GetString(0);
                    pProfileName = rdr.IsDBNull(1) ? "" : rdr.GetString(1);
                    pProfileDescription = rdr.IsDBNull(2) ? "" : rdr.GetString(2);
                    geoApplicationProfile = new GeoApplicationProfile(mUserMgmt, pProfileGUID, pProfileName, pProfileDescription);
                    // Each profile is keyed by its GUID property, and null columns become empty
                    // strings.
                    arlGeoApplicationProfile.Add(geoApplicationProfile.GUID, geoApplicationProfile);
                }
	            rdr.Close();
	            rdr.Dispose();
                rdr = null;
                cmd.Dispose();
                cmd = null;
            }
            catch (OleDbException exc)
            {
                // This uses APP_SEARCH_ERROR, the same code as the application search, and the
                // original OleDbException is not attached.
                throw new GeoException(GeoException.APP_SEARCH_ERROR, exc.ErrorCode.ToString() + "-" + exc.Message);
            }

            if (logger.IsDebugEnabled || logger.IsInfoEnabled)
            {
                logger.Debug("return Array of " + arlGeoApplicationProfile.Count.ToString() + " GeoApplicationProfile(s)");
                logger.Debug("End FindGeoApplicationProfiles");
            }
            return arlGeoApplicationProfile;
        }
        #endregion
        #region FindGeoConfigurationItems
        /// <summary>
        /// Returns a dictionary of GeoConfigurationItem-objects on the search-criterias
        /// The key of the dictionary will be the GeoConfigurationItem's GUID
        /// </summary>
        internal override IDictionary<string, GeoConfigurationItem> FindGeoConfigurationItems(string pCategory, string pKey, string pGUID)
        {
            if (logger.IsInfoEnabled) logger.Info("Start FindGeoConfigurationItems");

            IDictionary<string, GeoConfigurationItem> arlGeoConfigurationItem = new Dictionary<string, GeoConfigurationItem>(10);
            GeoConfigurationItem geoConfigurationItem;
            try
            {
                IDbCommand cmd = CreateIDBCommand();
                // Four columns are selected, GUID, category, key and value, and they are read by
                // position 0 to 3 below.
                StringBuilder sb = new StringBuilder("SELECT ").
                    Append(GeoObject.sqlGUID).Append(",").
                    Append(GeoConfigurationItem.sqlCategory).Append(",").
                    Append(GeoConfigurationItem.sqlKey).Append(",").
                    Append(GeoConfigurationItem.sqlValue).
                    Append(" FROM ").Append(GeoConfigurationItem.sqlTable);
                //hier wird der where clause gebaut 
                StringBuilder whereClause = new StringBuilder("");
                #region whereClause konstruieren

                // Category and key are like-matched with a size of 64 and are skipped when null,
                // empty or '*'. The GUID is skipped only when null or empty.
                if (pCategory != null && !pCategory.Equals("") && !pCategory.Equals("*"))
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND");
                    }
                    whereClause.Append(" ").Append(GeoConfigurationItem.sqlCategory).Append(" like ").Append(GetParameterBindingName("P1"));
                    cmd.Parameters.Add(CreateIDBParameter("P1", OleDbType.VarChar, 64, pCategory, true));
                }
                if (pKey != null && !pKey.Equals("") && !pKey.Equals("*"))
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND");
                    }
                    whereClause.Append(" ").Append(GeoConfigurationItem.sqlKey).Append(" like ").Append(GetParameterBindingName("P2"));
                    cmd.Parameters.Add(CreateIDBParameter("P2", OleDbType.VarChar, 64, pKey, true));
                }
                if (pGUID != null && !pGUID.Equals(""))
                {
                    if (whereClause.Length > 0)
                    {
                        whereClause.Append(" AND");
                    }
                    whereClause.Append(" ").Append(GeoObject.sqlGUID).Append(" = ").Append(GetParameterBindingName("P3"));
                    cmd.Parameters.Add(CreateIDBParameter("P3", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
                }
                #endregion

                // check if whereClause exists, build SQL
                if (whereClause.Length == 0)
                {
                    cmd.CommandText = sb.ToString();
                }
                else
                {
                    cmd.CommandText = sb.Append(" WHERE ").Append(whereClause).ToString();
                }

                if (logger.IsDebugEnabled) logger.Debug("SQL: " + cmd.CommandText);

                String pGUID1 = "";
                String pCategory1 = "";
                String pKey1 = "";
                String pValue1 = "";
                IDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    // Null columns, including a null value, become empty strings, so an item
                    // without a value cannot be told apart from one whose value is "".
                    pGUID1 = rdr.IsDBNull(0) ? "" : rdr.GetString(0);
                    pCategory1 = rdr.IsDBNull(1) ? "" : rdr.GetString(1);
                    pKey1 = rdr.IsDBNull(2) ? "" : rdr.GetString(2);
                    pValue1 = rdr.IsDBNull(3) ? "" : rdr.GetString(3);
                    geoConfigurationItem = new GeoConfigurationItem(mUserMgmt, pGUID1, pCategory1, pKey1, pValue1);
                    // Items are keyed by their GUID property, and Dictionary.Add throws on a
                    // repeated key.
                    arlGeoConfigurationItem.Add(geoConfigurationItem.GUID, geoConfigurationItem);
                }

                rdr.Close();
                rdr.Dispose();
                rdr = null;
                cmd.Dispose();
                cmd = null;
            }
            catch (OleDbException exc)
            {
                // OleDbException becomes FC_SEARCH_ERROR with the code, " - ", the message and the
                // original as inner exception.
                throw new GeoException(GeoException.FC_SEARCH_ERROR, exc.ErrorCode.ToString() + " - " + exc.Message, exc);
            }

            if (logger.IsDebugEnabled || logger.IsInfoEnabled)
            {
                logger.Debug("return Array of " + arlGeoConfigurationItem.Count.ToString() + " GeoConfigurationItem(s)");
                logger.Debug("End FindGeoConfigurationItem");
            }
            return arlGeoConfigurationItem;
        }
        #endregion
        #endregion
    }
}
