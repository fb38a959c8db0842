using System;
using System.Linq;
using log4net;

namespace bralemex.UserMgmt
{
    /// <summary>
    /// GeoCLM-TablePermission
    /// </summary>
    public class GeoTablePermission : GeoObject
    {
        #region Logger
        private static readonly ILog logger = LogManager.GetLogger(typeof(GeoTablePermission));
        #endregion

        #region SQL Variables
        internal static string sqlTable = "UM_TABLEPERMISSION";
        internal static string sqlTableGUID = "TABLE_ID";
        internal static string sqlGroupID = "GROUP_ID";
        internal static string sqlFilterGUID = "FILTER_ID";
        internal static string sqlView = "CANVIEW";
        internal static string sqlQueryAttribute = "CANQUERYATTR";
        internal static string sqlSelect = "CANSELECTSPATIAL";
        internal static string sqlQueryMetaInfo = "CANQUERYINFO";
        internal static string sqlCreateObject = "CANCREATE";
        internal static string sqlModifyObject = "CANEDIT";
        internal static string sqlDeleteObject = "CANDELETE";
        #endregion

        #region Memberfelder
        /// <summary>
        /// Permission to view
        /// </summary>
        private Boolean bView = false;
        /// <summary>
        /// Permission to read spatial Data
        /// </summary>
        private Boolean bSelect = false;
        /// <summary>
        /// Permission to read Attributes
        /// </summary>
        private Boolean bQueryAttribute = false;
        /// <summary>
        /// Permission to read meta Data
        /// </summary>
        private Boolean bQueryMetaInfo = false;
        /// <summary>
        /// Permission to create Objects
        /// </summary>
        private Boolean bCreateObject = false;
        /// <summary>
        /// Permission to edit Objects
        /// </summary>
        private Boolean bModifyObject = false;
        /// <summary>
        /// Permission to delete Objects
        /// </summary>
        private Boolean bDeleteObject = false;

        /// <summary>
        /// Permission to view BEFOR any update
        /// </summary>
        private Boolean bViewOrig = false;
        /// <summary>
        /// Permission to read spatial Data BEFOR any update
        /// </summary>
        private Boolean bSelectOrig = false;
        /// <summary>
        /// Permission to read Attributes BEFOR any update
        /// </summary>
        private Boolean bQueryAttributeOrig = false;
        /// <summary>
        /// Permission to read meta Data BEFOR any update
        /// </summary>
        private Boolean bQueryMetaInfoOrig = false;
        /// <summary>
        /// Permission to create Objects BEFOR any update
        /// </summary>
        private Boolean bCreateObjectOrig = false;
        /// <summary>
        /// Permission to edit Objects BEFOR any update
        /// </summary>
        private Boolean bModifyObjectOrig = false;
        /// <summary>
        /// Permission to delete Objects BEFOR any update
        /// </summary>
        private Boolean bDeleteObjectOrig = false;

        /// <summary>
        /// GUID of the owning GeoTable. It is set only in the constructors and has no Orig copy.
        /// </summary>
        internal String mGeoTableGUID;

        /// <summary>
        /// GUID of the GeoGroup
        /// </summary>
        private String strGroupID = "";
        /// <summary>
        /// GUID of the GeoGroup BEFOR any update
        /// </summary>
        private String strGroupIDOrig = "";
        
        /// <summary>
        /// An empty filter ID means the permission has no spatial filter.
        /// </summary>
        private String strFilterID = "";
        private String strFilterIDOrig = "";
        #endregion

        #region Constructors
        /// <summary>
        /// Create a new GeoTable-Permission
        /// </summary>
        /// <param name="pUserMgmt">GeoUserMgmt</param>
        /// <param name="pGeoTableGUID">GUID of GeoTable</param>
        /// <param name="pGroup">GeoGroup</param>
        /// <param name="pFilter">Spatial filter (can be null for no filter)</param>
        /// <param name="pView">GeoTable can be view by the group</param>
        /// <param name="pSelect">Value of the spatial fields can be queried by the group</param>
        /// <param name="pQueryAttr">Value of the attribute fields can be queried by the group</param>
        /// <param name="pQueryMetaInfo">the meta info of the GeoTable can be queried by the group</param>
        /// <param name="pCreate">Objects can be created by the group</param>
        /// <param name="pModify">Objects can be modified by the group</param>
        /// <param name="pDelete">Objects can be deleted by the group</param>
        internal GeoTablePermission(GeoUserMgmt pUserMgmt, String pGeoTableGUID, GeoGroup pGroup, GeoFilter pFilter,
                                      Boolean pView, Boolean pSelect, Boolean pQueryAttr,Boolean pQueryMetaInfo,
                                      Boolean pCreate, Boolean pModify, Boolean pDelete)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start Constructor"); }

