using System.Collections.Generic;
using System.Windows.Input;

using Caliburn.Micro;

using Ixvetia.Shared.Command;
using Ixvetia.Shared.Common;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.XmlAdapter.History.Events;
using Ixvetia.Shared.XmlAdapter.History.Model;

namespace Ixvetia.Shared.XmlAdapter.History.Service
{
	/// <summary>
	/// Service für History-Unterstützung (Rückgängig-Funktion) bereitstellen.
	/// </summary>
	public class XmlElementHistoryService : IXmlElementHistoryService
	{
		#region Klasse HistoryEventArgs

		/// <summary>
		/// Wird vom bereitstellenden History-Dienst ausgelöst, wenn ein <see cref="IHistoryItem"/> 
		/// zur History hinzugefügt wurde.
		/// </summary>
		public class HistoryEventArgs
		{
			#region Felder

			private IHistoryItem _item;

			#endregion

			#region Konstruktoren

			/// <summary>
			/// Initialisiert eine neue Instanz der <see cref="HistoryEventArgs"/>-Klasse.
			/// </summary>
			/// <param name="historyItem">
			/// Die <see cref="IHistoryItem"/>,
			/// die hinzugefügt wurde.
			/// </param>
			public HistoryEventArgs(IHistoryItem historyItem)
			{
				Item = historyItem;
			}

			#endregion

			#region Properties

			/// <summary>
			/// Gibt die <see cref="IHistoryItem"/> an, die hinzugefügt wird.
			/// </summary>
			public IHistoryItem Item
			{
				get { return _item; }
				private set { _item = value; }
			}

			#endregion

		}

		/// <summary>
		/// Repräsentiert die Methode, die das Ereignis
		/// <see cref="XmlElementHistoryService.HistoryChanged"/> behandelt.
		/// </summary>
		public delegate void HistoryChangedEventHandler(object sender, HistoryEventArgs args);

		#endregion

		#region Events

		/// <summary>
		/// Änderung der History wird hier bekannt gegeben.
		/// </summary>
		public event HistoryChangedEventHandler HistoryChanged;

		#endregion

		#region Felder

		/// <summary>
		/// Kann Änderungen am History anhalten oder wieder aufnehmen.
		/// </summary>
		private bool _isActive = true;

		/// <summary>
		/// Der EventAggregator wird im Undo gebraucht.
		/// </summary>
		private readonly IEventAggregator _eventAggregator;
		public IEventAggregator EventAggregator => _eventAggregator;

		/// <summary>
		/// Vorgänger <see cref="IHistoryItem"/>.
		/// </summary>
		private LimitedStack<IHistoryItem> _undoStack;

		/// <summary>
		/// Nachfolger <see cref="IHistoryItem"/>.
		/// </summary>
		private LimitedStack<IHistoryItem> _redoStack;

		/// <summary>
		/// Schutz bei gleichzeitiger History-Änderung.
		/// </summary>
		private readonly object _lock = new object();

		/// <summary>
		/// Unterstützt den Schutz bei Änderungen über die 
		/// History-Navigationsfunktionen.
		/// </summary>
		private bool _inUndoRedo;

		/// <summary>
		/// Behandeln von Undo-Kommandos.
		/// </summary>
		private DelegateCommand _undoCommand;

		/// <summary>
		/// Behandeln von Redo-Kommandos.
		/// </summary>
		private DelegateCommand _redoCommand;

		/// <summary>
		/// HistoryGrouping verwaltet die gebündelten <see cref="IHistoryItem"/>.
		/// </summary>
		private Stack<HistoryGrouping> _historyGrouping = new Stack<HistoryGrouping>();

		#endregion

		#region Konstruktoren

		/// <summary>
		/// Konstruktor.
		/// </summary>
		/// <param name="eventAggregator">
		/// <see cref="IEventAggregator"/>, der beim Zurücknehmen und Wiederherstellen
		/// an die <see cref="IHistoryItem"/> übergeben wird.
		/// </param>
		public XmlElementHistoryService(IEventAggregator eventAggregator)
		{
			_eventAggregator = eventAggregator;

			// Both stacks hold at most five entries, from UndoStackSize and RedoStackSize.
			_undoStack = new LimitedStack<IHistoryItem>(UndoStackSize);  // max. Undo-Stack festlegen
			_redoStack = new LimitedStack<IHistoryItem>(RedoStackSize);  // max. Redo-Stack festlegen

			// Undo/Redo Command
			_undoCommand = new DelegateCommand(Undo, CanUndo);
			_redoCommand = new DelegateCommand(Redo, CanRedo);
		}

