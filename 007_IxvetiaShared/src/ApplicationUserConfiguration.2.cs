/*
 * Holds per-user settings that Json.NET reads and writes in opt-in mode, so only members marked
 * JsonProperty are stored. SetDefaultConfiguration chooses a profile name from the shared
 * Configuration profile list and turns off automatic layer ID sorting.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using Ixvetia.Standalone.Portal;

namespace Ixvetia.Shared
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ApplicationUserConfiguration
    {

        /// <summary>
        /// Has no initializer, so it stays null until it is assigned or deserialized.
        /// </summary>
        private List<PortalConnection> _portalConnection;
        [JsonProperty()]
        public List<PortalConnection> PortalConnections {
            get { return this._portalConnection; }
            set { this._portalConnection = value; }
        }

        public void SetDefaultConfiguration()
        {
            // With no profiles, the default name is still selected even though it is not in the
            // list.
            if (Configuration.ConfigurationProfiles.Count <= 0) {
                SelectedUserConfigurationName = Configuration.DefaultProfileName;
            }
            else if (Configuration.ConfigurationProfiles.Contains(Configuration.DefaultProfileName)) {
                SelectedUserConfigurationName = Configuration.DefaultProfileName;
            }
            else {
                // Reached only when profiles exist but none matches the default name, so the first
                // listed profile is used.
                SelectedUserConfigurationName = Configuration.ConfigurationProfiles.FirstOrDefault();
            }

            // Only this flag is reset; IsArcMapProLogLayerIds keeps its current value.
            IsArcMapAutomaticallySortLayerIds = false;
        }


        private string _selectedUserConfigurationName;

        [JsonProperty()]
        public string SelectedUserConfigurationName {
            get { return _selectedUserConfigurationName; }
            set { _selectedUserConfigurationName = value; }
        }

        private List<string> _lastLogConfigurationHashsum;

        [JsonProperty()]
        public List<string> LastLogConfigurationHashsum {
            get { return _lastLogConfigurationHashsum; }
            set { _lastLogConfigurationHashsum = value; }
        }

		private bool _isArcMapAutomaticallySortLayerIds = false;

		/// <summary>
		/// Populate sets false when the JSON lacks this property, and a false value is still
		/// written on save.
		/// </summary>
		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
		[DefaultValue(false)]
		public bool IsArcMapAutomaticallySortLayerIds {
			get { return _isArcMapAutomaticallySortLayerIds; }
			set { _isArcMapAutomaticallySortLayerIds = value; }
		}

        private bool _isArcMapProLogLayerIds;

        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(false)]
        public bool IsArcMapProLogLayerIds {
            get { return _isArcMapProLogLayerIds; }
            set { _isArcMapProLogLayerIds = value; }
        }
    }
}
