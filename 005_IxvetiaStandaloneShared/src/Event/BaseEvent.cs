namespace Ixvetia.Standalone.Shared.Event
{
	/// <summary>
	/// Basis Class für Events
	/// </summary>
	public abstract class BaseEvent
	{
		/// <summary>
		/// Definiert den Typ des Events
		/// </summary>
		public EventType EventType { get; set; }
	}
}
