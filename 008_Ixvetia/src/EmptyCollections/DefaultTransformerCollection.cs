/*
 * Supplies the short transformer list: a new UnknownElementRemover followed by a new
 * GeneratedIdAssigner, created anew on each call.
 */
using System.Collections.Generic;
namespace EmptyCollections{
  internal class DefaultTransformerCollection:Ixvetia.XmlModel.Transformer.ConfigurationTransformerCollection
  {public override System.Collections.Generic.IList<Ixvetia.XmlModel.Transformer.IConfigurationTransformer>GetTransformerCollection()
    {return new System.Collections.Generic.List<Ixvetia.XmlModel.Transformer.IConfigurationTransformer>(){new ConfigurationUpgrades.UnknownElementRemover(),new ConfigurationUpgrades.GeneratedIdAssigner(),};}
  }
}
