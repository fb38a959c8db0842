/*
 * Runs read-only searches against the user-management database and turns each result row into a
 * model object: print profiles, feature classes, tables, templates, print-profile properties and
 * application roles. Most searches follow one pattern. A SELECT over fixed column constants gets a
 * separate WHERE buffer, and each supplied filter appends its own condition to it, joined by AND,
 * plus one bound parameter. A reader loop then maps NULL columns to empty strings and adds each
 * object to a dictionary keyed by GUID. Provider failures are rethrown as GeoException with a code
 * for that search, and every query runs through ExecuteReader, so nothing here writes.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using log4net;

namespace bralemex.UserMgmt
{
	/// <summary>
	/// Basis class for Geo<-->SQL Server connection. It's an middleware 
	/// layer between the UserMg-Classes and SQL - Databases.
	/// 
	/// All SQL - Token (tablename and fieldname) are fixed in the 
	/// model classes. 
	/// </summary>
	internal abstract partial class GeoSQLConnector : GeoConnector
	{
        /// <summary>
        /// Find GeoPrintProfiles with specified search parameter
        /// </summary>
        /// <param name="pSearchName">SQL search expression with jokers for GeoPrintProfile.Name</param>
        /// <param name="pSearchDescription">SQL search expression with jokers for GeoPrintProfile.Description</param>
        /// <param name="pGUID">SQL search expression for exact match of GeoPrintProfile.GUID</param>
        /// <returns>Dictionary of GeoPrintProfile by GUID</returns>
        /// <exception cref="GeoException">
        ///	Will be thrown when database access failed
        ///	
        ///	Possible codes of GeoException.code:
        ///	PP_SEARCH_ERROR (Unknown error during findGeoGeoPrintProfile)
        /// </exception>
        internal override IDictionary<string, GeoPrintProfile> FindGeoPrintProfiles(string pSearchName, string pSearchDescription, string pGUID)
        {
            if (logger.IsInfoEnabled)
                logger.Info("Start FindGeoPrintProfiles");

            // Results are keyed by the GUID column; the capacity of 5 is only a starting size and
            // the dictionary grows as rows arrive.
            IDictionary<string, GeoPrintProfile> r = new Dictionary<string, GeoPrintProfile>(5);

            // The outer catch takes any exception, including the GeoException thrown from the row
            // loop, and rethrows it as PP_SEARCH_ERROR carrying only the inner message, so callers
            // see one error code for every failure in this method.
            try
            {
                IDbCommand mCommand = CreateIDBCommand();

                // The select list fixes the reader ordinals used below: 0 is the GUID, 1 the name,
                // 2 the description.
                StringBuilder mSQLBuf = new StringBuilder("SELECT ")
                .Append(GeoObject.sqlGUID)
                .Append(",")
                .Append(GeoPrintProfile.sqlName)
                .Append(",")
                .Append(GeoPrintProfile.sqlDescription)
                .Append(" FROM ")
                .Append(GeoPrintProfile.sqlTable);

                // Holds only the conditions. It is attached after a WHERE keyword further down
                // only when at least one filter was given, so a search with no filters returns
                // every row of the table.
                StringBuilder mSQLWhereBuf = new StringBuilder("");

                // A null, empty or "*" name means no name filter. Any other value is bound as a
                // LIKE pattern, so SQL wildcards in it take effect; for example "Plot%" keeps
                // every profile whose name starts with Plot.
                if (pSearchName != null && !pSearchName.Equals("") && !pSearchName.Equals("*"))
                {
                    // append search string to sql string
                    if (mSQLWhereBuf.Length > 0)
                    {
                        mSQLWhereBuf.Append(" AND");
                    }
                    mSQLWhereBuf.Append(" ")
                    .Append(GeoPrintProfile.sqlName)
                    .Append(" like ")
                    .Append(GetParameterBindingName("P1"));
                    // add OleDbParameter
                    mCommand.Parameters.Add(
                        CreateIDBParameter("P1", System.Data.OleDb.OleDbType.VarChar, 64, pSearchName, true));
                }

                if (pSearchDescription != null && !pSearchDescription.Equals("") && !pSearchDescription.Equals("*"))
                {
                    // append search string to sql string
                    if (mSQLWhereBuf.Length > 0)
                    {
                        // The AND check keeps conditions joined correctly whatever subset of
                        // filters is set. With a name and a description both given, the buffer
                        // reads " name like <P1> AND description like <P2>", and the parameters
                        // are added in that same order.
                        mSQLWhereBuf.Append(" AND");
                    }
                    mSQLWhereBuf.Append(" ")
                    .Append(GeoPrintProfile.sqlDescription)
                    .Append(" like ")
                    .Append(GetParameterBindingName("P2"));
                    // add OleDbParameter
                    mCommand.Parameters.Add(
                        CreateIDBParameter("P2", System.Data.OleDb.OleDbType.VarChar, 255, pSearchDescription, true));
                }

                // Unlike the two text filters, pGUID must not be null: Equals on null throws, and
                // the outer catch turns that into PP_SEARCH_ERROR. An empty string skips the
                // filter. Here "*" is not a wildcard but is compared literally with =.
                if (!pGUID.Equals(""))
                {
                    // append search string to sql string
                    if (mSQLWhereBuf.Length > 0)
                    {
                        mSQLWhereBuf.Append(" AND");
                    }
                    mSQLWhereBuf.Append(" ")
                    .Append(GeoObject.sqlGUID)
                    .Append(" = ")
                    .Append(GetParameterBindingName("P3"));
                    // add OleDbParameter
                    mCommand.Parameters.Add(
                        CreateIDBParameter("P3", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
                }

                // Each condition starts with a space, so the finished text reads "... WHERE  name
                // like <P1>" with two spaces, which SQL accepts.
                if (mSQLWhereBuf.Length > 0)
                {
                    mSQLBuf.Append(" WHERE ").Append(mSQLWhereBuf);
                }

                mCommand.CommandText = mSQLBuf.ToString();

                if (logger.IsDebugEnabled)
                    logger.Debug("SQL: " + mCommand.CommandText);

				IDataReader mIDR = mCommand.ExecuteReader();
				
				// These are reassigned on every row; the initial empty values are never used for
				// an object.
				String sGUID				= "";
				String sPrintProfileName	= "";
				String sDescription			= "";

                //Iterate over Resultset
                while (mIDR.Read())
				{
                    if (logger.IsDebugEnabled)
                        logger.Debug("found another GeoPrintProfile");

                    try
                    {
						// A NULL GUID becomes "", so two rows with NULL GUIDs would map to the
						// same dictionary key.
						sGUID				= (mIDR.IsDBNull(0)?"":mIDR.GetString(0));
						sPrintProfileName	= (mIDR.IsDBNull(1)?"":mIDR.GetString(1));
						sDescription		= (mIDR.IsDBNull(2)?"":mIDR.GetString(2));

                        GeoPrintProfile mGeoPrintProfile = 
							new GeoPrintProfile(mUserMgmt, sGUID, sPrintProfileName, sDescription);
						// Dictionary.Add throws ArgumentException when a GUID is already present.
						// The inner catch turns this, and any constructor failure, into
						// PP_SEARCH_ERROR, and the outer catch then wraps that GeoException once
						// more with the same code and message.
						r.Add(sGUID, mGeoPrintProfile);
                    }
                    catch (System.Exception e)
                    {
                        throw new GeoException(GeoException.PP_SEARCH_ERROR, e.Message);
                    }
                }
                // The reader is closed before its command is disposed. These steps run only when
                // no exception occurred, since both catch blocks throw.
                mIDR.Close();
                mIDR.Dispose();
                mIDR = null;

                mCommand.Dispose();
                mCommand = null;
            }
            catch (System.Exception e)
            {
                throw new GeoException(GeoException.PP_SEARCH_ERROR, e.Message);
            }

            if (logger.IsDebugEnabled || logger.IsInfoEnabled)
            {
                logger.Debug("return Array of " + r.Count.ToString() + " GeoPrintProfile(s)");
                logger.Debug("End FindGeoPrintProfiles");
            }

            return r;
        }


		/// <summary>
		/// Find GeoFeatureClass with SQL - Search Token.
		/// </summary>
		/// <param name="pSearchName">SQL search expression with jokers for GeoFeatureClass.Name</param>
		/// <param name="pSearchDescription">SQL search expression with jokers for GeoFeatureClass.Description</param>
		/// <param name="pGUID">SQL search expression for exact match of GeoFeatureClass.GUID</param>
		/// <param name="pDSGUID">SQL search expression for exact match GeoFeatureClass.DataSourceID</param>
		/// <param name="pGroupFC">GeoGroup for FeatureClass permission</param>
		/// <param name="pWhereGeoFCPermissionforGroupExists">true - simpel a `in` relationship, 
		///											 false - use not ..in</param>
		/// <param name="pGroupFld">GeoGroup for Field permission</param>
		/// <param name="pWhereGeoFldPermissionforGroupExists">true - simpel a `in` relationship, 
		///											 false - use not ..in</param>
		/// <returns>Dictionary of GeoFeatureClass by GUID</returns>
		/// <exception cref="GeoException">
		///	Will be thrown when database access failed
		///	
		///	Possible codes of ErrorCode.code:
		///	FC_SEARCH_ERROR (Unknown error during findGeoFeatureClass)
		/// </exception>
		internal override IDictionary<string, GeoFeatureClass> FindGeoFeatureClasses(
				String    pSearchName,
				String    pSearchDescription,
				String    pGUID,
				String    pDSGUID,
				GeoGroup  pGroupFC,
				Boolean   pWhereGeoFCPermissionforGroupExists,
				GeoGroup  pGroupFld,
				Boolean   pWhereGeoFldPermissionforGroupExists)
		{
			if (logger.IsInfoEnabled)
				logger.Info("Start FindGeoFeatureClasses");

			// Keyed by the GUID column; 10 is only the initial capacity.
			IDictionary<string, GeoFeatureClass> r = new Dictionary<string, GeoFeatureClass>(10);

			// Only OleDbException is caught here and rethrown as FC_SEARCH_ERROR, with the
			// provider error code prefixed and the original attached. Other exceptions leave the
			// method as they are, for example a NullReferenceException from a null pGUID or
			// pDSGUID, or an ArgumentException from a duplicate key.
			try
			{
				IDbCommand mCommand = CreateIDBCommand();

				// Column order sets the ordinals read below: GUID, feature class name,
				// description, data source ID.
				StringBuilder mSQLBuf = new StringBuilder("SELECT ")
					.Append(GeoObject.sqlGUID)
					.Append(",")
					.Append(GeoFeatureClass.sqlFeatureClassName)
					.Append(",")
					.Append(GeoFeatureClass.sqlDesc)
					.Append(",")
					.Append(GeoFeatureClass.sqlDataSourceID);

				mSQLBuf.Append(" FROM ").Append(GeoFeatureClass.sqlTable);

				StringBuilder mSQLWhereBuf = new StringBuilder("");

				// Null, empty or "*" skip the name filter; other values are LIKE patterns.
				// Parameter names are "P_" plus the column constant, so each is distinct as long
				// as the column constants differ.
				if (pSearchName != null && !pSearchName.Equals("") && !pSearchName.Equals("*"))
				{
					// append sarch string to sql string
					if (mSQLWhereBuf.Length > 0)
					{
						mSQLWhereBuf.Append(" AND ");
					}
					mSQLWhereBuf.Append(GeoFeatureClass.sqlFeatureClassName)
						.Append(" like ")
						.Append(GetParameterBindingName("P_" + GeoFeatureClass.sqlFeatureClassName));
					// add OleDbParameter
					mCommand.Parameters.Add(
						CreateIDBParameter("P_" + GeoFeatureClass.sqlFeatureClassName, System.Data.OleDb.OleDbType.VarChar, 255, pSearchName, true));
				}

				if (pSearchDescription != null && !pSearchDescription.Equals("") && !pSearchDescription.Equals("*"))
				{
					// append sarch string to sql string
					if (mSQLWhereBuf.Length > 0)
					{
						mSQLWhereBuf.Append(" AND ");
					}
					mSQLWhereBuf.Append(GeoFeatureClass.sqlDesc)
						.Append(" like ")
						.Append(GetParameterBindingName("P_" + GeoFeatureClass.sqlDesc));
					// add OleDbParameter
					mCommand.Parameters.Add(
						CreateIDBParameter("P_" + GeoFeatureClass.sqlDesc, System.Data.OleDb.OleDbType.VarChar, 255, pSearchDescription, true));
				}

				// pGUID and pDSGUID must be non-null strings. Empty skips each filter, and any
				// other value is matched exactly with =.
				if (!pGUID.Equals(""))
				{
					// append sarch string to sql string
					if (mSQLWhereBuf.Length > 0)
					{
						mSQLWhereBuf.Append(" AND ");
					}
					mSQLWhereBuf.Append(GeoObject.sqlGUID)
						.Append(" = ")
						.Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
					// add OleDbParameter
					mCommand.Parameters.Add(
						CreateIDBParameter("P_" + GeoObject.sqlGUID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
				}

				if (!pDSGUID.Equals(""))
				{
					// append sarch string to sql string
					if (mSQLWhereBuf.Length > 0)
					{
						mSQLWhereBuf.Append(" AND ");
					}
					mSQLWhereBuf.Append(GeoFeatureClass.sqlDataSourceID)
						.Append(" = ")
						.Append(GetParameterBindingName("P_" + GeoFeatureClass.sqlDataSourceID));
					// add OleDbParameter
					mCommand.Parameters.Add(
						CreateIDBParameter("P_" + GeoFeatureClass.sqlDataSourceID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pDSGUID));
				}

				// Keeps feature classes that own at least one field with a permission row for
				// pGroupFld (IN), or none (NOT IN). The subquery joins the field and
				// field-permission tables through the field GUID and returns each field's
				// feature-class reference. For example, a class whose fields are A and B, where
				// only B has a row for the group, is kept when the flag is true and dropped when
				// it is false.
				if (pGroupFld != null)
				{
					// use permission for field depending on group
					// append sarch string to sql string
					if (mSQLWhereBuf.Length > 0)
					{
						mSQLWhereBuf.Append(" AND ");
					}
					mSQLWhereBuf.Append(GeoObject.sqlGUID)
						.Append(pWhereGeoFldPermissionforGroupExists ? " IN " : " NOT IN ")
						.Append("(SELECT ").Append(GeoField.sqlFeatureClass)
						.Append(" FROM ").Append(GeoField.sqlTable).Append(",").Append(GeoFieldPermission.sqlTable)
						.Append(" WHERE ").Append(GeoFieldPermission.sqlGroupID).Append(" = ").Append(GetParameterBindingName("P_" + GeoFieldPermission.sqlGroupID))
						.Append(" AND ")
						.Append(GeoField.sqlTable).Append(".").Append(GeoObject.sqlGUID).Append("=").Append(GeoFieldPermission.sqlFieldGUID)
						.Append(")");
					// add OleDbParameter
					mCommand.Parameters.Add(
						CreateIDBParameter("P_" + GeoFieldPermission.sqlGroupID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGroupFld.GUID));
				}

				// Applied after the field filter, so its parameter follows the field-group
				// parameter in the list just as its placeholder follows in the text. IN keeps
				// classes that have a permission row for pGroupFC, and NOT IN keeps classes
				// without one. Both group filters can be combined.
				if (pGroupFC != null)
				{
					// use permission for feature depending on group
					if (mSQLWhereBuf.Length > 0)
					{
						mSQLWhereBuf.Append(" AND ");
					}
					// The P1_ prefix keeps this parameter name apart from the field-permission
					// group parameter even if both group columns share one name.
					mSQLWhereBuf.Append(GeoObject.sqlGUID)
						.Append(pWhereGeoFCPermissionforGroupExists ? " IN " : " NOT IN ")
						.Append("(SELECT ").Append(GeoFeatureClassPermission.sqlFeatureClassGUID)
						.Append(" FROM ").Append(GeoFeatureClassPermission.sqlTable)
						.Append(" WHERE ").Append(GeoFeatureClassPermission.sqlGroupID)
						.Append(" = ").Append(GetParameterBindingName("P1_" + GeoFeatureClassPermission.sqlGroupID))
						.Append(")");
					// add OleDbParameter
					mCommand.Parameters.Add(
						CreateIDBParameter("P1_" + GeoFeatureClassPermission.sqlGroupID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGroupFC.GUID));
				}

				// With no conditions the query returns every feature class.
				if (mSQLWhereBuf.Length == 0)
					mCommand.CommandText = mSQLBuf.ToString();
				else
					mCommand.CommandText = mSQLBuf.Append(" WHERE ").Append(mSQLWhereBuf).ToString();

                if (logger.IsDebugEnabled)
                    logger.Debug("SQL: " + mCommand.CommandText);

				// Reassigned on every row; NULL columns become empty strings.
				String sGUID = "";
				String sFeatureClassName = "";
				String sDescription = "";
				String sDocument = "";

				IDataReader mIDR = mCommand.ExecuteReader();

				while (mIDR.Read())
				{
					if (logger.IsDebugEnabled)
						logger.Debug("found another GeoFeatureClass");

					sGUID				= (mIDR.IsDBNull(0)?"":mIDR.GetString(0));
					sFeatureClassName	= (mIDR.IsDBNull(1)?"":mIDR.GetString(1));
					sDescription		= (mIDR.IsDBNull(2)?"":mIDR.GetString(2));
					// The fourth selected column is the data source ID, and it is passed as the
					// fifth constructor argument.
					sDocument			= (mIDR.IsDBNull(3)?"":mIDR.GetString(3));

					GeoFeatureClass _fc = new GeoFeatureClass(mUserMgmt, sGUID, sFeatureClassName, sDescription, sDocument);
					// A repeated GUID, including two NULL GUIDs both mapped to "", makes Add throw
					// ArgumentException, which is not caught here.
					r.Add(sGUID, _fc);
				}
				// Cleanup runs only on success; the catch below always throws.
				mIDR.Close();
				mIDR.Dispose();
				mIDR = null;

				mCommand.Dispose();
				mCommand = null;
			}
			catch (System.Data.OleDb.OleDbException oleE)
			{
				throw new GeoException(GeoException.FC_SEARCH_ERROR, oleE.ErrorCode.ToString() + " - " + oleE.Message, oleE);
			}

			if (logger.IsDebugEnabled || logger.IsInfoEnabled)
			{
				logger.Debug("return Array of " + r.Count.ToString() + " GeoFeatureClass(es)");
				logger.Debug("End FindGeoFeatureClasses");
			}

			return r;
        }

		/// <summary>
		/// Search for existing GeoTable with SQL - Grammar
		/// </summary>
		/// <param name="pSearchName">SQL search expression with jokers for GeoTable.Name</param>
		/// <param name="pSearchDescription">SQL search expression with jokers for GeoTable.Description</param>
		/// <param name="pGUID">SQL search expression for exact match GeoTable.GUID</param>
		/// <param name="pDSGUID">SQL search expression for exact match GeoTable.DataSourceID</param>
		/// <param name="pGroupGUID">GeoGroup for permission searches</param>
		/// <param name="pWhereGeoPermissionforGroupExist">true - simpel a `in` relationship, 
		///											 false - use not ..in</param>
		/// <returns>Dictionary of GeoTable by GUID</returns>		
		/// <exception cref="GeoException">
		///	Will be thrown when database access failed
		///	
		///	Possible codes of GeoException.code:
		///	T_SEARCH_ERROR (Unknown error during findGeoTable)
		/// </exception>
		internal override IDictionary<string, GeoTable> FindGeoTables(
			String pSearchName,
			String pSearchDescription,
			String pGUID,
			String pDSGUID,
			String pGroupGUID,
			Boolean pWhereGeoPermissionforGroupExist)
		{
			if (logger.IsInfoEnabled)
				logger.Info("Start FindGeoTable");

			IDictionary<string, GeoTable> r = new Dictionary<string, GeoTable>(10);

			// Same pattern as the feature-class search but with a single permission filter. Only
			// OleDbException is rethrown, as T_SEARCH_ERROR; other exceptions pass through.
			try
			{
				IDbCommand mCommand = CreateIDBCommand();

				// Ordinals below: 0 GUID, 1 table name, 2 description, 3 data source ID.
				StringBuilder mSQLBuf = new StringBuilder("SELECT ")
					.Append(GeoObject.sqlGUID)
					.Append(",")
					.Append(GeoTable.sqlTableName)
					.Append(",")
					.Append(GeoTable.sqlDesc)
					.Append(",")
					.Append(GeoTable.sqlDataSourceID);

				mSQLBuf.Append(" FROM ").Append(GeoTable.sqlTable);

				StringBuilder mSQLWhereBuf = new StringBuilder("");

				// Null, empty or "*" skip the name filter; any other value is bound as a LIKE
				// pattern.
				if (pSearchName != null && !pSearchName.Equals("") && !pSearchName.Equals("*"))
				{
					// append search string to sql string
					if (mSQLWhereBuf.Length > 0)
					{
						mSQLWhereBuf.Append(" AND ");
					}
					mSQLWhereBuf.Append(GeoTable.sqlTableName)
						.Append(" like ")
						.Append(GetParameterBindingName("P_" + GeoTable.sqlTableName));
					// add OleDbParameter
					mCommand.Parameters.Add(
						CreateIDBParameter("P_" + GeoTable.sqlTableName, System.Data.OleDb.OleDbType.VarChar, 255, pSearchName, true));
				}

				if (pSearchDescription != null && !pSearchDescription.Equals("") && !pSearchDescription.Equals("*"))
				{
					// append search string to sql string
					if (mSQLWhereBuf.Length > 0)
					{
						mSQLWhereBuf.Append(" AND ");
					}
					mSQLWhereBuf.Append(GeoTable.sqlDesc)
						.Append(" like ")
						.Append(GetParameterBindingName("P_" + GeoTable.sqlDesc));
					// add OleDbParameter
					mCommand.Parameters.Add(
						CreateIDBParameter("P_" + GeoTable.sqlDesc, System.Data.OleDb.OleDbType.VarChar, 255, pSearchDescription, true));
				}

				// pGUID must be non-null; empty skips the filter, otherwise exact match.
				if (!pGUID.Equals(""))
				{
					// append search string to sql string
					if (mSQLWhereBuf.Length > 0)
					{
						mSQLWhereBuf.Append(" AND ");
					}
					mSQLWhereBuf.Append(GeoObject.sqlGUID)
						.Append(" =")
						.Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
					// add OleDbParameter
					mCommand.Parameters.Add(
						CreateIDBParameter("P_" + GeoObject.sqlGUID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
				}

				// pDSGUID must be non-null; empty skips the filter, otherwise the data source ID
				// must equal it exactly.
				if (!pDSGUID.Equals(""))
				{
					// append search string to sql string
					if (mSQLWhereBuf.Length > 0)
					{
						mSQLWhereBuf.Append(" AND ");
					}
					mSQLWhereBuf.Append(GeoTable.sqlDataSourceID)
						.Append(" = ")
						.Append(GetParameterBindingName("P_" + GeoTable.sqlDataSourceID));
					// add OleDbParameter
					mCommand.Parameters.Add(
						CreateIDBParameter("P_" + GeoTable.sqlDataSourceID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pDSGUID));
				}

				// The group arrives as a GUID string, and null or empty skips the filter. IN keeps
				// tables that have a permission row for that group, and NOT IN keeps those
				// without; with false the result is the tables the group has no permission entry
				// for.
				if (!string.IsNullOrEmpty(pGroupGUID))
				{
					// use permission depending on group
					if (mSQLWhereBuf.Length > 0)
					{
						mSQLWhereBuf.Append(" AND ");
					}
					mSQLWhereBuf.Append(GeoObject.sqlGUID)
						.Append(pWhereGeoPermissionforGroupExist ? " IN " : " NOT IN ")
						.Append("(SELECT ").Append(GeoTablePermission.sqlTableGUID)
						.Append(" FROM ").Append(GeoTablePermission.sqlTable)
						.Append(" WHERE ").Append(GeoTablePermission.sqlGroupID)
						.Append(" = ").Append(GetParameterBindingName("P_" + GeoTablePermission.sqlGroupID))
						.Append(")");
					// add OleDbParameter
					mCommand.Parameters.Add(
						CreateIDBParameter("P_" + GeoTablePermission.sqlGroupID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGroupGUID));
				}

				// Without conditions every table row is returned.
				if (mSQLWhereBuf.Length == 0)
					mCommand.CommandText = mSQLBuf.ToString();
				else
					mCommand.CommandText = mSQLBuf.Append(" WHERE ").Append(mSQLWhereBuf).ToString();

                if (logger.IsDebugEnabled)
                    logger.Debug("SQL: " + mCommand.CommandText);

				String sGUID		 = "";
				String sTableName	 = "";
				String sDescription  = "";
				String sDocument	 = "";

				IDataReader mIDR = mCommand.ExecuteReader();

				while (mIDR.Read())
				{
                    if (logger.IsDebugEnabled)
                        logger.Debug("found another GeoTable");

					sGUID			=	(mIDR.IsDBNull(0)?"":mIDR.GetString(0));
					sTableName		=	(mIDR.IsDBNull(1)?"":mIDR.GetString(1));
					sDescription	=	(mIDR.IsDBNull(2)?"":mIDR.GetString(2));
					// Column 3 is the data source ID from the select list, handed to the
					// constructor as its fifth argument.
					sDocument		=	(mIDR.IsDBNull(3)?"":mIDR.GetString(3));

					GeoTable _table = 
						new GeoTable(mUserMgmt, sGUID, sTableName, sDescription, sDocument);
					// A repeated GUID makes Add throw ArgumentException, which escapes the
					// OleDbException catch.
					r.Add(sGUID, _table);
				}
				// Cleanup runs only on success.
				mIDR.Close();
				mIDR.Dispose();
				mIDR = null;

				mCommand.Dispose();
				mCommand = null;
			}
			catch (System.Data.OleDb.OleDbException oleE)
			{
				throw new GeoException(GeoException.T_SEARCH_ERROR, oleE.ErrorCode.ToString() + " - " + oleE.Message, oleE);
			}
			
			if (logger.IsDebugEnabled || logger.IsInfoEnabled)
			{
				logger.Debug("return Array of " + r.Count.ToString() + " GeoTable(s)");
				logger.Debug("End FindGeoTables");
			}

			return r;
        }

		/// <summary>
		/// Find for GeoTemplate with SQL -Grammar
		/// </summary>
		/// <param name="pSearchName">SQL search expression with jokers for GeoTemplate.Name</param>
		/// <param name="pGUID">SQL search expression for exact match of GeoTemplate.GUID</param>
		/// <param name="pTemplateType">filter for TemplateType</param>
		/// <param name="pMAPGUID">SQL search expression for exact match of GeoTemplate.MapGUID</param>
		/// <param name="pGroup">GeoGroup for Permission</param>
		/// <param name="pWhereGeoTemplatePermissionforGroupExists">true - simpel a `in` relationship, 
		///											 false - use not ..in</param>
		/// <returns>Dictionary of GeoTemplate by GUID</returns>		
		internal override IDictionary<string, GeoTemplate> FindGeoTemplates(
			String pSearchName,
			String pGUID,
			GeoTemplateType pTemplateType,
			String pMAPGUID,
			GeoGroup pGroup,
			Boolean pWhereGeoTemplatePermissionforGroupExists)
		{
			if (logger.IsInfoEnabled)
				logger.Info("Start FindGeoTemplate");

			IDictionary<string, GeoTemplate> r = new Dictionary<string, GeoTemplate>(10);

			// Provider errors become TE_SEARCH_ERROR. The GeoException for an unreadable type
			// value, and any other exception, pass through unchanged.
			try
			{
				IDbCommand mCommand = CreateIDBCommand();

				// Ordinals below: 0 GUID, 1 template name, 2 template type stored as text.
				StringBuilder mSQLBuf = new StringBuilder("SELECT ")
					.Append(GeoObject.sqlGUID)
					.Append(",")
					.Append(GeoTemplate.sqlTemplateName)
					.Append(",")
					.Append(GeoTemplate.sqlTemplateType);

				mSQLBuf.Append(" FROM ").Append(GeoTemplate.sqlTable);

				StringBuilder mSQLWhereBuf = new StringBuilder("");

				// Null, empty or "*" skip the name filter; any other value is a LIKE pattern.
				if (pSearchName != null && !pSearchName.Equals("") && !pSearchName.Equals("*"))
				{
					// append search string to sql string
					if (mSQLWhereBuf.Length > 0)
					{
						mSQLWhereBuf.Append(" AND ");
					}
					mSQLWhereBuf.Append(GeoTemplate.sqlTemplateName)
						.Append(" like ")
						.Append(GetParameterBindingName("P_" + GeoTemplate.sqlTemplateName));
					// add OleDbParameter
					mCommand.Parameters.Add(
						CreateIDBParameter("P_" + GeoTemplate.sqlTemplateName, System.Data.OleDb.OleDbType.VarChar, 255, pSearchName, true));
				}

				// pGUID must be non-null; empty skips the filter, otherwise exact match.
				if (!pGUID.Equals(""))
				{
					// append search string to sql string
					if (mSQLWhereBuf.Length > 0)
					{
						mSQLWhereBuf.Append(" AND ");
					}
					mSQLWhereBuf.Append(GeoObject.sqlGUID)
						.Append(" = ")
						.Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
					// add OleDbParameter
					mCommand.Parameters.Add(
						CreateIDBParameter("P_" + GeoObject.sqlGUID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
				}

				// eNone means any type. Any other member is bound as its name text, for example
				// GeoTemplateType.ePaper as "ePaper", and compared with LIKE against the stored
				// type column.
				if (pTemplateType != GeoTemplateType.eNone)
				{
					// append search string to sql string
					if (mSQLWhereBuf.Length > 0)
					{
						mSQLWhereBuf.Append(" AND ");
					}
					mSQLWhereBuf.Append(GeoTemplate.sqlTemplateType)
						.Append(" like ")
						.Append(GetParameterBindingName("P_" + GeoTemplate.sqlTemplateType));
					// add OleDbParameter
					mCommand.Parameters.Add(
						CreateIDBParameter("P_" + GeoTemplate.sqlTemplateType, System.Data.OleDb.OleDbType.VarChar, 32, pTemplateType.ToString(), true));
				}

				// A map GUID restricts the search to templates linked to that map. The template
				// GUID must equal a map row's template ID, and that row's map ID must equal
				// pMAPGUID. Null, empty or "*" skip this filter.
				if (pMAPGUID != null && !pMAPGUID.Equals("") && !pMAPGUID.Equals("*"))
				{
					// append search string to sql string
					if (mSQLWhereBuf.Length > 0)
					{
						mSQLWhereBuf.Append(" AND ");
					}
					// The map table joins the FROM list by comma. This append must come before
					// WHERE is attached at the end, because mSQLBuf still ends with the FROM list
					// at this point.
					mSQLBuf.Append(",").Append(GeoTemplate.sqlTableTemplateMaps);
					mSQLWhereBuf.Append(GeoObject.sqlGUID)
						.Append("=")
						.Append(GeoTemplate.sqlTemplateMap_TemplateID)
						.Append(" AND ")
						.Append(GeoTemplate.sqlTemplateMap_MapID)
						.Append(" = ")
						.Append(GetParameterBindingName("P_" + GeoTemplate.sqlTemplateMap_MapID));
					// add OleDbParameter
					mCommand.Parameters.Add(
						CreateIDBParameter("P_" + GeoTemplate.sqlTemplateMap_MapID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pMAPGUID));
				}

				// IN keeps templates that have a permission row for pGroup, and NOT IN keeps those
				// without; null skips the filter.
				if (pGroup != null)
				{
					// use permission for template depending on group
					// append search string to sql string
					if (mSQLWhereBuf.Length > 0)
					{
						mSQLWhereBuf.Append(" AND ");
					}
					mSQLWhereBuf.Append(GeoObject.sqlGUID)
						.Append(pWhereGeoTemplatePermissionforGroupExists ? " IN " : " NOT IN ")
						.Append("(SELECT ").Append(GeoTemplatePermission.sqlTemplateGUID)
						.Append(" FROM ").Append(GeoTemplatePermission.sqlTable)
						.Append(" WHERE ").Append(GeoTemplatePermission.sqlGroupID)
						.Append(" = ").Append(GetParameterBindingName("P_" + GeoTemplatePermission.sqlGroupID))
						.Append(")");
					// add OleDbParameter
					mCommand.Parameters.Add(
						CreateIDBParameter("P_" + GeoTemplatePermission.sqlGroupID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGroup.GUID));
				}

				// Without conditions every template is returned.
				if (mSQLWhereBuf.Length == 0)
					mCommand.CommandText = mSQLBuf.ToString();
				else
					mCommand.CommandText = mSQLBuf.Append(" WHERE ").Append(mSQLWhereBuf).ToString();

                if (logger.IsDebugEnabled)
                    logger.Debug("SQL: " + mCommand.CommandText);

				// Reassigned on every row; NULL columns become empty strings.
				String sGUID				= "";
				String sTemplateName		= "";
				String sTemplateTypeString	= "";

				IDataReader mIDR = mCommand.ExecuteReader();
				while (mIDR.Read())
				{
                    if (logger.IsDebugEnabled)
                        logger.Debug("found another GeoTable");

					sGUID				=	(mIDR.IsDBNull(0)?"":mIDR.GetString(0));
					sTemplateName		=	(mIDR.IsDBNull(1)?"":mIDR.GetString(1));
					sTemplateTypeString	= (mIDR.IsDBNull(2)?"":mIDR.GetString(2));

					// The initial ePaper is only a starting value: Parse either replaces it or the
					// catch throws.
					GeoTemplateType _type = GeoTemplateType.ePaper;
					try
					{
						// The stored text must be something Enum.Parse can convert to
						// GeoTemplateType, such as a member name. An empty string from a NULL
						// column, or any other text it cannot convert, is reported as
						// TE_DATA_INCONSISTENCY_TYPE with that text. Being a GeoException, this
						// escapes the OleDbException catch below.
						_type = (GeoTemplateType)Enum.Parse(typeof(GeoTemplateType), sTemplateTypeString);
					}
					catch (Exception)
					{
						throw new GeoException(GeoException.TE_DATA_INCONSISTENCY_TYPE, sTemplateTypeString);
					}
					GeoTemplate _template = new GeoTemplate(mUserMgmt, sGUID, sTemplateName, _type);
					// A repeated GUID makes Add throw ArgumentException, which is not caught here.
					r.Add(sGUID, _template);
				}
				// Cleanup runs only on success.
				mIDR.Close();
				mIDR.Dispose();
				mIDR = null;

				mCommand.Dispose();
				mCommand = null;
			}
			catch (System.Data.OleDb.OleDbException oleE)
			{
				throw new GeoException(GeoException.TE_SEARCH_ERROR, oleE.ErrorCode.ToString() + " - " + oleE.Message, oleE);
			}
			
			if (logger.IsDebugEnabled || logger.IsInfoEnabled)
			{
				logger.Debug("return Array of " + r.Count.ToString() + " GeoTemplate(s)");
				logger.Debug("End FindGeoTemplates");
			}

			return r;
        }

		/// <summary>
		/// Find all properties for passed in GeoObject.
		/// Use passed in value for pKey for a exact search.
		/// </summary>
		/// <param name="mGeoObject">GeoObject to search properties for</param>
		/// <param name="pKey">empty string for all properties or exactly search for one</param>
		/// <returns>Hashtable with key = property key, value = property value</returns>
		internal override Hashtable FindGeoProperties(GeoObject mGeoObject, String pKey)
		{
			if (logger.IsInfoEnabled)
				logger.Info("Start FindGeoProperties");

			// Maps property key to property value; stays empty when no rows match.
			Hashtable r = new Hashtable(10);

			// Only print profiles are looked up here. Any other GeoObject, and null, returns an
			// empty Hashtable without touching the database.
			if (mGeoObject is GeoPrintProfile)
			{
				try
				{
					// The profile-ID condition is always present, so the optional key condition
					// below can simply start with AND.
					StringBuilder mSQLBuf = new StringBuilder("SELECT ")
						.Append(GeoPrintProfile.sqlKey)
						.Append(",")
						.Append(GeoPrintProfile.sqlValue)
						.Append(" FROM ")
						.Append(GeoPrintProfile.sqlTableProperty)
						.Append(" WHERE ")
						.Append(GeoPrintProfile.sqlPrintProfileID)
						.Append("=")
						.Append(GetParameterBindingName("P_GUID"));

					// The GUID parameter is added before the optional key parameter, matching the
					// order of their placeholders in the text.
					IDbCommand mCommand = CreateIDBCommand();
					mCommand.Parameters.Add(
						CreateIDBParameter("P_GUID", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, mGeoObject.GUID));
					
					// A null or empty pKey returns every property of the profile; otherwise only
					// the row with exactly that key.
					if (!string.IsNullOrEmpty(pKey))
					{
						mSQLBuf.Append(" AND ").Append(GeoPrintProfile.sqlKey).Append(" = ").Append(GetParameterBindingName("P_" + GeoPrintProfile.sqlKey));
						mCommand.Parameters.Add(
							CreateIDBParameter("P_" + GeoPrintProfile.sqlKey, System.Data.OleDb.OleDbType.VarChar, 64, pKey));
					}

					mCommand.CommandText = mSQLBuf.ToString();

					IDataReader mIDR = mCommand.ExecuteReader();
					while (mIDR.Read())
					{
						// The key column has no NULL check, unlike the value; a NULL value becomes
						// "".
						String tmpKey = mIDR.GetString(0);
						String tmpValue = (mIDR.IsDBNull(1) ? "" : mIDR.GetString(1));

						// Hashtable.Add throws ArgumentException on a repeated key, which is not
						// caught here.
						r.Add(tmpKey, tmpValue);
					}
					mIDR.Close();
					mIDR.Dispose();
					mIDR = null;

					mCommand.Dispose();
					mCommand = null;
				}
				catch (System.Data.OleDb.OleDbException oleE)
				{
					// Provider errors are reported as PP_SEARCH_ERROR with the provider code in
					// the message but without the original exception attached.
					throw new GeoException(GeoException.PP_SEARCH_ERROR, oleE.ErrorCode.ToString() + "-" + oleE.Message);
				}
			}

			if (logger.IsDebugEnabled || logger.IsInfoEnabled)
			{
				logger.Debug("return Array of " + r.Count.ToString() + " GeoPropertie(s)");
				logger.Debug("End FindGeoProperties");
			}

			return r;
        }


        /// <summary>
        /// Finds application roles by name pattern, owning application, exact GUID and membership
        /// in an application profile. Each null or empty argument drops its filter, so all four
        /// left empty return every role.
        /// </summary>
        internal override IDictionary<string, GeoApplicationRole> FindGeoApplicationRoles(GeoApplication pGeoApplication, string pSearchName, string pGUID, GeoApplicationProfile pGeoApplicationProfile)
        {
            if (logger.IsInfoEnabled)
                logger.Info("Start FindGeoApplicationRoles with GeoApplication");

            Dictionary<string, GeoApplicationRole> retVal = new Dictionary<string, GeoApplicationRole>(10);

            // The command and its SQL are built outside the try, so only execution and reading are
            // covered by the OleDbException catch.
            IDbCommand mCommand = CreateIDBCommand();

            // Ordinals below: 0 GUID, 1 role name, 2 description, 3 application GUID.
            StringBuilder mSQLBuf = new StringBuilder("SELECT ")
                .Append(GeoObject.sqlGUID)
                .Append(",")
                .Append(GeoApplicationRole.sqlName)
                .Append(",")
                .Append(GeoApplicationRole.sqlDescription)
                .Append(",")
                .Append(GeoApplicationRole.sqlApplicationGUID)
                .Append(" FROM ")
                .Append(GeoApplicationRole.sqlTable);

            StringBuilder mSQLWhereBuf = new StringBuilder("");

            // Null, empty or "*" skip the name filter; any other value is a LIKE pattern.
            if (!string.IsNullOrEmpty(pSearchName) && !pSearchName.Equals("*"))
            {
                // append search string to sql string
                if (mSQLWhereBuf.Length > 0)
                {
                    mSQLWhereBuf.Append(" AND");
                }
                mSQLWhereBuf.Append(" ")
                    .Append(GeoApplicationRole.sqlName)
                    .Append(" like ")
                    .Append(GetParameterBindingName("P1"));

                // add OleDbParameter
                mCommand.Parameters.Add(
                    CreateIDBParameter("P1", System.Data.OleDb.OleDbType.VarChar, 64, pSearchName, true));
            }

            // Keeps roles whose application GUID equals the given application's GUID.
            if (pGeoApplication != null)
            {
                // append search string to sql string
                if (mSQLWhereBuf.Length > 0)
                {
                    mSQLWhereBuf.Append(" AND");
                }
                mSQLWhereBuf.Append(" ")
                    .Append(GeoApplicationRole.sqlApplicationGUID)
                    .Append(" = ")
                    .Append(GetParameterBindingName("P2"));
                // add OleDbParameter
                mCommand.Parameters.Add(
                    CreateIDBParameter("P2", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplication.GUID));
            }

            // Unlike the other searches, a null pGUID is allowed here, and "*" also skips the GUID
            // filter.
            if (!string.IsNullOrEmpty(pGUID) && !pGUID.Equals("*"))
            {
                // append search string to sql string
                if (mSQLWhereBuf.Length > 0)
                {
                    mSQLWhereBuf.Append(" AND");
                }
                mSQLWhereBuf.Append(" ")
                    .Append(GeoObject.sqlGUID)
                    .Append(" = ")
                    .Append(GetParameterBindingName("P3"));
                // add OleDbParameter
                mCommand.Parameters.Add(
                    CreateIDBParameter("P3", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID, true));
            }

            // Keeps only roles listed for pGeoApplicationProfile in the profile-role assignment
            // table; there is no NOT IN variant. For example, if profile X is assigned roles R1
            // and R2 and no other filter is set, the result holds at most R1 and R2.
            if (pGeoApplicationProfile != null)
            {
                // append search string to sql strig
                if (mSQLWhereBuf.Length > 0)
                {
                    mSQLWhereBuf.Append(" AND ");
                }
                mSQLWhereBuf.Append(GeoObject.sqlGUID)
                    .Append(" IN (SELECT ")
                    .Append(GeoApplicationProfile.sqlApplicationRoles_RoleID)
                    .Append(" FROM ")
                    .Append(GeoApplicationProfile.sqlTableApplicationRoles)
                    .Append(" WHERE ")
                    .Append(GeoApplicationProfile.sqlApplicationRoles_ProfileID)
                    .Append("=")
                    .Append(GetParameterBindingName("P4"))
                    .Append(")");
                // add OleDbParameter
                mCommand.Parameters.Add(
                    CreateIDBParameter("P4", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplicationProfile.GUID));
            }

            // Without conditions every application role is returned.
            if (mSQLWhereBuf.Length == 0)
                mCommand.CommandText = mSQLBuf.ToString();
            else
                mCommand.CommandText = mSQLBuf.Append(" WHERE ").Append(mSQLWhereBuf).ToString();

            if (logger.IsDebugEnabled)
                logger.Debug("SQL: " + mCommand.CommandText);

            try
            {
                // Provider errors from here on become APR_SEARCH_ERROR, with the original
                // exception attached.
                IDataReader mIDR = mCommand.ExecuteReader();

                string sGUID				= "";
                string sApplicationRoleName = "";
                string sDescription			= "";
                string sApplicationGUID		= "";

                //Iterate over Resultset
                while (mIDR.Read())
                {
                    if (logger.IsDebugEnabled)
                        logger.Debug("found another GeoProjectConfiguration");

                    // NULL columns become "" in all four fields.
                    sGUID				= (mIDR.IsDBNull(0)?"":mIDR.GetString(0));
                    sApplicationRoleName = (mIDR.IsDBNull(1) ? "" : mIDR.GetString(1));
                    sDescription		= (mIDR.IsDBNull(2)?"":mIDR.GetString(2));
                    sApplicationGUID	= (mIDR.IsDBNull(3)?"":mIDR.GetString(3));

                    // The constructor takes the application GUID first, then role GUID, name and
                    // description, which is a different order from the select list.
                    GeoApplicationRole mGeoApplicationRole =
                        new GeoApplicationRole(mUserMgmt, sApplicationGUID, sGUID, sApplicationRoleName, sDescription);
                    // Keyed by the role object's GUID property rather than the raw column. A
                    // repeated key makes Add throw ArgumentException, which passes through the
                    // OleDbException catch.
                    retVal.Add(mGeoApplicationRole.GUID, mGeoApplicationRole);
                }
                // Cleanup runs only on success; the catch always throws.
                mIDR.Close();
                mIDR.Dispose();
                mIDR = null;

                mCommand.Dispose();
                mCommand = null;
            }
            catch (System.Data.OleDb.OleDbException oleE)
            {
                throw new GeoException(GeoException.APR_SEARCH_ERROR, oleE.ErrorCode.ToString() + "-" + oleE.Message, oleE);
            }

            if (logger.IsDebugEnabled || logger.IsInfoEnabled)
            {
                logger.Debug("return Array of " + retVal.Count.ToString() + " GeoApplicationRole(s)");
                logger.Debug("End FindGeoApplicationRole with GeoApplication");
            }

            return retVal;
        }
    }
}
