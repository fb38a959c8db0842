/*
 * Picks the transformer collection for a configuration by its schema version number, testing from
 * the newest version band down to the oldest and returning the first match. Unknown configuration
 * types get a default collection, and anything below major 105 gets the full collection.
 */
using LegacyTransformers2;

using Ixvetia.Shared.Version;

namespace Ixvetia.XmlModel.Transformer
{
    /// <summary>
    /// The factory for configuration transformations
    /// </summary>
    public class ConfigurationTransformerFactory
    {
        /// <summary>
        /// Returns the transformer that is necessary to transform the given configuration to the newest version
        /// </summary>
        /// <returns>the transformer</returns>
        public IConfigurationTransformer GetTransformer(ProjectConfiguration databaseToTransform)
        {

            // Checked before any version parsing, so unknown types never reach the version bands.
            if (databaseToTransform.ProjectconfigurationType == ProjectconfigurationType.Unknown)
            {
                return new EmptyCollections.DefaultTransformerCollection();
            }

            // Major and minor are tested separately, so 110.5 also lands here, while 110.0 fails
            // this test and the next one and falls through to the major-only check for 109.
            if (VersionUtil.GetXsdVersionNumberMajor(databaseToTransform.XsdVersionNumber) >= 109 && VersionUtil.GetXsdVersionNumberMinor(databaseToTransform.XsdVersionNumber) >= 3)
            {
                return new LegacyTransformers2.DeleteEditActionTransformerCollection();
            }
            if (VersionUtil.GetXsdVersionNumberMajor(databaseToTransform.XsdVersionNumber) >= 109 && VersionUtil.GetXsdVersionNumberMinor(databaseToTransform.XsdVersionNumber) >= 2)
            {
                return new LegacyTransformers2.PassThroughTransformerCollection();
            }
            if (VersionUtil.GetXsdVersionNumberMajor(databaseToTransform.XsdVersionNumber) >= 109)
            {
                return new LegacyTransformers2.GroupLayerTransformerCollection();
            }

            if (VersionUtil.GetXsdVersionNumberMajor(databaseToTransform.XsdVersionNumber) >= 108)
            {
                return new LegacyTransformers2.QueryableLayerMergeTransformerCollection();
            }
            if (VersionUtil.GetXsdVersionNumberMajor(databaseToTransform.XsdVersionNumber) >= 107)
            {
                return new LegacyTransformers2.PrintingToolsTransformerCollection();
            }
            // Same pattern: 106.2 and 106.7 land here, while 106.0 and 106.1 fall through to
            // BaseTransformerCollection.
            if (VersionUtil.GetXsdVersionNumberMajor(databaseToTransform.XsdVersionNumber) >= 106 && VersionUtil.GetXsdVersionNumberMinor(databaseToTransform.XsdVersionNumber) >= 2)
            {
                return new LegacyTransformers2.WmsGetMapUrlTransformerCollection();
            }
            if (VersionUtil.GetXsdVersionNumberMajor(databaseToTransform.XsdVersionNumber) >= 106)
            {
                return new LegacyTransformers2.BaseTransformerCollection();
            }
            if (VersionUtil.GetXsdVersionNumberMajor(databaseToTransform.XsdVersionNumber) >= 105)
            {
                return new LegacyTransformers2.PasswordUpgradeTransformerCollection();
            }

            // Reached for any major below 105.
            return new EmptyCollections.FullTransformerCollection();
        }

    }
}
