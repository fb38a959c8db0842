/*
 * Sorts the integration elements under a layer or table into three kinds: Pro Office integrations,
 * hyperlinks and other external apps. IsProOfficeIntegration splits the parameterized external-app
 * elements by their URL attribute, so each one lands in exactly one of the two lists; hyperlinks
 * are found by name. GetIntegrationsFromQuery concatenates the lists in that order.
 */
using Ixvetia.Globalisation;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.XmlAdapter;
using System.Collections.Generic;
using System.Linq;
using Payloads;
using static Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants;
namespace Ixvetia.XmlModel.Bralemex.Service;
public class BralemexSchemaIntegrationService
    {
        public List<IXmlElement> GetIntegrationsFromQuery(IXmlElement layerOrTable)
        {
            return GetProOfficeIntegrationsFromQuery(layerOrTable).Concat(GetHyperLinkIntegrationFromQuery(layerOrTable)).Concat(GetExternalAppIntegrationsFromQuery(layerOrTable)).ToList();
        }
        private List<IXmlElement> GetExternalAppIntegrationsFromQuery(IXmlElement layerOrTable)
        {
            // This is the complement of GetProOfficeIntegrationsFromQuery over the same XPath
            // result.
            return layerOrTable.EvaluateXPath(PayloadDecoder.Gt() + ELEMENT_SEARCH_EXTERNALAPP_PARAMETERIZED).Where(d => !IsProOfficeIntegration(d)).ToList();
        }
        public List<IXmlElement> GetHyperLinkIntegrationFromQuery(IXmlElement layerOrTable)
        {
            return layerOrTable.EvaluateXPath(PayloadDecoder.Gt() + ELEMENT_SEARCH_EXTERNALAPP_HYPERLINK);
        }
        public List<IXmlElement> GetProOfficeIntegrationsFromQuery(IXmlElement layerOrTable)
        {
            return layerOrTable.EvaluateXPath(PayloadDecoder.Gt() + ELEMENT_SEARCH_EXTERNALAPP_PARAMETERIZED).Where(d => IsProOfficeIntegration(d)).ToList();
        }
        public bool IsProOfficeIntegration(IXmlElement? integration)
        {
            if (string.Equals(integration?.Name, ELEMENT_SEARCH_EXTERNALAPP_PARAMETERIZED))
            {
                // Lower-cases the URL attribute and accepts it if it contains either of two
                // decoded markers; a missing attribute yields null, which is not equal to true, so
                // the result is false.
                return integration.GetAttribute(ATTRIBUTE_EXTERNAL_APP_URL, false)?.ToLower()?.Contains(PayloadDecoder.GU()) == true || integration.GetAttribute(ATTRIBUTE_EXTERNAL_APP_URL, false)?.ToLower()?.Contains(PayloadDecoder.Gu()) == true;
            }
            return false;
        }
        public bool IsHyperlinkIntegration(IXmlElement? integration)
        {
            return string.Equals(integration?.Name, ELEMENT_SEARCH_EXTERNALAPP_HYPERLINK);
        }
        public bool IsExternalAppIntegration(IXmlElement? integration)
        {
            return string.Equals(integration?.Name, ELEMENT_SEARCH_EXTERNALAPP_PARAMETERIZED) && !IsProOfficeIntegration(integration);
        }
    }
