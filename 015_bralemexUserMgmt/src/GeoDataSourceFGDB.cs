/*
 * Represents a file-geodatabase data source whose persisted fields are the inherited name and a
 * file path that must end in .gdb. A new instance built from a name and file gets a fresh GUID and
 * is written at once through DBWrite. An instance built from a GUID takes stored values as they
 * are and ends in the Loaded state without writing. Each setter that changes a value sets State to
 * Changed and calls DBWrite, which saves through the connector and then copies the current values
 * into the Orig fields.
 */
using System;
using log4net;

namespace bralemex.UserMgmt
{
	public class GeoDataSourceFGDB : GeoDataSource
	{
  private static readonly ILog logger = LogManager.GetLogger(typeof(GeoDataSourceFGDB));
  internal static string sqlFile = "FILENAME";
  /// <summary>
  /// Current file path and the last saved value; the two differ only between a change and a
  /// successful save.
  /// </summary>
  private string strFile = "";
  private string strFileOrig = "";
  internal GeoDataSourceFGDB(GeoUserMgmt pUserMgmt, string pName, string pFile) : base()
  {
   if (logger.IsInfoEnabled)
   {
    logger.Info("Constructor:pName");
   }
   if (pUserMgmt == null)
   {
    throw new GeoException(GeoException.A_NULLREFERENCE, "GeoUserMgmt");
   }
   if (pName == null)
   {
    throw new GeoException(GeoException.A_NULLREFERENCE, "Name");
   }
   if (pName.Equals(""))
   {
    throw new GeoException(GeoException.A_NULLREFERENCE, "Name");
   }
   if (pFile == null)
   {
    throw new GeoException(GeoException.A_NULLREFERENCE, "File");
   }
   if (pFile.Equals(""))
   {
    throw new GeoException(GeoException.A_NULLREFERENCE, "File");
   }
   // The check ignores case, so "D:\Data\Roads.GDB" passes while "Roads.gdb.zip" is rejected.
   if (!pFile.ToUpper().EndsWith(".GDB"))
   {
    throw new GeoException(GeoException.DS_INVALID_FILS_FGDB);
   }
   // Create GUID
   this.State = GeoObject.GeoObjectState.Initiated;
   mUserMgmt = pUserMgmt;
   strGUID = GeoObject.NewGUID();
   strName = pName;
   strFile = pFile;
   // State is Changed when DBWrite runs, so the brand-new record is saved at once.
   this.State = GeoObject.GeoObjectState.Changed;
   DBWrite();
   if (logger.IsInfoEnabled)
   {
    logger.Info("Constructor:pName");
   }
  }
  /// <summary>
  /// Rebuilds an instance from stored values: current and Orig fields get the same values, only the
  /// management object is checked, and nothing is written.
  /// </summary>
  internal GeoDataSourceFGDB(GeoUserMgmt pUserMgmt, string pGUID, string pName, string pFile) : base()
  {
   if (logger.IsInfoEnabled)
   {
    logger.Info("Constructor:pGUID");
   }
   // GUID must be not null (checked in GeoConnector
   if (pUserMgmt == null)
   {
    throw new GeoException(GeoException.A_NULLREFERENCE, "GeoUserMgmt");
   }
   this.State = GeoObject.GeoObjectState.Initiated;
   mUserMgmt = pUserMgmt;
   strGUID = pGUID;
   strName = pName;
   strNameOrig = pName;
   strFile = pFile;
   strFileOrig = pFile;
   this.State = GeoObject.GeoObjectState.Loaded;
   if (logger.IsInfoEnabled)
   {
    logger.Info("Constructor:pGUID");
   }
  }
		/// <summary>
		/// The Type of this GeoDataSource (see pages of enumeration
		/// for details about the types
		/// </summary>
		public override GeoDataSourceType DataSourceType
		{
			get{ return GeoDataSourceType.FGDB;}
		}

		/// <summary>
		/// File that contains the data of this FGDB datasource
		/// </summary>
		public string File
		{
			set
			{
    if (value == null || value.Equals(""))
    {
     throw new GeoException(GeoException.DS_FILE_REQUIRED);
    }
    // Assigning the same path does nothing and saves nothing; a different path must end in .gdb in
    // any case, or the call throws and the field keeps its old value.
    if (strFile != value)
    {
     if (value.ToUpper().EndsWith(".GDB"))
     {
      strFile = value;
      this.State = GeoObject.GeoObjectState.Changed;
      DBWrite();
     }
     else
     {
      throw new GeoException(GeoException.DS_INVALID_FILS_FGDB);
     }
    }
			}
			get { return strFile; }
		}
		internal string FileOrig
		{
			get { return strFileOrig; }
		}

		// Eigene Methoden
		/// <summary>
		/// internal procedure for saving values to database
		/// </summary>
		/// <returns></returns>
		internal override bool DBWrite()
		{
			if (logger.IsInfoEnabled)
			{
				logger.Info("Start DBWrite");
			}
			if (IsSaveNecessary)
			{
				if (logger.IsInfoEnabled)
				{
					logger.Info("Start DBWrite.Save");
				}
				// If Save throws, the Orig fields and State keep their earlier values while
				// strName or strFile already hold the new one.
				mUserMgmt.GeoConnector.Save(this);
				strNameOrig = strName;
				strFileOrig = strFile;
				this.State = GeoObject.GeoObjectState.Saved;
				if (logger.IsInfoEnabled)
				{
					logger.Info("End DBWrite.Save");
				}
			}
			if (logger.IsInfoEnabled)
			{
				logger.Info("End DBWrite");
			}
			// Returns true whether or not a save was needed; failures surface only as exceptions.
			return true;
		}

		/// <summary>
		/// internal procedure for validating database
		/// </summary>
		/// <returns>true</returns>
		internal override bool DBValidate()
		{
			if (logger.IsInfoEnabled)
			{
				logger.Info("Start DBValidate");
			}
			bool bReturn = true;
			// duplicate name ...
			GeoDataSource[] lst = mUserMgmt.FindDataSources_Internal(strName, GeoDataSourceType.Unknown);
			// Each source found with a different GUID is a conflict when the name has no
			// wildcards; with wildcards only an exact name match conflicts. For example, if this
			// source is named Roads and another source named Roads is found, the call throws.
			for (int i = 0; i < lst.Length; i++)
			{
				if (lst[i].GUID != this.GUID)
				{
					if (ContainsWildCards(strName))
					{
						// if other datasource is the same as (or more special) as this one
						if (strName.Equals(lst[i].Name))
						{
							throw new GeoException(GeoException.DS_DUPLICATE_NAME_FOUND, strName);
						}
					}
					else
					{
						throw new GeoException(GeoException.DS_DUPLICATE_NAME_FOUND, strName);
					}
				}
			}
			if (logger.IsInfoEnabled)
			{
				logger.Info("End DBValidate");
			}
			// Reached only when no conflict was found, so the result is always true.
			return bReturn;
		}
	}
}
