/*
 * Models a shape-file data source that belongs to a GeoUserMgmt, identified by a name and a file
 * path. The first constructor validates its inputs, assigns a new GUID and saves at once. The
 * second rebuilds a stored source as Loaded without saving. Path edits are written immediately
 * through DBWrite, which saves via GeoConnector and then refreshes the Orig snapshot. DBValidate
 * checks the name against other data sources with the same rule as GeoDataSourceSDE.
 */
using System;
using bralemex.UserMgmt;
using log4net;

namespace bralemex.UserMgmt
{
	public class GeoDataSourceShape : GeoDataSource
	{
		internal GeoDataSourceShape(GeoUserMgmt pUserMgmt, string pName, string pPath)
		{
            if (logger.IsInfoEnabled) logger.Info("Constructor:pName");
			if (pUserMgmt==null) throw new GeoException(GeoException.A_NULLREFERENCE, "GeoUserMgmt");
			if (pName==null) throw new GeoException(GeoException.A_NULLREFERENCE, "Name");
			if (pName.Equals("")) throw new GeoException(GeoException.A_NULLREFERENCE, "Name");
			// A null or empty path raises A_NULLREFERENCE here, while the Path setter raises
			// DS_PATH_REQUIRED for the same input. The setter's .GDB check is not applied here.
			if (pPath==null) throw new GeoException(GeoException.A_NULLREFERENCE, "Pfad");
			if (pPath.Equals("")) throw new GeoException(GeoException.A_NULLREFERENCE, "Pfad");

			State=GeoObjectState.Initiated;
			mUserMgmt = pUserMgmt;
			strGUID = NewGUID();
			strName = pName;
			strPath = pPath;

			State=GeoObjectState.Changed;
			DBWrite();
            if (logger.IsInfoEnabled) logger.Info("Constructor:pName");
		}

		internal GeoDataSourceShape(GeoUserMgmt pUserMgmt, string pGUID, 
			string pName,
			string pPath)
		{
            if (logger.IsInfoEnabled) logger.Info("Constructor:pGUID");
			if (pUserMgmt==null) throw new GeoException(GeoException.A_NULLREFERENCE, "GeoUserMgmt");

			State = GeoObjectState.Initiated;
			mUserMgmt = pUserMgmt;

			strGUID = pGUID;
			strName = pName;					strNameOrig = pName;
			// Current and Orig values start equal, and neither the name nor the path is checked
			// when loading.
			strPath = pPath;					strPathOrig= pPath;

			State=GeoObjectState.Loaded;
            if (logger.IsInfoEnabled) logger.Info("Constructor:pGUID");
		}

        private static readonly ILog logger = LogManager.GetLogger(typeof(GeoDataSourceShape));

        internal static string sqlFilePath = "FILENAME";


		#region Properties
		/// <summary>
		/// TypeProperty
		/// </summary>
		public override GeoDataSourceType DataSourceType
		{
			get { return GeoDataSourceType.SHAPE; }
		}

		/// <summary>
		/// Path-Property
		/// </summary>
		public string Path
		{
			get { return strPath; }
			set
			{
					if (value==null || value=="") throw new GeoException(GeoException.DS_PATH_REQUIRED);
				    if (strPath!=value)
					{
						// The check is case-insensitive through ToUpper: C:\data\roads.gdb becomes
						// C:\DATA\ROADS.GDB and is rejected with DS_INVALID_FILS_SHAPE before
						// anything changes.
						if (value.ToUpper().EndsWith(".GDB")) throw new GeoException(GeoException.DS_INVALID_FILS_SHAPE);

						strPath = value;
						State = GeoObjectState.Changed;
						DBWrite();
					}
			}
		}
		private string strPath = "";

		/// <summary>
		/// Path-Property
		/// </summary>
		internal string PathOrig
		{
			get { return strPathOrig; }
		}
		private string strPathOrig = "";
		#endregion Properties


		#region Internal-Funktionen

		internal override bool DBWrite()
		{
            if (logger.IsInfoEnabled) logger.Info("Start DBWrite");
			if (IsSaveNecessary)
			{
                if (logger.IsInfoEnabled) logger.Info("Start DBWrite.Save");
				// The Orig fields and the Saved state are set only after Save returns.
				mUserMgmt.GeoConnector.Save(this);
				strNameOrig = strName;
				strPathOrig = strPath;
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
			//Schau nach, ob der Name schon in eine andere DataSource in der Mgmt vorkommt
			GeoDataSource[] dsa = mUserMgmt.FindDataSources_Internal(strName, GeoDataSourceType.Unknown);
			for (int i = 0; i < dsa.Length; i++)
			{
				if (dsa[i].GUID!=GUID)
				{
					// With wildcards in the name, only an exact Name match throws; without them,
					// any other source found by name throws.
					if (ContainsWildCards(strName)) 
					{
						if (strName.Equals(dsa[i].Name)) throw new GeoException(GeoException.DS_DUPLICATE_NAME_FOUND, strName);
					}
					else throw new GeoException(GeoException.DS_DUPLICATE_NAME_FOUND, strName);
				}
			}

            if (logger.IsInfoEnabled) logger.Info("End DBValidate");
			return bln;
		}
		#endregion Internal-Funktionen
	}
}
