namespace Ixvetia.UmDb.Resources
{
    /// <summary>
    /// Keys of the action log texts; GeoActionLog localises them and fills in the names and GUIDs.
    /// </summary>
    internal static class GeoActionLogs
    {
        internal const string AppendAccessFlagActionLogText = "AppendAccessFlagActionLogText";
        internal const string AppendServiceToProjectActionLogText = "AppendServiceToProjectActionLogText";
        internal const string CreatePrintProfileActionLogText = "CreatePrintProfileActionLogText";
        internal const string CreateProjectActionLogText = "CreateProjectActionLogText";
        internal const string CreateServiceActionLogText = "CreateServiceActionLogText";
        internal const string SetLayerFeatureClassActionLogText = "SetLayerFeatureClassActionLogText";
    }
}
