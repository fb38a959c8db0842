/*
 * Keeps schema nodes in an ordered child list. AddChild appends to that list, and GetChildren and
 * GetElement both return the same live list. Element lookups recurse into the children in their
 * order.
 */
using System.Collections.ObjectModel;
using Ixvetia.XmlModel.Model;

namespace AttributeMerging
{
    internal class CompositeNode : SchemaNodeBase
    {
        private readonly Collection<SchemaNodeBase> _subNodes = new Collection<SchemaNodeBase>();
        public Collection<SchemaNodeBase> GetElement() => _subNodes;

        public override string ToString()
        {
            return "[" + string.Join("|", _subNodes) + "]" + base.ToString() + ")";
        }

        public override Collection<SchemaNodeBase> GetChildren()
        {
            return GetElement();
        }

        public override void AddChild(SchemaNodeBase subNode)
        {
            // Null children are dropped without an error.
            if (subNode == null)
            {
                return;
            }
            _subNodes.Add(subNode);
        }

        internal override SchemaNodeBase ResolveNode()
        {
           return this;
        }

        internal override SchemaElementNode GetFirstElement()
        {
            // Only the first child is asked. An empty composite, or a first child that yields no
            // element, gives null.
            return GetChildren().Count > 0 ? GetChildren()[0].GetFirstElement() : null;
        }

        internal override void CollectElements(Collection<SchemaElementNode> elementNode)
        {
            foreach (var childNode in GetChildren())
            {
                childNode.CollectElements(elementNode);
            }
        }

    }
}
