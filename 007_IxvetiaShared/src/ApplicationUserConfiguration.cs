/*
 * Holds per-user settings that Newtonsoft.Json serializes opt-in, so only members marked
 * JsonProperty reach the JSON: portal connections, the chosen profile name, log configuration
 * hashsums, two layer-id flags and trusted server certificates. SetDefaultConfiguration resets
 * only the profile choice and the sort flag and leaves the other members as they are.
 */
namespace Ixvetia.Shared
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using Newtonsoft.Json;
	using Ixvetia.Shared.ServerCertificateManager;
	using Ixvetia.Standalone.Portal;

	/// <summary>
	/// With OptIn, the private backing fields are not written themselves, so a new property
	/// persists only if it carries JsonProperty.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class ApplicationUserConfiguration
	{
		private List<PortalConnection> _portalConnections;

		private string _selectedUserConfigurationName;

		private List<string> _lastLogConfigurationHashsum;

		private bool _isArcMapAutomaticallySortLayerIds;

		private bool isArcMapProLogLayerIds;

		private List<TrustedServerCertificate> _trustedServerCertificates;

		public ApplicationUserConfiguration()
		{
		}

		/// <summary>
		/// Picks the default profile name when no profiles exist or the list contains it, otherwise
		/// the first listed one; for example, profiles {"A","B"} without the default yield "A".
		/// </summary>
		public void SetDefaultConfiguration()
		{
			if (Configuration.ConfigurationProfiles.Count <= 0)
			{
				SelectedUserConfigurationName = Configuration.DefaultProfileName;
			}
			else if (Configuration.ConfigurationProfiles.Contains(Configuration.DefaultProfileName))
			{
				SelectedUserConfigurationName = Configuration.DefaultProfileName;
			}
			else
			{
				SelectedUserConfigurationName = Configuration.ConfigurationProfiles.FirstOrDefault();
			}

			IsArcMapAutomaticallySortLayerIds = false;
		}

		[JsonProperty]
		public List<PortalConnection> PortalConnections
		{
			get => _portalConnections;
			set => _portalConnections = value;
		}

		[JsonProperty]
		public string SelectedUserConfigurationName
		{
			get => _selectedUserConfigurationName;
			set => _selectedUserConfigurationName = value;
		}

		[JsonProperty]
		public List<string> LastLogConfigurationHashsum
		{
			get => _lastLogConfigurationHashsum;
			set => _lastLogConfigurationHashsum = value;
		}

		/// <summary>
		/// Populate with DefaultValue(false) sets false when the key is missing from the JSON being
		/// read.
		/// </summary>
		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
		[DefaultValue(false)]
		public bool IsArcMapAutomaticallySortLayerIds
		{
			get => _isArcMapAutomaticallySortLayerIds;
			set => _isArcMapAutomaticallySortLayerIds = value;
		}

		[JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
		[DefaultValue(false)]
		public bool IsArcMapProLogLayerIds
		{
			get => isArcMapProLogLayerIds;
			set => isArcMapProLogLayerIds = value;
		}

		[JsonProperty()]
		public List<TrustedServerCertificate> TrustedServerCertificates
		{
			get => _trustedServerCertificates;
			set => _trustedServerCertificates = value;
		}
	}
}
