/*
 * Represents one map layer as a record in the UM_LAYER table and manages the group permissions
 * attached to it. The first constructor builds a new layer with a fresh GUID and saves it at once.
 * The second rebuilds a stored layer and keeps a second copy of each value as its Orig twin. Every
 * setter that changes a value marks the object Changed and calls DBWrite, so edits go to
 * GeoConnector.Save immediately, and DBWrite then copies the saved values into the Orig fields.
 * Most public lookup and delete members open the connection through mUserMgmt, delegate to an
 * _Internal twin and close the connection in a finally block, while the map, feature class and
 * permissions are always fetched through mUserMgmt.GeoConnector.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace bralemex.UserMgmt
{
    /// <summary>
    /// Layer of a map with its group permissions
    /// </summary>
    public class GeoLayer : GeoObject
    {
        /// <summary>
        /// Shared by all layers; Info and Debug calls below are guarded by IsInfoEnabled or
        /// IsDebugEnabled, so their message strings are only built when that level is switched on.
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(GeoLayer));

        /// <summary>
        /// Table and column names for the layer record, kept as internal static fields so other
        /// classes in the assembly can refer to them by name instead of repeating the literals.
        /// </summary>
        internal static string sqlTable = "UM_LAYER";
        internal static string sqlIndex = "LAYERNDX";
        internal static string sqlMapGUID = "SERVICE_ID";
        internal static string sqlName = "NAME";
        internal static string sqlDescription = "DESCRIPTION";
        internal static string sqlIsFilter = "ISFILTERLAYER";
        internal static string sqlFeatureClass = "FEATURECLASS_ID";
        internal static string sqlIsGroupLayer = "ISGROUPLAYER";

        /// <summary>
        /// Current values as seen by callers; the setters change these first and DBWrite later
        /// copies them into the Orig fields below.
        /// </summary>
        private string strIndex;
        private string strName;
        private string strDescription;
        private bool bIsFilterLayer;
        private bool bIsGroupLayer;

        // values from database
        private string strIndexOrig;
        private string strNameOrig;
        private string strDescriptionOrig;
        private bool bIsFilterLayerOrig;
        private bool bIsGroupLayerOrig;
        /// <summary>
        /// GUID of the owning map, fixed at construction; Map_Internal resolves it to a GeoMap on
        /// every read instead of holding the object.
        /// </summary>
        internal string mGeoMapGUID;

        /// <summary>
        /// The empty string stands for "no feature class assigned": FeatureClass_Internal returns
        /// null for it, and setting null writes the empty string back.
        /// </summary>
        private string mFeatureClassGUID = "";
        private string mFeatureClassOrigGUID = "";

        /// <summary>
        /// Constructor, creates a new GeoLayer and writes it to the database
        /// </summary>
        internal GeoLayer( GeoUserMgmt pUserMgmt, string pGeoMapGUID, string pIndex, string pName, string pDescription ){
            // Arguments are validated before any field is set, so a rejected call leaves no
            // half-filled layer and triggers no save.
            if (logger.IsInfoEnabled) { logger.Info("Start Constructor:GeoMap,Index,Name,Description" ); }

            // A layer always belongs to a map, so a null or empty map GUID throws A_NULLREFERENCE.
            if (String.IsNullOrEmpty(pGeoMapGUID)){
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoMap");
            }
            if (pIndex == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "Index"); }
            if (strIndex=="") { throw new GeoException(GeoException.A_NULLREFERENCE, "Index"); }
            // Null and empty names both throw L_NAME_REQUIRED, a different code from the
            // A_NULLREFERENCE used for map and index.
            if (pName == null) { throw new GeoException(GeoException.L_NAME_REQUIRED ); }
            if (pName.Equals("")) { throw new GeoException(GeoException.L_NAME_REQUIRED); }
            
            mGeoMapGUID = pGeoMapGUID;

            // mUserMgmt must be set before DBWrite runs below, because the save goes through
            // mUserMgmt.GeoConnector.
            mUserMgmt = pUserMgmt;
            this.State = GeoObject.GeoObjectState.Initiated;

            if (logger.IsDebugEnabled) { 
                logger.Debug("Index:" +pIndex );
                logger.Debug("Name:"+ pName);
                logger.Debug("Description: " + pDescription);
            }

            // create guid
            this.strGUID = NewGUID();

            this.strIndex = pIndex;
            this.strName = pName;
            this.strDescription = pDescription;
            // A new layer starts with no feature class, and its filter and group flags start as
            // false.
            mFeatureClassGUID = "";

            // The state switches to Changed only after every field is filled, so the DBWrite call
            // that follows hands a complete layer to GeoConnector.Save.
            this.State = GeoObject.GeoObjectState.Changed;

            // The save happens inside the constructor, so any layer built this way has already
            // been passed to GeoConnector.Save when the caller receives it.
            DBWrite();

            if (logger.IsInfoEnabled) { logger.Info("End Constructor:GeoMap,Index,Name,Description"); }
        }


        /// <summary>
        ///  Constructor, setzt bestehenden GeoLayer mit gegebenen Werten ein
        /// </summary>
        /// <param name="pUserMgmt"></param>
        /// <param name="pGeoMapGUID"></param>
        /// <param name="pGUID"></param>
        /// <param name="pIndex"></param>
        /// <param name="pName"></param>
        /// <param name="pDescription"></param>
        /// <param name="pIsFilterLayer"></param>
        /// <param name="pFeatureClassGUID"></param>
        /// <param name="pIsGroupLayer"></param>
        internal GeoLayer( GeoUserMgmt pUserMgmt, string pGeoMapGUID, string pGUID, string pIndex, string pName, string pDescription, bool pIsFilterLayer, string pFeatureClassGUID, bool pIsGroupLayer)
{
            // Rebuilds a layer from stored values; unlike the first constructor it checks only the
            // map GUID and the name, and it never calls DBWrite.
            if (logger.IsInfoEnabled) { logger.Info("Start Constructor:GeoMap,GUID,Index,Name,Description"); }

            if (String.IsNullOrEmpty(pGeoMapGUID))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoMap");
            }
            // Only an empty name is rejected here; index, description and GUID are taken as given.
            if (pName.Equals("")) { throw new GeoException(GeoException.L_NAME_REQUIRED); }
            mUserMgmt = pUserMgmt;

            mGeoMapGUID = pGeoMapGUID;
            this.State = GeoObject.GeoObjectState.Initiated;

            if (logger.IsDebugEnabled)
            {
                logger.Debug("GUID: " + pGUID);
                logger.Debug("Index:" + pIndex);
                logger.Debug("Name:" + pName);
                logger.Debug("Description: " + pDescription);
            }

            // The stored GUID is reused instead of generating a new one, so the object refers to
            // the existing record.
            this.strGUID = pGUID;

            this.strIndex = pIndex;
            // Every value is written twice, as current and as Orig, so right after loading the two
            // sets agree.
            this.strIndexOrig = pIndex;
            this.strName = pName;
            this.strNameOrig = pName;
            this.strDescription = pDescription;
            this.strDescriptionOrig = pDescription;
            // State ends as Loaded and no DBWrite follows, so loading a layer causes no save.
            this.State = GeoObject.GeoObjectState.Loaded;
            bIsFilterLayer = pIsFilterLayer;
            bIsFilterLayerOrig = pIsFilterLayer;
            mFeatureClassGUID = pFeatureClassGUID;
            mFeatureClassOrigGUID = pFeatureClassGUID;
            bIsGroupLayer = pIsGroupLayer;
            bIsGroupLayerOrig = pIsGroupLayer;

            if (logger.IsInfoEnabled) { logger.Info("End Constructor:GeoMap,Index,Name,Description"); }
        }




        #region Properties
        /// <summary>
        /// Gets or sets index of layer
        /// </summary>
        public string Index
        {
            get { return strIndex; }
            set {
                // Null and empty both throw A_NULLREFERENCE, so a layer can never be given an
                // empty index through this setter.
                if (value == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "Index"); }
                if (value.Equals("")) { throw new GeoException(GeoException.A_NULLREFERENCE, "Index"); }
                if (logger.IsDebugEnabled) { logger.Debug("Index: " + strIndex + "->" + value); }
                // The value is lowercased before it is compared and stored, so setting "Roads"
                // when the index is already "roads" writes nothing. The constructors keep the case
                // exactly as passed.
                if (this.strIndex != value.ToLower())
                {
                    this.strIndex = value.ToLower();

                    // The object is marked Changed before DBWrite, and the same step follows every
                    // change in the setters below.
                    State = GeoObject.GeoObjectState.Changed;
                    DBWrite();
                } 
            }
        }

        /// <summary>
        /// Gets or sets name of layer
        /// </summary>
        public string Name
        {
            get { return strName; }
            set {
                if (value == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "Name"); }
                if (value.Equals("")) { throw new GeoException(GeoException.A_NULLREFERENCE, "Name"); }
                // The comparison is case-sensitive, unlike Index, so a change of letter case alone
                // triggers a save.
                if (this.strName != value)
                {
                    this.strName = value;

                    State = GeoObject.GeoObjectState.Changed;
                    DBWrite();
                } 
            }
        }

        /// <summary>
        /// Gets or sets Description for Layer
        /// </summary>
        public string Description
        {
            get { return strDescription; }
            set
            {
                // Description has no null or empty check; null is stored like any other value and
                // counts as a change when it differs.
                if (this.strDescription != value)
                {
                    this.strDescription = value;

                    State = GeoObject.GeoObjectState.Changed;
                    DBWrite();
                }
            }
        }

        /// <summary>
        /// Writes only when the flag actually flips; setting the current value is a no-op and
        /// causes no save.
        /// </summary>
        public bool IsFilterLayer
        {
            get { return bIsFilterLayer; }
            set {
                if (bIsFilterLayer != value) { 
                    bIsFilterLayer = value;

                    State = GeoObject.GeoObjectState.Changed;
                    DBWrite();
                }
            }
        }

        /// <summary>
        /// Same pattern as IsFilterLayer: a save happens only when the value changes.
        /// </summary>
        public bool IsGroupLayer {
            get { return bIsGroupLayer; }
            set {
                if (bIsGroupLayer != value) { 
                    bIsGroupLayer = value;

                    State = GeoObject.GeoObjectState.Changed;
                    DBWrite();
                }
            }
        }

        /// <summary>
        /// Gets or sets FeatureClass, null if none is assigned
        /// </summary>
        public GeoFeatureClass FeatureClass
        {
            get {
                try
                {
                    // The connection is opened before the lookup and closed in finally, even when
                    // the lookup throws.
                    mUserMgmt.CheckDBConnection();
                    return FeatureClass_Internal;
                }
                finally { mUserMgmt.CloseDBConnection(); }
            }
            // The setter delegates straight to FeatureClass_Internal without opening or closing
            // the connection here.
            set { FeatureClass_Internal = value; }
        }
        
        internal GeoFeatureClass FeatureClass_Internal
        {
            get
            {
                // The empty GUID short-circuits to null without a query. Otherwise the first
                // feature class that FindGeoFeatureClasses returns for the GUID is used, and First
                // throws InvalidOperationException if none matches.
                if (mFeatureClassGUID == "") {return null;}

                return mUserMgmt.GeoConnector.FindGeoFeatureClasses("", "", mFeatureClassGUID, "", null, false, null, false).Values.First<GeoFeatureClass>();
            }

            set {
                // Null clears the assignment and saves only if one was set. A different GUID
                // replaces the old one and saves, and the same GUID does nothing.
                if (value == null)
                {
                    if (!mFeatureClassGUID.Equals(""))
                    {
                        mFeatureClassGUID = "";
                        State = GeoObject.GeoObjectState.Changed;
                        DBWrite();
                    }
                }
                else
                {
                    if (!mFeatureClassGUID.Equals(value.GUID))
                    {
                        mFeatureClassGUID = value.GUID;
                        State = GeoObject.GeoObjectState.Changed;
                        DBWrite();
                    } 
                }
            }
        }

        internal string FeatureClassGUID {
            get { return mFeatureClassGUID; }
        }

        internal string FeatureClassOrigGUID {
            get { return mFeatureClassOrigGUID; }
        }


       #region original value from database

        /// <summary>
        /// Read access to the Orig fields. The loading constructor sets them, and DBWrite refreshes
        /// index, name, description and filter flag after each save.
        /// </summary>
        internal string IndexOrig { get { return strIndexOrig; } }

        internal string NameOrig { get { return strNameOrig; } }

        internal string DescriptionOrig { get { return strDescriptionOrig; } }

        internal bool IsFilterLayerOrig { get { return bIsFilterLayerOrig; } }

        internal bool IsGroupLayerOrig { get { return bIsGroupLayerOrig; } }

        #endregion

        #endregion

        #region Permissions


        /// <summary>
        /// returns all LAyer Permissions
        /// </summary>
        public GeoLayerPermission[] Permissions
        {
            get
            {
                try 
                {
                    // Same open, delegate, close-in-finally pattern as FeatureClass; the _Internal
                    // twins do no connection handling themselves.
                    mUserMgmt.CheckDBConnection();
                    return Permissions_Internal;
                }
                finally { mUserMgmt.CloseDBConnection(); }
            }
        }

        internal GeoLayerPermission[] Permissions_Internal
        {
            get
            {
                if (logger.IsInfoEnabled) { logger.Info("Start Permissions"); }


                // With no group passed, FindGeoLayerPermissions is filtered by this layer only.
                // ToArray copies the dictionary values into a fresh array, which is empty when the
                // layer has no permissions.
                GeoLayerPermission[] tmpPermArray = mUserMgmt.GeoConnector.FindGeoLayerPermissions(this, null, "", "", false).Values.ToArray();
                return tmpPermArray;
            }
        }

        /// <summary>
        /// checks if group has any Permission to this Layer  
        /// </summary>
        /// <param name="pGroup">Group</param>
        /// <returns>true if permission exists else false</returns>
        public bool hasPermission( GeoGroup pGroup ) {
            try
            {
                mUserMgmt.CheckDBConnection();
                return hasPermission_Internal(pGroup);
            }
            finally { mUserMgmt.CloseDBConnection(); }
        }

        internal bool hasPermission_Internal(GeoGroup pGroup)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start hasPermission:Group"); }

            // A null group throws rather than returning false.
            if (pGroup == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "Group");
            }

            if (logger.IsInfoEnabled) { logger.Info("End hasPermission:Group"); }
            // True when the lookup for this layer and group yields at least one entry. The End log
            // line is written before the query actually runs.
            return (mUserMgmt.GeoConnector.FindGeoLayerPermissions(this, pGroup, "", "", false).Count > 0);
        }

        /// <summary>
        /// returns the Permission of the group for this Layer
        /// </summary>
        /// <param name="pGroup">Group</param>
        /// <returns>GeoLayerPermission</returns>
        public GeoLayerPermission Permission( GeoGroup pGroup ) {
            try
            {
                mUserMgmt.CheckDBConnection();
                return Permission_Internal(pGroup);
            }
            finally { mUserMgmt.CloseDBConnection(); }
        }

        internal GeoLayerPermission Permission_Internal(GeoGroup pGroup)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start Permissions:Group"); }

            if (pGroup == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "Group");
            }
            
            IDictionary<string, GeoLayerPermission> tmpGeoLayerPermissionList = mUserMgmt.GeoConnector.FindGeoLayerPermissions(this, pGroup, "","" ,false);
            // A missing permission is reported by throwing L_LAYERPERMISSION_GROUP_NOT_FOUND with
            // the group's name, not by returning null; hasPermission tests the same condition
            // without an exception.
            if (tmpGeoLayerPermissionList.Count == 0)
            {
                if (logger.IsInfoEnabled) { logger.Info("End Permissions:Group->not found"); }
                throw new GeoException(GeoException.L_LAYERPERMISSION_GROUP_NOT_FOUND, pGroup.Name);
            }

            if (logger.IsInfoEnabled) { logger.Info("End Permissions:Group->found"); }
            // If several entries match, the first in the dictionary's enumeration order is
            // returned.
            return tmpGeoLayerPermissionList.Values.First<GeoLayerPermission>();
        }

        /// <summary>
        /// Gibt LayerPermission mit gegebenen GUID zurück
        /// </summary>
        /// <param name="pGUID">GUID</param>
        /// <returns>GeoLayerPermission</returns>
        public GeoLayerPermission PermissionByGUID(string pGUID) {
            try
            {
                mUserMgmt.CheckDBConnection();
                return PermissionByGUID_Internal(pGUID);
            }
            finally { mUserMgmt.CloseDBConnection(); }
        }

        internal GeoLayerPermission PermissionByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start PermissionByGUID:pGUID"); }

            // Only null is rejected; an empty GUID is passed on to the lookup unchanged.
            if (pGUID == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
            }

            IDictionary<string, GeoLayerPermission> tmpGeoLayerPermissionList = mUserMgmt.GeoConnector.FindGeoLayerPermissions(this, null, pGUID, "", false);
            if (tmpGeoLayerPermissionList.Count == 0)
            {
                if (logger.IsInfoEnabled) { logger.Info("End PermissionByGUID:Group->not found"); }
                // The not-found case reuses the group error code, but carries the permission GUID
                // as its argument.
                throw new GeoException(GeoException.L_LAYERPERMISSION_GROUP_NOT_FOUND, pGUID);
            }

            if (logger.IsInfoEnabled) { logger.Info("End PermissionByGUID:Group->found"); }
            return tmpGeoLayerPermissionList.Values.First<GeoLayerPermission>();
        }
        
        /// <summary>
        /// adds a Permission of the group to this Layer
        /// </summary>
        public GeoLayerPermission AddPermission( GeoGroup pGroup, GeoFilter pFilter, bool pView, bool pSelect, bool pQueryAttr, bool pQueryMetaInfo, bool pCreate, bool pModify, bool pDelete ) {
            try
            {
                mUserMgmt.CheckDBConnection();
                // This overload passes false for the geometry right, so a permission created
                // through it cannot modify geometry.
                return AddPermission_Internal(pGroup, pFilter, pView, pSelect, pQueryAttr, pQueryMetaInfo, pCreate, pModify, pDelete, false);
            }
            finally { mUserMgmt.CloseDBConnection(); }
        }
        
        // variant of the above with modifyGeometry

        public GeoLayerPermission AddPermission(GeoGroup pGroup, GeoFilter pFilter, bool pView, bool pSelect, bool pQueryAttr, bool pQueryMetaInfo, bool pCreate, bool pModify, bool pDelete, bool pModifyGeometry)
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return AddPermission_Internal(pGroup, pFilter, pView, pSelect, pQueryAttr, pQueryMetaInfo, pCreate, pModify, pDelete, pModifyGeometry);
            }
            finally { mUserMgmt.CloseDBConnection(); }
        }

        internal GeoLayerPermission AddPermission_Internal(GeoGroup pGroup, GeoFilter pFilter, bool pView, bool pSelect, bool pQueryAttr, bool pQueryMetaInfo, bool pCreate, bool pModify, bool pDelete, bool pModifyGeometry)
        {
            if (pGroup == null) { throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup"); }

            // A group may hold at most one permission per layer. An existing entry throws
            // L_DUPLICATE_LAYERPERMISSION_GROUP_FOUND before anything is created.
            IDictionary<string, GeoLayerPermission> tmpGeoLayerPermissionList = mUserMgmt.GeoConnector.FindGeoLayerPermissions(this, pGroup,"","", false);
            if (tmpGeoLayerPermissionList.Count > 0)
            {
                if (logger.IsDebugEnabled) { logger.Debug(" found already existing Layerpermission for this Group"); }
                throw new GeoException(GeoException.L_DUPLICATE_LAYERPERMISSION_GROUP_FOUND, pGroup.Name);
            }

            // The GeoLayerPermission constructor saves the new record itself, so no DBWrite is
            // needed here; the layer is linked by its GUID.
            return new GeoLayerPermission(mUserMgmt, this.GUID, pGroup, pFilter, pView, pSelect, pQueryAttr, pQueryMetaInfo, pCreate, pModify, pDelete, pModifyGeometry);
        }

        public bool DeletePermission( GeoGroup pGroup ) {
            try
            {
                mUserMgmt.CheckDBConnection();
                return DeletePermission_Internal(pGroup);
            }
            finally { mUserMgmt.CloseDBConnection(); }
        }

        internal bool DeletePermission_Internal(GeoGroup pGroup)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start DeleteLayerPermission:GeoGroup"); }

            if (pGroup == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");
            }

            // The shared bDataChanged flag on mUserMgmt is raised before the delete; the check
            // only avoids rewriting a value that is already true.
            if (!mUserMgmt.bDataChanged)
            {
                mUserMgmt.bDataChanged = true;
            }
            
            // Removes every permission this layer has for the group, not just one. The method then
            // returns true, because it has no path that returns false.
            mUserMgmt.GeoConnector.DeleteAllLayerPermissions(this, pGroup);

            if (logger.IsInfoEnabled) { logger.Info("End DeleteLayerPermission:GeoGroup"); }
            return true;
        }
        

        #endregion Permissions


        public override void Delete() {
            try
            {
                mUserMgmt.CheckDBConnection();
                Delete_Internal();
            }
            finally { mUserMgmt.CloseDBConnection(); }
        }


        public void Delete_Internal()
        {
            if (logger.IsInfoEnabled) { logger.Info("Start Delete"); }

            // State is set to Deleted before GeoConnector.Delete runs, so the object stays marked
            // Deleted even if that call throws.
            State = GeoObject.GeoObjectState.Deleted;

            mUserMgmt.GeoConnector.Delete(this);

            if (logger.IsInfoEnabled) { logger.Info("End Delete"); }
        }

        public bool DeletePermission( GeoLayerPermission pPermission ) {
            try
            {
                mUserMgmt.CheckDBConnection();
                return DeletePermission_Internal(pPermission);
            }
            finally { mUserMgmt.CloseDBConnection(); }
        }

        /// <summary>
        /// Deletes one specific permission object rather than all permissions of a group; otherwise
        /// the steps match the group overload.
        /// </summary>
        internal bool DeletePermission_Internal(GeoLayerPermission pPermission)
        {
            if (logger.IsInfoEnabled) { logger.Info("Start DeleteLayerPermission:GeoLayerPermission"); }

            if (pPermission == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoLayerPermission");
            }

            if (!mUserMgmt.bDataChanged)
            {
                mUserMgmt.bDataChanged = true;
            }

            // The permission object is handed straight to the connector; nothing here checks that
            // it belongs to this layer.
            mUserMgmt.GeoConnector.Delete(pPermission);

            if (logger.IsInfoEnabled) { logger.Info("End DeleteLayerPermission:GeoLayerPermission"); }
            return true;
        }

        /// <summary>
        /// Gibt das GeoMap wieder
        /// </summary>
        public GeoMap Map
        {
            get
            {
                try 
                {
                    // Each read of Map opens and closes the connection, so repeated reads each
                    // cost a database lookup.
                    mUserMgmt.CheckDBConnection();
                    return Map_Internal;
                }
                finally { mUserMgmt.CloseDBConnection(); }
            }
        }

        internal GeoMap Map_Internal
        {
            get
            {
                // The map is looked up by mGeoMapGUID on every read and is not cached; First
                // throws if no map with that GUID is found.
                IDictionary<string, GeoMap> tmpGeoMapList = mUserMgmt.GeoConnector.FindGeoMaps("", "", mGeoMapGUID, "", "", false, null, false, null, false);
                return tmpGeoMapList.Values.First<GeoMap>();
            }
        }



        /// <summary>
        ///  Schreibt Layer in DB
        /// </summary>
        /// <returns>true</returns>
        internal bool DBWrite()
        {
            if (logger.IsInfoEnabled) { logger.Info("Start DBWrite"); }


            // Whether anything is saved depends on the base class's IsSaveNecessary. When it is
            // false, the method only logs and still returns true.
            if (IsSaveNecessary)
            {
                if (logger.IsInfoEnabled) { logger.Info("Start DBWrite.Save"); }

                mUserMgmt.GeoConnector.Save(this);

                // After a successful Save, the current values become the new Orig values and State
                // becomes Saved. An exception from Save skips both steps.
                this.strNameOrig = this.strName;
                this.strIndexOrig = this.strIndex;
                this.strDescriptionOrig = this.strDescription;
                this.bIsFilterLayerOrig = this.bIsFilterLayer;
                this.State = GeoObject.GeoObjectState.Saved;

                if (logger.IsInfoEnabled) { logger.Info("End DBWrite.Save"); }
            }


            if (logger.IsInfoEnabled) { logger.Info("End DBWrite"); }
            return true;
        }

        /// <summary>
        /// Performs no checks and always returns true.
        /// </summary>
        internal bool DBValidate()
        {
            if (logger.IsInfoEnabled) { logger.Info("Start DBValidate"); }

            if (logger.IsInfoEnabled) { logger.Info("End DBValidate"); }
            return true;
        }

        

        #region IComparable Members
        public override int CompareTo(object obj)
        {
            if (obj is GeoLayer)
            {
                // Layers are ordered by one joined string of name, "-" and map name; for example,
                // layer "Roads" in map "City" compares as "Roads-City". Each comparison reads Map
                // on both layers, which queries the database twice.
                return (Name + "-" + Map.Name).CompareTo(((GeoLayer)obj).Name + "-" + ((GeoLayer)obj).Map.Name);
            }
            else
            {
                // Any argument that is not a GeoLayer, including null, throws a plain Exception.
                throw new Exception("Object for Comparison is not an GeoLayer");
            }
        }
        #endregion

        public override string DisplayName(bool bToolTip) {
            // Produces for example "Roads (Main streets) - City", or "Roads - City" when the
            // description is null or empty. bToolTip is not used, and reading Map queries the
            // database.
            if (String.IsNullOrEmpty(this.Description))
            {
                return this.Name + " - " + this.Map.Name;
            }
            else
            {
                return this.Name + " (" + this.Description + ") - " + this.Map.Name;
            }
        }

    }
}
