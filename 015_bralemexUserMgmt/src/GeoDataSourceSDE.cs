/*
 * Models an SDE data source that belongs to a GeoUserMgmt and holds its server, instance,
 * database, dataset, username and password. One constructor creates a new source with a fresh GUID
 * and saves it at once. The other rebuilds a stored source and marks it Loaded without writing.
 * Each setter that changes a value sets State to Changed and calls DBWrite, so every edit is saved
 * on its own. DBWrite saves through the owner's GeoConnector and then copies the current values
 * into the Orig fields. DBValidate rejects a name that another data source already holds.
 */
using System;
using bralemex.UserMgmt;
using log4net;

namespace bralemex.UserMgmt
{
	public class GeoDataSourceSDE : GeoDataSource
	{
		/// <summary>
		/// Creates a new source. Only pUserMgmt and pName are checked, and a null or empty name
		/// both raise A_NULLREFERENCE. All connection fields start as empty strings until they are
		/// set through the properties.
		/// </summary>
		internal GeoDataSourceSDE(GeoUserMgmt pUserMgmt, string pName)
		{
            if (logger.IsInfoEnabled) logger.Info("Constructor:pName");
			if (pUserMgmt==null) throw new GeoException(GeoException.A_NULLREFERENCE, "GeoUserMgmt");
			if (pName==null) throw new GeoException(GeoException.A_NULLREFERENCE, "Name");
			if (pName.Equals("")) throw new GeoException(GeoException.A_NULLREFERENCE, "Name");

			// State is Initiated while mUserMgmt and the fields are filled, then Changed just
			// before DBWrite, which saves only when IsSaveNecessary is true. The Orig fields stay
			// empty until that save copies the current values into them.
			State=GeoObjectState.Initiated;
			mUserMgmt = pUserMgmt;
			strGUID = NewGUID();
			strName = pName;

			State=GeoObjectState.Changed;
			DBWrite();
            if (logger.IsInfoEnabled) logger.Info("Constructor:pName");
		}

		/// <summary>
		/// Rebuilds a stored source. Nothing apart from pUserMgmt is validated, and each current
		/// field is paired with its Orig copy so both start equal.
		/// </summary>
		internal GeoDataSourceSDE(GeoUserMgmt pUserMgmt, string pGUID, 
			string pName,
			string pServer, string pInstance, string pDatabase, string pUsername, string pPasswordEncoded, 
			string pDataset)
		{
            if (logger.IsInfoEnabled) logger.Info("Constructor:pGUID");
			if (pUserMgmt==null) throw new GeoException(GeoException.A_NULLREFERENCE, "GeoUserMgmt");

			State = GeoObjectState.Initiated;
			mUserMgmt = pUserMgmt;

			strGUID = pGUID;
			strName = pName;					strNameOrig = pName;
			strServer = pServer;				strServerOrig = pServer;
			strInstance = pInstance;			strInstanceOrig = pInstance;
			strDatabase = pDatabase;			strDatabaseOrig = pDatabase;
			strDataset = pDataset;				strDatasetOrig = pDataset;
			strUsername = pUsername;			strUsernameOrig = pUsername;
			strPasswordEncoded = pPasswordEncoded;	strPasswordEncodedOrig = pPasswordEncoded;
			// Only the encoded password is passed in, so the plain value is derived here to keep
			// Password and PasswordEncoded in agreement from the start.
			strPassword = DecodePassword(pPasswordEncoded);

			// State ends as Loaded and DBWrite is never called, so building a source from stored
			// data causes no save.
			State=GeoObjectState.Loaded;
            if (logger.IsInfoEnabled) logger.Info("Constructor:pGUID");
		}

        private static readonly ILog logger = LogManager.GetLogger(typeof(GeoDataSourceSDE));

        internal static string sqlServer = "SERVER";
		internal static string sqlInstance = "INSTANCE";
		internal static string sqlDatabase = "DATABASENAME";
		internal static string sqlDSUsername = "USERNAME";
		internal static string sqlDSPassword = "PWD";
		internal static string sqlDataSet = "DATASETNAME";


