/*
 * Represents one permission that ties a map, held by GUID, to a group, with a restrict flag and an
 * optional query filter. The creating constructor checks its inputs and saves at once. The loading
 * constructor rebuilds an object from stored IDs and records them as originals. The group and the
 * filter are resolved from their stored IDs when read. The Restrict and Filter setters write
 * immediately on change, and DBWrite copies the current values to the Orig fields after each save.
 */
using System;
using System.Linq;
using log4net;

namespace bralemex.UserMgmt
{
	/// <summary>
	/// Summary description for GeoMapPermission.
	/// </summary>
	public class GeoMapPermission : GeoObject
	{
		private static readonly ILog logger = LogManager.GetLogger(typeof(GeoMapPermission));
		// Constant values for Logging File and Database
		internal static string sqlTable = "UM_MAPPERMISSION";
		internal static string sqlMapGUID = "SERVICE_ID";
		internal static string sqlGroupID = "GROUP_ID";
		internal static string sqlFilterGUID = "FILTER_ID";
		internal static string sqlRestrict = "RESTRICTION";

		// variables with orginal Content
		private bool bRestrict, bRestrictOrig;
		/// <summary>
		/// The Orig fields keep the values as last loaded or saved; DBWrite updates all three after
		/// a save.
		/// </summary>
		private string strGroupID = "", strGroupIDOrig = "";
		private string strFilterID = "", strFilterIDOrig = "";
		internal string mGeoMapGUID;

		// Constructor
		internal GeoMapPermission(GeoUserMgmt pUserMgmt, string pGeoMapGUID
		                          , GeoGroup pGroup, bool pRestrict, GeoFilter pFilter)
		{
			if (logger.IsInfoEnabled) logger.Info("Start Constructor");
			// The map GUID and the group are required; the filter is optional, but any given
			// filter must be a QueryFilter.
			if (string.IsNullOrEmpty(pGeoMapGUID)) 
				throw new GeoException(GeoException.A_NULLREFERENCE, "GeoMap");
			if (pGroup == null) 
				throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");
			if (pFilter != null && pFilter.FilterType != GeoFilterType.QueryFilter) 
				throw new GeoException(GeoException.MPERM_FILTER_ONLY_QUERYFILTER, pFilter.Name);

			mUserMgmt = pUserMgmt;
			State = GeoObjectState.Initiated;
			mGeoMapGUID = pGeoMapGUID;
			// Without a filter the filter ID stays "", which Filter_Internal reads as no filter.
			if (pFilter != null) 
				strFilterID = pFilter.GUID;
			strGroupID = pGroup.GUID;
			bRestrict = pRestrict;
			// Save data
			strGUID = NewGUID();
			// Marked Changed before DBWrite, so a new permission is persisted during construction.
			State = GeoObjectState.Changed;
			DBWrite();	
			if (logger.IsInfoEnabled) logger.Info("End Constructor");
		}

		// Constructor from GUID
		internal GeoMapPermission(GeoUserMgmt pUserMgmt, string pGeoMapGUID, string pGUID
		                          , string pGroupGUID, bool pRestrict, string pFilterGUID)
		{
			if (logger.IsInfoEnabled) logger.Info("Start Constructor:GUID");
			
			if (string.IsNullOrEmpty(pGeoMapGUID)) 
				throw new GeoException(GeoException.A_NULLREFERENCE, "GeoMap");

			// Only the map GUID is checked here; the stored IDs are taken as given, copied into
			// the originals, and nothing is written.
			mUserMgmt = pUserMgmt;
			State = GeoObjectState.Initiated;
			mGeoMapGUID = pGeoMapGUID;
			strGroupID = pGroupGUID;
			strGroupIDOrig = pGroupGUID;
			strFilterID = pFilterGUID;
			strFilterIDOrig = pFilterGUID;
			bRestrict = pRestrict; 
			bRestrictOrig = pRestrict;
			// Load data
			strGUID = pGUID;
			State = GeoObjectState.Loaded;
			if (logger.IsInfoEnabled) logger.Info("Start Constructor:GUID");
		}

		#region Properties

		//Required, Unique
		public GeoGroup Group 
		{
			get 
			{
				try 
				{
					mUserMgmt.CheckDBConnection();
					return Group_Internal;
				}
				finally
				{
					mUserMgmt.CloseDBConnection();
				}
			}
		}

