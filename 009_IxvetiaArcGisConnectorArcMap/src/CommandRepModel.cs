using System;
using System.Linq;
using System.Runtime.InteropServices;

using ESRI.ArcGIS.ADF.BaseClasses;

using Ixvetia.ArcGisApi.Model;

namespace Ixvetia.ArcGis.Connector.ArcMap {
    /// <summary>
    /// The GUID is the CLSID that registration writes to the registry, so changing it leaves
    /// existing entries behind. The ProgId must match the string the toolbar passes to AddItem.
    /// </summary>
    [Guid("215e82a6-520a-4701-acb4-16b02eeaa41b")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Ixvetia.ArcGis.Connector.ArcMap.CommandRepModel")]
    public class CommandRepModel : CommandBase {
        #region Constructors

        /// <summary>
        /// Both texts are chosen once, when the object is built. A UI culture with the language
        /// "de" gets German, and every other culture gets English.
        /// </summary>
        public CommandRepModel()
            : base(System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("de")
                   ? string.Format("Übernimmt die aktuelle Kartenansicht aus dem Themenbaum nach {0}.", Ixvetia.Shared.Configuration.IXVETIAText)
                   : string.Format("Transfer current map view from TOC to {0}.", Ixvetia.Shared.Configuration.IXVETIAText),
                  System.Threading.Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName.Equals("de")
                   ? "Aktuelle Kartenansicht aus dem Themenbaum übernehmen"
                   : "Transfer current map view from TOC",
                   true) { /* nothing */ }

        /// <summary>
        /// Throws InvalidCastException if ApiInstance is not an Api. The button itself does no map
        /// work; it only hands the RepModel event to the API.
        /// </summary>
        public override void ExecuteCommand() => ((Api)ArcMapExtension.Instance.ArcGisWcfServer.ApiInstance).AddConnectorEventAction(Ixvetia.ArcGisApi.Model.Events.EventType.RepModel);

        #endregion

        #region Register Functions

        /// <summary>
        /// Runs when the assembly is registered for COM, for example by regasm.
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
            // The doubled braces produce literal braces, so the key reads
            // HKEY_CLASSES_ROOT\CLSID\{215e82a6-520a-4701-acb4-16b02eeaa41b}.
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