            // An empty table GUID is treated the same as null.
            if (String.IsNullOrEmpty(pGeoTableGUID)) { throw new GeoException(GeoException.A_NULLREFERENCE, "GeoTable"); }
            if (pGroup == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup"); }

            mUserMgmt = pUserMgmt;
                        
            State = GeoObjectState.Initiated;

            // Set Basic Members
            mGeoTableGUID = pGeoTableGUID;

            // A null filter leaves the filter ID empty, which means no filter.
            if(pFilter != null )
                strFilterID = pFilter.GUID;

            // The group is stored only by its GUID. The group object is looked up again when it is
            // needed.
            GroupID = pGroup.GUID;

            bView = pView;
            bSelect = pSelect;
            bQueryAttribute = pQueryAttr;
            bQueryMetaInfo = pQueryMetaInfo;
            bCreateObject = pCreate;
            bModifyObject = pModify;
            bDeleteObject = pDelete;

            strGUID = NewGUID();

            // Changed just before DBWrite, so the new permission is saved from the constructor.
            State = GeoObjectState.Changed;

            // Write to Database
            DBWrite();

            if (logger.IsInfoEnabled) { logger.Info("End Constructor"); }
        }

        /// <summary>
        /// loads an existing GeoCLM-Table-Permission
        /// </summary>
        /// <param name="pUserMgmt">GeoUserMgmt</param>
        /// <param name="pGeoTableGUID">GUID of GeoTable</param>
        /// <param name="pGUID">GUID</param>
        /// <param name="pGroupGUID">GeoGroup GUID</param>
        /// <param name="pFilterGUID">GeoFilter GUID</param>
        /// <param name="pView">GeoTable can be view by the group</param>
        /// <param name="pSelect">Value of the spatial fields can be queried by the group</param>
        /// <param name="pQueryAttr">Value of the attribute fields can be queried by the group</param>
        /// <param name="pQueryMetaInfo">the meta info of the GeoTable can be queried by the group</param>
        /// <param name="pCreate">Objects can be created by the group</param>
        /// <param name="pModify">Objects can be modified by the group</param>
        /// <param name="pDelete">Objects can be deleted by the group</param>
        internal GeoTablePermission(GeoUserMgmt pUserMgmt, String pGeoTableGUID, 
                                    String pGUID,
                                    String pGroupGUID,String pFilterGUID,
                                    Boolean pView, Boolean pSelect, Boolean pQueryAttr, Boolean pQueryMetaInfo,
                                    Boolean pCreate, Boolean pModify, Boolean pDelete)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start Constructor:GUID"); }

            // The group GUID is not checked here. An empty group GUID makes Group return null.
            if (String.IsNullOrEmpty(pGeoTableGUID)) { throw new GeoException(GeoException.A_NULLREFERENCE, "GeoTable"); }

            mUserMgmt = pUserMgmt;

            State = GeoObjectState.Initiated;

            // Set Basic Members
            mGeoTableGUID = pGeoTableGUID;

            strGroupID = pGroupGUID;
            strGroupIDOrig = pGroupGUID;
                        
            // Loaded values become the Orig baseline. A null filter GUID from the caller would
            // make Filter_Internal throw on Equals.
            strFilterID = pFilterGUID;
            strFilterIDOrig = pFilterGUID;

            bView = pView; 
            bViewOrig = pView;
            bSelect = pSelect;
            bSelectOrig = pSelect;
            bQueryAttribute = pQueryAttr;
            bQueryAttributeOrig = pQueryAttr;
            bQueryMetaInfo = pQueryMetaInfo;
            bQueryMetaInfoOrig = pQueryMetaInfo;
            bCreateObject = pCreate;
            bCreateObjectOrig = pCreate;
            bModifyObject = pModify;
            bModifyObjectOrig = pModify;
            bDeleteObject = pDelete;
            bDeleteObjectOrig = pDelete;

            strGUID = pGUID;

            State = GeoObjectState.Loaded;

            if (logger.IsInfoEnabled) { logger.Info("Start Constructor:GUID"); }
        }       
        #endregion

