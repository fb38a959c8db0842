using System;
using System.Runtime.InteropServices;

using ESRI.ArcGIS.ADF.BaseClasses;

using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Events;

namespace Ixvetia.ArcGis.Connector.ArcMap {
    /// <summary>
    /// Registration keys on this GUID, and Toolbar adds the button by this exact ProgId. Renaming
    /// either one removes the button from the toolbar.
    /// </summary>
    [Guid("7a00f6c6-b75a-42bb-8c91-32fa0eef7dd2")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Ixvetia.ArcGis.Connector.ArcMap.CommandToc")]
    public class CommandToc : CommandBase {
        #region Constructors
        
        /// <summary>
        /// Only a UI culture whose two-letter language is "de" gets the German texts; every other
        /// culture falls back to English. Both strings embed IXVETIAText at construction.
        /// </summary>
        public CommandToc()
            : base(System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("de")
                  ? string.Format("Übernimmt den Themenbaum nach {0}.", Ixvetia.Shared.Configuration.IXVETIAText)
                  : string.Format("Transfer table of contents to {0}.", Ixvetia.Shared.Configuration.IXVETIAText),
                  System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("de")
                  ? "Themenbaum übernehmen"
                  : "Transfer table of contents",
                   true) { /* nothing */ }

        /// <summary>
        /// The button only passes the Toc event to the API object, which must be an Api or the cast
        /// fails.
        /// </summary>
        public override void ExecuteCommand() => ((Api)ArcMapExtension.Instance.ArcGisWcfServer.ApiInstance).AddConnectorEventAction(Ixvetia.ArcGisApi.Model.Events.EventType.Toc);

        #endregion

        #region Register Functions

        /// <summary>
        /// Called during COM registration of the assembly.
        /// </summary>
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
            // For this class the key is
            // HKEY_CLASSES_ROOT\CLSID\{7a00f6c6-b75a-42bb-8c91-32fa0eef7dd2}.
            ESRI.ArcGIS.ADF.CATIDs.MxCommands.Register(string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID));
        }
        /// <summary>
        /// Required method for ArcGIS Component Category unregistration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private static void ArcGISCategoryUnregistration(Type registerType) {
            ESRI.ArcGIS.ADF.CATIDs.MxCommands.Unregister(string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID));
        }

        #endregion

        #endregion
    }
}
