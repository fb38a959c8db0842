namespace Ixvetia.XmlModel.Transformer
{
    /// <summary>
    /// Log texts of the transformers that the element list is appended to.
    /// </summary>
    internal static class DetailedConfigurationTransformerLogMessage
    {
        internal const string LOG0048_UPDATE_CANCELED_INCOMPATIBLE_LABEL_VALUES = "The update was cancelled: the German and English labels of these elements differ ";
    }
}
