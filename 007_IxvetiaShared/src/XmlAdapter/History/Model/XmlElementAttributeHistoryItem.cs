namespace Ixvetia.Shared.XmlAdapter.History.Model
{
	/// <summary>
	/// Historien-Element für XmlElement mit Attribut-Unterstützung.
	/// 
	/// Behandlung von Änderungen an Attributen eines <see cref="IXmlElement"/>. 
	/// </summary>
	public abstract class XmlElementAttributeHistoryItem : XmlElementHistoryItem
	{
		/// <summary>
		/// Name des Attributs, welches sich ändert.
		/// </summary>
		private readonly string _attributeName;

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="xmlElement">Von Änderung betroffenes Element. </param>
		/// <param name="attributeName">Name des Attributs, welches sich ändert. </param>
		protected XmlElementAttributeHistoryItem(IXmlElement xmlElement,
		                                         string attributeName) :
			base(xmlElement)
		{
			_attributeName = attributeName;
		}

		///<summary>
		///Attributname.
		///</summary>
		public string AttributeName => _attributeName;

		/// <summary>
		/// Feststellen, ob ein anderes <see cref="XmlElementHistoryItem"/> das
		/// inverse Item ist.
		/// </summary>
		/// <param name="other">
		/// Zu prüfendes <see cref="XmlElementHistoryItem"/>.
		/// </param>
		/// <returns>
		/// <c>True</c>, wenn das andere <see cref="XmlElementHistoryItem"/> (other) das
		/// inverse Item ist, sonst <c>false</c>.
		/// </returns>
		public override bool IsInverse(IHistoryItem other)
		{
			// Beyond the base check, the other item must also be an attribute item for the same
			// attribute name; names are compared case-sensitively, and a null name on this item
			// throws.
			return     base.IsInverse(other)
			           && other is XmlElementAttributeHistoryItem item
			           && item.AttributeName.Equals(AttributeName);
		}
	}
}
