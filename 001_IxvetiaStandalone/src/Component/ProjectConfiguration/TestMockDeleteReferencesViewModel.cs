/*
 * Stands in for the delete-references step with no user interaction. Init copies the given
 * elements into a set that ElementsToDelete returns. Both attribute lists are always empty,
 * IsWindow is false and Result is true.
 */
namespace Ixvetia.Standalone.Component.ProjectConfiguration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Ixvetia.Shared.XmlAdapter;
    using Ixvetia.Standalone.Component.ProjectConfiguration.DeleteReferences;
    using Ixvetia.Standalone.Component.ProjectConfiguration.Model;

    public class TestMockDeleteReferencesViewModel : IDeleteReferencesViewModel
    {
        /// <summary>
        /// Grows across Init calls because nothing clears it, and it drops duplicates by the
        /// element type's equality.
        /// </summary>
        private HashSet<XmlTreeModelElement> _ElementsToDelete = new HashSet<XmlTreeModelElement>();

        public List<Tuple<XmlTreeModelElement, string>> AttributesToDelete
        {
            get
            {
                // Each read builds a new empty list, so whatever a caller adds to it is lost.
                return new List<Tuple<XmlTreeModelElement, string>>();
            }
        }

        public List<Tuple<IXmlAttribute, string>> ChangedAttributes
        {
            get
            {
                return new List<Tuple<IXmlAttribute, string>>();
            }
        }

        public HashSet<XmlTreeModelElement> ElementsToDelete
        {
            get
            {
                return _ElementsToDelete;
            }
        }

        public bool IsWindow
        {
            get
            {
                return false;
            }
        }

        public bool Result
        {
            get
            {
                return true;
            }
        }

        public async Task Init(HashSet<XmlTreeModelElement> elements)
        {
            // Completes synchronously; a null argument makes ToList throw ArgumentNullException.
            elements.ToList().ForEach(e => _ElementsToDelete.Add(e));
        }
    }
}
