using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Shared.Event
{
	/// <summary>
	/// Basis Class für Events
	/// </summary>
	/// <typeparam name="T">Typparameter</typeparam>
	public class Event<T>
	{
		/// <summary>
		/// Event Daten
		/// </summary>
		public T Data { get; set; }

		/// <summary>
		/// Definiert den Eventtyp
		/// </summary>
		public EventType EventType { get; set; }

		/// <summary>
		/// Experimentkonfiguration
		/// </summary>
		public IProjectConfiguration ProjectConfiguration { get; set; }

		/// <summary>
		/// The configuration is optional and stays null when not given. The event type comes from
		/// the caller and is not derived from the data.
		/// </summary>
		public Event(T data, EventType type, IProjectConfiguration configuration = null)
		{
			ProjectConfiguration = configuration;
			Data = data;
			EventType = type;
		}
	}
}
