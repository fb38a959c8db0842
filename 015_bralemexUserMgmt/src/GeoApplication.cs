/*
 * Represents one stored application and gives access to the roles and access flags that belong to
 * it. Each public member opens the shared database connection through the owning GeoUserMgmt,
 * delegates to its _Internal counterpart and closes the connection in a finally block. The
 * _Internal members leave connection handling to the caller, so they can run inside an operation
 * that already holds the connection. Lookups go through mUserMgmt.GeoConnector with this
 * application as the owner, and changes to Name or Description are written back at once through
 * DBWrite. Deleting a single role first checks that no application profile still refers to it.
 */
namespace bralemex.UserMgmt
{
	using System;
	using System.Linq;
	using log4net;

    /// <summary>
    /// the main object used in the application for managing its roles and profiles
    /// </summary>
    public class GeoApplication : GeoObject
	{
		/// <summary>
		/// Shared by all instances; the log calls below are guarded by IsInfoEnabled or
		/// IsDebugEnabled, so their messages are only built when that level is on.
		/// </summary>
		private static readonly ILog logger = LogManager.GetLogger(typeof(GeoApplication));

		//db field name
		internal static string sqlTable				= "UM_APP_APPLICATION";

		/// <summary>
		/// Table and column names for an application row; they are internal, so they are visible to
		/// the rest of the assembly.
		/// </summary>
		internal static string sqlName					= "NAME";
		internal static string sqlDescription           = "DESCRIPTION";

		/// <summary>
		/// Current values; the *Orig fields hold the values as loaded from the database and are
		/// filled only by the loading constructor.
		/// </summary>
		private string strName							= "";
        private string strNameOrig						= "";

        private string strDescription					= "";
        private string strDescriptionOrig				= "";

        //constructors
        internal GeoApplication(GeoUserMgmt pUserMgmt, string pName)
		{
			// Creates a new application: the name is required, a fresh GUID is assigned and the
			// object is saved through DBWrite as part of construction.
			if (logger.IsInfoEnabled){logger.Info("Start Constructor");}
			if (pUserMgmt == null){throw new GeoException(GeoException.A_NULLREFERENCE,"UserManagement");}
			if (string.IsNullOrEmpty(pName)){throw new GeoException(GeoException.AP_NAME_REQUIRED);}
			
			State					= GeoObjectState.Initiated;
			mUserMgmt				= pUserMgmt;

			strName					= pName;

			strGUID					= NewGUID();

			// The object is marked Changed and Unsaved only after the name and GUID are set, so
			// the DBWrite call below sees a complete object.
			State					= GeoObjectState.Changed;

			DBState					= GeoObjectDBState.Unsaved;
			DBWrite();

			if (logger.IsInfoEnabled){logger.Info("End Constructor");}

		}
		/// <summary>
		/// Rebuilds an application from stored values. The GUID is taken as given, the *Orig fields
		/// start equal to the current ones and the state is Loaded. Nothing is written, and unlike
		/// the other constructor, the name is not checked.
		/// </summary>
		internal GeoApplication(GeoUserMgmt pUserMgmt, string pGUID, string pName, string pDescription)
		{
			if (logger.IsInfoEnabled){logger.Info("Start Constructor:GUID");}
			if (pUserMgmt == null){throw new GeoException(GeoException.A_NULLREFERENCE, "UserManagement");}

			mUserMgmt					= pUserMgmt;

			strName						= pName;
            strNameOrig                 = pName;

			strDescription				= pDescription;
            strDescriptionOrig         = pDescription;

			strGUID						= pGUID;
			State						= GeoObjectState.Loaded;

			if (logger.IsInfoEnabled){logger.Info("End Constructor");}
		}

