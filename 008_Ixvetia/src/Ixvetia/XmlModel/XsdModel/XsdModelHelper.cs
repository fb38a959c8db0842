/*
 * Generates every ordering of a schema object collection by recursive swap backtracking over an
 * array built with ToArray. Three objects give six collections, and an empty collection gives one
 * empty ordering.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Schema;
using Ixvetia.Shared.XmlAdapter;

namespace Ixvetia.XmlModel.XsdModel
{
    public static class XsdModelHelper
    {
        public static Collection<Collection<XmlSchemaObject>> PermuteSchemaObjectList(XmlSchemaObjectCollection list)
        {
            var result = new Collection<Collection<XmlSchemaObject>>();
            Permute(list.OfType<XmlSchemaObject>().ToArray(), 0, result);
            return result;
        }

        static void Permute(XmlSchemaObject[] list, int k, Collection<Collection<XmlSchemaObject>> result)
        {
            // Snapshot once every position is fixed; the loop below then does not run.
            if (k >= list.Length)
                result.Add(new Collection<XmlSchemaObject>(list.ToList()));

            for (int i = k; i <= list.Length - 1; i++)
            {
                Swap(list, k, i);
                Permute(list, k + 1, result);
                // Swapping back restores the order, so the next i starts from the same
                // arrangement.
                Swap(list, k, i);
            }
        }

        static void Swap(XmlSchemaObject[] list, int p1, int p2)
        {
            var x = list[p1];
            list[p1] = list[p2];
            list[p2] = x;
        }
    }
}
