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
    public partial class WebauthorAgolFoldersApi : IApiAccessor
    {
        private Ixvetia.WebOffice.Rest.Client.ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebauthorAgolFoldersApi"/> class
        /// using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        /// <returns></returns>
        public WebauthorAgolFoldersApi(Ixvetia.WebOffice.Rest.Client.Configuration configuration)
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
        /// getFoldersByUser
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of FoldersDto</returns>
        public async System.Threading.Tasks.Task<FoldersDto> GetFoldersByUserAsync (string portalUrl, string portalUsername = null, string portalPassword = null)
        {
             ApiResponse<FoldersDto> localVarResponse = await GetFoldersByUserAsyncWithHttpInfo(portalUrl, portalUsername, portalPassword);
             return localVarResponse.Data;

        }

        /// <summary>
        /// getFoldersByUser
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of ApiResponse (FoldersDto)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<FoldersDto>> GetFoldersByUserAsyncWithHttpInfo (string portalUrl, string portalUsername = null, string portalPassword = null)
        {
            // verify the required parameter 'portalUrl' is set
            if (portalUrl == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'portalUrl' when calling WebauthorAgolFoldersApi->GetFoldersByUser");

            var localVarPath = "/webauthor/agol/folders";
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

            if (portalUrl != null) localVarQueryParams.Add("portal_url", Configuration.ApiClient.ParameterToString(portalUrl)); // query parameter
            if (portalUsername != null) localVarQueryParams.Add("portal_username", Configuration.ApiClient.ParameterToString(portalUsername)); // query parameter
            if (portalPassword != null) localVarQueryParams.Add("portal_password", Configuration.ApiClient.ParameterToString(portalPassword)); // query parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetFoldersByUser", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<FoldersDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (FoldersDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(FoldersDto)));
        }
    }
}
