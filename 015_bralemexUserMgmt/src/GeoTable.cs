/*
 * Represents one stored table record that belongs to a data source and reads and writes itself
 * through the GeoConnector of its GeoUserMgmt. One constructor checks that the name is unique
 * within the data source and saves a new record at once; the other rebuilds an already loaded
 * record without writing. The Name, Description and DataSource setters change a field, set the
 * state to Changed and call DBWrite. DBWrite saves the record and copies the current values into
 * the Orig fields. Public members open the connection with CheckDBConnection, call their _Internal
 * counterpart and close the connection in a finally block; code that already holds a connection
 * calls the _Internal versions. Group permissions are found, added and deleted through the
 * connector.
 */
using System;
using System.Linq;
using System.Diagnostics;
using log4net;

namespace bralemex.UserMgmt
{
    /// <summary>
    /// GeoCLM-Table
    /// </summary>
    public class GeoTable : GeoObject
    {
        #region Logger
        /// <summary>
        /// One logger is shared by all instances. Most calls test IsInfoEnabled first, so no
        /// message string is built when info logging is off.
        /// </summary>
        private static readonly ILog logger = LogManager.GetLogger(typeof(GeoTable));
        #endregion

        #region SQL Variables
        internal static string sqlTable = "UM_TABLE";
        internal static string sqlTableName = "NAME";

        internal static string sqlDesc = "DESCRIPTION";

        internal static string sqlDataSourceID = "DATASOURCE_ID";

        #endregion

        #region Memberfelder
        /// <summary>
        /// Name of the GeoCLM-Table
        /// </summary>
        private String strName = "";
        /// <summary>
        /// Name of the GeoCLM-Table BEFOR any update
        /// </summary>
        private String strNameOrig = "";

        /// <summary>
        /// Description of the GeoCLM-Table
        /// </summary>
        private String strDescription = "";
        /// <summary>
        /// Description of the GeoCLM-Table BEFOR any update
        /// </summary>
        private String strDescriptionOrig = "";

        /// <summary>
        /// GUID of the DataSource
        /// </summary>
        private String strDataSourceGUID = "";
        /// <summary>
        /// GUID of the DataSource BEFOR any update
        /// </summary>
        private String strDataSourceGUIDOrig = "";

        #endregion
        #region Constructor
        /// <summary>
        /// Create a new GeoTable
        /// </summary>
        /// <param name="pUserMgmt">GeoUserMgmt</param>
        /// <param name="pName">Name</param>
        /// <param name="pDescription">Description</param>
        /// <param name="pDataSource">GeoDataSource</param>
        internal GeoTable(GeoUserMgmt pUserMgmt, String pName, String pDescription,GeoDataSource pDataSource)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start Constructor"); }

