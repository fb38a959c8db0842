using System;

namespace Ixvetia.Shared
{
    /// <summary>
    /// Test double for IConfigurationProfileServiceSettings that stores every value as a plain
    /// auto-property, with no validation, persistence or encryption. Unset strings stay null, the
    /// token time stays 0 and IsLogRestResponses stays false, so a test must set whatever the code
    /// under test reads. WOAdminPassword and WOAdminPasswordDecrypted are independent fields:
    /// setting one never updates the other, so a test needing both must set them to matching values
    /// itself.
    /// </summary>
    public class ConfigurationProfileServiceSettingsMock : IConfigurationProfileServiceSettings
    {
        #region Implementation of IConfigurationProfileServiceSettings

        /// <summary>
        /// Gets or sets the current Web Office REST access token.
        /// </summary>
        /// <value>The current Web Office REST access token.</value>
        public String CurrentWebOfficeRestAccessToken { get; set; }

        /// <summary>
        /// Gets or sets the current Web Office REST access token time in ms.
        /// </summary>
        public long CurrentWebOfficeRestAccessTokenTimeMs { get; set; }

        /// <summary>
        /// Gets or sets the current language.
        /// </summary>
        /// <value>The current language.</value>
        public String Language { get; set; }

        /// <summary>
        /// Gets or sets the web office REST URL.
        /// </summary>
        /// <value>The web office REST URL.</value>
        public String WORestUrl { get; set; }

        /// <summary>
        /// Gets or sets the web office admin password.
        /// </summary>
        /// <value>The web office admin password.</value>
        public String WOAdminPassword { get; set; }

        /// <summary>
        /// Gets or sets the decrypted (plain text) version of the web office admin password.
        /// </summary>
        /// <value>The web office admin password decrypted.</value>
        public String WOAdminPasswordDecrypted { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [log rest responses].
        /// </summary>
        /// <value><c>true</c> if [log rest responses]; otherwise, <c>false</c>.</value>
        public bool IsLogRestResponses { get; set; }

        /// <summary>
        /// Gets or sets the xsd version number of the program.
        /// </summary>
        public String XsdVersionNumber { get; set; }

        #endregion
    }
}
