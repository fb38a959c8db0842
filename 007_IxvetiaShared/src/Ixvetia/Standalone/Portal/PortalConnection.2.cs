/*
 * Holds a portal's URL, username, stored password and active flag, and treats two connections as
 * equal when their URLs, their PasswordDecrypted values and their active flags match.
 */
namespace Ixvetia.Standalone.Portal
{
    using Ixvetia.Shared;

    public class PortalConnection
    {
        private string _portalUrl;
        private string _username;
        private string _password;

        private bool _isActive;

        public string PortalUrl
        {
            get => _portalUrl;
            set => _portalUrl = value;
        }

        public string Username
        {
            get => _username;
            set => _username = value;
        }

        public string Password
        {
            get => _password;
            set => _password = value;
        }

        /// <summary>
        /// Returns null for a null or empty Password; otherwise passes the stored value to
        /// CFacade.DP with fixed arguments, so each read repeats that call.
        /// </summary>
        public string PasswordDecrypted =>
            string.IsNullOrEmpty(Password)
                ? null
                : new CFacade().DP(Password, Shared.CLib.Environment.WO_ADMIN, false, App.Strings.StringTable.GetString1());

        public bool IsActive
        {
            get => _isActive;
            set => _isActive = value;
        }

        public override bool Equals(object obj)
        {
            if (obj is PortalConnection obj2)
            {
                // URLs match after lowercasing and trimming, so " Example.COM " equals
                // "example.com", and two null URLs match; Username is never compared.
                if (string.Equals(obj2.PortalUrl?.ToLower()?.Trim(), PortalUrl?.ToLower()?.Trim())
                    && string.Equals(obj2.PasswordDecrypted, PasswordDecrypted)
                    && obj2.IsActive == IsActive)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
