/*
 * A unique constraint that carries its annotations and the set of attribute models it applies to;
 * the xpath argument becomes the selector XPath.
 */
namespace Ixvetia.XmlModel.Model.Properties
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    public class UniqueNode : KeyNodeBase
    {
        public Collection<AnnotationNode> Annotations { get; private set; }

        public UniqueNode(string name, Collection<AnnotationNode> annotations, string xpath,
            Collection<string> fieldXPath) : base(name, xpath, fieldXPath)
        {
            Annotations = annotations;
        }

        public HashSet<AttributeNodeBase> TargetReferences     { get; } = new HashSet<AttributeNodeBase>();
    }
}
