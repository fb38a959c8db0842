namespace Ixvetia.Shared.XmlAdapter.History.Events
{
	/// <summary>
	/// Wird zum Neuladen eines <see cref="IXmlElement"/> benutzt,
	/// wenn ein Attribut der Text ist.
	/// </summary>
	public class ReloadXmlElementAttributeEvent
	{
		#region Felder

		/// <summary>
		/// Das neu zu ladende <see cref="IXmlElement"/>.
		/// </summary>
		private readonly IXmlElement _xmlElement;

		/// <summary>
		/// Name des Attributes, durch das das <see cref="IXmlElement"/> neu geladen wird.
		/// </summary>
		private readonly string _attribute;

		#endregion

		#region Konstruktoren

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="ReloadXmlElementAttributeEvent"/>-Klasse.
		/// </summary>
		/// <param name="xmlElement">
		/// Das <see cref="IXmlElement"/> das neu zu laden ist.
		/// </param>
		/// <param name="attribute">
		/// Das Attribut, welches das aufgerufene <see cref="IXmlElement"/> widerspiegelt.
		/// </param>
		public ReloadXmlElementAttributeEvent(IXmlElement xmlElement, string attribute)
		{
			// The receiver reloads this element because the given attribute supplies its displayed
			// text.
			_xmlElement = xmlElement;
			// Attribute name; together with the element, this identifies what to refresh.
			_attribute = attribute;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Liefert das neu zu ladende <see cref="IXmlElement"/>.
		/// </summary>
		public IXmlElement XmlElement => _xmlElement;

		/// <summary>
		/// Liefert den Namen des Attributes, das das <see cref="IXmlElement"/>
		/// neu lädt.
		/// </summary>
		public string Attribute => _attribute;

		#endregion
	}
}
