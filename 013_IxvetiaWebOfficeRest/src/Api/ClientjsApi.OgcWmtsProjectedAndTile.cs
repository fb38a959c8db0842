/*
 * Sends HTTP GET requests for WMTS map operations and map tiles, each endpoint in a synchronous
 * and an asynchronous form. Each ...WithHttpInfo method follows the same path. It rejects null
 * arguments with an ApiException carrying 400 before any network traffic, fills a path template
 * from a dictionary of path values, and picks Content-Type and Accept through
 * Configuration.ApiClient. It then calls CallApi or CallApiAsync and lets the optional
 * ExceptionFactory turn the response into an exception. The plain void and Task methods wrap a
 * ...WithHttpInfo method and drop its ApiResponse, which holds only the status code and headers,
 * never the body. Shared state is Configuration and ExceptionFactory, which are read but not
 * written here; header changes go to a per-call copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using Ixvetia.WebOffice.Rest.Client;
namespace Ixvetia.WebOffice.Rest.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public partial class ClientjsApi : IClientjsApi, IApiAccessor
    {
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> ServiceOgcWmtsMapProjectedOpGetAsyncWithHttpInfo (string projectId, string name, string operation)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmtsMapProjectedOpGet");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmtsMapProjectedOpGet");
            // verify the required parameter 'operation' is set
            if (operation == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'operation' when calling ClientjsApi->ServiceOgcWmtsMapProjectedOpGet");

            // Each brace placeholder names a key that must be added to pathParams below with
            // identical spelling. With projectId p1, name map and operation GetCapabilities the
            // filled template reads /services/project/p1/map/MapServerWmts/GetCapabilities.
            var path = "/services/project/{projectId}/{name}/MapServerWmts/{operation}";
            var queryParams = new Dictionary<String, String>();
            // The default headers are copied into a fresh dictionary, so adding Accept below
            // changes only this request and leaves Configuration.DefaultHeader as it was for later
            // calls.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var pathParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            // A GET carries no body, so postBody stays null. queryParams, formParams and
            // fileParams stay empty and are passed only because CallApiAsync takes them as
            // arguments.
            Object postBody = null;

            // to determine the Content-Type header
            String[] httpContentTypes = new String[] {
                "text/plain", "application/x-www-form-urlencoded"
            };
            // The selected value is handed to CallApiAsync as the request content type, even
            // though this request sends no body.
            String httpContentType = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

            // to determine the Accept header
            String[] httpAccepts = new String[] {
                "application/json", "image/png", "image/jpg"
            };
            // JSON and two image types are offered together, so the Accept header sent to the
            // operation endpoint admits either a JSON answer or an image.
            String httpAccept = Configuration.ApiClient.SelectHeaderAccept(httpAccepts);
            // SelectHeaderAccept may yield null. In that case no Accept header is added and any
            // Accept already copied from DefaultHeader stays in effect. Dictionary.Add throws
            // ArgumentException if DefaultHeader already held an Accept key, so a default Accept
            // and a selected one cannot both be present.
            if (httpAccept != null)
                headerParams.Add("Accept", httpAccept);
            pathParams.Add("format", "json");
            // The null checks at the top already rejected missing values, so each of these three
            // conditions holds and every placeholder in the template receives a value from
            // ParameterToString.
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (operation != null) pathParams.Add("operation", Configuration.ApiClient.ParameterToString(operation)); // path parameter


            // make the HTTP request
            var response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path, 
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            // The status is read as an int but not tested here. A 4xx or 5xx answer goes back to
            // the caller in the ApiResponse unless ExceptionFactory turns it into an exception.
            int statusCode = (int) response.StatusCode;


            // ExceptionFactory is optional. When it is null, this method never converts a response
            // into an exception. When it is set, it receives the operation name and the raw
            // response, so it can decide per endpoint.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("ServiceOgcWmtsMapProjectedOpGet", response);
                // A factory result of null means the response is accepted, and the method goes on
                // to build the ApiResponse.
                if (exception != null) throw exception;
            }

            // Headers become a name-to-string map. ToDictionary throws ArgumentException if the
            // response carries two headers with the same name. The data argument is null, so
            // whatever body the server sent is not passed back to the caller.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
            
        }

        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        public void ServiceOgcWmtsMapProjectedOpGet_0 (string projectId, string name, string operation)
        {
             // The ApiResponse is discarded, so a caller learns of trouble only through the
             // ApiException from validation or an exception produced by ExceptionFactory.
             ServiceOgcWmtsMapProjectedOpGet_0WithHttpInfo(projectId, name, operation);
        }

        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>ApiResponse of Object(void)</returns>
        public ApiResponse<Object> ServiceOgcWmtsMapProjectedOpGet_0WithHttpInfo (string projectId, string name, string operation)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmtsMapProjectedOpGet_0");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmtsMapProjectedOpGet_0");
            // verify the required parameter 'operation' is set
            if (operation == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'operation' when calling ClientjsApi->ServiceOgcWmtsMapProjectedOpGet_0");

            // Unlike ServiceOgcWmtsMapProjectedOpGetAsyncWithHttpInfo, this variant and its async
            // twin address the /services/user branch. projectId fills the segment after user, so
            // p1, map and GetCapabilities give
            // /services/user/p1/map/MapServerWmts/GetCapabilities.
            var path = "/services/user/{projectId}/{name}/MapServerWmts/{operation}";
            var queryParams = new Dictionary<String, String>();
            // DefaultHeader is copied here as well, so the Accept added for this call does not
            // carry over into later requests.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var pathParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            // to determine the Content-Type header
            String[] httpContentTypes = new String[] {
                "text/plain", "application/x-www-form-urlencoded"
            };
            // The content type is chosen from the same two candidates as the project-branch method
            // and applies to a body-less GET.
            String httpContentType = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

            // to determine the Accept header
            String[] httpAccepts = new String[] {
                "application/json", "image/png", "image/jpg"
            };
            // The same three Accept candidates as the project-branch method are offered here, JSON
            // listed ahead of PNG and JPEG.
            String httpAccept = Configuration.ApiClient.SelectHeaderAccept(httpAccepts);
            // A null selection leaves the Accept header out, and a duplicate Accept key from
            // DefaultHeader makes Add throw.
            if (httpAccept != null)
                headerParams.Add("Accept", httpAccept);
            pathParams.Add("format", "json");
            // Validation above guarantees that each guarded Add runs, so all three placeholders
            // are filled.
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (operation != null) pathParams.Add("operation", Configuration.ApiClient.ParameterToString(operation)); // path parameter


            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path, 
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            // CallApi blocks until the response arrives. Its status code is taken without any
            // check in this method.
            int statusCode = (int) response.StatusCode;


            if (ExceptionFactory != null)
            {
                // The synchronous and asynchronous _0 variants report the same name to
                // ExceptionFactory, so a single factory rule covers both call styles.
                Exception exception = ExceptionFactory("ServiceOgcWmtsMapProjectedOpGet_0", response);
                if (exception != null) throw exception;
            }

            // Only the status and headers are returned, and Data is null. ToDictionary throws if a
            // header name repeats.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
        }

        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task ServiceOgcWmtsMapProjectedOpGet_0Async (string projectId, string name, string operation)
        {
             // Awaiting the call lets validation and factory exceptions surface through the
             // returned Task, while the ApiResponse itself is dropped.
             await ServiceOgcWmtsMapProjectedOpGet_0AsyncWithHttpInfo(projectId, name, operation);

        }

        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> ServiceOgcWmtsMapProjectedOpGet_0AsyncWithHttpInfo (string projectId, string name, string operation)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmtsMapProjectedOpGet_0");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmtsMapProjectedOpGet_0");
            // verify the required parameter 'operation' is set
            if (operation == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'operation' when calling ClientjsApi->ServiceOgcWmtsMapProjectedOpGet_0");

            // This template is identical to the synchronous _0 template, so both call styles reach
            // the same /services/user route.
            var path = "/services/user/{projectId}/{name}/MapServerWmts/{operation}";
            var queryParams = new Dictionary<String, String>();
            // Headers are again a per-call copy of DefaultHeader, so the Accept entry added below
            // stays local to this request.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var pathParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            // to determine the Content-Type header
            String[] httpContentTypes = new String[] {
                "text/plain", "application/x-www-form-urlencoded"
            };
            String httpContentType = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

            // to determine the Accept header
            String[] httpAccepts = new String[] {
                "application/json", "image/png", "image/jpg"
            };
            // The selection is made from JSON, PNG and JPEG, as in the other operation methods.
            String httpAccept = Configuration.ApiClient.SelectHeaderAccept(httpAccepts);
            // When the selection is null, no Accept is set here. Add throws if DefaultHeader
            // already supplied one.
            if (httpAccept != null)
                headerParams.Add("Accept", httpAccept);
            pathParams.Add("format", "json");
            // All three values are known to be non-null at this point, so each path placeholder
            // gets its converted string.
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (operation != null) pathParams.Add("operation", Configuration.ApiClient.ParameterToString(operation)); // path parameter


            // make the HTTP request
            var response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path, 
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            // The numeric status is taken from the awaited response and is not inspected before
            // the factory runs.
            int statusCode = (int) response.StatusCode;


            if (ExceptionFactory != null)
            {
                // The name matches the one the synchronous _0 method reports, keeping factory
                // decisions the same for both styles.
                Exception exception = ExceptionFactory("ServiceOgcWmtsMapProjectedOpGet_0", response);
                if (exception != null) throw exception;
            }

            // The result has a null Data slot and a header map that throws if the response repeats
            // a header name.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
            
        }

        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="ogcVersion">1.0.0</param>
        public void ServiceOgcWmtsMapTileGet (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col, string ext)
        {
             // Delegates with all ten arguments in the same order and drops the ApiResponse.
             // Callers see only exceptions, never the status or headers.
             ServiceOgcWmtsMapTileGetWithHttpInfo(projectId, name, ogcVersion, layerName, style, matrixSet, matrix, row, col, ext);
        }

        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="ogcVersion">1.0.0</param>
        /// <returns>ApiResponse of Object(void)</returns>
        public ApiResponse<Object> ServiceOgcWmtsMapTileGetWithHttpInfo (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col, string ext)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmtsMapTileGet");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmtsMapTileGet");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceOgcWmtsMapTileGet");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceOgcWmtsMapTileGet");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceOgcWmtsMapTileGet");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceOgcWmtsMapTileGet");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceOgcWmtsMapTileGet");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceOgcWmtsMapTileGet");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceOgcWmtsMapTileGet");
            // verify the required parameter 'ext' is set
            if (ext == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ext' when calling ClientjsApi->ServiceOgcWmtsMapTileGet");

            // The ten null checks above run in template order, so the first missing argument
            // decides the exception message. ext is joined to col by a dot instead of a slash,
            // making it the extension of the last segment. With p1, map, 1.0.0, roads, default,
            // grid and tile indices 3, 5, 7 with png, the path reads
            // /services/project/p1/map/1.0.0/roads/default/grid/3/5/7.png. Negative indices are
            // not rejected here and are sent as given.
            var path = "/services/project/{projectId}/{name}/{ogcVersion}/{layerName}/{style}/{matrixSet}/{matrix}/{row}/{col}.{ext}";
            var queryParams = new Dictionary<String, String>();
            // The copy keeps this tile request's Accept header out of Configuration.DefaultHeader.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var pathParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            // to determine the Content-Type header
            String[] httpContentTypes = new String[] {
                "text/plain", "application/x-www-form-urlencoded"
            };
            // The content type applies to a GET without a body, so it is chosen only to satisfy
            // CallApi's parameter.
            String httpContentType = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

            // to determine the Accept header
            String[] httpAccepts = new String[] {
                "image/png", "image/jpg"
            };
            // Only PNG and JPEG are offered, unlike the operation methods, which also list JSON.
            String httpAccept = Configuration.ApiClient.SelectHeaderAccept(httpAccepts);
            // A null selection sends no Accept of its own. A default Accept already present makes
            // Add throw ArgumentException.
            if (httpAccept != null)
                headerParams.Add("Accept", httpAccept);
            pathParams.Add("format", "json");
            // Every argument passed the checks above, so each guarded Add in this block runs and
            // all ten placeholders get a value.
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) pathParams.Add("ogcVersion", Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) pathParams.Add("layerName", Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) pathParams.Add("style", Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (matrixSet != null) pathParams.Add("matrixSet", Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            // matrix, row and col are nullable ints known to hold a value, so boxing passes a
            // plain boxed int to ParameterToString.
            if (matrix != null) pathParams.Add("matrix", Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) pathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) pathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter
            if (ext != null) pathParams.Add("ext", Configuration.ApiClient.ParameterToString(ext)); // path parameter


            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path, 
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            // The status is read from the blocking response, and the tile request is not retried
            // or checked in this method.
            int statusCode = (int) response.StatusCode;


            if (ExceptionFactory != null)
            {
                // The synchronous and asynchronous tile methods both pass
                // ServiceOgcWmtsMapTileGet, with no Async suffix, to the factory.
                Exception exception = ExceptionFactory("ServiceOgcWmtsMapTileGet", response);
                if (exception != null) throw exception;
            }

            // The tile image itself is not returned: Data is null, and only the status code and a
            // header map reach the caller.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
        }

        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="ogcVersion">1.0.0</param>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task ServiceOgcWmtsMapTileGetAsync (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col, string ext)
        {
             // Awaits the detailed call with all ten arguments in order, so exceptions surface
             // through the Task and the ApiResponse is dropped.
             await ServiceOgcWmtsMapTileGetAsyncWithHttpInfo(projectId, name, ogcVersion, layerName, style, matrixSet, matrix, row, col, ext);

        }

        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="ogcVersion">1.0.0</param>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> ServiceOgcWmtsMapTileGetAsyncWithHttpInfo (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col, string ext)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmtsMapTileGet");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmtsMapTileGet");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceOgcWmtsMapTileGet");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceOgcWmtsMapTileGet");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceOgcWmtsMapTileGet");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceOgcWmtsMapTileGet");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceOgcWmtsMapTileGet");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceOgcWmtsMapTileGet");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceOgcWmtsMapTileGet");
            // verify the required parameter 'ext' is set
            if (ext == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ext' when calling ClientjsApi->ServiceOgcWmtsMapTileGet");

            // This template matches the synchronous tile template character for character, so both
            // styles request the same tile URL.
            var path = "/services/project/{projectId}/{name}/{ogcVersion}/{layerName}/{style}/{matrixSet}/{matrix}/{row}/{col}.{ext}";
            var queryParams = new Dictionary<String, String>();
            // Per-call header copy: the Accept added below does not alter DefaultHeader.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var pathParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            // to determine the Content-Type header
            String[] httpContentTypes = new String[] {
                "text/plain", "application/x-www-form-urlencoded"
            };
            String httpContentType = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

            // to determine the Accept header
            String[] httpAccepts = new String[] {
                "image/png", "image/jpg"
            };
            // Image types only, as in the synchronous tile method.
            String httpAccept = Configuration.ApiClient.SelectHeaderAccept(httpAccepts);
            // No Accept is added when the selection is null. A duplicate key from DefaultHeader
            // makes Add throw.
            if (httpAccept != null)
                headerParams.Add("Accept", httpAccept);
            pathParams.Add("format", "json");
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) pathParams.Add("ogcVersion", Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) pathParams.Add("layerName", Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) pathParams.Add("style", Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (matrixSet != null) pathParams.Add("matrixSet", Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            // The nullable indices were checked for a value above, so each conversion receives a
            // boxed int rather than null.
            if (matrix != null) pathParams.Add("matrix", Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) pathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) pathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter
            if (ext != null) pathParams.Add("ext", Configuration.ApiClient.ParameterToString(ext)); // path parameter


            // make the HTTP request
            var response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path, 
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            // The status code is taken from the awaited response as is.
            int statusCode = (int) response.StatusCode;


            if (ExceptionFactory != null)
            {
                // This is the same factory name the synchronous tile method uses.
                Exception exception = ExceptionFactory("ServiceOgcWmtsMapTileGet", response);
                if (exception != null) throw exception;
            }

            // The returned ApiResponse has a null Data slot, and ToDictionary throws if a header
            // name repeats.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
            
        }

        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="ogcVersion">1.0.0</param>
        public void ServiceOgcWmtsMapTileGet_0 (string projectId, string name, string ogcVersion, string layerName, string style, string time, string matrixSet, int? matrix, int? row, int? col, string ext)
        {
             // Delegates all eleven arguments, including time, and discards the ApiResponse.
             ServiceOgcWmtsMapTileGet_0WithHttpInfo(projectId, name, ogcVersion, layerName, style, time, matrixSet, matrix, row, col, ext);
        }

        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="ogcVersion">1.0.0</param>
        /// <returns>ApiResponse of Object(void)</returns>
        public ApiResponse<Object> ServiceOgcWmtsMapTileGet_0WithHttpInfo (string projectId, string name, string ogcVersion, string layerName, string style, string time, string matrixSet, int? matrix, int? row, int? col, string ext)
        {
            // One constant feeds every validation message and the ExceptionFactory call, so the
            // name in error texts and the name the factory receives stay the same.
            const string operationName = "ServiceOgcWmtsMapTileGet_0";

            // verify that each required parameter is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->" + operationName);
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->" + operationName);
            if (ogcVersion == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->" + operationName);
            if (layerName == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->" + operationName);
            if (style == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->" + operationName);
            // time is the one extra required argument of this variant. It fills its own segment
            // between style and matrixSet.
            if (time == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'time' when calling ClientjsApi->" + operationName);
            if (matrixSet == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->" + operationName);
            // HasValue checks the nullable ints. A present zero passes, and only a missing value
            // is rejected.
            if (!matrix.HasValue)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->" + operationName);
            if (!row.HasValue)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->" + operationName);
            if (!col.HasValue)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->" + operationName);
            if (ext == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ext' when calling ClientjsApi->" + operationName);

            // With p1, map, 1.0.0, roads, default, time current, grid, tile indices 3, 5, 7 and
            // png, the filled path reads
            // /services/project/p1/map/1.0.0/roads/default/current/grid/3/5/7.png.
            var path = "/services/project/{projectId}/{name}/{ogcVersion}/{layerName}/{style}/{time}/{matrixSet}/{matrix}/{row}/{col}.{ext}";
            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            // There is no postBody variable because null is passed straight to CallApi. The
            // initializer below calls ParameterToString on every argument without a null guard,
            // which relies on the checks above having rejected nulls.
            var fileParams = new Dictionary<String, FileParameter>();

            // every argument goes into the path
            var pathParams = new Dictionary<String, String>
            {
                { "format", "json" },
                { "projectId", Configuration.ApiClient.ParameterToString(projectId) },
                { "name", Configuration.ApiClient.ParameterToString(name) },
                { "ogcVersion", Configuration.ApiClient.ParameterToString(ogcVersion) },
                { "layerName", Configuration.ApiClient.ParameterToString(layerName) },
                { "style", Configuration.ApiClient.ParameterToString(style) },
                { "time", Configuration.ApiClient.ParameterToString(time) },
                { "matrixSet", Configuration.ApiClient.ParameterToString(matrixSet) },
                { "matrix", Configuration.ApiClient.ParameterToString(matrix) },
                { "row", Configuration.ApiClient.ParameterToString(row) },
                { "col", Configuration.ApiClient.ParameterToString(col) },
                { "ext", Configuration.ApiClient.ParameterToString(ext) }
            };

            // The content type and Accept are chosen after the path values here, and neither
            // selection reads pathParams.
            String httpContentType = Configuration.ApiClient.SelectHeaderContentType(new String[] { "text/plain", "application/x-www-form-urlencoded" });
            // Only PNG and JPEG are offered, matching the other tile methods.
            String httpAccept = Configuration.ApiClient.SelectHeaderAccept(new String[] { "image/png", "image/jpg" });
            // If no Accept is selected, none is added. If DefaultHeader already holds Accept, Add
            // throws ArgumentException.
            if (httpAccept != null)
                headerParams.Add("Accept", httpAccept);

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
                Method.GET, queryParams, null, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            // The factory runs only when set. A null return lets the response through, and a
            // non-null one is thrown.
            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory(operationName, response);
                if (exception != null) throw exception;
            }

            // The status is cast inline instead of being kept in a local. The header map and the
            // null Data follow the other methods.
            return new ApiResponse<Object>((int) response.StatusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
        }

        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="ogcVersion">1.0.0</param>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task ServiceOgcWmtsMapTileGet_0Async (string projectId, string name, string ogcVersion, string layerName, string style, string time, string matrixSet, int? matrix, int? row, int? col, string ext)
        {
             // Awaits ServiceOgcWmtsMapTileGet_0AsyncWithHttpInfo with the same eleven arguments
             // in order and discards its result, so the caller sees only completion or an
             // exception.
             await ServiceOgcWmtsMapTileGet_0AsyncWithHttpInfo(projectId, name, ogcVersion, layerName, style, time, matrixSet, matrix, row, col, ext);

        }
    }
}
