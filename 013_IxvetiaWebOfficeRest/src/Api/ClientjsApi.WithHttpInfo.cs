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
        /// Runs an operation on a map service in a project subfolder.
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="subfolder"></param>
        /// <param name="name"></param>
        /// <param name="operation"></param>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriMapOpGet_0AsyncWithHttpInfo (string projectId, string subfolder, string name, string operation)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriMapOpGet_0AsyncWithHttpInfo");
            // verify the required parameter 'subfolder' is set
            if (subfolder == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'subfolder' when calling ClientjsApi->ServiceEsriMapOpGet_0AsyncWithHttpInfo");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriMapOpGet_0AsyncWithHttpInfo");
            // verify the required parameter 'operation' is set
            if (operation == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'operation' when calling ClientjsApi->ServiceEsriMapOpGet_0AsyncWithHttpInfo");

            var localVarPath = "/services/project/{projectId}/{subfolder}/{name}/MapServer/{operation}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new Dictionary<String, String>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "text/plain",
                "application/x-www-form-urlencoded"
            };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json",
                "image/png",
                "image/jpg"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (projectId != null) localVarPathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (subfolder != null) localVarPathParams.Add("subfolder", Configuration.ApiClient.ParameterToString(subfolder)); // path parameter
            if (name != null) localVarPathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (operation != null) localVarPathParams.Add("operation", Configuration.ApiClient.ParameterToString(operation)); // path parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("ServiceEsriMapOpGet_0", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<Object>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
        }

        /// <summary>
        /// serviceOgcWmtsMapGet
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="name"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        public ApiResponse<Object> ServiceOgcWmtsMapGetWithHttpInfo (string projectId, string name)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmtsMapGetWithHttpInfo");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmtsMapGetWithHttpInfo");

            var localVarPath = "/services/project/{projectId}/{name}/MapServerWmts";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new Dictionary<String, String>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "text/plain",
                "application/x-www-form-urlencoded"
            };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json",
                "text/xml"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (projectId != null) localVarPathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) localVarPathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("ServiceOgcWmtsMapGet", localVarResponse);
                if (exception != null) throw exception;
            }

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
        /// <returns>ApiResponse of Object(void)</returns>
        public ApiResponse<Object> ServiceEsriMapTileWmtsOpGet_2WithHttpInfo (string projectId, string subfolder, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_2WithHttpInfo");
            // verify the required parameter 'subfolder' is set
            if (subfolder == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'subfolder' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_2WithHttpInfo");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_2WithHttpInfo");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_2WithHttpInfo");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_2WithHttpInfo");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_2WithHttpInfo");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_2WithHttpInfo");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_2WithHttpInfo");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_2WithHttpInfo");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceEsriMapTileWmtsOpGet_2WithHttpInfo");

            var localVarPath = "/services/user/{projectId}/{subfolder}/{name}/tile/{ogcVersion}/{layerName}/{style}/{matrixSet}/{matrix}/{row}/{col}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new Dictionary<String, String>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "text/plain",
                "application/x-www-form-urlencoded"
            };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "image/png",
                "image/jpg"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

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
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("ServiceEsriMapTileWmtsOpGet_2", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<Object>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
        }

        /// <summary>
        /// serviceOgcWmtsMapTileGet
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
        public async System.Threading.Tasks.Task<ApiResponse<Object>> ServiceOgcWmtsMapTileGet_2AsyncWithHttpInfo (string projectId, string name, string ogcVersion, string layerName, string style, string time, string matrixSet, int? matrix, int? row, int? col, string ext)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2AsyncWithHttpInfo");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2AsyncWithHttpInfo");
            // verify the required parameter 'ogcVersion' is set
            if (ogcVersion == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ogcVersion' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2AsyncWithHttpInfo");
            // verify the required parameter 'layerName' is set
            if (layerName == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'layerName' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2AsyncWithHttpInfo");
            // verify the required parameter 'style' is set
            if (style == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'style' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2AsyncWithHttpInfo");
            // verify the required parameter 'time' is set
            if (time == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'time' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2AsyncWithHttpInfo");
            // verify the required parameter 'matrixSet' is set
            if (matrixSet == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrixSet' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2AsyncWithHttpInfo");
            // verify the required parameter 'matrix' is set
            if (matrix == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'matrix' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2AsyncWithHttpInfo");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2AsyncWithHttpInfo");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2AsyncWithHttpInfo");
            // verify the required parameter 'ext' is set
            if (ext == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'ext' when calling ClientjsApi->ServiceOgcWmtsMapTileGet_2AsyncWithHttpInfo");

            var localVarPath = "/services/user/{projectId}/{name}/{ogcVersion}/{layerName}/{style}/{time}/{matrixSet}/{matrix}/{row}/{col}.{ext}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new Dictionary<String, String>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "text/plain",
                "application/x-www-form-urlencoded"
            };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "image/png",
                "image/jpg"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (projectId != null) localVarPathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) localVarPathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (ogcVersion != null) localVarPathParams.Add("ogcVersion", Configuration.ApiClient.ParameterToString(ogcVersion)); // path parameter
            if (layerName != null) localVarPathParams.Add("layerName", Configuration.ApiClient.ParameterToString(layerName)); // path parameter
            if (style != null) localVarPathParams.Add("style", Configuration.ApiClient.ParameterToString(style)); // path parameter
            if (time != null) localVarPathParams.Add("time", Configuration.ApiClient.ParameterToString(time)); // path parameter
            if (matrixSet != null) localVarPathParams.Add("matrixSet", Configuration.ApiClient.ParameterToString(matrixSet)); // path parameter
            if (matrix != null) localVarPathParams.Add("matrix", Configuration.ApiClient.ParameterToString(matrix)); // path parameter
            if (row != null) localVarPathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) localVarPathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter
            if (ext != null) localVarPathParams.Add("ext", Configuration.ApiClient.ParameterToString(ext)); // path parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("ServiceOgcWmtsMapTileGet_2", localVarResponse);
                if (exception != null) throw exception;
            }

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
        /// <param name="level"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        public ApiResponse<Object> ServiceEsriImageTileOpGet_1WithHttpInfo (string projectId, string name, int? level, int? row, int? col)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriImageTileOpGet_1WithHttpInfo");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriImageTileOpGet_1WithHttpInfo");
            // verify the required parameter 'level' is set
            if (level == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'level' when calling ClientjsApi->ServiceEsriImageTileOpGet_1WithHttpInfo");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceEsriImageTileOpGet_1WithHttpInfo");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new Ixvetia.WebOffice.Rest.Client.ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceEsriImageTileOpGet_1WithHttpInfo");

            var localVarPath = "/services/user/{projectId}/{name}/ImageServer/tile/{level}/{row}/{col}";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new Dictionary<String, String>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "text/plain",
                "application/x-www-form-urlencoded"
            };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "image/png",
                "image/jpg"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (projectId != null) localVarPathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) localVarPathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (level != null) localVarPathParams.Add("level", Configuration.ApiClient.ParameterToString(level)); // path parameter
            if (row != null) localVarPathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) localVarPathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("ServiceEsriImageTileOpGet_1", localVarResponse);
                if (exception != null) throw exception;
            }

            return new ApiResponse<Object>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                null);
        }
    }
}
