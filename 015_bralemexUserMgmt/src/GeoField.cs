namespace bralemex.UserMgmt;

using System.Collections.Generic;
using System.Linq;
using bralemex;

/// <summary>
/// Attribute field of a GeoFeatureClass with its group permissions.
/// </summary>
public class GeoField : GeoObject
{
    static private readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(GeoField));

    internal string mGeoFeatureClassGUID;

    private string strName = "";
    private string strDescription = "";
    private string strNameOrig = "";
    private string strDescriptionOrig = "";

    internal static string sqlTable = "UM_FIELD";
    internal static string sqlName = "NAME";
    internal static string sqlDescription = "DESCRIPTION";
    internal static string sqlFeatureClass = "FEATURECLASS_ID";

    /// <summary>
    /// To create a new Field
    /// </summary>
    /// <param name="pUserMgmt">UserMgmt-Object</param>
    /// <param name="pGeoFeatureClassGUID">GeoFeatureClass-GUID</param>
    /// <param name="pName">Name</param>
    /// <param name="pDescription">Description</param>
    internal GeoField(GeoUserMgmt pUserMgmt, string pGeoFeatureClassGUID, string pName, string pDescription)
    {
        if (logger.IsInfoEnabled)
        {
            logger.Info("Start Constructor:GeoField,Name,Description");
        }

        if (string.IsNullOrEmpty(pGeoFeatureClassGUID))
        {
            throw new GeoException(GeoException.A_NULLREFERENCE, "GeoFeatureClass");
        }
        // A null or empty name is rejected before anything is written, so no nameless field is
        // ever created.
        if (pName == null)
        {
            throw new GeoException(GeoException.L_NAME_REQUIRED);
        }
        if (pName.Equals(""))
        {
            throw new GeoException(GeoException.L_NAME_REQUIRED);
        }

        mGeoFeatureClassGUID = pGeoFeatureClassGUID;
        mUserMgmt = pUserMgmt;
        State = GeoObjectState.Initiated;
        if (logger.IsDebugEnabled)
        {
            logger.Debug("Name:" + pName);
            logger.Debug("Description: " + pDescription);
        }

        // A new GUID is assigned before the first write; State is set to Changed so that DBWrite
        // saves the new field.
        strGUID = GeoObject.NewGUID();
        strName = pName;
        strDescription = pDescription;

        State = GeoObjectState.Changed;
        this.DBWrite();
        if (logger.IsInfoEnabled)
        {
            logger.Info("End Constructor:GeoFeatureClass,Name,Description");
        }
    }

    /// <summary>
    /// Used for load a existing Field from DB
    /// </summary>
    /// <param name="pUserMgmt">UserMGMT-Object</param>
    /// <param name="pGeoFeatureClassGUID">GeoFeatureClass-GUID</param>
    /// <param name="pGUID">GUID</param>
    /// <param name="pName">Name</param>
    /// <param name="pDescription">Description</param>
    internal GeoField(GeoUserMgmt pUserMgmt, string pGeoFeatureClassGUID, string pGUID, string pName, string pDescription)
    {
        if (logger.IsInfoEnabled)
        {
            logger.Info("Start Constructor:GeoField,GUID,Name,Description");
        }
        if (string.IsNullOrEmpty(pGeoFeatureClassGUID))
        {
            throw new GeoException(GeoException.A_NULLREFERENCE, "GeoFeatureClass");
        }
        // A loaded field must have a name. A null name here would throw NullReferenceException
        // rather than GeoException.
        if (pName.Equals(""))
        {
            throw new GeoException(GeoException.GF_NAME_REQUIRED);
        }
        mUserMgmt = pUserMgmt;
        mGeoFeatureClassGUID = pGeoFeatureClassGUID;
        State = GeoObjectState.Initiated;
        if (logger.IsDebugEnabled)
        {
            logger.Debug("GUID: " + pGUID);
            logger.Debug("Name:" + pName);
            logger.Debug("Description: " + pDescription);
        }

        strGUID = pGUID;
        strName = pName;
        // Current and Orig are set to the same loaded values, so the field starts with nothing to
        // write.
        strNameOrig = pName;
        strDescription = pDescription;
        strDescriptionOrig = pDescription;

        State = GeoObjectState.Loaded;
        //GUID gesetzt, Name und Beschreibung gesetzt
        if (logger.IsInfoEnabled)
        {
            logger.Info("End Constructor:GeoMap,Index,Name,Description");
        }
    }

    /// <summary>
    /// To get the original Name (Internal Routine)
    /// </summary>
    internal string NameOrig
    {
        get { return this.strNameOrig; }
    }

    /// <summary>
    /// To get the original Description (Internal Routine)
    /// </summary>
    internal string DescriptionOrig
    {
        get { return this.strDescriptionOrig; }
    }

    /// <summary>
    /// To get/set the Name
    /// </summary>
    public string Name
    {
        get
        {
            return strName;
        }
        set
        {
            if (value == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "Field-Name");
            }
            // An empty name is refused as well as null. Assigning the current name again skips the
            // save.
            if (value.Equals(""))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "Field-Name");
            }
            if (!value.Equals(strName))
            {
                strName = value;
                State = GeoObjectState.Changed;
                this.DBWrite();
            }
        }
    }

    /// <summary>
    /// To get/set the Description
    /// </summary>
    public string Description
    {
        get { return this.strDescription; }
        set
        {
            // string.Equals also copes with a null description, which can happen when null was
            // passed at creation. Setting the same text again does not save.
            if (!string.Equals(strDescription, value))
            {
                State = GeoObjectState.Changed;
                this.strDescription = value;
                this.DBWrite();
            }
        }
    }

    /// <summary>
    /// To get the referncing GeoFeatureClass-Object
    /// </summary>
    public GeoFeatureClass FeatureClass
    {
        get
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return FeatureClass_Internal;
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }
    }

    /// <summary>
    /// To get the referncing GeoFeatureClass-Object (Internal Routine)
    /// </summary>
    private GeoFeatureClass FeatureClass_Internal
    {
        get
        {
            // A fresh lookup by GUID on every call; First throws if the feature class does not
            // exist.
            return
                mUserMgmt.GeoConnector.FindGeoFeatureClasses("",
                    "", mGeoFeatureClassGUID, "", null, false, null, false).Values.First();
        }
    }

    /// <summary>
    /// To add a FieldPermission
    /// </summary>
    /// <param name="pGroup">Group</param>
    /// <param name="pRead">true, if group is allowed to read the value</param>
    /// <param name="pWrite">true, if group is allowed to write the value</param>
    /// <returns>bei Erfolg true</returns>
    public GeoFieldPermission AddPermission(GeoGroup pGroup, bool pRead, bool pWrite)
    {
        try
        {
            mUserMgmt.CheckDBConnection();
            return AddPermission_Internal(pGroup, pRead, pWrite);
        }
        finally
        {
            mUserMgmt.CloseDBConnection();
        }
    }

    /// <summary>
    /// To add a FieldPermission (Internal routine)
    /// </summary>
    /// <param name="pGroup">Group</param>
    /// <param name="pRead">true, if group is allowed to read the value</param>
    /// <param name="pWrite">true, if group is allowed to write the value</param>
    /// <returns>true, if it is sucessfully done</returns>
    internal GeoFieldPermission AddPermission_Internal(GeoGroup pGroup, bool pRead, bool pWrite)
    {
        if (pGroup == null)
        {
            throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");
        }
        // Only one permission per group is allowed on a field; a second one for the same group is
        // rejected with the group's name.
        if (mUserMgmt.GeoConnector.FindGeoFieldPermissions(this, pGroup, "").Count > 0)
        {
            throw new GeoException(GeoException.GF_DUPLICATE_FIELDPERMISSION_GROUP_FOUND, pGroup.Name);
        }
        // The GeoFieldPermission constructor is handed the field GUID and the group; the object
        // itself is returned to the caller.
        return new GeoFieldPermission(mUserMgmt, this.GUID, pGroup, pRead, pWrite);
    }

    /// <summary>
    /// To delete a FieldPermssion
    /// </summary>
    /// <param name="pPermission">GeoFieldPermission</param>
    /// <returns>true, if it is sucessfully done</returns>
    public bool DeletePermission(GeoFieldPermission pPermission)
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
    /// To delete a FieldPermssion (Internal routine)
    /// </summary>
    /// <param name="pPermission">orignial GeoFieldPermssion</param>
    /// <returns>true, if it is sucessfully done</returns>
    internal bool DeletePermission_Internal(GeoFieldPermission pPermission)
    {
        if (logger.IsInfoEnabled)
        {
            logger.Info("Start DeleteFieldPermission:GeoFieldPermission");
        }

        if (pPermission == null)
        {
            throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");
        }

        // The permission passed in is deleted as given. It is not checked to belong to this field.
        pPermission.State = GeoObjectState.Deleted;
        mUserMgmt.GeoConnector.Delete(pPermission);
        if (logger.IsInfoEnabled)
        {
            logger.Info("End DeleteFieldPermission:GeoFieldPermission->found");
        }
        return true;
    }

    /// <summary>
    /// To delete a FieldPermssion
    /// </summary>
    /// <param name="pGroup">original Group</param>
    /// <returns>true, if it is sucessfully done</returns>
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
    /// To delete a FieldPermssion (Internal routine)
    /// </summary>
    /// <param name="pGroup">original Group</param>
    /// <returns>true, if it is sucessfully done</returns>
    internal bool DeletePermission_Internal(GeoGroup pGroup)
    {
        if (logger.IsInfoEnabled)
        {
            logger.Info("Start DeleteFieldPermission:GeoGroup");
        }

        if (pGroup == null)
        {
            throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");
        }
        IDictionary<string, GeoFieldPermission> lPrivileges = mUserMgmt.GeoConnector.FindGeoFieldPermissions(this, pGroup, "");
        // If the group has more than one permission on this field, only the first one found is
        // deleted.
        if (lPrivileges.Count > 0)
        {
            lPrivileges.Values.First().State = GeoObjectState.Deleted;
            mUserMgmt.GeoConnector.Delete(lPrivileges.Values.First());

            if (logger.IsInfoEnabled)
            {
                logger.Info("End DeleteFieldPermission:GeoGroup");
            }
            return true;
        }
        else
        {
            // A missing permission is not an error: it is logged as a warning and the method
            // returns false.
            logger.Warn("Try to delete non-existing FieldPermission");
            if (logger.IsInfoEnabled)
            {
                logger.Info("End DeleteFieldPermission:GeoGroup");
            }
            return false;
        }
    }

    /// <summary>
    /// To get all FieldPermission
    /// </summary>
    /// <returns>all field-permissions</returns>
    public GeoFieldPermission[] Permissions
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
    /// To get all FieldPermission (Internal routine)
    /// </summary>
    /// <returns>all field-permissions</returns>
    internal GeoFieldPermission[] Permissions_Internal
    {
        get
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start Permissions");
            }
            // A null group and an empty GUID ask for all permissions of this field. The result can
            // be empty, but the code counts on it never being null.
            IDictionary<string, GeoFieldPermission> lPerms = mUserMgmt.GeoConnector.FindGeoFieldPermissions(this, null, "");
            if (logger.IsInfoEnabled)
            {
                logger.Info("End Permissions, return " + lPerms.Count + " GeoLaerPermission(s)");
            }
            return lPerms.Values.ToArray();
        }
    }

    /// <summary>
    /// Check for Permission
    /// </summary>
    /// <param name="pGroup">Group</param>
    /// <returns>true, if permission exists</returns>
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
    /// Check for Permission (Internal routine)
    /// </summary>
    /// <param name="pGroup">original Group</param>
    /// <returns>true, if permission exists</returns>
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

        // True as soon as at least one permission for the group exists on this field.
        return mUserMgmt.GeoConnector.FindGeoFieldPermissions(this, pGroup, "").Count > 0;
    }

    /// <summary>
    /// To get a specific FieldPermission
    /// </summary>
    /// <param name="pGroup">original Group</param>
    /// <returns>FieldPermission</returns>
    public GeoFieldPermission Permission(GeoGroup pGroup)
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
    /// To get a specific FieldPermission (Internal routine)
    /// </summary>
    /// <param name="pGroup">original Group</param>
    /// <returns>FieldPermission</returns>
    internal GeoFieldPermission Permission_Internal(GeoGroup pGroup)
    {
        if (logger.IsInfoEnabled)
        {
            logger.Info("Start Permissions:Group");
        }
        if (pGroup == null)
        {
            throw new GeoException(GeoException.A_NULLREFERENCE, "Group");
        }

        IDictionary<string, GeoFieldPermission> lPerms = mUserMgmt.GeoConnector.FindGeoFieldPermissions(this, pGroup, "");
        // A missing permission throws GF_FIELDPERMISSION_GROUP_NOT_FOUND rather than returning
        // null; call hasPermission first to avoid the exception.
        if (lPerms.Count == 0)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("End Permissions:Group->not found");
            }
            throw new GeoException(GeoException.GF_FIELDPERMISSION_GROUP_NOT_FOUND, pGroup.Name);
        }
        else
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("End Permissions:Group->found");
            }
            return lPerms.Values.First();
        }
    }

    /// <summary>
    /// To get a specific FieldPermission
    /// </summary>
    /// <param name="pGUID">Group-GUID</param>
    /// <returns>FieldPermission</returns>
    public GeoFieldPermission PermissionByGUID(string pGUID)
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
    /// To get a specific FieldPermission (Internal routine)
    /// </summary>
    /// <param name="pGUID">Group-GUID</param>
    /// <returns>FieldPermission</returns>
    internal GeoFieldPermission PermissionByGUID_Internal(string pGUID)
    {
        if (logger.IsInfoEnabled)
        {
            logger.Info("Start PermissionByGUID_Internal:pGUID");
        }
        // Only null is rejected. An empty GUID goes through to the connector, the same value
        // Permissions_Internal passes for "any".
        if (pGUID == null)
        {
            throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
        }

        IDictionary<string, GeoFieldPermission> lPerms = mUserMgmt.GeoConnector.FindGeoFieldPermissions(this, null, pGUID);
        if (lPerms.Count == 0)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("End PermissionByGUID_Internal->not found");
            }
            throw new GeoException(GeoException.GF_FIELDPERMISSION_GROUP_NOT_FOUND, pGUID);
        }
        else
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("End PermissionByGUID_Internal->found");
            }
            return lPerms.Values.First();
        }
    }

    /// <summary>
    /// To compare two Fields
    /// </summary>
    /// <param name="obj">Reference-Object</param>
    /// <returns>result</returns>
    public override int CompareTo(object obj)
    {
        if (obj is GeoField)
        {
            // Fields are ordered by name, case-sensitively according to the current culture; a
            // non-GeoField argument throws.
            return this.Name.CompareTo(((GeoField)obj).Name);
        }
        else
        {
            throw new System.Exception("Object for Comparison is not an GeoField");
        }
    }

    /// <summary>
    /// Writes the Field in DataBase
    /// </summary>
    internal bool DBWrite()
    {
        if (logger.IsInfoEnabled)
        {
            logger.Info("Start DBWrite");
        }

        // The Orig values are brought up to date only after Save succeeds. The method always
        // returns true; failures show up as exceptions only.
        if (this.IsSaveNecessary)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start DBWrite.Save");
            }
            mUserMgmt.GeoConnector.Save(this);
            strNameOrig = strName;
            strDescriptionOrig = strDescription;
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

    /// <summary>
    /// To delete the GeoField from DB 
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
    /// To delete the GeoField from DB (Internal Routine)
    /// </summary>
    internal void Delete_Internal()
    {
        if (logger.IsInfoEnabled)
        {
            logger.Info("Start Delete");
        }
        // Deleted is set before the connector call and stays even if the delete throws.
        State = GeoObjectState.Deleted;
        mUserMgmt.GeoConnector.Delete(this);

        if (logger.IsDebugEnabled)
        {
            logger.Debug("End Sub-Delete FieldPermissions");
        }
        if (logger.IsInfoEnabled)
        {
            logger.Info("End Delete");
        }
    }

    /// <summary>
    /// To validate the Field in DataBase
    /// </summary>
    internal bool DBValidate()
    {
        if (logger.IsInfoEnabled)
        {
            logger.Info("Start DBValidate");
        }

        if (logger.IsInfoEnabled)
        {
            logger.Info("End DBValidate");
        }
        return true;
    }

    /// <summary>
    /// To get the Name of the Object to use in Interface
    /// </summary>
    /// <param name="bToolTip">to use as Tooltip with further information</param>
    /// <returns>Name for Interface</returns>
    public override string DisplayName(bool bToolTip)
    {
        // This reads the feature class from the database on every call and ignores bToolTip.
        // Example: "Street (main axis) - Roads", or "Street - Roads" when the description is
        // empty.
        if (string.IsNullOrEmpty(this.Description))
        {
            return this.Name + " - " + this.FeatureClass.Name;
        }
        else
        {
            return this.Name + " (" + this.Description + ") - " + this.FeatureClass.Name;
        }
    }
}
