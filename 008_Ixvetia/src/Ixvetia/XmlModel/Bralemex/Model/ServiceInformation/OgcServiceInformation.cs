/*
 * Holds request options for OGC-style services: a legend flag, user agent and referer headers, and
 * a layer encoding switch.
 */
using Ixvetia.HttpClient.ArcGisServer;

namespace Ixvetia.XmlModel.Bralemex.Model.ServiceInformation
{
    public class OgcServiceInformation : ServiceInformationDto
    {
        public bool HasWmsLegend
        {
            get => _hasWmsLegend;
            set => _hasWmsLegend = value;
        }
        public string HeaderUserAgent
        {
            get => _headerUserAgent;
            set => _headerUserAgent = value;
        }
        public string HeaderReferer
        {
            get => _headerReferer;
            set => _headerReferer = value;
        }
        public bool IsUseLayerEncoding
        {
            get => _isUseLayerEncoding;
            set => _isUseLayerEncoding = value;
        }
        /// <summary>
        /// Overrides the base normalisation by passing ServiceUrlRest to
        /// ArcGisServerUrlHelper.NormaliseUrl with fixed flags; the Bing and WMTS entries inherit
        /// this.
        /// </summary>
        public override string ServiceUrlNormalised => ArcGisServerUrlHelper.NormaliseUrl(ServiceUrlRest, true, false);

        private bool _hasWmsLegend;
        private string _headerUserAgent;
        private string _headerReferer;
        private bool _isUseLayerEncoding;
    }
}
