using System;

using Ixvetia.Shared.XmlAdapter.History.Model;

namespace Ixvetia.Shared.XmlAdapter.History.Service
{
	/// <summary>
	/// Bündelung mehrer History-Ereignisse.
	/// </summary>
	public class HistoryGrouping : IDisposable
	{
		#region Felder

		/// <summary>
		/// In diesem Objekt werden alle <see cref="IHistoryItem"/> der Gruppierung gespeichert.
		/// </summary>
		private readonly GroupedHistoryItem _groupedHistoryItem;
		
		/// <summary>
		/// Der History-Dienst, der die Bündelung angefordert hat.
		/// </summary>
		private readonly IXmlElementHistoryService _xmlElementHistoryService;

		#endregion

		#region Konstruktoren

		/// <summary>
		/// Only the history service creates groupings, and it pushes each one onto its grouping
		/// stack right after construction.
		/// </summary>
		internal HistoryGrouping(IXmlElementHistoryService xmlElementHistoryService, string description = null)
		{
			_xmlElementHistoryService = xmlElementHistoryService;
			_groupedHistoryItem       = new GroupedHistoryItem(description);
		}

		#endregion

		#region Methoden

		/// <summary>
		/// Schließen der Bündelung.
		/// </summary>
		public void Dispose()
		{
			// The service pops its topmost grouping, not necessarily this one, so nested groupings
			// must be disposed in reverse order of creation.
			_xmlElementHistoryService.HistoryGroupingDisposed();    // Melden, dass Gruppierung beendet ist.
		}

		#endregion

		#region Properties

		/// <summary>
		/// Das <see cref="GroupedHistoryItem"/> mit den gebündelten <see cref="IHistoryItem"/>.
		/// </summary>
		public GroupedHistoryItem GroupedHistoryItem
		{
			// Items collect here while this grouping is the topmost; the service pushes it as one
			// undo step only if it holds any.
			get { return _groupedHistoryItem; }
		}

		#endregion

	}
}
