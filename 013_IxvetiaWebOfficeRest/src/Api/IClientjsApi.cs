using System;
using System.Collections.Generic;
using RestSharp;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.WebOffice.Rest.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IClientjsApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// ServiceEsriImageOpPost_2
        /// </summary>
        void ServiceEsriImageOpPost_2(string projectId, string subfolder, string name, string operation);

        /// <summary>
        /// ServiceEsriImageOpPost_2WithHttpInfo
        /// </summary>
        ApiResponse<Object> ServiceEsriImageOpPost_2WithHttpInfo(string projectId, string subfolder, string name, string operation);

        /// <summary>
        /// ServiceEsriImageTileOpGet
        /// </summary>
        void ServiceEsriImageTileOpGet(string projectId, string name, int? level, int? row, int? col);

        /// <summary>
        /// ServiceEsriImageTileOpGetWithHttpInfo
        /// </summary>
        ApiResponse<Object> ServiceEsriImageTileOpGetWithHttpInfo(string projectId, string name, int? level, int? row, int? col);

        /// <summary>
        /// ServiceEsriImageTileOpGet_0
        /// </summary>
        void ServiceEsriImageTileOpGet_0(string projectId, string subfolder, string name, int? level, int? row, int? col);

        /// <summary>
        /// ServiceEsriImageTileOpGet_0WithHttpInfo
        /// </summary>
        ApiResponse<Object> ServiceEsriImageTileOpGet_0WithHttpInfo(string projectId, string subfolder, string name, int? level, int? row, int? col);

        /// <summary>
        /// ServiceEsriImageTileOpGet_1
        /// </summary>
        void ServiceEsriImageTileOpGet_1(string projectId, string name, int? level, int? row, int? col);

        /// <summary>
        /// ServiceEsriImageTileOpGet_1WithHttpInfo
        /// </summary>
        ApiResponse<Object> ServiceEsriImageTileOpGet_1WithHttpInfo(string projectId, string name, int? level, int? row, int? col);

        /// <summary>
        /// ServiceEsriMapGet_1
        /// </summary>
        RestResourceResultCapabilities ServiceEsriMapGet_1(string projectId, string name);

        /// <summary>
        /// ServiceEsriMapGet_1WithHttpInfo
        /// </summary>
        ApiResponse<RestResourceResultCapabilities> ServiceEsriMapGet_1WithHttpInfo(string projectId, string name);

        /// <summary>
        /// ServiceEsriMapGet_2
        /// </summary>
        RestResourceResultCapabilities ServiceEsriMapGet_2(string projectId, string subfolder, string name);

        /// <summary>
        /// ServiceEsriMapGet_2WithHttpInfo
        /// </summary>
        ApiResponse<RestResourceResultCapabilities> ServiceEsriMapGet_2WithHttpInfo(string projectId, string subfolder, string name);

        /// <summary>
        /// ServiceEsriMapOpGet
        /// </summary>
        void ServiceEsriMapOpGet(string projectId, string name, string operation);

        /// <summary>
        /// ServiceEsriMapOpGetWithHttpInfo
        /// </summary>
        ApiResponse<Object> ServiceEsriMapOpGetWithHttpInfo(string projectId, string name, string operation);

        /// <summary>
        /// ServiceEsriMapOpGet_0
        /// </summary>
        void ServiceEsriMapOpGet_0(string projectId, string subfolder, string name, string operation);

        /// <summary>
        /// ServiceEsriMapOpGet_0WithHttpInfo
        /// </summary>
        ApiResponse<Object> ServiceEsriMapOpGet_0WithHttpInfo(string projectId, string subfolder, string name, string operation);

        /// <summary>
        /// ServiceEsriMapTileWmtsOpGet_0
        /// </summary>
        void ServiceEsriMapTileWmtsOpGet_0(string projectId, string subfolder, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col);

        /// <summary>
        /// ServiceEsriMapTileWmtsOpGet_0WithHttpInfo
        /// </summary>
        ApiResponse<Object> ServiceEsriMapTileWmtsOpGet_0WithHttpInfo(string projectId, string subfolder, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col);

        /// <summary>
        /// ServiceEsriMapTileWmtsOpGet_1
        /// </summary>
        void ServiceEsriMapTileWmtsOpGet_1(string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col);

        /// <summary>
        /// ServiceEsriMapTileWmtsOpGet_1WithHttpInfo
        /// </summary>
        ApiResponse<Object> ServiceEsriMapTileWmtsOpGet_1WithHttpInfo(string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col);

        /// <summary>
        /// ServiceEsriMapTileWmtsOpGet_2
        /// </summary>
        void ServiceEsriMapTileWmtsOpGet_2(string projectId, string subfolder, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col);

        /// <summary>
        /// ServiceEsriMapTileWmtsOpGet_2WithHttpInfo
        /// </summary>
        ApiResponse<Object> ServiceEsriMapTileWmtsOpGet_2WithHttpInfo(string projectId, string subfolder, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col);

        /// <summary>
        /// ServiceOgcWmsMapOpGet
        /// </summary>
        void ServiceOgcWmsMapOpGet(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmsMapOpGetWithHttpInfo
        /// </summary>
        ApiResponse<Object> ServiceOgcWmsMapOpGetWithHttpInfo(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmsMapOpGet_0
        /// </summary>
        void ServiceOgcWmsMapOpGet_0(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmsMapOpGet_0WithHttpInfo
        /// </summary>
        ApiResponse<Object> ServiceOgcWmsMapOpGet_0WithHttpInfo(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmsMapOpPost
        /// </summary>
        void ServiceOgcWmsMapOpPost(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmsMapOpPostWithHttpInfo
        /// </summary>
        ApiResponse<Object> ServiceOgcWmsMapOpPostWithHttpInfo(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmsMapOpPost_0
        /// </summary>
        void ServiceOgcWmsMapOpPost_0(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmsMapOpPost_0WithHttpInfo
        /// </summary>
        ApiResponse<Object> ServiceOgcWmsMapOpPost_0WithHttpInfo(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmtsMapGet
        /// </summary>
        void ServiceOgcWmtsMapGet(string projectId, string name);

        /// <summary>
        /// ServiceOgcWmtsMapGetWithHttpInfo
        /// </summary>
        ApiResponse<Object> ServiceOgcWmtsMapGetWithHttpInfo(string projectId, string name);

        /// <summary>
        /// ServiceOgcWmtsMapProjectedOpGet_0
        /// </summary>
        void ServiceOgcWmtsMapProjectedOpGet_0(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmtsMapProjectedOpGet_0WithHttpInfo
        /// </summary>
        ApiResponse<Object> ServiceOgcWmtsMapProjectedOpGet_0WithHttpInfo(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmtsMapTileGet
        /// </summary>
        void ServiceOgcWmtsMapTileGet(string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col, string ext);

        /// <summary>
        /// ServiceOgcWmtsMapTileGetWithHttpInfo
        /// </summary>
        ApiResponse<Object> ServiceOgcWmtsMapTileGetWithHttpInfo(string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col, string ext);

        /// <summary>
        /// ServiceOgcWmtsMapTileGet_0
        /// </summary>
        void ServiceOgcWmtsMapTileGet_0(string projectId, string name, string ogcVersion, string layerName, string style, string time, string matrixSet, int? matrix, int? row, int? col, string ext);

        /// <summary>
        /// ServiceOgcWmtsMapTileGet_0WithHttpInfo
        /// </summary>
        ApiResponse<Object> ServiceOgcWmtsMapTileGet_0WithHttpInfo(string projectId, string name, string ogcVersion, string layerName, string style, string time, string matrixSet, int? matrix, int? row, int? col, string ext);

        /// <summary>
        /// ServiceOgcWmtsMapTileGet_1
        /// </summary>
        void ServiceOgcWmtsMapTileGet_1(string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col, string ext);

        /// <summary>
        /// ServiceOgcWmtsMapTileGet_1WithHttpInfo
        /// </summary>
        ApiResponse<Object> ServiceOgcWmtsMapTileGet_1WithHttpInfo(string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col, string ext);

        /// <summary>
        /// ServiceOgcWmtsMapTileGet_2
        /// </summary>
        void ServiceOgcWmtsMapTileGet_2(string projectId, string name, string ogcVersion, string layerName, string style, string time, string matrixSet, int? matrix, int? row, int? col, string ext);

        /// <summary>
        /// ServiceOgcWmtsMapTileGet_2WithHttpInfo
        /// </summary>
        ApiResponse<Object> ServiceOgcWmtsMapTileGet_2WithHttpInfo(string projectId, string name, string ogcVersion, string layerName, string style, string time, string matrixSet, int? matrix, int? row, int? col, string ext);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// ServiceEsriImageOpPost_1AsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriImageOpPost_1AsyncWithHttpInfo(string projectId, string name, string operation);

        /// <summary>
        /// ServiceEsriImageOpPost_2Async
        /// </summary>
        System.Threading.Tasks.Task ServiceEsriImageOpPost_2Async(string projectId, string subfolder, string name, string operation);

        /// <summary>
        /// ServiceEsriImageOpPost_2AsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriImageOpPost_2AsyncWithHttpInfo(string projectId, string subfolder, string name, string operation);

        /// <summary>
        /// ServiceEsriImageTileOpGetAsync
        /// </summary>
        System.Threading.Tasks.Task ServiceEsriImageTileOpGetAsync(string projectId, string name, int? level, int? row, int? col);

        /// <summary>
        /// ServiceEsriImageTileOpGetAsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriImageTileOpGetAsyncWithHttpInfo(string projectId, string name, int? level, int? row, int? col);

        /// <summary>
        /// ServiceEsriImageTileOpGet_0Async
        /// </summary>
        System.Threading.Tasks.Task ServiceEsriImageTileOpGet_0Async(string projectId, string subfolder, string name, int? level, int? row, int? col);

        /// <summary>
        /// ServiceEsriImageTileOpGet_0AsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriImageTileOpGet_0AsyncWithHttpInfo(string projectId, string subfolder, string name, int? level, int? row, int? col);

        /// <summary>
        /// ServiceEsriMapGet_0AsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<RestResourceResultCapabilities>> ServiceEsriMapGet_0AsyncWithHttpInfo(string projectId, string subfolder, string name);

        /// <summary>
        /// ServiceEsriMapGet_1Async
        /// </summary>
        System.Threading.Tasks.Task<RestResourceResultCapabilities> ServiceEsriMapGet_1Async(string projectId, string name);

        /// <summary>
        /// ServiceEsriMapGet_1AsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<RestResourceResultCapabilities>> ServiceEsriMapGet_1AsyncWithHttpInfo(string projectId, string name);

        /// <summary>
        /// ServiceEsriMapGet_2Async
        /// </summary>
        System.Threading.Tasks.Task<RestResourceResultCapabilities> ServiceEsriMapGet_2Async(string projectId, string subfolder, string name);

        /// <summary>
        /// ServiceEsriMapGet_2AsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<RestResourceResultCapabilities>> ServiceEsriMapGet_2AsyncWithHttpInfo(string projectId, string subfolder, string name);

        /// <summary>
        /// ServiceEsriMapOpGetAsync
        /// </summary>
        System.Threading.Tasks.Task ServiceEsriMapOpGetAsync(string projectId, string name, string operation);

        /// <summary>
        /// ServiceEsriMapOpGetAsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriMapOpGetAsyncWithHttpInfo(string projectId, string name, string operation);

        /// <summary>
        /// ServiceEsriMapOpGet_0Async
        /// </summary>
        System.Threading.Tasks.Task ServiceEsriMapOpGet_0Async(string projectId, string subfolder, string name, string operation);

        /// <summary>
        /// ServiceEsriMapOpGet_0AsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriMapOpGet_0AsyncWithHttpInfo(string projectId, string subfolder, string name, string operation);

        /// <summary>
        /// ServiceEsriMapTileWmtsOpGetAsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriMapTileWmtsOpGetAsyncWithHttpInfo(string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col);

        /// <summary>
        /// ServiceEsriMapTileWmtsOpGet_0Async
        /// </summary>
        System.Threading.Tasks.Task ServiceEsriMapTileWmtsOpGet_0Async(string projectId, string subfolder, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col);

        /// <summary>
        /// ServiceEsriMapTileWmtsOpGet_0AsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriMapTileWmtsOpGet_0AsyncWithHttpInfo(string projectId, string subfolder, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col);

        /// <summary>
        /// ServiceEsriMapTileWmtsOpGet_1Async
        /// </summary>
        System.Threading.Tasks.Task ServiceEsriMapTileWmtsOpGet_1Async(string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col);

        /// <summary>
        /// ServiceEsriMapTileWmtsOpGet_1AsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<Object>> ServiceEsriMapTileWmtsOpGet_1AsyncWithHttpInfo(string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col);

        /// <summary>
        /// ServiceOgcWmsMapGet_0AsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<RestResourceResultCapabilities>> ServiceOgcWmsMapGet_0AsyncWithHttpInfo(string projectId, string name);

        /// <summary>
        /// ServiceOgcWmsMapOpGetAsync
        /// </summary>
        System.Threading.Tasks.Task ServiceOgcWmsMapOpGetAsync(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmsMapOpGetAsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<Object>> ServiceOgcWmsMapOpGetAsyncWithHttpInfo(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmsMapOpGet_0Async
        /// </summary>
        System.Threading.Tasks.Task ServiceOgcWmsMapOpGet_0Async(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmsMapOpGet_0AsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<Object>> ServiceOgcWmsMapOpGet_0AsyncWithHttpInfo(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmsMapOpPostAsync
        /// </summary>
        System.Threading.Tasks.Task ServiceOgcWmsMapOpPostAsync(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmsMapOpPostAsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<Object>> ServiceOgcWmsMapOpPostAsyncWithHttpInfo(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmsMapOpPost_0Async
        /// </summary>
        System.Threading.Tasks.Task ServiceOgcWmsMapOpPost_0Async(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmsMapOpPost_0AsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<Object>> ServiceOgcWmsMapOpPost_0AsyncWithHttpInfo(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmtsMapProjectedOpGetAsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<Object>> ServiceOgcWmtsMapProjectedOpGetAsyncWithHttpInfo(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmtsMapProjectedOpGet_0Async
        /// </summary>
        System.Threading.Tasks.Task ServiceOgcWmtsMapProjectedOpGet_0Async(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmtsMapProjectedOpGet_0AsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<Object>> ServiceOgcWmtsMapProjectedOpGet_0AsyncWithHttpInfo(string projectId, string name, string operation);

        /// <summary>
        /// ServiceOgcWmtsMapTileGetAsync
        /// </summary>
        System.Threading.Tasks.Task ServiceOgcWmtsMapTileGetAsync(string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col, string ext);

        /// <summary>
        /// ServiceOgcWmtsMapTileGetAsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<Object>> ServiceOgcWmtsMapTileGetAsyncWithHttpInfo(string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col, string ext);

        /// <summary>
        /// ServiceOgcWmtsMapTileGet_0Async
        /// </summary>
        System.Threading.Tasks.Task ServiceOgcWmtsMapTileGet_0Async(string projectId, string name, string ogcVersion, string layerName, string style, string time, string matrixSet, int? matrix, int? row, int? col, string ext);

        /// <summary>
        /// ServiceOgcWmtsMapTileGet_0AsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<Object>> ServiceOgcWmtsMapTileGet_0AsyncWithHttpInfo(string projectId, string name, string ogcVersion, string layerName, string style, string time, string matrixSet, int? matrix, int? row, int? col, string ext);

        /// <summary>
        /// ServiceOgcWmtsMapTileGet_1Async
        /// </summary>
        System.Threading.Tasks.Task ServiceOgcWmtsMapTileGet_1Async(string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col, string ext);

        /// <summary>
        /// ServiceOgcWmtsMapTileGet_1AsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<Object>> ServiceOgcWmtsMapTileGet_1AsyncWithHttpInfo(string projectId, string name, string ogcVersion, string layerName, string style, string matrixSet, int? matrix, int? row, int? col, string ext);

        /// <summary>
        /// ServiceOgcWmtsMapTileGet_2Async
        /// </summary>
        System.Threading.Tasks.Task ServiceOgcWmtsMapTileGet_2Async(string projectId, string name, string ogcVersion, string layerName, string style, string time, string matrixSet, int? matrix, int? row, int? col, string ext);

        /// <summary>
        /// ServiceOgcWmtsMapTileGet_2AsyncWithHttpInfo
        /// </summary>
        System.Threading.Tasks.Task<ApiResponse<Object>> ServiceOgcWmtsMapTileGet_2AsyncWithHttpInfo(string projectId, string name, string ogcVersion, string layerName, string style, string time, string matrixSet, int? matrix, int? row, int? col, string ext);
        #endregion Asynchronous Operations
    }
}
