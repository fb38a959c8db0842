/*
 * Holds PostgreSQL connection settings and turns them into connection strings for the GeoOLEDB
 * base type. The constructors only store values. Every connection string call runs Validate first,
 * so a missing server, database, username or password surfaces as a GeoException when a string is
 * built, not at construction. Both string methods use the same layout; one masks the password for
 * display.
 */
using System;
using Npgsql;
using NpgsqlTypes;
using log4net;
using log4net.Config;

namespace bralemex.UserMgmt
{
	public class GeoOLEDBPostgreSQL : GeoOLEDB
	{
		private string strUsername = "";
		private string strPassword = "";
		private string strServer = "";
		/// <summary>
		/// Default PostgreSQL port, also used as the fallback whenever the stored port is zero or
		/// negative.
		/// </summary>
		private int iPort = 5432;
		private string strDatabase = "";
		private string strDBOption = "";
		
		public GeoOLEDBPostgreSQL()
		{
			if(logger.IsInfoEnabled){ logger.Info("Start Constructor GeoOLEDBPostgreSQL()"); }
		
		}


		/// <summary>
		/// Passes an empty option string, so the built connection string ends with a bare ";".
		/// </summary>
		public GeoOLEDBPostgreSQL(string pServer, int pPort, string pDatabase, string pUsername, string pPassword)
			: this(pServer, pPort, pDatabase, pUsername, pPassword, "")
		{		
		}

		public GeoOLEDBPostgreSQL(string pServer, int pPort, string pDatabase, string pUsername, string pPassword, string pDBOption)
		{
			if (logger.IsInfoEnabled) { logger.Info("Start Constructor GeoOLEDBPostgreSQL(String pServer,pPort, pDatabase, pUsername, pPassword, pDBOption)"); }
			
			this.strUsername = pUsername;
			this.strPassword = pPassword;
			this.strServer = pServer;
			this.iPort = pPort;
			this.strDatabase = pDatabase;
			this.strDBOption = pDBOption;
		}

		/// <summary>
		/// Checks the fields in a fixed order (server, database, username, password), and the first
		/// null or empty one decides which GeoException is thrown.
		/// </summary>
		internal override void Validate(bool bNewDatabase)
		{
			if (string.IsNullOrEmpty(strServer))
			{
				throw new GeoException(GeoException.A_SERVER_REQIRED);
			}

			if (string.IsNullOrEmpty(strDatabase))
			{
				throw new GeoException(GeoException.A_DATABASE_REQIRED);
			}

			if (string.IsNullOrEmpty(strUsername))
			{
				throw new GeoException(GeoException.A_USERNAME_REQIRED);
			}

			if (string.IsNullOrEmpty(strPassword))
			{
				throw new GeoException(GeoException.A_PASSWORD_REQIRED);
			}
		}


		internal override string ConnectionString(bool bNewDatabase)
		{
			Validate(bNewDatabase);

			// Example: server "db", port 0, database "geo", user "u", password "p" and no option
			// give "Server=db;Port=5432;Database=geo;User Id=u;Password=p;". strDBOption is
			// appended unchanged, so it must carry its own key=value syntax.
			return "Server=" + strServer + ";Port=" + ((iPort > 0) ? iPort : 5432) +
					";Database=" + strDatabase +
					";User Id=" + strUsername + ";Password=" + strPassword +";" + strDBOption;
		}


		internal override string ConnectionStringWithoutLogonCredentials(bool bNewDatabase)
		{
			Validate(bNewDatabase);

			// Uses the same layout as ConnectionString with the password replaced by asterisks,
			// for output where the real value must not appear.
			return "Server=" + strServer + ";Port=" + ((iPort > 0) ? iPort : 5432) +
					";Database=" + strDatabase +
					";User Id=" + strUsername + ";Password=*********;" + strDBOption;
		}

		internal override GeoOLEDBType Type()
		{
			return GeoOLEDBType.Postgresql;
		}

		internal override void DebugInformation()
		{			
			if(logger.IsDebugEnabled)
			{
				logger.Debug("Type: Postgresql");
				logger.Debug("Server: " + strServer);
				// Logs the stored port even when it is zero, not the 5432 fallback used in the
				// connection strings.
				logger.Debug("Port: " + iPort);
				logger.Debug("Database: " + strDatabase);
				logger.Debug("Username: " + strUsername);
				logger.Debug("Password: ******");
				logger.Debug("DBOption: " + strDBOption);
			}			
		}

		internal override string DBLogin()
		{
			return this.strUsername;
		}

		internal override string DBPassword()
		{
			return this.strPassword;
		}

	}
}
