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
    public partial class WebauthorWfsServicesApi : IWebauthorWfsServicesApi
    {
        private Ixvetia.WebOffice.Rest.Client.ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebauthorWfsServicesApi"/> class
        /// using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        /// <returns></returns>
        public WebauthorWfsServicesApi(Ixvetia.WebOffice.Rest.Client.Configuration configuration)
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
        /// <param name="url"></param>
        /// <param name="encodingOfParameters"> (optional)</param>
        /// <param name="headerUserAgent"> (optional)</param>
        /// <param name="headerReferer"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="username">Database username (optional)</param>
        /// <param name="password">Database password (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>WfsDto</returns>
        public WfsDto CheckAvailability (string url, string encodingOfParameters = null, string headerUserAgent = null, string headerReferer = null, string acceptLanguage = null, string username = null, string password = null, int? timeoutSec = null)
        {
             ApiResponse<WfsDto> localVarResponse = CheckAvailabilityWithHttpInfo(url, encodingOfParameters, headerUserAgent, headerReferer, acceptLanguage, username, password, timeoutSec);
             return localVarResponse.Data;
        }

        /// <summary>
        /// checkAvailability
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="url"></param>
        /// <param name="encodingOfParameters"> (optional)</param>
        /// <param name="headerUserAgent"> (optional)</param>
        /// <param name="headerReferer"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="username">Database username (optional)</param>
        /// <param name="password">Database password (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>ApiResponse of WfsDto</returns>
        public ApiResponse< WfsDto > CheckAvailabilityWithHttpInfo (string url, string encodingOfParameters = null, string headerUserAgent = null, string headerReferer = null, string acceptLanguage = null, string username = null, string password = null, int? timeoutSec = null)
        {
            // verify the required parameter 'url' is set
            if (url == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'url' when calling WebauthorWfsServicesApi->CheckAvailability");

            var localVarPath = "/webauthor/wfs-services/{url}";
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

            if (url != null) localVarPathParams.Add("url", Configuration.ApiClient.ParameterToString(url)); // path parameter
            if (encodingOfParameters != null) localVarQueryParams.Add("encoding_of_parameters", Configuration.ApiClient.ParameterToString(encodingOfParameters)); // query parameter
            if (headerUserAgent != null) localVarQueryParams.Add("header_user_agent", Configuration.ApiClient.ParameterToString(headerUserAgent)); // query parameter
            if (headerReferer != null) localVarQueryParams.Add("header_referer", Configuration.ApiClient.ParameterToString(headerReferer)); // query parameter
            if (acceptLanguage != null) localVarHeaderParams.Add("Accept-Language", Configuration.ApiClient.ParameterToString(acceptLanguage)); // header parameter
            if (username != null) localVarQueryParams.Add("username", Configuration.ApiClient.ParameterToString(username)); // query parameter
            if (password != null) localVarQueryParams.Add("password", Configuration.ApiClient.ParameterToString(password)); // query parameter
            if (timeoutSec != null) localVarQueryParams.Add("timeout_sec", Configuration.ApiClient.ParameterToString(timeoutSec)); // query parameter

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

            return new ApiResponse<WfsDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (WfsDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(WfsDto)));
        }

        /// <summary>
        /// checkAvailability
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="url"></param>
        /// <param name="encodingOfParameters"> (optional)</param>
        /// <param name="headerUserAgent"> (optional)</param>
        /// <param name="headerReferer"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="username">Database username (optional)</param>
        /// <param name="password">Database password (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>Task of WfsDto</returns>
        public async System.Threading.Tasks.Task<WfsDto> CheckAvailabilityAsync (string url, string encodingOfParameters = null, string headerUserAgent = null, string headerReferer = null, string acceptLanguage = null, string username = null, string password = null, int? timeoutSec = null)
        {
             ApiResponse<WfsDto> localVarResponse = await CheckAvailabilityAsyncWithHttpInfo(url, encodingOfParameters, headerUserAgent, headerReferer, acceptLanguage, username, password, timeoutSec);
             return localVarResponse.Data;

        }

        /// <summary>
        /// checkAvailability
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="url"></param>
        /// <param name="encodingOfParameters"> (optional)</param>
        /// <param name="headerUserAgent"> (optional)</param>
        /// <param name="headerReferer"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="username">Database username (optional)</param>
        /// <param name="password">Database password (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>Task of ApiResponse (WfsDto)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<WfsDto>> CheckAvailabilityAsyncWithHttpInfo (string url, string encodingOfParameters = null, string headerUserAgent = null, string headerReferer = null, string acceptLanguage = null, string username = null, string password = null, int? timeoutSec = null)
        {
            // verify the required parameter 'url' is set
            if (url == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'url' when calling WebauthorWfsServicesApi->CheckAvailability");

            var localVarPath = "/webauthor/wfs-services/{url}";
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

            if (url != null) localVarPathParams.Add("url", Configuration.ApiClient.ParameterToString(url)); // path parameter
            if (encodingOfParameters != null) localVarQueryParams.Add("encoding_of_parameters", Configuration.ApiClient.ParameterToString(encodingOfParameters)); // query parameter
            if (headerUserAgent != null) localVarQueryParams.Add("header_user_agent", Configuration.ApiClient.ParameterToString(headerUserAgent)); // query parameter
            if (headerReferer != null) localVarQueryParams.Add("header_referer", Configuration.ApiClient.ParameterToString(headerReferer)); // query parameter
            if (acceptLanguage != null) localVarHeaderParams.Add("Accept-Language", Configuration.ApiClient.ParameterToString(acceptLanguage)); // header parameter
            if (username != null) localVarQueryParams.Add("username", Configuration.ApiClient.ParameterToString(username)); // query parameter
            if (password != null) localVarQueryParams.Add("password", Configuration.ApiClient.ParameterToString(password)); // query parameter
            if (timeoutSec != null) localVarQueryParams.Add("timeout_sec", Configuration.ApiClient.ParameterToString(timeoutSec)); // query parameter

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

            return new ApiResponse<WfsDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (WfsDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(WfsDto)));
        }
    }
}
