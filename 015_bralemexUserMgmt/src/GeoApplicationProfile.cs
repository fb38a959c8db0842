/*
 * Maps an application profile to the UM_APP_PROFILE table and manages its links to application
 * roles through UM_APP_PROFILE_ROLE. A new profile, and each change to its name or description, is
 * saved at once through DBWrite, which hands the object to GeoConnector.Save. After a save,
 * DBWrite copies the current values into the *Orig fields and marks the object Saved. Each public
 * operation opens the user-management connection, delegates to a matching _Internal member and
 * closes the connection in a finally block. Deletion is refused while any group still refers to
 * the profile.
 */
using System;
using System.Diagnostics;
using System.Linq;
using log4net;

namespace bralemex.UserMgmt
{
    public class GeoApplicationProfile : GeoObject
    {
        private static readonly ILog logger = LogManager.GetLogger(typeof(GeoApplicationProfile));
        // DB-Table
        internal static String sqlTable = "UM_APP_PROFILE";
        internal static String sqlName = "NAME";
        internal static String sqlDescription = "DESCRIPTION";
        /// <summary>
        /// UM_APP_PROFILE_ROLE is the link table between profiles and roles, with one ROLE_ID and
        /// one PROFILE_ID per row.
        /// </summary>
        internal static String sqlTableApplicationRoles = "UM_APP_PROFILE_ROLE";
        internal static String sqlApplicationRoles_RoleID = "ROLE_ID";
        internal static String sqlApplicationRoles_ProfileID = "PROFILE_ID";

        // Members
        private string strName = "";
        /// <summary>
        /// The *Orig fields hold the values last loaded or saved; DBWrite refreshes them after each
        /// successful Save.
        /// </summary>
        private string strNameOrig = "";
        private string strDescription = "";
        private string strDescriptionOrig = "";

