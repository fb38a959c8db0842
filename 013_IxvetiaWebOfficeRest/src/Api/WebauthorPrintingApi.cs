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
    public partial class WebauthorPrintingApi : IWebauthorPrintingApi
    {
        private Ixvetia.WebOffice.Rest.Client.ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebauthorPrintingApi"/> class
        /// using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        /// <returns></returns>
        public WebauthorPrintingApi(Ixvetia.WebOffice.Rest.Client.Configuration configuration)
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
        /// getGpTemplates
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="hostUrl"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <returns>PrintTemplatesDto</returns>
        public PrintTemplatesDto GetGpTemplates (string hostUrl, string username = null, string password = null, string acceptLanguage = null)
        {
             ApiResponse<PrintTemplatesDto> localVarResponse = GetGpTemplatesWithHttpInfo(hostUrl, username, password, acceptLanguage);
             return localVarResponse.Data;
        }

        /// <summary>
        /// getGpTemplates
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="hostUrl"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <returns>ApiResponse of PrintTemplatesDto</returns>
        public ApiResponse< PrintTemplatesDto > GetGpTemplatesWithHttpInfo (string hostUrl, string username = null, string password = null, string acceptLanguage = null)
        {
            // verify the required parameter 'hostUrl' is set
            if (hostUrl == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'hostUrl' when calling WebauthorPrintingApi->GetGpTemplates");

            var localVarPath = "/webauthor/printing/gp-templates/{hostUrl}";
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

            if (hostUrl != null) localVarPathParams.Add("hostUrl", Configuration.ApiClient.ParameterToString(hostUrl)); // path parameter
            if (username != null) localVarQueryParams.Add("username", Configuration.ApiClient.ParameterToString(username)); // query parameter
            if (password != null) localVarQueryParams.Add("password", Configuration.ApiClient.ParameterToString(password)); // query parameter
            if (acceptLanguage != null) localVarHeaderParams.Add("Accept-Language", Configuration.ApiClient.ParameterToString(acceptLanguage)); // header parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetGpTemplates", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<PrintTemplatesDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (PrintTemplatesDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(PrintTemplatesDto)));
        }

        /// <summary>
        /// getGpTemplates
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="hostUrl"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <returns>Task of PrintTemplatesDto</returns>
        public async System.Threading.Tasks.Task<PrintTemplatesDto> GetGpTemplatesAsync (string hostUrl, string username = null, string password = null, string acceptLanguage = null)
        {
             ApiResponse<PrintTemplatesDto> localVarResponse = await GetGpTemplatesAsyncWithHttpInfo(hostUrl, username, password, acceptLanguage);
             return localVarResponse.Data;

        }

        /// <summary>
        /// getGpTemplates
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="hostUrl"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <returns>Task of ApiResponse (PrintTemplatesDto)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<PrintTemplatesDto>> GetGpTemplatesAsyncWithHttpInfo (string hostUrl, string username = null, string password = null, string acceptLanguage = null)
        {
            // verify the required parameter 'hostUrl' is set
            if (hostUrl == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'hostUrl' when calling WebauthorPrintingApi->GetGpTemplates");

            var localVarPath = "/webauthor/printing/gp-templates/{hostUrl}";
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

            if (hostUrl != null) localVarPathParams.Add("hostUrl", Configuration.ApiClient.ParameterToString(hostUrl)); // path parameter
            if (username != null) localVarQueryParams.Add("username", Configuration.ApiClient.ParameterToString(username)); // query parameter
            if (password != null) localVarQueryParams.Add("password", Configuration.ApiClient.ParameterToString(password)); // query parameter
            if (acceptLanguage != null) localVarHeaderParams.Add("Accept-Language", Configuration.ApiClient.ParameterToString(acceptLanguage)); // header parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetGpTemplates", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<PrintTemplatesDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (PrintTemplatesDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(PrintTemplatesDto)));
        }

        /// <summary>
        /// getSoeTemplates
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="hostUrl"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <returns>PrintTemplatesDto</returns>
        public PrintTemplatesDto GetSoeTemplates (string hostUrl, string username = null, string password = null, string acceptLanguage = null)
        {
             ApiResponse<PrintTemplatesDto> localVarResponse = GetSoeTemplatesWithHttpInfo(hostUrl, username, password, acceptLanguage);
             return localVarResponse.Data;
        }

        /// <summary>
        /// getSoeTemplates
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="hostUrl"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <returns>ApiResponse of PrintTemplatesDto</returns>
        public ApiResponse< PrintTemplatesDto > GetSoeTemplatesWithHttpInfo (string hostUrl, string username = null, string password = null, string acceptLanguage = null)
        {
            // verify the required parameter 'hostUrl' is set
            if (hostUrl == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'hostUrl' when calling WebauthorPrintingApi->GetSoeTemplates");

            var localVarPath = "/webauthor/printing/soe-templates/{hostUrl}";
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

            if (hostUrl != null) localVarPathParams.Add("hostUrl", Configuration.ApiClient.ParameterToString(hostUrl)); // path parameter
            if (username != null) localVarQueryParams.Add("username", Configuration.ApiClient.ParameterToString(username)); // query parameter
            if (password != null) localVarQueryParams.Add("password", Configuration.ApiClient.ParameterToString(password)); // query parameter
            if (acceptLanguage != null) localVarHeaderParams.Add("Accept-Language", Configuration.ApiClient.ParameterToString(acceptLanguage)); // header parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetSoeTemplates", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<PrintTemplatesDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (PrintTemplatesDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(PrintTemplatesDto)));
        }

        /// <summary>
        /// getSoeTemplates
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="hostUrl"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <returns>Task of PrintTemplatesDto</returns>
        public async System.Threading.Tasks.Task<PrintTemplatesDto> GetSoeTemplatesAsync (string hostUrl, string username = null, string password = null, string acceptLanguage = null)
        {
             ApiResponse<PrintTemplatesDto> localVarResponse = await GetSoeTemplatesAsyncWithHttpInfo(hostUrl, username, password, acceptLanguage);
             return localVarResponse.Data;

        }

        /// <summary>
        /// getSoeTemplates
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="hostUrl"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <returns>Task of ApiResponse (PrintTemplatesDto)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<PrintTemplatesDto>> GetSoeTemplatesAsyncWithHttpInfo (string hostUrl, string username = null, string password = null, string acceptLanguage = null)
        {
            // verify the required parameter 'hostUrl' is set
            if (hostUrl == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'hostUrl' when calling WebauthorPrintingApi->GetSoeTemplates");

            var localVarPath = "/webauthor/printing/soe-templates/{hostUrl}";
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

            if (hostUrl != null) localVarPathParams.Add("hostUrl", Configuration.ApiClient.ParameterToString(hostUrl)); // path parameter
            if (username != null) localVarQueryParams.Add("username", Configuration.ApiClient.ParameterToString(username)); // query parameter
            if (password != null) localVarQueryParams.Add("password", Configuration.ApiClient.ParameterToString(password)); // query parameter
            if (acceptLanguage != null) localVarHeaderParams.Add("Accept-Language", Configuration.ApiClient.ParameterToString(acceptLanguage)); // header parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetSoeTemplates", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<PrintTemplatesDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (PrintTemplatesDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(PrintTemplatesDto)));
        }
    }
}
