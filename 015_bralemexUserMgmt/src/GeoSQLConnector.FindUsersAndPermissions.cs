/*
 * Runs SQL searches for users and for three kinds of permission records (layer, template and
 * feature class), and returns the matches as dictionaries keyed by GUID. The four methods share
 * one pattern: get a command from CreateIDBCommand, build a fixed column list, add a WHERE
 * condition and a bound parameter for every filter argument that is set, run a reader, and turn
 * every row into an object by column position. Each object is built with the shared mUserMgmt and
 * the shared logger traces progress. An OleDbException raised inside the try block is rethrown as
 * a GeoException whose message is the provider error code and text joined by "-".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using log4net;
using System.Text;

namespace bralemex.UserMgmt
{
    internal abstract partial class GeoSQLConnector : GeoConnector
    {
        /// 
        /// Searches GeoUsers
        /// 
        internal override IDictionary<string, GeoUser> FindGeoUsers(
            string pSearchStringName,
            string pSearchStringLogin,
            string pGUID,
            string pToken,
            string pGroupGUID,
            bool bHasGroupAssignment
        )
        {
            // The start marker is written only when Info logging is on, so a quiet logger costs
            // nothing here.
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindGeoUsers");
            }

            // Holds the found users keyed by GUID. When no row matches, an empty dictionary is
            // returned, not null.
            IDictionary<string, GeoUser> searchResult = new Dictionary<string, GeoUser>();
            GeoUser theGeoUser;

            // These locals are reused for every row. The loop assigns every one of them before
            // each GeoUser is built, so no value carries over from the previous row.
            string sUserGUID = "";
            string sPassword = "";
            string sCustomFieldLogin = "";
            string sLogin = "";
            string sFirstname = "";
            string sLastname = "";
            string sPhone = "";
            string sFax = "";
            string sEmail = "";
            string sCompanyNo = "";
            long pwdTimestamp = 0;
            long gtcTimestamp = 0;        
            string sAssociatedLogin = "";
            string sAssociatedPwd = "";
            string sCellphone = "";
            string sSalt = "";
            string sSelfRegistration = "";
            string sUserToken = "";
            string sCustomField1 = "";
            string sCustomField2 = "";
            string sCustomField3 = "";
            string sCustomField4 = "";
            string sCustomField5 = "";
            string sCustomField6 = "";
            string sCustomField7 = "";
            string sCustomField8 = "";
            string sCustomField9 = "";
            string sCustomField10 = "";
            long pwdTimestampTo = 0;
            bool bUserStatus = false;

            try
            {
                // The command has to exist before the WHERE clause is built, because each filter
                // adds its parameter to this command's Parameters collection as it appends the
                // placeholder.
                IDbCommand theIDBCommand = CreateIDBCommand();

                // Specify sql statement
                StringBuilder sSelectStatement = new StringBuilder("SELECT ");
                // Rows are read below by column position, so the index in each Get call means the
                // position in this list. Inserting, removing or reordering a column changes which
                // variable gets which value.
                sSelectStatement
                    .Append(GeoObject.sqlGUID).Append(",")
                    .Append(GeoUser.sqlName).Append(",")
                    .Append(GeoUser.sqlPassword).Append(",")
                    .Append(GeoUser.sqlLogin).Append(",")
                    .Append(GeoUser.sqlFirstname).Append(",")
                    .Append(GeoUser.sqlLastname).Append(",")
                    .Append(GeoUser.sqlPhone).Append(",")
                    .Append(GeoUser.sqlFax).Append(",")
                    .Append(GeoUser.sqlEmail).Append(",")
                    .Append(GeoUser.sqlPwdTimestamp).Append(",")
                    .Append(GeoUser.sqlPwdTimestampTo).Append(",")
                    .Append(GeoUser.sqlAssociatedLogin).Append(",")
                    .Append(GeoUser.sqlAssociatedPassword).Append(",")
                    .Append(GeoUser.sqlCellphone).Append(",")
                    .Append(GeoUser.sqlSelfRegistration).Append(",")
                    .Append(GeoUser.sqlPasswordSALT).Append(",")
                    .Append(GeoUser.sqlUserStatus).Append(",")
                    .Append(GeoUser.sqlUserToken).Append(",")
                    .Append(GeoUser.sqlCompanyNumber).Append(",")
                    .Append(GeoUser.sqlGTCTimestamp).Append(",")
                    .Append(GeoUser.sqlCustomField1).Append(",")
                    .Append(GeoUser.sqlCustomField2).Append(",")
                    .Append(GeoUser.sqlCustomField3).Append(",")
                    .Append(GeoUser.sqlCustomField4).Append(",")
                    .Append(GeoUser.sqlCustomField5).Append(",")
                    .Append(GeoUser.sqlCustomField6).Append(",")
                    .Append(GeoUser.sqlCustomField7).Append(",")
                    .Append(GeoUser.sqlCustomField8).Append(",")
                    .Append(GeoUser.sqlCustomField9).Append(",")
                    .Append(GeoUser.sqlCustomField10)
                    .Append(" FROM ").Append(GeoUser.sqlTable);

                // Collects the filter conditions. If it is still empty after all filters are
                // checked, the SELECT runs with no WHERE and returns every user row.
                StringBuilder sbWhereConditions = new StringBuilder("");
                // Resolve potential "*" wildcards and set search condition
                if (!(pSearchStringName == null || pSearchStringName.Equals("") || pSearchStringName.Equals("*")))
                {
                    // This is the first possible condition, so the builder is always empty here
                    // and no separator is added. The check keeps the block the same shape as the
                    // others, so blocks can be reordered safely.
                    if (sbWhereConditions.Length > 0)
                    {
                        sbWhereConditions.Append(" AND ");
                    }

                    // Name and login are matched with LIKE. GUID, token and group are matched with
                    // equality or membership.
                    sbWhereConditions.Append(GeoUser.sqlName).Append(" like ")
                        .Append(GetParameterBindingName("P_" + GeoUser.sqlName));
                    // The parameter name "P_" plus the column name is used both in the placeholder
                    // text and in the parameter itself, which ties the two together. The size
                    // limit is 64.
                    theIDBCommand.Parameters.Add(CreateIDBParameter("P_" + GeoUser.sqlName, OleDbType.VarChar, 64,
                        pSearchStringName, true));
                }

                // Resolve potential "*" wildcards and set search condition
                if (!(pSearchStringLogin == null || pSearchStringLogin.Equals("") || pSearchStringLogin.Equals("*")))
                {
                    // Adds " AND " only when an earlier filter has already written a condition.
                    // For example, with both name and login set the clause reads "<name> like <p>
                    // AND <login> like <p>".
                    if (sbWhereConditions.Length > 0)
                    {
                        sbWhereConditions.Append(" AND ");
                    }

                    // Same handling as the name filter, applied to the login column.
                    sbWhereConditions.Append(GeoUser.sqlLogin).Append(" like ")
                        .Append(GetParameterBindingName("P_" + GeoUser.sqlLogin));
                    theIDBCommand.Parameters.Add(CreateIDBParameter("P_" + GeoUser.sqlLogin, OleDbType.VarChar, 64,
                        pSearchStringLogin, true));
                }

                // Unlike name, login and token, a GUID of "*" is not skipped here. It is bound as
                // a literal value and compared with "=".
                if (!(pGUID == null || pGUID.Equals("")))
                {
                    if (sbWhereConditions.Length > 0)
                    {
                        sbWhereConditions.Append(" AND ");
                    }

                    // Exact match on the object GUID, bound with the length from
                    // Globals.sqlUUID_LengthString.
                    sbWhereConditions.Append(GeoObject.sqlGUID).Append(" = ")
                        .Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
                    theIDBCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString,
                        pGUID));
                }

                // The token filter is skipped for null, empty or "*". Any other value must match
                // the user token column exactly, up to 255 characters.
                if (pToken != null && !pToken.Equals("") && !pToken.Equals("*"))
                {
                    if (sbWhereConditions.Length > 0)
                    {
                        sbWhereConditions.Append(" AND ");
                    }

                    sbWhereConditions.Append(GeoUser.sqlUserToken).Append(" = ")
                        .Append(GetParameterBindingName("P_" + GeoUser.sqlUserToken));
                    theIDBCommand.Parameters.Add(CreateIDBParameter("P_" + GeoUser.sqlUserToken, OleDbType.VarChar, 255,
                        pToken));
                }


                // Set subselect
                if (!String.IsNullOrEmpty(pGroupGUID))
                {
                    // The group filter applies only when pGroupGUID is non-empty. A "*" here is
                    // not treated as a wildcard. When the filter is off, bHasGroupAssignment has
                    // no effect.
                    if (sbWhereConditions.Length > 0)
                    {
                        sbWhereConditions.Append(" AND ");
                    }

                    // Keeps or drops users by their membership rows. For example, pGroupGUID "g1"
                    // with bHasGroupAssignment false gives "<GUID> NOT IN (SELECT <userId> FROM
                    // <groupUser> WHERE <groupId> = <param>)", which returns users who are not in
                    // g1.
                    sbWhereConditions.Append(GeoObject.sqlGUID)
                        .Append(bHasGroupAssignment ? " IN " : " NOT IN ")
                        .Append("(SELECT ").Append(GeoGroup.sqlGroupUser_UserID)
                        .Append(" FROM ").Append(GeoGroup.sqlTableGroupUser)
                        .Append(" WHERE ").Append(GeoGroup.sqlGroupUser_GroupID).Append(" = ").
                        Append(GetParameterBindingName("P_" + GeoGroup.sqlGroupUser_GroupID))
                        .Append(")");
                    // The group GUID parameter is declared with size 255, not the UUID length used
                    // for pGUID.
                    theIDBCommand.Parameters.Add(CreateIDBParameter("P_" + GeoGroup.sqlGroupUser_GroupID,
                        OleDbType.VarChar,
                        255, pGroupGUID));
                }

                // With no filters, the plain SELECT returns every row of the user table.
                if (sbWhereConditions.Length == 0)
                {
                    theIDBCommand.CommandText = sSelectStatement.ToString();
                }
                else
                {
                    // " WHERE " goes between the column list and the collected conditions, which
                    // carry no leading keyword of their own.
                    theIDBCommand.CommandText = sSelectStatement.Append(" WHERE ").Append(sbWhereConditions).ToString();
                }

                // Only the SQL text with placeholders is logged. The bound search values are not
                // part of CommandText.
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("SQL: " + theIDBCommand.CommandText);
                }

                // Execute 
                IDataReader theIDBDataReader = theIDBCommand.ExecuteReader();

                // Analyze result
                while (theIDBDataReader.Read())
                {
                    // One GeoUser is built for each row the reader returns.
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Found another GeoUser");
                    }

                    // Text columns that are DB null become "", so the GeoUser constructor gets an
                    // empty string, not null, for these fields.
                    sUserGUID = (theIDBDataReader.IsDBNull(0) ? "" : theIDBDataReader.GetString(0));
                    sPassword = (theIDBDataReader.IsDBNull(1) ? "" : theIDBDataReader.GetString(1));
                    sCustomFieldLogin = (theIDBDataReader.IsDBNull(2) ? "" : theIDBDataReader.GetString(2));
                    sLogin = (theIDBDataReader.IsDBNull(3) ? "" : theIDBDataReader.GetString(3));
                    sFirstname = (theIDBDataReader.IsDBNull(4) ? "" : theIDBDataReader.GetString(4));
                    sLastname = (theIDBDataReader.IsDBNull(5) ? "" : theIDBDataReader.GetString(5));
                    sPhone = (theIDBDataReader.IsDBNull(6) ? "" : theIDBDataReader.GetString(6));
                    sFax = (theIDBDataReader.IsDBNull(7) ? "" : theIDBDataReader.GetString(7));
                    sEmail = (theIDBDataReader.IsDBNull(8) ? "" : theIDBDataReader.GetString(8));

                    // Attention !!!!
                    // Different driver implementations may (depending on driver version) return values stored as
                    // different data types, therefore several conversions are tried one after another.

                    try
                    {
                        // The first accessor that the provider accepts for this column wins. A
                        // decimal value such as 12.9 read through GetDecimal becomes 12, and a
                        // double such as -3.7 becomes -3, because casting to long truncates toward
                        // zero. A DB null gives 0 whichever accessor is reached.
                        pwdTimestamp = (theIDBDataReader.IsDBNull(9) ? 0 : theIDBDataReader.GetInt64(9));
                    }
                    catch (Exception e1)
                    {
                        try
                        {
                            pwdTimestamp = (theIDBDataReader.IsDBNull(9) ? 0 : (long) theIDBDataReader.GetDecimal(9));
                        }
                        catch (Exception e2)
                        {
                            try
                            {
                                pwdTimestamp = (theIDBDataReader.IsDBNull(9) ? 0 : ((long) theIDBDataReader.GetDouble(9)));
                            }
                            catch (Exception e3)
                            {
                                try
                                {
                                    pwdTimestamp =
                                        (theIDBDataReader.IsDBNull(9) ? 0 : theIDBDataReader.GetInt32(9));
                                }
                                catch (Exception e4)
                                {
                                    // This is the last fallback. If GetInt16 also throws, the
                                    // exception leaves the method as it is, because the outer
                                    // handler catches only OleDbException.
                                    pwdTimestamp =
                                        (theIDBDataReader.IsDBNull(9) ? 0 : theIDBDataReader.GetInt16(9));
                                }
                            }
                        }
                    }

                    // Same fallback chain as above, applied to column 10 and stored in
                    // gtcTimestamp.
                    try
                    {
                        gtcTimestamp = (theIDBDataReader.IsDBNull(10) ? 0 : theIDBDataReader.GetInt64(10));
                    }
                    catch (Exception e1)
                    {
                        try
                        {
                            gtcTimestamp = (theIDBDataReader.IsDBNull(10) ? 0 : (long) theIDBDataReader.GetDecimal(10));
                        }
                        catch (Exception e2)
                        {
                            try
                            {
                                gtcTimestamp = (theIDBDataReader.IsDBNull(10) ? 0 : ((long) theIDBDataReader.GetDouble(10)));
                            }
                            catch (Exception e3)
                            {
                                try
                                {
                                    gtcTimestamp =
                                        (theIDBDataReader.IsDBNull(10) ? 0 : theIDBDataReader.GetInt32(10));
                                }
                                catch (Exception e4)
                                {
                                    gtcTimestamp =
                                        (theIDBDataReader.IsDBNull(10) ? 0 : theIDBDataReader.GetInt16(10));
                                }
                            }
                        }
                    }

                    // Columns 11 to 13 are plain text, with DB null turned into "".
                    sAssociatedLogin = (theIDBDataReader.IsDBNull(11) ? "" : theIDBDataReader.GetString(11));
                    sAssociatedPwd = (theIDBDataReader.IsDBNull(12) ? "" : theIDBDataReader.GetString(12));
                    sCellphone = (theIDBDataReader.IsDBNull(13) ? "" : theIDBDataReader.GetString(13));

                    // Attention
                    //				Different driver implementations may (depending on driver version) return values stored as
                    //				different data types, therefore several conversions are tried one after another.


                    try
                    {
                        // The flag is true only when the numeric value equals 1 after conversion.
                        // So 0, 2 and -1 give false, and DB null gives false. On the decimal and
                        // double paths the cast truncates first, so 1.4 becomes 1 and gives true.
                        bUserStatus = theIDBDataReader.IsDBNull(14)
                            ? false
                            : theIDBDataReader.GetInt64(14) == 1;
                    }
                    catch (Exception e1)
                    {
                        try
                        {
                            bUserStatus = theIDBDataReader.IsDBNull(14)
                                ? false
                                : ((long) theIDBDataReader.GetDecimal(14) == 1);
                        }
                        catch (Exception e2)
                        {
                            try
                            {
                                bUserStatus = theIDBDataReader.IsDBNull(14)
                                    ? false
                                    : ((long) theIDBDataReader.GetDouble(14) == 1);
                            }
                            catch (Exception e3)
                            {
                                try
                                {
                                    bUserStatus = (theIDBDataReader.IsDBNull(14)
                                        ? false
                                        : theIDBDataReader.GetInt32(14) == 1);
                                }
                                catch (Exception e4)
                                {
                                    // This is the final fallback for the flag. A failure here
                                    // propagates out uncaught, just like the timestamp chains.
                                    bUserStatus = (theIDBDataReader.IsDBNull(14)
                                        ? false
                                        : theIDBDataReader.GetInt16(14) == 1);
                                }
                            }
                        }
                    }

                    // Columns 15 to 18 are read as strings, with DB null turned into "".
                    sSalt = (theIDBDataReader.IsDBNull(15) ? "" : theIDBDataReader.GetString(15));
                    sSelfRegistration = (theIDBDataReader.IsDBNull(16) ? "" : theIDBDataReader.GetString(16));
                    sUserToken = (theIDBDataReader.IsDBNull(17) ? "" : theIDBDataReader.GetString(17));

                    sCompanyNo = (theIDBDataReader.IsDBNull(18) ? "" : theIDBDataReader.GetString(18));

                    // Same five-step fallback chain, applied to column 19 and stored in
                    // pwdTimestampTo.
                    try
                    {
                        pwdTimestampTo = (theIDBDataReader.IsDBNull(19) ? 0 : theIDBDataReader.GetInt64(19));
                    }
                    catch (Exception e1)
                    {
                        try
                        {
                            pwdTimestampTo = (theIDBDataReader.IsDBNull(19)
                                ? 0
                                : (long) theIDBDataReader.GetDecimal(19));
                        }
                        catch (Exception e2)
                        {
                            try
                            {
                                pwdTimestampTo = (theIDBDataReader.IsDBNull(19)
                                    ? 0
                                    : ((long) theIDBDataReader.GetDouble(19)));
                            }
                            catch (Exception e3)
                            {
                                try
                                {
                                    pwdTimestampTo =
                                        (theIDBDataReader.IsDBNull(19) ? 0 : theIDBDataReader.GetInt32(19));
                                }
                                catch (Exception e4)
                                {
                                    pwdTimestampTo =
                                        (theIDBDataReader.IsDBNull(19) ? 0 : theIDBDataReader.GetInt16(19));
                                }
                            }
                        }
                    }

                    // The ten custom fields take columns 20 to 29 in order. Each DB null becomes
                    // "".
                    sCustomField1 = (theIDBDataReader.IsDBNull(20) ? "" : theIDBDataReader.GetString(20));
                    sCustomField2 = (theIDBDataReader.IsDBNull(21) ? "" : theIDBDataReader.GetString(21));
                    sCustomField3 = (theIDBDataReader.IsDBNull(22) ? "" : theIDBDataReader.GetString(22));
                    sCustomField4 = (theIDBDataReader.IsDBNull(23) ? "" : theIDBDataReader.GetString(23));
                    sCustomField5 = (theIDBDataReader.IsDBNull(24) ? "" : theIDBDataReader.GetString(24));
                    sCustomField6 = (theIDBDataReader.IsDBNull(25) ? "" : theIDBDataReader.GetString(25));
                    sCustomField7 = (theIDBDataReader.IsDBNull(26) ? "" : theIDBDataReader.GetString(26));
                    sCustomField8 = (theIDBDataReader.IsDBNull(27) ? "" : theIDBDataReader.GetString(27));
                    sCustomField9 = (theIDBDataReader.IsDBNull(28) ? "" : theIDBDataReader.GetString(28));
                    sCustomField10 = (theIDBDataReader.IsDBNull(29) ? "" : theIDBDataReader.GetString(29));

                    // The constructor takes its arguments by position, and their order differs
                    // from the read order above: sLogin is passed before sCustomFieldLogin. Any
                    // change must follow the constructor's parameter order, not the column order.
                    theGeoUser = new GeoUser(
                        mUserMgmt,
                        sUserGUID,
                        sPassword,
                        sLogin,
                        sCustomFieldLogin,
                        sFirstname,
                        sLastname,
                        sPhone,
                        sFax,
                        sEmail,
                        pwdTimestamp,
                        sAssociatedLogin,
                        sAssociatedPwd,
                        sCellphone,
                        bUserStatus,
                        sSalt,
                        gtcTimestamp,
                        sSelfRegistration,
                        sUserToken,
                        sCompanyNo,
                        pwdTimestampTo,
                        sCustomField1,
                        sCustomField2,
                        sCustomField3,
                        sCustomField4,
                        sCustomField5,
                        sCustomField6,
                        sCustomField7,
                        sCustomField8,
                        sCustomField9,
                        sCustomField10
                    );
                    // Dictionary.Add throws ArgumentException on a duplicate key, and that
                    // exception is not caught here. So two rows that give the same GUID, for
                    // example two rows whose GUID column is null, stop the search with an
                    // exception and no result.
                    searchResult.Add(theGeoUser.GUID, theGeoUser);
                }

                // The reader is closed before the command is disposed. These steps run only when
                // every row has been read without an exception.
                theIDBDataReader.Close();
                theIDBDataReader.Dispose();
                theIDBDataReader = null;

                theIDBCommand.Dispose();
                theIDBCommand = null;
            }
            catch (OleDbException oleDbExc)
            {
                // Provider errors are logged with their full exception before they are wrapped,
                // because the GeoException thrown next does not carry the original as an inner
                // exception.
                if (logger.IsErrorEnabled)
                {
                    logger.Error("Exception in FindGeoUsers", oleDbExc);
                }

                // The message joins the provider error code and text with a dash, so code -5 with
                // text "bad column" gives "-5-bad column". The error code U_SEARCH_ERROR marks
                // this as a user search failure.
                throw new GeoException(GeoException.U_SEARCH_ERROR,
                    oleDbExc.ErrorCode + "-" + oleDbExc.Message);
            }

            // Logs the number of users found before returning them.
            if (logger.IsDebugEnabled || logger.IsInfoEnabled)
            {
                logger.Debug("return " + "Array of " + searchResult.Count + " GeoUser(s)");
                logger.Debug("End FindGeoUsers");
            }

            // The result may be empty but is never null.
            return searchResult;
        }

        /// 
        /// Searches GeoLayerPermissions for a given GeoLayer
        /// Optionally a given Group can be added as search criterion
        /// 
        internal override IDictionary<string, GeoLayerPermission> FindGeoLayerPermissions(
            GeoLayer pGeoLayer,
            GeoGroup pGroup,
            string pGUID,
            string pFilterGUID,
            bool bLogNotFoundErrorMessageAsInfo)
        {
            // Start marker, written only at Info level.
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindGeoLayerPermissions");
            }

            // Holds the permissions keyed by the permission's own GUID, read from column 0.
            IDictionary<string, GeoLayerPermission> searchResult = new Dictionary<string, GeoLayerPermission>();

            try
            {
                GeoLayerPermission theGeoLayerPermission;

                // The command is created first, so that each filter below can add its parameter to
                // it.
                IDbCommand theIDBCommand = CreateIDBCommand();

                // Specify sql statement
                StringBuilder sSelectStatement = new StringBuilder("SELECT ");
                // There are twelve columns, and the reader below uses positions 0 to 11 in this
                // same order. Column 11, modify geometry, is found only in the layer permission
                // query.
                sSelectStatement.Append(GeoObject.sqlGUID).Append(",")
                    .Append(GeoLayerPermission.sqlLayerGUID).Append(",")
                    .Append(GeoLayerPermission.sqlGroupID).Append(",")
                    .Append(GeoLayerPermission.sqlFilterGUID).Append(",");
                sSelectStatement.Append(GeoLayerPermission.sqlView).Append(",")
                    .Append(GeoLayerPermission.sqlQueryAttribute).Append(",")
                    .Append(GeoLayerPermission.sqlSelect).Append(",")
                    .Append(GeoLayerPermission.sqlModifyObject).Append(",")
                    .Append(GeoLayerPermission.sqlQueryMetaInfo).Append(",");
                sSelectStatement.Append(GeoLayerPermission.sqlCreateObject).Append(",")
                    .Append(GeoLayerPermission.sqlDeleteObject).Append(",")
                    .Append(GeoLayerPermission.sqlModifyGeometry);
                sSelectStatement.Append(" FROM ").Append(GeoLayerPermission.sqlTable);

                // Each filter adds its condition here. An empty builder at the end means no WHERE
                // clause, so every layer permission row is returned.
                StringBuilder sbWhereConditions = new StringBuilder();
                // Filters by the group's GUID when a group object is given. A null group leaves
                // the group column unfiltered.
                if (pGroup != null)
                {
                    // Nothing can come before the group filter, so no separator is added here.
                    if (sbWhereConditions.Length > 0)
                    {
                        sbWhereConditions.Append(" AND");
                    }

                    // Conditions start with a space, and separators are " AND" with no trailing
                    // space, so the pieces join correctly. The result is a double space after
                    // WHERE, which SQL ignores.
                    sbWhereConditions.Append(" ").Append(GeoLayerPermission.sqlGroupID).Append(" = ")
                        .Append(GetParameterBindingName("P1"));
                    theIDBCommand.Parameters.Add(CreateIDBParameter("P1", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGroup.GUID));
                }

                // Here null, empty and "*" all mean no filter on the permission GUID.
                if (pGUID != null && !pGUID.Equals("") && !pGUID.Equals("*"))
                {
                    if (sbWhereConditions.Length > 0)
                    {
                        sbWhereConditions.Append(" AND");
                    }

                    sbWhereConditions.Append(" ")
                        .Append(GeoObject.sqlGUID)
                        .Append(" = ")
                        .Append(GetParameterBindingName("P2"));
                    theIDBCommand.Parameters.Add(CreateIDBParameter("P2", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
                }

                // The filter GUID condition follows the same rules: null, empty or "*" skips it.
                if (pFilterGUID != null && !pFilterGUID.Equals("") && !pFilterGUID.Equals("*"))
                {
                    if (sbWhereConditions.Length > 0)
                    {
                        sbWhereConditions.Append(" AND");
                    }

                    sbWhereConditions.Append(" ").Append(GeoLayerPermission.sqlFilterGUID).Append(" = ")
                        .Append(GetParameterBindingName("P3"));
                    theIDBCommand.Parameters.Add(CreateIDBParameter("P3", OleDbType.VarChar, Globals.sqlUUID_LengthString, pFilterGUID));
                }

                // Filters by the layer's GUID. For example, with a group and a layer given, the
                // clause becomes " WHERE  <groupId> = <P1> AND <layerGUID> = <P4>".
                if (pGeoLayer != null)
                {
                    if (sbWhereConditions.Length > 0)
                    {
                        // This separator has spaces on both sides because the layer condition
                        // below starts with no leading space.
                        sbWhereConditions.Append(" AND ");
                    }

                    sbWhereConditions.Append(GeoLayerPermission.sqlLayerGUID).Append(" = ")
                        .Append(GetParameterBindingName("P4"));
                    // Parameters are added in the same order their placeholders appear in the
                    // text. That matters if the provider binds parameters by position.
                    theIDBCommand.Parameters.Add(CreateIDBParameter("P4", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoLayer.GUID));
                }

                // With no group, GUID, filter or layer given, the query lists every layer
                // permission.
                if (sbWhereConditions.Length == 0)
                {
                    theIDBCommand.CommandText = sSelectStatement.ToString();
                }
                else
                {
                    theIDBCommand.CommandText = sSelectStatement.Append(" WHERE ").Append(sbWhereConditions).ToString();
                }

                // Logs the statement text with placeholders, not the bound GUID values.
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("SQL: " + theIDBCommand.CommandText);
                }

                // These locals are reused and fully reassigned on every row before each permission
                // object is built.
                string sGUID = "";
                string sGroupID = "";
                string sFilterGUID = "";
                string sGeoLayerGUID = "";
                bool bView = false;
                bool bQueryAttributes = false;
                bool bSelect = false;
                bool bModifyAttributes = false;
                bool bQueryMetaInfo = false;
                bool bCreateFeature = false;
                bool bDeleteFeature = false;
                bool bModifyGeometry = false;

                // Execute
                IDataReader theIDBDataReader = theIDBCommand.ExecuteReader();

                // Analyze result
                while (theIDBDataReader.Read())
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Found another entry");
                    }

                    // The first four columns are identifiers, and DB null becomes "".
                    sGUID = (theIDBDataReader.IsDBNull(0) ? "" : theIDBDataReader.GetString(0));
                    sGeoLayerGUID = (theIDBDataReader.IsDBNull(1) ? "" : theIDBDataReader.GetString(1));
                    sGroupID = (theIDBDataReader.IsDBNull(2) ? "" : theIDBDataReader.GetString(2));
                    sFilterGUID = (theIDBDataReader.IsDBNull(3) ? "" : theIDBDataReader.GetString(3));
                    // Each permission flag is decoded the same way: DB null gives false, otherwise
                    // the value must equal 1 exactly.
                    if (theIDBDataReader.IsDBNull(4))
                    {
                        bView = false;
                    }
                    else
                    {
                        // GetValue returns the boxed value so its runtime type can be checked.
                        // System.Type.GetType("System.Double") is the same type as typeof(double).
                        // A double is compared through GetDouble, and any other type goes through
                        // GetDecimal.
                        if (theIDBDataReader.GetValue(4).GetType() == System.Type.GetType("System.Double"))
                        {
                            bView = theIDBDataReader.GetDouble(4) == 1;
                        }
                        else
                        {
                            bView = theIDBDataReader.GetDecimal(4) == 1;
                        }
                    }

                    // Column 5 holds the query-attribute flag, decoded with the same null, double
                    // and decimal rule.
                    if (theIDBDataReader.IsDBNull(5))
                    {
                        bQueryAttributes = false;
                    }
                    else
                    {
                        if (theIDBDataReader.GetValue(5).GetType() == System.Type.GetType("System.Double"))
                        {
                            bQueryAttributes = theIDBDataReader.GetDouble(5) == 1;
                        }
                        else
                        {
                            bQueryAttributes = theIDBDataReader.GetDecimal(5) == 1;
                        }
                    }

                    // Column 6 holds the select flag.
                    if (theIDBDataReader.IsDBNull(6))
                    {
                        bSelect = false;
                    }
                    else
                    {
                        if (theIDBDataReader.GetValue(6).GetType() == System.Type.GetType("System.Double"))
                        {
                            bSelect = theIDBDataReader.GetDouble(6) == 1;
                        }
                        else
                        {
                            bSelect = theIDBDataReader.GetDecimal(6) == 1;
                        }
                    }

                    // Column 7 is the column listed as sqlModifyObject, and it is stored in
                    // bModifyAttributes.
                    if (theIDBDataReader.IsDBNull(7))
                    {
                        bModifyAttributes = false;
                    }
                    else
                    {
                        if (theIDBDataReader.GetValue(7).GetType() == System.Type.GetType("System.Double"))
                        {
                            bModifyAttributes = theIDBDataReader.GetDouble(7) == 1;
                        }
                        else
                        {
                            bModifyAttributes = theIDBDataReader.GetDecimal(7) == 1;
                        }
                    }

                    // Column 8 holds the query-meta-info flag.
                    if (theIDBDataReader.IsDBNull(8))
                    {
                        bQueryMetaInfo = false;
                    }
                    else
                    {
                        if (theIDBDataReader.GetValue(8).GetType() == System.Type.GetType("System.Double"))
                        {
                            bQueryMetaInfo = theIDBDataReader.GetDouble(8) == 1;
                        }
                        else
                        {
                            bQueryMetaInfo = theIDBDataReader.GetDecimal(8) == 1;
                        }
                    }

                    // Column 9 (sqlCreateObject) is stored in bCreateFeature.
                    if (theIDBDataReader.IsDBNull(9))
                    {
                        bCreateFeature = false;
                    }
                    else
                    {
                        if (theIDBDataReader.GetValue(9).GetType() == System.Type.GetType("System.Double"))
                        {
                            bCreateFeature = theIDBDataReader.GetDouble(9) == 1;
                        }
                        else
                        {
                            bCreateFeature = theIDBDataReader.GetDecimal(9) == 1;
                        }
                    }

                    // Column 10 (sqlDeleteObject) is stored in bDeleteFeature.
                    if (theIDBDataReader.IsDBNull(10))
                    {
                        bDeleteFeature = false;
                    }
                    else
                    {
                        if (theIDBDataReader.GetValue(10).GetType() == System.Type.GetType("System.Double"))
                        {
                            bDeleteFeature = theIDBDataReader.GetDouble(10) == 1;
                        }
                        else
                        {
                            bDeleteFeature = theIDBDataReader.GetDecimal(10) == 1;
                        }
                    }

                    // Column 11 (sqlModifyGeometry) is the extra flag that the feature class query
                    // does not select.
                    if (theIDBDataReader.IsDBNull(11))
                    {
                        bModifyGeometry = false;
                    }
                    else
                    {
                        if (theIDBDataReader.GetValue(11).GetType() == System.Type.GetType("System.Double"))
                        {
                            bModifyGeometry = theIDBDataReader.GetDouble(11) == 1;
                        }
                        else
                        {
                            bModifyGeometry = theIDBDataReader.GetDecimal(11) == 1;
                        }
                    }

                    // The constructor takes bSelect before bQueryAttributes, which is not the
                    // column order. The argument order must follow the constructor, not the
                    // reader.
                    theGeoLayerPermission = new GeoLayerPermission(mUserMgmt, sGeoLayerGUID, sGUID,
                        sGroupID, sFilterGUID, bView, bSelect, bQueryAttributes, bQueryMetaInfo,
                        bCreateFeature, bModifyAttributes, bDeleteFeature, bModifyGeometry);
                    // Keyed by the row's GUID string. A repeated GUID, or two rows with null GUIDs
                    // (both ""), makes Add throw ArgumentException, which is not caught here.
                    searchResult.Add(sGUID, theGeoLayerPermission);
                }

                // The reader and command are released only on the success path, after the loop
                // ends.
                theIDBDataReader.Close();
                theIDBDataReader.Dispose();
                theIDBDataReader = null;

                theIDBCommand.Dispose();
                theIDBCommand = null;
            }
            catch (OleDbException oleDbExc)
            {
                // The original OleDbException is passed on as the inner exception, and the error
                // code C_SEARCH_ERROR is used.
                throw new GeoException(GeoException.C_SEARCH_ERROR,
                    oleDbExc.ErrorCode + "-" + oleDbExc.Message, oleDbExc);
            }

            // Logs how many entries were found before returning.
            if (logger.IsDebugEnabled || logger.IsInfoEnabled)
            {
                logger.Debug("return " + "Array of " + searchResult.Count + " GeoProjectPermission(s)");
                logger.Debug("End FindGeoProjectPermissions");
            }

            // Returns the dictionary, which is empty when no rows matched.
            return searchResult;
        }

        /// 
        /// Searches GeoTemplatePermissions for a given GeoTemplate
        /// Optionally a given Group can be added as search criterion
        /// 
        internal override IDictionary<string, GeoTemplatePermission> FindGeoTemplatePermissions(
            GeoTemplate pGeoTemplate,
            GeoGroup pGroup,
            string pGUID)
        {
            // Start marker for the template permission search.
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindGeoTemplatePermissions");
            }

            // Holds the template permissions keyed by the GUID in column 0.
            IDictionary<string, GeoTemplatePermission> searchResult = new Dictionary<string, GeoTemplatePermission>();

            try
            {
                GeoTemplatePermission theGeoTemplatePermission;

                // The command must exist before the filters add their parameters.
                IDbCommand theIDBCommand = CreateIDBCommand();

                // Specify sql statement
                StringBuilder sSelectStatement = new StringBuilder("SELECT ");
                // Only four columns: GUID, template GUID, group ID and the deny flag at position
                // 3.
                sSelectStatement.Append(GeoObject.sqlGUID).Append(",")
                    .Append(GeoTemplatePermission.sqlTemplateGUID).Append(",")
                    .Append(GeoTemplatePermission.sqlGroupID).Append(",")
                    .Append(GeoTemplatePermission.sqlDenyAccess);
                sSelectStatement.Append(" FROM ").Append(GeoTemplatePermission.sqlTable);

                StringBuilder sbWhereConditions = new StringBuilder();
                // The group filter binds pGroup.GUID as P1. A null group leaves groups unfiltered.
                if (pGroup != null)
                {
                    if (sbWhereConditions.Length > 0)
                    {
                        sbWhereConditions.Append(" AND");
                    }

                    sbWhereConditions.Append(" ").Append(GeoTemplatePermission.sqlGroupID).Append(" = ")
                        .Append(GetParameterBindingName("P1"));
                    theIDBCommand.Parameters.Add(CreateIDBParameter("P1", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGroup.GUID));
                }

                // A permission GUID of null, empty or "*" means no GUID filter.
                if (!(pGUID == null || pGUID.Equals("") || pGUID.Equals("*")))
                {
                    if (sbWhereConditions.Length > 0)
                    {
                        sbWhereConditions.Append(" AND");
                    }

                    sbWhereConditions.Append(" ")
                        .Append(GeoObject.sqlGUID)
                        .Append(" = ")
                        .Append(GetParameterBindingName("P2"));
                    theIDBCommand.Parameters.Add(CreateIDBParameter("P2", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
                }

                // The template filter joins with " AND " with spaces on both sides, because its
                // condition has no leading space.
                if (pGeoTemplate != null)
                {
                    if (sbWhereConditions.Length > 0)
                    {
                        sbWhereConditions.Append(" AND ");
                    }

                    sbWhereConditions.Append(GeoTemplatePermission.sqlTemplateGUID).Append(" = ")
                        .Append(GetParameterBindingName("P3"));
                    theIDBCommand.Parameters.Add(CreateIDBParameter("P3", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoTemplate.GUID));
                }

                // With no arguments set, every template permission row is returned.
                if (sbWhereConditions.Length == 0)
                {
                    theIDBCommand.CommandText = sSelectStatement.ToString();
                }
                else
                {
                    theIDBCommand.CommandText = sSelectStatement.Append(" WHERE ").Append(sbWhereConditions).ToString();
                }

                // Only the statement text is logged, not the parameter values.
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("SQL: " + theIDBCommand.CommandText);
                }

                // These locals are reassigned on every row.
                string sGUID = "";
                string sGroupID = "";
                string sTemplateGUID = "";
                bool bDenyAccess = false;

                // Execute
                IDataReader theIDBDataReader = theIDBCommand.ExecuteReader();

                // Analyze result
                while (theIDBDataReader.Read())
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Found another entry");
                    }

                    // Identifier columns, with DB null turned into "".
                    sGUID = (theIDBDataReader.IsDBNull(0) ? "" : theIDBDataReader.GetString(0));
                    sTemplateGUID = (theIDBDataReader.IsDBNull(1) ? "" : theIDBDataReader.GetString(1));
                    sGroupID = (theIDBDataReader.IsDBNull(2) ? "" : theIDBDataReader.GetString(2));

                    // The deny flag is true only when the stored number equals 1. DB null and any
                    // other value give false.
                    if (theIDBDataReader.IsDBNull(3))
                    {
                        bDenyAccess = false;
                    }
                    else
                    {
                        // Double values are read with GetDouble, and anything else goes through
                        // GetDecimal before being compared with 1.
                        if (theIDBDataReader.GetValue(3).GetType() ==  System.Type.GetType("System.Double"))
                        {
                            bDenyAccess = theIDBDataReader.GetDouble(3) == 1;
                        }
                        else
                        {
                            bDenyAccess = theIDBDataReader.GetDecimal(3) == 1;
                        }
                    }

                    // The template GUID is passed before the permission GUID, which is the reverse
                    // of the column order.
                    theGeoTemplatePermission = new GeoTemplatePermission(mUserMgmt, sTemplateGUID, sGUID, sGroupID,
                        bDenyAccess);
                    // A duplicate or empty GUID across rows makes Add throw ArgumentException, and
                    // the search fails.
                    searchResult.Add(sGUID, theGeoTemplatePermission);
                }

                // Cleanup runs only when the loop finishes without an exception.
                theIDBDataReader.Close();
                theIDBDataReader.Dispose();
                theIDBDataReader = null;

                theIDBCommand.Dispose();
                theIDBCommand = null;
            }
            catch (OleDbException oleDbExc)
            {
                // Wraps the provider error in a GeoException with C_SEARCH_ERROR and keeps the
                // original as its inner exception.
                throw new GeoException(GeoException.C_SEARCH_ERROR,
                    oleDbExc.ErrorCode + "-" + oleDbExc.Message, oleDbExc);
            }

            // Logs the count of template permissions found.
            if (logger.IsDebugEnabled || logger.IsInfoEnabled)
            {
                logger.Debug("return " + "Array of " + searchResult.Count + " GeoTemplatePermission(s)");
                logger.Debug("End FindGeoTemplatePermissions");
            }

            // Returns the dictionary, which may be empty.
            return searchResult;
        }

        /// 
        /// Searches GeoFeatureClassPermissions for a given GeoFeatureClass
        /// Optionally a given Group can be added as search criterion
        /// 
        internal override IDictionary<string, GeoFeatureClassPermission> FindGeoFeatureClassPermissions(
            GeoFeatureClass pGeoFeatureClass,
            GeoGroup pGroup,
            string pGUID,
            string pFilterGUID)
        {
            // Start marker for the feature class permission search.
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start FindGeoFeatureClassPermissions");
            }

            // Holds the feature class permissions keyed by the GUID in column 0.
            IDictionary<string, GeoFeatureClassPermission> searchResult =
                new Dictionary<string, GeoFeatureClassPermission>();

            try
            {
                GeoFeatureClassPermission theGeoFeatureClassPermission;

                // The command is created first so the filter parameters can be attached to it.
                IDbCommand theIDBCommand = CreateIDBCommand();

                StringBuilder sSelectStatement = new StringBuilder("SELECT ");
                // Eleven columns, matching the layer query except that there is no modify geometry
                // column. The reader uses positions 0 to 10 in this order.
                sSelectStatement.Append(GeoObject.sqlGUID).Append(",")
                    .Append(GeoFeatureClassPermission.sqlFeatureClassGUID).Append(",")
                    .Append(GeoFeatureClassPermission.sqlGroupID).Append(",")
                    .Append(GeoFeatureClassPermission.sqlFilterGUID).Append(",");
                sSelectStatement.Append(GeoFeatureClassPermission.sqlView).Append(",")
                    .Append(GeoFeatureClassPermission.sqlQueryAttribute).Append(",")
                    .Append(GeoFeatureClassPermission.sqlSelect).Append(",")
                    .Append(GeoFeatureClassPermission.sqlModifyObject).Append(",")
                    .Append(GeoFeatureClassPermission.sqlQueryMetaInfo).Append(",");
                sSelectStatement.Append(GeoFeatureClassPermission.sqlCreateObject).Append(",")
                    .Append(GeoFeatureClassPermission.sqlDeleteObject);
                sSelectStatement.Append(" FROM ").Append(GeoFeatureClassPermission.sqlTable);

                StringBuilder sbWhereConditions = new StringBuilder();
                // The group filter binds the group's GUID as P1 when a group is given.
                if (pGroup != null)
                {
                    if (sbWhereConditions.Length > 0)
                    {
                        sbWhereConditions.Append(" AND");
                    }

                    sbWhereConditions.Append(" ").Append(GeoFeatureClassPermission.sqlGroupID).Append(" = ")
                        .Append(GetParameterBindingName("P1"));
                    theIDBCommand.Parameters.Add(CreateIDBParameter("P1", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGroup.GUID));
                }

                // A GUID of null, empty or "*" adds no condition.
                if (!(pGUID == null || pGUID.Equals("") || pGUID.Equals("*")))
                {
                    if (sbWhereConditions.Length > 0)
                    {
                        sbWhereConditions.Append(" AND");
                    }

                    sbWhereConditions.Append(" ")
                        .Append(GeoObject.sqlGUID).Append(" = ")
                        .Append(GetParameterBindingName("P2"));
                    theIDBCommand.Parameters.Add(CreateIDBParameter("P2", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
                }

                // A filter GUID of null, empty or "*" adds no condition. Any other value must
                // match exactly.
                if (pFilterGUID != null && !pFilterGUID.Equals("") && !pFilterGUID.Equals("*"))
                {
                    if (sbWhereConditions.Length > 0)
                    {
                        sbWhereConditions.Append(" AND");
                    }

                    sbWhereConditions.Append(" ").Append(GeoFeatureClassPermission.sqlFilterGUID).Append(" = ")
                        .Append(GetParameterBindingName("P3"));
                    theIDBCommand.Parameters.Add(CreateIDBParameter("P3", OleDbType.VarChar, Globals.sqlUUID_LengthString, pFilterGUID));
                }

                // The feature class filter uses " AND " with spaces on both sides because its
                // condition has no leading space. P4 is added last, matching its place in the
                // text.
                if (pGeoFeatureClass != null)
                {
                    if (sbWhereConditions.Length > 0)
                    {
                        sbWhereConditions.Append(" AND ");
                    }

                    sbWhereConditions.Append(GeoFeatureClassPermission.sqlFeatureClassGUID).Append(" = ")
                        .Append(GetParameterBindingName("P4"));
                    theIDBCommand.Parameters.Add(CreateIDBParameter("P4", OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoFeatureClass.GUID));
                }

                // With no filters, all feature class permission rows are returned.
                if (sbWhereConditions.Length == 0)
                {
                    theIDBCommand.CommandText = sSelectStatement.ToString();
                }
                else
                {
                    theIDBCommand.CommandText = sSelectStatement.Append(" WHERE ").Append(sbWhereConditions).ToString();
                }

                // Logs the SQL with placeholders only.
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("SQL: " + theIDBCommand.CommandText);
                }

                string sGUID = ""; //0
                string sGroupID = ""; //2
                string sFilterGUID = ""; //3
                string sFeatureClassGUID = ""; //1
                bool bView = false; //4
                bool bQueryAttributes = false; //5
                bool bSelect = false; //6
                bool bModifyAttributes = false; //7
                bool bQueryMetaInfo = false; //8
                bool bCreateFeature = false; //9
                bool bDeleteFeature = false; //10

                // Execute
                IDataReader theIDBDataReader = theIDBCommand.ExecuteReader();

                // Analyze result
                while (theIDBDataReader.Read())
                {
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("Found another entry");
                    }

                    // The first four columns are identifiers. Column 1 is the feature class GUID,
                    // and DB null becomes "".
                    sGUID = (theIDBDataReader.IsDBNull(0) ? "" : theIDBDataReader.GetString(0));
                    sFeatureClassGUID = (theIDBDataReader.IsDBNull(1) ? "" : theIDBDataReader.GetString(1));
                    sGroupID = (theIDBDataReader.IsDBNull(2) ? "" : theIDBDataReader.GetString(2));
                    sFilterGUID = (theIDBDataReader.IsDBNull(3) ? "" : theIDBDataReader.GetString(3));
                    // Each flag from column 4 onward is false for DB null and otherwise true only
                    // when its double or decimal value equals 1.
                    if (theIDBDataReader.IsDBNull(4))
                    {
                        bView = false;
                    }
                    else
                    {
                        if (theIDBDataReader.GetValue(4).GetType() == System.Type.GetType("System.Double"))
                        {
                            bView = theIDBDataReader.GetDouble(4) == 1;
                        }
                        else
                        {
                            bView = theIDBDataReader.GetDecimal(4) == 1;
                        }
                    }

                    if (theIDBDataReader.IsDBNull(5))
                    {
                        bQueryAttributes = false;
                    }
                    else
                    {
                        if (theIDBDataReader.GetValue(5).GetType() == System.Type.GetType("System.Double"))
                        {
                            bQueryAttributes = theIDBDataReader.GetDouble(5) == 1;
                        }
                        else
                        {
                            bQueryAttributes = theIDBDataReader.GetDecimal(5) == 1;
                        }
                    }

                    if (theIDBDataReader.IsDBNull(6))
                    {
                        bSelect = false;
                    }
                    else
                    {
                        if (theIDBDataReader.GetValue(6).GetType() == System.Type.GetType("System.Double"))
                        {
                            bSelect = theIDBDataReader.GetDouble(6) == 1;
                        }
                        else
                        {
                            bSelect = theIDBDataReader.GetDecimal(6) == 1;
                        }
                    }

                    // Column 7 (sqlModifyObject) fills bModifyAttributes.
                    if (theIDBDataReader.IsDBNull(7))
                    {
                        bModifyAttributes = false;
                    }
                    else
                    {
                        if (theIDBDataReader.GetValue(7).GetType() == System.Type.GetType("System.Double"))
                        {
                            bModifyAttributes = theIDBDataReader.GetDouble(7) == 1;
                        }
                        else
                        {
                            bModifyAttributes = theIDBDataReader.GetDecimal(7) == 1;
                        }
                    }

                    if (theIDBDataReader.IsDBNull(8))
                    {
                        bQueryMetaInfo = false;
                    }
                    else
                    {
                        if (theIDBDataReader.GetValue(8).GetType() == System.Type.GetType("System.Double"))
                        {
                            bQueryMetaInfo = theIDBDataReader.GetDouble(8) == 1;
                        }
                        else
                        {
                            bQueryMetaInfo = theIDBDataReader.GetDecimal(8) == 1;
                        }
                    }

                    // Column 9 (sqlCreateObject) fills bCreateFeature.
                    if (theIDBDataReader.IsDBNull(9))
                    {
                        bCreateFeature = false;
                    }
                    else
                    {
                        if (theIDBDataReader.GetValue(9).GetType() == System.Type.GetType("System.Double"))
                        {
                            bCreateFeature = theIDBDataReader.GetDouble(9) == 1;
                        }
                        else
                        {
                            bCreateFeature = theIDBDataReader.GetDecimal(9) == 1;
                        }
                    }

                    // Column 10 (sqlDeleteObject) is the last column read for this permission
                    // type.
                    if (theIDBDataReader.IsDBNull(10))
                    {
                        bDeleteFeature = false;
                    }
                    else
                    {
                        if (theIDBDataReader.GetValue(10).GetType() == System.Type.GetType("System.Double"))
                        {
                            bDeleteFeature = theIDBDataReader.GetDouble(10) == 1;
                        }
                        else
                        {
                            bDeleteFeature = theIDBDataReader.GetDecimal(10) == 1;
                        }
                    }

                    // Arguments are positional, with bSelect before bQueryAttributes as in the
                    // layer permission constructor.
                    theGeoFeatureClassPermission = new GeoFeatureClassPermission(mUserMgmt, sFeatureClassGUID,
                        sGUID, sGroupID, sFilterGUID, bView, bSelect, bQueryAttributes, bQueryMetaInfo,
                        bCreateFeature, bModifyAttributes, bDeleteFeature);
                    // Repeated or empty GUIDs across rows make Add throw ArgumentException, which
                    // is not caught.
                    searchResult.Add(sGUID, theGeoFeatureClassPermission);
                }

                // The reader and command are disposed only after a clean pass over all rows.
                theIDBDataReader.Close();
                theIDBDataReader.Dispose();
                theIDBDataReader = null;

                theIDBCommand.Dispose();
                theIDBCommand = null;
            }
            catch (OleDbException oleDbExc)
            {
                // Uses FCP_SEARCH_ERROR, so callers can tell a feature class permission search
                // failure from the other searches. The original exception is kept as the inner
                // exception.
                throw new GeoException(GeoException.FCP_SEARCH_ERROR,
                    oleDbExc.ErrorCode + "-" + oleDbExc.Message, oleDbExc);
            }

            // Logs the number of feature class permissions found.
            if (logger.IsDebugEnabled || logger.IsInfoEnabled)
            {
                logger.Debug("return " + "Array of " + searchResult.Count + " GeoFeatureClassPermission(s)");
                logger.Debug("End FindGeoFeatureClassPermissions");
            }

            // Returns the dictionary, which is empty when nothing matched.
            return searchResult;
        }
    }
}
