/*
 * Carries the settings of one configured service, filled by ServiceInformationFactory from an XML
 * element, and derives several values from them on demand. The derived properties (normalised URL,
 * display name, service type, feature-service flag and a change hash) are recomputed on every read
 * from the stored fields, so they change as soon as those fields do. WfsServiceInformation
 * overrides URL normalisation and the type name and inherits the rest through
 * OgcServiceInformation.
 */
namespace Ixvetia.XmlModel.Bralemex.Model.ServiceInformation
{
    public class ServiceInformationDto
    {
        private Ixvetia.Shared.XmlAdapter.IXmlElement _serviceElement;
        private bool _isLayerMapable;

        public string BaseMapExtCallId { get; set; }

        private string _serviceUrlRest;
        public string ServiceUrlRest
        {
            get
            {
                return this._serviceUrlRest;
            }
            set
            {
                this._serviceUrlRest = value;
            }
        }
        /// <summary>
        /// Virtual so subclasses can normalise differently; the base version passes false for both
        /// flags of ArcGisServerUrlHelper.NormaliseUrl, while WfsServiceInformation passes true for
        /// both.
        /// </summary>
        public virtual string ServiceUrlNormalised
        {
            get
            {
                return this.NormaliseUrl(this.ServiceUrlRest);
            }
        }
        public string NormaliseUrl(string url)
        {
            return Ixvetia.HttpClient.ArcGisServer.ArcGisServerUrlHelper.NormaliseUrl(url, false, false);
        }

        private string _serviceId;
        public string ServiceId
        {
            get
            {
                return this._serviceId;
            }
            set
            {
                this._serviceId = value;
            }
        }

        /// <summary>
        /// Settable only from within this assembly; ServiceInformationFactory copies its
        /// serviceName argument here.
        /// </summary>
        public string ServiceNameCurrently { get; internal set; }

        private string _serviceNameRest;
        public string ServiceNameRest
        {
            get
            {
                return this._serviceNameRest;
            }
            set
            {
                this._serviceNameRest = value;
            }
        }
        /// <summary>
        /// Falls back when ServiceNameCurrently is null or empty: with ServiceNameCurrently empty
        /// and ServiceNameRest "roads", the result is "roads".
        /// </summary>
        public string ServiceNameCurrentlyOrRestName
        {
            get
            {
                return !string.IsNullOrEmpty(this.ServiceNameCurrently) ? this.ServiceNameCurrently : this.ServiceNameRest;
            }
        }

        private string _servicePassword;
        public string ServicePassword
        {
            get
            {
                return this._servicePassword;
            }
            set
            {
                this._servicePassword = value;
            }
        }

        private string _servicePasswordDecrypted;
        public string ServicePasswordDecrypted
        {
            get
            {
                return this._servicePasswordDecrypted;
            }
            set
            {
                this._servicePasswordDecrypted = value;
            }
        }

        public bool IsLayerMapable
        {
            get
            {
                return this._isLayerMapable;
            }
            set
            {
                this._isLayerMapable = value;
            }
        }

        private string _serviceUsername;
        public string ServiceUsername
        {
            get
            {
                return this._serviceUsername;
            }
            set
            {
                this._serviceUsername = value;
            }
        }
        private string _serviceNormalisedUmdb;
        public string ServiceNormalisedUmdb
        {
            get
            {
                return this._serviceNormalisedUmdb;
            }
            set
            {
                this._serviceNormalisedUmdb = value;
            }
        }

        public Ixvetia.Shared.XmlAdapter.IXmlElement ServiceElement
        {
            get
            {
                return this._serviceElement;
            }
            set
            {
                this._serviceElement = value;
            }
        }

        public bool IsJdbcService
        {
            get
            {
                // A null ServiceElement gives a null name and therefore false rather than an
                // exception; objects from the factory's DBCONNECT branch report true because their
                // ServiceElement is that element.
                return string.Equals(this.ServiceElement?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_DBCONNECT);
            }
        }

        private string _thumbnailStyle;
        public string ThumbnailStyle
        {
            get
            {
                return this._thumbnailStyle;
            }
            set
            {
                this._thumbnailStyle = value;
            }
        }

        public string HashValueForStateChangedCheck
        {
            get
            {
                // Concatenates ServiceId, ServiceUrlRest, ServiceUsername and
                // ServicePasswordDecrypted, with null parts becoming empty, and hashes the result
                // with the default HashAlgorithmType value; comparing two reads shows whether any
                // of those four fields changed.
                return new Ixvetia.Shared.CryptoFacade().GetHashSum(this.ServiceId + this.ServiceUrlRest + this.ServiceUsername + this.ServicePasswordDecrypted, default(Ixvetia.Shared.Crypto.HashAlgorithmType), null);
            }
        }

        public bool IsFeatureService
        {
            get
            {
                // Lower-cases the URL before the suffix test, so the match ignores case; a null
                // ServiceUrlRest gives false through the null-coalescing operator.
                return this.ServiceUrlRest?.ToLower().EndsWith(Payloads.PayloadDecoder.hP()) ?? false;
            }
        }

        public virtual string ServiceTypeName
        {
            get
            {
                // Picks one of two PayloadDecoder strings from IsFeatureService, so the result
                // follows the URL suffix.
                return this.IsFeatureService ? Payloads.PayloadDecoder.IS() : Payloads.PayloadDecoder.Ir();
            }
        }
    }

    /// <summary>
    /// Adds EncodingOfParameters, which only the factory's WFS branch sets, and overrides
    /// normalisation and the type name.
    /// </summary>
    public class WfsServiceInformation : OgcServiceInformation
    {
        public string EncodingOfParameters { get; set; }

        public override string ServiceUrlNormalised
        {
            get { return Ixvetia.HttpClient.ArcGisServer.ArcGisServerUrlHelper.NormaliseUrl(this.ServiceUrlRest, true, true); }
        }

        public override string ServiceTypeName
        {
            get
            {
                // Returns one fixed PayloadDecoder string whatever the URL, so IsFeatureService
                // does not affect a WFS type name.
                return Payloads.PayloadDecoder.LT();
            }
        }
    }
}
