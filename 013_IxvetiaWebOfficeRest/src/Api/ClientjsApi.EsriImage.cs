using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using System.Threading.Tasks;
using Ixvetia.WebOffice.Rest.Client;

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
        /// <param name="operation"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriImageOpPost_1AsyncWithHttpInfo (string projectId, string name, string operation)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriImageOpPost_1");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriImageOpPost_1");
            // verify the required parameter 'operation' is set
            if (operation == null)
                throw new ApiException(400, "Missing required parameter 'operation' when calling ClientjsApi->ServiceEsriImageOpPost_1");

            // ServiceEsriImageOpPost_1 targets the user image service with no subfolder segment;
            // the placeholders in braces must match the pathParams keys added below exactly, or
            // the template is left unfilled.
            var path_ = "/services/user/{projectId}/{name}/ImageServer/{operation}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // Starting from a copy of Configuration.DefaultHeader means the Accept header added
            // below lands in this per-call dictionary; Add throws if the default headers already
            // hold an "Accept" key.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            // Operation calls accept JSON as well as PNG and JPG, because an ImageServer operation
            // can answer with either data or an image; the tile calls below list only the two
            // image types.
            var localVarHttpHeaderAccepts = new String[] { "application/json", "image/png", "image/jpg" };
            String localVarHttpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // If SelectHeaderAccept returns null, no Accept header is sent at all rather than an
            // empty one.
            if (localVarHttpHeaderAccept != null)
                headerParams.Add("Accept", localVarHttpHeaderAccept);

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "text/plain", "application/x-www-form-urlencoded"
            };
            // The Content-Type is chosen even though postBody stays null and no form fields are
            // set, so the request carries only the path.
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            // The null checks here can never fail because every required argument was already
            // rejected above when null; they only keep each path parameter conditional in form.
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (operation != null) pathParams.Add("operation", Configuration.ApiClient.ParameterToString(operation)); // path parameter
            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path_,
                Method.POST, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, localVarHttpHeaderContentType);

            // The status code is read before the factory runs, so it is available even when
            // ExceptionFactory is not set and a failing response comes back as a normal return
            // value.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            // When ExceptionFactory is null, no status is ever treated as an error here; callers
            // must then inspect the returned status code themselves.
            if (ExceptionFactory != null)
            {
                // The first argument is the operation name passed to the factory, so it must stay
                // in step with the method it belongs to for error messages to name the right call.
                Exception exception = ExceptionFactory("ServiceEsriImageOpPost_1", localVarResponse);
                if (exception != null) throw exception;
            }

            // Headers are flattened by name with ToDictionary, which throws if the response
            // repeats a header name; the body is always discarded and the data is null.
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
        /// <param name="operation"></param>
        /// <returns></returns>
        public void ServiceEsriImageOpPost_2 (string projectId, string subfolder, string name, string operation)
        {
             // The result of the call with HTTP info is dropped, so errors surface only through
             // exceptions and the status code is lost.
             ServiceEsriImageOpPost_2WithHttpInfo(projectId, subfolder, name, operation);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="subfolder"></param>
        /// <param name="name"></param>
        /// <param name="operation"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        public ApiResponse<Object> ServiceEsriImageOpPost_2WithHttpInfo (string projectId, string subfolder, string name, string operation)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriImageOpPost_2");
            // verify the required parameter 'subfolder' is set
            if (subfolder == null)
                throw new ApiException(400, "Missing required parameter 'subfolder' when calling ClientjsApi->ServiceEsriImageOpPost_2");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriImageOpPost_2");
            // verify the required parameter 'operation' is set
            if (operation == null)
                throw new ApiException(400, "Missing required parameter 'operation' when calling ClientjsApi->ServiceEsriImageOpPost_2");

            // This variant inserts the subfolder segment between projectId and name; all four
            // parts are required and none may be null.
            var path_ = "/services/user/{projectId}/{subfolder}/{name}/ImageServer/{operation}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            // The default headers are copied, so adding Accept here does not change
            // Configuration.DefaultHeader for later calls.
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            // Operations under a subfolder accept the same three media types as
            // ServiceEsriImageOpPost_1.
            var localVarHttpHeaderAccepts = new String[] { "application/json", "image/png", "image/jpg" };
            String localVarHttpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // Accept is omitted entirely when SelectHeaderAccept gives null.
            if (localVarHttpHeaderAccept != null)
                headerParams.Add("Accept", localVarHttpHeaderAccept);

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "text/plain", "application/x-www-form-urlencoded"
            };
            // A Content-Type is picked though the POST has no body.
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            // These checks are always true after the guards above, since a null argument already
            // threw.
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (subfolder != null) pathParams.Add("subfolder", Configuration.ApiClient.ParameterToString(subfolder)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (operation != null) pathParams.Add("operation", Configuration.ApiClient.ParameterToString(operation)); // path parameter
            // make the HTTP request
             IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(path_,
                Method.POST, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, localVarHttpHeaderContentType);

            // The status code is captured before any error handling so it is returned unchanged
            // when no exception is produced.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            // Without an ExceptionFactory every response, including error statuses, is returned as
            // a normal result.
            if (ExceptionFactory != null)
            {
                // The name handed to the factory matches this method's synchronous and
                // asynchronous pair.
                Exception exception = ExceptionFactory("ServiceEsriImageOpPost_2", localVarResponse);
                if (exception != null) throw exception;
            }

            // Duplicate header names in the response would make ToDictionary throw; the body is
            // not kept.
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
        /// <param name="operation"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task ServiceEsriImageOpPost_2Async (string projectId, string subfolder, string name, string operation)
        {
             // Awaiting the call with HTTP info makes exceptions from validation or the factory
             // surface to the caller; the returned response is discarded.
             await ServiceEsriImageOpPost_2AsyncWithHttpInfo(projectId, subfolder, name, operation);

        }

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="subfolder"></param>
        /// <param name="name"></param>
        /// <param name="operation"></param>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriImageOpPost_2AsyncWithHttpInfo (string projectId, string subfolder, string name, string operation)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriImageOpPost_2");
            // verify the required parameter 'subfolder' is set
            if (subfolder == null)
                throw new ApiException(400, "Missing required parameter 'subfolder' when calling ClientjsApi->ServiceEsriImageOpPost_2");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriImageOpPost_2");
            // verify the required parameter 'operation' is set
            if (operation == null)
                throw new ApiException(400, "Missing required parameter 'operation' when calling ClientjsApi->ServiceEsriImageOpPost_2");

            // Same route as the synchronous subfolder operation, so the two must be changed
            // together.
            var path_ = "/services/user/{projectId}/{subfolder}/{name}/ImageServer/{operation}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            var localVarHttpHeaderAccepts = new String[] { "application/json", "image/png", "image/jpg" };
            // Accept stays unset if no media type is selected.
            String localVarHttpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                headerParams.Add("Accept", localVarHttpHeaderAccept);

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "text/plain", "application/x-www-form-urlencoded"
            };
            // The Content-Type is chosen although no body or form data is sent.
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            // Always true here because null arguments were rejected above.
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (subfolder != null) pathParams.Add("subfolder", Configuration.ApiClient.ParameterToString(subfolder)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            if (operation != null) pathParams.Add("operation", Configuration.ApiClient.ParameterToString(operation)); // path parameter
            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path_,
                Method.POST, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, localVarHttpHeaderContentType);

            // The status code is read before the factory decides whether to throw.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // This factory key is the same one the synchronous variant uses, so one factory
                // rule covers both.
                Exception exception = ExceptionFactory("ServiceEsriImageOpPost_2", localVarResponse);
                if (exception != null) throw exception;
            }

            // ToDictionary throws on a repeated header name; the response body is dropped.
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
        /// <returns></returns>
        public void ServiceEsriImageTileOpGet (string projectId, string name, int? level, int? row, int? col)
        {
             // The response from the call with HTTP info is discarded; only exceptions report
             // failures.
             ServiceEsriImageTileOpGetWithHttpInfo(projectId, name, level, row, col);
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
        public ApiResponse<Object> ServiceEsriImageTileOpGetWithHttpInfo (string projectId, string name, int? level, int? row, int? col)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriImageTileOpGet");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriImageTileOpGet");
            // verify the required parameter 'level' is set
            if (level == null)
                throw new ApiException(400, "Missing required parameter 'level' when calling ClientjsApi->ServiceEsriImageTileOpGet");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceEsriImageTileOpGet");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceEsriImageTileOpGet");

            // Tiles are read from the project route, not the user route used by the operation
            // calls, and are addressed by level, row and column with no subfolder.
            var path_ = "/services/project/{projectId}/{name}/ImageServer/tile/{level}/{row}/{col}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            // Only image types are accepted for tiles, so a server that can return only JSON gets
            // no matching Accept.
            var localVarHttpHeaderAccepts = new String[] { "image/png", "image/jpg" };
            String localVarHttpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                headerParams.Add("Accept", localVarHttpHeaderAccept);

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "text/plain", "application/x-www-form-urlencoded"
            };
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            // The nullable ints are guaranteed set by the guards above, so each becomes a path
            // segment through ParameterToString; for example level 3, row 5, col 7 fills the
            // template as tile/3/5/7.
            if (level != null) pathParams.Add("level", Configuration.ApiClient.ParameterToString(level)); // path parameter
            if (row != null) pathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) pathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter
            // make the HTTP request
             IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(path_,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, localVarHttpHeaderContentType);

            // The status code is available for the caller even when the tile request fails and no
            // factory is set.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            // With no ExceptionFactory a missing tile comes back as a status code, not an
            // exception.
            if (ExceptionFactory != null)
            {
                // The factory key names the tile call without a subfolder.
                Exception exception = ExceptionFactory("ServiceEsriImageTileOpGet", localVarResponse);
                if (exception != null) throw exception;
            }

            // The image bytes of the tile are not returned; only the status code and headers are.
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
        /// <returns></returns>
        public async System.Threading.Tasks.Task ServiceEsriImageTileOpGetAsync (string projectId, string name, int? level, int? row, int? col)
        {
             // Awaiting ensures validation and factory exceptions reach the caller; the status and
             // headers are dropped.
             await ServiceEsriImageTileOpGetAsyncWithHttpInfo(projectId, name, level, row, col);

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
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriImageTileOpGetAsyncWithHttpInfo (string projectId, string name, int? level, int? row, int? col)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriImageTileOpGet");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriImageTileOpGet");
            // verify the required parameter 'level' is set
            if (level == null)
                throw new ApiException(400, "Missing required parameter 'level' when calling ClientjsApi->ServiceEsriImageTileOpGet");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceEsriImageTileOpGet");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceEsriImageTileOpGet");

            // The route must match the synchronous tile call exactly.
            var path_ = "/services/project/{projectId}/{name}/ImageServer/tile/{level}/{row}/{col}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            // Only PNG and JPG are offered in Accept for tiles.
            var localVarHttpHeaderAccepts = new String[] { "image/png", "image/jpg" };
            String localVarHttpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                headerParams.Add("Accept", localVarHttpHeaderAccept);

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "text/plain", "application/x-www-form-urlencoded"
            };
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            // Level, row and col are already known to be non-null, so each check always passes.
            if (level != null) pathParams.Add("level", Configuration.ApiClient.ParameterToString(level)); // path parameter
            if (row != null) pathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) pathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter
            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path_,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, localVarHttpHeaderContentType);

            // The status code is read before error handling.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // Both the synchronous and asynchronous tile calls report under the same factory
                // key.
                Exception exception = ExceptionFactory("ServiceEsriImageTileOpGet", localVarResponse);
                if (exception != null) throw exception;
            }

            // The tile body is discarded and headers with repeated names would make ToDictionary
            // throw.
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
        /// <param name="level"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        public void ServiceEsriImageTileOpGet_0 (string projectId, string subfolder, string name, int? level, int? row, int? col)
        {
             // Only exceptions report failure here, because the response is not returned.
             ServiceEsriImageTileOpGet_0WithHttpInfo(projectId, subfolder, name, level, row, col);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="subfolder"></param>
        /// <param name="name"></param>
        /// <param name="level"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns>ApiResponse of Object(void)</returns>
        public ApiResponse<Object> ServiceEsriImageTileOpGet_0WithHttpInfo (string projectId, string subfolder, string name, int? level, int? row, int? col)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriImageTileOpGet_0");
            // verify the required parameter 'subfolder' is set
            if (subfolder == null)
                throw new ApiException(400, "Missing required parameter 'subfolder' when calling ClientjsApi->ServiceEsriImageTileOpGet_0");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriImageTileOpGet_0");
            // verify the required parameter 'level' is set
            if (level == null)
                throw new ApiException(400, "Missing required parameter 'level' when calling ClientjsApi->ServiceEsriImageTileOpGet_0");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceEsriImageTileOpGet_0");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceEsriImageTileOpGet_0");

            // The subfolder segment sits between projectId and name, and all six values are
            // required.
            var path_ = "/services/project/{projectId}/{subfolder}/{name}/ImageServer/tile/{level}/{row}/{col}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            // Tile requests accept images only.
            var localVarHttpHeaderAccepts = new String[] { "image/png", "image/jpg" };
            String localVarHttpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                headerParams.Add("Accept", localVarHttpHeaderAccept);

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "text/plain", "application/x-www-form-urlencoded"
            };
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (subfolder != null) pathParams.Add("subfolder", Configuration.ApiClient.ParameterToString(subfolder)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            // These always add, because null values threw above; the integers become path
            // segments.
            if (level != null) pathParams.Add("level", Configuration.ApiClient.ParameterToString(level)); // path parameter
            if (row != null) pathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) pathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter
            // make the HTTP request
             IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(path_,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, localVarHttpHeaderContentType);

            // The status code is captured even when no exception is produced.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            // Without a factory, error statuses are returned like successes.
            if (ExceptionFactory != null)
            {
                // The factory key matches the _0 method names.
                Exception exception = ExceptionFactory("ServiceEsriImageTileOpGet_0", localVarResponse);
                if (exception != null) throw exception;
            }

            // Only status and headers are returned; the tile image is discarded.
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
        /// <param name="level"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns></returns>
        public async System.Threading.Tasks.Task ServiceEsriImageTileOpGet_0Async (string projectId, string subfolder, string name, int? level, int? row, int? col)
        {
             // Exceptions from validation or the factory propagate through the await; the response
             // is dropped.
             await ServiceEsriImageTileOpGet_0AsyncWithHttpInfo(projectId, subfolder, name, level, row, col);

        }

        /// <summary>
        /// 
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="projectId"></param>
        /// <param name="subfolder"></param>
        /// <param name="name"></param>
        /// <param name="level"></param>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <returns>Task of ApiResponse</returns>
        public async System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriImageTileOpGet_0AsyncWithHttpInfo (string projectId, string subfolder, string name, int? level, int? row, int? col)
        {
            // verify the required parameter 'projectId' is set
            if (projectId == null)
                throw new ApiException(400, "Missing required parameter 'projectId' when calling ClientjsApi->ServiceEsriImageTileOpGet_0");
            // verify the required parameter 'subfolder' is set
            if (subfolder == null)
                throw new ApiException(400, "Missing required parameter 'subfolder' when calling ClientjsApi->ServiceEsriImageTileOpGet_0");
            // verify the required parameter 'name' is set
            if (name == null)
                throw new ApiException(400, "Missing required parameter 'name' when calling ClientjsApi->ServiceEsriImageTileOpGet_0");
            // verify the required parameter 'level' is set
            if (level == null)
                throw new ApiException(400, "Missing required parameter 'level' when calling ClientjsApi->ServiceEsriImageTileOpGet_0");
            // verify the required parameter 'row' is set
            if (row == null)
                throw new ApiException(400, "Missing required parameter 'row' when calling ClientjsApi->ServiceEsriImageTileOpGet_0");
            // verify the required parameter 'col' is set
            if (col == null)
                throw new ApiException(400, "Missing required parameter 'col' when calling ClientjsApi->ServiceEsriImageTileOpGet_0");

            // Must match the route of the synchronous _0 call.
            var path_ = "/services/project/{projectId}/{subfolder}/{name}/ImageServer/tile/{level}/{row}/{col}";
            var pathParams = new Dictionary<String, String>();
            var queryParams = new Dictionary<String, String>();
            var headerParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var formParams = new Dictionary<String, String>();
            var fileParams = new Dictionary<String, FileParameter>();
            Object postBody = null;

            var localVarHttpHeaderAccepts = new String[] { "image/png", "image/jpg" };
            // Accept is left out if no type is selected.
            String localVarHttpHeaderAccept = this.Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                headerParams.Add("Accept", localVarHttpHeaderAccept);

            // to determine the Content-Type header
            String[] localVarHttpHeaderContentTypes = new String[] {
                "text/plain", "application/x-www-form-urlencoded"
            };
            String localVarHttpHeaderContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpHeaderContentTypes);

            // set "format" to json by default
            // e.g. /pet/{petId}.{format} becomes /pet/{petId}.json
            pathParams.Add("format", "json");
            if (projectId != null) pathParams.Add("projectId", Configuration.ApiClient.ParameterToString(projectId)); // path parameter
            if (subfolder != null) pathParams.Add("subfolder", Configuration.ApiClient.ParameterToString(subfolder)); // path parameter
            if (name != null) pathParams.Add("name", Configuration.ApiClient.ParameterToString(name)); // path parameter
            // These checks always pass after the guards above.
            if (level != null) pathParams.Add("level", Configuration.ApiClient.ParameterToString(level)); // path parameter
            if (row != null) pathParams.Add("row", Configuration.ApiClient.ParameterToString(row)); // path parameter
            if (col != null) pathParams.Add("col", Configuration.ApiClient.ParameterToString(col)); // path parameter
            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(path_,
                Method.GET, queryParams, postBody, headerParams, formParams, fileParams,
                pathParams, localVarHttpHeaderContentType);

            // The status code is read before the factory runs.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The same factory key as the synchronous _0 call.
                Exception exception = ExceptionFactory("ServiceEsriImageTileOpGet_0", localVarResponse);
                if (exception != null) throw exception;
            }

            // Repeated header names make ToDictionary throw; the body is not kept.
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
        /// <returns></returns>
        public void ServiceEsriImageTileOpGet_1 (string projectId, string name, int? level, int? row, int? col)
        {
             // The response is discarded, so a caller sees only exceptions, never the status code.
             ServiceEsriImageTileOpGet_1WithHttpInfo(projectId, name, level, row, col);
        }
    }
}
