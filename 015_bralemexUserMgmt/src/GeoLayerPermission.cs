/*
 * Represents one group's eight yes/no rights on a layer, stored as a UM_LAYERPERMISSION record
 * that links a layer GUID, a group GUID and an optional filter GUID. The first constructor creates
 * a permission with a fresh GUID and saves it at once. The second rebuilds a stored one and copies
 * every value into an Orig twin. Changes made through the Filter setter or Permission(type, value)
 * mark the object Changed and call DBWrite, which saves and then refreshes every Orig field.
 * Group, filter and layer are resolved from their GUIDs through mUserMgmt each time they are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace bralemex.UserMgmt
{
    /// <summary>
    /// Permission of a group for a layer
    /// </summary>
    public class GeoLayerPermission : GeoObject
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(GeoLayerPermission));

        /// <summary>
        /// Table and column names for the permission record, kept as internal static fields so
        /// other classes in the assembly can refer to them by name.
        /// </summary>
        internal static string sqlTable = "UM_LAYERPERMISSION";
        internal static string sqlLayerGUID = "LAYER_ID";
        internal static string sqlGroupID = "GROUP_ID";
        internal static string sqlFilterGUID = "FILTER_ID";
        internal static string sqlView = "CANVIEW";
        internal static string sqlQueryAttribute = "CANQUERYATTR";
        internal static string sqlSelect = "CANSELECTSPATIAL";
        internal static string sqlQueryMetaInfo = "CANQUERYINFO";
        internal static string sqlCreateObject = "CANCREATE";
        internal static string sqlModifyObject = "CANEDIT";
        internal static string sqlDeleteObject = "CANDELETE";
        internal static string sqlModifyGeometry = "CANEDITGEOMETRY";

        /// <summary>
        /// The empty string stands for "none": Filter_Internal and Group_Internal return null for
        /// it without querying.
        /// </summary>
        private string strGroupID = "";
        private string strFilterID = "";

        private bool bView;
        private bool bSelect;
        private bool bQueryAttribute;
        private bool bQueryMetaInfo;
        private bool bCreateObject;
        private bool bModifyObject;
        private bool bModifyGeometry;
        private bool bDeleteObject;

        // values from database
        internal string mGeoLayerGUID;
        /// <summary>
        /// These are refreshed together by DBWrite after every save and read back through
        /// GroupIDOrig, FilterIDOrig and PermissionOrig.
        /// </summary>
        private string strGroupIDOrig = "";
        private string strFilterIDOrig = "";
        private bool bViewOrig;
        private bool bSelectOrig;
        private bool bQueryAttributeOrig;
        private bool bQueryMetaInfoOrig;
        private bool bCreateObjectOrig;
        private bool bModifyObjectOrig;
        private bool bModifyGeometryOrig;
        private bool bDeleteObjectOrig;

        #region Constructors

        /// <summary>
        /// Creates a new permission for the given layer GUID and group and saves it before
        /// returning. A null filter leaves the filter ID empty, while a null group or an empty
        /// layer GUID throws A_NULLREFERENCE.
        /// </summary>
        internal GeoLayerPermission(GeoUserMgmt pUserMgmt, string pGeoLayerGUID, GeoGroup pGroup, GeoFilter pFilter, bool pView, bool pSelect, bool pQueryAttr, bool pQueryMetaInfo, bool pCreate, bool pModify, bool pDelete, bool pModifyGeometry)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start Constructor"); }

            if (String.IsNullOrEmpty(pGeoLayerGUID))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoLayer");
            }

            if (pGroup == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");
            }

            mUserMgmt = pUserMgmt;

            this.State = GeoObject.GeoObjectState.Initiated;

            mGeoLayerGUID = pGeoLayerGUID;

            if (pFilter != null)
            {
                strFilterID = pFilter.GUID;
            }
            // Only the group's GUID is kept, not the object; Group_Internal looks the group up
            // again when asked.
            strGroupID = pGroup.GUID; 
            
            bView = pView;
            bSelect = pSelect;
            bQueryAttribute = pQueryAttr;
            bQueryMetaInfo = pQueryMetaInfo;
            bCreateObject = pCreate;
            bModifyObject = pModify;
            bModifyGeometry = pModifyGeometry;
            bDeleteObject = pDelete;

            // The GUID and the Changed state are set last, after all the rights, so the DBWrite
            // call below saves a complete record and then fills the Orig fields.
            this.strGUID = GeoObject.NewGUID();
            this.State = GeoObject.GeoObjectState.Changed;

            DBWrite();

            if (logger.IsInfoEnabled) { logger.Info("End Constructor"); }
        }
        
        /// <summary>
        /// Rebuilds a stored permission from raw GUIDs without saving: State ends as Loaded and no
        /// DBWrite is called. Only the layer GUID is checked; the group and filter GUIDs are taken
        /// as given.
        /// </summary>
        internal GeoLayerPermission(GeoUserMgmt pUserMgmt, string pGeoLayerGUID, string pGUID, string pGroupGUID, string pFilterGUID, bool pView, bool pSelect, bool pQueryAttr, bool pQueryMetaInfo, bool pCreate, bool pModify, bool pDelete, bool pModifyGeometry)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start Constructor:GUID"); }

            if (String.IsNullOrEmpty(pGeoLayerGUID))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoLayer");
            }

            mUserMgmt = pUserMgmt;

            this.State = GeoObject.GeoObjectState.Initiated;

            mGeoLayerGUID = pGeoLayerGUID;

            // Every value is set twice, so current and Orig agree right after loading.
            strGroupID = pGroupGUID;
            strGroupIDOrig = pGroupGUID;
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
            bModifyGeometry = pModifyGeometry;
            bModifyGeometryOrig = pModifyGeometry;
            bDeleteObject = pDelete;
            bDeleteObjectOrig = pDelete;

            this.strGUID = pGUID;
            this.State = GeoObject.GeoObjectState.Loaded;

            if (logger.IsInfoEnabled) { logger.Info("Start Constructor:GUID"); }
        }
        
        #endregion

        #region Properties
        public GeoGroup Group 
        {
            get
            {
                try 
                {
                    // The connection is opened for the group lookup and closed in finally, even
                    // when the lookup throws.
                    mUserMgmt.CheckDBConnection();
                    return Group_Internal;
                }
                finally { mUserMgmt.CloseDBConnection(); }
            }
        }

        internal GeoGroup Group_Internal
        {
            get
            {
                if (strGroupID != "")
                {
                    // The first group that FindGeoGroups returns for the stored GUID is used, and
                    // First throws InvalidOperationException if none matches.
                    return mUserMgmt.GeoConnector.FindGeoGroups("", "", strGroupID, "", "", "", "", "").Values.First<GeoGroup>();
                }
                else
                {
                    return null;
                }
            }
        }

        internal string GroupID { get { return strGroupID;} }
        internal string GroupIDOrig { get { return strGroupIDOrig; } }

        public GeoFilter Filter
        {
            get
            {
                try
                {
                    mUserMgmt.CheckDBConnection();
                    return Filter_Internal;
                }
                finally { mUserMgmt.CloseDBConnection(); }
            }
            // The setter delegates to Filter_Internal without opening or closing the connection
            // here.
            set { Filter_Internal = value; }
        }

        internal GeoFilter Filter_Internal {
            get {
                if (!strFilterID.Equals(""))
                {
                    // The filter is resolved through mUserMgmt.FindFilterByGUID_Internal rather
                    // than through GeoConnector directly.
                    return mUserMgmt.FindFilterByGUID_Internal(strFilterID);
                }
                else
                {
                    return null;
                }
            }
            set {
                // Null clears the filter and saves only if one was set. A filter with a different
                // GUID replaces it and saves, and the same GUID does nothing.
                if (value == null)
                {
                    if (strFilterID != "")
                    {
                        strFilterID = "";
                        State = GeoObject.GeoObjectState.Changed;
                        DBWrite();
                    }
                }
                else
                {
                    if (strFilterID != value.GUID)
                    {
                        strFilterID = value.GUID;
                        State = GeoObject.GeoObjectState.Changed;
                        DBWrite();
                    } 
                }
            }
        }

        internal string FilterID { get { return strFilterID; } }
        internal string FilterIDOrig { get { return strFilterIDOrig; } }

        /// <summary>
        /// Reads one current right by type. An enum value outside the eight known cases logs a
        /// warning and reports false instead of throwing.
        /// </summary>
        public bool Permission(GeoLayerPermissionType pType)
        {
            switch (pType)
            {
                case GeoLayerPermissionType.View:
                    return bView;

                case GeoLayerPermissionType.Select:
                    return bSelect;

                case GeoLayerPermissionType.QueryAttribute:
                    return bQueryAttribute;

                case GeoLayerPermissionType.QueryMetaInfo:
                    return bQueryMetaInfo;

                case GeoLayerPermissionType.CreateObject:
                    return bCreateObject;

                case GeoLayerPermissionType.ModifyObject:
                    return bModifyObject;

                case GeoLayerPermissionType.DeleteObject:
                    return bDeleteObject;

                case GeoLayerPermissionType.ModifyGeometry:
                    return bModifyGeometry;

                default:
                    logger.Warn("unknown GeoLayerPermissionType :" + pType.ToString());
                    return false;
            }
        }

        /// <summary>
        /// Gets Permission return original Value by Type
        /// </summary>
        /// <param name="pType">Permission Type</param>
        /// <returns>permission</returns>
        internal bool PermissionOrig(GeoLayerPermissionType pType)
        {
            // Same mapping as Permission, but over the Orig fields, so it reports the value as
            // last loaded or saved.
            switch (pType)
            {
                case GeoLayerPermissionType.View:
                    return bViewOrig;

                case GeoLayerPermissionType.Select:
                    return bSelectOrig;

                case GeoLayerPermissionType.QueryAttribute:
                    return bQueryAttributeOrig;

                case GeoLayerPermissionType.QueryMetaInfo:
                    return bQueryMetaInfoOrig;

                case GeoLayerPermissionType.CreateObject:
                    return bCreateObjectOrig;

                case GeoLayerPermissionType.ModifyObject:
                    return bModifyObjectOrig;

                case GeoLayerPermissionType.ModifyGeometry:
                    return bModifyGeometryOrig;

                case GeoLayerPermissionType.DeleteObject:
                    return bDeleteObjectOrig;

                default:
                    logger.Warn("unknown GeoLayerPermissionType :" + pType.ToString());
                    return false;
            }
        }




        /// <summary>
        /// Sets one right. An unchanged value returns without saving; otherwise the object is
        /// marked Changed and saved through DBWrite. Unknown types fall to default and are ignored
        /// without a warning.
        /// </summary>
        public void Permission(GeoLayerPermissionType pType, bool pBool)
        {
            switch (pType)
            {
                case GeoLayerPermissionType.View:
                    if (bView == pBool) { return; }
                    bView = pBool;
                    State = GeoObject.GeoObjectState.Changed;
                    DBWrite();
                    break;

                case GeoLayerPermissionType.Select:
                    if (bSelect == pBool) { return; }
                    bSelect = pBool;
                    State = GeoObject.GeoObjectState.Changed;
                    DBWrite();
                    break;

                case GeoLayerPermissionType.QueryAttribute:
                    if (bQueryAttribute == pBool) { return; }
                    bQueryAttribute = pBool;
                    State = GeoObject.GeoObjectState.Changed;
                    DBWrite();
                    break;

                case GeoLayerPermissionType.QueryMetaInfo:
                    if (bQueryMetaInfo == pBool) { return; }
                    bQueryMetaInfo = pBool;

                    State = GeoObject.GeoObjectState.Changed;
                    DBWrite();
                    break;

                case GeoLayerPermissionType.CreateObject:
                    if (bCreateObject == pBool) { return; }
                    bCreateObject = pBool;
                    State = GeoObject.GeoObjectState.Changed;
                    DBWrite();
                    break;

                case GeoLayerPermissionType.ModifyObject:
                    if (bModifyObject == pBool) { return; }
                    bModifyObject = pBool;
                    State = GeoObject.GeoObjectState.Changed;
                    DBWrite();
                    break;

                case GeoLayerPermissionType.DeleteObject:
                    // Written as a != test instead of an early return; the effect is the same,
                    // since break ends the method.
                    if (bDeleteObject != pBool) { 
                        bDeleteObject = pBool;

                        State = GeoObject.GeoObjectState.Changed;
                        DBWrite();
                    } 
                    break;

                case GeoLayerPermissionType.ModifyGeometry:
                    if (bModifyGeometry == pBool) { return; }
                    bModifyGeometry = pBool;

                    State = GeoObject.GeoObjectState.Changed;
                    DBWrite();
                    break;

                default:
                    break;
            }
        }

        #endregion

        #region DBFunctions

        internal void DBWrite()
        {
            if (logger.IsInfoEnabled) { logger.Info("Start DBWrite"); }


            // Saves only when the base class's IsSaveNecessary is true. It then copies every
            // current value, including group and filter IDs, into its Orig field and sets State to
            // Saved. Unlike GeoLayer.DBWrite, it returns nothing.
            if (IsSaveNecessary)
            {
                if (logger.IsInfoEnabled) { logger.Info("Start DBWrite.Save"); }

                mUserMgmt.GeoConnector.Save(this);

                strGroupIDOrig = strGroupID;
                strFilterIDOrig = strFilterID;
                bCreateObjectOrig = bCreateObject;
                bModifyObjectOrig = bModifyObject;
                bModifyGeometryOrig = bModifyGeometry;
                bDeleteObjectOrig = bDeleteObject;
                bSelectOrig = bSelect;
                bViewOrig = bView;
                bQueryAttributeOrig = bQueryAttribute;
                bQueryMetaInfoOrig = bQueryMetaInfo;
                State = GeoObject.GeoObjectState.Saved;

                if (logger.IsInfoEnabled) { logger.Info("End DBWrite.Save"); }
            }


            if (logger.IsInfoEnabled) { logger.Info("End DBWrite"); }
        }
        #endregion DBFunctions


        public GeoLayer Layer
        {
            get
            {
                // The layer is looked up by mGeoLayerGUID on every read, without opening or
                // closing the connection here. First throws if no layer with that GUID is found.
                IDictionary<string, GeoLayer> tmpGeoLayerList = mUserMgmt.GeoConnector.FindGeoLayers(null, "", "", mGeoLayerGUID, "", "", null, false);
                return tmpGeoLayerList.Values.First<GeoLayer>();
            }
        }

        #region Delete
        public override void Delete() {
            try
            {
                mUserMgmt.CheckDBConnection();
                Delete_Internal();
            }
            finally { mUserMgmt.CloseDBConnection(); }
        }


        public void Delete_Internal() {
            if (logger.IsInfoEnabled) { logger.Info("Start Delete"); }
            // State is set to Deleted before GeoConnector.Delete, so the object stays marked
            // Deleted even if that call throws.
            State = GeoObject.GeoObjectState.Deleted;

            mUserMgmt.GeoConnector.Delete(this);

            if (logger.IsInfoEnabled) { logger.Info("End Delete"); }
        }
        #endregion


        #region IComparable Members
        public override int CompareTo(object obj)
        {
            if (obj is GeoLayerPermission)
            {
                // Permissions are ordered by their GUID strings alone, unlike GeoLayer, which
                // orders by name and map.
                return this.GUID.CompareTo(((GeoLayerPermission)obj).GUID);
            }
            else
            {
                // Any argument that is not a GeoLayerPermission, including null, throws a plain
                // Exception.
                throw new Exception("Object for Comparison is not an GeoLayerPermission");
            }
        }
        #endregion IComparable Members

        public override string DisplayName(bool bToolTip) { 
            // Shows the owning layer rather than the group or rights, for example "Roads (Main
            // streets) - City". Reading Layer and then Map queries the database, and bToolTip is
            // not used.
            GeoLayer tmpLayer = this.Layer;
            if (string.IsNullOrEmpty(tmpLayer.Description)) {
                return tmpLayer.Name + " - " + tmpLayer.Map.Name;
            }else {
                return tmpLayer.Name + " (" + tmpLayer.Description + ") - " + tmpLayer.Map.Name;
            }
        }

    }
}
