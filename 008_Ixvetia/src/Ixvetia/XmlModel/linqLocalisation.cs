namespace Ixvetia.XmlModel
{
    /// <summary>
    /// Texts of the project settings.
    /// </summary>
    internal static class linqLocalisation
    {
        /// <summary>{0} the layer identifier, {1} the geometry type.</summary>
        internal const string Label_projectSettings_geometryTypeErrorMessage = "The layer {0} has the unsupported geometry type {1}.";
    }
}
