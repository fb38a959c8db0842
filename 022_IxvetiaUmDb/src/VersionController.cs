namespace Ixvetia.UmDb
{
    /// <summary>
    /// Category, keys and value of the UM_CONFIGURATIONITEM rows that mark the one-time steps of
    /// UserManagementMigrationLowerCase as done.
    /// </summary>
    internal static class VersionController
    {
        internal const string ControllerKey = "VersionController";
        internal const string MigrationTableKeyLowerCase = "MigrationTableLowerCase";
        internal const string InitialTableLayerWarning = "InitialTableLayerWarning";
        /// <summary>
        /// The program version that brought these steps.
        /// </summary>
        internal const string Part2Version = "6.2.10";
    }
}
