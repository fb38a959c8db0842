using System;
using System.Linq;

using log4net;

namespace bralemex.UserMgmt
{
  /// <summary>
  /// Klasse zum Speichern der Projektkonfiguration
  /// Die Projektkonfiguration besteht im Wesentlichen aus
  /// einem referenzierten Objekt Project, einem referenzierten Objekt Group
  /// und einem referenzierten Objekt Extent.
  /// </summary>
  public class GeoProjectConfiguration : GeoObject
  {
    /// <summary>
    /// Class for a project configuration: one row per group and project, holding GUID references to
    /// group, extent filter, optional init filter, print profile and optional map view. Each
    /// reference is kept twice, as current value and as the value of the last save.
    /// </summary>
    private static readonly ILog logger = LogManager.GetLogger(typeof(GeoProjectConfiguration));

    /// <summary>
    /// Table and column names used when the configuration is read from and written to the database.
    /// </summary>
    internal static String sqlTable = "UM_PROJECTCONFIG";
    internal static String sqlGroup = "GROUP_ID";
    internal static String sqlSpatFilter = "SPATIALFILTER_ID";
    internal static String sqlSpatFilterInit = "INITSPATIALFILTER_ID";
    internal static String sqlPrintProfile = "PRINTPROFILE_ID";
    internal static String sqlProjectGUID = "PROJECT_ID";
    internal static String sqlMapViewGUID = "MAPVIEW_ID";

    /// <summary>
    /// Current reference GUIDs. An empty string means "not set"; the getters return null for it
    /// instead of querying.
    /// </summary>
    internal String mGeoProjectGUID;
    private String strGroup = "";
    private String strExtFilter = "";
    private String strExtFilterInit = "";
    private String strPrintProfile = "";
    private String strMapView = "";

    /// <summary>
    /// Values as of the last successful save, refreshed in DBWrite after Save returns. Comparing
    /// them with the current fields shows what changed since then.
    /// </summary>
    internal String strGroupOrig = "";
    internal String strExtFilterOrig = "";
    internal String strExtFilterInitOrig = "";
    internal String strPrintProfileOrig = "";
    internal String strMapViewOrig = "";

    /// <summary>
    /// Internal constructor
    /// </summary>
    /// <param name="pUserMgmt"></param>
    /// <param name="pGeoProjectGUID"></param>
    /// <param name="pGroup"></param>
    /// <param name="pExtentFilter"></param>
    /// <param name="pExtentFilterInit"></param>
    /// <param name="pGeoPrintProfile"></param>
    /// <param name="pGeoMapView"></param>
    internal GeoProjectConfiguration(GeoUserMgmt pUserMgmt, String pGeoProjectGUID,
                                    GeoGroup pGroup, GeoExtentFilter pExtentFilter,
                                    GeoExtentFilter pExtentFilterInit,
                                    GeoPrintProfile pGeoPrintProfile, GeoMapView pGeoMapView)
    {
      if (logger.IsInfoEnabled) logger.Info("Start Constructor");
      // The group is checked before any field is assigned, so a missing group throws before the
      // object gets a GUID or is written.
      if (pGroup == null)
      {
				throw new GeoException(GeoException.PC_PROJCONF_GROUP_REQUIRED);
      }
      mUserMgmt = pUserMgmt;
      State = GeoObjectState.Initiated;
      // A new configuration always gets a fresh GUID; the loading constructor takes the stored one
      // instead.
      strGUID = NewGUID();
      mGeoProjectGUID = pGeoProjectGUID;
      strGroup = pGroup.GUID;
      if (pExtentFilter != null)
        strExtFilter = pExtentFilter.GUID;
      else
      {
				// An extent filter is required, while the init filter and map view may stay empty.
				// The check sits after the group assignment but still before the first DBWrite, so
				// nothing is saved on failure.
				throw new GeoException(GeoException.PC_PROJCONF_FILTER_REQUIRED);
      }
      if (pExtentFilterInit != null)
        strExtFilterInit = pExtentFilterInit.GUID;
      else
      {
        strExtFilterInit = "";
      }
      if (pGeoPrintProfile != null)
      {
        strPrintProfile = pGeoPrintProfile.GUID;
      }
      else
      {
				throw new GeoException(GeoException.PC_PROJCONF_PRINTPROFILE_REQUIRED);
      }
      if (pGeoMapView != null)
      {
        strMapView = pGeoMapView.GUID;
      }
      // Changed must be set before DBWrite, since DBWrite saves only when IsSaveNecessary holds.
      // The object is therefore written to the database during construction.
      State = GeoObjectState.Changed;
      DBWrite();
      if (logger.IsInfoEnabled) logger.Info("End Constructor");
    }

