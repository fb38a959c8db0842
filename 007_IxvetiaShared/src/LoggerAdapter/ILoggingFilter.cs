namespace Ixvetia.Shared.LoggerAdapter
{
	/// <summary>
	/// if a filter is set for a log adapter class all text to log have to checked
	/// for avoiding to log specific text that contains or not contains the filter
	/// </summary>
	public interface ILoggingFilter
	{
		/// <summary>
		/// Takes any object and returns the text that may be logged.
		/// </summary>
		string FilterLogMessage(object text);
	}
}
