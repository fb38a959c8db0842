// Stand-in: the licence reader of the product is not part of the source and its licence format is
// unknown. This stand-in refuses every licence: no level is held, no licence is listed and every
// element licence code is answered with NoLicense. It makes no key and grants nothing.
using System.Collections.Generic;

namespace Ixvetia.Shared.WoLicense
{
	public class LicenseService : ILicenseService
	{
		public LicenseService(ConfigurationProfile configurationProfile)
		{
		}

		public bool HasFlexLicense => false;

		public bool HasFullLevel => false;

		public bool HasMobileLicense => false;

		public bool HasUserManLicense => false;

		public void RefreshLicenseLevel(string[] content, string location = null)
		{
		}

		public void RefreshLicenseLevel(string path = null)
		{
		}

		public LicenseElement CheckLicenseForElementLicenseCode(string lic)
		{
			return LicenseElement.NoLicense;
		}

		public List<LicenseInformation> GetLicenses(string path = null)
		{
			return new List<LicenseInformation>();
		}

		public List<LicenseInformation> GetLicenses(string[] content, string location = null)
		{
			return new List<LicenseInformation>();
		}

		public LicenseIcon GetLicenseIconFromLicenseString(string licenseString)
		{
			return LicenseIcon.None;
		}
	}
}