        #region Group
        /// <summary>
        /// Gets the Group of the Permission
        /// </summary>
        public GeoGroup Group
        {
            get
            {
                // The empty check is repeated so that no connection is opened when there is no
                // group.
                if (strGroupID.Equals("")) { return null; }

                //Check DB-Connection
                try
                {
                    mUserMgmt.CheckDBConnection();
                    return Group_Internal;
                }
                finally { mUserMgmt.CloseDBConnection(); }
            }
        }

        /// <summary>
        /// Gets the Group for that GeoCLM-Table permission
        /// </summary>
        internal GeoGroup Group_Internal
        {
            get
            {
                if (strGroupID.Equals("")) { return null; }
                
                // First() throws if the stored group GUID no longer matches any group.
                return mUserMgmt.GeoConnector.FindGeoGroups("", "", strGroupID, "", "", "", "", "").Values.First();
            }
        }

        /// <summary>
        /// GUID of GeoGroup
        /// </summary>
        internal String GroupID
        {
            get { return strGroupID; }
            // This setter does not change the state or save. It is used by the constructor before
            // the first DBWrite.
            set { strGroupID = value;  }
        }

        /// <summary>
        /// GUID of GeoGroup before any update
        /// </summary>
        internal String GroupIDOrig
        {
            get { return strGroupIDOrig; }
        }
        #endregion
        
        #region Filter
        /// <summary>
        /// GeoFilter of the Permission
        /// </summary>
        public GeoFilter Filter
        {
            get
            {
                //Check DB-Connection
                try
                {
                    mUserMgmt.CheckDBConnection();
                    return Filter_Internal;
                }
                finally { mUserMgmt.CloseDBConnection(); }
            }
            set
            {
                Filter_Internal = value;
            }
        }

        /// <summary>
        /// GeoFilter of the Permission
        /// </summary>
        internal GeoFilter Filter_Internal
        {
            get
            {
                if (!strFilterID.Equals(""))
                {
                    // First() throws if the stored filter GUID no longer matches any filter.
                    return mUserMgmt.GeoConnector.FindGeoFilter("", strFilterID).Values.First();
                }
                return null;             
            }
            set
            {
                {
                    // Setting null clears the filter, and saves only if a filter was set. Setting
                    // the same filter writes nothing.
                    if (value == null)
                    {
                        if (!strFilterID.Equals(""))
                        {
                            strFilterID = "";
                            State = GeoObjectState.Changed;

                            // Write to Database
                            DBWrite();
                        }

                    }
                    else if (strFilterID != value.GUID)
                    {
                        strFilterID = value.GUID;
                        State = GeoObjectState.Changed;

                        // Write to Database
                        DBWrite();
                    }
                }

            }
        }

        /// <summary>
        /// GUID of GeoFilter
        /// </summary>
        internal String FilterID
        {
            get { return strFilterID; }
        }

        /// <summary>
        /// GUID of GeoFilter before any update
        /// </summary>
        internal String FilterIDOrig
        {
            get { return strFilterIDOrig; }
        }
        #endregion

        #region Database-Methoden

        /// <summary>
        /// evalutes a Permission
        /// </summary>
        /// <param name="pType">GeoTablePermissionType</param>
        /// <returns></returns>
        public Boolean Permission(GeoTablePermissionType pType)
        {
            switch (pType)
            {
                case GeoTablePermissionType.View: return bView;
                case GeoTablePermissionType.Select: return bSelect;
                case GeoTablePermissionType.QueryAttribute: return bQueryAttribute; 
                case GeoTablePermissionType.QueryMetaInfo: return bQueryMetaInfo;
                case GeoTablePermissionType.CreateObject: return bCreateObject;
                case GeoTablePermissionType.ModifyObject: return bModifyObject;
                case GeoTablePermissionType.DeleteObject: return bDeleteObject;
                // Unknown types deny the permission, returning false with a warning.
                default:
                  logger.Warn("unknown GeoTablePermissionType :" + pType.ToString());
                  return false; 
            }
        }

        /// <summary>
        /// evalutes a Permission befor any update
        /// </summary>
        /// <param name="pType">GeoTablePermissionType</param>
        /// <returns></returns>
        internal Boolean PermissionOrig(GeoTablePermissionType pType)
        {
            switch (pType)
            {
                case GeoTablePermissionType.View: return bViewOrig;
                case GeoTablePermissionType.Select: return bSelectOrig;
                case GeoTablePermissionType.QueryAttribute: return bQueryAttributeOrig; 
                case GeoTablePermissionType.QueryMetaInfo: return bQueryMetaInfoOrig;
                case GeoTablePermissionType.CreateObject: return bCreateObjectOrig;
                case GeoTablePermissionType.ModifyObject: return bModifyObjectOrig;
                case GeoTablePermissionType.DeleteObject: return bDeleteObjectOrig;
                default:
                    logger.Warn("unknown GeoTablePermissionType :" + pType.ToString()); 
                    return false; 
            }
        }

