using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RestSharp;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.WebOffice.Rest.Api{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class ClientjsApi : IClientjsApi, IApiAccessor
    {
        /// <summary>
        /// Gets the capabilities of a map service in a project subfolder.
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project ID</param>
        /// <param name="subfolder">Subfolder name</param>
        /// <param name="name">Map name</param>
        /// <returns>Task of ApiResponse (RestResourceResultCapabilities)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<RestResourceResultCapabilities>> ServiceEsriMapGet_0AsyncWithHttpInfo (string projectId, string subfolder, string name)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriMapGet_0");
            // verify the required parameter 'subfolder' is set
            if (subfolder == null)
                throw new ApiException(400, "Missing required parameter 'subfolder' when calling ClientjsApi->ServiceEsriMapGet_0");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriMapGet_0");

            // Each {name} placeholder is filled from pathParams by the client. A parameter that is
            // empty, not null, passes the checks above and leaves an empty path segment.
            var path = "/services/project/{projectId}/{subfolder}/{name}/MapServer";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // Default headers are copied into a new dictionary, so adding Accept below leaves the
            // shared configuration unchanged. Dictionary.Add throws if the defaults already hold
            // an "Accept" key.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;
string[] accepts = { "text/plain", "application/x-www-form-urlencoded" }; // Content-Types to use to send the request
            string contentType = Configuration.ApiClient.SelectHeaderContentType(accepts);
string[] acccepts = { "application/json" }; // Accept headers to use to request
string accept = Configuration.ApiClient.SelectHeaderAccept(acccepts);
if (accept != null)
	headerParams.Add("Accept", accept);

            // set "format" to json by default
            pathParams.Add("format", "json");
            // Each value goes through ParameterToString before it is put into the path.
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (subfolder != null) pathParams.Add("subfolder", Configuration.ApiClient.ParameterToString(subfolder)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            // The status enum is cast to int. When RestSharp receives no response at all, the
            // status is 0, not an HTTP code.
            int statusCode = (int) response.StatusCode;

            // The factory runs before deserialization, so an error response it turns into an
            // exception never reaches the deserializer. With no factory set, every response is
            // deserialized whatever its status code.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("ServiceEsriMapGet_0", response);
                if (exception != null) throw exception;
            }

            // Header names become dictionary keys. ToDictionary throws ArgumentException if the
            // response repeats a header name, so repeated headers fail the whole call here.
            return new ApiResponse<RestResourceResultCapabilities>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (RestResourceResultCapabilities) Configuration.ApiClient.Deserialize(response, typeof(RestResourceResultCapabilities)));
            
        }

        /// <summary>
        /// Gets the capabilities of a map service in a user folder.
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project ID</param>
        /// <param name="name">Map name</param>
        /// <returns>RestResourceResultCapabilities</returns>
        public RestResourceResultCapabilities ServiceEsriMapGet_1 (string projectId, string name)
        {
            // The blocking wrapper returns only Data. Use the WithHttpInfo form to see the status
            // code and headers.
            ApiResponse<RestResourceResultCapabilities> localVarResponse = ServiceEsriMapGet_1WithHttpInfo(projectId, name);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Gets the capabilities of a map service in a user folder.
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project ID</param>
        /// <param name="name">Map name</param>
        /// <returns>ApiResponse of RestResourceResultCapabilities</returns>
        public ApiResponse< RestResourceResultCapabilities > ServiceEsriMapGet_1WithHttpInfo (string projectId, string name)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriMapGet_1");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriMapGet_1");

            // The null checks above reject only null. Empty strings pass them and reach the URL
            // unchanged.
            var path = "/services/user/{projectId}/{name}/MapServer";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // The copy keeps per-request headers separate from Configuration.DefaultHeader across
            // calls.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;
string[] accepts = { "text/plain", "application/x-www-form-urlencoded" }; // Content-Types to use to send the request
            string contentType = Configuration.ApiClient.SelectHeaderContentType(accepts);
