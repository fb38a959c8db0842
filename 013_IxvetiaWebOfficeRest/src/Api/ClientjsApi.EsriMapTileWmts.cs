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
    public partial class ClientjsApi : IClientjsApi, IApiAccessor
    {
        /// <summary>
        /// 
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
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriMapTileWmtsOpGetAsyncWithHttpInfo (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet");

            // Every {token} in this template must have a key of the same name in
            // localVarPathParams, so renaming a placeholder means renaming its Add call below as
            // well. For example, projectId "p1", name "roads", ogcVersion "1.0.0", layerName
            // "base", style "default", matrixSet "grid", matrix 3, row 2 and col 5 give
            // /services/project/p1/roads/tile/1.0.0/base/default/grid/3/2/5.
            var localVarPath = "/services/project/{projectId}/{name}/tile/{ogcVersion}/{layerName}/{style}/{matrixSet}/{matrix}/{row}/{col}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new Dictionary<String, String>();
            // DefaultHeader is copied into a new dictionary, so adding Accept below changes only
            // this request and leaves the shared defaults untouched. The copy uses the default
            // case-sensitive comparer, so if DefaultHeader already holds a key spelled exactly
            // "Accept", the Add below throws ArgumentException.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] { 
                "text/plain",
                "application/x-www-form-urlencoded"
            };
            // This GET sends no body, yet the selected Content-Type is still passed to
            // CallApiAsync along with everything else.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                    "image/png",
                    "image/jpg"
                };
            // The order of the array is the preference order handed to SelectHeaderAccept, with
            // image/png listed before image/jpg.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // When SelectHeaderAccept returns null, no Accept header is added and the server
            // chooses the response type.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // format path segment parameter
            localVarPathParams.Add("format", "json");
    
            // These null checks can never be false here, because every argument has already been
            // checked and rejected above. Keep the two lists in step when a parameter is added or
            // removed.
            if (projectId != null) localVarPathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) localVarPathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) localVarPathParams.Add("ogcVersion", Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) localVarPathParams.Add("layerName", Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) localVarPathParams.Add("style", Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (matrixSet != null) localVarPathParams.Add("matrixSet", Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            // matrix, row and col are nullable ints, and ParameterToString turns each one into the
            // text of its path segment.
            if (matrix != null) localVarPathParams.Add("matrix", Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) localVarPathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) localVarPathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            // The HTTP status is kept as a plain int for the ApiResponse. Nothing in this method
            // rejects a non-success status on its own.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            // With no ExceptionFactory set, error statuses return normally, so callers must check
            // StatusCode themselves.
            if (ExceptionFactory != null)
            {
                // The operation name passed here ends up in the factory's error text and must
                // match the public method name. The factory returns null for responses it accepts.
                Exception exception = ExceptionFactory("ServiceEsriMapTileWmtsOpGet", localVarResponse);
                if (exception != null) throw exception;
            }

            // Only the status and the headers are returned, because the data argument is always
            // null. Header values are turned into strings, and if the same header name appears
            // twice, ToDictionary throws ArgumentException.
            return new ApiResponse<Object>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="subfolder"></param>
        /// <param name="name"></param>
        /// <param name="ogcVersion"></param>
        /// <param name="layerName"></param>
        /// <param name="style"></param>
        /// <param name="matrixSet"></param>
        /// <param name="matrix"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        public void ServiceEsriMapTileWmtsOpGet_0 (string projectId, string subfolder, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
             // The blocking wrapper discards the ApiResponse, so a failure reaches the caller only
             // as an exception, either from the parameter checks or from ExceptionFactory.
             ServiceEsriMapTileWmtsOpGet_0WithHttpInfo(projectId, subfolder, name, ogcVersion, layerName, style, matrixSet, matrix, row, col);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="subfolder"></param>
        /// <param name="name"></param>
        /// <param name="ogcVersion"></param>
        /// <param name="layerName"></param>
        /// <param name="style"></param>
        /// <param name="matrixSet"></param>
        /// <param name="matrix"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        public ApiResponse<Object> ServiceEsriMapTileWmtsOpGet_0WithHttpInfo (string projectId, string subfolder, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'subfolder' is set
            if (subfolder == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'subfolder' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");

            // This template is the project route with {subfolder} placed between {projectId} and
            // {name}. For example, projectId "p1", subfolder "base", name "roads" and the tile
            // values 1.0.0/base/default/grid/3/2/5 give
            // /services/project/p1/base/roads/tile/1.0.0/base/default/grid/3/2/5.
            var localVarPath = "/services/project/{projectId}/{subfolder}/{name}/tile/{ogcVersion}/{layerName}/{style}/{matrixSet}/{matrix}/{row}/{col}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new Dictionary<String, String>();
            // A fresh copy of DefaultHeader is made for each call, which keeps the Accept header
            // added below out of the shared defaults. An exact "Accept" key already present in
            // DefaultHeader makes that Add throw.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] { 
                "text/plain",
                "application/x-www-form-urlencoded"
            };
            // The Content-Type is chosen even though this GET has a null body.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                    "image/png",
                    "image/jpg"
                };
            // The array order is the preference order passed to SelectHeaderAccept, image/png
            // before image/jpg.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // A null result leaves the Accept header out of the request entirely.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // format path segment parameter
            localVarPathParams.Add("format", "json");
    
            // Every argument was already checked for null above, so these guards always pass. They
            // must still list exactly the placeholders in the path template.
            if (projectId != null) localVarPathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            // subfolder is filled in as a single path segment between projectId and name.
            if (subfolder != null) localVarPathParams.Add("subfolder", Configuration.ApiClient.ParameterToString(subfolder)); // path parameter
            if (name != null) localVarPathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) localVarPathParams.Add("ogcVersion", Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) localVarPathParams.Add("layerName", Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) localVarPathParams.Add("style", Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (matrixSet != null) localVarPathParams.Add("matrixSet", Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            if (matrix != null) localVarPathParams.Add("matrix", Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) localVarPathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) localVarPathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            // The status is read before the factory runs, so it is available even when the factory
            // decides not to throw.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            // Without an ExceptionFactory, this call returns normally for any status the server
            // sends back.
            if (ExceptionFactory != null)
            {
                // The operation name given here is "ServiceEsriMapTileWmtsOpGet_0" and must stay
                // in step with the method name so error messages point to the right call.
                Exception exception = ExceptionFactory("ServiceEsriMapTileWmtsOpGet_0", localVarResponse);
                if (exception != null) throw exception;
            }

            // The data is always null, so callers get only the status and the headers. A repeated
            // header name makes ToDictionary throw ArgumentException.
            return new ApiResponse<Object>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="subfolder"></param>
        /// <param name="name"></param>
        /// <param name="ogcVersion"></param>
        /// <param name="layerName"></param>
        /// <param name="style"></param>
        /// <param name="matrixSet"></param>
        /// <param name="matrix"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task ServiceEsriMapTileWmtsOpGet_0Async (string projectId, string subfolder, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
             // Awaiting here lets exceptions from the parameter checks and from ExceptionFactory
             // reach the caller. The ApiResponse itself is dropped.
             await ServiceEsriMapTileWmtsOpGet_0AsyncWithHttpInfo(projectId, subfolder, name, ogcVersion, layerName, style, matrixSet, matrix, row, col);

        }

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="subfolder"></param>
        /// <param name="name"></param>
        /// <param name="ogcVersion"></param>
        /// <param name="layerName"></param>
        /// <param name="style"></param>
        /// <param name="matrixSet"></param>
        /// <param name="matrix"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriMapTileWmtsOpGet_0AsyncWithHttpInfo (string projectId, string subfolder, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'subfolder' is set
            if (subfolder == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'subfolder' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_0");

            // This uses the same subfolder template as the blocking variant, and the two must be
            // kept identical so both calls reach the same resource.
            var localVarPath = "/services/project/{projectId}/{subfolder}/{name}/tile/{ogcVersion}/{layerName}/{style}/{matrixSet}/{matrix}/{row}/{col}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new Dictionary<String, String>();
            // A per-call copy of DefaultHeader is made, so concurrent async calls never share the
            // dictionary that gets Accept added to it.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] { 
                "text/plain",
                "application/x-www-form-urlencoded"
            };
            // The Content-Type is selected even though this GET carries no body.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                    "image/png",
                    "image/jpg"
                };
            // The order of the array sets the preference, image/png first.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // When the selector returns null, no Accept header is sent.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // format path segment parameter
            localVarPathParams.Add("format", "json");
    
            // These guards always pass after the checks above. The keys must match the template
            // placeholders exactly.
            if (projectId != null) localVarPathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (subfolder != null) localVarPathParams.Add("subfolder", Configuration.ApiClient.ParameterToString(subfolder)); // path parameter
            if (name != null) localVarPathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) localVarPathParams.Add("ogcVersion", Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) localVarPathParams.Add("layerName", Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) localVarPathParams.Add("style", Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (matrixSet != null) localVarPathParams.Add("matrixSet", Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            if (matrix != null) localVarPathParams.Add("matrix", Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) localVarPathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) localVarPathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            // The numeric status is captured before the factory gets a chance to throw.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            // When ExceptionFactory is null, every status completes the task normally.
            if (ExceptionFactory != null)
            {
                // The operation name is shared with the blocking variant so errors read the same
                // whichever form was called.
                Exception exception = ExceptionFactory("ServiceEsriMapTileWmtsOpGet_0", localVarResponse);
                if (exception != null) throw exception;
            }

            // The data is null, and only the status and headers are returned. Duplicate header
            // names make ToDictionary throw.
            return new ApiResponse<Object>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
        }

        /// <summary>
        /// 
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
        /// <returns></returns>
        public void ServiceEsriMapTileWmtsOpGet_1 (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
             // The blocking wrapper for the user route throws on failure and returns nothing on
             // success.
             ServiceEsriMapTileWmtsOpGet_1WithHttpInfo(projectId, name, ogcVersion, layerName, style, matrixSet, matrix, row, col);
        }

        /// <summary>
        /// 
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
        /// <returns>ApiResponse of Object(void)</returns>
        public ApiResponse<Object> ServiceEsriMapTileWmtsOpGet_1WithHttpInfo (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");

            // This template uses the /services/user/ prefix in place of /services/project/, and
            // its segments are otherwise the same as the project route without a subfolder. For
            // example, projectId "p1", name "roads" and the tile values
            // 1.0.0/base/default/grid/3/2/5 give
            // /services/user/p1/roads/tile/1.0.0/base/default/grid/3/2/5.
            var localVarPath = "/services/user/{projectId}/{name}/tile/{ogcVersion}/{layerName}/{style}/{matrixSet}/{matrix}/{row}/{col}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new Dictionary<String, String>();
            // The header dictionary is copied per request so the Accept added below does not leak
            // into DefaultHeader. An existing exact "Accept" key there makes the Add throw.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] { 
                "text/plain",
                "application/x-www-form-urlencoded"
            };
            // The Content-Type is chosen for a request that carries no body.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                    "image/png",
                    "image/jpg"
                };
            // The array order is the preference order for SelectHeaderAccept.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // A null result means the request goes out without an Accept header.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // format path segment parameter
            localVarPathParams.Add("format", "json");
    
            // These checks are always true after the validation above. They must cover every
            // placeholder in the user template.
            if (projectId != null) localVarPathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) localVarPathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) localVarPathParams.Add("ogcVersion", Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) localVarPathParams.Add("layerName", Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) localVarPathParams.Add("style", Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (matrixSet != null) localVarPathParams.Add("matrixSet", Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            if (matrix != null) localVarPathParams.Add("matrix", Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) localVarPathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) localVarPathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            // The status is kept as an int for the returned ApiResponse.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            // Without a factory, non-success statuses are returned rather than thrown.
            if (ExceptionFactory != null)
            {
                // The operation name here is "ServiceEsriMapTileWmtsOpGet_1", matching the
                // user-route methods.
                Exception exception = ExceptionFactory("ServiceEsriMapTileWmtsOpGet_1", localVarResponse);
                if (exception != null) throw exception;
            }

            // The data is always null, so only the status and headers reach the caller. Duplicate
            // header names throw in ToDictionary.
            return new ApiResponse<Object>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
        }

        /// <summary>
        /// 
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
        /// <returns>Task of void</returns>
        public async System.Threading.Tasks.Task ServiceEsriMapTileWmtsOpGet_1Async (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
             // Awaiting surfaces validation and factory exceptions to the caller, while the
             // response is discarded.
             await ServiceEsriMapTileWmtsOpGet_1AsyncWithHttpInfo(projectId, name, ogcVersion, layerName, style, matrixSet, matrix, row, col);

        }

        /// <summary>
        /// 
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
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriMapTileWmtsOpGet_1AsyncWithHttpInfo (string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_1");

            // This must stay identical to the blocking user-route template so both forms hit the
            // same resource.
            var localVarPath = "/services/user/{projectId}/{name}/tile/{ogcVersion}/{layerName}/{style}/{matrixSet}/{matrix}/{row}/{col}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new Dictionary<String, String>();
            // A per-call header copy keeps concurrent async calls from sharing the mutated
            // dictionary.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] { 
                "text/plain",
                "application/x-www-form-urlencoded"
            };
            // The Content-Type is selected even though this GET has no body.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                    "image/png",
                    "image/jpg"
                };
            // The array order sets the preference, image/png before image/jpg.
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // When the selector returns null, no Accept header is sent.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // format path segment parameter
            localVarPathParams.Add("format", "json");
    
            // These guards always pass after validation. Their keys must match the template
            // placeholders exactly.
            if (projectId != null) localVarPathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) localVarPathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) localVarPathParams.Add("ogcVersion", Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) localVarPathParams.Add("layerName", Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) localVarPathParams.Add("style", Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (matrixSet != null) localVarPathParams.Add("matrixSet", Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            if (matrix != null) localVarPathParams.Add("matrix", Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) localVarPathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) localVarPathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            // The status is captured before the factory runs.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            // A null ExceptionFactory lets every status complete the task normally.
            if (ExceptionFactory != null)
            {
                // The operation name is shared with the blocking user-route method so error
                // messages match.
                Exception exception = ExceptionFactory("ServiceEsriMapTileWmtsOpGet_1", localVarResponse);
                if (exception != null) throw exception;
            }

            // Only the status and headers are returned, and a repeated header name makes
            // ToDictionary throw.
            return new ApiResponse<Object>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="subfolder"></param>
        /// <param name="name"></param>
        /// <param name="ogcVersion"></param>
        /// <param name="layerName"></param>
        /// <param name="style"></param>
        /// <param name="matrixSet"></param>
        /// <param name="matrix"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        public void ServiceEsriMapTileWmtsOpGet_2 (string projectId, string subfolder, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
             // This wrapper discards the ApiResponse, so failures surface only as exceptions from
             // the called method.
             ServiceEsriMapTileWmtsOpGet_2WithHttpInfo(projectId, subfolder, name, ogcVersion, layerName, style, matrixSet, matrix, row, col);
        }
    }
}