        /// <summary>
        /// set the perssion Type
        /// </summary>
        /// <param name="pType">GeoTablePermissionType</param>
        /// <param name="pBool">Is Allowed</param>
        public void Permission(GeoTablePermissionType pType, Boolean pBool)
        {
            switch (pType)
            {
                case GeoTablePermissionType.View:

                    // Each flag is saved only when its value actually changes.
                    if (bView != pBool)
                    {
                        bView = pBool;
                        State = GeoObjectState.Changed;

                        // Write to Database
                        DBWrite();
                    }
                    break;

                case GeoTablePermissionType.Select:

                    if (bSelect != pBool)
                    {
                        bSelect = pBool;
                        State = GeoObjectState.Changed;

                        // Write to Database
                        DBWrite();
                    }
                    break;

                case GeoTablePermissionType.QueryAttribute:

                    if (bQueryAttribute != pBool)
                    {
                        bQueryAttribute = pBool;
                        State = GeoObjectState.Changed;

                        // Write to Database
                        DBWrite();
                    }
                    break;

                case GeoTablePermissionType.QueryMetaInfo:

                    if (bQueryMetaInfo != pBool)
                    {
                        bQueryMetaInfo = pBool;
                        State = GeoObjectState.Changed;

                        // Write to Database
                        DBWrite();
                    }
                    break;

                case GeoTablePermissionType.CreateObject:

                    if (bCreateObject != pBool)
                    {
                        bCreateObject = pBool;
                        State = GeoObjectState.Changed;

                        // Write to Database
                        DBWrite();
                    }
                    break;

                case GeoTablePermissionType.ModifyObject:

                    if (bModifyObject != pBool)
                    {
                        bModifyObject = pBool;
                        State = GeoObjectState.Changed;

                        // Write to Database
                        DBWrite();
                    }
                    break;

                case GeoTablePermissionType.DeleteObject:
                    if (bDeleteObject != pBool)
                    {
                        bDeleteObject = pBool;
                        State = GeoObjectState.Changed;

                        // Write to Database
                        DBWrite();
                    }
                    break;
                default:
                    // An unknown type is ignored without a warning, unlike the getters.
                    break; ;
            }
        }

        /// <summary>
        /// save the GeoCLM-Table-Permission
        /// </summary>
        internal void DBWrite()
        {
            if (logger.IsInfoEnabled) { logger.Info("Start DBWrite"); }

            if(IsSaveNecessary)
            {

                if (logger.IsInfoEnabled) { logger.Info("Start DBWrite.Save"); }
                mUserMgmt.GeoConnector.Save(this);
                    
                // After a save, every Orig field equals the current value, so the next comparison
                // starts from the saved state.
                strGroupIDOrig = GroupID;

                strFilterIDOrig = FilterID;

                bCreateObjectOrig = bCreateObject;
                bModifyObjectOrig = bModifyObject;
                bDeleteObjectOrig = bDeleteObject;
                bSelectOrig = bSelect;
                bViewOrig = bView;
                bQueryAttributeOrig = bQueryAttribute;
                bQueryMetaInfoOrig = bQueryMetaInfo;

                State = GeoObjectState.Saved;

                if (logger.IsInfoEnabled) { logger.Info("End DBWrite.Save"); }
            }
            
            if (logger.IsInfoEnabled) { logger.Info("End DBWrite"); }
        }

     #endregion

        #region Table
        /// <summary>
        /// Gets the Table of the Permission
        /// </summary>
        public GeoTable Table
        {
            get
            {
                //Check DB-Connection
                try
                {
                    mUserMgmt.CheckDBConnection();
                    return Table_Internal;
                }
                finally { mUserMgmt.CloseDBConnection(); }
            }
        }

        /// <summary>
        /// Gets the Table of the Permission
        /// </summary>
        private GeoTable Table_Internal
        {
            // First() throws if the owning table is not found.
            get {  return mUserMgmt.GeoConnector.FindGeoTables("", "", mGeoTableGUID, "", "",true).Values.First(); }
        }
        #endregion

