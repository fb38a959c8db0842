/*
 * User account contract with a login, contact fields, password timestamp values and password
 * handling.
 */
namespace Ixvetia.UmDb.GeoProjectAdapter
{
    public interface IGeoUser
    {
        string Login { get; set; }
        string Firstname { get; set; }
        string Lastname { get; set; }
        string Phone { get; set; }
        /// <summary>
        /// EncryptedPassword and PasswordSalt have no setters, so callers set them as a pair
        /// through SetEncryptedPassword.
        /// </summary>
        string EncryptedPassword { get; }
        string PasswordSalt { get; }
        string Email { get; set; }
        string Fax { get; set; }
        string Name { get; set; }
        string Cellphone { get; set; }
        /// <summary>
        /// The password timestamp is held both as a long and as a nullable DateTime, and both can
        /// be set.
        /// </summary>
        long PwdTimestamp { get; set; }
        System.DateTime? PwdTimestampDate { get; set; }
        void ResetPassword();
        void SetEncryptedPassword(string pwdEncrypted, string pwdSalt);
    }
}
