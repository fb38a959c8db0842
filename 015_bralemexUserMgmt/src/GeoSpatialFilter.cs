/*
 * Keeps a named spatial filter's feature query, spatial relation, data source and feature class in
 * memory. The first constructor creates a filter with a new GUID and runs DBWrite at once. The
 * second takes an existing GUID and name. Each setter that receives a different value sets State
 * to Changed and calls DBWrite. When IsSaveNecessary holds, DBWrite copies the name into
 * strNameOrig and sets State to Saved. DBValidate checks that the name is not used by another
 * filter. Delete wraps Delete_Internal in a CheckDBConnection/CloseDBConnection pair.
 */
using System;
using System.Collections.Generic;

using log4net;

namespace bralemex.UserMgmt
{
  /// <summary>
  /// Klasse für Darstellungsfilter auf einer einzelnen Objektklasse
  /// </summary>
  internal class GeoSpatialFilter : GeoFilter
  {
    private static readonly ILog logger = LogManager.GetLogger(typeof(GeoSpatialFilter));

    #region Membervariablen

    // Alle Membervariablen arbeiten mit Objekt-Namen
    private String strFeatureQuery;
    private GeoSpatialFilterRelation mRelation;
    private GeoDataSource mDataSource;
    private GeoFeatureClass mFeatureClass;

    #endregion

    #region Konstruktoren

    /// <summary>
    /// Konstruktor (I.)
    /// </summary>	
    /// @param pUserMgmt das verwendete Usermanagement
    /// @param pName Name des im Contructor zu erzeugenden GeoSpatial Filter
    /// @return ---
    internal GeoSpatialFilter(GeoUserMgmt pUserMgmt, String pName)
    {
      if (logger.IsInfoEnabled) logger.Info("Constructor:GeoUerMgmt");
      if (pUserMgmt == null)
      {
				throw new GeoException(GeoException.A_NULLREFERENCE, "GeoUserMgmt");
      }
      if (pName == null)
      {
				throw new GeoException(GeoException.A_NULLREFERENCE, "GeoSpatial-Filter-Name");
      }
      // A null name was rejected one check earlier, so Equals here cannot throw; both the null and
      // the empty name raise the same A_NULLREFERENCE error.
      if (pName.Equals(""))
      {
				throw new GeoException(GeoException.A_NULLREFERENCE, "GeoSpatial-Filter-Name");
      }
      State = GeoObjectState.Initiated;
      mUserMgmt = pUserMgmt;
      strGUID = NewGUID();
      strName = pName;
      // State moves from Initiated to Changed right before DBWrite, so the new filter counts as a
      // pending change when DBWrite tests IsSaveNecessary.
      State = GeoObjectState.Changed;
      DBWrite();
      if (logger.IsInfoEnabled) logger.Info("Constructor:GeoUerMgmt");
    }

    /// <summary>
    /// Konstruktor (II.)
    /// </summary>
    /// @param pUserMgmt das verwendete Usermanagement
    /// @param pGUID GUID des Spatial Filter
    /// @param pName Name des Spatial Filter
    internal GeoSpatialFilter(GeoUserMgmt pUserMgmt, String pGUID, String pName)
    {
      if (logger.IsInfoEnabled) logger.Info("Constructor:GeoUerMgmt");
      if (pUserMgmt == null)
      {
				throw new GeoException(GeoException.A_NULLREFERENCE, "GeoUserMgmt");
      }
      if (pName.Equals(""))
      {
				throw new GeoException(GeoException.A_NULLREFERENCE, "GeoSpatial-Filter-Name");
      }

      State = GeoObjectState.Initiated;
      mUserMgmt = pUserMgmt;
      strGUID = pGUID;
      strName = pName;
      // strNameOrig starts equal to strName, so the name given here is treated as the last stored
      // name.
      strNameOrig = pName;
      State = GeoObjectState.Changed;
      if (logger.IsInfoEnabled) logger.Info("Constructor:GeoUerMgmt");
    }

#endregion

    #region get/set-Methoden

    public override GeoFilterType FilterType
    {
      get { return GeoFilterType.SpatialFilter; }
    }

    /// <summary>
    /// Read/Write-property FeatureQuery
    /// </summary>
    public String FeatureQuery
    {
      get { return strFeatureQuery; }
      set
      {
        // Equals is called on the incoming value, so setting null throws a NullReferenceException.
        // strFeatureQuery starts as null, so the first non-null value always differs and triggers
        // DBWrite.
        if (!value.Equals(strFeatureQuery))
        {
          strFeatureQuery = value;
          State = GeoObjectState.Changed;
          DBWrite();
        }
      }
    }

