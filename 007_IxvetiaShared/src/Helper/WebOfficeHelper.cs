using Ixvetia.Globalisation.Helper;

namespace Ixvetia.Shared.Helper
{
	/// <summary>
	/// Links into the WebOffice documentation.
	/// </summary>
	public static class WebOfficeHelper
	{
		public enum DocumentationKeys
		{
			HTTP_404
		}

		/// <summary>
		/// The documentation page of <paramref name="key"/> in the German or English documentation,
		/// after the current culture, built as the profile builds its documentation pages.
		/// </summary>
		public static string GetDocumentationUrl(DocumentationKeys key)
		{
			return Configuration.WODocumentationPage
				+ (GlobalisationHelper.IsCultureDe ? Resources.Strings.DocumentationPathDE : Resources.Strings.DocumentationPath)
				+ key.ToString().ToLower() + "/";
		}
	}
}
