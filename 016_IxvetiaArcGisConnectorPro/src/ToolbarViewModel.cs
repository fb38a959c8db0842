/*
 * View model for the connector toolbar: it holds German or English labels and tooltips chosen from
 * the UI culture when created, the automatic-synchronization checkbox, the connector activation
 * checkbox and the API instance id text. Both checkboxes forward their values to the module, which
 * updates the API flag or starts or stops the server and writes activation to the registry. It
 * does not subscribe to ConnectedMapsEvent, so its activation flag changes only through its own
 * setter.
 */
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Mapping;
using System;
using System.Globalization;

namespace Ixvetia.ArcGis.Connector.Pro
{
    internal class ToolbarViewModel : CustomControl
    {
        /// <summary>
        /// Texts are picked once at creation; any culture whose two-letter code is "de" gets
        /// German, every other culture English.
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
        /// Starts true like the module's field; a set changes the value ButtonSynchronizeTOC reads
        /// on its next timer tick.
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
                // Called after SetProperty on every set, including one that does not change the
                // value.
                ProConnector.Current.SetAutomaticSynchronization(value);
            }
        }

        private string _text = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("de") ? $"InstanceID des Projekts:" : $"Project InstanceID:";

        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                SetProperty(ref _text, value, () => Text);
            }
        }

        private string _textTooltip = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("de") ? $"Die InstanceId kann verwendet werden um das Connector zu verbinden." : $"Can be used to connect the Connector.";

        public string TextTooltip
        {
            get
            {
                return _textTooltip;
            }
            set
            {
                SetProperty(ref _textTooltip, value, () => TextTooltip);
            }
        }

        private string _RecordingActivationTextTooltip = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("de") ? $"Ermöglicht es das Connector zu aktivieren/deaktivieren." : $"Allows to activate/deactivate the Connector.";

        public string RecordingActivationTextTooltip
        {
            get
            {
                return _RecordingActivationTextTooltip;
            }
            set
            {
                SetProperty(ref _RecordingActivationTextTooltip, value, () => RecordingActivationTextTooltip);
            }
        }

        /// <summary>
        /// Read once from the registry when the view model is built; a later SetState called from
        /// elsewhere does not update this field.
        /// </summary>
        bool _IsConnectorActivated = ProConnector.Current.GetState();

        /// <summary>
        /// Property to set the connector active
        /// </summary>
        public bool IsConnectorActivated
        {
            get
            {
                return this._IsConnectorActivated;
            }
            set
            {
                SetProperty(ref _IsConnectorActivated, value, () => IsConnectorActivated);

                // Each set calls SetState, which starts or stops the server and then writes the
                // registry; setting true while the server runs only rewrites the value, since
                // Start skips a started server.
                ProConnector.Current.SetState(value);
            }
        }

        private string _ConnectorActivationText = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName.Equals("de") ? $"Connector aktiviert" : $"Connector activated";

        public string ConnectorActivationText
        {
            get
            {
                return this._ConnectorActivationText;
            }
            set
            {
                SetProperty(ref this._ConnectorActivationText, value, () => ConnectorActivationText);
            }
        }

        /// <summary>
        /// Formatted once from the API instance id at creation; the setter can replace the
        /// displayed text but does not change the API's id.
        /// </summary>
        private string _InstanceId = $"{ProConnector.Current.ApiInstance.InstanceID.ToString()}";

        public string InstanceId
        {
            get
            {
                return this._InstanceId;
            }
            set
            {
                SetProperty(ref _InstanceId, value, () => InstanceId);
            }
        }
    }
}
