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
    public interface IWebauthorAgolFoldersApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// getFoldersByUser
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>FoldersDto</returns>
        FoldersDto GetFoldersByUser(string portalUrl, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// getFoldersByUser
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>ApiResponse of FoldersDto</returns>
        ApiResponse<FoldersDto> GetFoldersByUserWithHttpInfo(string portalUrl, string portalUsername = null, string portalPassword = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// getFoldersByUser
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of FoldersDto</returns>
        System.Threading.Tasks.Task<FoldersDto> GetFoldersByUserAsync(string portalUrl, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// getFoldersByUser
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of ApiResponse (FoldersDto)</returns>
        System.Threading.Tasks.Task<ApiResponse<FoldersDto>> GetFoldersByUserAsyncWithHttpInfo(string portalUrl, string portalUsername = null, string portalPassword = null);
        #endregion Asynchronous Operations
    }
}
