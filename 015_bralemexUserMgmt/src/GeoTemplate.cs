/*
 * Represents a template that groups maps and holds per-group access permissions, keeping its name
 * and type in memory together with the values as last persisted. A new template is validated,
 * given a fresh GUID and written at once, while the second constructor rebuilds one from stored
 * values without writing. The Name and Type setters write through DBWrite as soon as a value
 * changes. Each public operation opens the user-management database connection, delegates to a
 * matching _Internal member that works through the shared GeoConnector, and closes the connection
 * in a finally block, so the _Internal members never open or close it themselves.
 */
using System;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
namespace bralemex.UserMgmt
{
    public class GeoTemplate : GeoObject
    {
        /// <summary>
        /// One logger is shared by all instances; most messages are guarded by IsInfoEnabled or
        /// IsDebugEnabled, so the strings are only built when that level is on.
        /// </summary>
        static log4net.ILog logger = log4net.LogManager.GetLogger(typeof(GeoTemplate));
        /// <summary>
        /// Names of the template table, the link table between templates and maps, and their
        /// columns; they are internal static, so other classes in the assembly can read them.
        /// </summary>
        internal static string sqlTable = "UM_TEMPLATE";
        internal static string sqlTableTemplateMaps = "UM_TEMPLATE_SERVICE";
        internal static string sqlTemplateMap_TemplateID = "TEMPLATE_ID";
        internal static string sqlTemplateMap_MapID = "SERVICE_ID";
        internal static string sqlTemplateName = "NAME";
        internal static string sqlTemplateType = "TEMPLATETYPE";

        /// <summary>
        /// Current name and type sit alongside the values as last persisted. DBWrite copies the
        /// current values into the Orig fields after each save, and the load constructor sets both
        /// pairs equal.
        /// </summary>
        string strName = "";
        string strNameOrig = "";
        GeoTemplateType strType = GeoTemplateType.ePaper;
        GeoTemplateType strTypeOrig = GeoTemplateType.ePaper;

        /**********************************
        **	CONSTRUCTOR
        **********************************/
        internal GeoTemplate(GeoUserMgmt pUserMgmt, string pName, GeoTemplateType pType)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor");
            }

