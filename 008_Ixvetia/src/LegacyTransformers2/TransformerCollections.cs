/*
 * Builds the ordered transformer lists for each configuration upgrade step as a chain of
 * subclasses. Each level creates its own transformers and puts them before the list returned by
 * its base class. As a result, the most derived collection lists its own transformers first,
 * followed by each ancestor's in turn, ending with whatever DefaultTransformerCollection returns.
 * For example, DeleteEditActionTransformerCollection yields DeleteEditActionAssign, then the two
 * group layer transformers, then the queryable layer merge, then the four printing-tool-level
 * ones, then WMSGetMapUrl, then the default entries.
 */
using System.Collections.Generic;
using System.Linq;
using Ixvetia.XmlModel.ConfigurationTransformer;
using Ixvetia.XmlModel.ConfigurationTransformer._109;
using Ixvetia.XmlModel.Transformer;

namespace LegacyTransformers2
{
    /// <summary>
    /// Adds nothing to DefaultTransformerCollection and serves only as the common root of the
    /// chain.
    /// </summary>
    internal class BaseTransformerCollection : EmptyCollections.DefaultTransformerCollection
    {
    }

    internal class WmsGetMapUrlTransformerCollection : BaseTransformerCollection
    {
        public override IList<IConfigurationTransformer> GetTransformerCollection()
        {
            // Every call creates new transformer instances, so the collections share none between
            // calls.
            return new List<IConfigurationTransformer>
                {
                    new ConfigurationTransformerWMSGetMapUrl()
                }
                .Concat(base.GetTransformerCollection())
                .ToList();
        }
    }

    internal class PrintingToolsTransformerCollection : WmsGetMapUrlTransformerCollection
    {
        public override IList<IConfigurationTransformer> GetTransformerCollection()
        {
            return new List<IConfigurationTransformer>
                {
                    new ConfigurationUpgrades.FeatureLayerMappingTransformer(),
                    new LegacyTransformers.LowercaseLayerIdTransformer(),
                    new ConfigurationTransformerMapCopyPrintingTools(),
                    new ConfigurationTransformerPdfExportPrintingTools()
                }
                .Concat(base.GetTransformerCollection())
                .ToList();
        }
    }

    internal class QueryableLayerMergeTransformerCollection : PrintingToolsTransformerCollection
    {
        public override IList<IConfigurationTransformer> GetTransformerCollection()
        {
            return new List<IConfigurationTransformer>
                {
                    new ConfigurationTransformerWMSQueryableVisibleLayerMerge()
                }
                .Concat(base.GetTransformerCollection())
                .ToList();
        }
    }

    internal class GroupLayerTransformerCollection : QueryableLayerMergeTransformerCollection
    {
        public override IList<IConfigurationTransformer> GetTransformerCollection()
        {
            return new List<IConfigurationTransformer>
                {
                    new ConfigurationTransformerAnnotationToGroupLayer(),
                    new ConfigurationTransformerLabelUseFieldnamesToLayerconfig()
                }
                .Concat(base.GetTransformerCollection())
                .ToList();
        }
    }

    /// <summary>
    /// Returns exactly its base list. It exists so that DeleteEditActionTransformerCollection adds
    /// to the group layer list with no further transformers between them.
    /// </summary>
    internal class PassThroughTransformerCollection : GroupLayerTransformerCollection
    {
        public override IList<IConfigurationTransformer> GetTransformerCollection()
        {
            return base.GetTransformerCollection();
        }
    }

    internal class DeleteEditActionTransformerCollection : PassThroughTransformerCollection
    {
        public override IList<IConfigurationTransformer> GetTransformerCollection()
        {
            // A new level added to the chain should follow this pattern, with its own transformers
            // first and Concat on the base list.
            return new List<IConfigurationTransformer>
                {
                    new ConfigurationTransformerDeleteEditActionAssign()
                }
                .Concat(base.GetTransformerCollection())
                .ToList();
        }
    }
}
