/*
 * Adds field children under a search-fields, result-fields or input-field-list element and reads
 * result fields back. AddFieldIfNotExisting derives the child element and attribute names from the
 * parent's kind, looks for a duplicate by XPath, and adds a child only when none is found; it sets
 * the field attribute and, if given, an alias through BralemexSchemaResourceService.
 * GetResultFieldsFromSearchResultElement passes the first result-fields child to
 * GetResultFieldFromSearchFieldsElement, which filters its result-field children.
 */
using Ixvetia.Globalisation;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.XmlModel;
using System.Collections.Generic;
using System.Linq;
using Payloads;
using static Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants;
namespace Ixvetia.XmlModel.Bralemex.Service;
public class BralemexSchemaFieldService
{
    #region service
    /// <summary>
    /// Returns false without changes if a matching child already exists and true after adding one;
    /// any parent other than the three accepted kinds throws XmlSchemaException.
    /// </summary>
    public bool AddFieldIfNotExisting(IXmlModel xmlModel, string projectLanguage, IXmlElement xmlElement, string fieldName, string fieldAlias)
    {
        if (!BralemexSchemaElementService.IsSearchFields(xmlElement) && !BralemexSchemaElementService.IsResultFields(xmlElement) && !BralemexSchemaElementService.IsInputFieldList(xmlElement))
        {
            throw new XmlSchemaException(string.Format(PayloadDecoder.gv(), xmlElement?.GetType()));
        }
        // The defaults are the search-field element with the selection field and its alias; a
        // result-fields parent swaps in the result-field element and the display alias but keeps
        // the selection field attribute, and an input-field list swaps all three.
        var elementName = ELEMENT_SEARCH_SEARCHFIELD;
        var attributeName = ATTRIBUTE_SELFIELD;
        var attriubteNameAlias = ATTRIBUTE_SELFIELDALIAS;
        if (BralemexSchemaElementService.IsResultFields(xmlElement))
        {
            attriubteNameAlias = ATTRIBUTE_DISPFIELDALIAS;
            elementName = ELEMENT_SEARCH_RESULTFIELD;
        }
        if (BralemexSchemaElementService.IsInputFieldList(xmlElement))
        {
            attributeName = ATTRIBUTE_INPUTFIELD;
            attriubteNameAlias = ATTRIBUTE_INPUTFIELDALIAS;
            elementName = ELEMENT_SEARCH_INPUTFIELD;
        }
        
        // The XPath is assembled from decoded fragments around elementName, attributeName and
        // fieldName; any element it returns is treated as an existing field.
        if (xmlElement.EvaluateXPathSingleElement(PayloadDecoder.Gt() + elementName + PayloadDecoder.gW() + attributeName + PayloadDecoder.fy() + fieldName + PayloadDecoder.fZ()) is not null)
        {
            return false;
        }
        
        var addedNewFieldElement = xmlModel.AddElementToParent(elementName, xmlElement, -1, true, BralemexSchema.GetNewGeneratedId, false);
        addedNewFieldElement.SetAttribute(attributeName, fieldName, false);
        // An empty alias is skipped; a non-empty one is stored through the resource service in the
        // project language, not set as a plain attribute.
        if (!string.IsNullOrEmpty(fieldAlias))
        {
            new BralemexSchemaResourceService().SetResourceNameFromParentNode(xmlModel, addedNewFieldElement, fieldAlias, projectLanguage, attriubteNameAlias, false);
        }

        return true;
    }
    public List<IXmlElement> GetResultFieldFromSearchFieldsElement(IXmlElement? resultFields)
    {
        // Null input gives an empty list, never null.
        if (resultFields is null)
        {
            return [];
        }

        return resultFields.Children.Where(d => BralemexSchemaElementService.IsResultField(d)).ToList();
    }
    public List<IXmlElement> GetResultFieldsFromSearchResultElement(IXmlElement? existingElement)
    {
        if (existingElement == null)
        {
            return [];
        }

        // Only the first result-fields child is used; if there is none, null is passed on and the
        // result is an empty list.
        var resultFields = existingElement.Children.FirstOrDefault(d => BralemexSchemaElementService.IsResultFields(d));
        return GetResultFieldFromSearchFieldsElement(resultFields);
    }
    #endregion service
}