    //@brief Konstruktor (II.) für aus der Datenbank geladene Objekte

    internal GeoProjectConfiguration(GeoUserMgmt pUserMgmt, String pGeoProjectGUID, String pGUID,
                                    String pGroupName,
                                    String pExtFilterID,
                                    String pExtFilterInitID,
                                    String pGeoPrintProfileID, String pGeoMapViewID)
    {
      // Constructor for rows read from the database. It sets current and last-saved values to the
      // same GUIDs and ends in Loaded, so nothing counts as changed and no write happens.
      if (logger.IsInfoEnabled) logger.Info("Start Constructor:GUID");
      mUserMgmt = pUserMgmt;
      State = GeoObjectState.Initiated;
      mGeoProjectGUID = pGeoProjectGUID;
      // The parameter is called pGroupName, but it is stored in strGroup, which Group_Internal
      // resolves as a group GUID.
      strGroup = pGroupName;
      strExtFilter = pExtFilterID;
      strExtFilterInit = pExtFilterInitID;
      strPrintProfile = pGeoPrintProfileID;
      strMapView = pGeoMapViewID;
      strGroupOrig = pGroupName;
      strExtFilterOrig = pExtFilterID;
      strExtFilterInitOrig = pExtFilterInitID;
      strPrintProfileOrig = pGeoPrintProfileID;
      strMapViewOrig = pGeoMapViewID;
      strGUID = pGUID;
      State = GeoObjectState.Loaded;
      if (logger.IsInfoEnabled) logger.Info("Start Constructor:GUID");
    }


    //___________________________________________________________________________________________
    //
    //@brief Geo-ExtentFilter zum Projektmaximum im Filter-Assistent
    //
    internal GeoExtentFilter ExtFilter_Internal
    {
      // The _Internal accessors skip CheckDBConnection and CloseDBConnection. They are meant for
      // callers that already hold the connection.
      get
      {
        return _GetExtFilter();
      }
      set
      {
        _SetExtFilter(value);
      }
    }

    public GeoExtentFilter ExtFilter
    {
      get
      {
        // The public accessor opens the connection and closes it in finally, so it is closed even
        // when the lookup throws.
        try
        {
          mUserMgmt.CheckDBConnection();
          return _GetExtFilter();
        }
        finally
        {
          mUserMgmt.CloseDBConnection();
        }
      }
      set
      {
        try
        {
          mUserMgmt.CheckDBConnection();
          _SetExtFilter(value);
        }
        finally
        {
          mUserMgmt.CloseDBConnection();
        }
      }
    }

    private GeoExtentFilter _GetExtFilter()
    {
      if (strExtFilter.Equals(""))
      {
        // kein Filter gesetzt
        return null;
      }

      // A stored GUID that resolves to something other than an extent filter is treated as
      // inconsistent data and throws. It is not returned as null.
      GeoFilter geofilter = mUserMgmt.FindFilterByGUID_Internal(strExtFilter);
      if (geofilter is GeoExtentFilter)
        return (GeoExtentFilter)geofilter;
      else
      {
				throw new GeoException(GeoException.A_DATA_INCONSISTENCY_ERROR_EXTFILTER);
      }
    }

    public GeoMapView MapView
    {
      get
      {
        try
        {
          mUserMgmt.CheckDBConnection();
          return _GetMapView();
        }
        finally
        {
          mUserMgmt.CloseDBConnection();
        }
      }
      set
      {
        try
        {
          mUserMgmt.CheckDBConnection();
          _SetMapView(value);
        }
        finally
        {
          mUserMgmt.CloseDBConnection();
        }
      }
    }

    internal GeoMapView MapView_Internal
    {
      get
      {
        return _GetMapView();
      }
      set
      {
        _SetMapView(value);
      }
    }

