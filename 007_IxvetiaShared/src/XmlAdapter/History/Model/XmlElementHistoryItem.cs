using Caliburn.Micro;

namespace Ixvetia.Shared.XmlAdapter.History.Model
{
	/// <summary>
	/// Historien-Element für ein <see cref="IXmlElement"/>: Basis der Attribut- und
	/// Kind-Element-Änderungen.
	/// </summary>
	public abstract class XmlElementHistoryItem : IHistoryItem
	{
		private readonly IXmlElement _xmlElement;

		protected XmlElementHistoryItem(IXmlElement xmlElement)
		{
			_xmlElement = xmlElement;
		}

		public IXmlElement XmlElement => _xmlElement;

		/// <summary>
		/// Inverse items belong to the same element; subclasses add their own conditions.
		/// </summary>
		public virtual bool IsInverse(IHistoryItem other)
		{
			return other is XmlElementHistoryItem item && ReferenceEquals(item.XmlElement, XmlElement);
		}

		public virtual bool CanMerge(IHistoryItem other)
		{
			return false;
		}

		public virtual IHistoryItem Merge(IHistoryItem other)
		{
			return this;
		}

		public abstract void Undo(IEventAggregator eventAggregator);

		public abstract void Redo(IEventAggregator eventAggregator);
	}
}
