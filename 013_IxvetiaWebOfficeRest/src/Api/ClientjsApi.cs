using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.WebOffice.Rest.Api
{
    public partial class ClientjsApi : IClientjsApi, IApiAccessor
    {
        /// 
        /// Get WMTS tileset.
        /// 
        /// <br />  code | description <br />  \"200\" | tile found <br />  \"404\" | tile not found <br />  \"500\" | application exception <br /> 
        /// ID of project which is the logged in user assigned to. For user (non project) archives the UUID of the project is required (select * from archive where name like \'&lt;archive_name&gt;\').
        /// Name of project.
        /// OGC WMTS version. 1.0.0 supported.
        /// URL request parameter &#39;layer&#39;. Name of WMTS layer.
        /// URL request parameter &#39;layer&#39;. Renderstyle for WMTS layer.
        /// URL request parameter &#39;tilematrixset&#39;. Name of WMTS matrix set.
        /// URL request parameter &#39;tilematrix&#39;. Value of url path parameter {matrix}.
        /// URL request parameter &#39;tilerow&#39;. Value of url path parameter {row}.
        /// URL request parameter &#39;tilecol&#39;. Value of url path parameter {col}.
        /// Thrown when fails to make API call
        /// Task of ApiResponse (void)
        public async System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriMapTileWmtsOpGetAsyncWithHttpInfo (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet");
            // Because this method is async, a missing-parameter ApiException from the checks above
            // reaches the caller through the returned Task, not at the call itself. No request is
            // sent in that case. The brace names must match the pathParams keys added below.
            // Example: projectId "p1", name "base", ogcVersion "1.0.0", layerName "roads", style
            // "default", matrixSet "grid", matrix 3, row 5, col 7 give
            // /services/project/p1/base/tile/1.0.0/roads/default/grid/3/5/7.
            var path_ = "/services/project/{projectId}/{name}/tile/{ogcVersion}/{layerName}/{style}/{matrixSet}/{matrix}/{row}/{col}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // Copies DefaultHeader, so the Accept added below stays on this request and the shared
            // configuration is left unchanged. Add throws if DefaultHeader already holds an
            // "Accept" key.
            var headerParams = new Dictionary<String, String>((this.Configuration.DefaultHeader));
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;


            // to determine the Content-Type header
            String[] httpContentTypes = new String[] {
                "text/plain", "application/x-www-form-urlencoded"
            };
            // postBody stays null for this GET, so the chosen Content-Type never describes a
            // payload.
            String httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

            // to determine the Accept header
            String[] httpHeaderAccepts = new String[] {
                "image/png", "image/jpg"
            };
            // Only image types are offered, because a found tile comes back as a picture, not as
            // JSON.
            String httpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
            // When SelectHeaderAccept returns null, the request goes out with no Accept header at
            // all.
            if (httpHeaderAccept != null)
                headerParams.Add("Accept", httpHeaderAccept);

            // set "format" to json by default
            pathParams.Add("format", "json");
            // Every value is non-null after the checks above, so each guard passes and every
            // placeholder in path_ gets a value. ParameterToString turns the values into the text
            // placed in the path.
            if (projectId != null) pathParams.Add("projectId", this.Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", this.Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) pathParams.Add("ogcVersion", this.Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) pathParams.Add("layerName", this.Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) pathParams.Add("style", this.Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (matrixSet != null) pathParams.Add("matrixSet", this.Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            // matrix, row and col are the WMTS tile matrix, tile row and tile column. No range
            // check is made here, so a negative or too-large row or col is sent as given and left
            // to the server to answer.
            if (matrix != null) pathParams.Add("matrix", this.Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) pathParams.Add("row", this.Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) pathParams.Add("col", this.Configuration.ApiClient.ParameterToString(col)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path_,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            // Casts HttpStatusCode to its number, so NotFound becomes 404, which the doc lists as
            // tile not found.
            int statusCode = (int) response.StatusCode;
            
            // Without an ExceptionFactory, no status counts as a failure here. A 404 or 500 then
            // comes back as an ordinary ApiResponse, and the caller must check StatusCode.
            if (ExceptionFactory != null)
            {
                // The name passed is the base operation name, without "Async", so the factory sees
                // the same name for the blocking and awaited forms.
                Exception exception = ExceptionFactory("ServiceEsriMapTileWmtsOpGet", response);
                // Throwing skips the return below, so status and headers of a failing response
                // reach the caller only through the exception.
                if (exception != null) throw exception;
            }

            // Data is always null: the tile image body is not returned, only the status and the
            // headers. ToDictionary throws if two response headers share a name, because the keys
            // must be unique.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
            
        }

        /// 
        /// Get WMTS tileset.
        /// 
        /// <br />  code | description <br />  \"200\" | tile found <br />  \"404\" | tile not found <br />  \"500\" | application exception <br /> 
        /// ID of project which is the logged in user assigned to. For user (non project) archives the UUID of the project is required (select * from archive where name like \'&lt;archive_name&gt;\').
        /// Name of archive subfolder.
        /// Name of project.
        /// OGC WMTS version. 1.0.0 supported.
        /// URL request parameter &#39;layer&#39;. Name of WMTS layer.
        /// URL request parameter &#39;layer&#39;. Renderstyle for WMTS layer.
        /// URL request parameter &#39;tilematrixset&#39;. Name of WMTS matrix set.
        /// URL request parameter &#39;tilematrix&#39;. Value of url path parameter {matrix}.
        /// URL request parameter &#39;tilerow&#39;. Value of url path parameter {row}.
        /// URL request parameter &#39;tilecol&#39;. Value of url path parameter {col}.
        /// Thrown when fails to make API call
        public void ServiceEsriMapTileWmtsOpGet_0 (string projectId, string subfolder, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
             // Discards the ApiResponse. Success shows only as the absence of an exception, and
             // with no ExceptionFactory even a 404 or 500 returns normally.
             ServiceEsriMapTileWmtsOpGet_0WithHttpInfo(projectId, subfolder, name, ogcVersion, layerName, style, matrixSet, matrix, row, col);
        }

        /// 
        /// Get WMTS tileset.
        /// 
        /// <br />  code | description <br />  \"200\" | tile found <br />  \"404\" | tile not found <br />  \"500\" | application exception <br /> 
        /// ID of project which is the logged in user assigned to. For user (non project) archives the UUID of the project is required (select * from archive where name like \'&lt;archive_name&gt;\').
        /// Name of archive subfolder.
        /// Name of project.
        /// OGC WMTS version. 1.0.0 supported.
        /// URL request parameter &#39;layer&#39;. Name of WMTS layer.
        /// URL request parameter &#39;layer&#39;. Renderstyle for WMTS layer.
        /// URL request parameter &#39;tilematrixset&#39;. Name of WMTS matrix set.
        /// URL request parameter &#39;tilematrix&#39;. Value of url path parameter {matrix}.
        /// URL request parameter &#39;tilerow&#39;. Value of url path parameter {row}.
        /// URL request parameter &#39;tilecol&#39;. Value of url path parameter {col}.
        /// Thrown when fails to make API call
        /// ApiResponse of Object(void)
        public Ixvetia.WebOffice.Rest.Client.ApiResponse<Object> ServiceEsriMapTileWmtsOpGet_0WithHttpInfo (string projectId, string subfolder, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'subfolder' is set
            if (subfolder == null)
                throw new ApiException(400, "Missing required parameter 'subfolder' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // subfolder sits between projectId and name. With the values from the project example
            // plus subfolder "maps", the path becomes
            // /services/project/p1/maps/base/tile/1.0.0/roads/default/grid/3/5/7.
            var path_ = "/services/project/{projectId}/{subfolder}/{name}/tile/{ogcVersion}/{layerName}/{style}/{matrixSet}/{matrix}/{row}/{col}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // A per-request copy of DefaultHeader. Adding Accept to it throws if DefaultHeader
            // already holds that key.
            var headerParams = new Dictionary<String, String>((this.Configuration.DefaultHeader));
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;


            // to determine the Content-Type header
            String[] httpContentTypes = new String[] {
                "text/plain", "application/x-www-form-urlencoded"
            };
            // postBody is null, so this Content-Type accompanies a GET with no body.
            String httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

            // to determine the Accept header
            String[] httpHeaderAccepts = new String[] {
                "image/png", "image/jpg"
            };
            // Tile requests accept PNG or JPEG images only.
            String httpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
            // A null selection leaves the request without an Accept header.
            if (httpHeaderAccept != null)
                headerParams.Add("Accept", httpHeaderAccept);

            // set "format" to json by default
            pathParams.Add("format", "json");
            // The checks above have already rejected null, so every guard in this block passes.
            if (projectId != null) pathParams.Add("projectId", this.Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            // The key must read "subfolder" to fill the {subfolder} slot. Leaving it out would
            // leave that placeholder unfilled in path_.
            if (subfolder != null) pathParams.Add("subfolder", this.Configuration.ApiClient.ParameterToString(subfolder)); // path parameter
            if (name != null) pathParams.Add("name", this.Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) pathParams.Add("ogcVersion", this.Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) pathParams.Add("layerName", this.Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) pathParams.Add("style", this.Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (matrixSet != null) pathParams.Add("matrixSet", this.Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            // matrix, row and col are passed through ParameterToString unchecked. Their valid
            // range is decided by the server.
            if (matrix != null) pathParams.Add("matrix", this.Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) pathParams.Add("row", this.Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) pathParams.Add("col", this.Configuration.ApiClient.ParameterToString(col)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path_,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            // Reached only after the blocking CallApi returns, so the calling thread waits for the
            // whole round trip.
            int statusCode = (int) response.StatusCode;
            
            // With no factory set, every status, 404 and 500 included, returns normally below.
            if (ExceptionFactory != null)
            {
                // The operation name lets the factory tell this subfolder route apart from the
                // other tile routes.
                Exception exception = ExceptionFactory("ServiceEsriMapTileWmtsOpGet_0", response);
                // A thrown exception means the ApiResponse below is never built for this call.
                if (exception != null) throw exception;
            }

            // Data is always null, so only the status and headers reach the caller. Duplicate
            // header names make ToDictionary throw.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
        }

        /// 
        /// Get WMTS tileset.
        /// 
        /// <br />  code | description <br />  \"200\" | tile found <br />  \"404\" | tile not found <br />  \"500\" | application exception <br /> 
        /// ID of project which is the logged in user assigned to. For user (non project) archives the UUID of the project is required (select * from archive where name like \'&lt;archive_name&gt;\').
        /// Name of archive subfolder.
        /// Name of project.
        /// OGC WMTS version. 1.0.0 supported.
        /// URL request parameter &#39;layer&#39;. Name of WMTS layer.
        /// URL request parameter &#39;layer&#39;. Renderstyle for WMTS layer.
        /// URL request parameter &#39;tilematrixset&#39;. Name of WMTS matrix set.
        /// URL request parameter &#39;tilematrix&#39;. Value of url path parameter {matrix}.
        /// URL request parameter &#39;tilerow&#39;. Value of url path parameter {row}.
        /// URL request parameter &#39;tilecol&#39;. Value of url path parameter {col}.
        /// Thrown when fails to make API call
        /// Task of void
        public async System.Threading.Tasks.Task ServiceEsriMapTileWmtsOpGet_0Async (string projectId, string subfolder, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
             // Awaiting here lets exceptions from the checks and from ExceptionFactory surface to
             // the caller. The ApiResponse itself is discarded.
             await ServiceEsriMapTileWmtsOpGet_0AsyncWithHttpInfo(projectId, subfolder, name, ogcVersion, layerName, style, matrixSet, matrix, row, col);

        }

        /// 
        /// Get WMTS tileset.
        /// 
        /// <br />  code | description <br />  \"200\" | tile found <br />  \"404\" | tile not found <br />  \"500\" | application exception <br /> 
        /// ID of project which is the logged in user assigned to. For user (non project) archives the UUID of the project is required (select * from archive where name like \'&lt;archive_name&gt;\').
        /// Name of archive subfolder.
        /// Name of project.
        /// OGC WMTS version. 1.0.0 supported.
        /// URL request parameter &#39;layer&#39;. Name of WMTS layer.
        /// URL request parameter &#39;layer&#39;. Renderstyle for WMTS layer.
        /// URL request parameter &#39;tilematrixset&#39;. Name of WMTS matrix set.
        /// URL request parameter &#39;tilematrix&#39;. Value of url path parameter {matrix}.
        /// URL request parameter &#39;tilerow&#39;. Value of url path parameter {row}.
        /// URL request parameter &#39;tilecol&#39;. Value of url path parameter {col}.
        /// Thrown when fails to make API call
        /// Task of ApiResponse (void)
        public async System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriMapTileWmtsOpGet_0AsyncWithHttpInfo (string projectId, string subfolder, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'subfolder' is set
            if (subfolder == null)
                throw new ApiException(400, "Missing required parameter 'subfolder' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // Same subfolder route as the blocking form. Missing-parameter errors thrown above
            // travel in the returned Task, and no request is made for them.
            var path_ = "/services/project/{projectId}/{subfolder}/{name}/tile/{ogcVersion}/{layerName}/{style}/{matrixSet}/{matrix}/{row}/{col}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // The copy keeps the Accept header off the shared DefaultHeader. Add throws if
            // "Accept" is already present.
            var headerParams = new Dictionary<String, String>((this.Configuration.DefaultHeader));
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;


            // to determine the Content-Type header
            String[] httpContentTypes = new String[] {
                "text/plain", "application/x-www-form-urlencoded"
            };
            // The body is null for this GET.
            String httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

            // to determine the Accept header
            String[] httpHeaderAccepts = new String[] {
                "image/png", "image/jpg"
            };
            // PNG and JPEG are the only types offered for the tile.
            String httpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
            // Without a selected type, no Accept header is sent.
            if (httpHeaderAccept != null)
                headerParams.Add("Accept", httpHeaderAccept);

            // set "format" to json by default
            pathParams.Add("format", "json");
            // Guards always pass after the null checks, so all ten placeholders in path_ are
            // filled.
            if (projectId != null) pathParams.Add("projectId", this.Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            // The key "subfolder" must match the {subfolder} brace in path_ exactly.
            if (subfolder != null) pathParams.Add("subfolder", this.Configuration.ApiClient.ParameterToString(subfolder)); // path parameter
            if (name != null) pathParams.Add("name", this.Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) pathParams.Add("ogcVersion", this.Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) pathParams.Add("layerName", this.Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) pathParams.Add("style", this.Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (matrixSet != null) pathParams.Add("matrixSet", this.Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            // No range check is made here. Out-of-range tile indexes are sent as given.
            if (matrix != null) pathParams.Add("matrix", this.Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) pathParams.Add("row", this.Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) pathParams.Add("col", this.Configuration.ApiClient.ParameterToString(col)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path_,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            // The numeric status, for example 200 for a found tile or 404 for a missing one.
            int statusCode = (int) response.StatusCode;
            
            // Only a configured factory can turn a 404 or 500 into an exception. Otherwise, the
            // caller reads StatusCode.
            if (ExceptionFactory != null)
            {
                // Same name as the blocking subfolder form, so the factory treats both alike.
                Exception exception = ExceptionFactory("ServiceEsriMapTileWmtsOpGet_0", response);
                if (exception != null) throw exception;
            }

            // Data stays null, and the tile body is not handed back. ToDictionary throws on a
            // repeated header name.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
            
        }

        /// 
        /// Get WMTS tileset.
        /// 
        /// <br />  code | description <br />  \"200\" | tile found <br />  \"404\" | tile not found <br />  \"500\" | application exception <br /> 
        /// ID of project which is the logged in user assigned to. For user (non project) archives the UUID of the project is required (select * from archive where name like \'&lt;archive_name&gt;\').
        /// Name of project.
        /// OGC WMTS version. 1.0.0 supported.
        /// URL request parameter &#39;layer&#39;. Name of WMTS layer.
        /// URL request parameter &#39;layer&#39;. Renderstyle for WMTS layer.
        /// URL request parameter &#39;tilematrixset&#39;. Name of WMTS matrix set.
        /// URL request parameter &#39;tilematrix&#39;. Value of url path parameter {matrix}.
        /// URL request parameter &#39;tilerow&#39;. Value of url path parameter {row}.
        /// URL request parameter &#39;tilecol&#39;. Value of url path parameter {col}.
        /// Thrown when fails to make API call
        /// Task of void
        public async System.Threading.Tasks.Task ServiceEsriMapTileWmtsOpGet_1Async (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
             // Awaits the user-archive route and discards its ApiResponse, so failures show only
             // as exceptions.
             await ServiceEsriMapTileWmtsOpGet_1AsyncWithHttpInfo(projectId, name, ogcVersion, layerName, style, matrixSet, matrix, row, col);

        }

        /// 
        /// Get WMTS tileset.
        /// 
        /// <br />  code | description <br />  \"200\" | tile found <br />  \"404\" | tile not found <br />  \"500\" | application exception <br /> 
        /// ID of project which is the logged in user assigned to. For user (non project) archives the UUID of the project is required (select * from archive where name like \'&lt;archive_name&gt;\').
        /// Name of project.
        /// OGC WMTS version. 1.0.0 supported.
        /// URL request parameter &#39;layer&#39;. Name of WMTS layer.
        /// URL request parameter &#39;layer&#39;. Renderstyle for WMTS layer.
        /// URL request parameter &#39;tilematrixset&#39;. Name of WMTS matrix set.
        /// URL request parameter &#39;tilematrix&#39;. Value of url path parameter {matrix}.
        /// URL request parameter &#39;tilerow&#39;. Value of url path parameter {row}.
        /// URL request parameter &#39;tilecol&#39;. Value of url path parameter {col}.
        /// Thrown when fails to make API call
        /// Task of ApiResponse (void)
        public async System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriMapTileWmtsOpGet_1AsyncWithHttpInfo (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // The /services/user/ route serves user (non-project) archives. The doc asks for the
            // project UUID in projectId even here. Slot order matches the project route:
            // /services/user/p1/base/tile/1.0.0/roads/default/grid/3/5/7 for the example values.
            var path_ = "/services/user/{projectId}/{name}/tile/{ogcVersion}/{layerName}/{style}/{matrixSet}/{matrix}/{row}/{col}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // A per-request copy of DefaultHeader, so Accept is not added to the shared defaults.
            // Add throws if "Accept" is already there.
            var headerParams = new Dictionary<String, String>((this.Configuration.DefaultHeader));
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;


            // to determine the Content-Type header
            String[] httpContentTypes = new String[] {
                "text/plain", "application/x-www-form-urlencoded"
            };
            // With postBody null, no payload goes with this Content-Type.
            String httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

            // to determine the Accept header
            String[] httpHeaderAccepts = new String[] {
                "image/png", "image/jpg"
            };
            // Only image types are requested for the tile.
            String httpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
            // A null selection sends the request without an Accept header.
            if (httpHeaderAccept != null)
                headerParams.Add("Accept", httpHeaderAccept);

            // set "format" to json by default
            pathParams.Add("format", "json");
            // The null checks above make every guard here pass.
            if (projectId != null) pathParams.Add("projectId", this.Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", this.Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) pathParams.Add("ogcVersion", this.Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) pathParams.Add("layerName", this.Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) pathParams.Add("style", this.Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (matrixSet != null) pathParams.Add("matrixSet", this.Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            // Tile indexes go out unchecked. The server decides whether they exist.
            if (matrix != null) pathParams.Add("matrix", this.Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) pathParams.Add("row", this.Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) pathParams.Add("col", this.Configuration.ApiClient.ParameterToString(col)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path_,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            // The cast yields the plain code, for example 404 when the tile is not found.
            int statusCode = (int) response.StatusCode;
            
            // Without a factory, error statuses are returned, not thrown.
            if (ExceptionFactory != null)
            {
                // This user-archive name keeps the factory from confusing this route with the
                // project routes.
                Exception exception = ExceptionFactory("ServiceEsriMapTileWmtsOpGet_1", response);
                // The throw skips the return, so headers of a failed call are seen only through
                // the exception.
                if (exception != null) throw exception;
            }

            // Data is always null, so only status and headers are returned. A repeated header name
            // makes ToDictionary throw.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
            
        }

        /// 
        /// Get WMTS tileset.
        /// 
        /// <br />  code | description <br />  \"200\" | tile found <br />  \"404\" | tile not found <br />  \"500\" | application exception <br /> 
        /// ID of project which is the logged in user assigned to. For user (non project) archives the UUID of the project is required (select * from archive where name like \'&lt;archive_name&gt;\').
        /// Name of project.
        /// OGC WMTS version. 1.0.0 supported.
        /// URL request parameter &#39;layer&#39;. Name of WMTS layer.
        /// URL request parameter &#39;layer&#39;. Renderstyle for WMTS layer.
        /// URL request parameter &#39;tilematrixset&#39;. Name of WMTS matrix set.
        /// URL request parameter &#39;tilematrix&#39;. Value of url path parameter {matrix}.
        /// URL request parameter &#39;tilerow&#39;. Value of url path parameter {row}.
        /// URL request parameter &#39;tilecol&#39;. Value of url path parameter {col}.
        /// Thrown when fails to make API call
        public void ServiceEsriMapTileWmtsOpGet_1 (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
             // Discards the result. With no ExceptionFactory, even a 404 returns silently.
             ServiceEsriMapTileWmtsOpGet_1WithHttpInfo(projectId, name, ogcVersion, layerName, style, matrixSet, matrix, row, col);
        }

        /// 
        /// Get WMTS tileset.
        /// 
        /// <br />  code | description <br />  \"200\" | tile found <br />  \"404\" | tile not found <br />  \"500\" | application exception <br /> 
        /// ID of project which is the logged in user assigned to. For user (non project) archives the UUID of the project is required (select * from archive where name like \'&lt;archive_name&gt;\').
        /// Name of project.
        /// OGC WMTS version. 1.0.0 supported.
        /// URL request parameter &#39;layer&#39;. Name of WMTS layer.
        /// URL request parameter &#39;layer&#39;. Renderstyle for WMTS layer.
        /// URL request parameter &#39;tilematrixset&#39;. Name of WMTS matrix set.
        /// URL request parameter &#39;tilematrix&#39;. Value of url path parameter {matrix}.
        /// URL request parameter &#39;tilerow&#39;. Value of url path parameter {row}.
        /// URL request parameter &#39;tilecol&#39;. Value of url path parameter {col}.
        /// Thrown when fails to make API call
        /// ApiResponse of Object(void)
        public Ixvetia.WebOffice.Rest.Client.ApiResponse<Object> ServiceEsriMapTileWmtsOpGet_1WithHttpInfo (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // Same user route as the awaited form, sent through the blocking client instead.
            var path_ = "/services/user/{projectId}/{name}/tile/{ogcVersion}/{layerName}/{style}/{matrixSet}/{matrix}/{row}/{col}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // The copy keeps this request's Accept header out of the configuration. A pre-set
            // "Accept" key makes Add throw.
            var headerParams = new Dictionary<String, String>((this.Configuration.DefaultHeader));
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;


            // to determine the Content-Type header
            String[] httpContentTypes = new String[] {
                "text/plain", "application/x-www-form-urlencoded"
            };
            // The body is null, so the Content-Type covers no payload.
            String httpContentType = this.Configuration.ApiClient.SelectHeaderContentType(httpContentTypes);

            // to determine the Accept header
            String[] httpHeaderAccepts = new String[] {
                "image/png", "image/jpg"
            };
            // Tile responses are images, hence PNG and JPEG only.
            String httpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(httpHeaderAccepts);
            // No Accept header is added when nothing was selected.
            if (httpHeaderAccept != null)
                headerParams.Add("Accept", httpHeaderAccept);

            // set "format" to json by default
            pathParams.Add("format", "json");
            // Guards always pass here, because null values were rejected above before any request.
            if (projectId != null) pathParams.Add("projectId", this.Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", this.Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) pathParams.Add("ogcVersion", this.Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) pathParams.Add("layerName", this.Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) pathParams.Add("style", this.Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (matrixSet != null) pathParams.Add("matrixSet", this.Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            // Tile indexes are sent as given, with no range check.
            if (matrix != null) pathParams.Add("matrix", this.Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) pathParams.Add("row", this.Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) pathParams.Add("col", this.Configuration.ApiClient.ParameterToString(col)); // path parameter

            // make the HTTP request
            IRestResponse response = (IRestResponse) Configuration.ApiClient.CallApi(path_,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, httpContentType);

            // Reached only after the blocking CallApi has returned, so the thread waits for the
            // full round trip.
            int statusCode = (int) response.StatusCode;
            
            // Only a configured factory turns error statuses into exceptions.
            if (ExceptionFactory != null)
            {
                // The name matches the awaited user-route form, so the factory treats both the
                // same.
                Exception exception = ExceptionFactory("ServiceEsriMapTileWmtsOpGet_1", response);
                if (exception != null) throw exception;
            }

            // Data is always null, so the caller gets status and headers only. Duplicate header
            // names throw in ToDictionary.
            return new ApiResponse<Object>(statusCode,
                response.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
        }

        /// 
        /// Get WMTS tileset.
        /// 
        /// <br />  code | description <br />  \"200\" | tile found <br />  \"404\" | tile not found <br />  \"500\" | application exception <br /> 
        /// ID of project which is the logged in user assigned to. For user (non project) archives the UUID of the project is required (select * from archive where name like \'&lt;archive_name&gt;\').
        /// Name of archive subfolder.
        /// Name of project.
        /// OGC WMTS version. 1.0.0 supported.
        /// URL request parameter &#39;layer&#39;. Name of WMTS layer.
        /// URL request parameter &#39;layer&#39;. Renderstyle for WMTS layer.
        /// URL request parameter &#39;tilematrixset&#39;. Name of WMTS matrix set.
        /// URL request parameter &#39;tilematrix&#39;. Value of url path parameter {matrix}.
        /// URL request parameter &#39;tilerow&#39;. Value of url path parameter {row}.
        /// URL request parameter &#39;tilecol&#39;. Value of url path parameter {col}.
        /// Thrown when fails to make API call
        public void ServiceEsriMapTileWmtsOpGet_2 (string projectId, string subfolder, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
             // Discards the ApiResponse. Failures reach the caller only as exceptions, and with no
             // ExceptionFactory an error status returns normally.
             ServiceEsriMapTileWmtsOpGet_2WithHttpInfo(projectId, subfolder, name, ogcVersion, layerName, style, matrixSet, matrix, row, col);
        }
    }
}
