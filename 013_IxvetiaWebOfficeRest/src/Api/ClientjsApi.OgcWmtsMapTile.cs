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
        /// <summary>
        /// Ogc - Wmts Tile Service
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="ogcVersion"></param>
        /// <param name="layerName"></param>
        /// <param name="style"></param>
        /// <param name="time"></param>
        /// <param name="matrixSet"></param>
        /// <param name="matrix"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="ext"></param>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<ApiResponse<object>> ServiceOgcWmtsMapTileGet_0AsyncWithHttpInfo (string projectId, string name, string ogcVersion, string layerName, string style, string time, string matrixSet, int? matrix, int? row, int? col, string ext)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");
            // verify the required parameter 'time' is set
            if (time == null)
                throw new ApiException(400, "Missing required parameter 'time' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");
            // verify the required parameter 'ext' is set
            if (ext == null)
                throw new ApiException(400, "Missing required parameter 'ext' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");

            // Each {placeholder} is filled from the pathParams entry with the same key, so
            // renaming one side alone leaves it unfilled. Only null is rejected above, so an empty
            // string passes and yields an empty segment ("//"). Example: matrix 3, row 2, col 7,
            // ext "png" end the path in "/3/2/7.png".
            var path = "/services/project/{projectId}/{name}/{ogcVersion}/{layerName}/{style}/{time}/{matrixSet}/{matrix}/{row}/{col}.{ext}";

            var pathParams = new Dictionary<string, string>();
            // query params
            var queryParams = new Dictionary<string, string>();
            // Copied so that the Accept header added below stays with this request and never
            // changes the shared default headers.
            var headerParams = new Dictionary<string, string>(Configuration.DefaultHeader);
            var formParams = new Dictionary<string, string>();
            var fileParams = new Dictionary<string, FileParameter>();
            Object postBody = null;

            // to determine the Content-Type header
            String[] httpContentTypes = new String[] {
                "text/plain",
                "application/x-www-form-urlencoded"
            };
            // This is a GET and postBody stays null, so the chosen Content-Type has no body to
            // describe.
            String httpContentType = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

            // to determine the Accept header
            String[] httpHeaderAccepts = new String[] { "image/png", "image/jpg" };;
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
            // When the client selects no Accept value, the request is sent without an Accept
            // header. Add throws if Configuration.DefaultHeader already holds an "Accept" key,
            // because the copy above keeps all of its entries.
            if (localVarHttpHeaderAccept != null)
                headerParams.Add("Accept", localVarHttpHeaderAccept);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            // path (url segment) parameters
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            // The guards above already reject null, so each of these conditions holds and every
            // placeholder in the path receives a value.
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) pathParams.Add("ogcVersion", Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) pathParams.Add("layerName", Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) pathParams.Add("style", Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (time != null) pathParams.Add("time", Configuration.ApiClient.ParameterToString(time)); // path parameter
            if (matrixSet != null) pathParams.Add("matrixSet", Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            // matrix, row and col arrive as int? and are turned into text by ParameterToString
            // before they go into the URL.
            if (matrix != null) pathParams.Add("matrix", Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) pathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) pathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter
            // ext fills the part after the fixed dot in "{col}.{ext}", so it is given without a
            // leading dot. "png" gives ".png", while ".png" would give "..png".
            if (ext != null) pathParams.Add("ext", Configuration.ApiClient.ParameterToString(ext)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            // The status is read but not checked here. Without an ExceptionFactory, a failed
            // request still reaches the return below.
            int statusCode = (int) response.StatusCode;

            // With no ExceptionFactory set, every status code is returned to the caller rather
            // than thrown, including 4xx and 5xx. When one is set, it sees the raw response first,
            // and any non-null result it gives aborts the call.
            if (ExceptionFactory != null)
            {
                // The operation name passed to the factory matches the one used in the validation
                // messages above, so both report the same call.
                Exception exception = ExceptionFactory("ServiceOgcWmtsMapTileGet_0", response);
                if (exception != null) throw exception;
            }

            // Only the status code and the headers are returned. The tile body is never read here,
            // so the data part is always null. ToDictionary throws ArgumentException if the
            // response carries two headers with the same name.
            return new ApiResponse<object>(statusCode,
                ((IRestResponse) response).Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
        }

        /// <summary>
        /// Ogc - Wmts Tile Service
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="ogcVersion"></param>
        /// <param name="layerName"></param>
        /// <param name="style"></param>
        /// <param name="matrixSet"></param>
        /// <param name="matrix"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="ext"></param>
        /// <returns></returns>
        public void ServiceOgcWmtsMapTileGet_1 (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col, string ext)
        {
            // The returned ApiResponse is discarded. Failures still surface as the ApiException
            // from the checks, or as whatever ExceptionFactory produces.
            ServiceOgcWmtsMapTileGet_1WithHttpInfo(projectId, name, ogcVersion, layerName, style, matrixSet, matrix, row, col, ext);
        }

        /// <summary>
        /// Ogc - Wmts Tile Service
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="ogcVersion"></param>
        /// <param name="layerName"></param>
        /// <param name="style"></param>
        /// <param name="matrixSet"></param>
        /// <param name="matrix"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="ext"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        public ApiResponse<object> ServiceOgcWmtsMapTileGet_1WithHttpInfo (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col, string ext)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'ext' is set
            if (ext == null)
                throw new ApiException(400, "Missing required parameter 'ext' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");

            // User route without a time segment. The first segment after /services/user/ is filled
            // from projectId. The parameter order here differs from the project route only by the
            // missing {time}.
            var path = "/services/user/{projectId}/{name}/{ogcVersion}/{layerName}/{style}/{matrixSet}/{matrix}/{row}/{col}.{ext}";

            var pathParams = new Dictionary<string, string>();
            // query params
            var queryParams = new Dictionary<string, string>();
            // Copied so that the Accept header added below never changes
            // Configuration.DefaultHeader.
            var headerParams = new Dictionary<string, string>(Configuration.DefaultHeader);
            var formParams = new Dictionary<string, string>();
            var fileParams = new Dictionary<string, FileParameter>();
            Object postBody = null;

            // to determine the Content-Type header
            String[] httpContentTypes = new String[] {
                "text/plain",
                "application/x-www-form-urlencoded"
            };
            // GET with a null postBody, so the chosen Content-Type has no body to describe.
            String httpContentType = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

            // to determine the Accept header
            String[] httpHeaderAccepts = new String[] { "image/png", "image/jpg" };;
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
            // With no selected value, no Accept header is sent. Add throws if the default headers
            // already contain "Accept".
            if (localVarHttpHeaderAccept != null)
                headerParams.Add("Accept", localVarHttpHeaderAccept);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            // path (url segment) parameters
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            // The guards above reject null, so every placeholder here receives a value.
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) pathParams.Add("ogcVersion", Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) pathParams.Add("layerName", Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) pathParams.Add("style", Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (matrixSet != null) pathParams.Add("matrixSet", Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            if (matrix != null) pathParams.Add("matrix", Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) pathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) pathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter
            // ext fills the part after the fixed dot, so "png" gives ".png".
            if (ext != null) pathParams.Add("ext", Configuration.ApiClient.ParameterToString(ext)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            // The status is read but not checked here. Only ExceptionFactory can turn it into an
            // exception.
            int statusCode = (int) response.StatusCode;

            // Without a factory, every status code, errors included, is returned instead of
            // thrown.
            if (ExceptionFactory != null)
            {
                // The name matches the validation messages above, so the factory and the checks
                // report the same call.
                Exception exception = ExceptionFactory("ServiceOgcWmtsMapTileGet_1", response);
                if (exception != null) throw exception;
            }

            // The body is not read, so data is always null. Duplicate header names make
            // ToDictionary throw.
            return new ApiResponse<object>(statusCode,
                ((IRestResponse) response).Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
        }

        /// <summary>
        /// Ogc - Wmts Tile Service
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="ogcVersion"></param>
        /// <param name="layerName"></param>
        /// <param name="style"></param>
        /// <param name="matrixSet"></param>
        /// <param name="matrix"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="ext"></param>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task ServiceOgcWmtsMapTileGet_1Async (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col, string ext)
        {
            // The WithHttpInfo call is awaited only for its exceptions. Its status code and
            // headers are dropped.
            await ServiceOgcWmtsMapTileGet_1AsyncWithHttpInfo(projectId, name, ogcVersion, layerName, style, matrixSet, matrix, row, col, ext);

        }

        /// <summary>
        /// Ogc - Wmts Tile Service
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="ogcVersion"></param>
        /// <param name="layerName"></param>
        /// <param name="style"></param>
        /// <param name="matrixSet"></param>
        /// <param name="matrix"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="ext"></param>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<ApiResponse<object>> ServiceOgcWmtsMapTileGet_1AsyncWithHttpInfo (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col, string ext)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'ext' is set
            if (ext == null)
                throw new ApiException(400, "Missing required parameter 'ext' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");

            // Same user route as the synchronous form. The first segment after /services/user/ is
            // filled from projectId, and there is no {time} segment.
            var path = "/services/user/{projectId}/{name}/{ogcVersion}/{layerName}/{style}/{matrixSet}/{matrix}/{row}/{col}.{ext}";

            var pathParams = new Dictionary<string, string>();
            // query params
            var queryParams = new Dictionary<string, string>();
            // Copied so that the Accept header added below never changes
            // Configuration.DefaultHeader.
            var headerParams = new Dictionary<string, string>(Configuration.DefaultHeader);
            var formParams = new Dictionary<string, string>();
            var fileParams = new Dictionary<string, FileParameter>();
            Object postBody = null;

            // to determine the Content-Type header
            String[] httpContentTypes = new String[] {
                "text/plain",
                "application/x-www-form-urlencoded"
            };
            // GET with a null postBody, so the chosen Content-Type has no body to describe.
            String httpContentType = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

            // to determine the Accept header
            String[] httpHeaderAccepts = new String[] { "image/png", "image/jpg" };;
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
            // With no selected value, no Accept header is sent. Add throws if the default headers
            // already contain "Accept".
            if (localVarHttpHeaderAccept != null)
                headerParams.Add("Accept", localVarHttpHeaderAccept);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            // path (url segment) parameters
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            // The guards above reject null, so every placeholder here receives a value.
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) pathParams.Add("ogcVersion", Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) pathParams.Add("layerName", Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) pathParams.Add("style", Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (matrixSet != null) pathParams.Add("matrixSet", Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            if (matrix != null) pathParams.Add("matrix", Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) pathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) pathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter
            // ext fills the part after the fixed dot, so "png" gives ".png".
            if (ext != null) pathParams.Add("ext", Configuration.ApiClient.ParameterToString(ext)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            // The status is read but not checked here. Only ExceptionFactory can turn it into an
            // exception.
            int statusCode = (int) response.StatusCode;

            // Without a factory, every status code, errors included, is returned instead of
            // thrown.
            if (ExceptionFactory != null)
            {
                // The name matches the validation messages above, so the factory and the checks
                // report the same call.
                Exception exception = ExceptionFactory("ServiceOgcWmtsMapTileGet_1", response);
                if (exception != null) throw exception;
            }

            // The body is not read, so data is always null. Duplicate header names make
            // ToDictionary throw.
            return new ApiResponse<object>(statusCode,
                ((IRestResponse) response).Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
        }

        /// <summary>
        /// Ogc - Wmts Tile Service
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="ogcVersion"></param>
        /// <param name="layerName"></param>
        /// <param name="style"></param>
        /// <param name="time"></param>
        /// <param name="matrixSet"></param>
        /// <param name="matrix"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="ext"></param>
        /// <returns></returns>
        public void ServiceOgcWmtsMapTileGet_2 (string projectId, string name, string ogcVersion, string layerName, string style, string time, string matrixSet, int? matrix, int? row, int? col, string ext)
        {
            // Synchronous wrapper for the user route with time. The response is discarded and only
            // exceptions reach the caller.
            ServiceOgcWmtsMapTileGet_2WithHttpInfo(projectId, name, ogcVersion, layerName, style, time, matrixSet, matrix, row, col, ext);
        }

        /// <summary>
        /// Ogc - Wmts Tile Service
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="ogcVersion"></param>
        /// <param name="layerName"></param>
        /// <param name="style"></param>
        /// <param name="time"></param>
        /// <param name="matrixSet"></param>
        /// <param name="matrix"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="ext"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        public ApiResponse<object> ServiceOgcWmtsMapTileGet_2WithHttpInfo (string projectId, string name, string ogcVersion, string layerName, string style, string time, string matrixSet, int? matrix, int? row, int? col, string ext)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");
            // verify the required parameter 'time' is set
            if (time == null)
                throw new ApiException(400, "Missing required parameter 'time' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");
            // verify the required parameter 'ext' is set
            if (ext == null)
                throw new ApiException(400, "Missing required parameter 'ext' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");

            // User route with a time segment. It matches the project route except for "user" in
            // place of "project". Here time is required and null throws before any request is
            // made.
            var path = "/services/user/{projectId}/{name}/{ogcVersion}/{layerName}/{style}/{time}/{matrixSet}/{matrix}/{row}/{col}.{ext}";

            var pathParams = new Dictionary<string, string>();
            // query params
            var queryParams = new Dictionary<string, string>();
            // Copied so that the Accept header added below never changes
            // Configuration.DefaultHeader.
            var headerParams = new Dictionary<string, string>(Configuration.DefaultHeader);
            var formParams = new Dictionary<string, string>();
            var fileParams = new Dictionary<string, FileParameter>();
            Object postBody = null;

            // to determine the Content-Type header
            String[] httpContentTypes = new String[] {
                "text/plain",
                "application/x-www-form-urlencoded"
            };
            // GET with a null postBody, so the chosen Content-Type has no body to describe.
            String httpContentType = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

            // to determine the Accept header
            String[] httpHeaderAccepts = new String[] { "image/png", "image/jpg" };;
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
            // With no selected value, no Accept header is sent. Add throws if the default headers
            // already contain "Accept".
            if (localVarHttpHeaderAccept != null)
                headerParams.Add("Accept", localVarHttpHeaderAccept);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            // path (url segment) parameters
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            // The guards above reject null, so every placeholder here receives a value.
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) pathParams.Add("ogcVersion", Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) pathParams.Add("layerName", Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) pathParams.Add("style", Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (time != null) pathParams.Add("time", Configuration.ApiClient.ParameterToString(time)); // path parameter
            if (matrixSet != null) pathParams.Add("matrixSet", Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            if (matrix != null) pathParams.Add("matrix", Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) pathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) pathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter
            // ext fills the part after the fixed dot, so "png" gives ".png".
            if (ext != null) pathParams.Add("ext", Configuration.ApiClient.ParameterToString(ext)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            // The status is read but not checked here. Only ExceptionFactory can turn it into an
            // exception.
            int statusCode = (int) response.StatusCode;

            // Without a factory, every status code, errors included, is returned instead of
            // thrown.
            if (ExceptionFactory != null)
            {
                // The name matches the validation messages above, so the factory and the checks
                // report the same call.
                Exception exception = ExceptionFactory("ServiceOgcWmtsMapTileGet_2", response);
                if (exception != null) throw exception;
            }

            // The body is not read, so data is always null. Duplicate header names make
            // ToDictionary throw.
            return new ApiResponse<object>(statusCode,
                ((IRestResponse) response).Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
        }

        /// <summary>
        /// Ogc - Wmts Tile Service
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <param name="ogcVersion"></param>
        /// <param name="layerName"></param>
        /// <param name="style"></param>
        /// <param name="time"></param>
        /// <param name="matrixSet"></param>
        /// <param name="matrix"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="ext"></param>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task ServiceOgcWmtsMapTileGet_2Async (string projectId, string name, string ogcVersion, string layerName, string style, string time, string matrixSet, int? matrix, int? row, int? col, string ext)
        {
            // Awaited only for its exceptions. The caller gets no status code or headers from this
            // form.
            await ServiceOgcWmtsMapTileGet_2AsyncWithHttpInfo(projectId, name, ogcVersion, layerName, style, time, matrixSet, matrix, row, col, ext);
        }
    }
}
