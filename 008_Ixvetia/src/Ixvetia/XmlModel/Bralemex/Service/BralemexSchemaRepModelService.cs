/*
 * Returns a rep model's service elements using a single XPath that joins three names with decoded
 * separators: map-service reference, WMS map-service reference and basemap model reference.
 */
using Ixvetia.Globalisation;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.XmlAdapter;
using log4net;
using System.Collections.Generic;
using Payloads;
using static Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants;
namespace Ixvetia.XmlModel.Bralemex.Service;
public class BralemexSchemaRepModelService
    {
        private static ILog log = new DefaultLoggerAdapter(typeof(BralemexSchemaRepModelService));
        public List<IXmlElement> GetServiceElements(IXmlElement repmodel)
        {
            var eleList = repmodel.EvaluateXPath(PayloadDecoder.Gt() + ELEMENT_SEARCH_MAPSERVICE_REFERENCE + PayloadDecoder.gw() + ELEMENT_SEARCH_MAPSERVICE_REFERENCE_WMS + PayloadDecoder.gw() + ELEMENT_SEARCH_BASEMAP_MODEL_REFERENCE);
            return eleList;
        }
    }
