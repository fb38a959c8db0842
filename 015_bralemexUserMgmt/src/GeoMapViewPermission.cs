/*
 * Ties a map view, held by GUID, to a group with a restriction flag, and stores itself. The
 * constructor that takes a group writes a new row at once, while the GUID constructor rebuilds a
 * stored row in Loaded state without writing. After creation only Restrict can change. Its setter
 * saves immediately through DBWrite, which refreshes the Orig copies and sets the state to Saved.
 * Public members wrap their _Internal counterparts between CheckDBConnection and
 * CloseDBConnection.
 */
using System;
using System.Linq;
using log4net;


namespace bralemex.UserMgmt
{
public class GeoMapViewPermission : GeoObject, IGeoMapViewPermission
{
	private static readonly ILog logger = LogManager.GetLogger(typeof(GeoMapViewPermission));
	/// <summary>
	/// Table and column names used when this type is stored.
	/// </summary>
	internal static string sqlTable = "UM_MAPVIEWPERMISSION";
	internal static string sqlMapViewGUID = "MAPVIEW_ID";
	internal static string sqlGroupID = "GROUP_ID";
	internal static string sqlRestrict = "RESTRICTION";

	internal string mGeoMapViewGUID = null;
	private string strGroupID = "";
	/// <summary>
	/// Group ID and flag as last loaded or saved.
	/// </summary>
	private string strGroupIDOrig = "";
	private Boolean bRestrict = false;
	private Boolean bRestrictOrig = false;

	internal GeoMapViewPermission(GeoUserMgmt pUserMgmt, string pGeoMapViewGUID, GeoGroup pGroup, bool pRestrict)
	{
		if (logger.IsInfoEnabled)
		{
			logger.Info("Start Constructor");
		}

		if (string.IsNullOrEmpty(pGeoMapViewGUID))
		{
			throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoMapViewGUID");
		}
		if (pGroup == null)
		{
			throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");
		}

		mUserMgmt = pUserMgmt;
		State = GeoObject.GeoObjectState.Initiated;
		mGeoMapViewGUID = pGeoMapViewGUID;
		strGroupID = pGroup.GUID;
		bRestrict = pRestrict;
		// A fresh GUID is assigned before the state turns Changed, so DBWrite saves the row under
		// that GUID.
		strGUID = NewGUID();
		State = GeoObject.GeoObjectState.Changed;

		DBWrite();

		if (logger.IsInfoEnabled)
		{
			logger.Info("End Constructor");
		}
	}

	internal GeoMapViewPermission(GeoUserMgmt pUserMgmt, string pGeoMapViewGUD, string pGUID, string pGroupGUID, bool pRestrict)
	{
		if (logger.IsInfoEnabled)
		{
			logger.Info("Start Constructor:GUID");
		}

		if (string.IsNullOrEmpty(pGeoMapViewGUD))
		{
			throw new GeoException(GeoException.A_NULLREFERENCE, "GeoMapViewGUD");
		}

		mUserMgmt = pUserMgmt;
		State = GeoObject.GeoObjectState.Initiated;
		mGeoMapViewGUID = pGeoMapViewGUD;
		strGroupID = pGroupGUID;
		strGroupIDOrig = pGroupGUID;
		bRestrict = pRestrict;
		bRestrictOrig = pRestrict;
		strGUID = pGUID;
		// Loaded sets the DB state to Saved; the values come from storage, so nothing is written.
		State = GeoObject.GeoObjectState.Loaded;


		if (logger.IsInfoEnabled)
		{
			logger.Info("Start Constructor:GUID");
		}
	}
	/// <summary>
	/// Get the Group connected with this MapViewPermission.
	/// </summary>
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
			// An empty group ID returns null without any lookup.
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
	/// <summary>
	/// GroupID has no setter here, so the group of an existing permission cannot be reassigned
	/// through this class.
	/// </summary>
	internal string GroupID
	{
		get
		{
			return strGroupID;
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

			// An unchanged value skips both the state change and the save.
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

		// After a Save the Orig fields match the current values and the state is Saved, so
		// repeated calls write nothing more.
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

	public GeoMapView MapView
	{
		get
		{
			// Fetches the view by GUID on every access; First() throws InvalidOperationException
			// when nothing matches.
			return mUserMgmt.GeoConnector.FindGeoMapViews(null, "", "", mGeoMapViewGUID, null, true).Values.First();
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
		mUserMgmt.GeoConnector.Delete(this);
		if (logger.IsInfoEnabled)
		{
			logger.Info("End Delete");
		}
	}

	public override int CompareTo(object obj)
	{
		if (obj is GeoMapViewPermission)
		{
			// Ordering is by GUID string, not by display name.
			return GUID.CompareTo(((GeoMapViewPermission)(obj)).GUID);
		}
		throw new Exception("Object for Comparison is not an GeoMapViewPermission");
	}

	public override string DisplayName(bool bToolTip)
	{
		// Builds the same text as the view's own DisplayName, at the cost of a view lookup plus a
		// project lookup.
		GeoMapView tMapView = MapView;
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
