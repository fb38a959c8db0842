using System.Collections.Generic;
using Ixvetia.XmlModel.Transformer;

namespace EmptyCollections
{
    /// <summary>
    /// Configuration Transformer Collection without transformers
    /// </summary>
    internal class EmptyTransformerCollection : ConfigurationTransformerCollection
    {
        /// <summary>
        /// Gets the configuration transformers.
        /// </summary>
        /// <returns></returns>
        public override IList<IConfigurationTransformer> GetTransformerCollection()
        {
            // A new empty list is returned on every call, so no transformers run for this
            // collection.
            return new List<IConfigurationTransformer>();
        }
    }
}
