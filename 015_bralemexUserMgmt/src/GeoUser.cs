/*
 * Holds one user account in memory as two sets of fields: current values, and matching "Orig"
 * copies that mirror the last loaded or saved state. Public setters mark the object Changed when a
 * value differs and call DBWrite. DBWrite passes the object to the connector of the owning
 * GeoUserMgmt, then copies every current value into its Orig field and marks the object Saved.
 * Passwords are kept as hashes, salted SHA1, or MD5 when the salt is empty, and a successful MD5
 * check replaces the stored hash with a salted one. Group and permission queries open the
 * manager's connection, delegate with this user's groups, and close it in a finally block.
 */
using System;
using log4net;

namespace bralemex.UserMgmt
{
    /// <summary>
    /// User entity built on GeoObject. mUserMgmt, assigned first in both constructors, supplies the
    /// connector that saves and deletes and the connection used by queries, so a user cannot be
    /// persisted or queried without it.
    /// </summary>
    public class GeoUser : GeoObject
    {
        /// <summary>
        /// Shared log4net logger for all users. Calls check IsInfoEnabled or IsDebugEnabled first,
        /// so concatenated messages such as the GUID text in ValidatePassword are only built when
        /// that level is on.
        /// </summary>
        static readonly ILog logger = LogManager.GetLogger(typeof(GeoUser));

        /// <summary>
        /// Storage table name, followed by one column name per persisted field. They are internal
        /// static and not readonly, so any code in the assembly can reassign them at run time.
        /// </summary>
        internal static string sqlTable = "UM_IMS_USER";
        internal static string sqlName = "INFO";
        internal static string sqlLogin = "USERNAME";
        internal static string sqlPassword = "PWD";
        /// <summary>
        /// Column for the password salt. An empty salt in a loaded row makes ValidatePassword and
        /// ValidateAssociatedPassword use the MD5 comparison instead of salted SHA1.
        /// </summary>
        internal static string sqlPasswordSALT = "PWDSALT";
        internal static string sqlFirstname = "FIRSTNAME";
        internal static string sqlLastname = "LASTNAME";
        internal static string sqlPhone = "PHONE";
        internal static string sqlCellphone = "MOBILEPHONE";
        internal static string sqlFax = "FAX";
        internal static string sqlEmail = "EMAIL";
        /// <summary>
        /// Both password timestamp columns hold Unix seconds, with 0 meaning no date, as converted
        /// by UnixTimeStampToDateTime.
        /// </summary>
        internal static string sqlPwdTimestamp = "PWD_TIMESTAMP";
        internal static string sqlPwdTimestampTo = "PWD_TIMESTAMP_TO";
        internal static string sqlAssociatedLogin = "ASSOCIATED_LOGIN";
        internal static string sqlAssociatedPassword = "ASSOCIATED_PASSWORD";
        internal static string sqlSelfRegistration = "SELFREGISTRATION";
        internal static string sqlUserToken = "USER_TOKEN";
        /// <summary>
        /// Holds the one-letter status code that the Status property maps to StatusTypes.
        /// </summary>
        internal static string sqlUserStatus = "USER_STATUS";
        internal static string sqlCompanyNumber = "COMPANY_NUMBER";
        internal static string sqlGTCTimestamp = "GTC_TIMESTAMP";
        internal static string sqlCustomField1 = "CUSTOM_FIELD1";
        internal static string sqlCustomField2 = "CUSTOM_FIELD2";
        internal static string sqlCustomField3 = "CUSTOM_FIELD3";
        internal static string sqlCustomField4 = "CUSTOM_FIELD4";
        internal static string sqlCustomField5 = "CUSTOM_FIELD5";
        internal static string sqlCustomField6 = "CUSTOM_FIELD6";
        internal static string sqlCustomField7 = "CUSTOM_FIELD7";
        internal static string sqlCustomField8 = "CUSTOM_FIELD8";
        internal static string sqlCustomField9 = "CUSTOM_FIELD9";
        internal static string sqlCustomField10 = "CUSTOM_FIELD10";

        /// <summary>
        /// Values exposed through Status. Deactivated is stored as "D", EmailVerificationPending as
        /// "V", and Active as an empty code. Any other stored code also reads back as Active.
        /// </summary>
        public enum StatusTypes
        {
            Active,
            EmailVerificationPending,
            Deactivated,
        }

        /// <summary>
        /// Creates a brand-new user and persists it at once. Name and login must be non-empty, a
        /// fresh GUID is assigned, and the plain password is hashed with SHA1 before DBWrite runs.
        /// Orig fields stay at their "" defaults until that first DBWrite copies the current values
        /// into them.
        /// </summary>
        internal GeoUser(GeoUserMgmt pUserMgmt, string pName, string pLogin, string pPassword)
        {
            //---------------------
            // Debugging Support
            //---------------------
            if (logger.IsInfoEnabled)
                logger.Info("Start Constructor");

            //---------------------
            // Set Parameters
            //---------------------
            mUserMgmt = pUserMgmt;
            // Both checks run before State is set, so invalid input leaves no partly initialised
            // object. The password is not checked and may be empty.
            if (string.IsNullOrEmpty(pName))
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup.Name");
            if (string.IsNullOrEmpty(pLogin))
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoGroup.Login");

            // Initiated marks the object as under construction while its fields are filled in.
            this.State = GeoObjectState.Initiated;

            //---------------------
            // Set Variables
            //---------------------
            strGUID = NewGUID();
            strName = pName;
            strLogin = pLogin;
            // The salt is passed by ref, so the salt used for this hash ends up in
            // strPasswordSALT. Because the salt is then non-empty, ValidatePassword takes its SHA1
            // branch for this user.
            strPassword = GeoEncryption.EncryptSHA1(pPassword, "", ref strPasswordSALT);

            // Changed is set immediately before DBWrite, so the write that follows treats the new
            // user as a pending change.
            this.State = GeoObjectState.Changed;
            //---------------------
            // Save File
            //---------------------
            DBWrite();

            //---------------------
            // Debugging Support
            //---------------------
            if (logger.IsInfoEnabled)
                logger.Info("End Constructor");
        }

