using System;
using System.Runtime.InteropServices;

using ESRI.ArcGIS.ADF.BaseClasses;

namespace Ixvetia.ArcGis.Connector.ArcMap {
    /// <summary>
    /// This GUID is the CLSID used as the registry key, and the ProgId is the name the toolbar
    /// looks this command up by. Neither can change without re-registering and updating the
    /// toolbar.
    /// </summary>
    [Guid("9569b7ab-6aed-4f64-abd1-c8505cfc8f39")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Ixvetia.ArcGis.Connector.ArcMap.CommandSelectionColor")]
    public class CommandSelectionColor : CommandBase {
        #region Constructors

        /// <summary>
        /// The language is picked from the UI culture at construction: German for "de", English
        /// otherwise. Changing the culture later does not update these texts.
        /// </summary>
        public CommandSelectionColor()
            : base(System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("de")
                  ? "Layer-Selektionsfarbenvon der ausgewählten Karte übernehmen"
                  : "Transfer layer selection colors from the selected map to WebOffice author standalone",
                  System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("de")
                  ? "Layer-Selektionsfarben übernehmen"
                  : "Transfer layer selection colors",
                   true) { /* nothing */ }

        /// <summary>
        /// The API instance must be an Api, or the cast throws. The button only raises
        /// SelectionColor.
        /// </summary>
        public override void ExecuteCommand() => ((Ixvetia.ArcGisApi.Model.Api)ArcMapExtension.Instance.ArcGisWcfServer.ApiInstance).AddConnectorEventAction(Ixvetia.ArcGisApi.Model.Events.EventType.SelectionColor);

        #endregion

        #region Register Functions

        [ComRegisterFunction]
        [ComVisible(false)]
        private static void RegisterFunction(Type registerType) {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [ComUnregisterFunction]
        [ComVisible(false)]
        private static void UnregisterFunction(Type registerType) {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryUnregistration(registerType);
        }

        #region ArcGIS Component Category Registrar generated code

        /// <summary>
        /// Required method for ArcGIS Component Category registration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private static void ArcGISCategoryRegistration(Type registerType) {
            // Produces a key like HKEY_CLASSES_ROOT\CLSID\{9569b7ab-6aed-4f64-abd1-c8505cfc8f39}.
            // The braces come from the doubled {{ and }}.
            ESRI.ArcGIS.ADF.CATIDs.MxCommands.Register(string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID));
        }
        /// <summary>
        /// Required method for ArcGIS Component Category unregistration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private static void ArcGISCategoryUnregistration(Type registerType) {
            // Must build the same key as the registration, or the entry stays behind.
            ESRI.ArcGIS.ADF.CATIDs.MxCommands.Unregister(string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID));
        }

        #endregion

        #endregion
    }
}
