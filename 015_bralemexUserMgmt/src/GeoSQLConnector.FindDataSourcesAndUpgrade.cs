/*
 * Reads user-management records (log entries, application access flags and data sources) from a
 * relational database through ADO.NET command and reader interfaces, and applies schema upgrades
 * described in an XML file. FindGeoLogging, FindGeoApplicationAccessFlags and FindGeoDataSource
 * each build a SELECT and add one WHERE clause for each supplied filter, bind the filter values as
 * named parameters through GetParameterBindingName and CreateIDBParameter, and turn each reader
 * row into a domain object. Any failure in them is wrapped in a GeoException carrying a
 * search-specific code. UpgradeDatabase streams the XML script and hands each matching data block
 * to ExecuteUpgradeSQL, which runs a check query and then the DDL under a named savepoint and
 * records the outcome in a GeoUpgradeReport. SetDBVersion updates or inserts the DBVERSION
 * configuration row under its own savepoint.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Schema;

using bralemex.UserMgmt;

namespace bralemex.UserMgmt
{
	internal abstract partial class GeoSQLConnector : GeoConnector
	{

		/// <summary>
		/// Returns log entries keyed by their GUID. A null, "" or "*" value for either GUID means
		/// no filter on that column, and each date bound that has a value is inclusive. For
		/// example, pGeoUserGUID "u1", pGUID "*", a from date and a null to date give "WHERE UserID
		/// = P1 AND ActionDate &gt;= P3". A duplicate GUID in the result makes Dictionary.Add
		/// throw, and that exception surfaces as LOG_SEARCH_ERROR.
		/// </summary>
		internal override IDictionary<string, GeoLogging> FindGeoLogging(string pGUID, string pGeoUserGUID, DateTime? ChangesFromDate, DateTime? ChangesToDate)
		{
			#region(Declaration)
			IDbCommand mCommand = null;
			IDataReader mDataReader = null;
			IDictionary<string,GeoLogging> all = new Dictionary<string,GeoLogging>(10);
			#endregion(Declaration)
			if(logger.IsInfoEnabled) logger.Info("Start FindGeoLogging");
			try
			{
				mCommand = CreateIDBCommand();
				// The column order here fixes the ordinal indexes 0 to 6 that the reader loop
				// below reads.
				StringBuilder strSQL = new StringBuilder("SELECT ").Append(GeoObject.sqlGUID).Append(",").Append(GeoLogging.sqlUserID).Append(",").Append(GeoLogging.sqlUserNAME);
				strSQL.Append(",").Append(GeoLogging.sqlAction).Append(",").Append(GeoLogging.sqlActionDate).Append(",").Append(GeoLogging.sqlActionUser).Append(",").Append(GeoLogging.sqlDescription);
				strSQL.Append(" FROM ").Append(GeoLogging.sqlTable);
				StringBuilder strWhere = new StringBuilder("");

				if (pGeoUserGUID != null && !pGeoUserGUID.Equals("") && !pGeoUserGUID.Equals("*"))
				{
					// " AND" is added only when a condition already exists, so the first clause
					// gets no connector. Every clause starts with its own space.
					if (strWhere.Length > 0) strWhere.Append(" AND");
					strWhere.Append(" ").Append(GeoLogging.sqlUserID).Append(" = ").Append(GetParameterBindingName("P1"));
					// The user GUID is bound as a VarChar parameter sized to the UUID string
					// length rather than spliced into the SQL text.
					mCommand.Parameters.Add(CreateIDBParameter("P1", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoUserGUID));
				}
				if (pGUID != null && !pGUID.Equals("") && !pGUID.Equals("*"))
				{
					if (strWhere.Length > 0) strWhere.Append(" AND");
					strWhere.Append(" ").Append(GeoObject.sqlGUID).Append(" = ").Append(GetParameterBindingName("P2"));
					mCommand.Parameters.Add(CreateIDBParameter("P2", System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
				}			
				if (ChangesFromDate.HasValue == true && ChangesFromDate.HasValue == true) 
				{
					if (strWhere.Length > 0) strWhere.Append(" AND");
					strWhere.Append(" ").Append(GeoLogging.sqlActionDate).Append(" >= ").Append(GetParameterBindingName("P3"));
					// The lower date bound is bound as a DBTimeStamp parameter and compared with
					// >=.
					mCommand.Parameters.Add(CreateIDBParameter("P3", System.Data.OleDb.OleDbType.DBTimeStamp, ChangesFromDate.Value));
				}
				if (ChangesToDate.HasValue == true && ChangesToDate.HasValue == true) 
				{
					if (strWhere.Length > 0) strWhere.Append(" AND");
					strWhere.Append(" ").Append(GeoLogging.sqlActionDate).Append(" <= ").Append(GetParameterBindingName("P4"));
					mCommand.Parameters.Add(CreateIDBParameter("P4", System.Data.OleDb.OleDbType.DBTimeStamp, ChangesToDate.Value));
				}

				// With no filters at all, the plain SELECT returns every log row.
				if(strWhere.Length == 0)
				{
					mCommand.CommandText = strSQL.ToString();
				}
				else
				{
					mCommand.CommandText = strSQL.Append(" WHERE ").Append(strWhere).ToString();
				}				
				if(logger.IsDebugEnabled) logger.Debug("SQL: " +mCommand.CommandText);
				mDataReader = mCommand.ExecuteReader();
				string strGUID = "";
				string strGeoUserGUID = "";
				string strGeoUserName = "";
				
				// These are initial values only; every one of them is overwritten for each row
				// read.
				GeoLoggingActionType eGeoLoggingActionType = GeoLoggingActionType.Activation;
				string strActionUser = "";
				DateTime dtActionDate = new DateTime();
				string strActionDescription = "";


				while (mDataReader.Read())
				{
					if(logger.IsDebugEnabled) logger.Debug("Found another ApplicationRole");
					// NULL text columns become empty strings, so a row with a NULL GUID is stored
					// under the key "".
					strGUID = (mDataReader.IsDBNull(0) == true? "" : mDataReader.GetString(0));
					strGeoUserGUID = (mDataReader.IsDBNull(1) == true? "" : mDataReader.GetString(1));
					strGeoUserName = (mDataReader.IsDBNull(2) == true? "" : mDataReader.GetString(2));
					// Column 3 is read as an integer through getInt and cast straight to
					// GeoLoggingActionType, without a range check.
					eGeoLoggingActionType = (GeoLoggingActionType)getInt(mDataReader, 3);
					dtActionDate = getDate(mDataReader, 4);
					strActionUser = (mDataReader.IsDBNull(5) == true? "" : mDataReader.GetString(5));
					strActionDescription = (mDataReader.IsDBNull(6) == true? "" : mDataReader.GetString(6));					

					// The constructor takes the description before the acting user and the date,
					// which is a different order from the SELECT columns.
					GeoLogging mGeoLogging = new GeoLogging(this.mUserMgmt, strGUID, strGeoUserGUID, strGeoUserName, eGeoLoggingActionType, strActionDescription, strActionUser, dtActionDate);
					all.Add(strGUID, mGeoLogging);
				}
				// The reader is closed and disposed before its command is disposed.
				mDataReader.Close();
				mDataReader.Dispose();
				mDataReader = null;
				mCommand.Dispose();
				mCommand = null;
			}
			catch(Exception exc)
			{
				// Every exception from building, running or reading the query is rethrown as a
				// GeoException with the original as the inner exception.
				throw new bralemex.UserMgmt.GeoException(bralemex.UserMgmt.GeoException.LOG_SEARCH_ERROR, GetFormattedExcelptionMessage(exc), (Exception) exc);
			}
			if(logger.IsDebugEnabled || logger.IsInfoEnabled) 
			{
				logger.Debug("return Array of "+ all.Count.ToString() + " GeoLogging(s)");
				logger.Debug("End FindGeoGeoLogging");
			}
			return all;
		} 		
		#region(DB TState)
		/// <summary>
		/// Runs an XML upgrade script. The root element's version attribute goes into the report.
		/// Each data element carries type, name and behaviour attributes, plus check and ddl child
		/// elements whose text is captured. When a data element closes, its statements run only if
		/// its upper-cased type equals strGeoOLEDBType or "GENERAL". For example, a data element
		/// with type "mssql", behaviour "ignoreError", a check of "SELECT COUNT(*)..." and an ALTER
		/// statement as ddl runs on an MSSQL connector with behaviour "IGNOREERROR".
		/// </summary>
		internal override GeoUpgradeReport UpgradeDatabase(string strFileName)
		{
			if(logger.IsDebugEnabled) logger.Debug("Start UpgradeDatabase " + strFileName);

			#region(Declaration)
			string strCheckSQL = "";
			string strDDL = "";
			string strElement = "";
			string strMDBType = "";
			string strName = "";
			string strBehaviour = "";
			bool xmlCheck = false;
			bool xmlDDL = false;
			GeoUpgradeReport mGeoUpgradeReport = new GeoUpgradeReport();
			XmlTextReader mXMLReader = null;

			
			#endregion(Declaration)
			try
			{
				mXMLReader = new XmlTextReader(strFileName);
				// A null XmlResolver stops the reader from resolving external resources such as
				// DTDs or external entities.
				mXMLReader.XmlResolver = null;
				// With WhitespaceHandling.All, whitespace between elements arrives as Whitespace
				// nodes rather than Text nodes, so it never overwrites the captured SQL.
				mXMLReader.WhitespaceHandling = WhitespaceHandling.All;

				while (mXMLReader.Read()) 
				{
					switch (mXMLReader.NodeType) 
					{
						case XmlNodeType.Element: // The node is an element.
							// Opening element names are compared in lower case, but the closing
							// tag handled below must be exactly "data".
							if (mXMLReader.Name.ToLower().Equals("data"))
							{
								// These resets keep the check, DDL and behaviour values of the
								// previous data block from leaking into this one.
								strCheckSQL = "";
								strDDL = "";
								strBehaviour = "";
								try { strMDBType = mXMLReader.GetAttribute("type") ?? "";}
								catch(Exception) 
								{
									strMDBType = "";
								}
								// strName stays null when the attribute is absent.
								try { strName	 = mXMLReader.GetAttribute("name"); }
								catch(Exception) 
								{
									strMDBType = ""; 
								}
								// The behaviour is upper-cased, so the "IGNOREERROR" test in
								// ExecuteUpgradeSQL is effectively case-insensitive.
								try { strBehaviour = mXMLReader.GetAttribute("behaviour") == null ? "": mXMLReader.GetAttribute("behaviour").ToUpper(); }
								catch(Exception) 
								{
									strBehaviour = ""; 
								}
								// Both flags are cleared, so text placed directly inside data is
								// not captured.
								xmlCheck = false;
								xmlDDL = false;
							}
							else if (mXMLReader.Name.ToLower().Equals("check"))
							{
								xmlCheck = true;
								xmlDDL = false;
							}
							else if (mXMLReader.Name.ToLower().Equals("ddl"))
							{
								xmlCheck = false;
								xmlDDL = true;
							}
							else if  (mXMLReader.Name.ToLower().Equals("root"))
							{
								mGeoUpgradeReport.SetVersion(mXMLReader.GetAttribute("version"));
							}
							else
							{
								// Any other element clears both flags, so text inside unknown
								// nested elements is dropped.
								xmlCheck = false;
								xmlDDL = false;
							}
							break;
						case XmlNodeType.Text:
							// A Text node replaces the stored value rather than appending to it.
							// CDATA sections are a separate node type and are not handled here.
							if(xmlCheck == true) strCheckSQL = mXMLReader.Value;
							if(xmlDDL == true) strDDL = mXMLReader.Value;
							break;
						case XmlNodeType.EndElement:
							if (mXMLReader.Name.Equals("data"))
							{
								// The type test is done only at the closing tag, after every child
								// of the data element has been read.
								if(strMDBType.ToUpper().Equals(this.strGeoOLEDBType) || strMDBType.ToUpper().Equals("GENERAL")) 
								{
									// Substitution happens only when the placeholder starts after
									// position 0 (IndexOf > 0). A DDL that begins with
									// "@SUB(MSSQL_DATABASE)" keeps the placeholder.
									if(strMDBType.ToUpper().Equals("MSSQL") && strDDL.IndexOf("@SUB(MSSQL_DATABASE)") > 0)
									{
										// The placeholder is replaced with the database name of
										// the current connection.
										strDDL = strDDL.Replace("@SUB(MSSQL_DATABASE)", mConn().Database);
									}
									// Blocks run one at a time in document order, so later DDL can
									// rely on objects created by earlier blocks.
									ExecuteUpgradeSQL(strName, strCheckSQL, strDDL, mGeoUpgradeReport, strBehaviour);
								}
							}
							break;
					}
				}
				mXMLReader.Close();
			}
			catch (Exception sqlEx)
			{
				try
				{
                    // Any error from closing the reader is swallowed so that the original
                    // exception is the one rethrown.
                    if (mXMLReader != null) mXMLReader.Close();
				}
				catch(Exception)
				{
				}
				throw sqlEx;
			}
            if (logger.IsDebugEnabled) logger.Debug("End UpgradeDatabase");
			return mGeoUpgradeReport;
		}
		
		/// <summary>
		/// Runs strCheckSQL and runs strDDL only when the check returns no rows, when its first
		/// column renders as "0", or when the check itself throws. Otherwise the entry is reported
		/// without any DDL being run. All of this happens between creating and releasing the
		/// "ExecuteUpgradeSQL" savepoint.
		/// </summary>
		private void ExecuteUpgradeSQL(string  strName, string strCheckSQL, string strDDL, GeoUpgradeReport mGeoUpgradeReport, string strBehaviour)
		{
			if(logger.IsDebugEnabled) logger.Debug("Start ExecuteUpgradeSQL " + strName + ": " + strCheckSQL);
			// The savepoint is taken before the check so that a failing check or DDL can be rolled
			// back without touching earlier work.
			CreateSavePoint("ExecuteUpgradeSQL");
			#region(Declaration)
			bool	bExecute = false;
			IDbCommand	mCommand	= null;
			IDataReader mDataReader = null;
			#endregion(Declaration) 

			mCommand = CreateIDBCommand();
			mCommand.CommandText = strCheckSQL;
			try
			{
				mDataReader = mCommand.ExecuteReader();
				// Only the first row's first column is examined.
				if(!mDataReader.Read())//there is no line inserted in UpgradeCheck at the beginning
				{
					bExecute = true;
				}
				else if(mDataReader.GetValue(0).ToString().Equals("0"))
				{
					bExecute = true;
				}
				mDataReader.Close();
				mDataReader.Dispose();
				mDataReader = null;
			}
			catch(Exception ) //when error execute DDL
			{
				// The failed check is rolled back and the savepoint is created again under the
				// same name, so later rollback and release calls still find it. A check that
				// errors is treated as "upgrade needed".
				RollbackSavePoint("ExecuteUpgradeSQL");
				CreateSavePoint("ExecuteUpgradeSQL");
				bExecute = true;
			}
			finally
			{
				// The check command is disposed in finally, whether the check succeeded or failed.
				try
				{
					mCommand.Dispose();
					mCommand = null;
				}
				catch(Exception ) {}
			}
			if(!bExecute)
			{
				// The DDL is skipped and the report gets an entry built with the flags false,
				// true.
				mGeoUpgradeReport.AddEntry(new GeoUpgradeReportEntry(strName, false, true));
			}
			else
			{
				try
				{
					if(logger.IsDebugEnabled) logger.Debug("Upgrade " + strName + ": " + strDDL);
					mCommand = CreateIDBCommand();
					mCommand.CommandText = strDDL;
					// LogOLEDBDebug receives the command by reference and is called only when
					// debug logging is on.
					if(logger.IsDebugEnabled) LogOLEDBDebug(ref mCommand);
					mCommand.ExecuteNonQuery();
					mCommand.Dispose();
					mCommand = null;
					mGeoUpgradeReport.AddEntry(new GeoUpgradeReportEntry(strName, true, true));
				}
				catch(Exception theException)
				{
					// Rolling back undoes any partial effect of the failed DDL. Re-creating the
					// savepoint gives the final release call something to release.
					RollbackSavePoint("ExecuteUpgradeSQL");
					CreateSavePoint("ExecuteUpgradeSQL");
					if(logger.IsInfoEnabled) 
					{
						logger.Info("Upgrade of the following Statement failed :\n " + strDDL, theException);
						if(strBehaviour.Equals("IGNOREERROR")) logger.Info("... but ignored");
					}
					// With IGNOREERROR, a failed DDL is recorded exactly like a successful one.
					// Otherwise the entry carries the DDL text and the error message.
					if(strBehaviour.Equals("IGNOREERROR"))
					{
						mGeoUpgradeReport.AddEntry(new GeoUpgradeReportEntry(strName, true, true));
					}
					else
					{
						mGeoUpgradeReport.AddEntry(new GeoUpgradeReportEntry(strName, strDDL, theException.Message, true, false));
					}
				}
			}
			// This release is reached after every outcome handled above, because check and DDL
			// exceptions are both caught.
			ReleaseSavePoint("ExecuteUpgradeSQL");
		}
		
		/// <summary>
		/// Looks up the configuration row with key DBVERSION and category VERSION. If it exists,
		/// its value is updated by GUID; if not, a new row is inserted with a fresh GUID. Only an
		/// OleDbException triggers the rollback and is wrapped as CI_SAVE_ERROR; exceptions of
		/// other types leave the method as they are.
		/// </summary>
		internal override void SetDBVersion(string pDBVersion)
		{
			if(logger.IsInfoEnabled) logger.Info("Start SetDBVersion");
			if(logger.IsDebugEnabled) logger.Debug("DBVersion:" + pDBVersion );
			#region(Variables)
			string strAccessDB = null;
			IDbCommand mCommand = null;
			StringBuilder strSQLBuffer = null;
			#endregion(Variables)
			try
			{
				CreateSavePoint("SetDBVersion");

				// The key and category are literal constants in the SQL text. Only the value and
				// GUID are bound as parameters later.
				strSQLBuffer = new StringBuilder("SELECT " +GeoObject.sqlGUID+" FROM " +GeoConfigurationItem.sqlTable+ " WHERE " +GeoConfigurationItem.sqlKey+ " = 'DBVERSION' and " + GeoConfigurationItem.sqlCategory + " = 'VERSION'");
				mCommand =this.CreateIDBCommand();
				mCommand.CommandText = strSQLBuffer.ToString();
				IDataReader mDataReader;
				strAccessDB = "";
				mDataReader = mCommand.ExecuteReader();
				// Only the first matching row's GUID is used. An empty strAccessDB afterwards is
				// the signal to insert.
				if(mDataReader.Read())
				{
					strAccessDB = mDataReader.GetString(0);
					mDataReader.Close();
					mDataReader.Dispose();
					mDataReader = null;
                    mCommand.Dispose();
					mCommand = null;
					if(logger.IsInfoEnabled) logger.Info("End ObjectExists->UPDATE");
				}
				else 
				{
					mDataReader.Close();
					mDataReader.Dispose();
					mDataReader = null;
                    mCommand.Dispose();
					mCommand = null;
					if(logger.IsInfoEnabled) logger.Info("End ObjectExists->INSERT");
				}

				mCommand = CreateIDBCommand();
				strSQLBuffer = new StringBuilder();
				if(!strAccessDB.Equals(""))//item exists
				{
					// After this call, an empty strSQLBuffer is taken to mean there is nothing to
					// update.
					AddUpdateField(mCommand, ref strSQLBuffer, GeoConfigurationItem.sqlValue, 255, pDBVersion, "");
					if(strSQLBuffer.Length > 0)
					{
						if(logger.IsDebugEnabled) logger.Debug("Update necessary");
						// The update is restricted to the row found above, through a GUID
						// parameter.
						strSQLBuffer.Append(" WHERE ").Append(GeoObject.sqlGUID).Append(" = ").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
						mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, strAccessDB));						
						// The SET clause is assembled first, and the UPDATE prefix is put in front
						// of it here.
						mCommand.CommandText = "UPDATE " + GeoConfigurationItem.sqlTable + " SET " + strSQLBuffer.ToString();
						if(logger.IsDebugEnabled) LogOLEDBDebug(ref mCommand);
						mCommand.ExecuteNonQuery();
						mCommand.Dispose();
					}
					else
					{
						if(logger.IsDebugEnabled) logger.Debug("no Update necessary");
					}
					mCommand = null;
				}
				else
				{
					if(logger.IsDebugEnabled) logger.Debug("Insert GeoConfigurationItem");
					StringBuilder strFields = new StringBuilder();
					StringBuilder strValues = new StringBuilder();
					// A new GUID string becomes the primary key. The key and category fields are
					// sized at 64 and the value at 255.
					AddInsertField(mCommand, ref strFields, ref strValues, GeoObject.sqlGUID, Globals.sqlUUID_LengthString, System.Guid.NewGuid().ToString());
					AddInsertField(mCommand, ref strFields, ref strValues, GeoConfigurationItem.sqlKey, 64, "DBVERSION");
					AddInsertField(mCommand, ref strFields, ref strValues, GeoConfigurationItem.sqlValue, 255, pDBVersion);
					AddInsertField(mCommand, ref strFields, ref strValues, GeoConfigurationItem.sqlCategory, 64, "VERSION");

					// If AddInsertField added no fields, no INSERT is issued.
					if(strFields.Length > 0)
					{
						if(logger.IsDebugEnabled) logger.Debug("Insert necessary");
						strSQLBuffer = new StringBuilder("INSERT INTO ").Append(GeoConfigurationItem.sqlTable).Append("(").Append(strFields).Append(") values (").Append(strValues).Append(")");
						mCommand.CommandText = strSQLBuffer.ToString();
						if(logger.IsDebugEnabled) LogOLEDBDebug(ref mCommand);
						mCommand.ExecuteNonQuery();
						mCommand.Dispose();
						if(logger.IsDebugEnabled) logger.Debug("...successful");
					}
					else
					{
						if(logger.IsDebugEnabled) logger.Debug("no Insert necessary");
					}
					mCommand = null;
				}
				ReleaseSavePoint("SetDBVersion");
			}
			catch (System.Data.OleDb.OleDbException exc)
			{
				RollbackSavePoint("SetDBVersion");
				throw new bralemex.UserMgmt.GeoException(bralemex.UserMgmt.GeoException.CI_SAVE_ERROR, exc.ErrorCode.ToString()+"-"+exc.Message, (Exception) exc);
			}
			if(logger.IsDebugEnabled) logger.Debug("...successful");
			if(logger.IsInfoEnabled) logger.Info("End SetDBVersion");

		}
		#endregion(DB TState)

		#region(GeoApplicationAccessFlag)

		/// <summary>
		/// Returns access flags in database order as a list, so duplicates are kept. A null
		/// application, role or name, or "" or "*" for the name or GUID, means no filter on that
		/// column. pGUID must not be null, because Equals is called on it; a null pGUID throws
		/// inside the try and surfaces as APA_SEARCH_ERROR.
		/// </summary>
		internal override IList<GeoApplicationAccessFlag> FindGeoApplicationAccessFlags(GeoApplication pGeoApplication, string pSearchName, string pGUID, GeoApplicationRole pGeoApplicationRole)
		{
			#region(Declaration)
			IList<GeoApplicationAccessFlag> all = new List<GeoApplicationAccessFlag>(10);
			#endregion(Declaration)
			if(logger.IsInfoEnabled) logger.Info("Start FindGeoApplicationRolesAccessFlags");
			try
			{
				GeoApplicationAccessFlag mGeoApplicationAccessFlag;
				IDataReader mDataReader;
				IDbCommand mCommand = CreateIDBCommand();
				StringBuilder strSQL = new StringBuilder("SELECT ").Append(GeoObject.sqlGUID).Append(",").Append(GeoApplicationAccessFlag.sqlName);
				strSQL.Append(",").Append(GeoApplicationAccessFlag.sqlDescription).Append(",").Append(GeoApplicationAccessFlag.sqlApplicationGUID);
				strSQL.Append(" FROM ").Append(GeoApplicationAccessFlag.sqlTable);
				StringBuilder strWhere = new StringBuilder("");

				if(pGeoApplication != null) 
				{
					if(strWhere.Length > 0) strWhere.Append (" AND ");
					strWhere.Append(GeoApplicationAccessFlag.sqlApplicationGUID).Append(" = ").Append(GetParameterBindingName("P_" + GeoApplicationAccessFlag.sqlApplicationGUID));
					mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoApplicationAccessFlag.sqlApplicationGUID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplication.GUID));
				}
				if(pSearchName != null  && !pSearchName.Equals("")  && !pSearchName.Equals("*"))
				{
					if(strWhere.Length > 0) strWhere.Append(" AND ");
					// The name is matched with LIKE, and an extra true argument is passed to
					// CreateIDBParameter.
					strWhere.Append(GeoApplicationAccessFlag.sqlName).Append(" like ").Append(GetParameterBindingName("P_" + GeoApplicationAccessFlag.sqlName));
					mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoApplicationAccessFlag.sqlName, System.Data.OleDb.OleDbType.VarChar, 64, pSearchName, true));
				}
				if(!pGUID.Equals("")  && !pGUID.Equals("*"))
				{
					if(strWhere.Length > 0) strWhere.Append(" AND ");
					strWhere.Append(GeoObject.sqlGUID).Append(" = ").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
					mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
				}
				if(pGeoApplicationRole != null )
				{
					if(strWhere.Length > 0) strWhere.Append(" AND ");
					// The role filter keeps only flags whose GUID appears in the
					// role-to-access-flag link table for the given role GUID.
					strWhere.Append(GeoObject.sqlGUID).Append(" IN (SELECT "+GeoApplicationRole.sqlRoleAccessFlag_AccessFlag_ID);
					strWhere.Append(" FROM ").Append(GeoApplicationRole.sqlTableRoleAccessFlag).Append(" WHERE ").Append(GeoApplicationRole.sqlRoleAccessFlag_Role_ID).Append(" = ").Append(GetParameterBindingName("P_" + GeoApplicationRole.sqlRoleAccessFlag_Role_ID)).Append(")");
					mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoApplicationRole.sqlRoleAccessFlag_Role_ID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGeoApplicationRole.GUID));
				}
				if(strWhere.Length == 0)
				{
					mCommand.CommandText = strSQL.ToString();
				}
				else
				{
					mCommand.CommandText = strSQL.Append(" WHERE ").Append(strWhere).ToString();
				}
				if(logger.IsDebugEnabled) logger.Debug("SQL: "+mCommand.CommandText);

				string strGUID = "";
				string strName = "";
				string strDesc = "";
				string strApplicationGUID  = "";
				mDataReader = mCommand.ExecuteReader();
				while (mDataReader.Read())
				{
					if(logger.IsDebugEnabled) logger.Debug("found another GeoApplicationAccessFlag");
					strGUID = (mDataReader.IsDBNull(0) == true? "" : mDataReader.GetString(0));
					strName = (mDataReader.IsDBNull(1) == true? "" : mDataReader.GetString(1));
					strDesc = (mDataReader.IsDBNull(2) == true? "" : mDataReader.GetString(2));
					strApplicationGUID = (mDataReader.IsDBNull(3) == true? "" : mDataReader.GetString(3));
					// The application GUID is passed before the flag's own GUID, which is not the
					// order of the SELECT columns.
					mGeoApplicationAccessFlag = new GeoApplicationAccessFlag(mUserMgmt, strApplicationGUID, strGUID, strName, strDesc);
					all.Add(mGeoApplicationAccessFlag);
				}
				
				mDataReader.Close();
				mDataReader.Dispose();
				mDataReader = null;
				mCommand.Dispose();
				mCommand = null;
			}
			catch(Exception exc)
			{
				throw new bralemex.UserMgmt.GeoException(bralemex.UserMgmt.GeoException.APA_SEARCH_ERROR, GetFormattedExcelptionMessage(exc), (Exception) exc);
			}
			if(logger.IsDebugEnabled || logger.IsInfoEnabled) 
			{
				logger.Debug("return Array of "+ all.Count.ToString() + " GeoApplicationRoleAccessFlag(s)");
				logger.Debug("End FindGeoApplicationAccessFlags");
			}
			return all;
		  }
		#endregion

		#region(GeoFilter)

		internal override IDictionary<string,GeoFilter> FindGeoFilter(string pFilterName)
		{
			// Delegates with no type restriction and an empty GUID, which leaves the GUID filter
			// to the three-argument overload.
			return FindGeoFilter(pFilterName, GeoFilterType.Undefined, "");		
		}

		internal override IDictionary<string,GeoFilter> FindGeoFilter(string pFilterName, string pFilterGUID)
		{
			// Same as the one-argument form, but passes the filter GUID through.
			return FindGeoFilter(pFilterName, GeoFilterType.Undefined, pFilterGUID);		
		}
		
		/// <summary>
		/// Returns data sources keyed by GUID. The type filter uses the one-letter codes F, P, H, S
		/// and J, and Undefined adds no type condition. As with the access flags, pGUID must not be
		/// null. Each row becomes the subclass that matches its type code.
		/// </summary>
		internal override IDictionary<string,GeoDataSource> FindGeoDataSource(string pName, GeoDataSourceType pDataSourceType,string pGUID)
		{
			#region(Declaration)
			IDictionary<string,GeoDataSource> all = new Dictionary<string,GeoDataSource>(5);
			#endregion(Declaration)
			if(logger.IsInfoEnabled) logger.Info("Start FindGeoDataSource");
			try
			{
				GeoDataSourceFGDB				mDataSourceFGDB;
				GeoDataSourcePGDB				mDataSourcePGDB;
				GeoDataSourceSDE				mDataSourceSDE;
				GeoDataSourceShape				mDataSourceShape;
				GeoDataSourceJDBC				mDataSourceJDBC;
				IDbCommand						mCommand = CreateIDBCommand();

				// One table holds every data-source type, so the SELECT reads all type-specific
				// columns (indexes 0 to 9). Each type's constructor uses only the columns it
				// needs.
				StringBuilder strSQL = new StringBuilder("SELECT ").Append(GeoObject.sqlGUID).Append(",").Append(GeoDataSource.sqlDataSourceName).Append(",");
				strSQL.Append(GeoDataSource.sqlDataSourceType).Append(",").Append(GeoDataSourceSDE.sqlServer).Append(",").Append(GeoDataSourceSDE.sqlInstance).Append(",");
				strSQL.Append(GeoDataSourceSDE.sqlDatabase).Append(",").Append(GeoDataSourceSDE.sqlDSUsername).Append(",").Append(GeoDataSourceSDE.sqlDSPassword).Append(",");
				strSQL.Append(GeoDataSourceSDE.sqlDataSet).Append(",").Append(GeoDataSourceFGDB.sqlFile).Append(" FROM ").Append(GeoDataSource.sqlTable);
				StringBuilder strWhere = new StringBuilder("");

				if(pDataSourceType != GeoDataSourceType.Undefined)
				{
					switch(pDataSourceType)
					{
						case GeoDataSourceType.FGDB:
						{
							if(strWhere.Length > 0) strWhere.Append(" AND ");
							strWhere.Append(GeoDataSource.sqlDataSourceType).Append("=").Append(GetParameterBindingName("P_" + GeoDataSource.sqlDataSourceType));
							// The code values used here must match the cases in the row switch
							// below: FGDB is "F", PGDB "P", SHAPE "H", SDE "S" and JDBC "J".
							mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoDataSource.sqlDataSourceType, System.Data.OleDb.OleDbType.VarChar, 1, "F"));
							break;
						}
						case GeoDataSourceType.PGDB: 
						{
							if(strWhere.Length > 0) strWhere.Append(" AND ");
							strWhere.Append(GeoDataSource.sqlDataSourceType).Append("=").Append(GetParameterBindingName("P_" + GeoDataSource.sqlDataSourceType));
							mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoDataSource.sqlDataSourceType, System.Data.OleDb.OleDbType.VarChar, 1, "P"));
							break;
						}
						case GeoDataSourceType.SHAPE: 
						{
							if(strWhere.Length > 0) strWhere.Append(" AND ");
							strWhere.Append(GeoDataSource.sqlDataSourceType).Append("=").Append(GetParameterBindingName("P_" + GeoDataSource.sqlDataSourceType));
							mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoDataSource.sqlDataSourceType, System.Data.OleDb.OleDbType.VarChar, 1, "H"));
							break;
						}
						case GeoDataSourceType.SDE: 
						{
							if(strWhere.Length > 0) strWhere.Append(" AND ");
							strWhere.Append(GeoDataSource.sqlDataSourceType).Append("=").Append(GetParameterBindingName("P_" + GeoDataSource.sqlDataSourceType));
							mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoDataSource.sqlDataSourceType, System.Data.OleDb.OleDbType.VarChar, 1, "S"));
							break;
						}
						case GeoDataSourceType.JDBC: 
						{
							if(strWhere.Length > 0) strWhere.Append(" AND ");
							strWhere.Append(GeoDataSource.sqlDataSourceType).Append("=").Append(GetParameterBindingName("P_" + GeoDataSource.sqlDataSourceType));
							mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoDataSource.sqlDataSourceType, System.Data.OleDb.OleDbType.VarChar, 1, "J"));
							break;
						}
					}
				}
				if(pName != null  && !pName.Equals("")  && !pName.Equals("*"))
				{
					if(strWhere.Length > 0) strWhere.Append(" AND ");
					strWhere.Append(GeoDataSource.sqlDataSourceName).Append(" like ").Append(GetParameterBindingName("P_" + GeoDataSource.sqlDataSourceName));
					// The name filter uses LIKE with a 255-character parameter.
					mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoDataSource.sqlDataSourceName, System.Data.OleDb.OleDbType.VarChar, 255, pName, true));
				}
				if(!pGUID.Equals("")  && !pGUID.Equals("*"))
				{
					if(strWhere.Length > 0) strWhere.Append(" AND ");
					strWhere.Append(GeoObject.sqlGUID).Append(" = ").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));
					mCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID, System.Data.OleDb.OleDbType.VarChar, Globals.sqlUUID_LengthString, pGUID));
				}
				if(strWhere.Length == 0)
				{
					mCommand.CommandText = strSQL.ToString();
				}
				else 
				{ 
					mCommand.CommandText = strSQL.Append(" WHERE ").Append(strWhere).ToString();
				}
				if(logger.IsDebugEnabled) logger.Debug("SQL: "+mCommand.CommandText);

				string strDataSourceTypeName = "";
				string strGUID = "";
				string strName = "";
				string strConstr = "";
				string strDatabase = "";
				string strDataSourceUsername = "";
				string strDataSourcePassword = "";
				string strServer = "";
				string strInstance = "";
				string strDataSource = "";

				IDataReader mDataReader = mCommand.ExecuteReader();
					
				while (mDataReader.Read())
				{
					if(logger.IsDebugEnabled) logger.Debug("found another GeoDataSource");
					strGUID = mDataReader.IsDBNull(0) == true? "" : mDataReader.GetString(0);
					strName = mDataReader.IsDBNull(1) == true? "" : mDataReader.GetString(1);
					strDataSourceTypeName = mDataReader.IsDBNull(2) == true? "" : mDataReader.GetString(2);
					strServer = mDataReader.IsDBNull(3) == true? "" : mDataReader.GetString(3);
					strInstance = mDataReader.IsDBNull(4) == true? "" : mDataReader.GetString(4);
					strDatabase = mDataReader.IsDBNull(5) == true? "" : mDataReader.GetString(5);
					strDataSourceUsername = mDataReader.IsDBNull(6) == true? "" : mDataReader.GetString(6);
					strDataSourcePassword = mDataReader.IsDBNull(7) == true? "" : mDataReader.GetString(7);
					// Column 8 is the SDE dataset column; PGDB and SDE both pass it on.
					strDataSource = mDataReader.IsDBNull(8) == true? "" : mDataReader.GetString(8);
					// Column 9 is the FGDB file column, and it is used as the connection string
					// for the FGDB, PGDB, Shape and JDBC types.
					strConstr = mDataReader.IsDBNull(9) == true? "" : mDataReader.GetString(9); 
					
					// A row whose type code matches none of the cases is skipped without any entry
					// or error.
					switch(strDataSourceTypeName)
					{
						case "F":
						{
							mDataSourceFGDB = new GeoDataSourceFGDB(mUserMgmt, strGUID, strName, strConstr);
							all.Add(strGUID, mDataSourceFGDB);
							break;
						}
						case "P":
						{
							mDataSourcePGDB = new GeoDataSourcePGDB(mUserMgmt, strGUID, strName, strConstr, strDataSourceUsername, strDataSourcePassword, strDataSource);
							all.Add(strGUID, mDataSourcePGDB);
							break;
						}
						case "H":
						{
							mDataSourceShape = new GeoDataSourceShape(mUserMgmt, strGUID, strName, strConstr);
							all.Add(strGUID, mDataSourceShape);
							break;
						}
						case "S":
						{
							// SDE is the only type that uses the server, instance and database
							// columns, and it ignores column 9.
							mDataSourceSDE = new GeoDataSourceSDE(mUserMgmt, strGUID, strName, strServer, strInstance, strDatabase, strDataSourceUsername, strDataSourcePassword, strDataSource);
							all.Add(strGUID, mDataSourceSDE);
							break;
						}
						case "J":
						{
							// JDBC takes the username and password but not the dataset column.
							mDataSourceJDBC = new GeoDataSourceJDBC(mUserMgmt, strGUID, strName, strConstr, strDataSourceUsername, strDataSourcePassword);
							all.Add(strGUID, mDataSourceJDBC);
							break;
						}
					}
				}
				mDataReader.Close();
				mDataReader.Dispose();
				mDataReader = null;
				mCommand.Dispose();
				mCommand = null;
			}
			catch(Exception exc)
			{
				throw new bralemex.UserMgmt.GeoException(bralemex.UserMgmt.GeoException.DS_SEARCH_ERROR, GetFormattedExcelptionMessage(exc), (Exception) exc);
			}
			if(logger.IsDebugEnabled || logger.IsInfoEnabled) 
			{
				logger.Debug("return Array of "+ all.Count.ToString() + " GeoDatasource(s)");
				logger.Debug("End FindGeoDataSource");
			}
			return all;
		}
		#endregion 

	}
}
