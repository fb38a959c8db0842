using System;

using System.Diagnostics;
using log4net;

namespace bralemex.UserMgmt
{
  /// <summary>
  /// Klasse zum Speichern eines QueryFilters
  /// </summary>
  public class GeoQueryFilter : GeoFilter, IGeoQueryFilter
  {
    private static readonly ILog logger = LogManager.GetLogger(typeof(GeoQueryFilter));
    
    #region Konstante
    // Spaltennamen
    internal static String sqlMinX = "MINX";
    /// <summary>
    /// Column names for the extent and the where clause in the filter table.
    /// </summary>
    internal static String sqlMaxX = "MAXX";
    internal static String sqlMinY = "MINY";
    internal static String sqlMaxY = "MAXY";
    internal static String sqlWhereClause = "WHEREFILTER";

    #endregion

    #region Membervariablen

    // Alle Membervariablen arbeiten mit Objekt-Namen
    private String strWhereClause = "";

    /// <summary>
    /// The extent defaults to all zeros until SetExtent or the single setters are called.
    /// </summary>
    private Double dblMinX = 0;
    private Double dblMinY = 0;
    private Double dblMaxX = 0;
    private Double dblMaxY = 0;

    // Originalwerte der Datenbank
    internal String strWhereClauseOrig = "";

    private Double dblMinXOrig = 0;
    private Double dblMinYOrig = 0;
    private Double dblMaxXOrig = 0;
    private Double dblMaxYOrig = 0;

#endregion

    #region Konstruktoren

    /// <summary>
    /// Konstruktor (I.)
    /// </summary>	
    /// @param pUserMgmt das verwendete Usermanagement
    /// @param pName Name des im Contructor zu erzeugenden Filters
    /// @return ---
    internal GeoQueryFilter(GeoUserMgmt pUserMgmt, String pName)
    {
      if (logger.IsInfoEnabled) logger.Info("Constructor:GeoUerMgmt");
      // A null name and an empty name both throw, so every new query filter has a non-empty name
      // before the first save.
      if (pUserMgmt == null)
      {
				throw new GeoException(GeoException.A_NULLREFERENCE, "GeoUserMgmt");
      }
      if (pName == null)
      {
				throw new GeoException(GeoException.A_NULLREFERENCE, "Queryfilter-Name");
      }
      if (pName.Equals(""))
      {
				throw new GeoException(GeoException.A_NULLREFERENCE, "Queryfilter-Name");
      }
      State = GeoObjectState.Initiated;
      mUserMgmt = pUserMgmt;
      strName = pName;
      strGUID = NewGUID();
      State = GeoObjectState.Changed;
      DBWrite();
      if (logger.IsInfoEnabled) logger.Info("Constructor:GeoUerMgmt");
    }

    /// <summary>
    /// Konstruktor (II.) für aus der Datenbank geladene Filter
    /// </summary>	
    /// @param pUserMgmt das verwendete Usermanagement
    /// @param pName Name des Filters
    /// @return ---
    internal GeoQueryFilter(GeoUserMgmt pUserMgmt, String pGUID, String pName, String pWhereClause,
                            Double pMinX, Double pMaxX, Double pMinY, Double pMaxY)
    {
      if (logger.IsInfoEnabled) logger.Info("Constructor:GeoUerMgmt");
      if (pUserMgmt == null)
      {
				throw new GeoException(GeoException.A_NULLREFERENCE, "GeoUserMgmt");
      }
      // Objects loaded from the database are not checked for a null name; pName.Equals throws a
      // NullReferenceException in that case.
      if (pName.Equals(""))
      {
				throw new GeoException(GeoException.A_NULLREFERENCE, "Queryfilter-Name");
      }
      State = GeoObjectState.Initiated;
      mUserMgmt = pUserMgmt;
      strName = pName;
      strNameOrig = pName;
      strWhereClause = pWhereClause;
      strWhereClauseOrig = pWhereClause;
      strGUID = pGUID;
      dblMaxX = pMaxX;
      dblMinX = pMinX;
      dblMaxY = pMaxY;
      dblMinY = pMinY;
      dblMaxXOrig = pMaxX;
      dblMinXOrig = pMinX;
      dblMaxYOrig = pMaxY;
      dblMinYOrig = pMinY;

      // Loaded, with current values equal to the Orig values, so no write happens until something
      // changes.
      State = GeoObjectState.Loaded;
      if (logger.IsInfoEnabled) logger.Info("Constructor:GeoUerMgmt");
    }

