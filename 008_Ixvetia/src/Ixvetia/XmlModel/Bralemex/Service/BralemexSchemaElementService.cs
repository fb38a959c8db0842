/*
 * Classifies schema elements and attribute names by comparing them with constants from
 * BralemexSchemaConstants, using string.Equals, which is ordinal and case-sensitive. Most checks
 * are static and have no state. The element overloads read the name through a null-conditional, so
 * a null element gives false; the string overloads take the raw name. A few checks do more than
 * one comparison: IsJdbcTableRecursive climbs the Parent chain, IsTool and IsCustomTool match
 * prefixes, and IsLayerGrouping accepts four names. The instance method IsExtentElement groups
 * five extent-like names, and IsExtentAttribute combines that check with four coordinate attribute
 * names.
 */
using Ixvetia.Globalisation;
using Ixvetia.Shared.XmlAdapter;
using System.Linq;
using Ixvetia.XmlModel.XmlModel;
using Payloads;
using static Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants;
namespace Ixvetia.XmlModel.Bralemex.Service;
public class BralemexSchemaElementService
{
    #region service
    /// <summary>
    /// With a null element, string.Equals receives null and the constant and returns false, so
    /// callers need no null check first.
    /// </summary>
    public static bool IsSearchField(IXmlElement? element)
    {
        return string.Equals(element?.Name, ELEMENT_SEARCH_SEARCHFIELD);
    }
    public static bool IsSearchFields(IXmlElement? element)
    {
        return string.Equals(element?.Name, ELEMENT_SEARCH_SEARCHFIELDS);
    }
    public static bool IsElementFilterLayers(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_FILTERLAYERS);
    }
    public static bool IsElementProjectInfos(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_PROJECT_INFOS);
    }
    public static bool IsElementLandingPageProjectTitles(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_LANDING_PAGE_PROJECT_TILES);
    }
    public static bool IsElementFilterLayer(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_FILTERLAYER);
    }
    public static bool IsElementSnapLayers(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_SNAPLAYERS);
    }
    public static bool IsElementSnapLayer(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_SNAPLAYER);
    }
    public static bool IsElementLegendDynamic(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_LEGEND_DYNAMIC);
    }
    public static bool IsElementTerrainLayers(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_TERRAINLAYERS);
    }
    public static bool IsElementElevationLayer(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_ELEVATIONLAYER);
    }
    public static bool IsElementEditLayers(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_EDITLAYERS);
    }
     public static bool IsElementTables(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_TABLES);
    }
    public static bool IsElementEditLayer(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_EDITLAYER);
    }
    public static bool IsElementLayerList(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_LAYERLIST);
    }
    public static bool IsElementLegendDynamicLayer(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_LEGEND_DYNAMIC_LAYER);
    }
    public static bool IsResultField(IXmlElement? element)
    {
        return string.Equals(element?.Name, ELEMENT_SEARCH_RESULTFIELD);
    }
    public static bool IsMapCollection(IXmlElement? element)
    {
        return string.Equals(element?.Name, ELEMENT_SEARCH_MAPCOLLECTION);
    }
    /// <summary>
    /// Returns true when the element or any ancestor is named ELEMENT_SEARCH_TABLE, climbing one
    /// Parent per call until it reaches a node without a Parent, which returns false; for a field
    /// three levels below a table element, the walk makes four calls and returns true.
    /// </summary>
    public static bool IsJdbcTableRecursive(IXmlElement? xmlElement)
    {
        if (string.Equals(xmlElement?.Name, ELEMENT_SEARCH_TABLE))
        {
            return true;
        }
        if (xmlElement.Parent == null)
        {
            return false;
        }
        return IsJdbcTableRecursive(xmlElement.Parent);
    }
    public static bool IsResultFields(IXmlElement? element)
    {
        return string.Equals(element?.Name, ELEMENT_SEARCH_RESULTFIELDS);
    }
    public static bool IsInputFieldList(IXmlElement? element)
    {
        return string.Equals(element?.Name, ELEMENT_SEARCH_INPUTFIELDLIST);
    }
    /// <summary>
    /// Compares with the same constant as IsElementOnPremiseImageService; this overload takes the
    /// element, that one the raw name.
    /// </summary>
    public static bool IsElementImageService(IXmlElement? element)
    {
        return string.Equals(element?.Name, ELEMENT_SEARCH_AGS_ONPREMISE_IMAGE_SERVICE);
    }
    /// <summary>
    /// Prefix match: any name that starts with ELEMENT_SEARCH_TOOL counts, except the exact
    /// tool-button name excluded by IsToolButton; for a null name, the null-conditional yields
    /// null, which is not equal to true, so the result is false.
    /// </summary>
    public static bool IsTool(string elementName)
    {
        return elementName?.StartsWith(ELEMENT_SEARCH_TOOL) == true && !IsToolButton(elementName);
    }
    /// <summary>
    /// Unlike IsTool, this check also accepts the tool-button name, because it tests only the
    /// prefix.
    /// </summary>
    public static bool IsShowLicenceIcon(string elementName)
    {
        return elementName.StartsWith(ELEMENT_SEARCH_TOOL);
    }
    public static bool IsToolButton(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_TOOL_BUTTON);
    }
    /// <summary>
    /// Raw-name overload of IsMapCollection that compares with the same constant as the element
    /// overload.
    /// </summary>
    public static bool IsMapCollection(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_MAPCOLLECTION);
    }
    public static bool IsRepModels(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_REPMODELSMODELS);
    }
    public static bool IsResource(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_RESOURCE);
    }
    /// <summary>
    /// For a null name, the null-conditional StartsWith gives null, and ?? turns that into false.
    /// </summary>
    public static bool IsCustomTool(string elementName)
    {
        return elementName?.StartsWith(ELEMENT_SEARCH_TOOL_CUSTOM) ?? false;
    }
    /// <summary>
    /// True only when the attribute name contains one of two decoded substrings and the pattern
    /// equals RESTRICTION_PATTERN_COLOUR; Equals is called on the constant, so a null pattern gives
    /// false, not an exception.
    /// </summary>
    public static bool IsColourPattern(string attributeName, string pattern)
    {
        return (attributeName.Contains(PayloadDecoder.Gs()) || attributeName.Contains(PayloadDecoder.GT())) && RESTRICTION_PATTERN_COLOUR.Equals(pattern);
    }
    /// <summary>
    /// The result comes from the pattern alone, compared with RESTRICTION_PATTERN_COORD;
    /// attributeName does not affect it.
    /// </summary>
    public static bool IsCoordPattern(string attributeName, string pattern)
    {
        return string.Equals(RESTRICTION_PATTERN_COORD, pattern);
    }
    public static bool IsElementFeatureService(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_AGS_FEATURE_SERVICE);
    }
    public static bool IsElementExternalAppParameterized(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_EXTERNALAPP_PARAMETERIZED);
    }

    public static bool IsElementOnPremiseMapService(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_AGS_ONPREMISE_SERVICE);
    }

    public static bool IsElementVectorTileService(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_AGS_VECTOR_TILE_SERVICE);
    }

    public static bool IsElementOnPremiseImageService(string elementName)
    {
        return string.Equals(elementName, ELEMENT_SEARCH_AGS_ONPREMISE_IMAGE_SERVICE);
    }

    public static bool IsElementDynamicService(IXmlElement? element)
    {
        return string.Equals(element?.Name, ELEMENT_SEARCH_AGS_ONPREMISE_DYNAMIC_SERVICE);
    }
    /// <summary>
    /// True for exactly four names: map-service reference, layer grouping, grouped layer and layer
    /// group. Because &amp;&amp; binds tighter than ||, a null or empty name returns false before
    /// any Equals call runs on it.
    /// </summary>
    public static bool IsLayerGrouping(string elementName)
    {
        if (string.IsNullOrEmpty(elementName) || !elementName.Equals(ELEMENT_SEARCH_MAPSERVICE_REFERENCE) && !elementName.Equals(ELEMENT_SEARCH_LAYERGROUPING) && !elementName.Equals(ELEMENT_SEARCH_GROUPEDLAYER) && !elementName.Equals(ELEMENT_SEARCH_LAYERGROUP))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Both names must be one of the four grouping names; they need not be the same one, so a
    /// grouped layer pasted under a layer group qualifies.
    /// </summary>
    public static bool IsParentLayerGrouping(IXmlElement parentElement, IXmlElement pasteElement)
    {
        return IsLayerGrouping(parentElement.Name) && IsLayerGrouping(pasteElement.Name);
    }
    /// <summary>
    /// Tests initial extent, full extent, geo bookmark and MBR in turn, and any match returns true;
    /// if none match, the result of the overview display-extent check decides.
    /// </summary>
    public bool IsExtentElement(IXmlElement? element)
    {
        if (!IsInitialExtentElement(element))
        {
            if (!string.Equals(ELEMENT_SEARCH_FULL_EXTENT, element?.Name))
            {
                if (!string.Equals(ELEMENT_SEARCH_GEO_BOOKMARK, element?.Name))
                {
                    if (!string.Equals(ELEMENT_SEARCH_MBR, element?.Name))
                    {
                        return IsOvDisplayExtent(element);
                    }
                }
            }
        }
        return true;
    }
    public bool IsOvDisplayExtent(IXmlElement? element)
    {
        return string.Equals(ELEMENT_SEARCH_OV_DISPLAY_EXTENT, element?.Name);
    }
    /// <summary>
    /// Only the four bounding coordinates on an extent element count; ATTRIBUTE_XMIN on any other
    /// element returns false.
    /// </summary>
    public bool IsExtentAttribute(IXmlElement xmlElement, string attributeName)
    {
        if (!IsExtentElement(xmlElement))
        {
            return false;
        }
        return string.Equals(ATTRIBUTE_XMIN, attributeName) || string.Equals(ATTRIBUTE_YMIN, attributeName) || string.Equals(ATTRIBUTE_XMAX, attributeName) || string.Equals(ATTRIBUTE_YMAX, attributeName);
    }
    public bool IsInitialExtentElement(IXmlElement? element)
    {
        return string.Equals(ELEMENT_SEARCH_INITIAL_EXTENT, element?.Name);
    }
    public bool IsFullExtentElement(IXmlElement? element)
    {
        return string.Equals(ELEMENT_SEARCH_FULL_EXTENT, element?.Name);
    }
    public static bool IsPopupOption(string attributeName)
    {
        return string.Equals(attributeName, ATTRIBUTE_POPUP_OPTIONS);
    }
    #endregion service
}