            // The user management must be present before any lookup, because the duplicate check
            // below goes through it. A null name and an empty name raise the same null-reference
            // code. The description is not checked and may be null.
            if (pUserMgmt == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "UserManagement"); }
            if (pName == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "Name"); }
            if (pName.Equals("")) { throw new GeoException(GeoException.A_NULLREFERENCE, "Name"); }
            if (pDataSource == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "GeoDataSource"); }

            // Any table with the same name under the same data source blocks creation. This runs
            // before any field is set, so a rejected construction writes nothing.
            if (pUserMgmt.FindTables_Internal(pName, "",pDataSource.GUID, "", false).Count() > 0)
                { throw new GeoException(GeoException.T_DUPLICATE_NAME_FOUND, pName, pDataSource.GUID); }

            // The state moves from Initiated to Changed just before DBWrite, which saves only when
            // IsSaveNecessary holds.
            State = GeoObjectState.Initiated;

            mUserMgmt = pUserMgmt;

            // Set Basic Members
            strName = pName;
            // The Orig fields keep their empty defaults here; DBWrite fills them once the first
            // save succeeds.
            strDescription = pDescription;
            strDataSourceGUID = pDataSource.GUID;
            // A new record gets a fresh GUID, while the loading constructor takes its GUID from
            // the caller.
            strGUID = GeoObject.NewGUID();

            // Write to Database
            State = GeoObjectState.Changed;
            DBWrite();

            if (logger.IsInfoEnabled) { logger.Info("End Constructor"); }
        }

        /// <summary>
        /// loads an existing GeoCLM-Table
        /// </summary>
        /// <param name="pUserMgmt">GeoUserMgmt</param>
        /// <param name="pGUID">GUID</param>
        /// <param name="pName">Name</param>
        /// <param name="pDescription">Description</param>
        /// <param name="pDataSourceGUID">GUID of the DataSource</param>
        internal GeoTable(GeoUserMgmt pUserMgmt,
                           String pGUID,
                           String pName,
                           String pDescription,
                           String pDataSourceGUID)
        {

            if (logger.IsInfoEnabled) { logger.Info("Start Constructor:GUID"); }

            // Only the user management is checked here. The loaded values are taken as given, and
            // there is no duplicate-name check.
            if (pUserMgmt == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "UserManagement"); }



            State = GeoObjectState.Initiated;

            mUserMgmt = pUserMgmt;

            // Set Basic Members

            strName = pName;
            // Each loaded value goes into both the current field and its Orig field, so a freshly
            // loaded object starts with no pending difference.
            strNameOrig = pName;
            strDescription = pDescription;
            strDescriptionOrig =pDescription;
            strGUID = pGUID;
            strDataSourceGUID = pDataSourceGUID;
            strDataSourceGUIDOrig = pDataSourceGUID;

            // The state ends as Loaded and DBWrite is not called, so loading never writes to the
            // database.
            State = GeoObjectState.Loaded;

            if (logger.IsInfoEnabled) { logger.Info("End Constructor:GUID"); }
        }
#endregion
        #region Public-Methoden
        /// <summary>
        /// deletes the permission for that group
        /// </summary>
        /// <param name="pGroup">GeoGroup</param>
        /// <returns>true if a permission was deleted</returns>
        public bool DeletePermission(GeoGroup pGroup)
        {
            // The connection is opened before the internal call and closed in finally, so it is
            // released even when DeletePermission_Internal throws.
            try
            {
                mUserMgmt.CheckDBConnection();
                return DeletePermission_Internal(pGroup);
            }
            finally { mUserMgmt.CloseDBConnection(); }
        }
        
        /// <summary>
        /// Expects an open connection. It looks up this table's permissions for the group. It
        /// returns false with a warning when none exist, and true after deleting one.
        /// </summary>
        internal bool DeletePermission_Internal(GeoGroup pGroup)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start DeletePermission:GeoGroup"); }

            if (pGroup == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup"); }

            var lHasPermission = mUserMgmt.GeoConnector.FindGeoTablePermissions(this, pGroup, "", "");

            if (lHasPermission.Count > 0)
            {
                // Only the first entry of the result is marked Deleted and handed to the
                // connector's Delete; the state is set before the Delete call.
                lHasPermission.Values.First().State = GeoObjectState.Deleted;

                mUserMgmt.GeoConnector.Delete(lHasPermission.Values.First());
            }
            else
            {
                logger.Warn("Try to delete non-existing TablePermission");
                return false;
            }
            if (logger.IsInfoEnabled) { logger.Info("End DeletePermission:GeoGroup"); }

            return true;
        }

