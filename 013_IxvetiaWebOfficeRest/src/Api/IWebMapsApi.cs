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
    public interface IWebMapsApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// getWebMapsByUser
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>WebMapsDto</returns>
        WebMapsDto GetWebMapsByUser(string portalUrl, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// getWebMapsByUser
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>ApiResponse of WebMapsDto</returns>
        ApiResponse<WebMapsDto> GetWebMapsByUserWithHttpInfo(string portalUrl, string portalUsername = null, string portalPassword = null);
        /// <summary>
        /// getWebMapById
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>WebMapDto</returns>
        WebMapDto GetWebMapById(string webMapId, string portalUrl, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// getWebMapById
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>ApiResponse of WebMapDto</returns>
        ApiResponse<WebMapDto> GetWebMapByIdWithHttpInfo(string webMapId, string portalUrl, string portalUsername = null, string portalPassword = null);
        /// <summary>
        /// createWebMap
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="project"></param>
        /// <param name="portalUrl"></param>
        /// <param name="title"> (optional)</param>
        /// <param name="tags"> (optional)</param>
        /// <param name="description"> (optional)</param>
        /// <param name="summary"> (optional)</param>
        /// <param name="folder"> (optional)</param>
        /// <param name="mapview"> (optional)</param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns></returns>
        void CreateWebMapFromApplicationFormUrlEncoded(string project, string portalUrl, string title = null, string tags = null, string description = null, string summary = null, string folder = null, string mapview = null, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// createWebMap
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="project"></param>
        /// <param name="portalUrl"></param>
        /// <param name="title"> (optional)</param>
        /// <param name="tags"> (optional)</param>
        /// <param name="description"> (optional)</param>
        /// <param name="summary"> (optional)</param>
        /// <param name="folder"> (optional)</param>
        /// <param name="mapview"> (optional)</param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> CreateWebMapFromApplicationFormUrlEncodedWithHttpInfo(string project, string portalUrl, string title = null, string tags = null, string description = null, string summary = null, string folder = null, string mapview = null, string portalUsername = null, string portalPassword = null);
        /// <summary>
        /// updateWebMap
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="project"></param>
        /// <param name="portalUrl"></param>
        /// <param name="title"> (optional)</param>
        /// <param name="tags"> (optional)</param>
        /// <param name="description"> (optional)</param>
        /// <param name="summary"> (optional)</param>
        /// <param name="mapview"> (optional)</param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns></returns>
        void UpdateWebMapFromApplicationFormUrlEncoded(string webMapId, string project, string portalUrl, string title = null, string tags = null, string description = null, string summary = null, string mapview = null, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// updateWebMap
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="project"></param>
        /// <param name="portalUrl"></param>
        /// <param name="title"> (optional)</param>
        /// <param name="tags"> (optional)</param>
        /// <param name="description"> (optional)</param>
        /// <param name="summary"> (optional)</param>
        /// <param name="mapview"> (optional)</param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>ApiResponse of Object</returns>
        ApiResponse<Object> UpdateWebMapFromApplicationFormUrlEncodedWithHttpInfo(string webMapId, string project, string portalUrl, string title = null, string tags = null, string description = null, string summary = null, string mapview = null, string portalUsername = null, string portalPassword = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// getWebMapsByUser
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of WebMapsDto</returns>
        System.Threading.Tasks.Task<WebMapsDto> GetWebMapsByUserAsync(string portalUrl, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// getWebMapsByUser
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of ApiResponse (WebMapsDto)</returns>
        System.Threading.Tasks.Task<ApiResponse<WebMapsDto>> GetWebMapsByUserAsyncWithHttpInfo(string portalUrl, string portalUsername = null, string portalPassword = null);
        /// <summary>
        /// getWebMapById
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of WebMapDto</returns>
        System.Threading.Tasks.Task<WebMapDto> GetWebMapByIdAsync(string webMapId, string portalUrl, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// getWebMapById
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of ApiResponse (WebMapDto)</returns>
        System.Threading.Tasks.Task<ApiResponse<WebMapDto>> GetWebMapByIdAsyncWithHttpInfo(string webMapId, string portalUrl, string portalUsername = null, string portalPassword = null);
        /// <summary>
        /// createWebMap
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="project"></param>
        /// <param name="portalUrl"></param>
        /// <param name="title"> (optional)</param>
        /// <param name="tags"> (optional)</param>
        /// <param name="description"> (optional)</param>
        /// <param name="summary"> (optional)</param>
        /// <param name="folder"> (optional)</param>
        /// <param name="mapview"> (optional)</param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task CreateWebMapFromApplicationFormUrlEncodedAsync(string project, string portalUrl, string title = null, string tags = null, string description = null, string summary = null, string folder = null, string mapview = null, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// createWebMap
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="project"></param>
        /// <param name="portalUrl"></param>
        /// <param name="title"> (optional)</param>
        /// <param name="tags"> (optional)</param>
        /// <param name="description"> (optional)</param>
        /// <param name="summary"> (optional)</param>
        /// <param name="folder"> (optional)</param>
        /// <param name="mapview"> (optional)</param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> CreateWebMapFromApplicationFormUrlEncodedAsyncWithHttpInfo(string project, string portalUrl, string title = null, string tags = null, string description = null, string summary = null, string folder = null, string mapview = null, string portalUsername = null, string portalPassword = null);
        /// <summary>
        /// updateWebMap
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="project"></param>
        /// <param name="portalUrl"></param>
        /// <param name="title"> (optional)</param>
        /// <param name="tags"> (optional)</param>
        /// <param name="description"> (optional)</param>
        /// <param name="summary"> (optional)</param>
        /// <param name="mapview"> (optional)</param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task UpdateWebMapFromApplicationFormUrlEncodedAsync(string webMapId, string project, string portalUrl, string title = null, string tags = null, string description = null, string summary = null, string mapview = null, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// updateWebMap
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="project"></param>
        /// <param name="portalUrl"></param>
        /// <param name="title"> (optional)</param>
        /// <param name="tags"> (optional)</param>
        /// <param name="description"> (optional)</param>
        /// <param name="summary"> (optional)</param>
        /// <param name="mapview"> (optional)</param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of ApiResponse (Object)</returns>
        System.Threading.Tasks.Task<ApiResponse<Object>> UpdateWebMapFromApplicationFormUrlEncodedAsyncWithHttpInfo(string webMapId, string project, string portalUrl, string title = null, string tags = null, string description = null, string summary = null, string mapview = null, string portalUsername = null, string portalPassword = null);
        #endregion Asynchronous Operations
    }
}
