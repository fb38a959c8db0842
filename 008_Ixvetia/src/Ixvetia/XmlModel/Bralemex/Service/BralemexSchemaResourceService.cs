using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.XmlModel;
using Ixvetia.XmlModel.XsdModel;

namespace Ixvetia.XmlModel.Bralemex.Service
{
    public class BralemexSchemaResourceService

    {
        #region 
        #region 
        public bool IsResourceNameNode(IXsdModelBase model, IXmlElement element)
        {
            if (element == null || model == null) {
                return false;
            }
            var currentElement = model.GetSchemaElementFromNode(element);
            if (currentElement == null) {
                return false;
            }
            // A resource name node is one whose schema allows exactly one child kind, and that
            // kind is searchResource.
            return currentElement.PossibleChildren.Count == 1 && currentElement.PossibleChildren.First().Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE);
        }

        /// <summary>
        /// Retrieves the first element with the given name that contains <searchResource> children
        /// from the given parent element. The value of the resource with the current project language is returned.
        /// </summary>
        /// <param name="parent">Parent element</param>
        /// <param name="elementName">Element name that contains <searchResource> as children</param>
        /// <param name="projectLanguage">Language of the resource to return</param>
        /// <returns>Value of the <searchResource> element with the current project language attribute</returns>
        public string GetResourceFromElement(IXmlElement parent, string elementName, string projectLanguage)
        {
            if (parent == null) {
                return Constants.EMPTY_STRING;
            }
            var foundElement = parent.Children.Where(g => elementName.Equals(g.Name)).FirstOrDefault();
            if (foundElement == null) {
                return Constants.EMPTY_STRING;
            }
            return GetResourceFromXmlElement(foundElement, projectLanguage);
        }