    /// <summary>
    /// Read/Write-Property SpatialRelation
    /// </summary>
    public GeoSpatialFilterRelation SpatialRelation
    {
      get { return mRelation; }
      set
      {
        if (value != mRelation)
        {
          mRelation = value;
          State = GeoObjectState.Changed;
          DBWrite();
        }
      }
    }

    /// <summary>
    /// Read/Write-Property DataSource
    /// </summary>
    public GeoDataSource DataSource
    {
      get { return mDataSource; }
      set
      {
        // If the value equals the current one, State and DBWrite are left alone, so repeating an
        // assignment costs nothing.
        if (mDataSource != value)
        {
          mDataSource = value;
          State = GeoObjectState.Changed;
          DBWrite();
        }
      }
    }
    /// <summary>
    /// Read/Write-Property FeatureClass
    /// </summary>
    public GeoFeatureClass FeatureClass
    {
      get { return mFeatureClass; }
      set
      {
        if (mFeatureClass != value)
        {
          mFeatureClass = value;
          State = GeoObjectState.Changed;
          DBWrite();
        }
      }
    }
    #endregion

    #region public-Methoden

    /// <summary>
    /// Interne Speicherfunktion
    /// </summary>
    /// @return true
    internal override Boolean DBWrite()
    {
      if (logger.IsInfoEnabled) logger.Info("Start DBWrite");
      if (IsSaveNecessary)
      {
        if (logger.IsInfoEnabled) logger.Info("Start DBWrite.Save");
        // strNameOrig is updated only inside this branch, so it tracks the name as of the last
        // DBWrite that found a save necessary.
        strNameOrig = strName;
        State = GeoObjectState.Saved;
        if (logger.IsInfoEnabled) logger.Info("End DBWrite.Save");
      }

      if (logger.IsInfoEnabled) logger.Info("End DBWrite");
      return true;
    }


    /// <summary>
    /// Interne Validierungsfunktion 
    /// </summary>
    /// @return true wenn erfolgreich validiert wurde
    internal Boolean DBValidate()
    {
      if (logger.IsInfoEnabled) logger.Info("Start DBValidate");
      Boolean bValid = true;

      // The lookup goes through GeoConnector by name, and the returned dictionary is keyed by
      // GUID.
      IDictionary<String, GeoFilter> geoMF = mUserMgmt.GeoConnector.FindGeoFilter(strName);
      if (geoMF.Count > 0)
      {
        var pGeoMFList = geoMF.GetEnumerator();
        while (pGeoMFList.MoveNext())
        {
          // Any match whose key is not this filter's GUID is a duplicate. For example, with keys
          // G1 (this filter) and G2 both named "A", G2 triggers F_DUPLICATE_NAME_FOUND. A match on
          // this filter alone passes.
          if (pGeoMFList.Current.Key != this.GUID)
            throw new GeoException(GeoException.F_DUPLICATE_NAME_FOUND, strName);
        }
      }
      if (logger.IsInfoEnabled) logger.Info("End DBValidate");
      return bValid;
    }


    /// <summary>
    /// Löscht ein Objekt aus der Datenbank. 
    /// </summary>
    public override void Delete()
    {
      if (logger.IsInfoEnabled) logger.Info("Start Delete");
      try
      {
        mUserMgmt.CheckDBConnection();
        Delete_Internal();
      }
      finally
      {
        // Runs even if Delete_Internal throws, so every CheckDBConnection here is paired with a
        // CloseDBConnection.
        mUserMgmt.CloseDBConnection();
      }
      if (logger.IsInfoEnabled) logger.Info("End Delete");
    }


    /// <summary>
    /// Löscht ein Objekt aus der Datenbank. 
    /// </summary>
    internal override void Delete_Internal()
    {
      if (logger.IsInfoEnabled) logger.Info("Start Delete_Internal");
      // State is set to Deleted before the connector call. If GeoConnector.Delete throws, the
      // object still stays marked Deleted.
      State = GeoObjectState.Deleted;

      mUserMgmt.GeoConnector.Delete(this);
      if (logger.IsInfoEnabled) logger.Info("End Delete_Internal");
    }

    #endregion
  }
}
