/*
 * Serves WebOffice author data, namely print templates and projects, by querying each available
 * WCF connection through a new duplex service client. Each answer is turned into an array and
 * stored in a dictionary keyed by the connection's InstanceGuid. A repeated InstanceGuid makes
 * Dictionary.Add throw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.WebOffice;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.Shared.Wcf;

namespace Ixvetia.ArcGisApi.Rest.Wcf
{
    public class WebOfficeAuthorController : ApiController
    {
        [HttpGet]
        [ActionName("PrintTemplates")]
        public Dictionary<Guid, PrintTemplateList[]> GetWebOfficePrintTemplates()
        {
            var resultDictionary = new Dictionary<Guid, PrintTemplateList[]>();
            WcfConnectionManager.GetInstance().GetAvailableConnections().ToList()
                .ForEach(c => WcfHelper.Using(c.GetNewDuplexServiceClient(), channel =>
                {
                    // ToArray copies whatever sequence the service returns into an array.
                    resultDictionary.Add(c.InstanceGuid, channel.GetWebOfficeAuthorPrintTemplates().ToArray());
                }));
            return resultDictionary;
        }

        [HttpGet]
        [ActionName("Projects")]
        public Dictionary<Guid, WebOfficeProject[]> GetWebOfficeProjects()
        {
            var resultDictionary = new Dictionary<Guid, WebOfficeProject[]>();
            WcfConnectionManager.GetInstance().GetAvailableConnections().ToList()
                .ForEach(c => WcfHelper.Using(c.GetNewDuplexServiceClient(), channel =>
                {
                    // Same pattern as print templates. No connections yields an empty dictionary.
                    resultDictionary.Add(c.InstanceGuid, channel.GetWebOfficeAuthorProjects().ToArray());
                }));
            return resultDictionary;
        }
    }
}