    private void _SetExtFilter(GeoExtentFilter value)
    {
      // The extent filter cannot be removed, only replaced. Null throws, and Group_Internal.Name
      // goes into the message, which needs a resolvable group.
      if (value == null)
      {
				throw new GeoException(GeoException.PC_PROJCONF_FILTER_REQUIRED, Group_Internal.Name);
      }
      // Writes only on a real change. Setting the same filter again causes no database access.
      if (!strExtFilter.Equals(value.GUID))
      {
        State = GeoObjectState.Changed;
        strExtFilter = value.GUID;
        DBWrite();
      }
    }

    private void _SetMapView(GeoMapView value)
    {
      // Setting null clears the map view; an empty GUID is what "no map view" means in this class.
      if (value == null)
      {
        if (!strMapView.Equals(""))
        {
          strMapView = "";
          State = GeoObjectState.Changed;
          DBWrite();
        }
      }
      else
      {
        if (!strMapView.Equals(value.GUID))
        {
          State = GeoObjectState.Changed;
          strMapView = value.GUID;
          DBWrite();
        }
      }
    }

    private GeoMapView _GetMapView()
    {
      if (strMapView.Equals(""))
      {
        return null;
      }
      return mUserMgmt.FindMapViewByGUID_Internal(strMapView);
    }

    public GeoExtentFilter ExtFilterInit
    {
      get
      {
        try
        {
          mUserMgmt.CheckDBConnection();
          return _GetExtFilterInit();
        }
        finally
        {
          mUserMgmt.CloseDBConnection();
        }
      }
      set
      {
        try
        {
          mUserMgmt.CheckDBConnection();
          _SetExtFilterInit(value);
        }
        finally
        {
          mUserMgmt.CloseDBConnection();
        }
      }
    }

    internal GeoExtentFilter ExtFilterInit_Internal
    {
      get
      {
        return _GetExtFilterInit();
      }
      set
      {
        _SetExtFilterInit(value);
      }
    }

    private GeoExtentFilter _GetExtFilterInit()
    {
      if (strExtFilterInit.Equals(""))
      {
        // kein Filter gesetzt
        return null;
      }

      GeoFilter geofilter = mUserMgmt.FindFilterByGUID_Internal(strExtFilterInit);
      if (geofilter is GeoExtentFilter)
        return (GeoExtentFilter)geofilter;
      else
      {
				throw new GeoException(GeoException.A_DATA_INCONSISTENCY_ERROR_EXTFILTER);
      }
    }

    private void _SetExtFilterInit(GeoExtentFilter value)
    {
      // Like the map view, the init filter is optional, and null stores an empty GUID. The main
      // extent filter, by contrast, rejects null.
      if (value == null)
      {
        if (!strExtFilterInit.Equals(""))
        {
          strExtFilterInit = "";
          State = GeoObjectState.Changed;
          DBWrite();
        }
      }
      else
      {
        if (!strExtFilterInit.Equals(value.GUID))
        {
          strExtFilterInit = value.GUID;
          State = GeoObjectState.Changed;
          DBWrite();
        }
      }
    }

    public GeoPrintProfile PrintProfile
    {
      get
      {
        try
        {
          mUserMgmt.CheckDBConnection();
          return _GetPrintProfile();
        }
        finally
        {
          mUserMgmt.CloseDBConnection();
        }
      }
      set
      {
        try
        {
          mUserMgmt.CheckDBConnection();
          _SetPrintProfile(value);
        }
        finally
        {
          mUserMgmt.CloseDBConnection();
        }
      }
    }

    internal GeoPrintProfile PrintProfile_Internal
    {
      get
      {
        return _GetPrintProfile();
      }
      set
      {
        _SetPrintProfile(value);
      }
    }

    private void _SetPrintProfile(GeoPrintProfile value)
    {
      // The print profile is mandatory, just as in the first constructor; null throws instead of
      // clearing it.
      if (value == null)
      {
				throw new GeoException(GeoException.PC_PROJCONF_PRINTPROFILE_REQUIRED, Group_Internal.Name);
      }

      if (!strPrintProfile.Equals(value.GUID))
      {
        strPrintProfile = value.GUID;
        State = GeoObjectState.Changed;
        DBWrite();
      }
    }

