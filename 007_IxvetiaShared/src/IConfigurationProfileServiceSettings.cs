using System.ServiceModel;

namespace Ixvetia.Shared
{
	/// <summary>
	///     all configuration profile items have to be readwrite, because all configuration profile items
	///     have also to be readwrite in wpf dialog -> so they have not to be implemented in every part of application
	/// </summary>
	[ServiceContract]
	public interface IConfigurationProfileServiceSettings
	{
		/// <summary>
		/// The token and its time in milliseconds are read and written together, so keep them in
		/// step.
		/// </summary>
		string CurrentWebOfficeRestAccessToken { get; set; }
		long CurrentWebOfficeRestAccessTokenTimeMs { get; set; }
		string Language { get; set; }
		string WORestUrl { get; }
		string WOAdminPassword { get; set; }
		/// <summary>
		/// The decrypted password is read only and follows from WOAdminPassword, so set the stored
		/// form instead.
		/// </summary>
		string WOAdminPasswordDecrypted { get; }
		bool IsLogRestResponses { get; set; }
		string XsdVersionNumber { get; }
	}
}
