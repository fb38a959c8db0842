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
    public partial class AuthorizationApi : IAuthorizationApi
    {
        private Ixvetia.WebOffice.Rest.Client.ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthorizationApi"/> class
        /// using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        /// <returns></returns>
        public AuthorizationApi(Ixvetia.WebOffice.Rest.Client.Configuration configuration)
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
        /// Returns the user logged in with the session
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="user"></param>
        /// <param name="bralemexJsessionid"></param>
        /// <returns>LoggedUser</returns>
        public LoggedUser GetUserById (string user, string bralemexJsessionid)
        {
             ApiResponse<LoggedUser> localVarResponse = GetUserByIdWithHttpInfo(user, bralemexJsessionid);
             return localVarResponse.Data;
        }

        /// <summary>
        /// Returns the user logged in with the session
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="user"></param>
        /// <param name="bralemexJsessionid"></param>
        /// <returns>ApiResponse of LoggedUser</returns>
        public ApiResponse< LoggedUser > GetUserByIdWithHttpInfo (string user, string bralemexJsessionid)
        {
            // verify the required parameter 'user' is set
            if (user == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'user' when calling AuthorizationApi->GetUserById");
            // verify the required parameter 'bralemexJsessionid' is set
            if (bralemexJsessionid == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'bralemexJsessionid' when calling AuthorizationApi->GetUserById");

            var localVarPath = "/webauthor/users/{user}";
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

            if (user != null) localVarPathParams.Add("user", Configuration.ApiClient.ParameterToString(user)); // path parameter
            if (bralemexJsessionid != null) localVarHeaderParams.Add("bralemex_jsessionid", Configuration.ApiClient.ParameterToString(bralemexJsessionid)); // header parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetUserById", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<LoggedUser>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (LoggedUser) Configuration.ApiClient.Deserialize(localVarResponse, typeof(LoggedUser)));
        }

        /// <summary>
        /// Returns the user logged in with the session
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="user"></param>
        /// <param name="bralemexJsessionid"></param>
        /// <returns>Task of LoggedUser</returns>
        public async System.Threading.Tasks.Task<LoggedUser> GetUserByIdAsync (string user, string bralemexJsessionid)
        {
             ApiResponse<LoggedUser> localVarResponse = await GetUserByIdAsyncWithHttpInfo(user, bralemexJsessionid);
             return localVarResponse.Data;

        }

        /// <summary>
        /// Returns the user logged in with the session
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="user"></param>
        /// <param name="bralemexJsessionid"></param>
        /// <returns>Task of ApiResponse (LoggedUser)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<LoggedUser>> GetUserByIdAsyncWithHttpInfo (string user, string bralemexJsessionid)
        {
            // verify the required parameter 'user' is set
            if (user == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'user' when calling AuthorizationApi->GetUserById");
            // verify the required parameter 'bralemexJsessionid' is set
            if (bralemexJsessionid == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'bralemexJsessionid' when calling AuthorizationApi->GetUserById");

            var localVarPath = "/webauthor/users/{user}";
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

            if (user != null) localVarPathParams.Add("user", Configuration.ApiClient.ParameterToString(user)); // path parameter
            if (bralemexJsessionid != null) localVarHeaderParams.Add("bralemex_jsessionid", Configuration.ApiClient.ParameterToString(bralemexJsessionid)); // header parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("GetUserById", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<LoggedUser>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (LoggedUser) Configuration.ApiClient.Deserialize(localVarResponse, typeof(LoggedUser)));
        }

        /// <summary>
        /// Returns an oauth token based on grant type
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webOfficeRestApiAuthorization"> (optional)</param>
        /// <param name="grantType"> (optional)</param>
        /// <param name="scope"> (optional)</param>
        /// <param name="replayJwt"> (optional)</param>
        /// <param name="nonce"> (optional)</param>
        /// <returns>OAuthTokenDto</returns>
        public OAuthTokenDto RequestBearerToken (string webOfficeRestApiAuthorization = null, string grantType = null, string scope = null, string replayJwt = null, string nonce = null)
        {
             ApiResponse<OAuthTokenDto> localVarResponse = RequestBearerTokenWithHttpInfo(webOfficeRestApiAuthorization, grantType, scope, replayJwt, nonce);
             return localVarResponse.Data;
        }

        /// <summary>
        /// Returns an oauth token based on grant type
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webOfficeRestApiAuthorization"> (optional)</param>
        /// <param name="grantType"> (optional)</param>
        /// <param name="scope"> (optional)</param>
        /// <param name="replayJwt"> (optional)</param>
        /// <param name="nonce"> (optional)</param>
        /// <returns>ApiResponse of OAuthTokenDto</returns>
        public ApiResponse< OAuthTokenDto > RequestBearerTokenWithHttpInfo (string webOfficeRestApiAuthorization = null, string grantType = null, string scope = null, string replayJwt = null, string nonce = null)
        {

            var localVarPath = "/oauth2/token";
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

            if (webOfficeRestApiAuthorization != null) localVarHeaderParams.Add("WebOffice-RestApi-Authorization", Configuration.ApiClient.ParameterToString(webOfficeRestApiAuthorization)); // header parameter
            if (grantType != null) localVarFormParams.Add("grant_type", Configuration.ApiClient.ParameterToString(grantType)); // form parameter
            if (scope != null) localVarFormParams.Add("scope", Configuration.ApiClient.ParameterToString(scope)); // form parameter
            if (replayJwt != null) localVarFormParams.Add("replay_jwt", Configuration.ApiClient.ParameterToString(replayJwt)); // form parameter
            if (nonce != null) localVarHeaderParams.Add("Nonce", Configuration.ApiClient.ParameterToString(nonce)); // header parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.POST, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("RequestBearerToken", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<OAuthTokenDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (OAuthTokenDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(OAuthTokenDto)));
        }

        /// <summary>
        /// Returns an oauth token based on grant type
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webOfficeRestApiAuthorization"> (optional)</param>
        /// <param name="grantType"> (optional)</param>
        /// <param name="scope"> (optional)</param>
        /// <param name="replayJwt"> (optional)</param>
        /// <param name="nonce"> (optional)</param>
        /// <returns>Task of OAuthTokenDto</returns>
        public async System.Threading.Tasks.Task<OAuthTokenDto> RequestBearerTokenAsync (string webOfficeRestApiAuthorization = null, string grantType = null, string scope = null, string replayJwt = null, string nonce = null)
        {
             ApiResponse<OAuthTokenDto> localVarResponse = await RequestBearerTokenAsyncWithHttpInfo(webOfficeRestApiAuthorization, grantType, scope, replayJwt, nonce);
             return localVarResponse.Data;

        }

        /// <summary>
        /// Returns an oauth token based on grant type
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webOfficeRestApiAuthorization"> (optional)</param>
        /// <param name="grantType"> (optional)</param>
        /// <param name="scope"> (optional)</param>
        /// <param name="replayJwt"> (optional)</param>
        /// <param name="nonce"> (optional)</param>
        /// <returns>Task of ApiResponse (OAuthTokenDto)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<OAuthTokenDto>> RequestBearerTokenAsyncWithHttpInfo (string webOfficeRestApiAuthorization = null, string grantType = null, string scope = null, string replayJwt = null, string nonce = null)
        {

            var localVarPath = "/oauth2/token";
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

            if (webOfficeRestApiAuthorization != null) localVarHeaderParams.Add("WebOffice-RestApi-Authorization", Configuration.ApiClient.ParameterToString(webOfficeRestApiAuthorization)); // header parameter
            if (grantType != null) localVarFormParams.Add("grant_type", Configuration.ApiClient.ParameterToString(grantType)); // form parameter
            if (scope != null) localVarFormParams.Add("scope", Configuration.ApiClient.ParameterToString(scope)); // form parameter
            if (replayJwt != null) localVarFormParams.Add("replay_jwt", Configuration.ApiClient.ParameterToString(replayJwt)); // form parameter
            if (nonce != null) localVarHeaderParams.Add("Nonce", Configuration.ApiClient.ParameterToString(nonce)); // header parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.POST, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("RequestBearerToken", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<OAuthTokenDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (OAuthTokenDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(OAuthTokenDto)));
        }
    }
}