#endregion
        #region Public-Properties
        /// <summary>
        /// Name of the GeoCLM-Table
        /// </summary>
        public String Name
        {
            get { return strName; }
            set
            {
                // Null and empty names are rejected with the same code the constructor uses.
                if (value == null || value.Equals("")) { throw new GeoException(GeoException.A_NULLREFERENCE, "Name"); }

                // The stored name is compared with the lower-cased new value. Suppose the
                // constructor stored "Roads" unchanged: setting "Roads" then compares "Roads" with
                // "roads", sees a difference, and stores "roads". Setting "ROADS" on a stored
                // "roads" finds them equal and writes nothing.
                if (!strName.Equals(value.ToLower()))
                {

                    // The search uses the lower-cased name within the current data source and
                    // drops this table's own GUID. A case-only rename therefore does not count as
                    // a duplicate of itself.
                    if (mUserMgmt.GeoConnector.FindGeoTables(value.ToLower(), "", "", strDataSourceGUID, "", false).Values
                                 .ToList().Where(p => p.GUID != GUID).ToList().Count > 0)
                    { throw new GeoException(GeoException.T_DUPLICATE_NAME_FOUND, value, strDataSourceGUID); }

                    // The name is stored in lower case, although the exception above reports the
                    // value as it was passed in.
                    strName = value.ToLower();

                    State = GeoObjectState.Changed;
                    DBWrite();
                }
            }
        }

        /// <summary>
        /// Description of the GeoCLM-Table
        /// </summary>
        public String Description
        {
            get { return strDescription; }
            set
            {
                // Any value is accepted, including null. Because string inequality compares
                // contents, assigning an equal text neither changes the state nor triggers a
                // write.
                if (strDescription != value)
                {
                    strDescription = value;

                    State = GeoObjectState.Changed;
                    DBWrite();
                }
            }
        }

        /// <summary>
        /// the DataSrouce of the GeoCLM-Table
        /// </summary>
        public GeoDataSource DataSource
        {
            get
            {
                //Check DB-Connection
                try
                {
                    mUserMgmt.CheckDBConnection();
                    return DataSource_Internal;
                }
                finally { mUserMgmt.CloseDBConnection(); }
            }
            set { DataSource_Internal = value; }
        }

        /// <summary>
        /// the DataSource of the GeoCLM-Table
        /// </summary>
        internal GeoDataSource DataSource_Internal
        {
            get
            {
               
                // An empty data source GUID yields null. A created table always has a GUID,
                // because its constructor requires a data source.
                if (strDataSourceGUID.Equals("")) { return null; }

                else
                {
                    return mUserMgmt.FindDataSourceByGUID_Internal(strDataSourceGUID);
                }
            }
            set
            {
                // A table cannot be detached from its data source: null raises
                // T_DATASOURCE_REQUIRED.
                if (value == null) { throw new GeoException(GeoException.T_DATASOURCE_REQUIRED); }

                // Nothing happens when the GUID is unchanged. Otherwise the target data source is
                // searched for a table with the current name. Any hit throws, and the exception
                // names the target data source's Name, not its GUID.
                if (!value.GUID.Equals(strDataSourceGUID))
                {
                    if (mUserMgmt.GeoConnector.FindGeoTables(strName, "", "", value.GUID, "", false).Count > 0)
                    { throw new GeoException(GeoException.T_DUPLICATE_NAME_FOUND, strName, value.Name); }

                    strDataSourceGUID = value.GUID;

                    State = GeoObjectState.Changed;
                    DBWrite();
                }
            }
        }

        /// <summary>
        /// Name of the GeoCLM-Table before any Update
        /// </summary>
        internal String NameOrig
        {
            get { return strNameOrig; }
        }

        /// <summary>
        /// Description of the GeoCLM-Table before any Update
        /// </summary>
        internal String DescriptionOrig
        {
            get { return strDescriptionOrig; }
        }

        /// <summary>
        /// the GUID of the DataSource before any Update
        /// </summary>
        internal String DataSourceGUIDOrig
        {
            get { return strDataSourceGUIDOrig; }
        }

        /// <summary>
        /// the GUID of the Datasource
        /// </summary>
        internal String DataSourceGUID
        {
            get { return strDataSourceGUID; }
        }