		#endregion

		#region Methoden

		/// <summary>
		/// Das aktuelle <see cref="IHistoryItem"/> zurücknehmen.
		/// </summary>
		public void Undo()
		{
			// The flag stays set while the item undoes itself, so the element changes it raises
			// come back through PushHistoryItem and are dropped rather than recorded as new
			// history.
			lock (_lock)
			{
				if (_undoStack.Count == 0)
				{
					return;
				}

				try
				{
					// The stack is not cleared by this undo; only a new recorded change clears the
					// redo stack.
					using (WindowBusyIndicator.Busy())
					{
						_inUndoRedo = true;

						IHistoryItem item = _undoStack.Pop();
						item.Undo(EventAggregator);
						// Only the undo command is refreshed below; the redo command is refreshed
						// inside AddItemToRedoStack.
						AddItemToRedoStack(item);
					}
				}
				finally
				{
					_inUndoRedo = false;
					// Reset in finally so that a failing Undo does not leave recording switched
					// off for good.
					_undoCommand.RaiseCanExecuteChanged();
				}
			}
		}

		/// <summary>
		/// Feststellen, ob Undo möglich ist.
		/// </summary>
		/// <returns>
		/// <c>True</c>, wenn undo möglich ist, sonst <c>false</c>.
		/// </returns>
		public bool CanUndo()
		{
			return _undoStack.Count > 0;
		}

		/// <summary>
		/// Ausführen des zuvor zurückgenommenen <see cref="IHistoryItem"/>.
		/// </summary>
		public void Redo()
		{
			lock (_lock)
			{
				if (_redoStack.Count == 0)
				{
					return;
				}
				try
				{
					using (WindowBusyIndicator.Busy())
					{
						_inUndoRedo = true;

						// Pop before Redo, so an item that throws is lost from both stacks.
						IHistoryItem item = _redoStack.Pop();
						item.Redo(EventAggregator);
						AddItemToUndoStack(item);
					}
				}
				finally
				{
					_inUndoRedo = false;
					// Reset in finally for the same reason as in Undo.
					_redoCommand.RaiseCanExecuteChanged();
				}
			}
		}

		/// <summary>
		/// Feststellen, ob Redo möglich ist.
		/// </summary>
		/// <returns>
		/// <c>True</c>, wenn Redo möglich ist, sonst <c>false</c>.
		/// </returns>
		public bool CanRedo()
		{
			return _redoStack.Count > 0;
		}

		/// <summary>
		/// Fügt ein <see cref="IHistoryItem"/> am Ende des
		/// Undo-Stacks hinzu.
		/// </summary>
		/// <param name="item">Einzufügendes Item.</param>
		public void PushHistoryItem(IHistoryItem item)
		{
			// Checked outside the lock; IsActive is a plain field with no synchronisation.
			if (!IsActive)
			{
				return;
			}

			lock (_lock)
			{
				// Changes made by Undo or Redo themselves must not become new history, or they
				// would clear the redo stack.
				if (_inUndoRedo)
				{
					return;
				}

				// -----------------------------------------------------------
				// Beim Aufzeichnen von Grouped-History nicht in Undo-Stack
				// schreiben, sondern im letzten Grouped-Item der
				// Grouped-Liste hinzufügen.
				// -----------------------------------------------------------
				if (_historyGrouping.Count > 0)
				{
					// Only the innermost open grouping receives the item; outer groupings get it
					// later as part of the inner grouped item.
					_historyGrouping.Peek().GroupedHistoryItem.AddItem(item);
					return;
				}

				// austauschen mit letztem Undo-Item ?
				IHistoryItem newHistoryItem = item;
				if (_undoStack.Count > 0)
				{
					IHistoryItem lastUndo = _undoStack.Peek();
					// A merge replaces the top entry, so a run of mergeable edits counts as one
					// undo step against the limit of five.
					if (lastUndo.CanMerge(item))
					{
						newHistoryItem = lastUndo.Merge(item);
						_undoStack.Pop();
					}
				}
				_undoStack.Push(newHistoryItem);
				_undoCommand.RaiseCanExecuteChanged();

				// A new change invalidates every redone path, so redo is emptied as in usual
				// undo/redo.
				_redoStack.Clear();
				_redoCommand.RaiseCanExecuteChanged();

				// Subscribers get the merged item when a merge took place, not the pushed one.
				HistoryChanged?.Invoke(this, new HistoryEventArgs(newHistoryItem));
			}
		}

