/*
 * Builds the full transformer list, with eight new instances on each call. It holds both entries
 * of the default list, with the version checker and the normalised-URL enforcer placed between
 * them, followed by four transformers from the legacy namespace.
 */
using System.Collections.Generic;
using Ixvetia.XmlModel.Transformer;
namespace EmptyCollections{
  internal class FullTransformerCollection:Ixvetia.XmlModel.Transformer.ConfigurationTransformerCollection{public override System.Collections.Generic.IList<Ixvetia.XmlModel.Transformer.IConfigurationTransformer>GetTransformerCollection()
    {
      return new System.Collections.Generic.List<Ixvetia.XmlModel.Transformer.IConfigurationTransformer>(){new ConfigurationUpgrades.UnknownElementRemover(),new ConfigurationUpgrades.VersionChecker(),new Ixvetia.XmlModel.Transformer.ConfigurationTransformerEnforceUrlNormalisedLower(),new ConfigurationUpgrades.GeneratedIdAssigner(),new LegacyTransformers.RowIdGenerationTransformer(),new LegacyTransformers.LayerIdMappingWarningTransformer(),new LegacyTransformers.XsdVersionCheckTransformer(),new LegacyTransformers.SchemaAnnotationConsistencyValidator(),};
    }
  }
}
