/*
 * A schema key constraint that, besides the shared name, selector and fields, collects the target
 * references that point at it, with duplicates removed by the set.
 */
namespace Ixvetia.XmlModel.Model.Properties
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public class KeyNode : KeyNodeBase
    {
        public KeyNode(string name, string selectorXPath, Collection<string> fieldXPath) : base(name,
            selectorXPath, fieldXPath)
        {
        }

        public HashSet<TargetReference> TargetReferences { get; } = new HashSet<TargetReference>();
    }
}
