using System;

using Ixvetia.Shared.XmlAdapter.History.Model;

namespace Ixvetia.Shared.XmlAdapter.History.Events
{
	/// <summary>
	/// Wird von Änderungsereignissen am <see cref="IXmlElement"/>
	/// ausgelöst, um History zu schreiben.
	/// </summary>
	public class XmlElementHistoryEventArgs : EventArgs
	{
		#region Felder

		/// <summary>
		/// Wird für History-Implementierung benötigt.
		/// </summary>
		private readonly IHistoryItem _historyItem;

		#endregion

		#region Konstruktoren

		/// <summary>
		/// Eine neue Instanz von <see cref="XmlElementHistoryEventArgs"/> initialisieren.
		/// </summary>
		/// <param name="historyItem">
		/// Das für den Undo-/Redo-Dienst bereitzustellende <see cref="IHistoryItem"/>.
		/// </param>
		public XmlElementHistoryEventArgs(IHistoryItem historyItem)
		{
			// Handed on unchanged; the history service pushes it, subject to merging and grouping.
			_historyItem = historyItem;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Das für den Undo-/Redo-Dienst bereitzustellende <see cref="IHistoryItem"/>.
		/// </summary>
		public IHistoryItem HistoryItem => _historyItem;

		#endregion
	}
}
