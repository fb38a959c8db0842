using System.Collections.Generic;

namespace Ixvetia.Shared.WoLicense
{
	public interface ILicenseService
	{
		bool HasFlexLicense { get; }
		bool HasFullLevel { get; }
		bool HasMobileLicense { get; }
		bool HasUserManLicense { get; }

		/// <summary>
		/// Reads licences from text lines already loaded; location tells where they came from.
		/// </summary>
		void RefreshLicenseLevel(string[] content, string location = null);
		/// <summary>
		/// Reads licences from a file at the path.
		/// </summary>
		void RefreshLicenseLevel(string path = null);
		/// <summary>
		/// Tells whether the element needing this licence code may be used, ignored or must be
		/// refused.
		/// </summary>
		LicenseElement CheckLicenseForElementLicenseCode(string lic);
		List<LicenseInformation> GetLicenses(string path = null);
		List<LicenseInformation> GetLicenses(string[] content, string location = null);
		LicenseIcon GetLicenseIconFromLicenseString(string licenseString);
	}

	/// <summary>
	/// IgnoreLicense covers parts that are not licensed but are not used on the server, so they
	/// need not be refused.
	/// </summary>
	public enum LicenseElement
	{
		/// <summary>
		/// no lic for important part wo_full etc or for element completly at least for derived elements from this for sub elements (PPT)
		/// </summary>
		NoLicense,

		/// <summary>
		/// no license for this part of schema, but can be ignored because it will not be used on server (WP)
		/// </summary>
		IgnoreLicense,
		
		/// <summary>
		/// have required license for this element
		/// </summary>
		OkLicense
	}

	/// <summary>
	/// None is last, so adding a level after Advanced shifts its number.
	/// </summary>
	public enum LicenseIcon
	{
		Basic,
		Standard,
		Advanced,
		None
	}
}
