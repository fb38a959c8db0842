using System.Threading.Tasks;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.WebOffice.Rest.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IWebauthorPrintingApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Get GP Print templates
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="hostUrl"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <returns>PrintTemplatesDto</returns>
        PrintTemplatesDto GetGpTemplates(string hostUrl, string username = null, string password = null, string acceptLanguage = null);

        /// <summary>
        /// Get GP Print templates
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="hostUrl"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <returns>ApiResponse of PrintTemplatesDto</returns>
        ApiResponse<PrintTemplatesDto> GetGpTemplatesWithHttpInfo(string hostUrl, string username = null, string password = null, string acceptLanguage = null);
        /// <summary>
        /// Get SOE Print templates
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="hostUrl"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <returns>PrintTemplatesDto</returns>
        PrintTemplatesDto GetSoeTemplates(string hostUrl, string username = null, string password = null, string acceptLanguage = null);

        /// <summary>
        /// Get SOE Print templates
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="hostUrl"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <returns>ApiResponse of PrintTemplatesDto</returns>
        ApiResponse<PrintTemplatesDto> GetSoeTemplatesWithHttpInfo(string hostUrl, string username = null, string password = null, string acceptLanguage = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Get GP Print templates
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="hostUrl"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <returns>Task of PrintTemplatesDto</returns>
        System.Threading.Tasks.Task<PrintTemplatesDto> GetGpTemplatesAsync(string hostUrl, string username = null, string password = null, string acceptLanguage = null);

        /// <summary>
        /// Get GP Print templates
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="hostUrl"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <returns>Task of ApiResponse (PrintTemplatesDto)</returns>
        System.Threading.Tasks.Task<ApiResponse<PrintTemplatesDto>> GetGpTemplatesAsyncWithHttpInfo(string hostUrl, string username = null, string password = null, string acceptLanguage = null);
        /// <summary>
        /// Get SOE Print templates
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="hostUrl"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <returns>Task of PrintTemplatesDto</returns>
        System.Threading.Tasks.Task<PrintTemplatesDto> GetSoeTemplatesAsync(string hostUrl, string username = null, string password = null, string acceptLanguage = null);

        /// <summary>
        /// Get SOE Print templates
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="hostUrl"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <returns>Task of ApiResponse (PrintTemplatesDto)</returns>
        System.Threading.Tasks.Task<ApiResponse<PrintTemplatesDto>> GetSoeTemplatesAsyncWithHttpInfo(string hostUrl, string username = null, string password = null, string acceptLanguage = null);
        #endregion Asynchronous Operations
    }
}
