/*
 * Holds one group's seven permission flags and optional filter on one feature class, and keeps
 * them in step with the stored row. Each flag, plus the group ID and filter ID, has a current
 * value and an "Orig" copy of the last value known to be stored. The creating constructor writes
 * at once. The loading constructor fills both copies from stored values and writes nothing. Every
 * change goes through DBWrite, which saves through the connector when IsSaveNecessary and then
 * copies the current values into the Orig fields. Group, Filter, FeatureClass and Delete open the
 * connection, call their _Internal counterpart and close the connection in a finally block.
 */
namespace bralemex.UserMgmt;

using System.Linq;
using bralemex;
using log4net;

/// <summary>
/// Permission of a group on a GeoFeatureClass.
/// </summary>
public class GeoFeatureClassPermission : GeoObject
{
    /// <summary>
    /// One logger is shared by all instances. Info messages are only built when info logging is
    /// enabled.
    /// </summary>
    private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(GeoFeatureClassPermission));

    /// <summary>
    /// These are the current flags returned by Permission(type). Permission(type, bool) changes
    /// them and writes each change straight away.
    /// </summary>
    private bool bView = false;
    private bool bSelect = false;
    private bool bQueryAttribute = false;
    private bool bQueryMetaInfo = false;
    private bool bCreateObject = false;
    private bool bModifyObject = false;
    private bool bDeleteObject = false;

    /// <summary>
    /// These hold the last stored values. The loading constructor sets them, and DBWrite refreshes
    /// them after each save. PermissionOrig exposes them, so callers can compare them with the
    /// current flags.
    /// </summary>
    private bool bViewOrig = false;
    private bool bSelectOrig = false;
    private bool bQueryAttributeOrig = false;
    private bool bQueryMetaInfoOrig = false;
    private bool bCreateObjectOrig = false;
    private bool bModifyObjectOrig = false;
    private bool bDeleteObjectOrig = false;

    /// <summary>
    /// An empty string means no group or no filter. Group_Internal and Filter_Internal then return
    /// null without doing a lookup.
    /// </summary>
    private string strGroupID = "";
    private string strGroupIDOrig = "";
    private string strFilterID = "";
    private string strFilterIDOrig = "";
    internal string mGeoFeatureClassGUID;

    /// <summary>
    /// These are the table and column names of the permission row, available to the rest of the
    /// assembly.
    /// </summary>
    internal static string sqlTable = "UM_FCPERMISSION";
    internal static string sqlFeatureClassGUID = "FEATURECLASS_ID";
    internal static string sqlGroupID = "GROUP_ID";
    internal static string sqlFilterGUID = "FILTER_ID";
    internal static string sqlView = "CANVIEW";
    internal static string sqlQueryAttribute = "CANQUERYATTR";
    internal static string sqlSelect = "CANSELECTSPATIAL";
    internal static string sqlQueryMetaInfo = "CANQUERYINFO";
    internal static string sqlCreateObject = "CANCREATE";
    internal static string sqlModifyObject = "CANEDIT";
    internal static string sqlDeleteObject = "CANDELETE";

    /// <summary>
    /// To create a new GeoFeatureClassPermission
    /// </summary>
    /// <param name="pUserMgmt">UserMgmt-Object</param>
    /// <param name="pGeoFeatureClassGUID">GeoFeatureClass-GUID</param>
    /// <param name="pGroup">Group</param>
    /// <param name="pFilter">Filter</param>
    internal GeoFeatureClassPermission(GeoUserMgmt pUserMgmt, string pGeoFeatureClassGUID, GeoGroup pGroup, GeoFilter pFilter,
        bool pView, bool pSelect, bool pQueryAttr, bool pQueryMetaInfo, bool pCreate, bool pModify, bool pDelete)
    {
        if (logger.IsInfoEnabled)
        {
            logger.Info("Start Constructor");
        }

        // The feature class and the group are required. A null filter is allowed and leaves
        // strFilterID as "".
        if (string.IsNullOrEmpty(pGeoFeatureClassGUID))
        {
            throw new GeoException(GeoException.A_NULLREFERENCE, "GeoFeatureClass");
        }
        if (pGroup == null)
        {
            throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");
        }

        mUserMgmt = pUserMgmt;
        // The state is Initiated while the fields are being filled. It becomes Changed just before
        // the first write.
        State = GeoObjectState.Initiated;

        mGeoFeatureClassGUID = pGeoFeatureClassGUID;
        if (pFilter != null)
        {
            strFilterID = pFilter.GUID;
        }
        strGroupID = pGroup.GUID;
        bView = pView;
        bSelect = pSelect;
        bQueryAttribute = pQueryAttr;
        bQueryMetaInfo = pQueryMetaInfo;
        bCreateObject = pCreate;
        bModifyObject = pModify;
        bDeleteObject = pDelete;
        // A fresh GUID is generated, so each call of this constructor produces a new record rather
        // than reusing an existing one.
        strGUID = GeoObject.NewGUID();

        //create me!
        State = GeoObjectState.Changed;
        // This follows the same pattern as the setters: mark Changed, then DBWrite, which saves
        // and copies the values into the Orig fields. Until then the Orig fields keep their
        // defaults of false and "".
        this.DBWrite();

        if (logger.IsInfoEnabled)
        {
            logger.Info("End Constructor");
        }
    }

    /// <summary>
    /// Used for load a existing GeoFeatureClassPermission from DB
    /// </summary>
    /// <param name="pUserMgmt">UserMGMT-Object</param>
    /// <param name="pGeoFeatureClassGUID">GeoFeatureClass-GUID</param>
    /// <param name="pGUID">GUID</param>
    /// <param name="pGroupGUID">Group-GUID</param>
    /// <param name="pFilterGUID">Filter-GUID</param>
    /// <param name="pView">is view allowed</param>
    /// <param name="pSelect">is select allowed</param>
    /// <param name="pQueryAttr">is queryAttr allowed</param>
    /// <param name="pQueryMetaInfo">is QueryMetaInfo allowed</param>
    /// <param name="pCreate">is create allowed</param>
    /// <param name="pModify">is modify allowed</param>
    /// <param name="pDelete">is Delete allowed</param>
    internal GeoFeatureClassPermission(GeoUserMgmt pUserMgmt, string pGeoFeatureClassGUID, string pGUID,
        string pGroupGUID, string pFilterGUID, bool pView, bool pSelect, bool pQueryAttr, bool pQueryMetaInfo,
        bool pCreate, bool pModify, bool pDelete)
    {
        if (logger.IsInfoEnabled)
        {
            logger.Info("Start Constructor:GUID");
        }
        // Only the feature class GUID is checked here. The group and filter GUIDs come from stored
        // data and are taken as they are.
        if (string.IsNullOrEmpty(pGeoFeatureClassGUID))
        {
            throw new GeoException(GeoException.A_NULLREFERENCE, "GeoFeatureClass");
        }

        mUserMgmt = pUserMgmt;
        State = GeoObjectState.Initiated;

        mGeoFeatureClassGUID = pGeoFeatureClassGUID;
        strGroupID = pGroupGUID;
        // Each value is written to both the current and the Orig field, so a freshly loaded object
        // has nothing pending to save.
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
        bDeleteObject = pDelete;
        bDeleteObjectOrig = pDelete;
        strGUID = pGUID;

        // The state ends at Loaded and DBWrite is not called, so loading never writes to storage.
        State = GeoObjectState.Loaded;
        if (logger.IsInfoEnabled)
        {
            logger.Info("Start Constructor:GUID");
        }
    }

    /// <summary>
    /// To get the referencing GeoGroup
    /// </summary>
    /// <returns>GeoGroup</returns>
    public GeoGroup Group
    {
        get
        {
            try
            {
                // The lookup runs on an open connection, and the finally block closes it even if
                // the lookup throws.
                mUserMgmt.CheckDBConnection();
                return this.Group_Internal;
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }
    }

    /// <summary>
    /// To get the referencing GeoGroup (Internal Routine)
    /// </summary>
    /// <returns>GeoGroup</returns>
    internal GeoGroup Group_Internal
    {
        get
        {
            // With no group ID the result is null. Otherwise the group is looked up by GUID
            // through the user management object.
            if (!this.strGroupID.Equals(""))
            {
                return mUserMgmt.FindGroupByGUID_Internal(this.strGroupID);
            }
            return null;
        }
    }

    /// <summary>
    /// To get the GroupID
    /// </summary>
    internal string GroupID
    {
        get { return this.strGroupID; }
        // This setter only replaces the field. Unlike Filter_Internal, it neither marks the object
        // Changed nor calls DBWrite, so the new value is stored only by a later write.
        set { this.strGroupID = value; }
    }

    /// <summary>
    /// To get the original GroupID
    /// </summary>
    internal string GroupIDOrig
    {
        // This returns the group ID as of the last load or save. After a save that followed a
        // GroupID change, it holds the new ID.
        get { return this.strGroupIDOrig; }
    }

    /// <summary>
    /// Get/Set the refencing GeoFilter-Reference (directly with DB)
    /// </summary>
    public GeoFilter Filter
    {
        // Reading and setting each open and close the connection around Filter_Internal. The
        // setter may save inside that window.
        get
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return Filter_Internal;
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }
        set
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                Filter_Internal = value;
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }
    }

    /// <summary>
    /// Get/Set the referencing GeoFilter-Reference (directly with DB) (Internal Routine)
    /// </summary>
    internal GeoFilter Filter_Internal
    {
        get
        {
            // With no filter ID the result is null. Otherwise the filter is looked up by GUID.
            if (!strFilterID.Equals(""))
            {
                return mUserMgmt.FindFilterByGUID_Internal(strFilterID);
            }
            else
            {
                return null;
            }
        }
        set
        {
            // Null clears the filter. A write happens only if a filter was set before, so clearing
            // an empty filter, where strFilterID is already "", does nothing.
            if (value == null)
            {
                if (!strFilterID.Equals(""))
                {
                    strFilterID = "";
                    State = GeoObjectState.Changed;
                    this.DBWrite();
                }
            }
            else
            {
                // Assigning a filter with the GUID already stored changes nothing and skips the
                // save. Any other GUID replaces it and is written at once.
                if (this.strFilterID != value.GUID)
                {
                    this.strFilterID = value.GUID;
                    State = GeoObjectState.Changed;
                    this.DBWrite();
                }
            }
        }
    }

    /// <summary>
    /// To get the FilterID (Internal Routine)
    /// </summary>
    internal string FilterID
    {
        get { return this.strFilterID; }
    }

    /// <summary>
    /// To get the original FilterID (Internal Routine)
    /// </summary>
    internal string FilterIDOrig
    {
        get { return this.strFilterIDOrig; }
    }

    /// <summary>
    /// Liefert die Art des Privileges
    /// </summary>
    /// <param name="pType">Privilege-Type</param>
    /// <returns>hat Privileg?</returns>
    public bool Permission(GeoFeatureClassPermissionType pType)
    {
        // Each case returns the current flag, not the stored copy. Both normally match, because
        // every setter call writes immediately.
        switch (pType)
        {
            case GeoFeatureClassPermissionType.View:
                return this.bView;
            case GeoFeatureClassPermissionType.Select:
                return this.bSelect;
            case GeoFeatureClassPermissionType.QueryAttribute:
                return this.bQueryAttribute;
            case GeoFeatureClassPermissionType.QueryMetaInfo:
                return this.bQueryMetaInfo;
            case GeoFeatureClassPermissionType.CreateObject:
                return this.bCreateObject;
            case GeoFeatureClassPermissionType.ModifyObject:
                return this.bModifyObject;
            case GeoFeatureClassPermissionType.DeleteObject:
                return this.bDeleteObject;
            default:
                // An enum value not listed here is logged as a warning and treated as not granted.
                logger.Warn("unknown GeoFeatureClassPermissionType :" + pType.ToString());
                return false;
        }
    }

    /// <summary>
    /// Liefert die Art des Privilegs (Internal Routine)
    /// </summary>
    /// <param name="pType">Privilege-Type</param>
    /// <returns>hat Privileg?</returns>
    internal bool PermissionOrig(GeoFeatureClassPermissionType pType)
    {
        // This mirrors Permission(type) but reads the Orig flags, which hold the values last
        // loaded or saved.
        switch (pType)
        {
            case GeoFeatureClassPermissionType.View:
                return this.bViewOrig;
            case GeoFeatureClassPermissionType.Select:
                return this.bSelectOrig;
            case GeoFeatureClassPermissionType.QueryAttribute:
                return this.bQueryAttributeOrig;
            case GeoFeatureClassPermissionType.QueryMetaInfo:
                return this.bQueryMetaInfoOrig;
            case GeoFeatureClassPermissionType.CreateObject:
                return this.bCreateObjectOrig;
            case GeoFeatureClassPermissionType.ModifyObject:
                return this.bModifyObjectOrig;
            case GeoFeatureClassPermissionType.DeleteObject:
                return this.bDeleteObjectOrig;
            default:
                logger.Warn("unknown GeoFeatureClassPermissionType :" + pType.ToString());
                return false;
        }
    }

    /// <summary>
    /// To set a GeoFeatureClassPermissionType
    /// </summary>
    /// <param name="pType">GeoFeatureClassPermissionType</param>
    /// <param name="pBool">permission is allowd</param>
    public void Permission(GeoFeatureClassPermissionType pType, bool pBool)
    {
        // Each case writes only when the value actually changes. For example, setting View to true
        // while bView is already true neither marks the object Changed nor saves. Unknown types
        // are ignored without a warning.
        switch (pType)
        {
            case GeoFeatureClassPermissionType.View:
                if (bView != pBool)
                {
                    this.bView = pBool;
                    State = GeoObjectState.Changed;
                    this.DBWrite();
                }
                break;
            case GeoFeatureClassPermissionType.Select:
                if (bSelect != pBool)
                {
                    this.bSelect = pBool;
                    State = GeoObjectState.Changed;
                    this.DBWrite();
                }
                break;
            case GeoFeatureClassPermissionType.QueryAttribute:
                if (bQueryAttribute != pBool)
                {
                    this.bQueryAttribute = pBool;
                    State = GeoObjectState.Changed;
                    this.DBWrite();
                }
                break;
            case GeoFeatureClassPermissionType.QueryMetaInfo:
                if (bQueryMetaInfo != pBool)
                {
                    this.bQueryMetaInfo = pBool;
                    State = GeoObjectState.Changed;
                    this.DBWrite();
                }
                break;
            case GeoFeatureClassPermissionType.CreateObject:
                if (bCreateObject != pBool)
                {
                    this.bCreateObject = pBool;
                    State = GeoObjectState.Changed;
                    this.DBWrite();
                }
                break;
            case GeoFeatureClassPermissionType.ModifyObject:
                if (bModifyObject != pBool)
                {
                    this.bModifyObject = pBool;
                    State = GeoObjectState.Changed;
                    this.DBWrite();
                }
                break;
            case GeoFeatureClassPermissionType.DeleteObject:
                if (bDeleteObject != pBool)
                {
                    this.bDeleteObject = pBool;
                    State = GeoObjectState.Changed;
                    this.DBWrite();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// To update the GeoFeatureClassPermission in the Connector 
    /// </summary>
    internal void DBWrite()
    {
        if (logger.IsInfoEnabled)
        {
            logger.Info("Start DBWrite");
        }

        // Whether anything is saved depends on IsSaveNecessary from the base class. The setters
        // mark the object Changed before calling this method.
        if (this.IsSaveNecessary)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start DBWrite.Save");
            }
            // The Orig values and the Saved state are updated only after Save returns. If Save
            // throws, they keep their old values and the state stays Changed.
            mUserMgmt.GeoConnector.Save(this);
            strGroupIDOrig = this.GroupID;
            strFilterIDOrig = this.FilterID;
            bCreateObjectOrig = this.bCreateObject;
            bModifyObjectOrig = this.bModifyObject;
            bDeleteObjectOrig = this.bDeleteObject;
            bSelectOrig = this.bSelect;
            bViewOrig = this.bView;
            bQueryAttributeOrig = this.bQueryAttribute;
            bQueryMetaInfoOrig = this.bQueryMetaInfo;
            // Saved marks that the current values now match the Orig copies.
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
    }

    /// <summary>
    /// To get the referencing GeoFeatureClass
    /// </summary>
    public GeoFeatureClass FeatureClass
    {
        get
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return this.FeatureClass_Internal;
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }
    }

    /// <summary>
    /// To get the referencing GeoFeatureClass (Internal Routine)
    /// </summary>
    public GeoFeatureClass FeatureClass_Internal
    {
        get
        {
            // The feature class is looked up by its GUID alone, passing empty strings, null and
            // true for the other arguments. First() throws InvalidOperationException if the
            // connector returns no match.
            return
                mUserMgmt.GeoConnector.FindGeoFeatureClasses("",
                    "", this.mGeoFeatureClassGUID, "", null, true, null, true).Values.First();
        }
    }

    /// <summary>
    /// To delete the GeoFeatureClassPermission from DB 
    /// </summary>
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
    /// To delete the GeoFeatureClassPermission from DB (Internal Routine)
    /// </summary>
    internal void Delete_Internal()
    {
        if (logger.IsInfoEnabled)
        {
            logger.Info("Start Delete");
        }
        // The state is set to Deleted before the connector call, so the connector receives an
        // object already marked as deleted.
        State = GeoObjectState.Deleted;
        mUserMgmt.GeoConnector.Delete(this);

        if (logger.IsInfoEnabled)
        {
            logger.Info("End Delete");
        }
    }

    /// <summary>
    /// To compare two objects
    /// </summary>
    /// <param name="obj">reference-Object</param>
    /// <returns>result</returns>
    public override int CompareTo(object obj)
    {
        if (obj is GeoFeatureClassPermission)
        {
            // Permissions are ordered by their GUID strings.
            return this.GUID.CompareTo(((GeoFeatureClassPermission)obj).GUID);
        }
        else
        {
            // Any argument that is not a GeoFeatureClassPermission, including null, throws instead
            // of returning an ordering.
            throw new System.Exception("Object for Comparison is not an GeoFeatureClassPermission");
        }
    }

    /// <summary>
    /// To get the Name of the Object to use in Interface
    /// </summary>
    /// <param name="bToolTip">to use as Tooltip with further information</param>
    /// <returns>Name for Interface</returns>
    public override string DisplayName(bool bToolTip)
    {
        // bToolTip is not used here. The text comes from the feature class, which FeatureClass
        // fetches by opening and closing its own connection. For example, Name "Roads" and
        // Description "Main" give "Roads (Main)", while an empty description gives just "Roads".
        GeoFeatureClass lFC = this.FeatureClass;

        if (string.IsNullOrEmpty(lFC.Description))
        {
            return lFC.Name;
        }
        else
        {
            return lFC.Name + " (" + lFC.Description + ")";
        }
    }
}
