/*
 * View model for the automatic-synchronization control: it supplies German or English label and
 * tooltip texts chosen from the UI culture when created, forwards the checkbox value to the
 * module, and tracks whether the connector is active. The active flag starts from the stored
 * activation state and is then replaced on each connected-maps tick by the selected-map flag.
 */
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Mapping;
using System.Globalization;

namespace Ixvetia.ArcGis.Connector.Pro
{
    internal class SynchronizeViewModel : CustomControl
    {
        /// <summary>
        /// Chosen once at creation from the two-letter language code: any culture with "de" gets
        /// German, every other culture gets English.
        /// </summary>
        private string _AutomaticSynchronizationTextToolTip = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("de") ? $"Wenn diese CheckBox angehakt ist, werden die Inhalte des TOC automatisch bei jeder Änderung innerhalb des TOC mit WebOffice author standalone synchronisiert. Ist es nicht angehakt, muss dies manuell über den Button TOC synchronisieren erfolgen." : $"If checked the synchronization of TOC elements is made automatically on each change within the TOC. If not checked you have manually to click on button Synchronize TOC to do this synchronization.";

        public string AutomaticSynchronizationTextToolTip
        {
            get
            {
                return _AutomaticSynchronizationTextToolTip;
            }
            set
            {
                SetProperty(ref _AutomaticSynchronizationTextToolTip, value, () => AutomaticSynchronizationTextToolTip);
            }
        }

        private string _AutomaticSynchronizationText = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("de") ? $"Automatische Synchronisation" : $"Automatic synchronization";

        public string AutomaticSynchronizationText
        {
            get
            {
                return _AutomaticSynchronizationText;
            }
            set
            {
                SetProperty(ref _AutomaticSynchronizationText, value, () => AutomaticSynchronizationText);
            }
        }

        /// <summary>
        /// Starts true, like the module's field; the initial value is not read from the module.
        /// </summary>
        private bool _UseAutomaticSynchronization = true;
        public bool UseAutomaticSynchronization
        {
            get
            {
                return _UseAutomaticSynchronization;
            }
            set
            {
                SetProperty(ref _UseAutomaticSynchronization, value, () => UseAutomaticSynchronization);
                // Runs after SetProperty on every set, even for an unchanged value, updating both
                // the module field and the API flag.
                ProConnector.Current.SetAutomaticSynchronization(value);
            }
        }

        public SynchronizeViewModel()
            : base()
        {
            // Overwrites the active flag with the selected-map flag on each timer tick, so after
            // the first tick it no longer reflects the stored activation state.
            ProConnector.Current.ConnectedMapsEvent += (ProConnector.ConnectedMapsDelegate)((maps, isSelectedMapConnected) => IsConnectorActive = isSelectedMapConnected);
        }

        public void SetConnectorActive(bool value)
        {
            IsConnectorActive = value;
        }

        /// <summary>
        /// This field initializer reads the registry through ProConnector.Current, so the module
        /// must be reachable before this control is created.
        /// </summary>
        bool _IsConnectorActive = ProConnector.Current.GetState();

        /// <summary>
        /// Property to set the connector active
        /// </summary>
        public bool IsConnectorActive
        {
            get
            {
                return this._IsConnectorActive;
            }
            set
            {
                SetProperty(ref _IsConnectorActive, value, () => IsConnectorActive);
            }
        }
    }

}
