using ArcGIS.Desktop.Framework.Contracts;
using Ixvetia.ArcGisApi.Model.Events;

namespace Ixvetia.ArcGis.Connector.Pro
{
    /// <summary>
    /// Button that requests a synchronization of the TOC of the connected map.
    /// </summary>
    internal class ButtonSynchronizeTOC : Button
    {
        #region Constructors

        public ButtonSynchronizeTOC()
        {
            // A named handler is used because enabling also depends on the automatic
            // synchronization flag.
            ProConnector.Current.ConnectedMapsEvent += OnConnectedMapsEvent;
        }

        #endregion

        /// <summary>
        /// Handles the Button Click.
        /// </summary>
        protected override void OnClick()
        {
            ProConnector.Current.ApiInstance.AddConnectorEventAction(EventType.GET_TOC);
        }

        /// <summary>
        /// Manual synchronization is offered only when the selected map is connected and automatic
        /// synchronization is off.
        /// </summary>
        private void OnConnectedMapsEvent(System.Collections.Generic.List<System.Guid> maps, bool isSelectedMapConnected)
        {
            // The flag is read at each tick, so toggling automatic synchronization shows here only
            // at the next timer tick.
            this.Enabled = isSelectedMapConnected && !ProConnector.Current.GetAutomaticSynchronization();
        }

    }
}