    private GeoPrintProfile _GetPrintProfile()
    {
      if (strPrintProfile.Equals(""))
      {
        return null;
      }
      return mUserMgmt.FindPrintProfileByGUID_Internal(strPrintProfile);
    }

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
        // Looked up anew on every access; the object holds only the group GUID.
        return (mUserMgmt.FindGroupByGUID_Internal(strGroup));
      }
    }

    public GeoProject Project
    {
      get
      {
        // Only the project GUID is given as a search criterion. First() throws if no project with
        // that GUID is found.
        return mUserMgmt.GeoConnector.FindGeoProjects("", "", mGeoProjectGUID, "", "", false,
                                                      GeoUserMgmt.GeoProjectPermissionType.GeoProjectPermission).Values.First();
      }
    }

    ///Funktion liefert die GUID des Extentfilters des Objektes bei der letzten Speicherung
    ///in der Datenbank.
    ///
    ///@return GUID des Extentfilters
    ///
    internal String ExtFilterOrig
    {
      get
      {
        return strExtFilterOrig;
      }
    }

    ///Funktion liefert die GUID des Extentfilters für die Initialisierung des Objektes bei der letzten Speicherung
    ///in der Datenbank.
    ///
    ///@return GUID des Extentfilters
    ///
    internal String ExtFilterInitOrig
    {
      get
      {
        return strExtFilterInitOrig;
      }
    }

    ///Funktion liefert die GUID des Printprofiles des Objektes bei der letzten Speicherung
    ///in der Datenbank.
    ///
    ///@return GUID des Printprofiles
    ///
    internal String PrintProfileGUIDOrig
    {
      get
      {
        return strPrintProfileOrig;
      }
    }

    ///Funktion liefert die GUID der Gruppe des Objektes bei der letzten Speicherung
    ///in der Datenbank.
    ///
    ///@return GUID der Gruppe
    ///
    internal String GroupGUIDOrig
    {
      get
      {
        return strGroupOrig;
      }
    }

    ///Interne Funktion liefert die GUID der Gruppe des Objektes. Die
    ///Information wird nicht aus der Datenbank geholt.
    ///
    ///@return GUID der Gruppe
    ///
    internal String GroupGUID
    {
      get
      {
        return strGroup;
      }
    }

    ///Interne Funktion liefert die GUID des PrintProfiles. Die
    ///Information wird nicht aus der Datenbank geholt.
    ///
    internal String PrintProfileGUID
    {
      get
      {
        return strPrintProfile;
      }
    }

    ///Funktion liefert die GUID des PrintProfiles des Objektes bei der letzten Speicherung
    ///in der Datenbank.
    ///
    internal String PrintProfileOrigGUID
    {
      get
      {
        return strPrintProfileOrig;
      }
    }

    ///Funktion liefert die GUID des ExtentFilters des Objektes bei der letzten Speicherung
    ///in der Datenbank.
    ///
    internal String ExtFilterGUIDOrig
    {
      get
      {
        return strExtFilterOrig;
      }
    }

    ///Interne Funktion liefert die GUID des ExtentFilters des Objektes. Die
    ///Information wird nicht aus der Datenbank geholt.
    ///
    internal String ExtFilterGUID
    {
      get
      {
        return strExtFilter;
      }
    }

    internal String MapViewGUID
    {
      get
      {
        return strMapView;
      }
    }

    internal String MapViewGUIDOrig
    {
      get
      {
        return strMapViewOrig;
      }
    }

    ///Interne Funktion liefert den ExtentFilter für die Initialisierung des Layers
    ///bei der letzten Speicherung in die Datenbank.
    ///
    internal String ExtFilterInitGUIDOrig
    {
      get
      {
        return strExtFilterInitOrig;
      }
    }

    ///Interne Funktion liefert die MapView des Objektes
    ///bei der letzten Speicherung in die Datenbank.
    ///
    internal String MapViewOrig
    {
      get
      {
        return strMapViewOrig;
      }
    }

    ///Interne Funktion liefert den ExtentFilter für die Initialisierung des Layers
    ///des Objektes. Die Information wird nicht aus der Datenbank geholt.
    ///
    internal String ExtFilterInitGUID
    {
      get
      {
        return strExtFilterInit;
      }
    }



    //@brief löscht das Objekt

    /// Deletes an object from a database table.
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
      // The state is set to Deleted before the connector call, so the connector sees an object
      // already marked as deleted.
      State = GeoObjectState.Deleted;
      mUserMgmt.GeoConnector.Delete(this);
      if (logger.IsInfoEnabled) logger.Info("End Delete");
    }

    /// Writes object to a database table. 
    /// If not existed a new object is created
    internal void DBWrite()
    {
      if (logger.IsInfoEnabled) logger.Info("Start DBWrite");
      // Save and the refresh of the Orig fields happen only when IsSaveNecessary holds. If Save
      // throws, the Orig fields keep the values of the last successful save.
      if (IsSaveNecessary)
      {
        if (logger.IsInfoEnabled) logger.Info("Start DBWrite.Save");
        mUserMgmt.GeoConnector.Save(this);
        strGroupOrig = strGroup;
        strExtFilterOrig = strExtFilter;
        strExtFilterInitOrig = strExtFilterInit;
        strPrintProfileOrig = strPrintProfile;
        strMapViewOrig = strMapView;
        if (logger.IsInfoEnabled) logger.Info("End DBWrite.Save");
      }
      if (logger.IsInfoEnabled) logger.Info("End DBWrite");

    }

    /// Implementation of Compare for the Comperator Interface
    public override Int32 CompareTo(Object obj)
    {
      // Ordering is by GUID alone. Any other type throws instead of being ordered.
      if (obj is GeoProjectConfiguration)
        return this.GUID.CompareTo(((GeoProjectConfiguration)obj).GUID);
      else
        throw new System.Exception("Object for Comparison is not an GeoProjectConfiguration");
    }

    /// Display-Name for the object
    public override String DisplayName(Boolean bToolTip)
    {
      // Project is resolved on every call, which means one project query per display.
      GeoProject geoproject = this.Project;

      if (geoproject.Description.Equals(""))
        return geoproject.Name;
      else
        return geoproject.Name + " (" + geoproject.Description + ")";
    }

  }

  /// <summary>
  /// Projektkonfiguration für die Schnittstelle, deren Extentfilter
  /// nur im Objekt gehalten werden.
  /// </summary>
  internal class GeoProjectConfiguration_Extended : GeoProjectConfiguration, IGeoProjectConfiguration
  {
    /// <summary>
    /// Configuration for the interface. Its extent filters are held only in memory: the base gets
    /// empty filter GUIDs, so they are neither resolved nor stored through the base.
    /// </summary>
    private static readonly ILog logger = LogManager.GetLogger(typeof(GeoProjectConfiguration_Extended));

    private GeoExtentFilter mFilterForInterFaceOnly;
    private GeoExtentFilter mFilterInitForInterFaceOnly;

    //@brief Konstruktor (I.)
    internal GeoProjectConfiguration_Extended(GeoProject pGeoProject, String pGUID,
                                              GeoExtentFilter pExtFilter, GeoExtentFilter pExtFilterInit,
                                              GeoPrintProfile pGeoPrintProfile, GeoMapView pGeoMapView)
      : base(pGeoProject.mUserMgmt, pGeoProject.GUID,
              pGUID, "", "", "", pGeoPrintProfile.GUID,
              pGeoMapView == null ? "" : pGeoMapView.GUID)
    {
      if (logger.IsInfoEnabled) logger.Info("Start Constructor:GUID");
      // These filters exist only in this object; ExtFilter and ExtFilterInit below return them
      // instead of the empty base values.
      mFilterForInterFaceOnly = pExtFilter;
      mFilterInitForInterFaceOnly = pExtFilterInit;
      if (logger.IsInfoEnabled) logger.Info("Start Constructor:GUID");
    }



    //___________________________________________________________________________________________
    //
    //@brief Geo-ExtentFilter zum Projektmaximum im Filter-Assistent
    //
    public IGeoExtentFilter ExtFilter
    {
      get
      {
        if (mFilterForInterFaceOnly != null)
        {
          return mFilterForInterFaceOnly;
        }
        else
        {
          return null;
        }
      }
    }

    //___________________________________________________________________________________________
    //
    //@brief Geo-ExtentFilter zum Projektminimum im Filter-Assistent
    //
    public IGeoExtentFilter ExtFilterInit
    {
      get
      {
        if (mFilterInitForInterFaceOnly != null)
        {
          return mFilterInitForInterFaceOnly;
        }
        else
        {
          return null;
        }
      }
    }

   
  }
}
