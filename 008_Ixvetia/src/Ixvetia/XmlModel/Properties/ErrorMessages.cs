namespace Ixvetia.XmlModel.Properties
{
    /// <summary>
    /// Load error texts; they are localisation keys.
    /// </summary>
    internal static class ErrorMessages
    {
        internal const string ProjectSchemaSuccesfulLoadedWithErrors = "ProjectSchemaSuccesfulLoadedWithErrors";
    }
}