		//properties
		public string Name
		{
			get	
			{
				return strName;			
			}	
			set 
			{
				// Null or empty names are rejected; assigning the current name returns early, so
				// neither a state change nor a database write happens.
				if (string.IsNullOrEmpty(value)){throw new GeoException(GeoException.A_NULLREFERENCE,"Application-Name");}

				if (value.Equals(strName))
				{
					return;
				}

				// A real change is marked Changed and written at once, so every successful
				// assignment costs one DBWrite call.
				strName					= value;
				State					= GeoObjectState.Changed;
				DBWrite();
			}	
		}
		internal string NameOrig
		{
			get	
			{
				return strNameOrig;			
			}	
		}			
		public string Description
		{
			get	
			{
				return strDescription;			
			}	
			set 
			{
				// Assigning the same value is a no-op; otherwise the description is marked Changed
				// and saved immediately, as for Name.
				if (value.Equals(strDescription))
				{
					return;
				}

				strDescription			= value;
				State					= GeoObjectState.Changed;
				DBWrite();
			}	
		}
		internal string DescriptionOrig
		{
			get	
			{
				return strDescriptionOrig;			
			}	
		}
        /// <summary>
        /// Opens the connection for the lookup and closes it even when the lookup throws;
        /// Roles_Internal runs the same query without touching the connection.
        /// </summary>
        public GeoApplicationRole[]		Roles
		{
			get
			{
				try
				{
					mUserMgmt.CheckDBConnection();
					
					return _GetRoles();
				}
				finally
				{
					mUserMgmt.CloseDBConnection();
				}
			}
		}
		internal GeoApplicationRole[]		Roles_Internal
		{
			get
			{
				return _GetRoles();
			}
		}
		private GeoApplicationRole[]  _GetRoles()
		{
			if (logger.IsInfoEnabled){logger.Info("Start Role");}
			
			try
			{
				// Roles owned by this application are requested with "*" as the name argument and
				// an empty GUID argument; only the values of the returned collection are kept in
				// the array.
				return mUserMgmt.GeoConnector.FindGeoApplicationRoles(this, "*", "", null).Values.ToArray();
			}
			finally
			{
				if (logger.IsInfoEnabled){logger.Info("End Role");}	
			}	
		}
		//methods
		public GeoApplicationRole RoleByGUID(string pGUID)
		{
			try
			{
				mUserMgmt.CheckDBConnection();

				return RoleByGUID_Internal(pGUID);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		internal GeoApplicationRole RoleByGUID_Internal(string pGUID)
		{
			if (logger.IsInfoEnabled){logger.Info("Start Role");}
			// Null and empty GUIDs both fail here; an unknown GUID fails below with APR_NOT_FOUND
			// rather than returning null.
			if ((pGUID == null)|(pGUID == "")) {throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");}
			
			var listOfFound		= mUserMgmt.GeoConnector.FindGeoApplicationRoles(this, "", pGUID, null);
			if (listOfFound.Count==0)
			{
				throw new GeoException(GeoException.APR_NOT_FOUND, pGUID);
			}
			
			if (logger.IsInfoEnabled){logger.Info("End RoleByGUID");}
			// If several roles match, the first entry of the result is returned.
			return listOfFound.First().Value;
		}	
		public GeoApplicationRole Role(string pName)
		{
			try
			{
				mUserMgmt.CheckDBConnection();
				
				return Role_Internal(pName);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		internal GeoApplicationRole Role_Internal(string pName)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start RoleByGUID");}
			if (string.IsNullOrEmpty(pName)){throw new GeoException(GeoException.A_NULLREFERENCE, "pName");}
						
			// The lookup is by name with an empty GUID argument, the reverse of
			// RoleByGUID_Internal.
			var listOfFound			= mUserMgmt.GeoConnector.FindGeoApplicationRoles(this, pName, "", null);

			if (listOfFound.Count == 0)
			{
					throw new GeoException(GeoException.APR_NOT_FOUND, pName);
			}
			if (logger.IsInfoEnabled){logger.Info("End RoleByGUID");}
		
				if (logger.IsInfoEnabled){logger.Info("End Role -> not found");}	
			// The first match wins when more than one role has this name.
			return listOfFound.First().Value;
		}
		internal bool hasRole_Internal(string pName)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start hasRole_Internal");}
			if (string.IsNullOrEmpty(pName)){throw new GeoException(GeoException.A_NULLREFERENCE, "pName");}

			// This uses the same name lookup as Role_Internal, but an empty result gives false
			// instead of an exception.
			return (mUserMgmt.GeoConnector.FindGeoApplicationRoles(this, pName, "", null).Count > 0);
		}	
		
		/// <summary>
		/// No checks are made; every application is reported as valid.
		/// </summary>
		internal bool DBValidate()
		{
			bool bReturn			= true;

			return bReturn;	
		}
		internal bool DBWrite()
		{
			if (logger.IsInfoEnabled){logger.Info("Start DBWrite");}
			// Saving is skipped when IsSaveNecessary is false. The method returns true either way,
			// so its result does not say whether a save happened.
			if(IsSaveNecessary)
			{
				if (logger.IsInfoEnabled){logger.Info("Start DBWrite.Save");}
				mUserMgmt.GeoConnector.Save (this);
				if (logger.IsInfoEnabled){logger.Info("End DBWrite.Save");}
			}
			if (logger.IsInfoEnabled){logger.Info("End DBWrite");}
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
		internal void Delete_Internal()
		{
			if (logger.IsInfoEnabled) {logger.Info("Start Delete");}
			if (logger.IsDebugEnabled) {logger.Debug("Start Check for Consistency - GeoApplicationProfile"); }
		
			// State is set to Deleted before the connector is asked to delete the application.
			State			= GeoObjectState.Deleted;
			mUserMgmt.GeoConnector.Delete (this); 						

			if (logger.IsInfoEnabled){logger.Info("End Delete");}
		}	
		public GeoApplicationRole AddRole(string pName, string pDescription)
		{
			try
			{
				mUserMgmt.CheckDBConnection();
				
				return AddRole_Internal(pName, pDescription);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		internal GeoApplicationRole AddRole_Internal(string pName, string pDescription)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start AddRole");}
			if (logger.IsDebugEnabled) {logger.Debug("Name: " + pName); logger.Debug("Description: "+ pDescription);}

			if (string.IsNullOrEmpty(pName)){throw new GeoException(GeoException.AP_ROLENAME_REQUIRED);}

			// Empty names are rejected before this point; the new role is linked to this
			// application through its GUID.
			GeoApplicationRole	pRole	= new GeoApplicationRole(mUserMgmt, GUID, pName,pDescription);
				
			if (logger.IsInfoEnabled){logger.Info("End AddRole");}	
			return pRole;
		}	
		public bool DeleteRole(GeoApplicationRole mRole)
		{
			try
			{
				mUserMgmt.CheckDBConnection();
				
				return DeleteRole_Internal(mRole);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		internal bool DeleteRole_Internal(GeoApplicationRole mRole)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start DeleteRole:mRole");}

			if (mRole == null){throw new GeoException(GeoException.A_NULLREFERENCE, "GeoApplicationRole");}

			if (logger.IsDebugEnabled) {logger.Debug("Start Check for Consistency - GeoApplicationProfile");}

			// A role that any application profile still refers to cannot be deleted. With three
			// such profiles, for example, the exception carries "3" plus the first profile's name
			// and GUID.
			GeoApplicationProfile[]	arrProfiles	= mUserMgmt.FindApplicationProfilesByApplicationRole_Internal(mRole.GUID);
				
			if (arrProfiles.Length != 0) 
			{
				throw new GeoException(GeoException.APR_DELETE_CONSISTENCY_ERROR_APP,Convert.ToString(arrProfiles.Length),arrProfiles[0].Name,arrProfiles[0].GUID);
			}
			
			
			if (logger.IsDebugEnabled) {logger.Debug("Start Check for Consistency - GeoApplicationProfile");}
			// Deletion is delegated to the role's own Delete and runs only after the profile check
			// has passed.
			mRole.Delete();
			
			if (logger.IsInfoEnabled) {logger.Info("End DeleteRole:mRole");}
			
			return true;	
		}
		public GeoApplicationAccessFlag	AddAccessFlag(string pName, string pDescription)
		{
			try
			{
				mUserMgmt.CheckDBConnection();
				
				return AddAccessFlag_Internal(pName, pDescription);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		internal GeoApplicationAccessFlag	AddAccessFlag_Internal(string pName, string pDescription)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start AddAccessflag");}
			
			if (string.IsNullOrEmpty(pName)){throw new GeoException(GeoException.AP_ACCESSFLAG_NAME_REQUIRED);}

			// The flag is linked to this application through its GUID; that constructor saves the
			// new flag through DBWrite before returning.
			GeoApplicationAccessFlag p				= new GeoApplicationAccessFlag (mUserMgmt, GUID, pName, pDescription);
			
			if (logger.IsInfoEnabled) {logger.Info("End AddAccessflag");}
			return p;	
		}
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
		internal string AccessFlagDescription_Internal(string pFlagName)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start AccessFlagDescription");}
			
			if (string.IsNullOrEmpty(pFlagName)){throw new GeoException(GeoException.AP_ACCESSFLAG_NAME_REQUIRED);}

			// Flags are matched by name, and the first match's Description is returned; no match
			// raises AP_ACCESSFLAG_NOT_FOUND.
			var rAPA = mUserMgmt.GeoConnector.FindGeoApplicationAccessFlags (this, pFlagName, "", null);
			if (rAPA.Count  == 0)
			{
				throw new GeoException(GeoException.AP_ACCESSFLAG_NOT_FOUND,pFlagName);
			}

			if (logger.IsInfoEnabled) {logger.Info("End AccessFlagDescription");}
			return rAPA.First().Description;
		}
		public GeoApplicationAccessFlag AccessFlag(string pFlagName)
		{
			try
			{
				mUserMgmt.CheckDBConnection();
				
				return AccessFlag_Internal(pFlagName);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		internal GeoApplicationAccessFlag AccessFlag_Internal(string pFlagName)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start GeoApplicationAccessFlag");}
			
			if (string.IsNullOrEmpty(pFlagName)){throw new GeoException(GeoException.AP_ACCESSFLAG_NAME_REQUIRED);}

			var rAPAF = mUserMgmt.GeoConnector.FindGeoApplicationAccessFlags (this, pFlagName, "", null);
			if (rAPAF.Count == 0)
			{
				throw new GeoException(GeoException.AP_ACCESSFLAG_NOT_FOUND,pFlagName);
			}

			if (logger.IsInfoEnabled) {logger.Info("End GeoApplicationAccessFlag");}
			return rAPAF.First();
		}		
		/// <summary>
		/// Uses the same open and close pattern as Roles; AccessFlags_Internal returns the same
		/// array without the connection handling.
		/// </summary>
		public GeoApplicationAccessFlag[] AccessFlags
		{
			get
			{
				try
				{
					mUserMgmt.CheckDBConnection();
					
					return _GetAccessFlags();
				}
				finally
				{
					mUserMgmt.CloseDBConnection();
				}
			}
		}
		internal GeoApplicationAccessFlag[]	AccessFlags_Internal
		{
			get{ return _GetAccessFlags();			}
		}
		private GeoApplicationAccessFlag[]	_GetAccessFlags()
		{
			if (logger.IsInfoEnabled) {logger.Info("Start AccessFlags");}
			
			// Passes empty name and GUID arguments, whereas _GetRoles passes "*" as the name.
			var pFlags		= mUserMgmt.GeoConnector.FindGeoApplicationAccessFlags (this,"","",null);
			
			if (logger.IsInfoEnabled) {logger.Info("End AccessFlags");}
			return pFlags.ToArray();
		}
		public GeoApplicationAccessFlag	AccessFlagByGUID(string pGUID)
		{
			try
			{
				mUserMgmt.CheckDBConnection();
				
				return AccessFlagByGUID_Internal(pGUID);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		internal GeoApplicationAccessFlag AccessFlagByGUID_Internal(string pGUID)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start AccessFlags");}
			
			// The flag is looked up by GUID only; no match raises APA_NOT_FOUND with the GUID.
			var rAPAF = mUserMgmt.GeoConnector.FindGeoApplicationAccessFlags (this,"", pGUID, null);
			if (rAPAF.Count ==0)
			{
				throw new GeoException(GeoException.APA_NOT_FOUND, pGUID);	
			}	
			if (logger.IsInfoEnabled) {logger.Info("End AccessFlags:found");}
			return rAPAF.First();
		}	
		public bool DeleteAccessFlag(string pName)
		{
			try
			{
				mUserMgmt.CheckDBConnection();
				
				return DeleteAccessFlag_Internal(pName);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		internal bool DeleteAccessFlag_Internal(string pName)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start DeleteAccessflags:pName");}

			if (string.IsNullOrEmpty(pName)){throw new GeoException(GeoException.AP_ACCESSFLAG_NAME_REQUIRED);}
			
			var rAPAF = mUserMgmt.GeoConnector.FindGeoApplicationAccessFlags (this, pName, "", null);
			// An empty result is reported as not found; otherwise only the first match is marked
			// Deleted and removed.
			if (rAPAF.Count <= 0)
			{
				throw new GeoException(GeoException.AP_ACCESSFLAG_NOT_FOUND,pName);	
			}
			
			rAPAF.First().State		= GeoObjectState.Deleted;
			mUserMgmt.GeoConnector.Delete(rAPAF.First());
			
			if (logger.IsInfoEnabled) {logger.Info("End DeleteAccessflags:pName");}
			
			return true;
		}
		public bool DeleteAccessFlag(GeoApplicationAccessFlag pAccessFlag)
		{
			try
			{
				mUserMgmt.CheckDBConnection();
				
				return DeleteAccessFlag_Internal(pAccessFlag);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		internal bool DeleteAccessFlag_Internal(GeoApplicationAccessFlag pAccessFlag)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start DeleteAccessflags:GeoApplicationAccessFlag");}

			if (pAccessFlag == null){throw new GeoException(GeoException.A_NULLREFERENCE, "GeoApplicationAccessFlag");}
			
			// A flag whose owning application GUID differs from this one is treated as not found,
			// so this call cannot delete another application's flag.
			if(!pAccessFlag.mGeoApplicationGUID.Equals(this.GUID))
			{
				throw new GeoException(GeoException.AP_ACCESSFLAG_NOT_FOUND,pAccessFlag.Name);	
			}
			
			// The flag is marked Deleted before the connector removes it, as in Delete_Internal.
			pAccessFlag.State		= GeoObjectState.Deleted;
			mUserMgmt.GeoConnector.Delete(pAccessFlag);
			
			if (logger.IsInfoEnabled) {logger.Info("End DeleteAccessflags:GeoApplicationAccessFlag");}
			
			return true;
		}		
		public bool DeleteAllAccessFlags()
		{
			try
			{
				mUserMgmt.CheckDBConnection();
				
				return DeleteAllAccessFlags_Internal();
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		internal bool DeleteAllAccessFlags_Internal()
		{
			if (logger.IsInfoEnabled) {logger.Info("Start DeleteAllAccessflags");}

			// Marks the shared user management data as changed, then removes this application's
			// access flags in one connector call.
			mUserMgmt.bDataChanged = true;

			mUserMgmt.GeoConnector.DeleteAllAccessFlags(this);

			if (logger.IsInfoEnabled) {logger.Info("End DeleteAllAccessflags");}
			
			return true;
		}
		public bool DeleteRole(string pRoleName)
		{
			try
			{
				mUserMgmt.CheckDBConnection();
				
				return DeleteRole_Internal(pRoleName);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		/// <summary>
		/// Unlike the overload that takes an object, a missing name returns false with a warning
		/// instead of throwing.
		/// </summary>
		internal bool DeleteRole_Internal(string pRoleName)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start DeleteRole:strRoleName");}
			if (string.IsNullOrEmpty(pRoleName)){throw new GeoException(GeoException.AP_ROLENAME_REQUIRED);}
			
			var listOfFound	= mUserMgmt.GeoConnector.FindGeoApplicationRoles(this, pRoleName, "", null);
			if(listOfFound.Count == 0)
			{
				logger.Warn("Try to delete non-existing ApplicationRole");
				return false;
			}

			GeoApplicationRole pRole = listOfFound.First().Value; 
			// This is the same profile consistency check as the object overload, so a role still
			// used by any profile throws APR_DELETE_CONSISTENCY_ERROR_APP instead of returning
			// false.
			GeoApplicationProfile[]	arrProfiles	= mUserMgmt.FindApplicationProfilesByApplicationRole_Internal(pRole.GUID);
			if (arrProfiles.Length != 0) 
			{
				throw new GeoException(GeoException.APR_DELETE_CONSISTENCY_ERROR_APP,Convert.ToString(arrProfiles.Length),arrProfiles[0].Name,arrProfiles[0].GUID);
			}
			// Here the role is deleted directly through the connector, not through the role's own
			// Delete as in the object overload.
			pRole.State		= GeoObjectState.Deleted;
			mUserMgmt.GeoConnector.Delete(pRole);

			if (logger.IsDebugEnabled) {logger.Debug("Start Check for Consistency - GeoApplicationProfile");}

			if (logger.IsDebugEnabled) {logger.Debug("Start Check for Consistency - GeoApplicationProfile");}
	
			if (logger.IsInfoEnabled) {logger.Info("End DeleteRole:strRoleName");}
			
			return true;				
		}
			
		public bool DeleteAllRoles()
		{
			try
			{
				mUserMgmt.CheckDBConnection();
				
				return DeleteAllRoles_Internal();
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}
		internal bool DeleteAllRoles_Internal()
		{
			if (logger.IsInfoEnabled) {logger.Info("Start DeleteAllRoles");}
			
			// Removes this application's roles in one connector call and then flags the shared
			// data as changed; unlike DeleteRole, no profile check is made first.
			mUserMgmt.GeoConnector.DeleteAllApplicationRoles(this);
			mUserMgmt.bDataChanged = true;
			
			if (logger.IsInfoEnabled) {logger.Info("End DeleteAllRoles");}
			
			return true;
		}
		internal void Debug(ILog plogger)
		{
			// The dump is written at Error level, so it appears whenever Error logging is enabled;
			// the name line shows the current and original values separated by "/".
			plogger.Error("*************Content of GeoApplication******************");
			plogger.Error("GUID:" + GUID);
			plogger.Error("Name:" + strName + "/" + strNameOrig);
			plogger.Error("*************End Content of GeoApplication**************");
		}
		public override int CompareTo(object obj)
		{
			// Applications are ordered by Name with string.CompareTo; null or any other type
			// throws, because null fails the is-check.
			if (obj is GeoApplication)
			{
				return this.Name.CompareTo(((GeoApplication)obj).Name);
			}
			throw (new Exception("Object for Comparison is not an GeoApplication"));
		}
		public override string DisplayName(bool bToolTip)
		{
			// An empty description gives just the name; otherwise "Sales" with the description
			// "Billing" yields "Sales (Billing)".
			if (this.Description.Equals(""))
			{
				return this.Name;
			}
			else
			{
				return this.Name + " (" + this.Description + ")";
			}
		}
	}
}
