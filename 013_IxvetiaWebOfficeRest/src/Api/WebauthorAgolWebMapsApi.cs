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
    public partial class WebauthorAgolWebMapsApi : IWebMapsApi
    {
        private Ixvetia.WebOffice.Rest.Client.ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebauthorAgolWebMapsApi"/> class
        /// using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        /// <returns></returns>
        public WebauthorAgolWebMapsApi(Ixvetia.WebOffice.Rest.Client.Configuration configuration)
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
        /// getWebMapsByUser
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of WebMapsDto</returns>
        public async System.Threading.Tasks.Task<WebMapsDto> GetWebMapsByUserAsync (string portalUrl, string portalUsername = null, string portalPassword = null)
        {
             ApiResponse<WebMapsDto> localVarResponse = await GetWebMapsByUserAsyncWithHttpInfo(portalUrl, portalUsername, portalPassword);
             return localVarResponse.Data;

        }

        /// <summary>
        /// getWebMapsByUser
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of ApiResponse (WebMapsDto)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<WebMapsDto>> GetWebMapsByUserAsyncWithHttpInfo (string portalUrl, string portalUsername = null, string portalPassword = null)
        {
            // verify the required parameter 'portalUrl' is set
            if (portalUrl == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'portalUrl' when calling WebauthorAgolWebMapsApi->GetWebMapsByUser");

            var localVarPath = "/webauthor/agol/webmaps";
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
                Exception exception = ExceptionFactory("GetWebMapsByUser", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<WebMapsDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (WebMapsDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(WebMapsDto)));
        }

        /// <summary>
        /// getWebMapById
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of WebMapDto</returns>
        public async System.Threading.Tasks.Task<WebMapDto> GetWebMapByIdAsync (string webMapId, string portalUrl, string portalUsername = null, string portalPassword = null)
        {
             ApiResponse<WebMapDto> localVarResponse = await GetWebMapByIdAsyncWithHttpInfo(webMapId, portalUrl, portalUsername, portalPassword);
             return localVarResponse.Data;

        }

        /// <summary>
        /// getWebMapById
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of ApiResponse (WebMapDto)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<WebMapDto>> GetWebMapByIdAsyncWithHttpInfo (string webMapId, string portalUrl, string portalUsername = null, string portalPassword = null)
        {
            // verify the required parameter 'webMapId' is set
            if (webMapId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'webMapId' when calling WebauthorAgolWebMapsApi->GetWebMapById");
            // verify the required parameter 'portalUrl' is set
            if (portalUrl == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'portalUrl' when calling WebauthorAgolWebMapsApi->GetWebMapById");

            var localVarPath = "/webauthor/agol/webmaps/{webMapId}";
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

            if (webMapId != null) localVarPathParams.Add("webMapId", Configuration.ApiClient.ParameterToString(webMapId)); // path parameter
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
                Exception exception = ExceptionFactory("GetWebMapById", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<WebMapDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (WebMapDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(WebMapDto)));
        }

        /// <summary>
        /// createWebMap
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="project"></param>
        /// <param name="portalUrl"></param>
        /// <param name="title"> (optional)</param>
        /// <param name="tags"> (optional)</param>
        /// <param name="description"> (optional)</param>
        /// <param name="summary"> (optional)</param>
        /// <param name="folder"> (optional)</param>
        /// <param name="mapview"> (optional)</param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of ApiResponse (Object)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> CreateWebMapFromApplicationFormUrlEncodedAsyncWithHttpInfo (string project, string portalUrl, string title = null, string tags = null, string description = null, string summary = null, string folder = null, string mapview = null, string portalUsername = null, string portalPassword = null)
        {
            // verify the required parameter 'project' is set
            if (project == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'project' when calling WebauthorAgolWebMapsApi->CreateWebMapFromApplicationFormUrlEncoded");
            // verify the required parameter 'portalUrl' is set
            if (portalUrl == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'portalUrl' when calling WebauthorAgolWebMapsApi->CreateWebMapFromApplicationFormUrlEncoded");

            var localVarPath = "/webauthor/agol/webmaps";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new Dictionary<String, String>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/x-www-form-urlencoded"
            };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (project != null) localVarFormParams.Add("project", Configuration.ApiClient.ParameterToString(project)); // form parameter
            if (portalUrl != null) localVarFormParams.Add("portal_url", Configuration.ApiClient.ParameterToString(portalUrl)); // form parameter
            if (title != null) localVarFormParams.Add("title", Configuration.ApiClient.ParameterToString(title)); // form parameter
            if (tags != null) localVarFormParams.Add("tags", Configuration.ApiClient.ParameterToString(tags)); // form parameter
            if (description != null) localVarFormParams.Add("description", Configuration.ApiClient.ParameterToString(description)); // form parameter
            if (summary != null) localVarFormParams.Add("summary", Configuration.ApiClient.ParameterToString(summary)); // form parameter
            if (folder != null) localVarFormParams.Add("folder", Configuration.ApiClient.ParameterToString(folder)); // form parameter
            if (mapview != null) localVarFormParams.Add("mapview", Configuration.ApiClient.ParameterToString(mapview)); // form parameter
            if (portalUsername != null) localVarFormParams.Add("portal_username", Configuration.ApiClient.ParameterToString(portalUsername)); // form parameter
            if (portalPassword != null) localVarFormParams.Add("portal_password", Configuration.ApiClient.ParameterToString(portalPassword)); // form parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.POST, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("CreateWebMapFromApplicationFormUrlEncoded", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<Object>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
        }

        /// <summary>
        /// updateWebMap
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="project"></param>
        /// <param name="portalUrl"></param>
        /// <param name="title"> (optional)</param>
        /// <param name="tags"> (optional)</param>
        /// <param name="description"> (optional)</param>
        /// <param name="summary"> (optional)</param>
        /// <param name="mapview"> (optional)</param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of ApiResponse (Object)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> UpdateWebMapFromApplicationFormUrlEncodedAsyncWithHttpInfo (string webMapId, string project, string portalUrl, string title = null, string tags = null, string description = null, string summary = null, string mapview = null, string portalUsername = null, string portalPassword = null)
        {
            // verify the required parameter 'webMapId' is set
            if (webMapId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'webMapId' when calling WebauthorAgolWebMapsApi->UpdateWebMapFromApplicationFormUrlEncoded");
            // verify the required parameter 'project' is set
            if (project == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'project' when calling WebauthorAgolWebMapsApi->UpdateWebMapFromApplicationFormUrlEncoded");
            // verify the required parameter 'portalUrl' is set
            if (portalUrl == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'portalUrl' when calling WebauthorAgolWebMapsApi->UpdateWebMapFromApplicationFormUrlEncoded");

            var localVarPath = "/webauthor/agol/webmaps/{webMapId}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new Dictionary<String, String>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/x-www-form-urlencoded"
            };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (webMapId != null) localVarPathParams.Add("webMapId", Configuration.ApiClient.ParameterToString(webMapId)); // path parameter
            if (project != null) localVarFormParams.Add("project", Configuration.ApiClient.ParameterToString(project)); // form parameter
            if (portalUrl != null) localVarFormParams.Add("portal_url", Configuration.ApiClient.ParameterToString(portalUrl)); // form parameter
            if (title != null) localVarFormParams.Add("title", Configuration.ApiClient.ParameterToString(title)); // form parameter
            if (tags != null) localVarFormParams.Add("tags", Configuration.ApiClient.ParameterToString(tags)); // form parameter
            if (description != null) localVarFormParams.Add("description", Configuration.ApiClient.ParameterToString(description)); // form parameter
            if (summary != null) localVarFormParams.Add("summary", Configuration.ApiClient.ParameterToString(summary)); // form parameter
            if (mapview != null) localVarFormParams.Add("mapview", Configuration.ApiClient.ParameterToString(mapview)); // form parameter
            if (portalUsername != null) localVarFormParams.Add("portal_username", Configuration.ApiClient.ParameterToString(portalUsername)); // form parameter
            if (portalPassword != null) localVarFormParams.Add("portal_password", Configuration.ApiClient.ParameterToString(portalPassword)); // form parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.POST, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("UpdateWebMapFromApplicationFormUrlEncoded", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<Object>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
        }
    }
}