        #region Delete
        /// <summary>
        /// Delete 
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
        /// Delete 
        /// </summary>
        internal void Delete_Internal()
        {
            if (logger.IsInfoEnabled) { logger.Info("Start Delete"); }

            State = GeoObjectState.Deleted;

            // Delete Objbect itself
            mUserMgmt.GeoConnector.Delete(this);


            if (logger.IsInfoEnabled) { logger.Info("End Delete"); }

        }
        #endregion

        #region GeoObject-abstrakte Methoden
        /// <summary>
        /// compare two IGeoTablePermission
        /// </summary>
        /// <param name="obj">IGeoTablePermission</param>
        /// <returns>result of the comparison of the GUIDs</returns>
        public override int CompareTo(Object obj)
        {
            if (obj is GeoTablePermission) 
            { 
                // Permissions sort by GUID, not by a display value.
                return this.GUID.CompareTo(((GeoTablePermission)obj).GUID); 
            }

            else
                throw new Exception("Object for Comparison is not an GeoTablePermission");
        }

        /// <summary>
        /// returns the name for a textblock
        /// </summary>
        /// <param name="bToolTip">true if for ToopTip</param>
        /// <returns>name of textblock</returns>
        public override string DisplayName(bool bToolTip)
        {
            // Table opens and closes its own connection, and Description and Name are then read
            // from the returned object.
            GeoTable lTable = Table;

            if (string.IsNullOrEmpty(lTable.Description)) { return lTable.Name; }

            else { return lTable.Name + " (" + lTable.Description + ")"; }
        }
        #endregion
    }

    /// <summary>
    /// TablePermission for COM
    /// </summary>
    internal class GeoTablePermission_Extended : GeoTablePermission, IGeoTablePermission
    {
        #region Logger
        private static readonly ILog logger = LogManager.GetLogger(typeof(GeoTablePermission_Extended));
        #endregion

        #region Memberfelder
        
        /// <summary>
        /// Holds the filter object passed at construction for the interface property. It does not
        /// follow later changes to the base filter ID.
        /// </summary>
        GeoFilter mFilterForInterFaceOnly;

        #endregion


        #region Constructors
        /// <summary>
        /// Create a new GeoTable-Permission
        /// </summary>
        /// <param name="puserMgmt">GeoUserMgmt</param>
        /// <param name="pGeoTable">GeoTable</param>
        /// <param name="pGUID">GUID</param>
        /// <param name="pGroupGUID">GUID of the Group</param>
        /// <param name="pFilterForInterFaceOnly">Spatial filter (can be null for no filter)</param>
        /// <param name="pView">GeoTable can be view by the group</param>
        /// <param name="pSelect">Value of the spatial fields can be queried by the group</param>
        /// <param name="pQueryAttr">Value of the attribute fields can be queried by the group</param>
        /// <param name="pQueryMetaInfo">the meta info of the GeoTable can be queried by the group</param>
        /// <param name="pCreate">Objects can be created by the group</param>
        /// <param name="pModify">Objects can be modified by the group</param>
        /// <param name="pDelete">Objects can be deleted by the group</param>
        internal GeoTablePermission_Extended(GeoUserMgmt puserMgmt, GeoTable pGeoTable, String pGUID,String pGroupGUID, GeoFilter pFilterForInterFaceOnly,
                                      Boolean pView, Boolean pSelect, Boolean pQueryAttr, Boolean pQueryMetaInfo,
                                      Boolean pCreate, Boolean pModify, Boolean pDelete)
            : base(puserMgmt,pGeoTable.GUID, pGUID, pGroupGUID, pFilterForInterFaceOnly == null ? "" : pFilterForInterFaceOnly.GUID,
                     pView, pSelect, pQueryAttr, pQueryMetaInfo,
                     pCreate, pModify, pDelete)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start Constructor:GUID"); }

            mFilterForInterFaceOnly = pFilterForInterFaceOnly;


            if (logger.IsInfoEnabled) { logger.Info("Start Constructor:GUID"); }
        }

        #endregion

        #region Filter
        /// <summary>
        /// GeoFilter of the Permission
        /// </summary>
        public IGeoFilter Filter
        {
            get 
            {
                // Only query and extent filters are exposed. Any other filter type appears as
                // null.
                if (mFilterForInterFaceOnly == null) return null;

                if (mFilterForInterFaceOnly is GeoQueryFilter)
                {
                    return (IGeoQueryFilter)mFilterForInterFaceOnly;
                }

                if (mFilterForInterFaceOnly is GeoExtentFilter)
                {
                    return (IGeoExtentFilter)mFilterForInterFaceOnly;
                }

                return null;
            }
        }
        #endregion
    }
}
