using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;
using System.Linq;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Bralemex.Model;
using Ixvetia.XmlModel.Bralemex.Model.ModelShortcuts;
using Ixvetia.XmlModel.XmlModel;
using Ixvetia.XmlModel.XsdModel;

namespace Ixvetia.XmlModel.Bralemex.Service
{
    public class BralemexSchemaSearchService
    {
        /// <summary>
        /// Sets the element with the xml model
        /// </summary>
        /// <param name="searchField">The searchField element from the model with the type schema:fieldsListType</param>
        /// <param name="sortMode">One of the sort mode constants BralemexSchemaConstants.ATTRIBUTE_VALUE_*</param>
        public void SetSearchFieldSortMode(IXmlElement searchField, string sortMode)
        {
            if (searchField != null)
            {
                searchField.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SORTMODE, sortMode, true);
            }
        }
        public void SetSearchFieldAlias(IXmlModel xmlModel, IXmlElement searchField, string aliasName, string projectLanguage)
        {
            new BralemexSchemaResourceService().SetResourceNameFromParentNode(xmlModel, searchField, aliasName, projectLanguage, BralemexSchemaConstants.ATTRIBUTE_SELFIELDALIAS, false);
        }

        public string GetSearchFieldSortMode(IXmlElement searchField)
        {
            if (searchField == null)
            {
                return null;
            }
            return searchField.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SORTMODE, true);
        }

        public string GetSearchFieldAlias(IXmlElement searchField, string projectLanguage)
        {
            return new BralemexSchemaResourceService().GetResourceFromElement(searchField, BralemexSchemaConstants.ATTRIBUTE_SELFIELDALIAS, projectLanguage);
        }

        /// <summary>
        /// Returns all elements from 'storedQuery'
        /// that are query conditions or external apps (keyset)
        /// </summary>
        /// <param name="xsdModel">The xsd model</param>
        /// <param name="storedQuery">The xml element with the name 'storedQuery'</param>
        /// <returns>A list with all relevant elements</returns>
        public List<IXmlElement> GetQueryConditionsFromStoredQuery(IXsdModelBase xsdModel, IXmlElement storedQuery)
        {
            if (storedQuery == null)
            {
                return new List<IXmlElement>();
            }

            return storedQuery.GetChildrenRecursiveDeepSearch()
                .Where(element => IsStoredQueryCondition(xsdModel, element))
                .ToList();
        }

        /// <summary>
        /// Returns the name of a searchresult. Tries in different languages and falls back to the Id if nothing is found
        /// </summary>
        /// <param name="searchresultElement">The searchresult element from with the name</param>
        /// <param name="projectLanguage">The project language</param>
        /// <returns>The resulting name</returns>
        public string GetSearchResultNameOrDefault(IXmlElement searchresultElement, string projectLanguage)
        {
            var name = GetSearchResultName(searchresultElement, projectLanguage);
            if (string.IsNullOrEmpty(name))
            {
                name = GetSearchResultName(searchresultElement, LA.PROJECT_LANGUAGE_DE);
            }
            if (string.IsNullOrEmpty(name))
            {
                name = GetSearchResultName(searchresultElement, LA.PROJECT_LANGUAGE_EN);
            }
            if (string.IsNullOrEmpty(name))
            {
                // Last fallback after the project language, German and English: the id in brackets
                // and a localised "without name" text.
                name = "[ " + new BralemexSchemaSearchService().GetSearchResultId(searchresultElement) + " ]  " + GlobalisationHelper.LocaliseString(LA.ms_CommonElementsResultViewWithoutName, null) + " ]";
            }
            return name;
        }

        /// <summary>
        /// Get the name/alias of a 'searchresult' element
        /// </summary>
        /// <param name="searchresultElement">The 'searchresult' element</param>
        /// <param name="projectLanguage">The user language</param>
        /// <returns>The alias</returns>
        public string GetSearchResultName(IXmlElement searchresultElement, string projectLanguage)
        {
            if (searchresultElement == null)
                return null;

            return new BralemexSchemaResourceService().GetResourceFromElement(searchresultElement, BralemexSchemaConstants.ATTRIBUTE_QUERYRESULT_NAME, projectLanguage);
        }

        /// <summary>
        /// Get the name/alias of a 'storedQuery' element
        /// </summary>
        /// <param name="queryElement">The 'storedQuery' element</param>
        /// <param name="projectLanguage">The user language</param>
        /// <returns>The alias</returns>
        public string GetSearchName(IXmlElement queryElement, string projectLanguage)
        {
            if (queryElement == null)
                return null;

            return new BralemexSchemaResourceService().GetResourceFromElement(queryElement, BralemexSchemaConstants.ATTRIBUTE_STOREDQUERY_NAME, projectLanguage);
        }

        /// <summary>
        /// Get the id of a 'searchresult' element
        /// </summary>
        /// <param name="searchresultElement">The 'searchresult' element</param>
        /// <returns>The id</returns>
        public string GetSearchResultId(IXmlElement searchresultElement)
        {
            if (searchresultElement == null)
                return null;

            return searchresultElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_QUERYRESULT, false);
        }

        public string GetSearchCategoryId(IXmlElement searchresultElement)
        {
            if (searchresultElement == null)
                return null;

            return searchresultElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_SEARCHCATEGORY, false);
        }

        /// <summary>
        /// Returns the display mode element from an searchresult element
        /// </summary>
        /// <param name="xmlModel">The xml model</param>
        /// <param name="integration">The 'searchresult' element</param>
        /// <param name="displayMode">The displayMode name</param>
        /// <param name="existing">An optional existing element to match the position of</param>
        /// <returns>The display mode element or create it and add as child if not existing</returns>
        public IXmlElement GetDisplayModeFromSearchOrCreateIfNotExisting(IXmlModel xmlModel, IXmlElement integration, string displayMode, IXmlElement existing = null)
        {
            // An existing element is moved in only if the model gives a valid position for it;
            // otherwise a new display mode element is added or returned.
            if (existing != null)
            {
                int? position = xmlModel.GetAddablePosition(integration, integration, existing.Name, true);
                if (position != null)
                {
                    integration.AddChildElement(existing, position.Value);
                    return existing;
                }
            }

            // The final true asks AddElementToParent to reuse an existing element, which the
            // method name relies on.
            return xmlModel.AddElementToParent(displayMode, integration, true, BralemexSchema.GetNewGeneratedId, true);
        }

        /// <summary>
        /// Gets an external apps element from a search result element or creates it, if not existing
        /// </summary>
        /// <param name="xmlModel">The xml model</param>
        /// <param name="searchResult">The 'searchresult' element</param>
        /// <returns>The external apps element</returns>
        public IXmlElement GetExternalAppsFromSearchSesultOrCreateIfNotExisting(IXmlModel xmlModel, IXmlElement searchResult)
        {
            // Same reuse flag as above, so repeated calls should not add a second external apps
            // element.
            return xmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_EXTERNALAPPS, searchResult, true, BralemexSchema.GetNewGeneratedId, true);
        }

        /// <summary>
        /// Creates an external app for the 'ProfessionalOffice' and all its child elements with resources
        /// </summary>
        /// <param name="projectConfiguration">The project configuration</param>
        /// <param name="externalApps">The externalApp element of the search result with the name 'externalApps'</param>
        /// <returns>The created external app element</returns>
        public IXmlElement CreateExternalAppProOffice(IProjectConfiguration projectConfiguration, IXmlElement externalApps)
        {
            // Keyset goes in at position 0 and popup display mode at position 1, so the order of
            // these steps sets the child order.
            var created = this.CreateExternalAppIntegration(projectConfiguration.XmlModel, externalApps);

            var keyset = projectConfiguration.BralemexSchema.AddElementToParentWithSubElementsAndResources(projectConfiguration.XmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_KEYSET_CONCATENATED, created, 0, true, projectConfiguration.ProjectconfigurationType, false);
            // The search result is taken to be the parent of externalApps; the keys point to its
            // first result field, or get a null reference when there are no result fields.
            var resultFields = externalApps.Parent.Children.FirstOrDefault(x => x.Name == BralemexSchemaConstants.ELEMENT_SEARCH_RESULTFIELDS);
            keyset.Children.Where(x => x?.Name == BralemexSchemaConstants.ELEMENT_SEARCH_KEY_SIMPLE).ToList()
                .ForEach(x => x.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_RESULTFIELD, resultFields?.FirstChild?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_RESULTFIELD, false), false));
            keyset.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_PARAMETERNAME, LA.EBN, false);

            projectConfiguration.BralemexSchema.AddElementToParentWithSubElementsAndResources(projectConfiguration.XmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_DISPLAY_MODE_POPUP, created, 1, true, projectConfiguration.ProjectconfigurationType, false);
            return created;
        }

        /// <summary>
        /// Adds a new Keyset to an external App
        /// </summary>
        /// <param name="projectConfiguration">The project configuration</param>
        /// <param name="isSeperated">True if keyset is seperated</param>
        /// <param name="createdElement">The external app element</param>
        /// <returns>The created keyset element</returns>
        public IXmlElement AddKeySetToExternalApp(IProjectConfiguration projectConfiguration, bool isSeperated, IXmlElement createdElement)
        {
            return projectConfiguration.BralemexSchema.AddElementToParentWithSubElementsAndResources(projectConfiguration.XmlModel, isSeperated ? BralemexSchemaConstants.ELEMENT_SEARCH_KEYSET_SEPARATED : BralemexSchemaConstants.ELEMENT_SEARCH_KEYSET_CONCATENATED, createdElement, true, projectConfiguration.ProjectconfigurationType, false);
        }

        /// <summary>
        /// Creates an external app integration element (schema:app-Parameterized) from an external app element (schema:externalAppsType)
        /// </summary>
        /// <param name="xmlModel">The xml model</param>
        /// <param name="externalApps">The external apps element</param>
        /// <returns>The external app element</returns>
        public IXmlElement CreateExternalAppIntegration(IXmlModel xmlModel, IXmlElement externalApps)
        {
            // The final false asks for a new element each time, so each call adds another external
            // app.
            return xmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_EXTERNALAPP_PARAMETERIZED, externalApps, true, BralemexSchema.GetNewGeneratedId, false);
        }

        /// <summary>
        /// Checks if a given element is part of the search conditions under the schema:storedQuery element or not (or it is inside a langstring element)
        /// </summary>
        /// <param name="xsdModel">The xsd model</param>
        /// <param name="element">The element to check</param>
        /// <returns>True if element is accepted, otherwise false</returns>
        public bool IsStoredQueryCondition(IXsdModelBase xsdModel, IXmlElement element)
        {
            if (element == null)
            {
                return false;
            }

            var parentName = element.Parent?.Name;
            var grandParentName = element.GrandParent?.Name;

            // Only direct children of storedQuery, or children of a condition that sits directly
            // under storedQuery, are accepted; deeper nesting is rejected.
            if ((parentName == BralemexSchemaConstants.ELEMENT_SEARCH_STOREDQUERY) ||
                (parentName == BralemexSchemaConstants.ELEMENT_SEARCH_SYN_CONDITION &&
                grandParentName == BralemexSchemaConstants.ELEMENT_SEARCH_STOREDQUERY))
            {
                // Static links and resource bundles sit in the same place but are not conditions.
                return element?.Name != BralemexSchemaConstants.ELEMENT_SEARCH_EXTERNALAPP_STATICLINK &&
                    !new BralemexSchemaResourceService().IsResourceBundle(xsdModel, element);
            }

            return false;
        }

        public bool IsSynCondition(IXmlElement element)
        {
            return element?.Name == BralemexSchemaConstants.ELEMENT_SEARCH_SYN_CONDITION;
        }

        public bool IsOrSynCondition(IXmlElement element)
        {
            if (IsSynCondition(element))
            {
                // Only condition elements whose bool attribute equals the OR value count; any
                // other value or a missing attribute gives false.
                return element?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_BOOL, false) ==
                       BralemexSchemaConstants.ATTRIBUTE_VALUE_OR;
            }

            return false;
        }

        /// <summary>
        /// Get the reference searchCategory form a StoredQuery element
        /// </summary>
        /// <param name="storedQueryElement">The stored Query element</param>
        /// <returns>The searchCategory element or null if not existing</returns>
        public IXmlElement GetSearchCategoryFromStoredQuery(IXmlElement storedQueryElement)
        {
            // Throws if storedQueryElement is null; unlike the getters above, it has no null
            // guard.
            var value = storedQueryElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_SEARCHCATEGORY, false);
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            // Builds an XPath for a search category whose id matches the reference; the value goes
            // in unescaped.
            return storedQueryElement.OwnerDocument.EvaluateXPathSingleElement(BralemexSchemaConstants.CONSTANTS_XPATH_SLASH + BralemexSchemaConstants.ELEMENT_SEARCH_SEARCHCATEGORIES + BralemexSchemaConstants.CONSTANTS_XPATH_HAS_CHILDREN + BralemexSchemaConstants.ELEMENT_SEARCH_SEARCHCATEGORY + BralemexSchemaConstants.CONSTANTS_XPATH_CONTAINS_ATTRIBUTE + BralemexSchemaConstants.ATTRIBUTE_ID_SEARCHCATEGORY + BralemexSchemaConstants.PUNCTUATION_SYMBOL_YES_OR_NO_ANSWER + value + BralemexSchemaConstants.CONSTANTS_XPATH_HAS_ATTRIBUTE_END);
        }

        public IXmlElement GetDefaultsConfigOrCreateIfNotExisting(BralemexSchema schema, IXmlModel xmlModel)
        {
            return xmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_DEFAULTS_COMMON, BralemexSchemaConstants.ELEMENT_SYNXML_COMMON, true, BralemexSchema.GetNewGeneratedId, true);
        }

        public IXmlElement GetCategoriesOrCreateIfNotExisting(BralemexSchema schema, IXmlModel xmlModel)
        {
            return xmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_CATEGORIES, BralemexSchemaConstants.ELEMENT_SYNXML_COMMON_DEFAULTS_COMMON, true, BralemexSchema.GetNewGeneratedId, true);
        }

        public IXmlElement AddSearchCategory(BralemexSchema schema, IXmlModel xmlModel, string searchCategoryName, string projectLanguage)
        {
            var searchCategories = GetSearchCategoriesOrCreateIfNotExisting(schema, xmlModel);
            // Adds a new category on every call; equal names are not merged.
            var searchCategory = xmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_SEARCHCATEGORY, searchCategories, true, BralemexSchema.GetNewGeneratedId, false);
            new BralemexSchemaResourceService().SetResourceNameFromParentNode(xmlModel, searchCategory, searchCategoryName, projectLanguage, BralemexSchemaConstants.ATTRIBUTE_SEARCHCATEGORY_ALIAS, false);

            return searchCategory;
        }

        public IXmlElement GetSearchCategoriesOrCreateIfNotExisting(BralemexSchema schema, IXmlModel xmlModel)
        {
            // Creates the defaults and categories containers first, so the searchCategories parent
            // always exists before it is added to.
            GetDefaultsConfigOrCreateIfNotExisting(schema, xmlModel);
            var categories = GetCategoriesOrCreateIfNotExisting(schema, xmlModel);
            return xmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_SEARCHCATEGORIES, categories, true, BralemexSchema.GetNewGeneratedId, true);
        }
    }
}
