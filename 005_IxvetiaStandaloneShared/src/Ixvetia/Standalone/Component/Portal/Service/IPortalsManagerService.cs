/*
 * Declares the active portal connection and an observable collection of configured connections,
 * plus operations to reload that list and to save.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Caliburn.Micro;
using Ixvetia.Standalone.Portal;

namespace Ixvetia.Standalone.Component.Portal.Service
{
    public interface IPortalsManagerService
    {
        #region- Properties -

        PortalConnection ActivePortal { get; }
        ObservableCollection<PortalConnection> ConfiguredPortals { get; }

        #endregion

        #region- Methoden -

        void ReloadPortalList();

        /// <summary>
        /// The event aggregator is passed in by the caller rather than held by the service.
        /// </summary>
        void Save(IEventAggregator eventAggregator);

        #endregion
    }
}
