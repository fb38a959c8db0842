/*
 * Links one base map, held by GUID, to one group with a restriction flag, and keeps that link
 * stored. The constructor that takes a group writes a new row at once, while the GUID constructor
 * rebuilds an already stored row without writing. Changing GroupID or Restrict sets the state to
 * Changed and calls DBWrite. DBWrite saves through the connector and copies the current values
 * into the Orig fields. Each public member opens the connection with CheckDBConnection, calls its
 * _Internal counterpart and closes the connection in a finally block.
 */
using System;
using System.Linq;
using log4net;


namespace bralemex.UserMgmt
{
public class GeoBaseMapPermission : GeoObject, IGeoBaseMapPermission
{
	private static readonly ILog logger = LogManager.GetLogger(typeof(GeoBaseMapPermission));
	/// <summary>
	/// Table and column names used when this type is stored; they are shared by every instance.
	/// </summary>
	internal static string sqlTable = "UM_BASEMAPPERMISSION";
	internal static string sqlBaseMapGUID = "BASEMAP_ID";
	internal static string sqlGroupID = "GROUP_ID";
	internal static string sqlRestrict = "RESTRICTION";

	internal string mGeoBaseMapGUID = null;
	private string strGroupID = "";
	/// <summary>
	/// These Orig fields hold the group ID and flag as last loaded or saved; DBWrite refreshes them
	/// after each save.
	/// </summary>
	private string strGroupIDOrig = "";
	private Boolean bRestrict = false;
	private Boolean bRestrictOrig = false;

	internal GeoBaseMapPermission(GeoUserMgmt pUserMgmt, string pGeoBaseMapGUID, GeoGroup pGroup, bool pRestrict)
	{
		if (logger.IsInfoEnabled)
		{
			logger.Info("Start Constructor");
		}

		if (string.IsNullOrEmpty(pGeoBaseMapGUID))
		{
			throw new GeoException(GeoException.A_NULLREFERENCE, "GeoBaseMapGUID");
		}
		if (pGroup == null)
		{
			throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");
		}


		// mUserMgmt must be assigned before State becomes Changed, because the State setter reads
		// it to flag data changes.
		mUserMgmt = pUserMgmt;
		// Initiated marks the DB state Unsaved. The later Changed makes IsSaveNecessary true, so
		// DBWrite below inserts the new row before the constructor returns.
		State = GeoObject.GeoObjectState.Initiated;
		strGUID = NewGUID();
		mGeoBaseMapGUID = pGeoBaseMapGUID;
		strGroupID = pGroup.GUID;
		bRestrict = pRestrict;
		State = GeoObject.GeoObjectState.Changed;

		DBWrite();

		if (logger.IsInfoEnabled)
		{
			logger.Info("End Constructor");
		}
	}

