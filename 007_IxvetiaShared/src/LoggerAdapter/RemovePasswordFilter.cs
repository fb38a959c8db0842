using System.Text.RegularExpressions;

namespace Ixvetia.Shared.LoggerAdapter
{
	/// <summary>
	/// Replaces the value of every password parameter in a message before it is logged: url
	/// parameters (password=...) as well as JSON or XML-attribute style values ("password":"...",
	/// password="...").
	/// </summary>
	public class RemovePasswordFilter : ILoggingFilter
	{
		public const string MaskedValue = "***";

		private static readonly Regex PasswordValue = new Regex(
			@"(?<Label>""?\b\w*(password|passwort|pwd)\w*""?\s*[=:]\s*)(""[^""]*""|'[^']*'|[^&\s,;""'<>}]+)",
			RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

		public string FilterLogMessage(object text)
		{
			string message = text?.ToString();
			if (string.IsNullOrEmpty(message))
			{
				return message;
			}
			return PasswordValue.Replace(message, m => m.Groups["Label"].Value + MaskedValue);
		}
	}
}