string[] acccepts = { "application/json" }; // Accept headers to use to request
string accept = Configuration.ApiClient.SelectHeaderAccept(acccepts);
if (accept != null)
	headerParams.Add("Accept", accept);

            // set "format" to json by default
            pathParams.Add("format", "json");
            // Both keys must match the placeholder names in the path string above.
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            // statusCode is read before the factory runs, and the same value goes into the
            // ApiResponse.
            int statusCode = (int) response.StatusCode;

            // Same order as the other calls: the factory check comes first, and only a null result
            // from it lets deserialization go ahead.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("ServiceEsriMapGet_1", response);
                if (exception != null) throw exception;
            }

            // Each header value is converted with ToString, so every value reaches the caller as a
            // string.
            return new ApiResponse<RestResourceResultCapabilities>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (RestResourceResultCapabilities) Configuration.ApiClient.Deserialize(response, typeof(RestResourceResultCapabilities)));
            
        }

        /// <summary>
        /// Gets the capabilities of a map service in a user folder.
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project ID</param>
        /// <param name="name">Map name</param>
        /// <returns>Task of RestResourceResultCapabilities</returns>
        public async System.Threading.Tasks.Task<RestResourceResultCapabilities> ServiceEsriMapGet_1Async (string projectId, string name)
        {
             // Exceptions from the inner call surface through this await unchanged.
             ApiResponse<RestResourceResultCapabilities> localVarResponse = await ServiceEsriMapGet_1AsyncWithHttpInfo(projectId, name);
             return localVarResponse.Data;

        }

        /// <summary>
        /// Gets the capabilities of a map service in a user folder.
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project ID</param>
        /// <param name="name">Map name</param>
        /// <returns>Task of ApiResponse (RestResourceResultCapabilities)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<RestResourceResultCapabilities>> ServiceEsriMapGet_1AsyncWithHttpInfo (string projectId, string name)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriMapGet_1");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriMapGet_1");

            var path = "/services/user/{projectId}/{name}/MapServer";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // A fresh header dictionary on every call, so concurrent async calls do not share one
            // mutable map.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;
string[] accepts = { "text/plain", "application/x-www-form-urlencoded" }; // Content-Types to use to send the request
            string contentType = Configuration.ApiClient.SelectHeaderContentType(accepts);
string[] acccepts = { "application/json" }; // Accept headers to use to request
string accept = Configuration.ApiClient.SelectHeaderAccept(acccepts);
if (accept != null)
	headerParams.Add("Accept", accept);

            // set "format" to json by default
            pathParams.Add("format", "json");
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            // The int status is what callers see; the enum form is not kept.
            int statusCode = (int) response.StatusCode;

            // A null ExceptionFactory means no status check happens at all. The caller must then
            // inspect the status code on the returned ApiResponse.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("ServiceEsriMapGet_1", response);
                if (exception != null) throw exception;
            }

            // The deserialized object is cast to the capabilities type. A null result from
            // Deserialize passes through the cast as null Data.
            return new ApiResponse<RestResourceResultCapabilities>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (RestResourceResultCapabilities) Configuration.ApiClient.Deserialize(response, typeof(RestResourceResultCapabilities)));
            
        }

        /// <summary>
        /// Gets the capabilities of a map service in a user subfolder.
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project ID</param>
        /// <param name="subfolder">Subfolder name</param>
        /// <param name="name">Map name</param>
        /// <returns>RestResourceResultCapabilities</returns>
        public RestResourceResultCapabilities ServiceEsriMapGet_2 (string projectId, string subfolder, string name)
        {
            // Returns only the deserialized capabilities, which may be null if the body could not
            // be read.
            ApiResponse<RestResourceResultCapabilities> localVarResponse = ServiceEsriMapGet_2WithHttpInfo(projectId, subfolder, name);
            return localVarResponse.Data;
        }

        /// <summary>
        /// Gets the capabilities of a map service in a user subfolder.
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project ID</param>
        /// <param name="subfolder">Subfolder name</param>
        /// <param name="name">Map name</param>
        /// <returns>ApiResponse of RestResourceResultCapabilities</returns>
        public ApiResponse< RestResourceResultCapabilities > ServiceEsriMapGet_2WithHttpInfo (string projectId, string subfolder, string name)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriMapGet_2");
            // verify the required parameter 'subfolder' is set
            if (subfolder == null)
                throw new ApiException(400, "Missing required parameter 'subfolder' when calling ClientjsApi->ServiceEsriMapGet_2");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriMapGet_2");

            // A subfolder value goes into a single path segment between the project ID and the map
            // name.
            var path = "/services/user/{projectId}/{subfolder}/{name}/MapServer";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // If DefaultHeader already contains Accept, the Add below throws ArgumentException
            // before any request is sent.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;
