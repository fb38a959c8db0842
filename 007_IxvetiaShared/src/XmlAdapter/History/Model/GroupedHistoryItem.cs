using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;

namespace Ixvetia.Shared.XmlAdapter.History.Model
{
	/// <summary>
	/// Several history items that are undone and redone as one step: undo runs them in reverse
	/// order, redo in the order they were added.
	/// </summary>
	public class GroupedHistoryItem : IHistoryItem
	{
		private readonly List<IHistoryItem> _items = new List<IHistoryItem>();

		public GroupedHistoryItem(string description)
		{
		}

		public bool HasItems => _items.Count > 0;

		/// <summary>
		/// The element of the first item, null while the group is empty.
		/// </summary>
		public IXmlElement XmlElement => _items.FirstOrDefault()?.XmlElement;

		public void AddItem(IHistoryItem item)
		{
			_items.Add(item);
		}

		public bool IsInverse(IHistoryItem other)
		{
			return false;
		}

		public bool CanMerge(IHistoryItem other)
		{
			return false;
		}

		public IHistoryItem Merge(IHistoryItem other)
		{
			return this;
		}

		public void Undo(IEventAggregator eventAggregator)
		{
			for (int i = _items.Count - 1; i >= 0; i--)
			{
				_items[i].Undo(eventAggregator);
			}
		}

		public void Redo(IEventAggregator eventAggregator)
		{
			foreach (IHistoryItem item in _items)
			{
				item.Redo(eventAggregator);
			}
		}
	}
}
