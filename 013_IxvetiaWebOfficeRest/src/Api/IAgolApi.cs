using System.Collections.Generic;
using RestSharp;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.WebOffice.Rest.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IAgolApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Creates a web map and associates a project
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
        /// Creates a web map and associates a project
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
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<object> CreateWebMapFromApplicationFormUrlEncodedWithHttpInfo(string project, string portalUrl, string title = null, string tags = null, string description = null, string summary = null, string folder = null, string mapview = null, string portalUsername = null, string portalPassword = null);
        /// <summary>
        /// Returns user folder list
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>List&lt;FolderDto&gt;</returns>
        List<FolderDto> GetFoldersByUser(string portalUrl, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// Returns user folder list
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>ApiResponse of List&lt;FolderDto&gt;</returns>
        ApiResponse<List<FolderDto>> GetFoldersByUserWithHttpInfo(string portalUrl, string portalUsername = null, string portalPassword = null);
        /// <summary>
        /// Returns a web map
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>WebMapDto</returns>
        WebMapDto GetWebMapById(string webMapId, string portalUrl, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// Returns a web map
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>ApiResponse of WebMapDto</returns>
        ApiResponse<WebMapDto> GetWebMapByIdWithHttpInfo(string webMapId, string portalUrl, string portalUsername = null, string portalPassword = null);
        /// <summary>
        /// Returns user web map list
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>List&lt;WebMapDto&gt;</returns>
        List<WebMapDto> GetWebMapsByUser(string portalUrl, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// Returns user web map list
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>ApiResponse of List&lt;WebMapDto&gt;</returns>
        ApiResponse<List<WebMapDto>> GetWebMapsByUserWithHttpInfo(string portalUrl, string portalUsername = null, string portalPassword = null);
        /// <summary>
        /// Updates a web map and associates or removes a project
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="title"> (optional)</param>
        /// <param name="tags"> (optional)</param>
        /// <param name="description"> (optional)</param>
        /// <param name="summary"> (optional)</param>
        /// <param name="project"> (optional)</param>
        /// <param name="mapview"> (optional)</param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns></returns>
        void UpdateWebMapFromApplicationFormUrlEncoded(string webMapId, string portalUrl, string title = null, string tags = null, string description = null, string summary = null, string project = null, string mapview = null, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// Updates a web map and associates or removes a project
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="title"> (optional)</param>
        /// <param name="tags"> (optional)</param>
        /// <param name="description"> (optional)</param>
        /// <param name="summary"> (optional)</param>
        /// <param name="project"> (optional)</param>
        /// <param name="mapview"> (optional)</param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>ApiResponse of Object(void)</returns>
        ApiResponse<object> UpdateWebMapFromApplicationFormUrlEncodedWithHttpInfo(string webMapId, string portalUrl, string title = null, string tags = null, string description = null, string summary = null, string project = null, string mapview = null, string portalUsername = null, string portalPassword = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Creates a web map and associates a project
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
        /// Creates a web map and associates a project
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
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<object>> CreateWebMapFromApplicationFormUrlEncodedAsyncWithHttpInfo(string project, string portalUrl, string title = null, string tags = null, string description = null, string summary = null, string folder = null, string mapview = null, string portalUsername = null, string portalPassword = null);
        /// <summary>
        /// Returns user folder list
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of List&lt;FolderDto&gt;</returns>
        System.Threading.Tasks.Task<List<FolderDto>> GetFoldersByUserAsync(string portalUrl, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// Returns user folder list
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;FolderDto&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<FolderDto>>> GetFoldersByUserAsyncWithHttpInfo(string portalUrl, string portalUsername = null, string portalPassword = null);
        /// <summary>
        /// Returns a web map
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of WebMapDto</returns>
        System.Threading.Tasks.Task<WebMapDto> GetWebMapByIdAsync(string webMapId, string portalUrl, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// Returns a web map
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of ApiResponse (WebMapDto)</returns>
        System.Threading.Tasks.Task<ApiResponse<WebMapDto>> GetWebMapByIdAsyncWithHttpInfo(string webMapId, string portalUrl, string portalUsername = null, string portalPassword = null);
        /// <summary>
        /// Returns user web map list
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of List&lt;WebMapDto&gt;</returns>
        System.Threading.Tasks.Task<List<WebMapDto>> GetWebMapsByUserAsync(string portalUrl, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// Returns user web map list
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of ApiResponse (List&lt;WebMapDto&gt;)</returns>
        System.Threading.Tasks.Task<ApiResponse<List<WebMapDto>>> GetWebMapsByUserAsyncWithHttpInfo(string portalUrl, string portalUsername = null, string portalPassword = null);
        /// <summary>
        /// Updates a web map and associates or removes a project
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="title"> (optional)</param>
        /// <param name="tags"> (optional)</param>
        /// <param name="description"> (optional)</param>
        /// <param name="summary"> (optional)</param>
        /// <param name="project"> (optional)</param>
        /// <param name="mapview"> (optional)</param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of void</returns>
        System.Threading.Tasks.Task UpdateWebMapFromApplicationFormUrlEncodedAsync(string webMapId, string portalUrl, string title = null, string tags = null, string description = null, string summary = null, string project = null, string mapview = null, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// Updates a web map and associates or removes a project
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="title"> (optional)</param>
        /// <param name="tags"> (optional)</param>
        /// <param name="description"> (optional)</param>
        /// <param name="summary"> (optional)</param>
        /// <param name="project"> (optional)</param>
        /// <param name="mapview"> (optional)</param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of ApiResponse</returns>
        System.Threading.Tasks.Task<ApiResponse<object>> UpdateWebMapFromApplicationFormUrlEncodedAsyncWithHttpInfo(string webMapId, string portalUrl, string title = null, string tags = null, string description = null, string summary = null, string project = null, string mapview = null, string portalUsername = null, string portalPassword = null);
        #endregion Asynchronous Operations
    }
}