    #endregion

    #region getter und setter
    public override GeoFilterType FilterType
    {
      get { return GeoFilterType.QueryFilter; }
    }

    /// <summary>
    /// Property WhereClause
    /// </summary>
    public String WhereClause
    {
      get { return strWhereClause; }
      set
      {
        // Null is stored as an empty string, so strWhereClause is never null after the setter has
        // run.
        if (value == null)
        {
          value = "";
        }
        if (!value.Equals(strWhereClause))
        {
          strWhereClause = value;
          State = GeoObjectState.Changed;
          DBWrite();
        }

      }
    }

    ///Interne Funktion liefert WhereClause des Objektes bei der letzten Speicherung in die Datenbank
    ///
    internal String WhereClauseOrig
    {
      get { return strWhereClauseOrig; }
    }


    /// <summary>
    /// Property MinX
    /// </summary>
    public Double MinX
    {
      get { return dblMinX; }
      set
      {
        // Each coordinate setter saves on its own. SetExtent therefore can cause up to four
        // separate writes.
        if (dblMinX != value)
        {
          dblMinX = value;
          State = GeoObjectState.Changed;
          DBWrite();
        }

      }
    }

    /// <summary>
    /// Property MinY
    /// </summary>
    public Double MinY
    {
      get { return dblMinY; }
      set
      {
        if (dblMinY != value)
        {
          dblMinY = value;
          State = GeoObjectState.Changed;
          DBWrite();
        }
      }
    }

    /// <summary>
    /// Property MaxX
    /// </summary>
    public Double MaxX
    {
      get { return dblMaxX; }
      set
      {
        if (dblMaxX != value)
        {
          dblMaxX = value;
          State = GeoObjectState.Changed;
          DBWrite();
        }
      }
    }

    /// <summary>
    /// Property MaxY
    /// </summary>
    public Double MaxY
    {
      get { return dblMaxY; }
      set
      {
        if (dblMaxY != value)
        {
          dblMaxY = value;
          State = GeoObjectState.Changed;
          DBWrite();
        }
      }
    }


    ///Interne Funktion liefert MinX des Objektes bei der letzten Speicherung in die Datenbank
    ///
    internal Double MinXOrig
    {
      get { return dblMinXOrig; }
    }

    ///Interne Funktion liefert MinY des Objektes bei der letzten Speicherung in die Datenbank
    ///
    internal Double MinYOrig
    {
      get { return dblMinYOrig; }
    }

    ///Interne Funktion liefert MaxX des Objektes bei der letzten Speicherung in die Datenbank
    ///
    internal Double MaxXOrig
    {
      get { return dblMaxXOrig; }
    }

    ///Interne Funktion liefert MaxY des Objektes bei der letzten Speicherung in die Datenbank
    ///
    internal Double MaxYOrig
    {
      get { return dblMaxYOrig; }
    }
    #endregion
    #region public Fuktionen

    /// <summary>
    /// Setzt maximale Extent Box in die geometrischen Attribute
    /// 
    /// @param MinX Minimalwert in x-Coordinaten des zu setzenden Extents
    /// @param MinY Minimalwert in y-Coordinaten des zu setzenden Extents
    /// @param MaxX Maximalwert in x-Coordinaten des zu setzenden Extents
    /// @param MaxY Maximalwert in y-Coordinaten des zu setzenden Extents
    /// 
    /// @return ---
    /// </summary>
    public void SetExtent(double MinX, double MinY, double MaxX, double MaxY)
    {
      if (logger.IsInfoEnabled) logger.Info("Start SetExtent");
      // The properties are set one at a time, each with its own DBWrite. If a later save throws,
      // the coordinates set before it stay saved, so the stored extent is partly updated.
      this.MinX = MinX;
      this.MaxX = MaxX;
      this.MinY = MinY;
      this.MaxY = MaxY;
      if (logger.IsInfoEnabled) logger.Info("End SetExtent");
    }