        /// <summary>
        /// Creates a new profile. It validates the inputs, assigns a fresh GUID, then moves State
        /// from Initiated to Changed before calling DBWrite, which saves the object when
        /// IsSaveNecessary holds. A null manager, or a null or empty name, throws GeoException
        /// before anything is written. The *Orig fields stay empty until DBWrite copies the saved
        /// values into them.
        /// </summary>
        internal GeoApplicationProfile(GeoUserMgmt pUserMgmt, string pName, string pDescription)
        {
            if (logger.IsInfoEnabled) logger.Info("Start Constructor");
            if (pUserMgmt == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "UserManagement");
            }
            if (String.IsNullOrEmpty(pName))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "ApplicationProfile.Name");
            }

            State = GeoObjectState.Initiated;
            mUserMgmt = pUserMgmt;
            strGUID = NewGUID();
            strName = pName;
            strDescription = pDescription;
            State = GeoObjectState.Changed;
            DBWrite();
            if (logger.IsInfoEnabled) logger.Info("End Constructor");
        }

        /// <summary>
        /// Rebuilds a profile from stored data. It keeps the given GUID, fills the current and
        /// *Orig fields with the same values and ends in Loaded without writing anything.
        /// </summary>
        internal GeoApplicationProfile(GeoUserMgmt pUserMgmt, string pGUID, string pName, string pDescription)
        {
            if (logger.IsInfoEnabled) logger.Info("Start Constructor:GUID (OLEDB)");
            if (pUserMgmt == null)
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "UserManagement");
            }
            if (String.IsNullOrEmpty(pName))
            {
                throw new GeoException(GeoException.A_NULLREFERENCE, "ApplicationProfile.Name");
            }

            State = GeoObjectState.Initiated;
            strGUID = pGUID;
            mUserMgmt = pUserMgmt;
            strName = pName;
            strNameOrig = pName;
            strDescription = pDescription;
            strDescriptionOrig = pDescription;
            State = GeoObjectState.Loaded;
            if (logger.IsInfoEnabled) logger.Info("End Constructor:GUID (OLEDB)");
        }

        public String Name
        {
            get { return strName; }
            // A null or empty name throws. An unchanged name returns without touching the
            // database; a different one is saved at once through DBWrite.
            set
            {
                if (value == null) throw new GeoException(GeoException.A_NULLREFERENCE, "GeoApplicationRole-Name");
                if (value.Equals("")) throw new GeoException(GeoException.A_NULLREFERENCE, "GeoApplicationRole-Name");

                // If the Name has changed 
                if (strName != value)
                {
                    strName = value;
                    State = GeoObjectState.Changed;
                    DBWrite();
                }
            }
        }

        internal String NameOrig { get { State = GeoObjectState.Changed; return strNameOrig; } }

        public String Description
        {
            get { return strDescription; }
            set
            {
                // Any value that differs from the current description is stored and immediately
                // passed to DBWrite.
                if (strDescription != value)
                {
                    strDescription = value;
                    State = GeoObjectState.Changed;
                    DBWrite();
                }
            }
        }

        internal String DescriptionOrig { get { return strDescriptionOrig; } }

        /// <summary>
        /// Saves only when IsSaveNecessary reports true. After the save, the *Orig fields take the
        /// current name and description and State becomes Saved. If Save throws, the *Orig fields
        /// and State stay as they were. The result is true every time the method returns.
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

        /// <summary>
        /// CheckDBConnection runs first and CloseDBConnection runs in finally, so the connection is
        /// closed even when Delete_Internal throws. The same wrapping is used by every public role
        /// and group member below.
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
        /// Refuses deletion while groups reference this profile, using FindGroups_Internal with
        /// this GUID as the third argument. With three hits, for example, the GeoException carries
        /// "3" plus the first group's Name and GUID. Only when no group is found is State set to
        /// Deleted and the connector's Delete called.
        /// </summary>
        internal void Delete_Internal()
        {
            if (logger.IsInfoEnabled) logger.Info("Start Delete");

            // Check for dependent GeoGroups
            var lDeps = mUserMgmt.FindGroups_Internal("", "", this.GUID, "", "", false);
            if (lDeps.Length > 0)
            {
                throw (new GeoException(GeoException.APP_DELETE_CONSISTENCY_ERROR_G, Convert.ToString(lDeps.Length), lDeps[0].Name, lDeps[0].GUID));
            }
            if(logger.IsDebugEnabled) logger.Debug("End Check for Consistency");

            State = GeoObjectState.Deleted;
            mUserMgmt.GeoConnector.Delete(this);
            if (logger.IsInfoEnabled) logger.Info("End Delete");
        }

        public Boolean AppendApplicationRole(GeoApplicationRole pGeoApplicationRole)
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return AppendApplicationRole_Internal(pGeoApplicationRole);
            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }

        /// <summary>
        /// A null role throws GeoException before any connector call. Otherwise the link is written
        /// by passing both GUIDs to the connector, and the manager's bDataChanged flag is set. The
        /// result is true whenever no exception escapes.
        /// </summary>
        internal Boolean AppendApplicationRole_Internal(GeoApplicationRole pGeoApplicationRole)
        {
            if (logger.IsInfoEnabled) logger.Info("Start AppendApplicationRole");
            if (pGeoApplicationRole == null) throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoApplicationRole");

            mUserMgmt.GeoConnector.AppendGeoApplicationProfileApplicationRole(this.GUID, pGeoApplicationRole.GUID);
            
            if (logger.IsInfoEnabled) logger.Info("End AppendApplicationRole");
            mUserMgmt.bDataChanged = true;
            return true;
        }

        public Boolean RemoveApplicationRole(GeoApplicationRole pGeoApplicationRole)
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return RemoveApplicationRole_Internal(pGeoApplicationRole);

            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }
        }
        /// <summary>
        /// Mirrors the append: a null role throws, then the connector removes the link given by
        /// both GUIDs and bDataChanged is set.
        /// </summary>
        internal Boolean RemoveApplicationRole_Internal(GeoApplicationRole pGeoApplicationRole)
        {
            if (logger.IsInfoEnabled) logger.Info("Start RemoveApplicationRole");
            if (pGeoApplicationRole == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoApplication");
            mUserMgmt.GeoConnector.RemoveGeoApplicationProfileApplicationRole(this.GUID, pGeoApplicationRole.GUID);
            mUserMgmt.bDataChanged = true;
            if (logger.IsInfoEnabled) logger.Info("End RemoveApplicationRole");
            return true;
        }

        public Boolean RemoveAllApplicationRoles()
        {
            try
            {
                mUserMgmt.CheckDBConnection();
                return RemoveAllApplicationRoles_Internal();

            }
            finally
            {
                mUserMgmt.CloseDBConnection();
            }

        }
        /// <summary>
        /// Uses the same connector call as RemoveApplicationRole_Internal, passing an empty role
        /// GUID in place of a specific one, then sets bDataChanged.
        /// </summary>
        internal Boolean RemoveAllApplicationRoles_Internal()
        {
            if (logger.IsInfoEnabled) logger.Info("Start RemoveAllApplicationRoles");

            mUserMgmt.GeoConnector.RemoveGeoApplicationProfileApplicationRole(GUID, "");
            mUserMgmt.bDataChanged = true;

            if (logger.IsInfoEnabled) logger.Info("End RemoveAllApplicationRoles");
            return true;
        }

        public GeoApplicationRole[] ApplicationRoles
        {
            get
            {
                try
                {
                    mUserMgmt.CheckDBConnection();
                    return ApplicationRoles_Internal;
                }
                finally
                {
                    mUserMgmt.CloseDBConnection();
                }
            }
        }

        /// <summary>
        /// Calls the connector with this profile as the last filter argument and copies the values
        /// of the returned collection into a new array. Each read calls the connector again.
        /// </summary>
        internal GeoApplicationRole[] ApplicationRoles_Internal
        {
            get
            {
                if (logger.IsInfoEnabled) logger.Info("Start ApplicationRoles");
                return (mUserMgmt.GeoConnector.FindGeoApplicationRoles(null, "", "", this).Values.ToArray());
            }
        }

        public GeoGroup[] Groups
        {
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
        }

        /// <summary>
        /// Runs the same group lookup as Delete_Internal, with this profile's GUID as the third
        /// argument.
        /// </summary>
        internal GeoGroup[] Groups_Internal
        {
            get
            {
                if (logger.IsInfoEnabled) logger.Info("Start Groups");
                return mUserMgmt.FindGroups_Internal("", "", strGUID, "", "", false);
            }
        }

        #region OVERRIDE ABSTRACT FUNCTIONS FROM GeoObject

        /// <summary>
        /// Orders profiles by Name using string.CompareTo, which is culture-sensitive. Any argument
        /// that is not a GeoApplicationProfile, including null, throws a plain Exception.
        /// </summary>
        public override int CompareTo(object obj)
        {

            if (obj is GeoApplicationProfile)
            {
                return this.Name.CompareTo((obj as GeoApplicationProfile).Name);
            }
            else
            {
                throw new Exception("Object for Comparison is not an GeoApplicationProfile");
            }
        }

        /// <summary>
        /// Example: Name "Sales" with Description "Regional staff" gives "Sales (Regional staff)",
        /// and an empty description gives just "Sales". bToolTip does not affect the result.
        /// </summary>
        public override String DisplayName(Boolean bToolTip)
        {
            if (Description.Equals(""))
            {
                return this.Name;
            }
            else
            {
                return this.Name + " (" + Description + ")";
            }
        }
        #endregion

    }
}
