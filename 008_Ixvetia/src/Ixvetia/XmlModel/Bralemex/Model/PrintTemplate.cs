/*
 * Groups the generic print elements of one print page; the list starts empty and callers can
 * change its contents but not replace it.
 */
using System.Collections.Generic;

namespace Ixvetia.XmlModel.Bralemex.Model
{
    public class PrintTemplate
    {
        public List<PrintGenericElement> PrintGenericElements { get; private set; } = new List<PrintGenericElement>();

        public string PrintPageId { get; set; }
    }
}
