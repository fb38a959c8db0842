/*
 * Undo and redo service contract with WPF commands and matching Can checks, item pushing, grouping
 * through HistoryGrouping, per-element subscription, clearing and an active switch.
 */
using System.Windows.Input;
using Ixvetia.Shared.XmlAdapter.History.Model;

namespace Ixvetia.Shared.XmlAdapter.History.Service
{
	public interface IXmlElementHistoryService
	{
		ICommand UndoCommand { get; }
		ICommand RedoCommand { get; }
		void Undo();
		bool CanUndo();
		void Redo();
		bool CanRedo();
		void PushHistoryItem(IHistoryItem item);
		HistoryGrouping Group(string description = null);
		void HistoryGroupingDisposed();
		void Subscribe(IXmlElement xmlElement);
		void Unsubscribe(IXmlElement xmlElement);
		void Clear();
		bool IsActive { get; set; }
	}
}
