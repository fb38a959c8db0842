namespace Ixvetia.Standalone.Shared.Views.Wizard.Portal.Model
{
    /// <summary>
    /// Texts of the portal web map tree (Wizard/Portal/Model/ServiceItem).
    /// </summary>
    internal static class ServiceItem
    {
        /// <summary>Name of the tree's root item, the portal connection.</summary>
        internal const string Connection_PortalConnection = "Portal connection";
    }
}