        /// <summary>
        /// Retrieves the first element with the given name that contains <searchResource> as children
        /// from the given root element. All resources that could be found will be returned as dictionary.
        /// </summary>
        /// <param name="parent">Parent element</param>
        /// <param name="elementName">Element name that contains <searchResource> as children</param>
        /// <returns>Dictionary with language code as key and value for the resource element with this
        /// language as value</returns>
        public Dictionary<string, string> GetResourcesFromXmlElement(IXmlElement parent, string elementName)
        {
            var resourcesFound = new Dictionary<string, string>();

            // Throws if parent is null, unlike GetResourceFromElement.
            var foundElement = parent.Children.Where(g => elementName.Equals(g.Name)).FirstOrDefault();
            if (foundElement == null) {
                return resourcesFound;
            }

            // A later entry with the same locale overwrites an earlier one, so the last entry per
            // language wins.
            foundElement.Children.Where(g => g.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE))
                .ToList().ForEach(g => resourcesFound[g.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_REF_LOCALE, false)]
                    = g.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_VALUE, false));

            return resourcesFound;
        }

        /// <summary>
        /// Retrieves the first element with the given name that contains <searchResource> as children
        /// from the given root element. All language codes that could be found by the resources will be returned as list.
        /// </summary>
        /// <param name="parent">Parent element</param>
        /// <param name="elementName">Element name that contains <searchResource> as children</param>
        /// <returns>All language codes that could be found by the resources as list</returns>
        public List<string> GetSetResourceLanguagesFromXmlElement(IXmlElement parent, string elementName)
        {
            var resources = GetResourcesFromXmlElement(parent, elementName);

            // Languages with an empty value or an empty key are left out, so the list holds only
            // languages that have text.
            return resources.Where(g => !string.IsNullOrEmpty(g.Value))
                .Where(g => !string.IsNullOrEmpty(g.Key))
                .Select(g => g.Key)
                .ToList();
        }

        /// <summary>
        /// Retrieves the value of the <searchResource> element from the given parent element, where the language
        /// attribute is set to the given project language. If the value can not be found the operation
        /// returns with an empty string.
        /// </summary>
        /// <param name="element">Parent element with <searchResource> element as child</param>
        /// <param name="projectLanguage">Language which is set in the <searchResource> element</param>
        /// <returns>Value of the <searchResource> element with the attribute language code value of
        /// projectLanguage. Empty string if the value can not be found</returns>
        public string GetResourceFromXmlElement(IXmlElement element, string projectLanguage)
        {
            // Only the first searchResource whose locale equals the language is read; further
            // matches are ignored.
            var foundElement = element.Children.Where(g => g.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE))
                .Where(g => g.Attributes.Count(h => h.Name.Equals(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_REF_LOCALE) && h.Value.Equals(projectLanguage)) > 0)
                .FirstOrDefault();
            if (foundElement == null) {
                return Constants.EMPTY_STRING;
            }
            return foundElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_VALUE, false);
        }

        public List<SchemaElementNode> GetPossibleResourceNames(IXsdModelBase model, IXmlElement element, IXmlElement originalElement = null)
        {
            // When no original element is given, the schema lookup uses element itself.
            if (originalElement == null) {
                originalElement = element;
            }

            // Returns the schema children that in turn allow searchResource children, that is, the
            // possible bundles.
            return model.GetSchemaElementFromNode(originalElement)
                .PossibleChildren.Where(g => g.PossibleChildren.Select(h => h.Name).Contains(BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE))
                .ToList();
        }

        public static List<IXmlElement> GetResourceElements(IXmlElement element)
        {
            return element.EvaluateXPath(string.Format(Constants.XPATH_SEARCH_ALL_CHILDS_WITHOUT_ATTRIBUTES, BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE));
        }

        public List<IXmlElement> GetResourceElements(IXmlModel model)
        {
            return model.XMLDocument.DocumentElement.EvaluateXPath(Constants.XPATH_SEARCH_ALL_CHILDS_WITH_ALL_ATTRIBUTES + BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE).ToList();
        }

        public List<IXmlElement> GetResourceElementsByLanguage(IXmlModel model, string language)
        {
            // The comparison is case-sensitive; entries with no locale never match a non-empty
            // language.
            return this.GetResourceElements(model).Where(g => language.Equals(g.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_REF_LOCALE, false))).ToList();
        }
        #endregion

        #region
        /// <summary>
        /// Searches for the element with the given name as child of parent. If this element does not exists
        /// it will be added to the parent element and will be returned.
        /// </summary>
        /// <param name="model">Document model</param>
        /// <param name="parent">Parent where to search the element for</param>
        /// <param name="elementName">Element to search for in parent. Will be created if not exists</param>
        /// <param name="getPositionFunction">Gets the position to create the element if this does not exists</param>
        public IXmlElement GetResourceElementFromParent(IXmlModel model, IXmlElement parent, string elementName, Func<int> getPositionFunction)
        {
            // Only the first child with the name is used; it is created at the given position only
            // if none exists.
            var element = parent.Children.Where(g => elementName.Equals(g.Name)).FirstOrDefault();
            if (element == null) {
                // Creation runs with history locked on the parent.
                using (parent.LockHistoryChanges()) {
                    element = parent.AddChildElement(elementName, getPositionFunction.Invoke());
                }
            }
            return element;
        }

        /// <summary>
        /// Sets the resource element for the given language
        /// </summary>
        /// <param name="model">Xml model</param>
        /// <param name="parentElement">Parent element where the <searchResource> element is added</param>
        /// <param name="setTo">Value or resource name to set</param>
        /// <param name="projectLanguage">Language which will be set in the resource</param>
        /// <param name="resourceBundleName">Resource bundle name of <searchResource> element if not exisiting it will be added</param>
        /// <param name="onlySetIfNotExisting">If this is true the resource will only be set if the <searchResource> element
        /// is not existing. This is helpful if <resource> element was already added before and you will not overwrite it</param>
        public virtual void SetResourceNameFromParentNode(IXmlModel model,
            IXmlElement parentElement, string setTo,
            string projectLanguage, string resourceBundleName, bool onlySetIfNotExisting = false)
        {
            var resourceElement
                = GetResourceElementFromParent(model, parentElement, resourceBundleName, () => 
                {
                    // The position comes from the schema; when none fits, an empty parent takes
                    // the element at index 0, while a parent with children cannot place it and
                    // throws.
                    var position = model.GetAddablePosition(parentElement, parentElement, resourceBundleName, true);
                    if (position == null) {
                        if (parentElement.Children.Count() != 0) {
                            throw new Ixvetia.Shared.Exceptions.XmlSchemaException(BralemexResource.CANT_REPAIR_SEARCH_RESOURCE); 
                        } else {
                            return 0;
                        }
                    }
                    return position.Value;
                });
            SetResourceNameFromNode(resourceElement, setTo, projectLanguage, onlySetIfNotExisting);
        }

        /// <summary>
        /// Sets the resource element for the given language
        /// </summary>
        /// <param name="element">Parent element where the <searchResource> elements are added</param>
        /// <param name="setTo">Value or resource name to set</param>
        /// <param name="language">Language which will be set in the resource</param>
        public void SetResourceNameFromNode(IXmlElement element, string setTo, string language, bool onlySetIfNotExisting = false)
        {
            // A searchResource matches when its locale attribute equals the language, is empty, or
            // is absent, so a child with no locale is claimed and given this language below
            // instead of a second child being added.
            var foundElement = element.Children.Where(g => g.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE))
                .Where(g => g.Attributes.Any(h => h.Name.Equals(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_REF_LOCALE) && (string.IsNullOrEmpty(h.Value) || h.Value.Equals(language))) || !g.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_REF_LOCALE))
                .FirstOrDefault();
            if (foundElement == null) {
                // A new element gets its locale while history is locked, so only the add to the
                // parent is a recorded change.
                foundElement = element.OwnerDocument.CreateNode(XmlNodeType.Element, BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE, Constants.EMPTY_STRING);
                using (foundElement.LockHistoryChanges()) {
                    foundElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_REF_LOCALE, language);
                }
                using (element.LockHistoryChanges()) {
                    element.AddChildElement(foundElement);
                }
            } else if (onlySetIfNotExisting && string.Equals(foundElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_REF_LOCALE, false), language)) {
                return;
            }
            // Setting the locale again stamps the language on an element matched through an empty
            // or absent locale before the value is written.
            foundElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_REF_LOCALE, language);
            foundElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_VALUE, setTo);
        }
        #endregion

        #region 
        public bool IsResourceBundle(IXsdModelBase model, IXmlElement element)
        {
            var node = model.GetSchemaElementFromNode(element);
            if (node == null) {
                throw new System.Xml.Schema.XmlSchemaException(string.Format(BralemexResource.XML_SCHEMA_ELEMENT_NOT_IN_XSD, this.GetType(), element.NamesRootToThis));
            }

            // A bundle is any element whose schema allows searchResource children; an element
            // unknown to the schema throws rather than returning false.
            if (node.ElementChildren.Select(g => g.Name).ToList().Contains(BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE)) {
                return true;
            }

            return false;
        }

        public List<IXmlElement> SearchEmptyRequiredResourceBundlesBottomUp(IXmlModel xmlModel, IXmlElement element, List<IXmlElement> foundResourceBundles = null, string language = null)
        {
            if (foundResourceBundles == null) {
                foundResourceBundles = new List<IXmlElement>();
            }

            var children = element.Children.ToList();
            if (children.Count() > 0) {
                int resourceBundleElementCount = children.Where(g => g.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE)).Count();
                if (resourceBundleElementCount > 0) {
                    // With no language given this is always true, so only the filled-count check
                    // in the condition below can report the element.
                    bool hasSetLanguageForEachResourceBundle = string.IsNullOrEmpty(language) ? true :
                        !children.Where(g => g.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE))
                        .Where(g => language.Equals(g.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_REF_LOCALE, false)))
                        .Where(g => !string.IsNullOrEmpty(g.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_VALUE, false)))
                        .IsEmpty();
                    // Counts entries that have both a locale and a value; entries lacking either
                    // are treated as empty.
                    int notEmptyResourceBundleElementCount = children.Where(g => g.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE) && !string.IsNullOrEmpty(g.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_REF_LOCALE, false)) && !string.IsNullOrEmpty(g.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_VALUE, false))).Count();
                    // A bundle is reported when a language is given and has no non-empty value,
                    // and either other entries do hold text or the element may not be removed; or
                    // when some entries lack a locale or value and the element may not be removed.
                    // Example: three entries, two filled, non-removable element: 3 != 2, so it is
                    // reported.
                    if ((!hasSetLanguageForEachResourceBundle && (notEmptyResourceBundleElementCount > 0 || !xmlModel.CanRemoveElement(element, BralemexSchema.GetNewGeneratedId))) || resourceBundleElementCount != notEmptyResourceBundleElementCount && !xmlModel.CanRemoveElement(element, BralemexSchema.GetNewGeneratedId)) {
                        foundResourceBundles.Add(element);
                    }
                }
            }

            // Recursion continues into every child, including reported elements, so nested bundles
            // below a reported one are also collected into the same list.
            children.ForEach(g => SearchEmptyRequiredResourceBundlesBottomUp(xmlModel, g, foundResourceBundles, language));

            return foundResourceBundles;
        }

        public void RemoveResourceBundleIfEmptyBottomUp(IXsdModelBase xsdModel, IXmlModel model, IXmlElement element)
        {
            if (element == null) {
                return;
            }

            // The parent is handled before its children; children are copied to a list first
            // because a bundle may remove itself or its entries while being walked.
            if (IsResourceBundle(xsdModel, element)) {
                RemoveResourceBundleIfEmpty(model, element);
            }

            // Children are copied to a list before the recursion so removals during the walk do
            // not change the sequence being enumerated.
            element.Children.ToList().ForEach(g => RemoveResourceBundleIfEmptyBottomUp(xsdModel, model, g));
        }

        public void RemoveResourceBundleIfEmpty(IXmlModel model, IXmlElement element, bool allElementRemoval = false)
        {
            // Without allElementRemoval only entries with an empty value are removed; with it
            // every entry is taken.
            element.Children.Where(g => g.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE) && (allElementRemoval || string.IsNullOrEmpty(g.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_VALUE, false)))).ToList().ForEach(g => {
                using (element.LockHistoryChanges()) {
                    // The last remaining child is never removed; under allElementRemoval its value
                    // is cleared instead, so the bundle keeps one entry.
                    if (element.Children.Count() > 1) {
                        element.RemoveChild(g);
                    } else {
                        if (allElementRemoval) {
                            g.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_VALUE, Constants.EMPTY_STRING);
                        }
                    }
                }
            });

            // When no entry with text remains, the whole bundle is removed from its parent, but
            // only if the model allows removing it.
            if (element.Children.Where(g => g.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE) && !string.IsNullOrEmpty(g.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_VALUE, false))).IsEmpty()) {
                var parent = element.Parent;
                if (parent != null) {
                    // The parent is locked so the removal check and the removal happen together
                    // for this parent.
                    lock (parent) {
                        if (parent != null && model.CanRemoveElement(element, BralemexSchema.GetNewGeneratedId)) {
                            using (parent.LockHistoryChanges()) {
                                parent.RemoveChild(element);
                            }
                        }
                    }
                }
            }
        }

        public bool IsResourceBundleEmpty(IXmlElement element)
        {
            return !element.Children.Any(g => string.Equals(g.Name, BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE) && !string.IsNullOrEmpty(g.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_VALUE, false)));
        }
        #endregion

        #region 
        public IXmlElement GetReleasedLanguageElement(IXmlModel model, ProjectconfigurationType projectType)
        {
            // Types without a locales element return null, and the add and remove methods then do
            // nothing.
            if (string.IsNullOrEmpty(GetLocalesElementName(projectType))) {
                return null;
            }
            return model.XMLDocument.DocumentElement.EvaluateXPathSingleElement(Constants.XPATH_SEARCH_DOCUMENT_ROOT_CHILD_ABSOLUTE + GetLocalesElementName(projectType));
        }

        public List<string> GetReleasedLanguages(IXmlModel model, ProjectconfigurationType projectType)
        {
            if (string.IsNullOrEmpty(GetLocalesElementName(projectType))) {
                return new List<string>();
            }
            // Entries without a locale id attribute are read through GetAttribute and still appear
            // in the list.
            return model.XMLDocument.EvaluateXPath(string.Format(Constants.XPATH_SEARCH_ROOT_CHILDS_WITHOUT_ATTRIBUTES, GetLocalesElementName(projectType), BralemexSchemaConstants.ELEMENT_SEARCH_LOCALE))
                .Select(g => g.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_LOCALE, false)).ToList();
        }

        public IXmlElement AddReleasedLanguage(IXmlModel model, ProjectconfigurationType projectType, string languageCode)
        {
            // Removing first keeps a language listed at most once when it is added again.
            RemoveReleasedLanguage(model, projectType, languageCode);

            var releasedLanguages = GetReleasedLanguageElement(model, projectType);
            if (releasedLanguages == null) {
                return null;
            }
            // The new locale is inserted at index 0, so the most recently added language comes
            // first.
            var languageElement = releasedLanguages.AddChildElement(BralemexSchemaConstants.ELEMENT_SEARCH_LOCALE, 0);
            languageElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_LOCALE, languageCode);
            return languageElement;
        }

        public void RemoveReleasedLanguage(IXmlModel model, ProjectconfigurationType projectType, string languageCode)
        {
            if (string.IsNullOrEmpty(GetLocalesElementName(projectType))) {
                return;
            }
            // Only the first match is removed; other duplicates of the same code remain.
            var foundLanguage = model.XMLDocument.EvaluateXPath(string.Format(Constants.XPATH_SEARCH_ROOT_CHILDS_WITHOUT_ATTRIBUTES, GetLocalesElementName(projectType), BralemexSchemaConstants.ELEMENT_SEARCH_LOCALE))
                .Where(g => string.Equals(g.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_LOCALE, false), languageCode))
                .FirstOrDefault();
            if (foundLanguage != null) {
                foundLanguage.RemoveFromParent();
            }
        }

        public string GetLocalesElementName(ProjectconfigurationType projectType)
        {
            if (projectType == ProjectconfigurationType.WOProject) {
                return BralemexSchemaConstants.ELEMENT_SEARCH_LOCALES;
            } else if (projectType == ProjectconfigurationType.ApplicationConfiguration) {
                return BralemexSchemaConstants.ELEMENT_APPLICATIONCONFIGURATIONCONFIGURATION_LOCALES;
            }
            // Every other project type has no released-language list and gets an empty name.
            return Constants.EMPTY_STRING;
        }
        #endregion
        #endregion
    }
}
