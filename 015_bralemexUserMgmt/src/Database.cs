/*
 * Holds the settings for a SQL Server or an Oracle database and turns them into connection
 * strings, with each class overriding the same set of GeoOLEDB members. A caller fills the fields
 * through a constructor or the properties, then asks for a connection string. That call validates
 * first and throws a GeoException naming the first missing value. The SQL Server class picks
 * between a SqlClient string and an OLE DB "sqloledb" string by looking for a ForceUseOLEDB token
 * in the option text, and it strips that token before appending the options. The Oracle class
 * builds an OLE DB string and can return a statement that switches the session schema after
 * opening. Both classes also offer a masked copy of the string and debug output that writes
 * asterisks in place of the password.
 */
namespace bralemex.UserMgmt
{
    using log4net;
    using log4net.Config;
    using Npgsql;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.Data.SQLite;
    using System.Diagnostics;

    /// <summary>
    /// This class represents a connection to a Microsoft SQL Database.
    /// It inherits from GeoOLEDB
    /// </summary>
    public class GeoOLEDBMSSQL : GeoOLEDB
    {
        /// <summary>
        /// Connection values start as empty strings rather than null, so the Equals("") checks in
        /// Validate see an unset value as missing.
        /// </summary>
        private string strServer = "";
        private string strDatabase = "";
        private string strUsername = "";
        private string strPassword = "";
        /// <summary>
        /// Text appended directly to "sqloledb" with no separator when the OLE DB string is built,
        /// so it must carry its own punctuation if it needs any.
        /// </summary>
        private string strProviderExtension = "";
        /// <summary>
        /// Raw option text. It may contain "ForceUseOLEDB=true", which switches ConnectionString to
        /// the OLE DB branch; the token itself is kept out of the options sent to the driver.
        /// </summary>
        private string strDBOption = "";
        private string strSchemaOwner = "";

