/*
 * Keeps a project's name, description and config location, plus its GUID, in step with the
 * user-management store. It also looks up and changes the maps, map views, base maps, groups and
 * per-group project configurations tied to the project. Most public members open the shared
 * connection with mUserMgmt.CheckDBConnection, hand the work to an _Internal twin that calls
 * mUserMgmt.GeoConnector, and close the connection in a finally block. The _Internal twins make no
 * connection calls of their own, so they rely on a connection their caller has already opened. The
 * Name, Description and ConfigLocation setters write through at once: they mark the object Changed
 * and call DBWrite, which saves, copies the current values into the *Orig fields and marks the
 * object Saved. Map-link edits and the bulk deletes raise mUserMgmt.bDataChanged before they call
 * the connector.
 */
namespace bralemex.UserMgmt
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using log4net;

    public class GeoProject : GeoObject
    {
        #region Fields
        /// <summary>
        /// One log4net logger shared by every instance. Most log calls first test IsInfoEnabled or
        /// IsDebugEnabled, so no message string is built when that level is switched off.
        /// </summary>
        private static readonly ILog logger
            = LogManager.GetLogger(typeof (GeoProject));

        /// <summary>
        /// Database Table for Projects
        /// </summary>
        internal static string sqlTable = "UM_PROJECT";
        /// <summary>
        /// Database-Table column name for Name
        /// </summary>
        internal static string sqlName = "NAME";
        /// <summary>
        /// Database-Table column name for Description
        /// </summary>
        internal static string sqlDescription = "DESCRIPTION";
        /// <summary>
        /// Database-Table column name for ConfigLocation
        /// </summary>
        internal static string sqlConfigLocation = "PROJECTCONFIGLOCATION";
        /// <summary>
        /// Database Table for GeoProject#GeoService Relation
        /// </summary>
        internal static string sqlTableProjectMaps = "UM_PROJECT_SERVICE";
        /// <summary>
        /// Database-Table column name for GeoService ID
        /// </summary>
        internal static string sqlProjectMap_MapID = "SERVICE_ID";
        /// <summary>
        /// Database-Table column name for GeoProject ID
        /// </summary>
        internal static string sqlProjectMap_ProjectID = "PROJECT_ID";

        /// <summary>
        /// Lookup flags for project configurations, map views and base maps. The constructor for a
        /// brand-new project sets all three to true, and the two constructors that rebuild a stored
        /// row set them to false.
        /// </summary>
        private bool bGeoProjectConfigurationIsSearched;
        private bool bGeoMapViewIsSearched;
        private bool bGeoBaseMapIsSearched;

        //Values in Database-System
        protected string strName = "";
        protected string strDescription = "";
        protected string strConfigLocation = "";

        //If User changes the Name, Description or Location of Project,
        //the original values will be saved here until DBWrite() is called
        protected string strNameOrig = "";
        protected string strDescriptionOrig = "";
        protected string strConfigLocationOrig = "";
        #endregion Fields

        #region Constructors
        /// <summary>
        /// Creates a new project. It rejects a null or empty name, takes a fresh GUID from
        /// GeoObject.NewGUID, then moves State from Initiated to Changed and calls DBWrite, so the
        /// object reaches Saved before the constructor returns whenever IsSaveNecessary holds. No
        /// duplicate-name lookup is made on this path.
        /// </summary>
        internal GeoProject(GeoUserMgmt pUserMgmt,
                            string pName, 
                            string pDescription,
                            string pConfigLocation)
        {
            if (logger.IsInfoEnabled) logger.Info("Start Constructor");

            // Null-Reference checks
            if (pName == null || pName.Equals(""))
                throw new GeoException
                    (GeoException.A_NULLREFERENCE, "Geoproject.Name");

            // Initiated
            State = GeoObjectState.Initiated;

            // The Orig fields are not assigned here. DBWrite copies Name, Description and
            // ConfigLocation into them once the save has run.
            mUserMgmt           = pUserMgmt;
            strName             = pName;
            strDescription      = pDescription;
            strConfigLocation   = pConfigLocation;
            strGUID             = GeoObject.NewGUID();

            // Make Sure SubClasses are initialized
            bGeoProjectConfigurationIsSearched = true;
            bGeoMapViewIsSearched = true;
            bGeoBaseMapIsSearched = true;

            // Changed
            State = GeoObjectState.Changed;

            // Save this object to Database
            DBWrite();

            if (logger.IsInfoEnabled) logger.Info("End Constructor");
        }

        /// <summary>
        /// Rebuilds a project from a stored row under the given GUID. Current and Orig values start
        /// out equal, and State ends at Loaded with no database call, so nothing counts as a
        /// pending change.
        /// </summary>
        internal GeoProject(GeoUserMgmt pUserMgmt,
                            string pGUID,
                            string pName, 
                            string pDescription,
                            string pConfigLocation,
                            string[] pMaps)
        {
            if (logger.IsInfoEnabled) logger.Info("Start Constructor:GUID");

            // Initiated
            State = GeoObjectState.Initiated;

            // Current and Orig values are set in pairs. A later setter call makes the current
            // value differ from Orig until DBWrite copies it across.
            mUserMgmt           = pUserMgmt;
            strGUID             = pGUID;
            strName             = pName;
            strNameOrig         = pName;
            strDescription      = pDescription;
            strDescriptionOrig  = pDescription;
            strConfigLocation   = pConfigLocation;
            strConfigLocationOrig= pConfigLocation;

            // Has to be searched in database first
            bGeoProjectConfigurationIsSearched = false;
            bGeoBaseMapIsSearched = false;
            bGeoMapViewIsSearched = false;

            // Loaded
            State = GeoObjectState.Loaded;

            if (logger.IsInfoEnabled) logger.Info("End Constructor:GUID");
        }

        /// <summary>
        /// Same as the constructor above, minus the map list. It also ends at Loaded without
        /// touching the database.
        /// </summary>
        internal GeoProject(GeoUserMgmt pUserMgmt,
                            string pGUID,
                            string pName, 
                            string pDescription,
                            string pConfigLocation)
        {
            if (logger.IsInfoEnabled) logger.Info("Start Constructor:GUID(2)");

            // Initiated
            State = GeoObjectState.Initiated;

            mUserMgmt           = pUserMgmt;
            strGUID             = pGUID;
            strName             = pName;
            strNameOrig         = pName;
            strDescription      = pDescription;
            strDescriptionOrig  = pDescription;
            strConfigLocation   = pConfigLocation;
            strConfigLocationOrig= pConfigLocation;

            // Has to be searched in database first
            bGeoProjectConfigurationIsSearched = false;
            bGeoMapViewIsSearched = false;
            bGeoBaseMapIsSearched = false;

            // Loaded
            State = GeoObjectState.Loaded;

            if (logger.IsInfoEnabled) logger.Info("End Constructor:GUID");
        }
        #endregion

        #region Properties
        /// <summary>
        /// Name
        /// </summary>
        public string Name
        {
            get
            {
                return strName;
            }
            set
            {
                // Null and empty both fail with A_NULLREFERENCE, so this setter never leaves the
                // name blank.
                if (value == null)
                    throw new GeoException
                        (GeoException.A_NULLREFERENCE, "Project-Name");
                if (value.Equals(""))
                    throw new GeoException
                        (GeoException.A_NULLREFERENCE, "Project-Name");

                // Equals is an ordinal, case-sensitive comparison. Renaming "Alpha" to "alpha"
                // therefore counts as a change and goes on to the duplicate lookup.
                if (!value.Equals(strName))
                {
                    // Check for duplicate Project-Name
                    if (mUserMgmt.GeoConnector.FindGeoProjects(value, "",
                            "", "", "", false, 
                            GeoUserMgmt.GeoProjectPermissionType.GeoProjectGroup).Count > 0)
                        throw new GeoException(GeoException.P_DUPLICATE_PROJECT_NAME_FOUND, value);

                    if (!strName.Equals(value))
                    {
                        // The rename is written at once. State goes to Changed, and DBWrite saves
                        // and then copies the new name into strNameOrig. Renaming "A" to "B" thus
                        // leaves both Name and NameOrig at "B" once the save runs.
                        strName = value;
                        State = GeoObjectState.Changed;
                        DBWrite();
                    }
                }
            }
        } // Name

        /// <summary>
        /// Description
        /// </summary>
        public string Description
        {
            get
            {
                return strDescription;
            }
            // Null is stored as an empty string. Setting null on a project whose description is
            // already empty therefore counts as no change and writes nothing.
            set
            {
                // If value is null, then initialize it with empty string value
                if (value == null)
                    value = "";

                // Only a real change marks the object Changed and saves it through DBWrite. Unlike
                // Name, descriptions are not checked for uniqueness.
                if (!strDescription.Equals(value))
                {
                    strDescription = value;
                    State = GeoObjectState.Changed;
                    DBWrite();
                }
            }
        } // Description
        
        /// <summary>
        /// Path to config in Filesystem
        /// </summary>
        public string ConfigLocation
        {
            get
            {
                return strConfigLocation;
            }
            // Same rules as Description: null becomes empty, and only a value that differs is
            // saved through DBWrite.
            set
            {
                // If value is null, then initialize it with empty string value
                if (value == null)
                    value = "";

                if (!strConfigLocation.Equals(value))
                {
                    strConfigLocation = value;
                    State = GeoObjectState.Changed;
                    DBWrite();
                }
            }
        }

        /// <summary>
        /// Name as last loaded or saved. After a successful DBWrite it equals Name.
        /// </summary>
        internal string NameOrig
        {
            get
            {
                return strNameOrig;
            }
        }

        /// <summary>
        /// Description as last loaded or saved. DBWrite refreshes it after each save.
        /// </summary>
        internal string DescriptionOrig
        {
            get
            {
                return strDescriptionOrig;
            }
        }

        /// <summary>
        /// Config location as last loaded or saved. DBWrite refreshes it after each save.
        /// </summary>
        internal string ConfigLocationOrig
        {
            get
            {
                return strConfigLocationOrig;
            }
        }

        /// <summary>
        /// All Groups of the Project
        /// </summary>
        /// <returns>all Groups to this Group</returns>
        public GeoGroup[] Groups
        {
            // Opens the shared connection, reads Groups_Internal, and closes the connection in
            // finally, so the connection is closed even when the lookup throws.
            get
            {
                try 
                {
                    mUserMgmt.CheckDBConnection();
                    return Groups_Internal;
                }
                finally 
                {
                    mUserMgmt.CloseDBConnection();
                }
            }
        } // Groups

        /// <summary>
        /// Groups are found by mUserMgmt.FindGroups_Internal with this project's GUID as the first
        /// filter and every other filter empty. Delete_Internal runs the same query to refuse
        /// deletion while groups remain.
        /// </summary>
        internal GeoGroup[] Groups_Internal
        {
            get
            {
                if (logger.IsInfoEnabled) logger.Info("Start Groups");

                if (logger.IsInfoEnabled) logger.Info("...End Groups");

                return mUserMgmt.FindGroups_Internal(strGUID, "", "", "", "", false);
            }
        }
        #endregion Properties

        #region Public Methods
        /// <summary>
        /// Append GeoMap to this GeoProject
        /// </summary>
        /// <param name="pMap"></param>
        /// <returns></returns>
        public bool AppendMap(GeoMap pMap)
        {
            // Same open, delegate and close pattern as Groups. Exceptions from the _Internal call
            // pass to the caller after the connection is closed.
            try
            {
                mUserMgmt.CheckDBConnection();
                return AppendMap_Internal(pMap);
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Links a map to this project by handing both GUIDs to the connector's
        /// AppendGeoProjectMaps. A null map fails with A_NULLREFERENCE before bDataChanged is
        /// touched. The method returns true whenever no exception is thrown, so the result carries
        /// no extra meaning.
        /// </summary>
        internal bool AppendMap_Internal(GeoMap pMap)
        {
            if (logger.IsInfoEnabled) logger.Info("Start AppendMap");

            if (pMap == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoMap");
            
            // Has something changed?
            if (! mUserMgmt.bDataChanged)
                mUserMgmt.bDataChanged = true;

            mUserMgmt.GeoConnector.AppendGeoProjectMaps(GUID, pMap.GUID);
            
            if (logger.IsInfoEnabled) logger.Info("End AppendMap");

            return true;
        }

        /// <summary>
        /// Remove GeoMap to this GeoProject
        /// </summary>
        /// <param name="pMap"></param>
        /// <returns></returns>
        public bool RemoveMap(GeoMap pMap)
        {
            // Same connection pattern as AppendMap.
            try
            {
                mUserMgmt.CheckDBConnection();
                return RemoveMap_Internal(pMap);
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Mirror of AppendMap_Internal: it unlinks the map from this project by the same GUID pair
        /// through RemoveGeoProjectMaps.
        /// </summary>
        internal bool RemoveMap_Internal(GeoMap pMap)
        {
            if (logger.IsInfoEnabled) logger.Info("Start RemoveMap");

            if (pMap == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoMap");
            
            // Has something changed?
            if (! mUserMgmt.bDataChanged)
                mUserMgmt.bDataChanged = true;

            mUserMgmt.GeoConnector.RemoveGeoProjectMaps(GUID, pMap.GUID);
            
            if (logger.IsInfoEnabled) logger.Info("End RemoveMap");

            return true;
        }

        /// <summary>
        /// Remove GeoMap to this GeoProject by MapName
        /// </summary>
        /// <param name="pMapName"></param>
        /// <returns></returns>
        public bool RemoveMap(string pMapName)
        {
            // Same connection pattern as the overload taking a map object.
            try
            {
                mUserMgmt.CheckDBConnection();
                return RemoveMap_Internal(pMapName);
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Resolves the name to a map among this project's maps before unlinking. A name with no
        /// match fails with P_MAP_NOT_FOUND before bDataChanged is set, so a failed call leaves the
        /// flag as it was.
        /// </summary>
        internal bool RemoveMap_Internal(string pMapName)
        {
            if (logger.IsDebugEnabled) logger.Debug("Start RemoveMap:MapName");

            // Precondition check:
            if (pMapName == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoMapName");
            // An empty name is rejected like null, with the same A_NULLREFERENCE code.
            if (pMapName.Equals(""))
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoMapName");

            // Find All Maps of the specific Name
            IDictionary<string,GeoMap> geoDicMaps = mUserMgmt.GeoConnector.FindGeoMaps(
                pMapName, "", "", GUID, "", false, null, false, null, false);

            // The lookup passes this project's GUID as a filter, the same query Map_Internal uses,
            // so both methods resolve a given name to the same map.
            if (geoDicMaps.Count == 0)
            {
                throw new GeoException(GeoException.P_MAP_NOT_FOUND, pMapName);
            }
                        
            // Has something changed?
            if (! mUserMgmt.bDataChanged)
                mUserMgmt.bDataChanged = true;

            // Only the first match is unlinked. If the lookup returns several maps under this
            // name, the rest stay linked to the project.
            mUserMgmt.GeoConnector.RemoveGeoProjectMaps(GUID, geoDicMaps.Values.First().GUID);
                
            if (logger.IsDebugEnabled) logger.Debug("End RemoveMap:MapName->true");

            return true;
        }

        #region GeoProjectConfigurations

        //---------------------------------------------------------------------------
        //
        //	Create GeoProjectConfiguration but do not save it
        //
        //---------------------------------------------------------------------------
        // Without GeoMapView
        public GeoProjectConfiguration AddProjectConfig(GeoGroup pGroup,
            GeoExtentFilter pExtentFilter, GeoExtentFilter pExtentFilterInit,
            GeoPrintProfile pGeoPrintProfile)
        {
            // Delegates to the five-argument overload with a null map view.
            return AddProjectConfig(pGroup, pExtentFilter, pExtentFilterInit, pGeoPrintProfile, null);
        }

        public GeoProjectConfiguration AddProjectConfig(GeoGroup pGroup,
            GeoExtentFilter pExtentFilter, GeoExtentFilter pExtentFilterInit,
            GeoPrintProfile pGeoPrintProfile, GeoMapView pGeoMapView)
        {
            // Same connection pattern as the other public members.
            try
            {
                mUserMgmt.CheckDBConnection();
                return AddProjectConfig_Internal(pGroup, 
                    pExtentFilter, pExtentFilterInit, pGeoPrintProfile, pGeoMapView);
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Allows at most one configuration per project and group. Any existing configuration that
        /// FindGeoProjectConfigurations finds for this project and pGroup raises
        /// PC_DUPLICATE_GROUP_FOUND with the project and group names. Otherwise the new
        /// configuration is built from this project's GUID, the group, both extent filters, the
        /// print profile and the map view, which may be null.
        /// </summary>
        internal GeoProjectConfiguration AddProjectConfig_Internal(GeoGroup pGroup,
            GeoExtentFilter pExtentFilter, GeoExtentFilter pExtentFilterInit,
            GeoPrintProfile pGeoPrintProfile, GeoMapView pGeoMapView)
        {
            // Precondition check:
            if (pGroup == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");

            // Check for duplicate Group
            if (mUserMgmt.GeoConnector.FindGeoProjectConfigurations(this, pGroup,
                "", "", "", "", "").Count() > 0)
                throw new GeoException(GeoException.PC_DUPLICATE_GROUP_FOUND, Name, pGroup.Name);

            return new GeoProjectConfiguration(mUserMgmt, GUID, pGroup,
                pExtentFilter, pExtentFilterInit, pGeoPrintProfile, pGeoMapView);
        }

        //---------------------------------------------------------------------------
        //
        //	Delete a specified GeoProjectConfiguration
        //
        //---------------------------------------------------------------------------
        public bool DeleteProjectConfig(GeoProjectConfiguration pProjectConfiguration)
        {
            // Same connection pattern as the other public members.
            try
            {
                mUserMgmt.CheckDBConnection();
                return DeleteProjectConfig_Internal(pProjectConfiguration);
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Deletion is handed to the configuration's own Delete_Internal. The method returns true
        /// unless that call throws.
        /// </summary>
        internal bool DeleteProjectConfig_Internal(GeoProjectConfiguration 
                                                         pProjectConfiguration)
        {
            // Precondition check:
            if (pProjectConfiguration == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, 
                    "GeoProjectConfiguration");
            }

            pProjectConfiguration.Delete_Internal();

            return true;
        }

        //---------------------------------------------------------------------------
        //
        //	Delete an existing GeoProjektConfiguration for the given Group
        //
        //---------------------------------------------------------------------------
        /// <summary>
        /// Delete an existing GeoProjectConfiguration for the given GeoGroup
        /// </summary>
        /// <param name="pGeoGroup"></param>
        /// <returns>true, if ProjectConfiguration is deleted</returns>
        public bool DeleteProjectConfig(GeoGroup pGeoGroup)
        {
            // Same connection pattern as the other public members.
            try
            {
                mUserMgmt.CheckDBConnection();
                return DeleteProjectConfig_Internal(pGeoGroup);
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Unlike the overload taking a configuration, a missing configuration here is not an
        /// error: the method logs a warning and returns false. When configurations are found, only
        /// the first is deleted. AddProjectConfig_Internal refuses a second configuration for the
        /// same group.
        /// </summary>
        internal bool DeleteProjectConfig_Internal(GeoGroup pGeoGroup)
        {
            if (pGeoGroup == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");

            IDictionary<string, GeoProjectConfiguration> tmpProjConf = mUserMgmt.GeoConnector.FindGeoProjectConfigurations(this, pGeoGroup, "", "", "", "", "");

            if (tmpProjConf.Count == 0)
            {
                logger.Warn("Try to delete non-existing ProjectConfiguration");
                return false;
            }

            tmpProjConf.Values.First().Delete_Internal();

            return true;
        }
        #endregion GeoProjectConfigurations

        #region GeoMapViews

        //---------------------------------------------------------------------------
        //
        //	Delete All MapViews - if there are any GeoProjectConfigurations which are 
        //                        attatched, no MapView will be deleted!
        //---------------------------------------------------------------------------
        public bool DeleteAllMapViews()
        {
            // Same connection pattern as the other public members.
            try
            {
                mUserMgmt.CheckDBConnection();
                return DeleteAllMapViews_Internal();
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Unlike DeleteMapView_Internal, no configuration lookup runs here. The whole project is
        /// handed to the connector's DeleteAllMapViews after bDataChanged is raised, and the result
        /// is true unless the connector throws.
        /// </summary>
        internal bool DeleteAllMapViews_Internal()
        {
            if (logger.IsInfoEnabled) logger.Info("Start DeleteAllMapViews_Internal");

            if (! mUserMgmt.bDataChanged)
                mUserMgmt.bDataChanged = true;

            mUserMgmt.GeoConnector.DeleteAllMapViews(this);

            if (logger.IsInfoEnabled) logger.Info("End DeleteAllMapViews_Internal");

            return true;
        }

        //---------------------------------------------------------------------------
        //
        //	Delete Specified MapViews
        //  Precondition:
        //		- MapView must exist
        //		- There must be no GeoProjectConfigurations attached
        //
        //---------------------------------------------------------------------------
        internal bool DeleteMapView(GeoMapView pGeoMapView)
        {
            // Precondition check:
            if (pGeoMapView == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoMapView");
            }

            // The null check above runs before the connection is opened, so a null map view fails
            // without opening one.
            try
            {
                mUserMgmt.CheckDBConnection();
                return DeleteMapView_Internal(pGeoMapView);
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Refuses deletion while any project configuration still refers to the map view. The
        /// lookup passes null for both project and group and filters only by the map view's GUID.
        /// Only after that check passes is the view marked Deleted and handed to the connector's
        /// Delete.
        /// </summary>
        internal bool DeleteMapView_Internal(GeoMapView pGeoMapView)
        {
            // Precondition check:
            if (pGeoMapView == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoMapView");
            }

            // Check if there are still ProjectConfigurations
            // Precondition:
            //	- There must be no GeoProjectConfigurations attached
            IDictionary<string, GeoProjectConfiguration> ht = mUserMgmt.GeoConnector.
                FindGeoProjectConfigurations(null, null, "", 
                "", "", "", pGeoMapView.GUID);
            
            // The exception carries the number of blocking configurations and, for the first one,
            // its project/group path and GUID. For example, two remaining configurations give the
            // count "2" and a path such as "P1/G1".
            if (ht.Count > 0)
            {
                throw new GeoException(GeoException.MV_DELETE_CONSISTENCY_ERROR_PC,
                    Convert.ToString(ht.Count), ht.Values.First().Project.Name + "/" +
                    ht.Values.First().Group_Internal.Name, ht.Values.First().GUID);
            }

            // State is set to Deleted before the connector call. If Delete throws, the object is
            // still marked Deleted.
            pGeoMapView.State = GeoObject.GeoObjectState.Deleted;
            mUserMgmt.GeoConnector.Delete(pGeoMapView);

            return true;
        }
        #endregion GeoMapViews

        #region GeoBaseMaps

        //---------------------------------------------------------------------------
        //
        //	Delete All BaseMaps - if there are any GeoProjectConfigurations which are 
        //                        attatched, no BaseMap will be deleted!
        //---------------------------------------------------------------------------
        public bool DeleteAllBaseMaps()
        {
            // Same connection pattern as the other public members.
            try
            {
                mUserMgmt.CheckDBConnection();
                return DeleteAllBaseMaps_Internal();
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Same steps as DeleteAllMapViews_Internal, applied to base maps through the connector's
        /// DeleteAllBaseMaps.
        /// </summary>
        internal bool DeleteAllBaseMaps_Internal()
        {
            if (logger.IsInfoEnabled) logger.Info("Start DeleteAllBaseMaps_Internal");

            if (! mUserMgmt.bDataChanged)
                mUserMgmt.bDataChanged = true;

            mUserMgmt.GeoConnector.DeleteAllBaseMaps(this);

            if (logger.IsInfoEnabled) logger.Info("End DeleteAllBaseMaps_Internal");

            return true;
        }

        //---------------------------------------------------------------------------
        //
        //	Delete Specified BaseMaps
        //  Precondition:
        //		- BaseMap must exist
        //
        //---------------------------------------------------------------------------
        internal bool DeleteBaseMap(GeoBaseMap pGeoBaseMap)
        {
            // Precondition check:
            if (pGeoBaseMap == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoBaseMap");
            }

            // The null check above runs before the connection is opened, so a null base map fails
            // without opening one.
            try
            {
                mUserMgmt.CheckDBConnection();
                return DeleteBaseMap_Internal(pGeoBaseMap);
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Unlike map views, base maps get no configuration lookup before deletion. The base map is
        /// marked Deleted and then passed to the connector's Delete.
        /// </summary>
        internal bool DeleteBaseMap_Internal(GeoBaseMap pGeoBaseMap)
        {
            // Precondition check:
            if (pGeoBaseMap == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoBaseMap");
            }

            pGeoBaseMap.State = GeoObject.GeoObjectState.Deleted;
            mUserMgmt.GeoConnector.Delete(pGeoBaseMap);

            return true;
        }
        #endregion GeoBaseMaps

        #region Maps
        public GeoMap[] Maps
        {
            get
            {
                // Same connection pattern as Groups.
                try
                {
                    mUserMgmt.CheckDBConnection();
                    return Maps_Internal;
                }

                finally
                {
                    mUserMgmt.CloseDBConnection();
                }
            }
        }

        /// <summary>
        /// Returns every map linked to this project: FindGeoMaps is called with an empty name and
        /// this GUID as the project filter. ToArray copies the values into a new array, and no
        /// match gives an empty array, not null.
        /// </summary>
        internal GeoMap[] Maps_Internal
        {
            get 
            {
                if (logger.IsInfoEnabled) logger.Info("Start Maps");

                return mUserMgmt.GeoConnector.FindGeoMaps("", "", "", GUID, "", false, null,
                  false, null, false).Values.ToArray();
            }
        }
        #endregion Maps

        #region MapViews
        #region get
        /// <summary>
        /// Returns all Mapviews of the User.
        /// </summary>
        public GeoMapView[] MapViews
        {
            get
            {
                // Opens the connection, reads MapViews_Internal, and closes the connection in
                // finally.
                try
                {
                    mUserMgmt.CheckDBConnection();
                    return MapViews_Internal;
                }

                finally
                {
                    mUserMgmt.CloseDBConnection();
                }
            }
        }

        /// <summary>
        /// Queries map views for this project with empty name and GUID filters, no group and the
        /// flag set to true. hasMapViews_Internal counts the same query.
        /// </summary>
        internal GeoMapView[] MapViews_Internal
        {
            get 
            {
                if (logger.IsInfoEnabled) logger.Info("Start MapViews_Internal");

                return mUserMgmt.GeoConnector.FindGeoMapViews(this, "", "", "", 
                    null, true).Values.ToArray();
            }
        }

        /// <summary>
        /// Returns all Mapviews of the a specific Group
        /// </summary>
        public GeoMapView[] MapView(GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)
        {
            // Same connection pattern as the other public members.
            try
            {
                mUserMgmt.CheckDBConnection();
                return MapView_Internal(pGroup, pWhereGeoPermissionforGroupExists);
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Same query as MapViews_Internal, except that the caller's group and flag replace null
        /// and true. The result is the dictionary's values copied into a new array, so no match
        /// gives an empty array.
        /// </summary>
        internal GeoMapView[] MapView_Internal(GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)
        {
            if (logger.IsInfoEnabled) logger.Info("Start GeoMapView (GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)");

            IDictionary<string, GeoMapView> myDictionary = mUserMgmt.GeoConnector.FindGeoMapViews(
                this, "", "", "", pGroup, pWhereGeoPermissionforGroupExists);

            if (logger.IsInfoEnabled) logger.Info("End GeoMapView (GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)");

            return myDictionary.Values.ToArray();
        }
        #endregion get


        /// <summary>
        /// Returns the specified Mapview for the User.
        /// </summary>
        /// <param name="pMapViewName">Name of the MapView</param>
        /// <returns>GeoMapView</returns>
        public GeoMapView MapView(string pMapViewName)
        {
            // Same connection pattern as the other public members.
            try
            {
                mUserMgmt.CheckDBConnection();
                return MapView_Internal(pMapViewName);
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Looks up a map view by name within this project. No match throws P_MAPVIEW_NOT_FOUND
        /// instead of returning null, and when several views match, only the first of the
        /// dictionary's values is returned.
        /// </summary>
        internal GeoMapView MapView_Internal(string pMapViewName)
        {
            if (logger.IsDebugEnabled) logger.Debug("Start MapView:pMapViewName");

            IDictionary<string, GeoMapView> ht = mUserMgmt.GeoConnector.FindGeoMapViews
                (this, pMapViewName, "", "", null, true);

            if (ht.Count == 0)
            {
                if (logger.IsDebugEnabled)
                    logger.Debug("End MapView:pMapViewName -> not found");
                throw new GeoException(GeoException.P_MAPVIEW_NOT_FOUND, pMapViewName);
            }
            else
            {
                if (logger.IsDebugEnabled)
                    logger.Debug("End MapView:pMapViewName -> found");
                return ht.Values.First();
            }
        }

        /// <summary>
        /// Returns the specified MapView, by GUID of MapView.
        /// </summary>
        /// <param name="pMapViewGUID">GUID of the MapView</param>
        /// <returns>GeoMapView</returns>
        internal GeoMapView MapViewByGUID_Internal(string pMapViewGUID)
        {
            if (logger.IsDebugEnabled) logger.Debug("Start MapView:MapViewByGUID_Internal");

            // Same lookup as the name version, but the GUID goes in the fourth argument and the
            // name filter stays empty. The not-found exception carries the GUID instead of a name.
            IDictionary<string, GeoMapView> ht = mUserMgmt.GeoConnector.FindGeoMapViews
                (this, "", "", pMapViewGUID, null, true);

            if (ht.Count == 0)
            {
                if (logger.IsDebugEnabled)
                    logger.Debug("End Start MapView:MapViewByGUID_Internal -> not found");
                throw new GeoException(GeoException.P_MAPVIEW_NOT_FOUND, pMapViewGUID);
            }
            else
            {
                if (logger.IsDebugEnabled)
                    logger.Debug("End Start MapView:MapViewByGUID_Internal -> found");
                return ht.Values.First();
            }
        }

        /// <summary>
        /// Returns the specified Map for the Project.
        /// </summary>
        /// <param name="pMapName">Name of the Map</param>
        /// <returns>GeoMap</returns>
        public GeoMap Map(string pMapName)
        {
            // Same connection pattern as the other public members.
            try
            {
                mUserMgmt.CheckDBConnection();
                return Map_Internal(pMapName);
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Uses the same FindGeoMaps query as RemoveMap_Internal(string), limited to this project's
        /// GUID. No match throws P_MAP_NOT_FOUND; otherwise the first match is returned.
        /// </summary>
        internal GeoMap Map_Internal(string pMapName)
        {
            if (logger.IsDebugEnabled) logger.Debug("Start Map:pMapName");

            IDictionary<string, GeoMap> geoDictMaps = mUserMgmt.GeoConnector.FindGeoMaps(
                pMapName, "", "", GUID, "", false, null, false, null, false);
            if (geoDictMaps.Count == 0)
            {
                throw new GeoException(GeoException.P_MAP_NOT_FOUND, pMapName);
            }
            if (logger.IsDebugEnabled) logger.Debug("Start Map:pMapName found");
            return geoDictMaps.Values.First();
        }
        #endregion MapViews

        #region Project Configurations
        #region get
        /// <summary>
        /// Returns the ProjectConfigurations of this Group
        /// </summary>
        public GeoProjectConfiguration[] ProjectConfigurations
        {
            get
            {
                // Same connection pattern as the other public members.
                try
                {
                    mUserMgmt.CheckDBConnection();
                    return ProjectConfigurations_Internal;
                }

                finally
                {
                    mUserMgmt.CloseDBConnection();
                }
            }
        }

        /// <summary>
        /// Returns every configuration of this project across all groups: the group is null and the
        /// other filters are empty. No match gives an empty array.
        /// </summary>
        internal GeoProjectConfiguration[] ProjectConfigurations_Internal
        {
            get
            {
                return mUserMgmt.GeoConnector.FindGeoProjectConfigurations(this, null,
                    "", "", "", "", "").Values.ToArray();
            }
        }

        /// <summary>
        /// Returns the GeoProjectConfiguraiton of the specified Group
        /// </summary>
        public GeoProjectConfiguration ProjectConfiguration(GeoGroup pGeoGroup)
        {
            // Same connection pattern as the other public members.
            try
            {
                mUserMgmt.CheckDBConnection();
                return ProjectConfiguration_Internal(pGeoGroup);
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Returns the configuration for one group and throws PC_PROJCONF_NOT_FOUND, carrying the
        /// group name, when there is none. hasProjectConfig_Internal runs the same query and
        /// returns false instead, so a caller can test with it first to avoid the exception.
        /// </summary>
        internal GeoProjectConfiguration ProjectConfiguration_Internal(GeoGroup pGeoGroup)
        {
            // Precondition check:
            if (pGeoGroup == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");

            IDictionary<string, GeoProjectConfiguration> tmpProjectConfigurations =
                mUserMgmt.GeoConnector.FindGeoProjectConfigurations(this, pGeoGroup,
                    "", "", "", "", "");

            // Projekt-Konfiguration ist noch nicht vorhanden!
            if (tmpProjectConfigurations.Count == 0)
            {
                throw (new GeoException(GeoException.PC_PROJCONF_NOT_FOUND,
                    pGeoGroup.Name));
            }
            
            return tmpProjectConfigurations.Values.First();
        }

        public GeoProjectConfiguration ProjectConfiguration(string pGUID)
        {
            // Same connection pattern as the other public members.
            try
            {
                mUserMgmt.CheckDBConnection();
                return ProjectConfiguration_Internal(pGUID);
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Looks up a configuration by GUID, passing this project and a null group along with it. A
        /// null or empty GUID fails with A_NULLREFERENCE before any query runs, and no match throws
        /// PC_PROJCONF_NOT_FOUND carrying the GUID.
        /// </summary>
        internal GeoProjectConfiguration ProjectConfiguration_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled) logger.Info("Start ProjectConfiguration:pGUID");

            // Precondition check:
            if (string.IsNullOrEmpty(pGUID))
                throw new GeoException(GeoException.A_NULLREFERENCE, "GUID");

            IDictionary<string, GeoProjectConfiguration> tmpProjectConfigurations =
                mUserMgmt.GeoConnector.FindGeoProjectConfigurations(this, null, pGUID,
                    "", "", "", "");

            // Projekt-Konfiguration ist noch nicht vorhanden!
            if (tmpProjectConfigurations.Count == 0)
            {
                if (logger.IsInfoEnabled) logger.Info("End ProjectConfiguration:pGUID->not found");
                throw (new GeoException(GeoException.PC_PROJCONF_NOT_FOUND, pGUID));
            }
            
            if (logger.IsInfoEnabled) logger.Info("End ProjectConfiguration:pGUID->found");
            return tmpProjectConfigurations.Values.First();
        }
        #endregion
        #endregion Project Configurations

        #region BaseMaps
        /// <summary>
        /// Returns all Basemaps of the User.
        /// </summary>
        public GeoBaseMap[] BaseMaps
        {
            get
            {
                // Same connection pattern as the other public members.
                try
                {
                    mUserMgmt.CheckDBConnection();
                    return BaseMaps_Internal;
                }

                finally
                {
                    mUserMgmt.CloseDBConnection();
                }
            }
        }

        /// <summary>
        /// Mirrors MapViews_Internal for base maps: this project, empty name and GUID filters, no
        /// group and the flag set to true. hasBaseMaps_Internal counts the same query.
        /// </summary>
        internal GeoBaseMap[] BaseMaps_Internal
        {
            get 
            {
                if (logger.IsInfoEnabled) logger.Info("Start BaseMaps_Internal");

                return mUserMgmt.GeoConnector.FindGeoBaseMaps(this, "", "", "", null, 
                    true).Values.ToArray();
            }
        }

        /// <summary>
        /// Returns all BaseMaps of a specific Group
        /// </summary>
        public GeoBaseMap[] BaseMap(GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)
        {
            // Same connection pattern as the other public members.
            try
            {
                mUserMgmt.CheckDBConnection();
                return BaseMap_Internal(pGroup, pWhereGeoPermissionforGroupExists);
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Same query as BaseMaps_Internal, with the caller's group and flag in place of null and
        /// true. No match gives an empty array.
        /// </summary>
        internal GeoBaseMap[] BaseMap_Internal(GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)
        {
            if (logger.IsInfoEnabled) logger.Info("Start BaseMap (GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)");

            IDictionary<string, GeoBaseMap> myDictionary = mUserMgmt.GeoConnector.FindGeoBaseMaps(
                this, "", "", "", pGroup, pWhereGeoPermissionforGroupExists);

            if (logger.IsInfoEnabled) logger.Info("End BaseMap (GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)");

            return myDictionary.Values.ToArray();
        }

        /// <summary>
        /// Returns the Specified BaseMap for the Project.
        /// </summary>
        /// <param name="pBaseMapName">Name of the BaseMap.</param>
        /// <returns>GeoBaseMap</returns>
        public GeoBaseMap BaseMap(string pBaseMapName)
        {
            // Same connection pattern as the other public members.
            try
            {
                mUserMgmt.CheckDBConnection();
                return BaseMap_Internal(pBaseMapName);
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Looks up a base map by name within this project. No match throws P_BASEMAP_NOT_FOUND,
        /// and with several matches the first value is returned.
        /// </summary>
        internal GeoBaseMap BaseMap_Internal(string pBaseMapName)
        {
            if (logger.IsDebugEnabled) logger.Debug("Start BaseMap:pBaseMapName");

            IDictionary<string, GeoBaseMap> ht = mUserMgmt.GeoConnector.FindGeoBaseMaps
                (this, pBaseMapName, "", "", null, true);

            if (ht.Count == 0)
            {
                if (logger.IsDebugEnabled) 
                    logger.Debug("End BaseMap:pBaseMapName_Internal -> not found");
                throw new GeoException(GeoException.P_BASEMAP_NOT_FOUND, pBaseMapName);
            }
            else
            {
                if (logger.IsDebugEnabled) 
                    logger.Debug("End BaseMap:pBaseMapName_Internal -> found");
                return ht.Values.First();
            }
        }

        /// <summary>
        /// Returns the Specified BaseMap for the Project.
        /// </summary>
        /// <param name="pBaseMapGUID">GUID of the BaseMap.</param>
        /// <returns>GeoBaseMap</returns>
        internal GeoBaseMap BaseMapByGUID_Internal(string pBaseMapGUID)
        {
            if (logger.IsDebugEnabled) logger.Debug("Start BaseMapByGUID_Internal");

            // Same lookup as the name version, with the GUID in the fourth argument. The not-found
            // exception carries the GUID.
            IDictionary<string, GeoBaseMap> ht = mUserMgmt.GeoConnector.FindGeoBaseMaps(
                this, "", "", pBaseMapGUID, null, true);

            if (ht.Count == 0)
            {
                if (logger.IsDebugEnabled)
                    logger.Debug("End BaseMapByGUID_Internal -> not found");
                throw new GeoException(GeoException.P_BASEMAP_NOT_FOUND, pBaseMapGUID);
            }
            else
            {
                if (logger.IsDebugEnabled)
                    logger.Debug("End BaseMapByGUID_Internal -> found");
                return ht.Values.First();
            }
        }

        //---------------------------------------------------------------------------
        //
        //	Create BaseMap but do not save it
        //
        //---------------------------------------------------------------------------
        public GeoBaseMap InsertBaseMap(string pName,
            string pDescription)
        {
            // Same connection pattern as the other public members.
            try
            {
                mUserMgmt.CheckDBConnection();
                return InsertBaseMap_Internal(pName, pDescription);
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Requires a non-empty name, failing with BM_NAME_REQUIRED otherwise. A name that
        /// FindGeoBaseMaps already finds for this project fails with BM_DUPLICATE_NAME_FOUND. Only
        /// after both checks is the base map built with this project's GUID as its owner.
        /// </summary>
        internal GeoBaseMap InsertBaseMap_Internal(string pName,
            string pDescription)
        {
            if (logger.IsInfoEnabled) logger.Info("Start InsertBaseMap_Internal");

            // Name and description are written only at Debug level, so Info logging shows just the
            // start and end entries.
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Name: " + pName);
                logger.Debug("Description: " + pDescription);
            }

            // Precondition check:
            if (string.IsNullOrEmpty(pName)) throw new GeoException(
                GeoException.BM_NAME_REQUIRED);

            // Validation check:
            if (mUserMgmt.GeoConnector.FindGeoBaseMaps(this, pName, "", "", 
                  null, true).Count > 0)
            {
                if (logger.IsInfoEnabled) logger.Info(
                    "End InsertBaseMap_Internal -> BM_DUPLICATE_NAME_FOUND");
                throw (new GeoException(GeoException.BM_DUPLICATE_NAME_FOUND,
                                Convert.ToString(pName)));
            }

            GeoBaseMap geoBaseMap = new GeoBaseMap(mUserMgmt, GUID, pName, pDescription);

            if (logger.IsInfoEnabled) logger.Info("End InsertBaseMap_Internal");

            return geoBaseMap;
        }
        #endregion BaseMaps

        #region DBValidate, DBWrite
        internal bool DBValidate()
        {
            if (logger.IsInfoEnabled) logger.Info("Start DBValidate");
            // Identity Check
            bool tmpIdentityCheck = true;

            if (logger.IsInfoEnabled) logger.Info("End DBValidate");
            return tmpIdentityCheck;
        }

        /// <summary>
        /// Saves only when IsSaveNecessary holds, then copies Name, Description and ConfigLocation
        /// into the Orig fields and sets State to Saved. The copy comes after Save, so if Save
        /// throws, the Orig values and State keep their old values. The method returns true in both
        /// branches; failures surface only as exceptions.
        /// </summary>
        internal bool DBWrite()
        {
            if (logger.IsInfoEnabled) logger.Info("Start DBWrite");
            
            if (IsSaveNecessary)
            {
                if (logger.IsInfoEnabled) logger.Info("Start DBWrite.Save");

                mUserMgmt.GeoConnector.Save(this);
                strNameOrig = Name;
                strDescriptionOrig = Description;
                strConfigLocationOrig = ConfigLocation;
                State = GeoObjectState.Saved;

                if (logger.IsInfoEnabled) logger.Info("End DBWrite.Save");
            }

            if (logger.IsInfoEnabled) logger.Info("End DBWrite");
            return true;
        }
        #endregion    
        
        #region Delete and other methods
        //---------------------------------------------------------------------------
        //
        //	Delete myself
        //  Precondition:
        //		- No GeoGroups must be attached to this GeoProject which has to be
        //        deleted.
        //
        //---------------------------------------------------------------------------
        public override void Delete()
        {
            // Same connection pattern as the other public members. The finally block closes the
            // connection whether or not the consistency check throws.
            try
            {
                mUserMgmt.CheckDBConnection();
                Delete_Internal();
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Refuses deletion while any group still belongs to this project, using the same
        /// FindGroups_Internal query as Groups_Internal. Configurations, maps and map views are not
        /// looked up here before the project is handed to the connector's Delete.
        /// </summary>
        internal void Delete_Internal()
        {
            if ( logger.IsInfoEnabled ) logger.Info("Start Delete");

            // Objekte dürfen nur gelöscht werden, wenn sie nicht referenziert werden
            // Check for consistence
            if (logger.IsDebugEnabled) logger.Debug("Start Check for Consistency - GeoGroups");

            GeoGroup[] myGroups = mUserMgmt.FindGroups_Internal(strGUID, "", "", "", "", false);
            // The exception reports the group count plus the first group's name and GUID. For
            // example, three attached groups give "3" and the name and GUID of myGroups[0].
            if ( myGroups.Length != 0 )
            {
                throw new GeoException(
                    GeoException.P_DELETE_CONSISTENCY_ERROR_G,
                    Convert.ToString(myGroups.Length),
                    myGroups[0].Name, myGroups[0].GUID);
            }

            if (logger.IsDebugEnabled) logger.Debug("End Check for Consistency - GeoGroups");          

            // As in DeleteMapView_Internal, State is marked Deleted before the connector call, so
            // it stays Deleted even if that call throws.
            State = GeoObjectState.Deleted;

            mUserMgmt.GeoConnector.Delete(this);

            if ( logger.IsInfoEnabled ) logger.Info("End Delete");
        }
        #endregion       
        
        #region query methods
        /// <summary>
        /// Checks, whether a specific GeoProjectConfiguration exists.
        /// </summary>
        /// <param name="pGroup">Group</param>
        /// <returns>true, if GeoProjectConfiguration exists.</returns>
        public bool hasProjectConfig(GeoGroup pGroup)
        {
            // Same connection pattern as the other public members.
            try
            {
                mUserMgmt.CheckDBConnection();
                return hasProjectConfig_Internal(pGroup);
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// A null group fails with A_NULLREFERENCE. Otherwise the method runs the configuration
        /// lookup for this project and group and answers true when it returns at least one entry.
        /// ProjectConfiguration_Internal(GeoGroup) runs the same query but throws where this
        /// returns false.
        /// </summary>
        internal bool hasProjectConfig_Internal(GeoGroup pGroup)
        {
            if (logger.IsInfoEnabled) logger.Info("Start hasProjectConfig:Group");

            // Precondition check:
            if (pGroup == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "Group");

            if (logger.IsInfoEnabled) logger.Info("End hasProjectConfig:Group");

            return mUserMgmt.GeoConnector.FindGeoProjectConfigurations(this, pGroup, 
                "", "", "", "", "").Count > 0;
        }

        #region IComparable Members
        /// <summary>
        /// Relation compare with an other instance
        /// </summary>
        /// <param name="obj">GeoProject</param>
        /// <returns>-1 / 0 / 1</returns>
        public override int CompareTo(object obj)
        {
            // Orders projects by Name using string.CompareTo, which compares by the current
            // culture. Any other type, including null, fails the is test and throws a plain
            // System.Exception instead of a GeoException.
            if (obj is GeoProject)
                return Name.CompareTo(((GeoProject)obj).Name);
            else
                throw new System.Exception("Object for Comparison is not an GeoProject");
        }
        #endregion

        #region hasMapViews
        /// <summary>
        /// Checks, if there exist any MapViews for the GeoProjekt.
        /// </summary>
        /// <returns></returns>
        public bool hasMapViews()
        {
            // Same connection pattern as the other public members.
            try
            {
                mUserMgmt.CheckDBConnection();
                return hasMapViews_Internal();
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Counts the same query MapViews_Internal reads and answers whether at least one map view
        /// exists for this project.
        /// </summary>
        internal bool hasMapViews_Internal()
        {
            if (logger.IsInfoEnabled) logger.Info("Start hasMapViews_Internal");

            if (logger.IsInfoEnabled) logger.Info("End hasMapViews_Internal");

            return mUserMgmt.GeoConnector.FindGeoMapViews(this, "", "", 
                "", null, true).Count > 0;
        }
        #endregion hasMapViews

        #region hasBaseMaps
        /// <summary>
        /// Checks, if there exist any BaseMaps for the GeoProjekt.
        /// </summary>
        /// <returns></returns>
        public bool hasBaseMaps()
        {
            // Same connection pattern as the other public members.
            try
            {
                mUserMgmt.CheckDBConnection();
                return hasBaseMaps_Internal();
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Counts the same query BaseMaps_Internal reads and answers whether at least one base map
        /// exists for this project.
        /// </summary>
        internal bool hasBaseMaps_Internal()
        {
            if (logger.IsInfoEnabled) logger.Info("Start hasBaseMaps_Internal");

            if (logger.IsInfoEnabled) logger.Info("End hasBaseMaps_Internal");

            return mUserMgmt.GeoConnector.FindGeoBaseMaps(this, "",
                "", "", null, true).Count > 0;
        }
        #endregion hasBaseMaps
        #endregion       

        #region InsertMapView

        public GeoMapView InsertMapView(string pName,
            string pDescription)
        {
            // Same connection pattern as the other public members.
            try
            {
                mUserMgmt.CheckDBConnection();
                return InsertMapView_Internal(pName, pDescription);
            }

            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Same rules as InsertBaseMap_Internal, for map views. A null or empty name fails with
        /// MV_NAME_REQUIRED, and a name that FindGeoMapViews already finds in this project fails
        /// with MV_DUPLICATE_NAME_FOUND. Only then is the view built with this project's GUID as
        /// its owner.
        /// </summary>
        internal GeoMapView InsertMapView_Internal(string pName,
            string pDescription)
        {
            if (logger.IsInfoEnabled) logger.Info("Start InsertMapView_Internal");

            if (logger.IsDebugEnabled)
            {
                logger.Debug("Name: " + pName);
                logger.Debug("Description: " + pDescription);
            }

            // Precondition check:
            if ( pName == null || pName.Equals("") )
                throw new GeoException(GeoException.MV_NAME_REQUIRED);

            // Validation check:
            if (mUserMgmt.GeoConnector.FindGeoMapViews(this, pName, "", "", 
                    null, true).Count > 0)
                throw (new GeoException(GeoException.MV_DUPLICATE_NAME_FOUND, Convert.ToString(pName)));

            GeoMapView geoMapView = new GeoMapView(mUserMgmt, GUID, pName, pDescription);

            if (logger.IsInfoEnabled) logger.Info("End InsertMapView_Internal");

            return geoMapView;
        }
        #endregion

        #region Displayname Methods
        /// <summary>
        /// Appends the description in parentheses when it is not empty. For example, Name "Roads"
        /// with Description "Main net" gives "Roads (Main net)", while an empty description gives
        /// just "Roads".
        /// </summary>
        public override string DisplayName(bool bToolTip)
        {
            if (Description.Equals(""))
                return Name;
            else
                return Name + " (" + Description + ")";
        }
        #endregion
        #endregion Public Methods
    }
}
