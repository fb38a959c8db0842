namespace bralemex.UserMgmt
{
    using log4net;
    using log4net.Config;
    using System;
    using System.Collections;

    /// <summary>
    /// This class represents a print profile of a project
    /// This class is used to store print profile settings 
    /// </summary>
    public class GeoPrintProfile : GeoObject
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(GeoPrintProfile));

        private string strName = "";
        private string strNameOrig = "";
        private string strDescription = "";
        private string strDescriptionOrig = "";

        /// <summary>
        /// True for a newly created profile and false for one built from database values.
        /// </summary>
        internal bool bPropertiesLoaded;

        #region SQL Strings "GeoPrintProfile.DBSchema"
        /// <summary>
        /// Table and column names shared with the data connector. Changing them changes the schema
        /// this class expects.
        /// </summary>
        internal static string sqlDescription = "DESCRIPTION";
        internal static string sqlName = "NAME";
        internal static string sqlTable = "UM_PRINTPROFILE";
        internal static string sqlTableProperty = "UM_PROPERTY";
        internal static string sqlKey = "PROPERTY_KEY";
        internal static string sqlValue = "PROPERTY_VALUE";
        internal static string sqlPrintProfileID = "PRINTPROFILE_ID";
        #endregion

        /// <summary>
        /// Creates a new profile and writes it at once. The name must be non-empty, and the
        /// description may be anything. This constructor does not query for an existing profile
        /// with the same name.
        /// </summary>
        internal GeoPrintProfile(GeoUserMgmt pUserMgmt, string pName, string pDescription)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor");
            }

            if (pUserMgmt == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "UserManagement");
            }

            if (pName == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "Name");
            }

            if (pName.Equals(""))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "Name");
            }

            // Moving from Initiated to Changed makes DBWrite see a pending save. The Orig fields
            // stay empty until DBWrite copies the saved values.
            this.State = GeoObjectState.Initiated;
            this.bPropertiesLoaded = true;

            this.mUserMgmt = pUserMgmt;
            this.strName = pName;
            this.strDescription = pDescription;
            this.strGUID = GeoObject.NewGUID();

            this.State = GeoObjectState.Changed;
            this.DBWrite();

            if (logger.IsInfoEnabled)
            {
                logger.Info("End Constructor");
            }
        }

        /// <summary>
        /// Builds a profile from stored values without validation or a write. The Orig fields
        /// mirror the current values and the state ends as Loaded.
        /// </summary>
        internal GeoPrintProfile(GeoUserMgmt pUserMgmt, string pGUID, string pName, string pDescription)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor:GUID");
            }

            if (pUserMgmt == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "UserManagement");
            }

            this.State = GeoObjectState.Initiated;
            this.bPropertiesLoaded = false;

            this.mUserMgmt = pUserMgmt;
            this.strName = pName;
            this.strNameOrig = pName;
            this.strDescription = pDescription;
            this.strDescriptionOrig = pDescription;

            this.strGUID = pGUID;

            this.State = GeoObjectState.Loaded;

            if (logger.IsInfoEnabled)
            {
                logger.Info("End Constructor:GUID");
            }
        }

        /// <summary>
        /// Sets/Gets the name of the print profile.
        /// </summary>
        public string Name
        {
            get { return this.strName; }
            set
            {
                if ((value == null) || (value.Equals("")))
                {
                    throw new GeoException(GeoException.A_NULLREFERENCE, "Name");
                }

                // An unchanged name skips the duplicate lookup. Any profile found under the new
                // name rejects it before the field changes, and an accepted name is written
                // immediately.
                if (!this.strName.Equals(value))
                {
                    if (this.mUserMgmt.GeoConnector.FindGeoPrintProfiles(value, "", "").Count > 0)
                    {
                        throw new GeoException(GeoException.PP_DUPLICATE_NAME_FOUND, value);
                    }
                    this.strName = value;
                    this.State = GeoObjectState.Changed;
                    this.DBWrite();
                }
            }
        }

        /// <summary>
        /// Sets/Gets the description of the print profile.
        /// </summary>
        public string Description
        {
            get { return this.strDescription; }
            set
            {
                // Uses != so null descriptions compare without throwing. Each real change is
                // written immediately.
                if (this.strDescription != value)
                {
                    this.strDescription = value;
                    this.State = GeoObjectState.Changed;
                    this.DBWrite();
                }
            }
        }

        /// <summary>
        /// Gets original name of print profile from database
        /// </summary>
        internal string NameOrig
        {
            get
            {
                return this.strNameOrig;
            }
        }

        /// <summary>
        /// Gets original description of print profile from database
        /// </summary>
        internal string DescriptionOrig
        {
            get
            {
                return this.strDescriptionOrig;
            }
        }

        /// <summary>
        /// This method deletes a property of the print profile.
        /// </summary>
        /// <param name="pKey">Name (unique key) of the property</param>
        public void DeleteProperty(string pKey)
        {
            // Opens the connection, runs the internal variant, and closes in finally, even when
            // the call throws.
            try
            {
                this.mUserMgmt.CheckDBConnection();
                this.DeleteProperty_Internal(pKey);
            }
            finally
            {
                this.mUserMgmt.CloseDBConnection();
            }
        }

        internal void DeleteProperty_Internal(string pKey)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start DeleteProperty");
            }

            if (logger.IsDebugEnabled)
            {
                logger.Debug("Key: " + pKey);
            }

            if ((pKey == null) || (pKey.Equals("")))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "pKey");
            }

            // Check if the property exits
            if (this.mUserMgmt.GeoConnector.FindGeoProperties(this, pKey).Count == 0)
            {
                throw new GeoException(GeoException.PP_PROPERTY_NOT_FOUND, pKey);
            }

            if (!this.mUserMgmt.bDataChanged)
            {
                this.mUserMgmt.bDataChanged = true;
            }

            this.mUserMgmt.GeoConnector.DeleteProperty(this.GUID, pKey);

            if (logger.IsInfoEnabled)
            {
                logger.Info("End GetProperty");
            }
        }

        /// <summary>
        /// This method returns a HashTable in which all properties of the print profile are stored.
        /// With a HashTable the hey of a dataset is an unique text. The key points to the value of
        /// the property.
        /// </summary>
        /// <returns>HashTable with all properties</returns>
        public Hashtable GetProperties()
        {
            try
            {
                this.mUserMgmt.CheckDBConnection();
                return this.GetProperties_Internal();
            }
            finally
            {
                this.mUserMgmt.CloseDBConnection();
            }
        }

        internal Hashtable GetProperties_Internal()
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start GetProperties");
            }

            // Call the dataconnector to get all properties
            Hashtable HT = this.mUserMgmt.GeoConnector.FindGeoProperties(this, "");

            if (logger.IsInfoEnabled)
            {
                logger.Info("End GetProperties");
            }

            return HT;
        }

        /// <summary>
        /// This method returns the property value for the unique property name (key). With a property
        /// a user can configure the application behaviour for a project. For example there are
        /// properties that determines the background color of a view ("BackgroundColor") etc.
        /// </summary>
        /// <param name="pKey">Name (unique key) of the property</param>
        /// <returns>Value of the property.</returns>
        public string GetProperty(string pKey)
        {
            try
            {
                this.mUserMgmt.CheckDBConnection();
                return this.GetProperty_Internal(pKey);
            }
            finally
            {
                this.mUserMgmt.CloseDBConnection();
            }
        }

        internal string GetProperty_Internal(string pKey)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start GetProperty");
            }

            if (logger.IsDebugEnabled)
            {
                logger.Debug("Key: " + pKey);
            }

            // A null or empty key is rejected before any database lookup.
            if ((pKey == null) || (pKey.Equals("")))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "pKey");
            }

            // Find all properties that matches with the given key
            Hashtable properties = this.mUserMgmt.GeoConnector.FindGeoProperties(this, pKey);

            if (properties.Count == 0)
            {
                throw new GeoException(GeoException.PP_PROPERTY_NOT_FOUND, pKey);
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End GetProperty");
            }

            return (string)properties[pKey];
        }

        /// <summary>
        /// Sets the property value for the unique property name (key).
        /// </summary>
        /// <param name="pKey">Unique key for the property</param>
        /// <param name="pValue">Value of the property</param>
        public void SetProperty(string pKey, string pValue)
        {
            try
            {
                this.mUserMgmt.CheckDBConnection();
                this.SetProperty_Internal(pKey, pValue);
            }
            finally
            {
                this.mUserMgmt.CloseDBConnection();
            }
        }

        internal void SetProperty_Internal(string pKey, string pValue)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start SetProperty");
            }

            if (logger.IsDebugEnabled)
            {
                logger.Debug("Key: " + pKey);
            }

            if (logger.IsDebugEnabled)
            {
                logger.Debug("Value: " + pValue);
            }

            if ((pKey == null) || (pKey.Equals("")))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "pKey");
            }

            // A null value is stored as an empty string.
            if (pValue == null)
            {
                pValue = "";
            }



            // Find all properties that matches with the given key
            Hashtable properties = this.mUserMgmt.GeoConnector.FindGeoProperties(this, pKey);

            // Inserting a new key does not set bDataChanged. Only an update with a different value
            // does.
            if (properties.Count == 0)
            {
                this.mUserMgmt.GeoConnector.InsertProperty(this.GUID, pKey, pValue);
            }
            else
            {
                // An unchanged value causes no database write.
                if (!pValue.Equals((string)properties[pKey]))
                {
                    if (!this.mUserMgmt.bDataChanged)
                    {
                        this.mUserMgmt.bDataChanged = true;
                    }

                    this.mUserMgmt.GeoConnector.UpdateProperty(this.GUID, pKey, pValue);
                }
            }
            if (logger.IsInfoEnabled)
            {
                logger.Info("End SetProperty");
            }
        }

        /// <summary>
        /// Validates the object on the database.
        /// It checks if the name is not used twice
        /// </summary>
        /// <returns>True if validation was successfull (no duplicate exist)</returns>
        internal bool DBValidate()
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start DBValidate");
            }

            // Search the independend columns and check if there
            // are objects with the same data
            GeoPrintProfile[] foundObjects = this.mUserMgmt.FindPrintProfiles_Internal(this.strName, "");

            int i;
            for (i = 0; i < foundObjects.Length; i++)
            {
                if (foundObjects[i].GUID != this.GUID)
                {
                    if (GeoObject.ContainsWildCards(this.strName))
                    {
                        if (this.strName.Equals(foundObjects[i].Name))
                        {
                            throw new GeoException(GeoException.PP_DUPLICATE_NAME_FOUND, this.strName);
                        }
                    }
                    else
                    {
                        throw new GeoException(GeoException.PP_DUPLICATE_NAME_FOUND, this.strName);
                    }
                }
            }

            // Always returns true on completion. A conflict is reported only by the exception.
            bool bValidate = true;

            if (logger.IsInfoEnabled)
            {
                logger.Info("End DBValidate");
            }

            return bValidate;
        }

        internal bool DBWrite()
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start DBWrite");
            }

            // Saves only when IsSaveNecessary. After a save, the Orig fields take the current
            // values and the state becomes Saved.
            if (this.IsSaveNecessary)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("Start DBWrite.Save");
                }

                this.mUserMgmt.GeoConnector.Save(this);

                this.strNameOrig = this.Name;
                this.strDescriptionOrig = this.Description;

                this.State = GeoObjectState.Saved;

                if (logger.IsInfoEnabled)
                {
                    logger.Info("End DBWrite.Save");
                }
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End DBWrite");
            }

            return true;
        }

        /// <summary>
        /// This method deletes the print profile.
        /// </summary>
        public override void Delete()
        {
            try
            {
                this.mUserMgmt.CheckDBConnection();
                this.Delete_Internal();
            }
            finally
            {
                this.mUserMgmt.CloseDBConnection();
            }
        }

        internal void Delete_Internal()
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Delete");
            }

            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start Check for Consistency");
            }

            // Deletion is refused while any project configuration references this profile. The
            // exception carries the count plus the first configuration's project/group and GUID.
            GeoProjectConfiguration[] configurations = this.mUserMgmt.FindProjectConfiguration_Internal(this.strGUID, "", "", "");
            // If the print profile is configured to a project, its not allowed to delete it

            if (configurations.Length != 0)
            {
                throw new GeoException(GeoException.PP_DELETE_CONSISTENCY_ERROR, Convert.ToString(configurations.Length), configurations[0].Project.Name + "/" + configurations[0].Group_Internal.Name, configurations[0].GUID);
            }

            if (logger.IsDebugEnabled)
            {
                logger.Debug("End Check for Consistency");
            }
            // The state is set to Deleted before the connector call, so it stays Deleted even if
            // that call throws.
            this.State = GeoObjectState.Deleted;

            this.mUserMgmt.GeoConnector.Delete(this);

            if (logger.IsInfoEnabled)
            {
                logger.Info("End Delete");
            }
        }

        // Debug the object on log file
        internal void Debug(ILog plogger)
        {
            // Writes at Error level so the dump appears unless logging is set above Error.
            plogger.Error("*************Content of GeoApplicationRoleAccessFlag****");

            plogger.Error("GUID:" + this.GUID);

            plogger.Error("Name:" + this.strName + "/" + this.strNameOrig);

            plogger.Error("Description:" + this.strDescription + "/" + this.strDescriptionOrig);

            plogger.Error("********************************************************");
        }

        /// <summary>
        /// Orders by name using culture-sensitive string comparison. Any other object type throws.
        /// </summary>
        public override int CompareTo(object obj)
        {
            if (obj is GeoPrintProfile)
            {
                return this.Name.CompareTo(((GeoPrintProfile)obj).Name);
            }
            else
            {
                throw new Exception("Object for Comparison is not an GeoPrintProfile");
            }
        }

        public override string DisplayName(bool bToolTip)
        {
            // A null or empty description shows the name alone.
            if ((this.Description == null) || (this.Description.Equals("")))
            {
                return this.Name;
            }
            else
            {
                return this.Name + " (" + this.Description + ")";
            }
        }
    }
}