            // A null user-management object, a null name and an empty name are each rejected with
            // A_NULLREFERENCE before any state is touched.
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
            if (pType.Equals(""))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "Type");
            }

            // The state passes through Initiated while the fields are filled and ends at Changed
            // only once a GUID exists. DBWrite below then saves through the connector when
            // IsSaveNecessary holds, and copies name and type into the Orig fields, which stay
            // empty until then.
            State = GeoObjectState.Initiated;
            mUserMgmt = pUserMgmt;
            strName = pName;
            strType = pType;
            // NewGUID comes from the base class and gives the record its identity; the permission
            // and map lookups in this class filter by this GUID.
            strGUID = NewGUID();
            State = GeoObjectState.Changed;
            DBWrite();

            if (logger.IsInfoEnabled)
            {
                logger.Info("End Constructor");
            }
        }
        /**********************************
         **	CONSTRUCTOR GUID
        **********************************/
        internal GeoTemplate(GeoUserMgmt pUserMgmt,	string pGUID,
                                string pName,
                                GeoTemplateType pType)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Constructor:GUID");
            }

            // Only the user-management object is checked; name, type and GUID are taken as stored.
            if (pUserMgmt == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "UserManagement");
            }

            // Rebuilds an existing record: current and Orig values start equal and the state ends
            // at Loaded without calling DBWrite, so nothing is written.
            State = GeoObjectState.Initiated;
            mUserMgmt = pUserMgmt;
            strName = pName;
            strNameOrig = pName;
            strType = pType;
            strTypeOrig = pType;
            strGUID = pGUID;
            State = GeoObjectState.Loaded;

            if (logger.IsInfoEnabled)
            {
                logger.Info("End Constructor:GUID");
            }
        }

        /************************************
        *	DELETE
        ***********************************/
        public bool DeletePermission(GeoGroup pGroup)
        {
            // Public entry point: it opens the connection, runs the _Internal variant and closes
            // the connection in finally even when that throws. The other public members below
            // follow the same pattern.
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

        internal bool DeletePermission_Internal(GeoGroup pGroup)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start DeletePermission:GeoGroup");
            }

            if (pGroup == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");
            }

            // Looks up this template's permission for the given group. An empty result is logged
            // as a warning and reported as false instead of throwing.
            IDictionary<string, GeoTemplatePermission> dictPermissions = mUserMgmt.GeoConnector.FindGeoTemplatePermissions(this, pGroup, "");
            if (dictPermissions.Count == 0)
            {
                logger.Warn("Try to delete non-existing TemplatePermission");
                return false;
            }
  
            // When several permissions match, only the first value is deleted, through
            // Delete_Internal, which does not reopen the connection.
            dictPermissions.Values.First().Delete_Internal();
            if (logger.IsInfoEnabled)
            {
                logger.Info("End DeletePermission:GeoGroup");
            }

            return true;
        }

        /************************************
        *	DELETE
        ***********************************/
        public bool DeletePermission(GeoTemplatePermission pPermission)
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

        internal bool DeletePermission_Internal(GeoTemplatePermission pPermission)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start DeleteTemplatePermission:GeoTemplatePermission");
            }

            if (pPermission == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");
            }

            // Only a permission whose stored template GUID equals this template's GUID is deleted.
            // One that belongs to another template returns false without touching storage; for
            // example, a permission with mGeoTemplateGUID "A" passed to the template with GUID "B"
            // gives false.
            if (pPermission.mGeoTemplateGUID.Equals(GUID))
            {
                // This calls the permission's public Delete, which opens and closes the connection
                // on its own, while the calling wrapper also holds it open.
                pPermission.Delete();

                if (logger.IsInfoEnabled)
                {
                    logger.Info("End DeletePermission:GeoTemplatePermission-> true");
                }

                return true;
            }
            else
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("End DeletePermission:GeoTemplatePermission -> false");
                }

                return false;
            }
        }

        /************************************
        *	DeleteAllPermissions()
        ***********************************/
        internal bool DeleteAllPermissions_Internal()
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start DeletePermission:GeoGroup");
            }

            // Hands the whole template to the connector in one call and returns true whenever that
            // call does not throw.
            mUserMgmt.GeoConnector.DeleteAllTemplatePermissions(this);

            return true;
        }

        /************************************
        *	NAME
        ***********************************/
        public string Name
        {
            get
            {
                return strName;
            }
            set
            {
                // Null and empty names are rejected. Assigning the current name is a no-op, with
                // no lookup and no write.
                if (value == null || value.Equals(""))
                {
                    throw new GeoException(GeoException.A_NULLREFERENCE, "Name");
                }

                if (!strName.Equals(value))
                {
                    // If any template already has the new name, the rename is blocked with
                    // TE_DUPLICATE_NAME_FOUND. The check runs before assignment, so on failure the
                    // name and state stay unchanged; for example, renaming "Plan" to "Plan B"
                    // while "Plan B" exists throws and Name stays "Plan".
                    if (mUserMgmt.GeoConnector.FindGeoTemplates(value, "", 0, "", null, false).Count > 0)
                    {
                        throw new GeoException(GeoException.TE_DUPLICATE_NAME_FOUND, value);
                    }

                    // Assignment, state change and write happen together, so each accepted rename
                    // is persisted immediately.
                    strName = value;
                    State = GeoObjectState.Changed;
                    DBWrite();
                }
            }
        }
        public GeoTemplateType Type
        {
            get
            {
                return strType;
            }
            set
            {
                // Only a different type triggers the state change and the write; the value itself
                // is not validated.
                if (!strType.Equals(value))
                {
                    strType = value;
                    State = GeoObjectState.Changed;
                    DBWrite();
                }
            }
        }
        /// <summary>
        /// Values as last persisted, read-only for other classes in the assembly.
        /// </summary>
        internal string NameOrig
        {
            get
            {
                return strNameOrig;
            }
        }
        internal GeoTemplateType TypeOrig
        {
            get
            {
                return strTypeOrig;
            }
        }

        /************************************
        *	DBVALIDATE
        ***********************************/
        internal bool DBValidate()
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start DBValidate");
            }
            // No checks are made, so validation always reports success.
            bool bReturn = true;
            if (logger.IsInfoEnabled)
            {
                logger.Info("End DBValidate");
            }

            return bReturn;
        }

        /************************************
        *	DBWRITE
        ***********************************/
        internal bool DBWrite()
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start DBWrite");
            }

            // Saving is skipped when the base class reports that no save is needed, but the method
            // still returns true.
            if (IsSaveNecessary)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("Start DBWrite.Save");
                }

                //Call Connector to do the Update
                mUserMgmt.GeoConnector.Save(this);

                // After the connector saves, the Orig fields are synced to the current values and
                // the state becomes Saved. If Save throws, these lines are not reached, and the
                // Orig values and state keep what they had before.
                strNameOrig = Name;
                strTypeOrig = Type;
                State = GeoObjectState.Saved;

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

        /************************************
        *	DELETE
        ***********************************/
        public override void Delete()
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Delete");
            }

            try
            {
                mUserMgmt.CheckDBConnection();
                Delete_Internal();
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End Delete");
            }
        }

        internal void Delete_Internal()
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Delete");
            }

            // Removing the record is left entirely to the connector; this object keeps its fields
            // and its state.
            mUserMgmt.GeoConnector.Delete(this);

            if (logger.IsInfoEnabled)
            {
                logger.Info("End Delete");
            }
        }

        /************************************
        *	Debug
        *	description Output of informations
        ***********************************/
        internal void Debug(log4net.ILog plogger)
        {
            // Dumps current and Orig values at Error level, so the output appears whenever error
            // logging is enabled on the logger passed in; for example, a loaded template named
            // Plan prints "Name:Plan/Plan".
            plogger.Error("*************Content of GeoApplicationRoleAccessFlag****");
            plogger.Error("GUID:" + GUID);
            plogger.Error("Name:" + strName + "/" + strNameOrig);
            plogger.Error("Type:" + strType + "/" + strTypeOrig);
            plogger.Error("********************************************************");
        }

        public override int CompareTo(Object obj)
        {
            // Orders templates by Name with string.CompareTo, which is culture-sensitive. Any
            // other object, including null, throws a plain System.Exception.
            if (obj is GeoTemplate)
            {
                return Name.CompareTo(((GeoTemplate)obj).Name);
            }
            else
            {
                throw new System.Exception("Object for Comparison is not an GeoTemplate");
            }
        }

        public GeoTemplatePermission[] Permissions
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

        /// <summary>
        /// This property is public even though it skips the connection handling done by
        /// Permissions. It passes no group and an empty GUID to the permission lookup and returns
        /// the dictionary's values as a new array.
        /// </summary>
        public GeoTemplatePermission[] Permissions_Internal
        {
            get
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("Start Permissions");
                }

                return mUserMgmt.GeoConnector.FindGeoTemplatePermissions(this, null, "").Values.ToArray<GeoTemplatePermission>();
            }
        }

        /************************************
		*	hasMaps
		*	description Checks if Template have Maps
		************************************/
        public bool hasMaps()
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return hasMaps_Internal();
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        internal bool hasMaps_Internal()
        {
            // True when the map lookup, given this template's GUID as its fifth argument and empty
            // values for the other filters, returns at least one map.
            return mUserMgmt.GeoConnector.FindGeoMaps("", "", "", "", GUID, false, null, false, null, false).Count > 0;
        }

        /************************************
		*	hasMap
		*	description Checks if a Map is part of Template
		************************************/
        public bool hasMap(GeoMap mMap)
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return hasMap_Internal(mMap);
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        internal bool hasMap_Internal(GeoMap mMap)
        {
            // A null map throws. Otherwise the lookup also filters by the map's GUID, so true
            // means this map is linked to this template.
            if (mMap == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoMap");
            }

            return mUserMgmt.GeoConnector.FindGeoMaps("", "", mMap.GUID, "", GUID, false, null, false, null, false).Count > 0;
        }


        /************************************
		*	hasPermission()
		*	description Returns Boolean if exist a specific permission
		************************************/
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

        internal bool hasPermission_Internal(GeoGroup pGroup)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start hasPermission:Group");
            }

            if (pGroup == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "Group");
            }

            if (logger.IsInfoEnabled)
            {
                logger.Info("End hasPermission:Group");
            }

            // The End message is logged before this lookup runs. True means at least one
            // permission exists for this template and group.
            return mUserMgmt.GeoConnector.FindGeoTemplatePermissions(this, pGroup, "").Count > 0;
        }

        /************************************
		*	Permission()
		*	description Returns support group permission for specific Template
		************************************/
        public GeoTemplatePermission Permission(GeoGroup pGroup)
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

        internal GeoTemplatePermission Permission_Internal(GeoGroup pGroup)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Permissions:Group");
            }

            if (pGroup == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "Group");
            }

            // A missing permission is an error here and throws TE_PERMISSION_GROUP_NOT_FOUND with
            // the group name, whereas hasPermission returns false. If several permissions match,
            // the first value is returned.
            IDictionary<string, GeoTemplatePermission> dictPermissions = mUserMgmt.GeoConnector.FindGeoTemplatePermissions(this, pGroup, "");
            if (dictPermissions.Count == 0)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("End Permissions:Group->not found");
                }
                throw new GeoException(GeoException.TE_PERMISSION_GROUP_NOT_FOUND, pGroup.Name);
            }
            if (logger.IsInfoEnabled)
            {
                logger.Info("End Permissions:Group->found");
            }
            return dictPermissions.Values.First();
        }

        /************************************
		*	PermissionByGUID()
		*	description Returns permission with specific GUID for this Template
		************************************/
        public GeoTemplatePermission PermissionByGUID(string pGUID)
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

        internal GeoTemplatePermission PermissionByGUID_Internal(string pGUID)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start PermissionByGUID_Internal:pGUID");
            }

            // Only null is rejected; an empty GUID is passed on. The GUID goes into the lookup's
            // third argument, with no group.
            if (pGUID == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
            }

            IDictionary<string, GeoTemplatePermission> dictPermissions = mUserMgmt.GeoConnector.FindGeoTemplatePermissions(this, null, pGUID);
            if (dictPermissions.Count == 0)
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("End PermissionByGUID_Internal->not found");
                }
                // Reuses the group-not-found code, but carries the GUID instead of a group name.
                throw new GeoException(GeoException.TE_PERMISSION_GROUP_NOT_FOUND, pGUID);
            }
            if (logger.IsInfoEnabled)
            {
                logger.Info("End PermissionByGUID_Internal->found");
            }
            return dictPermissions.Values.First();
        }

        /***********************************
		*	AddPermission()
		*	description Adds Support Group Permission
		************************************/
        public GeoTemplatePermission AddPermission(GeoGroup pGroup, bool pDenyAccess)
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return AddPermission_Internal(pGroup, pDenyAccess);
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        internal GeoTemplatePermission AddPermission_Internal(GeoGroup pGroup, bool pDenyAccess)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start AddPermission");
            }

            if (pGroup == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");
            }

            // Only one permission is allowed per group and template, so an existing one makes this
            // throw TE_DUPLICATE_PERMISSION_GROUP_FOUND with the group name.
            if (mUserMgmt.GeoConnector.FindGeoTemplatePermissions(this, pGroup, "").Count > 0)
            {
                throw new GeoException(GeoException.TE_DUPLICATE_PERMISSION_GROUP_FOUND, pGroup.Name);
            }

            // The GeoTemplatePermission constructor assigns a new GUID and writes the record
            // itself, so the returned object is already persisted.
            GeoTemplatePermission mGeoTemplatePermission = new GeoTemplatePermission(
                        mUserMgmt,
                        GUID,
                        pGroup,
                        pDenyAccess
                        );

            if (logger.IsDebugEnabled)
            {
                logger.Debug("End AddPermission");
            }

            return mGeoTemplatePermission;
        }

        /***********************************
        *	AppendMap()
        *	description Appends Map to Template
        ************************************/
        public bool AppendMap(GeoMap pMap)
        {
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

        internal bool AppendMap_Internal(GeoMap pMap)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start AppendMap");
            }

            if (pMap == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoMap");
            }

            // Linking the same map twice throws TE_DUPLICATE_MAP; the check looks for the map's
            // GUID among this template's maps.
            if (mUserMgmt.GeoConnector.FindGeoMaps("", "", pMap.GUID, "", GUID, false, null, false, null, false).Count > 0)
            {
                throw new GeoException(GeoException.TE_DUPLICATE_MAP, pMap.Name);
            }

            // The shared data-changed flag on the user-management object is set before the
            // connector call, so it stays set even if the append throws.
            if (!mUserMgmt.bDataChanged)
            {
                mUserMgmt.bDataChanged = true;
            }

            // Writes the link keyed by this template's GUID and the map's GUID.
            mUserMgmt.GeoConnector.AppendGeoTemplateMaps(GUID, pMap.GUID);

            if (logger.IsInfoEnabled)
            {
                logger.Info("End AppendMap");
            }

            return true;
        }

        /***********************************
        *	RemoveMap()
        *	description Removes Map from Template
        ************************************/
        public bool RemoveMap(GeoMap pMap)
        {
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
        internal bool RemoveMap_Internal(GeoMap pMap)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start RemoveMap");
            }

            if (pMap == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoMap");
            }

            // Removing a map that is not linked throws TE_MAP_NOT_FOUND rather than returning
            // false.
            if (mUserMgmt.GeoConnector.FindGeoMaps("", "", pMap.GUID, "", GUID, false, null, false, null, false).Count == 0)
            {
                throw new GeoException(GeoException.TE_MAP_NOT_FOUND, pMap.Name);
            }

            if (!mUserMgmt.bDataChanged)
            {
                mUserMgmt.bDataChanged = true;
            }

            // Removes the link for this template and this one map.
            mUserMgmt.GeoConnector.RemoveGeoTemplateMaps(GUID, pMap.GUID);

            if (logger.IsInfoEnabled)
            {
                logger.Info("End RemoveMap");
            }

            return true;
        }

        /***********************************
        *	RemoveAllMaps()
        *	description Remove all Maps from template
        ************************************/
        public bool RemoveAllMaps()
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return RemoveAllMaps_Internal();
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        internal bool RemoveAllMaps_Internal()
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start RemoveAllMaps");
            }
            // There is no existence check, so the flag is set even when the template has no maps.
            if (!mUserMgmt.bDataChanged)
            {
                mUserMgmt.bDataChanged = true;
            }

            // Passes null in place of a map GUID, where the single-map removals pass a specific
            // one.
            mUserMgmt.GeoConnector.RemoveGeoTemplateMaps(GUID, null);

            return true;
        }

        /***********************************
        *	RemoveMap( string pMapName )
        ************************************/
        public bool RemoveMap(string pMapName)
        {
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

        internal bool RemoveMap_Internal(string pMapName)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start RemoveMap:MapName");
            }

            // Null and empty names both throw A_NULLREFERENCE.
            if (pMapName == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoMapName");
            }

            if (pMapName.Equals(""))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoMapName");
            }

            // The name is matched only among this template's maps. No match throws
            // TE_MAP_NOT_FOUND, and with several matches only the first map's link is removed.
            IDictionary<string, GeoMap> dictMaps = mUserMgmt.GeoConnector.FindGeoMaps(pMapName, "", "", "", GUID, false, null, false, null, false);
            if (dictMaps.Count == 0)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("End RemoveMap:MapName->false");
                }
                throw new GeoException(GeoException.TE_MAP_NOT_FOUND, pMapName, pMapName);
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("End RemoveMap:MapName->true");
            }
            // The flag is set only after a match is found, so a failed lookup leaves it as it was.
            if (!mUserMgmt.bDataChanged)
            {
                mUserMgmt.bDataChanged = true;
            }

            mUserMgmt.GeoConnector.RemoveGeoTemplateMaps(GUID, dictMaps.Values.First().GUID);
     
            return true;
        }

        /***********************************
        *	Maps()
        *	description Returns an Array of Maps connected to the Template
        ************************************/
        public GeoMap[] Maps
        {
            get
            {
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

        internal GeoMap[] Maps_Internal
        {
            get
            {
                if (logger.IsInfoEnabled)
                {
                    logger.Info("Start Maps");
                }

                // Fetches all maps linked to this template and returns them as a new array built
                // from the dictionary values; no links give an empty array.
                IDictionary<string, GeoMap> dictMaps = mUserMgmt.GeoConnector.FindGeoMaps("", "", "", "", GUID, false, null, false, null, false);

                if (logger.IsInfoEnabled)
                {
                    logger.Info("End Maps:" + dictMaps.Count);
                }

                return dictMaps.Values.ToArray<GeoMap>();
            }
        }

        /***********************************
        *	Map( string pMapName)
        *	description Returns an Map
        ************************************/
        public GeoMap Map(string pMapName)
        {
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

        internal GeoMap Map_Internal(string pMapName)
        {
            if (logger.IsDebugEnabled)
            {
                logger.Debug("Start Map:pMapName");
            }

            // The name lookup is restricted to this template. No match throws TE_MAP_NOT_FOUND,
            // and several matches return the first value.
            IDictionary<string, GeoMap> dictMaps = mUserMgmt.GeoConnector.FindGeoMaps(pMapName, "", "", "", GUID, false, null, false, null, false);
            if (dictMaps.Count == 0)
            {
                if (logger.IsDebugEnabled)
                {
                    logger.Debug("End Map:pMapName -> not found");
                }
                throw new GeoException(GeoException.TE_MAP_NOT_FOUND, pMapName);
            }
            if (logger.IsDebugEnabled)
            {
                logger.Debug("End Map:pMapName -> found");
            }
            return dictMaps.Values.First();
        }
        /***********************************
        *	DisplayName()
        ************************************/
        public override string DisplayName(bool bToolTip)
        {
            // Produces the name followed by the type in parentheses. For example, Name "Plan" with
            // type ePaper gives "Plan (ePaper)", because an enum's ToString yields its member
            // name. The bToolTip flag is not used.
            if (this.Type.Equals(""))
            {
                return this.Name;
            }
            else
            {
                return this.Name + " (" + this.Type.ToString() + ")";
            }
        }
    }
}