#endregion

        #region DBWrite
        /// <summary>
        /// Checks name uniqueness within the data source and returns true unless it throws. Only
        /// results with another GUID are considered. Without wildcards in strName, any such result
        /// is a duplicate. With wildcards, as judged by ContainsWildCards, a result counts only if
        /// its Name equals strName exactly.
        /// </summary>
        internal bool DBValidate()
        {
            if (logger.IsInfoEnabled) { logger.Info("Start DBValidate"); }

            foreach (GeoTable lTable in mUserMgmt.FindTables_Internal(strName, "",strDataSourceGUID, "", false))
                {
                if (lTable.GUID != GUID)
                    {
                        if (!ContainsWildCards(strName))
                        { 
                            throw new GeoException(GeoException.T_DUPLICATE_NAME_FOUND, strName, strDataSourceGUID);
                        }
                        else
                        {
                        
                            if (strName.Equals(lTable.Name))
                            {
                                throw new GeoException(GeoException.T_DUPLICATE_NAME_FOUND, strName, strDataSourceGUID);
                            }
                        }


                    }
                }

            #region Check GeoFields
            if (logger.IsInfoEnabled) { logger.Info("Start DBValidate.GeoFields"); }

            #endregion

            // The GeoFields section above only logs, so reaching this point always yields true.
            Boolean lSuccess = true;
                        
            if (logger.IsInfoEnabled) { logger.Info("End DBValidate"); }

            return lSuccess;
        }

        /// <summary>
        /// save the GeoCLM-Table
        /// </summary>
        internal bool DBWrite()
        {
            if (logger.IsInfoEnabled) { logger.Info("Start DBWrite"); }
            
            // The save happens only when IsSaveNecessary is true. Either way the method returns
            // true, so its result does not tell whether anything was written.
            if(IsSaveNecessary)
            {

                if (logger.IsInfoEnabled) { logger.Info("Start DBWrite.Save"); }
                mUserMgmt.GeoConnector.Save(this);
                   

                // The Orig fields are copied only after Save returns. If Save throws, they still
                // hold the last saved values and the state stays as it was.
                strNameOrig = Name;
                strDescriptionOrig = Description;
                strDataSourceGUIDOrig = strDataSourceGUID;
                
                State = GeoObjectState.Saved;

                if (logger.IsInfoEnabled) { logger.Info("End DBWrite.Save"); }

            }

            if (logger.IsInfoEnabled) { logger.Info("End DBWrite"); }
            
            return true;
        }
#endregion

        #region Delete
        /// <summary>
        /// %Delete the GeoCLM-Table
        /// </summary>
        public override void Delete()
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                Delete_Internal();
            }
            finally { mUserMgmt.CloseDBConnection(); }
        }

        /// <summary>
        /// Delete the GeoCLM-Table
        /// </summary>
        public void Delete_Internal()
        {
            if (logger.IsInfoEnabled) { logger.Info("Start Delete"); }

            // The state is set to Deleted before the connector's Delete, the same order
            // DeletePermission_Internal uses for permissions. The object itself stays usable in
            // memory afterwards.
            State = GeoObjectState.Deleted;

            // Delete Objbect itself
            mUserMgmt.GeoConnector.Delete(this);


            if (logger.IsInfoEnabled) { logger.Info("End Delete"); }

        }
