/*
 * Maps an application role to UM_APP_ROLE. Each role belongs to one application through
 * strApplicationGUID and is linked to that application's access flags through
 * UM_APP_ROLE_ACCESSFLAG. Creating a role, or changing its name or description, goes straight
 * through DBWrite to GeoConnector.Save. After the save, the *Orig fields match the saved values
 * and State is Saved. Relation changes to access flags go through the connector's append and
 * remove calls and set the manager's bDataChanged flag. The public members open the connection,
 * delegate to an _Internal counterpart and close the connection in finally.
 */
using System;
using System.Diagnostics;
using System.Linq;
using log4net;

namespace bralemex.UserMgmt
{
    public class GeoApplicationRole : GeoObject
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(GeoApplicationRole));

        // DB attributes
        internal static String sqlTable = "UM_APP_ROLE";
        internal static String sqlName = "NAME";
        internal static String sqlDescription = "DESCRIPTION";
        /// <summary>
        /// APP_ID stores the GUID of the owning application, which is held in memory as
        /// strApplicationGUID.
        /// </summary>
        internal static String sqlApplicationGUID = "APP_ID";
        // Members
        private string strName = "";
        private string strDescription = "";
        private string strNameOrig = "";
        private string strDescriptionOrig = "";

        // Additional Members for tables with 1:n relationships
        internal String strApplicationGUID;

        /// <summary>
        /// Link table between roles and access flags, keyed by ROLE_ID and ACCESSFLAG_ID.
        /// </summary>
        internal static String sqlTableRoleAccessFlag = "UM_APP_ROLE_ACCESSFLAG";
        internal static String sqlRoleAccessFlag_Role_ID = "ROLE_ID";
        internal static String sqlRoleAccessFlag_AccessFlag_ID = "ACCESSFLAG_ID";

        // additional members
        Boolean bSearchGeoAccessFlagsIsSearched;

        /// <summary>
        /// Creates a new role under the application given by GUID. An empty application GUID
        /// throws, as does a null or empty name, before any state is set. The role gets a fresh
        /// GUID, then State goes from Initiated to Changed and DBWrite saves it when
        /// IsSaveNecessary holds.
        /// </summary>
        internal GeoApplicationRole(GeoUserMgmt pUserMgmt, String pGeoApplicationGUID, String pName, String pDescription)
        {
            if (logger.IsInfoEnabled) logger.Info("Start Constructor");
            if (string.IsNullOrEmpty(pGeoApplicationGUID))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoApplication");
            }
            if (pName == null) throw new GeoException(GeoException.AP_ROLENAME_REQUIRED);
            if (pName.Equals("")) throw new GeoException(GeoException.AP_ROLENAME_REQUIRED);

            mUserMgmt = pUserMgmt;
            State = GeoObjectState.Initiated;
            strApplicationGUID = pGeoApplicationGUID;
            strName = pName;
            strDescription = pDescription;
            strGUID = NewGUID();
            bSearchGeoAccessFlagsIsSearched = true;

            State = GeoObjectState.Changed;
            DBWrite();
            if (logger.IsInfoEnabled) logger.Info("End Constructor");
        }

        /// <summary>
        /// Rebuilds a role from stored data with its existing GUID. Current and *Orig values start
        /// out equal and State ends as Loaded; nothing is written to the database.
        /// </summary>
        internal GeoApplicationRole(GeoUserMgmt pUserMgmt, String pGeoApplicationGUID, String pGUID, String pName, String pDescription)
        {
            if (logger.IsInfoEnabled) logger.Info("Start Constructor:GUID");
            if (string.IsNullOrEmpty(pGeoApplicationGUID))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoApplication");
            }
            if (pName.Equals("")) throw new GeoException(GeoException.AP_ROLENAME_REQUIRED);

            mUserMgmt = pUserMgmt;

            State = GeoObjectState.Initiated;
            strApplicationGUID = pGeoApplicationGUID;
            strName = pName;
            strNameOrig = pName;
            strDescription = pDescription;
            strDescriptionOrig = pDescription;
            strGUID = pGUID;
            bSearchGeoAccessFlagsIsSearched = false;

            State = GeoObjectState.Loaded;
            if (logger.IsInfoEnabled) logger.Info("End Constructor:GUID");
        }

        public String Name
        {
            get { return strName; }
            set
            {
                // Null or empty names throw. An equal name, compared with Equals, returns early
                // with no write. Otherwise State becomes Changed and DBWrite saves immediately.
                if (string.IsNullOrEmpty(value))
                {
                    throw new GeoException(GeoException.A_NULLREFERENCE, "GeoApplicationRole-Name");
                }

                if (strName.Equals(value)) return;

                strName = value;
                if (State != GeoObjectState.Changed)
                {
                    State = GeoObjectState.Changed;
                }
                DBWrite();
            }
        }

        public String Description
        {
            get { return strDescription; }
            set
            {
                // Null is treated as an empty string. Setting null on a role whose description is
                // already "" does nothing, while setting null on "Admin rights" stores "" and
                // saves. Any other different value is stored and saved at once.
                if (value == null)
                {
                    if (strDescription != "")
                    {
                        strDescription = "";
                        if (State != GeoObjectState.Changed)
                        {
                            State = GeoObjectState.Changed;
                        }
                        DBWrite();
                    }

                }
                else
                {
                    if (strDescription != value)
                    {
                        strDescription = value;
                        if (State != GeoObjectState.Changed)
                        {
                            State = GeoObjectState.Changed;
                        }
                        DBWrite();

                    }
                }


            }
        }

        internal String NameOrig { get { return strNameOrig; } }
        internal String DescriptionOrig { get { return strDescriptionOrig; } }

        /// <summary>
        /// Sets State to Deleted, then passes the role to the connector's Delete. This method does
        /// not call CheckDBConnection or CloseDBConnection itself.
        /// </summary>
        public override void Delete()
        {
            if (logger.IsInfoEnabled) logger.Info("Start Delete");
            State = GeoObjectState.Deleted;
            mUserMgmt.GeoConnector.Delete(this);

            if (logger.IsInfoEnabled) logger.Info("End Delete");
        }

        #region FUNCTIONS 1:n relations
        #region Dependant objects by GUID
        public GeoApplicationProfile[] ApplicationProfiles
        {
            get
            {
                try
                {
                    mUserMgmt.CheckDBConnection();
                    return this.ApplicationProfiles_Internal;
                }
                finally
                {
                    mUserMgmt.CloseDBConnection();
                }
            }
        }

        /// <summary>
        /// Delegates to the manager's lookup of application profiles by this role's GUID.
        /// </summary>
        internal GeoApplicationProfile[] ApplicationProfiles_Internal
        {
            get
            {
                return mUserMgmt.FindApplicationProfilesByApplicationRole_Internal(strGUID);
            }
        }

        #endregion
        #endregion

        #region DBFUNCTIONS GENERIC
        /// <summary>
        /// Saves only when IsSaveNecessary reports true. After the save, the *Orig fields take the
        /// current name and description and State becomes Saved. The result is true every time the
        /// method returns.
        /// </summary>
        internal Boolean DBWrite()
        {
            if (logger.IsInfoEnabled) logger.Info("Start DBWrite");
            if (IsSaveNecessary)
            {
                if (logger.IsInfoEnabled) logger.Info("Start DBWrite.Save");
                mUserMgmt.GeoConnector.Save(this);
                strNameOrig = strName;
                strDescriptionOrig = strDescription;
                State = GeoObjectState.Saved;

                if (logger.IsInfoEnabled) logger.Info("End DBWrite.Save");
            }
            if (logger.IsInfoEnabled) logger.Info("End DBWrite");
            return true;
        }

        #endregion

        #region Functions n:1 relations
        /// <summary>
        /// Resolved through FindApplicationByGUID on every read, with nothing cached here.
        /// DisplayName and the name-based flag lookups each go through this call.
        /// </summary>
        public GeoApplication Application
        {
            get { return mUserMgmt.FindApplicationByGUID(strApplicationGUID); }
        }

        #endregion
        #region Managing the n:m - relations
        /// <summary>
        /// CheckDBConnection and CloseDBConnection bracket the call, so the connection is closed
        /// even if the internal method throws. Every public access-flag member here uses the same
        /// pattern.
        /// </summary>
        public Boolean AppendAccessFlag(GeoApplicationAccessFlag pApplicationAccessFlag)
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return AppendAccessFlag_Internal(pApplicationAccessFlag);
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }
        /// <summary>
        /// Only flags of the role's own application may be linked. The flag's mGeoApplicationGUID
        /// must equal strApplicationGUID (an ordinal, case-sensitive comparison), otherwise
        /// APR_ACCESSFLAG_WRONG_APPLICATION is thrown. A null flag throws
        /// APR_ACCESSFLAG_NAME_REQUIRED. On success the connector writes the link and bDataChanged
        /// is set.
        /// </summary>
        internal Boolean AppendAccessFlag_Internal(GeoApplicationAccessFlag pApplicationAccessFlag)
        {
            if (logger.IsInfoEnabled) logger.Info("Start AddAccessflag");

            if (pApplicationAccessFlag == null)
            {
                throw (new GeoException(GeoException.APR_ACCESSFLAG_NAME_REQUIRED));
            }

            if (!pApplicationAccessFlag.mGeoApplicationGUID.Equals(strApplicationGUID))
            {
                throw (new GeoException(GeoException.APR_ACCESSFLAG_WRONG_APPLICATION));
            }

            mUserMgmt.GeoConnector.AppendGeoApplicationRoleApplicationAccessFlag(this.GUID, pApplicationAccessFlag);
            mUserMgmt.bDataChanged = true;
            if (logger.IsInfoEnabled) logger.Info("End AddAccessflag");

            return true;
        }

        public Boolean RemoveAccessFlag(GeoApplicationAccessFlag pApplicationAccessFlag)
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return RemoveAccessFlag_Internal(pApplicationAccessFlag);
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// A null flag throws. Otherwise the connector removes the link between this role's GUID
        /// and the flag object, and bDataChanged is set.
        /// </summary>
        internal Boolean RemoveAccessFlag_Internal(GeoApplicationAccessFlag pApplicationAccessFlag)
        {
            if (logger.IsInfoEnabled) logger.Info("Start DeleteAccessflags:pApplicationAccessFlag");

            if (pApplicationAccessFlag == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoApplicationAccessFlag");
            }

            mUserMgmt.GeoConnector.RemoveGeoApplicationRoleApplicationAccessFlag(this.GUID, pApplicationAccessFlag);
            mUserMgmt.bDataChanged = true;
            if (logger.IsInfoEnabled) logger.Info("End DeleteAccessflags:pName");

            return true;
        }
        /// <summary>
        /// Resolves the flag by name within this role's Application, then unlinks it. For example,
        /// "Export" finds the matching flags and only the first one returned is removed. No match
        /// throws APR_ACCESSFLAG_NOT_FOUND, and a null or empty name throws before any lookup.
        /// </summary>
        internal Boolean RemoveAccessFlag_Internal(String pName)
        {
            if (logger.IsInfoEnabled) logger.Info("Start DeleteAccessflags:pName");

            if (string.IsNullOrEmpty(pName))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "Name");
            }

            var lGeoApplicationAccessFlag = mUserMgmt.GeoConnector.FindGeoApplicationAccessFlags(Application, pName, "");
            if (lGeoApplicationAccessFlag.Count == 0)
            {
                if (logger.IsDebugEnabled) logger.DebugFormat("Applicationaccessflag with name {0} not found ", pName);
                throw new GeoException(GeoException.APR_ACCESSFLAG_NOT_FOUND);
            }

            mUserMgmt.GeoConnector.RemoveGeoApplicationRoleApplicationAccessFlag(strGUID, lGeoApplicationAccessFlag.First());
            mUserMgmt.bDataChanged = true;

            return true;
        }

        public Boolean RemoveAllAccessFlags()
        {
            
            try
            {
                mUserMgmt.CheckDBConnection();
                return RemoveAllAccessFlags_Internal();

            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }
        /// <summary>
        /// Uses the connector's single-argument removal overload with only this role's GUID, then
        /// sets bDataChanged.
        /// </summary>
        internal Boolean RemoveAllAccessFlags_Internal()
        {
            if (logger.IsInfoEnabled) logger.Info("Start DeleteAllAccessflags");

            mUserMgmt.GeoConnector.RemoveGeoApplicationRoleApplicationAccessFlag(strGUID);
            mUserMgmt.bDataChanged = true;

            if (logger.IsInfoEnabled) logger.Info("End DeleteAllAccessflags");
            return true;
        }

        public GeoApplicationAccessFlag[] AccessFlags
        {
            get
            {
                try
                {
                    mUserMgmt.CheckDBConnection();
                    return AccessFlags_Internal;
                }
                finally
                {
                    mUserMgmt.CloseDBConnection();
                }
            }
        }
        /// <summary>
        /// Queries the connector with this role as the last filter argument and copies the result
        /// into a new array. Each read triggers a new connector call.
        /// </summary>
        internal GeoApplicationAccessFlag[] AccessFlags_Internal
        {
            get
            {
                if (logger.IsInfoEnabled) logger.Info("Start AccessFlags");
                var oArray = mUserMgmt.GeoConnector.FindGeoApplicationAccessFlags(null,"","",this);
                if (logger.IsInfoEnabled) logger.Info("End AccessFlags");
                return
                    oArray.ToArray();
            }
        }
        /// <summary>
        //  Returns the description of an application accessflag given by its name
        //  Throws an GeoException, if AccessFlag can't be found.
        /// </summary>
        /// <param name="pFlagName"></param>
        /// <returns></returns>
        public string AccessFlagDescription(string pFlagName)
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return AccessFlagDescription_Internal(pFlagName);
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// Resolves the flag by name within this role's application, as
        /// RemoveAccessFlag_Internal(String) does, and returns the first match's Description. An
        /// empty name throws before the lookup.
        /// </summary>
        internal string AccessFlagDescription_Internal(string pFlagName)
        {
            if (logger.IsInfoEnabled) logger.Info("Start AccessFlagDescription");

            if (pFlagName.Equals(""))
            {
                throw (new GeoException(GeoException.APR_ACCESSFLAG_NAME_REQUIRED));
            }

            var lGeoApplicationAccessFlag = mUserMgmt.GeoConnector.FindGeoApplicationAccessFlags(Application, pFlagName, "");
            if (lGeoApplicationAccessFlag.Count == 0)
            {
                if (logger.IsDebugEnabled) logger.DebugFormat("Applicationaccessflag with name {0} not found ", pFlagName);
                throw new GeoException(GeoException.APR_ACCESSFLAG_NOT_FOUND);
            }

            return lGeoApplicationAccessFlag.First().Description;
        }
        #endregion

        internal Boolean DBValidate()
        {
            if (logger.IsInfoEnabled) logger.Info("Start DBValidate");
            Boolean bReturn = true;


            if (logger.IsInfoEnabled) logger.Info("End DBValidate");
            return bReturn;
        }


        /// <summary>
        /// Writes the GUID and each field as "current/orig", such as "Name:Editor/Editor", at Error
        /// level on the logger passed in. The output therefore appears whenever that logger has
        /// Error enabled.
        /// </summary>
        internal void Debug(ILog plogger)
        {
            plogger.Error("*************Content of GeoApplicationRole**************");
            plogger.Error("GUID:" + GUID);
            plogger.Error("Name:" + strName + "/" + strNameOrig);
            plogger.Error("Description:" + strDescription + "/" + strDescriptionOrig);

            plogger.Error("*************End Content of GeoApplicationRole**********");
        }


        #region OVERRIDE ABSTRACT FUNCTIONS FROM

        /// <summary>
        /// Orders roles by Name using culture-sensitive string.CompareTo. Any other argument type,
        /// including null, throws a plain Exception.
        /// </summary>
        public override int CompareTo(object obj)
        {

            if (obj is GeoApplicationRole)
            {
                return this.Name.CompareTo((obj as GeoApplicationRole).Name);
            }
            else
            {
                throw new Exception("Object for Comparison is not an GeoApplicationRole");
            }
        }

        /// <summary>
        /// Appends the owning application's name. Example: Name "Editor", Description "Can edit"
        /// and application "Portal" give "Editor (Can edit) - Portal". A null or empty description
        /// gives "Editor - Portal".
        /// </summary>
        public override String DisplayName(Boolean bToolTip)
        {
            if (string.IsNullOrEmpty(Description))
            {
                return this.Name + " - " + Application.Name;
            }
            else
            {
                return this.Name + " (" + Description + ") - " + Application.Name;
            }
        }
        #endregion
    }
}