string[] accepts = { "text/plain", "application/x-www-form-urlencoded" }; // Content-Types to use to send the request
            string contentType = Configuration.ApiClient.SelectHeaderContentType(accepts);
string[] acccepts = { "application/json" }; // Accept headers to use to request
string accept = Configuration.ApiClient.SelectHeaderAccept(acccepts);
if (accept != null)
	headerParams.Add("Accept", accept);

            // set "format" to json by default
            pathParams.Add("format", "json");
            // By this point the null checks have thrown for any missing value, so all three keys
            // are added.
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (subfolder != null) pathParams.Add("subfolder", Configuration.ApiClient.ParameterToString(subfolder)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            // A transport failure shows up here as status 0 unless the factory throws first.
            int statusCode = (int) response.StatusCode;

            // If the factory returns an exception, it is thrown as is, in place of an
            // ApiException.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("ServiceEsriMapGet_2", response);
                if (exception != null) throw exception;
            }

            // Status and headers are captured even when the body cannot be read into the
            // capabilities model.
            return new ApiResponse<RestResourceResultCapabilities>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (RestResourceResultCapabilities) Configuration.ApiClient.Deserialize(response, typeof(RestResourceResultCapabilities)));
            
        }

        /// <summary>
        /// Gets the capabilities of a map service in a user subfolder.
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project ID</param>
        /// <param name="subfolder">Subfolder name</param>
        /// <param name="name">Map name</param>
        /// <returns>Task of RestResourceResultCapabilities</returns>
        public async System.Threading.Tasks.Task<RestResourceResultCapabilities> ServiceEsriMapGet_2Async (string projectId, string subfolder, string name)
        {
             // The async wrapper unwraps Data after the awaited call completes.
             ApiResponse<RestResourceResultCapabilities> localVarResponse = await ServiceEsriMapGet_2AsyncWithHttpInfo(projectId, subfolder, name);
             return localVarResponse.Data;

        }

        /// <summary>
        /// Gets the capabilities of a map service in a user subfolder.
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project ID</param>
        /// <param name="subfolder">Subfolder name</param>
        /// <param name="name">Map name</param>
        /// <returns>Task of ApiResponse (RestResourceResultCapabilities)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<RestResourceResultCapabilities>> ServiceEsriMapGet_2AsyncWithHttpInfo (string projectId, string subfolder, string name)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriMapGet_2");
            // verify the required parameter 'subfolder' is set
            if (subfolder == null)
                throw new ApiException(400, "Missing required parameter 'subfolder' when calling ClientjsApi->ServiceEsriMapGet_2");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriMapGet_2");

            // The route is the same as the blocking call, so both reach the same server resource.
            var path = "/services/user/{projectId}/{subfolder}/{name}/MapServer";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // The copy is taken at call time, so later edits to DefaultHeader do not affect a
            // request already built.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;
string[] accepts = { "text/plain", "application/x-www-form-urlencoded" }; // Content-Types to use to send the request
            string contentType = Configuration.ApiClient.SelectHeaderContentType(accepts);
