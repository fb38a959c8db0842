using System;
using System.Runtime.InteropServices;

using Ixvetia.ArcGisApi.Model;

namespace Ixvetia.ArcGis.Connector.ArcMap {
    /// <summary>
    /// The GUID fixes the CLSID registry key. The ProgId must equal the string in Toolbar's AddItem
    /// call, or the button is not found.
    /// </summary>
    [Guid("0110e739-b1bd-4431-b30f-fbfed1e9514c")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Ixvetia.ArcGis.Connector.ArcMap.CommandUserManagement")]
    public class CommandUserManagement : CommandBase {
        #region Constructors

        /// <summary>
        /// The texts are fixed when the object is created: German for a "de" UI culture, English
        /// for any other.
        /// </summary>
        public CommandUserManagement()
            : base(System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("de")
                  ? "Benutzerverwaltungs-Datenbank synchronisieren."
                  : "Synchronize User management database to WebOffice author standalone.",
                  System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("de")
                  ? "Benutzerverwaltungs-Datenbank synchronisieren"
                  : "Synchronize User management database",
                   true) { /* nothing */ }

        /// <summary>
        /// The button only passes the UserManagement event on. It fails with InvalidCastException
        /// when ApiInstance is not an Api.
        /// </summary>
        public override void ExecuteCommand() => ((Api)ArcMapExtension.Instance.ArcGisWcfServer.ApiInstance).AddConnectorEventAction(Ixvetia.ArcGisApi.Model.Events.EventType.UserManagement);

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
            // Example key: HKEY_CLASSES_ROOT\CLSID\{0110e739-b1bd-4431-b30f-fbfed1e9514c}. The
            // doubled braces in the format string become single literal braces.
            ESRI.ArcGIS.ADF.CATIDs.MxCommands.Register(string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID));
        }
        /// <summary>
        /// Required method for ArcGIS Component Category unregistration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private static void ArcGISCategoryUnregistration(Type registerType) {
            // Must match the registration key exactly, or the category entry is not removed.
            ESRI.ArcGIS.ADF.CATIDs.MxCommands.Unregister(string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID));
        }

        #endregion

        #endregion
    }
}
