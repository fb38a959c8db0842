/*
 * Represents a base map that belongs to a project and keeps its name and description in step with
 * the store through GeoConnector. The creating constructor saves the new object at once. The
 * loading constructor only rebuilds one from stored values. The Name and Description setters write
 * straight away when a value changes, and DBWrite then copies the current values into the Orig
 * fields. The permission members look up, add and delete GeoBaseMapPermission rows by group or
 * GUID through the connector.
 */
using System;
using System.Linq;
using log4net;

namespace bralemex.UserMgmt
{
	/// <summary>
	/// Summary description for GeoBaseMap.
	/// </summary>
	public class GeoBaseMap : GeoObject
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(GeoBaseMap));
		// Constant values for Logging File and Database
		internal static string sqlTable = "UM_BASEMAP";
		internal static string sqlProjectGUID = "PROJECT_ID";
		internal static string sqlName = "NAME";
		internal static string sqlDescription = "DESCRIPTION";

		// data
		internal string mGeoProjectGUID;

		// variables with orginal Content
		protected string strName="", strDescription="";
		/// <summary>
		/// The Orig copies hold the values as last loaded or saved; DBWrite refreshes them after
		/// each successful save.
		/// </summary>
		protected string strNameOrig="", strDescriptionOrig="";

		/// <summary>
		/// New BaseMap
		/// </summary>
		internal GeoBaseMap(
			GeoUserMgmt pUserMgmt
			, string    pGeoProjectGUID
			, string    pName
			, string    pDescription
			)
		{
			if (logger.IsInfoEnabled) logger.Info("Start Constructor");

			// A missing name throws before anything is assigned, so no GUID is made and nothing is
			// written.
			if (pName == null || pName.Equals(""))
				throw new GeoException(GeoException.BM_NAME_REQUIRED);

			mUserMgmt = pUserMgmt;
			State = GeoObjectState.Initiated;
			strGUID = NewGUID();
			mGeoProjectGUID = pGeoProjectGUID;
			strName = pName;
			strDescription = pDescription;
			// The state moves from Initiated to Changed just before DBWrite, whose save depends on
			// IsSaveNecessary, so a new base map is persisted during construction.
			State = GeoObjectState.Changed;
			DBWrite();
			if (logger.IsInfoEnabled) logger.Info("End Constructor");
		}

		/// <summary>
		/// Baseer Konstruktor mit Load der Daten
		/// </summary>
		/// <param name="pGUID">Req, BaseMap-ID (GUID)</param>
		internal GeoBaseMap(
			GeoUserMgmt pUserMgmt
			, string    pGeoProjectGUID
			, string    pGUID
			, string    pName
			, string    pDescription
			)
		{
			if (logger.IsInfoEnabled) logger.Info("Start Constructor:GUID");

			// Builds an object from values already stored: unlike the other constructor it neither
			// checks the name nor writes, and it keeps the given GUID instead of making a new one.
			mUserMgmt = pUserMgmt;
			State = GeoObjectState.Initiated;
			mGeoProjectGUID = pGeoProjectGUID;
			strName = pName;
			strDescription = pDescription;
			// for DBValidate()
			strNameOrig = pName;
			strDescriptionOrig = pDescription;	
			// Load data
			strGUID = pGUID;
			State = GeoObjectState.Loaded;
			if (logger.IsInfoEnabled) logger.Info("Start Constructor:GUID");
		}

		#region Properties

		public GeoProject Project
		{
			get 
			{
				// Looks the project up by its GUID on every call; Values.First() throws
				// InvalidOperationException if the lookup returns no project.
				return
					mUserMgmt
					.GeoConnector
					.FindGeoProjects("", "", mGeoProjectGUID, "", "", false
					                 , GeoUserMgmt.GeoProjectPermissionType.GeoProjectPermission)
					.Values.First();
			}
		}

		internal string NameOrig
		{
			get { return strNameOrig; }
		}

		//Required, Unique
		public string Name 
		{
			get {return strName;}
			set 
			{
				// Name is required, so null or an empty string throws and the stored value stays
				// as it was.
				if (value == null || value.Equals("")) 
					throw new GeoException(GeoException.A_NULLREFERENCE, "Name");
				// Assigning the current value is a no-op: setting "Roads" when Name is already
				// "Roads" changes no state and writes nothing.
				if (!strName.Equals(value))
				{
					strName = value; 
					State = GeoObjectState.Changed;
					DBWrite();
				}
			}
		}
	
		internal string DescriptionOrig
		{
			get { return strDescriptionOrig; }
		}

		public string Description 
		{
			get {return strDescription;}
			set 
			{
				// The current description may be null, so the static string.Equals is used;
				// any value, null included, may be assigned.
				if (!string.Equals(strDescription, value))
				{
					// Like Name, a changed description is written at once rather than held for a
					// later save.
					strDescription = value; 
					State = GeoObjectState.Changed;
					DBWrite();
				}
			}
		}
		#endregion

		/// <summary>
		/// Delete BaseMap
		/// </summary>
		public override void Delete() 
		{
			// Each public member follows one pattern: open the connection, run the _Internal
			// variant, and close the connection in finally even when the call throws; the
			// _Internal variants leave connection handling to their callers.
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
			if (logger.IsInfoEnabled) logger.Info("Start Delete");
			// The connector delete runs first, so if it throws, State is never set to Deleted.
			mUserMgmt.GeoConnector.Delete(this);
			State = GeoObjectState.Deleted;
			if (logger.IsDebugEnabled) logger.Debug("Start Check for objects associating GeoBaseMap");
			if (logger.IsInfoEnabled) logger.Info("End Delete");
		}
		
		#region DB functions
		internal bool DBValidate()
		{
			if (logger.IsInfoEnabled) logger.Info("Start DBValidate");
			bool retVal = true;
			if (logger.IsInfoEnabled) logger.Info("Start DBValidate.MapView");
			if (logger.IsInfoEnabled) logger.Info("End DBValidate.MapView");

			if (logger.IsInfoEnabled) logger.Info("End DBValidate");
			return retVal;
		}

		internal void DBWrite()
		{
			// Wird von save aufgerufen, Validierung findet vorher statt (Client Code)
			if (logger.IsInfoEnabled) logger.Info("Start DBWrite");
			// Nothing is written unless IsSaveNecessary holds; after a save the originals match
			// the current values and State becomes Saved.
			if (IsSaveNecessary)
			{
				if (logger.IsInfoEnabled) logger.Info("Start DBWrite.Save");
				mUserMgmt.GeoConnector.Save(this);
				strNameOrig = strName; 
				strDescriptionOrig = strDescription;
				State = GeoObjectState.Saved;
				if (logger.IsInfoEnabled) logger.Info("End DBWrite.Save");
			}
		}
		#endregion

		public override int CompareTo(object obj)
		{
			// Base maps order by GUID; null or any other type makes the is test false and throws.
			if (obj is GeoBaseMap)
				return GUID.CompareTo(((GeoBaseMap) obj).GUID);
			else
				throw new Exception("Object for Comparison is not an GeoBaseMap");
		}

		#region Permission management

		internal GeoBaseMapPermission[] BaseMapPermission_Internal 
		{
			get 
			{
				if (logger.IsInfoEnabled) logger.Info("Start BaseMapPermission_Internal");
				// Passing no group and an empty GUID to the lookup; the dictionary values become
				// the returned array in its enumeration order.
				System.Collections.Generic.IDictionary<string, GeoBaseMapPermission> hash 
					= mUserMgmt.GeoConnector.FindGeoBaseMapPermissions(this, null, "");
				if (logger.IsInfoEnabled) logger.Info("End BaseMapPermission_Internal");
				return hash.Values.ToArray();
			}
		}
		
		/// <summary>
		/// Add BaseMapPermission
		/// </summary>
		public GeoBaseMapPermission AddPermission(
			GeoGroup  pGroup
			, bool    pRestrict
			)
		{
			try 
			{
				mUserMgmt.CheckDBConnection();
				return AddPermission_Internal(pGroup, pRestrict);
			}
			finally
			{
				mUserMgmt.CloseDBConnection();
			}
		}

		internal GeoBaseMapPermission AddPermission_Internal(
			GeoGroup  pGroup
			, bool    pRestrict
			)
		{
			if (pGroup == null)
				throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");	
			System.Collections.Generic.IDictionary<string, GeoBaseMapPermission> pList
				= mUserMgmt.GeoConnector.FindGeoBaseMapPermissions(this, pGroup, "");
			// Check for duplicate Entries
			if (pList.Count > 0)
				throw new GeoException(GeoException.BMP_DUPLICATE_ENTRY_FOUND, pGroup.Name);  
			// The new permission is bound to this base map through its GUID.
			return new 
				GeoBaseMapPermission(mUserMgmt, GUID, pGroup, pRestrict);
		}

		public bool DeletePermission(GeoBaseMapPermission pPermission) 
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

		internal bool DeletePermission_Internal(GeoBaseMapPermission pPermission) 
		{
			if (logger.IsInfoEnabled) logger.Info("Start DeleteMapViewPermission:GeoBaseMapPermission");
			if (pPermission == null)
				throw new GeoException(GeoException.A_NULLREFERENCE, "GeoBaseMapPermission");
			// The permission goes straight to the connector; true is returned whenever Delete does
			// not throw.
			mUserMgmt.GeoConnector.Delete(pPermission);
			if (logger.IsInfoEnabled) logger.Info("End DeleteMapViewPermission:GeoBaseMapPermission");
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

		internal bool DeletePermission_Internal(GeoGroup pGroup) 
		{
			if (logger.IsInfoEnabled) logger.Info("Start DeleteMapViewPermission:GeoGroup");
			if (pGroup == null)
				throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");
			System.Collections.Generic.IDictionary<string, GeoBaseMapPermission> hash 
				= mUserMgmt.GeoConnector.FindGeoBaseMapPermissions(this, pGroup, "");
			// Only the first match is deleted; when the group has no permission a warning is
			// logged and false returned before the end log.
			if (hash.Count > 0)
				mUserMgmt.GeoConnector.Delete(hash.Values.First());
			else 
			{
				logger.Warn("Try to delete non-existing MapViewPermission");
				return false;
			}
			if (logger.IsInfoEnabled) logger.Info("End DeleteMapViewPermission:GeoGroup");
			return true;
		}

		public GeoBaseMapPermission[] Permissions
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

		internal GeoBaseMapPermission[] Permissions_Internal
		{
			get 
			{
				// Runs the same lookup as BaseMapPermission_Internal, with no group and an empty
				// GUID.
				return 
					mUserMgmt
					.GeoConnector
					.FindGeoBaseMapPermissions(this, null,"")
					.Values.ToArray();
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

		internal bool hasPermission_Internal(GeoGroup pGroup) 
		{
			if (logger.IsInfoEnabled) logger.Info("Start hasPermission:Group");
			if (pGroup == null) 
				throw new GeoException(GeoException.A_NULLREFERENCE, "Group");
			if (logger.IsInfoEnabled) logger.Info("End hasPermission:Group");
			// True as soon as the group has at least one permission on this base map.
			return 
				mUserMgmt
				.GeoConnector
				.FindGeoBaseMapPermissions(this, pGroup,"")
				.Count > 0;
		}

		public GeoBaseMapPermission Permission(GeoGroup pGroup) 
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

		internal GeoBaseMapPermission Permission_Internal(GeoGroup pGroup) 
		{
			if (logger.IsInfoEnabled) logger.Info("Start Permissions:Group");
			if (pGroup == null) 
				throw new GeoException(GeoException.A_NULLREFERENCE, "Group");
			System.Collections.Generic.IDictionary<string, GeoBaseMapPermission> hash 
				= mUserMgmt.GeoConnector.FindGeoBaseMapPermissions(this, pGroup,"");
			// Unlike hasPermission_Internal, a group with no permission throws instead of
			// returning a value.
			if (hash.Count == 0) 
				throw new GeoException(GeoException.BM_BASEMAPPERMISSION_GROUP_NOT_FOUND, pGroup.Name);
			if (logger.IsInfoEnabled) logger.Info("End Permissions:Group");
			return hash.Values.First();
		}

		public GeoBaseMapPermission PermissionByGUID(string pGUID) 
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

		internal GeoBaseMapPermission PermissionByGUID_Internal(string pGUID) 
		{
			if (logger.IsInfoEnabled) logger.Info("Start PermissionByGUID:pGUID");
			// Only null is rejected here; a GUID with no match throws the same not-found code as
			// the group lookup, carrying the GUID.
			if (pGUID == null) 
				throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
			System.Collections.Generic.IDictionary<string, GeoBaseMapPermission> hash 
				= mUserMgmt.GeoConnector.FindGeoBaseMapPermissions(this, null, pGUID);
			if (hash.Count == 0) 
				throw new GeoException(GeoException.BM_BASEMAPPERMISSION_GROUP_NOT_FOUND, pGUID);
			if (logger.IsInfoEnabled) logger.Info("End PermissionByGUID:pGUID");
			return hash.Values.First();
		}
		#endregion

		/// <summary>
		/// Returns a object name description depending of the config parameter
		/// </summary>
		/// <param name="bToolTip"></param>
		/// <returns>String</returns>
		public override string DisplayName(bool bToolTip)
		{
			// Name "Roads" in project "North" gives "Roads - North" with no description, and
			// "Roads (main) - North" with description "main".
			if (string.IsNullOrEmpty(Description))
				return Name + " - " + Project.Name;
			return Name + " (" + Description + ") - " + Project.Name;
		}
	}
}
