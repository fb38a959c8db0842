using System;
using System.Collections.Generic;
using System.Net.Mime;
using System.Linq;
using RestSharp;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.WebOffice.Rest.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class ClientjsApi : IClientjsApi
    {
        #region Asynchronous Operations
        /// <summary>
        /// serviceOgcWmsMapGet_0
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <returns>RestResourceResultCapabilities</returns>
        public async System.Threading.Tasks.Task<ApiResponse<RestResourceResultCapabilities>> ServiceOgcWmsMapGet_0AsyncWithHttpInfo (string projectId, string name)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmsMapGet_0");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmsMapGet_0");

            // Capabilities request for the user tree. Unlike the other routes it has no
            // {operation} segment, and it is the only method here whose body is deserialized. The
            // ApiException thrown above carries 400 but is raised before any request is sent. An
            // empty string passes those checks and leaves an empty segment, e.g. projectId ""
            // gives /services/user//roads/MapServerWms.
            var path = "/services/user/{projectId}/{name}/MapServerWms";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // Copying DefaultHeader into a new dictionary keeps the Accept header added below out
            // of the shared defaults, so one call never changes the headers of later calls. If the
            // defaults already hold the key "Accept", the Add below throws ArgumentException.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            // No body is ever attached. Everything this method sends travels in the path and the
            // headers.
            Object postBody = null;

            // to determine the Content-Type header
            String[] http_header_content_types = new String[] {
                    "text/plain",
                    "application/x-www-form-urlencoded"
                };
            // Whatever type is selected only labels the request, since neither postBody nor
            // formParams receives content.
            String http_header_content_type = Configuration.ApiClient.SelectHeaderContentType(http_header_content_types);

            // to determine the Accept header
            String[] http_header_accepts = new String[] {
                    "application/json"
                    };
            String http_header_accept = Configuration.ApiClient.SelectHeaderAccept(http_header_accepts);
            // When no Accept value is chosen, the header is left out entirely rather than sent
            // empty.
            if (http_header_accept != null)
                headerParams.Add("Accept", http_header_accept);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            // The null checks at the top guarantee this condition holds, so every placeholder in
            // path always gets an entry.
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
            Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, http_header_content_type);

            // Casting the HttpStatusCode enum keeps the raw number, including codes the enum has
            // no name for. With RestSharp, a request that got no HTTP response at all reports 0
            // here.
            int statusCode = (int) response.StatusCode;

            // With no factory installed, or one that returns null, every status, including 4xx and
            // 5xx, comes back as an ordinary ApiResponse instead of an exception. Callers must
            // then check StatusCode themselves.
            if (ExceptionFactory != null)
            {
                // The operation name lets a single shared factory tell which call produced the
                // response.
                Exception exception = ExceptionFactory("ServiceOgcWmsMapGet_0", response);
                if (exception != null) throw exception;
            }

            // ToDictionary throws ArgumentException if the response repeats a header name, and its
            // keys compare case-sensitively. The request has already been sent by then. If
            // Deserialize yields an object of another type, the cast throws InvalidCastException.
            // A null result passes through as null Data.
            return new ApiResponse<RestResourceResultCapabilities>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), 
                (RestResourceResultCapabilities) Configuration.ApiClient.Deserialize(response, typeof(RestResourceResultCapabilities)));
        }

        #endregion Asynchronous Operations
        #region Synchronous Operations
        /// <summary>
        /// serviceOgcWmsMapOpGet
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="operation"></param>
        /// <returns>void</returns>
        public void ServiceOgcWmsMapOpGet (string projectId, string name, string operation)
        {
             // The ApiResponse is discarded. A caller learns of a problem only through an
             // exception from the null checks or from ExceptionFactory, never from the status
             // code.
             ServiceOgcWmsMapOpGetWithHttpInfo(projectId, name, operation);
        }

        /// <summary>
        /// serviceOgcWmsMapOpGet
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="operation"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        public ApiResponse<Object> ServiceOgcWmsMapOpGetWithHttpInfo (string projectId, string name, string operation)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmsMapOpGet");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmsMapOpGet");
            // verify the required parameter 'operation' is set
            if (operation == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'operation' when calling ClientjsApi->ServiceOgcWmsMapOpGet");

            // The unsuffixed operations address the project tree, and the _0 variants send the
            // same request under /services/user/. For example, projectId "p1", name "roads" and
            // operation "op" fill this as /services/project/p1/roads/MapServerWms/op.
            var path = "/services/project/{projectId}/{name}/MapServerWms/{operation}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // A fresh set of dictionaries per call means concurrent calls share no mutable request
            // state. Configuration.DefaultHeader is only read.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            // to determine the Content-Type header
            String[] http_header_content_types = new String[] {
                    "text/plain",
                    "application/x-www-form-urlencoded"
                };
            String http_header_content_type = Configuration.ApiClient.SelectHeaderContentType(http_header_content_types);

            // to determine the Accept header
            String[] http_header_accepts = new String[] {
                    "application/json",
                    "image/png",
                    "image/jpg"
                    };
            // Images are acceptable here as well as JSON. The body is still never deserialized, so
            // whichever type the server returns, the caller receives only status and headers.
            String http_header_accept = Configuration.ApiClient.SelectHeaderAccept(http_header_accepts);
            if (http_header_accept != null)
                headerParams.Add("Accept", http_header_accept);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            // An empty operation passes the null check and yields a path ending in
            // "MapServerWms/".
            if (operation != null) pathParams.Add("operation", Configuration.ApiClient.ParameterToString(operation)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
            Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, http_header_content_type);

            // 0 here means RestSharp received no HTTP response, not a server status.
            int statusCode = (int) response.StatusCode;

            // Skipping the factory turns server errors into normal return values for this
            // operation.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("ServiceOgcWmsMapOpGet", response);
                if (exception != null) throw exception;
            }

            // Data is always null for this operation, whatever the Accept header allowed.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), 
                null);
        }

        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// serviceOgcWmsMapOpGet
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="operation"></param>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task ServiceOgcWmsMapOpGetAsync (string projectId, string name, string operation)
        {
             // ServiceOgcWmsMapOpGetAsyncWithHttpInfo is async, so even the missing-parameter
             // ApiException is stored on the awaited Task instead of being thrown at the call. The
             // response itself is dropped.
             await ServiceOgcWmsMapOpGetAsyncWithHttpInfo(projectId, name, operation);

        }

        /// <summary>
        /// serviceOgcWmsMapOpGet
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="operation"></param>
        /// <returns>Task of ApiResponse (void)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> ServiceOgcWmsMapOpGetAsyncWithHttpInfo (string projectId, string name, string operation)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmsMapOpGet");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmsMapOpGet");
            // verify the required parameter 'operation' is set
            if (operation == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'operation' when calling ClientjsApi->ServiceOgcWmsMapOpGet");

            // Same project route and headers as the synchronous version. Only CallApiAsync
            // replaces CallApi.
            var path = "/services/project/{projectId}/{name}/MapServerWms/{operation}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // Copied per call, so the Accept value added below never leaks into
            // Configuration.DefaultHeader.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            // to determine the Content-Type header
            String[] http_header_content_types = new String[] {
                    "text/plain",
                    "application/x-www-form-urlencoded"
                };
            String http_header_content_type = Configuration.ApiClient.SelectHeaderContentType(http_header_content_types);

            // to determine the Accept header
            String[] http_header_accepts = new String[] {
                    "application/json",
                    "image/png",
                    "image/jpg"
                    };
            // A null selection leaves Accept unset instead of sending an empty header.
            String http_header_accept = Configuration.ApiClient.SelectHeaderAccept(http_header_accepts);
            if (http_header_accept != null)
                headerParams.Add("Accept", http_header_accept);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (operation != null) pathParams.Add("operation", Configuration.ApiClient.ParameterToString(operation)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
            Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, http_header_content_type);

            // The number is taken after the await completes. Transport failures still arrive here
            // as a response object, not an exception.
            int statusCode = (int) response.StatusCode;

            if (ExceptionFactory != null)
            {
                // The factory sees the same name as the synchronous variant, so it cannot tell the
                // two apart.
                Exception exception = ExceptionFactory("ServiceOgcWmsMapOpGet", response);
                if (exception != null) throw exception;
            }

            // Only status and headers survive. Any image bytes in the body are not returned.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), 
                null);
        }

        #endregion Asynchronous Operations
        #region Synchronous Operations
        /// <summary>
        /// serviceOgcWmsMapOpGet_0
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="operation"></param>
        /// <returns>void</returns>
        public void ServiceOgcWmsMapOpGet_0 (string projectId, string name, string operation)
        {
             // Same as ServiceOgcWmsMapOpGet but against the user tree. The result is discarded,
             // so only exceptions reach the caller.
             ServiceOgcWmsMapOpGet_0WithHttpInfo(projectId, name, operation);
        }

        /// <summary>
        /// serviceOgcWmsMapOpGet_0
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="operation"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        public ApiResponse<Object> ServiceOgcWmsMapOpGet_0WithHttpInfo (string projectId, string name, string operation)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmsMapOpGet_0");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmsMapOpGet_0");
            // verify the required parameter 'operation' is set
            if (operation == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'operation' when calling ClientjsApi->ServiceOgcWmsMapOpGet_0");

            // User-tree counterpart of ServiceOgcWmsMapOpGet. Only the /services/user/ prefix
            // differs, e.g. /services/user/p1/roads/MapServerWms/op.
            var path = "/services/user/{projectId}/{name}/MapServerWms/{operation}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // Building a new dictionary from the defaults keeps this call's Accept header private.
            // A default "Accept" entry makes the Add below throw ArgumentException.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            // to determine the Content-Type header
            String[] http_header_content_types = new String[] {
                    "text/plain",
                    "application/x-www-form-urlencoded"
                };
            String http_header_content_type = Configuration.ApiClient.SelectHeaderContentType(http_header_content_types);

            // to determine the Accept header
            String[] http_header_accepts = new String[] {
                    "application/json",
                    "image/png",
                    "image/jpg"
                    };
            // The first entry, application/json, is listed alongside two image types for the same
            // endpoint.
            String http_header_accept = Configuration.ApiClient.SelectHeaderAccept(http_header_accepts);
            if (http_header_accept != null)
                headerParams.Add("Accept", http_header_accept);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            // Always reached with non-null values because of the checks at the top.
            if (operation != null) pathParams.Add("operation", Configuration.ApiClient.ParameterToString(operation)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
            Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, http_header_content_type);

            // Statuses outside the named HttpStatusCode members still cast to their number.
            int statusCode = (int) response.StatusCode;

            if (ExceptionFactory != null)
            {
                // The _0 suffix in the name lets the factory distinguish this user-tree call from
                // the project-tree one.
                Exception exception = ExceptionFactory("ServiceOgcWmsMapOpGet_0", response);
                if (exception != null) throw exception;
            }

            // ToDictionary throws ArgumentException on a repeated header name, after the request
            // has been sent.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), 
                null);
        }

        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// serviceOgcWmsMapOpGet_0
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="operation"></param>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task ServiceOgcWmsMapOpGet_0Async (string projectId, string name, string operation)
        {
             // The missing-parameter ApiException surfaces on the awaited Task, not at the call.
             await ServiceOgcWmsMapOpGet_0AsyncWithHttpInfo(projectId, name, operation);

        }

        /// <summary>
        /// serviceOgcWmsMapOpGet_0
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="operation"></param>
        /// <returns>Task of ApiResponse (void)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> ServiceOgcWmsMapOpGet_0AsyncWithHttpInfo (string projectId, string name, string operation)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmsMapOpGet_0");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmsMapOpGet_0");
            // verify the required parameter 'operation' is set
            if (operation == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'operation' when calling ClientjsApi->ServiceOgcWmsMapOpGet_0");

            // Async user-tree route, identical in path to ServiceOgcWmsMapOpGet_0WithHttpInfo.
            var path = "/services/user/{projectId}/{name}/MapServerWms/{operation}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            // Nothing is ever assigned to postBody, so the GET carries no body.
            Object postBody = null;

            // to determine the Content-Type header
            String[] http_header_content_types = new String[] {
                    "text/plain",
                    "application/x-www-form-urlencoded"
                };
            String http_header_content_type = Configuration.ApiClient.SelectHeaderContentType(http_header_content_types);

            // to determine the Accept header
            String[] http_header_accepts = new String[] {
                    "application/json",
                    "image/png",
                    "image/jpg"
                    };
            // Leaves Accept unset when nothing is selected.
            String http_header_accept = Configuration.ApiClient.SelectHeaderAccept(http_header_accepts);
            if (http_header_accept != null)
                headerParams.Add("Accept", http_header_accept);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            // An operation of "" produces a trailing slash after MapServerWms.
            if (operation != null) pathParams.Add("operation", Configuration.ApiClient.ParameterToString(operation)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
            Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, http_header_content_type);

            // With RestSharp, 0 here indicates that no HTTP response was received.
            int statusCode = (int) response.StatusCode;

            if (ExceptionFactory != null)
            {
                // Returning null from the factory lets any status through as a normal result.
                Exception exception = ExceptionFactory("ServiceOgcWmsMapOpGet_0", response);
                if (exception != null) throw exception;
            }

            // Data is always null. The body is not read.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), 
                null);
        }

        #endregion Asynchronous Operations
        #region Synchronous Operations
        /// <summary>
        /// serviceOgcWmsMapOpPost
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="operation"></param>
        /// <returns>void</returns>
        public void ServiceOgcWmsMapOpPost (string projectId, string name, string operation)
        {
             // The ApiResponse is dropped, so a failed POST is visible only if the null checks or
             // ExceptionFactory throw.
             ServiceOgcWmsMapOpPostWithHttpInfo(projectId, name, operation);
        }

        /// <summary>
        /// serviceOgcWmsMapOpPost
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="operation"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        public ApiResponse<Object> ServiceOgcWmsMapOpPostWithHttpInfo (string projectId, string name, string operation)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmsMapOpPost");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmsMapOpPost");
            // verify the required parameter 'operation' is set
            if (operation == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'operation' when calling ClientjsApi->ServiceOgcWmsMapOpPost");

            // Same project route as ServiceOgcWmsMapOpGet. Only the HTTP method differs.
            var path = "/services/project/{projectId}/{name}/MapServerWms/{operation}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            // Although this is a POST, nothing is ever put in postBody or formParams. The path and
            // headers carry everything this method sends.
            Object postBody = null;

            // to determine the Content-Type header
            String[] http_header_content_types = new String[] {
                    "text/plain",
                    "application/x-www-form-urlencoded"
                };
            // The selected Content-Type labels a body that this method leaves empty.
            String http_header_content_type = Configuration.ApiClient.SelectHeaderContentType(http_header_content_types);

            // to determine the Accept header
            String[] http_header_accepts = new String[] {
                    "application/json",
                    "image/png",
                    "image/jpg"
                    };
            // Image types are accepted even though the POST result is never deserialized.
            String http_header_accept = Configuration.ApiClient.SelectHeaderAccept(http_header_accepts);
            if (http_header_accept != null)
                headerParams.Add("Accept", http_header_accept);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            // All three values are non-null here, so the path has no unfilled placeholder.
            if (operation != null) pathParams.Add("operation", Configuration.ApiClient.ParameterToString(operation)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
            Method.POST, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, http_header_content_type);

            // 0 means RestSharp received no response, not a server status.
            int statusCode = (int) response.StatusCode;

            if (ExceptionFactory != null)
            {
                // "ServiceOgcWmsMapOpPost" distinguishes this from the GET on the same route when
                // the factory inspects the name.
                Exception exception = ExceptionFactory("ServiceOgcWmsMapOpPost", response);
                if (exception != null) throw exception;
            }

            // Only status and headers are returned. A repeated header name makes ToDictionary
            // throw.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), 
                null);
        }

        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// serviceOgcWmsMapOpPost
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="operation"></param>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task ServiceOgcWmsMapOpPostAsync (string projectId, string name, string operation)
        {
             // Exceptions, including the missing-parameter ApiException, arrive on the awaited
             // Task. The response is discarded.
             await ServiceOgcWmsMapOpPostAsyncWithHttpInfo(projectId, name, operation);

        }

        /// <summary>
        /// serviceOgcWmsMapOpPost
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="operation"></param>
        /// <returns>Task of ApiResponse (void)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> ServiceOgcWmsMapOpPostAsyncWithHttpInfo (string projectId, string name, string operation)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmsMapOpPost");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmsMapOpPost");
            // verify the required parameter 'operation' is set
            if (operation == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'operation' when calling ClientjsApi->ServiceOgcWmsMapOpPost");

            // Async POST to the project tree, with the same path as the synchronous variant.
            var path = "/services/project/{projectId}/{name}/MapServerWms/{operation}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // The per-call copy keeps this call's Accept header out of the shared defaults.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            // The POST is sent without a body.
            Object postBody = null;

            // to determine the Content-Type header
            String[] http_header_content_types = new String[] {
                    "text/plain",
                    "application/x-www-form-urlencoded"
                };
            String http_header_content_type = Configuration.ApiClient.SelectHeaderContentType(http_header_content_types);

            // to determine the Accept header
            String[] http_header_accepts = new String[] {
                    "application/json",
                    "image/png",
                    "image/jpg"
                    };
            // Leaves Accept unset when nothing is selected.
            String http_header_accept = Configuration.ApiClient.SelectHeaderAccept(http_header_accepts);
            if (http_header_accept != null)
                headerParams.Add("Accept", http_header_accept);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (operation != null) pathParams.Add("operation", Configuration.ApiClient.ParameterToString(operation)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
            Method.POST, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, http_header_content_type);

            // Read after the await. A transport failure still yields a response object here.
            int statusCode = (int) response.StatusCode;

            if (ExceptionFactory != null)
            {
                // Same operation name as the synchronous POST.
                Exception exception = ExceptionFactory("ServiceOgcWmsMapOpPost", response);
                if (exception != null) throw exception;
            }

            // Data is always null.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), 
                null);
        }

        #endregion Asynchronous Operations
        #region Synchronous Operations
        /// <summary>
        /// serviceOgcWmsMapOpPost_0
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="operation"></param>
        /// <returns>void</returns>
        public void ServiceOgcWmsMapOpPost_0 (string projectId, string name, string operation)
        {
             // User-tree POST. The response is discarded, so only exceptions reach the caller.
             ServiceOgcWmsMapOpPost_0WithHttpInfo(projectId, name, operation);
        }

        /// <summary>
        /// serviceOgcWmsMapOpPost_0
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="operation"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        public ApiResponse<Object> ServiceOgcWmsMapOpPost_0WithHttpInfo (string projectId, string name, string operation)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmsMapOpPost_0");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmsMapOpPost_0");
            // verify the required parameter 'operation' is set
            if (operation == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'operation' when calling ClientjsApi->ServiceOgcWmsMapOpPost_0");

            // The _0 POST targets /services/user/, matching the _0 GET, e.g.
            // /services/user/p1/roads/MapServerWms/op.
            var path = "/services/user/{projectId}/{name}/MapServerWms/{operation}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            // No body or form field is set for this POST.
            Object postBody = null;

            // to determine the Content-Type header
            String[] http_header_content_types = new String[] {
                    "text/plain",
                    "application/x-www-form-urlencoded"
                };
            String http_header_content_type = Configuration.ApiClient.SelectHeaderContentType(http_header_content_types);

            // to determine the Accept header
            String[] http_header_accepts = new String[] {
                    "application/json",
                    "image/png",
                    "image/jpg"
                    };
            // A null selection means no Accept header is sent.
            String http_header_accept = Configuration.ApiClient.SelectHeaderAccept(http_header_accepts);
            if (http_header_accept != null)
                headerParams.Add("Accept", http_header_accept);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            // Reached only with non-null values.
            if (operation != null) pathParams.Add("operation", Configuration.ApiClient.ParameterToString(operation)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
            Method.POST, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, http_header_content_type);

            // Unnamed status codes keep their numeric value through the cast.
            int statusCode = (int) response.StatusCode;

            if (ExceptionFactory != null)
            {
                // The _0 name separates the user-tree POST from the project-tree one for the
                // factory.
                Exception exception = ExceptionFactory("ServiceOgcWmsMapOpPost_0", response);
                if (exception != null) throw exception;
            }

            // Status and headers only. ToDictionary throws on duplicate header names.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), 
                null);
        }

        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// serviceOgcWmsMapOpPost_0
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="operation"></param>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task ServiceOgcWmsMapOpPost_0Async (string projectId, string name, string operation)
        {
             // The missing-parameter ApiException is carried by the awaited Task.
             await ServiceOgcWmsMapOpPost_0AsyncWithHttpInfo(projectId, name, operation);

        }

        /// <summary>
        /// serviceOgcWmsMapOpPost_0
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="operation"></param>
        /// <returns>Task of ApiResponse (void)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> ServiceOgcWmsMapOpPost_0AsyncWithHttpInfo (string projectId, string name, string operation)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmsMapOpPost_0");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmsMapOpPost_0");
            // verify the required parameter 'operation' is set
            if (operation == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'operation' when calling ClientjsApi->ServiceOgcWmsMapOpPost_0");

            // Async user-tree POST with the same path as the synchronous _0 POST.
            var path = "/services/user/{projectId}/{name}/MapServerWms/{operation}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            // The POST carries no body.
            Object postBody = null;

            // to determine the Content-Type header
            String[] http_header_content_types = new String[] {
                    "text/plain",
                    "application/x-www-form-urlencoded"
                };
            String http_header_content_type = Configuration.ApiClient.SelectHeaderContentType(http_header_content_types);

            // to determine the Accept header
            String[] http_header_accepts = new String[] {
                    "application/json",
                    "image/png",
                    "image/jpg"
                    };
            // Leaves Accept unset when nothing is selected.
            String http_header_accept = Configuration.ApiClient.SelectHeaderAccept(http_header_accepts);
            if (http_header_accept != null)
                headerParams.Add("Accept", http_header_accept);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (operation != null) pathParams.Add("operation", Configuration.ApiClient.ParameterToString(operation)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
            Method.POST, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, http_header_content_type);

            // 0 indicates no HTTP response from RestSharp.
            int statusCode = (int) response.StatusCode;

            if (ExceptionFactory != null)
            {
                // Returning null here lets error statuses come back as normal results.
                Exception exception = ExceptionFactory("ServiceOgcWmsMapOpPost_0", response);
                if (exception != null) throw exception;
            }

            // Data is always null.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()), 
                null);
        }

        #endregion Asynchronous Operations
        #region Synchronous Operations
        /// <summary>
        /// serviceOgcWmtsMapGet
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <returns>void</returns>
        public void ServiceOgcWmtsMapGet (string projectId, string name)
        {
             // The returned value is dropped, so only exceptions reach the caller.
             ServiceOgcWmtsMapGetWithHttpInfo(projectId, name);
        }

        #endregion Synchronous Operations
    }
}
