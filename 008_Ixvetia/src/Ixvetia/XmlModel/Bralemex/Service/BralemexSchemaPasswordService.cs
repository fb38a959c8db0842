/*
 * Blanks password attributes on an XML element and, when recursive is true, on every element below
 * it.
 */
using Ixvetia.Shared.XmlAdapter;
using System.Linq;

namespace Ixvetia.XmlModel.Bralemex.Service
{
    public class BralemexSchemaPasswordService
    {
        public void RemovePasswords(IXmlElement e, bool recursive)
        {
            if (e.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_PWD))
            {
                // The attribute is set to an empty string rather than removed, so the element
                // still has it afterward.
                e.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_PWD, "");
            }

            if (recursive)
            {
                e.Children.ToList().ForEach(a => RemovePasswords(a, true));
            }
        }
    }
}
