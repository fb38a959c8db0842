/*
 * Represents one access flag of an application, linked to its owner only through the stored
 * application GUID. The four-argument constructor creates a new flag with a fresh GUID and saves
 * it at once. The five-argument constructor rebuilds a stored flag in the Loaded state without
 * writing. The Name and Description setters mark the flag Changed and call DBWrite, which after a
 * save copies the current values into the *Orig fields and sets the state to Saved, so those
 * fields track the last stored values.
 */
using System;
using log4net;

namespace bralemex.UserMgmt
{
	/// <summary>
	///	An access flag that belongs to an application
	/// </summary>
	public class GeoApplicationAccessFlag : GeoObject
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(GeoApplicationAccessFlag));

		//db field name
		internal static string sqlTable				= "UM_APP_ACCESSFLAG";
		
		internal static string sqlName				= "NAME";
		internal static string sqlDescription       = "DESCRIPTION";
		/// <summary>
		/// This column holds the owning application's GUID; mGeoApplicationGUID carries that value
		/// in memory, and GeoApplication compares it before deleting a flag.
		/// </summary>
		internal static string sqlApplicationGUID	= "APP_ID";

		internal string mGeoApplicationGUID;
		
		private string		strName					= "";
		private string		strDescription			= "";
		private string		strNameOrig				= "";
		private string		strDescriptionOrig		= "";

		//constructors
		internal GeoApplicationAccessFlag(GeoUserMgmt pUserMgmt,
										  string pApplicationGUID,
										  string pName,
										  string pDescription)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start Constructor");}
			if (logger.IsDebugEnabled) {logger.Debug("Name: " + pName); logger.Debug("Description: "+ pDescription);}
			
			// The application GUID must be non-empty and the name must not be empty.
			if (string.IsNullOrEmpty(pApplicationGUID)){throw new GeoException(GeoException.A_NULLREFERENCE, "Application");}
			if (pName.Equals("")){throw new GeoException(GeoException.APA_ACCESSFLAG_NAME_REQUIRED);}
			
			mUserMgmt						= pUserMgmt;
			State							= GeoObjectState.Initiated;
			mGeoApplicationGUID				= pApplicationGUID;

			this.strName					= pName;
			this.strDescription				= pDescription;
			// State was set to Initiated just above, so this always switches it to Changed before
			// the new GUID is created and DBWrite saves the flag.
			if (State != GeoObjectState.Changed)
			{
				State						= GeoObjectState.Changed;
			}
			strGUID							= NewGUID();
			DBWrite();

			if (logger.IsInfoEnabled) {logger.Info("End Constructor");}
		}
		internal GeoApplicationAccessFlag(GeoUserMgmt pUserMgmt,
										  string pApplicationGUID,
				 						  string pGUID,
										  string pName,
										  string pDescription)
		{
			if (logger.IsInfoEnabled) {logger.Info("Start Constructor");}
			if (logger.IsDebugEnabled) {logger.Debug("Name: " + pName); logger.Debug("Description: "+ pDescription);}
			
			if (string.IsNullOrEmpty(pApplicationGUID)){throw new GeoException(GeoException.A_NULLREFERENCE, "Application");}
			if (pName.Equals("")){throw new GeoException(GeoException.APA_ACCESSFLAG_NAME_REQUIRED);}
			
			mUserMgmt						= pUserMgmt;
			State							= GeoObjectState.Initiated;
			mGeoApplicationGUID				= pApplicationGUID;
			
			this.strName					= pName;
			this.strNameOrig				= pName;
			this.strDescription				= pDescription;
			this.strDescriptionOrig			= pDescription;
			// Values are taken from storage as given: the *Orig fields match the current ones and
			// nothing is written.
			strGUID							= pGUID;
			State							= GeoObjectState.Loaded;
			
			if (logger.IsInfoEnabled) {logger.Info("End Constructor");}
		}			
		public string Name
		{
			get
			{
				return strName;
			}
			set
			{
				// Null and empty names are rejected; assigning the same name returns early without
				// a write.
				if (value == null){throw new GeoException(GeoException.APR_ACCESSFLAG_NAME_REQUIRED);}
				if (value.Equals("")){throw new GeoException(GeoException.APR_ACCESSFLAG_NAME_REQUIRED);}
				if (this.strName.Equals(value))
				{
					return;
				}
				this.strName = value;
				if (State != GeoObjectState.Changed)
				{
					State			= GeoObjectState.Changed;
				}
				DBWrite();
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
				// A non-null description is replaced and saved only when the new value differs.
				// When the current description is null, the comparison with "" is always true, so
				// any value is stored and saved.
				if (this.strDescription != null)
				{
					if (this.strDescription != value)
					{
						this.strDescription		= value;
						if (State != GeoObjectState.Changed)
						{
							State				= GeoObjectState.Changed;
						}
						DBWrite();
					}
				}
				else
				{
					if (this.strDescription != "")
					{
						this.strDescription		= value;
						if (State != GeoObjectState.Changed)
						{
							State				= GeoObjectState.Changed;
						}
						DBWrite();
					}
				}
			}
		}
		internal string NameOrig
		{
			get
			{
				return strNameOrig;				
			}
			set
			{
				strNameOrig = value;
			}				
		}
		internal string DescriptionOrig
		{
			get
			{
				return strDescriptionOrig;				
			}
			set
			{
				strDescriptionOrig = value;
			}				
		}		

		public override void Delete()
		{
			if (logger.IsInfoEnabled){logger.Info("Start Delete");}
			
			// The flag is marked Deleted before the connector removes it.
			State			= GeoObjectState.Deleted;
			mUserMgmt.GeoConnector.Delete (this); 						
			
			if (logger.IsInfoEnabled){logger.Info("End Delete");}
		}
		internal void DBWrite()
		{
			if (logger.IsInfoEnabled){logger.Info("Start DBWrite");}
			if(IsSaveNecessary)
			{
				if (logger.IsInfoEnabled){logger.Info("Start DBWrite.Save");}
				mUserMgmt.GeoConnector.Save (this);
				// After a save, the current values become the originals and the state becomes
				// Saved; when no save is needed, both stay as they were.
				this.strNameOrig				= this.strName;
				this.strDescriptionOrig			= this.strDescription;
				State							= GeoObjectState.Saved;	
				if (logger.IsInfoEnabled){logger.Info("End DBWrite.Save");}
			}
			if (logger.IsInfoEnabled){logger.Info("End DBWrite");}
		}
		internal bool DBValidate()
		{
			if (logger.IsInfoEnabled){logger.Info("Start DBValidate");}
			bool bReturn					= true;
			if (logger.IsInfoEnabled){logger.Info("End DBValidate");}
			return bReturn;	
		}
		internal void Debug(ILog plogger)
		{
			plogger.Error("*************Content of GeoApplicationRoleAccessFlag****");
			plogger.Error("GUID:" + GUID);
			plogger.Error("Name:" + strName + "/" + strNameOrig);			
			plogger.Error("Description:" + strDescription+ "/" + strDescriptionOrig);			
		}
		public override int CompareTo(object obj)
		{
			if (obj is GeoApplicationAccessFlag)
			{
				// Flags sort by Name; null or another type throws.
				return this.Name.CompareTo(((GeoApplicationAccessFlag)obj).Name);
			}
			throw (new Exception("Object for Comparison is not an GeoApplicationAccessFlag"));
		}
		/// <summary>
		/// Name alone when the description is null or empty, otherwise "Name (Description)".
		/// </summary>
		public override string DisplayName(bool bToolTip)
		{
			if (string.IsNullOrEmpty(this.Description))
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
