/*
 * Finds the layer-config and TOC-config elements of a project document, creating them when
 * missing, and walks up from an element to its nearest TOC-config or rep-model element.
 * GetTocConfigElement gets its parent from GetLayerConfigElement, so a missing layer config is
 * created first and a missing TOC config is then placed under it.
 */
using Ixvetia.Globalisation;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.XmlModel;
using Payloads;
using static Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants;
namespace Ixvetia.XmlModel.Bralemex.Service;
public class BralemexSchemaLayerConfigService
{
    public IXmlElement GetLayerConfigElement(IXmlModel model)
    {
        var layerConfingEle = model.XMLDocument.DocumentElement.EvaluateXPathSingleElement(string.Format(PayloadDecoder.fg(), ELEMENT_SYNXML_WEBGIS_LAYERCONFIG));
        if (layerConfingEle is null)
        {
            var synxmlWebgis = model.XMLDocument.DocumentElement.EvaluateXPathSingleElement(string.Format(PayloadDecoder.fg(), ELEMENT_SYNXML_WEBGIS));
            // Without the webgis element there is nothing to attach a layer config to, so this
            // throws instead of creating one.
            if (synxmlWebgis is null)
            {
                throw new XmlSchemaException(PayloadDecoder.gX());
            }
            layerConfingEle = model.AddElementToParent(ELEMENT_SEARCH_LAYERCONFIG, synxmlWebgis, true, BralemexSchema.GetNewGeneratedId, true);
        }
        return layerConfingEle;
    }
    public IXmlElement GetTocConfigElement(IXmlModel model)
    {
        var TocConfigEle = model.XMLDocument.DocumentElement.EvaluateXPathSingleElement(string.Format(PayloadDecoder.gx(), ELEMENT_SEARCH_TOC_CONFIG));
        if (TocConfigEle is null)
        {
            TocConfigEle = model.AddElementToParent(ELEMENT_TOC_CONFIG, GetLayerConfigElement(model), true, BralemexSchema.GetNewGeneratedId, true);
        }
        return TocConfigEle;
    }

    /// <summary>
    /// Returns the element itself when it is a rep model or TOC config, otherwise recurses on
    /// Parent; a null at the top of the chain ends the walk with null.
    /// </summary>
    public IXmlElement? GetTocOrRepmodelRecursiveParents(IXmlElement? element)
    {
        if (element is null)
        {
            return null;
        }

        if (string.Equals(element.Name, ELEMENT_SEARCH_REPMODELSMODEL))
        {
            return element;
        }

        if (string.Equals(element.Name, ELEMENT_SEARCH_TOC_CONFIG))
        {
            return element;
        }

        return GetTocOrRepmodelRecursiveParents(element?.Parent);
    }
}
