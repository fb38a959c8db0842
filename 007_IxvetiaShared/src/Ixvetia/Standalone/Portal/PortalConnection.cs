/*
 * Holds a portal URL, username, stored password string and active flag, with public properties
 * wrapping private auto-properties. PasswordDecrypted derives a value from the stored password
 * through CFacade.DP on each read, and Newtonsoft JSON skips it. Equality combines a normalized
 * URL, the derived password values and the active flag.
 */
using System;
using Ixvetia.Shared;

namespace Ixvetia.Standalone.Portal
{
    /// <summary>
    /// Class PortalConnection.
    /// </summary>
    public class PortalConnection
    {
        private string _portalUrl { get; set; }

        private string _username { get; set; }

        private string _password { get; set; }

        private bool isActive = false;

        /// <summary>
        /// Gets or sets the portal URL.
        /// </summary>
        /// <value>The portal URL.</value>
        public string PortalUrl
        {
            get { return _portalUrl; }
            set { _portalUrl = value; }
        }

        /// <summary>
        /// Gets or sets the username.
        /// </summary>
        /// <value>The username.</value>
        public string Username
        {
            get { return _username; }
            set { _username = value; }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// Newtonsoft.Json leaves this computed value out of serialized output, so only the stored
        /// Password string is written.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string PasswordDecrypted
        {
            get
            {
                // A null or empty stored password returns null at once, without creating a
                // CFacade.
                if (string.IsNullOrEmpty(_password))
                {
                    return null;
                }

                // A new CFacade is built on every read and nothing is cached, so each Equals call
                // does this twice.
                CFacade cc = new CFacade();
                return cc.DP(Password, Ixvetia.Shared.CLib.Environment.WO_ADMIN, false, ErrorMessages.a());
            }
        }

        public bool IsActive
        {
            get
            {
                return isActive;
            }
            set
            {
                isActive = value;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj is PortalConnection)
            {
                var other = obj as PortalConnection;

                if (string.Equals(other.PortalUrl?.ToLower()?.Trim(), this.PortalUrl?.ToLower()?.Trim()))
                {
                    // Username is not compared. Passwords compare by derived value rather than
                    // stored string, and two empty stored passwords both give null and so match.
                    var result = string.Equals(other.PasswordDecrypted, this.PasswordDecrypted);
                    result = result && other.IsActive == IsActive;
                    return result;
                }
            }

            return false;
        }
    }
}