		#region Properties
		/// <summary>
		/// TypeProperty
		/// </summary>
		public override GeoDataSourceType DataSourceType
		{
			get { return GeoDataSourceType.SDE; }
		}

		/// <summary>
		/// Server-Property
		/// </summary>
		public string Server
		{
			get { return strServer; }
			set 
			{ 
				// Unlike the other connection properties, Server cannot be cleared: null or ""
				// throws DS_SERVER_REQUIRED instead of storing an empty string.
				if (value==null || value=="") throw new GeoException(GeoException.DS_SERVER_REQUIRED);
				// Assigning the current value does nothing, leaving State and the store untouched.
				// A different value is written through DBWrite at once.
				if (strServer!=value)
				{
					strServer = value;
					State = GeoObjectState.Changed;
					DBWrite();
				}
			}
		}
		private string strServer = "";

		/// <summary>
		/// Instance-Property
		/// </summary>
		public string Instance
		{
			get { return strInstance; }
			set 
			{ 
				// Null clears the instance to "" and saves only if it was not already empty.
				// Setting "" explicitly takes the else branch and has the same effect.
				if (value==null) 
				{
					if (!strInstance.Equals("")) 
					{
						strInstance = "";
						State = GeoObjectState.Changed;
						DBWrite();
					}
				}
				else if (strInstance!=value)
				{
					strInstance = value;
					State = GeoObjectState.Changed;
					DBWrite();
				}
			}
		}
		private string strInstance="";

		/// <summary>
		/// Database-Property
		/// </summary>
		public string Database
		{
			get { return strDatabase; }
			set 
			{ 
				// Follows the same null-as-empty rule as Instance; Username and Dataset follow it
				// too.
				if (value==null) 
				{
					if (!strDatabase.Equals("")) 
					{
						strDatabase = "";
						State = GeoObjectState.Changed;
						DBWrite();
					}
				}
				else if (strDatabase!=value)
				{
					strDatabase = value;
					State = GeoObjectState.Changed;
					DBWrite();
				}
			}
		}
		private string strDatabase = "";

		/// <summary>
		/// Username-Property
		/// </summary>
		public string Username
		{
			get { return strUsername; }
			set 
			{ 
				if (value==null) 
				{
					if (!strUsername.Equals("")) 
					{
						strUsername = "";
						State = GeoObjectState.Changed;
						DBWrite();
					}
				}
				else if (strUsername!=value)
				{
					strUsername = value;
					State = GeoObjectState.Changed;
					DBWrite();
				}
			}
		}
		private string strUsername = "";

		/// <summary>
		/// Password-Property
		/// </summary>
		public string Password
		{
			get { return strPassword; }
			set 
			{ 
				// Null clears both the plain and the encoded password. The encoded form becomes
				// EncodePassword(""), which is not necessarily an empty string.
				if (value==null) 
				{
					if (!strPassword.Equals("")) 
					{
						strPassword = "";
						strPasswordEncoded = EncodePassword("");
						State = GeoObjectState.Changed;
						DBWrite();
					}
				}
				else if (strPassword!=value)
				{
					// strPassword and strPasswordEncoded are updated together so that
					// PasswordEncoded, which has no setter, stays in step with Password.
					strPassword = value;
					strPasswordEncoded = EncodePassword(value);
					State = GeoObjectState.Changed;
					DBWrite();
				}
			}
		}
		private string strPassword = "";

		/// <summary>
		/// PasswordEncoded-Property
		/// </summary>
		public string PasswordEncoded
		{
			get { return strPasswordEncoded; }
		}
		private string strPasswordEncoded = "";