		internal GeoGroup Group_Internal 
		{
			get 
			{
				// An empty group ID returns null without a lookup.
				if (!strGroupID.Equals("")) 
					return mUserMgmt.FindGroupByGUID_Internal(strGroupID);
				return null;
			}
		}

		internal string GroupID 
		{
			get {return strGroupID;}
		}

		internal string GroupIDOrig 
		{
			get {return strGroupIDOrig;}
		}
	
		public bool Restrict 
		{
			get { return bRestrict; }
			set
			{
				// Only a real change writes: setting true when Restrict is already true does
				// nothing.
				if (bRestrict != value)
				{
					State = GeoObjectState.Changed;
					bRestrict = value;
					DBWrite();
				}
			}
		}

		internal bool RestrictOrig 
		{
			get { return bRestrictOrig; }
			set { bRestrictOrig = value; }
		}

		internal string FilterID 
		{
			get {return strFilterID;}
		}		
		
		internal string FilterIDOrig 
		{
			get {return strFilterIDOrig;}
		}		
		
		public GeoQueryFilter Filter
		{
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
				Filter_Internal = value;
			}
		}

		internal GeoQueryFilter Filter_Internal 
		{
			get 
			{
				// The found filter is cast to GeoQueryFilter, matching the type check on
				// assignment.
				if (!strFilterID.Equals("")) 
					return (GeoQueryFilter) mUserMgmt.FindFilterByGUID_Internal(strFilterID);
				return null;
			}
			set
			{
				// Null clears the filter ID to "" and writes only if a filter was set; a different
				// filter must be a QueryFilter before its GUID is taken and written.
				if(value == null)
				{
					if(strFilterID != "")
					{
						strFilterID = "";
						State = GeoObjectState.Changed;
						DBWrite();
					}
				}
				else if(strFilterID != value.GUID) 
				{
					// The type check is reached only when the GUID differs, so re-assigning the
					// current filter skips it and writes nothing.
					if (value.FilterType != GeoFilterType.QueryFilter)
						throw new GeoException(GeoException.MPERM_FILTER_ONLY_QUERYFILTER, value.Name); 
					strFilterID = value.GUID;
					State = GeoObjectState.Changed;
					DBWrite();
				}
			}
		}
		#endregion
		#region DB functions

		internal void DBWrite()
		{
			if (logger.IsInfoEnabled) logger.Info("Start DBWrite");
			// After a save the group, filter and restriction originals follow the current values.
			if (IsSaveNecessary)
			{
				if (logger.IsInfoEnabled) logger.Info("Start DBWrite.Save");
				mUserMgmt.GeoConnector.Save(this);
				// After a save the group, filter and restrict originals match the current values
				// and State becomes Saved.
				strGroupIDOrig = GroupID;
				strFilterIDOrig = strFilterID;
				bRestrictOrig = bRestrict;
				State = GeoObjectState.Saved;
				if (logger.IsInfoEnabled) logger.Info("End DBWrite.Save");
			}
			if (logger.IsInfoEnabled) logger.Info("End DBWrite");
		}
		#endregion

		public GeoMap Map
		{
			get 
			{
				// Looks the map up by GUID on each call; Values.First() throws
				// InvalidOperationException if none is found.
				return
					mUserMgmt
					.GeoConnector 
					.FindGeoMaps("", "", mGeoMapGUID, "", "", false, null, false, null , false)
					.Values.First();
			}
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
			if (logger.IsInfoEnabled) logger.Info("Start Delete");
			// State is set to Deleted before the connector call, so it stays Deleted even if that
			// call throws.
			State = GeoObjectState.Deleted;
			mUserMgmt.GeoConnector.Delete(this);
			if (logger.IsInfoEnabled) logger.Info("End Delete");
		}

		public override int CompareTo(object obj)
		{
			// Permissions order by GUID; null or any other type throws.
			if (obj is GeoMapPermission)
				return GUID.CompareTo(((GeoMapPermission) obj).GUID);
			else
				throw new Exception("Object for Comparison is not an GeoMapPermission");
		}

		/// <summary>
		/// Returns a object name description depending of the config parameter
		/// </summary>
		/// <param name="bToolTip"></param>
		/// <returns>String</returns>
		public override string DisplayName(bool bToolTip)
		{
			// The map is fetched once and reused; "Roads" with description "main" gives "Roads
			// (main)", and an empty description gives "Roads".
			GeoMap lMap = Map;
			if (lMap.Description.Equals(""))
				return lMap.Name;
			return lMap.Name  + " (" + lMap.Description + ")";
		}
	}
}
