/*
 * Persists data-source, project-configuration, map and user objects to their database tables using
 * parameterised UPDATE or INSERT statements. Each Save overload follows the same path. It opens a
 * named savepoint and asks ObjectExists whether the row is already stored. It then feeds either
 * the compared column pairs to AddUpdateField or all columns to AddInsertField, which build the
 * SQL text in StringBuilders alongside one command, and it executes the assembled text once. The
 * savepoint is released on success and rolled back on any exception, which is rethrown as a
 * GeoException. A unique-constraint violation on a recognised constraint becomes a duplicate-name
 * or duplicate-login error.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using System.Data.Odbc;
using log4net;

namespace bralemex.UserMgmt
{
	internal abstract partial class GeoSQLConnector : GeoConnector
	{
		#region Override Function
		/// <summary>
		/// Save a new or updated GeoDataSourceShape instance in the IMS RSG.
		/// </summary>
		/// <param name="pGeoDataSource">GeoDataSourceShape instance</param>
		internal override void Save(GeoDataSourceShape pGeoDataSource)
		{
			// Saves a GeoDataSourceShape. An existing row gets an UPDATE of name and path. A new
			// row gets an INSERT of name, GUID, a fixed type code and path. Logging is guarded by
			// level checks so message strings are only built when that level is on.
			if (logger.IsInfoEnabled)
			{
				logger.Info("Start Save:GeoDataSourceShape");
			}
			// Everything from the savepoint to its release sits in this try, so a failure in
			// ObjectExists, the field helpers or the execution reaches the rollback in the catch.
			try
			{
				if (logger.IsDebugEnabled)
				{
					logger.Debug("GUID:"
						+ pGeoDataSource.GUID);
				}
				// This name must match the ReleaseSavePoint and RollbackSavePoint calls below
				// exactly. Renaming one without the others makes them refer to different
				// savepoints.
				CreateSavePoint("SaveGeoDataSourceShape");

                // This command is passed to every AddUpdateField call together with the SQL
                // builder, and the WHERE parameter is added to it later. The same command
                // therefore carries all parameters of the UPDATE.
                IDbCommand l_DBCommand = CreateIDBCommand();
				StringBuilder lSQLCommand = new StringBuilder();

				// The existence check alone picks the statement. The UPDATE touches only the
				// columns handed to AddUpdateField, while the INSERT writes the full set,
				// including GUID and type.
				if (ObjectExists(pGeoDataSource))
				{
					if (logger.IsDebugEnabled)
					{
						logger.Debug("Update GeoDataSourceFGDB");
					}

					// Each call gets the column name, the parameter length, the current value and
					// the Orig value. If no call appends a SET fragment, the builder stays empty
					// and the length check below skips the statement.
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoDataSource.sqlDataSourceName,
						255,
						pGeoDataSource.Name,
						pGeoDataSource.NameOrig);

					// The data source type column is not among the update fields, so an existing
					// row keeps the type code written at insert time.
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoDataSourceShape.sqlFilePath,
						255,
						pGeoDataSource.Path,
						pGeoDataSource.PathOrig);

					// An empty builder means no column was appended. Skipping here avoids sending
					// a statement that would read 'SET  WHERE ...', which is not valid SQL.
					if (lSQLCommand.Length > 0)
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("Update necessary");
						}
						// The WHERE placeholder is appended after all SET fragments, and its
						// parameter is added after theirs. Placeholders in the text and parameters
						// in the collection therefore appear in the same order, which matters
						// wherever binding is positional.
						lSQLCommand.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));

                        // The GUID is bound as VarChar with the shared UUID string length, the
                        // same length the insert uses for the GUID column.
                        l_DBCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID,
							OleDbType.VarChar,
							Globals.sqlUUID_LengthString,
							pGeoDataSource.GUID));

                        // The final text has the shape 'UPDATE <table> SET <fragments> WHERE <guid
                        // column>=<placeholder>'. Both data source overloads write to
                        // GeoDataSource.sqlTable.
                        l_DBCommand.CommandText = "UPDATE " + GeoDataSource.sqlTable + " SET " + lSQLCommand.ToString();

						if (logger.IsDebugEnabled)
						{
							// The full command is logged at debug level just before it runs, so
							// the log shows the exact text and parameters sent.
							LogOLEDBDebug(ref l_DBCommand);
						}
                        // The affected-row count is ignored. An UPDATE whose GUID matches no row
                        // completes without error.
                        l_DBCommand.ExecuteNonQuery();
                        l_DBCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("no Update necessary");
						}
					}
                    // The command is disposed only after a statement has run. When no update was
                    // needed, the variable is simply cleared.
                    l_DBCommand = null;
					if (logger.IsDebugEnabled)
					{
						logger.Debug("...successful");
					}
				}
				else
				{
					if (logger.IsDebugEnabled)
					{
						logger.Debug("Insert GeoDataSourceFGDB");
					}

                    // The insert path starts from a new command and new builders, so the insert's
                    // text and parameter list begin empty.
                    l_DBCommand = CreateIDBCommand();
					lSQLCommand = new StringBuilder();
					// Collects the placeholder list in parallel with the column list in
					// lSQLCommand. Every AddInsertField call receives both builders, so the n-th
					// column lines up with the n-th placeholder.
					StringBuilder lSQLBindValueCommand = new StringBuilder();

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoDataSource.sqlDataSourceName,
						255,
						pGeoDataSource.Name);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoObject.sqlGUID,
						Globals.sqlUUID_LengthString,
						pGeoDataSource.GUID);

					// The one-character type column receives the literal 'H' here. The FGDB
					// overload writes 'F' into the same column of the same table.
					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoDataSource.sqlDataSourceType,
						1,
						"H");

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoDataSourceShape.sqlFilePath,
						255,
						pGeoDataSource.Path);

					// Guards against sending an INSERT with an empty column list.
					if (lSQLCommand.Length > 0)
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("Insert necessary");
						}
						// Wraps both lists as 'INSERT INTO <table>(<columns>) values
						// (<placeholders>)'. If all four calls above append, the columns run name,
						// GUID, type, path, and the placeholders follow in that order.
						lSQLCommand = new StringBuilder("INSERT INTO ")
						 .Append(GeoDataSource.sqlTable)
							.Append("(")
							.Append(lSQLCommand)
							.Append(") values (")
							.Append(lSQLBindValueCommand)
							.Append(")");

                        l_DBCommand.CommandText = lSQLCommand.ToString();
						if (logger.IsDebugEnabled)
						{
							LogOLEDBDebug(ref l_DBCommand);
						}
                        // Any provider error raised here, such as a constraint violation, goes to
                        // the catch, which rolls back this save's savepoint.
                        l_DBCommand.ExecuteNonQuery();
                        l_DBCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("no Insert necessary");
						}
					}
                    l_DBCommand = null;
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("...successful");
                    }
                }
				// Reached only when nothing threw. It releases the savepoint while keeping the
				// changes made since CreateSavePoint.
				ReleaseSavePoint("SaveGeoDataSourceShape");
			}
			catch (Exception ex)
			{
				// The rollback runs before any exception is translated, so the database is back at
				// the savepoint whichever exception is thrown next.
				RollbackSavePoint("SaveGeoDataSourceShape");
				// Only a unique-constraint error whose message contains UM_DATASOURCE_UI (ignoring
				// case) becomes DS_DUPLICATE_NAME_FOUND with the data source name. That exception
				// carries no inner exception and skips the error log below.
				if (isUniqueConstraintError(ex))
				{
					if (ex.Message.IndexOf("UM_DATASOURCE_UI", 0, StringComparison.CurrentCultureIgnoreCase) != -1)
					{
						throw new GeoException(GeoException.DS_DUPLICATE_NAME_FOUND, pGeoDataSource.Name);
					}
				}
				if (logger.IsErrorEnabled)
				{
					logger.Error("OLEDB-Exception in GeoDataSourceShape.Save", ex);
				}
				// Every other failure, including unique violations on other constraints, is logged
				// and wrapped as DS_SAVE_ERROR, with the formatted message and the original
				// exception as inner exception.
				throw new GeoException(GeoException.DS_SAVE_ERROR, GetFormattedExcelptionMessage(ex), ex);
			}

			// The end marker is written only when the try completed. On error the method leaves
			// through one of the throws above.
			if (logger.IsInfoEnabled)
				logger.Info("End Save:GeoDataSourceShape");

		}
		/// <summary>
		/// Save a new or updated GeoDataSourceFGDB instance in the IMS RSG.
		/// </summary>
		/// <param name="pGeoDataSource">GeoDataSourceFGDB instance</param>
		internal override void Save(GeoDataSourceFGDB pGeoDataSource)
		{
			// Same flow as the GeoDataSourceShape overload against the same table, but the second
			// column is sqlFile from File/FileOrig and the insert type code is 'F'.
			if (logger.IsInfoEnabled)
			{
				logger.Info("Start Save:GeoDataSourceFGDB");
			}
			try
			{
				if (logger.IsDebugEnabled)
				{
					logger.Debug("GUID:"
						+ pGeoDataSource.GUID);
				}
				// A savepoint name distinct from the shape overload's. It must match the release
				// and rollback calls in this method.
				CreateSavePoint("SaveGeoDataSourceFGDB");

                IDbCommand l_DBCommand = CreateIDBCommand();
				StringBuilder lSQLCommand = new StringBuilder();

				// Existing rows are updated by GUID, and new rows are inserted with name, GUID,
				// type code and file.
				if (ObjectExists(pGeoDataSource))
				{
					if (logger.IsDebugEnabled)
					{
						logger.Debug("Update GeoDataSourceFGDB");
					}

					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoDataSource.sqlDataSourceName,
						255,
						pGeoDataSource.Name,
						pGeoDataSource.NameOrig);

					// File and FileOrig are passed in the same way as the name pair. The type
					// column stays untouched on update.
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoDataSourceFGDB.sqlFile,
						255,
						pGeoDataSource.File,
						pGeoDataSource.FileOrig);

					// Skips the UPDATE when no column fragment was appended.
					if (lSQLCommand.Length > 0)
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("Update necessary");
						}
						// Appended last, with its parameter added last, so the text order and the
						// parameter order agree.
						lSQLCommand.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));

                        l_DBCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID,
							OleDbType.VarChar,
							Globals.sqlUUID_LengthString,
							pGeoDataSource.GUID));

                        // Writes to the same GeoDataSource.sqlTable as the shape overload.
                        l_DBCommand.CommandText = "UPDATE " + GeoDataSource.sqlTable + " SET " + lSQLCommand.ToString();

						if (logger.IsDebugEnabled)
						{
							LogOLEDBDebug(ref l_DBCommand);
						}
                        l_DBCommand.ExecuteNonQuery();
                        l_DBCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("no Update necessary");
						}
					}
                    l_DBCommand = null;
					if (logger.IsDebugEnabled)
					{
						logger.Debug("...successful");
					}
				}
				else
				{
					if (logger.IsDebugEnabled)
					{
						logger.Debug("Insert GeoDataSourceFGDB");
					}

                    l_DBCommand = CreateIDBCommand();
					lSQLCommand = new StringBuilder();
					StringBuilder lSQLBindValueCommand = new StringBuilder();

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoDataSource.sqlDataSourceName,
						255,
						pGeoDataSource.Name);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoObject.sqlGUID,
						Globals.sqlUUID_LengthString,
						pGeoDataSource.GUID);


					// The FGDB type code. It shares the one-character column that the shape
					// overload fills with 'H'.
					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoDataSource.sqlDataSourceType,
						1,
						"F");

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoDataSourceFGDB.sqlFile,
						255,
						pGeoDataSource.File);

					// Guards against an INSERT with no columns.
					if (lSQLCommand.Length > 0)
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("Insert necessary");
						}
						// Produces 'INSERT INTO <table>(<columns>) values (<placeholders>)' in the
						// call order above: name, GUID, type, file.
						lSQLCommand = new StringBuilder("INSERT INTO ")
						 .Append(GeoDataSource.sqlTable)
							.Append("(")
							.Append(lSQLCommand)
							.Append(") values (")
							.Append(lSQLBindValueCommand)
							.Append(")");

                        l_DBCommand.CommandText = lSQLCommand.ToString();
						if (logger.IsDebugEnabled)
						{
							LogOLEDBDebug(ref l_DBCommand);
						}
                        l_DBCommand.ExecuteNonQuery();
                        l_DBCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("no Insert necessary");
						}
					}
                    l_DBCommand = null;
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("...successful");
                    }
                }
				// Reached only on success, and keeps this save's changes.
				ReleaseSavePoint("SaveGeoDataSourceFGDB");
			}
			catch (Exception ex)
			{
				// Undo first, then translate the exception.
				RollbackSavePoint("SaveGeoDataSourceFGDB");
				// The same constraint check as the shape overload. A match on UM_DATASOURCE_UI
				// reports a duplicate data source name.
				if (isUniqueConstraintError(ex))
				{
					if (ex.Message.IndexOf("UM_DATASOURCE_UI", 0, StringComparison.CurrentCultureIgnoreCase) != -1)
					{
						throw new GeoException(GeoException.DS_DUPLICATE_NAME_FOUND, pGeoDataSource.Name);
					}
				}

				if (logger.IsErrorEnabled)
				{
					logger.Error("OLEDB-Exception in GeoDataSourceFGDB.Save", ex);
				}
				// All remaining errors are wrapped as DS_SAVE_ERROR with the original as inner
				// exception.
				throw new GeoException(GeoException.DS_SAVE_ERROR, GetFormattedExcelptionMessage(ex), ex);
			}

			if (logger.IsInfoEnabled)
				logger.Info("End Save:GeoDataSourceFGDB");
		}
		/// <summary>
		/// Save a new or updated GeoProjectConfiguration instance in the IMS RSG.
		/// </summary>
		/// <param name="pGeoProjectConfiguration">GeoProjectConfiguration instance</param>
		internal override void Save(GeoProjectConfiguration pGeoProjectConfiguration)
		{
			// Saves a GeoProjectConfiguration, whose updatable columns all hold GUID references
			// bound with the UUID string length. The GUID is logged before the try, and no
			// unique-constraint translation is attempted.
			if (logger.IsInfoEnabled)
			{
				logger.Info("Start Save:GeoProjectConfiguration");
			}
			if (logger.IsDebugEnabled)
			{
				logger.Debug("GUID: "
					+ pGeoProjectConfiguration.GUID);
			}
			try
			{
				// The savepoint name must match the release and rollback calls in this method.
				CreateSavePoint("SaveGeoProjectConfiguration");

                IDbCommand l_DBCommand = CreateIDBCommand();
				StringBuilder lSQLCommand = new StringBuilder();

				// Existing configurations get an UPDATE of their reference columns. New ones get
				// an INSERT that also records the owning project.
				if (ObjectExists(pGeoProjectConfiguration))
				{
					if (logger.IsDebugEnabled)
					{
						logger.Debug("Update GeoProjectConfiguration");
					}

					// Group, print profile, both spatial filter references and the map view are
					// the only columns this UPDATE can change.
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoProjectConfiguration.sqlGroup,
						Globals.sqlUUID_LengthString,
						pGeoProjectConfiguration.GroupGUID,
						pGeoProjectConfiguration.GroupGUIDOrig);

					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoProjectConfiguration.sqlPrintProfile,
						Globals.sqlUUID_LengthString,
						pGeoProjectConfiguration.PrintProfileGUID,
						pGeoProjectConfiguration.PrintProfileGUIDOrig);

					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoProjectConfiguration.sqlSpatFilter,
						Globals.sqlUUID_LengthString,
						pGeoProjectConfiguration.ExtFilterGUID,
						pGeoProjectConfiguration.ExtFilterGUIDOrig);

					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoProjectConfiguration.sqlSpatFilterInit,
						Globals.sqlUUID_LengthString,
						pGeoProjectConfiguration.ExtFilterInitGUID,
						pGeoProjectConfiguration.ExtFilterInitGUIDOrig);

					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoProjectConfiguration.sqlMapViewGUID,
						Globals.sqlUUID_LengthString,
						pGeoProjectConfiguration.MapViewGUID,
						pGeoProjectConfiguration.MapViewGUIDOrig);

					// An empty builder means none of the five reference pairs produced a SET
					// fragment, so no statement is sent.
					if (lSQLCommand.Length > 0)
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("Update necessary");
						}
						// The WHERE placeholder and its parameter both come after the SET part,
						// keeping the text and the parameter list in the same order.
						lSQLCommand.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));

                        l_DBCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID,
							OleDbType.VarChar,
							Globals.sqlUUID_LengthString,
							pGeoProjectConfiguration.GUID));

                        // Targets GeoProjectConfiguration.sqlTable, not the data source table.
                        l_DBCommand.CommandText = "UPDATE " + GeoProjectConfiguration.sqlTable + " SET " + lSQLCommand.ToString();

						if (logger.IsDebugEnabled)
						{
							LogOLEDBDebug(ref l_DBCommand);
						}
                        l_DBCommand.ExecuteNonQuery();
                        l_DBCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("no Update necessary");
						}
					}
                    l_DBCommand = null;
				}
				else
				{
					if (logger.IsDebugEnabled)
					{
						logger.Debug("Insert GeoProjectConfiguration");
					}

                    l_DBCommand = CreateIDBCommand();
					lSQLCommand = new StringBuilder();
					StringBuilder lSQLBindValueCommand = new StringBuilder();

					// The insert writes the object's own GUID first, then the same references the
					// update handles.
					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoObject.sqlGUID,
						Globals.sqlUUID_LengthString,
						pGeoProjectConfiguration.GUID);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoProjectConfiguration.sqlGroup,
						Globals.sqlUUID_LengthString,
						pGeoProjectConfiguration.GroupGUID);


					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoProjectConfiguration.sqlPrintProfile,
						Globals.sqlUUID_LengthString,
						pGeoProjectConfiguration.PrintProfileGUID);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoProjectConfiguration.sqlSpatFilter,
						Globals.sqlUUID_LengthString,
						pGeoProjectConfiguration.ExtFilterGUID);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoProjectConfiguration.sqlSpatFilterInit,
						Globals.sqlUUID_LengthString,
						pGeoProjectConfiguration.ExtFilterInitGUID);

					// The project GUID is written only here, from the mGeoProjectGUID field. The
					// update branch has no matching call, so Save never changes which project an
					// existing configuration belongs to.
					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoProjectConfiguration.sqlProjectGUID,
						Globals.sqlUUID_LengthString,
						pGeoProjectConfiguration.mGeoProjectGUID);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoProjectConfiguration.sqlMapViewGUID,
						Globals.sqlUUID_LengthString,
						pGeoProjectConfiguration.MapViewGUID);

					// Guards against an INSERT with no columns.
					if (lSQLCommand.Length > 0)
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("Insert necessary");
						}
						// Shape: 'INSERT INTO <table>(<columns>) values (<placeholders>)', with
						// columns and placeholders in the call order above.
						lSQLCommand = new StringBuilder("INSERT INTO ")
							.Append(GeoProjectConfiguration.sqlTable)
							.Append("(")
							.Append(lSQLCommand)
							.Append(") values (")
							.Append(lSQLBindValueCommand)
							.Append(")");
                        l_DBCommand.CommandText = lSQLCommand.ToString();
						if (logger.IsDebugEnabled)
						{
							LogOLEDBDebug(ref l_DBCommand);
						}
                        l_DBCommand.ExecuteNonQuery();
                        l_DBCommand.Dispose();
						if (logger.IsDebugEnabled)
						{
							logger.Debug("...successful");
						}
					}
					else
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("no Insert necessary");
						}
					}
                    l_DBCommand = null;
                    if (logger.IsDebugEnabled)
                    {
                        logger.Debug("...successful");
                    }
                }
				// Reached only on success, and keeps the configuration's changes.
				ReleaseSavePoint("SaveGeoProjectConfiguration");
			}
			catch (Exception ex)
			{
				// Unlike the other overloads, there is no duplicate detection and no error log.
				// Every failure is wrapped as PC_SAVE_ERROR after the rollback.
				RollbackSavePoint("SaveGeoProjectConfiguration");
				throw new GeoException(GeoException.PC_SAVE_ERROR, GetFormattedExcelptionMessage(ex), ex);
			}

			if (logger.IsInfoEnabled)
				logger.Info("End Save:GeoProjectConfiguration");

		}
		/// <summary>
		/// Save a new or updated GeoMap instance in the IMS RSG.
		/// </summary>
		/// <param name="pGeoMap">GeoMap instance</param>
		internal override void Save(GeoMap pGeoMap)
		{
			// Saves a GeoMap's name and description, with the GUID as key. The success debug
			// message is written after the try, so it only appears when no exception escaped.
			if (logger.IsInfoEnabled)
			{
				logger.Info("Start Save:GeoMap");
			}
			if (logger.IsDebugEnabled)
			{
				logger.Debug("GUID:"
					+ pGeoMap.GUID);
			}
			try
			{
				// The savepoint name 'GeoGeoMap' must stay identical in the release and rollback
				// calls below.
				CreateSavePoint("GeoGeoMap");

                IDbCommand l_DBCommand = CreateIDBCommand();
				StringBuilder lSQLCommand = new StringBuilder();

				// Existing maps are updated by GUID, and new maps are inserted with name, GUID and
				// description.
				if (ObjectExists(pGeoMap))
				{
					if (logger.IsDebugEnabled)
					{
						logger.Debug("Update GeoMap");
					}

					// Both map columns are bound with length 255.
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoMap.sqlName,
						255,
						pGeoMap.Name,
						pGeoMap.NameOrig);

					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoMap.sqlDescription,
						255,
						pGeoMap.Description,
						pGeoMap.DescriptionOrig);

					// No SET fragment means no UPDATE is sent.
					if (lSQLCommand.Length > 0)
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("Update necessary");
						}
						// The WHERE placeholder goes last, matching the position of its parameter
						// in the collection.
						lSQLCommand.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));

                        l_DBCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID,
							OleDbType.VarChar,
							Globals.sqlUUID_LengthString,
							pGeoMap.GUID));

                        // Targets GeoMap.sqlTable.
                        l_DBCommand.CommandText = "UPDATE " + GeoMap.sqlTable + " SET " + lSQLCommand.ToString();

						if (logger.IsDebugEnabled)
						{
							LogOLEDBDebug(ref l_DBCommand);
						}
                        l_DBCommand.ExecuteNonQuery();
                        l_DBCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("no Update necessary");
						}
					}
                    l_DBCommand = null;
				}
				else
				{
					if (logger.IsDebugEnabled)
					{
						logger.Debug("Insert GeoMap");
					}

                    l_DBCommand = CreateIDBCommand();
					lSQLCommand = new StringBuilder();
					StringBuilder lSQLBindValueCommand = new StringBuilder();

					// Insert order is name, GUID, description, and the placeholder list follows
					// the same order.
					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoMap.sqlName,
						255,
						pGeoMap.Name);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoObject.sqlGUID,
						Globals.sqlUUID_LengthString,
						pGeoMap.GUID);


					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoMap.sqlDescription,
						255,
						pGeoMap.Description);

					// Guards against an INSERT with no columns.
					if (lSQLCommand.Length > 0)
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("Insert necessary");
						}
						lSQLCommand = new StringBuilder("INSERT INTO ")
						 .Append(GeoMap.sqlTable)
							.Append("(")
							.Append(lSQLCommand)
							.Append(") values (")
							.Append(lSQLBindValueCommand)
							.Append(")");

                        l_DBCommand.CommandText = lSQLCommand.ToString();
						if (logger.IsDebugEnabled)
						{
							LogOLEDBDebug(ref l_DBCommand);
						}
                        l_DBCommand.ExecuteNonQuery();
                        l_DBCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("no Insert necessary");
						}
					}
                    l_DBCommand = null;
				}
				// Reached only on success, and keeps the map's changes.
				ReleaseSavePoint("GeoGeoMap");
			}
			catch (Exception ex)
			{
				// Undo the partial save before translating the exception.
				RollbackSavePoint("GeoGeoMap");
				// A unique-constraint error naming UM_SERVICE_UI1 (ignoring case) is reported as
				// M_DUPLICATE_NAME_FOUND with the map name, and no inner exception is attached.
				if (isUniqueConstraintError(ex))
				{
					if (ex.Message.IndexOf("UM_SERVICE_UI1", 0, StringComparison.CurrentCultureIgnoreCase) != -1)
					{
						throw new GeoException(GeoException.M_DUPLICATE_NAME_FOUND, pGeoMap.Name);
					}
				}
				// The map GUID is appended directly to the formatted message, with no separator
				// added here, so the error text ends with the map's identifier. No error log is
				// written in this overload.
				throw new GeoException(GeoException.M_SAVE_ERROR, GetFormattedExcelptionMessage(ex) + pGeoMap.GUID, ex);
			}

			if (logger.IsDebugEnabled)
			{
				logger.Debug("...successful");
			}
			if (logger.IsInfoEnabled)
				logger.Info("End Save:GeoMap");
		}

		/// <summary>
		/// Save a new or updated GeoUser instance in the IMS RSG.
		/// </summary>
		/// <param name="pGeoUser">GeoUser instance</param>
		internal override void Save(GeoUser pGeoUser)
		{
			// Saves a GeoUser. The update compares 29 column pairs, and the insert writes those 29
			// columns plus the GUID. Password and salt values are stored exactly as the object
			// holds them, because this method does no hashing of its own.
			if (logger.IsInfoEnabled)
			{
				logger.Info("Start Save:GeoUser");
			}
			if (logger.IsDebugEnabled)
			{
				logger.Debug("ID:"
					+ pGeoUser.GUID);
			}
			try
			{
				// The savepoint name must match the release and rollback calls at the end of this
				// method.
				CreateSavePoint("SaveGeoUser");

                IDbCommand l_DBCommand = CreateIDBCommand();
				StringBuilder lSQLCommand = new StringBuilder();

				// Existing users are updated by GUID with only the pairs passed below. New users
				// are inserted with every column.
				if (ObjectExists(pGeoUser))
				{
					if (logger.IsDebugEnabled)
					{
						logger.Debug("Update GeoUser");
					}

					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlName,
						255,
						pGeoUser.Name,
						pGeoUser.NameOrig);

					// Password and login are bound with length 64, the salt with 255.
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlPassword,
						64,
						pGeoUser.Password,
						pGeoUser.PasswordOrig);

					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlPasswordSALT,
						255,
						pGeoUser.PasswordSALT,
						pGeoUser.PasswordSALTOrig);

					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlLogin,
						64,
						pGeoUser.Login,
						pGeoUser.LoginOrig);

					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlFirstname,
						255,
						pGeoUser.Firstname,
						pGeoUser.FirstnameOrig);

					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlLastname,
						255,
						pGeoUser.Lastname,
						pGeoUser.LastnameOrig);

					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlPhone,
						255,
						pGeoUser.Phone,
						pGeoUser.PhoneOrig);

					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlCellphone,
						255,
						pGeoUser.Cellphone,
						pGeoUser.CellphoneOrig);

					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlFax,
						255,
						pGeoUser.Fax,
						pGeoUser.FaxOrig);

					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlEmail,
						255,
						pGeoUser.Email,
						pGeoUser.EmailOrig);

					// Timestamp columns use the overload without a length and with a trailing true
					// argument. PwdTimestampTo and GTCTimestamp are passed the same way, here and
					// in the insert branch.
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlPwdTimestamp,
						pGeoUser.PwdTimestamp,
						pGeoUser.PwdTimestampOrig,
						true);

					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlPwdTimestampTo,
						pGeoUser.PwdTimestampTo,
						pGeoUser.PwdTimestampToOrig,
						true);

					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlAssociatedLogin,
						64,
						pGeoUser.AssociatedLogin,
						pGeoUser.AssociatedLoginOrig);

					// Selfregistration uses the overload that takes neither a length nor the
					// trailing flag.
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlSelfRegistration,
						pGeoUser.Selfregistration,
						pGeoUser.SelfregistrationOrig);
					
	                // The associated password is written in the form held by
	                // EncryptedAssociatedPassword and compared against its own Orig value, with
	                // length 64.
	                AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlAssociatedPassword,
						64,
						pGeoUser.EncryptedAssociatedPassword,
						pGeoUser.EncryptedAssociatedPasswordOrig);
		
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlUserToken,
						255,
						pGeoUser.UserToken,
						pGeoUser.UserTokenOrig);
	
					// UserStatus is bound with length 1.
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlUserStatus,
						1,
						pGeoUser.UserStatus,
						pGeoUser.UserStatusOrig);
	
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlCompanyNumber,
						255,
						pGeoUser.CompanyNumber,
						pGeoUser.CompanyNumberOrig);
	
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlGTCTimestamp,
						pGeoUser.GTCTimestamp,
						pGeoUser.GTCTimestampOrig,
						true);

					// Ten custom fields follow with identical 255-character settings. Adding
					// another one needs a matching call in the insert branch too, or new users
					// would never receive it.
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlCustomField1,
						255,
						pGeoUser.CustomField1,
						pGeoUser.CustomField1Orig);
					
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlCustomField2,
						255,
						pGeoUser.CustomField2,
						pGeoUser.CustomField2Orig);
					
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlCustomField3,
						255,
						pGeoUser.CustomField3,
						pGeoUser.CustomField3Orig);
					
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlCustomField4,
						255,
						pGeoUser.CustomField4,
						pGeoUser.CustomField4Orig);
					
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlCustomField5,
						255,
						pGeoUser.CustomField5,
						pGeoUser.CustomField5Orig);
					
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlCustomField6,
						255,
						pGeoUser.CustomField6,
						pGeoUser.CustomField6Orig);
					
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlCustomField7,
						255,
						pGeoUser.CustomField7,
						pGeoUser.CustomField7Orig);
					
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlCustomField8,
						255,
						pGeoUser.CustomField8,
						pGeoUser.CustomField8Orig);
					
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlCustomField9,
						255,
						pGeoUser.CustomField9,
						pGeoUser.CustomField9Orig);
					
					AddUpdateField(l_DBCommand, ref lSQLCommand,
						GeoUser.sqlCustomField10,
						255,
						pGeoUser.CustomField10,
						pGeoUser.CustomField10Orig);

					// When none of the 29 pairs produced a SET fragment, no UPDATE is sent.
					if (lSQLCommand.Length > 0)
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("Update necessary");
						}
						// The WHERE placeholder is appended after every SET fragment, matching the
						// position of its parameter, which is added after all the field
						// parameters.
						lSQLCommand.Append(" WHERE ").Append(GeoObject.sqlGUID).Append("=").Append(GetParameterBindingName("P_" + GeoObject.sqlGUID));

                        l_DBCommand.Parameters.Add(CreateIDBParameter("P_" + GeoObject.sqlGUID,
							OleDbType.VarChar,
							Globals.sqlUUID_LengthString,
							pGeoUser.GUID));

                        l_DBCommand.CommandText = "UPDATE " + GeoUser.sqlTable + " SET " + lSQLCommand.ToString();

						if (logger.IsDebugEnabled)
						{
							// The plain SQL text is logged here, in addition to the full command
							// logged by LogOLEDBDebug just below, both only at debug level.
							logger.Debug("SQL:"+l_DBCommand.CommandText);
						}
						if (logger.IsDebugEnabled)
						{
							LogOLEDBDebug(ref l_DBCommand);
						}
                        // The row count is ignored, so a GUID with no matching row is not
                        // reported.
                        l_DBCommand.ExecuteNonQuery();
                        l_DBCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("no Update necessary");
						}
					}
                    l_DBCommand = null;
				}
				else
				{
					if (logger.IsDebugEnabled)
					{
						logger.Debug("Insert GeoMap");
					}

                    l_DBCommand = CreateIDBCommand();
					lSQLCommand = new StringBuilder();
					StringBuilder lSQLBindValueCommand = new StringBuilder();

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlName,
						255,
						pGeoUser.Name);

					// The GUID is the key the update branch later uses in its WHERE clause.
					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoObject.sqlGUID,
						Globals.sqlUUID_LengthString,
						pGeoUser.GUID);


					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlLogin,
						64,
						pGeoUser.Login);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlPassword,
						64,
						pGeoUser.Password);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlPasswordSALT,
						255,
						pGeoUser.PasswordSALT);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlFirstname,
						255,
						pGeoUser.Firstname);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlLastname,
						255,
						pGeoUser.Lastname);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlPhone,
						255,
						pGeoUser.Phone);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlCellphone,
						255,
						pGeoUser.Cellphone);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlFax,
						255,
						pGeoUser.Fax);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlEmail,
						255,
						pGeoUser.Email);

					// The same timestamp overload and flag as in the update branch.
					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlPwdTimestamp,
						pGeoUser.PwdTimestamp,
						true);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlPwdTimestampTo,
						pGeoUser.PwdTimestampTo,
						true);

					// Selfregistration again uses the overload without length or flag.
					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlSelfRegistration,
						pGeoUser.Selfregistration);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlAssociatedLogin,
						64,
						pGeoUser.AssociatedLogin);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlAssociatedPassword,
						64,
						pGeoUser.EncryptedAssociatedPassword);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlUserToken,
						255,
						pGeoUser.UserToken);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlUserStatus,
						1,
						pGeoUser.UserStatus);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlCompanyNumber,
						255,
						pGeoUser.CompanyNumber);

					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlGTCTimestamp,
						pGeoUser.GTCTimestamp,
						true);
					
					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlCustomField1,
						255,
						pGeoUser.CustomField1);
					
					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlCustomField2,
						255,
						pGeoUser.CustomField2);
					
					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlCustomField3,
						255,
						pGeoUser.CustomField3);
					
					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlCustomField4,
						255,
						pGeoUser.CustomField4);
					
					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlCustomField5,
						255,
						pGeoUser.CustomField5);
					
					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlCustomField6,
						255,
						pGeoUser.CustomField6);
					
					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlCustomField7,
						255,
						pGeoUser.CustomField7);
					
					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlCustomField8,
						255,
						pGeoUser.CustomField8);
					
					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlCustomField9,
						255,
						pGeoUser.CustomField9);
					
					AddInsertField(l_DBCommand, ref lSQLCommand, ref lSQLBindValueCommand,
						GeoUser.sqlCustomField10,
						255,
						pGeoUser.CustomField10);

					// Guards against an INSERT with no columns.
					if (lSQLCommand.Length > 0)
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("Insert necessary");
						}
						// Shape: 'INSERT INTO <table>(<columns>) values (<placeholders>)', in the
						// order of the 30 calls above.
						lSQLCommand = new StringBuilder("INSERT INTO ")
							.Append(GeoUser.sqlTable)
							.Append("(")
							.Append(lSQLCommand)
							.Append(") values (")
							.Append(lSQLBindValueCommand)
							.Append(")");

                        l_DBCommand.CommandText = lSQLCommand.ToString();
						if (logger.IsDebugEnabled)
						{
							LogOLEDBDebug(ref l_DBCommand);
						}
                        l_DBCommand.ExecuteNonQuery();
                        l_DBCommand.Dispose();
					}
					else
					{
						if (logger.IsDebugEnabled)
						{
							logger.Debug("no Insert necessary");
						}
					}
                    l_DBCommand = null;
				}
				// Reached only on success, and keeps the user's changes.
				ReleaseSavePoint("SaveGeoUser");
			}
			catch (Exception ex)
			{
				// Undo the partial save before translating the exception.
				RollbackSavePoint("SaveGeoUser");
				// A unique-constraint error naming UM_IMS_USER_UI (ignoring case) is reported as
				// U_DUPLICATE_LOGIN_FOUND with the user's Login rather than the name, and no inner
				// exception is attached.
				if (isUniqueConstraintError(ex))
				{
					if (ex.Message.IndexOf("UM_IMS_USER_UI", 0, StringComparison.CurrentCultureIgnoreCase) != -1)
					{
						throw new GeoException(GeoException.U_DUPLICATE_LOGIN_FOUND, pGeoUser.Login);
					}
				}
				// Every other failure is wrapped as U_SAVE_ERROR with the original as inner
				// exception, and no error log is written here.
				throw new GeoException(GeoException.U_SAVE_ERROR, GetFormattedExcelptionMessage(ex), ex);
			}
			// Written only after the try completed, so it marks a successful save.
			if (logger.IsDebugEnabled)
			{
				logger.Debug("...successful");
			}
			if (logger.IsInfoEnabled)
				logger.Info("End Save:GeoUser");
		}
		#endregion Override Function
    }
}