string[] acccepts = { "application/json" }; // Accept headers to use to request
string accept = Configuration.ApiClient.SelectHeaderAccept(acccepts);
if (accept != null)
	headerParams.Add("Accept", accept);

            // set "format" to json by default
            pathParams.Add("format", "json");
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (subfolder != null) pathParams.Add("subfolder", Configuration.ApiClient.ParameterToString(subfolder)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            // The status is taken from the awaited response, after the request has finished.
            int statusCode = (int) response.StatusCode;

            // The operation name passed to the factory is the un-suffixed Async-free name, so one
            // factory can treat blocking and async calls alike.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("ServiceEsriMapGet_2", response);
                if (exception != null) throw exception;
            }

            // The return builds the same triple as the blocking call: status, headers and
            // deserialized body.
            return new ApiResponse<RestResourceResultCapabilities>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (RestResourceResultCapabilities) Configuration.ApiClient.Deserialize(response, typeof(RestResourceResultCapabilities)));
            
        }

        /// <summary>
        /// Runs an operation on a project map service.
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project ID</param>
        /// <param name="name">Map name</param>
        /// <param name="operation">Operation type</param>
        /// <returns></returns>
        public void ServiceEsriMapOpGet (string projectId, string name, string operation)
        {
             // The ApiResponse is discarded, so this call reports failure only by throwing.
             ServiceEsriMapOpGetWithHttpInfo(projectId, name, operation);
        }

        /// <summary>
        /// Runs an operation on a project map service.
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project ID</param>
        /// <param name="name">Map name</param>
        /// <param name="operation">Operation type</param>
        /// <returns>ApiResponse of Object(void)</returns>
        public ApiResponse<Object> ServiceEsriMapOpGetWithHttpInfo (string projectId, string name, string operation)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriMapOpGet");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriMapOpGet");
            // verify the required parameter 'operation' is set
            if (operation == null)
                throw new ApiException(400, "Missing required parameter 'operation' when calling ClientjsApi->ServiceEsriMapOpGet");

            // The operation name becomes the last path segment after MapServer.
            var path = "/services/project/{projectId}/{name}/MapServer/{operation}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // Each call starts from the current default headers plus its own Accept value.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;
string[] accepts = { "text/plain", "application/x-www-form-urlencoded" }; // Content-Types to use to send the request
            string contentType = Configuration.ApiClient.SelectHeaderContentType(accepts);
// The Accept list includes image types because an operation may answer with a PNG or JPEG image
// instead of JSON. SelectHeaderAccept picks the header value from this list.
string[] acccepts = { "application/json", "image/png", "image/jpg" }; // Accept headers to use to request
string accept = Configuration.ApiClient.SelectHeaderAccept(acccepts);
if (accept != null)
	headerParams.Add("Accept", accept);

            // set "format" to json by default
            pathParams.Add("format", "json");
            // The operation key must match the {operation} placeholder for the segment to be
            // filled.
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (operation != null) pathParams.Add("operation", Configuration.ApiClient.ParameterToString(operation)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            // The status code is the main result of an operation call, since the body is dropped.
            int statusCode = (int) response.StatusCode;

            // The name string identifies the call to the factory and must match the one used in
            // the async variant.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("ServiceEsriMapOpGet", response);
                if (exception != null) throw exception;
            }

            // Operation calls never deserialize the body, so the returned Data is always null. A
            // JSON or image result comes back only as status and headers here.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
            
        }

        /// <summary>
        /// Runs an operation on a project map service.
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project ID</param>
        /// <param name="name">Map name</param>
        /// <param name="operation">Operation type</param>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task ServiceEsriMapOpGetAsync (string projectId, string name, string operation)
        {
             // Completes once the request finishes. No status is returned, so errors show only as
             // exceptions.
             await ServiceEsriMapOpGetAsyncWithHttpInfo(projectId, name, operation);

        }

        /// <summary>
        /// Runs an operation on a project map service.
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project ID</param>
        /// <param name="name">Map name</param>
        /// <param name="operation">Operation type</param>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriMapOpGetAsyncWithHttpInfo (string projectId, string name, string operation)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriMapOpGet");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriMapOpGet");
            // verify the required parameter 'operation' is set
            if (operation == null)
                throw new ApiException(400, "Missing required parameter 'operation' when calling ClientjsApi->ServiceEsriMapOpGet");

            // The route matches the blocking operation call exactly.
            var path = "/services/project/{projectId}/{name}/MapServer/{operation}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;
string[] accepts = { "text/plain", "application/x-www-form-urlencoded" }; // Content-Types to use to send the request
            string contentType = Configuration.ApiClient.SelectHeaderContentType(accepts);
