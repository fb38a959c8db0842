/*
 * Scores how far apart two XML elements are, either over all their descendants or over each
 * element's own name and attributes, both through StringHelper's matching score.
 */
namespace Ixvetia.XmlModel.XmlCommonGround.Service
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Ixvetia.Shared.Helper;
    using Ixvetia.Shared.XmlAdapter;

    /// <summary>
    /// Assists in calculating the distance between two XML elements.
    /// </summary>
    public class XmlElementDistanceService
    {
        public double GetDeepDistance(IXmlElement elementA, IXmlElement elementB)
        {
            var childrenA = elementA.GetChildrenRecursiveDeepSearch().Select(d => d.NameAndAttributes).ToList();
            var childrenB = elementB.GetChildrenRecursiveDeepSearch().Select(d => d.NameAndAttributes).ToList();

            var maxCount = Math.Max(childrenA.Count, childrenB.Count);
            int foundSameNodes = 0;
            // Iterates over a copy because matches are removed from childrenA during the loop;
            // Remove drops one occurrence, so duplicates pair one for one.
            foreach (var item in childrenA.ToList())
            {
                if (childrenB.Remove(item))
                {
                    childrenA.Remove(item);
                }
            }

            foundSameNodes = maxCount - Math.Max(childrenA.Count, childrenB.Count);

            // The count part equals the larger number of unpaired descendants; for example, x, y,
            // z against x, y give maxCount 3 and foundSameNodes 2, so 1 is added to the string
            // term for z against an empty string.
            return (maxCount - foundSameNodes) + (1 - StringHelper.GetStringMatchingDistance(string.Join(string.Empty, childrenA), string.Join(string.Empty, childrenB)));
        }

        public double GetDistance(IXmlElement elementA, IXmlElement elementB)
        {
            return StringHelper.GetStringMatchingDistance(elementA.NameAndAttributes, elementB.NameAndAttributes);
        }
    }
}