        public GeoOLEDBMSSQL()
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor GeoOLEDBMSSQL()");
            }
        }

        /// <summary>
        /// Each longer constructor sets one more field on top of the previous one; any field left
        /// out keeps its empty default.
        /// </summary>
        public GeoOLEDBMSSQL(string pServer, string pDatabase)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor GeoOLEDBMSSQL(String pServer, String pDatabase");
            }
            this.strServer = pServer;
            this.strDatabase = pDatabase;
        }

        public GeoOLEDBMSSQL(string pServer, string pDatabase, string pUsername)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor GeoOLEDBMSSQL(String pServer, String pDatabase, String pUsername");
            }
            this.strServer = pServer;
            this.strDatabase = pDatabase;
            this.strUsername = pUsername;
        }

        public GeoOLEDBMSSQL(string pServer, string pDatabase, string pUsername, string pPassword)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor GeoOLEDBMSSQL(String pServer, String pDatabase, String pUsername, String pPassword");
            }
            this.strServer = pServer;
            this.strDatabase = pDatabase;
            this.strUsername = pUsername;
            this.strPassword = pPassword;
        }

        public GeoOLEDBMSSQL(string pServer, string pDatabase, string pUsername, string pPassword, string pProviderExtension)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor GeoOLEDBMSSQL(String pServer, String pDatabase, String pUsername, String pPassword");
            }
            this.strServer = pServer;
            this.strDatabase = pDatabase;
            this.strUsername = pUsername;
            this.strPassword = pPassword;
            this.strProviderExtension = pProviderExtension;
        }

        public GeoOLEDBMSSQL(string pServer, string pDatabase, string pUsername, string pPassword, string pProviderExtension, string pDBOption)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor GeoOLEDBMSSQL(String pServer, String pDatabase, String pUsername, String pPassword,String pDBOption");
            }
            this.strServer = pServer;
            this.strDatabase = pDatabase;
            this.strUsername = pUsername;
            this.strPassword = pPassword;
            this.strProviderExtension = pProviderExtension;
            this.strDBOption = pDBOption;
        }

        /// <summary>
        /// Gets/Sets the DBOption 
        /// </summary>
        public string DBOption
        {
            get
            {
                if (!string.IsNullOrEmpty(this.strDBOption))
                {
                    // Removes all four spellings of the switch, with and without a trailing
                    // semicolon. For example, "ForceUseOLEDB=true;Connect Timeout=30" becomes
                    // "Connect Timeout=30", so the driver never sees a keyword it does not know.
                    return this.strDBOption.Replace("ForceUseOLEDB=false;", "").Replace("ForceUseOLEDB=true;", "").Replace("ForceUseOLEDB=false", "").Replace("ForceUseOLEDB=true", "");
                }

                return this.strDBOption;
            }
            set { this.strDBOption = value; }
        }

        /// <summary>
        /// Gets/Sets the SQL Server 
        /// </summary>
        public string Server
        {
            get { return this.strServer; }
            set { this.strServer = value; }
        }

        /// <summary>
        /// Gets/Sets the SQL Database
        /// </summary>
        public string Database
        {
            get { return this.strDatabase; }
            set { this.strDatabase = value; }
        }

        /// <summary>
        /// Gets/Sets the SQL Username 
        /// </summary>
        public string Username
        {
            get { return this.strUsername; }
            set { this.strUsername = value; }
        }

        /// <summary>
        /// Gets/Sets the SQL Password 
        /// </summary>
        public string Password
        {
            get { return this.strPassword; }
            set { this.strPassword = value; }
        }

        /// <see cref="GeoOLEDB"/>
        internal override void Validate(bool bNewDatabase)
        {
            // Checked in the order server, database, username, password, and the first empty value
            // decides which exception is thrown. The password is required here even when the
            // username is "Integrated Security".
            if (this.strServer.Equals(""))
            {
                throw new GeoException(GeoException.A_SERVER_REQIRED);
            }

            if (this.strDatabase.Equals(""))
            {
                throw new GeoException(GeoException.A_DATABASE_REQIRED);
            }

            if (this.strUsername.Equals(""))
            {
                throw new GeoException(GeoException.A_USERNAME_REQIRED);
            }

            if (this.strPassword.Equals(""))
            {
                throw new GeoException(GeoException.A_PASSWORD_REQIRED);
            }
        }

        /// <see cref="GeoOLEDB"/>
        internal override string ConnectionString(bool bNewDatabase)
        {
            // Check if all paramters are given
            this.Validate();

            // ForceUseOLEDB reads the unstripped option text, while both branches append the
            // stripped DBOption.
            if (!this.ForceUseOLEDB)
            {
                SqlConnectionStringBuilder strConnectionString = new SqlConnectionStringBuilder();
                strConnectionString.DataSource = this.strServer;
                strConnectionString.InitialCatalog = this.strDatabase;
                strConnectionString.UserID = this.strUsername;
                strConnectionString.Password = this.strPassword;

                // Lets several readers stay open on one connection at the same time.
                strConnectionString.MultipleActiveResultSets = true;

                // If the username is "Integrated Security", we use
                // integrated Windows security
                if (this.strUsername.Equals("Integrated Security"))
                {
                    // The literal username "Integrated Security" turns on Windows authentication.
                    // UserID and Password are still set on the builder.
                    strConnectionString.IntegratedSecurity = true;
                }

                // A separator is added only when options remain. With DBOption "Connect
                // Timeout=30", the result is the builder text, then ";Connect Timeout=30"; with no
                // options, it is the builder text alone.
                return strConnectionString.ConnectionString + (String.IsNullOrEmpty(DBOption) ? "" : ";" + DBOption);
            }
            else
            {
                // Build the entire connection string
                String strConnectionString = "Provider=sqloledb" + this.strProviderExtension + ";Data Source='" + this.strServer + "';Initial Catalog='" + this.strDatabase + "';User Id='" + this.strUsername + "';Password='" + this.strPassword + "';" + DBOption;

                // In the OLE DB branch every value is placed inside single quotes and the options
                // follow the password's trailing semicolon with no further separator.
                return strConnectionString;
            }
        }

        /// <see cref="GeoOLEDB"/>
        internal override string ConnectionStringWithoutLogonCredentials(bool bNewDatabase)
        {
            // Check if all paramters are given
            this.Validate();

            if (!this.ForceUseOLEDB)
            {

                // Builds the same shape as ConnectionString but with a fixed run of asterisks as
                // the password, so the result can be shown or logged.
                SqlConnectionStringBuilder strConnectionString = new SqlConnectionStringBuilder();
                strConnectionString.DataSource = this.strServer;
                strConnectionString.InitialCatalog = this.strDatabase;
                strConnectionString.UserID = this.strUsername;
                strConnectionString.Password = "*******";

                strConnectionString.MultipleActiveResultSets = true;

                // Options are appended by the same rule as in ConnectionString, so the masked text
                // differs from the real one only in the credentials.
                return strConnectionString.ConnectionString + (String.IsNullOrEmpty(DBOption) ? "" : ";" + DBOption);
            }
            else
            {
                // Build the entire connection string
                String strConnectionString = "Provider=sqloledb" + this.strProviderExtension + ";Data Source='" + this.strServer + "';Initial Catalog='" + this.strDatabase + "';User Id='" + this.strUsername + "';Password=**********;" + DBOption;

                return strConnectionString;
            }
        }

        /// <summary>
        /// Reports which database kind this instance describes.
        /// </summary>
        internal override GeoOLEDB.GeoOLEDBType Type()
        {
            return GeoOLEDB.GeoOLEDBType.MSSQL;
        }

        /// <see cref="GeoOLEDB"/>
        internal override void DebugInformation()
        {
            // The outer check already covers all the inner ones; the password is written only as
            // asterisks.
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Type: MSSQL");
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Server: " + this.strServer);
                }

                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Database: " + this.strDatabase);
                }

                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Username: " + this.strUsername);
                }

                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Password: ******");
                }

                if (logger.IsDebugEnabled)
                {
                    logger.Debug("SchemaOwner: " + this.strSchemaOwner);
                }
            }
        }

        /// <summary>
        /// DBLogin and DBPassword return the stored values unchanged, including the literal
        /// "Integrated Security" username.
        /// </summary>
        internal override string DBLogin()
        {
            return this.strUsername;
        }

        internal override string DBPassword()
        {
            return this.strPassword;
        }

        /// <summary>
        /// True only when the exact text "ForceUseOLEDB=true" appears in the raw options; a
        /// lowercase or spaced variant leaves it false.
        /// </summary>
        internal bool ForceUseOLEDB
        {
            get
            {
                return this.strDBOption.IndexOf("ForceUseOLEDB=true") >= 0;
            }
        }
    }


    /// <summary>
    /// Oracle counterpart of the SQL Server class. It identifies the database by a TNS name instead
    /// of a server and database pair, and it can switch the current schema after the connection
    /// opens.
    /// </summary>
    public class GeoOLEDBOracle : GeoOLEDB
    {
        private string strTNS = "";
        private string strUsername = "";
        private string strPassword = "";
        private string strProviderExtension = "";
        private string strDBOption = "";
        /// <summary>
        /// When this is non-empty, PostOpenStatements returns a statement that makes this schema
        /// the session's current schema.
        /// </summary>
        private string strSchemaOwner = "";

        public GeoOLEDBOracle()
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor GeoOLEDBOracle()");
            }
        }


        public GeoOLEDBOracle(string pTNS)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor GeoOLEDBOracle(String TNS)");
            }
            this.strTNS = pTNS;
        }

        public GeoOLEDBOracle(string pTNS, string pUsername)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor GeoOLEDBOracle(String TNS,String pUsername)");
            }
            this.strTNS = pTNS;
            this.strUsername = pUsername;
        }

        public GeoOLEDBOracle(string pTNS, string pUsername, string pPassword)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor GeoOLEDBOracle(String TNS,String pUsername,String pPassword)");
            }
            this.strTNS = pTNS;
            this.strUsername = pUsername;
            this.strPassword = pPassword;
        }

        public GeoOLEDBOracle(string pTNS, string pUsername, string pPassword, string pProviderExtension)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor GeoOLEDBOracle(String TNS,String pUsername,String pPassword)");
            }
            this.strTNS = pTNS;
            this.strUsername = pUsername;
            this.strPassword = pPassword;
            this.strProviderExtension = pProviderExtension;
        }

        public GeoOLEDBOracle(string pTNS, string pUsername, string pPassword, string pProviderExtension, string pDBOption)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor GeoOLEDBOracle(String TNS,String pUsername,String pPassword,String pDBOption)");
            }
            this.strTNS = pTNS;
            this.strUsername = pUsername;
            this.strPassword = pPassword;
            this.strProviderExtension = pProviderExtension;
            this.strDBOption = pDBOption;
        }

        /// <summary>
        /// Only this constructor sets the schema owner; the other constructors leave it empty, so
        /// no statement runs after opening.
        /// </summary>
        public GeoOLEDBOracle(string pTNS, string pUsername, string pPassword, string pProviderExtension, string pDBOption, string pSchemaOwner)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor GeoOLEDBOracle(String TNS,String pUsername,String pPassword,String pDBOption)");
            }
            this.strTNS = pTNS;
            this.strUsername = pUsername;
            this.strPassword = pPassword;
            this.strProviderExtension = pProviderExtension;
            this.strDBOption = pDBOption;
            this.strSchemaOwner = pSchemaOwner;
        }

        /// <summary>
        /// Gets/Sets the DBOption 
        /// </summary>
        public string DBOption
        {
            // Unlike the SQL Server class, the Oracle options are returned and appended as stored,
            // with nothing stripped.
            get
            {
                return this.strDBOption;
            }
            set { this.strDBOption = value; }
        }

        /// <summary>
        /// Gets/Sets the Oracle Tns Name
        /// </summary>
        public string TNS
        {
            get { return this.strTNS; }
            set { this.strTNS = value; }
        }

        /// <summary>
        /// Gets/Sets the Oracle Username 
        /// </summary>
        public string Username
        {
            get { return this.strUsername; }
            set { this.strUsername = value; }
        }

        /// <summary>
        /// Gets/Sets the Oracle Password 
        /// </summary>
        public string Password
        {
            get { return this.strPassword; }
            set { this.strPassword = value; }
        }

        /// <see cref="GeoOLEDB"/>
        internal override void Validate(bool bNewDatabase)
        {
            // Checked in the order TNS, username, password; the first empty value decides which
            // exception is thrown.
            if (this.strTNS.Equals(""))
            {
                throw new GeoException(GeoException.A_TNS_REQIRED);
            }

            if (this.strUsername.Equals(""))
            {
                throw new GeoException(GeoException.A_USERNAME_REQIRED);
            }

            if (this.strPassword.Equals(""))
            {
                throw new GeoException(GeoException.A_PASSWORD_REQIRED);
            }
        }

        /// <see cref="GeoOLEDB"/>
        internal override string ConnectionString(bool bNewDatabase)
        {
            // Check if all paramters are given
            this.Validate();

            // Build the entire connection string
            String strConnectionString = "Provider=OraOLEDB.Oracle" + this.strProviderExtension + ";Data Source='" + this.strTNS + "';User Id='" + this.strUsername + "';Password='" + this.strPassword + "';" + this.strDBOption;

            // The options come straight after the password's closing semicolon, so they must be
            // complete "key=value;" pairs.
            return strConnectionString;
        }

        /// <see cref="GeoOLEDB"/>
        internal override string ConnectionStringWithoutLogonCredentials(bool bNewDatabase)
        {
            // Check if all paramters are given
            this.Validate();

            // Build the entire connection string
            String strConnectionString = "Provider=OraOLEDB.Oracle" + this.strProviderExtension + ";Data Source='" + this.strTNS + "';User Id='" + this.strUsername + "';Password=*********;" + this.strDBOption;

            // Same layout as ConnectionString, with asterisks in place of the password.
            return strConnectionString;
        }

        internal override GeoOLEDB.GeoOLEDBType Type()
        {
            return GeoOLEDB.GeoOLEDBType.ORACLE;
        }

        /// <see cref="GeoOLEDB"/>
        internal override void DebugInformation()
        {
            // Writes every setting except the password, which appears only as asterisks.
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Type: Oracle");
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("TNS: " + this.strTNS);
                }

                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Username: " + this.strUsername);
                }

                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Password: ******");
                }

                if (logger.IsDebugEnabled)
                {
                    logger.Debug("DBOption: " + this.strDBOption);
                }

                if (logger.IsDebugEnabled)
                {
                    logger.Debug("ProviderExtension: " + this.strProviderExtension);
                }

                if (logger.IsDebugEnabled)
                {
                    logger.Debug("SchemaOwner: " + this.strSchemaOwner);
                }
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

        /// <summary>
        /// A new list is built on every read, so callers may change it without affecting this
        /// object.
        /// </summary>
        internal override IList<string> PostOpenStatements
        {
            get
            {
                if (String.IsNullOrEmpty(this.strSchemaOwner))
                {
                    return new List<string>();
                }

                // With schema owner "APP", the list holds the single statement "ALTER SESSION SET
                // CURRENT_SCHEMA=APP".
                return new List<string> { "ALTER SESSION SET CURRENT_SCHEMA=" + this.strSchemaOwner };
            }
        }
    }

}
