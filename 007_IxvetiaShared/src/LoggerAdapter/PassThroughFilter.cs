namespace Ixvetia.Shared.LoggerAdapter
{
	/// <summary>
	/// Logs every message unchanged (its text form; null stays null).
	/// </summary>
	public class PassThroughFilter : ILoggingFilter
	{
		public string FilterLogMessage(object text)
		{
			return text?.ToString();
		}
	}
}
