/*
 * Represents a personal-geodatabase data source that stores a file path, an optional username,
 * password and dataset name along with the inherited name. A new instance needs a name and file,
 * gets a fresh GUID and is written immediately. A GUID-based instance is filled from stored
 * values, derives the plain password from the stored encoded one, and ends in the Loaded state.
 * Each setter that changes a value marks the object Changed and calls DBWrite, which saves it and
 * then copies every current value into its Orig field. DBValidate throws when another data source
 * already holds the same name.
 */
using System;
using log4net;

namespace bralemex.UserMgmt
{
	public class GeoDataSourcePGDB : GeoDataSource
	{
  private static readonly ILog logger = LogManager.GetLogger(typeof(GeoDataSourcePGDB));
  internal static string sqlFile = "FILENAME";
  internal static string sqlDSUsername = "USERNAME";
  internal static string sqlDSPassword = "PWD";
  internal static string sqlDataSet = "DATASETNAME";
  private string strFile = "";
  private string strUsername = "";
  /// <summary>
  /// The password is kept in two forms: the plain one returned by Password, and the one produced by
  /// EncodePassword, which PasswordEncoded and the Orig copy expose.
  /// </summary>
  private string strPasswordEncoded = "";
  private string strPassword = "";
  private string strDataset = "";
  private string strFileOrig = "";
  private string strUsernameOrig = "";
  private string strPasswordEncodedOrig = "";
  private string strDatasetOrig = "";
  /// <summary>
  /// Creates and saves a new source from a name and file; username, password and dataset start
  /// empty, and setting each one later causes its own write.
  /// </summary>
  internal GeoDataSourcePGDB(GeoUserMgmt pUserMgmt, string pName, string pFile) : base()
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
   // Create GUID
   this.State = GeoObject.GeoObjectState.Initiated;
   mUserMgmt = pUserMgmt;
   strGUID = GeoObject.NewGUID();
   strName = pName;
   strFile = pFile;
   this.State = GeoObject.GeoObjectState.Changed;
   DBWrite();
   if (logger.IsInfoEnabled)
   {
    logger.Info("Constructor:pName");
   }
  }
  internal GeoDataSourcePGDB(GeoUserMgmt pUserMgmt, string pGUID, string pName, string pFile, string pUsername, string pPasswordEncoded, string pDataset) : base()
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
   strDataset = pDataset;
   strDatasetOrig = pDataset;
   strUsername = pUsername;
   strUsernameOrig = pUsername;
   strPasswordEncoded = pPasswordEncoded;
   strPasswordEncodedOrig = pPasswordEncoded;
   // DecodePassword fills the plain password so the Password getter can return it directly; only
   // the encoded form has an Orig copy.
   strPassword = DecodePassword(pPasswordEncoded);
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
			get{ return GeoDataSourceType.PGDB;}
		}

		/// <summary>
		/// File that contains the data of this PGDB datasource
		/// </summary>
		public string File
		{
			set
			{
    if (value == null || value.Equals(""))
    {
     throw new GeoException(GeoException.DS_FILE_REQUIRED);
    }
    if (strFile != value)
    {
     // This class requires the .mdb extension, compared without regard to case, so "Parcels.MDB"
     // is accepted and "Parcels.gdb" throws.
     if (value.ToUpper().EndsWith(".MDB"))
     {
      strFile = value;
      this.State = GeoObject.GeoObjectState.Changed;
      DBWrite();
     }
     else
     {
      throw new GeoException(GeoException.DS_INVALID_FILS_PGDB);
     }
    }
			}
			get { return strFile; }
		}

		/// <summary>
		/// Username for Database Engine for this PGDB-Datasource
		/// </summary>
		public string Username
		{
			set
			{
    // Null is stored as an empty string and causes a write only when a username was set before;
    // assigning "" to an already empty field also does nothing.
    if (value == null)
    {
     if (!strUsername.Equals(""))
     {
      strUsername = "";
      this.State = GeoObject.GeoObjectState.Changed;
      DBWrite();
     }
    }
    else
    {
     if (strUsername != value)
     {
      strUsername = value;
      this.State = GeoObject.GeoObjectState.Changed;
      DBWrite();
     }
    }
			}
			get { return strUsername; }
		}

		/// <summary>
		/// Password for Username for Database Engine for this PGDB-Datasource,
		/// for getting the password we take DecodePassword
		/// </summary>
		public string Password
		{
			set
			{
    if (value == null)
    {
     // Clearing keeps both forms in step: the plain field becomes empty and the encoded field
     // takes EncodePassword("").
     if (!strPassword.Equals(""))
     {
      strPassword = "";
      strPasswordEncoded = EncodePassword("");
      this.State = GeoObject.GeoObjectState.Changed;
      DBWrite();
     }
    }
    else
    {
     // The comparison uses the plain password, so assigning the same text again neither re-encodes
     // it nor saves.
     if (strPassword != value)
     {
      strPassword = value;
      strPasswordEncoded = EncodePassword(value);
      this.State = GeoObject.GeoObjectState.Changed;
      DBWrite();
     }
    }
			}
			get { return strPassword; }
		}

		/// <summary>
		/// Encodes the Password using the method
		/// implemented in EncodePassword
		/// </summary>
		public string PasswordEncoded
		{
			get { return strPasswordEncoded; }
		}

		/// <summary>
		/// Dataset-Name (with Dataset folder) for this GDB-Datasource
		/// </summary>
		public string Dataset
		{
			set
			{
    // Same rule as Username: null means empty, and a write happens only when the stored dataset
    // name really changes.
    if (value == null)
    {
     if (!strDataset.Equals(""))
     {
      strDataset = "";
      this.State = GeoObject.GeoObjectState.Changed;
      DBWrite();
     }
    }
    else
    {
     if (strDataset != value)
     {
      strDataset = value;
      this.State = GeoObject.GeoObjectState.Changed;
      DBWrite();
     }
    }
			}
			get { return strDataset; }
		}

		//internal Properties
		internal string FileOrig
		{
			get { return strFileOrig; }
		}
		internal string UsernameOrig
		{
			get { return strUsernameOrig; }
		}
		internal string PasswordEncodedOrig
		{
			get { return strPasswordEncodedOrig; }
		}
		internal string DatasetOrig
		{
			get { return strDatasetOrig; }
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
				// The Orig fields are overwritten only after Save returns; if it throws, they and
				// State keep their previous values.
				mUserMgmt.GeoConnector.Save(this);
				strNameOrig = strName;
				strFileOrig = strFile;
    strUsernameOrig = strUsername;
    strPasswordEncodedOrig = strPasswordEncoded;
    strDatasetOrig = strDataset;
				this.State = GeoObject.GeoObjectState.Saved;
				if (logger.IsInfoEnabled)
				{
					logger.Info("End DBWrite.Save");
				}
			}
			// Always returns true; problems surface as exceptions from Save.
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
			// Each other source (different GUID) found for this name is a conflict when the name
			// has no wildcards; with wildcards, only an exact equal name throws. For example, a
			// second source also named Parcels makes the call throw.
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