		/// <summary>
		/// Dataset-Property
		/// </summary>
		public string Dataset
		{
			get { return strDataset; }
			set 
			{ 
				if (value==null) 
				{
					if (!strDataset.Equals("")) 
					{
						strDataset = "";
						State = GeoObjectState.Changed;
						DBWrite();
					}
				}
				else if (strDataset!=value)
				{
					strDataset = value;
					State = GeoObjectState.Changed;
					DBWrite();
				}
			}
		}
		private string strDataset = "";

		/// <summary>
		/// Server-Property
		/// </summary>
		internal string ServerOrig
		{
			get { return strServerOrig; }
		}
		/// <summary>
		/// The Orig values hold what was last loaded or saved; only the loading constructor and
		/// DBWrite assign them.
		/// </summary>
		private string strServerOrig = "";

		/// <summary>
		/// Instance-Property
		/// </summary>
		internal string InstanceOrig
		{
			get { return strInstanceOrig; }
		}
		private string strInstanceOrig="";

		/// <summary>
		/// Database-Property
		/// </summary>
		internal string DatabaseOrig
		{
			get { return strDatabaseOrig; }
		}
		private string strDatabaseOrig = "";

		/// <summary>
		/// Username-Property
		/// </summary>
		internal string UsernameOrig
		{
			get { return strUsernameOrig; }
		}
		private string strUsernameOrig = "";

		/// <summary>
		/// Password-Property
		/// </summary>
		internal string PasswordEncodedOrig
		{
			get { return strPasswordEncodedOrig; }
		}
		private string strPasswordEncodedOrig = "";

		/// <summary>
		/// Dataset-Property
		/// </summary>
		internal string DatasetOrig
		{
			get { return strDatasetOrig; }
		}
		private string strDatasetOrig = "";

		#endregion Properties

		#region Internal-Funktionen

		internal override bool DBWrite()
		{
            if (logger.IsInfoEnabled) logger.Info("Start DBWrite");
			// When IsSaveNecessary is false, nothing is saved and the Orig snapshot is left as it
			// is, yet true is still returned.
			if (IsSaveNecessary)
			{
                if (logger.IsInfoEnabled) logger.Info("Start DBWrite.Save");
				// Save runs before the Orig fields are copied, so if it throws, the Orig values
				// and State keep their earlier contents.
				mUserMgmt.GeoConnector.Save(this);
				strNameOrig = strName;
				strServerOrig = strServer;
				strInstanceOrig = strInstance;
				strDatabaseOrig = strDatabase;
				strUsernameOrig = strUsername;
				strPasswordEncodedOrig = strPasswordEncoded;
				strDatasetOrig = strDataset;
				State = GeoObjectState.Saved;
                if (logger.IsInfoEnabled) logger.Info("End DBWrite.Save");
			}
            if (logger.IsInfoEnabled) logger.Info("End DBWrite");
			return true;
		}

		internal override bool DBValidate()
		{
            if (logger.IsInfoEnabled) logger.Info("Start DBValidate");
			bool bln = true;			
			//Schau nach, ob der Name schon in eine andere DataSource in der gleichen UserMgmt vorkommt
			GeoDataSource[] dsa = mUserMgmt.FindDataSources_Internal(strName, GeoDataSourceType.Unknown);
			for (int i = 0; i < dsa.Length; i++)
			{
				if (dsa[i].GUID!=GUID)
				{
					// With wildcards in strName, only a result whose Name equals strName exactly
					// counts as a duplicate; without wildcards every other result does. For
					// example, with the name "A*" a found source "AB" passes, while a found "A*"
					// throws DS_DUPLICATE_NAME_FOUND.
					if (ContainsWildCards(strName)) 
					{
						if (strName.Equals(dsa[i].Name)) throw new GeoException(GeoException.DS_DUPLICATE_NAME_FOUND, strName);
					}
					else throw new GeoException(GeoException.DS_DUPLICATE_NAME_FOUND, strName);
				}
			}

            if (logger.IsInfoEnabled) logger.Info("End DBValidate");
			// Always true, since a conflict is reported only through the exception.
			return bln;
		}
		#endregion Internal-Funktionen
	}
}
