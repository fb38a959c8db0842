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
    public interface IWebauthorAgolItemsApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// getItemsByUser
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>ItemsDto</returns>
        ItemsDto GetItemsByUser(string portalUrl, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// getItemsByUser
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>ApiResponse of ItemsDto</returns>
        ApiResponse<ItemsDto> GetItemsByUserWithHttpInfo(string portalUrl, string portalUsername = null, string portalPassword = null);
        /// <summary>
        /// getItemById
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>ItemDto</returns>
        ItemDto GetItemById(string itemId, string portalUrl, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// getItemById
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>ApiResponse of ItemDto</returns>
        ApiResponse<ItemDto> GetItemByIdWithHttpInfo(string itemId, string portalUrl, string portalUsername = null, string portalPassword = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// getItemsByUser
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of ItemsDto</returns>
        System.Threading.Tasks.Task<ItemsDto> GetItemsByUserAsync(string portalUrl, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// getItemsByUser
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of ApiResponse (ItemsDto)</returns>
        System.Threading.Tasks.Task<ApiResponse<ItemsDto>> GetItemsByUserAsyncWithHttpInfo(string portalUrl, string portalUsername = null, string portalPassword = null);
        /// <summary>
        /// getItemById
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of ItemDto</returns>
        System.Threading.Tasks.Task<ItemDto> GetItemByIdAsync(string itemId, string portalUrl, string portalUsername = null, string portalPassword = null);

        /// <summary>
        /// getItemById
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="itemId"></param>
        /// <param name="portalUrl"></param>
        /// <param name="portalUsername"> (optional)</param>
        /// <param name="portalPassword"> (optional)</param>
        /// <returns>Task of ApiResponse (ItemDto)</returns>
        System.Threading.Tasks.Task<ApiResponse<ItemDto>> GetItemByIdAsyncWithHttpInfo(string itemId, string portalUrl, string portalUsername = null, string portalPassword = null);
        #endregion Asynchronous Operations
    }
}
