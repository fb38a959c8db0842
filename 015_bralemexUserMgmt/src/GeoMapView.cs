/*
 * Represents a named map view that belongs to a project, held by project GUID, and manages the
 * group permissions attached to it. The constructor taking a name requires one and writes the new
 * view at once, while the GUID constructor restores a stored view in Loaded state. The Name and
 * Description setters save any change through DBWrite, which then updates the Orig copies.
 * Permission operations use the connector's FindGeoMapViewPermissions with this view and, where
 * given, a group or a GUID. Each public method wraps its _Internal counterpart between
 * CheckDBConnection and CloseDBConnection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;

namespace bralemex.UserMgmt
{
public class GeoMapView : GeoObject, System.IComparable
{
	private static readonly ILog logger = LogManager.GetLogger(typeof(GeoMapView));
	internal static string sqlTable = "UM_MAPVIEW";
	internal static string sqlProjectGUID = "PROJECT_ID";
	internal static string sqlName = "NAME";
	internal static string sqlDescription = "DESCRIPTION";

	/// <summary>
	/// GUID of the owning project; the Project property resolves it on every access.
	/// </summary>
	internal string mGeoProjectGUID = null;
	protected string strName = "";
	protected string strDescription = "";
	/// <summary>
	/// Name and description as last loaded or saved.
	/// </summary>
	protected string strNameOrig = "";
	protected string strDescriptionOrig = "";

	internal GeoMapView(GeoUserMgmt pUserMgmt, string pGeoProjectGUID, string pName, string pDescription)
	{
		if (logger.IsInfoEnabled)
		{
			logger.Info("Start Constructor");
		}

		// A null or empty name is rejected before any state is set, so nothing is written.
		if (pName == null || pName.Equals(""))
		{
			throw new GeoException(GeoException.MV_NAME_REQUIRED);
		}

		mUserMgmt = pUserMgmt;
		State = GeoObject.GeoObjectState.Initiated;
		strGUID = NewGUID();
		mGeoProjectGUID = pGeoProjectGUID;
		strName = pName;
		strDescription = pDescription;
		// Changed makes IsSaveNecessary true, so DBWrite inserts the view before the constructor
		// returns.
		State = GeoObject.GeoObjectState.Changed;

		DBWrite();

		if (logger.IsInfoEnabled)
		{
			logger.Info("End Constructor");
		}
	}

	internal GeoMapView(GeoUserMgmt pUserMgmt, string pGeoProjectpGUID, string pGUID, string pName, string pDescription)
	{
		if (logger.IsInfoEnabled)
		{
			logger.Info("Start Constructor:GUID");
		}
		mUserMgmt = pUserMgmt;
		State = GeoObject.GeoObjectState.Initiated;
		mGeoProjectGUID = pGeoProjectpGUID;
		strName = pName;
		strDescription = pDescription;
		strNameOrig = pName;
		strDescriptionOrig = pDescription;
		strGUID = pGUID;
		// Loaded marks the DB state Saved; rows read from storage are not written again.
		State = GeoObject.GeoObjectState.Loaded;

		if (logger.IsInfoEnabled)
		{
			logger.Info("Start Constructor:GUID");
		}
	}

	public GeoProject Project
	{
		get
		{
			// Queries the project by GUID on each call, with no caching; First() throws
			// InvalidOperationException when nothing matches.
			return mUserMgmt.GeoConnector.FindGeoProjects("", "", mGeoProjectGUID, "", "", false, GeoUserMgmt.GeoProjectPermissionType.GeoProjectPermission).Values.First();
		}
	}

	internal string NameOrig
	{
		get
		{
			return strNameOrig;
		}
	}
	public string Name
	{
		get
		{
			return strName;
		}
		set
		{
			// The name can never become null or empty, the same rule the constructor applies.
			if (value == null || value.Equals(""))
			{
				throw new GeoException(GeoException.A_NULLREFERENCE, "Name");
			}
			if (strName.Equals(value) == false)
			{
				strName = value;
				State = GeoObject.GeoObjectState.Changed;
				DBWrite();
			}
		}
	}
	internal string DescriptionOrig
	{
		get
		{
			return strDescriptionOrig;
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
			// Description has no emptiness rule; only a value that differs from the current one
			// causes a save.
			if (strDescription.Equals(value) == false)
			{
				strDescription = value;
				State = GeoObject.GeoObjectState.Changed;
				DBWrite();
			}
		}
	}

	public override void Delete()
	{
		try
		{
			// The connection stays open for the whole delete, including the consistency check, and
			// is closed in finally even when the check throws.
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
		if (logger.IsDebugEnabled)
		{
			logger.Debug("Start Check for objects associating GeoMapView");
		}

		// Any project configuration that refers to this view's GUID blocks deletion. The exception
		// carries the number of matches, the first match's project and group names, and its GUID.
		GeoProjectConfiguration[] tpc = mUserMgmt.FindProjectConfiguration_Internal("", "", "", GUID);
		if (tpc.Length > 0)
		{
			throw new GeoException(GeoException.MV_DELETE_CONSISTENCY_ERROR_PC, Convert.ToString(tpc.Length), tpc[0].Project.Name + "/" + tpc[0].Group_Internal.Name, tpc[0].GUID);
		}

		// State becomes Deleted only after the check passes, so a refused delete leaves the object
		// as it was.
		State = GeoObject.GeoObjectState.Deleted;
		mUserMgmt.GeoConnector.Delete(this);
		if (logger.IsInfoEnabled)
		{
			logger.Info("End Delete");
		}
	}

	internal bool DBValidate()
	{
		if (logger.IsInfoEnabled)
		{
			logger.Info("Start DBValidate");
		}

		// Returns true in every case; only logging happens between here and the return.
		bool bValidate = true;

		if (logger.IsInfoEnabled)
		{
			logger.Info("Start DBValidate.MapView");
		}

		if (logger.IsInfoEnabled)
		{
			logger.Info("End DBValidate.MapView");
		}

		if (logger.IsInfoEnabled)
		{
			logger.Info("End DBValidate");
		}
		return bValidate;
	}

	internal void DBWrite()
	{

		if (logger.IsInfoEnabled)
		{
			logger.Info("Start DBWrite");
		}

		// Saves only in Changed state, then copies the current name and description into the Orig
		// fields.
		if (IsSaveNecessary)
		{
			if (logger.IsInfoEnabled)
			{
				logger.Info("Start DBWrite.Save");
			}
			mUserMgmt.GeoConnector.Save(this);
			strNameOrig = strName;
			strDescriptionOrig = strDescription;
			if (logger.IsInfoEnabled)
			{
				logger.Info("End DBWrite.Save");
			}
		}

	}

	public override int CompareTo(object obj)
	{
		if (obj is GeoMapView)
		{
			// Views are sorted by display text, so each comparison resolves the project through
			// the connector, and sorting many views repeats those lookups.
			return DisplayName(true).CompareTo(((GeoMapView)obj).DisplayName(true));
		}
		throw new Exception("Object for Comparison is not an GeoMapView");
	}

	internal GeoMapViewPermission[] MapViewPermission_Internal
	{
		get
		{
			if (logger.IsInfoEnabled)
			{
				logger.Info("Start MapViewPermission_Internal");
			}
			// Passes this view with a null group and an empty GUID, the same query that
			// Permissions_Internal uses.
			IDictionary<string, GeoMapViewPermission> tcol = mUserMgmt.GeoConnector.FindGeoMapViewPermissions(this, null, "");
			if (logger.IsInfoEnabled)
			{
				logger.Info("End MapViewPermission_Internal");
			}
			return tcol.Values.ToArray();
		}
	}

	public GeoMapViewPermission AddPermission(GeoGroup pGroup, bool pRestrict)
	{
		try
		{
			// Every public member here follows the same pattern: open the connection, delegate to
			// _Internal, and close the connection in finally even on exceptions.
			mUserMgmt.CheckDBConnection();
			return AddPermission_Internal(pGroup, pRestrict);
		}
		finally
		{
			mUserMgmt.CloseDBConnection();
		}
	}
	internal GeoMapViewPermission AddPermission_Internal(GeoGroup pGroup, bool pRestrict)
	{
		if (pGroup == null)
		{
			throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");
		}
		// At most one permission may exist per view and group; an existing one raises a duplicate
		// error that names the group.
		if (mUserMgmt.GeoConnector.FindGeoMapViewPermissions(this, pGroup, "").Count > 0)
		{
			throw new GeoException(GeoException.MVP_DUPLICATE_ENTRY_FOUND, pGroup.Name);
		}
		// The permission constructor saves the new row itself, so nothing else is written here.
		GeoMapViewPermission newMapViewPermission = new GeoMapViewPermission(mUserMgmt, GUID, pGroup, pRestrict);
		return newMapViewPermission;
	}

	public Boolean DeletePermission(GeoMapViewPermission pPermission)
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
	internal Boolean DeletePermission_Internal(GeoMapViewPermission pPermission)
	{
		if (logger.IsInfoEnabled)
		{
			logger.Info("Start DeleteMapViewPermission:GeoMapViewPermission");
		}
		if (pPermission == null)
		{
			throw new GeoException(GeoException.A_NULLREFERENCE, "GeoMapViewPermission");
		}

		// Sets the manager's data-changed flag directly, because this path sets no State on the
		// permission.
		if (mUserMgmt.bDataChanged == false)
		{
			mUserMgmt.bDataChanged = true;
		}

		mUserMgmt.GeoConnector.Delete(pPermission);

		if (logger.IsInfoEnabled)
		{
			logger.Info("End DeleteMapViewPermission:GeoMapViewPermission");
		}
		return true;
	}


	public Boolean DeletePermission(GeoGroup pGroup)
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
	internal Boolean DeletePermission_Internal(GeoGroup pGroup)
	{
		if (logger.IsInfoEnabled)
		{
			logger.Info("Start DeleteMapViewPermission:GeoGroup");
		}
		if (pGroup == null)
		{
			throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup");
		}

		IDictionary<string, GeoMapViewPermission> tcol = mUserMgmt.GeoConnector.FindGeoMapViewPermissions(this, pGroup, "");
		// When the group has no permission the method returns false rather than throwing, unlike
		// Permission_Internal.
		if (tcol.Count == 0)
		{
			if (logger.IsInfoEnabled)
			{
				logger.Info("End DeleteMapViewPermission:GeoGroup -> not found");
			}
			return false;
		}
		// Only the first match is marked Deleted, which flags the data as changed, and then
		// removed; AddPermission_Internal keeps at most one permission per group.
		tcol.Values.First().State = GeoObject.GeoObjectState.Deleted;
		mUserMgmt.GeoConnector.Delete(tcol.Values.First());
		if (logger.IsInfoEnabled)
		{
			logger.Info("End DeleteMapViewPermission:GeoGroup");
		}
		return true;
	}

	public GeoMapViewPermission[] Permissions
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
	internal GeoMapViewPermission[] Permissions_Internal
	{
		get
		{
			return mUserMgmt.GeoConnector.FindGeoMapViewPermissions(this, null, "").Values.ToArray();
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
		if (logger.IsInfoEnabled)
		{
			logger.Info("Start hasPermission:Group");
		}
		if (pGroup == null)
		{
			throw new GeoException(GeoException.A_NULLREFERENCE, "Group");
		}
		// True when at least one permission exists for the group.
		return mUserMgmt.GeoConnector.FindGeoMapViewPermissions(this, pGroup, "").Count > 0;
	}

	public GeoMapViewPermission Permission(GeoGroup pGroup)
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
	internal GeoMapViewPermission Permission_Internal(GeoGroup pGroup)
	{
		if (logger.IsInfoEnabled)
		{
			logger.Info("Start Permissions:Group");
		}
		if (pGroup == null)
		{
			throw new GeoException(GeoException.A_NULLREFERENCE, "Group");
		}
		IDictionary<string, GeoMapViewPermission> tcol = mUserMgmt.GeoConnector.FindGeoMapViewPermissions(this, pGroup, "");
		if (tcol.Count == 0)
		{
			if (logger.IsInfoEnabled)
			{
				logger.Info("End Permissions:Group->not found");
			}
			// A missing permission throws MV_MAPVIEWPERMISSION_GROUP_NOT_FOUND with the group
			// name.
			throw new GeoException(GeoException.MV_MAPVIEWPERMISSION_GROUP_NOT_FOUND, pGroup.Name);
		}

		if (logger.IsInfoEnabled)
		{
			logger.Info("End Permissions:Group->found");
		}
		return tcol.Values.First();
	}

	public GeoMapViewPermission PermissionByGUID(string pGUID)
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
	internal GeoMapViewPermission PermissionByGUID_Internal(string pGUID)
	{
		if (logger.IsInfoEnabled)
		{
			logger.Info("Start PermissionByGUID:pGUID");
		}

		// Only null is rejected here; an empty string is passed on unchanged.
		if (pGUID == null)
		{
			throw new GeoException(GeoException.A_NULLREFERENCE, "pGUID");
		}

		IDictionary<string, GeoMapViewPermission> tcol = mUserMgmt.GeoConnector.FindGeoMapViewPermissions(this, null, pGUID);
		if (tcol.Count == 0)
		{
			if (logger.IsInfoEnabled)
			{
				logger.Info("End Permissions:Group->not found");
			}
			// Reuses the group not-found code, with the GUID as its argument.
			throw new GeoException(GeoException.MV_MAPVIEWPERMISSION_GROUP_NOT_FOUND, pGUID);
		}
		if (logger.IsInfoEnabled)
		{
			logger.Info("End PermissionByGUID:pGUID->found");
		}
		return tcol.Values.First();
	}

	public override string DisplayName(bool bToolTip)
	{
		// The result is "Name - Project", or "Name (Description) - Project" when a description is
		// set; bToolTip does not change the output.
		if (Description.Equals(""))
		{
			return Name + " - " + Project.Name;
		}
		else
		{
			return Name + " (" + Description + ") - " + Project.Name;
		}

	}
}
}
