namespace Ixvetia.Shared.Strings
{
    /// <summary>
    /// Keys and texts of the project configuration and its database. Keys passed to
    /// LocaliseString are their own names.
    /// </summary>
    internal static class Localisation
    {
        internal const string ProjectconfigurationTypeName_CommonGround = "ProjectconfigurationTypeName_CommonGround";
        internal const string ProjectconfigurationTypeName_ApplicationConfiguration = "ProjectconfigurationTypeName_ApplicationConfiguration";
        internal const string ProjectconfigurationTypeName_WOProject = "ProjectconfigurationTypeName_WOProject";
        internal const string ProjectconfigurationTypeName_MobilePlusConfiguration = "ProjectconfigurationTypeName_MobilePlusConfiguration";
        internal const string ProjectconfigurationTypeName_PlanningInformationConfiguration = "ProjectconfigurationTypeName_PlanningInformationConfiguration";
        internal const string ProjectconfigurationTypeName_EsriProxyConfiguration = "ProjectconfigurationTypeName_EsriProxyConfiguration";
        internal const string ProjectconfigurationTypeName_Unknown = "ProjectconfigurationTypeName_Unknown";

        /// <summary>The key that every unsaved project is held under.</summary>
        internal const string NEW = "NEW";

        /// <summary>The schema version of the master schema, upper case.</summary>
        internal const string MASTERVERSIONCONSTANT = "MASTER";

        /// <summary>The schema element that needs no row id.</summary>
        internal const string MASTERDATAELEMENT = "masterdata";

        /// <summary>{0} the file.</summary>
        internal const string Already_Open_File = "{0} is already open.";
    }
}
