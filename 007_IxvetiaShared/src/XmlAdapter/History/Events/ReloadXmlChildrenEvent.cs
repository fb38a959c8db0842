namespace Ixvetia.Shared.XmlAdapter.History.Events
{
	/// <summary>
	/// Wird vom Undo/Redo-Dienst geworfen, wenn die Elemente eines
	/// <see cref="IXmlElement"/> neu zu laden sind.
	/// </summary>
	public class ReloadXmlChildrenEvent
	{
		#region Felder

		/// <summary>
		/// Parent whose child nodes must be reloaded after undo or redo.
		/// </summary>
		private readonly IXmlElement _xmlElement;
		/// <summary>
		/// The child concerned; it may be null when the whole set of children is reloaded.
		/// </summary>
		private readonly IXmlElement _childElement;

		#endregion

		#region Konstruktoren

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="ReloadXmlChildrenEvent"/>-Klasse.
		/// </summary>
		/// <param name="xmlElement">
		/// <see cref="IXmlElement"/> dessen Kindknoten neu geladen
		/// werden sollen.
		/// </param>
		/// <param name="childElement">Das zu ladende <see cref="IXmlElement"/>.</param>
		public ReloadXmlChildrenEvent(IXmlElement xmlElement, IXmlElement childElement)
		{
			_xmlElement = xmlElement;
			_childElement = childElement;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Das <see cref="IXmlElement"/>, dessen Kindknoten neu geladen
		/// werden sollen, auslesen.
		/// </summary>
		public IXmlElement XmlElement => _xmlElement;

		/// <summary>
		/// The child element to load, passed in alongside the parent.
		/// </summary>
		public IXmlElement ChildElement => _childElement;

		#endregion
	}
}
