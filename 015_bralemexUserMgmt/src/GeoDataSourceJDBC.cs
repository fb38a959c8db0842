/*
 * Represents a JDBC-type data source owned by a GeoUserMgmt. It holds a URL, a username and a
 * password, the password kept both plain and encoded, and it saves itself through the user
 * management's GeoConnector. Each public setter that changes a value marks the object Changed and
 * calls DBWrite at once, so edits are saved immediately. The Orig fields hold the values as last
 * loaded or saved, and each save refreshes them. One constructor creates and saves a new source
 * under a fresh GUID; the other rebuilds a stored source in the Loaded state without saving it.
 */
using System;
using log4net;

namespace bralemex.UserMgmt
{

	/// <summary>
	/// DataSource for JDBC connections
	/// </summary>
	public class GeoDataSourceJDBC : GeoDataSource
	{
        private static readonly ILog logger = log4net.LogManager.GetLogger(typeof(GeoDataSourceJDBC));

        internal static string umDSUsername = "umDSUsername";
        internal static string umDSPassword = "umDSPassword";
        internal static string umDSURL = "#notdefined#";
        internal static string sqlDSUsername = "USERNAME";
        internal static string sqlDSPassword = "PWD";
        internal static string sqlDSURL = "FILENAME";

        /// <summary>
        /// Current values, which the public properties read and change.
        /// </summary>
        private string strURL = "";
        private string strUsername = "";
        private string strPasswordEncoded = "";
        /// <summary>
        /// Plain password, kept in step with strPasswordEncoded by the Password setter and decoded
        /// from it when a stored source is loaded.
        /// </summary>
        private string strPassword = "";

        /// <summary>
        /// Values as last loaded or saved, exposed through URLOrig, UsernameOrig and
        /// PasswordEncodedOrig, and overwritten by DBWrite after each save.
        /// </summary>
        private string strURLOrig = "";
        private string strUsernameOrig = "";
        private string strPasswordEncodedOrig = "";

        /// <summary>
        /// Creates a new source: a null or empty name throws, a fresh GUID is assigned, and the
        /// Changed state makes the following DBWrite save it at once. URL, username and password
        /// start empty, and the Orig fields stay empty until that save copies the current values
        /// into them.
        /// </summary>
        internal GeoDataSourceJDBC(GeoUserMgmt pUserMgmt,
            string pName)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Constructor:pName");
            }

            if (pUserMgmt == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoUserMgmt");

            if (pName == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "Name");

            if (pName.Equals(""))
                throw new GeoException(GeoException.A_NULLREFERENCE, "Name");

            State = GeoObject.GeoObjectState.Initiated;

            mUserMgmt = pUserMgmt;
            strGUID = GeoObject.NewGUID();
            strName = pName;

            State = GeoObject.GeoObjectState.Changed;
            DBWrite();

            if (logger.IsInfoEnabled)
            {
                logger.Info("Constructor:pName");
            }
        }

        /// <summary>
        /// Rebuilds a stored source: the GUID and values are taken as given, the Orig fields are
        /// set equal to them, and the plain password is decoded from the encoded one. Only the
        /// GeoUserMgmt is checked for null; the state ends as Loaded and nothing is written.
        /// </summary>
        internal GeoDataSourceJDBC(GeoUserMgmt pUserMgmt,
            string pGUID,
            string pName,
            string pURL,
            string pUsername,
            string pPasswordEncoded)
        {
            if (logger.IsInfoEnabled)
            {
                logger.Info("Constructor:pGUID");
            }

            if (pUserMgmt == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoUserMgmt");

            State = GeoObject.GeoObjectState.Initiated;

            mUserMgmt = pUserMgmt;
            strGUID = pGUID;
            strName = pName;
            strNameOrig = pName;
            strURL = pURL;
            strURLOrig = pURL;
            strUsername = pUsername;
            strUsernameOrig = pUsername;
            strPasswordEncoded = pPasswordEncoded;
            strPasswordEncodedOrig = pPasswordEncoded;
            strPassword = DecodePassword(pPasswordEncoded);

            State = GeoObject.GeoObjectState.Loaded;
            if (logger.IsInfoEnabled)
            {
                logger.Info("Constructor:pGUID");
            }
        }

        public override GeoDataSourceType DataSourceType
		{
			get
			{
				return GeoDataSourceType.JDBC;
			}
		}

        public string URL
		{
			get
			{
				return strURL;
			}
			// A null or empty URL throws DS_URL_REQUIRED; assigning the current value does
			// nothing, and any other value is saved at once.
			set
			{
				if (value == null || value.Equals(""))
				{
					throw new GeoException(GeoException.DS_URL_REQUIRED);
				}

				if (strURL != value)
				{
					strURL = value;
					this.State = GeoObject.GeoObjectState.Changed;
					DBWrite();
				}
			}
		}

        public string Username
		{
			get
			{
				return strUsername;
			}
			set
			{
				// Null is stored as an empty username and triggers a save only when a username was
				// set before.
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
		}

        public string Password
		{
			get
			{
				return strPassword;
			}
			set
			{
				// Null clears the password and stores the encoding of the empty string, so the
				// plain and encoded fields stay consistent.
				if (value == null)
				{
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
					if (strPassword != value)
					{
						strPassword = value;
						strPasswordEncoded = EncodePassword(value);
						this.State = GeoObject.GeoObjectState.Changed;
						DBWrite();
					}
				}
			}
		}

        public string PasswordEncoded
		{
			get
			{
				return strPasswordEncoded;
			}
		}


		// internal Properties
		// ----------------------------------------------------------------
		internal string URLOrig
		{
			get
			{
				return strURLOrig;
			}
		}


		internal string UsernameOrig
		{
			get
			{
				return strUsernameOrig;
			}
		}


		internal string PasswordEncodedOrig
		{
			get
			{
				return strPasswordEncodedOrig;
			}
		}


		internal override bool DBWrite()
		{
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start DBWrite");
            }

			// IsSaveNecessary comes from the base class; when it is false, the call only logs and
			// returns true.
			if (IsSaveNecessary)
			{
                if (logger.IsInfoEnabled)
                {
                    logger.Info("Start DBWrite.Save");
                }

				mUserMgmt.GeoConnector.Save(this);

				// Once the connector has saved, the current values become the new originals and
				// the state moves to Saved.
				strNameOrig = strName;
				strURLOrig = strURL;
				strUsernameOrig = strUsername;
				strPasswordEncodedOrig = strPasswordEncoded;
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

            // Every path that does not throw returns true.
            return true;
		}


		/// <summary>
		/// Returns true or throws DS_DUPLICATE_NAME_FOUND; bResult is never set to false.
		/// </summary>
		internal override bool DBValidate()
		{
            if (logger.IsInfoEnabled)
            {
                logger.Info("Start DBValidate");
            }

            bool bResult = true;

			// validate that the name of the datasource is unique
			GeoDataSource[] arrTemp = mUserMgmt.FindDataSources_Internal(strName, GeoDataSourceType.ALL);
			int i;
			for (i=0; i<arrTemp.Length; i++)
			{
				// The source itself is skipped by GUID, so validating an already saved source does
				// not count it as its own duplicate.
				if (!arrTemp[i].GUID.Equals(this.GUID))
				{
					// If the name holds wildcards, only a hit with exactly the same name counts as
					// a duplicate; otherwise any other hit does.
					if (ContainsWildCards(strName))
					{
						if (strName.Equals(arrTemp[i].Name))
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

            return bResult;
		}


	}
}
