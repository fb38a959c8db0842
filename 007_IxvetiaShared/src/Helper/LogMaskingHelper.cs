using System.Text.RegularExpressions;

namespace Ixvetia.Shared.Helper
{
	/// <summary>
	/// Masks session identifiers before text is written to a log.
	/// </summary>
	public static class LogMaskingHelper
	{
		public const string MaskedValue = "***";

		/// <summary>
		/// Masks the value of every session id fragment found in <paramref name="text"/>.
		/// </summary>
		public static string MaskSessionIds(string text)
		{
			// Null and empty text come back unchanged.
			if (string.IsNullOrEmpty(text))
			{
				return text;
			}
			// Only the value is replaced: the text captured by the pattern's "Label" group is kept
			// and followed by the mask. A pattern without that group leaves just the mask.
			return SessionIdFragment.Replace(text, delegate (Match m)
			{
				return m.Groups["Label"].Value + LogMaskingHelper.MaskedValue;
			});
		}

		private static readonly Regex SessionIdFragment = new Regex(ErrorMessages.ZT(), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
	}
}