        /// <summary>
        /// Rebuilds a user from an already stored row. Each current field and its Orig copy receive
        /// the same argument, and no DBWrite is called, so the object starts with no pending
        /// change. pPassword is taken as the stored hash, not as plain text. The argument order
        /// differs from the field order, for example pMobile feeds strCellphone and pStatus feeds
        /// strUserStatus.
        /// </summary>
        internal GeoUser(GeoUserMgmt pUserMgmt, string pGUID, string pName, string pLogin, string pPassword, string pFirstname, string pLastname, string pPhone, string pFax, string pEmail, long pPwdTimestamp, string pAssociatedLogin, string pAssociatedPassword, string pMobile, bool pSelfRegistration, string pPasswordSALT, long pPwdTimestampTo, string pStatus, string pUserToken, string pCompanyNumber, long pGTCTimestamp, string pCustomField1, string pCustomField2, string pCustomField3, string pCustomField4, string pCustomField5, string pCustomField6, string pCustomField7, string pCustomField8, string pCustomField9, string pCustomField10)
        {
            //---------------------
            // Debugging Support
            //---------------------
            if (logger.IsInfoEnabled)
                logger.Info("Start Constructor:GUID");

            //---------------------
            // Set Parameters
            //---------------------
            mUserMgmt = pUserMgmt;
            if (string.IsNullOrEmpty(pName))
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoUser.Name");
            if (string.IsNullOrEmpty(pLogin))
                throw new GeoException(GeoException.A_NULLREFERENCE, "GeoUser.Login");
            // The same non-empty checks as the creating constructor guard name and login before
            // any field is assigned.
            this.State = GeoObjectState.Initiated;

            //---------------------
            // Set Variables
            //---------------------
            strGUID = pGUID;

            strName = pName;
            strNameOrig = pName;

            strLogin = pLogin;
            strLoginOrig = pLogin;

            // Taken verbatim because ValidatePassword compares freshly computed hashes against
            // this value.
            strPassword = pPassword;
            strPasswordOrig = pPassword;

            // An empty stored salt marks a legacy MD5 hash. ValidatePassword uses this to pick its
            // branch and to decide whether to upgrade the hash.
            strPasswordSALT = pPasswordSALT;
            strPasswordSALTOrig = pPasswordSALT;

            strFirstname = pFirstname;
            strFirstnameOrig = pFirstname;

            strLastname = pLastname;
            strLastnameOrig = pLastname;

            strPhone = pPhone;
            strPhoneOrig = pPhone;

            strCellphone = pMobile;
            strCellphoneOrig = pMobile;

            strFax = pFax;
            strFaxOrig = pFax;

            strEmail = pEmail;
            strEmailOrig = pEmail;

            iPwdTimestamp = pPwdTimestamp;
            iPwdTimestampOrig = pPwdTimestamp;

            iPwdTimestampTo = pPwdTimestampTo;
            iPwdTimestampToOrig = pPwdTimestampTo;

            strAssociatedLogin = pAssociatedLogin;
            strAssociatedLoginOrig = pAssociatedLogin;

            strAssociatedPassword = pAssociatedPassword;
            strAssociatedPasswordOrig = pAssociatedPassword;

            bSelfregistration = pSelfRegistration;
            bSelfregistrationOrig = pSelfRegistration;

            strUserStatus = pStatus;
            strUserStatusOrig = pStatus;

            strUserToken = pUserToken;
            strUserTokenOrig = pUserToken;

            strCompanyNumber = pCompanyNumber;
            strCompanyNumberOrig = pCompanyNumber;

            iGTCTimestamp = pGTCTimestamp;
            iGTCTimestampOrig = pGTCTimestamp;

            strCustomField1 = pCustomField1;
            strCustomField1Orig = pCustomField1;

            strCustomField2 = pCustomField2;
            strCustomField2Orig = pCustomField2;

            strCustomField3 = pCustomField3;
            strCustomField3Orig = pCustomField3;

            strCustomField4 = pCustomField4;
            strCustomField4Orig = pCustomField4;

            strCustomField5 = pCustomField5;
            strCustomField5Orig = pCustomField5;

            strCustomField6 = pCustomField6;
            strCustomField6Orig = pCustomField6;

            strCustomField7 = pCustomField7;
            strCustomField7Orig = pCustomField7;

            strCustomField8 = pCustomField8;
            strCustomField8Orig = pCustomField8;

            strCustomField9 = pCustomField9;
            strCustomField9Orig = pCustomField9;

            strCustomField10 = pCustomField10;
            strCustomField10Orig = pCustomField10;

            // Loaded means current and Orig values match the store. ValidatePassword's MD5-to-SHA1
            // upgrade only runs while the object is in this state.
            this.State = GeoObjectState.Loaded;

            //---------------------
            // Debugging Support
            //---------------------
            if (logger.IsInfoEnabled)
                logger.Info("End Constructor");
        }

        /// <summary>
        /// Login value and its copy as of the last load or save. The current value is shown by
        /// DisplayName and used for ordering in CompareTo.
        /// </summary>
        string strLogin = "";
        string strLoginOrig = "";
        /// <summary>
        /// The setter rejects null and empty values with the same null-reference error. A differing
        /// value is written immediately.
        /// </summary>
        public string Login
        {
            get
            {
                return strLogin;
            }
            set
            {
                if (value == null)
                    throw new GeoException(GeoException.A_NULLREFERENCE, "Login");
                if (value.Equals(""))
                    throw new GeoException(GeoException.A_NULLREFERENCE, "Login");
                // string.Equals is ordinal and case-sensitive, so changing only the letter case,
                // for example "crew1" to "Crew1", counts as a change and triggers a write.
                if (!value.Equals(strLogin))
                {
                    strLogin = value;
                    this.State = GeoObjectState.Changed;
                    this.DBWrite();
                }
            }
        }
        /// <summary>
        /// The login as it was when the object was last loaded or saved. DBWrite refreshes it only
        /// after a Save call returns.
        /// </summary>
        internal string LoginOrig
        {
            get
            {
                return strLoginOrig;
            }
        }

        string strName = "";
        string strNameOrig = "";
        /// <summary>
        /// Like Login, the name must be non-empty. DisplayName still checks for an empty Name
        /// because the field's initial default is "".
        /// </summary>
        public string Name
        {
            get
            {
                return strName;
            }
            set
            {
                if (value == null)
                    throw new GeoException(GeoException.A_NULLREFERENCE, "Name");
                if (value.Equals(""))
                    throw new GeoException(GeoException.A_NULLREFERENCE, "Name");

                if (!value.Equals(strName))
                {
                    strName = value;
                    this.State = GeoObjectState.Changed;
                    this.DBWrite();
                }
            }
        }
        internal string NameOrig
        {
            get
            {
                return strNameOrig;
            }
        }

        /// <summary>
        /// Optional contact fields. Unlike Login and Name, their setters accept empty strings.
        /// </summary>
        string strFirstname = "";
        string strFirstnameOrig = "";
        internal string FirstnameOrig
        {
            get
            {
                return strFirstnameOrig;
            }
        }

        string strLastname = "";
        string strLastnameOrig = "";
        internal string LastnameOrig
        {
            get
            {
                return strLastnameOrig;
            }
        }

        string strPhone = "";
        string strPhoneOrig = "";
        internal string PhoneOrig
        {
            get
            {
                return strPhoneOrig;
            }
        }

        /// <summary>
        /// The self-registration flag and the value it had at the last load or save.
        /// </summary>
        bool bSelfregistration = false;
        bool bSelfregistrationOrig = false;
        internal bool SelfregistrationOrig
        {
            get
            {
                return bSelfregistrationOrig;
            }
        }

        string strCellphone = "";
        string strCellphoneOrig = "";
        internal string CellphoneOrig
        {
            get
            {
                return strCellphoneOrig;
            }
        }

        string strFax = "";
        string strFaxOrig = "";
        internal string FaxOrig
        {
            get
            {
                return strFaxOrig;
            }
        }

        string strEmail = "";
        string strEmailOrig = "";
        internal string EmailOrig
        {
            get
            {
                return strEmailOrig;
            }
        }

        /// <summary>
        /// Password timestamp in Unix seconds. 0 means no date, and PwdTimestampDate then returns
        /// null.
        /// </summary>
        long iPwdTimestamp = 0;
        long iPwdTimestampOrig = 0;
        internal long PwdTimestampOrig
        {
            get
            {
                return iPwdTimestampOrig;
            }
        }

