/*
 * Stores one edge of a schema automaton: its target SchemaDfaNode, a flag for whether following it
 * consumes an element, and a label that formatting prints and duplicate checks compare.
 */
namespace Ixvetia.XmlModel.Model
{
    public class DfaTransition
    {
        private SchemaDfaNode _target;
        private bool _isAllowed;

        internal string label = "";

        /// <summary>
        /// The two-argument form leaves the label empty, the same label that AddTransition passes.
        /// </summary>
        internal DfaTransition(SchemaDfaNode chNode, bool chConsumesElement)
        {
            SetTarget(chNode);
            SetIsAllowed(chConsumesElement);
        }

        internal DfaTransition(SchemaDfaNode chNode, bool chConsumesElement, string node) : this(chNode,
            chConsumesElement)
        {
            label = node;
        }

        internal SchemaDfaNode GetTarget()
        {
            return _target;
        }

        internal void SetTarget(SchemaDfaNode target)
        {
            _target = target;
        }

        internal bool GetIsAllowed()
        {
            return _isAllowed;
        }

        internal void SetIsAllowed(bool isAllowed)
        {
            _isAllowed = isAllowed;
        }
    }
}