	internal GeoBaseMapPermission(GeoUserMgmt pUserMgmt, string pGeoBaseMapGUID, string pGUID, string pGroupGUID, bool pRestrict)
	{
		if (logger.IsInfoEnabled)
		{
			logger.Info("Start Constructor:GUID");
		}

		if (string.IsNullOrEmpty(pGeoBaseMapGUID))
		{
			throw new GeoException(GeoException.A_NULLREFERENCE, "GeoBaseMapGUID");
		}

		mUserMgmt = pUserMgmt;
		State = GeoObject.GeoObjectState.Initiated;
		mGeoBaseMapGUID = pGeoBaseMapGUID;
		strGroupID = pGroupGUID;
		strGroupIDOrig = pGroupGUID;
		bRestrict = pRestrict;
		bRestrictOrig = pRestrict;
		strGUID = pGUID;
		// Loaded marks the DB state Saved without writing, since these values came from storage.
		State = GeoObject.GeoObjectState.Loaded;


		if (logger.IsInfoEnabled)
		{
			logger.Info("Start Constructor:GUID");
		}
	}
	/// <summary>
	/// Get the Group connected with this BaseMapPermission.
	/// </summary>
	public GeoGroup Group
	{
		get
		{
			try
			{
				// The connection stays open for the lookup and is closed in finally even if the
				// lookup throws; Group_Internal does no connection handling of its own.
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
			// An empty group ID yields null without any lookup.
			if (strGroupID.Equals("") == false)
			{
				return mUserMgmt.FindGroupByGUID_Internal(strGroupID);
			}
			else
			{
				return (null);
			}
		}
	}
	internal string GroupID
	{
		get
		{
			return strGroupID;
		}
		set
		{
			if (string.IsNullOrEmpty(value))
			{
				throw new GeoException(GeoException.A_NULLREFERENCE, "GroupID");
			}
			// Only a real change triggers a save; assigning the same ID does nothing.
			if (strGroupID.Equals(value) == false)
			{
				strGroupID = value;
				State = GeoObject.GeoObjectState.Changed;
				DBWrite();
			}
		}
	}
	internal string GroupIDOrig
	{
		get
		{
			return strGroupIDOrig;
		}
	}
	/// <summary>
	/// Get or Set the Restrict value.
	/// </summary>
	public bool Restrict
	{
		get
		{
			return bRestrict;
		}
		set
		{

			// As with GroupID, the state becomes Changed and the row is saved at once; an equal
			// value skips both.
			if (bRestrict != value)
			{
				State = GeoObject.GeoObjectState.Changed;
				bRestrict = value;
				DBWrite();
			}
		}
	}
	internal bool RestrictOrig
	{
		get
		{
			return bRestrictOrig;
		}
	}

	internal void DBWrite()
	{

		if (logger.IsInfoEnabled)
		{
			logger.Info("Start DBWrite");
		}

		// Only objects in Changed state are saved. Afterwards the Orig fields match the current
		// values and the state is Saved, so a second call writes nothing.
		if (IsSaveNecessary)
		{
			if (logger.IsInfoEnabled)
			{
				logger.Info("Start DBWrite.Save");
			}
			mUserMgmt.GeoConnector.Save(this);
			strGroupIDOrig = GroupID;
			bRestrictOrig = bRestrict;
			State = GeoObject.GeoObjectState.Saved;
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

	public GeoBaseMap BaseMap
	{
		get
		{
			// Looks up the base map by GUID on every access; First() throws
			// InvalidOperationException when nothing matches.
			return mUserMgmt.GeoConnector.FindGeoBaseMaps(null, "", "", mGeoBaseMapGUID, null, true).Values.First();
		}
	}
	/// <summary>
	/// Get the GUID of the BaseMap object, this object is connected to.
	/// </summary>
	internal string GeoBaseMapGUID
	{
		get
		{
			return mGeoBaseMapGUID;
		}
	}

	/// <summary>
	/// Delete the current object.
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
	internal void Delete_Internal()
	{
		if (logger.IsInfoEnabled)
		{
			logger.Info("Start Delete");
		}
		// Setting Deleted also flags the manager's data as changed, and this happens before the
		// connector call.
		State = GeoObject.GeoObjectState.Deleted;
		mUserMgmt.GeoConnector.Delete(this);
		if (logger.IsInfoEnabled)
		{
			logger.Info("End Delete");
		}
	}

	public override int CompareTo(object obj)
	{
		if (obj is GeoBaseMapPermission)
		{
			// Orders permissions by their GUID strings.
			return GUID.CompareTo(((GeoBaseMapPermission)(obj)).GUID);
		}
		throw new Exception("Object for Comparison is not an GeoBaseMapPermission");
	}

	public override string DisplayName(bool bToolTip)
	{
		GeoBaseMap tMapView = BaseMap;
		// Example: name "Roads", empty description and project "North" give "Roads - North"; with
		// description "Main" the result is "Roads (Main) - North".
		if (tMapView.Description.Equals(""))
		{
			return tMapView.Name + " - " + tMapView.Project.Name;
		}
		else
		{
			return tMapView.Name + " (" + tMapView.Description + ") - " + tMapView.Project.Name;
		}
	}
}
}