        /// <summary>
        /// Timestamp stored under the GTC column in Unix seconds, with 0 read back as null by
        /// GTCTimestampDate.
        /// </summary>
        long iGTCTimestamp = 0;
        long iGTCTimestampOrig = 0;
        internal long GTCTimestampOrig
        {
            get
            {
                return iGTCTimestampOrig;
            }
        }

        /// <summary>
        /// Second password timestamp, stored under PWD_TIMESTAMP_TO, with the same Unix-seconds
        /// convention.
        /// </summary>
        long iPwdTimestampTo = 0;
        long iPwdTimestampToOrig = 0;
        internal long PwdTimestampToOrig
        {
            get
            {
                return iPwdTimestampToOrig;
            }
        }

        string strAssociatedLogin = "";
        string strAssociatedLoginOrig = "";

        /// <summary>
        /// Holds AES ciphertext produced by GeoEncryption, never the plain associated password. An
        /// empty string means none is set.
        /// </summary>
        string strAssociatedPassword = "";
        string strAssociatedPasswordOrig = "";
        /// <summary>
        /// The getter decrypts the stored ciphertext and the setter encrypts plain text before
        /// storing it, so callers of this property only see plain text.
        /// </summary>
        public string AssociatedPassword
        {
            get
            {
                // An empty field returns "" without calling DecryptAES, so an unset password can
                // always be read without error.
                if (string.IsNullOrEmpty(strAssociatedPassword))
                    return "";
                try
                {
                    return GeoEncryption.DecryptAES(strAssociatedPassword);
                }
                catch (Exception error)
                {
                    if (logger.IsErrorEnabled)
                        logger.Error("Error while decryptiong AssociatedPassword", error);
                    // A decryption failure is logged with the inner exception, then rethrown as a
                    // GeoException whose detail is the stored ciphertext.
                    throw new GeoException(GeoException.U_PASSWORD_ENCRYPTION_ERROR, strAssociatedPassword);
                }
            }
            set
            {
                // Null and empty both clear the field. State becomes Changed only if a value was
                // present, and DBWrite is still called either way.
                if (string.IsNullOrEmpty(value))
                {
                    if (!strAssociatedPassword.Equals(""))
                        this.State = GeoObjectState.Changed;
                    strAssociatedPassword = "";
                    DBWrite();
                    return;
                }
                // Change detection compares ciphertexts. Re-setting the same password is a no-op
                // only when EncryptAES gives identical output for identical input.
                string NewEncrypted = GeoEncryption.EncryptAES(value);
                if (!strAssociatedPassword.Equals(NewEncrypted))
                {
                    this.State = GeoObjectState.Changed;
                    strAssociatedPassword = NewEncrypted;
                    DBWrite();
                }
            }
        }
        /// <summary>
        /// Exposes and accepts the raw ciphertext, bypassing AES. This allows an encrypted value to
        /// be copied between users without decrypting it.
        /// </summary>
        public string EncryptedAssociatedPassword
        {
            get { return strAssociatedPassword; }
            set
            {
                // Normalises a null field before calling Equals on it. The incoming value is
                // stored as given, and if it is null the AssociatedPassword getter returns "".
                if (strAssociatedPassword == null)
                    strAssociatedPassword = "";
                if (!strAssociatedPassword.Equals(value))
                {
                    this.State = GeoObjectState.Changed;
                    strAssociatedPassword = value;
                    DBWrite();
                }
            }
        }
        internal string EncryptedAssociatedPasswordOrig
        {
            get
            {
                return strAssociatedPasswordOrig;
            }
        }

        /// <summary>
        /// Checks the old password, then stores a salted SHA1 hash of the new one and writes it.
        /// The method returns true or throws; it never returns false.
        /// </summary>
        public bool ChangePassword(string pOldPassword, string pNewPassword)
        {
            //---------------------
            // Debugging Support
            //---------------------
            if (logger.IsInfoEnabled)
                logger.Info("Start ChangePassword");

            // ValidatePassword can itself write to the store when it upgrades a legacy MD5 hash,
            // so that write may happen before the new hash is saved.
            if (!ValidatePassword(pOldPassword))
                throw new GeoException(GeoException.U_INVALID_OLD_PASSWORD);

            // Uses the same ref-salt form as the creating constructor, so the salt used for the
            // new hash is stored in strPasswordSALT together with it.
            strPassword = GeoEncryption.EncryptSHA1(pNewPassword, "", ref strPasswordSALT);
            
            this.State = GeoObjectState.Changed;
            //---------------------
            // Update File
            //---------------------
            DBWrite();

            //---------------------
            // Debugging Support
            //---------------------
            if (logger.IsInfoEnabled)
                logger.Info("End ChangePassword");
            return true;
        }

        /// <summary>
        /// Hashes the candidate password the same way the stored hash was made and compares the
        /// results. An empty salt selects unsalted MD5; otherwise SHA1 with the stored salt. A
        /// successful MD5 match on a loaded user also rewrites the hash as salted SHA1.
        /// </summary>
        public bool ValidatePassword(string pPassword)
        {
            //---------------------
            // Debugging Support
            //---------------------
            if (logger.IsInfoEnabled)
                logger.Info("Start ValidatePassord");

            //---------------------
            // Validate Password
            //---------------------
            if (strPasswordSALT.Equals(""))
            {
                if (logger.IsDebugEnabled)
                    logger.Debug("Validation MD5");

                string EncryptedPassword = GeoEncryption.EncryptMD5(pPassword);
                // Ordinal comparison of hash strings, so the encoding EncryptMD5 produces must
                // match the one used for the stored value exactly.
                if (strPassword.Equals(EncryptedPassword))
                {
                    if (logger.IsInfoEnabled)
                        logger.Info("End ValidatePassord->true");

                    //---------------------
                    // Unsecure MD5 passwords are converted to SALT passwords
                    //---------------------
                    try
                    {
                        // The upgrade runs only for an unmodified, loaded object, so a login check
                        // never saves edits a caller has not committed yet. It also does not
                        // repeat once State has moved on.
                        if (this.State == GeoObjectState.Loaded)
                        {
                            this.State = GeoObjectState.Changed;
                            // DBValidate is the gate for the upgrade. As shown it logs and returns
                            // true, so the rehash and write always follow.
                            if (DBValidate())
                            {
                                // The ref call fills strPasswordSALT, so the next ValidatePassword
                                // call takes the SHA1 branch with the new salt.
                                strPassword = GeoEncryption.EncryptSHA1(pPassword, "", ref strPasswordSALT);
                                DBWrite();
                            }
                        }
                    }
                    catch (GeoException error)
                    {
                        // If the save fails, the hash, salt and state are set back so the object
                        // again matches the MD5 row that is still in the store.
                        strPassword = EncryptedPassword;
                        strPasswordSALT = "";
                        this.State = GeoObjectState.Loaded;
                        if (logger.IsErrorEnabled)
                            logger.Error("Error Saving GeoUser " + strGUID + " with converted Password to SALT", error);
                    }
                    // The password matched, so true is returned even when the upgrade could not be
                    // saved. The failure is only logged.
                    return true;
                }
                else
                {
                    if (logger.IsInfoEnabled)
                        logger.Info("End ValidatePassord->false");
                    return false;
                }
            }
            else
            {
                if (logger.IsDebugEnabled)
                    logger.Debug("Validation SHA1");

                // The two-argument form hashes with the existing salt instead of producing a new
                // one. The same password with a different salt gives a different hash and fails
                // the comparison.
                string EncryptedPassword = GeoEncryption.EncryptSHA1(pPassword, strPasswordSALT);
                if (strPassword.Equals(EncryptedPassword))
                {
                    if (logger.IsInfoEnabled)
                        logger.Info("End ValidatePassord->true");

                    return true;
                }
                else
                {
                    if (logger.IsInfoEnabled)
                        logger.Info("End ValidatePassord->false");
                    return false;
                }
            }
        }

