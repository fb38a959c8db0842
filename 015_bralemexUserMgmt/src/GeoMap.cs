/*
 * Models one stored map record, reached through the user-management object's GeoConnector, with
 * lookups and edits for its layers, map permissions, projects and templates. Most public members
 * follow one pattern: CheckDBConnection, then the matching _Internal member, then
 * CloseDBConnection in a finally block, so the connection is closed even when the inner call
 * throws. The _Internal members expect an already open connection and can be chained from code
 * that holds one. The first constructor and the Name and Description setters write at once through
 * DBWrite, which saves and then copies the current values into the *Orig fields. State moves from
 * Initiated to Changed or Loaded, then to Saved, or to Deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace bralemex.UserMgmt
{
    public class GeoMap : GeoObject
    {
        private static readonly log4net.ILog logger =
            log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        internal static string sqlTable = "UM_SERVICE";
        internal static string sqlName = "NAME";
        internal static string sqlDescription = "DESCRIPTION";

        /// <summary>
        /// The *Orig fields hold the values last loaded or saved; DBWrite refreshes them only after
        /// a successful Save, and NameOrig and DescriptionOrig expose them.
        /// </summary>
        private string strMapName;
        private string strMapNameOrig;
        private string strDescription;
        private string strDescriptionOrig;        

        /// <summary>
        /// Creates and stores a brand-new map: validates the name, rejects a name already used by
        /// another map, assigns a fresh GUID and saves at once.
        /// </summary>
        internal GeoMap(GeoUserMgmt pUserMgmt, string pName, string pDescription)
        {
            if (logger.IsInfoEnabled) logger.Info("Start Constructor");

            State = GeoObject.GeoObjectState.Initiated;
                        
            // Null and empty names both raise A_NULLREFERENCE. The duplicate lookup uses the
            // lower-case form, so "Roads" is checked as "roads", but the name is stored exactly as
            // passed.
            if (pName == null) throw new GeoException(GeoException.A_NULLREFERENCE, "Name");
            else if (pName.Equals("")) throw new GeoException(GeoException.A_NULLREFERENCE, "Name");
            else if (pUserMgmt.GeoConnector.FindGeoMaps(pName.ToLower(), "", "", "", "",false,null,false,null).Count > 0)
                throw new GeoException(GeoException.M_DUPLICATE_NAME_FOUND, pName.ToLower());

            // mUserMgmt must be set before DBWrite, which reaches the connector through it.
            this.mUserMgmt = pUserMgmt;

            strMapName = pName;
            strDescription = pDescription;
            strGUID = GeoObject.NewGUID();

            // State is set to Changed right before DBWrite, the same sequence the property setters
            // use.
            State = GeoObject.GeoObjectState.Changed;
            DBWrite(); //DataBase Save

            if (logger.IsInfoEnabled) logger.Info("End Constructor");
        }

        /// <summary>
        /// Rebuilds a map from values that are already stored, with no validation and no save. The
        /// *Orig fields start equal to the current values and the state ends as Loaded.
        /// </summary>
        internal GeoMap(GeoUserMgmt pUserMgmt, string pGUID, string pName, string pDescription)
        {
            if (logger.IsInfoEnabled) logger.Info("Start Constructor");

            State = GeoObject.GeoObjectState.Initiated;

            this.mUserMgmt = pUserMgmt;

            strMapName = pName;
            strMapNameOrig = pName;
            strDescription = pDescription;
            strDescriptionOrig = pDescription;

            strGUID = pGUID;

            State = GeoObject.GeoObjectState.Loaded;

            if (logger.IsInfoEnabled) logger.Info("End Constructor");
        }

        public string Name
        {
            get
            {
                return this.strMapName;
            }
            // Rejects null or empty values. The new value is compared in lower case against the
            // stored name. Example: with the stored name "roads", setting "Roads" does nothing;
            // setting "Rivers" looks up "rivers", ignores any match that has this map's own GUID,
            // then stores "rivers", marks Changed and saves.
            set
            {
                if (value == null) throw new GeoException(GeoException.A_NULLREFERENCE, "Map-Name");
                else if (value.Equals("")) throw new GeoException(GeoException.A_NULLREFERENCE, "Map-Name");
                else if (!value.ToLower().Equals(this.strMapName))
                {
                    // Matches that have this map's GUID are filtered out, so the map never counts
                    // as a duplicate of itself.
                    if (mUserMgmt.GeoConnector.FindGeoMaps(value.ToLower(), "", "", "", "", false,null,false,null).Values.ToList().Where(p => p.GUID != this.GUID).ToList().Count > 0)
                        throw new GeoException(GeoException.M_DUPLICATE_NAME_FOUND, value);

                    this.strMapName = value.ToLower();
                    State = GeoObject.GeoObjectState.Changed;
                    DBWrite(); //DataBase Save
                }
            }
        }

        public string Description
        {
            get
            {
                return this.strDescription;
            }
            // Only a value that differs from the current description marks the map Changed and
            // triggers an immediate save.
            set
            {
                if (!value.Equals(this.strDescription))
                {
                    this.strDescription = value;
                    State = GeoObject.GeoObjectState.Changed;
                    DBWrite(); //DataBase Save
                }
            }
        }

        internal string NameOrig
        {
            get
            {
                return this.strMapNameOrig;
            }
        }

        internal string DescriptionOrig
        {
            get
            {
                return this.strDescriptionOrig;
            }
        }

        /// <summary>
        /// Opens the connection, reads the projects linked to this map and closes the connection
        /// again.
        /// </summary>
        public GeoProject[] Projects
        {
            get
            {
                try
                {                    
                    mUserMgmt.CheckDBConnection();
                    return Projects_Internal;
                }
                finally
                {
                    mUserMgmt.CloseDBConnection();
                }
            }            
        }

        internal GeoProject[] Projects_Internal
        {
            get
            {
                // Passes this map's GUID as the fourth filter, with the GeoProjectPermission type.
                // The array follows the dictionary's enumeration order.
                return mUserMgmt.GeoConnector.FindGeoProjects("", "", "", this.GUID, "", false, GeoUserMgmt.GeoProjectPermissionType.GeoProjectPermission).Values.ToArray();
            }
        }

        public GeoTemplate[] Templates
        {
            get
            {
                try
                {
                    mUserMgmt.CheckDBConnection();
                    return Templates_Internal;
                }
                finally
                {
                    mUserMgmt.CloseDBConnection();
                }
            }
        }
        
        internal GeoTemplate[] Templates_Internal
        {
            get
            {
                // GeoTemplateType.Unknown is passed together with this map's GUID, so the result
                // is not limited to one template type here.
                return mUserMgmt.GeoConnector.FindGeoTemplates("", "", GeoTemplateType.Unknown, strGUID, null).Values.ToArray();
            }
        }
        
        public GeoLayer[] Layers
        {
            get
            {
                try
                {
                    mUserMgmt.CheckDBConnection();
                    return Layers_Internal;
                }
                finally
                {
                    mUserMgmt.CloseDBConnection();
                }
            }
        }

        /// <summary>
        /// Runs the same lookup as Permissions_Internal: this map, no group, an empty GUID and a
        /// null last argument.
        /// </summary>
        internal GeoMapPermission[] MapPermission_Internal
        {
            get
            {
                if (logger.IsInfoEnabled) logger.Info("Start MapPermission_Internal");
                IDictionary<string, GeoMapPermission> tmpD = mUserMgmt.GeoConnector.FindGeoMapPermissions(this, null, "", null);
                if (logger.IsInfoEnabled) logger.Info("End MapPermission_Internal");
                return tmpD.Values.ToArray();
            }
        }
        
        internal GeoLayer[] Layers_Internal
        {
            get
            {
                if (logger.IsInfoEnabled) logger.Info("Start Layers");
                // Empty strings in the name, GUID and index positions leave only this map as the
                // filter, so all of its layers come back.
                IDictionary<string, GeoLayer> tmpD = mUserMgmt.GeoConnector.FindGeoLayers(this, "", "", "", "", "");
                if (logger.IsInfoEnabled) logger.Info("End Layers");
                return tmpD.Values.ToArray();
            }
        }

        /// <summary>
        /// Returns one layer by name, opening and closing the connection around Layer_Internal.
        /// </summary>
        public GeoLayer Layer(string pName)
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return Layer_Internal(pName);
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Throws M_LAYER_NOT_FOUND when nothing matches. Otherwise it returns the first value in
        /// dictionary order, so if several layers match, which one comes back depends on the
        /// connector's dictionary.
        /// </summary>
        internal GeoLayer Layer_Internal(string pName)
        {
            if (logger.IsInfoEnabled) logger.Info("Start Layer");
            IDictionary<string, GeoLayer> tmpD = mUserMgmt.GeoConnector.FindGeoLayers(this, pName, "", "", "", "");
            if (tmpD.Count == 0)
            {
                if (logger.IsInfoEnabled) logger.Info("End Layer->not found");
                throw new GeoException(GeoException.M_LAYER_NOT_FOUND, pName);
            }
            if (logger.IsInfoEnabled) logger.Info("End Layer->found");
            return tmpD.Values.First();
        }
        public GeoLayer LayerByIndex(string pIndex)
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return LayerByIndex_Internal(pIndex);
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// The index goes in the sixth lookup position. No match raises M_LAYER_NOT_FOUND_I with
        /// the index as its argument.
        /// </summary>
        internal GeoLayer LayerByIndex_Internal(string pIndex)
        {
            if (logger.IsInfoEnabled) logger.Info("Start LayerByIndex");
            IDictionary<string, GeoLayer> tmpD = mUserMgmt.GeoConnector.FindGeoLayers(this, "", "", "", "", pIndex);
            if (tmpD.Count == 0)
            {
                if (logger.IsInfoEnabled) logger.Info("End LayerByIndex->not found");
                throw new GeoException(GeoException.M_LAYER_NOT_FOUND_I, pIndex);
            }
            if (logger.IsInfoEnabled) logger.Info("End LayerByIndex->found");
            return tmpD.Values.First();
        }

        public GeoLayer[] Layer(GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return Layer_Internal(pGroup, pWhereGeoPermissionforGroupExists);
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Uses the overload that also takes a group and a flag, both passed straight to the
        /// connector. When nothing matches, it returns an empty array instead of throwing.
        /// </summary>
        internal GeoLayer[] Layer_Internal(GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)
        {
            if (logger.IsInfoEnabled) logger.Info("Start Layer (GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)");
            IDictionary<string, GeoLayer> tmpD = mUserMgmt.GeoConnector.FindGeoLayers(this, "", "", "", "", "", pGroup, pWhereGeoPermissionforGroupExists);
            if (logger.IsInfoEnabled) logger.Info("End Layer (GeoGroup pGroup, bool pWhereGeoPermissionforGroupExists)");
            return tmpD.Values.ToArray();
        }
        public GeoLayer LayerByGUID(string pGUID)
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return LayerByGUID_Internal(pGUID);
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// The GUID goes in the third lookup position. No match reuses M_LAYER_NOT_FOUND, with the
        /// GUID as the message argument.
        /// </summary>
        internal GeoLayer LayerByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled) logger.Info("Start LayerbyGUID");
            IDictionary<string, GeoLayer> tmpD = mUserMgmt.GeoConnector.FindGeoLayers(this, "", "", pGUID, "", "");
            if (tmpD.Count == 0)
            {
                if (logger.IsInfoEnabled) logger.Info("End LayerbyGUID - not found");
                throw new GeoException(GeoException.M_LAYER_NOT_FOUND, pGUID);
            }
            if (logger.IsInfoEnabled) logger.Info("End LayerbyGUID - found");
            return tmpD.Values.First();
        }
      
        public GeoLayer InsertLayer(string pLyrIndex, string pName, string pDescription)
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                // The index is lower-cased before any check. A null index stays null, so the
                // internal method rejects it with L_INDEX_REQUIRED.
                return InsertLayer_Internal(pLyrIndex == null ? null : pLyrIndex.ToLower(), pName, pDescription);
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Requires an index and a name, and rejects an index already used by a layer of this map.
        /// Example: InsertLayer("A1", "Roads", ...) arrives here as "a1"; if any layer of this map
        /// has index "a1", L_DUPLICATE_INDEX_FOUND is thrown. Otherwise a GeoLayer is built with
        /// this map's GUID as its parent.
        /// </summary>
        internal GeoLayer InsertLayer_Internal(string pLyrIndex, string pName, string pDescription)
        {
            if (logger.IsInfoEnabled) logger.Info("Start InsertLayer");
            if (logger.IsDebugEnabled) logger.Debug("Index: " + pLyrIndex);
            if (logger.IsDebugEnabled) logger.Debug("Name: " + pName);

            if (pLyrIndex == null || pLyrIndex.Equals("")) throw new GeoException(GeoException.L_INDEX_REQUIRED);
            if (pName == null || pName.Equals("")) throw new GeoException(GeoException.L_NAME_REQUIRED);
            if (mUserMgmt.GeoConnector.FindGeoLayers(this, "", "", "", "", pLyrIndex).Count > 0) throw new GeoException(GeoException.L_DUPLICATE_INDEX_FOUND,Convert.ToString(pLyrIndex));
            
            GeoLayer tmpLayer = new GeoLayer(mUserMgmt, this.GUID, pLyrIndex, pName, pDescription);

            if (logger.IsInfoEnabled) logger.Info("End InsertLayer"); //Debug print Message
            return tmpLayer;
        }

        public bool DeleteLayer(string pLyrIndex)
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return DeleteLayer_Internal(pLyrIndex);
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Returns false and logs a warning when no layer of this map has the index. Otherwise the
        /// first match is marked Deleted before it is handed to the connector's Delete, and the
        /// method returns true.
        /// </summary>
        internal bool DeleteLayer_Internal(string pLyrIndex)
        {
            if (logger.IsInfoEnabled) logger.Info("Start DeleteLayer:Index");
            if (logger.IsDebugEnabled) logger.Debug("Index: " + Convert.ToString(pLyrIndex));

            IDictionary<string, GeoLayer> tmpD = mUserMgmt.GeoConnector.FindGeoLayers(this, "", "", "", "", pLyrIndex);

            if (tmpD.Count > 0)
            {
                tmpD.Values.First().State = GeoObject.GeoObjectState.Deleted;
                mUserMgmt.GeoConnector.Delete(tmpD.Values.First());
            }
            else
            {
                logger.Warn("Try to delete non-existing Layer");
                return false;
            }

            if (logger.IsInfoEnabled) logger.Info("End DeleteLayer:Index"); //Debug print Message
            return true;
        }

        public bool DeleteLayer(GeoLayer pLayer)
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return DeleteLayer_Internal(pLayer);
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// A null layer raises A_NULLREFERENCE. Any other layer is marked Deleted, passed to the
        /// connector, and true is returned.
        /// </summary>
        internal bool DeleteLayer_Internal(GeoLayer pLayer)
        {
            if (logger.IsInfoEnabled) logger.Info("Start DeleteLayer:GeoLayer");
            if (pLayer == null) throw new GeoException(GeoException.A_NULLREFERENCE, "GeoLayer");
            if (logger.IsDebugEnabled) logger.Debug("Index: " + Convert.ToString(pLayer.Index));

            pLayer.State = GeoObject.GeoObjectState.Deleted;
            mUserMgmt.GeoConnector.Delete(pLayer);

            if (logger.IsInfoEnabled) logger.Info("End DeleteLayer:GeoLayer"); //Debug print Message

            return true;
        }

        public bool DeleteAllLayers()
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return DeleteAllLayers_Internal();
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Raises the user-management bDataChanged flag before the connector's bulk delete, and
        /// always returns true once that call succeeds.
        /// </summary>
        internal bool DeleteAllLayers_Internal()
        {
            if (logger.IsInfoEnabled) logger.Info("Start DeleteAllLayers");
            // Set state for user management
            if (!mUserMgmt.bDataChanged) mUserMgmt.bDataChanged = true;

            mUserMgmt.GeoConnector.DeleteAllLayers(this);

            if (logger.IsInfoEnabled) logger.Info("End DeleteAllLayers"); //Debug print Message
            return true;
        }

        /// <summary>
        /// Saves only when IsSaveNecessary. After Save returns, it copies the current name and
        /// description into the *Orig fields and sets Saved. If Save throws, the *Orig fields and
        /// State keep their old values. Both branches return true.
        /// </summary>
        internal bool DBWrite()
        {
            if (logger.IsInfoEnabled) logger.Info("Start DBWrite");
            if (IsSaveNecessary)
            {
                if (logger.IsInfoEnabled) logger.Info("Start DBWrite.Save");
                mUserMgmt.GeoConnector.Save(this);
                if (logger.IsInfoEnabled) logger.Info("No Problem Save");
                strMapNameOrig = strMapName;
                strDescriptionOrig = strDescription;
                State = GeoObject.GeoObjectState.Saved;
                if (logger.IsInfoEnabled) logger.Info("End DBWrite.Save");
            }
            if (logger.IsInfoEnabled) logger.Info("End DBWrite");
            return true;
        }

        public override void Delete()
        {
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
        /// Refuses to delete while projects still reference this map, then marks the map Deleted
        /// and asks the connector to delete it.
        /// </summary>
        internal void Delete_Internal()
        {
            if (logger.IsInfoEnabled) logger.Info("Start Delete");

            //Check Consistency
            if (logger.IsDebugEnabled) logger.Debug("Start Check for Consistency - GeoProject");
            // This check uses GeoProjectPermissionType.GeoProjectGroup, while the Projects
            // property uses GeoProjectPermission, so the two lookups can differ.
            IDictionary<string, GeoProject> tmpD2 = mUserMgmt.GeoConnector.FindGeoProjects("", "", "", this.strGUID, "", false, GeoUserMgmt.GeoProjectPermissionType.GeoProjectGroup);
            if (tmpD2.Count > 0)
            {
                StringBuilder tmpB1 = new StringBuilder();
                StringBuilder tmpB2 = new StringBuilder();
                IEnumerator<GeoProject> tmpE = tmpD2.Values.GetEnumerator();
                while (tmpE.MoveNext())
                {
                    // Both builders get the separator together before every entry except the
                    // first, so names and GUIDs line up. Example: projects "North" (g1) and
                    // "South" (g2) produce "2", "North, South" and "g1, g2" in the exception.
                    if (tmpB1.Length > 0) { tmpB1.Append(", "); tmpB2.Append(", "); }
                    tmpB1.Append(tmpE.Current.Name);
                    tmpB2.Append(tmpE.Current.GUID);
                }
                throw new GeoException(GeoException.M_DELETE_CONSISTENCY_ERROR_P, Convert.ToString(tmpD2.Count), tmpB1.ToString(), tmpB2.ToString());
            }
            if (logger.IsDebugEnabled) logger.Debug("End Check for Consistency - GeoProject");

            // The state is set to Deleted before the connector call, as in the layer and
            // permission deletes.
            State = GeoObject.GeoObjectState.Deleted;
            mUserMgmt.GeoConnector.Delete(this);

            if (logger.IsDebugEnabled) logger.Debug("Start Delete associated Layers");
        }

        /// <summary>
        /// Orders maps by Name using string.CompareTo. Any argument that is not a GeoMap, null
        /// included, raises a plain Exception.
        /// </summary>
        public override int CompareTo(Object obj)
        {
            if (obj is GeoMap) return this.Name.CompareTo(((GeoMap)obj).Name);
            else throw new Exception("Object for Comparison is not an GeoMap");
        }

        /// <summary>
        /// Convenience overload that adds the permission with no filter.
        /// </summary>
        public GeoMapPermission AddPermission(GeoGroup pGroup, bool pRestrict)
        {
            return this.AddPermission(pGroup, pRestrict, null);
        }

        public GeoMapPermission AddPermission(GeoGroup pGroup, bool pRestrict, GeoFilter pFilter)
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return AddPermission_Internal(pGroup, pRestrict, pFilter);
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Allows one permission per group on this map. A null group raises A_NULLREFERENCE, and an
        /// existing permission for the group raises MVP_DUPLICATE_ENTRY_FOUND with the group name.
        /// The new GeoMapPermission receives this map's GUID, the group, the restrict flag and the
        /// optional filter.
        /// </summary>
        internal GeoMapPermission AddPermission_Internal(GeoGroup pGroup, bool pRestrict, GeoFilter pFilter)
        {
            if (pGroup == null) throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");
            if (mUserMgmt.GeoConnector.FindGeoMapPermissions(this, pGroup, "", null).Count > 0)
                throw new GeoException(GeoException.MVP_DUPLICATE_ENTRY_FOUND, pGroup.Name);

            GeoMapPermission tmpPermission = new GeoMapPermission(mUserMgmt, this.GUID, pGroup, pRestrict, pFilter);

            return tmpPermission;
        }

        public bool DeletePermission(GeoMapPermission pPermission)
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return DeletePermission_Internal(pPermission);
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Marks the given permission Deleted and passes it to the connector; a null argument
        /// raises A_NULLREFERENCE.
        /// </summary>
        internal bool DeletePermission_Internal(GeoMapPermission pPermission)
        {
            if (logger.IsInfoEnabled) logger.Info("Start DeleteMapPermission:GeoMapPermission");
            if (pPermission == null) throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");

            pPermission.State = GeoObject.GeoObjectState.Deleted;
            mUserMgmt.GeoConnector.Delete(pPermission);

            if (logger.IsInfoEnabled) logger.Info("End DeleteMapPermission:GeoMapPermission"); //Debug print Message
            return true;
        }

        public bool DeletePermission(GeoGroup pGroup)
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return DeletePermission_Internal(pGroup);
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Removes every permission this group holds on this map through one connector call, first
        /// raising the data-changed flag if it is not already set. Returns true once the call
        /// succeeds.
        /// </summary>
        internal bool DeletePermission_Internal(GeoGroup pGroup)
        {
            if (logger.IsInfoEnabled) logger.Info("Start DeleteMapPermission:GeoGroup");
            if (pGroup == null) throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");
            if (!mUserMgmt.DataChanged) mUserMgmt.bDataChanged = true;
            mUserMgmt.GeoConnector.DeleteAllGeoMapPermissions(this, pGroup);            

            if (logger.IsInfoEnabled) logger.Info("End DeleteMapPermission:GeoGroup");
            return true;
        }

        public GeoMapPermission[] Permissions
        {
            get
            {
                try
                {                    
                    mUserMgmt.CheckDBConnection();
                    return Permissions_Internal;
                }
                finally
                {
                    mUserMgmt.CloseDBConnection();
                }
            }
        }

        internal GeoMapPermission[] Permissions_Internal
        {
            get
            {
                if (logger.IsInfoEnabled) logger.Info("Start Permissions");
                IDictionary<string, GeoMapPermission> tmpD = mUserMgmt.GeoConnector.FindGeoMapPermissions(this, null, "", null);
                if (logger.IsInfoEnabled) logger.Info("End Permissions, return " + tmpD.Count.ToString() + " GeoLaerPermission(s)");
                return tmpD.Values.ToArray();
            }
        }

        public bool hasPermission(GeoGroup pGroup)
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return hasPermission_Internal(pGroup);
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Uses the five-argument lookup with true as the last argument, the same call that
        /// Permission_Internal makes. It answers whether at least one permission exists for the
        /// group.
        /// </summary>
        internal bool hasPermission_Internal(GeoGroup pGroup)
        {
            if (logger.IsInfoEnabled) logger.Info("Start hasPermission:Group");
            if (pGroup == null) throw new GeoException(GeoException.A_NULLREFERENCE, "Group");
            if (logger.IsInfoEnabled) logger.Info("End hasPermission:Group");
            return mUserMgmt.GeoConnector.FindGeoMapPermissions(this, pGroup, "", null, true).Count > 0;
        }

        public GeoMapPermission Permission(GeoGroup pGroup)
        {
            try
            {                
                mUserMgmt.CheckDBConnection();
                return Permission_Internal(pGroup);
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Returns the first permission found for the group in dictionary order, or throws
        /// M_MAPPERMISSION_GROUP_NOT_FOUND with the group name.
        /// </summary>
        internal GeoMapPermission Permission_Internal(GeoGroup pGroup)
        {
            if (logger.IsInfoEnabled) logger.Info("Start Permissions:Group");
            if (pGroup == null) throw new GeoException(GeoException.A_NULLREFERENCE, "Group");
            IDictionary<string, GeoMapPermission> tmpD = mUserMgmt.GeoConnector.FindGeoMapPermissions(this, pGroup, "", null, true);
            if (tmpD.Count == 0)
            {
                if (logger.IsInfoEnabled) logger.Info("End Permissions:Group->not found");
                throw new GeoException(GeoException.M_MAPPERMISSION_GROUP_NOT_FOUND, pGroup.Name);
            }
            if (logger.IsInfoEnabled) logger.Info("End Permissions:Group->found");
            return tmpD.Values.First();
        }
        public GeoMapPermission PermissionByGUID(string pGUID)
        {
            try
            {                
                mUserMgmt.CheckDBConnection();
                return PermissionByGUID_Internal(pGUID);
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Only a null GUID is rejected up front; an empty string goes to the connector. No match
        /// raises M_MAPPERMISSION_NOT_FOUND.
        /// </summary>
        internal GeoMapPermission PermissionByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled) logger.Info("Start PermissionByGUID:pGUID");
            if (pGUID == null) throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
            IDictionary<string, GeoMapPermission> tmpD = mUserMgmt.GeoConnector.FindGeoMapPermissions(this, null, pGUID, null, true);
            if (tmpD.Count == 0)
            {
                if (logger.IsInfoEnabled) logger.Info("End PermissionByGUID:pGUID->not found");
                throw new GeoException(GeoException.M_MAPPERMISSION_NOT_FOUND, pGUID);
            }
            if (logger.IsInfoEnabled) logger.Info("End PermissionByGUID:pGUID-> found");
            return tmpD.Values.First();
        }
        
        /// <summary>
        /// Appends the description in parentheses when it is non-empty. Example: Name "roads" and
        /// Description "Main roads" give "roads (Main roads)", while an empty description gives
        /// just "roads".
        /// </summary>
        override public string DisplayName(bool bToolTip)
        {
            if (Description.Equals("")) return Name;
            else return Name + " (" + Description + ")";
        }

    }
}
