/*
 * Describes a SQLite database by its file path and builds a "Data Source=...;Version=3;"
 * connection string from it. Both connection string methods call Validate first. Validate requires
 * a path, requires the file to exist unless bNewDatabase is true, and may rewrite strDataFile for
 * UNC paths, so it changes state as well as checking it. The password is stored and returned by
 * DBPassword but never put into either string.
 */
using System;
using System.IO;
using Npgsql;
using NpgsqlTypes;
using log4net;
using log4net.Config;

namespace bralemex.UserMgmt
{
	public class GeoOLEDBSQLite : GeoOLEDB
	{
		private string strPassword = "";
		private string strDataFile = "";
		private string strDBOption = "";

		public GeoOLEDBSQLite()
		{
			if(logger.IsInfoEnabled){ logger.Info("Start Constructor GeoOLEDBPostgreSQL()"); }
		
		}


		public GeoOLEDBSQLite(string pDataFile)
			: this(pDataFile,"","")
		{		
		}

		public GeoOLEDBSQLite(string pDataFile, string pPassword)
			: this(pDataFile, pPassword, "")
		{
		}

		public GeoOLEDBSQLite(string pDataFile, string pPassword, string pDBOption)
		{
			if (logger.IsInfoEnabled) { logger.Info("Start Constructor GeoOLEDBPostgreSQL(String pServer,pPort, pDatabase, pUsername, pPassword, pDBOption)"); }
						
			this.strDataFile = pDataFile;
			this.strPassword = pPassword;
			this.strDBOption = pDBOption;
		}

		internal override void Validate(bool bNewDatabase)
		{
			if (string.IsNullOrEmpty(strDataFile))
			{
				logger.Error("Datafile " + strDataFile + " is empty!");
				throw new GeoException(GeoException.A_DATABASE_REQIRED);
			}

			// The second check reverts doubled leading backslashes, so a path already rewritten by
			// an earlier Validate call is still found on disk.
			if (File.Exists(strDataFile) == false
				&& File.Exists(strDataFile.Replace(@"\\\\", @"\\")) == false)
			{
				if(bNewDatabase == true)
				{
					if(logger.IsDebugEnabled) { logger.Debug("Datafile " + strDataFile + " does not exist, but will be created now!"); }
				}
				else
				{
					logger.Error("Datafile " + strDataFile + " does not exist");
					throw new GeoException(GeoException.A_FILE_DOES_NOT_EXIST, strDataFile);
				}
			}
			else
			{
				if(logger.IsDebugEnabled) { logger.Debug("Datafile " + strDataFile + " does exist"); }
			}

			// Example: @"\\srv\share\a.db" becomes @"\\\\srv\share\a.db", since only the leading
			// pair is a double backslash. The StartsWith check on four backslashes stops a
			// repeated call from doubling it again.
			if (strDataFile.StartsWith(@"\\") && strDataFile.StartsWith(@"\\\\") == false)
			{
				if(logger.IsDebugEnabled) { logger.Debug("Workaround for UNC Paths SQLLite URL" + strDataFile); }
				strDataFile = strDataFile.Replace(@"\\",@"\\\\");
			}
		}


		internal override string ConnectionString(bool bNewDatabase)
		{
			Validate(bNewDatabase);

            return "Data Source=" + strDataFile + ";Version=3;" + strDBOption;
		}


		internal override string ConnectionStringWithoutLogonCredentials(bool bNewDatabase)
		{
			Validate(bNewDatabase);

			return "Data Source=" + strDataFile + ";Version=3;" + strDBOption;
		}

		internal override GeoOLEDBType Type()
		{
			return GeoOLEDBType.SQLite;
		}

		internal override void DebugInformation()
		{			
			if(logger.IsDebugEnabled)
			{
				logger.Debug("Type: SQLLite");
				logger.Debug("Database file: " + strDataFile);
				logger.Debug("Password: ******");
				logger.Debug("DBOption: " + strDBOption);
			}			
		}

		internal override string DBLogin()
		{
			// Returns a fixed login name, because the connection string carries no user for this
			// file-based database.
			return "admin";
		}

		internal override string DBPassword()
		{
			return this.strPassword;
		}
	}
}