#endregion

        #region Debug
        /// <summary>
        /// debug-content of the GeoCLM-Table
        /// </summary>
        /// <param name="plogger">logger</param>
        internal void Debug(ILog plogger)
        {
            // Writes at Error level to the logger it is given, so the dump appears even when info
            // logging is off. Each line pairs the current value with its Orig value, separated by
            // "/".
            plogger.Error("*************Content of GeoApplicationRoleAccessFlag****");
            plogger.Error("GUID:" + GUID);
            plogger.Error("Name:" + strName + "/" + strNameOrig);
            plogger.Error("Description:" + strDescription + "/" + strDescriptionOrig);
            plogger.Error("DataSolurce-GUID:" + strDataSourceGUID + "/" + strDataSourceGUIDOrig);
            plogger.Error("********************************************************");
        }
        #endregion

        #region GeoObject-abstrakte Methoden
        /// <summary>
        /// compare two IGeoTable
        /// </summary>
        /// <param name="obj">IGeoTable</param>
        /// <returns>result of the comparison of the names</returns>
        public override int CompareTo(Object obj)
        {
            // Tables are ordered by Name using string.CompareTo. Any other argument, null
            // included, fails the type test and throws a plain Exception.
            if (obj is GeoTable) { return this.Name.CompareTo(((GeoTable)obj).Name); }

            else
                throw new Exception("Object for Comparison is not an GeoTable");
        }

        /// <summary>
        /// Gets all Permissions
        /// </summary>
        public GeoTablePermission[] Permissions
        {
            get
            {
                //Check DB-Connection
                try
                {
                    mUserMgmt.CheckDBConnection();
                    return Permissions_Internal;
                }
                finally { mUserMgmt.CloseDBConnection(); }
            }
        }

        /// <summary>
        /// Gets the Permissions for that GeoCLM-Table
        /// </summary>
        internal GeoTablePermission[] Permissions_Internal
        {
            get
            {
                if (logger.IsInfoEnabled) { logger.Info("Start Permissions"); }


                 // A null group and empty strings return every permission of this table, as an
                 // array of the dictionary's values.
                 return mUserMgmt.GeoConnector.FindGeoTablePermissions(this, null, "", "").Values.ToArray();
            }
        }

        /// <summary>
        /// check if exist permission for that group
        /// </summary>
        /// <param name="pGroup">GeoGroup</param>
        /// <returns>true if yes</returns>
        public bool hasPermission(GeoGroup pGroup)
        {
            //Check DB-Connection
            try
            {
                mUserMgmt.CheckDBConnection();
                return hasPermission_Internal(pGroup);
            }
            finally { mUserMgmt.CloseDBConnection(); }
        }

        /// <summary>
        /// check if exist permission for that group
        /// </summary>
        /// <param name="pGroup">GeoGroup</param>
        /// <returns>true if yes</returns>
        internal bool hasPermission_Internal(GeoGroup pGroup)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start hasPermission:Group"); }

            // Check Input
            if (pGroup == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "Group"); }


            // The result is true when the connector finds at least one permission for this table
            // and the group.
            return mUserMgmt.GeoConnector.FindGeoTablePermissions(this, pGroup, "", "").Count > 0;
        }

        /// <summary>
        /// Gets the Permission of a group for that GeoCLM-Table
        /// </summary>
        public GeoTablePermission Permission(GeoGroup pGroup)
        {
            //Check DB-Connection
            try
            {
                mUserMgmt.CheckDBConnection();
                return Permission_Internal(pGroup);
            }
            finally { mUserMgmt.CloseDBConnection(); }
        }

        /// <summary>
        /// Gets the Permission of a group for that GeoCLM-Table
        /// </summary>
        internal GeoTablePermission Permission_Internal(GeoGroup pGroup)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start Permissions:Group"); }

            // Check Input
            if (pGroup == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "Group"); }

            var lPermission = mUserMgmt.GeoConnector.FindGeoTablePermissions(this, pGroup, "", "");

            // A missing permission throws instead of returning null, so calling hasPermission
            // first avoids the exception.
            if (lPermission.Count == 0)
            {
                if (logger.IsInfoEnabled) { logger.Info("End Permission_Internal:Group -> false"); }
                throw new GeoException(GeoException.T_PERMISSION_GROUP_NOT_FOUND, pGroup.Name);
            }
            else
            {
                if (logger.IsInfoEnabled) { logger.Info("End Permission_Internal:Group -> true"); }
                return lPermission.Values.First();
            }
        }

        /// <summary>
        /// Gets a Permission of that GeoCLM-Table by its GUID
        /// </summary>
        public GeoTablePermission PermissionByGUID(string pGUID)
        {
            //Check DB-Connection
            try
            {
                mUserMgmt.CheckDBConnection();
                return PermissionByGUID_Internal(pGUID);
            }
            finally { mUserMgmt.CloseDBConnection(); }
        }

        /// <summary>
        /// Gets a Permission of that GeoCLM-Table by its GUID
        /// </summary>
        internal GeoTablePermission PermissionByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start PermissionByGUID:pGUID"); }

            // Check Input
            if (pGUID == null) { throw new GeoException(GeoException.A_NULLREFERENCE,"pGUID"); }

            // Only a null GUID is rejected; an empty string is passed on to the search. The
            // not-found case reuses the group-not-found code, with the GUID as its argument.
            var lPermission = mUserMgmt.GeoConnector.FindGeoTablePermissions(this, null, pGUID, "");

            if (lPermission.Count == 0)
            {
                if (logger.IsInfoEnabled) { logger.Info("End PermissionByGUID_Internal:Group -> false"); }
                throw new GeoException(GeoException.T_PERMISSION_GROUP_NOT_FOUND, pGUID);
            }
            else
            {
                if (logger.IsInfoEnabled) { logger.Info("End PermissionByGUID_Internal:Group -> true"); }
                return lPermission.Values.First();
            }
        }
        		

        /// <summary>
        /// Adds a Permission of a group to that GeoCLM-Table
        /// </summary>
        public GeoTablePermission AddPermission(GeoGroup pGroup, GeoFilter pFilter, 
                                                bool pView, bool pSelect, bool pQueryAttr, bool pQueryMetaInfo, 
                                                bool pCreate, bool pModify, bool pDelete)
        {
            //Check DB-Connection
            try
            {
                mUserMgmt.CheckDBConnection();
                return AddPermission_Internal(pGroup, pFilter, 
                                                pView,pSelect,pQueryAttr,pQueryMetaInfo,
                                                pCreate, pModify, pDelete);
            }
            finally { mUserMgmt.CloseDBConnection(); }
        }

        /// <summary>
        /// Adds a Permission of a group to that GeoCLM-Table
        /// </summary>
        internal GeoTablePermission AddPermission_Internal(GeoGroup pGroup, GeoFilter pFilter, 
                                                bool pView, bool pSelect, bool pQueryAttr, bool pQueryMetaInfo,
                                                bool pCreate, bool pModify, bool pDelete)
        {
            

            if (logger.IsDebugEnabled) { logger.Debug("Start AddPermission"); }
            if (pGroup == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup"); }

            // A second permission for the same group is refused. The GeoTablePermission
            // constructor calls its own DBWrite, so the returned object has already been through
            // its save step.
            if (mUserMgmt.GeoConnector.FindGeoTablePermissions(this, pGroup, "", "").Count > 0)
            { throw new GeoException(GeoException.T_DUPLICATE_PERMISSION_GROUP_FOUND, pGroup.Name); }

            GeoTablePermission lTablePermission = new GeoTablePermission(mUserMgmt, GUID, pGroup, pFilter,
                                                                           pView, pSelect, pQueryAttr, pQueryMetaInfo,
                                                                            pCreate, pModify, pDelete);

            if (logger.IsDebugEnabled) { logger.Debug("End AddPermission"); }

            return lTablePermission;
        }

        /// <summary>
        /// returns the name for a textblock
        /// </summary>
        /// <param name="bToolTip">true if for ToopTip</param>
        /// <returns>name of textblock</returns>
        public override string DisplayName(bool bToolTip)
        {
            // Reads the public Description and DataSource, so the DataSource getter opens and
            // closes a connection here. With description "Main roads" the result is "roads (Main
            // roads) - " followed by the data source's display name. With an empty or null
            // description it is "roads - " followed by that name.
            if (String.IsNullOrEmpty(Description)) { return Name + " - " + DataSource.DisplayName(bToolTip); }

            else { return Name + " (" + Description + ")" + " - " + DataSource.DisplayName(bToolTip); }
        }

#endregion


    }
}
