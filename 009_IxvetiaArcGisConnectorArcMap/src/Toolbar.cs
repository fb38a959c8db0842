using ESRI.ArcGIS.ADF.BaseClasses;
using ESRI.ArcGIS.ADF.CATIDs;
using System;
using System.Runtime.InteropServices;
using Ixvetia.ArcGisApi.Model;

namespace Ixvetia.ArcGis.Connector.ArcMap {
    /// <summary>
    /// The GUID is the CLSID registered under the command-bar category, which is what lets the
    /// application list this class as a toolbar.
    /// </summary>
    [Guid("5210dcaa-2d28-4627-a2a1-561f19815549")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("Ixvetia.ArcGis.Connector.ArcMap.Toolbar")]
    public class Toolbar : BaseToolbar {
        #region Overridden Class Methods

        public override string Caption
            => Ixvetia.Shared.Configuration.IXVETIAVersionTextLongVersion;

        /// <summary>
        /// This is the constant identifier of the toolbar. The visible Caption is read from
        /// configuration on every access.
        /// </summary>
        public override string Name
            => "WebOfficeAuthorConnector_Toolbar";

        #endregion

        #region Constructors

        /// <summary>
        /// Items are added by ProgId, so each string must match a command class's ProgId attribute
        /// exactly. The order of the calls is the order of the buttons.
        /// </summary>
        public Toolbar() {
            AddItem("Ixvetia.ArcGis.Connector.ArcMap.CommandAbout");

            // Starts a new group, separated from the one before it, at the next added item.
            BeginGroup();

            AddItem("Ixvetia.ArcGis.Connector.ArcMap.CommandRepModel");
            AddItem("Ixvetia.ArcGis.Connector.ArcMap.CommandToc");
            AddItem("Ixvetia.ArcGis.Connector.ArcMap.CommandBookmarks");
            AddItem("Ixvetia.ArcGis.Connector.ArcMap.CommandSelectionColor");

            // Keeps the user-management button in a group of its own.
            BeginGroup();

            AddItem("Ixvetia.ArcGis.Connector.ArcMap.CommandUserManagement");

            BeginGroup();

            AddItem("Ixvetia.ArcGis.Connector.ArcMap.CommandAlwaysSortLayerIds");
            AddItem("Ixvetia.ArcGis.Connector.ArcMap.CommandSortLayerIds");
        }

        #endregion

        #region Register Functions
      
        [ComRegisterFunction()]
        [ComVisible(false)]
        private static void RegisterFunction(Type registerType) {
            // Required for ArcGIS Component Category Registrar support
            ArcGISCategoryRegistration(registerType);
        }

        [ComUnregisterFunction()]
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
            // Uses the same key format as the commands, for example
            // HKEY_CLASSES_ROOT\CLSID\{5210dcaa-2d28-4627-a2a1-561f19815549}, but files it under
            // MxCommandBars instead of MxCommands.
            MxCommandBars.Register(string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID));

        }
        /// <summary>
        /// Required method for ArcGIS Component Category unregistration -
        /// Do not modify the contents of this method with the code editor.
        /// </summary>
        private static void ArcGISCategoryUnregistration(Type registerType) {
            MxCommandBars.Unregister(string.Format(@"HKEY_CLASSES_ROOT\CLSID\{{{0}}}", registerType.GUID));

        }

        #endregion
        #endregion
    }
}
