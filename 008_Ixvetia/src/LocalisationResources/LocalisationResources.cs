/*
 * Each constant's value is its own identifier, so the key passed to a localisation lookup reads
 * the same as the member name in code.
 */
namespace LocalisationResources
{
    /// <summary>
    /// Localisation keys of the transformer messages.
    /// </summary>
    internal static class LocalisationResources
    {
        internal const string ConfigurationTransformerWMSGetMapUrl_info = "ConfigurationTransformerWMSGetMapUrl_info";
        /// <summary>
        /// Paired with the info key above; only the WMSGetMapUrl and EnforceUrlNormalisedLower
        /// transformers have a restored_backup key here.
        /// </summary>
        internal const string ConfigurationTransformerWMSGetMapUrl_restored_backup = "ConfigurationTransformerWMSGetMapUrl_restored_backup";
        internal const string ConfigurationTransformerRemoveDefaultFlagComment_info = "ConfigurationTransformerRemoveDefaultFlagComment_info";
        internal const string ConfigurationTransformerFeatureLayerMappingToLayerMappingV2_info = "ConfigurationTransformerFeatureLayerMappingToLayerMappingV2_info";
        internal const string ConfigurationTransformerEnforceUrlNormalisedLower_log = "ConfigurationTransformerEnforceUrlNormalisedLower_log";
        internal const string ConfigurationTransformerEnforceUrlNormalisedLower_restored_backup = "ConfigurationTransformerEnforceUrlNormalisedLower_restored_backup";
    }
}
