/*
 * Reads five kinds of permission record and the project configuration record from their database
 * tables and returns each set as a dictionary keyed by the row's GUID column. Every method follows
 * the same path: it builds a SELECT over a fixed column list, adds one equality condition and one
 * bound parameter for each filter argument that is supplied, runs the command through an
 * IDataReader, turns each row into a new domain object and then closes the reader and command.
 * Numeric flag columns become booleans: a Double value or a Decimal value is compared with one,
 * and NULL gives false. Provider errors of type OleDbException are rethrown as GeoException with a
 * method-specific error code. The command and parameter factories, the logger and the mUserMgmt
 * reference handed to every new object all come from the surrounding class.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.OleDb;
using log4net;

namespace bralemex.UserMgmt
{
    /// <summary>
    /// This abstract class extends GeoConnector.  It provides the base logic for all SQL based
    /// methods derived from the GeoConnector interface.  
    /// 
    /// This class only contains methods for SQL, not OleDb implementations
    /// </summary>
    abstract partial class GeoSQLConnector : GeoConnector
    {

        // ############################################## GeoTablePermission #########################################################

        /// <summary>
        /// Obtain all GeoTablePermission Objects from the database
        /// parameters can filter the result set
        /// </summary>
        /// <param name="pGeoTable">filter on table (not used if supplied null)</param>
        /// <param name="pGroup">filter object on group (not used if supplied null)</param>
        /// <param name="pGUID">filter object on GUID (not used if supplied null)</param>
        /// <param name="pFilterGUID">filter object on pFilterGUID (not used if supplied null)</param>
        /// <returns>An array of GeoTablePermission (empty array if nothing found)</returns>
        internal override IDictionary<String, GeoTablePermission> FindGeoTablePermissions(GeoTable pGeoTable, GeoGroup pGroup, String pGUID, String pFilterGUID)
        {
            // Table permissions can be narrowed by group, own GUID, filter GUID and table; any
            // combination of these may be given, and each supplied filter is joined with AND, so
            // adding filters can only shrink the result.
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindGeoTablePermissions");
            }

            //return value
            IDictionary<String, GeoTablePermission> outer = new Dictionary<String, GeoTablePermission>();

            //return values
            String ret_UID = "";
            String ret_GroupName = "";
            String ret_TableName = "";
            String ret_FilterGUID = "";
            //	Record the state of each technique from int DB
            Boolean ret_View = false;
            // Each of these variables is assigned again for every row read below, so no value from
            // one row can carry over into the object built for the next.
            Boolean ret_QueryAttribut = false;
            Boolean ret_Select = false;
            Boolean ret_Modify = false;
            Boolean ret_QueryMeta = false;
            Boolean ret_Create = false;
            Boolean ret_Delete = false;

            // Only OleDbException is caught below; any other exception raised inside the block,
            // such as one from a getter or from the dictionary, reaches the caller as it is.
            try
            {
                //define the query and add the corresponding parameters
                IDbCommand cmd = CreateIDBCommand();
                // The reader in the loop fetches columns by position, not by name, so any change
                // to the order of this column list must be matched by the indexes used when
                // reading each row.
                StringBuilder query = new StringBuilder("SELECT ").Append(GeoObject.sqlGUID).Append(",").Append(GeoTablePermission.sqlTableGUID).Append(",").Append(GeoTablePermission.sqlGroupID).Append(",").Append(GeoTablePermission.sqlFilterGUID).Append(",");
                query.Append(GeoTablePermission.sqlView).Append(",").Append(GeoTablePermission.sqlQueryAttribute).Append(",").Append(GeoTablePermission.sqlSelect).Append(",").Append(GeoTablePermission.sqlModifyObject).Append(",").Append(GeoTablePermission.sqlQueryMetaInfo).Append(",");
                query.Append(GeoTablePermission.sqlCreateObject).Append(",").Append(GeoTablePermission.sqlDeleteObject).Append(" FROM ").Append(GeoTablePermission.sqlTable);
                // Conditions are collected here on their own so that the WHERE keyword is only
                // written when at least one filter applies; if this builder stays empty, every row
                // of the table is returned.
                StringBuilder where = new StringBuilder();


                // Only a null check decides whether the group filter applies; the group's GUID is
                // then bound exactly as it stands.
                if (pGroup != null)
                {
                    // The AND separator is written only when an earlier condition already exists,
                    // so the first condition never begins with AND, whichever filters are
                    // supplied.
                    if (where.Length > 0)
                    {
                        where.Append(" AND");
                    }

                    where.Append(" ").Append(GeoTablePermission.sqlGroupID).Append(" = ").Append(GetParameterBindingName("P1"));

                    // The name given to CreateIDBParameter is the same one passed to
                    // GetParameterBindingName above, which pairs placeholder and value; parameters
                    // are added in the order their placeholders appear in the text, which matters
                    // wherever the provider binds by position.
                    cmd.Parameters.Add(CreateIDBParameter("P1", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGroup.GUID));
                }

                // A null, empty or "*" GUID means no filter on the row's own GUID column; any
                // other string must match that column exactly.
                if (pGUID != null && !pGUID.Equals("") && !pGUID.Equals("*"))
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND");
                    }

                    where.Append(" ").Append(GeoObject.sqlGUID).Append(" = ").Append(GetParameterBindingName("P2"));

                    // The GUID is bound as a VarChar parameter of length
                    // Globals.sqlUUID_LengthString, the same declaration used for every GUID
                    // filter in this class.
                    cmd.Parameters.Add(CreateIDBParameter("P2", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
                }

                // The filter GUID follows the same rule as pGUID: "*" acts as a wildcard and turns
                // the condition off rather than being searched for literally.
                if (pFilterGUID != null && !pFilterGUID.Equals("") && !pFilterGUID.Equals("*"))
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND");
                    }

                    where.Append(" ").Append(GeoTablePermission.sqlFilterGUID).Append(" = ").Append(GetParameterBindingName("P3"));

                    cmd.Parameters.Add(CreateIDBParameter("P3", OleDbType.VarChar, Globals.sqlUUID_LengthString, pFilterGUID));
                }

                // This branch writes no leading space before the column name but puts spaces on
                // both sides of AND, so the text stays well formed both when it is the first
                // condition and when it follows others.
                if (pGeoTable != null)
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND ");
                    }

                    where.Append(GeoTablePermission.sqlTableGUID).Append(" = ").Append(GetParameterBindingName("P4"));

                    cmd.Parameters.Add(CreateIDBParameter("P4", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoTable.GUID));
                }

                // Example: with only pGroup and pGeoTable supplied, the builder holds " <group
                // column> = <P1 binding> AND <table GUID column> = <P4 binding>" and the command
                // becomes the SELECT text, then " WHERE ", then that string; with no filters the
                // bare SELECT is used.
                if (where.Length == 0)
                {
                    cmd.CommandText = query.ToString();
                }
                else
                {
                    cmd.CommandText = query.Append(" WHERE ").Append(where).ToString();
                }

                // The logged text contains the binding names only, not the bound values, so the
                // debug log shows the query's shape but not which GUIDs were searched for.
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("SQL: " + cmd.CommandText);
                }

                //execute query
                IDataReader reader = cmd.ExecuteReader();

                // Scratch values for the flag conversion; each is assigned inside its branch
                // before being compared, so neither needs an initial value.
                Double double_retVal;
                Decimal decimal_retVal;
                //loop over the result
                while (reader.Read())
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Found another entry");
                    }


                    //fill the return variables	
                    ret_UID = reader.IsDBNull(0) ? "" : reader.GetString(0);
                    // Columns 0 to 3 follow the first four names in the SELECT list; a NULL in any
                    // of them becomes an empty string, so the new object never receives null for
                    // these values.
                    ret_TableName = reader.IsDBNull(1) ? "" : reader.GetString(1);
                    ret_GroupName = reader.IsDBNull(2) ? "" : reader.GetString(2);
                    ret_FilterGUID = reader.IsDBNull(3) ? "" : reader.GetString(3);

                    //conversion from RDBMS to boolean isn't clear sql-wise
                    //RDBM answers with Decimal or Double
                    //Decimal in MS-RDBMS (Oracle, SQL-Server)
                    //Double in PostgreSQL


                    //View
                    if (reader.IsDBNull(4))
                    {
                        // A NULL flag counts as not granted.
                        ret_View = false;
                    }
                    else if (reader.GetValue(4).GetType() == Type.GetType("System.Double"))
                    {
                        // The runtime type of the value chooses the getter: a Double is read with
                        // GetDouble, and any other type goes to GetDecimal; only a value equal to
                        // one gives true, so 1 is true while 0, 2 or 0.5 all give false.
                        double_retVal = reader.GetDouble(4);
                        ret_View = (double_retVal == 1.0);
                    }
                    else
                    {
                        // Every non-Double value ends up here; whether GetDecimal accepts other
                        // numeric types, such as integers, depends on the data provider behind the
                        // reader.
                        decimal_retVal = reader.GetDecimal(4);
                        ret_View = (decimal_retVal == (decimal)1.0);
                    }

                    //QueryAttribute
                    if (reader.IsDBNull(5))
                    {
                        ret_QueryAttribut = false;
                    }
                    else if (reader.GetValue(5).GetType() == Type.GetType("System.Double"))
                    {
                        double_retVal = reader.GetDouble(5);
                        ret_QueryAttribut = (double_retVal == 1.0);
                    }
                    else
                    {
                        decimal_retVal = reader.GetDecimal(5);
                        ret_QueryAttribut = (decimal_retVal == (decimal)1.0);
                    }

                    //Select
                    if (reader.IsDBNull(6))
                    {
                        // Each flag column is converted on its own, so a row in which one column
                        // arrives as Double and another as Decimal is still handled.
                        ret_Select = false;
                    }
                    else if (reader.GetValue(6).GetType() == Type.GetType("System.Double"))
                    {
                        double_retVal = reader.GetDouble(6);
                        ret_Select = (double_retVal == 1.0);
                    }
                    else
                    {
                        decimal_retVal = reader.GetDecimal(6);
                        ret_Select = (decimal_retVal == (decimal)1.0);
                    }

                    //QueryMeta
                    if (reader.IsDBNull(7))
                    {
                        ret_QueryMeta = false;
                    }
                    else if (reader.GetValue(7).GetType() == Type.GetType("System.Double"))
                    {
                        double_retVal = reader.GetDouble(7);
                        ret_QueryMeta = (double_retVal == 1.0);
                    }
                    else
                    {
                        decimal_retVal = reader.GetDecimal(7);
                        ret_QueryMeta = (decimal_retVal == (decimal)1.0);
                    }

                    //Modify
                    if (reader.IsDBNull(8))
                    {
                        ret_Modify = false;
                    }
                    else if (reader.GetValue(8).GetType() == Type.GetType("System.Double"))
                    {
                        double_retVal = reader.GetDouble(8);
                        ret_Modify = (double_retVal == 1.0);
                    }
                    else
                    {
                        decimal_retVal = reader.GetDecimal(8);
                        ret_Modify = (decimal_retVal == (decimal)1.0);
                    }

                    //Delete
                    if (reader.IsDBNull(9))
                    {
                        ret_Delete = false;
                    }
                    else if (reader.GetValue(9).GetType() == Type.GetType("System.Double"))
                    {
                        double_retVal = reader.GetDouble(9);
                        ret_Delete = (double_retVal == 1.0);
                    }
                    else
                    {
                        decimal_retVal = reader.GetDecimal(9);
                        ret_Delete = (decimal_retVal == (decimal)1.0);
                    }

                    //Create
                    if (reader.IsDBNull(10))
                    {
                        // Index 10 is the last of the eleven columns named in the SELECT list.
                        ret_Create = false;
                    }
                    else if (reader.GetValue(10).GetType() == Type.GetType("System.Double"))
                    {
                        double_retVal = reader.GetDouble(10);
                        ret_Create = (double_retVal == 1.0);
                    }
                    else
                    {
                        decimal_retVal = reader.GetDecimal(10);
                        ret_Create = (decimal_retVal == (decimal)1.0);
                    }

                    //init new GeoTablePermission and add it
                    GeoTablePermission newGTP = new GeoTablePermission(mUserMgmt, ret_TableName, ret_UID, ret_GroupName, ret_FilterGUID, ret_View, ret_Select, ret_QueryAttribut, ret_Modify, ret_Delete, ret_QueryMeta, ret_Create);
                    // Dictionary.Add throws ArgumentException when two rows carry the same GUID,
                    // including two rows whose GUID is NULL, since both become the empty string;
                    // that exception is not wrapped by the catch below.
                    outer.Add(ret_UID, newGTP);
                }

                //do not forget to cleanup
                reader.Close();
                // The reader is closed and disposed before the command that produced it is
                // disposed.
                reader.Dispose();
                reader = null;

                cmd.Dispose();
                cmd = null;
            }
            catch (OleDbException oleDBE)
            {
                // The provider's error code and message are joined by a hyphen into the new
                // message, and the OleDbException is kept as the inner exception; TP_SEARCH_ERROR
                // identifies this lookup as the source.
                throw new GeoException(GeoException.TP_SEARCH_ERROR, oleDBE.ErrorCode + "-" + oleDBE.Message, oleDBE);
            }

            // log4net writes Debug messages only when the Debug level is enabled, so when only
            // Info is enabled this block runs but writes nothing.
            if (logger.IsDebugEnabled || logger.IsInfoEnabled)
            {
                logger.Debug("return Array of " + outer.Count.ToString() + " GeoTable(s)");
                logger.Debug("End FindGeoTablePermissions");
            }

            // When no row matches, the result is an empty dictionary, not null.
            return outer;
        }


        // ############################################## GeoFieldPermission #########################################################

        /// <summary>
        /// Obtain all GeoFieldPermission Objects from the database
        /// parameters can filter the result set
        /// </summary>
        /// <param name="pGeoField">filter object on GeoField (not used if supplied null)</param>
        /// <param name="pGroup">filter object on group (not used if supplied null)</param>
        /// <param name="pGUID">filter object on GUID (not used if supplied null)</param>
        /// <returns>An array of GeoFieldPermission (empty array if nothing found)</returns>
        internal override IDictionary<String, GeoFieldPermission> FindGeoFieldPermissions(GeoField pGeoField, GeoGroup pGroup, String pGUID)
        {
            // Field permissions can be narrowed by group, own GUID and field; the flow matches the
            // table permission lookup, with two flag columns instead of seven and no filter GUID.
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindGeoFieldPermissions");
            }

            //return value
            IDictionary<String, GeoFieldPermission> outer = new Dictionary<String, GeoFieldPermission>();

            //return values
            String ret_GroupName = "";
            String ret_UID = "";
            String ret_FieldName = "";
            Boolean ret_CanRead = false;
            Boolean ret_CanWrite = false;

            // As in the other lookups, only OleDbException is translated into a GeoException;
            // other exceptions pass through unchanged.
            try
            {
                //define the query and add the corresponding parameters
                IDbCommand cmd = CreateIDBCommand();
                // Five columns are read, at positions 0 to 4: GUID, field GUID, group id and the
                // read and write flags.
                StringBuilder query = new StringBuilder("SELECT ").Append(GeoObject.sqlGUID).Append(",").Append(GeoFieldPermission.sqlFieldGUID).Append(",").Append(GeoFieldPermission.sqlGroupID).Append(",").Append(GeoFieldPermission.sqlCanRead).Append(",");
                query.Append(GeoFieldPermission.sqlCanWrite).Append(" FROM ").Append(GeoFieldPermission.sqlTable);
                StringBuilder where = new StringBuilder();


                // Filters may be combined freely; each supplied one adds another AND condition, so
                // none can widen the result.
                if (pGroup != null)
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND");
                    }

                    where.Append(" ").Append(GeoFieldPermission.sqlGroupID).Append(" = ").Append(GetParameterBindingName("P1"));

                    cmd.Parameters.Add(CreateIDBParameter("P1", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGroup.GUID));
                }

                // "*" is treated the same as an empty string, so callers can pass it to mean any
                // GUID.
                if (pGUID != null && !pGUID.Equals("") && !pGUID.Equals("*"))
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND");
                    }

                    where.Append(" ").Append(GeoObject.sqlGUID).Append(" = ").Append(GetParameterBindingName("P2"));

                    cmd.Parameters.Add(CreateIDBParameter("P2", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
                }
                // The field object is matched by its GUID against the field GUID column; the
                // object itself is only checked for null.
                if (pGeoField != null)
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND ");
                    }

                    where.Append(GeoFieldPermission.sqlFieldGUID).Append(" = ").Append(GetParameterBindingName("P3"));

                    // Placeholder names are local to each command, so P3 here binds the field
                    // GUID, while in other methods P3 binds other values.
                    cmd.Parameters.Add(CreateIDBParameter("P3", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoField.GUID));
                }

                // With no filters the command reads the whole field permission table.
                if (where.Length == 0)
                {
                    cmd.CommandText = query.ToString();
                }
                else
                {
                    cmd.CommandText = query.Append(" WHERE ").Append(where).ToString();
                }

                if (logger.IsDebugEnabled)
                {
                    logger.Debug("SQL: " + cmd.CommandText);
                }

                //execute query
                IDataReader reader = cmd.ExecuteReader();

                // Same scratch pair as in the table permission lookup, reused for both flags of a
                // row.
                Double double_retVal;
                Decimal decimal_retVal;

                //loop over the result
                while (reader.Read())
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Found another entry");
                    }

                    //fill the return variables	
                    ret_UID = reader.IsDBNull(0) ? "" : reader.GetString(0);
                    // Column 1 holds the field GUID, which is stored in ret_FieldName and passed
                    // to the constructor in that form.
                    ret_FieldName = reader.IsDBNull(1) ? "" : reader.GetString(1);
                    ret_GroupName = reader.IsDBNull(2) ? "" : reader.GetString(2);

                    //conversion from RDBMS to boolean isn't clear sql-wise
                    //RDBM answers with Decimal or Double
                    //Decimal in MS-RDBMS (Oracle, SQL-Server)
                    //Double in PostgreSQL

                    //CanRead
                    if (reader.IsDBNull(3))
                    {
                        // The read and write flags are converted independently; a row with NULL in
                        // both gives a permission that grants neither.
                        ret_CanRead = false;
                    }
                    else if (reader.GetValue(3).GetType() == Type.GetType("System.Double"))
                    {
                        double_retVal = reader.GetDouble(3);
                        ret_CanRead = (double_retVal == 1.0);
                    }
                    else
                    {
                        decimal_retVal = reader.GetDecimal(3);
                        ret_CanRead = (decimal_retVal == (decimal)1.0);
                    }

                    //CanWrite
                    if (reader.IsDBNull(4))
                    {
                        ret_CanWrite = false;
                    }
                    else if (reader.GetValue(4).GetType() == Type.GetType("System.Double"))
                    {
                        // A Double 1.0 gives true; a Double 0.0, or any value other than exactly
                        // one, gives false.
                        double_retVal = reader.GetDouble(4);
                        ret_CanWrite = (double_retVal == 1.0);
                    }
                    else
                    {
                        decimal_retVal = reader.GetDecimal(4);
                        ret_CanWrite = (decimal_retVal == (decimal)1.0);
                    }

                    //init new GeoFieldPermission and add it
                    GeoFieldPermission newGFP = new GeoFieldPermission(mUserMgmt, ret_FieldName, ret_UID, ret_GroupName, ret_CanRead, ret_CanWrite);
                    // A repeated GUID across rows makes Add throw, which ends the lookup with an
                    // ArgumentException instead of a partial result.
                    outer.Add(ret_UID, newGFP);
                }

                //do not forget to cleanup
                reader.Close();
                // The command is disposed only after the reader that depends on it has been
                // closed.
                reader.Dispose();
                reader = null;

                cmd.Dispose();
                cmd = null;
            }
            catch (OleDbException oleDBE)
            {
                // GFP_SEARCH_ERROR marks the failure as coming from the field permission lookup;
                // the original exception stays attached as the inner exception.
                throw new GeoException(GeoException.GFP_SEARCH_ERROR, oleDBE.ErrorCode + "-" + oleDBE.Message, oleDBE);

            }

            // Debug output here appears only when the Debug level is on, even though the guard
            // also accepts Info.
            if (logger.IsDebugEnabled || logger.IsInfoEnabled)
            {
                logger.Debug("return Array of " + outer.Count.ToString() + " GeoFieldPermission(s)");
                logger.Debug("End FindGeoFieldPermissions");
            }

            // An empty dictionary means no field permission row matched the given filters.
            return outer;
        }


        // ############################################## GeoMapPermission #########################################################
        /// <summary>
        /// Obtain all GeoMapPermission Objects from the database
        /// parameters can filter the result set
        /// </summary>
        /// <param name="pGeoMap">filter object on GeoMap (not used if supplied null)</param>
        /// <param name="pGroup">filter object on group (not used if supplied null)</param>
        /// <param name="pGUID">filter object on GUID (not used if supplied null or empty or "*")</param>
        /// <param name="pFilter">filter on GeoQueryFilter (not used if supplied null)</param>
        /// <param name="bLogNotFoundErrorMessageAsInfo">boolean flag to control what log type should be used for a not found condition</param>
        /// <returns>An array of GeoMapPermission (empty array if nothing found)</returns>
        internal override IDictionary<String, GeoMapPermission> FindGeoMapPermissions(GeoMap pGeoMap, GeoGroup pGroup, String pGUID, GeoQueryFilter pFilter, Boolean bLogNotFoundErrorMessageAsInfo)
        {
            // Map permissions can be narrowed by group, own GUID, map and query filter; each row
            // carries one restrict flag and a filter GUID.
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindGeoMapPermissions");
            }

            //return value
            IDictionary<String, GeoMapPermission> outer = new Dictionary<String, GeoMapPermission>();

            //return values
            String ret_GroupName = "";
            String ret_MapGUID = "";
            String ret_UID = "";
            String ret_FilterGUID = "";
            // The restrict flag keeps the value converted from the current row; a NULL column
            // yields false.
            Boolean ret_Restrict = false;


            // Errors from the provider are translated below; any other exception type leaves the
            // method unchanged.
            try
            {
                //define the query and add the corresponding parameters
                IDbCommand cmd = CreateIDBCommand();
                // Here the filter GUID is the last column, after the restrict flag, so the loop
                // reads the flag at position 3 and the filter GUID at position 4.
                StringBuilder query = new StringBuilder("SELECT ").Append(GeoObject.sqlGUID).Append(",").Append(GeoMapPermission.sqlMapGUID).Append(",").Append(GeoMapPermission.sqlGroupID).Append(",").Append(GeoMapPermission.sqlRestrict).Append(",").Append(GeoMapPermission.sqlFilterGUID).Append(" FROM ").Append(GeoMapPermission.sqlTable);
                StringBuilder where = new StringBuilder();


                // A supplied group object always adds a condition, whatever its GUID holds.
                if (pGroup != null)
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND");
                    }

                    where.Append(" ").Append(GeoMapPermission.sqlGroupID).Append(" = ").Append(GetParameterBindingName("P1"));

                    cmd.Parameters.Add(CreateIDBParameter("P1", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGroup.GUID));
                }

                // "*", an empty string or null leaves the row GUID unfiltered.
                if (pGUID != null && !pGUID.Equals("") && !pGUID.Equals("*"))
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND");
                    }

                    where.Append(" ").Append(GeoObject.sqlGUID).Append(" = ").Append(GetParameterBindingName("P2"));

                    cmd.Parameters.Add(CreateIDBParameter("P2", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
                }

                // The map object is matched through its GUID against the map GUID column.
                if (pGeoMap != null)
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND ");
                    }

                    where.Append(GeoMapPermission.sqlMapGUID).Append(" = ").Append(GetParameterBindingName("P3"));

                    cmd.Parameters.Add(CreateIDBParameter("P3", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMap.GUID));
                }

                // The query filter object is matched by its GUID against the filter GUID column;
                // only a null check decides whether this condition is added.
                if (pFilter != null)
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND ");
                    }

                    where.Append(GeoMapPermission.sqlFilterGUID).Append(" = ").Append(GetParameterBindingName("P4"));

                    // P4 is the last parameter here, so with all four filters the placeholders and
                    // parameters both run from P1 to P4 in the same order.
                    cmd.Parameters.Add(CreateIDBParameter("P4", OleDbType.VarChar, Globals.sqlUUID_LengthString, pFilter.GUID));
                }

                // Example: with only pFilter supplied, the command ends in " WHERE " followed by
                // the filter GUID column, " = " and the P4 binding name.
                if (where.Length == 0)
                {
                    cmd.CommandText = query.ToString();
                }
                else
                {
                    cmd.CommandText = query.Append(" WHERE ").Append(where).ToString();
                }

                // Only the statement text is logged, without the bound GUID values.
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("SQL: " + cmd.CommandText);
                }

                //execute query
                IDataReader reader = cmd.ExecuteReader();

                // Needed only for the restrict flag, the one numeric column in this query.
                Double double_retVal;
                Decimal decimal_retVal;

                //loop over the result
                while (reader.Read())
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Found another entry");
                    }

                    //fill the return variables	
                    ret_UID = reader.IsDBNull(0) ? "" : reader.GetString(0);
                    // The map GUID and group id come from positions 1 and 2; NULL becomes an empty
                    // string.
                    ret_MapGUID = reader.IsDBNull(1) ? "" : reader.GetString(1);
                    ret_GroupName = reader.IsDBNull(2) ? "" : reader.GetString(2);

                    //Restriction
                    if (reader.IsDBNull(3))
                    {
                        ret_Restrict = false;
                    }
                    else if (reader.GetValue(3).GetType() == Type.GetType("System.Double"))
                    {
                        double_retVal = reader.GetDouble(3);
                        // Example: a Double 1.0 gives true, and a Decimal 1.00 also compares equal
                        // to (decimal)1.0 in the branch below, so both storage types give the same
                        // answer.
                        ret_Restrict = (double_retVal == 1.0);
                    }
                    else
                    {
                        decimal_retVal = reader.GetDecimal(3);
                        ret_Restrict = (decimal_retVal == (decimal)1.0);
                    }

                    // The filter GUID is read after the flag because it follows the flag in the
                    // SELECT list; a NULL filter GUID becomes an empty string.
                    ret_FilterGUID = reader.IsDBNull(4) ? "" : reader.GetString(4);

                    //init new GeoMapPermission and add it
                    GeoMapPermission newGMP = new GeoMapPermission(mUserMgmt, ret_MapGUID, ret_UID, ret_GroupName, ret_Restrict, ret_FilterGUID);
                    // Rows are keyed by their own GUID, so a repeated or doubly NULL GUID makes
                    // Add throw.
                    outer.Add(ret_UID, newGMP);


                }

                //do not forget to cleanup
                reader.Close();
                // Reader cleanup happens before the command is disposed.
                reader.Dispose();
                reader = null;

                cmd.Dispose();
                cmd = null;
            }
            catch (OleDbException oleDBE)
            {
                // MP_SEARCH_ERROR identifies the map permission lookup; the provider's error code
                // and message form the new message.
                throw new GeoException(GeoException.MP_SEARCH_ERROR, oleDBE.ErrorCode + "-" + oleDBE.Message, oleDBE);
            }

            // log4net's Debug calls write only when the Debug level is enabled.
            if (logger.IsDebugEnabled || logger.IsInfoEnabled)
            {
                logger.Debug("return Array of " + outer.Count.ToString() + " GeoMapPermission(s)");
                logger.Debug("End FindGeoMapPermissions");
            }

            // The dictionary is empty, not null, when nothing matches.
            return outer;
        }


        // ############################################## GeoMapViewPermission #########################################################
        /// <summary>
        /// Obtain all GeoMapViewPermission Objects from the database
        /// parameters can filter the result set
        /// </summary>
        /// <param name="pGeoMapView">filter object on GeoMapView (not used if supplied null)</param>
        /// <param name="pGroup">filter object on group (not used if supplied null)</param>
        /// <param name="pGUID">filter object on GUID (not used if supplied null)</param>
        /// <returns>An array of GeoMapViewPermission (empty array if nothing found)</returns>
        internal override IDictionary<String, GeoMapViewPermission> FindGeoMapViewPermissions(GeoMapView pGeoMapView, GeoGroup pGroup, String pGUID)
        {
            // Map view permissions can be narrowed by group, own GUID and map view; each row has
            // one restrict flag and no filter GUID.
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindGeoMapViewPermissions");
            }

            //return value
            IDictionary<String, GeoMapViewPermission> outer = new Dictionary<String, GeoMapViewPermission>();

            //return values
            String ret_GroupName = "";
            String ret_MapGUID = "";
            String ret_UID = "";
            // Overwritten for every row by the conversion of column 3.
            Boolean ret_Restrict = false;


            // Only OleDbException is wrapped; other exceptions pass through.
            try
            {
                //define the query and add the corresponding parameters
                IDbCommand cmd = CreateIDBCommand();
                // Four columns only, read at positions 0 to 3: GUID, map view GUID, group id and
                // the restrict flag.
                StringBuilder query = new StringBuilder("SELECT ").Append(GeoObject.sqlGUID).Append(",").Append(GeoMapViewPermission.sqlMapViewGUID).Append(",").Append(GeoMapViewPermission.sqlGroupID).Append(",").Append(GeoMapViewPermission.sqlRestrict).Append(" FROM ").Append(GeoMapViewPermission.sqlTable);
                StringBuilder where = new StringBuilder();


                // Each supplied filter adds one AND condition; none supplied returns every map
                // view permission.
                if (pGroup != null)
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND");
                    }

                    where.Append(" ").Append(GeoMapViewPermission.sqlGroupID).Append(" = ").Append(GetParameterBindingName("P1"));

                    cmd.Parameters.Add(CreateIDBParameter("P1", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGroup.GUID));
                }

                // A GUID of null, empty or "*" is ignored as a filter.
                if (pGUID != null && !pGUID.Equals("") && !pGUID.Equals("*"))
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND");
                    }

                    where.Append(" ").Append(GeoObject.sqlGUID).Append(" = ").Append(GetParameterBindingName("P2"));

                    cmd.Parameters.Add(CreateIDBParameter("P2", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
                }

                // The map view object is matched by its GUID against the map view GUID column.
                if (pGeoMapView != null)
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND ");
                    }

                    where.Append(GeoMapViewPermission.sqlMapViewGUID).Append(" = ").Append(GetParameterBindingName("P3"));

                    // The parameter name matches the P3 binding name written into the condition
                    // just above.
                    cmd.Parameters.Add(CreateIDBParameter("P3", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMapView.GUID));
                }

                // Example: with pGroup and pGUID supplied, the text after WHERE reads " <group
                // column> = <P1 binding> AND <GUID column> = <P2 binding>".
                if (where.Length == 0)
                {
                    cmd.CommandText = query.ToString();
                }
                else
                {
                    cmd.CommandText = query.Append(" WHERE ").Append(where).ToString();
                }

                // The debug line shows placeholders, not values.
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("SQL: " + cmd.CommandText);
                }

                //execute query
                IDataReader reader = cmd.ExecuteReader();

                // Scratch values for the single restrict flag.
                Double double_retVal;
                Decimal decimal_retVal;

                //loop over the result
                while (reader.Read())
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Found another entry");
                    }

                    //fill the return variables	
                    ret_UID = reader.IsDBNull(0) ? "" : reader.GetString(0);
                    // The map view GUID is kept in ret_MapGUID; NULL becomes an empty string.
                    ret_MapGUID = reader.IsDBNull(1) ? "" : reader.GetString(1);
                    ret_GroupName = reader.IsDBNull(2) ? "" : reader.GetString(2);

                    //Restriction
                    if (reader.IsDBNull(3))
                    {
                        // NULL in the restrict column gives false.
                        ret_Restrict = false;
                    }
                    else if (reader.GetValue(3).GetType() == Type.GetType("System.Double"))
                    {
                        double_retVal = reader.GetDouble(3);
                        // Only a value of exactly one sets the restriction; 0 or any other number
                        // clears it.
                        ret_Restrict = (double_retVal == 1.0);
                    }
                    else
                    {
                        decimal_retVal = reader.GetDecimal(3);
                        ret_Restrict = (decimal_retVal == (decimal)1.0);
                    }

                    //init new GeoMapViewPermission and add it
                    GeoMapViewPermission newGMVP = new GeoMapViewPermission(mUserMgmt, ret_MapGUID, ret_UID, ret_GroupName, ret_Restrict);

                    // A GUID that appears twice in the result makes Add throw ArgumentException.
                    outer.Add(ret_UID, newGMVP);
                }

                //do not forget to cleanup
                reader.Close();
                // The reader is closed and disposed before the command.
                reader.Dispose();
                reader = null;

                cmd.Dispose();
                cmd = null;
            }
            catch (OleDbException oleDBE)
            {
                // MVP_SEARCH_ERROR identifies the map view permission lookup, with the original
                // exception attached.
                throw new GeoException(GeoException.MVP_SEARCH_ERROR, oleDBE.ErrorCode + "-" + oleDBE.Message, oleDBE);
            }

            // Nothing is written at Info level alone, since both lines go through Debug.
            if (logger.IsDebugEnabled || logger.IsInfoEnabled)
            {
                logger.Debug("return Array of " + outer.Count.ToString() + " GeoMapViewPermission(s)");
                logger.Debug("End FindGeoMapViewPermissions");
            }

            // Returns an empty dictionary when no row matches.
            return outer;
        }

        // ############################################## GeoBaseMapPermission #########################################################
        /// <summary>
        /// Obtain all GeoBaseMapPermission Objects from the database
        /// parameters can filter the result set
        /// </summary>
        /// <param name="pGeoBaseMap">filter object on GeoBaseMap (not used if supplied null)</param>
        /// <param name="pGroup">filter object on group (not used if supplied null)</param>
        /// <param name="pGUID">filter object on GUID (not used if supplied null or empty or "*")</param>
        /// <returns>An array of GeoBaseMapPermission (empty array if nothing found)</returns>
        internal override IDictionary<String, GeoBaseMapPermission> FindGeoBaseMapPermissions(GeoBaseMap pGeoBaseMap, GeoGroup pGroup, String pGUID)
        {
            // Base map permissions can be narrowed by group, own GUID and base map; each row
            // carries one restrict flag.
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindGeoBaseMapPermissions");
            }

            //return value
            IDictionary<String, GeoBaseMapPermission> outer = new Dictionary<String, GeoBaseMapPermission>();

            //return values
            String ret_GroupName = "";
            String ret_BaseMapGUID = "";
            String ret_UID = "";
            // Each row overwrites this flag from column 3.
            Boolean ret_Restrict = false;


            // OleDbException is the only exception type translated below.
            try
            {
                //define the query and add the corresponding parameters
                IDbCommand cmd = CreateIDBCommand();
                // Columns are read by position 0 to 3: GUID, base map GUID, group id and the
                // restrict flag.
                StringBuilder query = new StringBuilder("SELECT ").Append(GeoObject.sqlGUID).Append(",").Append(GeoBaseMapPermission.sqlBaseMapGUID).Append(",").Append(GeoBaseMapPermission.sqlGroupID).Append(",").Append(GeoBaseMapPermission.sqlRestrict).Append(" FROM ").Append(GeoBaseMapPermission.sqlTable);
                StringBuilder where = new StringBuilder();


                // The group filter applies whenever a group object is supplied, whatever its GUID
                // holds.
                if (pGroup != null)
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND");
                    }

                    where.Append(" ").Append(GeoBaseMapPermission.sqlGroupID).Append(" = ").Append(GetParameterBindingName("P1"));

                    cmd.Parameters.Add(CreateIDBParameter("P1", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGroup.GUID));
                }

                // null, empty or "*" means no GUID filter.
                if (pGUID != null && !pGUID.Equals("") && !pGUID.Equals("*"))
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND");
                    }

                    where.Append(" ").Append(GeoObject.sqlGUID).Append(" = ").Append(GetParameterBindingName("P2"));

                    cmd.Parameters.Add(CreateIDBParameter("P2", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
                }
                // The base map object is matched by its GUID against the base map GUID column.
                if (pGeoBaseMap != null)
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND ");
                    }

                    where.Append(GeoBaseMapPermission.sqlBaseMapGUID).Append(" = ").Append(GetParameterBindingName("P3"));

                    cmd.Parameters.Add(CreateIDBParameter("P3", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoBaseMap.GUID));
                }

                // With no filters the whole base map permission table is returned.
                if (where.Length == 0)
                {
                    cmd.CommandText = query.ToString();
                }
                else
                {
                    cmd.CommandText = query.Append(" WHERE ").Append(where).ToString();
                }

                // Logged text carries binding names rather than values.
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("SQL: " + cmd.CommandText);
                }

                //execute query
                IDataReader reader = cmd.ExecuteReader();


                // Used only for the restrict flag of the current row.
                Double double_retVal;
                Decimal decimal_retVal;

                //loop over the result
                while (reader.Read())
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Found another entry");
                    }

                    //fill the return variables	
                    ret_UID = reader.IsDBNull(0) ? "" : reader.GetString(0);
                    // NULL GUID or group id columns become empty strings.
                    ret_BaseMapGUID = reader.IsDBNull(1) ? "" : reader.GetString(1);
                    ret_GroupName = reader.IsDBNull(2) ? "" : reader.GetString(2);

                    //Restriction
                    if (reader.IsDBNull(3))
                    {
                        // A NULL flag means no restriction.
                        ret_Restrict = false;
                    }
                    else if (reader.GetValue(3).GetType() == Type.GetType("System.Double"))
                    {
                        double_retVal = reader.GetDouble(3);
                        // Example: a Double 1.0 sets the restriction, a Double 0.0 does not.
                        ret_Restrict = (double_retVal == 1.0);
                    }
                    else
                    {
                        decimal_retVal = reader.GetDecimal(3);
                        ret_Restrict = (decimal_retVal == (decimal)1.0);
                    }

                    //init new GeoBaseMapPermission and add it
                    GeoBaseMapPermission newGBMP = new GeoBaseMapPermission(mUserMgmt, ret_BaseMapGUID, ret_UID, ret_GroupName, ret_Restrict);

                    // Rows with the same GUID make Add throw ArgumentException.
                    outer.Add(ret_UID, newGBMP);
                }

                //do not forget to cleanup
                reader.Close();
                // Closing and disposing happen in the same order as in the other lookups: reader
                // first, command last.
                reader.Dispose();
                reader = null;

                cmd.Dispose();
                cmd = null;
            }
            catch (OleDbException oleDBE)
            {
                // BMP_SEARCH_ERROR identifies the base map permission lookup, with the original
                // exception attached.
                throw new GeoException(GeoException.BMP_SEARCH_ERROR, oleDBE.ErrorCode + "-" + oleDBE.Message, oleDBE);
            }

            // Output here needs the Debug level to be enabled.
            if (logger.IsDebugEnabled || logger.IsInfoEnabled)
            {
                logger.Debug("return Array of " + outer.Count.ToString() + " GeoBaseMapPermission(s)");
                logger.Debug("End FindGeoBaseMapPermissions");
            }

            // An empty dictionary signals that no base map permission matched.
            return outer;
        }


        // ############################################## GeoProjectConfiguration #########################################################

        /// <summary>
        /// Obtain one GeoGeoProjectConfiguration Object from the database
        /// </summary>
        /// <param name="pGeoProject">filter object on GeoProject (not used if supplied null)</param>
        /// <param name="pSearchGroup">filter object on group (not used if supplied null)</param>
        /// <param name="pGUID">filter object on GUID (not used if supplied null or empty or "*")</param>
        /// <param name="pPrintProfileGUID">filter object on print profile GUID (not used if supplied null or empty or "*")</param>
        /// <param name="pExtentFilterGUID">filter object on extent_filter GUID (not used if supplied null or empty or "*")</param>
        /// <param name="pGroupGUID">filter object on group_guid (not used if supplied null or empty or "*")</param>
        /// <param name="pMapViewGUID">filter object on map_view GUID (not used if supplied null or empty or "*")</param>
        /// <returns>An array of GeoProjectConfiguration Objects  (empty array if nothing found)</returns>
        internal override IDictionary<String, GeoProjectConfiguration> FindGeoProjectConfigurations(GeoProject pGeoProject, GeoGroup pSearchGroup, String pGUID, String pPrintProfileGUID, String pExtentFilterGUID, String pGroupGUID, String pMapViewGUID)
        {
            // Project configurations can be filtered by project, group object, own GUID, print
            // profile, extent filter, group GUID and map view; every column is a string and none
            // is converted to a flag.
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindGeoProjectConfiguration");
            }

            //return value
            IDictionary<String, GeoProjectConfiguration> outer = new Dictionary<String, GeoProjectConfiguration>();

            //return fields
            String ret_MainGroupGUID = "";
            String ret_UID = "";
            String ret_PrintProfileGUID = "";
            String ret_ExtentFilterGUID = "";
            String ret_ExtentFilterInitGUID = "";
            String ret_ProjectGUID = "";
            // All seven values are overwritten for every row, so nothing carries over between
            // rows.
            String ret_MapViewGUID = "";

            //execute the query and build a GeoProjectConfiguration Object based on the returned data
            try
            {
                //define the query and add the corresponding parameters
                IDbCommand cmd = CreateIDBCommand();
                // Seven columns are read at positions 0 to 6 in this order: GUID, project GUID,
                // group, print profile, extent filter, initial extent filter and map view GUID.
                StringBuilder query = new StringBuilder("SELECT ").Append(GeoObject.sqlGUID).Append(",").Append(GeoProjectConfiguration.sqlProjectGUID).Append(",").Append(GeoProjectConfiguration.sqlGroup).Append(",").Append(GeoProjectConfiguration.sqlPrintProfile).Append(",").Append(GeoProjectConfiguration.sqlSpatFilter).Append(",").Append(GeoProjectConfiguration.sqlSpatFilterInit).Append(",").Append(GeoProjectConfiguration.sqlMapViewGUID).Append(" FROM ").Append(GeoProjectConfiguration.sqlTable);
                StringBuilder where = new StringBuilder();


                // Unlike the permission lookups, every condition here is written without a leading
                // space, and AND carries spaces on both sides.
                if (pSearchGroup != null)
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND ");
                    }

                    where.Append(GeoProjectConfiguration.sqlGroup).Append(" = ").Append(GetParameterBindingName("P1"));

                    // The group object is matched by its GUID against the group column.
                    cmd.Parameters.Add(CreateIDBParameter("P1", OleDbType.VarChar, Globals.sqlUUID_LengthString, pSearchGroup.GUID));
                }

                // null, empty or "*" leaves the own GUID unfiltered.
                if (pGUID != null && !pGUID.Equals("") && !pGUID.Equals("*"))
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND ");
                    }

                    where.Append(GeoObject.sqlGUID).Append(" = ").Append(GetParameterBindingName("P2"));

                    cmd.Parameters.Add(CreateIDBParameter("P2", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
                }

                // The print profile GUID follows the same wildcard rule as pGUID.
                if (pPrintProfileGUID != null && !pPrintProfileGUID.Equals("") && !pPrintProfileGUID.Equals("*"))
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND ");
                    }

                    where.Append(GeoProjectConfiguration.sqlPrintProfile).Append(" = ").Append(GetParameterBindingName("P3"));

                    cmd.Parameters.Add(CreateIDBParameter("P3", OleDbType.VarChar, Globals.sqlUUID_LengthString, pPrintProfileGUID));
                }

                // An extent filter GUID matches a row when it equals either the extent filter
                // column or the initial extent filter column; the parentheses keep the OR from
                // being split by neighbouring ANDs, as in "<GUID> = <P2> AND (<extent> = <P4> OR
                // <init> = <P5>)".
                if (pExtentFilterGUID != null && !pExtentFilterGUID.Equals("") && !pExtentFilterGUID.Equals("*"))
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND ");
                    }

                    where.Append("(").Append(GeoProjectConfiguration.sqlSpatFilter).Append(" = ").Append(GetParameterBindingName("P4")).Append(" OR ").Append(GeoProjectConfiguration.sqlSpatFilterInit).Append(" = ").Append(GetParameterBindingName("P5")).Append(")");

                    // The same GUID is bound twice, once for each placeholder, because each
                    // placeholder needs its own parameter.
                    cmd.Parameters.Add(CreateIDBParameter("P4", OleDbType.VarChar, Globals.sqlUUID_LengthString, pExtentFilterGUID));
                    cmd.Parameters.Add(CreateIDBParameter("P5", OleDbType.VarChar, Globals.sqlUUID_LengthString, pExtentFilterGUID));
                }

                // pGroupGUID filters the same group column as pSearchGroup; if both are given,
                // both conditions must hold, so two different values return no rows.
                if (pGroupGUID != null && !pGroupGUID.Equals("") && !pGroupGUID.Equals("*"))
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND ");
                    }

                    where.Append(GeoProjectConfiguration.sqlGroup).Append(" = ").Append(GetParameterBindingName("P6"));

                    cmd.Parameters.Add(CreateIDBParameter("P6", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGroupGUID));
                }

                // The project object is matched by its GUID against the project GUID column.
                if (pGeoProject != null)
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND ");
                    }

                    where.Append(GeoProjectConfiguration.sqlProjectGUID).Append(" = ").Append(GetParameterBindingName("P7"));

                    cmd.Parameters.Add(CreateIDBParameter("P7", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoProject.GUID));
                }

                // The map view GUID follows the same wildcard rule as the other string filters.
                if (pMapViewGUID != null && !pMapViewGUID.Equals("") && !pMapViewGUID.Equals("*"))
                {
                    if (where.Length > 0)
                    {
                        where.Append(" AND ");
                    }

                    where.Append(GeoProjectConfiguration.sqlMapViewGUID).Append(" = ").Append(GetParameterBindingName("P8"));

                    cmd.Parameters.Add(CreateIDBParameter("P8", OleDbType.VarChar, Globals.sqlUUID_LengthString, pMapViewGUID));
                }

                // With no filters every project configuration row is returned.
                if (where.Length == 0)
                {
                    cmd.CommandText = query.ToString();
                }
                else
                {
                    cmd.CommandText = query.Append(" WHERE ").Append(where).ToString();
                }

                // Only the statement text, not the eight possible bound values, is logged.
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("SQL: " + cmd.CommandText);
                }

                //execute query
                IDataReader reader = cmd.ExecuteReader();

                // Each row becomes one GeoProjectConfiguration keyed by its own GUID.
                while (reader.Read())
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("found another GeoProjectConfiguration");
                    }

                    //process results
                    ret_UID = reader.IsDBNull(0) ? "" : reader.GetString(0);
                    // Positions 1 to 6 follow the SELECT list; any NULL becomes an empty string.
                    ret_ProjectGUID = reader.IsDBNull(1) ? "" : reader.GetString(1);
                    ret_MainGroupGUID = reader.IsDBNull(2) ? "" : reader.GetString(2);
                    ret_PrintProfileGUID = reader.IsDBNull(3) ? "" : reader.GetString(3);
                    ret_ExtentFilterGUID = reader.IsDBNull(4) ? "" : reader.GetString(4);
                    ret_ExtentFilterInitGUID = reader.IsDBNull(5) ? "" : reader.GetString(5);
                    // The map view GUID is the last column, at position 6.
                    ret_MapViewGUID = reader.IsDBNull(6) ? "" : reader.GetString(6);

                    //init new GeoProjectConfiguration and add it
                    GeoProjectConfiguration newGPC = new GeoProjectConfiguration(mUserMgmt, ret_ProjectGUID, ret_UID, ret_MainGroupGUID, ret_ExtentFilterGUID, ret_ExtentFilterInitGUID, ret_PrintProfileGUID, ret_MapViewGUID);

                    // A GUID occurring in two rows makes Add throw ArgumentException, which this
                    // method does not catch.
                    outer.Add(ret_UID, newGPC);
                }

                //do not forget to cleanup
                reader.Close();
                // The reader is released before the command that created it.
                reader.Dispose();
                reader = null;

                cmd.Dispose();
                cmd = null;
            }
            catch (OleDbException oleDBE)
            {
                // C_SEARCH_ERROR identifies the configuration lookup; only the provider's error
                // code and message text are passed into the GeoException here.
                throw new GeoException(GeoException.C_SEARCH_ERROR, oleDBE.ErrorCode + "-" + oleDBE.Message);
            }

            //log and return
            if (logger.IsDebugEnabled || logger.IsInfoEnabled)
            {
                // These lines reach the log only when the Debug level is enabled.
                logger.Debug("return Array of " + outer.Count.ToString() + " GeoProjectConfigurations(s)");
                logger.Debug("End FindGeoProjectConfigurations");
            }

            // The dictionary is empty, not null, when no configuration matches the filters.
            return outer;
        }
    }
}