        /// <summary>
        /// A compare-then-write setter, the same pattern used by Lastname, Phone, Cellphone, Fax
        /// and Email. An empty value is accepted.
        /// </summary>
        public string Firstname
        {
            get
            {
                return strFirstname;
            }
            set
            {
                if (!strFirstname.Equals(value))
                {
                    this.State = GeoObjectState.Changed;
                    strFirstname = value;
                    this.DBWrite();
                }
            }
        }

        public string Lastname
        {
            get
            {
                return strLastname;
            }
            set
            {
                if (!strLastname.Equals(value))
                {
                    this.State = GeoObjectState.Changed;
                    strLastname = value;
                    this.DBWrite();
                }
            }
        }

        /// <summary>
        /// A value-type comparison, so only a real flip of the flag marks the object Changed and
        /// writes it.
        /// </summary>
        public bool Selfregistration
        {
            get
            {
                return bSelfregistration;
            }
            set
            {
                if (bSelfregistration != value)
                {
                    this.State = GeoObjectState.Changed;
                    bSelfregistration = value;
                    this.DBWrite();
                }
            }
        }

        public string Phone
        {
            get
            {
                return strPhone;
            }
            set
            {
                if (!strPhone.Equals(value))
                {
                    this.State = GeoObjectState.Changed;
                    strPhone = value;
                    this.DBWrite();
                }
            }
        }

        public string Cellphone
        {
            get
            {
                return strCellphone;
            }
            set
            {
                if (!strCellphone.Equals(value))
                {
                    this.State = GeoObjectState.Changed;
                    strCellphone = value;
                    this.DBWrite();
                }
            }
        }

        public string Fax
        {
            get
            {
                return strFax;
            }
            set
            {
                if (!strFax.Equals(value))
                {
                    this.State = GeoObjectState.Changed;
                    strFax = value;
                    this.DBWrite();
                }
            }
        }

        public string Email
        {
            get
            {
                return strEmail;
            }
            set
            {
                if (!strEmail.Equals(value))
                {
                    this.State = GeoObjectState.Changed;
                    strEmail = value;
                    this.DBWrite();
                }
            }
        }
        /// <summary>
        /// Returns an address suitable for mail. Email is used when it is set; otherwise Login is
        /// used only if it is itself a well-formed address. For example, login "crew1" with no
        /// Email gives "".
        /// </summary>
        public string EmailorLogin
        {
            get
            {
                if (!string.IsNullOrEmpty(strEmail))
                    return strEmail;
                else
                {
                    if (IsValidEmail(strLogin))
                        return strLogin;
                    else
                        return "";
                }

            }
        }

