/*
 * Merges the attributes of a set of duplicate elements into one destination element and reports
 * whether the destination changed. For each attribute name on any duplicate, the destination gets
 * the source's value when every duplicate agrees with the source, and a fixed not-equal marker
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Shared.XmlAdapter;

namespace AttributeMerging {
  internal class AttributeMerger {
    public bool MergeAttributes(IXmlElement destination, List<IXmlElement> duplicates, IXmlElement source) {
      bool changes = false;
      var attributeNames = duplicates.SelectMany(d => d.Attributes.Select(a => a.Name)).ToList();
      foreach (var attribute in attributeNames) {
        var compareAttributeValue = source.GetAttribute(attribute, true);
        bool isSame = duplicates.All(d => String.Equals(d.GetAttribute(attribute, true), compareAttributeValue));
        var oldValue = destination.GetAttribute(attribute, true);
        if (isSame) {
          destination.SetAttribute(attribute, source.GetAttribute(attribute, false), false, null);
        } else {
          destination.SetAttribute(attribute, "@+-#-NOT_EQUAL-#-+@", false, null);
        }
        // The comparison is with the value read before the write, so writing an identical value
        // back does not count as a change.
        if (!String.Equals(oldValue, destination.GetAttribute(attribute, true))) {
          changes = true;
        }
      }
      return changes;
    }
  }
}
