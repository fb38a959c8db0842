/*
 * Undoable change record tied to one XML element; items can be compared for inversion, merged, and
 * undone or redone through a Caliburn.Micro event aggregator.
 */
using Caliburn.Micro;

namespace Ixvetia.Shared.XmlAdapter.History.Model
{
	public
		interface IHistoryItem
	{
		bool IsInverse(IHistoryItem other);
		bool CanMerge(IHistoryItem other);
		IHistoryItem Merge(IHistoryItem other);
		void Undo(IEventAggregator eventAggregator);
		void Redo(IEventAggregator eventAggregator);
		IXmlElement XmlElement { get; }
	}
}