    /// <summary>
    /// Interne Speicherfunktion
    /// </summary>
    /// @return true wenn erfolgreich gespeichert 
    /// 
    internal override Boolean DBWrite()
    {
      if (logger.IsInfoEnabled) logger.Info("Start DBWrite");
      if (IsSaveNecessary)
      {
        if (logger.IsInfoEnabled) logger.Info("Start DBWrite.Save");
        mUserMgmt.GeoConnector.Save(this);
        strWhereClauseOrig = strWhereClause;
        strNameOrig = strName;
        dblMaxXOrig = dblMaxX;
        dblMaxYOrig = dblMaxY;
        dblMinXOrig = dblMinX;
        dblMinYOrig = dblMinY;

        // Unlike the project configuration, a query filter moves to Saved after a successful
        // write.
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
    /// 
    internal Boolean DBValidate()
    {
      if (logger.IsInfoEnabled) logger.Info("Start DBValidate");
      Boolean bValid = true;

      // Searches all filters under this name. Any match with a different GUID counts as a
      // duplicate.
      GeoFilter[] geoMF = mUserMgmt.FindFilters_Internal(strName, 0);

      for (int iCount = 0; iCount < geoMF.Length; iCount++)
      {
        if (!geoMF[iCount].GUID.Equals(GUID)) // noch nicht vorhanden
        {
          // find GUID not the same the name has to be different
          // Wildcard?
          if (ContainsWildCards(strName)) // ja
          {
            // identical with different GUID
            if (strName.Equals(geoMF[iCount].Name))
              throw new GeoException(GeoException.F_DUPLICATE_NAME_FOUND, strName);
          }
          else
            throw new GeoException(GeoException.F_DUPLICATE_NAME_FOUND, strName);
        }
      }
      if (logger.IsInfoEnabled) logger.Info("End DBValidate");
      return bValid;
    }

    /// <summary>
    /// Löscht ein Objekt aus der Datenbank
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
    /// Löscht ein Objekt aus der Datenbank
    /// </summary>
    internal override void Delete_Internal()
    {
      if (logger.IsInfoEnabled) logger.Info("Start Delete");

      // Konsistenz: LayerPermissions
      if (logger.IsDebugEnabled) logger.Debug("Start Check for Consistency - LayerPermission");
      // The delete is refused while layer permissions, groups or map permissions still reference
      // this filter. Each check throws with the count and the first referencing object, and the
      // state is only set to Deleted after all checks pass.
      GeoLayerPermission[] geoLP = mUserMgmt.FindLayerPermissions_Internal(strGUID, true);
      if (geoLP.Length != 0)
      {
        throw new GeoException(GeoException.F_DELETE_CONSISTENCY_ERROR_LP,
                                  Convert.ToString(geoLP.Length), DisplayName(true), geoLP[0].GUID);

      }
      if (logger.IsDebugEnabled) logger.Debug("End Check for Consistency - LayerPermission");

      // Konsistenz: Gruppen
      if (logger.IsDebugEnabled) logger.Debug("Start Check for Consistency - Group");
      GeoGroup[] geoG = mUserMgmt.FindGroups_Internal("", "", "", "", GUID, false);

      if (geoG.Length != 0)
      {
        throw new GeoException(GeoException.F_DELETE_CONSISTENCY_ERROR_G,
                                  Convert.ToString(geoG.Length), geoG[0].DisplayName(true), geoG[0].GUID);

      }
      if (logger.IsDebugEnabled) logger.Debug("End Check for Consistency - Group");

      // Konsistenz: MapPermissions
      if (logger.IsDebugEnabled) logger.Debug("Start Check for Consistency - MapPermission");
      GeoMapPermission[] geoMP = mUserMgmt.FindMapPermissions_Internal(this, true);
      if (geoMP.Length != 0)
      {
        throw new GeoException(GeoException.F_DELETE_CONSISTENCY_ERROR_MP,
                                  Convert.ToString(geoMP.Length), geoMP[0].DisplayName(true), geoMP[0].GUID);

      }
      if (logger.IsDebugEnabled) logger.Debug("End Check for Consistency - MapPermission");
      
      State = GeoObjectState.Deleted;
      mUserMgmt.GeoConnector.Delete(this);
      if (logger.IsInfoEnabled) logger.Info("End Delete");
    }

    /// <summary>
    /// Validiert die WhereClause des Filters.
    /// 
    /// Die WhereClause muss folgende Bedingungen erfüllen:
    ///   - nicht maskierte Zeichen "'" müssen paarweise auftreten
    ///   - doppelte Anführungszeichen ausserhalb von "'" sind nicht zulässig
    /// 
    /// @return true if Syntax is ok
    /// </summary>
    public Boolean CheckSQLSyntax()
    {
      return CheckSQLSyntax(strWhereClause);
    }

    /// <summary>
    /// Validiert einen QueryString.
    /// 
    /// Der QueryString muss folgende Bedingungen erfüllen:
    ///   - nicht maskierte Zeichen "'" müssen paarweise auftreten
    ///   - doppelte Anführungszeichen ausserhalb von "'" sind nicht zulässig
    /// 
    /// @param strWhereClause
    /// 
    /// @return true if Syntax is ok
    /// </summary>
    public static Boolean CheckSQLSyntax(String strWhereClause)
    {
      return CheckSQLSyntax(ref strWhereClause);
    }

    /// <summary>
    /// Validiert einen QueryString.
    /// 
    /// Kommt ein doppeltes Anführungszeichen vor dem ersten einfachen, werden
    /// einfache Anführungszeichen maskiert und doppelte durch einfache ersetzt.
    /// Danach muss der QueryString folgende Bedingungen erfüllen:
    ///   - nicht maskierte Zeichen "'" müssen paarweise auftreten
    ///   - doppelte Anführungszeichen ausserhalb von "'" sind nicht zulässig
    /// 
    /// @param strWhereClause
    /// 
    /// @return true if Syntax is ok
    /// </summary>
    public static Boolean CheckSQLSyntax(ref String strWhereClause)
    {
      if (logger.IsDebugEnabled) logger.Debug("Start ValidateWhereClause");
      // Ersetzen angebrachter Anführungsstrich
      int iCCpos = strWhereClause.IndexOf("'");  // Einzelnes Anführungszeichen
      int iCPos = strWhereClause.IndexOf("\"");  // Doppeltes Anführungszeichen

      // Rule: a double quote that appears before any single quote, or with no single quote at all,
      // switches to double-quote mode. Example: "a" = 'b''s' becomes 'a' = \'b\'\'s\'.
      if ((iCCpos >= 0) && ((iCPos >= 0) && (iCPos < iCCpos)) ||
           ((iCPos >= 0) && (iCCpos < 0)))
      {
        // Doppeltes Anführungszeichen kommt zuerst, => MS-SQL => so behandeln wie unten angegen
        strWhereClause = strWhereClause.Replace("'", "\\'");
        strWhereClause = strWhereClause.Replace("\"", "'");
      }

      Boolean bQuote = false;
      Boolean bValid = true;

      for (int iCount = 0; iCount < strWhereClause.Length; iCount++)
      {
        if (strWhereClause.Substring(iCount, 1).Equals("'"))
        {
          // A single quote preceded by a backslash is skipped and does not open or close a quoted
          // section. For example, 'it\'s' counts as one pair.
          if ((iCount <= 0) || (!strWhereClause.Substring(iCount - 1, 1).Equals("\\")))
          {
            // Jetzt erst zählen
            if (!bQuote)
            {
              bQuote = true;
            }
            else
            {
              // Both branches reset bQuote, so a closing quote at the end of the string behaves
              // like any other.
              if (strWhereClause.Length > (iCount + 1))
              {
                bQuote = false;
              }
              else
                bQuote = false;
            }
          }
        }
        else
        {
          // A double quote outside a single-quoted section makes the clause invalid. Inside quotes
          // it is accepted.
          if (strWhereClause.Substring(iCount, 1).Equals("\""))
          {
            if (!bQuote)
            {
              bValid = false;
            }
          }
        }
      }

      if (bValid == false)
      {
        return false;
      }

      // A quote that is still open at the end makes the clause invalid, for example name = 'abc.
      if (bQuote)
      {
        return false;
      }
      if (logger.IsDebugEnabled) logger.Debug("End ValidateWhereClause:" + strWhereClause);
      return true;
    }

    #endregion
  }

}
