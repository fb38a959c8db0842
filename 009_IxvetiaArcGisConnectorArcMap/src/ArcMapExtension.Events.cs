using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Framework;

namespace Ixvetia.ArcGis.Connector.ArcMap
{
    /// <summary>
    /// Attaches the ArcMap document and active view (table of contents) events to the handlers of the extension and of
    /// the ApiArcMaps instance.
    /// </summary>
    public partial class ArcMapExtension
    {
        /// <summary>
        /// Listens to the document's new/open/close events and to the active view events of its focus map. Handlers
        /// attached before are detached first, so calling it again (Startup, then enabling) attaches them only once.
        /// </summary>
        private void SetupDocumentEvents(IDocument document)
        {
            if (_docEvents != null)
            {
                _docEvents.NewDocument -= OnNewDocument;
                _docEvents.OpenDocument -= OnOpenDocument;
                _docEvents.CloseDocument -= OnCloseDocument;
                _docEvents.BeforeCloseDocument -= OnBeforeCloseDocument;
            }

            _docEvents = document as IDocumentEvents_Event;
            if (_docEvents != null)
            {
                _docEvents.NewDocument += OnNewDocument;
                _docEvents.OpenDocument += OnOpenDocument;
                _docEvents.CloseDocument += OnCloseDocument;
                _docEvents.BeforeCloseDocument += OnBeforeCloseDocument;
            }

            RemoveActiveViewEvents(_focusMap);
            _focusMap = (document as IMxDocument)?.FocusMap;
            SetupActiveViewEvents(_focusMap);
        }

        /// <summary>
        /// Sends the map's focus change to the extension and its item added/deleted/reordered and contents changed events
        /// (the table of contents) to ApiArcMaps. A null map, before any document is open, does nothing.
        /// </summary>
        private void SetupActiveViewEvents(IMap map)
        {
            if (!(map is IActiveViewEvents_Event activeViewEvents))
                return;

            Logger.Debug("Setting up Active View (IMap) events");
            var api = ArcGisWcfServer.ApiInstance;
            _activeViewEventsFocusMapChanged = OnActiveViewEventsFocusMapChanged;
            TocItemAdded = api.OnTocItemAdded;
            TocItemDeleted = api.OnTocItemDeleted;
            TocItemReordered = api.OnTocItemReordered;
            TocContentsChanged = api.OnTocContentsChanged;

            activeViewEvents.FocusMapChanged += _activeViewEventsFocusMapChanged;
            activeViewEvents.ItemAdded += TocItemAdded;
            activeViewEvents.ItemDeleted += TocItemDeleted;
            activeViewEvents.ItemReordered += TocItemReordered;
            activeViewEvents.ContentsChanged += TocContentsChanged;
        }
    }
}
