/*
 * Toolbar button that queues a GET_USERMANAGEMENT connector event action on the module's API
 * instance when clicked.
 */
using ArcGIS.Desktop.Framework.Contracts;
using Ixvetia.ArcGisApi.Model.Events;

namespace Ixvetia.ArcGis.Connector.Pro
{
    /// <summary>
    /// Button that requests the user management.
    /// </summary>
    internal class ButtonUserManagement : Button
    {
        #region Constructors

        public ButtonUserManagement()
        {
            // Enabled follows the selected-map flag sent with each connected-maps timer tick of
            // the module; before the first tick this handler has not changed it.
            ProConnector.Current.ConnectedMapsEvent += (ProConnector.ConnectedMapsDelegate)((maps, isSelectedMapConnected) => this.Enabled = isSelectedMapConnected);
        }

        #endregion

        /// <summary>
        /// Handles the Button Click.
        /// </summary>
        protected override void OnClick()
        {
            ProConnector.Current.ApiInstance.AddConnectorEventAction(EventType.GET_USERMANAGEMENT);
        }
    }
}
