using System.Threading.Tasks;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.WebOffice.Rest.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IWebauthorWmsServicesApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// checkAvailability
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="url"></param>
        /// <param name="headerUserAgent"> (optional)</param>
        /// <param name="headerReferer"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional, default to en)</param>
        /// <param name="username">Database username (optional)</param>
        /// <param name="password">Database password (optional)</param>
        /// <param name="timeoutSec"> (optional, default to 60)</param>
        /// <returns>ResponseDto</returns>
        ResponseDto CheckAvailability(string Url, string HeaderUserAgent = null, string HeaderReferer = null, string Lang = null, string Username = null, string Password = null, int? connectionTimeout = null);

        /// <summary>
        /// checkAvailability
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="url"></param>
        /// <param name="headerUserAgent"> (optional)</param>
        /// <param name="headerReferer"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional, default to en)</param>
        /// <param name="username">Database username (optional)</param>
        /// <param name="password">Database password (optional)</param>
        /// <param name="timeoutSec"> (optional, default to 60)</param>
        /// <returns>ApiResponse of ResponseDto</returns>
        ApiResponse<ResponseDto> CheckAvailabilityWithHttpInfo(string Url, string HeaderUserAgent = null, string HeaderReferer = null, string Lang = null, string Username = null, string Password = null, int? connectionTimeout = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// checkAvailability
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="url"></param>
        /// <param name="headerUserAgent"> (optional)</param>
        /// <param name="headerReferer"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional, default to en)</param>
        /// <param name="username">Database username (optional)</param>
        /// <param name="password">Database password (optional)</param>
        /// <param name="timeoutSec"> (optional, default to 60)</param>
        /// <returns>Task of ResponseDto</returns>
        System.Threading.Tasks.Task<ResponseDto> CheckAvailabilityAsync(string Url, string HeaderUserAgent = null, string HeaderReferer = null, string Lang = null, string Username = null, string Password = null, int? connectionTimeout = null);

        /// <summary>
        /// checkAvailability
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="url"></param>
        /// <param name="headerUserAgent"> (optional)</param>
        /// <param name="headerReferer"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional, default to en)</param>
        /// <param name="username">Database username (optional)</param>
        /// <param name="password">Database password (optional)</param>
        /// <param name="timeoutSec"> (optional, default to 60)</param>
        /// <returns>Task of ApiResponse (ResponseDto)</returns>
        System.Threading.Tasks.Task<ApiResponse<ResponseDto>> CheckAvailabilityAsyncWithHttpInfo(string Url, string HeaderUserAgent = null, string HeaderReferer = null, string Lang = null, string Username = null, string Password = null, int? connectionTimeout = null);
        #endregion Asynchronous Operations
    }
}
