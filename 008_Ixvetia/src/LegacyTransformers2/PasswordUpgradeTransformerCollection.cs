/*
 * Runs the password upgrade first, then the full transformer collection, then marker comment
 * removal, in order through the base class; a new list is built on each call.
 */
using ConfigurationUpgrades;

using System.Collections.Generic;
using Ixvetia.XmlModel.Transformer;

namespace LegacyTransformers2
{
    class PasswordUpgradeTransformerCollection : ConfigurationTransformerCollection
    {
        public override IList<IConfigurationTransformer> GetTransformerCollection()
        {
            return new List<IConfigurationTransformer>() {
                new PasswordUpgrader(),
                new EmptyCollections.FullTransformerCollection(),
                new RemoveMarkerCommentsTransformer()
            };
        }
    }
}
