/*
 * Wraps a GeoUser behind IGeoUser, forwarding contact details, login and password timestamps for
 * both reads and writes. The stored password hash and salt are exposed read-only and can be
 * changed here only through SetEncryptedPassword, which resets the password before storing the new
 * pair.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
    internal class GeoUserAdapter : IGeoUser
    {
        private GeoUser geoUser;

        public GeoUserAdapter(GeoUser geoUser)
        {
            this.geoUser = geoUser;
        }

        public string Login
        {
            get => geoUser.Login;
            set => geoUser.Login = value;
        }
        public string Firstname
        {
            get => geoUser.Firstname;
            set => geoUser.Firstname = value;
        }
        public string Lastname
        {
            get => geoUser.Lastname;
            set => geoUser.Lastname = value;
        }
        public string Phone
        {
            get => geoUser.Phone;
            set => geoUser.Phone = value;
        }
        public string EncryptedPassword => geoUser.EncryptedPassword;

        public string Email
        {
            get => geoUser.Email;
            set => geoUser.Email = value;
        }
        public string Fax
        {
            get => geoUser.Fax;
            set => geoUser.Fax = value;
        }
        public string Name
        {
            get => geoUser.Name;
            set => geoUser.Name = value;
        }
        public string PasswordSalt => geoUser.PasswordSALT;
        public string Cellphone
        {
            get => geoUser.Cellphone;
            set => geoUser.Cellphone = value;
        }
        /// <summary>
        /// The raw timestamp and its date form are forwarded separately; no conversion between them
        /// happens here.
        /// </summary>
        public long PwdTimestamp
        {
            get => geoUser.PwdTimestamp;
            set => geoUser.PwdTimestamp = value;
        }
        public System.DateTime? PwdTimestampDate
        {
            get => geoUser.PwdTimestampDate;
            set => geoUser.PwdTimestampDate = value;
        }

        public void ResetPassword()
        {
            // Does nothing when no user is wrapped, whereas the other members dereference it
            // directly.
            geoUser?.ResetPassword();
        }

        public void SetEncryptedPassword(string encryptedPassword, string passwordSalt)
        {
            // The reset runs before the new hash and salt are written, so the pair set here is
            // what remains on the user.
            geoUser.ResetPassword();
            geoUser.SetEnryptedPassword(encryptedPassword, passwordSalt);
        }
    }
}