// The same three media types as the blocking form, so both calls negotiate the same way.
string[] acccepts = { "application/json", "image/png", "image/jpg" }; // Accept headers to use to request
string accept = Configuration.ApiClient.SelectHeaderAccept(acccepts);
if (accept != null)
	headerParams.Add("Accept", accept);

            // set "format" to json by default
            pathParams.Add("format", "json");
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (operation != null) pathParams.Add("operation", Configuration.ApiClient.ParameterToString(operation)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            // As in the blocking form, the status and headers are all that an async operation call
            // returns.
            int statusCode = (int) response.StatusCode;

            // The factory sees the raw response, so it can classify errors before the headers are
            // copied.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("ServiceEsriMapOpGet", response);
                if (exception != null) throw exception;
            }

            // The async form also returns null Data. Only the status code and headers of the
            // operation response reach the caller.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
            
        }

        /// <summary>
        /// Runs an operation on a map service in a project subfolder.
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project ID</param>
        /// <param name="subfolder">Subfolder name</param>
        /// <param name="name">Map name</param>
        /// <param name="operation">Operation type</param>
        /// <returns></returns>
        public void ServiceEsriMapOpGet_0 (string projectId, string subfolder, string name, string operation)
        {
             // Returns nothing. A failed call is visible only if the ExceptionFactory throws.
             ServiceEsriMapOpGet_0WithHttpInfo(projectId, subfolder, name, operation);
        }

        /// <summary>
        /// Runs an operation on a map service in a project subfolder.
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project ID</param>
        /// <param name="subfolder">Subfolder name</param>
        /// <param name="name">Map name</param>
        /// <param name="operation">Operation type</param>
        /// <returns>ApiResponse of Object(void)</returns>
        public ApiResponse<Object> ServiceEsriMapOpGet_0WithHttpInfo (string projectId, string subfolder, string name, string operation)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriMapOpGet_0");
            // verify the required parameter 'subfolder' is set
            if (subfolder == null)
                throw new ApiException(400, "Missing required parameter 'subfolder' when calling ClientjsApi->ServiceEsriMapOpGet_0");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriMapOpGet_0");
            // verify the required parameter 'operation' is set
            if (operation == null)
                throw new ApiException(400, "Missing required parameter 'operation' when calling ClientjsApi->ServiceEsriMapOpGet_0");

            // The subfolder sits between the project ID and the map name, as in the capabilities
            // route.
            var path = "/services/project/{projectId}/{subfolder}/{name}/MapServer/{operation}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;
string[] accepts = { "text/plain", "application/x-www-form-urlencoded" }; // Content-Types to use to send the request
            string contentType = Configuration.ApiClient.SelectHeaderContentType(accepts);
// The same media types as the other operation calls. Keep these lists in step if one changes.
string[] acccepts = { "application/json", "image/png", "image/jpg" }; // Accept headers to use to request
string accept = Configuration.ApiClient.SelectHeaderAccept(acccepts);
if (accept != null)
	headerParams.Add("Accept", accept);

            // set "format" to json by default
            pathParams.Add("format", "json");
            // All four path values are required, and each key matches one placeholder in the
            // route.
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (subfolder != null) pathParams.Add("subfolder", Configuration.ApiClient.ParameterToString(subfolder)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (operation != null) pathParams.Add("operation", Configuration.ApiClient.ParameterToString(operation)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, contentType);

            // The status is recorded for the caller even though the response body is not kept.
            int statusCode = (int) response.StatusCode;

            // The factory name carries the _0 suffix to tell the subfolder route apart from the
            // plain project route.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("ServiceEsriMapOpGet_0", response);
                if (exception != null) throw exception;
            }

            // The subfolder variant also discards the body, so Data is always null whatever media
            // type the server chose.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
            
        }

        /// <summary>
        /// Runs an operation on a map service in a project subfolder.
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project ID</param>
        /// <param name="subfolder">Subfolder name</param>
        /// <param name="name">Map name</param>
        /// <param name="operation">Operation type</param>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task ServiceEsriMapOpGet_0Async (string projectId, string subfolder, string name, string operation)
        {
             // The awaited result is dropped, so the caller gets no status code from this form.
             await ServiceEsriMapOpGet_0AsyncWithHttpInfo(projectId, subfolder, name, operation);

        }
    }
}