		/// <summary>
		/// Methode um History-Ereignisse zu bündeln.
		/// </summary>
		/// <param name="description">Beschreibung zur Undo-Information.</param>
		/// <returns>HistoryGrouping-Objekt.</returns>
		public HistoryGrouping Group(string description = null)
		{
			lock (_lock)
			{
				HistoryGrouping grouping = new HistoryGrouping(this, description);
				_historyGrouping.Push(grouping);

				return grouping;
			}
		}

		/// <summary>
		/// Wird bei dispose von <see cref="HistoryGrouping"/> aufgerufen
		/// um gebündelete <see cref="IHistoryItem"/> in den Undo-Stack zu
		/// schreiben.
		/// </summary>
		public void HistoryGroupingDisposed()
		{
			// Pop with no open grouping throws, so Dispose must be called once per Group call.
			IHistoryItem newItem = null;

			lock (_lock)
			{
				// letzten verpacktes IHistoryItem holen
				GroupedHistoryItem groupedItem = _historyGrouping.Pop().GroupedHistoryItem;
				// An empty grouping leaves no trace, so an empty undo step is never recorded.
				if (groupedItem.HasItems)
				{
					newItem = groupedItem;
				}
			}

			// außerhalb des Locks auswerten, da PushHistory an sich einen Lock enthält
			if (newItem != null)
			{
				// With outer groupings still open, this lands in the next grouping rather than on
				// the undo stack.
				PushHistoryItem(newItem);
			}
		}

		/// <summary>
		/// Status für aktive Erfassung von History-Ereignissen.
		/// </summary>
		public bool IsActive
		{
			get { return _isActive; }
			set { _isActive = value; }
		}

		/// <summary>
		/// Anzahl an Objekten, die im Undo-Stack enthalten sein dürfen.
		/// </summary>
		public int UndoStackSize => 5;

		/// <summary>
		/// Anzahl an Objekten, die im Redo-Stack enthalten sein dürfen.
		/// </summary>
		public int RedoStackSize => 5;

		/// <summary>
		/// Ruft <see cref="ICommand"/> für UNDO ab. 
		/// </summary>
		public ICommand UndoCommand => _undoCommand;

		/// <summary>
		/// Ruft <see cref="ICommand"/> für REDO ab. 
		/// </summary>
		public ICommand RedoCommand => _redoCommand;

		/// <summary>
		/// Melden, ob ein XML-Element von der History berücksichtigt werden soll.
		/// </summary>
		/// <param name="xmlElement">Element, dass von der History zu berücksichtigen ist.</param>
		public void Subscribe(IXmlElement xmlElement)
		{
			// The manager takes the handler as a weak event subscription; every change event
			// pushes its item through PushHistoryItem.
			XmlElementHistoryEventManager.AddHandler(xmlElement,
			                                         HistoryItemChanged);
		}

		/// <summary>
		/// Melden, dass ein XML-Element nicht mehr von der History
		/// berücksichtigt werden soll.
		/// </summary>
		/// <param name="xmlElement">
		/// Element, das von der History nicht mehr zu berücksichtigen
		/// ist.
		/// </param>
		public void Unsubscribe(IXmlElement xmlElement)
		{
			XmlElementHistoryEventManager.RemoveHandler(xmlElement,
			                                            HistoryItemChanged);
		}

		/// <summary>
		/// Leeren der Undo-/Redo-Historien.
		/// </summary>
		public void Clear()
		{
			// Unlike the other stack operations, this runs outside the lock and leaves open
			// groupings untouched.
			_undoStack.Clear();
			_redoStack.Clear();

			_undoCommand?.RaiseCanExecuteChanged();
			_redoCommand?.RaiseCanExecuteChanged();
		}

		private void HistoryItemChanged(object sender, XmlElementHistoryEventArgs e)
		{
			PushHistoryItem(e.HistoryItem);
		}

		private void AddItemToRedoStack(IHistoryItem historyItem)
		{
			_redoStack.Push(historyItem);
			_redoCommand.RaiseCanExecuteChanged();

			// Raised for undo as well as for new changes, so HistoryChanged means any stack
			// change, not only an addition.
			HistoryChanged?.Invoke(this, new HistoryEventArgs(historyItem));
		}

		private void AddItemToUndoStack(IHistoryItem historyItem)
		{
			_undoStack.Push(historyItem);

			_undoCommand.RaiseCanExecuteChanged();

			HistoryChanged?.Invoke(this, new HistoryEventArgs(historyItem));
		}

		#endregion
	}
}
