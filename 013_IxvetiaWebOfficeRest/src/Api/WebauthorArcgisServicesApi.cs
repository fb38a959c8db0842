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
    public partial class WebauthorArcgisServicesApi : IWebauthorArcgisServicesApi
    {
        private Ixvetia.WebOffice.Rest.Client.ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebauthorArcgisServicesApi"/> class
        /// using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        /// <returns></returns>
        public WebauthorArcgisServicesApi(Ixvetia.WebOffice.Rest.Client.Configuration configuration)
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
        /// checkServiceAvailability
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="url"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>ArcGisServiceDto</returns>
        public ArcGisServiceDto CheckServiceAvailability (string url, string username = null, string password = null, string acceptLanguage = null, int? timeoutSec = null)
        {
             ApiResponse<ArcGisServiceDto> localVarResponse = CheckServiceAvailabilityWithHttpInfo(url, username, password, acceptLanguage, timeoutSec);
             return localVarResponse.Data;
        }

        /// <summary>
        /// checkServiceAvailability
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="url"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>ApiResponse of ArcGisServiceDto</returns>
        public ApiResponse< ArcGisServiceDto > CheckServiceAvailabilityWithHttpInfo (string url, string username = null, string password = null, string acceptLanguage = null, int? timeoutSec = null)
        {
            // verify the required parameter 'url' is set
            if (url == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'url' when calling WebauthorArcgisServicesApi->CheckServiceAvailability");

            var localVarPath = "/webauthor/arcgis-services/{url}";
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
            if (username != null) localVarQueryParams.Add("username", Configuration.ApiClient.ParameterToString(username)); // query parameter
            if (password != null) localVarQueryParams.Add("password", Configuration.ApiClient.ParameterToString(password)); // query parameter
            if (acceptLanguage != null) localVarHeaderParams.Add("Accept-Language", Configuration.ApiClient.ParameterToString(acceptLanguage)); // header parameter
            if (timeoutSec != null) localVarQueryParams.Add("timeout_sec", Configuration.ApiClient.ParameterToString(timeoutSec)); // query parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("CheckServiceAvailability", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<ArcGisServiceDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ArcGisServiceDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ArcGisServiceDto)));
        }

        /// <summary>
        /// checkServiceAvailability
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="url"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>Task of ArcGisServiceDto</returns>
        public async System.Threading.Tasks.Task<ArcGisServiceDto> CheckServiceAvailabilityAsync (string url, string username = null, string password = null, string acceptLanguage = null, int? timeoutSec = null)
        {
             ApiResponse<ArcGisServiceDto> localVarResponse = await CheckServiceAvailabilityAsyncWithHttpInfo(url, username, password, acceptLanguage, timeoutSec);
             return localVarResponse.Data;

        }

        /// <summary>
        /// checkServiceAvailability
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="url"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>Task of ApiResponse (ArcGisServiceDto)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<ArcGisServiceDto>> CheckServiceAvailabilityAsyncWithHttpInfo (string url, string username = null, string password = null, string acceptLanguage = null, int? timeoutSec = null)
        {
            // verify the required parameter 'url' is set
            if (url == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'url' when calling WebauthorArcgisServicesApi->CheckServiceAvailability");

            var localVarPath = "/webauthor/arcgis-services/{url}";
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
            if (username != null) localVarQueryParams.Add("username", Configuration.ApiClient.ParameterToString(username)); // query parameter
            if (password != null) localVarQueryParams.Add("password", Configuration.ApiClient.ParameterToString(password)); // query parameter
            if (acceptLanguage != null) localVarHeaderParams.Add("Accept-Language", Configuration.ApiClient.ParameterToString(acceptLanguage)); // header parameter
            if (timeoutSec != null) localVarQueryParams.Add("timeout_sec", Configuration.ApiClient.ParameterToString(timeoutSec)); // query parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("CheckServiceAvailability", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<ArcGisServiceDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ArcGisServiceDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ArcGisServiceDto)));
        }

        /// <summary>
        /// getAllByHost
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="url"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="querySynSoeCapability"> (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>Task of ServiceListDto</returns>
        public async System.Threading.Tasks.Task<ServiceListDto> GetAllByHostAsync (string url, string username = null, string password = null, string acceptLanguage = null, bool? querySynSoeCapability = null, int? timeoutSec = null)
        {
             ApiResponse<ServiceListDto> localVarResponse = await GetAllByHostAsyncWithHttpInfo(url, username, password, acceptLanguage, querySynSoeCapability, timeoutSec);
             return localVarResponse.Data;

        }

        /// <summary>
        /// getAllByHost
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="url"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="querySynSoeCapability"> (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>Task of ApiResponse (ServiceListDto)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<ServiceListDto>> GetAllByHostAsyncWithHttpInfo (string url, string username = null, string password = null, string acceptLanguage = null, bool? querySynSoeCapability = null, int? timeoutSec = null)
        {
            // verify the required parameter 'url' is set
            if (url == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'url' when calling WebauthorArcgisServicesApi->GetAllByHost");

            var localVarPath = "/webauthor/arcgis-services/host/{url}";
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
            if (username != null) localVarQueryParams.Add("username", Configuration.ApiClient.ParameterToString(username)); // query parameter
            if (password != null) localVarQueryParams.Add("password", Configuration.ApiClient.ParameterToString(password)); // query parameter
            if (acceptLanguage != null) localVarHeaderParams.Add("Accept-Language", Configuration.ApiClient.ParameterToString(acceptLanguage)); // header parameter
            if (querySynSoeCapability != null) localVarQueryParams.Add("query_syn_soe_capability", Configuration.ApiClient.ParameterToString(querySynSoeCapability)); // query parameter
            if (timeoutSec != null) localVarQueryParams.Add("timeout_sec", Configuration.ApiClient.ParameterToString(timeoutSec)); // query parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetAllByHost", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<ServiceListDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ServiceListDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ServiceListDto)));
        }
    }
}
