/*
 * Collects attributes of a configuration document whose names and values mark them as file paths,
 * absolute URLs or relative URLs. SearchUrlsRelativeUrlsPaths runs the three checks over every
 * element in parallel, with each check filling its own list, and then merges the lists and removes
 * duplicates. All three checks go through IsValidAttribute, which skips empty values and a few
 * names, and all of them compare lowercased attribute names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using log4net;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;

namespace Ixvetia.XmlModel.Bralemex.Service
{
    public class BralemexUrlPathService
    {
        /// <summary>
        /// Searches the given document for all path, url or url relative elements and returns them as such
        /// </summary>
        /// <returns>the IXmlAttributes that are paths</returns>
        public List<IXmlAttribute> SearchUrlsRelativeUrlsPaths(IXmlDocument root)
        {
            // Each parallel action writes only to its own list, so no list is changed by two
            // threads at once.
            var paths = new List<IXmlAttribute>();
            var urls = new List<IXmlAttribute>();
            var relativeUrls = new List<IXmlAttribute>();

            if (root == null)
                return paths;

            // Get all elements
            List<IXmlElement> elements = root.GetElementListRecursive();

            var taskList = new List<Action>
            {
                () =>
                {
                    foreach (IXmlElement e in elements)
                    {
                        foreach (IXmlAttribute a in e.Attributes)
                        {
                            // Contains removes duplicates within one category only. The final
                            // Distinct drops an attribute found by more than one check, for
                            // example "datafilepath" with value "data/x.csv", which is both a path
                            // and a relative URL.
                            if (IsPath(a) && !paths.Contains(a))
                            {
                                paths.Add(a);
                            }
                        }
                    }
                },
                () =>
                {
                    foreach (IXmlElement e in elements)
                    {
                        foreach (IXmlAttribute a in e.Attributes)
                        {
                            if (IsUrl(a) && !urls.Contains(a))
                            {
                                urls.Add(a);
                            }
                        }
                    }
                },
                () =>
                {
                    foreach (IXmlElement e in elements)
                    {
                        foreach (IXmlAttribute a in e.Attributes)
                        {
                            if (IsUrlRelative(a) && !relativeUrls.Contains(a))
                            {
                                relativeUrls.Add(a);
                            }
                        }
                    }
                }
            };

            // Parallel.Invoke runs at most MaxDegreeOfParallelismProcessorHalf actions at once and
            // blocks until all of them finish, so the lists are complete before they are merged.
            // The result lists paths first, then URLs, then relative URLs.
            Parallel.Invoke(new ParallelOptions { MaxDegreeOfParallelism = Configuration.MaxDegreeOfParallelismProcessorHalf }, taskList.ToArray());

            // Merge them all and remove duplicates
            return paths.Concat(urls).Concat(relativeUrls).Distinct().ToList();
        }

        public bool IsUrl(IXmlAttribute attribute)
        {
            var lowerAttributeName = attribute.Name?.ToLower();
            return IsUrlAttributeName(attribute, lowerAttributeName) && ((attribute.Value?.StartsWith("http://") ?? false) || (attribute.Value?.StartsWith("https://") ?? false));
        }

        public bool IsUrlRelative(IXmlAttribute attribute)
        {
            var lowerAttributeName = attribute.Name?.ToLower();

            // An attribute that counts as an absolute URL is never treated as relative.
            if (!IsUrlAttributeName(attribute, lowerAttributeName) ||
                IsUrl(attribute))
            {
                return false;
            }
            
            // Check the value of the attribute or, if applicable, the one of the parent element (must be a resource then)
            if (BralemexSchemaElementService.IsResource(attribute.Parent?.Name))
            {
                // Under a resource element, the grandparent's name replaces the attribute name in
                // the checks below. A resource under an element named "downloadsite" therefore
                // matches through "download".
                lowerAttributeName = attribute.Parent?.Parent?.Name?.ToLower() ?? string.Empty;
            }
            
            // If a resource element has no grandparent, lowerAttributeName is empty here and the
            // check returns false.
            return
                lowerAttributeName.Contains("download") || 
                lowerAttributeName.EndsWith("ref") ||
                lowerAttributeName.EndsWith("site") ||
                lowerAttributeName.Equals("_innerhref") ||
                lowerAttributeName.Equals("defaulttimeout") ||
                lowerAttributeName.EndsWith("filepath") ||
                lowerAttributeName.Equals("datafilepath") ||
                lowerAttributeName.Equals("_imgpath");
        }

        /// <summary>
        /// Accepts names ending in "path" that have a non-empty value. "_imgpath" is left to the
        /// relative-URL check, and "txtpath" is rejected by IsValidAttribute.
        /// </summary>
        public bool IsPath(IXmlAttribute attribute)
        {
            var lowerAttributeName = attribute.Name?.ToLower();
            return IsValidAttribute(attribute, lowerAttributeName) &&
                   lowerAttributeName?.EndsWith("path") == true &&
                   !string.Equals(lowerAttributeName, "_imgpath");
        }

        /// <summary>
        /// Rejects invalid attributes and the three schema-constant names, each compared with the
        /// lowercased name.
        /// </summary>
        private bool IsUrlAttributeName(IXmlAttribute a, string lowerAttributeName)
        {
            if (!IsValidAttribute(a, lowerAttributeName) ||
                string.Equals(lowerAttributeName, BralemexSchemaConstants.ATTRIBUTE_USE_CLICK_ICON) ||
                string.Equals(lowerAttributeName, BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED) ||
                string.Equals(lowerAttributeName, BralemexSchemaConstants.ATTRIBUTE_ROWID))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Expects a name that is already lowercased; the callers in this class pass one, so
        /// "DataSource" unlowered would not be excluded.
        /// </summary>
        public bool IsValidAttribute(IXmlAttribute attribute, string lowerAttributeName)
        {
            return !string.IsNullOrEmpty(attribute.Value) &&
                   !string.Equals(lowerAttributeName, "datasource") &&
                   !string.Equals(lowerAttributeName, "txtpath");
        }
    }
}