        /// <summary>
        /// MailAddress parsing decides validity. Address must equal the input exactly, so a
        /// display-name form whose Address part differs from the input is rejected. Any parse
        /// exception, including one for null or empty input, yields false.
        /// </summary>
        private bool IsValidEmail(string email)
        {
            try
            {
                var addr = new System.Net.Mail.MailAddress(email);
                return addr.Address == email;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Raw Unix-seconds view of the password timestamp. PwdTimestampDate reads and writes the
        /// same field as a DateTime.
        /// </summary>
        public long PwdTimestamp
        {
            get
            {
                return iPwdTimestamp;
            }
            set
            {
                if (iPwdTimestamp != value)
                {
                    this.State = GeoObjectState.Changed;
                    iPwdTimestamp = value;
                    this.DBWrite();
                }
            }
        }

        public long GTCTimestamp
        {
            get
            {
                return iGTCTimestamp;
            }
            set
            {
                if (iGTCTimestamp != value)
                {
                    this.State = GeoObjectState.Changed;
                    iGTCTimestamp = value;
                    this.DBWrite();
                }
            }
        }

        public long PwdTimestampTo
        {
            get
            {
                return iPwdTimestampTo;
            }
            set
            {
                if (iPwdTimestampTo != value)
                {
                    this.State = GeoObjectState.Changed;
                    iPwdTimestampTo = value;
                    this.DBWrite();
                }
            }
        }

        /// <summary>
        /// Converts Unix seconds to a local DateTime. 0 maps to null; otherwise seconds are added
        /// to the UTC epoch and converted to local time. For example, 86400 becomes one day after
        /// the epoch, shown in the machine's time zone.
        /// </summary>
        static internal DateTime? UnixTimeStampToDateTime(long unixTimeStamp)
        {
            if (unixTimeStamp == 0)
                return null;
            System.DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
            dtDateTime = dtDateTime.AddSeconds(unixTimeStamp).ToLocalTime();
            return dtDateTime;
        }

        public static long DateTimeToUnixTimestamp(DateTime? dateTime)
        {
            if (!dateTime.HasValue)
                return 0;
            // ToUniversalTime treats a DateTime with Unspecified kind as local. The cast truncates
            // fractions, so 90.7 seconds after the epoch stores 90. An instant exactly at the
            // epoch converts to 0 and therefore reads back as null.
            return (long)(dateTime.Value.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc)).TotalSeconds;
        }

        /// <summary>
        /// Date view of the password timestamp. Setting null stores 0, and a value within the same
        /// whole second as the stored one causes no write.
        /// </summary>
        public DateTime? PwdTimestampDate
        {
            set
            {
                if (iPwdTimestamp != DateTimeToUnixTimestamp(value))
                {
                    this.State = GeoObjectState.Changed;
                    iPwdTimestamp = DateTimeToUnixTimestamp(value);
                    this.DBWrite();
                }
            }
            get
            {
                return UnixTimeStampToDateTime(iPwdTimestamp);
            }
        }

        /// <summary>
        /// Same conversion and compare-then-write as PwdTimestampDate, applied to the
        /// PWD_TIMESTAMP_TO value.
        /// </summary>
        public DateTime? PwdTimestampDateTo
        {
            set
            {
                if (iPwdTimestampTo != DateTimeToUnixTimestamp(value))
                {
                    this.State = GeoObjectState.Changed;
                    iPwdTimestampTo = DateTimeToUnixTimestamp(value);
                    this.DBWrite();
                }
            }
            get
            {
                return UnixTimeStampToDateTime(iPwdTimestampTo);
            }
        }

        /// <summary>
        /// Same conversion and compare-then-write as PwdTimestampDate, applied to the GTC
        /// timestamp.
        /// </summary>
        public DateTime? GTCTimestampDate
        {
            set
            {
                if (iGTCTimestamp != DateTimeToUnixTimestamp(value))
                {
                    this.State = GeoObjectState.Changed;
                    iGTCTimestamp = DateTimeToUnixTimestamp(value);
                    this.DBWrite();
                }
            }
            get
            {
                return UnixTimeStampToDateTime(iGTCTimestamp);
            }
        }

        /// <summary>
        /// Null is stored as "", so AssociatedLoginOrig and later comparisons never see null from
        /// this setter.
        /// </summary>
        public string AssociatedLogin
        {
            get
            {
                return strAssociatedLogin;
            }
            set
            {
                if (value == null)
                    value = "";
                if (!value.Equals(strAssociatedLogin))
                {
                    strAssociatedLogin = value;
                    this.State = GeoObjectState.Changed;
                    this.DBWrite();
                }
            }
        }
        internal string AssociatedLoginOrig
        {
            get
            {
                return strAssociatedLoginOrig;
            }
        }

        /// <summary>
        /// User token and company number, each with its copy as of the last load or save. Their
        /// setters store null as "".
        /// </summary>
        string strUserToken = "";
        string strUserTokenOrig = "";

        string strCompanyNumber = "";
        string strCompanyNumberOrig = "";

        public string UserToken
        {
            get { return strUserToken; }
            set
            {
                if (value == null)
                    value = "";

                if (!value.Equals(strUserToken))
                {
                    strUserToken = value;
                    this.State = GeoObjectState.Changed;
                    this.DBWrite();
                }
            }
        }
        public string CompanyNumber
        {
            get { return strCompanyNumber; }
            set
            {
                if (value == null)
                    value = "";

                if (!value.Equals(strCompanyNumber))
                {
                    strCompanyNumber = value;
                    this.State = GeoObjectState.Changed;
                    this.DBWrite();
                }
            }
        }


        internal string UserTokenOrig
        {
            get
            {
                return strUserTokenOrig;
            }
        }

        internal string CompanyNumberOrig
        {
            get
            {
                return strCompanyNumberOrig;
            }
        }

        string strUserStatus = "";
        string strUserStatusOrig = "";
        /// <summary>
        /// Raw one-letter status code, internal so that outside callers go through Status and its
        /// enum mapping.
        /// </summary>
        internal string UserStatus
        {
            get { return strUserStatus; }
            set
            {
                if (value == null)
                    value = "";
                if (!value.Equals(strUserStatus))
                {
                    strUserStatus = value;
                    this.State = GeoObjectState.Changed;
                    this.DBWrite();
                }
            }

        }

        /// <summary>
        /// The ten custom fields share one pattern: null is stored as "", a differing value marks
        /// the object Changed, and DBWrite is called at once.
        /// </summary>
        string strCustomField1 = "";
        string strCustomField1Orig = "";
        public string CustomField1
        {
            get
            {
                return strCustomField1;
            }
            set
            {
                if (value == null)
                    value = "";
                if (!value.Equals(strCustomField1))
                {
                    strCustomField1 = value;
                    this.State = GeoObjectState.Changed;
                    this.DBWrite();
                }
            }
        }
        internal string CustomField1Orig
        {
            get
            {
                return strCustomField1Orig;
            }
        }

        string strCustomField2 = "";
        string strCustomField2Orig = "";
        public string CustomField2
        {
            get
            {
                return strCustomField2;
            }
            set
            {
                if (value == null)
                    value = "";
                if (!value.Equals(strCustomField2))
                {
                    strCustomField2 = value;
                    this.State = GeoObjectState.Changed;
                    this.DBWrite();
                }
            }
        }
        string strCustomField3 = "";
        string strCustomField3Orig = "";
        public string CustomField3
        {
            get
            {
                return strCustomField3;
            }
            set
            {
                if (value == null)
                    value = "";
                if (!value.Equals(strCustomField3))
                {
                    strCustomField3 = value;
                    this.State = GeoObjectState.Changed;
                    this.DBWrite();
                }
            }
        }
        internal string CustomField3Orig
        {
            get
            {
                return strCustomField3Orig;
            }
        }
        internal string CustomField2Orig
        {
            get
            {
                return strCustomField2Orig;
            }
        }

        string strCustomField4 = "";
        string strCustomField4Orig = "";
        public string CustomField4
        {
            get
            {
                return strCustomField4;
            }
            set
            {
                if (value == null)
                    value = "";
                if (!value.Equals(strCustomField4))
                {
                    strCustomField4 = value;
                    this.State = GeoObjectState.Changed;
                    this.DBWrite();
                }
            }
        }
        internal string CustomField4Orig
        {
            get
            {
                return strCustomField4Orig;
            }
        }

        string strCustomField5 = "";
        string strCustomField5Orig = "";
        public string CustomField5
        {
            get
            {
                return strCustomField5;
            }
            set
            {
                if (value == null)
                    value = "";
                if (!value.Equals(strCustomField5))
                {
                    strCustomField5 = value;
                    this.State = GeoObjectState.Changed;
                    this.DBWrite();
                }
            }
        }
        internal string CustomField5Orig
        {
            get
            {
                return strCustomField5Orig;
            }
        }

        string strCustomField6 = "";
        string strCustomField6Orig = "";
        public string CustomField6
        {
            get
            {
                return strCustomField6;
            }
            set
            {
                if (value == null)
                    value = "";
                if (!value.Equals(strCustomField6))
                {
                    strCustomField6 = value;
                    this.State = GeoObjectState.Changed;
                    this.DBWrite();
                }
            }
        }
        internal string CustomField6Orig
        {
            get
            {
                return strCustomField6Orig;
            }
        }

        string strCustomField7 = "";
        string strCustomField7Orig = "";
        public string CustomField7
        {
            get
            {
                return strCustomField7;
            }
            set
            {
                if (value == null)
                    value = "";
                if (!value.Equals(strCustomField7))
                {
                    strCustomField7 = value;
                    this.State = GeoObjectState.Changed;
                    this.DBWrite();
                }
            }
        }
        internal string CustomField7Orig
        {
            get
            {
                return strCustomField7Orig;
            }
        }

        string strCustomField8 = "";
        string strCustomField8Orig = "";
        public string CustomField8
        {
            get
            {
                return strCustomField8;
            }
            set
            {
                if (value == null)
                    value = "";
                if (!value.Equals(strCustomField8))
                {
                    strCustomField8 = value;
                    this.State = GeoObjectState.Changed;
                    this.DBWrite();
                }
            }
        }
        internal string CustomField8Orig
        {
            get
            {
                return strCustomField8Orig;
            }
        }

        string strCustomField9 = "";
        string strCustomField9Orig = "";
        public string CustomField9
        {
            get
            {
                return strCustomField9;
            }
            set
            {
                if (value == null)
                    value = "";
                if (!value.Equals(strCustomField9))
                {
                    strCustomField9 = value;
                    this.State = GeoObjectState.Changed;
                    this.DBWrite();
                }
            }
        }
        internal string CustomField9Orig
        {
            get
            {
                return strCustomField9Orig;
            }
        }

        string strCustomField10 = "";
        string strCustomField10Orig = "";
        public string CustomField10
        {
            get
            {
                return strCustomField10;
            }
            set
            {
                if (value == null)
                    value = "";
                if (!value.Equals(strCustomField10))
                {
                    strCustomField10 = value;
                    this.State = GeoObjectState.Changed;
                    this.DBWrite();
                }
            }
        }
        internal string CustomField10Orig
        {
            get
            {
                return strCustomField10Orig;
            }
        }

        /// <summary>
        /// Maps the stored code to StatusTypes. The getter reads UserStatus, so a null code passed
        /// to the loading constructor would throw here.
        /// </summary>
        public StatusTypes Status
        {
            get
            {
                if (UserStatus.Equals("D"))
                    return StatusTypes.Deactivated;
                if (UserStatus.Equals("V"))
                    return StatusTypes.EmailVerificationPending;

                // Every code other than "D" and "V", including "", reads as Active.
                return StatusTypes.Active;
            }
            set
            {
                // Active has no letter and is stored as "". The UserStatus setter then writes only
                // if the code actually changes.
                string Status = "";
                if (value == StatusTypes.Deactivated)
                    Status = "D";
                if (value == StatusTypes.EmailVerificationPending)
                    Status = "V";
                UserStatus = Status;
                this.DBWrite();
            }
        }

        internal string UserStatusOrig
        {
            get
            {
                return strUserStatusOrig;
            }
        }

        /// <summary>
        /// Holds the password hash, SHA1 with salt or legacy MD5, never the plain text.
        /// </summary>
        string strPassword = "";
        string strPasswordOrig = "";
        internal string Password
        {
            get
            {
                return strPassword;
            }
        }

        string strPasswordSALT = "";
        string strPasswordSALTOrig = "";
        /// <summary>
        /// Read-only. The salt only changes when a password is hashed again or through
        /// SetEnryptedPassword.
        /// </summary>
        public string PasswordSALT
        {
            get
            {
                return strPasswordSALT;
            }
        }
        internal string PasswordSALTOrig
        {
            get
            {
                return strPasswordSALTOrig;
            }
        }

        /// <summary>
        /// Public read-only view of the same hash that Password exposes internally.
        /// </summary>
        public string EncryptedPassword
        {
            get
            {
                return strPassword;
            }
        }

        /// <summary>
        /// Installs a hash and salt that were computed elsewhere, for example copied from another
        /// user's EncryptedPassword and PasswordSALT. Both values are stored exactly as given.
        /// </summary>
        public void SetEnryptedPassword(string EncryptedPassword, string PasswordSalt)
        {
            string EncryptedPasswordNew = GeoEncryption.EncryptSHA1(EncryptedPassword, PasswordSalt);
            // A write happens when either the hash or the salt differs, so replacing only the salt
            // still updates the store.
            if ((!strPassword.Equals(EncryptedPassword)) || (!strPasswordSALT.Equals(PasswordSalt)))
            {
                strPassword = EncryptedPassword;
                strPasswordSALT = PasswordSalt;
                this.State = GeoObjectState.Changed;
                this.DBWrite();
            }
        }

        internal string PasswordOrig
        {
            get
            {
                return strPasswordOrig;
            }
        }

        /// <summary>
        /// Compares strAssociatedPassword against a hash of the candidate. Both empty counts as a
        /// match; otherwise the login password's salt decides between MD5 and salted SHA1.
        /// </summary>
        internal bool ValidateAssociatedPassword(string pPassword)
        {
            //---------------------
            // Debugging Support
            //---------------------
            if (logger.IsInfoEnabled)
                logger.Info("Start ValidateAssociatedPassword");

            //---------------------
            // Validate Login
            //---------------------
            if (pPassword.Equals("") && strAssociatedPassword.Equals(""))
            {
                if (logger.IsInfoEnabled)
                    logger.Info("End ValidateAssociatedPassword->true(emtpy)");
                return true;
            }
            // The salt belongs to the main login password, so upgrading that password to SHA1 also
            // switches which hash this method compares against.
            if (strPasswordSALT.Equals(""))
            {
                //We are using the old erorneous MD5 method
                string EncryptedPassword = GeoEncryption.EncryptMD5(pPassword);
                if (strAssociatedPassword.Equals(EncryptedPassword))
                {
                    if (logger.IsInfoEnabled)
                        logger.Info("End ValidateAssociatedPassword->true");

                    return true;
                }
                else
                {
                    if (logger.IsInfoEnabled)
                        logger.Info("End ValidateAssociatedPassword->false");
                    return false;
                }
            }
            else
            {
                //We are using the new SALTED SHA-1 method
                string EncryptedPassword = GeoEncryption.EncryptSHA1(pPassword, strPasswordSALT);
                if (strAssociatedPassword.Equals(EncryptedPassword))
                {
                    if (logger.IsInfoEnabled)
                        logger.Info("End ValidateAssociatedPassword(SALT)->true");

                    return true;
                }
                else
                {
                    if (logger.IsInfoEnabled)
                        logger.Info("End ValidateAssociatedPassword(SALT)->false");
                    return false;
                }
            }
        }

        /// <summary>
        /// Resets the Password for the AssociatedLogin
        /// </summary>
        /// <returns>true on success</returns>
        public bool ResetAssociatedPassword()
        {
            //---------------------
            // Debugging Support
            //---------------------
            if (logger.IsInfoEnabled)
                logger.Info("Start ResetAssociatedPassword");

            // Stores the AES ciphertext of an empty string rather than "". The field is therefore
            // non-empty, while AssociatedPassword still reads it back as empty text.
            strAssociatedPassword = GeoEncryption.EncryptAES("");
            this.State = GeoObjectState.Changed;
            //---------------------
            // Update File
            //---------------------
            DBWrite();


            //---------------------
            // Debugging Support
            //---------------------
            if (logger.IsInfoEnabled)
                logger.Info("End ResetAssociatedPassword");
            return true;
        }

        /// <summary>
        /// Resets the user´s password
        /// </summary>
        /// <returns>true if successful</returns>
        public bool ResetPassword()
        {
            //---------------------
            // Debugging Support
            //---------------------
            if (logger.IsInfoEnabled)
                logger.Info("Start ChangePassword");

            // Hashes an empty password with a salt returned through ref, so afterwards
            // ValidatePassword("") returns true until a new password is set.
            strPassword = GeoEncryption.EncryptSHA1("", "", ref strPasswordSALT);

            this.State = GeoObjectState.Changed;
            //---------------------
            // Update File
            //---------------------
            DBWrite();


            //---------------------
            // Debugging Support
            //---------------------
            if (logger.IsInfoEnabled)
                logger.Info("End ChangePassword");
            return true;
        }

        /// <summary>
        /// Opens the manager's connection, reads the groups, and closes the connection in finally,
        /// so it is closed even when the lookup throws.
        /// </summary>
        public GeoGroup[] Groups
        {
            get
            {
                try
                {
                    this.mUserMgmt.CheckDBConnection();
                    return Groups_Internal;
                }
                finally
                {
                    this.mUserMgmt.CloseDBConnection();
                }
            }
        }

        /// <summary>
        /// Does not open a connection itself, so callers must already hold one open, as Groups and
        /// the permission methods do. It passes this user's GUID as the only non-empty string
        /// filter to FindGroups_Internal.
        /// </summary>
        internal GeoGroup[] Groups_Internal
        {
            get
            {
                //---------------------
                // Debugging Support
                //---------------------
                if (logger.IsInfoEnabled)
                    logger.Info("Start Groups");

                return mUserMgmt.FindGroups_Internal("", strGUID, "", "", "", false);
            }
        }

        /// <summary>
        /// Logs start and end and returns true. ValidatePassword calls it before deciding to
        /// rewrite an MD5 hash.
        /// </summary>
        internal bool DBValidate()
        {
            //---------------------
            // Debugging Support
            //---------------------
            if (logger.IsInfoEnabled)
                logger.Info("Start DBValidate");

            //---------------------
            // Debugging Support
            //---------------------
            if (logger.IsInfoEnabled)
                logger.Info("End DBValidate");

            return true;
        }

        /// <summary>
        /// Public entry point that brackets Delete_Internal with opening and closing the
        /// connection. The connection is closed even if the delete fails.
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
        /// State is set to Deleted before the connector is called, so the connector already sees
        /// the object as deleted. The Orig values are left untouched.
        /// </summary>
        internal void Delete_Internal()
        {
            //---------------------
            // Debugging Support
            //---------------------
            if (logger.IsInfoEnabled)
                logger.Info("Start Delete");

            //---------------------
            // Update File
            //---------------------
            this.State = GeoObjectState.Deleted;
            this.mUserMgmt.GeoConnector.Delete(this);

            //---------------------
            // Debugging Support
            //---------------------
            if (logger.IsInfoEnabled)
                logger.Info("End Delete");
        }

        /// <summary>
        /// Persists only when the base class's IsSaveNecessary reports a need. After Save returns,
        /// it aligns all Orig fields with current values and marks the object Saved. If Save
        /// throws, State and the Orig fields remain as they were, so the change still shows as
        /// pending.
        /// </summary>
        internal bool DBWrite()
        {
            if (logger.IsInfoEnabled)
                logger.Info("Start DBWrite");

            if (IsSaveNecessary)
            {
                if (logger.IsInfoEnabled)
                    logger.Info("Start DBWrite.Save");

                this.mUserMgmt.GeoConnector.Save(this);

                // The Orig values are refreshed only after Save returns, so during Save they still
                // hold the previously persisted values. Every persisted field has a line in this
                // block; a new field needs one too.
                strNameOrig = strName;
                strLoginOrig = strLogin;
                strFirstnameOrig = strFirstname;
                strLastnameOrig = strLastname;
                strPhoneOrig = strPhone;
                strCellphoneOrig = strCellphone;
                strFaxOrig = strFax;
                strEmailOrig = strEmail;
                strAssociatedLoginOrig = strAssociatedLogin;
                strAssociatedPasswordOrig = strAssociatedPassword;
                strPasswordOrig = strPassword;
                strPasswordSALTOrig = strPasswordSALT;
                iPwdTimestampOrig = iPwdTimestamp;
                iPwdTimestampToOrig = iPwdTimestampTo;
                bSelfregistrationOrig = bSelfregistration;

                strUserTokenOrig = strUserToken;
                strUserStatusOrig = strUserStatus;
                iGTCTimestampOrig = iGTCTimestamp;
                strCompanyNumberOrig = strCompanyNumber;

                strCustomField1Orig = strCustomField1;
                strCustomField2Orig = strCustomField2;
                strCustomField3Orig = strCustomField3;
                strCustomField4Orig = strCustomField4;
                strCustomField5Orig = strCustomField5;
                strCustomField6Orig = strCustomField6;
                strCustomField7Orig = strCustomField7;
                strCustomField8Orig = strCustomField8;
                strCustomField9Orig = strCustomField9;
                strCustomField10Orig = strCustomField10;
                // Saved marks that current and Orig values match the store again.
                this.State = GeoObjectState.Saved;

                if (logger.IsInfoEnabled)
                    logger.Info("End DBWrite.Save");
            }

            if (logger.IsInfoEnabled)
                logger.Info("End DBWrite");

            // The return value is always true. Failures reach callers only as exceptions from
            // Save.
            return true;
        }

        /// <summary>
        /// Orders users by Login using string.CompareTo, which is culture-sensitive. A null or
        /// non-GeoUser argument throws.
        /// </summary>
        public override int CompareTo(object obj)
        {
            if (obj is GeoUser)
                return (this.Login.CompareTo(((GeoUser)obj).Login));
            else
                throw new Exception("Object for Comparison is not an GeoUser");
        }

        /// <summary>
        /// bToolTip is not used. For login "crew1" and name "Field Crew" the result is "crew1
        /// (Field Crew)"; with an empty name it is just "crew1".
        /// </summary>
        public override string DisplayName(bool bToolTip)
        {
            if (this.Name.Equals(""))
                return this.Login;
            else
                return this.Login + " (" + this.Name + ")";
        }

        /// <summary>
        /// Checks the argument, opens the connection, and asks the manager for the template
        /// permission based on this user's groups. Groups_Internal is evaluated inside the try,
        /// after CheckDBConnection, so the group lookup uses the open connection.
        /// </summary>
        public IGeoTemplatePermission GetTemplatePermission(GeoTemplate pGeoTemplate)
        {
            if (logger.IsDebugEnabled)
                logger.Debug("Start GetGeoTemplatePermission");
            if (pGeoTemplate == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoTemplate");

            try
            {
                this.mUserMgmt.CheckDBConnection();
                return this.mUserMgmt.GetTemplatePermission_Internal(pGeoTemplate, Groups_Internal);
            }
            finally
            {
                this.mUserMgmt.CloseDBConnection();
                if (logger.IsDebugEnabled)
                    logger.Debug("End GetGeoTemplatePermission");
            }
        }
        /// <summary>
        /// Template permissions within one map, with bDeniedOnly passed as false.
        /// </summary>
        public IGeoTemplatePermission[] GetTemplatePermissions(GeoMap pGeoMap)
        {
            if (logger.IsDebugEnabled)
                logger.Debug("Start GetGeoTemplatePermission");
            if (pGeoMap == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoMap");

            try
            {
                this.mUserMgmt.CheckDBConnection();
                return this.mUserMgmt.GetTemplatePermissions_Internal(pGeoMap, Groups_Internal, false);
            }
            finally
            {
                this.mUserMgmt.CloseDBConnection();
                if (logger.IsDebugEnabled)
                    logger.Debug("End GetGeoTemplatePermission");
            }
        }

        /// <summary>
        /// Same as the map overload, but passes the caller's bDeniedOnly flag on to the manager.
        /// </summary>
        public IGeoTemplatePermission[] GetTemplatePermissions(GeoMap pGeoMap, bool bDeniedOnly)
        {
            if (logger.IsDebugEnabled)
                logger.Debug("Start GetGeoTemplatePermission:GeoMap:bDeniedOnly");
            if (pGeoMap == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoMap");

            try
            {
                this.mUserMgmt.CheckDBConnection();
                return this.mUserMgmt.GetTemplatePermissions_Internal(pGeoMap, Groups_Internal, bDeniedOnly);
            }
            finally
            {
                this.mUserMgmt.CloseDBConnection();
                if (logger.IsDebugEnabled)
                    logger.Debug("End GetGeoTemplatePermission:GeoMap:bDeniedOnly");
            }
        }

        /// <summary>
        /// Passes null as the map, with bDeniedOnly false. No argument check is needed.
        /// </summary>
        public IGeoTemplatePermission[] GetTemplatePermissions()
        {
            if (logger.IsDebugEnabled)
                logger.Debug("Start GetGeoTemplatePermission");

            try
            {
                this.mUserMgmt.CheckDBConnection();
                return this.mUserMgmt.GetTemplatePermissions_Internal(null, Groups_Internal, false);
            }
            finally
            {
                this.mUserMgmt.CloseDBConnection();
                if (logger.IsDebugEnabled)
                    logger.Debug("End GetGeoTemplatePermission");
            }
        }
        /// <summary>
        /// Passes null as the map together with the caller's bDeniedOnly flag.
        /// </summary>
        public IGeoTemplatePermission[] GetTemplatePermissions(bool bDeniedOnly)
        {
            if (logger.IsDebugEnabled)
                logger.Debug("Start GetGeoTemplatePermission:bDeniedOnly");

            try
            {
                this.mUserMgmt.CheckDBConnection();
                return this.mUserMgmt.GetTemplatePermissions_Internal(null, Groups_Internal, bDeniedOnly);
            }
            finally
            {
                this.mUserMgmt.CloseDBConnection();
                if (logger.IsDebugEnabled)
                    logger.Debug("End GetGeoTemplatePermission:bDeniedOnly");
            }
        }

        /// <summary>
        /// Layer permission, resolved by the manager from this user's groups inside the same
        /// open-and-close connection bracket.
        /// </summary>
        public IGeoLayerPermission GetLayerPermission(GeoLayer pGeoLayer)
        {
            if (logger.IsDebugEnabled)
                logger.Debug("Start GetLayerPermission");
            if (pGeoLayer == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoLayer");

            try
            {
                this.mUserMgmt.CheckDBConnection();
                return this.mUserMgmt.GetLayerPermission_Internal(pGeoLayer, Groups_Internal);
            }
            finally
            {
                this.mUserMgmt.CloseDBConnection();
                if (logger.IsDebugEnabled)
                    logger.Debug("End GetLayerPermission");
            }
        }

        /// <summary>
        /// Feature class permission, resolved through the same bracket and from this user's groups.
        /// </summary>
        public IGeoFeatureClassPermission GetFeatureClassPermission(GeoFeatureClass pGeoFeatureClass)
        {
            if (logger.IsDebugEnabled)
                logger.Debug("Start GeoFeatureClassPermission");
            if (pGeoFeatureClass == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoFeatureClass");

            try
            {
                this.mUserMgmt.CheckDBConnection();
                return this.mUserMgmt.GetFeatureClassPermission_Internal(pGeoFeatureClass, Groups_Internal);
            }
            finally
            {
                this.mUserMgmt.CloseDBConnection();
                if (logger.IsDebugEnabled)
                    logger.Debug("End GeoFeatureClassPermission");
            }
        }

        /// <summary>
        /// Field permission, resolved through the same bracket and from this user's groups.
        /// </summary>
        public IGeoFieldPermission GetFieldPermission(GeoField pGeoField)
        {
            if (logger.IsDebugEnabled)
                logger.Debug("Start GetFieldPermission");
            if (pGeoField == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoField");

            try
            {
                this.mUserMgmt.CheckDBConnection();
                return this.mUserMgmt.GetFieldPermission_Internal(pGeoField, Groups_Internal);
            }
            finally
            {
                this.mUserMgmt.CloseDBConnection();
                if (logger.IsDebugEnabled)
                    logger.Debug("End GetFieldPermission");
            }
        }

        /// <summary>
        /// Map view permission, resolved through the same bracket and from this user's groups.
        /// </summary>
        public IGeoMapViewPermission GetMapViewPermission(GeoMapView pGeoMapView)
        {
            if (logger.IsDebugEnabled)
                logger.Debug("Start GetMapViewPermission");
            if (pGeoMapView == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoMapView");

            try
            {
                this.mUserMgmt.CheckDBConnection();
                return this.mUserMgmt.GetMapViewPermission_Internal(pGeoMapView, Groups_Internal);
            }
            finally
            {
                this.mUserMgmt.CloseDBConnection();
                if (logger.IsDebugEnabled)
                    logger.Debug("End GetMapViewPermission");
            }
        }

        /// <summary>
        /// Table permission, resolved through the same bracket and from this user's groups.
        /// </summary>
        public IGeoTablePermission GetTablePermission(GeoTable pGeoTable)
        {
            if (logger.IsDebugEnabled)
                logger.Debug("Start GetTablePermission");
            if (pGeoTable == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoTable");

            try
            {
                this.mUserMgmt.CheckDBConnection();
                return this.mUserMgmt.GetTablePermission_Internal(pGeoTable, Groups_Internal);
            }
            finally
            {
                this.mUserMgmt.CloseDBConnection();
                if (logger.IsDebugEnabled)
                    logger.Debug("End GetTablePermission");
            }
        }

        /// <summary>
        /// Passes null for both the application and the role, so neither narrows the request to the
        /// manager.
        /// </summary>
        public GeoApplicationAccessFlag[] GetApplicationAccessFlags()
        {
            if (logger.IsDebugEnabled)
                logger.Debug("Start GetApplicationAccessFlags");
            try
            {
                this.mUserMgmt.CheckDBConnection();
                return this.mUserMgmt.GetApplicationAccessFlags_Internal(null, Groups_Internal, null);
            }
            finally
            {
                this.mUserMgmt.CloseDBConnection();
                if (logger.IsDebugEnabled)
                    logger.Debug("End GetApplicationAccessFlags");
            }
        }

        /// <summary>
        /// Passes the application and null for the role. A null application is rejected before any
        /// connection is opened.
        /// </summary>
        public GeoApplicationAccessFlag[] GetApplicationAccessFlags(GeoApplication pGeoApplication)
        {
            if (logger.IsDebugEnabled)
                logger.Debug("Start GetApplicationAccessFlags:pGeoApplication");
            if (pGeoApplication == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoApplication");
            try
            {
                this.mUserMgmt.CheckDBConnection();
                return this.mUserMgmt.GetApplicationAccessFlags_Internal(pGeoApplication, Groups_Internal, null);
            }
            finally
            {
                this.mUserMgmt.CloseDBConnection();
                if (logger.IsDebugEnabled)
                    logger.Debug("End GetApplicationAccessFlags:pGeoApplication");
            }
        }

        /// <summary>
        /// Passes null for the application and the given role. A null role is rejected before any
        /// connection is opened.
        /// </summary>
        public GeoApplicationAccessFlag[] GetApplicationAccessFlags(GeoApplicationRole pGeoApplicationRole)
        {
            if (logger.IsDebugEnabled)
                logger.Debug("Start GetApplicationAccessFlags:pGeoApplicationRole");
            if (pGeoApplicationRole == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoApplicationRole");
            try
            {
                this.mUserMgmt.CheckDBConnection();
                return this.mUserMgmt.GetApplicationAccessFlags_Internal(null, Groups_Internal, pGeoApplicationRole);
            }
            finally
            {
                this.mUserMgmt.CloseDBConnection();
                if (logger.IsDebugEnabled)
                    logger.Debug("End GetApplicationAccessFlags:pGeoApplicationRole");
            }
        }

        /// <summary>
        /// Project configuration, resolved by the manager from this user's groups through the same
        /// connection bracket.
        /// </summary>
        public IGeoProjectConfiguration GetProjectConfiguration(GeoProject pGeoProject)
        {
            if (logger.IsDebugEnabled)
                logger.Debug("Start GetApplicationAccessFlags:pGeoProject");
            if (pGeoProject == null)
                throw new GeoException(GeoException.A_NULLREFERENCE, "pGeoProject");
            try
            {
                this.mUserMgmt.CheckDBConnection();
                return this.mUserMgmt.GetProjectConfiguration_Internal(pGeoProject, Groups_Internal);
            }
            finally
            {
                this.mUserMgmt.CloseDBConnection();
                if (logger.IsDebugEnabled)
                    logger.Debug("End GetApplicationAccessFlags:pGeoProject");
            }
        }
    }
}
