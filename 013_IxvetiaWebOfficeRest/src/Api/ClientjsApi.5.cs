using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using Newtonsoft.Json;

namespace Ixvetia.WebOffice.Rest.Api
{
    public partial class ClientjsApi : IClientjsApi, Ixvetia.WebOffice.Rest.Client.IApiAccessor
    {
        /// <summary>
        /// OGC WMTS tile service for project layer
        /// </summary> 
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project unique identifier</param>
        /// <param name="name">Layer (or base layer) name</param>
        /// <param name="ogcVersion">OGC WMTS protocol version to use</param>
        /// <param name="layerName">Layer name on the service</param>
        /// <param name="style">Style used when rendering</param>
        /// <param name="time">Layer instance associated with a specific time</param>
        /// <param name="matrixSet">Identifier of the matrix set to use</param>
        /// <param name="matrix">Zoom level</param>
        /// <param name="row">Row index on the tile pyramid at this zoom level</param>
        /// <param name="col">Column index on the tile pyramid at this zoom level</param>
        /// <param name="ext">Format extension to match OGC WMTS RESTful template</param>
        public async System.Threading.Tasks.Task<Ixvetia.WebOffice.Rest.Client.ApiResponse<Object>> ServiceOgcWmtsMapTileGet_0AsyncWithHttpInfo (string projectId, string name, string ogcVersion, string layerName, string style, string time, string matrixSet, int? matrix, int? row, int? col, string ext)
		{
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");
            // verify the required parameter 'time' is set
            if (time == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'time' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");
            // verify the required parameter 'ext' is set
            if (ext == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ext' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_0");

            // The project route puts the time segment between style and matrix set. Each {name}
            // placeholder is filled from the pathParams entry with the same key, so any key added
            // below must match its placeholder exactly.
            var path = "/services/project/{projectId}/{name}/{ogcVersion}/{layerName}/{style}/{time}/{matrixSet}/{matrix}/{row}/{col}.{ext}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // The headers start as a copy of the default headers, so adding Accept below changes
            // only this request. If the defaults already hold an "Accept" key, the Add below
            // throws ArgumentException on the duplicate key.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
			var formParams = new Dictionary<string, string>();
            var fileParams = new Dictionary<string, FileParameter>();
            Object postBody = null;

            // to determine the Content-Type header
            String[] httpContentTypes = new String[] {"text/plain","application/x-www-form-urlencoded"};
            // The content type is chosen from the two listed types even though a GET sends no body
            // (postBody stays null).
            String httpContentType = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

            // to determine the Accept header
            String[] httpHeaderAccepts = new String[] {"image/png", "image/jpg"};
            // The server answers with a tile image, not JSON, so only image types are offered.
            // When the selector returns null, no Accept header is sent and the server picks the
            // format.
            String httpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
            if (httpHeaderAccept != null)
                headerParams.Add("Accept", httpHeaderAccept);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            // Every argument was checked for null above, so each of these guards passes and every
            // placeholder in the path gets a value. Dictionary.Add would throw if a key repeated,
            // so each name appears once.
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) pathParams.Add("ogcVersion", Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) pathParams.Add("layerName", Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) pathParams.Add("style", Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (time != null) pathParams.Add("time", Configuration.ApiClient.ParameterToString(time)); // path parameter
            if (matrixSet != null) pathParams.Add("matrixSet", Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            // The zoom level, row and column are nullable ints turned into text. For example,
            // matrix 5, row 12 and col 7 fill ".../5/12/7.png" when ext is "png".
            if (matrix != null) pathParams.Add("matrix", Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) pathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) pathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter
            if (ext != null) pathParams.Add("ext", Configuration.ApiClient.ParameterToString(ext)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            // The status enum is cast to its numeric code, for example NotFound becomes 404. The
            // cast is kept whether the call succeeded or not.
            int statusCode = (int) response.StatusCode;

            // ExceptionFactory is the only place an HTTP error status becomes an exception. With
            // no factory set, a 4xx or 5xx response is returned like a success.
            if (ExceptionFactory != null)
            {
                // The operation name passed here lets the factory tell which call failed, so it
                // must stay the _0 name.
                Exception exception = ExceptionFactory("ServiceOgcWmtsMapTileGet_0", response);

                if (exception != null)
                {
                    throw exception;
                }
            }

            // Only the status and headers are returned and the data is null, so the tile image
            // body is not handed back. ToDictionary throws if the response repeats a header name.
            return new Ixvetia.WebOffice.Rest.Client.ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
		}

        /// <summary>
        /// OGC WMTS tile service for (base) layer
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project unique identifier</param>
        /// <param name="name">Layer (or base layer) name</param>
        /// <param name="ogcVersion">OGC WMTS protocol version to use</param>
        /// <param name="layerName">Layer name on the service</param>
        /// <param name="style">Style used when rendering</param>
        /// <param name="matrixSet">Identifier of the matrix set to use</param>
        /// <param name="matrix">Zoom level</param>
        /// <param name="row">Row index on the tile pyramid at this zoom level</param>
        /// <param name="col">Column index on the tile pyramid at this zoom level</param>
        /// <param name="ext">Format extension to match OGC WMTS RESTful template</param>
        public void ServiceOgcWmtsMapTileGet_1 (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col, string ext)
        {
             // The response is discarded, but missing-parameter and factory exceptions still reach
             // the caller because nothing catches them.
             ServiceOgcWmtsMapTileGet_1WithHttpInfo(projectId, name, ogcVersion, layerName, style, matrixSet, matrix, row, col, ext);
        }

        /// <summary>
        /// OGC WMTS tile service for (base) layer
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project unique identifier</param>
        /// <param name="name">Layer (or base layer) name</param>
        /// <param name="ogcVersion">OGC WMTS protocol version to use</param>
        /// <param name="layerName">Layer name on the service</param>
        /// <param name="style">Style used when rendering</param>
        /// <param name="matrixSet">Identifier of the matrix set to use</param>
        /// <param name="matrix">Zoom level</param>
        /// <param name="row">Row index on the tile pyramid at this zoom level</param>
        /// <param name="col">Column index on the tile pyramid at this zoom level</param>
        /// <param name="ext">Format extension to match OGC WMTS RESTful template</param>
        /// <returns>ApiResponse of Object(void)</returns>
        public Ixvetia.WebOffice.Rest.Client.ApiResponse<Object> ServiceOgcWmtsMapTileGet_1WithHttpInfo (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col, string ext)
		{
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'ext' is set
            if (ext == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ext' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");

            // The user route for _1 has no {time} segment, so no time value is collected or sent;
            // its segment order otherwise matches the timed routes.
            var path = "/services/user/{projectId}/{name}/{ogcVersion}/{layerName}/{style}/{matrixSet}/{matrix}/{row}/{col}.{ext}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // The headers are a per-request copy of the defaults. A default "Accept" entry makes
            // the later Add throw, because Dictionary.Add rejects duplicate keys.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
			var formParams = new Dictionary<string, string>();
            var fileParams = new Dictionary<string, FileParameter>();
            Object postBody = null;

            // to determine the Content-Type header
            String[] httpContentTypes = new String[] {"text/plain","application/x-www-form-urlencoded"};
            String httpContentType = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

            // to determine the Accept header
            String[] httpHeaderAccepts = new String[] {"image/png", "image/jpg"};
            // Only PNG and JPG tiles are accepted. A null selection leaves the Accept header off
            // entirely.
            String httpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
            if (httpHeaderAccept != null)
                headerParams.Add("Accept", httpHeaderAccept);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            // The null checks above guarantee each placeholder of the user route gets an entry.
            // Keys must match the placeholder names one to one.
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) pathParams.Add("ogcVersion", Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) pathParams.Add("layerName", Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) pathParams.Add("style", Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (matrixSet != null) pathParams.Add("matrixSet", Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            // The tile indices go into the path as text. For example, matrix 3, row 2 and col 1
            // with ext "jpg" end the path in "/3/2/1.jpg".
            if (matrix != null) pathParams.Add("matrix", Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) pathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) pathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter
            if (ext != null) pathParams.Add("ext", Configuration.ApiClient.ParameterToString(ext)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            // The numeric status is taken from the enum, for example 200 for OK, and is returned
            // to the caller unless the factory throws first.
            int statusCode = (int) response.StatusCode;

            // With no ExceptionFactory, error statuses are not raised and come back in the
            // returned ApiResponse.
            if (ExceptionFactory != null)
            {
                // The name identifies the _1 operation to the factory, and the sync and async
                // forms share it.
                Exception exception = ExceptionFactory("ServiceOgcWmtsMapTileGet_1", response);
                if (exception != null) throw exception;
            }

            // The data is always null here. Headers are keyed by name, and a repeated header name
            // makes ToDictionary throw.
            return new Ixvetia.WebOffice.Rest.Client.ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
		}
        /// <summary>
        /// OGC WMTS tile service for (base) layer
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project unique identifier</param>
        /// <param name="name">Layer (or base layer) name</param>
        /// <param name="ogcVersion">OGC WMTS protocol version to use</param>
        /// <param name="layerName">Layer name on the service</param>
        /// <param name="style">Style used when rendering</param>
        /// <param name="matrixSet">Identifier of the matrix set to use</param>
        /// <param name="matrix">Zoom level</param>
        /// <param name="row">Row index on the tile pyramid at this zoom level</param>
        /// <param name="col">Column index on the tile pyramid at this zoom level</param>
        /// <param name="ext">Format extension to match OGC WMTS RESTful template</param>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task ServiceOgcWmtsMapTileGet_1Async (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col, string ext)
        {
             // Awaiting here makes any validation or factory exception fault the returned task
             // instead of being lost.
             await ServiceOgcWmtsMapTileGet_1AsyncWithHttpInfo(projectId, name, ogcVersion, layerName, style, matrixSet, matrix, row, col, ext);

        }

        /// <summary>
        /// OGC WMTS tile service for (base) layer
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project unique identifier</param>
        /// <param name="name">Layer (or base layer) name</param>
        /// <param name="ogcVersion">OGC WMTS protocol version to use</param>
        /// <param name="layerName">Layer name on the service</param>
        /// <param name="style">Style used when rendering</param>
        /// <param name="matrixSet">Identifier of the matrix set to use</param>
        /// <param name="matrix">Zoom level</param>
        /// <param name="row">Row index on the tile pyramid at this zoom level</param>
        /// <param name="col">Column index on the tile pyramid at this zoom level</param>
        /// <param name="ext">Format extension to match OGC WMTS RESTful template</param>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<Ixvetia.WebOffice.Rest.Client.ApiResponse<Object>> ServiceOgcWmtsMapTileGet_1AsyncWithHttpInfo (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col, string ext)
		{
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");
            // verify the required parameter 'ext' is set
            if (ext == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ext' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_1");

            // This must stay identical to the path in ServiceOgcWmtsMapTileGet_1WithHttpInfo, so
            // that the async and sync calls reach the same route for the same arguments.
            var path = "/services/user/{projectId}/{name}/{ogcVersion}/{layerName}/{style}/{matrixSet}/{matrix}/{row}/{col}.{ext}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // The headers are a per-request copy of the defaults. A default "Accept" entry makes
            // the later Add throw on the duplicate key.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
			var formParams = new Dictionary<string, string>();
            var fileParams = new Dictionary<string, FileParameter>();
            Object postBody = null;

            // to determine the Content-Type header
            String[] httpContentTypes = new String[] {"text/plain","application/x-www-form-urlencoded"};
            String httpContentType = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

            // to determine the Accept header
            String[] httpHeaderAccepts = new String[] {"image/png", "image/jpg"};
            // Only PNG and JPG tiles are accepted. A null selection leaves the Accept header off
            // entirely.
            String httpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
            if (httpHeaderAccept != null)
                headerParams.Add("Accept", httpHeaderAccept);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            // The null checks above guarantee each placeholder of the user route gets an entry.
            // Keys must match the placeholder names one to one.
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) pathParams.Add("ogcVersion", Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) pathParams.Add("layerName", Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) pathParams.Add("style", Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (matrixSet != null) pathParams.Add("matrixSet", Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            if (matrix != null) pathParams.Add("matrix", Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) pathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) pathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter
            if (ext != null) pathParams.Add("ext", Configuration.ApiClient.ParameterToString(ext)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            // The numeric status is taken from the enum, for example 500 for InternalServerError.
            int statusCode = (int) response.StatusCode;

            // With no ExceptionFactory, error statuses are not raised and come back in the
            // returned ApiResponse.
            if (ExceptionFactory != null)
            {
                // The async form reports the same operation name as the sync form so that a
                // factory handles both alike.
                Exception exception = ExceptionFactory("ServiceOgcWmtsMapTileGet_1", response);
                if (exception != null) throw exception;
            }

            // The data is always null here. A repeated header name makes ToDictionary throw.
            return new Ixvetia.WebOffice.Rest.Client.ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
		}

        /// <summary>
        /// OGC WMTS tile service for (base) layer
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project unique identifier</param>
        /// <param name="name">Layer (or base layer) name</param>
        /// <param name="ogcVersion">OGC WMTS protocol version to use</param>
        /// <param name="layerName">Layer name on the service</param>
        /// <param name="style">Style used when rendering</param>
        /// <param name="time">Layer instance associated with a specific time</param>
        /// <param name="matrixSet">Identifier of the matrix set to use</param>
        /// <param name="matrix">Zoom level</param>
        /// <param name="row">Row index on the tile pyramid at this zoom level</param>
        /// <param name="col">Column index on the tile pyramid at this zoom level</param>
        /// <param name="ext">Format extension to match OGC WMTS RESTful template</param>
        public void ServiceOgcWmtsMapTileGet_2 (string projectId, string name, string ogcVersion, string layerName, string style, string time, string matrixSet, int? matrix, int? row, int? col, string ext)
        {
             ServiceOgcWmtsMapTileGet_2WithHttpInfo(projectId, name, ogcVersion, layerName, style, time, matrixSet, matrix, row, col, ext);
        }

        /// <summary>
        /// OGC WMTS tile service for (base) layer
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project unique identifier</param>
        /// <param name="name">Layer (or base layer) name</param>
        /// <param name="ogcVersion">OGC WMTS protocol version to use</param>
        /// <param name="layerName">Layer name on the service</param>
        /// <param name="style">Style used when rendering</param>
        /// <param name="time">Layer instance associated with a specific time</param>
        /// <param name="matrixSet">Identifier of the matrix set to use</param>
        /// <param name="matrix">Zoom level</param>
        /// <param name="row">Row index on the tile pyramid at this zoom level</param>
        /// <param name="col">Column index on the tile pyramid at this zoom level</param>
        /// <param name="ext">Format extension to match OGC WMTS RESTful template</param>
        /// <returns>ApiResponse of Object(void)</returns>
        public Ixvetia.WebOffice.Rest.Client.ApiResponse<Object> ServiceOgcWmtsMapTileGet_2WithHttpInfo (string projectId, string name, string ogcVersion, string layerName, string style, string time, string matrixSet, int? matrix, int? row, int? col, string ext)
		{
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");
            // verify the required parameter 'time' is set
            if (time == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'time' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");
            // verify the required parameter 'ext' is set
            if (ext == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ext' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2");

            // This is the user route with a time segment. It differs from the project route only
            // in the "/services/user" prefix, so the same arguments give two different tiles.
            var path = "/services/user/{projectId}/{name}/{ogcVersion}/{layerName}/{style}/{time}/{matrixSet}/{matrix}/{row}/{col}.{ext}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // The headers are a per-request copy of the defaults. A default "Accept" entry makes
            // the later Add throw on the duplicate key.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
			var formParams = new Dictionary<string, string>();
            var fileParams = new Dictionary<string, FileParameter>();
            Object postBody = null;

            // to determine the Content-Type header
            String[] httpContentTypes = new String[] {"text/plain","application/x-www-form-urlencoded"};
            String httpContentType = Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

            // to determine the Accept header
            String[] httpHeaderAccepts = new String[] {"image/png", "image/jpg"};
            // Only PNG and JPG tiles are accepted. A null selection leaves the Accept header off
            // entirely.
            String httpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
            if (httpHeaderAccept != null)
                headerParams.Add("Accept", httpHeaderAccept);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            // The time value is added here because this route has a {time} segment. The null
            // checks above mean every placeholder is filled.
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) pathParams.Add("ogcVersion", Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) pathParams.Add("layerName", Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) pathParams.Add("style", Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (time != null) pathParams.Add("time", Configuration.ApiClient.ParameterToString(time)); // path parameter
            if (matrixSet != null) pathParams.Add("matrixSet", Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            if (matrix != null) pathParams.Add("matrix", Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) pathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) pathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter
            if (ext != null) pathParams.Add("ext", Configuration.ApiClient.ParameterToString(ext)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            // The numeric status is taken from the enum before error mapping.
            int statusCode = (int) response.StatusCode;

            // With no ExceptionFactory, error statuses are not raised and come back in the
            // returned ApiResponse.
            if (ExceptionFactory != null)
            {
                // The name identifies the _2 operation to the factory.
                Exception exception = ExceptionFactory("ServiceOgcWmtsMapTileGet_2", response);
                if (exception != null) throw exception;
            }

            // The data is always null here. A repeated header name makes ToDictionary throw.
            return new Ixvetia.WebOffice.Rest.Client.ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
		}
        /// <summary>
        /// OGC WMTS tile service for (base) layer
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId">Project unique identifier</param>
        /// <param name="name">Layer (or base layer) name</param>
        /// <param name="ogcVersion">OGC WMTS protocol version to use</param>
        /// <param name="layerName">Layer name on the service</param>
        /// <param name="style">Style used when rendering</param>
        /// <param name="time">Layer instance associated with a specific time</param>
        /// <param name="matrixSet">Identifier of the matrix set to use</param>
        /// <param name="matrix">Zoom level</param>
        /// <param name="row">Row index on the tile pyramid at this zoom level</param>
        /// <param name="col">Column index on the tile pyramid at this zoom level</param>
        /// <param name="ext">Format extension to match OGC WMTS RESTful template</param>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task ServiceOgcWmtsMapTileGet_2Async (string projectId, string name, string ogcVersion, string layerName, string style, string time, string matrixSet, int? matrix, int? row, int? col, string ext)
        {
             // The result is dropped after awaiting. Exceptions still surface through the returned
             // task.
             await ServiceOgcWmtsMapTileGet_2AsyncWithHttpInfo(projectId, name, ogcVersion, layerName, style, time, matrixSet, matrix, row, col, ext);

        }

    }
}
