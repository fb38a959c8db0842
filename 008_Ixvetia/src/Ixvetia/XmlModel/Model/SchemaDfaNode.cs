/*
 * Models one state of a schema automaton, identified by a numeric id and marked as an end state or
 * not. Its transitions are added through AddLabeledTransition and exposed as Next. The format
 * methods print each edge as source, label and target, with a trailing # for consuming edges, e.g.
 * "#3-a->#5#".
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ixvetia.XmlModel.Model
{
    public class SchemaDfaNode
    {
        private bool _isEndNode;
        private long _id;

        internal Collection<DfaTransition> transitions = new Collection<DfaTransition>();

        public SchemaDfaNode(long id, bool endNode)
        {
            SetId(id);
            SetIsEndNode(endNode);
        }

        public Collection<DfaTransition> Next => transitions;

        internal bool GetIsEndNode()
        {
            return _isEndNode;
        }

        internal void SetIsEndNode(bool isEndNode)
        {
            _isEndNode = isEndNode;
        }

        internal string FormatTransitions()
        {
            return string.Join(Environment.NewLine, transitions.Select(FormatTransition));
        }

        internal string FormatTransition(DfaTransition transition)
        {
            return $"{this}-{transition.label}->{transition.GetTarget()}{(transition.GetIsAllowed() ? "#" : "")}";
        }

        internal void AddTransition(SchemaDfaNode chNode, bool chConsumesElement)
        {
            AddLabeledTransition(chNode, chConsumesElement, "");
        }

        internal void AddLabeledTransition(SchemaDfaNode chNode, bool chConsumesElement, string node)
        {
            // A consuming edge is skipped when one with the same target (by reference) and an
            // equal label already exists. Non-consuming edges are never deduplicated here.
            if (chConsumesElement && Next.Count(dt => dt.GetIsAllowed() == chConsumesElement && dt.GetTarget() == chNode && dt.label.Equals(node)) > 0)
            {
                return;
            }
            // An edge back to this same node is dropped, whether it consumes or not.
            if (this == chNode)
            {
                return;
            }
            transitions.Add(new DfaTransition(chNode, chConsumesElement, node));
        }

        public override string ToString()
        {
            return "#" + GetId();
        }

        internal long GetId()
        {
            return _id;
        }

        internal void SetId(long id)
        {
            _id = id;
        }
    }
}
