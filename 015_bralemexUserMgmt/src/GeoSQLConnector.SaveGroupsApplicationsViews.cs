/*
 * Writes log entries, groups, application profiles, applications, map views and base maps to their
 * tables through OLE DB commands. Each Save opens a named savepoint and asks ObjectExists whether
 * the object's GUID is already stored. If it is, the method builds an UPDATE from the
 * AddUpdateField calls; if not, it builds an INSERT from the AddInsertField calls. It then runs
 * the statement and releases the savepoint. On failure it rolls back to that savepoint and throws
 * a GeoException. Where the database reports a unique-constraint error naming the entity's unique
 * index, that GeoException carries a duplicate-name code instead.
 */
using System;
using System.Text;
using System.Security.Principal;

using System.Data;
using System.Data.Common;
using System.Data.OleDb;

using log4net;
using bralemex.UserMgmt;

namespace bralemex.UserMgmt
{
	/// <summary>
	/// Stellt einen OLE-DB-Connector für ADO zur Verfügung.
	/// </summary>
	abstract internal partial class GeoSQLConnector : GeoConnector
	{

		#region Save Logs
		/// <summary>
		/// Stores one log entry as an UPDATE of the changed columns or as a full INSERT, depending
		/// on whether its GUID already exists. The savepoint brackets the write so a failure undoes
		/// only this entry's work, not the caller's surrounding transaction.
		/// </summary>
		internal override void Save(GeoLogging pGeoLogging)
		{
			if (logger.IsInfoEnabled) logger.Info("Start Save:GeoLogging");

			if (logger.IsDebugEnabled) logger.Debug("ID:" + pGeoLogging.GUID);
			try
			{
				// The same savepoint name must be passed to ReleaseSavePoint on success and to
				// RollbackSavePoint in the catch. Otherwise the pair no longer refers to the
				// savepoint opened here.
				CreateSavePoint("GeoGeoLogging");
				// The command collects the parameters that the AddUpdateField calls bind. The SQL
				// text is attached only once the SET list is complete.
				IDbCommand	mCommand		= CreateIDBCommand();

				System.Text.StringBuilder sqlUpdate = new System.Text.StringBuilder();
				// The existence check picks the statement type. Its result also decides which
				// column set is written, because the UPDATE list has no GUID column and the INSERT
				// list starts with it.
				if(ObjectExists(pGeoLogging))
				{
					if (logger.IsDebugEnabled) logger.Debug("Update GeoUser");
					// Each AddUpdateField call gets the current value and the ...Orig value of one
					// column. Whatever it appends to sqlUpdate and to the command's parameters
					// becomes part of the SET list. The enum is cast to int on both sides, so the
					// column is handled as an integer.
					AddUpdateField( mCommand, ref sqlUpdate, GeoLogging.sqlAction, (int)pGeoLogging.Action, (int)pGeoLogging.ActionOrig );
					AddUpdateField( mCommand, ref sqlUpdate, GeoLogging.sqlActionDate, pGeoLogging.ActionDate, pGeoLogging.ActionDateOrig );
					// The numeric argument before the values is the parameter length for string
					// columns: 255 for free text and Globals.sqlUUID_LengthString for GUID
					// references such as UserID.
					AddUpdateField( mCommand, ref sqlUpdate, GeoLogging.sqlActionUser, 255, pGeoLogging.ActionUser,  pGeoLogging.ActionUserOrig );
					AddUpdateField( mCommand, ref sqlUpdate, GeoLogging.sqlDescription, 255, pGeoLogging.Description, pGeoLogging.DescriptionOrig );
					AddUpdateField( mCommand, ref sqlUpdate, GeoLogging.sqlUserID, Globals.sqlUUID_LengthString, pGeoLogging.UserID, pGeoLogging.UserIDOrig );
					AddUpdateField( mCommand, ref sqlUpdate, GeoLogging.sqlUserNAME, 255, pGeoLogging.UserName,  pGeoLogging.UserNameOrig );

					// An empty builder after all calls means no column contributed to the SET
					// list. No statement is sent in that case, so an unchanged entry costs no
					// round trip.
					if(sqlUpdate.Length > 0)
					{
						if (logger.IsDebugEnabled) logger.Debug("Update necessary");
						// The WHERE clause uses the binding name produced for "P_" +
						// GeoObject.sqlGUID. The parameter added next has the same name, so the
						// placeholder and its value match.
						sqlUpdate.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
						// The GUID is bound as VarChar with the UUID string length, the same type
						// the insert path uses for the key column.
						mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoLogging.GUID));

						// The prefix goes in front of the collected text. With only Description
						// changed, the result is "UPDATE <table> SET <description assignment>
						// WHERE <guid column>=<binding>".
						mCommand.CommandText = "UPDATE " + GeoLogging.sqlTable + " SET " + sqlUpdate.ToString();
						if (logger.IsDebugEnabled) logger.Debug("SQL:" + mCommand.CommandText);
						// LogOLEDBDebug is only called at debug level, so building the parameter
						// dump costs nothing in normal operation.
						if (logger.IsDebugEnabled) LogOLEDBDebug(ref mCommand);
					
						// ExecuteNonQuery runs the UPDATE inside the open savepoint. Any database
						// error jumps straight to the catch, which rolls back.
						mCommand.ExecuteNonQuery();
						mCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled) logger.Debug("no Update necessary");
					}
					// Clearing the local reference is all that remains. The command is not used
					// again in this branch.
					mCommand = null;

				}	// End if(ObjectExists(pGeoLogging) )
				else
				{
					if (logger.IsDebugEnabled) logger.Debug("Insert GeoMap");
					// The insert branch builds a fresh command, so its parameters come only from
					// the AddInsertField calls below.
					mCommand		= CreateIDBCommand();
					StringBuilder sqlInsertFields = new StringBuilder();
					StringBuilder sqlInsertValues = new StringBuilder();
					// The GUID comes first. Each AddInsertField call appends a column name to
					// sqlInsertFields and its value placeholder to sqlInsertValues in the same
					// step, which keeps the two lists in the same order.
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoLogging.GUID );
					// Unlike the update path, there is no ...Orig value here: every column of a
					// new row is written regardless of earlier state.
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoLogging.sqlAction, (int)pGeoLogging.Action);
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoLogging.sqlActionDate, pGeoLogging.ActionDate);
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoLogging.sqlActionUser, 255, pGeoLogging.ActionUser);
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoLogging.sqlDescription, 255, pGeoLogging.Description);
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoLogging.sqlUserID,       Globals.sqlUUID_LengthString,  pGeoLogging.UserID);
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoLogging.sqlUserNAME,     255, pGeoLogging.UserName);

					// The INSERT is skipped only if no AddInsertField call added anything to the
					// field list.
					if(sqlInsertFields.Length  >	0)
					{
						if (logger.IsDebugEnabled) logger.Debug("Insert necessary");
						// sqlUpdate is reused to hold the full INSERT text, for example "INSERT
						// INTO <table>(<guid>,<action>,...) values (<p1>,<p2>,...)", with both
						// lists in the same order.
						sqlUpdate = new System.Text.StringBuilder("INSERT INTO ").Append(GeoLogging.sqlTable).Append("(").Append(sqlInsertFields).Append(") values (").Append(sqlInsertValues).Append(")");

						mCommand.CommandText = sqlUpdate.ToString();
						if (logger.IsDebugEnabled) LogOLEDBDebug(ref mCommand);
					
						mCommand.ExecuteNonQuery();
						mCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled) logger.Debug("no Insert necessary");
					}
					mCommand = null;

				}	// End if(!ObjectExists(pGeoLogging) )

				// The savepoint is released only after the statement has run. An exception before
				// this line leaves it open for the rollback in the catch.
				ReleaseSavePoint("GeoGeoLogging");

			}
			catch( System.Exception exc ) 
			{
				// The rollback runs before the rethrow, so this entry's changes are undone first.
				// Any exception then becomes LOG_SAVE_ERROR, with the formatted message and the
				// original exception kept as the inner exception.
				RollbackSavePoint("GeoGeoLogging");
				throw new GeoException (GeoException.LOG_SAVE_ERROR	,GetFormattedExcelptionMessage(exc), exc); 
			}

			// Reached only on success, because the catch always throws.
			if (logger.IsDebugEnabled) logger.Debug("...successful");

			if (logger.IsInfoEnabled) logger.Info("End Save:GeoLogging");

		}	// End Save(GeoLogging pGeoLogging)
		#endregion Save Logs

		#region Save Group
		/// <summary>
		/// Saves a group, with its parent group, filter, application profile, address data,
		/// notification flag and client id. It follows the same existence check, update-or-insert
		/// and savepoint pattern as the log entry.
		/// </summary>
		internal override void Save(GeoGroup pGeoGroup)
		{
			if (logger.IsInfoEnabled) logger.Info("Start Save:GeoGroup");

			if (logger.IsDebugEnabled) logger.Debug("GUID:" + pGeoGroup.GUID);
			try
			{
				// The savepoint is created inside the try, so a failure while executing the
				// statement still reaches RollbackSavePoint with this name.
				CreateSavePoint("SaveGeoGroup");
				IDbCommand				mCommand				= CreateIDBCommand();
				System.Text.StringBuilder		sqlUpdate				= new System.Text.StringBuilder();
				if(ObjectExists(pGeoGroup))
				{
					if (logger.IsDebugEnabled) logger.Debug("Update GeoGroup");
					// The name column is bound with length 64. The text columns below use 255 and
					// the GUID references use the UUID length.
					AddUpdateField( mCommand, ref sqlUpdate, GeoGroup.sqlName, 64, pGeoGroup.Name, pGeoGroup.NameOrig );
					AddUpdateField( mCommand, ref sqlUpdate, GeoGroup.sqlDescription, 255,  pGeoGroup.Description, pGeoGroup.DescriptionOrig );
					// Parent group, filter and application profile are stored as GUID strings.
					// Only their GUIDs are compared and written, not the referenced objects.
					AddUpdateField( mCommand, ref sqlUpdate, GeoGroup.sqlParentGroup, Globals.sqlUUID_LengthString,  pGeoGroup.ParentGroupGUID, pGeoGroup.ParentGroupGUIDOrig );
					AddUpdateField( mCommand, ref sqlUpdate, GeoGroup.sqlFilterID, Globals.sqlUUID_LengthString, pGeoGroup.FilterGUID, pGeoGroup.FilterGUIDOrig );
					AddUpdateField( mCommand, ref sqlUpdate, GeoGroup.sqlApplicationProfileID, Globals.sqlUUID_LengthString, pGeoGroup.ApplicationProfileGUID, pGeoGroup.ApplicationProfileGUIDOrig );
					AddUpdateField( mCommand, ref sqlUpdate, GeoGroup.sqlCompany, 255, pGeoGroup.Company, pGeoGroup.CompanyOrig );
					AddUpdateField( mCommand, ref sqlUpdate, GeoGroup.sqlDivision, 255, pGeoGroup.Division, pGeoGroup.DivisionOrig );
					AddUpdateField( mCommand, ref sqlUpdate, GeoGroup.sqlDepartment, 255, pGeoGroup.Department, pGeoGroup.DepartmentOrig );
					AddUpdateField( mCommand, ref sqlUpdate, GeoGroup.sqlAddress, 255, pGeoGroup.Address, pGeoGroup.AddressOrig );
					AddUpdateField( mCommand, ref sqlUpdate, GeoGroup.sqlPostal_Code, 255, pGeoGroup.Postal_Code, pGeoGroup.Postal_CodeOrig );
					AddUpdateField( mCommand, ref sqlUpdate, GeoGroup.sqlCity, 255, pGeoGroup.City, pGeoGroup.CityOrig );
					AddUpdateField( mCommand, ref sqlUpdate, GeoGroup.sqlCountry, 255, pGeoGroup.Country, pGeoGroup.CountryOrig );
					// Notification is passed without a length argument, so a different
					// AddUpdateField overload handles it than the string columns.
					AddUpdateField( mCommand, ref sqlUpdate, GeoGroup.sqlNotification, pGeoGroup.Notification, pGeoGroup.NotificationOrig );
					AddUpdateField( mCommand, ref sqlUpdate, GeoGroup.sqlClientID, 64, pGeoGroup.Client_ID, pGeoGroup.ClientIDOrig );

					// No statement runs when the builder is empty, which happens for a group whose
					// tracked fields match their ...Orig values in whatever way AddUpdateField
					// decides.
					if(sqlUpdate.Length > 0)
					{
						if (logger.IsDebugEnabled) logger.Debug("Update necessary");
						sqlUpdate.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
						mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoGroup.GUID));

						// The table name comes from GeoGroup.sqlTable. The WHERE clause was
						// already appended to sqlUpdate above.
						mCommand.CommandText = "UPDATE " + GeoGroup.sqlTable + " SET " + sqlUpdate.ToString();
						if (logger.IsDebugEnabled) LogOLEDBDebug(ref mCommand);
					
						mCommand.ExecuteNonQuery();
						mCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled) logger.Debug("no Update necessary");
					}

					// The log message that follows names a relation step, but this branch writes
					// only the group row itself.
					mCommand = null;
					if (logger.IsDebugEnabled) logger.Debug("Check for Changes in Project/User-Relation");
				}
				else
				{
					if (logger.IsDebugEnabled) logger.Debug("Insert GeoGroup");

					// The insert reuses the command created at the top of the try. On this path
					// that command has no parameters yet, because the update calls were not made.
					StringBuilder sqlInsertFields = new StringBuilder();
					StringBuilder sqlInsertValues = new StringBuilder();
					// All columns are listed, including the client id. Column order does not
					// matter, since the field list and the value list grow in step.
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoGroup.GUID );
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoGroup.sqlName, 255, pGeoGroup.Name );
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoGroup.sqlDescription, 255, pGeoGroup.Description );
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoGroup.sqlParentGroup, Globals.sqlUUID_LengthString, pGeoGroup.ParentGroupGUID  );
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoGroup.sqlFilterID, Globals.sqlUUID_LengthString, pGeoGroup.FilterGUID);
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoGroup.sqlApplicationProfileID, Globals.sqlUUID_LengthString, pGeoGroup.ApplicationProfileGUID);
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoGroup.sqlClientID, 64, pGeoGroup.Client_ID);
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoGroup.sqlCompany, 255, pGeoGroup.Company);
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoGroup.sqlDivision, 255, pGeoGroup.Division);
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoGroup.sqlDepartment, 255, pGeoGroup.Department);
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoGroup.sqlAddress, 255, pGeoGroup.Address);
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoGroup.sqlPostal_Code, 255, pGeoGroup.Postal_Code);
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoGroup.sqlCity, 255, pGeoGroup.City);
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoGroup.sqlCountry, 255, pGeoGroup.Country);
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoGroup.sqlNotification, pGeoGroup.Notification);

					// With the GUID always passed first, the else branch is reached only if
					// AddInsertField added nothing at all.
					if(sqlInsertFields.Length  >	0)
					{
						if (logger.IsDebugEnabled) logger.Debug("Insert necessary");
						// Builds "INSERT INTO <group table>(<fields>) values (<placeholders>)"
						// from the two lists gathered above.
						sqlUpdate = new System.Text.StringBuilder("INSERT INTO ").Append(GeoGroup.sqlTable).Append("(").Append(sqlInsertFields).Append(") values (").Append(sqlInsertValues).Append(")");

						mCommand.CommandText = sqlUpdate.ToString();
						if (logger.IsDebugEnabled) LogOLEDBDebug(ref mCommand);
					
						mCommand.ExecuteNonQuery();
						mCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled) logger.Debug("no Insert necessary");
					}

					mCommand = null;
					if (logger.IsDebugEnabled) logger.Debug("...successful");
				}	// End if(!ObjectExists(pGeoGroup))
				// Released only after the UPDATE or INSERT has finished without an exception.
				ReleaseSavePoint("SaveGeoGroup");
			}
			catch( System.Exception exc ) 
			{
				// Rolls back first, then classifies the error. The index name is matched
				// case-insensitively with the current culture. A match together with a
				// unique-constraint error gives G_DUPLICATE_NAME_FOUND carrying the group name;
				// anything else gives G_SAVE_ERROR with the original as the inner exception.
				RollbackSavePoint("SaveGeoGroup");
				// Check if UM_GROUP_UI is the index name in error message -> means the name already exists
				if (isUniqueConstraintError(exc) && exc.Message.IndexOf("UM_GROUP_UI",0,System.StringComparison.CurrentCultureIgnoreCase) != -1) 
					throw new GeoException (GeoException.G_DUPLICATE_NAME_FOUND, pGeoGroup.Name ); 
				else
					throw new GeoException (GeoException.G_SAVE_ERROR,GetFormattedExcelptionMessage(exc), exc ); 
			}

			// Reached only on success, because every path through the catch throws.
			if (logger.IsInfoEnabled) logger.Info("End Save:GeoGroup");

		} // End Save(GeoGroup pGeoGroup)
		#endregion Save Group

		#region Save GeoApplicationProfile
		/// <summary>
		/// Saves an application profile's name and description. Unlike the other Save methods, the
		/// savepoint, the command and the existence check come before any try, and each branch has
		/// its own try and catch.
		/// </summary>
		internal override void Save(GeoApplicationProfile pGeoApplicationProfile)
		{
			if (logger.IsInfoEnabled) logger.Info("Start Save:GeoApplicationProfile");

			if (logger.IsDebugEnabled) logger.Debug("GUID:" + pGeoApplicationProfile.GUID);

			// Because this call, CreateIDBCommand and ObjectExists sit outside both try blocks, an
			// exception from them reaches the caller unchanged, with no RollbackSavePoint and no
			// GeoException wrapping.
			CreateSavePoint("SaveGeoApplicationProfile");
			IDbCommand				mCommand				= CreateIDBCommand();
			System.Text.StringBuilder		sqlUpdate				= new System.Text.StringBuilder();
			if(ObjectExists(pGeoApplicationProfile))
			{
				try
				{
					if (logger.IsDebugEnabled) logger.Debug("Update GeoApplicationProfile");
					// Only name (length 64) and description (length 255) are compared here. The
					// profile's role links are not written by this method.
					AddUpdateField( mCommand, ref sqlUpdate, GeoApplicationProfile.sqlName, 64, pGeoApplicationProfile.Name, pGeoApplicationProfile.NameOrig );
					AddUpdateField( mCommand, ref sqlUpdate, GeoApplicationProfile.sqlDescription, 255,  pGeoApplicationProfile.Description, pGeoApplicationProfile.DescriptionOrig );

					// The UPDATE runs only when at least one of the two columns added text to the
					// SET list.
					if(sqlUpdate.Length > 0)
					{
						if (logger.IsDebugEnabled) logger.Debug("Update necessary");
						sqlUpdate.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
						mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplicationProfile.GUID));

						mCommand.CommandText = "UPDATE " + GeoApplicationProfile.sqlTable + " SET " + sqlUpdate.ToString();
						if (logger.IsDebugEnabled) LogOLEDBDebug(ref mCommand);
					
						mCommand.ExecuteNonQuery();
						mCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled) logger.Debug("no Update necessary");
					}

					mCommand = null;
					if (logger.IsDebugEnabled) logger.Debug("Process Link to GeoApplicationRole");

					// The release sits inside each branch's try, so it is skipped whenever the
					// statement fails.
					ReleaseSavePoint("SaveGeoApplicationProfile");
				}

				catch( System.Exception exc ) 
				{
					// Errors on the update path become APP_UPDATE_ERROR. A unique-constraint error
					// naming the profile's name index becomes APP_DUPLICATE_NAME with the profile
					// name.
					RollbackSavePoint("SaveGeoApplicationProfile");
					// Check if UM_APP_PROFILE_UI1 is the index name in error message -> means the name already exists
					if (isUniqueConstraintError(exc) && exc.Message.IndexOf("UM_APP_PROFILE_UI1",0,System.StringComparison.CurrentCultureIgnoreCase) != -1) 
						throw new GeoException (GeoException.APP_DUPLICATE_NAME, pGeoApplicationProfile.Name ); 
					else
						throw new GeoException (GeoException.APP_UPDATE_ERROR,GetFormattedExcelptionMessage(exc), exc ); 
				}

			} // End if(ObjectExists(pGeoApplicationProfile))
			else
			{
				try
				{
					if (logger.IsDebugEnabled) logger.Debug("Insert GeoApplicationProfile");

					StringBuilder sqlInsertFields = new StringBuilder();
					StringBuilder sqlInsertValues = new StringBuilder();
					// A new profile row gets its GUID, a name bound with length 64 and a
					// description bound with length 255.
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoApplicationProfile.GUID );
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoApplicationProfile.sqlName, 64, pGeoApplicationProfile.Name );
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoApplicationProfile.sqlDescription, 255, pGeoApplicationProfile.Description );

					if(sqlInsertFields.Length  >	0)
					{
						if (logger.IsDebugEnabled) logger.Debug("Insert necessary");
						// The same INSERT pattern as the other Save methods, aimed at
						// GeoApplicationProfile.sqlTable.
						sqlUpdate = new System.Text.StringBuilder("INSERT INTO ").Append(GeoApplicationProfile.sqlTable).Append("(").Append(sqlInsertFields).Append(") values (").Append(sqlInsertValues).Append(")");

						mCommand.CommandText = sqlUpdate.ToString();
						if (logger.IsDebugEnabled) LogOLEDBDebug(ref mCommand);
					
						mCommand.ExecuteNonQuery();
						mCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled) logger.Debug("no Insert necessary");
					}
					mCommand = null;
					// Despite the log text, no link rows are written here. The method ends after
					// the profile row.
					if (logger.IsDebugEnabled) logger.Debug("Process Link to GeoApplicationRole (UM_APP_PROFILE_ROLE)");

					// This is the insert branch's own release, the counterpart of the one in the
					// update branch.
					ReleaseSavePoint("SaveGeoApplicationProfile");
				}
				catch( System.Exception exc ) 
				{
					// The insert path uses APP_SAVE_ERROR for general failures, unlike
					// APP_UPDATE_ERROR on the update path. The duplicate-name mapping is the same.
					RollbackSavePoint("SaveGeoApplicationProfile");
					// Check if UM_APP_PROFILE_UI1 is the index name in error message -> means the name already exists
					if (isUniqueConstraintError(exc) && exc.Message.IndexOf("UM_APP_PROFILE_UI1",0,System.StringComparison.CurrentCultureIgnoreCase) != -1) 
						throw new GeoException (GeoException.APP_DUPLICATE_NAME, pGeoApplicationProfile.Name ); 
					else
						throw new GeoException (GeoException.APP_SAVE_ERROR,GetFormattedExcelptionMessage(exc), exc ); 
				}
			}	// End if(ObjectExists(pGeoApplicationProfile)
			// Reached only when the branch that ran did not throw.
			if (logger.IsDebugEnabled) logger.Debug("...successful");
			if (logger.IsInfoEnabled) logger.Info("End Save:GeoApplicationProfile");
		} // End Save(GeoApplicationProfile pGeoApplicationProfile)
		#endregion Save GeoApplicationProfile

		#region Save GeoApplication
		/// <summary>
		/// Saves an application's name and description. One try covers the savepoint, the existence
		/// check and either statement, so every failure inside it is rolled back and wrapped.
		/// </summary>
		internal override void Save(GeoApplication pGeoApplication)
		{
			if (logger.IsInfoEnabled) logger.Info("Start Save:GeoApplication");

			try
			{
				// Opened inside the try, so even the existence check below is covered by the
				// rollback in the catch.
				CreateSavePoint("SaveGeoApplication");
				IDbCommand				mCommand				= CreateIDBCommand();
				System.Text.StringBuilder		sqlUpdate				= new System.Text.StringBuilder();
				if(ObjectExists(pGeoApplication))
				{
					if (logger.IsDebugEnabled) logger.Debug("Update GeoApplication");
					// Same column lengths as the application profile: 64 for the name, 255 for the
					// description.
					AddUpdateField( mCommand, ref sqlUpdate, GeoApplication.sqlName, 64, pGeoApplication.Name, pGeoApplication.NameOrig );
					AddUpdateField( mCommand, ref sqlUpdate, GeoApplication.sqlDescription, 255,  pGeoApplication.Description, pGeoApplication.DescriptionOrig );
					if(sqlUpdate.Length > 0)
					{
						if (logger.IsDebugEnabled) logger.Debug("Update necessary");
						sqlUpdate.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
						mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplication.GUID));

						mCommand.CommandText = "UPDATE " + GeoApplication.sqlTable + " SET " + sqlUpdate.ToString();
						if (logger.IsDebugEnabled) LogOLEDBDebug(ref mCommand);
					
						mCommand.ExecuteNonQuery();
						mCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled) logger.Debug("no Update necessary");
					}
					mCommand = null;
				}
				else
				{
					// The insert branch logs nothing before building its lists. Its field list
					// begins with the GUID, like the other tables.
					StringBuilder sqlInsertFields = new StringBuilder();
					StringBuilder sqlInsertValues = new StringBuilder();
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoApplication.GUID );
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoApplication.sqlName, 64, pGeoApplication.Name );
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoApplication.sqlDescription, 255, pGeoApplication.Description );

					if(sqlInsertFields.Length  >	0)
					{
						if (logger.IsDebugEnabled) logger.Debug("Insert necessary");
						sqlUpdate = new System.Text.StringBuilder("INSERT INTO ").Append(GeoApplication.sqlTable).Append("(").Append(sqlInsertFields).Append(") values (").Append(sqlInsertValues).Append(")");

						mCommand.CommandText = sqlUpdate.ToString();
						if (logger.IsDebugEnabled) LogOLEDBDebug(ref mCommand);
					
						mCommand.ExecuteNonQuery();
						mCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled) logger.Debug("no Insert necessary");
					}
					mCommand = null;
					if (logger.IsDebugEnabled) logger.Debug("Check for Changes in Project/User-Relation");
				}
				// A single release covers both branches, because they share the enclosing try.
				ReleaseSavePoint("SaveGeoApplication");
			}
			catch( System.Exception exc ) 
			{
				// A duplicate application name maps to AP_DUPLICATE_NAME_FOUND. Other failures use
				// APP_SAVE_ERROR, the same code the application profile uses for insert failures.
				RollbackSavePoint("SaveGeoApplication");
				// Check if UM_APP_APPLICATION_UI1 is the index name in error message -> means the name already exists
				if (isUniqueConstraintError(exc) && exc.Message.IndexOf("UM_APP_APPLICATION_UI1",0,System.StringComparison.CurrentCultureIgnoreCase) != -1) 
					throw new GeoException (GeoException.AP_DUPLICATE_NAME_FOUND, pGeoApplication.Name ); 
				else
					throw new GeoException (GeoException.APP_SAVE_ERROR,GetFormattedExcelptionMessage(exc), exc ); 
			}

			// Reached only on success. There is no debug "...successful" line in this method.
			if (logger.IsInfoEnabled) logger.Info("End Save:GeoApplication");

		} // End Save(GeoApplication pGeoApplication)
		#endregion Save GeoApplication

		#region Save GeoMapView
		/// <summary>
		/// Saves a map view. Name and description can change later, but the owning project GUID is
		/// written only when the row is first inserted.
		/// </summary>
		internal override void Save(GeoMapView pGeoMapView)
		{
			if (logger.IsInfoEnabled) logger.Info("Start Save:pGeoMapView");

			try
			{
				CreateSavePoint("SaveGeoMapView");
				IDbCommand				mCommand				= CreateIDBCommand();
				System.Text.StringBuilder		sqlUpdate				= new System.Text.StringBuilder();
				// The existence check again selects between a two-column UPDATE and a four-column
				// INSERT.
				if(ObjectExists(pGeoMapView))
				{
					if (logger.IsDebugEnabled) logger.Debug("Update GeoMapView");
					AddUpdateField( mCommand, ref sqlUpdate, GeoMapView.sqlName, 64, pGeoMapView.Name, pGeoMapView.NameOrig );
					AddUpdateField( mCommand, ref sqlUpdate, GeoMapView.sqlDescription, 255,  pGeoMapView.Description, pGeoMapView.DescriptionOrig );
					// An empty SET list means neither name nor description added text, and the
					// statement is skipped.
					if(sqlUpdate.Length > 0)
					{
						if (logger.IsDebugEnabled) logger.Debug("Update necessary");
						sqlUpdate.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
						mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoMapView.GUID));

						mCommand.CommandText = "UPDATE " + GeoMapView.sqlTable + " SET " + sqlUpdate.ToString();
						if (logger.IsDebugEnabled) LogOLEDBDebug(ref mCommand);
					
						mCommand.ExecuteNonQuery();
						mCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled) logger.Debug("no Update necessary");
					}
					mCommand = null;
				}
				else
				{
					StringBuilder sqlInsertFields = new StringBuilder();
					StringBuilder sqlInsertValues = new StringBuilder();
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoMapView.GUID );
					// The project GUID is read from the mGeoProjectGUID field and appears only in
					// the insert list. The update path never rewrites it, so a saved view keeps
					// the project it was created under.
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoMapView.sqlProjectGUID, Globals.sqlUUID_LengthString, pGeoMapView.mGeoProjectGUID );
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoMapView.sqlName, 64, pGeoMapView.Name );
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoMapView.sqlDescription, 255, pGeoMapView.Description );

					if(sqlInsertFields.Length  >	0)
					{
						if (logger.IsDebugEnabled) logger.Debug("Insert necessary");
						sqlUpdate = new System.Text.StringBuilder("INSERT INTO ").Append(GeoMapView.sqlTable).Append("(").Append(sqlInsertFields).Append(") values (").Append(sqlInsertValues).Append(")");

						mCommand.CommandText = sqlUpdate.ToString();
						if (logger.IsDebugEnabled) LogOLEDBDebug(ref mCommand);
					
						mCommand.ExecuteNonQuery();
						mCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled) logger.Debug("no Insert necessary");
					}
					mCommand = null;
				}
				// Released after either branch has finished without an exception.
				ReleaseSavePoint("SaveGeoMapView");
			}
			catch( System.Exception exc ) 
			{
				// A unique-constraint error naming the map-view index becomes
				// MV_DUPLICATE_NAME_FOUND with the view name. Everything else becomes
				// MV_SAVE_ERROR, after the rollback.
				RollbackSavePoint("SaveGeoMapView");
				// Check if UM_MAPVIEW_UI1 is the index name in error message -> means the name already exists
				if (isUniqueConstraintError(exc) && exc.Message.IndexOf("UM_MAPVIEW_UI1",0,System.StringComparison.CurrentCultureIgnoreCase) != -1) 
					throw new GeoException (GeoException.MV_DUPLICATE_NAME_FOUND, pGeoMapView.Name ); 
				else
					throw new GeoException (GeoException.MV_SAVE_ERROR,GetFormattedExcelptionMessage(exc), exc ); 
			}

			if (logger.IsInfoEnabled) logger.Info("End Save:pGeoMapView");
		} // End Save(GeoMapView pGeoMapView)
		#endregion Save GeoMapView

		#region Save GeoBaseMap
		/// <summary>
		/// Saves a base map with the same layout as the map view. Name and description are
		/// updatable, and the owning project is set only on insert.
		/// </summary>
		internal override void Save(GeoBaseMap pGeoBaseMap)
		{
			if (logger.IsInfoEnabled) logger.Info("Start Save:pGeoBaseMap");

			try
			{
				CreateSavePoint("SaveGeoBaseMap");
				IDbCommand				mCommand				= CreateIDBCommand();
				System.Text.StringBuilder		sqlUpdate				= new System.Text.StringBuilder();
				// True leads to the UPDATE of name and description. False leads to the INSERT that
				// also records the project GUID.
				if(ObjectExists(pGeoBaseMap))
				{
					if (logger.IsDebugEnabled) logger.Debug("Update GeoBaseMap");
					AddUpdateField( mCommand, ref sqlUpdate, GeoBaseMap.sqlName, 64, pGeoBaseMap.Name, pGeoBaseMap.NameOrig );
					AddUpdateField( mCommand, ref sqlUpdate, GeoBaseMap.sqlDescription, 255,  pGeoBaseMap.Description, pGeoBaseMap.DescriptionOrig );
					// The UPDATE is built and run only if the builder holds at least one
					// assignment.
					if(sqlUpdate.Length > 0)
					{
						if (logger.IsDebugEnabled) logger.Debug("Update necessary");
						sqlUpdate.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
						mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoBaseMap.GUID));

						mCommand.CommandText = "UPDATE " + GeoBaseMap.sqlTable + " SET " + sqlUpdate.ToString();
						if (logger.IsDebugEnabled) LogOLEDBDebug(ref mCommand);
					
						mCommand.ExecuteNonQuery();
						mCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled) logger.Debug("no Update necessary");
					}
					mCommand = null;
				}
				else
				{
					StringBuilder sqlInsertFields = new StringBuilder();
					StringBuilder sqlInsertValues = new StringBuilder();
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, pGeoBaseMap.GUID );
					// The project link comes from mGeoProjectGUID and is bound with the UUID
					// length. Like the map view, it is never part of the UPDATE.
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoBaseMap.sqlProjectGUID, Globals.sqlUUID_LengthString, pGeoBaseMap.mGeoProjectGUID );
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoBaseMap.sqlName, 64, pGeoBaseMap.Name );
					AddInsertField( mCommand, ref sqlInsertFields, ref sqlInsertValues, GeoBaseMap.sqlDescription, 255, pGeoBaseMap.Description );

					if(sqlInsertFields.Length  >	0)
					{
						if (logger.IsDebugEnabled) logger.Debug("Insert necessary");
						sqlUpdate = new System.Text.StringBuilder("INSERT INTO ").Append(GeoBaseMap.sqlTable).Append("(").Append(sqlInsertFields).Append(") values (").Append(sqlInsertValues).Append(")");

						mCommand.CommandText = sqlUpdate.ToString();
						if (logger.IsDebugEnabled) LogOLEDBDebug(ref mCommand);
					
						mCommand.ExecuteNonQuery();
						mCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled) logger.Debug("no Insert necessary");
					}
					mCommand = null;
				}
				// The release closes the savepoint opened at the start of the try only after the
				// statement has succeeded.
				ReleaseSavePoint("SaveGeoBaseMap");
			}
			catch( System.Exception exc ) 
			{
				// A duplicate base-map name, detected through its unique index, becomes
				// BM_DUPLICATE_NAME_FOUND. Other errors become BM_SAVE_ERROR with the original
				// exception attached.
				RollbackSavePoint("SaveGeoBaseMap");
				// Check if UM_BASEMAP_UI1 is the index name in error message -> means the name already exists
				if (isUniqueConstraintError(exc) && exc.Message.IndexOf("UM_BASEMAP_UI1",0,System.StringComparison.CurrentCultureIgnoreCase) != -1) 
					throw new GeoException (GeoException.BM_DUPLICATE_NAME_FOUND, pGeoBaseMap.Name ); 
				else
					throw new GeoException (GeoException.BM_SAVE_ERROR,GetFormattedExcelptionMessage(exc), exc ); 
			}

			// Logged only on success, because the catch always throws.
			if (logger.IsInfoEnabled) logger.Info("End Save:pGeoBaseMap");
		} // End Save(GeoBaseMap pGeoBaseMap)
		#endregion Save GeoBaseMap
	} // End GeoSQLConnector
} // End bralemex.UserMgmt
