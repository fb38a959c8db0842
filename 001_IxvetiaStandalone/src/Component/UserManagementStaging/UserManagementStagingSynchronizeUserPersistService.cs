/*
 * Stores and reads small text files in the go-live staging UI data directory: the names of the
 * selected staging and production configuration profiles, plus two password-synchronisation flags.
 * Each setting has its own path, rebuilt from the configured directory on every access. Persist
 * methods overwrite their file, while load methods turn any failure into a default: true for the
 * flags and null for the profiles.
 */
using System;
using System.IO;
using Ixvetia.Shared;

namespace Ixvetia.Standalone.Component.UserManagementStaging
{
    public class UserManagementStagingSynchronizeUserPersistService
    {
        /// <summary>
        /// Despite the .json extension, each file holds a bare string, either a profile name or the
        /// word true or false.
        /// </summary>
        public string WOAuthorAppDirectoryUIDataGoLiveStagingSelectedStaging => Path.Combine(Configuration.WOAuthorAppDirectoryUIDataGoLiveStaging, $"IXVETIA_CONFIG_USERS_SELECTED_STAGING.json");
        public string WOAuthorAppDirectoryUIDataGoLiveStagingSelectedProduction => Path.Combine(Configuration.WOAuthorAppDirectoryUIDataGoLiveStaging, $"IXVETIA_CONFIG_USERS_SELECTED_PRODUCTION.json");
        public string WOAuthorAppDirectoryUIDataGoLiveStagingIsSynchronisePassword => Path.Combine(Configuration.WOAuthorAppDirectoryUIDataGoLiveStaging, $"IXVETIA_CONFIG_USERS_PASSWORD.json");
        public string WOAuthorAppDirectoryUIDataGoLiveStagingIsSynchronisePasswordExpiration => Path.Combine(Configuration.WOAuthorAppDirectoryUIDataGoLiveStaging, $"IXVETIA_CONFIG_USERS_PASSWORD_EXPIRATION.json");

        internal void PersistSelectedConfigurationProfileProduction(ConfigurationProfile selectedConfigurationProfileProduction)
        {
            // A missing profile or name writes nothing, leaving any earlier selection on disk.
            if (selectedConfigurationProfileProduction == null || selectedConfigurationProfileProduction.Name == null) return;
            File.WriteAllText(WOAuthorAppDirectoryUIDataGoLiveStagingSelectedProduction, selectedConfigurationProfileProduction?.Name);
        }

        internal void PersistSelectedConfigurationProfileStaging(ConfigurationProfile selectedConfigurationProfileStaging)
        {
            if (selectedConfigurationProfileStaging == null || selectedConfigurationProfileStaging.Name == null) return;
            File.WriteAllText(WOAuthorAppDirectoryUIDataGoLiveStagingSelectedStaging, selectedConfigurationProfileStaging?.Name);
        }

        internal bool LoadIsSynchronisedPassword()
        {
            try
            {
                // Exact ordinal match: only the text 'true' gives true, while 'True' or 'false'
                // give false; a missing or unreadable file throws and falls to the default below.
                return String.Equals(File.ReadAllText(WOAuthorAppDirectoryUIDataGoLiveStagingIsSynchronisePassword), "true");
            }
            catch (Exception)
            {
                // Defaults to synchronising when the flag cannot be read, for example before it
                // was ever saved.
                return true;
            }
        }

        internal bool LoadIsSynchronisedPasswordExpiration()
        {
            try
            {
                return String.Equals(File.ReadAllText(WOAuthorAppDirectoryUIDataGoLiveStagingIsSynchronisePasswordExpiration), "true");
            }
            catch (Exception)
            {
                return true;
            }
        }

        internal void PersistIsSynchronisedPassword(bool value)
        {
            // Writes the same literals the loader compares against, so a save followed by a load
            // returns the same value.
            File.WriteAllText(WOAuthorAppDirectoryUIDataGoLiveStagingIsSynchronisePassword, value ? "true" : "false");
        }

        internal void PersistIsSynchronisedPasswordExpiration(bool value)
        {
            File.WriteAllText(WOAuthorAppDirectoryUIDataGoLiveStagingIsSynchronisePasswordExpiration, value ? "true" : "false");
        }

        internal ConfigurationProfile LoadSelectedConfigurationProfileProduction()
        {
            try
            {
                // The stored text is used as a profile name; any exception from the read or the
                // lookup yields null, meaning no selection.
                return Configuration.GetProfileByName(File.ReadAllText(WOAuthorAppDirectoryUIDataGoLiveStagingSelectedProduction));
            }
            catch (Exception)
            {
                return null;
            }
        }

        internal ConfigurationProfile LoadSelectedConfigurationProfileStaging()
        {
            try
            {
                return Configuration.GetProfileByName(File.ReadAllText(WOAuthorAppDirectoryUIDataGoLiveStagingSelectedStaging));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
