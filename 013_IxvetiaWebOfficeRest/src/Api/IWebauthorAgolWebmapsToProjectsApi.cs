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
    public interface IWebauthorAgolWebmapsToProjectsApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// createFromWebMap
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>ProjectDto</returns>
        ProjectDto CreateFromWebMap(string webMapId, string portalUrl, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// createFromWebMap
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>ApiResponse of ProjectDto</returns>
        ApiResponse<ProjectDto> CreateFromWebMapWithHttpInfo(string webMapId, string portalUrl, string portalUsername = null, string portalPassword = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// createFromWebMap
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of ProjectDto</returns>
        System.Threading.Tasks.Task<ProjectDto> CreateFromWebMapAsync(string webMapId, string portalUrl, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// createFromWebMap
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webMapId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of ApiResponse (ProjectDto)</returns>
        System.Threading.Tasks.Task<ApiResponse<ProjectDto>> CreateFromWebMapAsyncWithHttpInfo(string webMapId, string portalUrl, string portalUsername = null, string portalPassword = null);
        #endregion Asynchronous Operations
    }
}
