using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.WebOffice.Rest.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class WebauthorOsmServicesApi : IWebauthorOsmServicesApi
    {
        private Ixvetia.WebOffice.Rest.Client.ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebauthorOsmServicesApi"/> class
        /// using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        /// <returns></returns>
        public WebauthorOsmServicesApi(Ixvetia.WebOffice.Rest.Client.Configuration configuration)
        {
            this.Configuration = configuration;

            ExceptionFactory = Ixvetia.WebOffice.Rest.Client.Configuration.DefaultExceptionFactory;

            // ensure API client has configuration ready
            if (Configuration.ApiClient.Configuration == null)
            {
                this.Configuration.ApiClient.Configuration = this.Configuration;
            }
        }

        /// <summary>
        /// Gets the base path of the API client.
        /// </summary>
        /// <value>The base path</value>
        public String GetBasePath()
        {
            return this.Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }

        /// <summary>
        /// Gets or sets the configuration object
        /// </summary>
        /// <value>An instance of the Configuration</value>
        public Ixvetia.WebOffice.Rest.Client.Configuration Configuration {get; set;}

        /// <summary>
        /// Provides a factory method hook for the creation of exceptions.
        /// </summary>
        public Ixvetia.WebOffice.Rest.Client.ExceptionFactory ExceptionFactory
        {
            get
            {
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                return _exceptionFactory;
            }
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// checkAvailability
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="Url"></param>
        /// <param name="SubDomains"> (optional)</param>
        /// <param name="HeaderUserAgent"> (optional)</param>
        /// <param name="Checktile"> (optional)</param>
        /// <param name="Lang">Specify the accepted language (optional)</param>
        /// <param name="connectionTimeout">Timeout in seconds (optional)</param>
        /// <returns>ApiResponse of ResponseDto</returns>
        public ApiResponse< ResponseDto > CheckAvailabilityWithHttpInfo (string Url, string SubDomains = null, string HeaderUserAgent = null, string Checktile = null, string Lang = null, int? connectionTimeout = null)
        {
            // verify the required parameter 'Url' is set
            if (Url == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'Url' when calling WebauthorOsmServicesApi->CheckAvailability");

            var localVarPath = "/webauthor/osm-services/{Url}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new Dictionary<String, String>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json"
            };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (Url != null) localVarPathParams.Add("Url", Configuration.ApiClient.ParameterToString(Url)); // path parameter
            if (SubDomains != null) localVarQueryParams.Add("subdomains", Configuration.ApiClient.ParameterToString(SubDomains)); // query parameter
            if (HeaderUserAgent != null) localVarQueryParams.Add("header_user_agent", Configuration.ApiClient.ParameterToString(HeaderUserAgent)); // query parameter
            if (Checktile != null) localVarQueryParams.Add("checktile", Configuration.ApiClient.ParameterToString(Checktile)); // query parameter
            if (Lang != null) localVarHeaderParams.Add("Accept-Language", Configuration.ApiClient.ParameterToString(Lang)); // header parameter
            if (connectionTimeout != null) localVarQueryParams.Add("timeout_sec", Configuration.ApiClient.ParameterToString(connectionTimeout)); // query parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("CheckAvailability", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<ResponseDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResponseDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResponseDto)));
        }

        /// <summary>
        /// checkAvailability
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="Url"></param>
        /// <param name="SubDomains"> (optional)</param>
        /// <param name="HeaderUserAgent"> (optional)</param>
        /// <param name="Checktile"> (optional)</param>
        /// <param name="Lang">Specify the accepted language (optional)</param>
        /// <param name="connectionTimeout">Timeout in seconds (optional)</param>
        /// <returns>Task of ApiResponse (ResponseDto)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<ResponseDto>> CheckAvailabilityAsyncWithHttpInfo (string Url, string SubDomains = null, string HeaderUserAgent = null, string Checktile = null, string Lang = null, int? connectionTimeout = null)
        {
            // verify the required parameter 'Url' is set
            if (Url == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'Url' when calling WebauthorOsmServicesApi->CheckAvailability");

            var localVarPath = "/webauthor/osm-services/{Url}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new Dictionary<String, String>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json"
            };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (Url != null) localVarPathParams.Add("Url", Configuration.ApiClient.ParameterToString(Url)); // path parameter
            if (SubDomains != null) localVarQueryParams.Add("subdomains", Configuration.ApiClient.ParameterToString(SubDomains)); // query parameter
            if (HeaderUserAgent != null) localVarQueryParams.Add("header_user_agent", Configuration.ApiClient.ParameterToString(HeaderUserAgent)); // query parameter
            if (Checktile != null) localVarQueryParams.Add("checktile", Configuration.ApiClient.ParameterToString(Checktile)); // query parameter
            if (Lang != null) localVarHeaderParams.Add("Accept-Language", Configuration.ApiClient.ParameterToString(Lang)); // header parameter
            if (connectionTimeout != null) localVarQueryParams.Add("timeout_sec", Configuration.ApiClient.ParameterToString(connectionTimeout)); // query parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("CheckAvailability", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<ResponseDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResponseDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResponseDto)));
        }
    }
}
