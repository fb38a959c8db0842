/*
 * Pairs two search-layer elements by what they point at, not by their own content. Each layer
 * follows its layer-id-mapping reference to a mapping element. That mapping's layer identifier,
 * feature flag and table flag are joined with the similarity string of the map service the mapping
 * references. The service string comes from ServiceCustomElementSynchronisationService for the
 * same run number, so run 0 also compares the service user name while run 1 compares only server
 * and element name. Any reference that cannot be resolved leaves the pair unmatched.
 */
namespace Ixvetia.XmlModel.XmlCommonGround.Service.CustomElementSynchronisation
{
    using System.Collections.Generic;
    using Ixvetia.Shared.XmlAdapter;
    using Ixvetia.XmlModel.Bralemex;
    using Ixvetia.XmlModel.Bralemex.Service;

    public class LayerCustomElementSynchronisationService : ICustomElementSynchronisationService
    {
        public bool IsOnlyUseCustomElementHeuristic
        {
            get
            {
                return false;
            }
        }

        public int RunsNeeded
        {
            get
            {
                return 2;
            }
        }

        public bool IsCustomSynchronisationElement(IXmlElement a, IXmlElement b)
        {
            // Only a pair of two search-layer elements qualifies; a null element has no name and
            // so never qualifies.
            return string.Equals(a?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_LAYER) && string.Equals(b?.Name, a?.Name);
        }

        public bool IsMatch(IXmlElement a, IXmlElement b, int runNr)
        {
            // The mapping element is found through BralemexSchemaGisServicesService; if either
            // side resolves to nothing, the pair is rejected just below.
            var mapServiceElement = new BralemexSchemaGisServicesService().GetLayerIdMappingFromRefLayerId(a.OwnerDocument, a.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING));
            var mapServiceElementB = new BralemexSchemaGisServicesService().GetLayerIdMappingFromRefLayerId(b.OwnerDocument, b.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING));

            if (mapServiceElement == null || mapServiceElementB == null)
            {
                return false;
            }

            var aElem = this.GetSimilarityStringOfLayerElement(mapServiceElement, runNr);
            var bElem = this.GetSimilarityStringOfLayerElement(mapServiceElementB, runNr);

            // A null string on side a is never a match, even when side b is null too.
            return aElem != null && System.String.Equals(aElem, bElem);
        }

        private string GetSimilarityStringOfLayerElement(IXmlElement a, int runNr)
        {
            if (a == null)
            {
                return null;
            }
            var mapService = this.SearchMapServiceForValidServiceElementFromAttribute(a.OwnerDocument, a.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE), runNr);
            // Without a resolvable service the similarity string is null, and IsMatch never
            // pairs such a layer.
            if (string.IsNullOrEmpty(mapService))
            {
                return null;
            }

            // Parts are joined with no separator; for example identifier 3, feature flag true,
            // table flag false and service string S give 3truefalse followed by S.
            return string.Concat(new List<string>()
                {
                    a.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER),
                    a.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_FEATURE),
                    a.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_TABLE),
                    mapService,
                });
        }

        private string SearchMapServiceForValidServiceElementFromAttribute(IXmlDocument doc, string attributeValue, int runNr)
        {
            // A missing document or an empty reference yields null without any lookup.
            if (doc == null || string.IsNullOrEmpty(attributeValue))
            {
                return null;
            }

            // The reference value is looked up as an id attribute in the document, and the element
            // owning that attribute is taken as the service; if nothing is found, the null owner
            // makes the similarity string null.
            return ServiceCustomElementSynchronisationService.GetSimilarityStringOfServiceElement(doc.SearchIdAttributeInDocument(attributeValue)?.OwnerElement, runNr);
        }
    }
}
