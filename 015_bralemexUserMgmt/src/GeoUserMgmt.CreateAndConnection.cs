using System;
using System.Collections;
using System.Collections.Generic;
using Array = System.Array;
using System.Data.Common;
using log4net;

namespace bralemex.UserMgmt
{
    /// <summary>
    /// Entry class for user management
    /// </summary>
    public partial class GeoUserMgmt
    {
        /// <summary>
        /// creation method for filter queries. The new object is temporary (in database) and maybe deleted or renamed or converted to a persistent one.
        /// </summary>
        /// <param name="pName">Name of the filter query. For a valid XML-filter query the name must be identical to the Name of the filter query in the XML-file (attribute of the node "GeoFilterQuery").</param>
        /// <returns></returns>
        public GeoFilter CreateFilter(string pName, GeoFilterType pFilterType)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start CreateFilter"); }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Name: " + pName);
            }

            try
            {
                // CheckDBConnection sits inside the try and CloseDBConnection in finally. This
                // pairing is repeated in every public method, so the connection is closed again
                // after an exception, including a duplicate-name GeoException.
                CheckDBConnection();
                
                // Looks up the name across all filters whatever their type. A query filter and an
                // extent filter therefore cannot share a name.
                if (FindFilters_Internal(pName).Length > 0) throw new GeoException(GeoException.F_DUPLICATE_NAME_FOUND, pName);

                switch (pFilterType)
                {
                    case GeoFilterType.QueryFilter:
                        GeoQueryFilter objGeoQueryFilter = new GeoQueryFilter(this, pName);
                        if (logger.IsInfoEnabled) { logger.Info("End CreateFilter"); }
                        return objGeoQueryFilter;
                        
                    case GeoFilterType.ExtentFilter:
                        GeoExtentFilter objGeoExtentFilter = new GeoExtentFilter(this, pName);
                        if (logger.IsInfoEnabled) { logger.Info("End CreateFilter"); }
                        return objGeoExtentFilter;
                        
                    case GeoFilterType.SpatialFilter:
                        GeoSpatialFilter objSpatialFilter = new GeoSpatialFilter(this, pName);
                        if (logger.IsInfoEnabled) { logger.Info("End CreateFilter"); }
                        return objSpatialFilter;
                        
                    default:
                        // Any GeoFilterType value not handled above is rejected, and no filter
                        // object is created.
                        throw new GeoException(GeoException.F_UNKNOWN_FILTERTYPE, Convert.ToString(pFilterType.ToString()));
                }
            }
            finally
            {
                CloseDBConnection();
            }
        }

        /// <summary>
        /// creation method for datasources. The new object is temporary (in database) and maybe deleted or renamed or converted to a persistent one.
        /// </summary>
        /// <param name="pName">Name of the datasource.</param>
        /// <returns></returns>
        public GeoDataSourceSDE CreateDataSourceSDE(string pName, string pServer, string pInstance, string pDatabase, string pUsername, string pPassword, string pDataset)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start CreateDataSourceSDE"); }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Name: " + pName);
            }

            //check parameters for validity
            if (pName == null || pName.Equals("")) throw new GeoException(GeoException.DS_NAME_REQUIRED);

            // The name has already been checked without touching the database. Only the duplicate
            // lookup and the steps after it need the connection.
            try
            {
                CheckDBConnection();
                // Runs before the instance and username checks. An existing name is reported even
                // when those fields are missing as well.
                if (FindDataSources_Internal(pName).Length > 0) throw new GeoException(GeoException.DS_DUPLICATE_NAME_FOUND, pName);

                // Instance and username are required. Server, database, password and dataset may
                // be empty or null.
                if (pInstance == null || pInstance.Equals("")) throw new GeoException(GeoException.DS_INSTANCE_REQUIRED);
                if (pUsername == null || pUsername.Equals("")) throw new GeoException(GeoException.DS_USERNAME_REQUIRED);

                //create new object
                GeoDataSourceSDE objSDE = new GeoDataSourceSDE(this, pName);

                //set properties
                objSDE.Database = pDatabase;
                objSDE.Dataset = pDataset;
                objSDE.Instance = pInstance;
                objSDE.Password = pPassword;
                objSDE.Server = pServer;
                objSDE.Username = pUsername;

                if (logger.IsInfoEnabled) { logger.Info("End CreateDataSourceSDE"); }
                return objSDE;
            }
            finally
            {
                CloseDBConnection();
            }
        }


        /// <summary>
        /// creation method for datasources. The new object is temporary (in database) and maybe deleted or renamed or converted to a persistent one.
        /// </summary>
        /// <param name="pName">Name of the datasource.</param>
        /// <param name="pURL">JDBC-URL.</param>
        /// <param name="pUsername">Username for this JDBC.</param>
        /// <param name="pPassword">Password for this JDBC.</param>
        /// <returns></returns>
        public GeoDataSourceJDBC CreateDataSourceJDBC(string pName, string pURL, string pUsername, string pPassword)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start CreateDataSourceJDBC"); }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Name: " + pName);
            }

            //check parameters for validity
            if (pName == null || pName.Equals("")) throw new GeoException(GeoException.DS_NAME_REQUIRED);
            // Name and URL are both checked before the connection is opened. Username and password
            // are optional.
            if (pURL == null || pURL.Equals("")) throw new GeoException(GeoException.DS_URL_REQUIRED);

            try
            {
                CheckDBConnection();
                if (FindDataSources_Internal(pName).Length > 0) throw new GeoException(GeoException.DS_DUPLICATE_NAME_FOUND, pName);

                //create new object
                GeoDataSourceJDBC objJDBC = new GeoDataSourceJDBC(this, pName);
                objJDBC.URL = pURL;
                objJDBC.Password = pPassword;
                objJDBC.Username = pUsername;

                if (logger.IsInfoEnabled) { logger.Info("End CreateDataSourceJDBC"); }
                return objJDBC;
            }
            finally
            {
                CloseDBConnection();
            }
        }


        /// <summary>
        /// creation method for datasources. The new object is temporary (in database) and maybe deleted or renamed or converted to a persistent one.
        /// </summary>
        /// <param name="pName">Name of the datasource.</param>
        /// <param name="pPath">Path for the shapefile.</param>
        /// <returns></returns>
        public GeoDataSourceShape CreateDataSourceShape(string pName, string pPath)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start CreateDataSourceShape"); }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Name: " + pName);
            }

            //check parameters for validity
            if (pName == null || pName.Equals("")) throw new GeoException(GeoException.DS_NAME_REQUIRED);

            try
            {
                CheckDBConnection();
                if (FindDataSources_Internal(pName).Length > 0) throw new GeoException(GeoException.DS_DUPLICATE_NAME_FOUND, pName);
                // The duplicate check runs first, so a taken name is reported before a missing
                // path.
                if (pPath == null || pPath.Equals("")) throw new GeoException(GeoException.DS_PATH_REQUIRED);

                //create new object
                GeoDataSourceShape objGeoDataSourceShape = new GeoDataSourceShape(this, pName, pPath);

                if (logger.IsInfoEnabled) { logger.Info("End CreateDataSourceShape"); }
                return objGeoDataSourceShape;
            }
            finally
            {
                CloseDBConnection();
            }
        }


        /// <summary>
        /// creation method for datasources. The new object is temporary (in database) and maybe deleted or renamed or converted to a persistent one.
        /// </summary>
        /// <param name="pName">Name of the datasource.</param>
        /// <param name="pFile">File of the geodatabase.</param>
        /// <returns></returns>
        public GeoDataSourceFGDB CreateDataSourceFGDB(string pName, string pFile)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start CreateDataSourceFGDB"); }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Name: " + pName);
            }

            //check parameters for validity
            if (pName == null || pName.Equals("")) throw new GeoException(GeoException.DS_NAME_REQUIRED);

            try
            {
                CheckDBConnection();
                if (FindDataSources_Internal(pName).Length > 0) throw new GeoException(GeoException.DS_DUPLICATE_NAME_FOUND, pName);
                // A missing file is reported only after the name has proven unique.
                if (pFile == null || pFile.Equals("")) throw new GeoException(GeoException.DS_FILE_REQUIRED);

                //create new object
                GeoDataSourceFGDB objGeoDataSourceFGDB = new GeoDataSourceFGDB(this, pName, pFile);

                if (logger.IsInfoEnabled) { logger.Info("End CreateDataSourceFGDB"); }
                return objGeoDataSourceFGDB;
            }
            finally
            {
                CloseDBConnection();
            }
        }


        /// <summary>
        /// creation method for datasources. The new object is temporary (in database) and maybe deleted or renamed or converted to a persistent one.
        /// </summary>
        /// <param name="pName">Name of the datasource.</param>
        /// <param name="pFile">File of the geodatabase.</param>
        /// <returns></returns>
        public GeoDataSourcePGDB CreateDataSourcePGDB(string pName, string pFile, string pUsername, string pPassword, string pDataset)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start CreateDataSourceShape"); }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Name: " + pName);
            }

            //check parameters for validity
            if (pName == null || pName.Equals("")) throw new GeoException(GeoException.DS_NAME_REQUIRED);

            try
            {
                CheckDBConnection();
                // The name must be unique across all data sources, whatever their kind.
                if (FindDataSources_Internal(pName).Length > 0) throw new GeoException(GeoException.DS_DUPLICATE_NAME_FOUND, pName);
                if (pFile == null || pFile.Equals("")) throw new GeoException(GeoException.DS_FILE_REQUIRED);

                //create new object
                GeoDataSourcePGDB objGeoDataSourcePGDB = new GeoDataSourcePGDB(this, pName, pFile);

                objGeoDataSourcePGDB.Dataset = pDataset;
                objGeoDataSourcePGDB.Password = pPassword;
                objGeoDataSourcePGDB.Username = pUsername;

                if (logger.IsInfoEnabled) { logger.Info("End CreateDataSourceShape"); }
                return objGeoDataSourcePGDB;
            }
            finally
            {
                CloseDBConnection();
            }
        }

        /// <summary>
        /// creation method for applications. The new object is temporary (in database) and maybe deleted or renamed or converted to a persistent one.
        /// </summary>
        /// <param name="pName">Name of the application.</param>
        /// <returns></returns>
        public GeoApplication CreateApplication(string pName)
        {
            try
            {
                CheckDBConnection();
                // Passes an empty description, not null, when none is given.
                return CreateApplication_Internal(pName, "");
            }
            finally
            {
                CloseDBConnection();
            }
        }

        /// <summary>
        /// creation method for applications. The new object is temporary (in database) and maybe deleted or renamed or converted to a persistent one.
        /// </summary>
        /// <param name="pName">Name of the application.</param>
        /// <param name="pDescription">Description of the application.</param>
        /// <returns></returns>
        public GeoApplication CreateApplication(string pName, string pDescription)
        {
            try
            {
                CheckDBConnection();
                return CreateApplication_Internal(pName, pDescription);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        internal GeoApplication CreateApplication_Internal(string pName, string pDescription)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start CreateApplication"); }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Name: " + pName);
            }

            // Only one application may have this name. It is checked before the object is built,
            // so nothing is created for a duplicate.
            if (FindApplications_Internal(pName).Length > 0) throw new GeoException(GeoException.AP_DUPLICATE_NAME_FOUND, pName);

            GeoApplication objGeoApplication = new GeoApplication(this, pName);
            objGeoApplication.Description = pDescription;
            if (logger.IsInfoEnabled) { logger.Info("End CreateApplication"); }
            return objGeoApplication;
        }

        /// <summary>
        /// creation method for featureclasses. The new object is temporary (in database) and maybe deleted or renamed or converted to a persistent one.
        /// </summary>
        /// <param name="pName">Name of the featureclass.</param>
        /// <returns></returns>
        public GeoFeatureClass CreateFeatureClass(string pName, string pDescription, GeoDataSource pDataSource)
        {
            try
            {
                CheckDBConnection();
                return CreateFeatureClass_Internal(pName, pDescription, pDataSource);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        internal GeoFeatureClass CreateFeatureClass_Internal(string pName, string pDescription, GeoDataSource pDataSource)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start FeatureClass"); }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Name: " + pName);
            }

            // Checked first, because the duplicate lookup below uses pDataSource.GUID and
            // pDataSource.Name.
            if (pDataSource == null) throw new GeoException(GeoException.A_NULLREFERENCE, "GeoDataSource");

            try
            {
                // Unlike the other _Internal creators, this one opens and closes the connection
                // itself, so it also works when no caller has done so.
                CheckDBConnection();

                // Names only need to be unique within one data source. The same feature class name
                // may exist under another data source.
                if (FindFeatureClasses_Internal(pName, "", pDataSource.GUID).Length > 0) throw new GeoException(GeoException.FC_DUPLICATE_NAME_FOUND, pName, pDataSource.Name);

                GeoFeatureClass objGeoFeatureClass = new GeoFeatureClass(this, pName, pDescription, pDataSource);
                if (logger.IsInfoEnabled) { logger.Info("End FeatureClass"); }
                return objGeoFeatureClass;
            }
            finally
            {
                CloseDBConnection();
            }
        }

        /// <summary>
        /// creation method for application profiles. The new object is temporary (in database) and maybe deleted or renamed or converted to a persistent one.
        /// </summary>
        /// <param name="pName">Name of the application profile.</param>
        /// <param name="pDescription">Description of the application profile.</param>
        /// <returns></returns>
        public GeoApplicationProfile CreateApplicationProfile(string pName, string pDescription)
        {
            try
            {
                CheckDBConnection();
                return CreateApplicationProfile_Internal(pName, pDescription);
            }
            finally
            {
                CloseDBConnection();
            }
        }

        internal GeoApplicationProfile CreateApplicationProfile_Internal(string pName, string pDescription)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start CreateApplicationProfile"); }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Name: " + pName);
            }

            // Application profile names must be unique. A duplicate is rejected before any object
            // is created.
            if (FindApplicationProfiles_Internal2(pName).Length > 0) throw new GeoException(GeoException.APP_DUPLICATE_NAME, pName);

            GeoApplicationProfile objGeoApplicationProfile = new GeoApplicationProfile(this, pName, pDescription);
            if (logger.IsInfoEnabled) { logger.Info("End CreateApplicationProfile"); }
            return objGeoApplicationProfile;
        }

        /// <summary>
        /// creation method for tables.
        /// </summary>
        /// <param name="pName">Name of the table.</param>
        /// <param name="pDataSource"> Datasource for the table.</param>
        /// <returns></returns>
        public GeoTable CreateTable(string pName, string pDescription, GeoDataSource pDataSource)
        {
            if (logger.IsDebugEnabled) {
                logger.Debug("Start CreateTable");
            }
            
            try
            {
                CheckDBConnection();
                // The name is lowered before it is used, so both the duplicate search and the new
                // table use the lower-case form. "Roads" and "roads" therefore count as the same
                // table.
                return CreateTable_Internal(pName.ToLower(), pDescription, pDataSource);
            }
            finally
            {
                CloseDBConnection();
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("End CreateTable");
                }
            }
        }

        internal GeoTable CreateTable_Internal(string pName, string pDescription, GeoDataSource pDataSource)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start CreateTable_Internal"); }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Name: " + pName);
                logger.Debug("pDescription: " + pDescription);
                logger.Debug("pDataSource: " + (pDataSource == null ? "<NULL>" : pDataSource.GUID));
            }

            // Checked before the lookup below, which reads pDataSource.GUID.
            if (pDataSource == null) throw new GeoException(GeoException.A_NULLREFERENCE, "pDataSource");

            // Like feature classes, table names are unique per data source, not overall.
            if (FindTables_Internal(pName, "", pDataSource.GUID).Length > 0) throw new GeoException(GeoException.T_DUPLICATE_NAME_FOUND, pName, pDataSource.Name);
                
            GeoTable objGeoTable = new GeoTable(this, pName, pDescription, pDataSource);
            if (logger.IsInfoEnabled) { logger.Info("End CreateTable_Internal"); }
            return objGeoTable;
        }

        /// <summary>
        /// creation method for users. The new object is temporary (in database) and maybe deleted or renamed or converted to a persistent one.
        /// </summary>
        /// <param name="pName">Name of the user.</param>
        /// <param name="pLogin">Login of the user.</param>
        /// <param name="pPassword">Password of the user.</param>
        /// <returns></returns>
        public GeoUser CreateUser(string pName, string pLogin, string pPassword)
        {
            if (logger.IsDebugEnabled) 
            {
                logger.Debug("Start CreateUser");
            }
            
            try
            {
                CheckDBConnection();
                // Internal method without CheckDBConnection
                return CreateUser_Internal(pName, pLogin, pPassword);
            }
            finally
            {
                CloseDBConnection();
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("End CreateUser");
                }
            }
        }

        internal GeoUser CreateUser_Internal(string pName, string pLogin, string pPassword)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start CreateUser_Internal"); }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Name: " + pName);
                logger.Debug("Login: " + pLogin);
                // The password is never written to the log, even at debug level.
                logger.Debug("Password: **** ");
            }

            //find existing users
            GeoUser[] objGeoUsers = FindUsers_Internal("", pLogin, "");
            // Users must have unique logins. Two users may share a display name.
            if (objGeoUsers.Length > 0) throw new GeoException(GeoException.U_DUPLICATE_LOGIN_FOUND, pLogin);

            //create new object
            GeoUser objGeoUser = new GeoUser(this, pName, pLogin, pPassword);
            if (logger.IsInfoEnabled) { logger.Info("End CreateUser_Internal"); }
            return objGeoUser;
        }


        /// <summary>
        /// creation method for loggings. The new object is temporary (in database) and maybe deleted or renamed or converted to a persistent one.
        /// </summary>
        /// <param name="pUser">User the logging refers to.</param>
        /// <param name="pActionType">Type of the logged action.</param>
        /// <returns></returns>
        public GeoLogging CreateLogging(GeoUser pUser, GeoLoggingActionType pActionType, string pDescription, string pActionUser, DateTime pActionDate)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start CreateLogging");
            }

            try
            {
                CheckDBConnection();
                // Internal method without CheckDBConnection
                return CreateLogging_Internal(pUser, pActionType, pDescription, pActionUser, pActionDate);
            }
            finally
            {
                CloseDBConnection();
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("End CreateLogging");
                }
            }
        }

        internal GeoLogging CreateLogging_Internal(GeoUser pUser, GeoLoggingActionType pActionType, string pDescription, string pActionUser, DateTime pActionDate)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start CreateLogging_Internal"); }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("User: " + pUser.GUID);
                logger.Debug("ActionType: " + pActionType.ToString());
                logger.Debug("Description: " + pDescription);
                logger.Debug("ActionUser: " + pActionUser);
                logger.Debug("ActionDate: " + pActionDate.ToString());
            }

            //create new object
            GeoLogging objGeoLogging = new GeoLogging(this, pUser, pActionType, pDescription, pActionUser, pActionDate);
            if (logger.IsInfoEnabled) { logger.Info("End CreateLogging_Internal"); }
            return objGeoLogging;
        }

        /// <summary>
		/// Validate Database. return true if nothing wrong is detected.
		/// </summary>
		/// <returns></returns>
		internal bool DBValidate()
        {
            bool retValue = true;
            if (logger.IsInfoEnabled) { logger.Info("Start DBValidate"); }

            // Grouppen
            if (logger.IsInfoEnabled) { logger.Info("Start DBValidate.GeoGroups"); }

			if (logger.IsInfoEnabled) { logger.Info("End DBValidate.GeoGroups"); }

            // User
            if (logger.IsInfoEnabled) { logger.Info("Start DBValidate.GeoUsers"); }

			if (logger.IsInfoEnabled) { logger.Info("End DBValidate.GeoUsers"); }

            // Filter
            if (logger.IsInfoEnabled) { logger.Info("Start DBValidate.GeoFilter"); }

			if (logger.IsInfoEnabled) { logger.Info("End DBValidate.GeoFilter"); }

            if (logger.IsInfoEnabled) { logger.Info("Start DBValidate.GeoProject"); }
            

            // Maps 
            if (logger.IsInfoEnabled) { logger.Info("Start DBValidate.GeoMap"); }

            // PrintTexte
            if (logger.IsInfoEnabled) { logger.Info("Start DBValidate.GeoPrintProfile"); }

			if (logger.IsInfoEnabled) { logger.Info("End DBValidate.GeoPrintProfile"); }

            // DataSources
            if (logger.IsInfoEnabled) { logger.Info("Start DBValidate.GeoDataSource"); }

			if (logger.IsInfoEnabled) { logger.Info("End DBValidate.GeoDataSource"); }

            // FeatureClasses
            if (logger.IsInfoEnabled) { logger.Info("Start DBValidate.GeoFeatureClass"); }

			if (logger.IsInfoEnabled) { logger.Info("End DBValidate.GeoFeatureClass"); }

			// Tabellen
			if (logger.IsInfoEnabled) { logger.Info("Start DBValidate.GeoTables"); }

			if (logger.IsInfoEnabled) { logger.Info("End DBValidate.GeoTemplates"); }

            if (logger.IsInfoEnabled) { logger.Info("End DBValidate"); }
            return retValue;
        }

        /// <summary>
        /// saves all changes since the last save or the instantiation of the GeoProject
        /// </summary>
        public void Save()
        {
            if (logger.IsInfoEnabled) { logger.Info("Start Save"); }

            try
            {
                // Inside the try, so a failed connection check still reaches the forced close in
                // finally.
                CheckDBConnection();
                Save_Internal("");
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // A forced close, unlike the plain CloseDBConnection the create methods use. It
                // runs after success and after failure.
                CloseDBConnection(true);
            }
        }

        private void Save_Internal(string strDatabase)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start Save_Internal"); }
            
            // The commit runs before the flag is cleared. If the commit throws, bDataChanged stays
            // set and the changes still count as unsaved.
            GeoConnector.CommitTransaction() ;
            bDataChanged = false;
            
            if (logger.IsInfoEnabled) { logger.Info("End Save_Internal"); }
            
        }

        /// <summary>
        /// undo all unsaved changes to the database
        /// </summary>
        /// <returns></returns>
        public bool Reset()
        {
            // The flag is cleared before the rollback, so it is false even if RollbackTransaction
            // throws.
            bDataChanged = false;
            this.GeoConnector.RollbackTransaction();
            return true;
        }


        private bool bContainsWildCard(string pString)
        {
            // '%', '*' and '?' all count as wildcards here, which matches what wildcmp accepts.
            return (
                pString.IndexOf(@"%") >= 0 ||
                pString.IndexOf(@"*") >= 0 ||
                pString.IndexOf(@"?") >= 0);
        }

        /// <summary>
        /// Matches s against pattern, where '*' or '%' stands for any run of characters, including
        /// none, and '?' stands for exactly one. Example: "ab*d" against "abcxd" is true, "a?"
        /// against "abc" is false, and "abc*" against "abc" is true.
        /// </summary>
        public static bool wildcmp(string pattern, string s)
        {
            // '%' is turned into '*' first, so the two act as the same wildcard in everything
            // below.
            if (pattern.IndexOf("%") > -1) {
                pattern = pattern.Replace('%','*');
            }
            // Both strings are lowered with the current culture when the static flag is off. This
            // happens after the '%' replacement, which the lowering does not change.
            if (!bWildCmpCaseSensitive)
            {
                pattern = pattern.ToLower();
                s = s.ToLower();
            }

            // If no character from Wildcards is in the pattern, it is compared as plain text.
            if (pattern.IndexOfAny(Wildcards) != -1)
            {
                int patternOffset = 0, sOffset = 0;
                // Compares character by character up to the first star, so there is nothing to
                // backtrack to yet. A mismatch here is final.
                for (; sOffset < s.Length && patternOffset < pattern.Length && pattern[patternOffset] != '*'; sOffset++, patternOffset++)
                {
                    if (pattern[patternOffset] != s[sOffset] && pattern[patternOffset] != '?')
                    {
                        return false;
                    }
                }
                // The pattern ran out before any star was reached, so it matched only if s has
                // exactly the same length. "a?" against "abc" stops here with false.
                if (patternOffset == pattern.Length)
                {
                    return s.Length == pattern.Length;
                }

                int nextPatternOffset = 0, newSOffset = 0;
                while (sOffset < s.Length)
                {
                    // A star is taken as matching nothing at first. The position after it and the
                    // next start position in s are remembered, so the text after the star can be
                    // retried from there on a later mismatch.
                    if (patternOffset < pattern.Length && pattern[patternOffset] == '*')
                    {
                        // A star at the end of the pattern matches whatever is left of s, so the
                        // result is decided here.
                        if (++patternOffset >= pattern.Length)
                        {
                            return true;
                        }

                        nextPatternOffset = patternOffset;
                        newSOffset = sOffset + 1;
                    }
                    else if (
                            (patternOffset < pattern.Length) && 
                            (pattern[patternOffset] == s[sOffset] || pattern[patternOffset] == '?'))
                    {
                            patternOffset++;
                            sOffset++;
                    }
                    else
                    {
                        // On a mismatch, go back to just after the last star and let that star
                        // take one more character of s. Only the last star is retried, and that is
                        // enough. For "ab*d" against "abcxd", 'd' fails at 'c' and at 'x', then
                        // matches at index 4.
                        patternOffset = nextPatternOffset;
                        sOffset = newSOffset++;
                    }
                }
                // Once s is used up, any stars left in the pattern match nothing. Any other
                // character left over means no match.
                while (patternOffset < pattern.Length && pattern[patternOffset] == '*')
                {
                    patternOffset++;
                }
                return patternOffset >= pattern.Length;
            }
            else
            {
                // Plain string equality. After lowering above, this is case-insensitive unless
                // bWildCmpCaseSensitive is set.
                return (s == pattern);
            }
        }


        public void Dispose()
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start Dispose");
            }

            // The connection is force-closed before the connector itself is disposed.
            if (this.GeoConnector != null)
            {
                this.GeoConnector.CloseDBConnection(true);
            }

            Dispose(true);
            // The connector is already released, so the finalizer does not need to run.
            GC.SuppressFinalize(this);

            if (logger.IsDebugEnabled)
            {
                logger.Debug("End Dispose");
            }
        }

        internal void CheckDBConnection()
        {
            // With no connector, nothing is checked and callers go on without a connection. The
            // two close methods below do nothing in that case too.
            if (this.GeoConnector != null)
            {
                this.GeoConnector.CheckDBConnection();
            }
        }

        internal void CloseDBConnection()
        {
            if (this.GeoConnector != null)
            {
                this.GeoConnector.CloseDBConnection();
            }
        }

        internal void CloseDBConnection(bool bForceClosingConnection)
        {
            if (this.GeoConnector != null)
            {
                // Passes the force flag on to the connector. Save and Dispose use this form.
                this.GeoConnector.CloseDBConnection(bForceClosingConnection);
            }
        }

		protected virtual void Dispose(bool disposing)
		{
			if(disposing)
			{
				this.GeoConnector.Dispose();
			}
		}
		
		~GeoUserMgmt()
		{
			// Passing false skips GeoConnector.Dispose. During finalization the connector may
			// already have been finalized.
			Dispose(false);
		}


        /// <summary>
		/// returns an array of GeoGroup objects that are in the array pGroups or is their parent group 
		/// </summary>
		/// <param name="pGroups"></param>
		/// <returns></returns>
		private GeoGroup[] GetAllParentGroups(GeoGroup[] pGroups)
		{
			// Returns the given groups plus all of their ancestors, each GUID once. The result
			// comes from Hashtable order, so callers must not rely on its order.
			if (logger.IsDebugEnabled) { logger.Debug("Start GetAllParentGroups"); }
			// Temporary hash, Key is GroupGUID, Value is the group
			Hashtable objTempGroups = new Hashtable(pGroups.Length);
			//For each GeoGroup in the List
			foreach (GeoGroup objGroup in pGroups)
			{
				//if the group is not in the Temporary hash then process it else do nothing
				if (!objTempGroups.ContainsKey(objGroup.GUID))
				{
					if (logger.IsDebugEnabled) {logger.Debug("added Group " + objGroup.GUID + " to Array");}
					//add the group to the Temporary hash
					objTempGroups.Add(objGroup.GUID,objGroup);
					//get the parent group and then its parent recoursivly
					for (GeoGroup objParent=objGroup.ParentGroup_Internal ; objParent != null ; objParent=objParent.ParentGroup_Internal) {
						if (!objTempGroups.ContainsKey(objParent.GUID)) {
							//if the parent group is not in the Temporary hash add it
							objTempGroups.Add(objParent.GUID,objParent);
						}
					}
				} else {
					if (logger.IsDebugEnabled) {logger.Debug("Group " + objGroup.GUID + " already in Array");};
				}
			}
			//Write all groups from the Temporary hash into an one-dimensional array of GeoGroups
			GeoGroup[] objResult = new GeoGroup[objTempGroups.Count];
			objTempGroups.Values.CopyTo(objResult,0);
			//return the array
			if (logger.IsDebugEnabled) {logger.Debug("End GetAllParentGroups->" + objResult.Length + " Groups");}
			return objResult;
		}


        /// <summary>
        /// Returns the permission for all templates using all groups, bielding the restictions into an one dimensional aggregated array.
        /// Access is only denied, if all groups, therefore a parent too, have defined denying restictions for the template. 
        /// Groups, which does not set a "deny"-token, are unknown to the result as irrelevant.
        /// </summary>
        /// <param name="pGeoGroups">an array of groups</param>
        /// <param name="bDeniedOnly">TRUE returns only denied tokens</param>
        /// <returns>An array of gathered permissions from all relevant groups.</returns>
        public IGeoTemplatePermission[] GetTemplatePermissions(GeoGroup[] pGeoGroups, bool bDeniedOnly)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start GetGeoTemplatePermission:GeoMap:bDeniedOnly");
            }

            try
            {
                CheckDBConnection();
                // A null map means templates are not filtered by map: every template is evaluated.
                return GetTemplatePermissions_Internal(null, pGeoGroups, bDeniedOnly);
            }
            finally
            {
                CloseDBConnection();
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("End GetGeoTemplatePermission:GeoMap:bDeniedOnly");
                }
            }
        }

        /// <summary>
        /// Returns the permission for all templates using all groups, bielding the restictions into an one dimensional aggregated array.
        /// Access is only denied, if all groups, therefore a parent too, have defined denying restictions for the template. 
        /// Groups, which does not set a "deny"-token, are unknown to the result as irrelevant.
        /// </summary>
        /// <param name="pGeoGroups">an array of groups</param>
        /// <returns>An array of gathered permissions from all relevant groups.</returns>
        public IGeoTemplatePermission[] GetTemplatePermissions(GeoGroup[] pGeoGroups)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start GetGeoTemplatePermission:GeoMap");
            }

            try
            {
                CheckDBConnection();

                return GetTemplatePermissions_Internal(null, pGeoGroups, false);
            }
            finally
            {
                CloseDBConnection();
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("End GetGeoTemplatePermission:GeoMap");
                }
            }
        }

        /// <summary>
        /// Result as above, but restricted to one GeoMap.
        /// </summary>
        /// <param name="pGeoMap">the only interested map</param>
        /// <param name="pGeoGroups">an array of pGeoGroups</param>
        /// <param name="bDeniedOnly">TRUE returns only denied tokens</param>
        /// <returns>>An array of gathered permissions from all relevant groups for the given map</returns>
        public IGeoTemplatePermission[] GetTemplatePermissions(GeoMap pGeoMap, GeoGroup[] pGeoGroups, bool bDeniedOnly)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start GetGeoTemplatePermission:GeoMap:bDeniedOnly");
            }

            try
            {
                CheckDBConnection();
                return GetTemplatePermissions_Internal(pGeoMap, pGeoGroups, bDeniedOnly);
            }
            finally
            {
                CloseDBConnection();
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("End GetGeoTemplatePermission:GeoMap:bDeniedOnly");
                }
            }
        }

        /// <summary>
        /// Result as above, but restricted to one GeoMap.
        /// </summary>
        /// <param name="pGeoMap">the only interested map</param>
        /// <param name="pGeoGroups">an array of pGeoGroups</param>
        /// <returns>Result as above, but restricted to one GeoMap.</returns>
        public IGeoTemplatePermission[] GetTemplatePermissions(GeoMap pGeoMap, GeoGroup[] pGeoGroups)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start GetGeoTemplatePermission:GeoMap");
            }

            try
            {
                CheckDBConnection();

                return GetTemplatePermissions_Internal(pGeoMap, pGeoGroups, false);
            }
            finally
            {
                CloseDBConnection();
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("End GetGeoTemplatePermission:GeoMap");
                }
            }
        }

        /// <summary>
        /// Result as above and with check wether the connection to the database is established.
        /// </summary>
        /// <param name="pGeoMap">the only interested map</param>
        /// <param name="pGeoGroups">an array of pGeoGroups</param>
        /// <param name="bDeniedOnly">TRUE returns only denied tokens</param>
        /// <returns></returns>
        internal IGeoTemplatePermission[] GetTemplatePermissions_Internal(GeoMap pGeoMap, GeoGroup[] pGeoGroups, bool bDeniedOnly)
        {
            try
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Start GetTemplatePermissions_Internal");
                }

                // Checked again here because internal callers can reach this without going through
                // the public overloads. GetAllParentGroups would fail on a null array.
                if (pGeoGroups == null || pGeoGroups.Length == 0) throw new GeoException(GeoException.A_GROUP_NULL_OR_EMPTY);

                //all parent groups for a subgroup too
                pGeoGroups = GetAllParentGroups(pGeoGroups);

                GeoTemplate[] objTemplates = FindTemplates_Internal("", default(GeoTemplateType));

                ArrayList objResult = new ArrayList(objTemplates.Length);
                
                foreach (GeoTemplate objTemp in objTemplates)
                {
                    // Only groups that have a permission entry for the template take part. Their
                    // DenyAccess values are ANDed together. If no group has an entry, bDeny stays
                    // false and the template counts as allowed.
                    bool bFirst = true;
                    bool bDeny = false;
                    //Gather all template permissions from all groups. 
                    //If one group don't define restrictions for the template, this would not assumed to deny all users from this  
                    for (int j = 0; j < pGeoGroups.Length; j++)
                    {
                        if (objTemp.hasPermission_Internal(pGeoGroups[j]))
                        {
                            if (bFirst)
                            {
                                bDeny = objTemp.Permission_Internal(pGeoGroups[j]).DenyAccess;
                                bFirst = false;
                            }
                            else
                            {
                                // One allowing group is enough to lift a deny. Example: A denies
                                // and B denies gives deny; A denies and B allows gives allow; A
                                // denies and C has no entry gives deny.
                                bDeny = (bDeny && objTemp.Permission_Internal(pGeoGroups[j]).DenyAccess);
                            }
                        }
                    }
                    // The same as "!bDeniedOnly || bDeny". With bDeniedOnly set, only denied
                    // templates come back; without it, every template comes back with its deny
                    // flag.
                    if (!bDeniedOnly || bDeniedOnly & bDeny)
                    {
                        if (pGeoMap == null)
                        {
                            objResult.Add(new GeoTemplatePermission(this, objTemp.GUID, "", "", bDeny));
                        }
                        else
                        {
                            //match map
                            if (objTemp.hasMap_Internal(pGeoMap))
                            {
                                objResult.Add(new GeoTemplatePermission(this, objTemp.GUID, "", "", bDeny));
                            }
                            else if (objTemp.Maps_Internal.Length == 0)
                            {
                                objResult.Add(new GeoTemplatePermission(this, objTemp.GUID, "", "", bDeny));
                            }
                        }
                    }
                }

                IGeoTemplatePermission[] objResultArray = new IGeoTemplatePermission[objResult.Count];
                objResult.CopyTo(objResultArray);
                
                return objResultArray;
            }
            finally
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("End GetTemplatePermissions_Internal");
                }
            }
        }

        /// <summary>
        /// Returns the permission for one specific template using all groups, builds the restictions into an one-dimensional aggregated array.
        /// Access is only denied, if all groups, therefore a parent to, have defined denying restictions for the template. 
        /// Groups, which does not set a "deny"-token, are unknown to the result as irrelevant.
        /// </summary>
        /// <param name="pGeoTemplate">the only interested template</param>
        /// <param name="pGeoGroups">an array of <see cref="GeoGroup"/> objects</param>
        /// <returns></returns>
        public IGeoTemplatePermission GetTemplatePermission(GeoTemplate pGeoTemplate, GeoGroup[] pGeoGroups)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start GetGeoTemplatePermission");
            }

            // The template is checked before the connection is opened, so a null template never
            // opens one.
            if (pGeoTemplate == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "pTemplate"); }

            try
            {
                CheckDBConnection();
                return GetTemplatePermission_Internal(pGeoTemplate, pGeoGroups);
            }
            finally
            {
                CloseDBConnection();
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("End GetGeoTemplatePermission");
                }
            }
        }


        /// <summary>
        /// Returns the permission for one specific template using all groups, builds the restictions into an one-dimensional aggregated array.
        /// Access is only denied, if all groups, therefore a parent too, have defined denying restictions for the template. 
        /// Groups, which does not set a "deny"-token, are unknown to the result as irrelevant.
        /// </summary>
        /// <param name="pGeoTemplate">the only interested template</param>
        /// <param name="pGeoGroups">an array of <see cref="GeoGroup"/> objects</param>
        /// <returns></returns>
        internal IGeoTemplatePermission GetTemplatePermission_Internal(GeoTemplate pGeoTemplate, GeoGroup[] pGeoGroups)
        {
            try
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("Start GetGeoTemplatePermission_Internal");
                }


                // A null or empty group array is rejected instead of being treated as allowing
                // everything.
                if (pGeoGroups == null || pGeoGroups.Length == 0) throw new GeoException(GeoException.A_GROUP_NULL_OR_EMPTY);

                //all parent groups for a subgroup too
                pGeoGroups = GetAllParentGroups(pGeoGroups);

                // Same aggregation as GetTemplatePermissions_Internal, for one template. No
                // matching entry in any group gives an allowing permission, not a deny.
                bool bFirst = true;
                bool bDeny = false;
                //Gather all template permissions from all groups. 
                //If one group don't define restrictions for the template, this would not assumed to deny all users from this  
                for (int j = 0; j < pGeoGroups.Length; j++)
                {
                    if (pGeoTemplate.hasPermission_Internal(pGeoGroups[j]))
                    {
                        if (bFirst)
                        {
                            bDeny = pGeoTemplate.Permission_Internal(pGeoGroups[j]).DenyAccess;
                            bFirst = false;
                        }
                        else
                            bDeny = (bDeny && pGeoTemplate.Permission_Internal(pGeoGroups[j]).DenyAccess);
                    }
                }

                return new GeoTemplatePermission(this, pGeoTemplate.GUID, "", "", bDeny);
            }
            finally
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("End GetGeoTemplatePermission_Internal");
                }
            }
        }

        /// <summary>
        /// Returns the permission for one specific layer using all groups.
        /// </summary>
        /// <param name="pGeoLayer">the only interested layer</param>
        /// <param name="pGeoGroups">an array of <see cref="GeoGroup"/> objects</param>
        /// <returns></returns>
        public IGeoLayerPermission GetLayerPermission(GeoLayer pGeoLayer, GeoGroup[] pGeoGroups)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start GetGeoTemplatePermission");
            }

            // The layer is checked before the connection is opened. The groups are checked later,
            // inside the internal method.
            if (pGeoLayer == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoLayer"); }

            try
            {
                CheckDBConnection();
                return GetLayerPermission_Internal(pGeoLayer, pGeoGroups);
            }
            finally
            {
                CloseDBConnection();
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("End GetGeoTemplatePermission");
                }
            }
        }

    }
}
